using UnityEngine;

/// <summary>
/// Singleton version of MonoBehaviour.
/// On this version: The object doesn't destroy on load sceen!!!
/// </summary>
/// <typeparam name="T">The class that inherits SingletonMono</typeparam>
public class ManualSingletonMonoDontDestroyOnLoad<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Singleton instance, should be only one in the memory.
    /// </summary>
    public static T Instance { get; private set; }

    private void Reset()
    {
        name = typeof(T).Name;
    }

    /// <summary>
    /// Awake for singleton process.
    /// </summary>
    public virtual void Awake()
    {
        // The first instance is kept across scene loads. A copy in a reloaded scene destroys its
        // whole GameObject.
        if (Instance == null)
        {
            Instance = this as T;
        }
        else
        {
            Destroy(gameObject);
        }

        // Keeps the object across scene loads, so Instance stays valid when the menu and battle
        // scenes switch.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Ondestroy for singleton process.
    /// </summary>
    public virtual void OnDestroy()
    {
        // Only the registered instance clears Instance, so destroying a duplicate keeps the live
        // one reachable.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
