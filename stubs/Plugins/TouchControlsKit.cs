// Stand-in for the Touch Controls Kit plug-in: the axes of the on-screen controls, held by the start's `axis` command.
using System.Collections.Generic;
using UnityEngine;

namespace TouchControlsKit
{
    public static class InputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Holds a control's axis at a value (the start's `axis CONTROL AXIS VALUE`).
        public static void SetAxis(string control, string axis, float value)
        {
            axes[control + "/" + axis] = value;
        }

        // A control's axis; a joystick whose renderer turns the axis off or over gives 0 or the opposite.
        public static float GetAxis(string controlName, string axisName)
        {
            float value;
            axes.TryGetValue(controlName + "/" + axisName, out value);
            SpriteRender.JoystickSpriteRenderer js = SpriteRender.JoystickSpriteRenderer.Find(controlName);
            if (js != null && axisName == "Horizontal")
            {
                if (!js.enableAxisX)
                {
                    return 0f;
                }
                if (js.inverseAxisX)
                {
                    return -value;
                }
            }
            return value;
        }
    }
}

namespace TouchControlsKit.SpriteRender
{
    // A joystick drawn with sprites; its object's name is the control name.
    public class JoystickSpriteRenderer : MonoBehaviour
    {
        public bool enableAxisX = true;
        public bool inverseAxisX;

        static readonly List<JoystickSpriteRenderer> live = new List<JoystickSpriteRenderer>();

        void OnEnable()
        {
            live.Add(this);
        }

        void OnDisable()
        {
            live.Remove(this);
        }

        internal static JoystickSpriteRenderer Find(string controlName)
        {
            live.RemoveAll(js => js == null);
            return live.Find(js => js.name == controlName);
        }
    }
}
