using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action after a wait on the game clock. The waits run on an object of the current scene, so a
/// scene load ends them.
/// </summary>
public class CoroutineUtils : MonoBehaviour
{
    private static CoroutineUtils runner;

    public static void CallWaitForSeconds(float seconds, System.Action action)
    {
        if (runner == null)
        {
            runner = new GameObject("CoroutineUtils").AddComponent<CoroutineUtils>();
        }
        runner.StartCoroutine(wait(seconds, action));
    }

    private static IEnumerator wait(float seconds, System.Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
