using UnityEngine;

/// <summary>
/// Drag this class into an existing GameObject to create the Singleton instance
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
    private static T m_Instance = null;

    public static T instance {
        get {
            if (m_Instance == null) {
                // An instance already in the scene is preferred; a new GameObject is created only
                // when none is found.
                m_Instance = FindObjectOfType(typeof(T)) as T;

                // if singleton instance is still null, then instantiate this object
                if (m_Instance == null) {
                    m_Instance = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T)).GetComponent<T>();
                    // Init runs only for auto-created instances, never for ones found in the scene
                    // or set in Awake.
                    m_Instance.Init();
                }
            }
            return m_Instance;
        }
    }

    void Awake() {
        // The first instance wins; a later duplicate leaves the reference unchanged.
        if (m_Instance == null)
            m_Instance = this as T;
    }

    /// <summary>
    /// When Unity quits, it destroys objects in a random order.
    /// In principle, a Singleton is only destroyed when application quits.
    /// </summary>
    void OnApplicationQuit() {
        m_Instance = null;
    }

    public virtual void Init() {
    }
}
