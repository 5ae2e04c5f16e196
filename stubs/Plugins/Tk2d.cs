// Stand-in for the 2D Toolkit (tk2d) plug-in: sprites, buttons, camera, text mesh and scrollable area, with the members the game's scripts use.
using UnityEngine;

// A sprite from a sprite collection: which sprite it shows and its tint.
public class tk2dSprite : MonoBehaviour
{
    public int spriteId;
    public Color color = Color.white;

    // tk2d sprites draw through a MeshRenderer, which Unity adds along with the sprite.
    void Awake()
    {
        if (GetComponent<Renderer>() == null)
        {
            gameObject.AddComponent<MeshRenderer>();
        }
    }

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }
}

// A button pressed through its collider: raises its events, then sends its message to its target.
public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public GameObject targetObject;
    public string messageName = "";

    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;

    // A touch that goes down and comes up on the button (the start calls this for `tap`).
    public void Tap()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        if (ButtonDownEvent != null)
        {
            ButtonDownEvent(this);
        }
        if (ButtonUpEvent != null)
        {
            ButtonUpEvent(this);
        }
        if (targetObject != null && !string.IsNullOrEmpty(messageName))
        {
            targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
        }
    }
}

// The pixel-perfect camera driver; the game only switches it off and on and reaches its Camera.
public class tk2dCamera : MonoBehaviour
{
}

// Text drawn from a font; a change shows once committed.
public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";

    // Rebuilds the mesh from text in tk2d; the console has no mesh, so `text` is what is shown.
    public void Commit()
    {
    }
}

// A scrolled list of items; ScrollY is how far its content is scrolled.
public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ScrollY;
}
