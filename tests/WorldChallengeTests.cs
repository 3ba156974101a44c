using System;
using System.Linq;
using Defines;
using UnityEngine;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

/// <summary>
/// The world challenge from the home: the league page's world challenge button, the levels and their continents
/// (SWChallenge), a continent's nations' teams (SWCContinent) and a stage's match.
/// </summary>
public class WorldChallengeTests
{
	const int TIME = 1700000000;

	// A list as the world challenge's replies carry one in a block: its length first, then its rows.
	static Action<COut> Rows(Action<COut> rows)
	{
		byte[] aby = ServerSide.Bytes(rows);
		return b => b.Push(aby.Length + 4).Push(aby);
	}

	// The league page's world challenge button (tag 8609, which the main menu switches on): its one level (NORMAL, open
	// to a team of that league type and level, its clear bits) and that level's continents answered (one and the
	// hidden stage's, as given, their clear bits by continent id).
	static void Challenge(ServerSide server, E_GAMESTYPE type, int level, byte levelsClear, Action<COut> continents, byte continentsClear)
	{
		Game.Home(server);
		Game.Tap("SMainMenu/btnLeague 8604");
		Open(server, type, level, levelsClear, continents, continentsClear);
	}

	// From the league page.
	static void Open(ServerSide server, E_GAMESTYPE type, int level, byte levelsClear, Action<COut> continents, byte continentsClear)
	{
		TestRun.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(SLeague)).Length > 0 && !T3Loading.IsRun());
		Game.Tap("SLeague/btnWChallenge 8609");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestWcLevelInfo__));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseWcLevelInfo__, o => o.Push(0)
			.Block(Rows(b => b.Push(1).Push(1).Push(0).Push((int)type).Push(level).Push(1).Push((byte)E_WC_HIDDEN.NONE))).Push(1, new[] { levelsClear }));
		int asked = TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestWcContinentInfo__)).ReadInt();
		Assert.Equal(1, asked);
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseWcContinentInfo__, o => o.Push(0).Push(1).Block(Rows(continents)).Push(1, new[] { continentsClear }));
		TestRun.Until(() => SWChallenge._this != null && SWChallenge._this._dicContinent.Count == 2 && Program.Screen().Any(t => t.EndsWith("_listFonts4: World Challenge")));
	}

	// The open challenge's first continent chosen: its nation's team (challenge index 0, team 31, user 41) answered,
	// its stage's popup and go button: the match asked for.
	static int Go(ServerSide server)
	{
		Challenge(server, E_GAMESTYPE.ROOKIELG, 1, 0, b => b.Push(2).Push(1).Push(0).Push(0).Push(1).Push(2).Push(0).Push(0).Push(1), 0);
		Game.Tap("SWChallenge/_listLevelBtn0 5000");
		Game.Tap("SWChallenge/_listContinentBtn0/_button 5010");
		int continent = TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestWcTeamInfo__)).ReadInt();
		Assert.Equal(1, continent);
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseWcTeamInfo__, o => o.Push(0).Push(1).Block(Rows(b => b.Push(1).Push(31).Push(41).AddString("Nation 1").Push((short)3)
			.Push((short)1).Push(0).Push(0).Push(1).Push(1).Push(0).Push(0).Push((short)500).Push((short)5))).Push(1, new byte[1]));
		Assert.Equal("Asia", ShownTexts.With("SWChallengeAsia/_fontTitle").At("SRoot/SWChallenge/SWChallengeAsia/_fontTitle"));
		TestRun.Until(() => !T3Loading.IsRun());
		Game.Tap("SWChallengeAsia/_listStages0/_button 5200");
		TestRun.Until(() => TourPopup._this != null);
		// Its go button: the continent's back closes the popup, and the stage's match is asked for.
		Game.Tap("TourPopup/btnGo 9702");
		return TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestWcMatching__)).ReadInt();
	}

	static void Match(ServerSide server)
	{
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseWcMatch__, o => o.Push(5).Push(31).Push(0).Push(1).Push(0).Push(1).Push(405).Push(21).Push((int)E_GAMESTYPE.WORLDCHALLENGE).Push(TIME));
	}

	[Fact]
	public void AContinentsOpenStageIsMatchedAndTheMatchEntersTheSchedule()
	{
		using var server = new ServerSide();
		Assert.Equal(0, Go(server));

		Match(server);
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestInven__));
		var m = SharedData.listSchedule.Single();
		Assert.Equal((21, E_GAMESTYPE.WORLDCHALLENGE, "Nation 1", 31u, 41, E_HOMEAWAY.AWAY), (m.iScheduleID, m.eGameType, m.strTeamName, m.uiTeamID, m.iUserNumber, m.eHomeAway));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseInven__, o => o.Block(b => b.Push((short)0)));
		TestRun.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(SSchedule)).Length > 0 && SWChallenge._this == null);
	}

	[Fact]
	public void AMatchAnsweredAfterTheChallengeIsLeftAsksForTheSchedule()
	{
		using var server = new ServerSide();
		Go(server);
		// Before the server answers, back from the continent, then from the challenge.
		TestRun.Until(() => TourPopup._this == null && !T3Loading.IsRun());
		Game.Tap("SMainMenu/btnBackScene 8000");
		TestRun.Until(() => SWCContinent._this == null && !T3Loading.IsRun());
		Game.Tap("SMainMenu/btnBackScene 8000");
		TestRun.Until(() => SWChallenge._this == null);

		Match(server);
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__));
		Assert.Empty(SharedData.listSchedule);
	}

	[Fact]
	public void ClearFlagsGoByTheLevelsPlaceAndTheContinentsId()
	{
		using var server = new ServerSide();
		// The hidden stage's continent (2) comes first; bit 0 clears continent 1 though none of its teams is counted.
		Challenge(server, E_GAMESTYPE.ROOKIELG, 1, 1, b => b.Push(2).Push(2).Push(0).Push(0).Push(1).Push(1).Push(0).Push(0).Push(1), 1);
		Assert.Equal((true, false, 1), (SWChallenge._this._dicContinent[1].bClear, SWChallenge._this._dicContinent[2].bClear, SWChallenge._this._dicContinent[1].iIndex));
		// Continent 1's button shows it all cleared (no progress ring); the cleared level's effect is played, once.
		Assert.Null(GameObject.Find("SWChallenge/_listContinentBtn0/_Circle"));
		Assert.Equal(1, PlayerPrefs.GetInt("CELAR1"));
	}

	[Fact]
	public void ALevelForATeamHigherInItsLeagueKeepsItsContinentsLocked()
	{
		using var server = new ServerSide();
		// The team plays at level 1 of the amateur league; this level takes level 0 at most.
		Action<COut> continents = b => b.Push(2).Push(1).Push(0).Push(0).Push(1).Push(2).Push(0).Push(0).Push(1);
		Challenge(server, E_GAMESTYPE.AMALG, 0, 0, continents, 0);
		Assert.NotNull(GameObject.Find("SWChallenge/_listLevelBtn0/sprLock"));
		Assert.NotNull(GameObject.Find("SWChallenge/_listContinentBtn0/_sprLock"));
		Assert.Null(GameObject.Find("SWChallenge/_listContinentBtn0/_sprBack"));

		// Opened again, with that locked level kept from this visit: it opens at it.
		TestRun.Until(() => !T3Loading.IsRun());
		Game.Tap("SMainMenu/btnBackScene 8000");
		TestRun.Until(() => SWChallenge._this == null);
		Open(server, E_GAMESTYPE.AMALG, 0, 0, continents, 0);
	}
}
