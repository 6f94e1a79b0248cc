// Stand-in for Firebase.Database.DataSnapshot (Firebase SDK): a copy of one node of the in-memory tree, for the host and tests to read.
namespace Firebase.Database
{
    public class DataSnapshot
    {
        public string Key { get; }
        // Nested Dictionary<string, object> for a node with children, the plain value for a leaf, null if absent.
        public object Value { get; }

        internal DataSnapshot(string key, object value)
        {
            Key = key;
            Value = value;
        }
    }
}
