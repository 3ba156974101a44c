// Part of the stand-in for the game's server: the squad screen's saves (SSquad). The line-up's places, formation,
// tactics, key players, runs forward and auto change options go into the team's formation bytes (league and free),
// the places into its players' iTeamFormatIdx1/2, the colours into its team colours; the team base info and the
// players info give them back.
using System;
using System.Collections.Generic;
using Defines;
using static vsmMatchFormation;

sealed partial class Team
{
	// RequestPersonalTactic's attack and defence buffers as sent: no reply and no screen reads them back.
	public byte[] abySquadPersonalAttack = new byte[0];
	public byte[] abySquadPersonalDefence = new byte[0];
}

static partial class GameServer
{
	// Two team colours the same: NotifyError's code, on which the squad screen clears its colours.
	static readonly int RESULT_DUPLICATED_TEAM_COLOR = (int)RES_RESULT.DUPLICATED_TEAM_COLOR;
	// A key-player slot with nobody in it, as the formation keeps it.
	const ulong KEY_PLAYER_NONE = 255;
	// Outside the squad of 18, as the players info gives a place.
	const int PLACE_NONE = 100;

	// The squad's player item a new team holds: eleven contract extensions (item type 24, the Item row 216 of the game's
	// data), as many as the squad's item menu uses on all the starters at once (SSquad.RequestUseItemPlayerItem:
	// 11 <= _iItemCount); one used on a player is answered as on a card (Cards.cs). The shop does not sell it.
	static readonly StoreItem SQUAD_ITEM = new StoreItem { iItemID = 216, sItemType = ITEM_CONTRACT, eCurrency = E_CURRENCY.NOSELL, iCount = 11 };

	static void GiveSquadItem(Team t)
	{
		NewInven(t, SQUAD_ITEM, 0);
	}

	static bool SquadFree(byte byLineUp)
	{
		return byLineUp == (byte)E_LINEUP.FREE;
	}

	static string SquadLineUp(byte byLineUp)
	{
		return SquadFree(byLineUp) ? "free" : "league";
	}

	static FmtFormation SquadFormation(Team t, byte byLineUp)
	{
		return AMiscGame.FmtDecodeFormation(SquadFree(byLineUp) ? t.abyFormation2 : t.abyFormation1);
	}

	static void KeepSquadFormation(Team t, byte byLineUp, FmtFormation stFmt)
	{
		if (SquadFree(byLineUp))
			t.abyFormation2 = AMiscGame.FmtEncodeFormation(stFmt);
		else
			t.abyFormation1 = AMiscGame.FmtEncodeFormation(stFmt);
	}

	// The squad's places: a player id and its place for each player sent; the team's others leave the squad.
	static int KeepSquadPlaces(Team t, byte byLineUp, byte[] abyPlaces)
	{
		foreach (STPlayer p in t.listPlayer)
			if (SquadFree(byLineUp))
				p.iTeamFormatIdx2 = PLACE_NONE;
			else
				p.iTeamFormatIdx1 = PLACE_NONE;
		CIn kIn = new CIn(abyPlaces);
		int iPlaced = 0;
		for (int i = 0; i + 12 <= abyPlaces.Length; i += 12)
		{
			ulong ui64PlayerID;
			int iPlace;
			kIn.Pop(out ui64PlayerID).Pop(out iPlace);
			STPlayer p = t.listPlayer.Find(e => e.ui64PlayerID == ui64PlayerID);
			if (p == null)
				continue;
			if (SquadFree(byLineUp))
				p.iTeamFormatIdx2 = iPlace;
			else
				p.iTeamFormatIdx1 = iPlace;
			iPlaced++;
		}
		return iPlaced;
	}

	// Each starter's cell on the pitch, in place order: its line, then its column.
	static void KeepSquadCells(FmtFormation stFmt, byte[] abyCells)
	{
		CIn kIn = new CIn(abyCells);
		for (int i = 0; i < stFmt.loc_normal.Length && (i + 1) * 8 <= abyCells.Length; i++)
		{
			int iLine, iColumn;
			kIn.Pop(out iLine).Pop(out iColumn);
			stFmt.loc_normal[i] = new FmtLocation { line = (EFmtLocVertical)iLine, seq = (EFmtLocHorizontal)iColumn };
		}
	}

	// Each key-player slot's place in the line-up, -1 for nobody.
	static void KeepSquadKeyPlayers(FmtFormation stFmt, byte[] abyKeyPlayers)
	{
		CIn kIn = new CIn(abyKeyPlayers);
		for (int i = 0; i < stFmt.iKeyPlayerUniqueIndex.Length && (i + 1) * 4 <= abyKeyPlayers.Length; i++)
		{
			int iPlace;
			kIn.Pop(out iPlace);
			stFmt.iKeyPlayerUniqueIndex[i] = iPlace < 0 ? KEY_PLAYER_NONE : (ulong)iPlace;
		}
	}

