// Part of the stand-in for the game's server: the matches (SRank's ranking matches and tables, the players' ranks and
// best eleven, the world tour (STour), the world challenge (SWChallenge), and the match screens' match info, reward and
// skip). The server plays no football: a match made by matching starts at once, its match info holds both lineups and
// a 0:0 score, and a match skipped, or played to its end on the match screen, ends as that draw.
using System;
using System.Collections.Generic;
using System.Linq;
using Defines;
using static vsmMatchFormation;

sealed partial class Team
{
	// The world tour's stages won (bit n: stage n + 1) and the world challenge's teams beaten (bit n: challenge
	// index n), as the replies' bit arrays give them.
	public byte[] abyWorldTourWon = new byte[2];
	public byte[] abyWorldChallengeWon = new byte[(WC_LEVELS * WC_CONTINENTS * WC_NATIONS + 7) / 8];

	// As many as the world challenge's screens hold: one level (NORMAL), two continents a level (a continent and the
	// hidden stage's, the last), one nation's team a continent. The game numbers a level's continents by how many
	// continent buttons it holds, and takes no more levels or teams than it has buttons.
	public const int WC_LEVELS = 1;
	public const int WC_CONTINENTS = 2;
	public const int WC_NATIONS = 1;
}

static partial class GameServer
{
	// The world tour's 15 stages, each an opponent of the server's own (SLeague's fifth button).
	const int WT_STAGES = 15;
	// Ids of the server's own opponents: the ranking rival, the world tour's teams, the world challenge's teams.
	const int RIVAL_TEAM_ID = 900000;
	const int WT_TEAM_ID = 910000;
	const int WC_TEAM_ID = 920000;
	// A rival's player ids are the team's own ones moved up by this, so the two lineups stay apart.
	const ulong RIVAL_PLAYER_ID = 1000000;
	// SRank's rank types: 0 none matched yet (the start button), 2 a match made (its schedule's button).
	const byte RANK_NONE = 0;
	const byte RANK_MATCHED = 2;

	static int _iLastScheduleID = 1000;

	/// <summary>
	/// A match made by matching: put in the team's schedule as the game's own record, started at once
	/// (NotifyMatchStart, as the server sends it when a match's time comes), the team at home.
	/// </summary>
	static STSchedule NewMatch(Session s, Team t, E_GAMESTYPE eType, int iLevel, string strOpponent, int iOpponentID, short sEmblem)
	{
		STSchedule m = new STSchedule();
		m.iGameID = (int)eType;
		m.iScheduleID = ++_iLastScheduleID;
		m.lTime = Now();
		m.eGameType = eType;
		m.iGameLevel = iLevel;
		m.eHomeAway = E_HOMEAWAY.HOME;
		m.strTeamName = strOpponent;
		m.uiTeamID = (uint)iOpponentID;
		m.iUserNumber = iOpponentID;
		m.iEmblem = sEmblem;
		m.eResult = E_RESULT.PLAY;
		m.eReward = E_REWARD_ICON.HIDE;
		t.listSchedule.Add(m);
		return m;
	}

	static void NotifyMatchStart(Session s, Team t, STSchedule m)
	{
		s.Reply("NotifyMatchStart", o => o.Push(t.iTeamID).Push((int)m.uiTeamID).Push(m.iGameID).Push(m.iScheduleID).Push((int)m.eGameType).Push((int)m.lTime),
			"match " + m.iGameID + "/" + m.iScheduleID + " started");
	}

	static STSchedule FindMatch(Team t, int iGamesId, int iScheduleId)
	{
		return t.listSchedule.Find(m => m.iGameID == iGamesId && m.iScheduleID == iScheduleId);
	}

	// ---- SRank: the ranking table and the ranking match ----

