// Part of the stand-in for the game's server: the league (its table, the schedules and match results), the team's
// records and history, and the cups (SSchedule, SLeague, SRegular, SRecordInfo, SResultInfo, SCup, SRound).
using System;
using System.Collections.Generic;
using System.Linq;
using Defines;

sealed partial class Team
{
	// The FA cups the team joined, by id (the cup of its own league it plays without joining).
	public readonly HashSet<int> setCupJoined = new HashSet<int>();
}

static partial class GameServer
{
	// A plain league: the team and the computer-run teams made up for it, "League Team 2" to "League Team 8".
	const int LEAGUE_TEAMS = 8;
	// A league's cup holds the league's 8 teams: 3 rounds, counted down to the final (round 1), the first one in play.
	const int LEAGUE_CUP_ROUNDS = 3;
	// The FA cup, open for registration to every league; its bracket is drawn from the teams that join.
	const int FA_CUP_ID = 301;
	const int FA_CUP_FEE = 1000;
	const int FA_CUP_ROUNDS = 3;
	// A cup's rewards by final rank (winner first), as its cells and rounds show them.
	static readonly int[] CUP_RANK_FUND = { 10000, 5000, 3000, 2000, 1000, 1000, 1000, 1000 };
	static readonly int[] CUP_RANK_DPOINT = { 10, 5, 3, 2, 1, 1, 1, 1 };
	static readonly int[] CUP_RANK_GOLDENBALL = new int[8];

	// A team of a league table: the team itself or one of its computer-run teams, with what its league matches gave.
	sealed class LeagueRow
	{
		public uint uiTeamID;
		public int iUserNumber;
		public string strName;
		public short sEmblem;
		public short sGames, sWin, sDraw, sLose, sGoals, sConc;

		public int Points { get { return sWin * 3 + sDraw; } }

		public void Add(int iGoals, int iConc)
		{
			sGames++;
			sGoals += (short)iGoals;
			sConc += (short)iConc;
			if (iGoals > iConc)
				sWin++;
			else if (iGoals < iConc)
				sLose++;
			else
				sDraw++;
		}
	}

	// The computer-run team i (2 to 8) of the team's league: an id of its own, no user.
	static uint LeagueTeamID(Team t, int i)
	{
		return (uint)(100000 + t.iTeamID * 10 + i);
	}

	// The goals of a finished match from the team's side: the schedule keeps them home side first.
	static (int, int) Score(STSchedule m)
	{
		return m.eHomeAway == E_HOMEAWAY.HOME ? (m.byGoal1, m.byGoal2) : (m.byGoal2, m.byGoal1);
	}

	/// <summary>The team's league table: its finished league matches counted for it and its opponents, ranked by points, goal difference and goals.</summary>
	static List<LeagueRow> LeagueTable(Team t)
	{
		List<LeagueRow> list = new List<LeagueRow>();
		list.Add(new LeagueRow { uiTeamID = (uint)t.iTeamID, iUserNumber = t.iTeamID, strName = t.strName, sEmblem = t.sEmblem });
		for (int i = 2; i <= LEAGUE_TEAMS; i++)
			list.Add(new LeagueRow { uiTeamID = LeagueTeamID(t, i), strName = "League Team " + i, sEmblem = (short)i });
		foreach (STSchedule m in t.listSchedule)
			if (m.eResult == E_RESULT.RESULT && m.eGameType == t.eGameType && m.iGameLevel == t.iGameLevel)
			{
				(int iGoals, int iConc) = Score(m);
				list[0].Add(iGoals, iConc);
				LeagueRow other = list.Find(r => r != list[0] && r.uiTeamID == m.uiTeamID);
				if (other != null)
					other.Add(iConc, iGoals);
			}
		// A stable sort: teams level on all three keep the table's order.
		return list.OrderByDescending(r => r.Points).ThenByDescending(r => r.sGoals - r.sConc).ThenByDescending(r => r.sGoals).ToList();
	}

	// The league table's teams as LoginNet.ResponseLeagueTable2 and ResponseOtherLeagueTable2 read them.
	static void LeagueRows(COut b, Team t, List<LeagueRow> list)
	{
		b.Push((ushort)list.Count);
		foreach (LeagueRow r in list)
			b.Push(r.uiTeamID).Push(0).Push(r.iUserNumber).Text(r.strName).Push((int)t.eGameType).Push(r.sGames).Push(r.sWin).Push(r.sLose)
				.Push(r.sGoals).Push(r.sConc).Push(r.sEmblem);
	}

