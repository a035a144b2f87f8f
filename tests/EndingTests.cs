/*
 * Checks the ending sequence by sending typed commands to the host through World and reading back
 * the output each call added. PlayToEnd2 walks from the fade-in through the picture taps and the
 * written caption to end2, asserting each step. Both tests continue from the state it leaves.
 */
using UnityEngine;
using Xunit;

public class EndingTests
{
    /// <summary>
    /// The pictures fade in over 11 s; five taps go through them, the last fading to the final one,
    /// then "to be continued" is written out and a sixth tap shows end2.
    /// </summary>
    private static string PlayToEnd2(SystemLanguage language, string continued)
    {
        var output = World.Start("ending", language, "wait 10.9", "tap btnNext", "wait 0.2");
        output += World.Type("tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext");
        Assert.Equal("end4", World.Sprite("imgEnd"));
        output += World.Type("tap btnNext", "tap btnNext", "wait 6.1");
        Assert.Equal("end5", World.Sprite("imgEnd"));
        Assert.False(World.Shown("btnNext"));
        output += World.Type("wait 8.8");
        Assert.Equal(continued, World.Text("textEnd").text);
        output += World.Type("tap btnNext");
        Assert.False(World.Shown("imgEnd"));
        Assert.True(World.Shown("end2"));
        return output;
    }

    [Fact]
    public void TheEndingRunsThroughItsPicturesToTheIconLinks()
    {
        var output = PlayToEnd2(SystemLanguage.Japanese, "つづく・・・");
        Assert.Equal(1, PlayerPrefs.GetInt("SHOWED_ED"));
        // Indexing from 1 drops the first printed line. Replace and Trim keep the split free of
        // carriage returns and a trailing newline.
        Assert.Equal(new[] { "[sound] s_nami (loop)", "cannot tap btnNext", "[sound] s_shock", "cannot tap btnNext", "[sound] s_last", "[ad] icon links shown" },
            output.Replace("\r", "").Trim().Split('\n')[1..]);
        Assert.Contains("[url] https://twitter.com/example_studio", World.Type("tap btnAccount"));
    }

    [Theory]
    [InlineData("btnReviewOK", true)]
    [InlineData("btnReviewNG", false)]
    public void BothReviewAnswersGoToTheTitle(string answer, bool opensStore)
    {
        PlayToEnd2(SystemLanguage.English, "to be continued・・・");
        World.Type("tap btnOK");
        Assert.False(World.Shown("endRootObj"));
        var output = World.Type("tap " + answer, "wait 0.2");
        // Only the OK answer must print the store link, but both answers end in the title scene.
        Assert.Equal(opensStore, output.Contains("[url] https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=ja"));
        Assert.EndsWith("[scene] title", output.Trim());
    }
}
