// Part of the Unity engine stand-in (not the real engine): immediate-mode GUI draws nothing; it records what was drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        /// <summary>
        /// Only name, font, size, font style, alignment, wrap, rich text and the normal state are
        /// copied. Unity's copy constructor copies every setting, including hover, active, stretch
        /// and fixed sizes.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            wordWrap = other.wordWrap; richText = other.richText; font = other.font;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
        }
        public static GUIStyle none => new GUIStyle { name = "none" };
        public string name { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
        public bool stretchWidth { get; set; } = true;
        public bool stretchHeight { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        /// <summary>
        /// A string becomes a new style with only that name set, whereas Unity looks the name up in
        /// the current skin.
        /// </summary>
        public static implicit operator GUIStyle(string styleName) => new GUIStyle { name = styleName };
    }

    public sealed class GUISkin : Object
    {
        public Font font { get; set; }
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label", wordWrap = true };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
        public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
        public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };
        public GUIStyle verticalScrollbar { get; set; } = new GUIStyle { name = "verticalscrollbar" };
        public GUIStyle scrollView { get; set; } = new GUIStyle { name = "scrollview" };
    }

    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public string tooltip = "";
        public static GUIContent none => new GUIContent("");
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// This is held only in memory, while Unity reads and writes the system clipboard.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
        public static int hotControl { get; set; }
        public static int keyboardControl { get; set; }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static GUISkin s_Skin;
        static int s_Frame = -1;
        static readonly HashSet<string> s_Clicks = new HashSet<string>();

        public static List<string> Drawn = new List<string>(); // host-only: texts drawn (labels, buttons, toggles, boxes, windows) in the last frame's OnGUI pass
        public static void Click(string text) { lock (s_Clicks) s_Clicks.Add(text); } // host-only: the next GUI/GUILayout Button (or Toggle) with this text reports a click

        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static int depth { get; set; }
        public static string tooltip { get; set; } = "";
        public static GUISkin skin { get { if (s_Skin == null) s_Skin = new GUISkin { name = "GameSkin" }; return s_Skin; } set => s_Skin = value; }

        internal static void Reset()
        {
            color = backgroundColor = contentColor = Color.white; enabled = true; changed = false; depth = 0; tooltip = "";
            s_Skin = null; s_Frame = -1; Drawn.Clear(); lock (s_Clicks) s_Clicks.Clear();
        }
        internal static void Record(string kind, string text)
        {
            if (Time.frameCount != s_Frame) { s_Frame = Time.frameCount; Drawn.Clear(); }
            Drawn.Add(kind + ": " + text);
        }
        internal static bool TakeClick(string text)
        {
            if (!enabled || text == null) return false;
            lock (s_Clicks) return s_Clicks.Remove(text);
        }

        public static void Label(Rect position, string text) => Record("Label", text);
        public static void Label(Rect position, string text, GUIStyle style) => Record("Label", text);
        public static void Label(Rect position, GUIContent content) => Record("Label", content?.text);
        public static void Label(Rect position, GUIContent content, GUIStyle style) => Record("Label", content?.text);
        public static void Box(Rect position, string text) => Record("Box", text);
        public static void Box(Rect position, string text, GUIStyle style) => Record("Box", text);
        public static void DrawTexture(Rect position, Texture image) { }

        /// <summary>
        /// Reports a click only when GUI.Click queued this text, and takes it off the queue; Unity
        /// instead reacts to the mouse over the position, which is ignored here.
        /// </summary>
        public static bool Button(Rect position, string text) { Record("Button", text); return TakeClick(text); }
        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);
        public static bool Button(Rect position, GUIContent content) => Button(position, content?.text);
        public static bool Button(Rect position, GUIContent content, GUIStyle style) => Button(position, content?.text);

        public static bool Toggle(Rect position, bool value, string text) { Record("Toggle", (value ? "[x] " : "[ ] ") + text); return TakeClick(text) ? !value : value; }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => Toggle(position, value, text);
        public static bool Toggle(Rect position, bool value, GUIContent content) => Toggle(position, value, content?.text);

        /// <summary>
        /// The text comes back unchanged, so no typing reaches it, unlike Unity, which returns the
        /// edited text; maxLength and style are ignored.
        /// </summary>
        public static string TextField(Rect position, string text) { Record("TextField", text); return text; }
        public static string TextField(Rect position, string text, int maxLength) { Record("TextField", text); return text; }
        public static string TextField(Rect position, string text, GUIStyle style) { Record("TextField", text); return text; }
        public static string TextArea(Rect position, string text) { Record("TextArea", text); return text; }

        /// <summary>
        /// The window function runs at once and clientRect comes back unchanged, whereas Unity
        /// returns the rectangle as the user dragged it.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { Record("Window", text); func?.Invoke(id); return clientRect; }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) => Window(id, clientRect, func, text);
        public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content) => Window(id, clientRect, func, content?.text);
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
        public static void FocusWindow(int windowID) { }
        public static void BringWindowToFront(int windowID) { }

        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
        /// <summary>
        /// The scroll position comes back unchanged, whereas Unity returns it as the user scrolled.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => scrollPosition;
        public static void EndScrollView() { }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string kind; internal readonly object value;
        internal GUILayoutOption(string kind, object value) { this.kind = kind; this.value = value; }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) => GUI.Record("Label", text);
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Record("Label", text);
        public static void Label(GUIContent content, params GUILayoutOption[] options) => GUI.Record("Label", content?.text);
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) => GUI.Record("Box", text);
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Record("Box", text);

        public static bool Button(string text, params GUILayoutOption[] options) { GUI.Record("Button", text); return GUI.TakeClick(text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => Button(text, options);
        public static bool Button(GUIContent content, params GUILayoutOption[] options) => Button(content?.text, options);
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { GUI.Record("Toggle", (value ? "[x] " : "[ ] ") + text); return GUI.TakeClick(text) ? !value : value; }
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) => Toggle(value, text, options);
        public static string TextField(string text, params GUILayoutOption[] options) { GUI.Record("TextField", text); return text; }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { GUI.Record("TextField", text); return text; }
        public static string TextArea(string text, params GUILayoutOption[] options) { GUI.Record("TextArea", text); return text; }

        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }

        /// <summary>
        /// Options are only stored; no GUILayout control here reads them, while Unity sizes
        /// controls by them.
        /// </summary>
        public static GUILayoutOption Width(float width) => new GUILayoutOption("Width", width);
        public static GUILayoutOption Height(float height) => new GUILayoutOption("Height", height);
        public static GUILayoutOption MinWidth(float minWidth) => new GUILayoutOption("MinWidth", minWidth);
        public static GUILayoutOption MaxWidth(float maxWidth) => new GUILayoutOption("MaxWidth", maxWidth);
        public static GUILayoutOption MinHeight(float minHeight) => new GUILayoutOption("MinHeight", minHeight);
        public static GUILayoutOption MaxHeight(float maxHeight) => new GUILayoutOption("MaxHeight", maxHeight);
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption("ExpandWidth", expand);
        public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption("ExpandHeight", expand);
    }
}