	// The matches of a schedule as LoginNet.ResponseLeagueSchedule2 and ResponseOtherLeagueSchedule2 read them.
	static void ScheduleRows(COut b, List<STSchedule> list)
	{
		b.Push((byte)0).Push((ushort)list.Count);
		foreach (STSchedule m in list)
		{
			b.Push(m.iGameID).Push(m.iScheduleID).Push((uint)m.lTime).Push((int)m.eGameType).Push(m.iGameLevel).Push(m.iGameNode).Push(m.usRound)
				.Push((byte)m.eHomeAway).Text(m.strTeamName).Push(m.uiTeamID).Push(m.iBJ).Push(m.iUserNumber).Push((short)m.iEmblem).Push((byte)m.eResult);
			if (m.eResult == E_RESULT.RESULT)
				b.Push(m.byGoal1).Push(m.byGoal2).Push((byte)m.eReward);
		}
	}

	// A team of this server's by its id, else null.
	static Team TeamByID(int iTeamID)
	{
		foreach (Account a in _dicAccount.Values)
			if (a.team != null && a.team.iTeamID == iTeamID)
				return a.team;
		return null;
	}

	// The team whose league holds that team (itself, or one of its computer-run teams), else null.
	static Team LeagueHolding(int iTeamID)
	{
		foreach (Account a in _dicAccount.Values)
			if (a.team != null && (a.team.iTeamID == iTeamID || (iTeamID > LeagueTeamID(a.team, 1) && iTeamID <= LeagueTeamID(a.team, LEAGUE_TEAMS))))
				return a.team;
		return null;
	}

	/// <summary>The table of the team's league (SRegular): its teams, then their ranks in the same order.</summary>
	static string RequestLeagueTable2(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		List<LeagueRow> list = LeagueTable(t);
		s.Reply("ResponseLeagueTable2", o => o.Block(b =>
		{
			LeagueRows(b, t, list);
			for (short i = 1; i <= list.Count; i++)
				b.Push(i);
		}), list.Count + " teams, " + t.strName + " rank " + (list.FindIndex(r => r.iUserNumber == t.iTeamID) + 1));
		return string.Empty;
	}

	// The older forms of the schedule and table requests, answered as their second forms are (nothing sends them).
	static string RequestLeagueTable(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		List<LeagueRow> list = LeagueTable(t);
		s.Reply("ResponseLeagueTable", o => o.Block(b =>
		{
			LeagueRows(b, t, list);
			for (short i = 1; i <= list.Count; i++)
				b.Push(i);
		}), list.Count + " teams");
		return string.Empty;
	}

	static string RequestLeagueSchedule(Session s, CIn kIn)
	{
		return LeagueSchedule(s, "ResponseLeagueSchedule");
	}

	/// <summary>Another team's league schedule: a team of this server's gives its matches; a computer-run team has none listed.</summary>
	static string RequestOtherLeagueSchedule2(Session s, CIn kIn)
	{
		return OtherLeagueSchedule(s, kIn, "ResponseOtherLeagueSchedule2");
	}

	static string RequestOtherLeagueSchedule(Session s, CIn kIn)
	{
		return OtherLeagueSchedule(s, kIn, "ResponseOtherLeagueSchedule");
	}

	static string OtherLeagueSchedule(Session s, CIn kIn, string strReply)
	{
		int iUserNum, iTeamID, iGamesType;
		short sNation;
		kIn.Pop(out iUserNum).Pop(out iTeamID).Pop(out sNation).Pop(out iGamesType);
		Team other = TeamByID(iTeamID);
		List<STSchedule> list = other == null ? new List<STSchedule>() : other.listSchedule;
		s.Reply(strReply, o => o.Push(iUserNum).Push(iTeamID).Push(sNation).Push(iGamesType).Block(b => ScheduleRows(b, list)), list.Count + " matches");
		return "user " + iUserNum + ", team " + iTeamID + ", nation " + sNation + ", type " + iGamesType;
	}

	/// <summary>Another team's league table: the table of the league that holds it, empty for a team no league holds.</summary>
	static string RequestOtherLeagueTable2(Session s, CIn kIn)
	{
		return OtherLeagueTable(s, kIn, "ResponseOtherLeagueTable2");
	}

	static string RequestOtherLeagueTable(Session s, CIn kIn)
	{
		return OtherLeagueTable(s, kIn, "ResponseOtherLeagueTable");
	}

