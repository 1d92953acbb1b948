// The start: TitleScene, the gaze menu.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void TitleScene()
    {
        CameraAndManager();
        GameObject settings = Obj("Settings");
        settings.AddComponent<full_screen_change>();
        settings.AddComponent<SerialManage>();
        settings.AddComponent<SwitchBoxUsage>();

        AudioClip se = Clip("button_se");
        MenuButton<eye_button_easy>("Easy", 160, (b) => b.se = se);
        MenuButton<eye_button_normal>("Normal", 460, (b) => b.se = se);
        MenuButton<eye_button_hard>("Hard", 760, (b) => b.se = se);
        MenuButton<eye_button_assessment>("Assessment", 1060, (b) => b.se = se);
        MenuButton<eye_button_demo>("Demo", 1360, (b) => b.se = se);
        MenuButton<eye_button_exit>("Exit", 1660, (b) => b.se = se);

        Ui("Title", 460, 700, 1000, 200).AddComponent<title_ray>();
        GameObject toggle = Ui("Switch Toggle", 60, 60, 200, 60);
        toggle.AddComponent<Toggle>();
        toggle.AddComponent<Toggle_script>().toggle = toggle;
    }

    /// <summary>A gaze button in the menu row, 250 by 120 pixels at y 300.</summary>
    static void MenuButton<T>(string name, float x, System.Action<T> fill) where T : MonoBehaviour, new()
    {
        GameObject button = Ui(name, x, 300, 250, 120);
        button.AddComponent<Text>().text = name;
        button.AddComponent<AudioSource>();
        fill(button.AddComponent<T>());
    }
}
