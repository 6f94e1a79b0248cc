// Stand-in for AUP.Utils (AUP Android plugin): its log helper.
using UnityEngine;

namespace AUP
{
    public static class Utils
    {
        public static void Message(string tag, string message)
        {
            Debug.Log(tag + message);
        }
    }
}
