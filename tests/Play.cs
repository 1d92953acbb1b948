using System;
using System.IO;
using Xunit;

// The Player's engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the Player as the program does, on typed commands, in a fresh working directory with log/.</summary>
static class Play
{
    public static string Dir { get; private set; }

    public static string Run(string args, params string[] commands)
    {
        Dir = Path.Combine(Path.GetTempPath(), "gaze-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(Dir, "log"));
        Directory.SetCurrentDirectory(Dir);
        var output = new StringWriter();
        int code = Program.Run(args.Split(' ', StringSplitOptions.RemoveEmptyEntries), new StringReader(string.Join("\n", commands)), output);
        Assert.Equal(0, code);
        return output.ToString();
    }
}
