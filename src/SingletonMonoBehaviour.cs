/*
 * Finds and caches the scene's T component on first access, searches again whenever the cache
 * reads null, and logs an error if none exists.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour
        where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                    Debug.LogError(typeof(T) + "is nothing");
            }
            return instance;
        }
    }
}
