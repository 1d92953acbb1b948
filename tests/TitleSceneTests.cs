/*
 * Runs the title screen through Play.Run with scripted mouse, key and wait commands, then checks
 * the returned text for level picks, demo and exit, switch box pulsing, and the mode toggle.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>TitleScene: the gaze menu, the switch box, the toggle and full screen.</summary>
public class TitleSceneTests
{
    // The menu row is 250 by 120 pixels at y 300: Normal from x 460, Demo from 1360, Exit from 1660.
    const string OnNormal = "mouse 585 360", OnDemo = "mouse 1485 360", OnExit = "mouse 1785 360", Off = "mouse 10 900";

    [Fact]
    public void RestingOneSecondOnALevelPicksItAndLeavingEarlyStartsTheWaitAgain()
    {
        // Moving off after 0.8 seconds restarts the wait, so 0.5 seconds back on picks nothing;
        // 0.6 more (1.1 total) picks Normal.
        string output = Play.Run("", OnNormal, "wait 0.8", Off, "wait 0.1", OnNormal, "wait 0.5", "show", "wait 0.6", "show");

        int firstShow = output.IndexOf("scene TitleScene time");
        Assert.True(firstShow >= 0, output);
        // The scene change must follow the first show, so it came from the 1.1 second rest.
        Assert.True(output.IndexOf("[scene] EasyScene") > firstShow, output);
        Assert.Contains("Manager level=Normal demo=0", output);
        Assert.Contains("text Level: Dinosaur", output);
    }

    [Fact]
    public void DemoPlaysARandomLevelUntilSpaceAndExitQuits()
    {
        string output = Play.Run("--seed 2", OnDemo, "wait 1.1", "show", "key S", "wait 0.1", "release S", "show",
            "key Space", "wait 0.04", "release Space", OnExit, "wait 1.1");

        Assert.Contains("demo=1", output);
        Assert.Contains("text Level: Demo", output);
        Assert.Contains("text PressEnter: Press Enter", output);
        Assert.DoesNotContain("text Restart_Button", output);
        // With (?s), .* crosses lines, so the prompt, TitleScene and quit must appear in that
        // order.
        Assert.Matches("(?s)PressEnter.*\\[scene\\] TitleScene.*\\[quit\\]", output);
    }

    [Fact]
    public void SwitchBoxIsOpenedPulsedEveryFrameAndClosedWithTheScene()
    {
        string output = Play.Run("", "wait 0.1", "show", "wait 0.1", "show", "key Escape", "wait 0.02");

        MatchCollection counts = Regex.Matches(output, "switch box open, output off, switched (\\d+) times");
        Assert.Equal(2, counts.Count);
        // The count must grow by exactly ten between shows 0.1 seconds apart.
        Assert.Equal(10, int.Parse(counts[1].Groups[1].Value) - int.Parse(counts[0].Groups[1].Value));
        // Escape left the scene, which must close the shared instance.
        Assert.False(miyasuku.SwitchBox.Instance.IsOpened);
    }

    [Fact]
    public void TogglesSwitchModeAndForcesFullScreen()
    {
        string output = Play.Run("", "wait 0.02", "show", "mouse 100 80", "click", "wait 0.04", "show");

        Assert.Contains("cursor shown full screen", output);
        Assert.Contains("toggle off, SwichMode False", output);
        Assert.Contains("toggle on, SwichMode True", output);
    }
}
