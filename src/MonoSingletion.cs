using UnityEngine;

/// <summary>
/// MonoBehaviour singleton. Instance returns the component already in the scene, or makes a
/// GameObject named after the type and adds the component to it. Subclasses set up in OnAwake.
/// </summary>
public class MonoSingletion<T> : MonoBehaviour where T : MonoSingletion<T>
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
                if (m_Instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    m_Instance = go.AddComponent<T>();
                }
            }
            return m_Instance;
        }
    }

    void Awake()
    {
        if (m_Instance == null)
            m_Instance = (T)this;
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }
}
