using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Defines;
using Cache = __CALVAVEX_PROXY__.CCli2Cache;
using CacheReply = __CALVAVEX_STUB__.CCache2Cli;
using Message = __CALVAVEX_PROXY__.CCli2Message;
using MessageReply = __CALVAVEX_STUB__.CMessage2Cli;

/// <summary>The home screen and its popups: its load, the mailbox, missions, achievements, events, season end, dormancy and tutorial quests.</summary>
public class HomeTests
{
	const int SERVER_TIME = 1700000000;

	// What the screen shows at the end of that object path, if anything.
	static string Shown(string path)
	{
		string line = Program.Screen().LastOrDefault(s => s.StartsWith(path + ": ") || s.Contains("/" + path + ": "));
		return line?.Substring(line.IndexOf(": ") + 2);
	}

	// The game's reply to a request, played as the server, on the message service.
	static void SendMessage(ServerSide server, ushort protocol, Action<COut> fields)
	{
		server.Send(E_SERVICE.MESSAGE, protocol, fields);
	}

	// The requests read until this one: its fields.
	static CIn Asked(ServerSide server, ushort protocol)
	{
		return TestRun.WhileFramesRun(() => server.ReadUntil(protocol));
	}

	/// <summary>
	/// From the start to the home as Game.Home goes, with this game login reply (after what notices send) and this base
	/// info: the requests the home's load sent from the team's players on, in order.
	/// </summary>
	internal static ushort[] LoadHome(ServerSide server, Action<COut> gameLogin, Action<COut> baseInfo, Action notices = null)
	{
		Game.Start(server);
		Game.ToLogin(server, true);
		Game.LogIn(server);
		notices?.Invoke();
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseGameLogin__, gameLogin);
		ushort[] sent = TestRun.WhileFramesRun(() =>
		{
			server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestPlayersInfo2__);
			return new[] { Cache.__ENUM_FUNCTION_TYPE_RequestPlayersInfo2__ }.Concat(Enumerable.Range(0, 4).Select(_ => server.Read().protocol)).ToArray();
		});
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponsePlayersInfo2__, o => o.Push((byte)3).Push(0).Push(0).Push((short)Team.Players).Block(Team.WritePlayers));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseLeagueSchedule2__, o => o.Block(b => b.Push((byte)0).Push((ushort)0)));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo2__, o => o.Push(0).Block(baseInfo));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseInven__, o => o.Block(b => b.Push((short)0)));
		TestRun.Until(() => SHome._bInitHome && !T3Loading.IsRun());
		return sent;
	}

	// A game login of an account with a team: its reuse state and the previous season's results (none when empty).
	internal static Action<COut> GameLogin(E_REUSE_STATE state, byte[] season)
	{
		return o => o.Push(0).Push(SERVER_TIME).Push((byte)state).Push((byte)(season.Length > 0 ? 1 : 0)).Push(season.Length, season);
	}

	[Fact]
	public void TheHomesLoadAsksForTheTeamThenShowsItsLettersAndTickets()
	{
		using var server = new ServerSide();
		ushort[] sent = LoadHome(server, GameLogin(E_REUSE_STATE.NORMAL, new byte[0]), Team.WriteBaseInfo);
		// SHome's Start sends Request(HOME): the players, the schedule, the base info, the inventory, the authorization check.
		Assert.Equal(new[] { Cache.__ENUM_FUNCTION_TYPE_RequestPlayersInfo2__, Cache.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__, Cache.__ENUM_FUNCTION_TYPE_RequestTeamBaseInfo2__,
			Cache.__ENUM_FUNCTION_TYPE_RequestInven__, Cache.__ENUM_FUNCTION_TYPE_CheckAuthorization__ }, sent);
		Assert.Equal("100,000", Shown("SHome/_scrHomeTopAsset/_dfontFP"));

		// Then the mailbox's count (message service) and, with no tickets counted, the tickets.
		Asked(server, Message.__ENUM_FUNCTION_TYPE_RequestLetterBoxCount__);
		SendMessage(server, MessageReply.__ENUM_FUNCTION_TYPE_ResponseLetterBoxCount__, o => o.Push(2));
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestInvenTicketInfo__).Pop(out int clientTime);
		// Three tickets, the last one 600 s ago: the next comes in 1200 s.
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseInvenTicketInfo__, o => o.Push(clientTime).Push(SERVER_TIME).Push(SERVER_TIME - 600).Block(b =>
			b.Push((short)1).Push((short)1).Push(2).Push((short)93).Push((short)3).Push(0).Push((byte)0).Push((short)0).Push(0).Push(0).Push(0)));
		TestRun.Until(() => SharedData.iTicket == 3 && SHome._iMessageCount == 2);
		Assert.Equal(SERVER_TIME + 1200, SharedData.iTicketUpdateTimeSec);
		// The mailbox's badge blinks.
		TestRun.Until(() => Shown("SHome/_listHomeBadge1/_dfontBadge") == "NEW");
	}

	[Fact]
	public void TheBackKeyGoesBackAScreenAndAtTheHomeToastsThenQuitsOnASecondPress()
	{
		using var server = new ServerSide();
		Game.Home(server);
		Game.Tap("SMainMenu/btnSetting 8607");
		TestRun.Until(() => SSetting._this != null && !T3Loading.IsRun());
		Program.Take("back");
		TestRun.Until(() => UnityEngine.Object.FindObjectOfType(typeof(SSetting)) == null && SHome._this != null && !T3Loading.IsRun());

		Program.Take("back");
		TestRun.Until(() => Shown("SRoot/Toast") == "Press back again to quit.");
		Assert.False(FrameLoop.QuitRequested);
		Program.Take("back");
		TestRun.Frames(1);
		Assert.True(FrameLoop.QuitRequested);
	}

	[Fact]
	public void AResumeChecksTheLoginAndAsksForTheHomesTicketsAgain()
	{
		using var server = new ServerSide();
		Game.Home(server);
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestInvenTicketInfo__);
		Program.Take("pause");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestInvenTicketInfo__);
		// Back from the background: SRoot checks the cache's login, the home asks for the tickets.
		Program.Take("resume");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_CheckAuthorization__);
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestInvenTicketInfo__).Pop(out int clientTime);
		Assert.Equal(SharedData.iServerTimeSec, clientTime);
	}

	// Letters of fund as ResponseGetInfoTeamLetterBox gives them: index, letter box id, type, "kind_language_text", item,
	// item type, fund, points, dates (registered, used, expires), used, sender's team, user, name and emblem.
	static void Letters(COut o, params (int index, int fund)[] letters)
	{
		o.Block(b =>
		{
			b.Push(letters.Length);
			foreach (var l in letters)
				b.Push(l.index).Push(900 + l.index).Push((short)1).AddString("gift_10_From your club").Push(0).Push((short)0).Push(l.fund).Push(0)
					.Push((uint)SERVER_TIME).Push(0u).Push((uint)SERVER_TIME + 86400).Push((byte)0).Push(0).Push(0).AddString("").Push((short)0);
		});
	}

	// The mailbox opened from the home, its letters given.
	static void OpenMailbox(ServerSide server, params (int index, int fund)[] letters)
	{
		Game.Tap("SHome/btnMessage 312");
		Asked(server, Message.__ENUM_FUNCTION_TYPE_RequestGetInfoTeamLetterBox__);
		SendMessage(server, MessageReply.__ENUM_FUNCTION_TYPE_ResponseGetInfoTeamLetterBox__, o => Letters(o, letters));
		// The list lays its rows out, then takes touches.
		TestRun.Until(() => Shown("homemessage" + (letters.Length - 1) + "/dfont2") != null && !T3Loading.IsRun());
		TestRun.Frames(2);
	}

	// The letters a claim asks for: a count, then their indexes.
	static int[] Claimed(ServerSide server)
	{
		Asked(server, Message.__ENUM_FUNCTION_TYPE_RequestPopLetterTeamLetterBox2__).Pop(out int _, out byte[] asked);
		var kIn = new CIn(asked);
		kIn.Pop(out int count);
		return Enumerable.Range(0, count).Select(_ => kIn.ReadInt()).ToArray();
	}

	// A claim's results, per letter its index, result, item (with its info when given), fund and points.
	static void SendClaims(ServerSide server, params (int index, int result, int item, int fund)[] claims)
	{
		SendMessage(server, MessageReply.__ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox2__, o => o.Block(b =>
		{
			b.Push(claims.Length);
			foreach (var c in claims)
			{
				b.Push(c.index).Push(c.result).Push(c.item).Push(c.fund).Push(0);
				if (c.result == 0 && c.item > 0)
					b.Push(0, new byte[0]);
			}
		}));
	}

	[Fact]
	public void TheMailboxListsItsLettersAndAClaimAddsTheLettersFund()
	{
		using var server = new ServerSide();
		Game.Home(server);
		OpenMailbox(server, (5, 300), (6, 700));
		Assert.Equal(("300", "From your club"), (Shown("homemessage0/dfont2"), Shown("homemessage0/dfont1")));

		// The first row's claim button asks for its letter; the reply's fund is added and the box asks for its count.
		Game.Tap("homemessage0/btnAction 6031");
		Assert.Equal(new[] { 5 }, Claimed(server));
		SendClaims(server, (5, 0, 0, 300));
		Asked(server, Message.__ENUM_FUNCTION_TYPE_RequestLetterBoxCount__);
		SendMessage(server, MessageReply.__ENUM_FUNCTION_TYPE_ResponseLetterBoxCount__, o => o.Push(1));
		TestRun.Until(() => SHome._iMessageCount == 1);
		Assert.Equal((Team.FPoint + 300, "1 of 1 (100%)", "700"), (SharedData.stTeamInfo.iFPoint, Shown("HomeMessages/_dfontTopPer"), Shown("homemessage0/dfont2")));

		// The bottom menu's back closes it.
		Game.Tap("SMainMenu/_goButtonBack 8000");
		TestRun.Until(() => HomeMessages._this == null);
		Assert.Equal("100,300", Shown("SHome/_scrHomeTopAsset/_dfontFP"));
	}

	[Fact]
	public void ALetterWithALuckyBoxOpensItsBallsAndTheBallPickedShowsAndGivesItsItem()
	{
		using var server = new ServerSide();
		Game.Home(server);
		OpenMailbox(server, (5, 0));
		Game.Tap("homemessage0/btnAction 6031");
		Assert.Equal(new[] { 5 }, Claimed(server));

		// The letter's lucky box (item 221, a buy of type 82): its five balls' items, then the item it gives in its own
		// block, the fund buff (205, type 32) in slot 3; no currency paid.
		byte[] info = ServerSide.Bytes(b => b.Push(1).Push((byte)82).Push((byte)5).Push(205).Push(213).Push(215).Push(203).Push(204)
			.Block(g => g.Push(205).Push((byte)32).Row(3, 205, 32, 1)).Push((byte)0).Push(0));
		SendMessage(server, MessageReply.__ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox2__, o => o.Block(b => b.Push(1).Push(5).Push(0).Push(221).Push(0).Push(0).Push(info.Length, info)));
		ShopUseItemLucky lucky = null;
		TestRun.Until(() => (lucky = GameObject.Find("ShopUseItemLucky")?.GetComponent<ShopUseItemLucky>()) != null && lucky._dfontMent.gameObject.activeSelf);

		// Its balls laid out, the second is picked (8102): it opens on the item the box gave, which is the team's.
		Game.Tap("ShopUseItemLucky/_listBallButton1 8102");
		TestRun.Until(() => Shown("Ball/Ball2/ItemIcon/dfontItemName") == "Fund buff");
		Assert.Equal(205, SharedData.listInven.Single().iItemID);
	}

	[Fact]
	public void ClaimAllAsksForEveryLetterAndAFailedClaimKeepsItsLetterWithAnError()
	{
		using var server = new ServerSide();
		Game.Home(server);
		OpenMailbox(server, (5, 300), (6, 700));
		Game.Tap("HomeMessages/_btnGetAll 6032");
		Assert.Equal(new[] { 5, 6 }, Claimed(server));

		SendClaims(server, (5, 0, 0, 300), (6, (int)vstService.eResult.FAIL_IVALID_INDEX, 0, 0));
		TestRun.Until(() => Shown("HomeMessages/_dfontTopPer") == "1 of 1 (100%)");
		Assert.Equal(Team.FPoint + 300, SharedData.stTeamInfo.iFPoint);
		Assert.Equal("Error Code [10]", Shown("SRoot/Popup/bg/fontHead"));
	}

	[Fact]
	public void ClaimedCurrencyItemsAreCreditedByTheirShop()
	{
		using var server = new ServerSide();
		Game.Home(server);
		// Currency items as the item table's rows give them (type, id, shop, the amount as param 1).
		foreach (var (type, shop, amount) in new[] { (91, vstService.E_SHOPKIND.GOLDEN, 50), (94, vstService.E_SHOPKIND.PERSPOINTSHOP, 7), (31, vstService.E_SHOPKIND.FUND, 999) })
			SharedData.listItems.Add(new STItems(type, type, (int)shop, "item" + type, "", "", 0, 0, 3, "120", 0, 1, 0, 0, 0, amount, 0, 0, 0, 0,
				"", "", "", "2000.01.01 00:00:00", "2099.12.31 23:59:59", 0, "", ""));
		SendClaims(server, (1, 0, 91, 0), (2, 0, 94, 0), (3, 0, 31, 0));
		var team = SharedData.stTeamInfo;
		TestRun.Until(() => team.iGPoint == 50);
		// An item is credited as its own shop's currency: the fund shop's item of type 31 is none.
		Assert.Equal((7, Team.FPoint), (team.iSocialPoint, team.iFPoint));
	}

	// A completion notice's list: a count, then the indexes (index 99 lies past the team's flags).
	static Action<COut> Completed(params int[] indexes)
	{
		return o => o.Block(b =>
		{
			b.Push((short)indexes.Length);
			foreach (int i in indexes)
				b.Push(i);
		});
	}

	[Fact]
	public void AMissionIsTakenThenRewardedOnceTheServerNoticesItDone()
	{
		using var server = new ServerSide();
		Game.Home(server);
		Game.Tap("SHome/btnMission 314");
		TestRun.Until(() => Shown("homemission0/btnAction/dfont") == "Go");
		Assert.Equal("Main quest\nWin your first league match.", Shown("homemission0/dfont"));

		// The data's main quest (row 0, quest 900001) is taken.
		Game.Tap("homemission0/btnAction 341");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestReserveQuest__).Pop(out int index).Pop(out int id);
		Assert.Equal((0, 900001), (index, id));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseReserveQuest__, o => o.Push(0));
		TestRun.Until(() => Shown("homemission0/btnAction/dfont") == "In progress");

		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_NotifyQuestCompletionInfo__, Completed(0, 99));
		TestRun.Until(() => Shown("homemission0/btnAction/dfont") == "Reward");
		Game.Tap("homemission0/btnAction 341");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestRewardQuest__).Pop(out index).Pop(out id);
		Assert.Equal((0, 900001), (index, id));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseRewardQuest__, o => o.Push(0).Push(Team.FPoint + 500).Push(Team.DPoint));
		TestRun.Until(() => SharedData.stTeamInfo.iFPoint == Team.FPoint + 500);
		// The reward shows and the rewarded quest leaves the list.
		Assert.Equal(("You got 500FP.", null), (Shown("HomeMissions/Popup/bg/fontBody"), Shown("homemission0/dfont")));
		Assert.True(SharedData.abitMissionReward[0]);
	}

	[Fact]
	public void ADoneAchievementShowsOnTheHomeAndIsRewardedFromItsPanel()
	{
		using var server = new ServerSide();
		Game.Home(server);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_NotifyMissionCompletionInfo__, Completed(0, 99));
		TestRun.Until(() => Shown("SHome/_listHomeBadge2/_dfont0") != null);
		Assert.True(SharedData.abitAchievement[0]);

		// The panel asks for the progress counts and selects the done achievement (row 1 of the data, 20001).
		Game.Tap("SHome/btnAchievement 313");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestListMissionPreceed__);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseListMissionPreceed__, o => o.Block(b => b.Push(1).Push(20001).Push(5).Push(5)));
		TestRun.Until(() => Shown("HomeAchievements/_dfontActionFont") == "Reward");
		Assert.Equal(("First steps", "5 / 5 (100%)", "2,000"), (Shown("HomeAchievements/_dfontTitle"), Shown("HomeAchievements/_dfontEachPer"), Shown("HomeAchievements/_dfontRewardValue")));

		Game.Tap("HomeAchievements/_btnAction 332");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestRewardMission__).Pop(out int index).Pop(out int id);
		Assert.Equal((0, 20001), (index, id));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseRewardMission__, o => o.Push(0).Push(Team.FPoint + 2000).Push(Team.DPoint));
		TestRun.Until(() => Shown("HomeAchievements/_dfontActionFont") == "Done");
		Assert.Equal((Team.FPoint + 2000, true), (SharedData.stTeamInfo.iFPoint, SharedData.abitAchievementReward[0]));
	}

	[Fact]
	public void TheEventInfoOfTheLoginPutsItsSalesAndRatesIntoSharedData()
	{
		using var server = new ServerSide();
		Game.Home(server);
		// The game login asked for the running events; the reply puts the fused item 2's sale on its origin, item 1
		// (rows of the data's item table).
		uint start = SERVER_TIME, end = start + 86400;
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseEventInfo__, k => k.Block(o =>
		{
			o.Push(1).Push(2).Push(1).Push((byte)2).Push(start).Push(end);
			o.Push(0);
			o.Push(1).Push(3).Push(40).Push(0);
			o.Push(0);
			for (int i = 1; i < 7; i++)
				o.Push(i * 10);
			o.Push(start).Push(end);
			o.Push((short)0).Push((short)0).Push((short)0);
			o.Push(100).Push(5).Push(2);
		}));
		TestRun.Until(() => SharedData.stTranscendenceData?.iPriceFund == 100);

		STItems origin = SharedData.listItems.Find(i => i._iItemID == 1);
		Assert.Equal((1, 2, 2), (origin._iSellType, origin._iSaleTypeSheet, origin._iPriorityItemID));
		Assert.Equal(new T3Time(end).GetDate(true), origin._timeSaleFinish);
		Assert.Equal((40, 60), (SharedData.dicFusionRatePoten[3], SharedData.dicFusionRatePotenPlus[6]));
	}

	[Fact]
	public void AnAttendanceNoticeShowsTheStampsOfTheDaysAttended()
	{
		using var server = new ServerSide();
		Game.Home(server);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_NotifyEventAttendanceInfo__, o => o.Push(4));
		Transform[] stamps = null;
		TestRun.Until(() =>
		{
			var attend = (EventAttend)UnityEngine.Object.FindObjectOfType(typeof(EventAttend));
			stamps = attend == null ? null : Enumerable.Range(0, attend.transform.childCount).Select(attend.transform.GetChild).Where(t => t.name.StartsWith("stamp")).ToArray();
			return stamps?.Length > 0;
		});
		Assert.Equal(new[] { "stamp1", "stamp2", "stamp3", "stamp4" }, stamps.Select(t => t.name));
		// The day's stamp comes down after 1.2 s.
		Assert.False(stamps[3].gameObject.activeSelf);
		TestRun.Until(() => stamps[3].gameObject.activeSelf);
		Assert.Equal(0, SRoot._iEventAttend);
	}

	[Fact]
	public void TheLineEventShowsItsStagesAndAClearedStagesRewardIsClaimed()
	{
		using var server = new ServerSide();
		Game.Home(server);
		// An error answer shows no popup.
		Game.Tap("SHome/btnEvent 324");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestLineEventInfo__);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseLineEventInfo__, o => o.Push(10001).Push(0, new byte[0]).Push(0, new byte[0]).Push(0, new byte[0]));
		TestRun.Until(() => !T3Loading.IsRun());
		TestRun.Frames(2);
		Assert.Null(Shown("Home5thEvent/_dfontHead"));

		// Progress 3 and 120 golden balls; stages 0 and 2 cleared, stage 0's reward taken.
		Game.Tap("SHome/btnEvent 324");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestLineEventInfo__);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseLineEventInfo__, o => o.Push(0).Block(b => b.Push(3).Push(120).Push(5)).Push(1, new byte[] { 0x05 }).Push(1, new byte[] { 0x01 }));
		TestRun.Until(() => Shown("Home5thEvent/_dfontHead") == "LINE event");
		Assert.Equal(("3/5", null), (Shown("Home5thEvent/_dfontProgress"), Shown("Home5thEvent/_dfontGoldenball")));

		Game.Tap("Home5thEvent/_goBtnReward2 50003");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestLineEventReward__).Pop(out int stage);
		Assert.Equal(2, stage);
		Game.Tap("Home5thEvent/_goBtnClose 50006");
		Assert.Null(Shown("Home5thEvent/_dfontHead"));
	}

	// Season results as ResponseGameLogin's previous season info holds them: the results, the next league, its level,
	// the move (1 up, 255 down), then each result's golden balls.
	static byte[] Season(byte move)
	{
		var o = new COut();
		o.Push(3);
		foreach (var (type, rank, fp, dp) in new[] { (E_GAMESTYPE.PROLG, 4, 800, 30), (E_GAMESTYPE.REDCUP, 2, 500, 40), (E_GAMESTYPE.USER, 7, 0, 0) })
			o.Push((short)2024).Push((short)9).Push((int)type).Push(1).Push((byte)2).Push(3).Push(4).Push(rank)
				.Push((short)9).Push((short)1).Push((short)2).Push(10f).Push((short)5).Push((short)6).Push(fp).Push(dp);
		o.Push((int)E_GAMESTYPE.AMALG).Push(1).Push(move).Push(0).Push(0).Push(12);
		return o.ToArray();
	}

	[Fact]
	public void AGameLoginAfterASeasonShowsItsResultsWithTheDemotionOfTheServersMinusOne()
	{
		using var server = new ServerSide();
		LoadHome(server, GameLogin(E_REUSE_STATE.NORMAL, Season(255)), Team.WriteBaseInfo);
		var popup = (SeasonResults)UnityEngine.Object.FindObjectOfType(typeof(SeasonResults));
		Assert.Equal(("Season 2024, week 9", "800", "30"), (Shown("SeasonResults/_dfontSeasonResult"), Shown("SeasonResults/_dfontLeagueFP"), Shown("SeasonResults/_dfontLeagueDP")));
		// The cup's runner-up and its points; the ranking's golden balls come after the season's totals, in order.
		Assert.Equal(("Rank 2", "40", "12"), (Shown("SeasonResults/_dfontCupRank"), Shown("SeasonResults/_dfontCupDPoint"), Shown("SeasonResults/_dfontRankFPoint")));
		// The server's -1 comes as the byte 255: a demotion, with its rain.
		Assert.Equal("Relegated.", Shown("SeasonResults/_dfontLeagueNextResult"));
		Assert.NotNull(popup.transform.Find("rain"));
		TestRun.Until(() => popup._goPopup.transform.localPosition.y == 0f);
	}

	[Fact]
	public void AGameLoginOfADormantAccountShowsTheDormantRewardInsteadOfTheSeason()
	{
		using var server = new ServerSide();
		LoadHome(server, GameLogin(E_REUSE_STATE.REUSE_SUSPENSION, Season(0)), Team.WriteBaseInfo);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(SeasonResults)));
		Assert.Equal(("Welcome back", "Your reward is in the mailbox."), (Shown("DormantReward/_dfontTitle"), Shown("DormantReward/_dfontDescription")));

		// Its back button takes it away.
		Game.Tap("DormantReward/btnBack 7777");
		TestRun.Until(() => UnityEngine.Object.FindObjectOfType(typeof(DormantReward)) == null);
	}

	[Fact]
	public void AnEventCompletionNoticeShowsEachEventsPopupWhoseOKAsksForTheMailboxCount()
	{
		using var server = new ServerSide();
		Game.Home(server);
		// The friends event's second step, a code with no popup, the ranking event's third.
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_NotifyEventCompletionInfo__, Completed(2, 7, 6));
		TestRun.Until(() => Shown("EventRank2/_fontBody") != null);
		Assert.Equal(("5 friends joined.", "First in the ranking."), (Shown("EventFriend2/_fontBody"), Shown("EventRank2/_fontBody")));

		// Each OK asks for the mailbox's count, where the reward is (closing the popup is the layout's to allow).
		foreach (string popup in new[] { "EventRank2", "EventFriend2" })
		{
			Game.Tap(popup + "/_goOK");
			Asked(server, Message.__ENUM_FUNCTION_TYPE_RequestLetterBoxCount__);
		}
	}

	[Fact]
	public void AReviewNoticeSendsToTheStoreOnlyOnce()
	{
		using var server = new ServerSide();
		Game.Home(server);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_NotifyEventCompletionInfo__, Completed(9));
		TestRun.Until(() => Shown("EventRewview1/_fontBody") == "Write a review in the store for a reward.");

		// Its OK: the store's page and the mailbox's count asked.
		string log = TestRun.Logged(() =>
		{
			Game.Tap("EventRewview1/_goOK");
			Asked(server, Message.__ENUM_FUNCTION_TYPE_RequestLetterBoxCount__);
		});
		Assert.Contains("T3Tools: no browser here to open " + T3Lua.GetString("URL_ANDROID_LINE"), log);

		// A later notice shows none.
		int shown = Program.Screen().Count(line => line.Contains("EventRewview1/_fontBody: "));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_NotifyEventCompletionInfo__, Completed(9));
		TestRun.Frames(10);
		Assert.Equal(shown, Program.Screen().Count(line => line.Contains("EventRewview1/_fontBody: ")));
	}

	// A promotion as NotifyPromotionInfo carries it: its language (a SystemLanguage), id, title, image and page.
	static void Promotion(COut o, SystemLanguage language, byte id, string page)
	{
		o.Push((int)language).Push(id).AddString("Promotion " + id).AddString("promo/banner" + id + ".png").AddString(page);
	}

	[Fact]
	public void APromotionOfTheGamesLanguageShowsAtTheHomeOpensItsPageAndIsHiddenForTheDayOnRequest()
	{
		using var server = new ServerSide();
		// An English promotion with its page, a Japanese one, an English one without a page.
		LoadHome(server, GameLogin(E_REUSE_STATE.NORMAL, new byte[0]), BaseInfo(E_GAMESTYPE.AMALG, 1, 1), () =>
			server.Send(CacheReply.__ENUM_FUNCTION_TYPE_NotifyPromotionInfo__, o => o.Block(b =>
			{
				Promotion(b.Push((short)3), SystemLanguage.English, 1, "http://127.0.0.1/promo1");
				Promotion(b, SystemLanguage.Japanese, 2, "http://127.0.0.1/promo2");
				Promotion(b, SystemLanguage.English, 3, "");
			})));
		TestRun.Until(() => GameObject.Find("EventLineImage(Clone)") != null);
		var banner = (EventLineImage)UnityEngine.Object.FindObjectOfType(typeof(EventLineImage));
		Assert.Contains("T3Tools: no browser here to open http://127.0.0.1/promo1", TestRun.Logged(() => Game.Tap("EventLineImage(Clone)/_sprAdv 9996")));

		// Its OK: the next of the game's language, whose banner has no page to open; hidden for the day, then closed.
		Game.Tap("EventLineImage(Clone)/btnOK 9999");
		TestRun.Until(() => (UnityEngine.Object)UnityEngine.Object.FindObjectOfType(typeof(EventLineImage)) != banner);
		Assert.False(((EventLineImage)UnityEngine.Object.FindObjectOfType(typeof(EventLineImage)))._sprAdv.GetComponent<T3Button>().IsCollide);
		Game.Tap("EventLineImage(Clone)/_btnToday 10050");
		Game.Tap("EventLineImage(Clone)/btnOK 9999");
		TestRun.Until(() => UnityEngine.Object.FindObjectOfType(typeof(EventLineImage)) == null);
		Assert.Equal(SERVER_TIME, PlayerPrefs.GetInt("EVENT_LINE_IMAGE", 0));
	}

	[Fact]
	public void TheMailboxsFreeCurrencyOpensTheLineAdsOfferwallOfTheTestPublisherOffTheRealServer()
	{
		using var server = new ServerSide();
		Game.Home(server);
		OpenMailbox(server, (5, 300));
		string log = TestRun.Logged(() => Game.Tap("HomeMessages/btnFree 6033"));
		Assert.Contains("LineAdsSdk: offerwall YOUR_LINE_ADS_PUBLISHER_ID_TEST opened", log);
	}

	[Fact]
	public void TheTermsButtonsOpenLINEsTermsBoardByTheirTermAndASecondPressWithinTwoSecondsIsDropped()
	{
		using var server = new ServerSide();
		Game.Home(server);
		string log = TestRun.Logged(() => { Game.Tap("SMainMenu/btnTerms1 6901"); Game.Tap("SMainMenu/btnTerms2 6902"); });
		Assert.Contains("LINE: board terms shown, term LGFCMM_sikin", log);
		Assert.DoesNotContain("LGAPP_ebiz_rules", log);
	}

	// Team's base info (Team.WriteBaseInfo) in this league, with these tutorial flags taken and done.
	internal static Action<COut> BaseInfo(E_GAMESTYPE type, byte tutorialTaken, byte tutorialDone)
	{
		byte[] formation = Team.Formation(), bits = new byte[64];
		return o => o.Push(0).Push(1).Push(1).Push(1).Push(0).Push(0).Push(1).Push(1).AddString(Team.Name).Push((short)E_NATION.KOREA).Push((byte)0)
			.Push((int)type).Push(1).Push(0).Push(0).Push(Team.FPoint).Push(0).Push(Team.DPoint).Push((short)30).Push(40)
			.Push(formation.Length, formation).Push(formation.Length, formation).Push((short)1).Push((short)1).Push(bits.Length, bits).Push(bits.Length, bits)
			.Push((short)0).Push((short)0).Push((short)0).Push((short)0).Push(bits.Length, bits).Push(bits.Length, bits).Push(bits.Length, bits)
			.Push(0).Push((byte)0).Push(1, new[] { tutorialTaken }).Push(1, new[] { tutorialDone }).Push(1, new byte[1]).Push(0).AddString("").Push(0);
	}

	[Fact]
	public void ARookieTakesATutorialQuestAndItsCompletionNoticeMarksThoseTutorialsDone()
	{
		using var server = new ServerSide();
		LoadHome(server, GameLogin(E_REUSE_STATE.NORMAL, new byte[0]), BaseInfo(E_GAMESTYPE.ROOKIELG, 0, 0));
		// The rookie's first tutorial starts over the home; its first page is laid out before the tap.
		TestRun.Until(() => Shown("tugirl/textbg/font") == "Welcome to your club, coach. Tap to go on.");
		Game.Tap("SHome/btnMission 314");
		TestRun.Until(() => Shown("homemission0/btnAction/dfont") == "Go");
		Assert.Equal("Tutorial\nClaim your welcome letter.", Shown("homemission0/dfont"));

		Game.Tap("homemission0/btnAction 341");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestReserveTutorialQuest__).Pop(out int id);
		Assert.Equal(101001, id);
		// The first tutorial's place, 0.
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseReserveTutorialQuest__, o => o.Push(0));
		TestRun.Until(() => Shown("homemission0/btnAction/dfont") == "In progress");
		// Taking it moves the running tutorial on.
		TestRun.Until(() => Shown("tugirl/textbg/font") == "This step waits for its own button.");

		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_NotifyTutorialQuestCompletionInfo__, Completed(0, 5));
		TestRun.Until(() => SharedData.abitTutorial[5]);
		Assert.Equal(new[] { 0, 5 }, Enumerable.Range(0, SharedData.abitTutorial.Length).Where(i => SharedData.abitTutorial[i]));
	}

	[Fact]
	public void ATakenAndDoneTutorialQuestIsRewarded()
	{
		using var server = new ServerSide();
		LoadHome(server, GameLogin(E_REUSE_STATE.NORMAL, new byte[0]), BaseInfo(E_GAMESTYPE.ROOKIELG, 1, 1));
		Game.Tap("SHome/btnMission 314");
		TestRun.Until(() => Shown("homemission0/btnAction/dfont") == "Reward");

		Game.Tap("homemission0/btnAction 341");
		Asked(server, Cache.__ENUM_FUNCTION_TYPE_RequestTutorialReward__).Pop(out int id);
		Assert.Equal(101001, id);
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseTutorialReward__, o => o.Push(101001).Push(Team.FPoint + 300).Push(Team.DPoint).Push(0u, new byte[0]));
		// The reward shows and the mailbox is asked for its count.
		Asked(server, Message.__ENUM_FUNCTION_TYPE_RequestLetterBoxCount__);
		Assert.True(SharedData.abitTutorialReward[0]);
		Assert.Equal("You got 300FP.", Shown("HomeMissions/Popup/bg/fontBody"));
	}
}
