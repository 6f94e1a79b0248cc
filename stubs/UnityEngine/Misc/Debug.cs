// Stand-in for UnityEngine.Debug (Unity engine): one console line per message, forwarded to Application.logMessageReceived.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, Text(message), "");
        /// <summary>
        /// The context object is ignored; in Unity it only links the console entry to that object,
        /// so the printed text is the same.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, Format(format, args), "");
        public static void LogFormat(Object context, string format, params object[] args) => LogFormat(format, args);
        public static void LogWarning(object message) => Write(LogType.Warning, Text(message), "");
        public static void LogError(object message) => Write(LogType.Error, Text(message), "");
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, Format(format, args), "");

        public static void LogException(Exception exception)
        {
            string where = (exception.StackTrace ?? "").Split('\n')[0].Trim();
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + " " + where, exception.StackTrace ?? "");
        }

        /// <summary>
        /// These draw nothing in this stub; in Unity they draw debug lines in the editor's Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }

        static string Text(object message) => message == null ? "Null" : message.ToString();

        static string Format(string format, object[] args) => string.Format(CultureInfo.InvariantCulture, format, args);

        static void Write(LogType type, string message, string stackTrace)
        {
            string prefix = type == LogType.Warning ? "[Warning] " : type == LogType.Log ? "" : "[Error] ";
            Console.Out.WriteLine(prefix + message);
            Application.RaiseLog(message, stackTrace, type);
        }
    }
}
