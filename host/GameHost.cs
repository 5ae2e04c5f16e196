/*
 * Runs one engine session driven by text commands. The constructor restores the static fields of
 * the two script assemblies to their first-seen values, points PlayerPrefs at the given path,
 * resets the engine, registers the scene builders and starts the splash scene, in that order. Run
 * feeds each input line to Execute until the engine asks to quit or the input ends. Execute splits
 * a line into a command word and an argument and dispatches it. Commands that press something step
 * exactly one frame afterwards, wait steps many, and axis, mouse, show and buttons step none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    // The engine's host part: registers the scene builders, loads SplashScene, steps frames of 1/30 s
    // and carries out the typed commands of shared/JOBS.md.
    public class GameHost
    {
        /// <summary>
        /// Each Frame advances the engine by this step, so Wait turns seconds into frames: 1 s is
        /// 30 frames.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>
        /// Filled on the first construction and kept for the life of the process, so every later
        /// GameHost restores to the same values. Each value is stored as a copy, so later changes
        /// to live collections don't reach the snapshot.
        /// </summary>
        static Dictionary<FieldInfo, object> initialStatics;

        public GameHost(string prefsPath)
        {
            // Restoring first means the reset, the builders and the splash scene all start from
            // the initial statics; restoring after Engine.Start would overwrite what starting the
            // scene had set.
            RestoreStatics();
            PlayerPrefs.Path = prefsPath;
            Engine.Reset();
            Scenes.Register();
            Engine.Start(Constants.SceneName.SplashScene);
        }

        // A fresh start of the player sees the scripts' static fields as they were first set.
        static void RestoreStatics()
        {
            // Const fields are left out because they can't be written, and open generic types
            // because their statics can't be read. DeclaredOnly keeps each field under the one
            // type that declares it.
            var fields = new[] { typeof(Constants).Assembly, typeof(LeanTween).Assembly }
                .SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral);
            // The first call only records the values; at that point the live values are already
            // the initial ones.
            if (initialStatics == null)
            {
                initialStatics = fields.ToDictionary(f => f, f => Copy(f.GetValue(null)));
                return;
            }
            foreach (var pair in initialStatics)
            {
                object live = pair.Key.GetValue(null);
                // A writable field gets a new copy, so the snapshot itself is never handed out. A
                // readonly field keeps its live object and has its contents overwritten; a
                // readonly field of any other type is left as it is. Array.Copy needs the live
                // array to be at least as long as the snapshot.
                if (!pair.Key.IsInitOnly) pair.Key.SetValue(null, Copy(pair.Value));
                else if (pair.Value is Array initial) Array.Copy(initial, (Array)live, initial.Length);
                else if (pair.Value is IList list)
                {
                    ((IList)live).Clear();
                    foreach (object item in list) ((IList)live).Add(item);
                }
                else if (pair.Value is IDictionary dictionary)
                {
                    ((IDictionary)live).Clear();
                    foreach (DictionaryEntry entry in dictionary) ((IDictionary)live).Add(entry.Key, entry.Value);
                }
            }
        }

        /// <summary>
        /// Shallow: an array is cloned, and a list or dictionary is rebuilt through its type's
        /// constructor that takes the original. Anything else, null included, is returned as it is,
        /// so elements and other objects stay shared.
        /// </summary>
        static object Copy(object value)
        {
            if (value is Array array) return array.Clone();
            return value is IList || value is IDictionary ? Activator.CreateInstance(value.GetType(), value) : value;
        }

        /// <summary>
        /// QuitRequested is checked before each read, so lines after a quit stay unread.
        /// Engine.Quit runs when the input ends as well.
        /// </summary>
        public void Run(TextReader input)
        {
            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null) Execute(line);
            Engine.Quit();
        }

        public void Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            // Runs of spaces collapse: "tap  Play   Now" gives the argument "Play Now".
            string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : "";
            switch (words[0])
            {
                case "tap":
                    Tap(arg);
                    break;
                case "key":
                    KeyCode key;
                    if (Enum.TryParse(arg, out key))
                    {
                        Input.PressKey(key);
                        Frame();
                    }
                    else Console.WriteLine("no key " + arg);
                    break;
                case "axis":
                    // axis and mouse only set input state and step no frame, so they take effect
                    // on the next frame-stepping command. Numbers use the invariant culture, so
                    // "0.5" reads the same in every locale.
                    TouchControlsKit.InputManager.SetAxis(words[1], words[2], float.Parse(words[3], CultureInfo.InvariantCulture));
                    break;
                case "mouse":
                    Input.MoveMouse(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0));
                    break;
                case "press":
                case "release":
                    Input.PressMouse(words[0] == "press");
                    Frame();
                    break;
                case "wait":
                    Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Console.WriteLine(Show(arg));
                    break;
                case "buttons":
                    Console.WriteLine(string.Join(" ", Buttons().Select(b => b.name)));
                    break;
                default:
                    Console.WriteLine("unknown command " + words[0]);
                    break;
            }
        }

        void Frame()
        {
            // After a quit request no more frames are stepped, so later commands no longer advance
            // the engine.
            if (!Engine.QuitRequested) Engine.Step(FrameTime);
        }

        public void Wait(float seconds)
        {
            // The count is rounded: 0.01 s is 0.3 frames and steps none, while 1 s steps 30. A
            // quit during the wait ends it early.
            for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime) && !Engine.QuitRequested; i++) Frame();
        }

        static IEnumerable<tk2dButton> Buttons()
        {
            // A button whose collider is missing or disabled is neither listed nor tappable.
            return UnityEngine.Object.FindObjectsOfType<tk2dButton>().Where(b => b.collider != null && b.collider.enabled);
        }

        public bool Tap(string name)
        {
            // Exact, case-sensitive name match; among duplicates, the first one found wins.
            tk2dButton button = Buttons().FirstOrDefault(b => b.name == name);
            if (button == null)
            {
                Console.WriteLine("no button " + name);
                return false;
            }
            button.Tap();
            Frame();
            return true;
        }

        // One line: the name, active or not, and the text of its TextMesh or tk2dTextMesh (or of its GUI label).
        public static string Show(string name)
        {
            // TextMesh wins over tk2dTextMesh, which wins over the label. Example results: Title:
            // active "Play"; with no text only the name and state appear, and a missing object
            // gives Title: none.
            GameObject go = Scenes.FindAny(name);
            if (go == null) return name + ": none";
            TextMesh text = go.GetComponent<TextMesh>();
            tk2dTextMesh tk2dText = go.GetComponent<tk2dTextMesh>();
            string shown = text != null ? text.text : tk2dText != null ? tk2dText.text : GUI.LabelOf(go);
            return name + ": " + (go.activeInHierarchy ? "active" : "inactive") + (shown != null ? " \"" + shown + "\"" : "");
        }
    }
}
