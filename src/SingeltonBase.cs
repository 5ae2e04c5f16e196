/*
 * Gives each component type T one shared instance that survives scene loads.
 */
using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : Component
{
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // On first access the instance is looked up in the scene, or else created on a
                // hidden object that is not saved.
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    _instance = new GameObject { hideFlags = HideFlags.HideAndDontSave }.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // The first Awake claims the slot, and any later copy destroys its own object.
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
}
