using System;
using System.Collections.Generic;
using System.Linq;
using Defines;
using UnityEngine;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class CupTests
{
	// The league screen from the home's bottom menu, then one of its cup buttons (5603 the system cups, 5604 the FA
	// cups), its cups listed as the server gives them.
	static SCup Cups(ServerSide server, string button, byte type, Action<COut> cups)
	{
		Game.Home(server);
		Game.Tap("btnLeague 8604");
		return CupList(server, button, type, cups);
	}

	// A cup list from the league page's button.
	static SCup CupList(ServerSide server, string button, byte type, Action<COut> cups)
	{
		TestRun.Until(() => UnityEngine.Object.FindObjectOfType(typeof(SLeague)) is SLeague league && !league._bLockTouch && !T3Loading.IsRun());
		Game.Tap(button);
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestCupInfo__)).Pop(out byte asked);
		Assert.Equal(type, asked);
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseCupInfo__, o => o.Push(type).Block(cups));
		TestRun.Until(() => SCup._this != null && GameObject.Find("ListToday/Scroll").transform.childCount > 0 && !T3Loading.IsRun());
		return SCup._this;
	}

	[Fact]
	public void AnFaCupIsJoinedFromItsCellAndItsFeeLeavesTheFund()
	{
		using var server = new ServerSide();
		SCup cup = Cups(server, "SLeague/btnFaCup 5604", 1, b => b.Push((short)1).FaCup(301, E_CUP_STATE.REGISTRATION, 100));
		Assert.Equal("4", Program.Screen().At("SRoot/SLeague/SCup/L/ListToday/Scroll/Cell1/Body/fontPl1"));

		Game.Tap("Cell1/Body/btnJoin 20000");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestParticipationInCup__)).Pop(out int id).Pop(out int type);
		Assert.Equal((301, (int)E_GAMESTYPE.FACUP), (id, type));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseParticipationInCup__, o => o.Push(301).Push((int)E_GAMESTYPE.FACUP).Push(5).Push(1000));
		TestRun.Until(() => cup._listCup[0].bJoin);
		Assert.Equal((5, Team.FPoint - 1000), (cup._listCup[0].iJOINEDTEAMCOUNT, SharedData.stTeamInfo.iFPoint));
	}

	[Fact]
	public void FaCupsAreListedByStartThenTypeWithoutThoseNotRunningAndOnlyAnOpenOneWithRoundsIsJoined()
	{
		using var server = new ServerSide();
		SCup cup = Cups(server, "SLeague/btnFaCup 5604", 1, b => b.Push((short)4).FaCup(303, E_CUP_STATE.REGISTRATION, 200)
			.FaCup(301, E_CUP_STATE.INPLAY, 100, type: E_GAMESTYPE.GREENCUP).FaCup(304, E_CUP_STATE.NONE, 50).FaCup(302, E_CUP_STATE.REGISTRATION, 100, rounds: 0));
		Assert.Equal(new[] { 302, 301, 303 }, cup._listCup.Select(c => c.iGAMESID));

		// A cup with no rounds and one in play not joined take no tap; the open one is joined.
		Game.Tap("Cell1/Body/btnJoin 20000");
		Game.Tap("Cell2/Body/btnJoin 20000");
		Game.Tap("Cell3/Body/btnJoin 20000");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestParticipationInCup__)).Pop(out int id);
		Assert.Equal(303, id);
	}

	[Fact]
	public void TheSeasonTabListsTheTeamsRunInEachCupAndTheTodayTabGoesBackToTheCups()
	{
		using var server = new ServerSide();
		Cups(server, "SLeague/btnFaCup 5604", 1, b => b.Push((short)1).FaCup(301, E_CUP_STATE.INPLAY, 100, join: true));
		Game.Tap("SCup/btnSeason 10002");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestCupMatchInfo__)).Pop(out byte type);
		Assert.Equal(1, type);

		// Day 3 of cup 301: 3 played, 2 won, 1 on penalties, in the quarter-finals (rank 3: 8 teams).
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseCupMatchInfo__, o => o.Push((byte)1).Block(b => b.Push(1).Push(3).Push(301)
			.Push((short)3).Push((short)2).Push((short)0).Push((short)0).Push((short)5).Push((short)2).Push((short)1).Push((short)0).Push((short)0).Push((short)6).Push((short)3)));
		var screen = ShownTexts.With("Cell0/5font");
		string row = "SRoot/SLeague/SCup/L/ListSeason/Scroll/Cell0/";
		Assert.Equal(new[] { "3Day", "8", "4", "2", "1" }, new[] { "2font", "3cell/font", "4font", "5font", "6font" }.Select(text => screen.At(row + text)));
		Assert.Null(GameObject.Find("SCup/L/ListToday"));

		Game.Tap("SCup/btnToday 10001");
		Assert.Null(GameObject.Find("SCup/L/ListSeason"));
		Assert.NotNull(GameObject.Find("SCup/L/ListToday"));
	}

	[Fact]
	public void ASecondCupListFromTheSameLeaguePageOpensItsSeasonTab()
	{
		using var server = new ServerSide();
		Action<COut> cups = b => b.Push((short)1).FaCup(301, E_CUP_STATE.INPLAY, 100, join: true);
		SCup first = Cups(server, "SLeague/btnFaCup 5604", 1, cups);
		Game.Tap("btnBack 8000");
		TestRun.Until(() => first == null);

		SCup second = CupList(server, "SLeague/btnFaCup 5604", 1, cups);
		Game.Tap("SCup/btnSeason 10002");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestCupMatchInfo__));
		Assert.Same(second.gameObject, GameObject.Find("SeasonBar").transform.parent.gameObject);
	}

	[Fact]
	public void ASystemCupsCellOpensTheBracketOfTheRoundTheCupIsIn()
	{
		using var server = new ServerSide();
		Cups(server, "SLeague/btnCup 5603", 0, b => b.Push((short)1).Push((byte)E_CUP_STATE.INPLAY).Push(3).Push(213).Push((int)E_GAMESTYPE.AMA1LGCUP).Push(0).Push(0)
			.AddString("League Cup").Push(4).Push(100).Push(200).Push(8).Push(8).Push((int)E_GAMESTYPE.AMALG).Push((int)E_GAMESTYPE.AMALG).Push(0).Push(8).Push(new byte[168]));
		Assert.Equal("/16", Program.Screen().At("SRoot/SLeague/SCup/L/ListToday/Scroll/Cell1/Body/fontPl2"));

		Game.Tap("Cell1/Body/btnJoin 20000");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestCupRoundInfo2__)).Pop(out int id).Pop(out int type).Pop(out int round);
		Assert.Equal((213, (int)E_GAMESTYPE.AMA1LGCUP, 3), (id, type, round));

		// Three matches not played yet, two a row of the bracket: the team against League Team 2, then teams 3 to 6.
		Round(server, type, 3, 0, 3);
		TestRun.Until(() => Program.Screen().Any(line => line.EndsWith("/Cell1/L/TeamR/font: League Team 6")) && !T3Loading.IsRun());
		Assert.Contains(Program.Screen(), line => line.EndsWith("/Cell0/L/TeamL/font: " + Team.Name));
		Assert.False(GameObject.Find("disqual").GetComponent<exSprite>().enabled);

		// The round of 16's tab: its four matches; the team, out in the quarter-finals (-3), sees the disqualification
		// marker.
		Game.Tap("SRound/L/16r/btn 11014");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestCupRoundInfo2__)).Pop(out id).Pop(out type).Pop(out round);
		Assert.Equal(4, round);
		Round(server, type, 4, -3, 4);
		TestRun.Until(() => Program.Screen().Any(line => line.EndsWith("/R/TeamR/font: League Team 8")) && !T3Loading.IsRun());
		Assert.True(GameObject.Find("disqual").GetComponent<exSprite>().enabled);
	}

	// A round's matches not played yet, two teams each, as ResponseCupRoundInfo2 carries them after its flag.
	static void Round(ServerSide server, int type, int round, short disqualified, int matches)
	{
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseCupRoundInfo2__, o => o.Push(213).Push(type).Push(round).Block(b =>
		{
			b.Push(disqualified).Push(matches);
			for (int i = 0; i < matches; i++)
			{
				b.Push(213).Push(i + 1).Push(0).Push(type).Push(1).Push(i).Push((short)round);
				for (int team = 2 * i + 1; team <= 2 * i + 2; team++)
					b.Push(0).Push((short)E_NATION.KOREA).Push(team).Push(0).AddString(team == 1 ? Team.Name : "League Team " + team).Push((short)team);
				b.Push((byte)E_RESULT.NONE);
			}
		}));
	}
}

static class CupRows
{
	// An FA cup as ResponseCupInfo lists one (request type 1): its states, rounds, 4 teams in, its id and type, its
	// start, 2 to 8 teams of any league, a fee of 1000, its own group, no rewards, joined or not.
	public static COut FaCup(this COut b, int id, E_CUP_STATE state, int start, int rounds = 3, E_GAMESTYPE type = E_GAMESTYPE.FACUP, bool join = false)
	{
		return b.Push((byte)state).Push((byte)state).Push(rounds).Push(4).Push(1).Push(id).Push((int)type).Push(0).Push(0).AddString("Cup " + id).Push(rounds)
			.Push(start).Push(start + 86400).Push(start).Push(start + 86400).Push(2).Push(8).Push((int)E_GAMESTYPE.AMALG).Push(3).Push((int)E_GAMESTYPE.PROLG).Push(2)
			.Push(1000).Push((short)id).Push(new byte[168]).Push(join);
	}
}
