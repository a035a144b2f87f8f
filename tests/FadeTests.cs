/*
 * Checks the scene-change fade shown before a stage: its picture, caption, font, sounds and load
 * timing. LocalizeTests checks the stage labels, fonts and sizes chosen from the device language
 * and the I2 language. Each test starts a fresh world at a stage, steps time with wait commands
 * and reads sprites, texts and the printed sound, scene and ad lines.
 */
using UnityEngine;
using Xunit;

public class FadeTests
{
    [Fact]
    public void StageTenFadesInWithItsTitleThenLoadsWithItsBgm()
    {
        // Only the start of this output is checked: it must begin with "lines:".
        Assert.StartsWith("lines:", World.Start("10", SystemLanguage.Japanese, "wait half"));
        var output = World.Type("wait 0.5");
        Assert.Equal("sprite1", World.Sprite("imageFadeTarget"));
        Assert.Equal(Const.ChangeSceneText[9], World.Text("sceneText").text);
        Assert.Equal("font_jp", World.Text("sceneText").font.name);
        // By 0.5 s the picture, caption and Japanese font are set and the stage-change BGM is the
        // last printed line. No scene has loaded yet.
        Assert.EndsWith("[sound] BGM_stage_change_2\n", output.Replace("\r", ""));
        Assert.DoesNotContain("[scene]", output);

        World.Type("wait 0.5");
        // At 1 s the PreLoad-tagged CanvasGroup is fully opaque. The stage scene and its looping
        // BGM come only within the next 0.6 s, and the fade screen is gone by then.
        Assert.Equal(1, GameObject.FindGameObjectWithTag("PreLoad").GetComponent<CanvasGroup>().alpha);
        output = World.Type("wait 0.6");
        Assert.Contains("[scene] stage10\n[sound] BGM_tsuru (loop)", output.Replace("\r", ""));
        Assert.True(World.Shown("obj_turu"));
        Assert.False(World.Shown("FadeScreen"));
    }

    [Theory]
    [InlineData(SystemLanguage.English, "font_en")]
    [InlineData(SystemLanguage.Korean, "font_ko")]
    [InlineData(SystemLanguage.ChineseSimplified, "font_zh")]
    [InlineData(SystemLanguage.ChineseTraditional, "font_zh")]
    [InlineData(SystemLanguage.Chinese, "font_jp")]
    public void TheCaptionFollowsTheDeviceLanguage(SystemLanguage language, string font)
    {
        World.Start("10", language, "wait 0.5");
        // Each language reads its own caption table. Plain Chinese falls back to the Japanese
        // table, and the last InlineData expects the Japanese font for it too.
        var expected = language == SystemLanguage.English ? ConstEn.ChangeSceneText[9]
            : language == SystemLanguage.Korean ? ConstKo.ChangeSceneText[9]
            : language == SystemLanguage.ChineseSimplified ? ConstZh_CN.ChangeSceneText[9]
            : language == SystemLanguage.ChineseTraditional ? ConstZh_TW.ChangeSceneText[9]
            : Const.ChangeSceneText[9];
        Assert.Equal(expected, World.Text("sceneText").text);
        Assert.Equal(font, World.Text("sceneText").font.name);
    }

    [Theory]
    [InlineData(8, "sprite0", "BGM_stage_change_2")]
    [InlineData(16, "sprite1", "BGM_stage_change_2")]
    [InlineData(17, "sprite2", "BGM_stage_change_2")]
    [InlineData(25, "spriteSp", "s_cl_g")]
    [InlineData(31, "spriteSp", "s_cl_g")]
    public void EachTaleHasItsPictureAndTheLastStageHidesTheBanner(int stage, string sprite, string sound)
    {
        var output = World.Start(stage.ToString(), SystemLanguage.English, "wait 0.5");
        Assert.Equal(sprite, World.Sprite("imageFadeTarget"));
        // ChangeSceneText is indexed by stage minus one, so stage 8 reads entry 7. Stages above
        // 25, such as 31, must show an empty caption.
        Assert.Equal(stage <= 25 ? ConstEn.ChangeSceneText[stage - 1] : "", World.Text("sceneText").text);
        Assert.Contains("[sound] " + sound, output);
        output += World.Type("wait 1.1");
        Assert.Contains("[scene] stage" + stage, output);
        // The number of split pieces minus one counts occurrences. Stage 25 prints "[ad] banner
        // hidden" twice, and the other listed stages never print it.
        Assert.Equal(stage == 25 ? 2 : 0, output.Split("[ad] banner hidden").Length - 1);
    }