	// Each starter's run forward, in place order: the line and column it runs to, and when.
	static void KeepSquadRuns(FmtFormation stFmt, byte[] abyRuns)
	{
		for (int i = 0; i < stFmt.overlap.Length && (i + 1) * 3 <= abyRuns.Length; i++)
		{
			stFmt.overlap[i] = new FmtOverlapping();
			stFmt.overlap[i].ovrLoc.line = (EFmtLocVertical)abyRuns[i * 3];
			stFmt.overlap[i].ovrLoc.seq = (EFmtLocHorizontal)abyRuns[i * 3 + 1];
			stFmt.overlap[i].ovrType = (EFmtOverlapType)abyRuns[i * 3 + 2];
		}
	}

	/// <summary>
	/// The save of requests 121, 164 and 165 (each the one before with a field more): the line-up's tactics, places,
	/// cells and colours, then the key players and runs forward where sent. Two colours the same are refused.
	/// </summary>
	static string SquadSave(Session s, byte byLineUp, byte byAttack, byte byDefence, byte[] abyPlaces, byte[] abyCells, short sColor1, short sColor2, byte[] abyKeyPlayers, byte[] abyRuns)
	{
		string strFields = SquadLineUp(byLineUp) + ", attack " + byAttack + ", defence " + byDefence + ", " + abyPlaces.Length / 12 + " places, colours " + sColor1 + " and " + sColor2
			+ (abyKeyPlayers == null ? string.Empty : ", key players " + SquadKeyPlayers(abyKeyPlayers)) + (abyRuns == null ? string.Empty : ", fixed points " + SquadRuns(abyRuns, abyCells));
		Team t = TeamOf(s);
		if (t == null)
			return strFields + ": no team, left unanswered";
		if (0 < sColor1 && sColor1 == sColor2)
		{
			s.Reply("NotifyError", o => o.Push(RESULT_DUPLICATED_TEAM_COLOR), "result " + RESULT_DUPLICATED_TEAM_COLOR + " (the same colour twice), nothing kept");
			return strFields;
		}

		FmtFormation stFmt = SquadFormation(t, byLineUp);
		stFmt.iAtkSimpleStrategyOption = byAttack;
		stFmt.iDefSimpleStrategyOption = byDefence;
		KeepSquadCells(stFmt, abyCells);
		if (abyKeyPlayers != null)
			KeepSquadKeyPlayers(stFmt, abyKeyPlayers);
		if (abyRuns != null)
			KeepSquadRuns(stFmt, abyRuns);
		KeepSquadFormation(t, byLineUp, stFmt);
		int iPlaced = KeepSquadPlaces(t, byLineUp, abyPlaces);
		int iColor = SquadFree(byLineUp) ? 2 : 0;
		t.asTeamColor[iColor] = Math.Max((short)0, sColor1);
		t.asTeamColor[iColor + 1] = Math.Max((short)0, sColor2);
		s.Reply("ResponseTeamTacticAndPositionAndTeamColor", o => o.Push(byLineUp), SquadLineUp(byLineUp) + " kept: " + iPlaced + " players placed, " + SquadShape(stFmt));
		return strFields;
	}

	// Each key-player slot's place in the line-up, "-" for nobody ("9 3 - ...").
	static string SquadKeyPlayers(byte[] abyKeyPlayers)
	{
		CIn kIn = new CIn(abyKeyPlayers);
		List<string> listPlace = new List<string>();
		for (int i = 0; (i + 1) * 4 <= abyKeyPlayers.Length; i++)
		{
			int iPlace;
			kIn.Pop(out iPlace);
			listPlace.Add(iPlace < 0 ? "-" : iPlace.ToString());
		}
		return string.Join(" ", listPlace);
	}

	// The starters that run to a fixed point away from their own cell, by place: the point's line and column ("place 9 to
	// 1,2").
	static string SquadRuns(byte[] abyRuns, byte[] abyCells)
	{
		CIn kIn = new CIn(abyCells);
		List<string> listRun = new List<string>();
		for (int i = 0; (i + 1) * 3 <= abyRuns.Length && (i + 1) * 8 <= abyCells.Length; i++)
		{
			int iLine, iColumn;
			kIn.Pop(out iLine).Pop(out iColumn);
			if (abyRuns[i * 3 + 2] != (byte)EFmtOverlapType.eFmtOvrTypeNone && (abyRuns[i * 3] != iLine || abyRuns[i * 3 + 1] != iColumn))
				listRun.Add("place " + i + " to " + abyRuns[i * 3] + "," + abyRuns[i * 3 + 1]);
		}
		return listRun.Count == 0 ? "none" : string.Join(", ", listRun);
	}

