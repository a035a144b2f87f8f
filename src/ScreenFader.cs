/*
 * Plays the transition before a stage scene loads. StartFade starts a coroutine that waits half a
 * second, stops the BGM, and picks a backdrop sprite and sound by stage type. It then sets a
 * localized caption and fades in the screen tagged "PreLoad" over 0.5 seconds. After that it waits
 * for the sound to finish, or a fixed 5 seconds when sound is off, and loads scene "stage"
 * followed by the number.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class ScreenFader : SingletonMonoBehaviour<ScreenFader>
{
    /// <summary>
    /// Found by the "PreLoad" tag in Awake; its CanvasGroup is faded and its first child Text
    /// becomes stageText.
    /// </summary>
    GameObject screen = null;

    Text stageText = null;
    
    [SerializeField]
    GameObject imageFadeTarget = null;
    
    [SerializeField]
    Sprite sprite0;
    
    [SerializeField]
    Sprite sprite1;

    [SerializeField]
    Sprite sprite2;

    [SerializeField]
    Sprite spriteSp;

    [SerializeField]
    Text sceneText;
    
    private void Awake()
    {
        if (this != Instance)
        {
            // Destroy(this) removes only this component, not its GameObject, when another instance
            // already exists.
            Destroy(this);
            return;
        }

        if (screen == null)
        {
            // If no object carries the tag, screen stays null and the GetComponentInChildren call
            // below throws.
            screen = GameObject.FindGameObjectWithTag("PreLoad");
        }

        if (stageText == null)
        {
            // 子の Text component を丸ごと取る
            stageText = screen.GetComponentInChildren<Text>();
        }
    }

    /// <summary>
    /// The stage number is 1-based. For example, 3 loads scene "stage3" and uses caption index 2. A
    /// stage of 0 or below makes the caption lookup throw; a stage past the 25 titles, such as a special
    /// stage, gets no caption.
    /// </summary>
    public void StartFade(int stage)
    {
        //hide banner
        if (stage == 25)
        {
            SingletonMonoBehaviour<ADManager>.Instance.hideBannderAdFooter();
        }
        StartCoroutine(FadeIn(stage));
    }

    IEnumerator FadeIn(int stage) 
    {
        yield return new WaitForSeconds(0.5f);

        //stop before BGM 
        BgmManager.Instance.StopImmediately();

        // stage type
        if (StageManager.Instance.getStageType() == StageManager.StageType.Taka)
        {
            imageFadeTarget.GetComponent<Image>().sprite = sprite0;

            //sound
            SoundControl.Instance.playSE("BGM_stage_change_2", false);
        }
        else if (StageManager.Instance.getStageType() == StageManager.StageType.Turu)
        {
            imageFadeTarget.GetComponent<Image>().sprite = sprite1;

            //sound
            SoundControl.Instance.playSE("BGM_stage_change_2", false);
        }
        else if (StageManager.Instance.getStageType() == StageManager.StageType.Hana)
        {
            imageFadeTarget.GetComponent<Image>().sprite = sprite2;

            //sound
            SoundControl.Instance.playSE("BGM_stage_change_2", false);
        }
        else
        {
            imageFadeTarget.GetComponent<Image>().sprite = spriteSp;

            //sound
            SoundControl.Instance.playSE("s_cl_g", false);
        }

        // getFont already chooses by language, so every branch assigns the same result.
        if (LocalizeUtil.Instance.isChineseCH())
        {
            sceneText.font = LocalizeUtil.Instance.getFont();
        }
        else if (LocalizeUtil.Instance.isChineseTW())
        {
            sceneText.font = LocalizeUtil.Instance.getFont();
        }
        else if (LocalizeUtil.Instance.isKorea())
        {
            sceneText.font = LocalizeUtil.Instance.getFont();
        }
        else if (LocalizeUtil.Instance.isEnglish())
        {
            sceneText.font = LocalizeUtil.Instance.getFont();
        }
        else
        {
            sceneText.font = LocalizeUtil.Instance.getFont();
        }
        sceneText.text = getSceneText(stage);



        // The tween runs on its own, so this coroutine goes straight on to the sound wait while
        // the fade is still in progress.
        LeanTween.value(0, 1, 0.5f)
            .setOnUpdate((float val) => {
                screen.GetComponent<CanvasGroup>().alpha = val;
            })
            .setOnComplete(() => {

            });

        //sound check
        if (SoundControl.Instance.isSoundEnabled())
        {
            // Polls once per frame until SoundControl reports nothing playing, so the load waits
            // for the end of the transition sound and is held back for as long as something keeps
            // playing.
            while (SoundControl.Instance.isPlaying())
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(5.0f);
        }

        if (stage == 25)
        {
            SingletonMonoBehaviour<ADManager>.Instance.hideBannderAdFooter();
        }
        // ステージ読み込み(変更)
        SceneManager.LoadScene("stage" + stage.ToString());
    }

    private string getSceneText(int stage)
    {
        // Every language table is bounded by the Japanese table's count, so the others are assumed
        // to be at least that long.
        if (stage > Const.ChangeSceneText.Count)
        {
            return "";
        }
        if (LocalizeUtil.Instance.isChineseTW())
        {
            return ConstZh_TW.ChangeSceneText[stage - 1];
        }
        else if (LocalizeUtil.Instance.isChineseCH())
        {
            return ConstZh_CN.ChangeSceneText[stage - 1];
        }
        else if (LocalizeUtil.Instance.isKorea())
        {
            return ConstKo.ChangeSceneText[stage - 1];
        }
        else if (LocalizeUtil.Instance.isEnglish())
        {
            return ConstEn.ChangeSceneText[stage - 1];
        }
        else
        {
            return Const.ChangeSceneText[stage - 1];
        }
    }
}
