/*
 * Drives the in-game menu. Start wires each button's click to a handler; opening refreshes the
 * sound icon from SoundControl before showing the panel, and closing hides it. Retry and
 * other-stage requests go to the GameOverManager on the scene object named "Manager". The info
 * button opens a URL set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class MenuManager : MonoBehaviour {

    [SerializeField] Sprite soundOn;
    [SerializeField] Sprite soundOff;

    [SerializeField] string infoURL;

    [SerializeField] GameObject menuPanel;
    [SerializeField] GameObject btnHint;
    [SerializeField] GameObject btnRetry;
    [SerializeField] GameObject btnOther;
    [SerializeField] GameObject btnSound;
    [SerializeField] GameObject btnHowto;
    [SerializeField] GameObject btnInfo;
    [SerializeField] GameObject btnMenu;
    [SerializeField] GameObject btnClose;

    void Start()
    {
        btnRetry.GetComponent<Button>().onClick.AddListener(onTapRetry);
        btnOther.GetComponent<Button>().onClick.AddListener(onTapOther);
        btnSound.GetComponent<Button>().onClick.AddListener(onTapSoundConfig);
        btnInfo.GetComponent<Button>().onClick.AddListener(onTapInfo);
        btnMenu.GetComponent<Button>().onClick.AddListener(onOpenMenu);
        btnClose.GetComponent<Button>().onClick.AddListener(onCloseMenu);
    }

    public void onOpenMenu()
    {
        onTapButtonSE();

        // The icon is synced on every open so that it matches the current sound setting, even if
        // that changed while the panel was hidden.
        if (SoundControl.Instance.isSoundEnabled())
        {
            btnSound.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            btnSound.GetComponent<Image>().sprite = soundOff;
        }

        menuPanel.SetActive(true);
    }

    public void onCloseMenu()
    {
        onTapButtonSE();

        menuPanel.SetActive(false);
    }

    public void onTapRetry()
    {
        menuPanel.SetActive(false);
        // Needs an active GameObject named "Manager" carrying GameOverManager; if GameObject.Find
        // returns null, this line throws.
        GameObject.Find("Manager").GetComponent<GameOverManager>().OnTapRetryStageFromMenu();
    }

    public void onTapOther()
    {
        // Clears StageManager's selection flag before handing off to GameOverManager.
        StageManager.Instance.isSelected = false;

        GameObject.Find("Manager").GetComponent<GameOverManager>().OnTapOtherStageFromMenu();
    }

    public void onTapButtonSE()
    {
        SoundControl.Instance.playSE("s_button", false);
    }

    public void onTapSoundConfig()
    {
        // The sprite shows the state after the tap. For example, tapping while sound is enabled
        // shows soundOff and disables sound.
        if (SoundControl.Instance.isSoundEnabled())
        {
            btnSound.GetComponent<Image>().sprite = soundOff;
            SoundControl.Instance.disableSoundConfig();
        }
        else
        {
            btnSound.GetComponent<Image>().sprite = soundOn;
            SoundControl.Instance.enableSoundConfig();
        }
    }

    public void onTapInfo()
    {
        onTapButtonSE();
        Application.OpenURL(infoURL);
    }
}
