// Stand-in for the Unity engine's bridge to the Android device (AndroidJavaClass,
// AndroidJavaObject), not the device: a static field reads as "Class.FIELD" and every call prints
// class.method(args), so a share shows the intent that would be sent.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default;
        }

        public void Call(string methodName, params object[] args) =>
            Console.WriteLine("[android] " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a)) + ")");

        public T GetStatic<T>(string fieldName)
        {
            string field = className + "." + fieldName;
            return (T)(typeof(T) == typeof(string) ? field : (object)new AndroidJavaObject(field));
        }

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
