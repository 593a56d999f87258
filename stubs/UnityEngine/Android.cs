// Stand-in for the Unity engine: the phone's Java objects, built from the calls made on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>();

        public readonly string className;
        public readonly object[] args;
        /// <summary>Stand-in only: what the last call of each method was handed, by the method's name.</summary>
        public readonly Dictionary<string, object> called = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args) => called[methodName] = args.Length == 1 ? args[0] : args;

        /// <summary>Records the call and hands back this object, as a setter of a builder does.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default;
        }

        /// <summary>A constant reads as its qualified name; an object field is one object for good.</summary>
        public T GetStatic<T>(string fieldName)
        {
            var key = className + "." + fieldName;
            if (!statics.TryGetValue(key, out var value))
                statics[key] = value = typeof(T) == typeof(string) ? key : new AndroidJavaObject(key);
            return (T)value;
        }

        /// <summary>A factory method builds an object of this class from its arguments.</summary>
        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(className, args);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
