// Part of the stand-in for the Unity engine: Debug and LogType (the log goes to standard output and to the registered log callbacks).
using System;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	public static class Debug
	{
		static readonly object s_lock = new object();
		[ThreadStatic]
		static bool t_inCallback;

		// True when the program that runs the engine was built for debugging.
		public static bool isDebugBuild
		{
			get
			{
				Assembly entry = Assembly.GetEntryAssembly();
				DebuggableAttribute d = entry == null ? null : entry.GetCustomAttribute<DebuggableAttribute>();
				return d != null && d.IsJITOptimizerDisabled;
			}
		}

		public static void Log(object message)
		{
			Write(LogType.Log, Text(message), null);
		}

		/// <summary>
		/// Every overload with a context drops it here; in Unity, the editor's console highlights
		/// that object when the entry is clicked.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Write(LogType.Log, Text(message), null);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, Text(message), null);
		}

		public static void LogWarning(object message, Object context)
		{
			Write(LogType.Warning, Text(message), null);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, Text(message), null);
		}

		public static void LogError(object message, Object context)
		{
			Write(LogType.Error, Text(message), null);
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.ToString());
		}

		public static void LogException(Exception exception, Object context)
		{
			LogException(exception);
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		internal static void Write(LogType type, string condition, string stackTrace)
		{
			if (stackTrace == null)
				stackTrace = Application.HasLogCallback ? new StackTrace(2, true).ToString() : string.Empty;
			lock (s_lock)
			{
				switch (type)
				{
				case LogType.Log:
					Console.Out.WriteLine(condition);
					break;
				case LogType.Warning:
					Console.Out.WriteLine("Warning: " + condition);
					break;
				case LogType.Exception:
					Console.Out.WriteLine("Exception: " + stackTrace);
					break;
				default:
					Console.Out.WriteLine("Error: " + condition);
					break;
				}
			}
			if (t_inCallback)
				return;
			t_inCallback = true;
			try
			{
				Application.DeliverLog(condition, stackTrace, type);
			}
			catch (Exception e)
			{
				Console.Out.WriteLine("Exception in a log callback: " + e);
			}
			finally
			{
				t_inCallback = false;
			}
		}
	}
}
