using UnityEngine;

/// <summary>
/// Singleton version of MonoBehaviour.
/// </summary>
/// <typeparam name="T">The class that inherits SingletonMono</typeparam>
public class ManualSingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Singleton instance, should be only one in the memory.
    /// </summary>
    public static T Instance { get; private set; }

    /// <summary>
    /// Editor callback that names the GameObject after T when the component is added or reset.
    /// </summary>
    private void Reset()
    {
        name = typeof(T).Name;
    }

    /// <summary>
    /// Awake for singleton process.
    /// </summary>
    public virtual void Awake()
    {
        // The first instance to wake wins. A later one destroys its whole GameObject, not only
        // this component. Overrides must call base.Awake.
        if (Instance == null)
        {
            Instance = this as T;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Ondestroy for singleton process.
    /// </summary>
    public virtual void OnDestroy()
    {
        // Only the registered instance clears Instance, so a destroyed duplicate leaves the live
        // one in place.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
