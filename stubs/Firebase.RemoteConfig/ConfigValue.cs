// Stand-in for Firebase.RemoteConfig.ConfigValue and ValueSource (Firebase SDK): one config value kept as text.
using System.Globalization;

namespace Firebase.RemoteConfig
{
    public enum ValueSource { StaticValue, RemoteValue, DefaultValue }

    public struct ConfigValue
    {
        public string StringValue { get; }
        public ValueSource Source { get; }

        // Throws FormatException when the text is not a whole number.
        public long LongValue => long.Parse(StringValue, NumberStyles.Integer, CultureInfo.InvariantCulture);

        internal ConfigValue(string value, ValueSource source)
        {
            StringValue = value;
            Source = source;
        }
    }
}
