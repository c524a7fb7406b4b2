// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy): records each call and returns defaults.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // Stand-in: every bridge call as "Class.member(args)"; a field read has no parentheses.
        public static readonly List<string> Calls = new List<string>();

        private readonly string _name;

        public AndroidJavaObject(string className, params object[] args)
        {
            _name = className;
            Record("new " + className, args);
        }

        private protected AndroidJavaObject(bool record, string name)
        {
            _name = name;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(_name + "." + methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            // Logged in the same form as an instance Call, so the call log does not tell a static
            // call from an instance call.
            Record(_name + "." + methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(fieldName, null);
        }

        public override string ToString()
        {
            return _name;
        }

        // A returned Java object is a new recorder named after the member that gave it.
        private T Result<T>(string member, object[] args)
        {
            Record(_name + "." + member, args);
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(false, _name + "." + member);
            return default(T);
        }

        private static void Record(string member, object[] args)
        {
            if (args == null)
            {
                Calls.Add(member);
                return;
            }
            string[] parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
                parts[i] = args[i] == null ? "null" : args[i] is string s ? "\"" + s + "\"" : args[i].ToString();
            Calls.Add(member + "(" + string.Join(", ", parts) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// Creating the class is not recorded and no Java class is looked up, so any name is
        /// accepted; calls on it are logged under that name.
        /// </summary>
        public AndroidJavaClass(string className) : base(false, className)
        {
        }
    }

    // Java never calls back in the stand-in.
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }
    }
}
