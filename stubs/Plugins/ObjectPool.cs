// Stand-in for the ObjectPool plug-in: keeps inactive copies of a prefab, hands them out on Spawn and takes them back on Recycle.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    // the idle copies of each prefab, and the prefab each handed-out copy came from
    static readonly Dictionary<Component, List<Component>> idle = new Dictionary<Component, List<Component>>(ReferenceEqualityComparer.Instance);
    static readonly Dictionary<GameObject, Component> prefabOf = new Dictionary<GameObject, Component>(ReferenceEqualityComparer.Instance);

    public static void CreatePool<T>(T prefab) where T : Component
    {
        CreatePool(prefab, 0);
    }

    // Makes sure the prefab has a pool holding at least `initialPoolSize` idle copies.
    public static void CreatePool<T>(T prefab, int initialPoolSize) where T : Component
    {
        List<Component> list = Idle(prefab);
        while (list.Count < initialPoolSize)
        {
            T copy = (T)Object.Instantiate(prefab);
            copy.gameObject.SetActive(false);
            list.Add(copy);
        }
    }

    public static T Spawn<T>(T prefab) where T : Component
    {
        return Spawn(prefab, Vector3.zero, Quaternion.identity);
    }

    public static T Spawn<T>(T prefab, Vector3 position) where T : Component
    {
        return Spawn(prefab, position, Quaternion.identity);
    }

    // An idle copy (copies destroyed meanwhile are skipped) or a new one, placed and activated.
    public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        List<Component> list = Idle(prefab);
        T obj = null;
        while (obj == null && list.Count > 0)
        {
            obj = (T)list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
        }
        if (obj == null)
        {
            obj = (T)Object.Instantiate(prefab);
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        prefabOf[obj.gameObject] = prefab;
        obj.gameObject.SetActive(true);
        return obj;
    }

    // Deactivates a spawned copy and returns it to its prefab's pool; anything else is destroyed.
    public static void Recycle<T>(T obj) where T : Component
    {
        Component prefab;
        if (obj == null)
        {
            return;
        }
        if (!prefabOf.TryGetValue(obj.gameObject, out prefab))
        {
            Object.Destroy(obj.gameObject);
            return;
        }
        prefabOf.Remove(obj.gameObject);
        obj.gameObject.SetActive(false);
        Idle(prefab).Add(obj.GetComponent(prefab.GetType()));
    }

    // How many idle copies of the prefab wait in its pool.
    public static int Count<T>(T prefab) where T : Component
    {
        Idle(prefab).RemoveAll(c => c == null);
        return Idle(prefab).Count;
    }

    static List<Component> Idle(Component prefab)
    {
        List<Component> list;
        if (!idle.TryGetValue(prefab, out list))
        {
            list = new List<Component>();
            idle[prefab] = list;
        }
        return list;
    }
}
