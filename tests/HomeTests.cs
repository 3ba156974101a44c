using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;
using Defines;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;
using PM = __CALVAVEX_PROXY__.CCli2Message;
using SM = __CALVAVEX_STUB__.CMessage2Cli;

public class HomeTests
{
	[Fact]
	public void HomeLoadAsksForTheTeamAndAReleaseReplyUpdatesIt()
	{
		TestRun.Start();
		using var server = new ServerSide();
		SHome home = Net.Home(server);
		home.Request((int)SHome.E_REQUEST.HOME);
		var sent = Enumerable.Range(0, 5).Select(i => server.Read().protocol).ToArray();
		Assert.Equal(new[] { P.__ENUM_FUNCTION_TYPE_RequestPlayersInfo2__, P.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__,
			P.__ENUM_FUNCTION_TYPE_RequestTeamBaseInfo2__, P.__ENUM_FUNCTION_TYPE_RequestInven__, P.__ENUM_FUNCTION_TYPE_CheckAuthorization__ }, sent);

		SharedData.stTeamInfo.listPlayer.Add(new STPlayer { ui64PlayerID = 77 });
		SharedData.stTeamInfo.listPlayer.Add(new STPlayer { ui64PlayerID = 78 });
		home.RequestReleasePlayer(77);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestReleasePlayer__).Pop(out long released);
		Assert.Equal(77, released);

