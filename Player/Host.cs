// The start: a console host that does what the Unity player does for this game. It builds the kept
// objects and each scene's objects in code (objects named as the scripts' fields, blank placeholder art
// and sound), runs frames on the game clock, and takes the player's taps and drops as typed lines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Instance fields of any visibility, so the private [SerializeField] fields of the scripts are
    /// found by WireAll and Set; static fields are left out.
    /// </summary>
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Each name becomes a one-second clip for SoundControl, so a sound started without looping
    /// reports isPlaying for one second of game time.
    /// </summary>
    private static readonly string[] Sounds = { "BGM_stage_change_2", "s_cl_g", "s_button", "s_hazure", "s_get", "s_pon",
        "s_cl_mark", "s_cl_appearance", "s_turu", "s_fly_b", "s_put", "s_suribou", "s_kaifuku", "s_book_open",
        "s_magic_stick", "s_witch", "s_dodon", "s_nami", "s_shock", "s_last" };

    /// <summary>
    /// Every object Make creates, in creation order. Reachable reads that order as drawing order,
    /// with later objects on top, and WireAll takes the last live object of a name. Objects
    /// destroyed by a scene load stay in the list and compare equal to null, so each reader skips
    /// them.
    /// </summary>
    private static readonly List<GameObject> built = new List<GameObject>();

    /// <summary>
    /// dotnet run --project Player -- &lt;stage number | ending&gt; [device language], then typed lines.
    /// </summary>
    public static void Main(string[] args)
    {
        // The optional second argument is a SystemLanguage name such as English; an unknown name
        // makes Enum.Parse throw before anything is built.
        Start(args[0], args.Length > 1 ? Enum.Parse<SystemLanguage>(args[1]) : SystemLanguage.Japanese);
        // Lines are handled until standard input ends, when ReadLine gives null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Command(line);
        }
    }

    /// <summary>
    /// A fresh world with the objects kept across scenes and the fade's; a stage number is faded to as
    /// the stage select would, "ending" is loaded.
    /// </summary>
    public static void Start(string what, SystemLanguage language)
    {
        // Destroys every object, including those kept across scenes, so Start can also begin a
        // second run in the same process.
        Engine.Reset();
        built.Clear();
        // Set before anything can ask for a scene, since the frame that loads one calls it right
        // after dropping the old objects.
        Engine.OnLoadScene = BuildScene;
        // Set before the first component is added, because AddComponent on an active object runs
        // Awake and OnEnable at once.
        Application.systemLanguage = language;
        Make("LocalizeUtil", null).AddComponent<LocalizeUtil>();
        // The clips arrive after Awake has run; SoundControl looks a clip up by name only when it
        // plays, so filling them late is enough.
        Set(Make("SoundControl", null).AddComponent<SoundControl>(), "clips", Sounds.Select(n => new AudioClip { name = n, length = 1 }).ToArray());
        Set(Make("BgmManager", null).AddComponent<BgmManager>(), "clips", new[] { new AudioClip { name = "BGM_tsuru", length = 60 } });
        Make("StageManager", null).AddComponent<StageManager>();
        // ADManager and IconLinkManager have no Awake that keeps them, so they are kept here; each
        // sits on a root object, which DontDestroyOnLoad marks.
        Object.DontDestroyOnLoad(Make("ADManager", null).AddComponent<ADManager>());
        Object.DontDestroyOnLoad(Make("IconLinkManager", null).AddComponent<IconLinkManager>());
        var screen = Make("FadeScreen", null, "PreLoad");
        screen.AddComponent<CanvasGroup>().alpha = 0;
        Pic("imageFadeTarget", screen);
        Make("sceneText", screen).AddComponent<Text>();
        var fader = screen.AddComponent<ScreenFader>();
        // Fills the empty fields of the kept scripts. Their Awake and OnEnable have already run
        // with those fields empty, so only Start, on the first frame, and later calls see them
        // filled.
        WireAll();
        // The ending scene loads without a fade.
        if (what == "ending")
        {
            // Only records the request; the scene is built in the first frame of Engine.Run below.
            UnityEngine.SceneManagement.SceneManager.LoadScene("ending");
        }
        else
        {
            // Instance finds the first active StageManager, the one made above.
            var stageManager = StageManager.Instance;
            // A word that is neither ending nor a number makes int.Parse throw.
            stageManager.StageNumber = int.Parse(what);
            stageManager.isSelected = true;
            fader.StartFade(stageManager.StageNumber);
        }
        // One frame: a requested scene loads and is built, then Start runs for every active script
        // that has not started, then Update, then the waiting coroutines.
        Engine.Run(0);
    }

    /// <summary>
    /// One typed line: tap NAME, drop ITEMTAG NAME, wait SECONDS or screen.
    /// </summary>
    public static void Command(string line)
    {
        // Empty entries are dropped, so repeated spaces between words are allowed; "screen" is
        // matched after trimming, so spaces around it are allowed too.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "tap")
        {
            // Find gives the first active object of that name in creation order, so an inactive
            // button cannot be tapped.
            var target = GameObject.Find(words[1]);
            var button = target == null ? null : target.GetComponent<Button>();
            if (button == null || !Reachable(target))
            {
                Console.WriteLine("cannot tap " + words[1]);
                return;
            }
            // Runs the listener bound by Tap and any that scripts added. The following frame lets
            // Start, Update and coroutines react, and it loads a scene that a handler asked for.
            button.onClick.Invoke();
            Engine.Run(0);
        }
        else if (words.Length == 3 && words[0] == "drop")
        {
            // Held items are found by tag. ItemManager tags each visible slot with its item, so
            // "drop X obj_turu" takes the first active object tagged X, normally that item's slot.
            var item = GameObject.FindGameObjectWithTag(words[1]);
            var target = GameObject.Find(words[2]);
            if (item == null || target == null || !Reachable(item) || !Reachable(target))
            {
                Console.WriteLine("cannot drop " + words[1] + " on " + words[2]);
                return;
            }
            // Each drop handler the stage added receives the item's and the target's names and
            // tags, and the target object.
            GameObject.FindGameObjectWithTag("Manager").GetComponent<ActionManager>().OnDropItem(item, target);
            Engine.Run(0);
        }
        else if (words.Length == 2 && words[0] == "wait"
            && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds))
        {
            // Time advances in frames of at most 1/30 s. For example, wait 0.1 runs three frames,
            // at 0.033, 0.067 and 0.1 s, and wait 0 runs one frame.
            Engine.Run(seconds);
        }
        else if (line.Trim() == "screen")
        {
            Screen();
        }
        else
        {
            Console.WriteLine("lines: tap NAME | drop ITEMTAG NAME | wait SECONDS | screen");
        }
    }

    /// <summary>
    /// A tap reaches an object whose image takes taps, unless the tap mask is up and drawn over it.
    /// </summary>
    private static bool Reachable(GameObject target)
    {
        // An object with no Image counts as taking taps.
        var image = target.GetComponent<Image>();
        var mask = GameObject.Find("maskImage");
        // When the mask takes taps, only objects made after it in built get through. Objects not
        // made by Make have index -1 and are blocked too. In a stage the scroll content comes
        // before maskImage, while itemPopup, the panels and the menu come after it, so only these
        // stay tappable.
        return (image == null || image.raycastTarget)
            && (mask == null || !mask.GetComponent<Image>().raycastTarget || built.IndexOf(target) > built.IndexOf(mask));
    }

    private static void Screen()
    {
        // Listed in creation order, so children follow their parents; destroyed and inactive
        // objects are skipped.
        foreach (var shown in built.Where(o => o != null && o.activeInHierarchy))
        {
            // Indented two spaces per parent, counted by Depth.
            var line = new string(' ', 2 * Depth(shown.transform)) + shown.name;
            var image = shown.GetComponent<Image>();
            var text = shown.GetComponent<Text>();
            var group = shown.GetComponent<CanvasGroup>();
            // Each attribute is printed only where it differs from its default, such as x once the
            // content has scrolled, or an image alpha below 1; a CanvasGroup's alpha is always
            // printed.
            line += shown.tag != "Untagged" ? " tag=" + shown.tag : "";
            line += shown.transform.position.x != 0 ? " x=" + shown.transform.position.x : "";
            line += image != null && image.sprite != null ? " sprite=" + image.sprite.name : "";
            line += image != null && image.color.a < 1 ? " alpha=" + image.color.a.ToString("0.##") : "";
            line += group != null ? " alpha=" + group.alpha.ToString("0.##") : "";
            line += text != null && text.text != null ? " text=\"" + text.text + "\"" : "";
            line += text != null && text.font != null ? " font=" + text.font.name : "";
            // Pic gave maskImage its Image, so image is not null here.
            line += shown.name == "maskImage" && image.raycastTarget ? " (blocks taps)" : "";
            Console.WriteLine(line);
        }
    }

    private static int Depth(Transform transform)
    {
        // A root is at depth 0; maskImage, under MaskWindow under the stage root, is at depth 2.
        return transform.parent == null ? 0 : 1 + Depth(transform.parent);
    }

    /// <summary>
    /// Builds stage10, stage11 and ending inactive, fills the scripts' fields, then wakes the scene.
    /// </summary>
    private static void BuildScene(string scene)
    {
        // Any other scene name, such as title from the game over menu, builds nothing, so only the
        // kept objects remain.
        var builders = new Dictionary<string, Action<GameObject>> { ["stage10"] = BuildStage10, ["stage11"] = BuildStage11, ["ending"] = BuildEnding };
        if (!builders.TryGetValue(scene, out var build))
        {
            return;
        }
        // The root starts inactive so that the scripts added under it get no Awake or OnEnable
        // before their fields are filled.
        var root = Make(scene, null, active: false);
        build(root);
        // Runs over kept objects too. Only fields that hold no reference are filled, so fields set
        // by Set or by earlier wiring stay as they are.
        WireAll();
        // Sends Awake and then OnEnable to each script under the root, in creation order. Start
        // follows in this same frame, because the frame collects its scripts after the scene is
        // built.
        root.SetActive(true);
    }

    private static void BuildStage10(GameObject root)
    {
        // The stage script is made before the objects so that its handlers can be bound as tap
        // listeners.
        var stage = Make("stage", root).AddComponent<Stage10Action>();
        BuildStage(root, new[] { "m105-2_houtai_pop", "m101_yakusou1_pop", "m102_yakusou2_pop", "m52_suribati1_pop",
            "m55-1_suribou1_pop", "m104_kusuri_pop", "m52_2suribati1_2", "clear10", "gameover15" },
            new[] { "c31_turu3", "c32_turu4" }, content =>
        {
            Tap("obj_houtai", content, stage.OnTapHoutai);
            Tap("obj_yakusou1", content, stage.OnTapYakusou1);
            Tap("obj_yakusou2", content, stage.OnTapYakusou2);
            Tap("obj_yakusou3", content, stage.OnTapYakusou3);
            Tap("obj_suribati", content, stage.OnTapSuribati);
            Tap("obj_suribou", content, stage.OnTapSuribou);
            Pic("putarea", content);
            Pic("obj_suribati_set", content, false);
            Pic("obj_suribou_set", content, false).gameObject.AddComponent<Animator>().enabled = false;
            Tap("obj_turu", content, stage.OnTapTuru);
            Pic("obj_turuji", content);
            // Range(1, 4) gives the frames a04_1 to a04_4; at 0.75 s each, StartAnimation takes 3
            // s of game time before onFinished.
            var crane = Pic("obj_a04", content, false).gameObject.AddComponent<SpriteAnimation>();
            Set(crane, "frames", Enumerable.Range(1, 4).Select(i => new Sprite { name = "a04_" + i }).ToArray());
            Set(crane, "frameTime", 0.75f);
            Tap("clearEffect", content, stage.OnTapClear, false);
        });
    }

    private static void BuildStage11(GameObject root)
    {
        var stage = Make("stage", root).AddComponent<Stage11Action>();
        BuildStage(root, new[] { "m115_eda2_pop", "m108_mahounotubo1_pop", "m109_mahounotubo2_pop", "m111_hon1_pop",
            "m112_hon2_pop", "m113-1_hon3_pop", "m113-2_hon4", "m114_mahoustik_pop", "clear11", "gameover16" },
            new[] { "c33_turu5", "c46_musume1", "c50_witch2" }, content =>
        {
            Tap("obj_eda", content, stage.OnTapEda);
            Tap("obj_tubo1", content, stage.OnTapTubo1);
            Tap("obj_tubo2", content, stage.OnTapTubo2);
            Tap("obj_hon1", content, stage.OnTapHon1);
            Tap("obj_hon2", content, stage.OnTapHon2);
            Pic("obj_star", content);
            Pic("obj_hosi32", content);
            Pic("hon_set_area", content);
            Tap("obj_hon_set", content, stage.OnTapHon3, false);
            Tap("obj_witch_ok", content, stage.OnTapWitch, false);
            Pic("obj_witch_ng", content, false);
            Pic("obj_kirakira", content, false);
            Pic("obj_turu", content);
            Tap("clearEffect", content, stage.OnTapClear, false);
        });
    }

    /// <summary>
    /// A stage's scene: the Manager, the pictures, the scrolled view with its page buttons and the
    /// stage's objects, the item bar, then what is drawn over them: the tap mask, and above it the
    /// popup, the panels and the menu.
    /// </summary>
    private static void BuildStage(GameObject root, string[] objectSprites, string[] charaSprites, Action<GameObject> buildContent)
    {
        // Tagged Manager so that drop lines and scripts reach the three managers through
        // FindGameObjectWithTag.
        var manager = Make("Manager", root, "Manager");
        manager.AddComponent<ClearManager>();
        manager.AddComponent<GameOverManager>();
        manager.AddComponent<ActionManager>();
        // Named as the _imageData fields of ClearManager, GameOverManager and ItemManager, so
        // WireAll fills each of them with this ImageData.
        var imageData = Make("_imageData", root).AddComponent<ImageData>();
        Set(imageData, "objectSprites", objectSprites.Select(n => new Sprite { name = n }).ToArray());
        Set(imageData, "charaSprites", charaSprites.Select(n => new Sprite { name = n }).ToArray());
        var scroll = Make("scroll", root, "snapScroll");
        // WireAll gives its content field the Transform of the object named content, which is made
        // next.
        scroll.AddComponent<SnapScrollRect>();
        buildContent(Make("content", scroll));
        var paging = Make("paging", root).AddComponent<Paging>();
        for (int page = 0; page < 3; page++)
        {
            // A copy for each page; without it the lambdas would all share the loop variable and
            // scroll to page 3.
            int target = page;
            Tap("btnPage" + page, root, () => paging.ScrollTo(target));
        }
        var itemManager = Make("itemManager", root).AddComponent<ItemManager>();
        // The six slots, item1 to item6, start inactive. ItemManager shows one slot per held item,
        // so a seventh item has no slot.
        Set(itemManager, "itemSlots", Enumerable.Range(1, 6).Select(i => Make("item" + i, itemManager.gameObject, active: false)).ToArray());
        // Tagged so that ItemManager.closeItemPopup can find the mask; it is made after the
        // content, so it lies above every stage object.
        var mask = Make("MaskWindow", root, "MaskWindow");
        // The mask starts by letting taps through; while a script has its raycastTarget on,
        // Reachable blocks everything made before it.
        Pic("maskImage", mask).raycastTarget = false;
        mask.AddComponent<MaskedWindow>();
        // Made after the mask, so the popup can still be tapped to close while the mask blocks the
        // stage; closing also hides the mask.
        Tap("itemPopup", root, itemManager.closeItemPopup, false);
        Pic("clearPanel", root, false);
        Pic("gameOverPanel", root, false);
        var menu = Make("menu", root);
        // The string field is set here because WireAll fills only objects, components, fonts and
        // sprites.
        Set(menu.AddComponent<MenuManager>(), "infoURL", "https://example.com/info");
        Tap("btnMenu", menu, null);
        var panel = Make("menuPanel", menu, active: false);
        Make("stageText", panel).AddComponent<Text>().gameObject.AddComponent<InMenuStageNumber>();
        foreach (var button in new[] { "btnHint", "btnRetry", "btnOther", "btnSound", "btnHowto", "btnInfo", "btnClose" })
        {
            Tap(button, panel, null);
        }
    }

    private static void BuildEnding(GameObject root)
    {
        var ending = Make("EndingManager", root).AddComponent<EndingManager>();
        // Six pictures, end0 to end5; the first also goes to imgEnd below.
        var endImages = Enumerable.Range(0, 6).Select(i => new Sprite { name = "end" + i }).ToArray();
        Set(ending, "endImages", endImages);
        var endRoot = Make("endRootObj", root);
        foreach (var name in new[] { "imgBG", "imgFrame", "imgEnd" })
        {
            // All three images start fully transparent.
            Pic(name, endRoot).color = new Color(1, 1, 1, 0);
        }
        // The last object made is imgEnd, from the loop's final pass.
        built.Last().GetComponent<Image>().sprite = endImages[0];
        Make("textEnd", endRoot, active: false).AddComponent<Text>();
        Tap("btnNext", endRoot, ending.OnClickNext, false);
        var end2 = Make("end2", endRoot, active: false);
        Tap("btnOK", end2, ending.onTapOK);
        Tap("btnAccount", end2, ending.onTapTwitterAcc);
        var review = Make("endReview", root, active: false);
        Tap("btnReviewOK", review, ending.onTapReviewOK);
        Tap("btnReviewNG", review, ending.onTapReviewNG);
    }

    private static GameObject Make(string name, GameObject parent, string tag = "Untagged", bool active = true)
    {
        // The tag and parent are set before SetActive, and no component exists yet, so SetActive
        // sends no message here; it only leaves the object inactive when asked.
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        built.Add(made);
        return made;
    }

    private static Image Pic(string name, GameObject parent, bool active = true)
    {
        return Make(name, parent, active: active).AddComponent<Image>();
    }

    /// <summary>
    /// An image with a button; onTap is what the scene wires the button to, or null where a script does.
    /// </summary>
    private static void Tap(string name, GameObject parent, UnityAction onTap, bool active = true)
    {
        // The Button sits on the Image's object, so Reachable checks that image's raycastTarget.
        var button = Pic(name, parent, active).gameObject.AddComponent<Button>();
        if (onTap != null)
        {
            button.onClick.AddListener(onTap);
        }
    }

    /// <summary>
    /// Fills a script's empty fields as a scene does: fonts and sprites with placeholders named as the
    /// field, objects and components with those of the built object named as the field.
    /// </summary>
    private static void WireAll()
    {
        // Only MonoBehaviour scripts are filled; Image, Text and Button fields are set by the code
        // above. Every call walks all live built objects again, kept ones included.
        foreach (var component in built.Where(o => o != null).SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            // Value-type fields are never null and are skipped. A delegate field such as
            // SpriteAnimation.onFinished matches none of the cases below and stays null.
            foreach (var field in component.GetType().GetFields(Fields).Where(f => f.GetValue(component) == null))
            {
                // The newest live object with the field's name, so a new scene's object wins over
                // an older one of the same name.
                var named = built.LastOrDefault(o => o != null && o.name == field.Name);
                // Fonts and sprites get a new object named as the field, whether or not a built
                // object has that name.
                if (field.FieldType == typeof(Font) || field.FieldType == typeof(Sprite))
                {
                    var placeholder = (Object)Activator.CreateInstance(field.FieldType);
                    placeholder.name = field.Name;
                    field.SetValue(component, placeholder);
                }
                else if (named != null && field.FieldType == typeof(GameObject))
                {
                    field.SetValue(component, named);
                }
                else if (named != null && typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    // The first component of the field's type on that object, or null when it has
                    // none; for example, clearPanel receives the Image on the clearPanel object.
                    field.SetValue(component, named.GetComponent(field.FieldType));
                }
            }
        }
    }

    private static void Set(object component, string field, object value)
    {
        // A name that the type does not declare makes GetField return null, and then this call
        // throws.
        component.GetType().GetField(field, Fields).SetValue(component, value);
    }
}
