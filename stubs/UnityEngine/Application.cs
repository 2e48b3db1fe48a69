// Stand-in for Unity's UnityEngine.Debug, Application, RuntimePlatform, SystemInfo, DeviceType, Screen and SleepTimeout.
using System;

namespace UnityEngine
{
	/// <summary>Each log call prints one line to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

	public static class Application
	{
		/// <summary>This runs as a desktop Linux player.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate { get; set; } = -1;
	}

	public enum DeviceType { Handheld, Desktop }

	public static class SystemInfo
	{
		/// <summary>DEVICE_ID, or a fixed default.</summary>
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("DEVICE_ID") ?? "device-0000000001"; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int height { get { return 720; } }
		public static float dpi { get { return 96f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
