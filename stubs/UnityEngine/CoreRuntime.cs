// Stand-in for Unity's runtime services: Time, Input, Screen, Application, PlayerPrefs (kept in a file),
// Debug (standard output) and the coroutine yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }

    public enum KeyCode { Space, Escape, Z, LeftArrow, RightArrow }

    // The host's keys and pointer: a key is pressed for one frame; the pointer (a phone's touch, seen as mouse
    // button 0) stands where the host puts it and is held from press to release.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static Vector3 pointer, lastPointer;
        static bool held, pressed, released;

        public static Vector3 mousePosition { get { return pointer; } }

        // The host presses a key for the next frame; it is released the frame after.
        public static void PressKey(KeyCode key) { down.Add(key); }

        // The host moves the pointer to a screen position, and presses or releases its button.
        public static void MoveMouse(Vector3 position) { pointer = position; }

        public static void PressMouse(bool press)
        {
            pressed = press && !held;
            released = !press && held;
            held = press;
        }

        internal static void EndFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            pressed = released = false;
            lastPointer = pointer;
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>
        /// Reads the same set as GetKeyDown, so a key counts as held only on the frame it is
        /// pressed, unlike Unity, where GetKey stays true on every frame while the key is down.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        /// <summary>
        /// Only button 0 ever reports here; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && released; }

        // "Mouse X" and "Mouse Y": the pointer's move since the last frame, a unit per 10 pixels.
        public static float GetAxisRaw(string axisName)
        {
            Vector3 moved = (pointer - lastPointer) * 0.1f;
            // Any other axis name gives 0 in this stub, unlike Unity, which throws an
            // ArgumentException for an axis that is not set up.
            return axisName == "Mouse X" ? moved.x : axisName == "Mouse Y" ? moved.y : 0f;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes that the host may overwrite, unlike Unity, whose read-only width and height
        /// follow the real window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var operation = new AsyncOperation();
            Engine.RequestLoad(name, operation);
            return operation;
        }

        public static void Quit()
        {
            Debug.Log("[Application] Quit");
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[Application] OpenURL " + url); }
    }

    // PlayerPrefs live in the file named by Engine's PrefsPath (the host's setting), read again by the next run.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static bool dirty;

        public static string Path;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Reload();
                return values;
            }
        }

        internal static void Reload()
        {
            values = new Dictionary<string, object>();
            if (Path == null || !File.Exists(Path)) return;
            foreach (string line in File.ReadAllLines(Path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Uri.UnescapeDataString(parts[1]), text = Uri.UnescapeDataString(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else values[key] = text;
            }
        }

        public static void Save()
        {
            // With Path null nothing is ever written, so values live only in memory for the run.
            if (!dirty || Path == null) return;
            dirty = false;
            File.WriteAllLines(Path, Values.Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            dirty = true;
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T t ? t : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static float GetFloat(string key) { return Get(key, 0f); }

        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }

        public static void SetString(string key, string value) { Set(key, value); }

        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static void DeleteAll()
        {
            Values.Clear();
            dirty = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        /// <summary>
        /// Goes to standard output just as Log does, with nothing to mark it as an error, unlike
        /// Unity's error log entry.
        /// </summary>
        public static void LogError(object message) { Console.WriteLine(message); }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + "\n" +
                string.Join("\n", (exception.StackTrace ?? "").Split('\n').Take(4)));
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool finished;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeTime;
        internal int resumeFrame;
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }

        public bool isDone { get; private set; }

        internal void Finish()
        {
            progress = 1f;
            isDone = true;
        }
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        // Every live object of the type, active or not, prefabs included.
        public static Object[] FindObjectsOfTypeAll(System.Type type)
        {
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(Engine.AllObjects(), type.IsInstanceOfType));
        }
    }
}
