using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class EndingManager : MonoBehaviour {
    [SerializeField]
    private GameObject imgEnd;
    [SerializeField]
    private GameObject imgFrame;
    [SerializeField]
    private GameObject imgBG;
    [SerializeField]
    private Text textEnd;
    [SerializeField]
    private Button btnNext;
    [SerializeField]
    private Sprite[] endImages;

    private int countClickNext = 1;
    [SerializeField]
    private GameObject end2;
    [SerializeField]
    private GameObject endRootObj;
    [SerializeField]
    private GameObject endReview;
    private bool showedEnd = false;

    [SerializeField]
    private string androidAppUrl = "https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=ja";
    [SerializeField]
    private string iosAppUrl = "https://itunes.apple.com/jp/app/idYOUR_APP_ID?l=ja&mt=8";

    private void Awake()
    {
        countClickNext = 1;
    }

    void OnEnable () {
        
    } 
	
	void Start () {
        startEnding();
	}

    public void onTapButtonSE()
    {
        SoundControl.Instance.playSE("s_dodon");
    }

    public void onTapOK()
    {
        SoundControl.Instance.StopSE();
        onTapButtonSE();
        endRootObj.SetActive(false);
        endReview.SetActive(true);
    }

    public IEnumerator LoadScene(string sceneName)
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(sceneName);
    }

    void startEnding()
    {
        PlayerPrefs.SetInt("SHOWED_ED", 1);
        CoroutineUtils.CallWaitForSeconds(2,()=>
        {
            SoundControl.Instance.playSE("s_nami", true);
        });
        
        StartCoroutine(startFadeIn());
    }

    public void OnClickNext()
    {
        if (showedEnd == false)
        {
            if (countClickNext != 5)
            {
                imgEnd.GetComponent<Image>().sprite = endImages[countClickNext];
            }


            if (countClickNext == 3)
            {
                SoundControl.Instance.playSE("s_shock", false);
            }
            else if (countClickNext == 5)
            {
                btnNext.GetComponent<Image>().raycastTarget = false;
                LeanTween.value(1f, 0, 3).setOnUpdate((float val) =>
                {
                    imgEnd.GetComponent<Image>().color = new Color(1, 1, 1, val);
                }).setOnComplete(() =>
                {
                    LeanTween.value(0, 1, 3).setOnUpdate((float val) =>
                    {
                        imgEnd.GetComponent<Image>().sprite = endImages[5];
                        imgEnd.GetComponent<Image>().color = new Color(1, 1, 1, val);
                    }).setOnComplete(() =>
                    {
                        SoundControl.Instance.StopSE();
                        SoundControl.Instance.playSE("s_last", false);

                        btnNext.gameObject.SetActive(false);
                        StartCoroutine(showText());
                    });
                });
            }

            countClickNext++;
        }
        else
        {
            imgEnd.SetActive(false);
            imgFrame.SetActive(false);
            textEnd.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(false);
            end2.SetActive(true);
            SingletonMonoBehaviour<IconLinkManager>.Instance.showIconLinksEnding();
        }

    }

    IEnumerator showText()
    {
        if (LocalizeUtil.Instance.isJapanese())
        {
            yield return new WaitForSeconds(3f);
            textEnd.text = "つ";
            textEnd.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.8f);
            textEnd.text = "つづ";
            yield return new WaitForSeconds(0.8f);
            textEnd.text = "つづく";
            yield return new WaitForSeconds(0.8f);
            textEnd.text = "つづく・";
            yield return new WaitForSeconds(0.8f);
            textEnd.text = "つづく・・";
            yield return new WaitForSeconds(0.8f);
            textEnd.text = "つづく・・・";
            yield return new WaitForSeconds(0.8f);
        }
        else
        {
            yield return new WaitForSeconds(3f);
            textEnd.text = "to";
            textEnd.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.8f);
            textEnd.text = "to be";
            yield return new WaitForSeconds(0.8f);
            textEnd.text = "to be continued";
            yield return new WaitForSeconds(0.8f);
            textEnd.text = "to be continued・";
            yield return new WaitForSeconds(0.8f);
            textEnd.text = "to be continued・・";
            yield return new WaitForSeconds(0.8f);
            textEnd.text = "to be continued・・・";
            yield return new WaitForSeconds(0.8f);
        }


        yield return new WaitForSeconds(1f);
        showedEnd = true;
        btnNext.GetComponent<Image>().raycastTarget = true;
        btnNext.gameObject.SetActive(true);
    }

    IEnumerator startFadeIn()
    {
        yield return new WaitForSeconds(3f);
        LeanTween.value(0f, 1f, 3).setOnUpdate((float val) =>
        {
            imgBG.GetComponent<Image>().color = new Color(1, 1, 1, val);
        }).setOnComplete(() =>
        {

        });

        yield return new WaitForSeconds(1f);
        LeanTween.value(0f, 1f, 3).setOnUpdate((float val) =>
        {
            imgFrame.GetComponent<Image>().color = new Color(1, 1, 1, val);
        }).setOnComplete(() =>
        {
            LeanTween.value(0f, 1f, 3).setOnUpdate((float val) =>
            {
                imgEnd.GetComponent<Image>().color = new Color(1, 1, 1, val);
            }).setOnComplete(() =>
            {
                btnNext.gameObject.SetActive(true);
            });
        }).setDelay(1f);
    }

    public void onTapTwitterAcc()
    {
        Application.OpenURL("https://twitter.com/example_studio");
    }

    public void openReview()
    {
        Application.OpenURL(getAppUrl());

    }

    private string getAppUrl()
    {
        var url = androidAppUrl;

#if UNITY_IOS
        url = iosAppUrl;
#endif
        return url;
    }

    public void onTapReviewOK()
    {
        SoundControl.Instance.playSE("s_button", false);
        openReview();
        StartCoroutine(totitle());
    }
    public void onTapReviewNG()
    {
        SoundControl.Instance.playSE("s_button", false);
        StartCoroutine(totitle());
    }

    private IEnumerator totitle()
    {
        SoundControl.Instance.playSE("s_button", false);
        yield return new WaitForSeconds(0.2f);
        BgmManager.Instance.StopImmediately();
        SceneManager.LoadScene("title");
    }
}
