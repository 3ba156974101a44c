using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DynamicData;
using UnityEngine;

/// <summary>
/// Each test is a new run of the program: what a fresh process holds for the engine stand-in and
/// for the game's static state that tests touch, a fresh persistentDataPath (so PlayerPrefs, sav.ini
/// and downloaded files start empty), and frames stepped as the Player steps them.
/// </summary>
public static class TestRun
{
	const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;

	// The runs' folders lie in one temporary folder of this process, removed when it ends.
	static readonly string s_runs = Runs();

	static string Runs()
	{
		string runs = Directory.CreateTempSubdirectory("fm-tests-").FullName;
		AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
		{
			try
			{
				Directory.Delete(runs, true);
			}
			catch (IOException)
			{
				// A file still being written by a run: the folder stays, as any temporary file may.
			}
		};
		return runs;
	}

	/// <summary>A new run; with a folder, a new start on the same device (its PlayerPrefs and files kept).</summary>
	public static string Start(string dir = null)
	{
		ForgetSockets();
		FrameLoop.Reset();
		dir = dir ?? Directory.CreateDirectory(Path.Combine(s_runs, Guid.NewGuid().ToString("N"))).FullName;
		FrameLoop.PersistentDataPath = dir;

		// The lazily made singletons are made again on first use (T3Lua loads the Lua data again).
		typeof(T3Lua).GetField("instance", Static).SetValue(null, null);
		typeof(IniManager).GetField("instance", Static).SetValue(null, null);
		((Hashtable)typeof(IniManager).GetField("keyPairs", Static).GetValue(null)).Clear();
		typeof(CalvavexVMInterface.TeamColorScript).GetField("_instance", Static).SetValue(null, null);
		typeof(SoundSystem).GetField("_www", Static).SetValue(null, null);
		typeof(SoundSystem).GetField("_fSfxVolume", Static).SetValue(null, 1f);
		typeof(SoundSystem).GetField("_fMusicVolume", Static).SetValue(null, 1f);
		// No socket names used yet, no screen state, the language not chosen (ENG), no string table loaded.
		(SIntro.strSocket, SIntro._iSocketCnt, SRoot._iLoginCount, SIntro._eState) = ("login", 0, 0, SIntro.E_STATE.NONE);
		typeof(Intro03Logo).GetField("TIME_LOGO", Static).SetValue(null, 1f);
		BaseScene._loginNet = null;
		// A tutorial the last run left running (the back key then skips going back a scene).
		STutorial._bRun = false;
		SRoot._iEventAttend = 0;
		SRoot._WebCacheManager = new WebCache.WebCacheManager();
		AMisc._dicProgress.Clear();
		typeof(AMisc).GetField("_scrLoading", Static).SetValue(null, null);
		T3Loading._this = null;
		AndroidJava.LinePlugin.PurchasePaid = false;
		SharedData.Init();
		// What SIntro.GoIntro resets for a new login, and the asset bundles the last run loaded.
		(AMiscGame._iAssetBundleType, AMiscGame._iAssetBundleType2, AMiscGame._iCompleteAsyncLoad, SHome._bInitHome, SHome._bOnceTutorial, SHome._iMessageCount) = (0, 0, 0, false, false, 0);
		SharedData._listFriendLine = null;
		// The home connects the ads SDK once a process.
		typeof(SHome).GetField("_bLineAdsSdk", Static).SetValue(null, false);
		foreach (FieldInfo bundle in typeof(SharedData).GetFields(Static))
			if (bundle.FieldType == typeof(WWW))
				bundle.SetValue(null, null);
		(SharedData.iServerTimeSec, SharedData.iReserve, SRoot._fTimeLast) = (0, 0, 0f);
		typeof(SharedData).GetField("eCurrLanguage", Static).SetValue(null, Defines.LanguageType.ENG);
		(StringData._bStartLoading, StringData._bProcessLoading, StringData._bCompleteLoading, StringData._bShowLanguagePopup) = (false, false, false, false);
		foreach (FieldInfo table in typeof(StringData).GetFields(Static))
			(table.GetValue(null) as IDictionary)?.Clear();
		return dir;
	}

	// What the last run left connected goes as at a quit (its disconnects are then not handled): the patch's
	// handlers first, as a finished patch removes them (its disconnect shows a toast, a missing prefab).
	static void ForgetSockets()
	{
		if ((object)Patchs._this != null)
			Patchs._this.RemoveDelegate();
		BaseScene._bAppQuit = true;
		ClientSocketManager.DisconnectAll();
		BaseScene._bAppQuit = false;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			FrameLoop.Step();
	}

	/// <summary>Steps frames, waiting a little between them for the network, until done() holds (10 s at most).</summary>
	public static void Until(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		while (!done())
		{
			if (clock.ElapsedMilliseconds > 10000)
				throw new TimeoutException("the game did not get there in 10 s");
			FrameLoop.Step();
			Thread.Sleep(5);
		}
	}

	/// <summary>The server's side reads (on a thread of its own, not the pool's the game uses) while the game's frames run.</summary>
	public static T WhileFramesRun<T>(Func<T> read)
	{
		T result = default;
		Exception error = null;
		var reader = new Thread(() =>
		{
			try
			{
				result = read();
			}
			catch (Exception e)
			{
				error = e;
			}
		}) { IsBackground = true };
		reader.Start();
		Until(() => !reader.IsAlive);
		if (error != null)
			throw error;
		return result;
	}

	/// <summary>What the run logs while it does this.</summary>
	public static string Logged(Action run)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
