/*
 * Toggles whether the full-screen mask catches raycasts, so Show blocks taps outside the window
 * and Hide lets them through.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画面全体にMaskedWindowを置く。
/// windowとその直下にmaskImageを置き、rectTransformを全画面に設定。
/// これによりwindowの外がタップできなくなり、maskImageは外からは見えなくなる。
/// </summary>
public class MaskedWindow : MonoBehaviour
{
    [SerializeField]private Image maskImage;
    public void Show()
    {
        maskImage.raycastTarget = true;
    }

    public void Hide()
    {
        maskImage.raycastTarget = false;
    }
}
