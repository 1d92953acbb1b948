// The start: EasyScene, which serves the three balloon levels and the demo, and the parts it shares
// with AssessmentScene (shooter, balloons, effects, end buttons).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the balloon level scene. The shared parts are built first, with drifting true,
    /// because the target creators, TimeCount and MovingTargets all take fields from them.
    /// </summary>
    static void EasyScene()
    {
        GameObject cam = CameraAndManager();
        // With drifting true, every balloon prefab gets ball_F and starts with its sphere collider
        // off.
        BalloonParts p = BalloonParts.Build(true);
        With<Create_Target>(Obj("Create_Target"), c =>
        {
            c.target_original_red = p.balloons[0];
            c.target_original_blue = p.balloons[1];
            c.target_original_green = p.balloons[2];
            c.red = p.red;
            c.green = p.green;
            c.blue = p.blue;
        });
        // A clear balloon that only debug mode shows.
        GameObject clearBalloon = Obj("Sphere (1)", new Vector3(0, 6, 5.46f));
        // It is tagged Target but has no collider, so `show` lists it, with its material alpha of
        // 0.
        clearBalloon.tag = "Target";
        clearBalloon.AddComponent<MeshRenderer>().sharedMaterial = p.clear;

        // PressEnter starts inactive; TimeCount only holds the reference to it.
        GameObject pressEnter = Label("PressEnter", 810, 200, "Press Enter").gameObject;
        pressEnter.SetActive(false);
        GameObject timer = Label("Timer", 1560, 1000).gameObject;
        With<TimeCount>(timer, t =>
        {
            t.cleartext = p.cleartext;
            t.Shooter = p.shooter;
            t.GeroShooter = p.gero;
            t.Restart_Button = p.restart;
            t.Title_Button = p.title;
            t.End_Button = p.end;
            t.PressEnter = pressEnter;
            t.Det = p.det;
            t.balloon_ClearMaterial = p.clear;
        });
        Label("Score", 60, 1000).gameObject.AddComponent<text_killnum>();
        // Change_text_level writes into the Text of its own object.
        Text level = Label("Level", 810, 1000);
        level.gameObject.AddComponent<Change_text_level>().level_text = level;
        GameObject ui = Obj("UI");
        ui.AddComponent<GetUI>();
        ui.AddComponent<MouseMode>();
        ui.AddComponent<SerialManage>();

        GameObject bgm = Obj("BGM");
        bgm.AddComponent<AudioSource>();
        With<BGM>(bgm, b => { b.Easy = Clip("bgm_easy"); b.Normal = Clip("bgm_normal"); b.Hard = Clip("bgm_hard"); });
        // Decorations are parented to the stages before the stages are deactivated, so they are
        // inactive in hierarchy until stege_create turns on a stage.
        GameObject stageEasy = Obj("Stage Sky"), stageNormal = Obj("Stage Dinosaur"), stageHard = Obj("Stage Invader");
        Decorations(stageEasy, stageNormal, stageHard);
        stageEasy.SetActive(false);
        stageNormal.SetActive(false);
        stageHard.SetActive(false);
        With<stege_create>(Obj("stege_create"), s =>
        {
            // The skyboxes are white materials that differ only by name; `show` reports
            // RenderSettings.skybox by that name.
            s.skybox_easy = Mat("skybox_sky", Color.white);
            s.skybox_normal = Mat("skybox_dinosaur", Color.white);
            s.skybox_hard = Mat("skybox_invader", Color.white);
            s.stage_easy = stageEasy;
            s.stage_normal = stageNormal;
            s.stage_hard = stageHard;
        });
        // The five walls have only a Transform. Left and right sit at x ±17 and top and bottom at
        // y ±10, all at z 6; the fifth sits at z 8.
        With<cam_move>(cam, c =>
        {
            c.wall1 = Obj("wall1", new Vector3(-17, 0, 6));
            c.wall2 = Obj("wall2", new Vector3(17, 0, 6));
            c.wall3 = Obj("wall3", new Vector3(0, 10, 6));
            c.wall4 = Obj("wall4", new Vector3(0, -10, 6));
            c.wall5 = Obj("wall5", new Vector3(0, 0, 8));
        });

        // The missiles and the shooter share the explosion prefab from BalloonParts.
        MovingTargets(p.det);
        // At z -9.6 this sphere is 0.4 in front of the camera at z -10, and on the Ignore Raycast
        // layer, which raycasts skip by default.
        GameObject noBulletHit = Obj("NoBulletHit", new Vector3(0, 0, -9.6f));
        noBulletHit.tag = "NoBulletHit";
        noBulletHit.layer = Physics.IgnoreRaycastLayer;
        noBulletHit.AddComponent<SphereCollider>();

        GazeRecord<GazeView>(g => { g.pointTexture = Tex("point"); g.image_canvas = HeatMapImage(); });

        GameObject unused = Obj("Unused");
        unused.AddComponent<Target_Hit>();
        unused.AddComponent<ShooterRotate>();
        unused.AddComponent<Score_Manager>();
        unused.AddComponent<text_last_siblling>();
    }

    /// <summary>
    /// What the balloon scenes share: the explosion, the shooter, the balloon prefabs and their
    /// materials, the clear text and the end buttons.
    /// </summary>
    internal sealed class BalloonParts
    {
        /// <summary>
        /// Build fills every field; the scene builders only read them.
        /// </summary>
        public GameObject det, shooter, gero, restart, title, end;
        public GameObject[] balloons;
        public Material red, green, blue, clear;
        public Text cleartext;

        public static BalloonParts Build(bool drifting)
        {
            // The explosion is made first because Shooter needs it for MultiShooter.Det.
            BalloonParts p = new BalloonParts { det = DetPrefab() };
            p.shooter = Shooter(p.det);
            // Find depends on Shooter having made a direct child named exactly "GeroShooter".
            p.gero = p.shooter.transform.Find("GeroShooter").gameObject;
            p.red = Mat("red", new Color(1, 0, 0));
            p.green = Mat("green", new Color(0, 1, 0));
            p.blue = Mat("blue", new Color(0, 0, 1));
            // White with alpha 0, so `show` reports balloon_Clear with alpha 0.
            p.clear = Mat("balloon_Clear", new Color(1, 1, 1, 0));
            // Balloons gets the red material for all three prefabs, so they differ here only by
            // name; red, green and blue also go to the target creators separately.
            p.balloons = Balloons(p.red, drifting);
            p.cleartext = Label("Clear Text", 810, 600);
            // Only the Text component is disabled; the object stays active.
            p.cleartext.enabled = false;
            EndButtons(out p.restart, out p.title, out p.end);
            return p;
        }
    }

    /// <summary>The explosion: a flash that grows and goes.</summary>
    internal static GameObject DetPrefab()
    {
        // Each call makes a new explosion prefab; BalloonParts.Build calls it once per balloon
        // scene.
        GameObject det = Obj("Det");
        det.AddComponent<Light>();
        det.AddComponent<Flash>();
        det.AddComponent<AutoDestroy>();
        det.AddComponent<RandomRotate>();
        return Prefab(det);
    }

    /// <summary>"Shooter" with the crosshair and beam settings, and its child "GeroShooter" that fires the shot.</summary>
    internal static GameObject Shooter(GameObject det)
    {
        // (0, -2, -8) puts the shooter 2 below and 2 ahead of the camera at (0, 0, -10).
        GameObject shooter = Obj("Shooter", new Vector3(0, -2, -8));
        GameObject lockon = Obj("Lockon");
        // The lock-on marker starts inactive; MouseTgt holds it.
        lockon.SetActive(false);
        shooter.AddComponent<MouseTgt>().lockon = lockon;
        shooter.AddComponent<BeamParam>();
        // At local zero the shot origin shares the shooter's world position.
        GameObject gero = Obj("GeroShooter", Vector3.zero, shooter.transform);
        // Each Shooter call builds a fresh shot prefab, while Det is the explosion passed in.
        With<MultiShooter>(gero, m => { m.Shot = ShotPrefab(); m.Det = det; });
        return shooter;
    }

    /// <summary>The shot: a bullet whose parts take their colour and size from its BeamParam.</summary>
    static GameObject ShotPrefab()
    {
        GameObject shot = Obj("Shot");
        shot.tag = "Bullet";
        shot.AddComponent<BeamParam>();
        shot.AddComponent<BasicBullet>();
        // Unlike Body, this Rigidbody is not set kinematic, only gravity-free.
        shot.AddComponent<Rigidbody>().useGravity = false;
        shot.AddComponent<SphereCollider>().radius = 0.3f;
        GameObject flash = Obj("Flash", Vector3.zero, shot.transform);
        flash.AddComponent<SpriteRenderer>();
        flash.AddComponent<Light>();
        flash.AddComponent<GetColor_Flash>();
        GameObject particle = Obj("Particle", Vector3.zero, shot.transform);
        particle.AddComponent<ParticleSystem>();
        particle.AddComponent<GetColor_Particle>();
        GameObject beam = Obj("BeamLine", Vector3.zero, shot.transform);
        beam.AddComponent<BeamLine>();
        beam.AddComponent<GetColor_BeamLine>();
        GameObject wave = Obj("Wave", Vector3.zero, shot.transform);
        // A new Vector3 array holds 32 vertices, all at the origin.
        wave.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Wave", vertices = new Vector3[32] };
        wave.AddComponent<BM_WaveEffect>();
        GameObject line = Obj("LineMesh", Vector3.zero, shot.transform);
        line.AddComponent<MeshFilter>();
        line.AddComponent<Create_MyLineMesh>();
        GameObject lineRenderer = Obj("ShotLine", Vector3.zero, shot.transform);
        lineRenderer.AddComponent<LineRenderer>();
        lineRenderer.AddComponent<ShotParticle_Scale>();
        lineRenderer.AddComponent<ShotBase>();
        return Prefab(shot);
    }

    /// <summary>
    /// The red, blue and green balloon prefabs; each counts two Target objects. A drifting balloon
    /// has ball_F, which enables its collider; the assessment's stay on their grid slot.
    /// </summary>
    internal static GameObject[] Balloons(Material material, bool drifting)
    {
        // The loop runs over the three names, and index i matches target_original_red, _blue and
        // _green in the scene builders.
        GameObject[] balloons = new GameObject[3];
        string[] names = { "balloon_red", "balloon_blue", "balloon_green" };
        for (int i = 0; i < 3; i++)
        {
            GameObject root = Obj(names[i]);
            // The root and its child "balloon main" are both tagged Target.
            root.tag = "Target";
            root.AddComponent<Target_Manager>();
            if (drifting) root.AddComponent<ball_F>().ball = root;
            root.AddComponent<Rigidbody>().useGravity = false;
            SphereCollider sphere = root.AddComponent<SphereCollider>();
            sphere.radius = 1f;
            // Assessment balloons (drifting false) have the collider on from the start.
            sphere.enabled = !drifting;
            GameObject main = Obj("balloon main", Vector3.zero, root.transform);
            main.tag = "Target";
            main.AddComponent<MeshRenderer>().sharedMaterial = material;
            balloons[i] = Prefab(root);
        }
        return balloons;
    }

    /// <summary>The inactive Restart, Title and End buttons of the end of a round.</summary>
    internal static void EndButtons(out GameObject restart, out GameObject title, out GameObject end)
    {
        // One clip instance is shared by the three buttons and eye_button_title.
        AudioClip se = Clip("button_se");
        restart = EndButton("Restart_Button", 768, se, b => b.Restart);
        title = EndButton("Title_Button", 192, se, b => b.Title);
        title.AddComponent<eye_button_title>().se = se;
        end = EndButton("End_Button", 1344, se, b => b.End);
    }

    static GameObject EndButton(string name, float x, AudioClip se, System.Func<Restart_button, UnityEngine.Events.UnityAction> call)
    {
        // The buttons are 384 wide at x 192, 768 and 1344. That leaves gaps of 192 between them
        // and a 192 margin on each side of a 1920-wide screen (1344 + 384 = 1728).
        GameObject button = Ui(name, x, 100, 384, 100, false);
        // The label drops the suffix, so "Restart_Button" shows "Restart".
        button.AddComponent<Text>().text = name.Replace("_Button", "");
        button.AddComponent<AudioSource>();
        Restart_button script = button.AddComponent<Restart_button>();
        script.SE = se;
        // call picks the Restart_button method (Restart, Title or End) bound to this button's own
        // script instance.
        button.AddComponent<Button>().onClick.AddListener(call(script));
        return button;
    }

    /// <summary>The gaze recorder, and the "button_se" sound its buttons play.</summary>
    internal static void GazeRecord<T>(System.Action<T> fill) where T : MonoBehaviour, new()
    {
        // This clip is a separate instance from the one in EndButtons, since Clip creates a new
        // one per call.
        Obj("button_se").AddComponent<AudioSource>().clip = Clip("button_se");
        // The object is named after the type, for example "GazeView" or "GazeView_Assessment".
        With(Obj(typeof(T).Name), fill);
    }

    /// <summary>The full-screen image the heat map is shown in, inactive until then.</summary>
    internal static GameObject HeatMapImage()
    {
        // It covers 1920x1080 from the bottom left and starts inactive.
        GameObject image = Ui("HeatMap Image", 0, 0, 1920, 1080, false);
        image.AddComponent<Image>();
        return image;
    }

    /// <summary>Spinning and orbiting decorations in the three stages.</summary>
    static void Decorations(GameObject sky, GameObject dinosaur, GameObject invader)
    {
        GameObject windmill = Obj("Windmill", new Vector3(-12, -6, 20), sky.transform);
        With<X_rot>(windmill, x =>
        {
            // Blades and Head sit at the windmill's own origin.
            x.gameObject = Obj("Blades", Vector3.zero, windmill.transform);
            x.gameObject2 = Obj("Head", Vector3.zero, windmill.transform);
        });
        GameObject centre = Obj("Volcano", new Vector3(0, -5, 40), dinosaur.transform);
        // The bird starts 10 right of and 5 above the volcano, about 11.2 away.
        With<target_rotate>(Obj("Bird", new Vector3(10, 0, 40), dinosaur.transform), t => t.target = centre.transform);
        GameObject planet = Obj("Planet", new Vector3(0, 5, 60), invader.transform);
        // The moon starts 15 along x from the planet, at the same height and depth.
        With<target_rotatedown>(Obj("Moon", new Vector3(15, 5, 60), invader.transform), t => t.target = planet.transform);
    }

    /// <summary>The planes, pteranodons and UFOs that movetarget_create sends per level.</summary>
    static void MovingTargets(GameObject det)
    {
        // The missile's 0.3 box is a trigger, so it reports overlaps instead of colliding.
        GameObject missile = Flyer("Missile", 0.3f, true);
        GameObject glow = Obj("Glow", Vector3.zero, missile.transform);
        // The glow child starts inactive; missile holds it and the body child.
        glow.SetActive(false);
        GameObject body = Obj("MissileBody", Vector3.zero, missile.transform);
        With<missile>(missile, m => { m.Det = det; m.glow = glow; m.missileobj = body; });
        Prefab(missile);

        With<movetarget_create>(Obj("movetarget_create"), m =>
        {
            m.plane_right = Plane("plane_right", false);
            m.plane_left = Plane("plane_left", true);
            m.putera_left = Flyer<Terafin_f>("putera_left");
            m.normal_right = Flyer<Terafin_f>("normal_right");
            m.normal_left = Flyer<Terafin_f>("normal_left");
            // The UFOs keep their prefab's x and z: they come in from either side.
            m.hard_right = Flyer<shooter_script>("hard_right", s => UFO(s, missile, -38, 90));
            // Euler(0, 90, 0) turns forward (0, 0, 1) to (1, 0, 0), so hard_right starts at x -38
            // facing +x toward the centre. hard_left mirrors it from x 38.
            m.hard_left = Flyer<shooter_script>("hard_left", s => UFO(s, missile, 38, -90));
        });
    }

    /// <summary>A moving target: Rigidbody without gravity, a collider tagged Target and Target_Manager.</summary>
    static GameObject Flyer(string name, float size, bool trigger)
    {
        GameObject g = Obj(name);
        g.tag = "Target";
        // The Rigidbody is gravity-free but not kinematic, unlike Body's.
        g.AddComponent<Rigidbody>().useGravity = false;
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = trigger;
        g.AddComponent<Target_Manager>();
        return g;
    }

    /// <summary>
    /// fill runs before Prefab, so anything it sets, such as UFO's position, becomes the prefab's
    /// own; with no fill, the script keeps its defaults.
    /// </summary>
    static GameObject Flyer<T>(string name, System.Action<T> fill = null) where T : MonoBehaviour, new()
    {
        GameObject g = Flyer(name, 2f, false);
        T script = g.AddComponent<T>();
        fill?.Invoke(script);
        return Prefab(g);
    }

    static void UFO(shooter_script ufo, GameObject missile, float x, float heading)
    {
        ufo.misile = missile;
        // At z 25 the UFO is 35 ahead of the camera.
        ufo.transform.position = new Vector3(x, 0, 25);
        ufo.transform.rotation = Quaternion.Euler(0, heading, 0);
    }

    static GameObject Plane(string name, bool left)
    {
        GameObject g = Flyer(name, 2f, false);
        // The propeller sits one unit ahead of the plane on local z; both plane scripts hold it as
        // propera.
        GameObject propeller = Obj("propeller", new Vector3(0, 0, 1), g.transform);
        // left chooses AddF_plane_left, so "plane_right" gets AddF_plane.
        if (left) g.AddComponent<AddF_plane_left>().propera = propeller;
        else g.AddComponent<AddF_plane>().propera = propeller;
        return Prefab(g);
    }
}
