using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    // The scenes, built in code as the editor's scene files would hold them: the objects the scripts look up
    // or are handed, by the names and tags the code uses; art is a blank placeholder.
    public static partial class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene(Constants.SceneName.SplashScene, () => Build(Splash));
            Engine.RegisterScene(Constants.SceneName.Menu, () => Build(Menus));
            Engine.RegisterScene(Constants.SceneName.Loading, () => Build(Loading));
            for (int level = 1; level <= 12; level++) Engine.RegisterScene("Level" + level, () => Build(Level));
        }

        static readonly HashSet<(Component, string)> leftEmpty = new HashSet<(Component, string)>();

        static void Build(Action builder)
        {
            leftEmpty.Clear();
            builder();
            Fill();
        }

        // Slots the scene leaves empty on purpose (a script tells its scene by them).
        static void LeaveEmpty(Component script, params string[] slots)
        {
            foreach (string slot in slots) leftEmpty.Add((script, slot));
        }

        public static GameObject FindAny(string name)
        {
            var all = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().Where(g => g.name == name).ToList();
            return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
        }

        public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            if (tag != null) go.tag = tag;
            go.SetActive(active);
            return go;
        }

        public static GameObject Obj(string name, Vector3 position, GameObject parent = null, string tag = null, bool active = true)
        {
            GameObject go = Obj(name, parent, tag, active);
            go.transform.position = position;
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component
        {
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        public static TextMesh Text(string name, GameObject parent, bool active = true)
        {
            return Add<TextMesh>(Obj(name, parent, null, active));
        }

        // A tappable button: a tk2dButton with a collider that sends its message to the target.
        public static GameObject Button(string name, GameObject parent, GameObject target, string message, bool active = true)
        {
            GameObject go = Obj(name, parent, null, active);
            Add<BoxCollider>(go);
            tk2dButton button = Add<tk2dButton>(go);
            button.targetObject = target;
            button.messageName = message;
            return go;
        }

        // Buttons named after their handlers, one for each.
        public static void Buttons(GameObject parent, GameObject target, params string[] messages)
        {
            foreach (string message in messages) Button(message, parent, target, message);
        }

        // The inspector slots that a builder left empty get a blank placeholder child named after the slot:
        // an object, or one that holds the engine or plug-in component the slot asks for. A script slot is given
        // the scene's script of that type, as it would be dragged there in the editor.
        static void Fill()
        {
            foreach (Component c in Resources.FindObjectsOfTypeAll(typeof(MonoBehaviour)).Cast<Component>().ToList())
            {
                if (c.GetType().Assembly != typeof(Constants).Assembly) continue;
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        if (f.GetValue(c) as UnityEngine.Object != null || f.IsInitOnly || leftEmpty.Contains((c, f.Name))) continue;
                        Type slot = f.FieldType;
                        if (slot == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
                        else if (slot.Assembly == typeof(Constants).Assembly && typeof(Component).IsAssignableFrom(slot))
                            f.SetValue(c, Resources.FindObjectsOfTypeAll(slot).FirstOrDefault(o => ((Component)o).transform.root.name != "Prefabs"));
                        else if (typeof(Component).IsAssignableFrom(slot))
                        {
                            Type concrete = slot == typeof(Renderer) ? typeof(MeshRenderer) : slot == typeof(Collider) ? typeof(BoxCollider) : slot;
                            if (concrete.IsAbstract) continue;
                            GameObject holder = Obj(f.Name, c.gameObject);
                            f.SetValue(c, slot == typeof(Transform) ? holder.transform : holder.AddComponent(concrete));
                        }
                    }
            }
        }
    }
}
