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
		return Start(server.Port, dir);
	}

	/// <summary>A new run whose LINE login gives that game server port and image server (CDN) address, and LINE these friends (LINE_FRIENDS).</summary>
	public static string Start(int port, string dir = null, string cdn = null, string friends = null)
	{
		dir = TestRun.Start(dir);
		Environment.SetEnvironmentVariable("LINE_GAMESERVER_PORT", port.ToString());
		Environment.SetEnvironmentVariable("LINE_CDNSERVER_HTTP", cdn);
		Environment.SetEnvironmentVariable("LINE_FRIENDS", friends);
		Program.FirstScene();
		return dir;
	}

	/// <summary>
	/// A tap as the Player takes the line "path [tag]": the touch begins on one frame and ends on the next; then a
	/// two thirds of a second (or the given frames) for the screen to settle, as between a user's taps.
	/// </summary>
	public static void Tap(string line, int settle = 19)
	{
		GameObject go = Program.Take(line) ?? throw new InvalidOperationException("no active object to tap: " + line);
		TestRun.Frames(1);
		Input.Tap(go, TouchPhase.Ended);
		TestRun.Frames(settle);
	}

	/// <summary>A line typed on the open on-screen keyboard, as the Player takes it.</summary>
	public static void Type(string text)
	{
		Program.Take(text);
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
	/// files, or with bundles the game's asset bundles (the Lua ones with these chunks, by default chunks that
	/// change nothing; the others with the entries given, by bundle name).
	/// </summary>
	public static void ToLogin(ServerSide server, bool bundles = false, string lua1 = "-- patched", string item = "-- patched", Action<string, ZipArchive> entries = null)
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
								text.Write(BUNDLES[i] == "lua1" ? lua1 : item);
						else
						{
							PatchFiles(BUNDLES[i], zip);
							entries?.Invoke(BUNDLES[i], zip);
						}
					o.Push(i + 1).AddString(new Uri(file).AbsoluteUri).AddString(BUNDLES[i] + ".android.unity3d").Push(0).Push(0, new byte[0]).Push((byte)0);
				}
			});
		}
		TestRun.Until(() => SIntro._eState == SIntro.E_STATE.S50_LOGIN && StringData._bCompleteLoading && !StringData._bProcessLoading);
	}

	// The server stand-in's plainest data for a bundle (stubs/GameServer/Patch/<bundle>/), as its patch hands it out.
	static void PatchFiles(string bundle, ZipArchive zip)
	{
		DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(d.FullName, "stubs", "GameServer", "Patch")))
			d = d.Parent;
		string dir = Path.Combine(d.FullName, "stubs", "GameServer", "Patch", bundle);
		if (Directory.Exists(dir))
			foreach (string file in Directory.GetFiles(dir))
				zip.CreateEntryFromFile(file, Path.GetFileName(file));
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
	public static STeamCreate TeamCreation(ServerSide server, string cdn = null)
	{
		Start(server.Port, null, cdn);
		ToLogin(server, true);
		LogIn(server);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseGameLogin__, o => o.Push((int)Defines.E_LoginResult.NULL_CHARACTERINFO).Push(1700000000).Push((byte)Defines.E_REUSE_STATE.NORMAL).Push((byte)0).Push(0, new byte[0]));
		TestRun.Until(() => STeamCreate._this != null && !T3Loading.IsRun());
		return STeamCreate._this;
	}

	/// <summary>Team creation's first page: the guide's two lines, then the name typed on the keyboard and reserved; gives the request.</summary>
	public static CIn ReserveName(ServerSide server, string name)
	{
		Tap("btnArrR 8001");
		Tap("btnArrR 8001");
		Type(name);
		Tap("P1/btnOK 9990");
		return TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestReserveTeamName__));
	}

	/// <summary>
	/// The name's reply offers six stars (licenses 100 to 105: two forwards, two midfielders, two defenders; of no nation
	/// or the one given) and two packs (Korea with emblem 1, England with emblem 2); page 2 opens.
	/// </summary>
	public static void OfferStars(ServerSide server, string name, ushort nation = 0)
	{
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseReserveTeamName__, o => o.Push(0).Push(bytes.Length, bytes)
			.Block(offer => Team.Offered(offer.Push(6), 6, false, nation).Push((short)2).Push((short)1).Push((short)1).Push((short)2).Push((short)2)));
		TestRun.Until(() => STeamCreate._this._iPage == 2);
	}

	/// <summary>Pages 2 and 3: two stars of different positions and the pack at that place; page 3's next asks for the squad.</summary>
	public static CIn PickStarsAndPack(ServerSide server, int pack)
	{
		Tap("btnArrR 8001");
		Tap("P2/List/Scroll/Line0 1001");
		Tap("P2/List/Scroll/Line2 1001");
		Tap("btnRight 7002");
		Tap("btnArrR 8001");
		Tap("P3/List/Scroll/Line" + pack + " 1004");
		Tap("btnRight 7002");
		return TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestPreCreateTeam__));
	}

	/// <summary>The squad's reply (18 players, licenses 100 to 117), then page 4's next: the last page, the made team's.</summary>
	public static void MakeSquad(ServerSide server)
	{
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponsePreCreateTeam__, o => o.Push(0).Block(squad => Team.Offered(squad, 18, true)));
		TestRun.Until(() => STeamCreate._this._iPage == 4);
		Tap("btnArrR 8001");
		Tap("btnRight 7002");
	}

	/// <summary>
	/// From the start to the home of an account with a team (Team), its first replies answered: the
	/// team's players (Team's, with more those outside the squad, or these many written by players), no
	/// matches, its base info (with these team colours), its inventory (empty, or the rows inventory writes after
	/// their count), the bundles' entries given, LINE's friends these; the home is ready for a tap.
	/// </summary>
	public static SHome Home(ServerSide server, int count = Team.Players, Action<COut> players = null, short[] colours = null, Action<COut> inventory = null, Action<string, ZipArchive> entries = null, string friends = null)
	{
		Start(server.Port, null, null, friends);
		ToLogin(server, true, entries: entries);
		LogIn(server);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseGameLogin__, o => o.Push(0).Push(1700000000).Push((byte)Defines.E_REUSE_STATE.NORMAL).Push((byte)0).Push(0, new byte[0]));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestPlayersInfo2__));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponsePlayersInfo2__, o => o.Push((byte)3).Push(0).Push(0).Push((short)count).Block(players ?? (b => Team.WritePlayers(b, count))));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseLeagueSchedule2__, o => o.Block(b => b.Push((byte)0).Push((ushort)0)));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestTeamBaseInfo2__));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo2__, o => o.Push(0).Block(b => Team.WriteBaseInfo(b, colours ?? new short[4])));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestInven__));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseInven__, o => o.Block(inventory ?? (b => b.Push((short)0))));
		TestRun.Until(() => SHome._bInitHome && !T3Loading.IsRun());
		return SHome._this;
	}
}
