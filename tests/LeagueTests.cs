using System.Collections.Generic;
using System.Linq;
using Defines;
using UnityEngine;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class LeagueTests
{
	// The schedule screen from the home's bottom menu, its list filled by the schedule the server gives when it
	// announces the league (NotifyGamesType): its matches on the season's first day (the test team's season starts at 0).
	static SSchedule Schedule(ServerSide server, params (int id, uint time, E_GAMESTYPE type, E_RESULT result)[] matches)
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
		return SSchedule._this;
	}

	[Fact]
	public void TheScheduleListsADaysMatchesAndAFinishedOneOpensItsResult()
	{
		using var server = new ServerSide();
		Schedule(server, (12, 7200, E_GAMESTYPE.AMALG, E_RESULT.READY), (11, 3600, E_GAMESTYPE.AMALG, E_RESULT.RESULT));
		// The home's day is 0; the next day's arrow goes to the season's first day, where the matches are.
		Assert.DoesNotContain(Program.Screen(), line => line.Contains("Lions"));
		Game.Tap("SSchedule/btnNext 4032");
		TestRun.Until(() => !T3Loading.IsRun());
		var screen = Program.Screen();
		Assert.Contains("SRoot/SSchedule/_dfontDay: Day 1", screen);
		Assert.Contains("SRoot/SSchedule/_listView/Scroll/SL0/_dfontScore: 2:1", screen);
		// The header shows the match still to play before the finished one.
		Assert.Contains("SRoot/SSchedule/_dfontNextMatchRight: Lions 12", screen);

		Game.Tap("SL0 4001");
		var asked = TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestLeagueMatchResult__));
		asked.Pop(out int game).Pop(out int schedule).Pop(out int type).Pop(out int prev);
		Assert.Equal((7, 11, (int)E_GAMESTYPE.AMALG, 0), (game, schedule, type, prev));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult__, o => o.Push(7).Push(11).Push((int)E_GAMESTYPE.AMALG).Push(0).Block(MatchResult));
		TestRun.Until(() => ScheduleResult._this != null && !T3Loading.IsRun());
		Assert.Contains("SRoot/SSchedule/ScheduleResult/_dfontLeftTeamTopName: T1", Program.Screen());
	}

	static void Row(COut k, int scheduleId, uint time, E_GAMESTYPE type, E_RESULT result)
	{
		k.Push(7).Push(scheduleId).Push(time).Push((int)type).Push(1).Push(0).Push((ushort)1).Push((byte)E_HOMEAWAY.HOME)
			.AddString("Lions " + scheduleId).Push(55u).Push(0).Push(900).Push((short)3).Push((byte)result);
		if (result == E_RESULT.RESULT)
			k.Push((byte)2).Push((byte)1).Push((byte)E_REWARD_ICON.SHOW);
	}

	// Two team blocks (id, name, no formation, zero statistics), their colours and funds, no goals, kicks or players, zero rewards.
	static void MatchResult(COut k)
	{
		for (int team = 1; team <= 2; team++)
			k.Push(team).AddString("T" + team).Push(0).Push(new byte[25]);
		k.Push(new byte[24 + 3 + 22]);
	}

	[Fact]
	public void RankingMatchRequestAndMatchingResultPutTheMatchInTheSchedule()
	{
		TestRun.Start();
		using var server = new ServerSide();
		var net = Net.Connect(server);
		new GameObject("SRank").AddComponent<SRank>();
		SharedData.listSchedule.Add(new STSchedule { iGameID = 7, iScheduleID = 11, lTime = 9000 });

		// What SRank sends from its action button (Request 2).
		net._kProxyCache.RequestRkMatching(E_SERVICE.CACHE);
		Assert.Equal(P.__ENUM_FUNCTION_TYPE_RequestRkMatching__, server.Read().protocol);

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseMatchingResult__, k => Matching(k, E_GAMESTYPE.FRIENDLYLG, 1, 12, 5000));
		TestRun.Until(() => SharedData.listSchedule.Count == 2);

		var m = SharedData.listSchedule[0];
		Assert.Equal((12, E_RESULT.READY, E_GAMESTYPE.FRIENDLYRANKING, "Tigers", 31u, 41, 5), (m.iScheduleID, m.eResult, m.eGameType, m.strTeamName, m.uiTeamID, m.iUserNumber, m.iEmblem));
	}

	[Fact]
	public void MatchingResultsEnterTheScheduleOnceAndFriendliesOnlyFromTheHomeSide()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);
		new GameObject("SRank").AddComponent<SRank>();

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseMatchingResult__, k => Matching(k, E_GAMESTYPE.FRIENDLYLG, 0, 12, 5000));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseMatchingResult__, k => Matching(k, E_GAMESTYPE.FRIENDLYLG, 0, 12, 5000));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseMatchingResult__, k => Matching(k, E_GAMESTYPE.FRIENDLY, 0, 13, 3000));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseMatchingResult__, k => Matching(k, E_GAMESTYPE.FRIENDLY, 1, 14, 4000));
		Net.Settle(server);

		Assert.Equal(new[] { (14, E_GAMESTYPE.FRIENDLY), (12, E_GAMESTYPE.FRIENDLYLG) }, SharedData.listSchedule.Select(x => (x.iScheduleID, x.eGameType)));
	}

	// A matched opponent "Tigers" (team 31, user 41, emblem 5) as the server announces it.
	static void Matching(COut k, E_GAMESTYPE type, byte homeAway, int scheduleId, int time)
	{
		k.Push(homeAway).Push(31).AddString("Tigers").Push(41).Push((short)82).Push(1200).Push(3).Push((short)5).Push((int)type).Push(1).Push(7).Push(scheduleId).Push(time).Push(2);
	}
}
