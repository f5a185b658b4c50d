// Stand-in for Unity's Android bridge (AndroidJNI, AndroidJavaClass, AndroidJavaObject): records every call, never replies.
// A device reply is a message a test or the host sends to the game object named in the call (e.g. OnAuthentication).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJNI
    {
        public class JavaCall
        {
            public string Class;
            public string Method;
            public object[] Args;

            public override string ToString()
            {
                return Class + "." + Method + "(" + string.Join(", ", Args.Select(a => a == null ? "null" : a.ToString())) + ")";
            }
        }

        public static readonly List<JavaCall> Calls = new List<JavaCall>();

        static AndroidJNI()
        {
            Host.Resetting += () => Calls.Clear();
        }

        internal static void Record(string cls, string method, object[] args)
        {
            var call = new JavaCall { Class = cls, Method = method, Args = args ?? new object[0] };
            Calls.Add(call);
            Debug.Log("[Android] " + call);
        }

        public static int AttachCurrentThread()
        {
            Record("AndroidJNI", "AttachCurrentThread", null);
            return 0;
        }
    }

    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            AndroidJNI.Record(className, "GetStatic", new object[] { fieldName });
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            // Any T other than AndroidJavaObject gives default(T) here, whereas Unity reads the
            // Java static field's value.
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            // Nothing reaches Java: the call is only recorded, unlike Unity, which invokes the
            // Java method.
            AndroidJNI.Record(className, methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
            AndroidJNI.Record(className, "<class>", null);
        }
    }
}
