// Stand-in for UnityEngine.AndroidJavaObject (Unity's Java bridge on Android): there is no Android runtime here.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new NotSupportedException("no Android runtime");
        }

        public void CallStatic(string methodName, params object[] args)
        {
            throw new NotSupportedException("no Android runtime");
        }
    }
}
