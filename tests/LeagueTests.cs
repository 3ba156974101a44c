using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Defines;
using UnityEngine;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class LeagueTests
{
	// The schedule screen from the home's bottom menu, its list filled by the schedule the server gives when it
	// announces the league (NotifyGamesType): its matches on the season's first day (the test team's season starts at 0).
	internal static void Schedule(ServerSide server, params (int id, uint time, E_GAMESTYPE type, E_RESULT result)[] matches)
	{
		Game.Home(server);
		Game.Tap("btnSchedule 8603");
		TestRun.Until(() => SSchedule._this != null && !T3Loading.IsRun());
		server.Send(S.__ENUM_FUNCTION_TYPE_NotifyGamesType__, o => o.Block(b => b.Push((int)E_GAMESTYPE.AMALG)));
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseLeagueSchedule2__, o => o.Block(b =>
		{
			b.Push((byte)0).Push((ushort)matches.Length);
			foreach (var m in matches)
				Row(b, m.id, m.time, m.type, m.result);
		}));
		TestRun.Until(() => SharedData.listSchedule.Count == matches.Length && !T3Loading.IsRun());
	}

	[Fact]
	public void TheScheduleListsADaysMatchesAndAFinishedOneOpensItsResult()
	{
		using var server = new ServerSide();
		Schedule(server, (12, 7200, E_GAMESTYPE.AMALG, E_RESULT.READY), (11, 3600, E_GAMESTYPE.AMALG, E_RESULT.RESULT));
		// The home's day is 0; the next day's arrow goes to the season's first day, where the matches are.
		Assert.Empty(Rows());
		Game.Tap("SSchedule/btnNextDay 4032");
		var screen = ShownTexts.With("SL0/_dfontScore");
		Assert.Equal(("Day 1", "2:1"), (screen.At("SRoot/SSchedule/_dfontDay"), screen.At("SRoot/SSchedule/_listView/Scroll/SL0/_dfontScore")));
		Assert.Equal(new[] { "Lions 11", "Lions 12" }, Rows());
		// The header shows the match still to play before the finished one, its button shown again after the
		// day without a match hid it.
		Assert.Equal("Lions 12", screen.At("SRoot/SSchedule/_dfontNextMatchRight"));
		Assert.Equal(Vector3.one, SSchedule._this._btnNextMatchResult.transform.localScale);

		Game.Tap("SL0 4001");
		var asked = TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestLeagueMatchResult__));
		asked.Pop(out int game).Pop(out int schedule).Pop(out int type).Pop(out int prev);
		Assert.Equal((7, 11, (int)E_GAMESTYPE.AMALG, 0), (game, schedule, type, prev));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult__, o => o.Push(7).Push(11).Push((int)E_GAMESTYPE.AMALG).Push(0).Block(MatchResult));
		TestRun.Until(() => ScheduleResult._this != null && !T3Loading.IsRun());
		Assert.Equal("T1", ShownTexts.With("_dfontLeftTeamTopName").At("SRoot/SSchedule/ScheduleResult/_dfontLeftTeamTopName"));
		// Its reward is no longer offered on the row: the result, showing none paid, asks for it.
		Assert.Equal(E_REWARD_ICON.HIDE, SharedData.listSchedule.Single(m => m.iScheduleID == 11).eReward);
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestMatchReward__)).Pop(out game).Pop(out schedule);
		Assert.Equal((7, 11), (game, schedule));
	}

	[Fact]
	public void TheScheduleShowsOneCompetitionByItsTabAndOneDayOfTheSeasonAtATime()
	{
		using var server = new ServerSide();
		Schedule(server, (11, 3600, E_GAMESTYPE.AMALG, E_RESULT.RESULT), (12, 7200, E_GAMESTYPE.AMA1LGCUP, E_RESULT.READY), (13, 86400 + 3600, E_GAMESTYPE.AMALG, E_RESULT.READY));
		Game.Tap("SSchedule/btnNextDay 4032");
		Assert.Equal(new[] { "Lions 11", "Lions 12" }, Rows());
		// The sort buttons stand in reverse order of their tabs: the cup tab's is the third.
		Game.Tap("SSchedule/_listSort2 4024");
		Assert.Equal(new[] { "Lions 12" }, Rows());
		Game.Tap("SSchedule/_listSort4 4022");
		Assert.Equal(new[] { "Lions 11" }, Rows());

		// The days go no further than the last match's and no earlier than the first.
		Game.Tap("SSchedule/btnNextDay 4032");
		Game.Tap("SSchedule/btnNextDay 4032");
		Assert.Equal(new[] { "Lions 13" }, Rows());
		Assert.Equal("Day 2", Program.Screen().At("SRoot/SSchedule/_dfontDay"));
		Game.Tap("SSchedule/btnPrevDay 4031");
		Game.Tap("SSchedule/btnPrevDay 4031");
		Assert.Equal(new[] { "Lions 11" }, Rows());
		Assert.Equal("Day 1", Program.Screen().At("SRoot/SSchedule/_dfontDay"));
	}

	[Fact]
	public void AResultForAMatchTheScheduleDoesNotHoldAsksForTheScheduleAgain()
	{
		using var server = new ServerSide();
		Schedule(server, (11, 3600, E_GAMESTYPE.AMALG, E_RESULT.RESULT));
		Game.Tap("SSchedule/btnNextDay 4032");
		ShownTexts.With("SL0/_dfontScore");
		Game.Tap("SL0 4001");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestLeagueMatchResult__));

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult__, o => o.Push(7).Push(99).Push((int)E_GAMESTYPE.AMALG).Push(0).Block(MatchResult));
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__));
		// The result is shown all the same; the tapped match keeps its reward.
		TestRun.Until(() => ScheduleResult._this != null);
		Assert.Equal(E_REWARD_ICON.SHOW, SharedData.listSchedule.Single().eReward);
	}

	[Fact]
	public void TheLeagueTableRanksItsTeamsWithDrawsAndPointsMarksWhoGoesUpOrDownAndARowAsksForItsTeam()
	{
		using var server = new ServerSide();
		Game.Home(server);
		Game.Tap("btnLeague 8604");
		TestRun.Until(() => Object.FindObjectOfType(typeof(SLeague)) is SLeague league && !league._bLockTouch && !T3Loading.IsRun());
		Game.Tap("SLeague/btnRegular 5601");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestLeagueTable2__));

		// Teams, then their ranks in the same order: 2, none (the test team), 1.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseLeagueTable2__, k => k.Block(b =>
		{
			b.Push((ushort)3);
			TableRow(b, "A", 41, 77, 10, 6, 2, 15, 9);
			TableRow(b, Team.Name, 1, 1, 3, 0, 3, 1, 8);
			TableRow(b, "C", 0, 78, 10, 7, 1, 20, 5);
			b.Push((short)2).Push((short)0).Push((short)1);
		}));
		var screen = ShownTexts.With("RegularList2/_dfontTeamName");
		string row = "SRoot/SLeague/SRegular/_listView/Scroll/RegularList1/";
		Assert.Equal(new[] { "2", "A", "2", "6", "20" }, new[] { "_dfontRank", "_dfontTeamName", "_dfontDraw", "_dfontGD", "_dfontPTS" }.Select(text => screen.At(row + text)));
		// The test team, unranked, comes last; the summary shows it with no rank and its own figures.
		Assert.Equal(new[] { "C", "A", Team.Name }, SharedData.listLeagueTable.Take(3).Select(t => t.strTeamName));
		Assert.Equal(("sc530", "-7"), (screen.At("SRoot/SLeague/SRegular/_scrRegularRank/_dfontRank"), screen.At("SRoot/SLeague/SRegular/_dfontInfoSub1GD")));
		// The amateur league's first level sends its top two up and its bottom two down; the table is padded to 11 rows.
		Assert.Equal(new[] { 1, 1, -1 }, SharedData.listLeagueTable.Take(3).Select(t => t.iUpDown));
		Assert.Equal(11, SharedData.listLeagueTable.Count);

		// A padding row asks for nothing and leaves the rows tappable.
		Game.Tap("RegularList3 25");
		Game.Tap("RegularList1 25");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestOtherTeamInfo2__)).Pop(out int user).Pop(out int team);
		Assert.Equal((41, 77), (user, team));
	}

	// The opponents' names in the schedule's rows, in their order (the rows padding the list show none).
	static string[] Rows()
	{
		TestRun.Frames(5);
		return Program.Screen().Select(line => Regex.Match(line, @"^SRoot/SSchedule/_listView/Scroll/SL(\d+)/_dfontTeamName: (.+)$")).Where(m => m.Success)
			.OrderBy(m => int.Parse(m.Groups[1].Value)).Select(m => m.Groups[2].Value).ToArray();
	}

	static void TableRow(COut k, string name, int user, uint team, short games, short win, short lose, short goals, short conc)
	{
		k.Push(team).Push(0).Push(user).AddString(name).Push((int)E_GAMESTYPE.AMALG).Push(games).Push(win).Push(lose).Push(goals).Push(conc).Push((short)1);
	}

	static void Row(COut k, int scheduleId, uint time, E_GAMESTYPE type, E_RESULT result)
	{
		k.Push(7).Push(scheduleId).Push(time).Push((int)type).Push(1).Push(0).Push((ushort)1).Push((byte)E_HOMEAWAY.HOME)
			.AddString("Lions " + scheduleId).Push(55u).Push(0).Push(900).Push((short)3).Push((byte)result);
		if (result == E_RESULT.RESULT)
			k.Push((byte)2).Push((byte)1).Push((byte)E_REWARD_ICON.SHOW);
	}

	// Two team blocks (id, name, no formation, zero statistics), their colours and funds, no goals, kicks or players, zero rewards.
	internal static void MatchResult(COut k)
	{
		for (int team = 1; team <= 2; team++)
			k.Push(team).AddString("T" + team).Push(0).Push(new byte[25]);
		k.Push(new byte[24 + 3 + 22]);
	}
}
