// Part of the stand-in for the Unity engine: Application (paths, platform, scene loads, log callbacks, quit).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static LogCallback s_logCallback;
		static LogCallback s_logCallbackThreaded;

		public static string persistentDataPath
		{
			get
			{
				string path = FrameLoop.PersistentDataPath;
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string temporaryCachePath
		{
			get
			{
				string path = FrameLoop.PersistentDataPath + "/cache";
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// The code is built for Android (UNITY_ANDROID), so it runs as on Android.
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static NetworkReachability internetReachability
		{
			get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		// The user's language, from the current culture.
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				// .NET's invariant culture (no language set on the machine) is associated with English.
				if (culture.Name.Length == 0)
					return SystemLanguage.English;
				while (!culture.IsNeutralCulture && !string.IsNullOrEmpty(culture.Name))
					culture = culture.Parent;
				string word = culture.EnglishName.Split(' ', '(')[0];
				SystemLanguage language;
				return Enum.TryParse(word, out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		// Asks the host to stop running frames (FrameLoop.QuitRequested); the host then calls FrameLoop.Quit.
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			FrameLoop.QuitRequested = true;
		}

		public static void LoadLevel(string name)
		{
			FrameLoop.QueueLoad(name, false, null);
		}

		public static void LoadLevelAdditive(string name)
		{
			FrameLoop.QueueLoad(name, true, null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			FrameLoop.QueueLoad(name, false, op);
			return op;
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			FrameLoop.QueueLoad(name, true, op);
			return op;
		}

		// The handler for messages logged on the main thread (one at a time; a new one replaces it).
		public static void RegisterLogCallback(LogCallback handler)
		{
			s_logCallback = handler;
		}

		// The handler for messages logged on any thread.
		public static void RegisterLogCallbackThreaded(LogCallback handler)
		{
			s_logCallbackThreaded = handler;
		}

		internal static bool HasLogCallback
		{
			get { return s_logCallback != null || s_logCallbackThreaded != null; }
		}

		internal static void DeliverLog(string condition, string stackTrace, LogType type)
		{
			LogCallback main = s_logCallback;
			if (main != null && FrameLoop.IsMainThread)
				main(condition, stackTrace, type);
			LogCallback threaded = s_logCallbackThreaded;
			if (threaded != null)
				threaded(condition, stackTrace, type);
		}

		internal static void ClearLogCallbacks()
		{
			s_logCallback = null;
			s_logCallbackThreaded = null;
		}
	}
}