	/// <summary>
	/// A rank record as LoginNet.ResponseLeagueRankingInfo reads one; STRankTable takes its points (none) as the rank
	/// shown and its two ratings as the row's user and team, which the row's tap asks for.
	/// </summary>
	static COut RankRecord(COut o, Team t, int iRank)
	{
		return o.Push(iRank).Push(t.iTeamID).Push(0).Push(t.iTeamID).Push(0).Push((uint)t.iTeamID).Push((uint)t.iTeamID).Text(t.strName)
			.Push((int)E_GAMESTYPE.FRIENDLYRANKING).Push(1).Push(t.sEmblem).Push((short)0);
	}

	/// <summary>The ranking: the team's own record (with the match it has made, if any), then the table of the teams ranked: itself.</summary>
	static string RequestLeagueRankingInfo(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		STSchedule m = t.listSchedule.Find(x => x.eGameType == E_GAMESTYPE.FRIENDLYRANKING && x.eResult != E_RESULT.RESULT);
		byte byType = m == null ? RANK_NONE : RANK_MATCHED;
		s.Reply("ResponseLeagueRankingInfo", o => o.Block(b =>
		{
			b.Push(byType);
			if (m != null)
				b.Push((uint)m.lTime);
			RankRecord(b, t, 1).Push(1);
			RankRecord(b, t, 1);
		}), "type " + byType + ", 1 team ranked");
		return string.Empty;
	}

	/// <summary>A ranking match: the rival the server holds (the team's own squad under another name) is matched, the match enters the schedule and starts.</summary>
	static string RequestRkMatching(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		STSchedule m = NewMatch(s, t, E_GAMESTYPE.FRIENDLYRANKING, 1, "Rival FC", RIVAL_TEAM_ID, 1);
		s.Reply("ResponseRkMatching", o => o.Push(RANK_MATCHED).Push((int)m.lTime), "state " + RANK_MATCHED);
		s.Reply("ResponseMatchingResult", o => o.Push((byte)m.eHomeAway).Push((int)m.uiTeamID).Text(m.strTeamName).Push(m.iUserNumber).Push(t.sNation)
			.Push(0).Push(1).Push((short)m.iEmblem).Push((int)m.eGameType).Push(m.iGameLevel).Push(m.iGameID).Push(m.iScheduleID).Push((int)m.lTime).Push(0),
			"against " + m.strTeamName + ", match " + m.iGameID + "/" + m.iScheduleID);
		NotifyMatchStart(s, t, m);
		return string.Empty;
	}

	// ---- SPlayerRank and SBest11 ----

	/// <summary>The league's scorers and assisters: no match has counted a goal, so both lists are empty.</summary>
	static string RequestPlayersRank(Session s, CIn kIn)
	{
		int iGamesType, iParam;
		kIn.Pop(out iGamesType).Pop(out iParam);
		if (TeamOf(s) == null)
			return "no team, left unanswered";
		byte[] aby = { 0, 0 };
		s.Reply("ResponsePlayersRank", o => o.Push(iGamesType).Push(iParam).Push(aby.Length, aby), "no scorers, no assisters");
		return "type " + iGamesType + ", " + iParam;
	}

	/// <summary>The best eleven: the team's own starting eleven (the only team the server knows), with no match played.</summary>
	static string RequestBest11_2(Session s, CIn kIn)
	{
		int iGamesType, iParam;
		kIn.Pop(out iGamesType).Pop(out iParam);
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		List<STPlayer> listBest = Placed(t, 11);
		COut kData = new COut();
		kData.Push((byte)listBest.Count);
		foreach (STPlayer p in listBest)
		{
			kData.Push(0f).Push(0).Text(t.strName).Push(t.iTeamID).Push(p.ui64PlayerID).Push(p.iLicenseNumber).Push((byte)p.iCostLevel).Push((byte)p.iMaxCostLevel)
				.Push((byte)p.eBestPosAbType).Push((byte)p.iAge).Push((byte)p.iHeight).Push((byte)p.iWeight).Push((short)p.ePlayerNationID).Push(p.byPlayingClubID)
				.Push((byte)p.ePlayerCardGrade).Push((short)p.iNationality).Push(p.iResID);
			Abilities(kData, p.aiAbValues);
			for (int i = 0; i < (int)E_PLAYER_POS_AB.MAX; i++)
				kData.Push((byte)p.afPosAbValues[i]);
			// No enchant, no team colours, no evaluation.
			Abilities(kData, p.aiAbValuesEnchant);
			Abilities(kData, new int[24]);
			Abilities(kData, new int[24]);
			kData.Push(0);
		}
		byte[] aby = kData.ToArray();
		s.Reply("ResponseBest11_2", o => o.Push(iGamesType).Push(iParam).Push(aby.Length, aby), listBest.Count + " players");
		return "type " + iGamesType + ", " + iParam;
	}

