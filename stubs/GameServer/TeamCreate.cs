// Part of the stand-in for the game's server: team creation (STeamCreate), the name reserved, the star players and
// packs offered, the squad of 18 made from the two picks, then the team itself.
using System;
using System.Collections.Generic;
using System.Linq;
using Defines;
using static vsmMatchFormation;

static partial class GameServer
{
	// A team name another team holds (ErrorInfo 10005 in the game's text data).
	const int RESULT_NAME_TAKEN = 10005;
	// What a new team starts with.
	const int START_FPOINT = 100000;
	const int START_DPOINT = 100;
	// Six star players, two of each outfield group, from which STeamCreate's page 2 picks two of different groups.
	static readonly E_PLAYER_POS_AB[] OFFERED_POSITIONS = { E_PLAYER_POS_AB.ST, E_PLAYER_POS_AB.LWF, E_PLAYER_POS_AB.CM, E_PLAYER_POS_AB.CAM, E_PLAYER_POS_AB.CB, E_PLAYER_POS_AB.LB };
	// The packs page 3 offers: each a nation and its emblem.
	static readonly (E_NATION eNation, short sEmblem)[] PACKS = { (E_NATION.KOREA, 1), (E_NATION.ENGLAND, 2), (E_NATION.ITALY, 3) };

	static string RequestReserveTeamName(Session s, CIn kIn)
	{
		int iLen;
		byte[] abyName;
		kIn.Pop(out iLen, out abyName);
		string strName = Wire.Text(abyName);
		if (s.account == null)
			return "name " + strName + ": no login on this connection, left unanswered";

		if (_dicAccount.Values.Any(a => a.team != null && a.team.strName == strName))
		{
			s.Reply("ResponseReserveTeamName", o => o.Push(RESULT_NAME_TAKEN).Bytes(abyName).Push(0, new byte[0]), "result " + RESULT_NAME_TAKEN + " (name taken)");
			return "name " + strName;
		}

		TeamCreation creation = s.account.creation = new TeamCreation();
		creation.strName = strName;
		foreach (E_PLAYER_POS_AB ePos in OFFERED_POSITIONS)
		{
			STPlayer stPlayer = NewPlayer(ePos, 0, E_NATION.KOREA);
			stPlayer.ePlayerCardGrade = E_CARDGRADE.E_CARDGRADE_STARPLAYER;
			creation.listOffered.Add(stPlayer);
		}
		s.Reply("ResponseReserveTeamName", o => o.Push(RESULT_OK).Bytes(abyName).Block(b =>
		{
			b.Push(creation.listOffered.Count);
			foreach (STPlayer p in creation.listOffered)
				b.OfferedPlayer(p, false);
			b.Push((short)PACKS.Length);
			foreach ((E_NATION eNation, short sEmblem) in PACKS)
				b.Push((short)eNation).Push(sEmblem);
		}), "result 0, " + creation.listOffered.Count + " star players, " + PACKS.Length + " packs");
		return "name " + strName;
	}

	/// <summary>The squad of 18 for the two picked stars and a pack: each star takes the first place of its group.</summary>
	static string RequestPreCreateTeam(Session s, CIn kIn)
	{
		int iLicense1, iLicense2;
		short sPack;
		kIn.Pop(out iLicense1).Pop(out iLicense2).Pop(out sPack);
		string strFields = "picks " + iLicense1 + " and " + iLicense2 + ", pack " + sPack;
		TeamCreation creation = s.account?.creation;
		if (creation == null || sPack < 0 || sPack >= PACKS.Length)
			return strFields + ": no name reserved or no such pack, left unanswered";

		creation.sNation = (short)PACKS[sPack].eNation;
		creation.sEmblem = PACKS[sPack].sEmblem;
		creation.listSquad.Clear();
		for (int i = 0; i < SQUAD_POSITIONS.Length; i++)
			creation.listSquad.Add(NewPlayer(SQUAD_POSITIONS[i], i, PACKS[sPack].eNation));
		foreach (int iLicense in new[] { iLicense1, iLicense2 })
		{
			STPlayer stStar = creation.listOffered.Find(p => p.iLicenseNumber == iLicense);
			int iPlace = stStar == null ? -1 : creation.listSquad.FindIndex(p => p.GetPosAbCategory() == stStar.GetPosAbCategory() && p.ePlayerCardGrade == E_CARDGRADE.E_CARDGRADE_NORMAL);
			if (iPlace < 0)
				continue;
			stStar.iTeamFormatIdx1 = stStar.iTeamFormatIdx2 = iPlace;
			creation.listSquad[iPlace] = stStar;
		}
		// The reply carries no count: STeamCreate reads 18.
		s.Reply("ResponsePreCreateTeam", o => o.Push(RESULT_OK).Block(b =>
		{
			foreach (STPlayer p in creation.listSquad)
				b.OfferedPlayer(p, true);
		}), "result 0, " + creation.listSquad.Count + " players");
		return strFields;
	}