	static string OtherLeagueTable(Session s, CIn kIn, string strReply)
	{
		int iUserNum, iTeamID, iGamesType;
		short sNation;
		kIn.Pop(out iUserNum).Pop(out iTeamID).Pop(out sNation).Pop(out iGamesType);
		Team league = LeagueHolding(iTeamID);
		List<LeagueRow> list = league == null ? new List<LeagueRow>() : LeagueTable(league);
		s.Reply(strReply, o => o.Push(iUserNum).Push(iTeamID).Push(sNation).Push(iGamesType).Block(b => LeagueRows(b, league, list)), list.Count + " teams");
		return "user " + iUserNum + ", team " + iTeamID + ", nation " + sNation + ", type " + iGamesType;
	}

	/// <summary>
	/// A finished match of the team's schedule, as LoginNet.ResponseLeagueMatchResult reads it: the two teams (home
	/// first) with the score, no goal, kick or player rows; a match not started or not in the schedule has no result.
	/// </summary>
	static string RequestLeagueMatchResult(Session s, CIn kIn)
	{
		return LeagueMatchResult(s, kIn, "ResponseLeagueMatchResult");
	}

	static string RequestLeagueMatchResult2(Session s, CIn kIn)
	{
		return LeagueMatchResult(s, kIn, "ResponseLeagueMatchResult2");
	}

	static string LeagueMatchResult(Session s, CIn kIn, string strReply)
	{
		int iGamesID, iScheduleID, iGamesType, iPrevSeason;
		kIn.Pop(out iGamesID).Pop(out iScheduleID).Pop(out iGamesType).Pop(out iPrevSeason);
		string strFields = "game " + iGamesID + ", schedule " + iScheduleID + ", type " + iGamesType;
		Team t = TeamOf(s);
		if (t == null)
			return strFields + ": no team, left unanswered";
		STSchedule m = t.listSchedule.Find(x => x.iGameID == iGamesID && x.iScheduleID == iScheduleID);
		// A started match whose result is asked for has been played to its end on the match screen.
		if (m != null && m.eResult == E_RESULT.PLAY)
			EndMatch(s, m);
		if (m == null || m.eResult != E_RESULT.RESULT)
		{
			s.Reply(strReply, o => o.Push(iGamesID).Push(iScheduleID).Push(iGamesType).Push(iPrevSeason).Push(0), m == null ? "no such match" : "not finished: no result");
			return strFields;
		}
		bool bHome = m.eHomeAway == E_HOMEAWAY.HOME;
		(int iID, string strName, short sEmblem, int iUser)[] aTeam = { (t.iTeamID, t.strName, t.sEmblem, t.iTeamID), ((int)m.uiTeamID, m.strTeamName, (short)m.iEmblem, m.iUserNumber) };
		if (!bHome)
			Array.Reverse(aTeam);
		byte[] abyGoal = { m.byGoal1, m.byGoal2 };
		s.Reply(strReply, o => o.Push(iGamesID).Push(iScheduleID).Push(iGamesType).Push(iPrevSeason).Block(b =>
		{
			for (int i = 0; i < 2; i++)
			{
				// In the team's formation (the opponent's too), its goals and those it conceded, then the match's statistics, all zero.
				b.Push(aTeam[i].iID).Text(aTeam[i].strName).Bytes(t.abyFormation1 ?? new byte[0]).Push(abyGoal[i]).Push(abyGoal[1 - i]).Push(new byte[23]);
			}
			for (int i = 0; i < 2; i++)
				b.Push((short)0).Push((short)0).Push(0).Push(0);
			b.Push((byte)0).Push((byte)0).Push((byte)0);
			// The team's reward: 0 while the schedule still offers it, else paid.
			for (int i = 0; i < 2; i++)
				b.Push((byte)(aTeam[i].iID == t.iTeamID && m.eReward != E_REWARD_ICON.SHOW ? 1 : 0));
			b.Push(aTeam[0].iUser).Push(aTeam[1].iUser).Push(aTeam[0].sEmblem).Push(aTeam[1].sEmblem).Push(0).Push(0);
		}), aTeam[0].strName + " " + m.byGoal1 + ":" + m.byGoal2 + " " + aTeam[1].strName);
		return strFields;
	}

