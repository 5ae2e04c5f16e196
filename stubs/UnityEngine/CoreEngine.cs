// Stand-in for the Unity player's loop: the live objects, the lifecycle callbacks (called by reflection),
// coroutines, Invoke, destruction, Instantiate's copy and scene loading through builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class PendingInvoke
        {
            public string method;
            public float due, rate;
        }

        class PendingDestroy
        {
            public Object target;
            public float due;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<PendingDestroy> destroyQueue = new List<PendingDestroy>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string pendingScene;
        static AsyncOperation pendingLoad;

        // Set once Application.Quit is called; the host stops then.
        public static bool QuitRequested { get; internal set; }

        // The host registers a builder for each scene name that the scripts load.
        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        // Marks an object as a prefab: outside every scene, never updated or found; Instantiate copies it in.
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        // Forgets every object, pending load and time, as a fresh start of the player.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            pendingLoad = null;
            QuitRequested = false;
            Time.Reset();
            Random.Reset();
            Input.PressMouse(false);
            Input.MoveMouse(Vector3.zero);
            Input.EndFrame();
            PlayerPrefs.Reload();
        }

        // Loads the first scene at once, as the player does on start.
        public static void Start(string scene)
        {
            LoadNow(scene);
        }

        // Runs one frame of dt seconds of real time.
        public static void Step(float dt)
        {
            Time.Advance(dt);
            if (pendingScene != null && (pendingLoad == null || (pendingLoad.progress += 0.1f) >= 0.9f))
            {
                string scene = pendingScene;
                AsyncOperation load = pendingLoad;
                pendingScene = null;
                pendingLoad = null;
                LoadNow(scene);
                if (load != null) load.Finish();
            }
            List<Component> frame = Components();
            foreach (Component c in frame)
                if (c.awoken && !c.started && c.Runs)
                {
                    c.started = true;
                    Call(c, "Start", null, false);
                }
            // In this stub physics and FixedUpdate run exactly once per frame with the frame's
            // deltaTime, whereas Unity runs them zero or more times per frame at the fixed
            // timestep.
            if (Time.deltaTime > 0f)
            {
                Physics.Simulate(Time.deltaTime);
                Broadcast(frame, "FixedUpdate");
            }
            Broadcast(frame, "Update");
            RunInvokes(frame);
            RunCoroutines(frame, false);
            Broadcast(frame, "LateUpdate");
            Broadcast(frame, "OnGUI");
            RunCoroutines(frame, true);
            Input.EndFrame();
            foreach (PendingDestroy d in destroyQueue.Where(d => d.due <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.target);
            }
            // In this stub PlayerPrefs are saved after every frame, whereas Unity writes them only
            // on PlayerPrefs.Save or when the application quits.
            PlayerPrefs.Save();
        }

        // Tells every script that the application is paused or resumed (OnApplicationPause).
        public static void Pause(bool paused)
        {
            foreach (Component c in Components().Where(c => c is MonoBehaviour)) Call(c, "OnApplicationPause", paused, true);
        }

        // Ends the run as the player does: OnApplicationQuit on every script, then PlayerPrefs saved.
        public static void Quit()
        {
            foreach (Component c in Components().Where(c => c is MonoBehaviour)) Call(c, "OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        internal static void RequestLoad(string scene, AsyncOperation operation)
        {
            pendingScene = scene;
            pendingLoad = operation;
        }

        static void LoadNow(string scene)
        {
            Action builder;
            if (!scenes.TryGetValue(scene, out builder))
            {
                Debug.LogError("Level '" + scene + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.keptAcrossLoads).ToList()) DestroyNow(go);
            Application.loadedLevelName = scene;
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in Live().Where(g => g.transform.parent == null).ToList()) Reconcile(go);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static IEnumerable<Object> AllObjects()
        {
            return Live().SelectMany(g => new Object[] { g }.Concat(g.components.Where(c => !c.destroyed)));
        }

        // The loaded scene's objects run before those kept across loads.
        static List<Component> Components()
        {
            return Live().OrderBy(g => g.transform.root.gameObject.keptAcrossLoads).SelectMany(g => g.components).Where(c => !c.destroyed).ToList();
        }

        static void Broadcast(List<Component> frame, string method)
        {
            foreach (Component c in frame)
                if (!c.destroyed && c.started && c.Runs)
                {
                    GUI.drawing = c.gameObject;
                    Call(c, method, null, false);
                }
            GUI.drawing = null;
        }

        internal static void Added(Component c)
        {
            if (!building && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake", null, false);
            }
            if (!c.destroyed && c.Runs && !c.enabledCalled)
            {
                c.enabledCalled = true;
                Call(c, "OnEnable", null, false);
            }
        }

        // Brings the callbacks of a hierarchy in line with its activation: Awake, OnEnable or OnDisable.
        internal static void Reconcile(GameObject go)
        {
            if (building || go.destroyed) return;
            foreach (Component c in go.components.ToList())
            {
                if (c.destroyed) continue;
                if (go.activeInHierarchy) Wake(c);
                else
                {
                    if (c.enabledCalled)
                    {
                        c.enabledCalled = false;
                        Call(c, "OnDisable", null, false);
                    }
                    if (c is MonoBehaviour mb) mb.coroutines.Clear();
                }
            }
            foreach (Transform child in go.transform.children.ToList()) Reconcile(child.gameObject);
        }

        internal static void SetEnabledState(Behaviour b, bool enabled)
        {
            if (enabled) Wake(b);
            else if (b.enabledCalled)
            {
                b.enabledCalled = false;
                Call(b, "OnDisable", null, false);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }

        // Calls a callback or message by name; an exception is logged and the frame goes on, as in Unity.
        internal static void Call(Component c, string name, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type p = ps[0].ParameterType;
                args = new[] { withArg && arg != null ? arg : (p.IsValueType ? Activator.CreateInstance(p) : null) };
            }
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
        }

        static void RunInvokes(List<Component> frame)
        {
            foreach (MonoBehaviour mb in frame.OfType<MonoBehaviour>())
                foreach (PendingInvoke i in mb.invokes.ToList())
                {
                    if (mb.destroyed || i.due > Time.time || !mb.invokes.Contains(i)) continue;
                    if (i.rate < 0f) mb.invokes.Remove(i);
                    else i.due += Math.Max(i.rate, 0.0001f);
                    Call(mb, i.method, null, false);
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            while (!co.finished)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    co.stack.Clear();
                }
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) co.finished = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = current;
                co.resumeFrame = Time.frameCount + 1;
                if (current is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
                return;
            }
            co.owner.coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitFor;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeTime;
            if (w is Coroutine other) return other.finished;
            PropertyInfo isDone = w?.GetType().GetProperty("isDone");
            if (isDone != null && isDone.PropertyType == typeof(bool)) return (bool)isDone.GetValue(w);
            return Time.frameCount >= co.resumeFrame;
        }

        static void RunCoroutines(List<Component> frame, bool endOfFrame)
        {
            foreach (MonoBehaviour mb in frame.OfType<MonoBehaviour>())
                foreach (Coroutine co in mb.coroutines.ToList())
                {
                    if (co.finished) mb.coroutines.Remove(co);
                    else if (!mb.destroyed && Ready(co, endOfFrame)) Resume(co);
                }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroyQueue.Add(new PendingDestroy { target = obj, due = Time.time + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                Transform parent = go.transform.parentTransform;
                if (parent != null) parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.enabledCalled)
            {
                c.enabledCalled = false;
                Call(c, "OnDisable", null, false);
            }
            if (c.awoken) Call(c, "OnDestroy", null, false);
            if (c is MonoBehaviour mb)
            {
                mb.coroutines.Clear();
                mb.invokes.Clear();
            }
            c.destroyed = true;
        }

        // Instantiate: a deep copy of the hierarchy, with references inside it pointed at the copies.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            copy.transform.localScale = source.transform.lossyScale;
            foreach (Component c in map.Values.OfType<Component>())
                if (!(c is Transform)) Remap(c, map);
            Reconcile(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, activeFlag = source.activeFlag };
            map[source] = go;
            foreach (Component c in source.components.Where(c => !c.destroyed))
            {
                Component copy = c.Copy();
                copy.owner = go;
                go.components.Add(copy);
                if (copy is Transform t) go.ownTransform = t;
                map[c] = copy;
            }
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// In this stub only Unity objects, arrays and List&lt;&gt; values get copied; other
        /// reference values, such as dictionaries or plain serializable class instances, stay
        /// shared with the original, whereas Unity's Instantiate gives the copy its own serialized
        /// data.
        /// </summary>
        static object Mapped(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object o && map.TryGetValue(o, out mapped)) return mapped;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Mapped(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Mapped(item, map));
                return copy;
            }
            return value;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(c, Mapped(f.GetValue(c), map));
        }
    }
}