	static string RequestCreateTeam(Session s, CIn kIn)
	{
		TeamCreation creation = s.account?.creation;
		if (creation == null || creation.listSquad.Count == 0)
			return "no squad made yet, left unanswered";

		Team team = new Team();
		team.strName = creation.strName;
		team.sNation = creation.sNation;
		team.sEmblem = creation.sEmblem;
		team.iFPoint = START_FPOINT;
		team.iDPoint = START_DPOINT;
		team.listPlayer.AddRange(creation.listSquad);
		team.abyFormation1 = team.abyFormation2 = AMiscGame.FmtEncodeFormation(Formation442());
		GiveClubKit(team);
		GiveSquadItem(team);
		s.account.team = team;
		s.account.creation = null;
		s.Reply("ResponseCreateTeam", o => o.Push(RESULT_OK).Push(team.iFPoint).Push(team.iDPoint), "result 0, fund " + team.iFPoint + ", points " + team.iDPoint);
		return "team " + team.strName;
	}

	// A 4-4-2 in the order of SQUAD_POSITIONS' starters: keeper, back four, midfield four, two forwards.
	static FmtFormation Formation442()
	{
		FmtFormation stFmt = new FmtFormation();
		(EFmtLocVertical, EFmtLocHorizontal)[] aLoc = {
			(EFmtLocVertical.eFmtLocVerticalGK, EFmtLocHorizontal.eFmtLocCenterCenter),
			(EFmtLocVertical.eFmtLocVerticalDF, EFmtLocHorizontal.eFmtLocLeft), (EFmtLocVertical.eFmtLocVerticalDF, EFmtLocHorizontal.eFmtLocCenterLeft),
			(EFmtLocVertical.eFmtLocVerticalDF, EFmtLocHorizontal.eFmtLocCenterRight), (EFmtLocVertical.eFmtLocVerticalDF, EFmtLocHorizontal.eFmtLocRight),
			(EFmtLocVertical.eFmtLocVerticalMF, EFmtLocHorizontal.eFmtLocLeft), (EFmtLocVertical.eFmtLocVerticalMF, EFmtLocHorizontal.eFmtLocCenterLeft),
			(EFmtLocVertical.eFmtLocVerticalMF, EFmtLocHorizontal.eFmtLocCenterRight), (EFmtLocVertical.eFmtLocVerticalMF, EFmtLocHorizontal.eFmtLocRight),
			(EFmtLocVertical.eFmtLocVerticalFW, EFmtLocHorizontal.eFmtLocCenterLeft), (EFmtLocVertical.eFmtLocVerticalFW, EFmtLocHorizontal.eFmtLocCenterRight),
		};
		for (int i = 0; i < aLoc.Length; i++)
		{
			stFmt.loc_normal[i] = new FmtLocation { line = aLoc[i].Item1, seq = aLoc[i].Item2 };
			stFmt.overlap[i] = new FmtOverlapping();
		}
		stFmt.attLine = EFmtAttDefLine.eFmtAttDef_underFW;
		stFmt.defLine = EFmtAttDefLine.eFmtAttDef_underDF;
		stFmt.defLineAttRate = 0.5f;
		stFmt.widthRate = 3.9f;
		for (int i = 0; i < stFmt.stAutoChange.astAutoChangeSet.Length; i++)
			stFmt.stAutoChange.astAutoChangeSet[i] = new PLAYER_AUTO_CHANGE_SET();
		for (int i = 0; i < stFmt.iKeyPlayerUniqueIndex.Length; i++)
			stFmt.iKeyPlayerUniqueIndex[i] = KEY_PLAYER_NONE;
		return stFmt;
	}
}
