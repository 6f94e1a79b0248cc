// Stand-in for Firebase.Database.DatabaseReference (Firebase SDK): a path into the in-memory tree of FirebaseDatabase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class DatabaseReference
    {
        static long pushCount;
        readonly FirebaseDatabase db;
        readonly string[] path;

        internal DatabaseReference(FirebaseDatabase db, string[] path)
        {
            this.db = db;
            this.path = path;
        }

        // Last path segment; null at the root.
        public string Key => path.Length == 0 ? null : path[path.Length - 1];

        public DatabaseReference Child(string pathString)
        {
            var parts = pathString.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return new DatabaseReference(db, path.Concat(parts).ToArray());
        }

        // A child under a new unique key; keys sort in the order they were made.
        public DatabaseReference Push()
        {
            return Child("-" + Interlocked.Increment(ref pushCount).ToString("D19"));
        }

        // Stores a copy of the value (later changes by the caller are not seen); null removes the node.
        public Task SetValueAsync(object value)
        {
            lock (db.root)
            {
                var node = db.root;
                for (int i = 0; i < path.Length - 1; i++)
                {
                    if (!(node.TryGetValue(path[i], out var next) && next is Dictionary<string, object> d))
                    {
                        if (value == null) return Task.CompletedTask;
                        d = new Dictionary<string, object>();
                        node[path[i]] = d;
                    }
                    node = d;
                }
                if (path.Length == 0)
                {
                    db.root.Clear();
                    if (Copy(value) is Dictionary<string, object> all)
                        foreach (var kv in all) db.root[kv.Key] = kv.Value;
                }
                else if (value == null) node.Remove(Key);
                else node[Key] = Copy(value);
            }
            return Task.CompletedTask;
        }

        // Reads what is stored at this path now.
        public Task<DataSnapshot> GetValueAsync()
        {
            lock (db.root)
            {
                object node = db.root;
                foreach (var p in path)
                    node = node is Dictionary<string, object> d && d.TryGetValue(p, out var c) ? c : null;
                return Task.FromResult(new DataSnapshot(Key, Copy(node)));
            }
        }

        static object Copy(object value)
        {
            if (value is IDictionary dict)
            {
                var d = new Dictionary<string, object>();
                foreach (DictionaryEntry e in dict) d[e.Key.ToString()] = Copy(e.Value);
                return d;
            }
            if (value is IList list && !(value is string))
                return list.Cast<object>().Select(Copy).ToList();
            return value;
        }
    }
}
