// Stand-in for the Unity engine (UnityEngine): UI elements on screen rects, pointer enter and exit,
// and the immediate-mode GUI whose draws are kept for the Player's `show`.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>The element's rect on the screen, in pixels from the bottom left.</summary>
    public sealed class RectTransform : Component
    {
        public Rect rect;
        public Vector2 sizeDelta;
        internal bool pointerInside;
    }

    public sealed class GUIStyle
    {
        public string name;
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle GetStyle(string styleName) { return new GUIStyle { name = styleName }; }
    }

    /// <summary>One thing OnGUI drew: a label, a button or a line, with its rect in GUI pixels (y from the top).</summary>
    public struct GuiDraw
    {
        public string kind;
        public string text;
        public Rect rect;
    }

    public static class GUI
    {
        public static void Label(Rect position, Texture image)
        {
            Host.Draws.Add(new GuiDraw { kind = "label", text = image == null ? "" : image.name, rect = position });
        }

        /// <summary>True on the frame mouse button 0 goes down inside the rect.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Host.Draws.Add(new GuiDraw { kind = "button", text = text, rect = position });
            Vector3 m = Input.mousePosition;
            return Input.mouseDown && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetRect(float width, float height) { return new Rect(0, 0, width, height); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>A click inside its rect flips isOn.</summary>
    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    /// <summary>A click inside its rect calls onClick.</summary>
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
