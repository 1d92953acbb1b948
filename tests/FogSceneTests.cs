/*
 * Runs FogScene through Play.Run and reads its `show` text back with regexes: the fog blur and
 * area line, light 0's position, and the camera's pose and scene time. One test drives the fog
 * keys and the light's swing over time; the other turns the camera with the mouse and walks it
 * into the scene changer.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class FogSceneTests
{
    /// <summary>
    /// Group 1 holds light 0's z, parsed with the invariant culture.
    /// </summary>
    static float LightZ(Match m) { return float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture); }

    [Fact]
    public void FogDemoKeysAddAndRemoveAreasToggleBlurAndTheLightsSwing()
    {
        // C, B and T, then a show, give blur on and two areas. X and T, then a show, return to
        // blur off and none. Two 2 s waits let the lights swing.
        string output = Play.Run("FogScene --seed 1", "wait 0.02", "show",
            "key C", "wait 0.02", "release C", "key B", "wait 0.02", "release B", "key T", "wait 0.02", "release T", "show",
            "key X", "wait 0.02", "release X", "key T", "wait 0.02", "release T", "show",
            "wait 2", "show", "wait 2", "show");
        // One "fog blur" line per show, in show order.
        string[] fog = Regex.Matches(output, "^fog blur .*$", RegexOptions.Multiline).Select(m => m.Value).ToArray();
        Assert.StartsWith("fog blur off, 0 fog areas", fog[0]);
        Assert.StartsWith("fog blur on, 2 fog areas", fog[1]);
        Assert.StartsWith("fog blur off, 0 fog areas", fog[2]);
        Assert.Contains("Elephant shadows On", output);
        // Light 0 starts at z 5 and is pulled toward the attraction point's z -19: it passes it and turns back.
        float[] z = Regex.Matches(output, @"light 0 at \(.*, .*, (.*)\)").Select(LightZ).ToArray();
        Assert.True(z.Min() < -19 && z.Last() > z.Min(), string.Join(" ", z));
    }

    [Fact]
    public void MouseLookTurnsTheCameraAndWalkingIntoTheSceneChangerLoadsTheTitle()
    {
        // Each walk moves the camera 10 units in z. The show after the first walk is still in
        // FogScene, and only the second walk loads the title.
        string output = Play.Run("FogScene", "mouse 960 540", "wait 0.02", "mouse 980 500", "wait 0.02", "show",
            "walk 0 0 10", "wait 0.02", "show", "walk 0 0 10", "wait 0.02", "show");
        // 20 pixels right turn it 30 degrees; 40 down bring the pitch from its clamp of 60 back to 0.
        Assert.Contains("camera at (0.0, 0.0, -10.0) angles (0.0, 30.0, 0.0)", output);
        Assert.Contains("scene FogScene time 0.06s", output);
        // Carriage returns are removed so the match holds whatever newline the output uses.
        Assert.Contains("[log] SceneChange:0\n[scene] TitleScene\nscene TitleScene", output.Replace("\r", ""));
    }
}
