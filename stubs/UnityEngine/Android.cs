// Stands in for the Unity engine: the Android Java bridge. It answers as the game's Android device would, through the
// activity (com.unity3d.player.UnityPlayer.currentActivity) and android.os.Build.VERSION, from this machine where it can:
// free external space is this machine's free disk space, memory is this machine's, every permission is granted; the
// settings screen and the log capture are logged. A class, method or field the device lacks throws as Java would.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        private const string Activity = "com.unity3d.player.UnityPlayerActivity";

        // The stand-in device's API level (Android 6.0, the first with runtime permissions, which the game asks for).
        internal const int SdkInt = 23;

        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        internal static Exception NoSuch(string what, string name, string className)
        {
            return new UnityException("java.lang.NoSuch" + what + "Error: no " + name + " in " + className);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (m_ClassName == UnityPlayer && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject(Activity);
            }
            throw NoSuch("Field", fieldName, m_ClassName);
        }

        private object Invoke(string methodName, object[] args)
        {
            if (m_ClassName == Activity)
            {
                switch (methodName)
                {
                    case "GetFreeExternalSpace":
                        return new DriveInfo(Application.persistentDataPath).AvailableFreeSpace;
                    case "PermissiongGranted":
                        return true;
                    case "ShouldShowRequestPermission":
                        // A granted permission has no rationale to show.
                        return false;
                    case "GetMemInfo":
                        return MemInfo();
                    case "ShowSettings":
                    case "StartLog":
                    case "StopLog":
                    case "ClearLog":
                        Debug.Log("Android: " + methodName + (args.Length > 0 ? " " + args[0] : string.Empty));
                        return null;
                }
            }
            throw NoSuch("Method", methodName, m_ClassName);
        }

        // "avail total threshold lowMemory heapLimit heapMax heapFree nativeSize nativeAlloc" (MB, lowMemory 0 or 1), as the
        // activity reads them from ActivityManager.MemoryInfo, the Java runtime and the native heap.
        private static string MemInfo()
        {
            const long MB = 1024 * 1024;
            GCMemoryInfo gc = GC.GetGCMemoryInfo();
            long total = gc.TotalAvailableMemoryBytes;
            long avail = total - gc.MemoryLoadBytes;
            long threshold = total - gc.HighMemoryLoadThresholdBytes;
            Process self = Process.GetCurrentProcess();
            return string.Join(" ", avail / MB, total / MB, threshold / MB, avail <= threshold ? 1 : 0, total / MB, total / MB,
                (total - GC.GetTotalMemory(false)) / MB, self.PrivateMemorySize64 / MB, self.WorkingSet64 / MB);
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
        // Class and field handles are indexes into the names looked up so far.
        private static readonly List<string> s_Names = new List<string>();

        private static IntPtr Handle(string name)
        {
            int i = s_Names.IndexOf(name);
            if (i < 0)
            {
                s_Names.Add(name);
                i = s_Names.Count - 1;
            }
            return new IntPtr(i + 1);
        }

        public static IntPtr FindClass(string name)
        {
            return Handle(name);
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            return Handle(s_Names[(int)clazz - 1] + "." + name);
        }

        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
        {
            string field = s_Names[(int)fieldID - 1];
            if (field == "android.os.Build$VERSION.SDK_INT")
            {
                return AndroidJavaObject.SdkInt;
            }
            throw AndroidJavaObject.NoSuch("Field", field, s_Names[(int)clazz - 1]);
        }
    }
}