	/// <summary>
	/// The team's records (SRecordInfo): no titles, and a record for each league it played in: its own league's
	/// always, with what its finished matches there gave, one season each.
	/// </summary>
	static string RequestTotalRecordInfo(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		List<(E_GAMESTYPE eType, int iLevel, LeagueRow r)> list = Records(t);
		s.Reply("ResponseTotalRecordInfo", o => o.Block(b =>
		{
			b.Push(0).Push(list.Count);
			foreach ((E_GAMESTYPE eType, int iLevel, LeagueRow r) in list)
				b.Push((int)eType).Push(iLevel).Push(r.sGames).Push(r.sWin).Push(r.sDraw).Push(r.sGoals).Push(r.sConc).Push((short)r.Points).Push((short)1);
		}), list.Count + " records, no titles");
		return string.Empty;
	}

	// The team's record in each league (game type and level) it played in.
	static List<(E_GAMESTYPE, int, LeagueRow)> Records(Team t)
	{
		List<(E_GAMESTYPE eType, int iLevel, LeagueRow r)> list = new List<(E_GAMESTYPE, int, LeagueRow)> { (t.eGameType, t.iGameLevel, new LeagueRow()) };
		foreach (STSchedule m in t.listSchedule)
			if (m.eResult == E_RESULT.RESULT)
			{
				int i = list.FindIndex(x => x.eType == m.eGameType && x.iLevel == m.iGameLevel);
				if (i < 0)
				{
					i = list.Count;
					list.Add((m.eGameType, m.iGameLevel, new LeagueRow()));
				}
				(int iGoals, int iConc) = Score(m);
				list[i].r.Add(iGoals, iConc);
			}
		return list;
	}

	/// <summary>Another team's records (nothing sends it): no titles and no records kept for it.</summary>
	static string RequestOtherTotalRecordInfo(Session s, CIn kIn)
	{
		int iUserNum, iTeamID;
		kIn.Pop(out iUserNum).Pop(out iTeamID);
		s.Reply("ResponseOtherTotalRecordInfo", o => o.Push(iUserNum).Push(iTeamID).Block(b => b.Push(0).Push(0)), "no titles, no records");
		return "user " + iUserNum + ", team " + iTeamID;
	}

	/// <summary>
	/// A team's history of finished seasons (SResultInfo, for the team itself from the club screen): no season of a
	/// team here has ended, so it is empty.
	/// </summary>
	static string RequestOtherTeamHistory(Session s, CIn kIn)
	{
		int iUserNum, iTeamID;
		kIn.Pop(out iUserNum).Pop(out iTeamID);
		s.Reply("ResponseOtherTeamHistory", o => o.Push(iUserNum).Push(iTeamID).Block(b => b.Push(0)), "0 seasons");
		return "user " + iUserNum + ", team " + iTeamID;
	}

	static string RequestTeamHistory(Session s, CIn kIn)
	{
		s.Reply("ResponseTeamHistory", o => o.Block(b => b.Push(0)), "0 seasons");
		return string.Empty;
	}

	// The cup of the team's league (the amateur levels 1 to 3 and the pro league have one), else none.
	static E_GAMESTYPE LeagueCupType(Team t)
	{
		if (t.eGameType == E_GAMESTYPE.AMALG && t.iGameLevel >= 1 && t.iGameLevel <= 3)
			return E_GAMESTYPE.AMA1LGCUP + 1 - t.iGameLevel;
		return t.eGameType == E_GAMESTYPE.PROLG ? E_GAMESTYPE.PROLGCUP : E_GAMESTYPE.NONE;
	}

	// The teams of this server's that joined the FA cup, in the order they came.
	static readonly List<Team> _listFaCupTeams = new List<Team>();

	// This week's start and end, as the cups give them (seconds since 1970).
	static (int, int) CupWeek()
	{
		int iNow = Now();
		int iStart = iNow - iNow % (24 * 60 * 60);
		return (iStart, iStart + 7 * 24 * 60 * 60);
	}

	// A cup's rewards: fund, d-points and fame for a loss, draw and win, by rank, for the top scorer, assist and best 11.
	static void CupRewards(COut b)
	{
		int[][] aaiRank = { CUP_RANK_FUND, CUP_RANK_DPOINT, CUP_RANK_GOLDENBALL };
		foreach (int[] aiRank in aaiRank)
		{
			b.Push(0).Push(aiRank[0] / 10).Push(aiRank[0] / 5);
			foreach (int i in aiRank)
				b.Push(i);
			b.Push(0).Push(0).Push(0);
		}
	}

