using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its frames on its Image one after another, then raises onFinished.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
    [SerializeField]
    private Sprite[] frames;
    [SerializeField]
    private float frameTime = 0.1f;

    public System.Action onFinished;

    public IEnumerator StartAnimation()
    {
        foreach (var frame in frames)
        {
            GetComponent<Image>().sprite = frame;
            yield return new WaitForSeconds(frameTime);
        }
        if (onFinished != null)
        {
            onFinished();
        }
    }
}
