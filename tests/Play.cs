using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The Player's engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the Player as the program does, on typed commands, in a fresh working directory with log/.</summary>
static class Play
{
    public static string Dir { get; private set; }
    public static StringWriter Output { get; private set; }

    public static string Run(string args, params string[] commands) { return Run(args, (IEnumerable<string>)commands); }

    /// <summary>The commands are read one at a time as the Player asks, so a test may look at the game between them.</summary>
    public static string Run(string args, IEnumerable<string> commands)
    {
        Dir = Path.Combine(Path.GetTempPath(), "gaze-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(Dir, "log"));
        Directory.SetCurrentDirectory(Dir);
        Output = new StringWriter();
        int code = Program.Run(args.Split(' ', StringSplitOptions.RemoveEmptyEntries), new Lines(commands.GetEnumerator()), Output);
        Assert.Equal(0, code);
        return Output.ToString();
    }

    /// <summary>The `mouse` command that points at the object.</summary>
    public static string Aim(GameObject target)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
        return FormattableString.Invariant($"mouse {p.x:F0} {p.y:F0}");
    }

    class Lines : TextReader
    {
        readonly IEnumerator<string> commands;

        public Lines(IEnumerator<string> commands) { this.commands = commands; }

        public override string ReadLine() { return commands.MoveNext() ? commands.Current : null; }
    }
}
