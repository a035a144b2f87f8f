/*
 * Maps the active language to per-screen fonts and font sizes for UI text, and is reached as a
 * single instance through Instance. Japanese, English and Korean checks compare the I2
 * Localization current language against the name constants, while the Chinese checks read the
 * operating system language from Unity. Each font getter tests Chinese first, then Korean, then
 * English, and falls back to the Japanese slot when none match, so Japanese and any other language
 * get the Japanese asset. Fonts are assigned in the Inspector and returned as they are, so an
 * empty slot yields null.
 */
using I2.Loc;
using UnityEngine;

public class LocalizeUtil : SingletonMonoBehaviour<LocalizeUtil> {

    public const string LANG_ZN = "Chinese"; // I2で定義している言語名を定数化
    /// <summary>
    /// setChiniseTW and setChiniseCH write these two names into the I2 current language, so they
    /// must match I2's language entries exactly.
    /// </summary>
    public const string LANG_ZH_TW = "Chinese (Traditional)"; // I2で定義している言語名を定数化
    public const string LANG_ZH_CH = "Chinese (Simplified)"; // I2で定義している言語名を定数化
    public const string LANG_JP = "Japanese"; // I2で定義している言語名を定数化
    public const string LANG_KO = "Korean"; // I2で定義している言語名を定数化
    public const string LANG_EN = "English"; // I2で定義している言語名を定数化


    /// <summary>
    /// Each text role below has one slot per language group (jp, en, ko, zh or ZN), and the
    /// matching getter picks one.
    /// </summary>
    [SerializeField]
    Font font_jp;

    [SerializeField]
    Font font_en;

    [SerializeField]
    Font font_ko;

    [SerializeField]
    Font font_zh;

    [SerializeField]
    Font hintFont_JP;

    [SerializeField]
    Font hintFont_ZN;

    [SerializeField]
    Font hintFont_KO;
    
    [SerializeField]
    Font hintFont_EN;


    [SerializeField]
    Font SceneStartFont_JP;

    [SerializeField]
    Font SceneStartFont_ZN;

    [SerializeField]
    Font SceneStartFont_KO;

    [SerializeField]
    Font SceneStartFont_EN;

    [SerializeField]
    Font StageNumberFont_JP;

    [SerializeField]
    Font StageNumberFont_ZN;

    [SerializeField]
    Font StageNumberFont_KO;

    [SerializeField]
    Font StageNumberFont_EN;

    [SerializeField]
    Font ItemTitleFont_JP;

    [SerializeField]
    Font ItemTitleFont_ZN;

    [SerializeField]
    Font ItemTitleFont_KO;

    [SerializeField]
    Font ItemTitleFont_EN;


    [SerializeField]
    Font ItemTextFont_JP;

    [SerializeField]
    Font ItemTextFont_ZN;

    [SerializeField]
    Font ItemTextFont_KO;

    [SerializeField]
    Font ItemTextFont_EN;


    [SerializeField]
    Font howTofont_JP;

    [SerializeField]
    Font howTofont_ZN;

    [SerializeField]
    Font howTofont_KO;

    [SerializeField]
    Font howTofont_EN;


    public void Awake()
    {
        // A copy that is not Instance returns early without DontDestroyOnLoad, so it is unloaded
        // with its scene.
        if (this != Instance)
        {
            return;
        }

        DontDestroyOnLoad(gameObject);
    }


    /// <summary>
    /// OSの言語を取得する
    /// </summary>
    public SystemLanguage getSystemLang()
    {
        return Application.systemLanguage;
    }


    public string getLang()
    {
        // This is the I2 language name that isJapanese, isEnglish and isKorea compare against the
        // LANG_ constants.
        return LocalizationManager.CurrentLanguage;
    }


