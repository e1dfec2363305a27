// Stand-in for the Android device, reached through the engine's Java bridge, as far as the share sheet needs it:
// an object keeps what is set on it, and an activity prints the intent it is asked to start.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>
        {
            ["android.content.Intent.ACTION_SEND"] = "android.intent.action.SEND",
            ["android.content.Intent.EXTRA_STREAM"] = "android.intent.extra.STREAM",
            ["android.content.Intent.EXTRA_TEXT"] = "android.intent.extra.TEXT",
            ["android.content.Intent.EXTRA_SUBJECT"] = "android.intent.extra.SUBJECT",
            ["com.unity3d.player.UnityPlayer.currentActivity"] = new AndroidJavaObject("android.app.Activity")
        };

        readonly string className;
        readonly List<string> values = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            values.AddRange(args.Select(a => a.ToString()));
        }

        /// <summary>
        /// Returns this object itself as T and only records the call as text. In Unity,
        /// Call&lt;T&gt; returns the result of the Java method.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity")
            {
                Console.WriteLine("Android: " + className + " starts " + args[0]);
            }
            else
            {
                values.Add(methodName + " " + string.Join(" = ", args));
            }
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)statics[className + "." + fieldName];
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            // Builds a new object of the same class holding the arguments. In Unity, CallStatic
            // returns the result of the static Java method.
            return (T)(object)new AndroidJavaObject(className, args);
        }

        public override string ToString()
        {
            return className + "(" + string.Join("; ", values) + ")";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
