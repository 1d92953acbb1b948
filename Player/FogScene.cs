// The start: FogScene, the volumetric fog demo walked through in first person.
using UnityEngine;
using VolumetricFogAndMist;

public static partial class Scenes
{
    /// <summary>
    /// No Manager here: its T would load the title in the frame that T toggles the fog blur, so the
    /// demo's own keys could not be seen. The way out is the SceneChanger box ahead of the camera.
    /// </summary>
    static void FogScene()
    {
        GameObject cam = MainCamera();
        cam.AddComponent<MouseLook>();
        cam.AddComponent<CharacterController>();
        cam.AddComponent<SceneMaster>();
        GameObject[] lights = new GameObject[6];
        for (int k = 0; k < 6; k++)
        {
            lights[k] = Obj("Point Light " + k, new Vector3(-5 + 2 * k, 2, 5));
            lights[k].AddComponent<Light>();
        }
        cam.AddComponent<VolumetricFog>().pointLights = lights;

        GameObject demo = Obj("Demo");
        demo.AddComponent<DemoMultipleFogAreas>();
        demo.AddComponent<DemoDepthBlur>();
        demo.AddComponent<DemoPointLight>();
        demo.AddComponent<DemoXYLights>();
        Obj("Elephant", new Vector3(8, -2, 15)).AddComponent<MeshRenderer>().sharedMaterial = Mat("elephant", new Color(0.5f, 0.5f, 0.5f));

        GameObject changer = Obj("SceneChanger", new Vector3(0, 0, 10));
        changer.tag = "SceneChanger";
        changer.AddComponent<BoxCollider>().size = new Vector3(6, 6, 4);
        changer.AddComponent<JumpScene>().scene_index = 0;
    }
}
