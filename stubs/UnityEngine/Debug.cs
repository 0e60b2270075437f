// Part of the Unity engine stand-in (not the real engine): Debug (one console line per message, raises Host.Log and Application.logMessageReceived).
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        /// <summary>
        /// Fixed to false in this stub, unlike Unity, where it is true in the Editor and in
        /// development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void Log(object message, Object context) => Write(LogType.Log, message, context);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args), null);
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args), context);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, context);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args), null);
        public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, string.Format(format, args), context);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => Write(LogType.Error, message, context);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args), null);
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, string.Format(format, args), context);
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context)
        {
            if (exception is System.Reflection.TargetInvocationException t && t.InnerException != null) exception = t.InnerException;
            string condition = exception == null ? "Null" : exception.GetType().Name + ": " + exception.Message;
            Emit(LogType.Exception, condition, exception?.StackTrace ?? "");
        }
        public static void Assert(bool condition) { if (!condition) Emit(LogType.Assert, "Assertion failed", ""); }
        public static void Assert(bool condition, object message) { if (!condition) Emit(LogType.Assert, message?.ToString() ?? "Null", ""); }
        public static void Assert(bool condition, object message, Object context) => Assert(condition, message);
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which pauses the Editor.
        /// </summary>
        public static void Break() { }

        /// <summary>
        /// The context object is ignored and the stack trace is always empty here, unlike Unity,
        /// which uses the context to highlight the object in the Editor and normally passes a stack
        /// trace to log listeners.
        /// </summary>
        static void Write(LogType type, object message, Object context) => Emit(type, message == null ? "Null" : message.ToString(), "");

        internal static void Emit(LogType type, string message, string stackTrace)
        {
            if (Host.EchoLog)
            {
                string line = type == LogType.Log ? message : "[" + type + "] " + message;
                if (type == LogType.Exception && !string.IsNullOrEmpty(stackTrace))
                {
                    string first = stackTrace.TrimStart().Split('\n')[0].Trim();
                    line += " | " + first;
                }
                Console.Out.WriteLine(line);
            }
            Host.RaiseLog(type, message);
            Application.RaiseLog(message, stackTrace, type);
        }
    }
}
