// Part of the stand-in for the Unity engine: SystemInfo (the machine, from .NET where it says; no graphics device here) and Profiler (the managed heap).
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "stand-in (" + RuntimeInformation.OSArchitecture + ")"; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }

		// Megabytes.
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }

		public static string graphicsDeviceName { get { return "none"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int maxTextureSize { get { return 4096; } }
	}

	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); } }
	}
}
