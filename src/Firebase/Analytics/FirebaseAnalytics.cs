/*
 * Mirrors the Firebase Analytics calls with empty bodies, so code that logs events, screens and
 * user properties compiles and runs while nothing is recorded or sent.
 */
namespace Firebase.Analytics
{
    /// <summary>
    /// Every constructor discards its arguments.
    /// </summary>
    public class Parameter
    {
        public Parameter(string parameterName, string parameterValue)
        {

        }
        /// <summary>
        /// The int, long and double overloads let a call choose by the value's type at compile
        /// time; all of them still keep nothing.
        /// </summary>
        public Parameter(string parameterName, int parameterValue)
        {

        }
        public Parameter(string parameterName, long parameterValue)
        {

        }
        public Parameter(string parameterName, double parameterValue)
        {

        }
    }

    /// <summary>
    /// Same method names and parameters as Firebase Analytics, so calling code builds against it.
    /// Every call does nothing.
    /// </summary>
    public class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
        }

        public static void LogEvent(string name, string parameterName, double parameterValue)
        {
        }

        /// <summary>
        /// Parameter objects passed here carry no data, so whatever values the caller built for
        /// them are dropped as well.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
        }

        public static void LogEvent(string name)
        {
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
        }

        /// <summary>
        /// Nothing is stored, so no screen or user property set here can be read back anywhere.
        /// </summary>
        public static void SetCurrentScreen(string screenName, string screenClass)
        {
        }

        public static void SetUserProperty(string name, string property)
        {
        }

        /// <summary>
        /// These properties return no real parameter or event names.
        /// </summary>
        public static string ParameterValue
        {
            // Code that uses these as event or parameter names passes the returned string to
            // LogEvent, which ignores every name anyway.
            get { return string.Empty; }
        }

        public static string EventPostScore
        {
            get { return string.Empty; }
        }

        public static string ParameterScore
        {
            get { return string.Empty; }
        }

        public static string ParameterAchievementId
        {
            get { return string.Empty; }
        }

        public static string ParameterItemId
        {
            get { return string.Empty; }
        }

        public static string ParameterLevel
        {
            get { return string.Empty; }
        }

        public static string EventEcommercePurchase
        {
            get { return string.Empty; }
        }
    }
}
