/*
 * Gives each component type T one shared Instance. The first read reuses a T already in the scene
 * if there is one. Otherwise it creates a new GameObject named after the type, adds T to it and
 * caches that.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    /// <summary>
    /// singleton instance
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == default(T))
            {
                instance = FindObjectOfType(typeof(T)) as T;
                if (instance == null)
                {
                    instance = new GameObject().AddComponent<T>();
                    instance.gameObject.name = instance.GetType().Name;
                }
            }
            return instance;
        }
    }
}
