// Stand-in for Firebase.Database.FirebaseDatabase (Firebase SDK): no server; the data lives in an in-memory tree.
using System.Collections.Generic;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        static FirebaseDatabase defaultInstance;

        // The whole database: nested dictionaries keyed by child name, leaves are plain values.
        internal readonly Dictionary<string, object> root = new Dictionary<string, object>();

        public static FirebaseDatabase DefaultInstance
        {
            get
            {
                if (defaultInstance == null) defaultInstance = new FirebaseDatabase();
                return defaultInstance;
            }
        }

        public DatabaseReference RootReference => new DatabaseReference(this, new string[0]);
    }
}
