// Stand-in for AUP.Dispatcher (AUP Android plugin): hands plugin callbacks to the game; with no Java thread here it runs them at once.
using System;

namespace AUP
{
    public class Dispatcher
    {
        static Dispatcher instance;

        public static Dispatcher GetInstance()
        {
            if (instance == null) instance = new Dispatcher();
            return instance;
        }

        public void InvokeAction(Action action)
        {
            action?.Invoke();
        }
    }
}
