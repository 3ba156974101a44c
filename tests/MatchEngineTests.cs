using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;
using static vsmMatchFormation;
using E = Defines.E_GAMESTYPE;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class MatchEngineTests
{
	// The match scene's glue to the engine: MPGame (its scene objects are missing here, so it is not woken) and the fast-forward mark.
	static AiManager Match()
	{
		Scene.Root();
		var go = new GameObject("MPGame");
		go.SetActive(false);
		MPGame._this = go.AddComponent<MPGame>();
		MPGame._this._iGameSpeed = 1f;
		MPGame.fPlaySpeed = 1f;
		new GameObject("SyncTime").AddComponent<SyncTime>();
		var ai = new AiManager();
		ai.Init(MPGame._this);
		return ai;
	}

	// The match script's side (its Lua is game data this tree does not hold): each step plays 0.05 s in the engine, and step `last` ends the match.
	static void MatchScript(int last)
	{
		Assert.Equal(0, T3Lua.Instance.GetInterface().lua_dostring("steps = 0; ended = 0; function etadpuhctamia() steps = steps + 1; Gl._FcmCallback('MatchingOfOrg', 0.05); "
			+ "if steps >= " + last + " then return -1 end; return 0 end; function dnectamia() ended = ended + 1; return 0 end"));
	}

	static int Lua(string name)
	{
		int value = 0;
		T3Lua.Instance.GetInterface().lua_getvar<int>(name, ref value);
		return value;
	}

	static void Frames(AiManager ai, int count)
	{
		for (int i = 0; i < count; i++)
		{
			FrameLoop.Step(0.05f);
			ai.Update();
		}
	}

	// Both sides of a test play as MP1.TestPlay hands them over: the formation and the lineup.
	static MatchInfoConverter Converter(Defines.STPlayer player)
	{
		var fmt = new FmtFormation { attLine = (EFmtAttDefLine)3, defLine = (EFmtAttDefLine)1, defLineAttRate = 0.5f, widthRate = 3.9f };
		for (int i = 0; i < 11; i++)
		{
			fmt.loc_normal[i] = new FmtLocation { line = (EFmtLocVertical)(i % 6), seq = (EFmtLocHorizontal)(i % 5) };
			fmt.overlap[i] = new FmtOverlapping { ovrType = (EFmtOverlapType)1 };
			fmt.overlap[i].ovrLoc.seq = EFmtLocHorizontal.eFmtLocCenterLeft;
		}
		for (int i = 0; i < 6; i++)
			fmt.stAutoChange.astAutoChangeSet[i] = new PLAYER_AUTO_CHANGE_SET();
		var converter = new MatchInfoConverter { _iRand = 77, _stFmtL = fmt, _stFmtR = fmt, _listPlayerL = new List<Defines.STPlayer> { player }, _listPlayerR = new List<Defines.STPlayer>() };
		converter.Make();
		return converter;
	}

	static int[] Ints(CIn kIn, int count)
	{
		return Enumerable.Range(0, count).Select(_ => kIn.ReadInt()).ToArray();
	}

	[Fact]
	public void TestPlayBufferStartsTheEngineAndEachFramePlaysItsShareOfTheMatch()
	{
		TestRun.Start();
		AiManager ai = Match();
		byte[] buffer = Converter(new Defines.STPlayer()).GetBuffers();
		FcmCallback.SetObjectXYZ(0, 5f, 1f, 2f);
		MatchScript(30);

		ai.TreadStart(buffer.Length, buffer);
		ai.GameStart(false);
		Assert.Equal((0f, 0f), (FcmCallback.GetObjectX(0), FcmCallback.GetObjectZ(0, 0)));
		Assert.False(SyncTime._this.gameObject.activeSelf);

		// One engine step per 0.05 s of play at speed 1, two at speed 2.
		Frames(ai, 10);
		Assert.Equal((10, 0), (Lua("steps"), FcmCallback.GetSec()));
		ai.ChangeSpeed(2f);
		Frames(ai, 5);
		Assert.Equal((20, 1), (Lua("steps"), FcmCallback.GetSec()));
		Assert.False(ai._bGameOver);
		// The script's -1 ends the match: its end is called and the game sees it over.
		Frames(ai, 5);
		Assert.Equal((30, 1), (Lua("steps"), Lua("ended")));
		Assert.True(ai._bGameOver);
	}

	[Fact]
	public void LateJoinFastForwardsUntilThePlayedTimeCatchesUp()
	{
		TestRun.Start();
		AiManager ai = Match();
		MatchScript(1000);
		ai.TreadStart(4, new byte[4]);
		MP1._fTimeRemain = -0.93f;
		ai.GameStart(true);
		Assert.True(SyncTime._this.gameObject.activeSelf);

		// Fast steps come every 0.005 s of frame time, each playing 0.05 s of the match.
		Frames(ai, 1);
		Assert.Equal(10, Lua("steps"));
		Assert.True(ai.IsSpentTime());
		// Past the catch-up the progress overlay is hidden; the frame's time still runs its fast steps.
		Frames(ai, 1);
		Assert.Equal(20, Lua("steps"));
		Assert.False(ai.IsSpentTime());
		Assert.False(SyncTime._this.gameObject.activeSelf);
		Assert.Equal(1.3f, Time.timeScale, 4);
	}

	[Fact]
	public void EngineNoticesSetPossessionShotTotalsAndInjuryTime()
	{
		TestRun.Start();
		AiManager ai = Match();
		void Noti(Defines.eGSIM_NOTI type, int val1, int val2 = 0) => ai.AiNoti(0f, 0, (int)type, 0, 0, val1, val2, 0f, 0f, 0f, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);

		Noti(Defines.eGSIM_NOTI.POSS_BALL, 30, 70);
		Assert.Equal(0.3f, ai._fPossession, 4);
		Noti(Defines.eGSIM_NOTI.POSS_BALL, 0, 0);
		Assert.Equal(0.5f, ai._fPossession);

		Noti(Defines.eGSIM_NOTI.TEAM_RECORD_SHOOT, 5, 2);
		Noti(Defines.eGSIM_NOTI.TEAM_RECORD_SHOOT_ON_TARGET, 3, 1);
		Noti(Defines.eGSIM_NOTI.TEAM_RECORD_SHOOT, 6, 2);
		Assert.Equal(new[] { 6, 2, 3, 1 }, ai._aiShoot.Concat(ai._aiShootOnTarget));

		Noti(Defines.eGSIM_NOTI.TEAM_RECORD_INJURY_FIRST, 20);
		Noti(Defines.eGSIM_NOTI.TEAM_RECORD_INJURY_SECOND, 31);
		Assert.Equal((20, 31), (ai._iDisp1, ai._iDisp2));
	}

	[Fact]
	public void ConverterWritesTheEngineLayout()
	{
		string dir = TestRun.Start();
		SharedData.iReserve = 5;
		var player = new Defines.STPlayer { ui64PlayerID = 9001, iTeamFormatIdx1 = 3, iHealth = 87 };
		for (int i = 0; i < 24; i++)
			player.aiAbValues[i] = 10 + i;
		for (int i = 0; i < 16; i++)
			player.afPosAbValues[i] = 40 + i;
		MatchInfoConverter converter = Converter(player);
		FmtFormation fmt = converter._stFmtL;
		byte[] buffer = converter.GetBuffers();
		var kIn = new CIn(buffer);

		Assert.Equal(new[] { 0, 0, 0, 0, 0, 77, 0, 0, 0 }, Ints(kIn, 9));
		// Each location's sequence is mirrored around 4, the overlap locations' too.
		int[] loc = Ints(kIn, 22);
		Assert.Equal(Enumerable.Range(0, 11).SelectMany(i => new[] { (int)fmt.loc_normal[i].line, 4 - (int)fmt.loc_normal[i].seq }), loc);
		Assert.Equal(new[] { 0, 3, 1 }, Ints(kIn, 3));
		kIn.ReadBytes(30 * 4);
		// The pressing line is always 26.
		Assert.Equal(new[] { 3, 1, 26 }, Ints(kIn, 3));
		kIn.ReadBytes(918 + 61 + 1219);

		Assert.Equal((1, 9001UL), (kIn.ReadInt(), kIn.ReadUint64()));
		Assert.Equal(new byte[] { 0, 3 }, kIn.ReadBytes(2));
		kIn.ReadBytes(10 * 4 + 1);
		// The engine's ability order swaps some of the game's indices.
		int[] order = { 0, 1, 2, 3, 6, 5, 4, 7, 8, 9, 10, 11, 14, 12, 15, 13, 16, 17, 18, 19, 20, 22, 21, 23 };
		Assert.Equal(order.Select(i => (byte)(10 + i)), kIn.ReadBytes(24));
		Assert.Equal(new byte[] { 87, 0 }, kIn.ReadBytes(2));
		kIn.ReadBytes(4);
		Assert.Equal(Enumerable.Range(40, 16).Select(i => (byte)i), kIn.ReadBytes(16));
		kIn.ReadBytes(6 * 4 + 1);
		Assert.Equal((87, 0, 5), (kIn.ReadInt(), kIn.ReadInt(), kIn.ReadInt()));
		Assert.Throws<EndOfStreamException>(() => kIn.ReadBytes(1));
		Assert.Equal(string.Concat(buffer.Select(b => b + ", ")), File.ReadAllText(Path.Combine(dir, "ai.txt")));
	}

	// Logged in from the intro, as the game login's reply finds it, and a popup as its prefab holds it.
	static void Connect(ServerSide server)
	{
		Net.Connect(server);
		new GameObject("SIntro").AddComponent<SIntro>();
	}

	static T Popup<T>() where T : Component
	{
		return Scene.Fill(Scene.Part<T>(typeof(T).Name));
	}

	// The girl images' bundle that the patch installs.
	static void GirlBundle(string dir)
	{
		string file = Path.Combine(dir, "girl.zip");
		using (var zip = ZipFile.Open(file, ZipArchiveMode.Create))
			foreach (string name in new[] { "girl_up", "girl_down" })
				using (Stream png = zip.CreateEntry(name + ".png").Open())
					png.WriteByte(0);
		SharedData.wwwAssetGirl = new WWW("file://" + file);
		TestRun.Until(() => SharedData.wwwAssetGirl.isDone);
	}

	static void SeasonResult(COut kOut, E type, int rank, short win, int fp, int dp)
	{
		kOut.Push((short)2024).Push((short)9).Push((int)type).Push(1).Push((byte)2).Push(3).Push(4).Push(rank)
			.Push(win).Push((short)1).Push((short)2).Push(10f).Push((short)5).Push((short)6).Push(fp).Push(dp);
	}
}
