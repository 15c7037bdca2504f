/*
 * Lazily finds the scene component of type T on first access to Instance and caches it. If several
 * exist, it keeps the first one found and logs an error. If none exist, it creates a hidden
 * GameObject, not saved with the scene, and adds T to it.
 */
using UnityEngine;

public class MonoBehaviourSingleton<T> : MonoBehaviour where T : Component
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                T[] objs = FindObjectsOfType(typeof(T)) as T[];

                if (objs.Length > 0)
                    _instance = objs[0];

                if (objs.Length > 1)
                    Debug.LogError("There is more than one " + typeof(T).Name + " in the scene.");

                if (_instance == null)
                {
                    GameObject go = new GameObject();
                    go.hideFlags = HideFlags.HideAndDontSave;
                    _instance = go.AddComponent<T>();
                }
            }

            return _instance;
        }
    }
}
