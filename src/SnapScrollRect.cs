using UnityEngine;

/// <summary>
/// The stage view: its content scrolls a page at a time, page 0 first.
/// </summary>
public class SnapScrollRect : MonoBehaviour
{
    [SerializeField]
    private Transform content;
    [SerializeField]
    private float pageWidth = 1080;

    public void ScrollTo(int page, float time)
    {
        LeanTween.value(content.position.x, -page * pageWidth, time).setOnUpdate((float x) =>
        {
            content.position = new Vector3(x, content.position.y, content.position.z);
        });
    }
}
