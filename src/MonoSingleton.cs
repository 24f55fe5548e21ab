/*
 * Gives each subclass T one cached instance, set by its first Awake or found in the scene on first
 * Instance access. Init runs when the instance is cached, and quitting clears the cache.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour
    where T : MonoSingleton<T>
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(T)) as T;
                // Logs an error and returns null when no T exists in the scene.
                if (m_Instance == null)
                {
                    Debug.LogError("No instance of " + typeof(T));
                }
                else
                {
                    m_Instance.Init();
                }
            }

            return m_Instance;
        }
    }

    public virtual void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this as T;
            m_Instance.Init();
        }
    }

    public virtual void Init()
    { 
    }

    void OnApplicationQuit()
    {
        m_Instance = null;
    }
}
