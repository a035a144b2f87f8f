/*
 * Runs the stage 10 puzzle. Awake makes sure BgmManager and StageManager exist and caches
 * components found by tag, and OnEnable starts BGM_tsuru and hands ItemUseAction to ActionManager.
 * Tap handlers put items into itemManager, and ItemUseAction routes each item drop to a use
 * method. The cond_ flags chain those uses: suribati is placed, yakusou1 then yakusou2 go into it,
 * suribou then yields kusuri, and kusuri then houtai go on obj_turu. houtai triggers OnTapTuru,
 * whose animation ends in showClearMark, and tapping the clear mark calls doClear. Tapping
 * yakusou3 leads to game over 15.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage10Action : MonoBehaviour {
    //Obj群
    [SerializeField]
    private GameObject obj_houtai;

    [SerializeField]
    private GameObject obj_yakusou1;
    [SerializeField]
    private GameObject obj_yakusou2;
    [SerializeField]
    private GameObject obj_yakusou3;
    [SerializeField]
    private GameObject obj_suribati;
    [SerializeField]
    private GameObject obj_suribou;

    [SerializeField]
    private GameObject obj_suribati_set;
    [SerializeField]
    private GameObject obj_suribou_set;

    [SerializeField]
    private GameObject obj_turu;
    [SerializeField]
    private GameObject obj_turuji;
    [SerializeField]
    private GameObject obj_a04;

    [SerializeField]
    private GameObject clearEffect;
    [SerializeField]
    private ImageData _imageData;

    //獲得アイテム群
    private bool cond_useYakusou1 = false;

    /// <summary>
    /// Set by useYakusou2, which needs cond_useYakusou1; useSuribou checks it before it runs.
    /// </summary>
    private bool cond_useYakusou2 = false;
    /// <summary>
    /// Set by useKusuri, which has no precondition; useHoutai requires it.
    /// </summary>
    private bool cond_useKusuri = false;
    /// <summary>
    /// Set by useHoutai; until it is true, OnTapTuru ignores taps.
    /// </summary>
    private bool cond_useHoutai = false;

    /// <summary>
    /// Found by the MaskWindow tag in Awake; most actions call Show first, and some call Hide once
    /// they are done.
    /// </summary>
    private MaskedWindow gameOverMask;

    [SerializeField]
    private ItemManager itemManager;

    private ClearManager clearManager;

    private GameOverManager gameOverManager;

    private SnapScrollRect snapScroll;

    // Use this for initialization
    public void Awake()
    {
        // Creates BgmManager and StageManager objects when none exist, so that OnEnable, which
        // runs after Awake, can call BgmManager.Instance.Play.
        if (BgmManager.Instance == null)
        {
            GameObject bgmObj = new GameObject("BgmManager");
            bgmObj.AddComponent<BgmManager>();
            BgmManager.Instance.DebugMode = false;
        }

        if (StageManager.Instance == null)
        {
            GameObject StageManagerObj = new GameObject("StageManager");
            StageManagerObj.AddComponent<StageManager>();
        }

        // The three managers come from the object tagged Manager; if no object has that tag,
        // managerObj is null and the GetComponent calls throw.
        var managerObj = GameObject.FindGameObjectWithTag("Manager");

        if (clearManager == null)
        {
            clearManager = managerObj.GetComponent<ClearManager>();
        }

        if (gameOverManager == null)
        {
            gameOverManager = managerObj.GetComponent<GameOverManager>();
        }

        if (gameOverMask == null)
        {
            gameOverMask = GameObject.FindGameObjectWithTag("MaskWindow").GetComponent<MaskedWindow>();
        }

        if (snapScroll == null)
        {
            snapScroll = GameObject.FindGameObjectWithTag("snapScroll").GetComponent<SnapScrollRect>();
        }
    }

    void OnDisable()
    {
    }

    void OnEnable()
    {
        // Runs on each enable, so every enable plays BGM_tsuru and calls AddAction with
        // ItemUseAction again.
        BgmManager.Instance.Play("BGM_tsuru");

        GameObject managerObj = GameObject.FindGameObjectWithTag("Manager");
        if (managerObj != null)
        {
            managerObj.GetComponent<ActionManager>().AddAction(ItemUseAction);
        }
    }

    public void OnTapHoutai()
    {
        // Pickup pattern shared by the tap handlers: show the mask, play s_get, hide the scene
        // object so it cannot be tapped again, add the item by its tag, then show its popup.
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        obj_houtai.SetActive(false);
        itemManager.OnTappedItem("item/houtai");
        itemManager.getItemPopup("m105-2_houtai_pop");
    }

    public void OnTapYakusou1()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        obj_yakusou1.SetActive(false);
        itemManager.OnTappedItem("item/yakusou1");
        itemManager.getItemPopup("m101_yakusou1_pop");
    }

    public void OnTapYakusou2()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        obj_yakusou2.SetActive(false);
        itemManager.OnTappedItem("item/yakusou2");
        itemManager.getItemPopup("m102_yakusou2_pop");
    }
    /// <summary>
    /// yakusou3 is never added as an item; 1.2 seconds after the tap, gameOverManager ends the
    /// stage with game over 15.
    /// </summary>
    public void OnTapYakusou3()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_pon");
        CoroutineUtils.CallWaitForSeconds(1.2f, () =>
        {
            gameOverManager.doGameOver(15);
        });
    }
    public void OnTapSuribati()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        obj_suribati.SetActive(false);
        itemManager.OnTappedItem("item/suribati");
        itemManager.getItemPopup("m52_suribati1_pop");
    }
    public void OnTapSuribou()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        obj_suribou.SetActive(false);
        itemManager.OnTappedItem("item/suribou");
        itemManager.getItemPopup("m55-1_suribou1_pop");
    }

    public void OnTapClear()
    {
        SoundControl.Instance.playSE("s_cl_mark");
        CoroutineUtils.CallWaitForSeconds(1.5f, () =>
        {
            clearManager.doClear(10, 10);
        });
    }

    /// <summary>
    /// Called from the obj_a04 animation's onFinished event; it hides the mask that OnTapTuru
    /// showed and reveals clearEffect.
    /// </summary>
    private void showClearMark()
    {
        gameOverMask.Hide();
        SoundControl.Instance.playSE("s_cl_appearance");
        clearEffect.SetActive(true);
    }

    /// <summary>
    /// Reached by a tap or one second after useHoutai. Hiding obj_turu and obj_turuji and
    /// activating obj_a04 swaps in the sprite animation, with s_turu at 1 second and s_fly_b at 2
    /// seconds.
    /// </summary>
    public void OnTapTuru()
    {
        if (cond_useHoutai == true)
        {
            gameOverMask.Show();
            obj_turu.SetActive(false);
            obj_turuji.SetActive(false);
            obj_a04.SetActive(true);
            var spriteAnimation = obj_a04.GetComponent<SpriteAnimation>();
            // Subscribed before StartAnimation so that the animation's onFinished event calls
            // showClearMark.
            spriteAnimation.onFinished += showClearMark;
            StartCoroutine(spriteAnimation.StartAnimation());
            CoroutineUtils.CallWaitForSeconds(1f, () =>
            {
                SoundControl.Instance.playSE("s_turu");
            });
            CoroutineUtils.CallWaitForSeconds(2f, () =>
            {
                SoundControl.Instance.playSE("s_fly_b");
            });

        }
    }

    /// <summary>
    /// Has no precondition: dropping suribati on putarea shows obj_suribati_set, which is the drop
    /// target for yakusou1, yakusou2 and suribou.
    /// </summary>
    private void useSuribati()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_put");
        itemManager.deleteItem("item/suribati");
        obj_suribati_set.SetActive(true);
        gameOverMask.Hide();
    }

    /// <summary>
    /// Without cond_useYakusou2 the drop does nothing, and suribou is not deleted from the
    /// inventory.
    /// </summary>
    private void useSuribou()
    {
        if (cond_useYakusou2 == true)
        {
            gameOverMask.Show();
            obj_suribou_set.SetActive(true);
            SoundControl.Instance.playSE("s_suribou");
            itemManager.deleteItem("item/suribou");
            obj_suribou_set.GetComponent<Animator>().enabled = true;
            // getItemKusuri runs 2.2 seconds after the Animator is enabled; it adds kusuri, hides
            // obj_suribou_set and stops sound effects.
            CoroutineUtils.CallWaitForSeconds(2.2f, () =>
            {
                getItemKusuri();
            });
        }
    }
    private void getItemKusuri()
    {
        itemManager.OnTappedItem("item/kusuri");
        itemManager.getItemPopup("m104_kusuri_pop");
        obj_suribou_set.SetActive(false);
        SoundControl.Instance.StopSE();
    }

    /// <summary>
    /// Checks no flag: it swaps the sprite of obj_suribati_set to m52_2suribati1_2 and sets
    /// cond_useYakusou1, which unlocks useYakusou2.
    /// </summary>
    private void useYakusou1()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_put");
        itemManager.deleteItem("item/yakusou1");
        obj_suribati_set.GetComponent<Image>().sprite = _imageData.GetObjectSprite("m52_2suribati1_2");
        cond_useYakusou1 = true;
        gameOverMask.Hide();
    }

    /// <summary>
    /// Ignored until cond_useYakusou1 is set; on success it changes no sprite and only consumes the
    /// item and sets cond_useYakusou2.
    /// </summary>
    private void useYakusou2()
    {
        if (cond_useYakusou1 == true)
        {
            gameOverMask.Show();
            SoundControl.Instance.playSE("s_put");
            itemManager.deleteItem("item/yakusou2");

            cond_useYakusou2 = true;
            gameOverMask.Hide();
        }
    }

    /// <summary>
    /// Changes obj_turu to the c31_turu3 sprite and sets cond_useKusuri, the gate for useHoutai.
    /// </summary>
    private void useKusuri()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_kaifuku");
        obj_turu.GetComponent<Image>().sprite = _imageData.GetCharaSprite("c31_turu3");
        itemManager.deleteItem("item/kusuri");
        cond_useKusuri = true;
        gameOverMask.Hide();
    }

    /// <summary>
    /// cond_useHoutai is set before the delayed OnTapTuru call so that the call passes its check
    /// one second later.
    /// </summary>
    private void useHoutai()
    {
        if (cond_useKusuri == true)
        {
            gameOverMask.Show();
            SoundControl.Instance.playSE("s_turu");
            obj_turu.GetComponent<Image>().sprite = _imageData.GetCharaSprite("c32_turu4");
            itemManager.deleteItem("item/houtai");
            cond_useHoutai = true;
            CoroutineUtils.CallWaitForSeconds(1, () =>
            {
                OnTapTuru();
            });
        }
    }

    //アイテム使用時の挙動を定義
    public void ItemUseAction(string self, string target, string tag, string targetTag, GameObject targetObj)
    {
        // Each branch matches the dragged item's tag and the drop target's name. Pairs not listed
        // are ignored, and self, targetTag and targetObj are not read.
        if (tag == "item/suribati" && target == "putarea")
        {
            useSuribati();
        }
        else if (tag == "item/yakusou1" && target == "obj_suribati_set")
        {
            useYakusou1();
        }
        else if (tag == "item/yakusou2" && target == "obj_suribati_set")
        {
            useYakusou2();
        }
        else if (tag == "item/suribou" && target == "obj_suribati_set")
        {
            useSuribou();
        }
        else if (tag == "item/kusuri" && target == "obj_turu")
        {
            useKusuri();
        }
        else if (tag == "item/houtai" && target == "obj_turu")
        {
            useHoutai();
        }
    }
}
