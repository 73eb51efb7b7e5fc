// Stand-in for Unity's device classes: Screen, SystemInfo (this machine's values; no GPU), QualitySettings,
// and Handheld (no video device, no activity indicator). The host part may set the values (not Unity's API).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum NPOTSupport { None, Restricted, Full }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get; set; } = RuntimeInformation.OSDescription;
		public static int processorCount { get; set; } = Environment.ProcessorCount;
		public static int systemMemorySize { get; set; } = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
		public static string deviceModel { get; set; } = "PC";
		public static string deviceName { get; set; } = Environment.MachineName;
		public static DeviceType deviceType { get; set; } = DeviceType.Desktop;
		public static string graphicsDeviceName { get; set; } = "Null Device";
		public static string graphicsDeviceVendor { get; set; } = "None";
		public static NPOTSupport npotSupport { get; set; } = NPOTSupport.None;
	}

	public static class QualitySettings
	{
		static int level = 5;

		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return level; }
		// An index outside the levels is ignored.
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			if (index >= 0 && index < names.Length) level = index;
		}
	}

	public static class Handheld
	{
		// Every movie asked for (not part of Unity's API).
		public static readonly List<string> movies = new List<string>();

		// Returns at once: there is no video device.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode = FullScreenMovieControlMode.Full, FullScreenMovieScalingMode scalingMode = FullScreenMovieScalingMode.AspectFit)
		{
			movies.Add(path);
			return false;
		}
		public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black); }

		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}
}
