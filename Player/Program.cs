// The start: a console program that does the engine's part and no more. It holds the build's scene
// list, builds the scene it is asked for (Scenes), runs the stand-in's frame loop and feeds it the
// commands typed on standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The build's scene list, in Application.LoadLevel's order.</summary>
    public static readonly string[] BuildScenes =
    {
        "TitleScene", "EasyScene", "AssessmentScene", "MainScene", "HardScene", "EasyBlockScene", "StartScene", "FogScene"
    };

    const string Usage = "usage: Player [SceneName] [--seed N] [--com PORT]";

    public static int Main(string[] args)
    {
        // The console streams go to Run, which other callers can feed with their own readers and
        // writers.
        int code = Run(args, Console.In, Console.Out);
        // The output is flushed before Environment.Exit so that buffered text is written.
        Console.Out.Flush();
        // A serial receive thread must not keep the process alive.
        Environment.Exit(code);
        return code;
    }

    /// <summary>Starts the scene named in args and runs the commands read from input until it ends or the game quits.</summary>
    public static int Run(string[] args, TextReader input, TextWriter output)
    {
        // With no positional argument the title scene starts; if several are given, the last one
        // wins.
        string sceneName = "TitleScene";
        int? seed = null;
        string com = null;
        for (int i = 0; i < args.Length; i++)
        {
            // --seed needs an integer after it. "--seed x" fails here, falls through to the "--"
            // test and prints the usage with code 2. --com takes the next argument whatever it is.
            if (args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out int s)) { seed = s; i++; }
            else if (args[i] == "--com" && i + 1 < args.Length) com = args[++i];
            else if (!args[i].StartsWith("--")) sceneName = args[i];
            else { output.WriteLine(Usage); return 2; }
        }

        Host.Out = output;
        Host.Reset();
        Host.BuildScenes = BuildScenes;
        Host.SceneBuilder = Scenes.Build;
        // Seeding happens before LoadScene, so scene start-up already draws from the fixed
        // sequence.
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        // Names are checked against BuildScenes here, because Scenes.Build throws for names it
        // doesn't know.
        if (Array.IndexOf(BuildScenes, sceneName) < 0)
        {
            output.WriteLine("[error] no scene " + sceneName + "; the build has " + string.Join(", ", BuildScenes));
            return 2;
        }
        // As the game's settings screen does: the chosen port, opened by SerialManage on scene start.
        SerialManage.comPortStr = com ?? string.Empty;
        SerialManage.COMSetflag = com != null;
        Host.LoadScene(sceneName);

        string line;
        // The loop ends at the end of input or when the game quits, and returns 0 either way.
        while (!Host.QuitRequested && (line = input.ReadLine()) != null)
        {
            // A bad command only prints an error; the loop goes on.
            string error = Command(line.Trim());
            if (error != null) output.WriteLine("[error] " + error);
        }
        return 0;
    }

    static string Command(string line)
    {
        // A null separator splits on any whitespace, and empty entries are dropped. Blank lines
        // and lines starting with '#' do nothing.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return null;
        switch (w[0])
        {
            case "mouse":
                // Numbers parse in the invariant culture, so "1.5" works in every locale and "1,5"
                // fails.
                if (w.Length != 3 || !Num(w[1], out float x) || !Num(w[2], out float y)) return "mouse X Y";
                Host.SetPointer(x, y);
                return null;
            case "key":
            case "release":
                // The parse ignores case, so "space" finds KeyCode.Space.
                if (w.Length != 2 || !Enum.TryParse(w[1], true, out KeyCode key)) return "no key " + (w.Length > 1 ? w[1] : "") + "; keys: " + string.Join(" ", Enum.GetNames(typeof(KeyCode)));
                if (w[0] == "key") Host.Press(key); else Host.Release(key);
                return null;
            case "click":
                Host.Click();
                return null;
            case "joystick":
                Host.Joystick();
                return null;
            case "walk":
                if (w.Length != 4 || !Num(w[1], out float dx) || !Num(w[2], out float dy) || !Num(w[3], out float dz)) return "walk X Y Z";
                // The first CharacterController in scene order is moved; of these scenes only
                // FogScene's camera has one.
                CharacterController walker = Host.SceneObjects().Select(g => g.GetComponent<CharacterController>()).FirstOrDefault(c => c != null);
                if (walker == null) return "nothing walks in " + Host.ActiveScene;
                walker.Move(new Vector3(dx, dy, dz));
                return null;
            case "wait":
                if (w.Length != 2 || !Num(w[1], out float seconds) || seconds < 0) return "wait SECONDS";
                // Frames take their real time, as in the engine: the game's worker and receive
                // threads run beside them.
                var clock = System.Diagnostics.Stopwatch.StartNew();
                // The frame count is rounded to even. With a FrameTime of 0.02, "wait 0.05" gives
                // Round(2.5) = 2 frames.
                int frames = (int)Math.Round(seconds / Host.FrameTime);
                // A quit stops the wait between frames.
                for (int i = 1; i <= frames && !Host.QuitRequested; i++)
                {
                    Host.Frame();
                    // ahead is frame i's due time less the elapsed time. Late frames skip the
                    // sleep, so the loop runs without pausing until it is back on schedule.
                    int ahead = (int)(i * Host.FrameTime * 1000 - clock.ElapsedMilliseconds);
                    if (ahead > 0) System.Threading.Thread.Sleep(ahead);
                }
                return null;
            case "show":
                Host.Say(Show());
                return null;
            default:
                return "unknown command " + w[0] + "; commands: mouse X Y, key NAME, release NAME, click, joystick, walk X Y Z, wait SECONDS, show";
        }
    }

    static bool Num(string s, out float value) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value); }

    /// <summary>
    /// Keeps at most two decimals and drops trailing zeros: 3.456 gives "3.46", 2.0 gives "2".
    /// </summary>
    static string F(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

    /// <summary>The scene, time, Manager's statics, the active texts and targets, and what OnGUI drew.</summary>
    static string Show()
    {
        var s = new StringBuilder();
        s.AppendLine("scene " + Host.ActiveScene + " time " + F(Time.time) + "s cursor " + (Cursor.visible ? "shown" : "hidden") + (Screen.fullScreen ? " full screen" : ""));
        s.AppendLine("Manager level=" + (Manager.Game_level ?? "(none)") + " demo=" + Manager.Demo_flag + " destroy_count=" + Manager.destroy_count
            + " target_count=" + Manager.target_count + " complete=" + Manager.Complete_flag + " debug=" + Manager.debug_mode);
        Camera cam = Camera.main;
        foreach (GameObject g in Host.SceneObjects().ToArray())
        {
            // This also skips children of inactive objects, such as the decorations of a hidden
            // stage.
            if (!g.activeInHierarchy) continue;
            Text text = g.GetComponent<Text>();
            if (text != null && text.enabled) s.AppendLine("text " + g.name + ": " + text.text);
            // Texts are listed for any active object, but only Target, Cube and Bullet tags get a
            // position line.
            if (g.tag != "Target" && g.tag != "Cube" && g.tag != "Bullet") continue;
            Vector3 p = g.transform.position;
            s.Append(g.tag + " " + g.name + " at ");
            if (cam != null)
            {
                Vector3 sp = cam.WorldToScreenPoint(p);
                // A screen z of 0 or less means the point lies behind the camera.
                s.Append("(" + F(sp.x) + ", " + F(sp.y) + ")" + (sp.z <= 0 ? " behind" : ""));
            }
            else s.Append(p.ToString());
            Renderer r = g.GetComponent<Renderer>();
            if (r != null && r.sharedMaterial != null) s.Append(" " + r.sharedMaterial.name + " alpha " + F(r.sharedMaterial.color.a));
            s.AppendLine();
        }
        foreach (string extra in Scenes.Extras()) s.AppendLine(extra);
        var buttons = Host.Draws.Where(d => d.kind == "button").Select(d => d.text + " " + d.rect);
        // Labels with the same text are merged into one entry with their count.
        var labels = Host.Draws.Where(d => d.kind == "label").GroupBy(d => d.text).Select(grp => grp.Count() + " " + grp.Key);
        int lines = Host.Draws.Count(d => d.kind == "line");
        s.Append("gui: buttons [" + string.Join(", ", buttons) + "] labels [" + string.Join(", ", labels) + "] lines " + lines);
        return s.ToString();
    }
}
