// Stand-in for UnityEngine's platform services: Application, Screen, QualitySettings, SystemInfo, PlayerPrefs (in memory), Debug (to the console), Input (the pointer that the host sets), Profiler.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>True once the player loop has ticked.</summary>
        public static bool isPlaying { get; internal set; }
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, whereas Unity reports the current screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Always 0 and read-only here, whereas Unity's vSyncCount can be set.
        /// </summary>
        public static int vSyncCount => 0;
    }

    public enum DeviceType
    {
        Desktop,
    }

    public static class SystemInfo
    {
        /// <summary>Settable so that each headless client can log in as its own device.</summary>
        public static string deviceUniqueIdentifier { get; set; } = "headless-" + Environment.MachineName;
        public static string deviceModel => "Headless";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
        public static int processorCount => Environment.ProcessorCount;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
        public static string graphicsDeviceName => "Null Device";
        public static int graphicsMemorySize => 0;
        public static int graphicsShaderLevel => 0;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static float GetFloat(string key) => GetFloat(key, 0);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    /// <summary>The pointer as the host sets it for the frame: its place, and its button pressed or lifted in this frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool mouseButtonDown { get; set; }
        public static bool mouseButtonUp { get; set; }
        /// <summary>
        /// Only button 0 can ever read as pressed here; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetMonoHeapSizeLong() => GC.GetGCMemoryInfo().HeapSizeBytes;
        public static long GetMonoUsedSizeLong() => GC.GetTotalMemory(false);
        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalAllocatedBytes();
        public static long GetTotalReservedMemoryLong() => GC.GetGCMemoryInfo().TotalCommittedBytes;
        public static long GetTotalUnusedReservedMemoryLong() => GC.GetGCMemoryInfo().TotalCommittedBytes - GC.GetTotalMemory(false);
    }
}
