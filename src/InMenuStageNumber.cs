/*
 * Each time the object is enabled, labels the current stage in the active language, or shows "SP"
 * past stage 30, then applies the localized font.
 */
using UnityEngine;
using UnityEngine.UI;

public class InMenuStageNumber : MonoBehaviour
{
    [SerializeField]
    private Text stageText;

    private void OnEnable()
    {
        if (StageManager.Instance.StageNumber <= 30)
        {
            if (LocalizeUtil.Instance.isChineseCH()) {
                stageText.text = "关卡" + StageManager.Instance.StageNumber;
            } else if (LocalizeUtil.Instance.isChineseTW()) {
                stageText.text = "關卡" + StageManager.Instance.StageNumber;
            } else if (LocalizeUtil.Instance.isKorea()) {
                stageText.text = "스테이지" + StageManager.Instance.StageNumber;
            } else if (LocalizeUtil.Instance.isEnglish()) {
                // The prefix and number join with no space, so stage 5 reads "Stage5".
                stageText.text = "Stage" + StageManager.Instance.StageNumber;
            } else {
                // Any language not matched above gets the Japanese prefix.
                stageText.text = "ステージ" + StageManager.Instance.StageNumber;
            }
        }
        else
        {
            stageText.text = "SP";
        }

        // Runs after either branch, so "SP" also uses this font.
        stageText.font = LocalizeUtil.Instance.getStageNumberFont();
    }
}