		Net.Reply(S.__ENUM_FUNCTION_TYPE_ResponseReleasePlayer__, o => o.Push(900).Push(77L));
		Assert.Equal(900, SharedData.stTeamInfo.iDPoint);
		Assert.Equal(new ulong[] { 78 }, SharedData.stTeamInfo.listPlayer.Select(p => p.ui64PlayerID));
	}

	[Fact]
	public void MailboxIsListedAndALetterClaimedThroughTheMessageService()
	{
		TestRun.Start();
		using var server = new ServerSide();
		SHome home = Net.Home(server);
		home.Request((int)SHome.E_REQUEST.MESSAGE);
		var (service, protocol, _) = server.Read();
		Assert.Equal((E_SERVICE.MESSAGE, PM.__ENUM_FUNCTION_TYPE_RequestGetInfoTeamLetterBox__), (service, protocol));

		Net.Reply(E_SERVICE.MESSAGE, SM.__ENUM_FUNCTION_TYPE_ResponseGetInfoTeamLetterBox__, o => o.Block(letters =>
		{
			letters.AddInt(2);
			foreach (int i in new[] { 5, 6 })
				letters.AddInt(i).AddInt(900 + i).AddShort(1).AddString("gift_fund_300_from_FC").AddInt(0).AddShort(0).AddInt(300).AddInt(0)
					.AddUint(1).AddUint(0).AddUint(9).AddByte(0).AddInt(40).AddInt(41).AddString("FC").AddShort(2);
		}));
		Assert.Equal(2, SHome._iMessageCount);

		// HomeMessages' claim button packs a count, then the letter indexes.
		byte[] claim = ServerSide.Bytes(o => o.AddInt(1).AddInt(5));
		home.Request((int)SHome.E_REQUEST.MESSAGE_RECV, claim.Length, claim);
		server.ReadUntil(PM.__ENUM_FUNCTION_TYPE_RequestPopLetterTeamLetterBox2__).Pop(out int _, out byte[] asked);
		new CIn(asked).Pop(out int count).Pop(out int index);
		Assert.Equal((1, 5), (count, index));

		SharedData.stTeamInfo.iFPoint = 1000;
		Net.Reply(E_SERVICE.MESSAGE, SM.__ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox2__, o => o.Block(b => b.AddInt(1).AddInt(5).AddInt(0).AddInt(0).AddInt(300).AddInt(2)));
		Assert.Equal((1300, 2), (SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint));

		Net.Reply(E_SERVICE.MESSAGE, SM.__ENUM_FUNCTION_TYPE_ResponseLetterBoxCount__, o => o.Push(1));
		Assert.Equal(1, SHome._iMessageCount);
	}

	[Fact]
	public void ClaimedCurrencyItemsAreCreditedByTheirShop()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Home(server);
		SharedData.listItems.Add(Rows.Item(91, 91, (int)vstService.E_SHOPKIND.GOLDEN, 50));
		SharedData.listItems.Add(Rows.Item(94, 94, (int)vstService.E_SHOPKIND.PERSPOINTSHOP, 7));
		SharedData.listItems.Add(Rows.Item(31, 31, (int)vstService.E_SHOPKIND.FUND, 999));
		// A claimed item's reply carries its item info after it.
		foreach (int item in new[] { 91, 94, 31 })
			Net.Reply(E_SERVICE.MESSAGE, SM.__ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox2__, o => o.Block(b => b.AddInt(1).AddInt(1).AddInt(0).AddInt(item).AddInt(0).AddInt(0).AddInt(1).AddByte(0)));
		var team = SharedData.stTeamInfo;
		Assert.Equal((50, 7, 0), (team.iGPoint, team.iSocialPoint, team.iFPoint));
	}

	[Fact]
	public void MissionIsReservedThenRewardedThroughTheServer()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Home(server);
		SharedData.abitMission = new BitArray(8);
		SharedData.abitMissionReserve = new BitArray(8);
		SharedData.abitMissionReward = new BitArray(8);
		var missions = new GameObject("HomeMissions").AddComponent<HomeMissions>();
		var sheet = new STMissionSheet { iIndex = 3, iMissionID = 3001, iMissionLevel = 1 };
		var button = Scene.Button(341, new HomeMissions.STMission(3, HomeMissions.E_MISSION_TYPE.NORMAL, sheet, false, false, false));

		missions.OnTouchUp(button, 0, Vector2.zero);
		Assert.True(SharedData.abitMissionReserve[3]);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestReserveQuest__).Pop(out int index).Pop(out int id);
		Assert.Equal((3, 3001), (index, id));

		missions.OnTouchUp(button, 0, Vector2.zero);
		Assert.True(SharedData.abitMissionReward[3]);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestRewardQuest__).Pop(out index).Pop(out id);
		Assert.Equal((3, 3001), (index, id));

		Net.Reply(S.__ENUM_FUNCTION_TYPE_ResponseRewardQuest__, o => o.Push(3).Push(5000).Push(40));
		Assert.Equal((5000, 40), (SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint));
	}

	[Fact]
	public void CompletionNoticesMarkMissionsAndAchievementsAndAnAchievementIsRewarded()
	{
		TestRun.Start();
		using var server = new ServerSide();
		SHome home = Net.Home(server);
		SharedData.abitAchievement = new BitArray(8);
		SharedData.abitAchievementReward = new BitArray(8);
		SharedData.abitMission = new BitArray(8);
		// Index 99 lies past the bit arrays.
		Net.Reply(S.__ENUM_FUNCTION_TYPE_NotifyMissionCompletionInfo__, o => o.Block(b => b.AddShort(2).AddInt(2).AddInt(99)));
		Net.Reply(S.__ENUM_FUNCTION_TYPE_NotifyQuestCompletionInfo__, o => o.Block(b => b.AddShort(2).AddInt(2).AddInt(99)));
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 8).Where(i => SharedData.abitAchievement[i]));
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 8).Where(i => SharedData.abitMission[i]));

		// HomeAchievements' reward button asks with the row's index and achievement id.
		home.Request((int)SHome.E_REQUEST.REWARDMISSION, 2, 7002);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestRewardMission__).Pop(out int index).Pop(out int id);
		Assert.Equal((2, 7002), (index, id));
		Net.Reply(S.__ENUM_FUNCTION_TYPE_ResponseRewardMission__, o => o.Push(2).Push(800).Push(9));
		Assert.Equal((800, 9), (SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint));
	}

	[Fact]
	public void EventInfoPutsSalesAndRatesIntoSharedDataAndAttendanceIsKeptForTheRoot()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Home(server);
		SharedData.listItems.Add(Rows.Item(11, 500, (int)vstService.E_SHOPKIND.FUND));
		SharedData.listItems.Add(Rows.Item(11, 501, (int)vstService.E_SHOPKIND.FUND));
		uint start = 1715342400, end = start + 86400;
		Net.Reply(S.__ENUM_FUNCTION_TYPE_ResponseEventInfo__, k => k.Block(o =>
		{
			o.AddInt(1).AddInt(501).AddInt(500).AddByte(2).AddUint(start).AddUint(end);
			o.AddInt(0);
			o.AddInt(1).AddInt(3).AddInt(40).AddInt(0);
			o.AddInt(0);
			for (int i = 1; i < 7; i++)
				o.AddInt(i * 10);
			o.AddUint(start).AddUint(end);
			o.AddShort(0).AddShort(0).AddShort(0);
			o.AddInt(100).AddInt(5).AddInt(2);
		}));

		STItems origin = SharedData.listItems[0];
		Assert.Equal((1, 2, 501), (origin._iSellType, origin._iSaleTypeSheet, origin._iPriorityItemID));
		Assert.Equal(new T3Time(end).GetDate(true), origin._timeSaleFinish);
		Assert.Equal(40, SharedData.dicFusionRatePoten[3]);
		Assert.Equal(60, SharedData.dicFusionRatePotenPlus[6]);
		Assert.Equal(100, SharedData.stTranscendenceData.iPriceFund);

		Net.Reply(S.__ENUM_FUNCTION_TYPE_NotifyEventAttendanceInfo__, o => o.Push(4));
		Assert.Equal(4, SRoot._iEventAttend);
	}
}
