// Part of the stand-in for the game's server: its small state, the accounts it registered and the team each made,
// in memory for the run. What a request changes is kept here; lists it has no rows for stay empty.
using System;
using System.Collections.Generic;
using Defines;

sealed class Account
{
	public string strID;
	// Null for an account first seen at login (a LINE or other sign-in): its token is checked by its
	// own provider, not here.
	public string strToken;
	// Made by team creation; null until then, so game login leads to team creation.
	public Team team;
	// The team being made: the name reserved, the players offered and picked.
	public TeamCreation creation;
}

sealed class TeamCreation
{
	public string strName;
	public List<STPlayer> listOffered = new List<STPlayer>();
	public List<STPlayer> listSquad = new List<STPlayer>();
	public short sNation;
	public short sEmblem;
}

/// <summary>A team: its players as the game's own records, its currencies and settings. Each part of the server adds what its requests keep.</summary>
sealed partial class Team
{
	static int s_iLastTeamID;

	public readonly int iTeamID = ++s_iLastTeamID;
	public string strName;
	public short sNation;
	public short sEmblem = 1;
	public short sUniform = 1;
	// The fund, the paid points and the fame, as game login and team info give them.
	public int iFPoint;
	public int iDPoint;
	public int iFamePoint;
	// The sum of the squad's 18 cost levels a swap may reach (SSquad).
	public int iSalaryCap = 150;
	public int iGPoint;
	public int iSocialPoint;
	public short sMaxPlayerCount = 30;
	public int iMaxInvenSlotCount = 40;
	public List<STPlayer> listPlayer = new List<STPlayer>();
	public byte[] abyFormation1;
	public byte[] abyFormation2;
}

static partial class GameServer
{
	static readonly Dictionary<string, Account> _dicAccount = new Dictionary<string, Account>();
	static int _iGuestCnt;
	static ulong _ui64LastPlayerID;
	static int _iLastLicense = 1000;

	// Positions in a squad of 18 the way a team is laid out: a keeper, a back four, four in midfield and two up
	// front, then the bench.
	static readonly E_PLAYER_POS_AB[] SQUAD_POSITIONS = {
		E_PLAYER_POS_AB.GK, E_PLAYER_POS_AB.LB, E_PLAYER_POS_AB.CB, E_PLAYER_POS_AB.CB, E_PLAYER_POS_AB.RB,
		E_PLAYER_POS_AB.LM, E_PLAYER_POS_AB.CM, E_PLAYER_POS_AB.CM, E_PLAYER_POS_AB.RM, E_PLAYER_POS_AB.ST, E_PLAYER_POS_AB.ST,
		E_PLAYER_POS_AB.GK, E_PLAYER_POS_AB.CB, E_PLAYER_POS_AB.RB, E_PLAYER_POS_AB.CDM, E_PLAYER_POS_AB.CAM, E_PLAYER_POS_AB.LWF, E_PLAYER_POS_AB.RWF,
	};

	/// <summary>A new player of that position: plain values, the name numbered by its license.</summary>
	static STPlayer NewPlayer(E_PLAYER_POS_AB ePos, int iFormatIdx, E_NATION eNation)
	{
		STPlayer stPlayer = new STPlayer();
		stPlayer.ui64PlayerID = ++_ui64LastPlayerID;
		stPlayer.iLicenseNumber = ++_iLastLicense;
		stPlayer.iOriginID = stPlayer.iLicenseNumber;
		stPlayer.strPlayerName = "Player " + stPlayer.iLicenseNumber;
		stPlayer.strPlayerShort = "P" + stPlayer.iLicenseNumber;
		stPlayer.iAge = 24;
		stPlayer.iHeight = 180;
		stPlayer.iWeight = 75;
		stPlayer.ePlayerNationID = eNation;
		stPlayer.iNationality = (int)eNation;
		stPlayer.iMaxCostLevel = 5;
		// The contract's end, in seconds since 1970: 30 days on.
		stPlayer.iContractEndTime = GameServer.Now() + 30 * 86400;
		stPlayer.eBestPosAbType = ePos;
		stPlayer.byBestPosValue = 60;
		stPlayer.iHealth = 100;
		stPlayer.iTeamFormatIdx1 = iFormatIdx;
		stPlayer.iTeamFormatIdx2 = iFormatIdx;
		stPlayer.ePlayerCardGrade = E_CARDGRADE.E_CARDGRADE_NORMAL;
		stPlayer.afPosAbValues[(int)ePos] = 60;
		// On the game's scale (STPlayer.GetLevelExp): four abilities of 5 make a category of 20, below the 80 where growth
		// stops, and the five weighed ones level 3, below the top.
		for (int i = 0; i < stPlayer.aiAbValues.Length; i++)
			stPlayer.aiAbValues[i] = 5;
		CardLevel(stPlayer);
		stPlayer.aiEvaluation = new int[0];
		return stPlayer;
	}
}
