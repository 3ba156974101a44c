// Part of the stand-in for the game's server: what the home screen asks for first (SHome.Request(HOME)), the team's
// players, its base info, its schedule and its inventory.
using System;
using System.Collections.Generic;
using Defines;

sealed partial class Team
{
	// The league a new team plays in, and the season's place.
	public E_GAMESTYPE eGameType = E_GAMESTYPE.AMALG;
	public int iGameLevel = 1;
	public int iSeasonYear = 1;
	public int iSeasonWeek = 1;
	// The season's first day: the team's making.
	public int iSeasonStart = GameServer.Now();
	// Mission, achievement and tutorial flags, one bit each (BitArray order: byte 0 holds bits 0 to 7).
	public byte[] abyMission = new byte[64];
	public byte[] abyAchievement = new byte[64];
	public byte[] abyMissionReward = new byte[64];
	public byte[] abyAchievementReward = new byte[64];
	public byte[] abyMissionReserve = new byte[64];
	public byte[] abyTutorialReserve = new byte[64];
	public byte[] abyTutorial = new byte[64];
	public byte[] abyTutorialReward = new byte[64];
	public short[] asTeamColor = new short[4];
	public string strTeamNameChange = string.Empty;
	// The inventory: the game's own records (ResponseInven's slot, item, type, count, dates, use, param 1).
	public List<STInven> listInven = new List<STInven>();
	// The season's matches, as the game's own records; empty until a match is made.
	public List<STSchedule> listSchedule = new List<STSchedule>();
}

static partial class GameServer
{
	// The team of the account logged in on this connection; null before team creation.
	static Team TeamOf(Session s)
	{
		return s.account == null ? null : s.account.team;
	}

	/// <summary>Every player of the team (the list type 3 asks for, with their details).</summary>
	static string RequestPlayersInfo2(Session s, CIn kIn)
	{
		return PlayersInfo(s, kIn, "ResponsePlayersInfo2");
	}

	static string PlayersInfo(Session s, CIn kIn, string strReply)
	{
		byte byType;
		int iRevisionA, iRevisionB;
		kIn.Pop(out byType).Pop(out iRevisionA).Pop(out iRevisionB);
		Team team = TeamOf(s);
		if (team == null)
			return "type " + byType + ": no team, left unanswered";
		s.Reply(strReply, o => o.Push(byType).Push(iRevisionA).Push(iRevisionB).Push((short)team.listPlayer.Count).Block(b =>
		{
			foreach (STPlayer p in team.listPlayer)
				b.Player(p);
		}), team.listPlayer.Count + " players");
		return "type " + byType;
	}

	static string RequestTeamBaseInfo2(Session s, CIn kIn)
	{
		return TeamBaseInfo(s, kIn, "ResponseTeamBaseInfo2");
	}

	static string TeamBaseInfo(Session s, CIn kIn, string strReply)
	{
		int iRevision;
		kIn.Pop(out iRevision);
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		s.Reply(strReply, o => o.Push(iRevision).Block(b =>
		{
			b.Push(0).Push(t.iSeasonYear).Push(t.iSeasonWeek).Push(t.iSeasonYear).Push(t.iSeasonStart).Push(DayOfSeason(t)).Push(t.iTeamID).Push(t.iTeamID).Text(t.strName)
				.Push(t.sNation).Push((byte)0).Push((int)t.eGameType).Push(t.iGameLevel).Push(0).Push(t.iFamePoint).Push(t.iFPoint).Push(t.iSalaryCap).Push(t.iDPoint)
				.Push(t.sMaxPlayerCount).Push(t.iMaxInvenSlotCount).Bytes(t.abyFormation1).Bytes(t.abyFormation2).Push(t.sUniform).Push(t.sEmblem)
				.Bytes(t.abyMission).Bytes(t.abyAchievement);
			foreach (short sColor in t.asTeamColor)
				b.Push(sColor);
			b.Bytes(t.abyMissionReward).Bytes(t.abyAchievementReward).Bytes(t.abyMissionReserve).Push(t.iSocialPoint).Push((byte)0)
				.Bytes(t.abyTutorialReserve).Bytes(t.abyTutorial).Bytes(t.abyTutorialReward).Push(t.iGPoint).Text(t.strTeamNameChange).Push(0);
		}), "team " + t.strName + ", fund " + t.iFPoint + ", points " + t.iDPoint + ", " + t.eGameType + " " + t.iGameLevel);
		return "revision " + iRevision;
	}

	// Today's day of the season, the first being 1, in days as the game counts them (T3Time.GetTotalDayUTC: UTC+9), by
	// which the schedule shows a day's matches.
	static int DayOfSeason(Team t)
	{
		return (Now() + 32400) / 86400 - (t.iSeasonStart + 32400) / 86400 + 1;
	}

	static string RequestInven(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		s.Reply("ResponseInven", o => o.Block(b =>
		{
			b.Push((short)t.listInven.Count);
			foreach (STInven i in t.listInven)
				b.Inven(i);
		}), t.listInven.Count + " items");
		return string.Empty;
	}

	/// <summary>The season's schedule: the team's matches, as LoginNet.ResponseLeagueSchedule2 reads them.</summary>
	static string RequestLeagueSchedule2(Session s, CIn kIn)
	{
		return LeagueSchedule(s, "ResponseLeagueSchedule2");
	}

	static string LeagueSchedule(Session s, string strReply)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		s.Reply(strReply, o => o.Block(b => ScheduleRows(b, t.listSchedule)), t.listSchedule.Count + " matches");
		return string.Empty;
	}
}
