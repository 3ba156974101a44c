using System.Collections.Generic;
using System.Linq;
using Defines;
using UnityEngine;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class CupTests
{
	[Fact]
	public void JoiningACupSendsItsIdsAndTheReplyMarksItJoined()
	{
		TestRun.Start();
		using var server = new ServerSide();
		var net = Net.Connect(server);
		SCup._eCupType = E_CUP_TYPE.FA;
		var cup = new GameObject("SCup").AddComponent<SCup>();
		TestRun.Frames(1);
		// The FA cup the screen lists (CupToday fills _listCup from ResponseCupInfo), open for registration.
		cup._listCup = new List<STCupInfo> { new STCupInfo { iGAMESID = 301, eGAMESTYPE = E_GAMESTYPE.FACUP, eRealState = E_CUP_STATE.REGISTRATION, iJOINEDTEAMCOUNT = 4 } };

		// What SCup sends when that cup is tapped (PARTICIPATION_IN_CUP).
		net._kProxyCache.RequestParticipationInCup(E_SERVICE.CACHE, 301, (int)E_GAMESTYPE.FACUP);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestParticipationInCup__).Pop(out int gamesId).Pop(out int gamesType);
		Assert.Equal((301, 141), (gamesId, gamesType));

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseParticipationInCup__, k => k.Push(301).Push(141).Push(5).Push(100));
		TestRun.Until(() => cup._listCup[0].bJoin);
		Assert.Equal(5, cup._listCup[0].iJOINEDTEAMCOUNT);
	}

	[Fact]
	public void CupsAreListedByStartDateThenByGameType()
	{
		// ResponseCupInfo sorts the cups it hands to SCup with STCupInfo's own order.
		var cups = new List<STCupInfo>
		{
			new STCupInfo { iGAMESID = 1, iSTARTDATE = 200, eGAMESTYPE = E_GAMESTYPE.GREENCUP },
			new STCupInfo { iGAMESID = 2, iSTARTDATE = 100, eGAMESTYPE = E_GAMESTYPE.REDCUP },
			new STCupInfo { iGAMESID = 3, iSTARTDATE = 200, eGAMESTYPE = E_GAMESTYPE.FACUP },
		};
		cups.Sort();
		Assert.Equal(new[] { 2, 3, 1 }, cups.Select(c => c.iGAMESID));
	}

	[Fact]
	public void WorldChallengeContinentsArriveWithTheirClearFlags()
	{
		TestRun.Start();
		using var server = new ServerSide();
		var net = Net.Connect(server);
		var wc = new GameObject("SWChallenge").AddComponent<SWChallenge>();

		// What SWChallenge asks for a level's continents (E_REQUEST_WC_CONTINENT_INFO).
		net._kProxyCache.RequestWcContinentInfo(E_SERVICE.CACHE, 2);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestWcContinentInfo__).Pop(out int level);
		Assert.Equal(2, level);

		// Continents 1 and 3; clear bits go by continent id - 1, and only bit 2 is set.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseWcContinentInfo__, k =>
		{
			k.Push(0).Push(2);
			k.Block(b => b.Push(0).Push(2).Push(1).Push(900).Push(2).Push(5).Push(3).Push(901).Push(5).Push(5));
			k.Push(1, new byte[] { 0b100 });
		});
		TestRun.Until(() => wc._dicContinent.Count == 2);

		Assert.Equal((false, 900, 2), (wc._dicContinent[1].bClear, wc._dicContinent[1].iRewardItemId, wc._dicContinent[1].iClearCount));
		Assert.Equal((true, 1), (wc._dicContinent[3].bClear, wc._dicContinent[3].iIndex));
	}

	[Fact]
	public void WorldChallengeMatchWithNoChallengeScreenAsksForTheSchedule()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseWcMatch__, k => k.Push(5).Push(31).Push(3).Push(1).Push(2).Push(1).Push(7).Push(12).Push((int)E_GAMESTYPE.WORLDCHALLENGE).Push(4000));
		Net.Settle(server);

		Assert.Equal(P.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__, server.Read().protocol);
	}
}
