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

	[Fact]
	public void GameLoginAfterASeasonGivesTheSeasonPopupItsResults()
	{
		string dir = TestRun.Start();
		using var server = new ServerSide();
		Connect(server);
		GirlBundle(dir);
		SeasonResults popup = Popup<SeasonResults>();
		SeasonResults._goPrefab = popup.gameObject;

		var season = new COut();
		season.Push(3);
		SeasonResult(season, E.PROLG, 4, 9, 800, 30);
		SeasonResult(season, E.REDCUP, 2, 3, 500, 40);
		SeasonResult(season, E.USER, 7, 11, 0, 0);
		season.Push((int)E.PROLG).Push(22).Push((byte)0);
		season.Push(0).Push(0).Push(12);
		byte[] info = season.ToArray();
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseGameLogin__,
			o => o.Push(0).Push(1400000000).Push((byte)Defines.E_REUSE_STATE.NORMAL).Push((byte)1).Push(info.Length, info));
		TestRun.Until(() => popup.transform.parent != null);

		// The popup is shown with what the reply held.
		popup.gameObject.SetActive(true);
		TestRun.Frames(2);
		Assert.Equal(("800", "30", "40"), (popup._dfontLeagueFP.text, popup._dfontLeagueDP.text, popup._dfontCupDPoint.text));
		// The golden balls come after the season's totals, one per result in order: the ranking's is the third.
		Assert.Equal("12", popup._dfontRankFPoint.text);
		Assert.Equal("girl_up", popup._sprGirl.renderer.material.mainTexture.name);
		Assert.Equal(800f, popup._goPopup.transform.localPosition.y);
	}

	[Fact]
	public void SeasonPopupShowsADemotionForTheServersMinusOne()
	{
		string dir = TestRun.Start();
		GirlBundle(dir);
		SeasonResults popup = Popup<SeasonResults>();
		var kOut = new COut();
		SeasonResult(kOut, E.PROLG, 4, 9, 800, 30);
		var kIn = new CIn(kOut.ToArray());
		var results = new List<Defines.STSeasonResults> { new Defines.STSeasonResults(ref kIn) };

		// The server's -1 comes as the byte 255: a demotion, with its rain effect.
		popup.MoveIn(results, (int)E.AMALG, 11, 255);
		Assert.Equal("girl_down", popup._sprGirl.renderer.material.mainTexture.name);
	}

	[Fact]
	public void GameLoginOfADormantUserShowsTheDormantRewardInsteadOfTheSeason()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Connect(server);
		SeasonResults season = Popup<SeasonResults>();
		SeasonResults._goPrefab = season.gameObject;
		DormantReward dormant = Popup<DormantReward>();
		DormantReward._goPrefab = dormant.gameObject;

		var info = new COut();
		info.Push(1);
		SeasonResult(info, E.PROLG, 4, 9, 800, 30);
		info.Push((int)E.PROLG).Push(22).Push((byte)0).Push(0);
		byte[] bytes = info.ToArray();
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseGameLogin__,
			o => o.Push(0).Push(1400000000).Push((byte)Defines.E_REUSE_STATE.REUSE_SUSPENSION).Push((byte)1).Push(bytes.Length, bytes));
		TestRun.Until(() => dormant.transform.parent != null);
		Assert.Null(season.transform.parent);

		// It comes in after a second, and the back button takes it away.
		dormant.gameObject.SetActive(true);
		TestRun.Frames(2);
		Assert.Equal(800f, dormant._goPopup.transform.localPosition.y);
		TestRun.Frames(45);
		Assert.Equal((0f, 1f), (dormant._goPopup.transform.localPosition.y, dormant._goPopup.transform.localScale.x));
		var back = new GameObject("btnBack").AddComponent<T3BaseButton>();
		back.iTag = 7777;
		dormant.OnTouchUp(back, 0, Vector2.zero);
		TestRun.Frames(10);
		Assert.True(dormant == null);
	}

	[Fact]
	public void TutorialCompletionNoticeMarksThoseTutorialsDone()
	{
		TestRun.Start();
		var net = new LoginNet();
		SharedData.abitTutorial = new BitArray(16);
		var list = new COut();
		list.Push((short)2).Push(0).Push(5);
		byte[] data = list.ToArray();
		net.OnReceive(null, ServerSide.Frame(Defines.E_SERVICE.CACHE, S.__ENUM_FUNCTION_TYPE_NotifyTutorialQuestCompletionInfo__, o => o.Push((uint)data.Length, data)));
		Assert.Equal(new[] { 0, 5 }, Enumerable.Range(0, 16).Where(i => SharedData.abitTutorial[i]));
	}
}
