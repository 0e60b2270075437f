/*
 * Draws a test panel for a ShowDebugOnScreen. It toggles which windows are shown and whether
 * titles can be dragged, sends one message of each log level, and clears the collected lists. It
 * writes the handler's public fields directly, and it relies on the handler's registered log
 * callback to pick up the messages it sends. Nothing is drawn while logHandler is unset.
 */
using UnityEngine;

namespace TorveRo
{
    /// <summary>
    /// OnGUI also runs in the editor outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class SimulateMessages : MonoBehaviour
    {
        public ShowDebugOnScreen logHandler;

        void OnGUI()
        {
            if (logHandler)
            {
                // Each toggle is tinted with the color of the level it controls. GUI.Toggle
                // returns the new state, which is stored straight back into the handler.
                GUI.color = logHandler.logColor;
                logHandler.showLogs = GUI.Toggle(new Rect(0, 0, 150, 20), logHandler.showLogs, "Show Logs");
                GUI.color = logHandler.warningColor;
                logHandler.showWarnings = GUI.Toggle(new Rect(0, 20, 150, 20), logHandler.showWarnings, "Show Warnings");
                GUI.color = logHandler.errorColor;
                logHandler.showErrors = GUI.Toggle(new Rect(0, 40, 150, 20), logHandler.showErrors, "Show Errors");
                GUI.color = logHandler.exceptionColor;
                logHandler.showExceptions = GUI.Toggle(new Rect(0, 60, 150, 20), logHandler.showExceptions, "Show Exceptions");

                GUI.color = Color.white;
                logHandler.enableDragWindowFromTitle = GUI.Toggle(new Rect(0, 80, 150, 20), logHandler.enableDragWindowFromTitle, "Enable Drag Window");

                GUI.color = logHandler.logColor;
                if (GUI.Button(new Rect(150, 40, 150, 30), "Debug.Log()"))
                    Debug.Log("Log message at " + Time.time);

                GUI.color = logHandler.warningColor;
                if (GUI.Button(new Rect(150 * 2 + 10, 40, 150, 30), "Debug.LogWarning()"))
                    Debug.LogWarning("Log message at " + Time.time);

                GUI.color = logHandler.errorColor;
                if (GUI.Button(new Rect(150 * 3 + 20, 40, 150, 30), "Debug.LogError()"))
                    Debug.LogError("Log message at " + Time.time);

                GUI.color = logHandler.exceptionColor;
                // LogException is reported as LogType.Exception, so this button fills the
                // exception window.
                if (GUI.Button(new Rect(150 * 4 + 30, 40, 150, 30), "Debug.LogException()"))
                    Debug.LogException(new System.Exception("Log message at " + Time.time), this);

                GUI.color = Color.white;
                // This resets all eight handler lists at once through ClearList.
                if (GUI.Button(new Rect(150 * 5 + 35, 20, 150, 70), "Clear Logs"))
                    logHandler.ClearList();
            }
        }
    }
}