	// Abilities as AMiscGame.SetPlayerStat's array form reads them: all 24, whatever the position.
	static void Abilities(COut o, int[] aiAb)
	{
		for (int i = 0; i < 24; i++)
			o.Push((byte)aiAb[i]);
	}

	// The players of the first places, in their places: the starting eleven (11), or the match's squad of 18.
	static List<STPlayer> Placed(Team t, int iPlaces)
	{
		return t.listPlayer.Where(p => p.iTeamFormatIdx1 < iPlaces).OrderBy(p => p.iTeamFormatIdx1).ToList();
	}

	// ---- STour: the world tour ----

	static string WorldTourTeam(int iStage)
	{
		return "World Tour " + iStage;
	}

	/// <summary>The 15 stages' teams, the stages won and those won today (none: a stage won is kept in the first only).</summary>
	static string RequestWtInfo(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		COut kTeams = new COut();
		kTeams.Push(WT_STAGES);
		for (int i = 0; i < WT_STAGES; i++)
			kTeams.Push(WT_TEAM_ID + i).Push(WT_TEAM_ID + i).Text(WorldTourTeam(i + 1)).Push((short)1).Push(i).Push(0).Push((short)0).Push((short)0);
		byte[] abyTeams = kTeams.ToArray(), abyToday = new byte[t.abyWorldTourWon.Length];
		s.Reply("ResponseWtInfo", o => o.Push(0).Push(abyTeams.Length, abyTeams).Push(t.abyWorldTourWon.Length, t.abyWorldTourWon).Push(abyToday.Length, abyToday),
			WT_STAGES + " stages");
		return string.Empty;
	}

	/// <summary>A world tour match against a stage's team (its level: the stage less one): it enters the schedule and starts.</summary>
	static string RequestWtMatching(Session s, CIn kIn)
	{
		int iLevel;
		kIn.Pop(out iLevel);
		Team t = TeamOf(s);
		if (t == null)
			return "level " + iLevel + ": no team, left unanswered";
		if (iLevel < 0 || iLevel >= WT_STAGES)
			return "level " + iLevel + ": no such stage, left unanswered";
		STSchedule m = NewMatch(s, t, E_GAMESTYPE.WORLDTOUR, iLevel + 1, WorldTourTeam(iLevel + 1), WT_TEAM_ID + iLevel, 1);
		s.Reply("ResponseWorldTourMatch", o => o.Push(t.iTeamID).Push((int)m.uiTeamID).Push(iLevel).Push(m.iGameID).Push(m.iScheduleID).Push((int)m.eGameType).Push((int)m.lTime),
			"against " + m.strTeamName + ", match " + m.iGameID + "/" + m.iScheduleID);
		NotifyMatchStart(s, t, m);
		return "level " + iLevel;
	}

	// ---- SWChallenge: the world challenge ----

	// The levels' thresholds: a team plays a level of a lower league than its own, or of its own at its level or lower
	// (NORMAL: every team).
	static readonly (E_GAMESTYPE eType, int iLevel)[] WC_THRESHOLDS = { (E_GAMESTYPE.ROOKIELG, 1) };

