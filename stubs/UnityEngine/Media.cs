// Stand-in for Unity's audio, animation, particle, text mesh, line and immediate GUI components:
// state holders only (nothing is heard or drawn), keeping the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();

        public bool applyRootMotion;

        public void SetInteger(string name, int value) { integers[name] = value; }

        public int GetInteger(string name)
        {
            int value;
            return integers.TryGetValue(name, out value) ? value : 0;
        }

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.integers = new Dictionary<string, int>(integers);
            return copy;
        }
    }

    public class AnimationClip : Object
    {
    }

    // Keeps which state plays; there are no curves to sample, so no playing time is kept.
    public class Animation : Behaviour
    {
        string playing;

        public AnimationClip clip;

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public bool IsPlaying(string name) { return playing == name; }

        // Rewinding sets a state's time to 0; with no time kept there is nothing to reset.
        public void Rewind(string name) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        // As in Unity, the particle systems of the children play and stop with this one.
        public void Play()
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>(true)) system.isPlaying = true;
        }

        public void Stop()
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>(true)) system.isPlaying = false;
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    // With autodestruct set, the object goes once its emitter no longer emits (no particle outlives it here).
    public class ParticleAnimator : Component
    {
        public bool autodestruct;

        void Update()
        {
            ParticleEmitter emitter = GetComponent<ParticleEmitter>();
            if (autodestruct && (emitter == null || !emitter.emit)) Destroy(gameObject);
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        float startWidth = 1f, endWidth = 1f;

        Color startColor = Color.white, endColor = Color.white;

        public bool useWorldSpace = true;

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        internal override Component Copy()
        {
            var copy = (LineRenderer)base.Copy();
            copy.positions = (Vector3[])positions.Clone();
            return copy;
        }
    }

    public enum TextAnchor { UpperLeft }

    public enum ScaleMode { ScaleAndCrop }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;

        public int fontSize;

        public GUIStyleState normal = new GUIStyleState();
    }

    // OnGUI runs, but nothing is drawn.
    // Immediate-mode GUI: each object keeps the text of the last label its OnGUI drew.
    public static class GUI
    {
        internal static GameObject drawing;
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, string> labels = new System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (drawing != null) labels.AddOrUpdate(drawing, text);
        }

        public static string LabelOf(GameObject go)
        {
            string text;
            return labels.TryGetValue(go, out text) ? text : null;
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
    }
}
