// The start: builds each scene's objects in code, with the project's scripts on them and their
// inspector fields filled, as the engine would load them from the scene files. Prefabs are built
// once per scene and kept out of it; art and sound are blank named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using VolumetricFogAndMist;

public static partial class Scenes
{
    /// <summary>
    /// These eight names are the same as Program.BuildScenes; any other name throws. The three
    /// block scenes share BlockScene, which takes the script type and the name of the hinged block
    /// template.
    /// </summary>
    public static void Build(string name)
    {
        switch (name)
        {
            case "TitleScene": TitleScene(); break;
            case "EasyScene": EasyScene(); break;
            case "AssessmentScene": AssessmentScene(); break;
            case "MainScene": BlockScene<MouseHit>("Cube_cylin"); break;
            case "HardScene": BlockScene<MouseHit_Hard>("Cube_cylin_hard"); break;
            case "EasyBlockScene": BlockScene<MouseHit_easy>("Cube_cylin_easy"); break;
            case "StartScene": StartScene(); break;
            case "FogScene": FogScene(); break;
            default: throw new ArgumentException("no scene " + name);
        }
    }

    /// <summary>Scene state that `show` adds to the texts, targets and GUI draws.</summary>
    public static IEnumerable<string> Extras()
    {
        Camera cam = Camera.main;
        // Without a Main Camera, as in FogScene before MainCamera runs, no camera line is given.
        if (cam != null) yield return "camera at " + cam.transform.position + " angles " + cam.transform.eulerAngles;
        if (RenderSettings.skybox != null) yield return "skybox " + RenderSettings.skybox.name;
        foreach (GameObject g in Host.SceneObjects().ToArray())
        {
            if (!g.activeInHierarchy) continue;
            if (g.name.StartsWith("Stage ")) yield return "stage " + g.name;
            Image image = g.GetComponent<Image>();
            if (image != null && image.sprite != null) yield return "image " + g.name + ": " + image.sprite.texture.width + "x" + image.sprite.texture.height;
            // The switch box line appears only while an object with SwitchBoxUsage is active.
            if (g.GetComponent<SwitchBoxUsage>() != null)
            {
                miyasuku.SwitchBox box = miyasuku.SwitchBox.Instance;
                yield return "switch box " + (box.IsOpened ? "open" : "closed") + ", output " + (box.OutputState ? "on" : "off") + ", switched " + box.SwitchCount + " times";
            }
            // The serial line appears only when Run was given a port by --com.
            if (g.GetComponent<SerialManage>() != null && SerialManage.comPortStr != "")
                yield return "serial " + SerialManage.comPortStr + " " + (SerialManage.Decport != null && SerialManage.Decport.IsOpen ? "open" : "closed") + " inVal=" + SerialManage.inVal + " inMeanVal=" + SerialManage.inMeanVal
                    + " inDiffVal=" + SerialManage.inDiffVal + " inThreshold=" + SerialManage.inThreshold + " inSwitchState=" + SerialManage.inSwitchState;
            VolumetricFog fog = g.GetComponent<VolumetricFog>();
            // Only the current VolumetricFog.instance is reported, and its line reads
            // pointLights[0].
            if (fog != null && fog == VolumetricFog.instance)
                yield return "fog blur " + (fog.fogBlur ? "on" : "off") + ", " + VolumetricFog.FogAreas.Count + " fog areas, light 0 at " + fog.pointLights[0].transform.position;
            if (g.name == "Elephant") yield return "Elephant shadows " + g.GetComponent<Renderer>().shadowCastingMode;
            if (g.GetComponent<Toggle_script>() != null) yield return "toggle " + (g.GetComponent<Toggle_script>().toggle.GetComponent<Toggle>().isOn ? "on" : "off") + ", SwichMode " + Toggle_script.SwichMode;
        }
    }

    // ---- building blocks ----

    internal static GameObject Obj(string name, Vector3 position, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        // The parent is set before localPosition, so position is read relative to the parent; with
        // no parent it is the world position.
        g.transform.SetParent(parent);
        g.transform.localPosition = position;
        return g;
    }

    internal static GameObject Obj(string name) { return Obj(name, Vector3.zero); }

    /// <summary>
    /// Mat, Clip and Tex each return a new instance per call, even for the same name.
    /// </summary>
    internal static Material Mat(string name, Color color) { return new Material { name = name, color = color }; }

    internal static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    internal static Texture2D Tex(string name) { return new Texture2D(20, 20) { name = name }; }

    internal static GameObject Prefab(GameObject root) { return Host.Prefab(root); }

    /// <summary>The Main Camera at (0, 0, -10) looking along +z.</summary>
    internal static GameObject MainCamera()
    {
        GameObject cam = Obj("Main Camera", new Vector3(0, 0, -10));
        // The MainCamera tag is what Camera.main looks for, which Show and Extras use.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        return cam;
    }

    /// <summary>The Main Camera and Manager: every scene but FogScene has both.</summary>
    internal static GameObject CameraAndManager()
    {
        GameObject cam = MainCamera();
        // The Manager is added after the camera, so every scene that uses this has both from the
        // start.
        Obj("Manager").AddComponent<Manager>();
        return cam;
    }

    /// <summary>A UI element on a screen rect (pixels from the bottom left).</summary>
    internal static GameObject Ui(string name, float x, float y, float width, float height, bool active = true)
    {
        GameObject g = Obj(name);
        RectTransform rt = g.AddComponent<RectTransform>();
        rt.rect = new Rect(x, y, width, height);
        // rect holds the position and sizeDelta repeats the size.
        rt.sizeDelta = new Vector2(width, height);
        // Activity is set last; components added after return, such as an end button's Text, go
        // onto an object that may already be inactive.
        g.SetActive(active);
        return g;
    }

    internal static Text Label(string name, float x, float y, string text = "")
    {
        // Every label is 300x60 with its bottom left at (x, y).
        Text t = Ui(name, x, y, 300, 60).AddComponent<Text>();
        t.text = text;
        return t;
    }

    internal static T With<T>(GameObject g, Action<T> fill) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        // fill runs right after AddComponent, so the inspector fields are set while the scene is
        // built, before any frame runs.
        fill(c);
        return c;
    }
}
