/*
 * Keeps the first instance alive across scene loads, while any later copy destroys its whole
 * GameObject in Awake. Subclasses that override Awake must call this base version.
 */
using UnityEngine;

public class MonoBehaviourSingletonPersistent<T> : MonoBehaviour where T : Component
{
    public static T Instance { get; private set; }

    public virtual void Awake()
    {
        if (Instance == null)
            {
                Instance = this as T;
                DontDestroyOnLoad(this);
            }
            else
            {
                Destroy(gameObject);
            }
    }
}
