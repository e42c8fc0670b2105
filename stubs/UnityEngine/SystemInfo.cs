// Stands in for the Unity engine: SystemInfo, QualitySettings, Graphics, Profiler, JsonUtility and ScriptableObject.
using System;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        /// <summary>
        /// Always 0 in this stub, whereas Unity reports the graphics device's memory in megabytes.
        /// </summary>
        public static int graphicsMemorySize { get { return 0; } }

        public static string graphicsDeviceName { get { return "Null Device"; } }

        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }

        public static bool supportsImageEffects { get { return false; } }

        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

        public static string deviceModel { get { return Environment.MachineName; } }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Graphics
    {
        /// <summary>
        /// In this stub every Blit overload only makes dest the active render texture. No pixels
        /// are copied and any material or pass is ignored, whereas Unity draws source into dest.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            RenderTexture.active = dest;
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            RenderTexture.active = dest;
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
            RenderTexture.active = dest;
        }
    }

    public static class Profiler
    {
        public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }

        public static long GetMonoHeapSize()
        {
            return GC.GetGCMemoryInfo().HeapSizeBytes;
        }

        public static long GetMonoUsedSize()
        {
            return GC.GetTotalMemory(false);
        }

        public static long GetTotalAllocatedMemory()
        {
            return GC.GetTotalMemory(false);
        }

        public static long GetTotalReservedMemory()
        {
            return GC.GetGCMemoryInfo().HeapSizeBytes;
        }

        public static long GetTotalUnusedReservedMemory()
        {
            return GC.GetGCMemoryInfo().HeapSizeBytes - GC.GetTotalMemory(false);
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_Options);
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            FrameLoop.Call(so, "Awake", null, false);
            FrameLoop.Call(so, "OnEnable", null, false);
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }
}
