// Stands in for the Unity engine: the Android Java bridge (this player is not Android, so every call fails as on a desktop player).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw NotAndroid();
        }

        internal static Exception NotAndroid()
        {
            return new UnityException("AndroidJavaObject is only supported on Android; this player runs on " + Application.platform + ".");
        }

        public void Call(string methodName, params object[] args)
        {
            throw NotAndroid();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw NotAndroid();
        }

        public T Get<T>(string fieldName)
        {
            throw NotAndroid();
        }

        public T GetStatic<T>(string fieldName)
        {
            throw NotAndroid();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name)
        {
            throw AndroidJavaObject.NotAndroid();
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            throw AndroidJavaObject.NotAndroid();
        }

        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
        {
            throw AndroidJavaObject.NotAndroid();
        }
    }
}
