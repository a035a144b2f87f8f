using UnityEngine;

/// <summary>
/// Base of the scripts that have one live instance: Instance is the live object of type T, or null.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            return FindObjectOfType<T>();
        }
    }
}
