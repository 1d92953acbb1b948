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
    static float[] Numbers(string line) { return line.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray(); }

    static string[] Lines(string path)
    {
        using var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        return reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void FifteenBalloonsOneAtATimeEachLoggedThenTheMeanAimIsMarkedNearOrFar()
    {
        var commands = new List<string> { "mouse 960 540", "key Alpha0", "wait 0.02", "release Alpha0", "wait 4", "show" };
        // The gaze wanders a little around the centre, on a beat other than the balloons' 5 s.
        for (int i = 0; i < 26; i++)
        {
            commands.Add("mouse " + (940 + i % 3 * 20) + " " + (530 + i % 2 * 20));
            commands.Add("wait 2.9");
        }
        commands.Add("show");
        string output = Play.Run("TitleScene --seed 1", commands.ToArray());
        string[] shows = output.Split("scene AssessmentScene time").Skip(1).ToArray();

        Assert.Equal(2, Regex.Matches(shows[0], "^Target ", RegexOptions.Multiline).Count);
        string[] files = Directory.GetFiles(Play.Dir, "*array*.csv").OrderBy(f => int.Parse(Regex.Match(f, @"array(\d+)\.csv").Groups[1].Value)).ToArray();
        Assert.Equal(15, files.Length);
        // Each file starts with its slot; the 15 slots are the 5x3 grid, each once.
        float[][] slots = files.Select(f => Numbers(Lines(f)[0])).ToArray();
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 3; y++)
                Assert.Single(slots, s => Math.Abs(s[0] - (-14 + x * 6.88f)) < 1e-3 && Math.Abs(s[1] - (-7.2f + y * 6.6f)) < 1e-3);

        Assert.Contains("complete=1", shows.Last());
        Assert.Contains("Title[t]", shows.Last());
        // Only the centre slot lies within 4 units of an aim near the centre.
        Assert.Contains("14 pointTexture_red, 15 point, 1 pointTexture_blue", shows.Last());
        // Each slot's aim marker sits on the mean of its logged samples.
        var aims = Host.Draws.Where(d => d.text == "point").ToArray();
        for (int k = 0; k < 15; k++)
        {
            float[][] samples = Lines(files[k]).Skip(1).Select(Numbers).ToArray();
            if (samples.Length == 0) continue;
            Assert.Equal(samples.Average(s => s[0]), aims[k].rect.x + 5, 2);
            Assert.Equal(samples.Average(s => s[1]), 1080 - aims[k].rect.y - 5, 2);
        }
    }

    [Fact]
    public void SimpleAssessmentPlacesAllFifteenBalloonsAtOnce()
    {
        Manager.Game_level = "SimpleAssessment";
        string output = Play.Run("AssessmentScene --seed 1", "wait 0.04", "show");
        Assert.Equal(30, Regex.Matches(output, "^Target ", RegexOptions.Multiline).Count);
        Assert.Contains("target_count=30", output);
    }

    [Fact]
    public void ShuffleKeepsTheElementsAndLeavesTheInputUnchanged()
    {
        int[] input = Enumerable.Range(0, 15).ToArray();
        int[] shuffled = input.Shuffle();
        Assert.Equal(Enumerable.Range(0, 15), input);
        Assert.Equal(input, shuffled.OrderBy(v => v));
        Assert.NotSame(input, shuffled);
    }
}
