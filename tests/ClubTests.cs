using System;
using System.Collections.Generic;
using System.Linq;
using Defines;
using Xunit;
using Proxy = __CALVAVEX_PROXY__.CCli2Cache;
using Stub = __CALVAVEX_STUB__.CCache2Cli;

public class ClubTests
{
	const int Day = 24 * 60 * 60;

	static byte[] Use(short type, params int[] fields) => fields.Aggregate(new COut().Push(type), (kOut, f) => kOut.Push((short)f)).ToArray();

	[Fact]
	public void UsingABuffWhileOneOfItsKindRunsNamesTheOneItReplacesAndTheReplyStartsIt()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);
		SharedData.PredictedServerTimeInSec = 1000;
		SharedData.listItems.AddRange(new[] { Rows.Item(32, 500, 0, 1, 7 * Day), Rows.Item(32, 501, 0, 1, 7 * Day) });
		var running = new STInven(3, 500, 32, 1, 0, 1, 7, 0, 1000 + 2 * Day, 0, 0, 0, 0);
		var unused = new STInven(4, 501, 32, 1, 0, 0, 7, 0, 0, 0, 0, 0, 0);
		SharedData.listInven.AddRange(new[] { running, unused });
		var screen = Scene.Fill(Scene.Part<ChangeBuffs>("ChangeBuffs"));
		screen._adapter = new ChangeBuffs.EfficedentAdapter();

		screen.OnTweenInComplete(true);
		Assert.Equal(2, SharedData.iBuffFPLeftDay);
		var offer = screen._adapter.GetData().SelectMany(row => row).Single(buff => buff._eBuffType == ChangeBuffs.E_BUFF_TYPE.E_LIST);
		Scene.Logged(() => screen.OnTouchUp(Scene.Button(5912, offer), 0, default));
		Scene.Logged(screen.Action2);

		server.ReadUntil(Proxy.__ENUM_FUNCTION_TYPE_RequestUseItem__).Pop(out short slot).Pop(out int _, out byte[] replaced);
		Assert.Equal((short)4, slot);
		Assert.Equal(BitConverter.GetBytes(3), replaced);

		Net.Reply(Stub.__ENUM_FUNCTION_TYPE_ResponseUseItem__, kOut => kOut.Push((short)4).Block(b => b.Push((short)32).Push((short)3).Push((short)4).Push(1000).Push(1000 + 7 * Day)));

		Assert.Equal(new[] { unused }, SharedData.listInven);
		Assert.Equal((1, 1000, 1000 + 7 * Day), (unused.byIsuse, unused.iItemUseStartDate, unused.iItemUseEndDate));
		Assert.Equal(7, SharedData.iBuffFPLeftDay);
	}

	[Fact]
	public void EmblemAndKitRepliesDressTheTeamInTheOneFromTheNamedSlot()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);
		SharedData.listInven.Add(new STInven(6, 600, 33, 1, 0, 0, 0, 0, 0, 21, 0, 0, 0));
		SharedData.listInven.Add(new STInven(7, 700, 34, 1, 0, 0, 0, 0, 0, 31, 0, 0, 0));
		(SharedData.stTeamInfo.iEmblem, SharedData.stTeamInfo.iUniform) = (20, 30);
		void UseReply(byte[] data) => Net.Reply(Stub.__ENUM_FUNCTION_TYPE_ResponseUseItem__, kOut => kOut.Push((short)0).Push(data.Length, data));

		BaseScene._loginNet.SetScene(Scene.Part<ChangeEmblems>("ChangeEmblems"));
		UseReply(Use(34, 5, 7));
		UseReply(Use(33, 5, 6));
		BaseScene._loginNet.SetScene(Scene.Part<ChangeUniforms>("ChangeUniforms"));
		UseReply(Use(34, 5, 9));
		Assert.Equal((21, 30), (SharedData.stTeamInfo.iEmblem, SharedData.stTeamInfo.iUniform));
		UseReply(Use(34, 5, 7));
		Assert.Equal((21, 31), (SharedData.stTeamInfo.iEmblem, SharedData.stTeamInfo.iUniform));
	}

	[Fact]
	public void TheRecordScreenAsksForTheTotalRecordAndListsItWithLossesAndWinRate()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);
		var screen = Scene.Fill(Scene.Part<SRecordInfo>("SRecordInfo"));
		var rows = new SRecordInfo.EfficedentAdapter();
		Scene.Set(screen, "_adapter", rows);

		screen.OnTweenInComplete(true);

		server.ReadUntil(Proxy.__ENUM_FUNCTION_TYPE_RequestTotalRecordInfo__);
		byte[] records = new COut().Push(0).Push(2)
			.Push((int)E_GAMESTYPE.PROLG).Push(3).Push((short)20).Push((short)11).Push((short)4).Push((short)30).Push((short)12).Push((short)37).Push((short)2)
			.Push((int)E_GAMESTYPE.FACUP).Push(1).Push((short)0).Push((short)0).Push((short)0).Push((short)0).Push((short)0).Push((short)0).Push((short)0).ToArray();
		Net.Reply(Stub.__ENUM_FUNCTION_TYPE_ResponseTotalRecordInfo__, kOut => kOut.Push(records.Length, records));

		var list = rows.GetData();
		Assert.Equal((E_GAMESTYPE.PROLG, 3, 20, 11, 4, 5, 55, 30, 12, 37, 2), (list[0].eGameType, list[0].iGameLevel, list[0].iTotalGames, list[0].iTotalWin, list[0].iTotalDraw,
			list[0].iTotalLose, list[0].iTotalRate, list[0].iTotalGoal, list[0].iTotalConc, list[0].iTotalPoint, list[0].iTotalSeasonCount));
		Assert.Equal((E_GAMESTYPE.FACUP, 0, 0), (list[1].eGameType, list[1].iTotalLose, list[1].iTotalRate));
	}

	[Fact]
	public void TeamHistoryIsListedNewestSeasonAndWeekFirstAndTheNewestIsSummed()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);
		(SharedData.iUserNumber, SharedData.iTeamID) = (12, 34);
		var screen = SResultInfo._this = Scene.Fill(Scene.Part<SResultInfo>("SResultInfo"));
		Scene.Fill(screen._scrRegularRank);
		var rows = new SResultInfo.EfficedentAdapter();
		Scene.Set(screen, "_adapter", rows);
		Scene.Set(screen, "_listOtherTeamHistoryTemp", new List<STTeamHistory>());

		screen.OnTweenInComplete(true);

		server.ReadUntil(Proxy.__ENUM_FUNCTION_TYPE_RequestOtherTeamHistory__).Pop(out int user).Pop(out int team);
		Assert.Equal((12, 34), (user, team));
		var history = new COut().Push(3);
		foreach (var (year, week) in new[] { (2013, 9), (2014, 3), (2014, 5) })
			history.Push((short)year).Push((short)week).Push((int)E_GAMESTYPE.PROLG).Push(1).Push((byte)0).Push(1).Push(0).Push(0)
				.Push((short)week).Push((short)1).Push((short)2).Push(3f).Push((short)7).Push((short)4);
		byte[] data = history.ToArray();
		Net.Reply(Stub.__ENUM_FUNCTION_TYPE_ResponseOtherTeamHistory__, kOut => kOut.Push(12).Push(34).Push(data.Length, data));

		var list = rows.GetData();
		Assert.Equal(new[] { (2014, 5, 0), (2014, 3, 1), (2013, 9, 2) }, list.Take(3).Select(h => ((int)h.sSeasonYear, (int)h.sSeasonWeek, h.iIndex)));
		Assert.Equal(12, list.Count);
		Assert.All(list.Skip(3), Assert.Null);
		Assert.Equal(("14-5 SEASON", "5", "3"), (screen._dfontTSeason.text, screen._dfontBWin.text, screen._dfontBGD.text));
	}
}