	/// <summary>
	/// The cups (SCup): type 0 the system cups, the cup of the team's league (all its teams in, the first round in
	/// play); type 1 the FA cups, the one FA cup open for registration, joined or not.
	/// </summary>
	static string RequestCupInfo(Session s, CIn kIn)
	{
		byte byType;
		kIn.Pop(out byType);
		Team t = TeamOf(s);
		if (t == null)
			return "type " + byType + ": no team, left unanswered";
		(int iStart, int iEnd) = CupWeek();
		E_GAMESTYPE eLeagueCup = LeagueCupType(t);
		int iCount = byType == 0 ? (eLeagueCup == E_GAMESTYPE.NONE ? 0 : 1) : 1;
		s.Reply("ResponseCupInfo", o => o.Push(byType).Block(b =>
		{
			b.Push((short)iCount);
			if (iCount == 0)
				return;
			if (byType == 0)
			{
				b.Push((byte)E_CUP_STATE.INPLAY).Push(LEAGUE_CUP_ROUNDS).Push(100 + (int)eLeagueCup).Push((int)eLeagueCup).Push((int)t.sNation).Push(0).Text("League Cup")
					.Push(LEAGUE_CUP_ROUNDS).Push(iStart).Push(iEnd).Push(LEAGUE_TEAMS).Push(LEAGUE_TEAMS).Push((int)t.eGameType).Push((int)t.eGameType).Push(0)
					.Push(LEAGUE_TEAMS);
				CupRewards(b);
			}
			else
			{
				// Every user: from the amateur league's third level to the pro league's second.
				b.Push((byte)E_CUP_STATE.REGISTRATION).Push((byte)E_CUP_STATE.REGISTRATION).Push(FA_CUP_ROUNDS).Push(_listFaCupTeams.Count).Push(1).Push(FA_CUP_ID)
					.Push((int)E_GAMESTYPE.FACUP).Push(0).Push(0).Text("FA Cup").Push(FA_CUP_ROUNDS).Push(iStart).Push(iEnd).Push(iStart).Push(iEnd).Push(2)
					.Push(1 << FA_CUP_ROUNDS).Push((int)E_GAMESTYPE.AMALG).Push(3).Push((int)E_GAMESTYPE.PROLG).Push(2).Push(FA_CUP_FEE).Push((short)FA_CUP_ID);
				CupRewards(b);
				b.Push(t.setCupJoined.Contains(FA_CUP_ID));
			}
		}), byType == 0 ? (iCount == 0 ? "no cup for " + t.eGameType : eLeagueCup + " in play, " + LEAGUE_TEAMS + " teams") : "FA cup registration, " + _listFaCupTeams.Count + " joined" + (t.setCupJoined.Contains(FA_CUP_ID) ? " (this team too)" : string.Empty));
		return "type " + byType;
	}

	/// <summary>
	/// The team joins an FA cup open for registration: it pays the fee from its fund and counts among the teams. A cup
	/// it cannot join (unknown, joined, full, or a fee it cannot pay) is refused and left unanswered, as the reply
	/// has no result.
	/// </summary>
	static string RequestParticipationInCup(Session s, CIn kIn)
	{
		int iGamesID, iGamesType;
		kIn.Pop(out iGamesID).Pop(out iGamesType);
		string strFields = "cup " + iGamesID + ", type " + iGamesType;
		Team t = TeamOf(s);
		if (t == null)
			return strFields + ": no team, left unanswered";
		string strRefused = iGamesID != FA_CUP_ID || iGamesType != (int)E_GAMESTYPE.FACUP ? "no such cup open"
			: t.setCupJoined.Contains(iGamesID) ? "joined already" : _listFaCupTeams.Count >= 1 << FA_CUP_ROUNDS ? "full"
			: t.iFPoint < FA_CUP_FEE ? "fund " + t.iFPoint + " short of the fee " + FA_CUP_FEE : null;
		if (strRefused != null)
			return strFields + ": " + strRefused + ", refused, left unanswered";
		t.setCupJoined.Add(iGamesID);
		_listFaCupTeams.Add(t);
		t.iFPoint -= FA_CUP_FEE;
		s.Reply("ResponseParticipationInCup", o => o.Push(iGamesID).Push(iGamesType).Push(_listFaCupTeams.Count).Push(FA_CUP_FEE), _listFaCupTeams.Count + " teams, fee " + FA_CUP_FEE + ", fund " + t.iFPoint);
		return strFields;
	}

