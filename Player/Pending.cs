// Placeholder until the scenes of the next step are built.
public static partial class Scenes
{
    static void AssessmentScene() { CameraAndManager(); }
    static void BlockScene<T>(string hinged) where T : UnityEngine.MonoBehaviour, new() { CameraAndManager(); }
    static void StartScene() { CameraAndManager(); }
    static void FogScene() { CameraAndManager(); }
}
