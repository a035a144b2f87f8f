/*
 * Checks the in-stage menu: its sound toggle, info and close buttons, retry, the way back to the
 * title and page scrolling. PartTests checks two pieces used by stages: pausing a river object's
 * tween, and destroy callbacks. Each test starts a fresh world and drives it through World.Type.
 * PartTests also builds objects directly and sets a private field by reflection.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheMenuOpensClosesAndFlipsTheSound()
    {
        // Opening the menu plays the button sound, so that sound is the last printed line.
        Assert.EndsWith("[sound] s_button", World.Start("10", SystemLanguage.Japanese, "wait 2", "tap btnMenu").Trim());
        Assert.Equal("soundOn", World.Sprite("btnSound"));
        World.Type("tap btnSound");
        Assert.Equal("soundOff", World.Sprite("btnSound"));
        Assert.False(SoundControl.Instance.isSoundEnabled());
        Assert.Contains("[url] https://example.com/info", World.Type("tap btnInfo", "tap btnClose"));
        Assert.False(World.Shown("menuPanel"));
        // With sound switched off, picking up an item prints no sound. Switching it back on makes
        // the next pick-up print s_get.
        Assert.DoesNotContain("[sound]", World.Type("tap obj_houtai"));
        World.Type("tap itemPopup", "tap btnMenu", "tap btnSound");
        Assert.Equal("soundOn", World.Sprite("btnSound"));
        Assert.Contains("[sound] s_get", World.Type("tap btnClose", "tap obj_yakusou1"));
    }

    [Fact]
    public void RetryRestartsTheStageAndOtherGoesToTheTitle()
    {
        World.Start("10", SystemLanguage.Japanese, "wait 2", "tap obj_yakusou3", "tap btnMenu");
        var output = World.Type("tap btnRetry");
        Assert.Contains("[scene] stage10", output);
        // Retry reloads stage 10, so the herb tapped before it is back on screen. The two-second
        // wait shows that the earlier tap leads to no game-over panel after the reload.
        Assert.True(World.Shown("obj_yakusou3"));
        Assert.False(World.Shown("menuPanel"));
        World.Type("wait 2");
        Assert.False(World.Shown("gameOverPanel"));
        World.Type("tap btnMenu");
        Assert.Contains("[scene] title", World.Type("tap btnOther"));
        // Going to the title clears the stage selection and removes the stage objects.
        Assert.False(StageManager.Instance.isSelected);
        Assert.False(World.Shown("obj_turu"));
    }

    [Fact]
    public void ThePageButtonsScrollTheStageView()
    {
        World.Start("10", SystemLanguage.Japanese, "wait 2");
        Assert.Contains("[sound] s_button", World.Type("tap btnPage2"));
        // Pages are 1080 apart: page 2 puts the content at x = -2160 and page 1 at -1080.
        Assert.Equal(-2160, GameObject.Find("content").transform.position.x);
        World.Type("tap btnPage1");
        Assert.Equal(-1080, GameObject.Find("content").transform.position.x);
    }
}

public class PartTests
{
    [Fact]
    public void ARiverObjectPausesAndResumesItsTween()
    {
        World.Start("ending", SystemLanguage.Japanese);
        var river = new GameObject("river").AddComponent<PutObjAction>();
        var smoke = new GameObject("kemuri").AddComponent<Image>();
        // imgKemuri is private, so the smoke image is set by reflection before the show and hide
        // calls use it.
        typeof(PutObjAction).GetField("imgKemuri", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(river, smoke);
        float moved = 0;
        // The tween runs from 0 to 10 over 1 s. Its id is handed to the river so that PauseMove
        // and ResumeMove act on this tween.
        river.LeanId = LeanTween.value(0, 10, 1).setOnUpdate(x => moved = x).id;
        river.SetType(3);
        Assert.Equal(PutObjAction.Type.Namakeoni, river.ObjType);
        World.Type("wait 0.5");
        river.PauseMove(new Vector3(4, 0, 0));
        river.transform.position = new Vector3(9, 9, 0);
        World.Type("wait 0.5");
        // At 0.5 s moved is 5, and it stays at 5 through the paused half second. ResumeMove then
        // puts the object back at the x = 4 given to PauseMove, which overrides the move to (9,
        // 9). The tween then finishes at 10.
        Assert.Equal(5, moved, 1);
        river.ResumeMove();
        Assert.Equal(4, river.transform.position.x);
        World.Type("wait 0.5");
        Assert.Equal(10, moved, 1);
        river.ShowKemuriImage();
        Assert.True(smoke.gameObject.activeSelf);
        river.HideKemuriImage();
        Assert.False(smoke.gameObject.activeSelf);
    }

    [Fact]
    public void DestroyRunsEveryCallbackOnce()
    {
        World.Start("10", SystemLanguage.Japanese, "wait 2");
        int first = 0, second = 0;
        var turu = GameObject.Find("obj_turu");
        turu.AddOnDestroyCallback(() => first++);
        turu.AddOnDestroyCallback(() => second++);
        turu.AddOnDestroyCallback(() => second++);
        // Going to the title destroys obj_turu. Each registered callback runs once, so the lambda
        // added twice raises second to 2.
        World.Type("tap btnMenu", "tap btnOther", "wait 0.1");
        Assert.Equal(1, first);
        Assert.Equal(2, second);
    }
}
