using System;
using System.Linq;
using Defines;
using UnityEngine;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class MatchViewTests
{
	[Fact]
	public void MatchInfoRequestAndReplyFillTheMatchScreensLineups()
	{
		TestRun.Start();
		using var server = new ServerSide();
		var net = MatchScreen(server);

		// What the match screen asks for the match it shows (SMatch.Request MATCH_INFO).
		net._kProxyCache.RequestMatchInfo2(E_SERVICE.CACHE, 7, 11, (int)E_GAMESTYPE.ROOKIELG);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestMatchInfo2__).Pop(out int gamesId).Pop(out int scheduleId).Pop(out int gamesType);
		Assert.Equal((7, 11, 1), (gamesId, scheduleId, gamesType));

		byte[] info = MatchInfo(0, k => { });
		MatchInfoReply(server, info);
		TestRun.Until(() => SMatch._this._aPlayerL != null);

		var p = SMatch._this._aPlayerL.Single();
		Assert.Equal((9001ul, 4, 4, 1234, 60, 90, 5005, 27, 181), (p.ui64PlayerID, p.iTeamFormatIdx1, p.iTeamFormatIdx2, p.iResID, p.aiAbValues[0], p.iHealth, p.iLicenseNumber, p.iAge, p.iHeight));
		Assert.Empty(SMatch._this._aPlayerR);
		Assert.Equal((vsmMatchFormation.EFmtLocVertical)3, SMatch._this._stFmtL.loc_normal[0].line);
		Assert.Equal((E_MATCHTYPE.PLAY, 7, 11), (SMatch._stMatchInfo.eMatchType, SMatch._stMatchInfo.iGameID, SMatch._stMatchInfo.iScheduleID));
		// The buffer stays for the match engine (MPGame); at home the other team wears uniform 2.
		Assert.Equal(info, MP1._pcMatchInfoBuffers);
		Assert.Equal((4, 9, E_MATCH_RESULT.WIN), (SMatch._this._stOtherTeamInfo.iUniform, SMatch._this._stOtherTeamInfo.iBJ, SMatch._stMatchInfo.ePredictedResult));
	}

	[Fact]
	public void MatchInfoLayoutLevelsAddTheirBlocksAndLevel7KeepsTheEnchantInTheBase()
	{
		TestRun.Start();
		using var server = new ServerSide();
		MatchScreen(server);

		// Level 2: looks, weight, nationality; 5: card grade; 7: team colours (1 + 2) and the player's enchant bytes (3); 8: enchant level.
		Action<COut> blocks = k =>
		{
			k.Push(1).Push((byte)4).Push((byte)5).Push((byte)6).Push(0);
			k.Push(1).Push((byte)70).Push((short)82).Push(0);
			k.Push(1).Push((byte)E_CARDGRADE.E_CARDGRADE_RARE).Push(0);
			k.Push(Fill(24, 1)).Push(Fill(24, 2)).Push(0).Push(Fill(24, 3));
			k.Push(new byte[48]).Push(0);
		};
		MatchInfoReply(server, MatchInfo(7, blocks));
		TestRun.Until(() => SharedData.iReserve == 7);
		var p7 = SMatch._this._aPlayerL[0];
		Assert.Equal((4, 5, 6, 70, 82, E_CARDGRADE.E_CARDGRADE_RARE), (p7.iHairStyle, p7.iHairColor, p7.iRace, p7.iWeight, p7.iNationality, p7.ePlayerCardGrade));
		Assert.Equal((57, 6), (p7.aiAbValues[0], p7.aiAbValuesEnchant[0]));

		MatchInfoReply(server, MatchInfo(8, k => { blocks(k); k.Push(1).Push((byte)2).Push(0); }));
		TestRun.Until(() => SharedData.iReserve == 8);
		var p8 = SMatch._this._aPlayerL[0];
		Assert.Equal((54, 6, 2), (p8.aiAbValues[0], p8.aiAbValuesEnchant[0], p8.iEnchantLevel));
	}

	[Fact]
	public void MatchStartNoticeMarksTheScheduleAndTheShownMatchWithTheOpponent()
	{
		TestRun.Start();
		using var server = new ServerSide();
		MatchScreen(server);
		SMatch._stMatchInfo.iGameID = 7;
		SMatch._stMatchInfo.iScheduleID = 11;
		SharedData.stTeamInfo.iTeamID = 5;
		SharedData.listSchedule.Add(new STSchedule { iGameID = 7, iScheduleID = 11, eResult = E_RESULT.READY });

		server.Send(S.__ENUM_FUNCTION_TYPE_NotifyMatchStart__, k => k.Push(5).Push(31).Push(7).Push(11).Push((int)E_GAMESTYPE.ROOKIELG).Push(4000));
		TestRun.Until(() => SharedData.listSchedule[0].eResult == E_RESULT.PLAY);

		var s = SharedData.listSchedule[0];
		long start = new T3Time(4000).Ticks;
		Assert.Equal((31u, start), (s.uiTeamID, s.timeReal.Ticks));
		Assert.Equal((31, start), (SMatch._stMatchInfo.iTeamID, SMatch._stMatchInfo.timeReal.Ticks));
	}

	// The match screen as SMatch's scene holds it: MP1 (found by name), then SMatch, showing a home match.
	static LoginNet MatchScreen(ServerSide server)
	{
		var net = Net.Connect(server);
		new GameObject("MP1").AddComponent<MP1>();
		new GameObject("SMatch").AddComponent<SMatch>();
		SMatch._stMatchInfo = new SMatch.MatchInfo { eMatchType = E_MATCHTYPE.INFO, eHomeAway = E_HOMEAWAY.HOME };
		return net;
	}

	static void MatchInfoReply(ServerSide server, byte[] info)
	{
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseMatchInfo2__, k =>
			k.Push(7).Push(11).Push((int)E_GAMESTYPE.ROOKIELG).Push(info.Length, info).Push((short)3).Push((short)4).Push((byte)E_MATCH_RESULT.WIN).Push(8).Push(9));
	}

	// The match info buffer as MP1 reads it: header, both teams (the left one's first position on line 3), one left player, no right one, the layout level and its blocks.
	static byte[] MatchInfo(int reserve, Action<COut> blocks)
	{
		var k = new COut();
		k.Push(new byte[7 * 4]);
		k.Push(700).Push(1).Push(3).Push(new byte[1215 - 12]);
		k.Push(650).Push(1).Push(new byte[1215 - 8]);
		k.Push(1).Push(9001ul).Push((byte)0).Push((byte)4).Push(0).Push(new byte[28]).Push(1234).Push(20).Push((byte)E_PLAYER_POS_AB.ST);
		k.Push(Fill(24, 60)).Push((byte)90).Push((byte)100).Push(50).Push(Fill(16, 10)).Push(0).Push(82).Push(3).Push(7).Push(30).Push(5005).Push((byte)27).Push(181);
		k.Push(0).Push(reserve);
		blocks(k);
		return k.ToArray();
	}

	static byte[] Fill(int count, byte value)
	{
		return Enumerable.Repeat(value, count).ToArray();
	}
}