	/// <summary>The levels (NORMAL), none with its hidden stage shown, each cleared once its continents but the hidden stage's are.</summary>
	static string RequestWcLevelInfo(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		COut kLevels = new COut();
		kLevels.Push(Team.WC_LEVELS);
		for (int i = 0; i < Team.WC_LEVELS; i++)
			kLevels.Push(i + 1).Push(0).Push((int)WC_THRESHOLDS[i].eType).Push(WC_THRESHOLDS[i].iLevel);
		kLevels.Push(Team.WC_LEVELS);
		for (int i = 0; i < Team.WC_LEVELS; i++)
			kLevels.Push((byte)E_WC_HIDDEN.NONE);
		byte[] abyLevels = Sized(kLevels), abyClear = new byte[1];
		for (int i = 0; i < Team.WC_LEVELS; i++)
			if (Enumerable.Range(i * Team.WC_CONTINENTS, Team.WC_CONTINENTS - 1).All(c => ContinentCleared(t, c + 1)))
				abyClear[0] |= (byte)(1 << i);
		s.Reply("ResponseWcLevelInfo", o => o.Push(0).Push(abyLevels.Length, abyLevels).Push(abyClear.Length, abyClear), Team.WC_LEVELS + " levels");
		return string.Empty;
	}

	// A list as the world challenge's readers take one: its length first.
	static byte[] Sized(COut kList)
	{
		byte[] aby = kList.ToArray();
		COut kOut = new COut();
		kOut.Push(aby.Length + 4).Push(aby);
		return kOut.ToArray();
	}

	static bool ContinentCleared(Team t, int iContinentID)
	{
		return Enumerable.Range((iContinentID - 1) * Team.WC_NATIONS, Team.WC_NATIONS).All(n => Bit(t.abyWorldChallengeWon, n));
	}

	/// <summary>A level's continents (the last the hidden stage's), their ids numbered across the levels.</summary>
	static string RequestWcContinentInfo(Session s, CIn kIn)
	{
		int iLevel;
		kIn.Pop(out iLevel);
		Team t = TeamOf(s);
		if (t == null)
			return "level " + iLevel + ": no team, left unanswered";
		if (iLevel < 1 || iLevel > Team.WC_LEVELS)
			return "level " + iLevel + ": no such level, left unanswered";
		COut kContinents = new COut();
		kContinents.Push(Team.WC_CONTINENTS);
		byte[] abyClear = new byte[(Team.WC_LEVELS * Team.WC_CONTINENTS + 7) / 8];
		for (int i = 0; i < Team.WC_CONTINENTS; i++)
		{
			int iID = (iLevel - 1) * Team.WC_CONTINENTS + i + 1;
			int iWon = Enumerable.Range((iID - 1) * Team.WC_NATIONS, Team.WC_NATIONS).Count(n => Bit(t.abyWorldChallengeWon, n));
			kContinents.Push(iID).Push(0).Push(iWon).Push(Team.WC_NATIONS);
			if (iWon == Team.WC_NATIONS)
				abyClear[(iID - 1) / 8] |= (byte)(1 << (iID - 1) % 8);
		}
		byte[] abyContinents = Sized(kContinents);
		s.Reply("ResponseWcContinentInfo", o => o.Push(0).Push(iLevel).Push(abyContinents.Length, abyContinents).Push(abyClear.Length, abyClear),
			Team.WC_CONTINENTS + " continents");
		return "level " + iLevel;
	}

	static string WorldChallengeTeam(int iIndex)
	{
		return "World Challenge " + (iIndex + 1);
	}

