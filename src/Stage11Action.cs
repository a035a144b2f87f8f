/*
 * Runs the stage 11 puzzle, with the same Awake and OnEnable setup as Stage10Action. Taps put the
 * pot, branch and book items into itemManager, and Update merges hon1 and hon2 into hon3 once both
 * are held. hon3 placed on hon_set_area shows a book that one tap opens, and after that
 * magicaltubo1 brings obj_witch_ok while magicaltubo2 leads to game over 16. eda2 dropped on
 * obj_hosi32 turns into magicalstick, and the stick dropped on obj_witch_ok sets cond_SetStick.
 * OnTapWitch then plays the obj_turu sprite sequence and shows the clear mark, whose tap calls
 * doClear.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage11Action : MonoBehaviour {
    //Obj群
    [SerializeField]
    private GameObject obj_eda;

    [SerializeField]
    private GameObject obj_tubo1;
    [SerializeField]
    private GameObject obj_tubo2;
    [SerializeField]
    private GameObject obj_hon1;
    [SerializeField]
    private GameObject obj_hon2;
    [SerializeField]
    private GameObject obj_star;

    [SerializeField]
    private GameObject obj_hon_set;
    [SerializeField]
    private GameObject obj_witch_ok;
    [SerializeField]
    private GameObject obj_witch_ng;
    [SerializeField]
    private GameObject obj_kirakira;

    [SerializeField]
    private GameObject obj_turu;

    [SerializeField]
    private GameObject clearEffect;
    [SerializeField]
    private ImageData _imageData;

    //獲得アイテム群
    private bool cond_IsBookOpen = false;

    /// <summary>
    /// Set only by useStick; OnTapWitch does nothing until it is true.
    /// </summary>
    private bool cond_SetStick = false;

    /// <summary>
    /// Set at the start of the first successful OnTapWitch so that the sequence runs once.
    /// </summary>
    private bool cond_IsTuruChanged = false;

    private MaskedWindow gameOverMask;

    [SerializeField]
    private ItemManager itemManager;

    private ClearManager clearManager;

    private GameOverManager gameOverManager;
    private SnapScrollRect snapScroll;

    /// <summary>
    /// Creates missing BgmManager and StageManager objects and caches the manager, mask and scroll
    /// components found by tag, as in Stage10Action.
    /// </summary>
    public void Awake()
    {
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
        // Each enable plays BGM_tsuru and registers ItemUseAction again; if no object is tagged
        // Manager, the registration is skipped.
        BgmManager.Instance.Play("BGM_tsuru");

        GameObject managerObj = GameObject.FindGameObjectWithTag("Manager");
        if (managerObj != null)
        {
            managerObj.GetComponent<ActionManager>().AddAction(ItemUseAction);
        }
    }

    /// <summary>
    /// Pickup pattern shared by these handlers: show the mask, play s_get, hide the scene object,
    /// add the item by its tag and show its popup. The item tags differ from the object names, for
    /// example obj_eda gives item/eda2.
    /// </summary>
    public void OnTapEda()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        obj_eda.SetActive(false);
        itemManager.OnTappedItem("item/eda2");
        itemManager.getItemPopup("m115_eda2_pop");
    }

    public void OnTapTubo1()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        obj_tubo1.SetActive(false);
        itemManager.OnTappedItem("item/magicaltubo1");
        itemManager.getItemPopup("m108_mahounotubo1_pop");
    }

    public void OnTapTubo2()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        obj_tubo2.SetActive(false);
        itemManager.OnTappedItem("item/magicaltubo2");
        itemManager.getItemPopup("m109_mahounotubo2_pop");
    }

    public void OnTapHon1()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        obj_hon1.SetActive(false);
        itemManager.OnTappedItem("item/hon1");
        itemManager.getItemPopup("m111_hon1_pop");
    }

    public void OnTapHon2()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        obj_hon2.SetActive(false);
        itemManager.OnTappedItem("item/hon2");
        itemManager.getItemPopup("m112_hon2_pop");
    }

    /// <summary>
    /// Replaces hon1 and hon2 in the inventory with the single item hon3; it is called from Update,
    /// not from a tap.
    /// </summary>
    private void GetHon3()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_get");
        itemManager.deleteItem("item/hon1");
        itemManager.deleteItem("item/hon2");
        itemManager.OnTappedItem("item/hon3");
        itemManager.getItemPopup("m113-1_hon3_pop");
    }

    public void OnTapHon3()
    {
        // Opens the book only once. SetNativeSize resizes the image to the m113-2_hon4 sprite, and
        // cond_IsBookOpen unlocks both pot drops.
        if (cond_IsBookOpen == false)
        {
            gameOverMask.Show();
            cond_IsBookOpen = true;
            SoundControl.Instance.playSE("s_book_open");
            obj_hon_set.GetComponent<Image>().sprite = _imageData.GetObjectSprite("m113-2_hon4");
            obj_hon_set.GetComponent<Image>().SetNativeSize();
            gameOverMask.Hide();
        }
    }

    private bool CheckOwnAllHon()
    {
        if (itemManager.CheckItem("item/hon1") && itemManager.CheckItem("item/hon2"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Polls the inventory every frame. Example: once hon1 and hon2 are both picked up and hon3 is
    /// not held, the next frame calls GetHon3; after that, hon3 is held or hon1 and hon2 are gone,
    /// so the condition stays false.
    /// </summary>
    private void Update()
    {
        if (!itemManager.CheckItem("item/hon3") && CheckOwnAllHon())
        {
            GetHon3();
        }
    }

    public void OnTapWitch()
    {
        // Needs the stick set and runs once. cond_IsTuruChanged is set at once, so if a tap starts
        // the sequence during useStick's one-second delay, the delayed call is ignored.
        if (cond_SetStick == true && cond_IsTuruChanged == false)
        {
            gameOverMask.Show();
            cond_IsTuruChanged = true;
            SoundControl.Instance.playSE("s_magic_stick");
            obj_kirakira.SetActive(true);
            // Six swaps at 0.3 second steps (turu at 0.3, musume at 0.6, and so on up to musume at
            // 1.8) leave obj_turu on the c46_musume1 sprite. s_cl_appearance plays at 2.8 seconds
            // and the clear mark appears at 3.5.
            CoroutineUtils.CallWaitForSeconds(0.3f, () =>
            {
                showTuru();
            });
            CoroutineUtils.CallWaitForSeconds(0.6f, () =>
            {
                showMusume();
            });
            CoroutineUtils.CallWaitForSeconds(0.9f, () =>
            {
                showTuru();
            });
            CoroutineUtils.CallWaitForSeconds(1.2f, () =>
            {
                showMusume();
            });
            CoroutineUtils.CallWaitForSeconds(1.5f, () =>
            {
                showTuru();
            });
            CoroutineUtils.CallWaitForSeconds(1.8f, () =>
            {
                showMusume();
            });
            
            CoroutineUtils.CallWaitForSeconds(2.8f,()=>
            {
                SoundControl.Instance.playSE("s_cl_appearance");
            });
            CoroutineUtils.CallWaitForSeconds(3.5f, () =>
            {
                showClearMark();
            });
        }
    }

    void showTuru()
    {
        obj_turu.GetComponent<Image>().sprite = _imageData.GetCharaSprite("c33_turu5");
        obj_turu.GetComponent<Image>().SetNativeSize();
    }

    void showMusume()
    {
        obj_turu.GetComponent<Image>().sprite = _imageData.GetCharaSprite("c46_musume1");
        obj_turu.GetComponent<Image>().SetNativeSize();

    }

    public void OnTapClear()
    {
        SoundControl.Instance.playSE("s_cl_mark");
        CoroutineUtils.CallWaitForSeconds(1.5f, () =>
        {
            clearManager.doClear(11, 11);
        });
    }

    /// <summary>
    /// Plays no sound itself, because OnTapWitch schedules s_cl_appearance 0.7 seconds before this
    /// call.
    /// </summary>
    private void showClearMark()
    {
        gameOverMask.Hide();
        clearEffect.SetActive(true);
    }

    /// <summary>
    /// Dropping eda2 on obj_hosi32 hides obj_star and swaps eda2 for magicalstick in one step.
    /// </summary>
    private void useEda()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_witch");
        obj_star.SetActive(false);
        itemManager.deleteItem("item/eda2");
        itemManager.OnTappedItem("item/magicalstick");
        itemManager.getItemPopup("m114_mahoustik_pop");
    }

    /// <summary>
    /// Has no precondition; it shows obj_hon_set, which OnTapHon3 then opens.
    /// </summary>
    private void useHon3()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_put");
        itemManager.deleteItem("item/hon3");
        obj_hon_set.SetActive(true);
        gameOverMask.Hide();
    }

    /// <summary>
    /// Ignored until the book is open. Activating obj_witch_ok also blocks useTubo2, and
    /// obj_witch_ok is the drop target for the stick.
    /// </summary>
    private void useTubo1()
    {
        if (cond_IsBookOpen == true)
        {
            gameOverMask.Show();
            SoundControl.Instance.playSE("s_witch");
            itemManager.deleteItem("item/magicaltubo1");
            obj_witch_ok.SetActive(true);
            gameOverMask.Hide();
        }
    }

    private void useTubo2()
    {
        // Fires only while the book is open and obj_witch_ok is inactive, so after tubo1 has been
        // used, dropping tubo2 does nothing.
        if (cond_IsBookOpen == true && !obj_witch_ok.activeSelf)
        {
            gameOverMask.Show();
            SoundControl.Instance.playSE("s_pon");
            itemManager.deleteItem("item/magicaltubo2");
            obj_witch_ng.SetActive(true);
            CoroutineUtils.CallWaitForSeconds(1f, () =>
            {
                gameOverManager.doGameOver(16);
            });
            // The mask is hidden right away, one second before the delayed doGameOver.
            gameOverMask.Hide();
        }

    }

    /// <summary>
    /// Checks no flag; the drop target is obj_witch_ok itself. Setting cond_SetStick before the
    /// one-second delayed OnTapWitch call lets that call pass its check.
    /// </summary>
    private void useStick()
    {
        gameOverMask.Show();
        SoundControl.Instance.playSE("s_witch");
        itemManager.deleteItem("item/magicalstick");
        obj_witch_ok.GetComponent<Image>().sprite = _imageData.GetCharaSprite("c50_witch2");
        obj_witch_ok.GetComponent<Image>().SetNativeSize();
        cond_SetStick = true;
        CoroutineUtils.CallWaitForSeconds(1f, () =>
        {
            OnTapWitch();
        });
    }

    /// <summary>
    /// Dispatches on the item tag and the drop target's name. Three items share hon_set_area, and
    /// pairs not listed are ignored.
    /// </summary>
    public void ItemUseAction(string self, string target, string tag, string targetTag, GameObject targetObj)
    {
        if (tag == "item/eda2" && target == "obj_hosi32")
        {
            useEda();
        }
        else if (tag == "item/hon3" && target == "hon_set_area")
        {
            useHon3();
        }
        else if (tag == "item/magicaltubo1" && target == "hon_set_area")
        {
            useTubo1();
        }
        else if (tag == "item/magicaltubo2" && target == "hon_set_area")
        {
            useTubo2();
        }
        else if (tag == "item/magicalstick" && target == "obj_witch_ok")
        {
            useStick();
        }
    }
}
