// The start: AssessmentScene, the 15 balloons on a 5x3 grid and the per-slot aim at the end.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the assessment round: the balloon parts are built with drifting false, so the
    /// balloons get no ball_F and keep their sphere collider on. TargetCreate_assessment and
    /// EndScript both receive the same det explosion prefab.
    /// </summary>
    static void AssessmentScene()
    {
        CameraAndManager();
        BalloonParts p = BalloonParts.Build(false);
        With<TargetCreate_assessment>(Obj("TargetCreate_assessment"), t =>
        {
            t.target_original_red = p.balloons[0];
            t.target_original_blue = p.balloons[1];
            t.target_original_green = p.balloons[2];
            t.red = p.red;
            t.green = p.green;
            t.blue = p.blue;
            t.balloon_ClearMaterial = p.clear;
            t.Det = p.det;
        });
        With<EndScript>(Label("Timer", 1560, 1000).gameObject, e =>
        {
            // EndScript's timertext is the Text that Label put on this same object.
            e.timertext = e.GetComponent<Text>();
            e.cleartext = p.cleartext;
            e.Shooter = p.shooter;
            e.GeroShooter = p.gero;
            e.Restart_Button = p.restart;
            e.Title_Button = p.title;
            e.End_Button = p.end;
            e.Det = p.det;
            e.Arrow = ArrowPrefab();
            // Each Tex call makes its own blank 20x20 texture, so this "point" is a different
            // instance from the one GazeView_Assessment gets below.
            e.pointTexture = Tex("point");
            e.pointTexture_red = Tex("pointTexture_red");
            e.pointTexture_blue = Tex("pointTexture_blue");
        });
        // The gaze recorder gets its own "point" texture and an inactive full-screen heat map
        // image.
        GazeRecord<GazeView_Assessment>(g => { g.pointTexture = Tex("point"); g.image_canvas = HeatMapImage(); });
        Label("Score", 60, 1000).gameObject.AddComponent<text_killnum>();
        Obj("UI").AddComponent<SerialManage>();
    }

    /// <summary>The arrow drawn from a slot toward its mean aim: a shaft and two heads.</summary>
    static GameObject ArrowPrefab()
    {
        GameObject arrow = Obj("Arrow");
        // All three arrow parts share this one Material instance.
        Material material = Mat("arrow", Color.white);
        foreach (string part in new[] { "Arrow", "Arrow (3)", "Arrow (4)" })
            Obj(part, Vector3.zero, arrow.transform).AddComponent<MeshRenderer>().sharedMaterial = material;
        return Prefab(arrow);
    }
}