	/// <summary>A continent's nations' teams; a team's challenge index numbers it across the whole challenge.</summary>
	static string RequestWcTeamInfo(Session s, CIn kIn)
	{
		int iContinent;
		kIn.Pop(out iContinent);
		Team t = TeamOf(s);
		if (t == null)
			return "continent " + iContinent + ": no team, left unanswered";
		if (iContinent < 1 || iContinent > Team.WC_LEVELS * Team.WC_CONTINENTS)
			return "continent " + iContinent + ": no such continent, left unanswered";
		COut kTeams = new COut();
		kTeams.Push(Team.WC_NATIONS);
		for (int i = 0; i < Team.WC_NATIONS; i++)
		{
			int iIndex = (iContinent - 1) * Team.WC_NATIONS + i;
			kTeams.Push(WC_TEAM_ID + iIndex).Push(WC_TEAM_ID + iIndex).Text(WorldChallengeTeam(iIndex)).Push((short)1).Push((short)1).Push(0).Push(iIndex)
				.Push((iContinent - 1) % Team.WC_CONTINENTS + 1).Push((iContinent - 1) / Team.WC_CONTINENTS + 1).Push(0).Push(0).Push((short)0).Push((short)0);
		}
		byte[] abyTeams = Sized(kTeams);
		s.Reply("ResponseWcTeamInfo", o => o.Push(0).Push(iContinent).Push(abyTeams.Length, abyTeams).Push(t.abyWorldChallengeWon.Length, t.abyWorldChallengeWon),
			Team.WC_NATIONS + " teams");
		return "continent " + iContinent;
	}

	/// <summary>A world challenge match against the team of that challenge index: it enters the schedule and starts.</summary>
	static string RequestWcMatching(Session s, CIn kIn)
	{
		int iIndex;
		kIn.Pop(out iIndex);
		Team t = TeamOf(s);
		if (t == null)
			return "index " + iIndex + ": no team, left unanswered";
		if (iIndex < 0 || iIndex >= Team.WC_LEVELS * Team.WC_CONTINENTS * Team.WC_NATIONS)
			return "index " + iIndex + ": no such team, left unanswered";
		int iContinent = iIndex / Team.WC_NATIONS + 1;
		int iLevel = (iContinent - 1) / Team.WC_CONTINENTS + 1;
		STSchedule m = NewMatch(s, t, E_GAMESTYPE.WORLDCHALLENGE, iLevel, WorldChallengeTeam(iIndex), WC_TEAM_ID + iIndex, 1);
		s.Reply("ResponseWcMatch", o => o.Push(t.iTeamID).Push((int)m.uiTeamID).Push(iIndex).Push(iContinent).Push(iIndex % Team.WC_NATIONS).Push(iLevel)
			.Push(m.iGameID).Push(m.iScheduleID).Push((int)m.eGameType).Push((int)m.lTime), "against " + m.strTeamName + ", match " + m.iGameID + "/" + m.iScheduleID);
		NotifyMatchStart(s, t, m);
		return "index " + iIndex;
	}

	// ---- SMatch: match info, reward, skip ----

	/// <summary>
	/// A match's info for the match screens and the engine: both teams' formations and squads of 18 (the opponent fields
	/// the team's own) and a 0:0 score, in the layout MP1 reads and the engine takes (MatchInfoConverter's).
	/// </summary>
	static string RequestMatchInfo2(Session s, CIn kIn)
	{
		int iGamesId, iScheduleId, iGamesType;
		kIn.Pop(out iGamesId).Pop(out iScheduleId).Pop(out iGamesType);
		Team t = TeamOf(s);
		if (t == null)
			return "match " + iGamesId + "/" + iScheduleId + ": no team, left unanswered";
		STSchedule m = FindMatch(t, iGamesId, iScheduleId);
		if (m == null)
		{
			// No such match: an empty info, which the match screen shows as no match.
			s.Reply("ResponseMatchInfo2", o => o.Push(iGamesId).Push(iScheduleId).Push(iGamesType).Push(0, new byte[0]).Push((short)0).Push((short)0).Push((byte)0).Push(0).Push(0),
				"no such match");
			return "match " + iGamesId + "/" + iScheduleId;
		}
		byte[] aby = MatchInfo(t, m);
		s.Reply("ResponseMatchInfo2", o => o.Push(m.iGameID).Push(m.iScheduleID).Push((int)m.eGameType).Push(aby.Length, aby).Push(t.sUniform).Push((short)2)
			.Push((byte)E_MATCH_RESULT.NONE).Push(0).Push(0), aby.Length + " bytes of match info, 0:0");
		return "match " + iGamesId + "/" + iScheduleId;
	}

