/*
 * Plays EasyScene and the title's operator keys through Play.Run, with iterators checking live
 * objects, static counters and components between commands. It covers level keys, the balloon
 * round with popping and misses, the hard level's camera and forty-second limit, the gaze log and
 * heat map image, beam effects, and the end buttons. Balloons are the Target-tagged objects
 * carrying ball_F; OnScreen gives an object's screen point so tests can aim or test visibility.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>EasyScene: operator keys, the balloon round, moving targets, the gaze record, effects, end buttons.</summary>
public class EasySceneTests
{
    /// <summary>
    /// Holds Alpha1 for 0.04 s and releases it, which starts the easy level; HardRound reuses it
    /// with Alpha3.
    /// </summary>
    static readonly string[] Easy = { "key Alpha1", "wait 0.04", "release Alpha1" };

    static List<GameObject> Balloons() { return GameObject.FindGameObjectsWithTag("Target").Where(g => g.GetComponent<ball_F>() != null).ToList(); }

    static Vector3 OnScreen(GameObject g) { return Camera.main.WorldToScreenPoint(g.transform.position); }

    [Fact]
    public void OperatorKeysPickLevelsDebugCursorReloadTitleAndQuit()
    {
        // Each key is pressed, held 0.04 s, released and followed by a show, so shows[k] is the
        // state after keys[k].
        string[] keys = { "Alpha2", "D", "M", "Alpha4", "Alpha0", "R", "H", "E" };
        string output = Play.Run("", keys.SelectMany(k => new[] { "key " + k, "wait 0.04", "release " + k, "show" }));

        // Only show headers hold " time "; the "[scene] X" load lines do not, so they drop out.
        string[] shows = output.Split("scene ").Where(s => s.Contains(" time ")).ToArray();
        Assert.Contains("level=Normal demo=0", shows[0]);
        Assert.Contains("text Level: Dinosaur", shows[0]);
        Assert.Contains("cursor hidden", shows[0]);
        Assert.Contains("cursor shown", shows[1]);
        Assert.Contains("debug=True", shows[1]);
        Assert.Contains("Sphere (1) at (960, 902.99) balloon_Clear alpha 0.25", shows[1]);
        Assert.Contains("cursor hidden", shows[2]);
        Assert.Contains("demo=1", shows[3]);
        Assert.StartsWith("AssessmentScene", shows[4]);
        Assert.Contains("level=Assessment demo=0", shows[4]);
        // A scene load of AssessmentScene must come after the assessment level is set.
        Assert.Contains("[scene] AssessmentScene\n", output.Substring(output.IndexOf("level=Assessment")));
        Assert.StartsWith("TitleScene", shows[6]);
        Assert.EndsWith("[quit]\n", output);
    }

    [Fact]
    public void ABalloonHeldForItsBreakTimePopsOneThatDriftsOutIsAMissAndALeftMovingPlaneFliesIn()
    {
        string output = Play.Run("--seed 1", PopRound());

        Assert.Contains("[sound] bgm_easy", output);
        Assert.Contains("text Level: Sky", output);
        Assert.Contains("stage Stage Sky", output);
        Assert.Contains("skybox skybox_sky", output);
    }

    IEnumerable<string> PopRound()
    {
        foreach (string c in Easy) yield return c;
        yield return "mouse 960 540";
        // No balloon may be out 4.8 s into the round; the loop below then waits for the first one.
        yield return "wait 4.8";
        Assert.Empty(Balloons());
        while (Balloons().Count == 0) yield return "wait 0.02";
        Vector3 spawned = OnScreen(Balloons()[0]);
        // The first balloon appears off screen: outside 0..1920 or 0..1080.
        Assert.True(spawned.x < 0 || spawned.x > 1920 || spawned.y < 0 || spawned.y > 1080, "spawned in view at " + spawned);
        Assert.NotNull(GameObject.Find("wall1"));

        GameObject target = null;
        while (target == null)
        {
            yield return "wait 0.1";
            // Picks a balloon with its collider on, inside the screen rect x 300..1620, y
            // 200..880, whose screen distance to every other balloon, with z zeroed, is over 300
            // pixels. This keeps the aim from landing on a neighbour.
            target = Balloons().FirstOrDefault(b => b.GetComponent<SphereCollider>().enabled && new Rect(300, 200, 1320, 680).Contains(OnScreen(b))
                && Balloons().All(other => other == b || Vector3.Scale(OnScreen(other) - OnScreen(b), new Vector3(1, 1, 0)).magnitude > 300));
        }
        int destroyed = Manager.destroy_count, missed = text_killnum.miss_destroycount;
        yield return Play.Aim(target);
        // Aimed 0.44 s the balloon still stands and is locked; 0.1 s later it is gone. So its
        // break time falls between 0.44 and 0.54 s.
        yield return "wait 0.44";
        Assert.True(target != null, "popped before its break time");
        Assert.True(MouseTgt.lock_flag);
        Assert.Same(target, MouseTgt.target);
        yield return "wait 0.1";
        // A destroyed object compares equal to null, so this checks the pop.
        Assert.True(target == null, "not popped at its break time");
        // Exactly one of the two counters went up by one in all.
        Assert.Equal(1, Manager.destroy_count - destroyed + text_killnum.miss_destroycount - missed);

        // The pointer moves to the bottom edge so no balloon is held while the others drift.
        yield return "mouse 960 1070";
        yield return "wait 2";
        Assert.True(text_killnum.miss_destroycount < 0);
        Assert.Equal(2 * Balloons().Count, Manager.target_count);
        Assert.Equal("Score:1", GameObject.Find("Score").GetComponent<UnityEngine.UI.Text>().text);
        yield return "show";

        // Polls every 0.5 s, up to 20 s, for a plane carrying AddF_plane_left.
        for (int i = 0; i < 40 && !GameObject.FindGameObjectsWithTag("Target").Any(g => g.GetComponent<AddF_plane_left>() != null); i++) yield return "wait 0.5";
        Assert.Contains(GameObject.FindGameObjectsWithTag("Target"), g => g.GetComponent<AddF_plane_left>() != null);
    }

    [Fact]
    public void HardRoundTurnsTheCameraSendsUfosAndMissilesAndEndsAtFortySeconds()
    {
        string output = Play.Run("--seed 3", HardRound());

        Assert.Contains("text Level: Invader", output);
        Assert.Contains("[sound] bgm_hard", output);
        Assert.Contains("text Timer: 0.0s", output);
        Assert.Contains("text Clear Text: Score:", output);
        Assert.Contains("text Restart_Button: Restart", output);
    }

    IEnumerable<string> HardRound()
    {
        yield return "mouse 960 540";
        foreach (string c in Easy) yield return c.Replace("Alpha1", "Alpha3");
        // The hard level has no wall1.
        Assert.Null(GameObject.Find("wall1"));
        // 440 pixels right of centre for 0.5 s must turn the camera's yaw between 5 and 20
        // degrees.
        yield return "mouse 1400 540";
        yield return "wait 0.5";
        float turned = Camera.main.transform.eulerAngles.y;
        Assert.InRange(turned, 5f, 20f);
        yield return "mouse 960 540";
        Vector3 moon = GameObject.Find("Moon").transform.position;
        yield return "wait 19.5";
        Assert.Contains(GameObject.FindGameObjectsWithTag("Target"), g => g.GetComponent<shooter_script>() != null);
        Assert.NotEqual(moon, GameObject.Find("Moon").transform.position);
        // Waits so far add up to 0.04 + 0.5 + 19.5 + 19.8 = 39.84 s, still short of the end. The
        // 0.4 s below passes 40 s, and Complete_flag turns to 1.
        yield return "wait 19.8";
        Assert.Equal(0, Manager.Complete_flag);
        missile[] missiles = GameObject.FindGameObjectsWithTag("Target").Select(g => g.GetComponent<missile>()).Where(m => m != null).ToArray();
        Assert.NotEmpty(missiles);
        Assert.Contains(missiles, m => !m.glow.activeSelf);
        yield return "wait 0.4";
        Assert.Equal(1, Manager.Complete_flag);
        // At the end only the object named Sphere (1) still carries the Target tag; the shooters
        // are disabled.
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Target"), g => g.name != "Sphere (1)");
        Assert.False(GameObject.Find("Shooter").GetComponent<MouseTgt>().enabled);
        Assert.False(GameObject.Find("GeroShooter").GetComponent<MultiShooter>().enabled);
        yield return "show";
    }

    [Fact]
    public void GazeIsLoggedAndDrawnAsAHeatMapAfterTheRound()
    {
        // The gaze rests 0.2 s at (100, 100), then 0.2 s at (1800, 1000) before S ends the round.
        // The last pointer move, to (384, 430), dwells 1.6 s on the Title button.
        string output = Play.Run("", Easy.Concat(new[] { "mouse 100 100", "wait 0.2", "mouse 1800 1000", "wait 0.2", "key S", "wait 0.04", "release S",
            "wait 2.5", "show", "mouse 384 430", "wait 1.6" }));

        string[] log = File.ReadAllLines(Directory.GetFiles(Path.Combine(Play.Dir, "log"), "*.csv").Single());
        string[] header = log[0].Split(',');
        // The log header holds the screen width and height, the sample count, then 30.
        Assert.Equal(new[] { "1920", "1080" }, header.Take(2));
        Assert.Equal("30", header[3]);
        // The count in the header equals the number of sample lines after it.
        Assert.Equal(int.Parse(header[2]), log.Length - 1);
        Assert.Contains("0.220,100,100", log);
        Assert.Contains("1800,1000", log.Last());

        var png = StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes(Path.Combine(Play.Dir, "test.png")), StbImageSharp.ColorComponents.RedGreenBlueAlpha);
        Assert.Equal(1920, png.Width);
        Assert.Equal(1080, png.Height);
        // PNG rows run from the top with 4 bytes per pixel, so screen (100, 100) is row 1079 - 100
        // = 979 and byte 3 is alpha. The centre was never looked at and stays clear.
        Assert.Equal(255, png.Data[((1079 - 100) * 1920 + 100) * 4 + 3]);
        Assert.Equal(0, png.Data[(540 * 1920 + 960) * 4 + 3]);

        Assert.Contains("image HeatMap Image: 1920x1080", output);
        Assert.Matches("labels \\[\\d+ point\\] lines \\d+", output);
        Assert.Contains("Title[t] (192, 585, 384x135)", output);
        // (?s) lets . span lines; the button sound comes right before the title loads.
        Assert.Matches("(?s)\\[sound\\] button_se\n\\[scene\\] TitleScene", output);
    }

    [Fact]
    public void ShotAndHitEffectsAnimateWithTheRootsBeamSettings()
    {
        Play.Run("", Effects());
    }

    IEnumerable<string> Effects()
    {
        foreach (string c in Easy) yield return c;
        // The root Shooter carries the beam colour (1.1, 0.1, 0.1).
        Assert.Equal(new Color(1.1f, 0.1f, 0.1f), GameObject.Find("Shooter").GetComponent<BeamParam>().BeamColor);
        MultiShooter shooter = GameObject.Find("GeroShooter").GetComponent<MultiShooter>();
        // The shot faces +x (yaw 90) and gets its own colour and scale; its children must pick
        // these up.
        GameObject shot = Object.Instantiate(shooter.Shot, new Vector3(0, 0, 30), Quaternion.Euler(0, 90, 0));
        BeamParam beam = shot.GetComponent<BeamParam>();
        beam.BeamColor = new Color(0, 1, 0);
        beam.Scale = 2;
        GameObject det = Object.Instantiate(shooter.Det, new Vector3(0, 0, 20), Quaternion.identity);
        yield return "wait 0.1";
        Assert.Equal(beam.BeamColor, shot.GetComponentInChildren<BeamLine>().BeamColor);
        Assert.Equal(1f, shot.GetComponentInChildren<BeamLine>().StartSize);
        Assert.Equal(beam.BeamColor, shot.GetComponentInChildren<SpriteRenderer>().color);
        Assert.Equal(20f, shot.transform.Find("Flash").GetComponent<Light>().range);
        Assert.Equal(2f, shot.GetComponentInChildren<ParticleSystem>().startSize);
        Assert.Equal("MyLineMesh", shot.transform.Find("LineMesh").GetComponent<MeshFilter>().sharedMesh.name);
        Assert.Equal(1f, shot.transform.Find("Wave").GetComponent<MeshFilter>().mesh.vertices[1].x, 3);
        LineRenderer line = shot.GetComponentInChildren<LineRenderer>();
        // Width and length are read now, so the later check can see the line thin and stretch over
        // the next 0.1 s.
        float width = line.startWidth, length = (line.positions[1] - line.positions[0]).magnitude;
        Assert.True(Vector3.Dot(shot.transform.forward, (line.positions[1] - line.positions[0]).normalized) > 0.99f, "the line leaves the shot's forward");
        Assert.True(det.transform.localScale.x > 0);
        yield return "wait 0.1";
        Assert.True(line.startWidth < width && (line.positions[1] - line.positions[0]).magnitude > length);
        // The hit flash is destroyed within 0.2 s.
        Assert.True(det == null, "the flash is still there");
    }

    [Fact]
    public void EndButtonsRestartGoToTitleByDwellAndQuit()
    {
        // S ends a round; end buttons sit at y 150.
        string[] end = { "key S", "wait 0.04", "release S" };
        // Click at x 960 restarts, a 1.1 s dwell at x 384 goes to the title, and after a new round
        // a click at x 1536 quits.
        string output = Play.Run("", Easy.Concat(end).Concat(new[] { "mouse 960 150", "click", "wait 0.04" }).Concat(end)
            .Concat(new[] { "mouse 384 150", "wait 1.1" }).Concat(Easy).Concat(end).Concat(new[] { "mouse 1536 150", "click", "wait 0.04" }));

        // The regex fixes that order: two EasyScene loads, button sound then title, EasyScene,
        // button sound then quit.
        Assert.Matches("(?s)\\[scene\\] EasyScene\n.*\\[scene\\] EasyScene\n.*\\[sound\\] button_se\n\\[scene\\] TitleScene\n\\[scene\\] EasyScene\n.*\\[sound\\] button_se\n\\[quit\\]", output);
    }
}