    /// <summary>
    /// 言語が日本語かどうか
    /// </summary>
    /// <returns></returns>
    public bool isJapanese()
    {
        // 言語リストの中に "Japanese" という項目があるか
        if (LocalizationManager.HasLanguage(LANG_JP))
        {
            // 現在の言語が日本語かどうか
            if (LocalizationManager.CurrentLanguage == LANG_JP)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the OS language rather than the I2 current language, so this keeps following the
    /// device setting after the I2 language is changed.
    /// </summary>
    public bool isChineseTW()
    {
        if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            return true;
        }

        return false;
    }

    public bool isChineseCH()
    {
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets only the I2 language; the font getters still decide Chinese by the OS language, not by
    /// this value.
    /// </summary>
    public void setChiniseTW()
    {
        LocalizationManager.CurrentLanguage = LANG_ZH_TW;
    }

    public void setChiniseCH()
    {
        LocalizationManager.CurrentLanguage = LANG_ZH_CH;
    }

    public bool isChinese()
    {
        // True only for the Simplified or Traditional OS language; the plain
        // SystemLanguage.Chinese value gives false.
        if (isChineseCH() || isChineseTW())
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 言語が英語かどうか
    /// </summary>
    /// <returns></returns>
    public bool isEnglish()
    {
        // 言語リストの中に "English" という項目があるか
        if (LocalizationManager.HasLanguage(LANG_EN))
        {
            // 現在の言語が英語かどうか
            if (LocalizationManager.CurrentLanguage == LANG_EN)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// 言語が韓国語かどうか
    /// </summary>
    /// <returns></returns>
    public bool isKorea()
    {
        // 言語リストの中に "Korean" という項目があるか
        if (LocalizationManager.HasLanguage(LANG_KO))
        {
            // 現在の言語が韓国語かどうか
            if (LocalizationManager.CurrentLanguage == LANG_KO)
            {
                return true;
            }
        }

        return false;
    }

    public Font getItemTitleFont()
    {
        // Chinese is tested before the I2 checks. For example, with the OS on ChineseSimplified
        // and CurrentLanguage "English", this returns ItemTitleFont_ZN.
        if (isChineseTW() || isChineseCH())
        {
            return ItemTitleFont_ZN;
        }
        else if (isKorea())
        {
            return ItemTitleFont_KO;
        }
        else if (isEnglish())
        {
            return ItemTitleFont_EN;
        }
        //defalt
        return ItemTitleFont_JP;
    }


    public Font getItemTextFont()
    {
        if (isChineseCH() || isChineseTW())
        {
            return ItemTextFont_ZN;
        }
        else if (isKorea())
        {
            return ItemTextFont_KO;
        }
        else if (isEnglish())
        {
            return ItemTextFont_EN;
        }
        //defalt
        return ItemTextFont_JP;
    }

    public int getItemDetailFontSize()
    {
        // Both paths return 26, so every language gets the same size.
        if (isEnglish())
        {
            return 26;
        }
        //defalt
        return 26;
    }

    /// <summary>
    /// General-purpose font, which ScreenFader also uses for the stage-change caption.
    /// </summary>
    public Font getFont()
    {
        if (isChineseTW() || isChineseCH())
        {
            return font_zh;
        }
        else if (isKorea())
        {
            return font_ko;
        }
        else if (isEnglish())
        {
            return font_en;
        }
        //defalt
        return font_jp;
    }

    public Font getSceneStartFont()
    {
        if (isChineseTW() || isChineseCH())
        {
            return SceneStartFont_ZN;
        }
        else if (isKorea())
        {
            return SceneStartFont_KO;
        }
        else if (isEnglish())
        {
            return SceneStartFont_EN;
        }
        //defalt
        return SceneStartFont_JP;
    }

    public Font getStageNumberFont()
    {
        if (isChineseTW() || isChineseCH())
        {
            return StageNumberFont_ZN;
        }
        else if (isKorea())
        {
            return StageNumberFont_KO;
        }
        else if (isEnglish())
        {
            return StageNumberFont_EN;
        }
        //defalt
        return StageNumberFont_JP;
    }

    public Font getHintFont()
    {
        if (isChineseTW() || isChineseCH())
        {
            return hintFont_ZN;
        }
        else if (isKorea())
        {
            return hintFont_KO;
        }
        else if (isEnglish())
        {
            return hintFont_EN;
        }
        //defalt
        return hintFont_JP;
    }

    public int getHintFontSize()
    {
        // English hint text is drawn smaller: 20, against 24 for every other language.
        if (isEnglish())
        {
            return 20;
        }
        //default
        return 24;
    }


    public Font getHowToFont()
    {
        if (isChineseTW() || isChineseCH())
        {
            return howTofont_ZN;
        }
        else if (isKorea())
        {
            return howTofont_KO;
        }
        else if (isEnglish())
        {
            return howTofont_EN;
        }
        //defalt
        return howTofont_JP;
    }

    public int getBattleCommandFontSize()
    {
        // Korean gets 40, and every other language gets 48.
        if (isKorea())
        {
            return 40;
        }
        //default
        return 48;
    }
}
