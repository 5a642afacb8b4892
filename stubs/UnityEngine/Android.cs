// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): no Java, every method call is recorded for the host.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // The class name, or the name of the field or service it was got from ("currentActivity", "vibrator").
        internal readonly string name;

        public AndroidJavaObject(string className, params object[] args) { name = className; }

        public T GetStatic<T>(string fieldName) => Result<T>(fieldName);

        public void Call(string methodName, params object[] args) { Host.RecordPhoneCall(name, methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            Host.RecordPhoneCall(name, methodName, args);
            return Result<T>(args.Length > 0 && args[0] is string s ? s : methodName);
        }

        static T Result<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;

    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
