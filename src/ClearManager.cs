using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Records a cleared stage and shows the clear panel with its picture.
/// </summary>
public class ClearManager : MonoBehaviour
{
    [SerializeField]
    private Image clearPanel;
    [SerializeField]
    private ImageData _imageData;

    public void doClear(int stage, int n)
    {
        PlayerPrefs.SetInt("STAGE_CLEAR_" + stage, 1);
        clearPanel.sprite = _imageData.GetObjectSprite("clear" + n);
        clearPanel.gameObject.SetActive(true);
    }
}
