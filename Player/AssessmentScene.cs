// The start: AssessmentScene, the 15 balloons on a 5x3 grid and the per-slot aim at the end.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void AssessmentScene()
    {
        CameraAndManager();
        GameObject det = DetPrefab();
        GameObject shooter = Shooter(det);
        GameObject gero = shooter.transform.Find("GeroShooter").gameObject;

        Material red = Mat("red", new Color(1, 0, 0)), green = Mat("green", new Color(0, 1, 0)), blue = Mat("blue", new Color(0, 0, 1));
        Material clear = Mat("balloon_Clear", new Color(1, 1, 1, 0));
        GameObject[] balloons = Balloons(red, false);
        With<TargetCreate_assessment>(Obj("TargetCreate_assessment"), t =>
        {
            t.target_original_red = balloons[0];
            t.target_original_blue = balloons[1];
            t.target_original_green = balloons[2];
            t.red = red;
            t.green = green;
            t.blue = blue;
            t.balloon_ClearMaterial = clear;
            t.Det = det;
        });

        Text cleartext = Label("Clear Text", 810, 600);
        cleartext.enabled = false;
        EndButtons(out GameObject restart, out GameObject title, out GameObject end);
        With<EndScript>(Label("Timer", 1560, 1000).gameObject, e =>
        {
            e.timertext = e.GetComponent<Text>();
            e.cleartext = cleartext;
            e.Shooter = shooter;
            e.GeroShooter = gero;
            e.Restart_Button = restart;
            e.Title_Button = title;
            e.End_Button = end;
            e.Det = det;
            e.Arrow = ArrowPrefab();
            e.pointTexture = Tex("point");
            e.pointTexture_red = Tex("pointTexture_red");
            e.pointTexture_blue = Tex("pointTexture_blue");
        });
        GazeRecord<GazeView_Assessment>(g => { g.pointTexture = Tex("point"); g.image_canvas = HeatMapImage(); });
        Label("Score", 60, 1000).gameObject.AddComponent<text_killnum>();
        Obj("UI").AddComponent<SerialManage>();
    }

    /// <summary>The arrow drawn from a slot toward its mean aim: a shaft and two heads.</summary>
    static GameObject ArrowPrefab()
    {
        GameObject arrow = Obj("Arrow");
        Material material = Mat("arrow", Color.white);
        foreach (string part in new[] { "Arrow", "Arrow (3)", "Arrow (4)" })
            Obj(part, Vector3.zero, arrow.transform).AddComponent<MeshRenderer>().sharedMaterial = material;
        return Prefab(arrow);
    }
}