	static byte[] MatchInfo(Team t, STSchedule m)
	{
		FmtFormation fmt = AMiscGame.FmtDecodeFormation(t.abyFormation1);
		List<STPlayer> listL = Placed(t, 18);
		List<STPlayer> listR = listL.Select(p => { STPlayer r = p.Clone(); r.ui64PlayerID += RIVAL_PLAYER_ID; return r; }).ToList();
		COut o = new COut();
		// Match type, tick interval, timing, red card and foul thresholds, then the score (the engine's seed and type).
		o.Push(0).Push(0).Push(0).Push(0).Push(0).Push(0).Push(0);
		TeamInfo(o, fmt, t.iTeamID);
		TeamInfo(o, fmt, (int)m.uiTeamID);
		Lineup(o, listL);
		Lineup(o, listR);
		// The layout level: no further blocks.
		return o.Push(0).ToArray();
	}

	static void TeamInfo(COut o, FmtFormation fmt, int iTeamID)
	{
		o.Push(iTeamID).Push(0);
		for (int i = 0; i < 11; i++)
			o.Push((int)fmt.loc_normal[i].line).Push(4 - (int)fmt.loc_normal[i].seq);
		for (int i = 0; i < 11; i++)
			o.Push((int)fmt.overlap[i].ovrLoc.line).Push(4 - (int)fmt.overlap[i].ovrLoc.seq).Push((int)fmt.overlap[i].ovrType);
		o.Push((int)fmt.attLine).Push((int)fmt.defLine).Push(26).Push(fmt.defLineAttRate).Push(fmt.widthRate)
			.Push((byte)fmt.iAtkSimpleStrategyOption).Push((byte)fmt.iDefSimpleStrategyOption);
		for (int i = 0; i < 40; i++)
			o.Push((byte)fmt.iDetailStrategyOption[i]);
		for (int i = 0; i < 11; i++)
			for (int j = 0; j < 40; j++)
				o.Push((byte)fmt.iDetailStrategyOptionPersonal[i, j]);
		for (int i = 0; i < 6; i++)
			o.Push((byte)fmt.iDetailTeamSetPieceOption[i]);
		for (int i = 0; i < 11; i++)
			for (int j = 0; j < 6; j++)
				o.Push((byte)fmt.iDetailPersonalSetPieceOption[i, j]);
		for (int i = 0; i < 23; i++)
			o.Push(fmt.iKeyPlayerUniqueIndex[i]);
		o.Push(fmt.stAutoChange.iIsAllOptionEnable);
		for (int i = 0; i < 6; i++)
		{
			PLAYER_AUTO_CHANGE_SET set = fmt.stAutoChange.astAutoChangeSet[i];
			o.Push(set == null ? 0 : set.iChangeSetEnabled);
			for (int j = 0; j < 6; j++)
				o.Push(set == null ? 0 : set.iChangeOption[j]);
		}
		// Penalties, sounds, ball holding, conditioning, red cards, bonuses, pass speed, key effects: none.
		o.Push((byte)0).Push(0).Push(0f).Push(0f).Push(0f);
		for (int i = 0; i < 10; i++)
			o.Push(0);
	}

	// The engine's ability order swaps some of the game's indices.
	static readonly int[] ENGINE_ABILITY_ORDER = { 0, 1, 2, 3, 6, 5, 4, 7, 8, 9, 10, 11, 14, 12, 15, 13, 16, 17, 18, 19, 20, 22, 21, 23 };