	// The starters per line from the back, as the squad screen shows a formation ("4-4-2").
	static string SquadShape(FmtFormation stFmt)
	{
		int[] aiLine = new int[6];
		foreach (FmtLocation loc in stFmt.loc_normal)
			if ((int)loc.line < 5)
				aiLine[(int)loc.line]++;
		List<string> listLine = new List<string>();
		for (int i = 4; i >= 0; i--)
			if (0 < aiLine[i])
				listLine.Add(aiLine[i].ToString());
		return string.Join("-", listLine);
	}

	static string RequestTeamTacticAndPositionAndTeamColor(Session s, CIn kIn)
	{
		byte byLineUp, byAttack, byDefence;
		int iLen;
		byte[] abyPlaces, abyCells;
		short sColor1, sColor2;
		kIn.Pop(out byLineUp).Pop(out byAttack).Pop(out byDefence).Pop(out iLen, out abyPlaces).Pop(out iLen, out abyCells).Pop(out sColor1).Pop(out sColor2);
		return SquadSave(s, byLineUp, byAttack, byDefence, abyPlaces, abyCells, sColor1, sColor2, null, null);
	}

	static string RequestTeamTacticAndPositionAndTeamColorAndKeyPlayer(Session s, CIn kIn)
	{
		byte byLineUp, byAttack, byDefence;
		int iLen;
		byte[] abyPlaces, abyCells, abyKeyPlayers;
		short sColor1, sColor2;
		kIn.Pop(out byLineUp).Pop(out byAttack).Pop(out byDefence).Pop(out iLen, out abyPlaces).Pop(out iLen, out abyCells).Pop(out sColor1).Pop(out sColor2)
			.Pop(out iLen, out abyKeyPlayers);
		return SquadSave(s, byLineUp, byAttack, byDefence, abyPlaces, abyCells, sColor1, sColor2, abyKeyPlayers, null);
	}

	static string RequestTeamTacticAndPositionAndTeamColorAndKeyPlayerOverlap(Session s, CIn kIn)
	{
		byte byLineUp, byAttack, byDefence;
		int iLen;
		byte[] abyPlaces, abyCells, abyKeyPlayers, abyRuns;
		short sColor1, sColor2;
		kIn.Pop(out byLineUp).Pop(out byAttack).Pop(out byDefence).Pop(out iLen, out abyPlaces).Pop(out iLen, out abyCells).Pop(out sColor1).Pop(out sColor2)
			.Pop(out iLen, out abyKeyPlayers).Pop(out iLen, out abyRuns);
		return SquadSave(s, byLineUp, byAttack, byDefence, abyPlaces, abyCells, sColor1, sColor2, abyKeyPlayers, abyRuns);
	}

	static string RequestTeamTactic(Session s, CIn kIn)
	{
		byte byLineUp, byAttack, byDefence;
		kIn.Pop(out byLineUp).Pop(out byAttack).Pop(out byDefence);
		string strFields = SquadLineUp(byLineUp) + ", attack " + byAttack + ", defence " + byDefence;
		Team t = TeamOf(s);
		if (t == null)
			return strFields + ": no team, left unanswered";
		FmtFormation stFmt = SquadFormation(t, byLineUp);
		stFmt.iAtkSimpleStrategyOption = byAttack;
		stFmt.iDefSimpleStrategyOption = byDefence;
		KeepSquadFormation(t, byLineUp, stFmt);
		s.Reply("ResponseTeamTactic", o => { }, "kept");
		return strFields;
	}

	static string RequestPersonalTactic(Session s, CIn kIn)
	{
		int iLenAttack, iLenDefence;
		byte[] abyAttack, abyDefence;
		kIn.Pop(out iLenAttack, out abyAttack).Pop(out iLenDefence, out abyDefence);
		string strFields = "attack " + iLenAttack + " bytes, defence " + iLenDefence + " bytes";
		Team t = TeamOf(s);
		if (t == null)
			return strFields + ": no team, left unanswered";
		t.abySquadPersonalAttack = abyAttack;
		t.abySquadPersonalDefence = abyDefence;
		s.Reply("ResponsePersonalTactic", o => { }, "kept");
		return strFields;
	}

	static string RequestChangePosition(Session s, CIn kIn)
	{
		byte byLineUp;
		int iLen;
		byte[] abyPlaces, abyCells;
		kIn.Pop(out byLineUp).Pop(out iLen, out abyPlaces).Pop(out iLen, out abyCells);
		string strFields = SquadLineUp(byLineUp) + ", " + abyPlaces.Length / 12 + " places";
		Team t = TeamOf(s);
		if (t == null)
			return strFields + ": no team, left unanswered";
		FmtFormation stFmt = SquadFormation(t, byLineUp);
		KeepSquadCells(stFmt, abyCells);
		KeepSquadFormation(t, byLineUp, stFmt);
		int iPlaced = KeepSquadPlaces(t, byLineUp, abyPlaces);
		s.Reply("ResponseChangePosition", o => { }, iPlaced + " players placed, " + SquadShape(stFmt));
		return strFields;
	}

