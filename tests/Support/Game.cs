using System;
using System.IO;
using System.IO.Compression;
using DynamicData;
using UnityEngine;
using Cache = __CALVAVEX_PROXY__.CCli2Cache;
using Login = __CALVAVEX_PROXY__.CCli2Login;
using CacheReply = __CALVAVEX_STUB__.CCache2Cli;
using LoginReply = __CALVAVEX_STUB__.CLogin2Cli;

/// <summary>
/// The program from its start as the Player runs it: the first scene's objects, the frames, and taps
/// through Input.touches and the game's T3ButtonManager; the LINE login names the test's server side,
/// which the helpers here play for the start (patch, login, game login, the home's first replies).
/// </summary>
public static class Game
{
	const byte PATCH_SERVICE = 70;
	// The bundles the game loads from persistentDataPath after the patch; the Lua ones hold the text asset it runs.
	static readonly string[] BUNDLES = { "lua1", "item", "sound", "girl", "event", "atlasfullimage", "worldchallenge", "cardpack", "uniform", "help_ENG", "data3d" };

	/// <summary>A new run whose LINE login gives the server side's port, started as the Player starts it.</summary>
	public static string Start(ServerSide server, string dir = null)
	{
		dir = TestRun.Start(dir);
		Environment.SetEnvironmentVariable("LINE_GAMESERVER_PORT", server.Port.ToString());
		Program.FirstScene();
		return dir;
	}

	/// <summary>A tap as the Player takes the line "path [tag]": the touch begins on one frame and ends on the next.</summary>
	public static void Tap(string line)
	{
		GameObject go = Program.Take(line);
		TestRun.Frames(1);
		Input.Tap(go, TouchPhase.Ended);
		TestRun.Frames(1);
	}

	/// <summary>The patch's version check answered with this version, this many files and no full download.</summary>
	public static void AnswerVersion(ServerSide server, int files)
	{
		// Past what an earlier scene sent, back at the intro.
		TestRun.WhileFramesRun(() =>
		{
			while (server.Read().service != PATCH_SERVICE)
			{
			}
			return 0;
		});
		server.Send(PATCH_SERVICE, (ushort)(5 | 1 << 8), o => o.Push(0).Push(0).Push((byte)0).Push(files).Push(0).AddString(T3Lua.GetString("APP_VERSION_A")));
	}

	/// <summary>
	/// The intro up to its login screen, its string tables loaded: the server side's patch gives no
	/// files, or with bundles the game's asset bundles (the Lua ones with a chunk that changes nothing,
	/// the others with the entries given, by bundle name).
	/// </summary>
	public static void ToLogin(ServerSide server, bool bundles = false, Action<string, ZipArchive> entries = null)
	{
		AnswerVersion(server, bundles ? BUNDLES.Length : 0);
		if (bundles)
		{
			TestRun.WhileFramesRun(server.Read);
			string dir = Directory.CreateDirectory(Path.Combine(FrameLoop.PersistentDataPath, "served")).FullName;
			server.Send(PATCH_SERVICE, (ushort)(4 | 1 << 8), o =>
			{
				o.Push(BUNDLES.Length);
				for (int i = 0; i < BUNDLES.Length; i++)
				{
					string file = Path.Combine(dir, BUNDLES[i] + ".zip");
					using (var zip = ZipFile.Open(file, ZipArchiveMode.Create))
						if (BUNDLES[i] == "lua1" || BUNDLES[i] == "item")
							using (var text = new StreamWriter(zip.CreateEntry((BUNDLES[i] == "lua1" ? "fcmm" : "item") + ".lua.txt").Open()))
								text.Write("-- patched");
						else
							entries?.Invoke(BUNDLES[i], zip);
					o.Push(i + 1).AddString(new Uri(file).AbsoluteUri).AddString(BUNDLES[i] + ".android.unity3d").Push(0).Push(0, new byte[0]).Push((byte)0);
				}
			});
		}
		TestRun.Until(() => SIntro._eState == SIntro.E_STATE.S50_LOGIN && StringData._bCompleteLoading && !StringData._bProcessLoading);
	}

	/// <summary>The login screen's button tapped and the login answered: the game asks for its game login next.</summary>
	public static void LogIn(ServerSide server)
	{
		Tap("btnNormal");
		TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__));
		server.Send(Defines.E_SERVICE.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseLogin__, o => o.Push(0).AddString(AndroidJava.LinePlugin.AccessToken));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestGameLogin__));
	}

	/// <summary>The game login of an account with no team: the team creation scene loads.</summary>
	public static STeamCreate TeamCreation(ServerSide server)
	{
		Start(server);
		ToLogin(server, true);
		LogIn(server);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseGameLogin__, o => o.Push((int)Defines.E_LoginResult.NULL_CHARACTERINFO).Push(1700000000).Push((byte)Defines.E_REUSE_STATE.NORMAL).Push((byte)0).Push(0, new byte[0]));
		TestRun.Until(() => STeamCreate._this != null && !T3Loading.IsRun());
		return STeamCreate._this;
	}

	/// <summary>
	/// From the start to the home of an account with a team (Team), its first replies answered: the
	/// team's players, no matches, its base info, its inventory; the home is ready for a tap.
	/// </summary>
	public static SHome Home(ServerSide server, Action<string, ZipArchive> entries = null)
	{
		Start(server);
		ToLogin(server, true, entries);
		LogIn(server);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseGameLogin__, o => o.Push(0).Push(1700000000).Push((byte)Defines.E_REUSE_STATE.NORMAL).Push((byte)0).Push(0, new byte[0]));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestPlayersInfo2__));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponsePlayersInfo2__, o => o.Push((byte)3).Push(0).Push(0).Push((short)Team.Players).Block(Team.WritePlayers));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseLeagueSchedule2__, o => o.Block(b => b.Push((byte)0).Push((ushort)0)));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestTeamBaseInfo2__));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo2__, o => o.Push(0).Block(Team.WriteBaseInfo));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestInven__));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseInven__, o => o.Block(b => b.Push((short)0)));
		TestRun.Until(() => SHome._bInitHome && !T3Loading.IsRun());
		return SHome._this;
	}
}
