/*
 * Plays stages 10 and 11 through typed taps, drops and waits, checking sprites, held items,
 * printed sounds, game-over panels and the saved clear flag. StartStage and OpenTheBook bring each
 * stage to a shared point by picking up its items. The tests then branch into a clear, ignored
 * drops or a game-over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage10Tests
{
    /// <summary>
    /// The mortar goes to putarea first, then both herbs, then the pestle. The wait lets the result
    /// appear before its popup is closed.
    /// </summary>
    private static readonly string[] Mortar = { "drop item/suribati putarea", "drop item/yakusou1 obj_suribati_set",
        "drop item/yakusou2 obj_suribati_set", "drop item/suribou obj_suribati_set", "wait 2.3", "tap itemPopup" };

    private static void StartStage()
    {
        World.Start("10", SystemLanguage.Japanese, "wait 2");
        World.Type(World.PickUp("obj_houtai", "obj_yakusou1", "obj_yakusou2", "obj_suribati", "obj_suribou"));
    }

    [Fact]
    public void PlayedThroughTheCraneFliesAndTheClearMarkClearsTheStage()
    {
        StartStage();
        World.Type(Mortar);
        Assert.Equal("m52_2suribati1_2", World.Sprite("obj_suribati_set"));
        World.Type("drop item/kusuri obj_turu");
        Assert.Equal("c31_turu3", World.Sprite("obj_turu"));
        // Bandage after medicine makes the crane leave: 1.1 s later it is gone. The clear effect
        // appears only within the following 3 s.
        var output = World.Type("drop item/houtai obj_turu", "wait 1.1");
        Assert.False(World.Shown("obj_turu"));
        Assert.Equal("a04_1", World.Sprite("obj_a04"));
        Assert.False(World.Shown("clearEffect"));
        output += World.Type("wait 3", "tap clearEffect", "wait 1.4");
        // The clear panel shows between 1.4 and 1.5 s after the clear effect is tapped.
        Assert.False(World.Shown("clearPanel"));
        World.Type("wait 0.1");
        Assert.Equal("clear10", World.Sprite("clearPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("STAGE_CLEAR_10"));
        // Substring(8) removes the "[sound] " prefix and Trim removes any carriage return, leaving
        // the sound names in play order.
        Assert.Equal(new[] { "s_turu", "s_turu", "s_fly_b", "s_cl_appearance", "s_cl_mark" },
            output.Split('\n').Where(l => l.StartsWith("[sound]")).Select(l => l.Substring(8).Trim()));
    }

    [Fact]
    public void APickUpMasksTheStageUntilItsPopupCloses()
    {
        World.Start("10", SystemLanguage.Japanese, "wait 2", "tap obj_houtai");
        Assert.Equal("m105-2_houtai_pop", World.Sprite("itemPopup"));
        // While a pick-up popup is open, taps and drops on the stage are refused.
        Assert.Contains("cannot tap obj_yakusou1", World.Type("tap obj_yakusou1"));
        Assert.Contains("cannot drop", World.Type("drop item/houtai obj_turu"));
        World.Type("tap itemPopup");
        Assert.False(World.Shown("itemPopup"));
        World.Type("tap obj_yakusou1");
        Assert.True(World.Held("item/houtai") && World.Held("item/yakusou1"));
    }

    [Fact]
    public void ADropOutOfOrderIsIgnoredAndTheItemKept()
    {
        StartStage();
        // yakusou1 is never dropped. The later drops then take no effect, the items stay held, no
        // medicine appears and the crane stays.
        World.Type("drop item/suribati putarea", "drop item/yakusou2 obj_suribati_set", "drop item/suribou obj_suribati_set",
            "drop item/houtai obj_turu", "wait 3");
        Assert.True(World.Held("item/yakusou2") && World.Held("item/suribou") && World.Held("item/houtai"));
        Assert.False(World.Held("item/kusuri"));
        Assert.True(World.Shown("obj_turu"));
    }

    [Fact]
    public void TheThirdHerbIsATrapThatEndsTheGame()
    {
        // After the trap herb, the game-over panel is not shown at 1.1 s but taps are already
        // refused. The panel is up by 1.2 s.
        World.Start("10", SystemLanguage.Japanese, "wait 2", "tap obj_yakusou3", "wait 1.1");
        Assert.False(World.Shown("gameOverPanel"));
        Assert.Contains("cannot tap obj_houtai", World.Type("tap obj_houtai", "wait 0.1"));
        Assert.Equal("gameover15", World.Sprite("gameOverPanel"));
    }
}

public class Stage11Tests
{
    private static void OpenTheBook()
    {
        World.Start("11", SystemLanguage.Japanese, "wait 2");
        World.Type(World.PickUp("obj_eda", "obj_tubo1", "obj_tubo2", "obj_hon2", "obj_hon1"));
        // Picking up both books leaves hon3 held and neither hon1 nor hon2.
        Assert.True(World.Held("item/hon3"));
        Assert.False(World.Held("item/hon1") || World.Held("item/hon2"));
        World.Type("drop item/hon3 hon_set_area", "tap obj_hon_set");
        Assert.Equal("m113-2_hon4", World.Sprite("obj_hon_set"));
    }

    [Fact]
    public void TheWitchTurnsTheCraneIntoAGirlAndTheStageClears()
    {
        OpenTheBook();
        // Pot 1 then pot 2 brings the good witch. TheSecondPotFirstEndsTheGame drops pot 2 first
        // and gets the bad witch and a game over.
        World.Type("drop item/magicaltubo1 hon_set_area", "drop item/magicaltubo2 hon_set_area");
        Assert.True(World.Shown("obj_witch_ok"));
        Assert.False(World.Shown("obj_witch_ng"));
        World.Type("drop item/eda2 obj_hosi32", "tap itemPopup", "drop item/magicalstick obj_witch_ok", "wait 1.4");
        Assert.Equal("c33_turu5", World.Sprite("obj_turu"));
        // The crane sprite changes by 1.4 s and again 3.2 s later, when the sparkles and the clear
        // effect appear.
        World.Type("wait 3.2");
        Assert.Equal("c46_musume1", World.Sprite("obj_turu"));
        Assert.True(World.Shown("obj_kirakira") && World.Shown("clearEffect"));
        World.Type("tap clearEffect", "wait 1.5");
        Assert.Equal("clear11", World.Sprite("clearPanel"));
    }

    [Fact]
    public void TheSecondPotFirstEndsTheGame()
    {
        OpenTheBook();
        World.Type("drop item/magicaltubo2 hon_set_area", "wait 1");
        Assert.True(World.Shown("obj_witch_ng"));
        Assert.Equal("gameover16", World.Sprite("gameOverPanel"));
    }
}