	/// <summary>The key players alone: each slot's place in the line-up (-1 for nobody), given back a byte a slot.</summary>
	static string RequestFixKeyPlayer(Session s, CIn kIn)
	{
		byte byLineUp;
		int iLen;
		byte[] abyKeyPlayers;
		kIn.Pop(out byLineUp).Pop(out iLen, out abyKeyPlayers);
		string strFields = SquadLineUp(byLineUp) + ", " + abyKeyPlayers.Length / 4 + " key players";
		Team t = TeamOf(s);
		if (t == null)
			return strFields + ": no team, left unanswered";
		FmtFormation stFmt = SquadFormation(t, byLineUp);
		KeepSquadKeyPlayers(stFmt, abyKeyPlayers);
		KeepSquadFormation(t, byLineUp, stFmt);
		byte[] abyKept = new byte[Math.Min(abyKeyPlayers.Length / 4, stFmt.iKeyPlayerUniqueIndex.Length)];
		for (int i = 0; i < abyKept.Length; i++)
			abyKept[i] = (byte)stFmt.iKeyPlayerUniqueIndex[i];
		s.Reply("ResponseFixKeyPlayer", o => o.Push(byLineUp).Bytes(abyKept), abyKept.Length + " slots");
		return strFields;
	}

	/// <summary>
	/// The auto change options: a byte for all of them, then five bytes a set (on or off, then its time, fitness,
	/// position and ability options), as SSquad sends and LoginNet reads them; given back as kept.
	/// </summary>
	static string RequestTacticAutoChangeOption(Session s, CIn kIn)
	{
		byte byLineUp;
		int iLen;
		byte[] abyOptions;
		kIn.Pop(out byLineUp).Pop(out iLen, out abyOptions);
		string strFields = SquadLineUp(byLineUp) + ", " + SquadAutoChangeSets(abyOptions);
		Team t = TeamOf(s);
		if (t == null || abyOptions.Length < 1)
			return strFields + ": no team or no options, left unanswered";
		FmtFormation stFmt = SquadFormation(t, byLineUp);
		int iSets = (int)PLAYER_AUTO_CHANGE_OPTION.AUTOCHANGE_OPTION_ENABLE_OFFSET;
		stFmt.stAutoChange.iIsAllOptionEnable = abyOptions[0];
		for (int i = 0; i < iSets && 1 + (i + 1) * 5 <= abyOptions.Length; i++)
		{
			PLAYER_AUTO_CHANGE_SET stSet = stFmt.stAutoChange.astAutoChangeSet[i];
			stSet.iChangeSetEnabled = abyOptions[1 + i * 5];
			for (int j = 0; j < 4; j++)
				stSet.iChangeOption[j] = abyOptions[2 + i * 5 + j];
		}
		KeepSquadFormation(t, byLineUp, stFmt);

		COut kOptions = new COut();
		kOptions.Push((byte)stFmt.stAutoChange.iIsAllOptionEnable);
		for (int i = 0; i < iSets; i++)
		{
			PLAYER_AUTO_CHANGE_SET stSet = stFmt.stAutoChange.astAutoChangeSet[i];
			kOptions.Push((byte)stSet.iChangeSetEnabled);
			for (int j = 0; j < 4; j++)
				kOptions.Push((byte)stSet.iChangeOption[j]);
		}
		byte[] abyKept = kOptions.ToArray();
		s.Reply("ResponseTacticAutoChangeOption", o => o.Push(byLineUp).Bytes(abyKept), SquadAutoChangeSets(abyKept));
		return strFields;
	}

	// The auto change sets turned on in the options' bytes, each with its time, fitness, position and grade options (the
	// index of each in the squad screen's tables): "on: set 1 (time 4, fitness 2, position 1, grade 3)".
	static string SquadAutoChangeSets(byte[] abyOptions)
	{
		List<string> listOn = new List<string>();
		for (int i = 0; 1 + (i + 1) * 5 <= abyOptions.Length; i++)
			if (abyOptions[1 + i * 5] == 1)
				listOn.Add("set " + (i + 1) + " (time " + abyOptions[2 + i * 5] + ", fitness " + abyOptions[3 + i * 5] + ", position " + abyOptions[4 + i * 5]
					+ ", grade " + abyOptions[5 + i * 5] + ")");
		return "on: " + (listOn.Count == 0 ? "none" : string.Join(", ", listOn));
	}
}