	/// <summary>The team's season in the cups of that type (the cups' season tab): a row for each cup it plays, no match played yet, in its first round.</summary>
	static string RequestCupMatchInfo(Session s, CIn kIn)
	{
		byte byType;
		kIn.Pop(out byType);
		Team t = TeamOf(s);
		if (t == null)
			return "type " + byType + ": no team, left unanswered";
		List<(int iGamesID, int iRound)> list = new List<(int, int)>();
		if (byType == 0 && LeagueCupType(t) != E_GAMESTYPE.NONE)
			list.Add((100 + (int)LeagueCupType(t), LEAGUE_CUP_ROUNDS));
		if (byType != 0 && t.setCupJoined.Contains(FA_CUP_ID))
			list.Add((FA_CUP_ID, FA_CUP_ROUNDS));
		s.Reply("ResponseCupMatchInfo", o => o.Push(byType).Block(b =>
		{
			b.Push(list.Count);
			foreach ((int iGamesID, int iRound) in list)
			{
				b.Push(1).Push(iGamesID);
				for (int i = 0; i < 10; i++)
					b.Push((short)0);
				b.Push((short)iRound);
			}
		}), list.Count + " cups");
		return "type " + byType;
	}

	/// <summary>
	/// A round of a cup (SRound): its first round pairs the cup's teams in order (the league cup: the team and its
	/// league's computer-run teams; the FA cup: the teams that joined, a missing one a bye), none played yet; the
	/// later rounds are not drawn and have no matches.
	/// </summary>
	static string RequestCupRoundInfo2(Session s, CIn kIn)
	{
		return CupRoundInfo(s, kIn, "ResponseCupRoundInfo2");
	}

	static string RequestCupRoundInfo(Session s, CIn kIn)
	{
		return CupRoundInfo(s, kIn, "ResponseCupRoundInfo");
	}

	static string CupRoundInfo(Session s, CIn kIn, string strReply)
	{
		int iGamesID, iGamesType, iRound;
		kIn.Pop(out iGamesID).Pop(out iGamesType).Pop(out iRound);
		string strFields = "cup " + iGamesID + ", type " + iGamesType + ", round " + iRound;
		Team t = TeamOf(s);
		if (t == null)
			return strFields + ": no team, left unanswered";
		List<(int iUser, int iTeamID, string strName, short sEmblem)> listTeam = new List<(int, int, string, short)>();
		int iRounds = 0;
		if (iGamesID == 100 + (int)LeagueCupType(t) && LeagueCupType(t) != E_GAMESTYPE.NONE)
		{
			iRounds = LEAGUE_CUP_ROUNDS;
			listTeam.Add((t.iTeamID, t.iTeamID, t.strName, t.sEmblem));
			for (int i = 2; i <= LEAGUE_TEAMS; i++)
				listTeam.Add((0, (int)LeagueTeamID(t, i), "League Team " + i, (short)i));
		}
		else if (iGamesID == FA_CUP_ID)
		{
			iRounds = FA_CUP_ROUNDS;
			foreach (Team j in _listFaCupTeams)
				listTeam.Add((j.iTeamID, j.iTeamID, j.strName, j.sEmblem));
		}
		int iMatches = iRound == iRounds ? 1 << (iRounds - 1) : 0;
		(int iStart, int iEnd) = CupWeek();
		s.Reply(strReply, o => o.Push(iGamesID).Push(iGamesType).Push(iRound).Block(b =>
		{
			b.Push((short)0).Push(iMatches);
			for (int i = 0; i < iMatches; i++)
			{
				b.Push(iGamesID).Push(i + 1).Push(iEnd).Push(iGamesType).Push(t.iGameLevel).Push(i).Push((short)iRound);
				for (int j = 2 * i; j < 2 * i + 2; j++)
					if (j < listTeam.Count)
						b.Push(listTeam[j].iUser).Push(t.sNation).Push(listTeam[j].iTeamID).Push(0).Text(listTeam[j].strName).Push(listTeam[j].sEmblem);
					else
						b.Push(0).Push((short)0).Push(0).Push(0).Text(string.Empty).Push((short)0);
				b.Push((byte)E_RESULT.NONE);
			}
		}), iMatches + " matches");
		return strFields;
	}

	/// <summary>The cups' season top records (nothing sends it): none.</summary>
	static string RequestCupSeasonTopRecord(Session s, CIn kIn)
	{
		s.Reply("ResponseCupSeasonTopRecord", o => o.Push(0), "none");
		return string.Empty;
	}
}
