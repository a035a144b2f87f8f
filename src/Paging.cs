/*
 * Plays the button sound and asks the SnapScrollRect to move to the given page, passing 0 as the
 * second argument.
 */
using UnityEngine;

/// <summary>使い方が簡便になるように、
/// Paging用の状態管理を行ってくれるコンポーネント。</summary>
public class Paging : MonoBehaviour {

    [SerializeField] private SnapScrollRect scroll;

    public void ScrollTo(int targetPageId)
    {
        SoundControl.Instance.playSE("s_button", false);
        scroll.ScrollTo(targetPageId, 0);
    }
}
