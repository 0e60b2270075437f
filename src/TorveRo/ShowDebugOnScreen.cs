/*
 * Captures the messages Unity reports through its log callback and shows them in up to four IMGUI
 * windows, one per log level. OnEnable registers HandleLog and builds fresh lists. HandleLog
 * appends each message and its stack trace to a pair of lists chosen by LogType. OnGUI then draws
 * a window for each enabled level, with the message count in a colored title. Each window function
 * shows the messages and the traces in two scroll views whose lines carry matching index numbers.
 * OnDisable unregisters the callback and empties the lists; ClearList is public, so
 * SimulateMessages can also reset the display.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TorveRo
{
    [AddComponentMenu("Example Vendor/Tools/Debug On GUI")]
    public class ShowDebugOnScreen : MonoBehaviour
    {
        // Class that receive Debug messages.

        public Rect logWindowRect;
        public Rect warningWindowRect;
        public Rect errorWindowRect;
        public Rect exceptionWindowRect;
        public GUISkin skin;
        /// <summary>
        /// When set, each window function calls GUI.DragWindow over its top strip,
        /// windowTitleHeight tall; when clear, the windows stay at their stored rects.
        /// </summary>
        public bool enableDragWindowFromTitle;

        public Color logColor = Color.white;
        public Color warningColor = Color.yellow;
        public Color errorColor = Color.red;
        public Color exceptionColor = Color.magenta;

        /// <summary>
        /// These flags only skip drawing a window; HandleLog keeps collecting messages of a hidden
        /// level, so its count is complete when it is shown again.
        /// </summary>
        public bool showLogs = true;
        public bool showWarnings = true;
        public bool showErrors = true;
        public bool showExceptions = true;

        /// <summary>
        /// Height of the strip at the top of each window that works as a drag handle when
        /// enableDragWindowFromTitle is set.
        /// </summary>
        [Range(0, 500)]
        public float windowTitleHeight = 20;

        /// <summary>
        /// Each window and pane keeps its own scroll offset, so every scroll view remembers its
        /// position between OnGUI calls; BeginScrollView returns the updated offset, which is
        /// stored back each time.
        /// </summary>
        private Vector2 scrollLogOutput;
        private Vector2 scrollLogTrace;

        private Vector2 scrollWarningOutput;
        private Vector2 scrollWarningTrace;

        private Vector2 scrollErrorOutput;
        private Vector2 scrollErrorTrace;

        private Vector2 scrollExceptionOutput;
        private Vector2 scrollExceptionTrace;

        [HideInInspector]
        public List<string> logOutput;
        [HideInInspector]
        public List<string> logTrace;

        [HideInInspector]
        public List<string> warningOutput;
        [HideInInspector]
        public List<string> warningTrace;

        [HideInInspector]
        public List<string> errorOutput;
        [HideInInspector]
        public List<string> errorTrace;

        [HideInInspector]
        public List<string> exceptionOutput;
        [HideInInspector]
        public List<string> exceptionTrace;

        void OnEnable()
        {
            // From here on, HandleLog receives each message; InitList runs right after, so every
            // enable starts with new empty lists.
            Application.RegisterLogCallback(HandleLog);

            InitList();
        }

        void OnDisable()
        {
            // Passing null removes the handler, so nothing is added to the lists while this
            // component is disabled.
            Application.RegisterLogCallback(null);

            ClearList();
        }

        void HandleLog(string logString, string stackTrace, LogType type)
        {
            // An empty trace is replaced by a note naming the runtime platform, so the trace list
            // still gets exactly one entry per message and stays aligned with the output list.
            stackTrace = (stackTrace.Length > 0) ? stackTrace : "No information available on " + Application.platform;
            // Any type not listed here, such as LogType.Assert, is dropped without being stored.
            switch (type)
            {
                case LogType.Error:
                    errorOutput.Add(logString);
                    errorTrace.Add(stackTrace);
                    break;
                case LogType.Warning:
                    warningOutput.Add(logString);
                    warningTrace.Add(stackTrace);
                    break;
                case LogType.Log:
                    logOutput.Add(logString);
                    logTrace.Add(stackTrace);
                    break;
                case LogType.Exception:
                    exceptionOutput.Add(logString);
                    exceptionTrace.Add(stackTrace);
                    break;
            }
        }

        /// <summary>
        /// Runs for each GUI event. GUI.Window returns the rect after any drag, and it is written
        /// back so a moved window keeps its place. The window id is the LogType's hash, which gives
        /// each level its own id.
        /// </summary>
        void OnGUI()
        {
            //If no skin was set, use the default skin.
            if (!skin)
                skin = GUI.skin;

            if (showLogs)
                logWindowRect = GUI.Window(LogType.Log.GetHashCode(), logWindowRect, logWindow, "<color=" + ColorToHex(logColor) + ">Log Messages: " + logOutput.Count + "</color>", skin.window);

            if (showWarnings)
                warningWindowRect = GUI.Window(LogType.Warning.GetHashCode(), warningWindowRect, warningWindow, "<color=" + ColorToHex(warningColor) + ">Warning Messages: " + warningOutput.Count + "</color>", skin.window);

            // The title is rich text: with the default red errorColor and three stored errors it
            // reads <color=#FF0000FF>Error Messages: 3</color>.
            if (showErrors)
                errorWindowRect = GUI.Window(LogType.Error.GetHashCode(), errorWindowRect, errorWindow, "<color=" + ColorToHex(errorColor) + ">Error Messages: " + errorOutput.Count + "</color>", skin.window);

            if (showExceptions)
                exceptionWindowRect = GUI.Window(LogType.Exception.GetHashCode(), exceptionWindowRect, exceptionWindow, "<color=" + ColorToHex(exceptionColor) + ">Exception Messages: " + exceptionOutput.Count + "</color>", skin.window);
        }

        /// <summary>
        /// Replaces all eight lists with new empty ones, so they exist before HandleLog or OnGUI
        /// first reads them.
        /// </summary>
        void InitList()
        {
            logOutput = new List<string>();
            logTrace = new List<string>();

            warningOutput = new List<string>();
            warningTrace = new List<string>();

            errorOutput = new List<string>();
            errorTrace = new List<string>();

            exceptionOutput = new List<string>();
            exceptionTrace = new List<string>();
        }

        /// <summary>
        /// Empties every list in place; both lists of each pair drop to zero length together, so
        /// they stay aligned.
        /// </summary>
        public void ClearList()
        {
            logOutput.Clear();
            logTrace.Clear();

            warningOutput.Clear();
            warningTrace.Clear();

            errorOutput.Clear();
            errorTrace.Clear();

            exceptionOutput.Clear();
            exceptionTrace.Clear();
        }

        //Log Window
        void logWindow(int WindowId)
        {
            // The upper pane lists the messages, each prefixed with its index, so it can be
            // matched to the trace with the same number in the lower pane.
            GUILayout.BeginHorizontal(skin.box);
            scrollLogOutput = GUILayout.BeginScrollView(scrollLogOutput);

            for (int i = 0; i < logOutput.Count; ++i)
            {
                // The tint applies only to this label, because GUI.color is reset to white right
                // after; otherwise it would carry over to the next box and to any GUI drawn after
                // this window.
                GUI.color = logColor;
                GUILayout.Label(i.ToString() + ": " + logOutput[i], skin.label);
                GUI.color = Color.white;
            }

            GUILayout.EndScrollView();
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal(skin.box);
            scrollLogTrace = GUILayout.BeginScrollView(scrollLogTrace);

            for (int i = 0; i < logTrace.Count; ++i)
            {
                GUI.color = logColor;
                GUILayout.Label(i.ToString() + ": " + logTrace[i], skin.label);
                GUI.color = Color.white;
            }

            GUILayout.EndScrollView();
            GUILayout.EndHorizontal();

            // DragWindow is called after both panes. The drag area starts at the window's top
            // edge, is as wide as the window and is windowTitleHeight tall.
            if (enableDragWindowFromTitle)
                GUI.DragWindow(new Rect(0, 0, logWindowRect.width, windowTitleHeight));
        }

        //Warning Window
        void warningWindow(int WindowId)
        {
            // The layout matches logWindow, using warningColor with the warning lists and their
            // own scroll offsets.
            GUILayout.BeginHorizontal(skin.box);
            scrollWarningOutput = GUILayout.BeginScrollView(scrollWarningOutput);

            for (int i = 0; i < warningOutput.Count; ++i)
            {
                GUI.color = warningColor;
                GUILayout.Label(i.ToString() + ": " + warningOutput[i], skin.label);
                GUI.color = Color.white;
            }

            GUILayout.EndScrollView();
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal(skin.box);
            scrollWarningTrace = GUILayout.BeginScrollView(scrollWarningTrace);

            for (int i = 0; i < warningTrace.Count; ++i)
            {
                GUI.color = warningColor;
                GUILayout.Label(i.ToString() + ": " + warningTrace[i], skin.label);
                GUI.color = Color.white;
            }

            GUILayout.EndScrollView();
            GUILayout.EndHorizontal();

            if (enableDragWindowFromTitle)
                GUI.DragWindow(new Rect(0, 0, warningWindowRect.width, windowTitleHeight));
        }

        //Error Window
        void errorWindow(int WindowId)
        {
            // The layout matches logWindow, using errorColor with the error lists.
            GUILayout.BeginHorizontal(skin.box);
            scrollErrorOutput = GUILayout.BeginScrollView(scrollErrorOutput);

            for (int i = 0; i < errorOutput.Count; ++i)
            {
                GUI.color = errorColor;
                GUILayout.Label(i.ToString() + ": " + errorOutput[i], skin.label);
                GUI.color = Color.white;
            }

            GUILayout.EndScrollView();
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal(skin.box);
            scrollErrorTrace = GUILayout.BeginScrollView(scrollErrorTrace);

            for (int i = 0; i < errorTrace.Count; ++i)
            {
                GUI.color = errorColor;
                GUILayout.Label(i.ToString() + ": " + errorTrace[i], skin.label);
                GUI.color = Color.white;
            }

            GUILayout.EndScrollView();
            GUILayout.EndHorizontal();

            if (enableDragWindowFromTitle)
                GUI.DragWindow(new Rect(0, 0, errorWindowRect.width, windowTitleHeight));
        }

        //Exception Window
        void exceptionWindow(int WindowId)
        {
            // The layout matches logWindow, using exceptionColor with the exception lists.
            GUILayout.BeginHorizontal(skin.box);
            scrollExceptionOutput = GUILayout.BeginScrollView(scrollExceptionOutput);

            for (int i = 0; i < exceptionOutput.Count; ++i)
            {
                GUI.color = exceptionColor;
                GUILayout.Label(i.ToString() + ": " + exceptionOutput[i], skin.label);
                GUI.color = Color.white;
            }

            GUILayout.EndScrollView();
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal(skin.box);
            scrollExceptionTrace = GUILayout.BeginScrollView(scrollExceptionTrace);

            for (int i = 0; i < exceptionTrace.Count; ++i)
            {
                GUI.color = exceptionColor;
                GUILayout.Label(i.ToString() + ": " + exceptionTrace[i], skin.label);
                GUI.color = Color.white;
            }

            GUILayout.EndScrollView();
            GUILayout.EndHorizontal();

            if (enableDragWindowFromTitle)
                GUI.DragWindow(new Rect(0, 0, exceptionWindowRect.width, windowTitleHeight));
        }

        /// <summary>
        /// Builds an #RRGGBBAA string for rich-text color tags. Each 0–1 channel is scaled to
        /// 0–255, rounded and written as two uppercase hex digits. Color.red (1, 0, 0, 1) gives
        /// #FF0000FF, and a channel of 0.5 becomes 128, written as 80.
        /// </summary>
        string ColorToHex(Color color)
        {
            return "#" + Mathf.RoundToInt(color.r * 255).ToString("X2") + Mathf.RoundToInt(color.g * 255).ToString("X2") + Mathf.RoundToInt(color.b * 255).ToString("X2") + Mathf.RoundToInt(color.a * 255).ToString("X2");
        }
    }
}
