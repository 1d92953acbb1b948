// Stand-in for the Unity engine (UnityEngine): input set by the Player, time, screen, cursor,
// application, logging, scene loading and the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum KeyCode
    {
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4,
        B, C, D, E, H, M, R, S, T, X,
        Space, Escape
    }

    public static class Input
    {
        internal static Vector3 pointer;
        internal static Vector3 lastPointer;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
        internal static bool mouseDown;
        internal static bool joystickDown;

        public static Vector3 mousePosition { get { return pointer; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldLastFrame.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetButtonDown(string buttonName)
        {
            if (buttonName != "joystick") throw new ArgumentException("Input Button " + buttonName + " is not setup.");
            return joystickDown;
        }

        /// <summary>"Mouse X" and "Mouse Y": the pointer's movement in this frame, a tenth of its pixels.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return (pointer.x - lastPointer.x) * 0.1f;
            if (axisName == "Mouse Y") return (pointer.y - lastPointer.y) * 0.1f;
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return Host.FrameTime; } }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static bool fullScreen { get; set; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static void Quit() { Host.RequestQuit(); }

        /// <summary>Loads the scene at this index of the build's scene list at the end of the frame.</summary>
        public static void LoadLevel(int index) { Host.RequestLoad(Host.BuildScenes[index]); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Say("[log] " + message); }
    }

    public static class Resources
    {
        /// <summary>Reads the project's Resources folder beside the program: a .guiskin file gives a GUISkin.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (File.Exists(Path.Combine(dir, path + ".guiskin"))) return new GUISkin { name = Path.GetFileName(path) };
            return null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Host.ActiveScene }; }
    }
}
