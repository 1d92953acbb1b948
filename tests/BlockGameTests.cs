/*
 * Runs the block scenes and reads block names and screen positions back out of `show` text.
 * Several tests run a scene once to learn the layout, then run it again with the same seed to aim
 * at a block found the first time. The positions are turned into `mouse` commands by Mouse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BlockGameTests
{
    /// <summary>The blocks `show` lists: name and screen position.</summary>
    static List<(string name, float x, float y)> Cubes(string show)
    {
        // Only names without spaces match \S+, and the numbers are parsed with the invariant
        // culture.
        return Regex.Matches(show, @"^Cube (\S+) at \(([-\d.]+), ([-\d.]+)\)", RegexOptions.Multiline)
            .Select(m => (m.Groups[1].Value, float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture)))
            .ToList();
    }

    /// <summary>
    /// Invariant formatting keeps a '.' decimal point, which the Player's command reader expects.
    /// </summary>
    static string Mouse((string name, float x, float y) b) { return FormattableString.Invariant($"mouse {b.x} {b.y}"); }

    [Fact]
    public void PointingClearsEveryBlockHingedOnesAfter50FramesThenTheWallsDrop()
    {
        var cubes = Cubes(Play.Run("EasyBlockScene --seed 1", "wait 0.02", "show"));
        var grid = cubes.Where(b => b.name.EndsWith("(Clone)")).ToList();
        // 47 cubes are listed, 45 of them grid clones, so two blocks are not clones.
        Assert.Equal(47, cubes.Count);
        Assert.Equal(45, grid.Count);
        // Sorting by y matches hinged[k] to shows[k], since the commands below visit blocks
        // bottom-up and take one show per hinged block.
        var hinged = grid.Where(b => b.name == "Cube_cylin_easy(Clone)").OrderBy(b => b.y).ToList();
        Assert.NotEmpty(hinged);

        // From the bottom row up, so falling blocks never pass in front of the next one.
        var commands = new List<string> { "wait 0.02" };
        var bottomUp = grid.OrderBy(b => b.y).ToList();
        foreach (var b in bottomUp)
        {
            // The extra show before the last block is shows[^2], taken while one block is left, so
            // it must still say complete=0.
            if (b == bottomUp.Last()) commands.Add("show");
            commands.Add(Mouse(b));
            // 49 aimed frames hold a hinged block; the 50th lets it go.
            commands.AddRange(hinged.Contains(b) ? new[] { "wait 0.98", "show", "wait 0.04" } : new[] { "wait 0.02" });
        }
        commands.Add("wait 0.5");
        commands.Add("show");
        string output = Play.Run("EasyBlockScene --seed 1", commands.ToArray());

        string[] shows = output.Split("scene EasyBlockScene time").Skip(1).ToArray();
        // Each hinged block is still at its start position in the show taken after 0.98 s of
        // aiming.
        for (int k = 0; k < hinged.Count; k++) Assert.Contains(hinged[k], Cubes(shows[k]));
        // 45 block_se sounds, one per cleared grid block.
        Assert.Equal(45, Regex.Matches(output, @"\[sound\] block_se").Count);
        Assert.Contains("complete=0", shows[^2]);
        Assert.Contains("complete=1", shows.Last());
        Assert.True(GameObject.Find("wall3").transform.position.y < -10);
    }

    [Fact]
    public void ADroppedLowBlockUnderThePointerIsPushedUpAndRReloads()
    {
        var grid = Cubes(Play.Run("MainScene --seed 1", "wait 0.02", "show"));
        // The first plain grid block in the lower half of the screen.
        var low = grid.First(b => b.name == "Cube(Clone)" && b.y < 540);
        string output = Play.Run("MainScene --seed 1", "wait 0.02", Mouse(low), "wait 0.1", "show", "key R", "wait 0.02", "release R", "wait 0.02", "show");

        string[] shows = output.Split("scene MainScene time").Skip(1).ToArray();
        // Removing every entry of the first run leaves only blocks whose name or position changed;
        // exactly one must differ.
        var moved = Cubes(shows[0]).Except(grid).ToList();
        Assert.Equal("Cube(Clone)", Assert.Single(moved).name);
        Assert.True(moved[0].y > low.y && moved[0].x == low.x);
        // R loads MainScene a second time, and the second show has the block back at its start.
        Assert.Equal(2, Regex.Matches(output, @"\[scene\] MainScene").Count);
        Assert.Contains(low, Cubes(shows[1]));
    }

    [Fact]
    public void StartSceneOpensMainSceneOnClickSpaceOrJoystick()
    {
        // Without input, StartScene stays put for 0.1 s; each of the three inputs must open
        // MainScene.
        Assert.DoesNotContain("[scene] MainScene", Play.Run("StartScene", "wait 0.1"));
        foreach (string input in new[] { "click", "key Space", "joystick" })
            Assert.Contains("[scene] MainScene", Play.Run("StartScene", "wait 0.02", input, "wait 0.02"));
    }
}
