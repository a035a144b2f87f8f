/*
 * Lets any code register actions that run when a GameObject is destroyed, through a hidden helper
 * component added on first use and reused for later registrations.
 */
using UnityEngine;

/// <summary>
/// このクラスや拡張メソッドは
/// GameObjectが削除された時にコールバックする仕組みを実装しています。
/// </summary>
public class OnDestroyCallback : MonoBehaviour
{
    private System.Action onDestroy;

    public static void AddOnDestroyCallback(GameObject gameObject, System.Action callback)
    {
        var component = gameObject.GetComponent<OnDestroyCallback>();
        // Reusing an existing helper means several callbacks on one object share one delegate and
        // run in the order they were added.
        if (!component)
        {
            component = gameObject.AddComponent<OnDestroyCallback>();
            // HideAndDontSave keeps the helper out of the Inspector and out of scene saving.
            component.hideFlags = HideFlags.HideAndDontSave;
        }
        component.onDestroy += callback;
    }

    void OnDestroy()
    {
        if (onDestroy != null)
        {
            onDestroy();
        }
    }
}

public static class OnDestroyCallbackExtensions
{
    public static void AddOnDestroyCallback(this GameObject gameObject, System.Action callback)
    {
        OnDestroyCallback.AddOnDestroyCallback(gameObject, callback);
    }
}
