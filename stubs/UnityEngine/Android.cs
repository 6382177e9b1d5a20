// Stand-in for the app's Android activity, reached through AndroidJavaClass and AndroidJavaObject.
// It serves ads, billing, dialogs and toasts in the real app; here it records each call with its
// arguments (AndroidJavaObject.Calls), prints toasts, and answers nothing: no ad shows, every
// purchase stays unpaid and no flag is sent back, so the scripts keep their defaults.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every call that reached the activity: method name and arguments.</summary>
        public static readonly List<(string method, object[] args)> Calls = new List<(string, object[])>();
        /// <summary>Told of every call as it arrives (the example prints them).</summary>
        public static Action<string, object[]> OnCall;
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Calls.Add((methodName, args));
            OnCall?.Invoke(methodName, args);
            if (methodName == "showToast") Console.WriteLine("toast: " + string.Join(" ", args));
        }
        public T GetStatic<T>(string fieldName) where T : class =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : null;

        /// <summary>How many times the activity was asked for the method, with these arguments when given.</summary>
        public static int Count(string method, params object[] args) =>
            Calls.Count(c => c.method == method && (args.Length == 0 || c.args.SequenceEqual(args)));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
