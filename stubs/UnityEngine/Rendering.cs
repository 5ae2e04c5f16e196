// Stand-in for Unity's rendering: renderers and materials as state holders, a pinhole Camera, render settings and gizmos (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();

        // Every shader name is known here: the first look-up makes it, later ones return the same shader.
        public static Shader Find(string name)
        {
            if (!loaded.TryGetValue(name, out Shader shader))
            {
                shader = new Shader { name = name };
                loaded[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Shader shader;
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        // The renderer whose own instance this is (see Renderer.material).
        internal Renderer owner;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        internal Material(Material source)
        {
            shader = source.shader;
            name = source.name + " (Instance)";
            colors = new Dictionary<string, Color>(source.colors);
        }

        // The main color, the "_Color" property; white until set.
        public Color color
        {
            get { return colors.TryGetValue("_Color", out Color c) ? c : Color.white; }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color value)
        {
            colors[propertyName] = value;
        }
    }

    public class Renderer : Component
    {
        private Material shared;

        public bool enabled { get; set; } = true;

        // As in Unity, reading gives this renderer its own copy of the material it was given (once,
        // then the same copy); a copied renderer (Instantiate) makes its own copy in turn.
        public Material material
        {
            get
            {
                if (shared == null)
                {
                    shared = new Material(Shader.Find("Diffuse")) { owner = this };
                }
                else if (shared.owner != this)
                {
                    shared = new Material(shared) { owner = this };
                }
                return shared;
            }
            set
            {
                shared = value;
                if (value != null && value.owner == null)
                {
                    value.owner = this;
                }
            }
        }

        // Seen by some enabled camera that renders this object's layer: its position lies in the view.
        public bool isVisible
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                foreach (Camera cam in Object.FindObjectsOfType<Camera>())
                {
                    if (cam.isActiveAndEnabled && (cam.cullingMask & (1 << gameObject.layer)) != 0 && cam.Sees(transform.position))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    // A perspective pinhole camera on the transform, looking along its forward, over Screen.width x Screen.height.
    public class Camera : Behaviour
    {
        private const float NearClipPlane = 0.3f;
        private const float FarClipPlane = 1000f;

        public float fieldOfView { get; set; } = 60f;
        public int cullingMask { get; set; } = -1;

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera cam in Object.FindObjectsOfType<Camera>())
                {
                    if (cam.isActiveAndEnabled && cam.CompareTag("MainCamera"))
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        private float TanHalfFov
        {
            get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
        }

        private float Aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // Pixels from the bottom-left corner; z is the depth in world units in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = Mathf.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
            float nx = p.x / (depth * TanHalfFov * Aspect);
            float ny = p.y / (depth * TanHalfFov);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, p.z);
        }

        // From the near plane through the given pixel.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2f - 1f;
            float ny = position.y / Screen.height * 2f - 1f;
            Vector3 local = new Vector3(nx * TanHalfFov * Aspect, ny * TanHalfFov, 1f);
            return new Ray(transform.position + transform.rotation * (local * NearClipPlane), transform.rotation * local);
        }

        internal bool Sees(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return s.z >= NearClipPlane && s.z <= FarClipPlane
                && s.x >= 0f && s.x <= Screen.width && s.y >= 0f && s.y <= Screen.height;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; } = new Material(Shader.Find("RenderFX/Skybox"));
    }

    // Gizmos are drawn only in the editor's scene view; here the calls keep the color and draw nothing.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
