using System.Collections.Generic;
using System.Linq;
using Defines;
using UnityEngine;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class LeagueTests
{
	[Fact]
	public void LeagueScheduleRequestAndReplyFillTheSharedSchedule()
	{
		TestRun.Start();
		using var server = new ServerSide();
		var net = Net.Connect(server);

		// What SSchedule's Request (E_REQUEST_LEAGUESCHEDULE), SHome and SRoot send for the schedule.
		net._kProxyCache.RequestLeagueSchedule2(E_SERVICE.CACHE);
		var sent = server.Read();
		Assert.Equal((E_SERVICE.CACHE, P.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__), (sent.service, sent.protocol));

		// The server lists the later match first: one still to play, then a finished 2:1 with its reward to collect.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseLeagueSchedule2__, k => k.Block(b =>
		{
			b.Push((byte)3).Push((ushort)2);
			Row(b, 12, 2000, E_RESULT.READY);
			Row(b, 11, 1000, E_RESULT.RESULT);
		}));
		TestRun.Until(() => SharedData.listSchedule.Count == 2);

		var s = SharedData.listSchedule;
		Assert.Equal(new[] { 11, 12 }, s.Select(x => x.iScheduleID));
		Assert.Equal((E_RESULT.RESULT, (byte)2, (byte)1, E_REWARD_ICON.SHOW), (s[0].eResult, s[0].byGoal1, s[0].byGoal2, s[0].eReward));
		Assert.Equal((E_RESULT.READY, E_REWARD_ICON.HIDE, "Lions", 55u, 900), (s[1].eResult, s[1].eReward, s[1].strTeamName, s[1].uiTeamID, s[1].iUserNumber));

		// SSchedule's league tab (SortList) takes the rows through AddSchedule in the shared list's time order.
		var tab = new List<STSchedule>();
		tab.AddSchedule(s.Where(row => row.eGameType == E_GAMESTYPE.ROOKIELG).ToList());
		Assert.Equal(s, tab);
	}

	[Fact]
	public void LeagueTableDerivesDrawsAndPointsAndPutsUnrankedTeamsLast()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);

		// Teams, then their ranks in the same order: 2, none, 1.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseLeagueTable2__, k => k.Block(b =>
		{
			b.Push((ushort)3);
			Team(b, "A", 10, 6, 2, 15, 9);
			Team(b, "B", 3, 0, 3, 1, 8);
			Team(b, "C", 10, 7, 1, 20, 5);
			b.Push((short)2).Push((short)0).Push((short)1);
		}));
		TestRun.Until(() => SharedData.listLeagueTable.Count == 3);

		var t = SharedData.listLeagueTable;
		Assert.Equal(new[] { ("C", 1), ("A", 2), ("B", 100) }, t.Select(x => (x.strTeamName, x.iRank)));
		Assert.Equal((2, 6, 20), ((int)t[1].sDraw, (int)t[1].sGD, (int)t[1].sPts));

		// An empty reply keeps the table shown.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseLeagueTable2__, k => k.Push(0u, new byte[0]));
		Net.Settle(server);
		Assert.Equal(3, SharedData.listLeagueTable.Count);
	}

	[Fact]
	public void MatchResultOfAMatchNotHeldAsksForTheScheduleAgain()
	{
		TestRun.Start();
		using var server = new ServerSide();
		var net = Net.Connect(server);
		SharedData.listSchedule.Add(new STSchedule { iGameID = 7, iScheduleID = 11 });

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult__, k => k.Push(7).Push(12).Push(1).Push(0).Block(MatchResult));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult__, k => k.Push(7).Push(11).Push(1).Push(0).Block(MatchResult));
		Net.Settle(server);
		net._kProxyCache.Ping(E_SERVICE.CACHE);

		// Only the unknown match (schedule 12) makes the game ask again; the next frame is the ping.
		Assert.Equal(P.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__, server.Read().protocol);
		Assert.Equal(P.__ENUM_FUNCTION_TYPE_Ping__, server.Read().protocol);
	}

	static void Row(COut k, int scheduleId, uint time, E_RESULT result)
	{
		k.Push(7).Push(scheduleId).Push(time).Push((int)E_GAMESTYPE.ROOKIELG).Push(1).Push(0).Push((ushort)1).Push((byte)E_HOMEAWAY.HOME)
			.AddString("Lions").Push(55u).Push(0).Push(900).Push((short)3).Push((byte)result);
		if (result == E_RESULT.RESULT)
			k.Push((byte)2).Push((byte)1).Push((byte)E_REWARD_ICON.SHOW);
	}

	static void Team(COut k, string name, short games, short win, short lose, short goals, short conc)
	{
		k.Push(77u).Push(0).Push(500).AddString(name).Push((int)E_GAMESTYPE.ROOKIELG).Push(games).Push(win).Push(lose).Push(goals).Push(conc).Push((short)1);
	}

	// Two team blocks (id, name, no formation, zero statistics), their colours and funds, no goals, kicks or players, zero rewards.
	static void MatchResult(COut k)
	{
		for (int team = 1; team <= 2; team++)
			k.Push(team).AddString("T" + team).Push(0).Push(new byte[25]);
		k.Push(new byte[24 + 3 + 22]);
	}

	// A matched opponent "Tigers" (team 31, user 41, emblem 5) as the server announces it.
	static void Matching(COut k, E_GAMESTYPE type, byte homeAway, int scheduleId, int time)
	{
		k.Push(homeAway).Push(31).AddString("Tigers").Push(41).Push((short)82).Push(1200).Push(3).Push((short)5).Push((int)type).Push(1).Push(7).Push(scheduleId).Push(time).Push(2);
	}
}
