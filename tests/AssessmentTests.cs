/*
 * Drives the assessment round through Play.Run and checks what the Player leaves behind: the
 * per-balloon CSV files in the run directory, the text of each `show`, and the GUI draws kept in
 * Host.Draws. The first test feeds commands from an iterator, so it can read the live scene
 * between steps, such as TargetCreate_assessment.arraycount and a balloon's screen point. The aim
 * markers are checked by turning their GUI rects, whose y runs from the top, back into screen
 * pixels with y from the bottom.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.StandIn;
using Xunit;

public class AssessmentTests
{
    /// <summary>
    /// Parses with the invariant culture, so "1.5" reads the same in any locale. An empty field
    /// throws.
    /// </summary>
    static float[] Numbers(string line) { return line.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray(); }

    static string[] Lines(string path)
    {
        // FileShare.ReadWrite lets a file still open for writing in the Player be read.
        using var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        // Dropping empty entries keeps a trailing newline from adding an empty sample line.
        return reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void FifteenBalloonsOneAtATimeEachLoggedThenTheMeanAimIsMarkedNearOrFar()
    {
        string output = Play.Run("TitleScene --seed 1", Assessment());
        // Splitting on the show header and skipping the text before it leaves one piece per
        // `show`. Assessment yields two, so shows[0] is taken just after the round starts and
        // shows.Last() after it ends.
        string[] shows = output.Split("scene AssessmentScene time").Skip(1).ToArray();

        // In SimpleAssessment, 15 balloons give 30 Target lines, so two lines here mean a single
        // balloon is out.
        Assert.Equal(2, Regex.Matches(shows[0], "^Target ", RegexOptions.Multiline).Count);
        // Sorting by the number after "array" keeps array10 after array9, so files[k] lines up
        // with aims[k]. A plain string sort would put array10 before array2.
        string[] files = Directory.GetFiles(Play.Dir, "*array*.csv").OrderBy(f => int.Parse(Regex.Match(f, @"array(\d+)\.csv").Groups[1].Value)).ToArray();
        Assert.Equal(15, files.Length);
        // Each file starts with its slot; the 15 slots are the 5x3 grid, each once.
        float[][] slots = files.Select(f => Numbers(Lines(f)[0])).ToArray();
        // Columns lie at -14 + 6.88x (-14, -7.12, -0.24, 6.64, 13.52) and rows at -7.2 + 6.6y
        // (-7.2, -0.6, 6.0). Assert.Single demands exactly one file per grid point.
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 3; y++)
                Assert.Single(slots, s => Math.Abs(s[0] - (-14 + x * 6.88f)) < 1e-3 && Math.Abs(s[1] - (-7.2f + y * 6.6f)) < 1e-3);

        Assert.Contains("complete=1", shows.Last());
        Assert.Contains("Title[t]", shows.Last());
        // The one balloon looked away from is far; the others, looked at until they popped, are near.
        Assert.Contains("14 pointTexture_blue, 15 point, 1 pointTexture_red", shows.Last());
        Assert.Contains("text Clear Text: Score:15", shows.Last());
        // Each slot's aim marker sits on the mean of its logged samples.
        var aims = Host.Draws.Where(d => d.text == "point").ToArray();
        for (int k = 0; k < 15; k++)
        {
            float[][] samples = Lines(files[k]).Skip(1).Select(Numbers).ToArray();
            // A file with no samples has no mean, so it is skipped; its marker still takes index
            // k.
            if (samples.Length == 0) continue;
            // rect.x + 5 moves from the marker's left edge to its centre. 1080 - rect.y - 5 flips
            // the GUI y onto the 1080-pixel screen's bottom-up y. Both are compared to two
            // decimals.
            Assert.Equal(samples.Average(s => s[0]), aims[k].rect.x + 5, 2);
            Assert.Equal(samples.Average(s => s[1]), 1080 - aims[k].rect.y - 5, 2);
        }
    }

    /// <summary>Looks at each balloon as it comes, so it pops, but away from the eighth, which stays its 5 s.</summary>
    static IEnumerable<string> Assessment()
    {
        // Pointer centred, then Alpha0 held for 0.02 s picks the assessment level from the title.
        // The 2.1 s wait lets the first balloon appear before the first show.
        yield return "mouse 960 540";
        yield return "key Alpha0";
        yield return "wait 0.02";
        yield return "release Alpha0";
        yield return "wait 2.1";
        yield return "show";
        for (int k = 1; k <= 15; k++)
        {
            Assert.Equal(k, TargetCreate_assessment.arraycount);
            UnityEngine.GameObject balloon = UnityEngine.GameObject.FindGameObjectsWithTag("Target").First(g => g.GetComponent<Target_Manager>() != null);
            UnityEngine.Vector3 at = UnityEngine.Camera.main.WorldToScreenPoint(balloon.transform.position);
            // For the eighth balloon the pointer goes to the far side on each axis. A balloon at
            // screen (500, 300) gives "mouse 1900 1060".
            yield return k == 8 ? "mouse " + (at.x < 960 ? 1900 : 20) + " " + (at.y < 540 ? 1060 : 20) : Play.Aim(balloon);
            if (k == 1)
            {
                // Sampled from 1 s on; looked at, its distance from the aim in world units is near 0.
                yield return "wait 1.2";
                Target_Manager sampled = balloon.GetComponent<Target_Manager>();
                Assert.True(sampled.distance_count > 0);
                Assert.InRange(sampled.distance_sum / sampled.distance_count, 0f, 0.05f);
            }
            while (TargetCreate_assessment.arraycount == k) yield return "wait 0.1";
        }
        yield return "wait 0.1";
        yield return "show";
    }

    [Fact]
    public void SEndsTheRoundAtOnceWithTheMeanAimOfTheBalloonsSoFarAndNoFurtherBalloon()
    {
        // The pointer rests at (320, 300) for the first 3.5 s, then at (740, 700) for 1 s, so the
        // one balloon's samples hold both x values before S ends the round.
        string output = Play.Run("TitleScene --seed 1", "mouse 320 300", "key Alpha0", "wait 0.02", "release Alpha0", "wait 3.5", "mouse 740 700", "wait 1",
            "key S", "wait 0.04", "release S", "wait 0.1", "show");

        Assert.Contains("complete=1", output);
        // With (?m), ^ matches at each line start, so no listed object may be named "Target
        // balloon".
        Assert.DoesNotMatch("(?m)^Target balloon", output);
        string file = Directory.GetFiles(Play.Dir, "*array*.csv").Single();
        float[][] samples = Lines(file).Skip(1).Select(Numbers).ToArray();
        Assert.Contains(samples, s => s[0] == 320);
        Assert.Contains(samples, s => s[0] == 740);
        var aim = Host.Draws.First(d => d.text == "point");
        Assert.Equal(samples.Average(s => s[0]), aim.rect.x + 5, 2);
        Assert.Equal(samples.Average(s => s[1]), 1080 - aim.rect.y - 5, 2);
    }

    [Fact]
    public void SimpleAssessmentPlacesAllFifteenBalloonsAtOnce()
    {
        // The run loads AssessmentScene directly, with no title key to choose the level, so the
        // static level is set beforehand.
        Manager.Game_level = "SimpleAssessment";
        string output = Play.Run("AssessmentScene --seed 1", "wait 0.04", "show");
        // Two Target lines per balloon: 30 lines mean all 15 are out after 0.04 s.
        Assert.Equal(30, Regex.Matches(output, "^Target ", RegexOptions.Multiline).Count);
        Assert.Contains("target_count=30", output);
    }

    [Fact]
    public void ShuffleKeepsTheElementsAndLeavesTheInputUnchanged()
    {
        int[] input = Enumerable.Range(0, 15).ToArray();
        // The checks ask for a new array holding the same values and leave the input in order.
        int[] shuffled = input.Shuffle();
        Assert.Equal(Enumerable.Range(0, 15), input);
        Assert.Equal(input, shuffled.OrderBy(v => v));
        Assert.NotSame(input, shuffled);
    }
}
