using UnityEngine;

/// <summary>
/// Base for the managers. Instance is the live object of type T: it is looked up again when none
/// is set or the one set was destroyed, as when the Game scene is reloaded.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType<T>();
            }

            return s_Instance;
        }
    }

    public virtual void Awake()
    {
        s_Instance = this as T;
    }
}