    [Fact]
    public void WithTheSoundOffTheLoadWaitsFiveSeconds()
    {
        // Sound is switched off right after the start. Then 5.4 s pass with neither sound nor
        // scene printed, and the stage loads within the next 0.2 s, so the load waits between 5.4
        // and 5.6 s.
        World.Start("10", SystemLanguage.Japanese);
        SoundControl.Instance.disableSoundConfig();
        var output = World.Type("wait 5.4");
        Assert.DoesNotContain("[sound]", output);
        Assert.DoesNotContain("[scene]", output);
        Assert.Contains("[scene] stage10", World.Type("wait 0.2"));
    }
}

public class LocalizeTests
{
    [Theory]
    [InlineData(10, SystemLanguage.Japanese, "ステージ10", "StageNumberFont_JP")]
    [InlineData(10, SystemLanguage.English, "Stage10", "StageNumberFont_EN")]
    [InlineData(10, SystemLanguage.Korean, "스테이지10", "StageNumberFont_KO")]
    [InlineData(10, SystemLanguage.ChineseSimplified, "关卡10", "StageNumberFont_ZN")]
    [InlineData(10, SystemLanguage.ChineseTraditional, "關卡10", "StageNumberFont_ZN")]
    [InlineData(31, SystemLanguage.English, "SP", "StageNumberFont_EN")]
    public void TheMenuShowsTheStageLabelInTheLanguage(int stage, SystemLanguage language, string label, string font)
    {
        // The world starts at stage 10, but StageNumber is overwritten before the menu opens, so
        // the label follows the set value. Stage 31 gives "SP".
        World.Start("10", language, "wait 2");
        StageManager.Instance.StageNumber = stage;
        World.Type("tap btnMenu");
        Assert.Equal(label, World.Text("stageText").text);
        Assert.Equal(font, World.Text("stageText").font.name);
    }

    /// <summary>
    /// Chinese comes from the device, before the I2 language; Korean and English from I2.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.ChineseTraditional, "Korean", "ItemTitleFont_ZN", 24, 40)]
    [InlineData(SystemLanguage.Japanese, "Korean", "ItemTitleFont_KO", 24, 40)]
    [InlineData(SystemLanguage.Japanese, "English", "ItemTitleFont_EN", 20, 48)]
    [InlineData(SystemLanguage.English, "Japanese", "ItemTitleFont_JP", 24, 48)]
    public void FontsAndSizesFollowTheLanguage(SystemLanguage device, string language, string font, int hintSize, int commandSize)
    {
        World.Start("10", device);
        I2.Loc.LocalizationManager.CurrentLanguage = language;
        var localize = LocalizeUtil.Instance;
        Assert.Equal(font, localize.getItemTitleFont().name);
        // The text font shares its suffix with the title font. For example, ItemTitleFont_KO
        // becomes ItemTextFont_KO.
        Assert.Equal(font.Replace("ItemTitle", "ItemText"), localize.getItemTextFont().name);
        Assert.Equal(hintSize, localize.getHintFontSize());
        Assert.Equal(commandSize, localize.getBattleCommandFontSize());
        // The detail size is 26 in every listed case. isJapanese follows the I2 language alone: an
        // English device with I2 set to Japanese gives true.
        Assert.Equal(26, localize.getItemDetailFontSize());
        Assert.Equal(language == "Japanese", localize.isJapanese());
    }
}
