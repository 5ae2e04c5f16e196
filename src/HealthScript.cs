/*
 * Draws a health bar with the immediate-mode GUI at this object's projected screen position plus
 * positionOffset, with the bar width scaled by the health fraction set through setHealth. Nothing
 * is drawn once the game is over, while time is stopped or when renderObject's renderer is not
 * visible.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour {

    // Use this for initialization
	public Vector2 positionOffset;
    public Texture2D bgTexture;
    public Texture2D barTexture;
    private float health;
    public GameObject renderObject;
    public float width = 28;
    public float height = 4;

    private bool isFirstTime = true;
    void Start ()
    {
    }

    void OnGUI()
    {
		if(Constants.isGameOver == true)
			return;

        if (Time.timeScale == 0)
            return;

		positionOffset = new Vector2(positionOffset.x,positionOffset.y);
        Vector3 projectedPosition = Camera.main.WorldToScreenPoint(transform.position);
		// Screen coordinates start at the bottom, GUI coordinates at the top, so y is flipped.
		projectedPosition.y = Screen.height - projectedPosition.y;

        if (renderObject.renderer.isVisible == true )
        {
           
			
			
            GUI.DrawTexture(new Rect(projectedPosition.x + positionOffset.x, projectedPosition.y + positionOffset.y, width, height + 4), bgTexture, ScaleMode.ScaleAndCrop, true, 0);

            // The background is 4 pixels taller and the bar is inset by 2, so it sits centered;
            // with health 0.5 and width 28 the bar is 14 pixels wide.
            GUI.DrawTexture(new Rect(projectedPosition.x + positionOffset.x, projectedPosition.y + positionOffset.y + 2, width * health, height), barTexture, ScaleMode.ScaleAndCrop, true, 0);
        }


    }

	public void setHealth(float pHealth) {
		// Values at or below zero become 0, which draws an empty bar; other values are kept
		// unchanged.
		health = (pHealth <= 0f ? 0f : pHealth);
	}
}