	static void Lineup(COut o, List<STPlayer> list)
	{
		o.Push(list.Count);
		foreach (STPlayer p in list)
		{
			o.Push(p.ui64PlayerID).Push((byte)0).Push((byte)p.iTeamFormatIdx1);
			for (int i = 0; i < 8; i++)
				o.Push(0);
			o.Push(p.iResID).Push(p.iCostLevel).Push((byte)p.eBestPosAbType);
			foreach (int i in ENGINE_ABILITY_ORDER)
				o.Push((byte)p.aiAbValues[i]);
			o.Push((byte)p.iHealth).Push((byte)0).Push(p.iDailyCondition);
			for (int i = 0; i < 16; i++)
				o.Push((byte)p.afPosAbValues[i]);
			o.Push(0).Push((int)p.ePlayerNationID).Push((int)p.byPlayingClubID).Push(p.iPlayerGrade).Push(p.iMaxCostLevel).Push(p.iLicenseNumber)
				.Push((byte)p.iAge).Push(p.iHealth);
		}
	}

	/// <summary>A skipped match ends at once as the draw the server gives every match; its reward is then to collect.</summary>
	static string RequestSkipMatch(Session s, CIn kIn)
	{
		int iGamesId, iScheduleId, iGamesType;
		kIn.Pop(out iGamesId).Pop(out iScheduleId).Pop(out iGamesType);
		Team t = TeamOf(s);
		if (t == null)
			return "match " + iGamesId + "/" + iScheduleId + ": no team, left unanswered";
		STSchedule m = FindMatch(t, iGamesId, iScheduleId);
		if (m == null)
			return "match " + iGamesId + "/" + iScheduleId + ": no such match, left unanswered";
		EndMatch(s, m);
		s.Reply("ResponseSkipMatch", o => o.Push(m.iGameID).Push(m.iScheduleID), "ended 0:0");
		return "match " + iGamesId + "/" + iScheduleId;
	}

	/// <summary>
	/// A match not yet finished ends as the draw the server gives every match, told to the team (NotifyLeagueResult, as
	/// the server tells a match's end); its reward is then to collect.
	/// </summary>
	static void EndMatch(Session s, STSchedule m)
	{
		if (m.eResult == E_RESULT.RESULT)
			return;
		m.eResult = E_RESULT.RESULT;
		m.byGoal1 = 0;
		m.byGoal2 = 0;
		m.eReward = E_REWARD_ICON.SHOW;
		s.Reply("NotifyLeagueResult", o => o.Block(b => b.Push(m.iGameID).Push(m.iScheduleID).Push(m.byGoal1).Push(m.byGoal2)), "match " + m.iGameID + "/" + m.iScheduleID + " ended 0:0");
	}

	/// <summary>A finished match's reward: a draw earns nothing; the reward is then collected (the schedule's icon hidden).</summary>
	static string RequestMatchReward(Session s, CIn kIn)
	{
		int iGamesId, iScheduleId, iGamesType;
		kIn.Pop(out iGamesId).Pop(out iScheduleId).Pop(out iGamesType);
		Team t = TeamOf(s);
		if (t == null)
			return "match " + iGamesId + "/" + iScheduleId + ": no team, left unanswered";
		STSchedule m = FindMatch(t, iGamesId, iScheduleId);
		if (m == null || m.eResult != E_RESULT.RESULT)
			return "match " + iGamesId + "/" + iScheduleId + ": no finished match, left unanswered";
		m.eReward = E_REWARD_ICON.HIDE;
		s.Reply("ResponseMatchReward", o => o.Push(iGamesId).Push(iScheduleId).Push(iGamesType).Push((byte)0).Push(0).Push(0).Push(t.iFPoint).Push(t.iDPoint)
			.Push(0u, new byte[0]).Push(0u, new byte[0]).Push(0).Push(0), "fund 0, points 0, totals " + t.iFPoint + "/" + t.iDPoint);
		return "match " + iGamesId + "/" + iScheduleId;
	}
}
