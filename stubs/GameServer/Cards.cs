// Part of the stand-in for the game's server: the card screen (SCard), a card's growth (a stat or a position), its
// power-up with another card of the team (with a rate item or not), its transcendence, its contract and release, and the
// evaluation bought for it; each paid from the team's fund or points, which a request that finds too little fails with
// the result the game reads.
using System;
using System.Collections.Generic;
using Defines;

static partial class GameServer
{
	// What each costs or gives, the same as the data's tables (a1.lua.txt: PlayerGrowth_Stat_idx, PlayerGrowth_Pos_idx,
	// PlayerContract, PlayerRelease, PlayerEnchant).
	const int CARD_GROWTH_DP = 10;
	const int CARD_CONTRACT_FP = 1000;
	const int CARD_RELEASE_DP = 5;
	const int CARD_POWERUP_FP = 1000;
	const int CARD_EVALUATION_FP = 1000;
	// A transcendence (as ResponseEventInfo gives its price): its fund, and the transcendence items it takes.
	const int CARD_TRANSCEND_FP = 1000;
	const int CARD_TRANSCEND_ITEMS = 1;
	// The items the card menus use (their Item rows' type): a transcendence item, a contract extension, a power-up rate item.
	const short ITEM_TRANSCEND = 20;
	const short ITEM_CONTRACT = 24;
	const short ITEM_POWERUP_RATE = 25;
	// A contract runs 30 days on from now, or from the end of the one running (STPlayer.iContractEndTime holds its end,
	// in seconds since 1970).
	const int CARD_CONTRACT_SECONDS = 30 * 24 * 60 * 60;

	static void RenewContract(STPlayer p)
	{
		p.iContractEndTime = Math.Max(Now(), p.iContractEndTime) + CARD_CONTRACT_SECONDS;
	}
	// The results PopupError reads: too few points (DP), too little fund (FP).
	const int RESULT_DP_SHORT = 207;
	const int RESULT_FP_SHORT = 235;
	// The slot a card off both line-ups holds (STPlayer.iTeamFormatIdx1/2).
	const int CARD_RESERVE = 100;
	// The first of the four abilities of each stat type SCard.UpGradeStat sends: 1 offence, 2 defence, 3 mental,
	// 4 technique, 5 physical, 6 goalkeeping.
	static readonly E_PLAYER_AB_TYPE[] CARD_STAT_FIRST = { E_PLAYER_AB_TYPE.END, E_PLAYER_AB_TYPE.OFF_SHOOT, E_PLAYER_AB_TYPE.DEF_TACKLE,
		E_PLAYER_AB_TYPE.MEN_DECISION, E_PLAYER_AB_TYPE.TEC_DRIBBLE, E_PLAYER_AB_TYPE.PHY_VELOCITY, E_PLAYER_AB_TYPE.GK_HANDLING };
	// The evaluation items CardMenuEvaluation buys (RequestBuyItem2): two evaluations, then a slot's check, paid or not.
	const int CARD_EVALUATION_ITEM1 = 27001;
	const int CARD_EVALUATION_ITEM2 = 27002;
	const int CARD_EVALUATION_CHECK1 = 27003;
	const int CARD_EVALUATION_CHECK2 = 27004;

	static STPlayer CardOf(Team t, long i64PlayerID)
	{
		return t.listPlayer.Find(p => (long)p.ui64PlayerID == i64PlayerID);
	}

	// A request the team can't pay for: the result PopupError shows, the request done nothing.
	static void CardShort(Session s, int iResult)
	{
		s.Reply("NotifyError", o => o.Push(iResult), "result " + iResult + (iResult == RESULT_DP_SHORT ? " (too few points)" : " (too little fund)"));
	}

	// The card's level as STPlayer.GetLevelExp finds it from the data: each category sum up to 80 weighs its value (but
	// defence for a keeper, goalkeeping for the others), each 40 of the total a level, from 1 to its top.
	static void CardLevel(STPlayer p)
	{
		int[] aiCategory = p.GetAbCategory();
		int iTotal = 0;
		for (int i = 0; i < aiCategory.Length; i++)
		{
			bool bSkipped = p.eBestPosAbType == E_PLAYER_POS_AB.GK ? i == (int)E_PLAYER_AB_TYPE_CATEGORY.DEF : i == (int)E_PLAYER_AB_TYPE_CATEGORY.GK;
			if (!bSkipped && aiCategory[i] <= 80)
				iTotal += aiCategory[i];
		}
		p.iCostLevel = Math.Max(1, Math.Min(p.iMaxCostLevel, Math.Min(10, iTotal / 40 + 1)));
	}

	/// <summary>A stat's growth: the lowest ability of that type goes up by one, for its points.</summary>
	static string RequestUpgradeStat(Session s, CIn kIn)
	{
		long i64PlayerID;
		byte byStat;
		kIn.Pop(out i64PlayerID).Pop(out byStat);
		string strFields = "card " + i64PlayerID + ", stat type " + byStat;
		Team t = TeamOf(s);
		STPlayer p = t == null ? null : CardOf(t, i64PlayerID);
		if (p == null || byStat < 1 || byStat >= CARD_STAT_FIRST.Length)
			return strFields + ": no such card or stat, left unanswered";
		if (t.iDPoint < CARD_GROWTH_DP)
		{
			CardShort(s, RESULT_DP_SHORT);
			return strFields;
		}

		int iAb = (int)CARD_STAT_FIRST[byStat];
		for (int i = iAb + 1; i < (int)CARD_STAT_FIRST[byStat] + 4; i++)
			if (p.aiAbValues[i] < p.aiAbValues[iAb])
				iAb = i;
		p.aiAbValues[iAb]++;
		CardLevel(p);
		t.iDPoint -= CARD_GROWTH_DP;
		s.Reply("ResponseUpgradeStat", o => o.Push(i64PlayerID).Push((byte)iAb).Push((byte)p.aiAbValues[iAb]).Push(t.iDPoint),
			(E_PLAYER_AB_TYPE)iAb + " " + p.aiAbValues[iAb] + ", level " + p.iCostLevel + ", points " + t.iDPoint);
		return strFields;
	}

	/// <summary>A position's growth: its value goes up by one, for its points.</summary>
	static string RequestUpgradePos(Session s, CIn kIn)
	{
		long i64PlayerID;
		byte byPos;
		kIn.Pop(out i64PlayerID).Pop(out byPos);
		string strFields = "card " + i64PlayerID + ", position " + byPos;
		Team t = TeamOf(s);
		STPlayer p = t == null ? null : CardOf(t, i64PlayerID);
		if (p == null || byPos >= p.afPosAbValues.Length)
			return strFields + ": no such card or position, left unanswered";
		if (t.iDPoint < CARD_GROWTH_DP)
		{
			CardShort(s, RESULT_DP_SHORT);
			return strFields;
		}

		p.afPosAbValues[byPos]++;
		if (byPos == (int)p.eBestPosAbType)
			p.byBestPosValue = (byte)p.afPosAbValues[byPos];
		t.iDPoint -= CARD_GROWTH_DP;
		s.Reply("ResponseUpgradePos", o => o.Push(i64PlayerID).Push(byPos).Push((float)p.afPosAbValues[byPos]).Push(t.iDPoint),
			(E_PLAYER_POS_AB)byPos + " " + p.afPosAbValues[byPos] + ", points " + t.iDPoint);
		return strFields;
	}

	/// <summary>The contracts of the cards named (SCard sends one), each renewed for its fund.</summary>
	static string RequestContract(Session s, CIn kIn)
	{
		int iLen;
		byte[] abyCards;
		kIn.Pop(out iLen, out abyCards);
		CIn kCards = new CIn(abyCards);
		List<STPlayer> listCard = new List<STPlayer>();
		string strFields = "cards";
		Team t = TeamOf(s);
		for (int i = 0; i + 8 <= abyCards.Length; i += 8)
		{
			long i64PlayerID;
			kCards.Pop(out i64PlayerID);
			strFields += " " + i64PlayerID;
			STPlayer p = t == null ? null : CardOf(t, i64PlayerID);
			if (p != null)
				listCard.Add(p);
		}
		if (listCard.Count == 0)
			return strFields + ": no such card, left unanswered";
		if (t.iFPoint < CARD_CONTRACT_FP * listCard.Count)
		{
			CardShort(s, RESULT_FP_SHORT);
			return strFields;
		}

		foreach (STPlayer p in listCard)
			RenewContract(p);
		t.iFPoint -= CARD_CONTRACT_FP * listCard.Count;
		// The contracts' block: a count the card screen passes on unread, then each card and its contract's end.
		s.Reply("ResponseContract", o => o.Push(t.iFPoint).Block(b =>
		{
			b.Push(0).Push((short)listCard.Count);
			foreach (STPlayer p in listCard)
				b.Push(p.ui64PlayerID).Push(p.iContractEndTime);
		}), "fund " + t.iFPoint + ", " + listCard.Count + " contracts to " + DateTimeOffset.FromUnixTimeSeconds(listCard[0].iContractEndTime).ToString("yyyy-MM-dd"));
		return strFields;
	}

	/// <summary>A card off both line-ups leaves the team, for points.</summary>
	static string RequestReleasePlayer(Session s, CIn kIn)
	{
		long i64PlayerID;
		kIn.Pop(out i64PlayerID);
		string strFields = "card " + i64PlayerID;
		Team t = TeamOf(s);
		STPlayer p = t == null ? null : CardOf(t, i64PlayerID);
		if (p == null || p.iTeamFormatIdx1 != CARD_RESERVE || p.iTeamFormatIdx2 != CARD_RESERVE)
			return strFields + ": no such card off the line-ups, left unanswered";

		t.listPlayer.Remove(p);
		t.iDPoint += CARD_RELEASE_DP;
		s.Reply("ResponseReleasePlayer", o => o.Push(t.iDPoint).Push(i64PlayerID), "points " + t.iDPoint + ", " + t.listPlayer.Count + " cards left");
		return strFields;
	}

	// The card menus' items used on a card: a contract extension (type 24) from the card screen's items (SCard 5941), a
	// power-up rate item (25) with the card to use up (SCard 7804) and a transcendence item (20) with the card to transcend
	// with (7805). LoginNet reads each reply by the item's type.
	static partial void UseOtherItem(Session s, Team t, STInven stInven, byte[] abyUse, ref string strUsed)
	{
		switch (stInven.sItemType)
		{
		case ITEM_CONTRACT:
			strUsed = UseContractItem(s, t, stInven, abyUse);
			break;
		case ITEM_POWERUP_RATE:
			strUsed = UsePowerUpItem(s, t, stInven, abyUse);
			break;
		case ITEM_TRANSCEND:
			strUsed = UseTranscendItem(s, t, stInven, abyUse);
			break;
		}
	}

	// The contract runs 30 days more, as a renewed one, and the item is one fewer. LoginNet reads the card, its contract's
	// end, the item's slot and how many are left of it.
	static string UseContractItem(Session s, Team t, STInven stInven, byte[] abyUse)
	{
		long i64PlayerID;
		new CIn(abyUse).Pop(out i64PlayerID);
		STPlayer p = CardOf(t, i64PlayerID);
		if (p == null)
			return "card " + i64PlayerID + ": no such card, left unanswered";
		RenewContract(p);
		UseUp(t, stInven);
		byte[] abyInfo = ServerBytes(b => b.Push(ITEM_CONTRACT).Push(p.ui64PlayerID).Push(p.iContractEndTime).Push(stInven.sInvenSlotID).Push(stInven.sItemCount));
		s.Reply("ResponseUseItem", o => o.Push(stInven.sInvenSlotID).Bytes(abyInfo), "card " + i64PlayerID + "'s contract to " + DateTimeOffset.FromUnixTimeSeconds(p.iContractEndTime).ToString("yyyy-MM-dd") + ", " + stInven.sItemCount + " left");
		return "contract extension";
	}

	// A power-up as RequestPowerUp2's, with the rate item one fewer (the power-up here always succeeds). LoginNet reads the
	// item's slot and how many are left, then what ResponsePowerUp2 carries.
	static string UsePowerUpItem(Session s, Team t, STInven stInven, byte[] abyUse)
	{
		long i64PlayerID, i64PlayerIDConsumed;
		new CIn(abyUse).Pop(out i64PlayerID).Pop(out i64PlayerIDConsumed);
		string strFields = "card " + i64PlayerID + " with " + i64PlayerIDConsumed;
		string strLeft = Enchant(s, t, i64PlayerID, i64PlayerIDConsumed);
		if (strLeft != null)
			return strFields + strLeft;
		UseUp(t, stInven);
		STPlayer p = CardOf(t, i64PlayerID);
		byte[] abyInfo = ServerBytes(b => b.Push(ITEM_POWERUP_RATE).Push(stInven.sInvenSlotID).Push(stInven.sItemCount).Enchanted(t, p, i64PlayerIDConsumed));
		s.Reply("ResponseUseItem", o => o.Push(stInven.sInvenSlotID).Bytes(abyInfo), "result 1, enchant " + p.iEnchantLevel + ", fund " + t.iFPoint + ", " + stInven.sItemCount + " items left");
		return strFields + ", power-up rate item";
	}

	// A card of potential 10 transcends with another of potential 10 off the line-ups, which it uses up, for the
	// transcendence's fund and items: it becomes an all-star card. LoginNet reads the items' slots and how many are left
	// of each, the fund and points, the card and the one used up.
	static string UseTranscendItem(Session s, Team t, STInven stInven, byte[] abyUse)
	{
		long i64PlayerID, i64PlayerIDConsumed;
		new CIn(abyUse).Pop(out i64PlayerID).Pop(out i64PlayerIDConsumed);
		string strFields = "card " + i64PlayerID + " with " + i64PlayerIDConsumed;
		STPlayer p = CardOf(t, i64PlayerID), pConsumed = CardOf(t, i64PlayerIDConsumed);
		if (p == null || pConsumed == null || p == pConsumed || p.iMaxCostLevel != 10 || pConsumed.iMaxCostLevel != 10 || pConsumed.iTeamFormatIdx1 != CARD_RESERVE
			|| pConsumed.iTeamFormatIdx2 != CARD_RESERVE || p.ePlayerCardGrade == E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER || stInven.sItemCount < CARD_TRANSCEND_ITEMS)
			return strFields + ": no such cards of potential 10, or too few items, left unanswered";
		if (t.iFPoint < CARD_TRANSCEND_FP)
		{
			CardShort(s, RESULT_FP_SHORT);
			return strFields;
		}

		t.iFPoint -= CARD_TRANSCEND_FP;
		t.listPlayer.Remove(pConsumed);
		p.ePlayerCardGrade = E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER;
		for (int i = 0; i < CARD_TRANSCEND_ITEMS; i++)
			UseUp(t, stInven);
		byte[] abyInfo = ServerBytes(b => b.Push(ITEM_TRANSCEND).Push((short)1).Push(stInven.sInvenSlotID).Push(stInven.sItemCount).Push(t.iFPoint).Push(t.iDPoint)
			.Push(i64PlayerID).Push(i64PlayerIDConsumed));
		s.Reply("ResponseUseItem", o => o.Push(stInven.sInvenSlotID).Bytes(abyInfo), "card " + i64PlayerID + " all-star, fund " + t.iFPoint + ", " + stInven.sItemCount + " items left, "
			+ t.listPlayer.Count + " cards left");
		return strFields + ", transcendence";
	}

	static string RequestPowerUp(Session s, CIn kIn)
	{
		return PowerUp(s, kIn, false);
	}

	static string RequestPowerUp2(Session s, CIn kIn)
	{
		return PowerUp(s, kIn, true);
	}

	// A card's power-up with another card off the line-ups, which it uses up, for its fund: one enchant level more (up to
	// 6, 5 for an all-star card), each ability's enchant the level. Null when done; else what the log adds (a request the
	// team can't pay for answered with its result).
	static string Enchant(Session s, Team t, long i64PlayerID, long i64PlayerIDConsumed)
	{
		STPlayer p = t == null ? null : CardOf(t, i64PlayerID);
		STPlayer pConsumed = t == null ? null : CardOf(t, i64PlayerIDConsumed);
		int iTop = p != null && p.ePlayerCardGrade == E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER ? 5 : 6;
		if (p == null || pConsumed == null || p == pConsumed || pConsumed.iTeamFormatIdx1 != CARD_RESERVE || pConsumed.iTeamFormatIdx2 != CARD_RESERVE || p.iEnchantLevel >= iTop)
			return ": no such cards, or the card at its top, left unanswered";
		if (t.iFPoint < CARD_POWERUP_FP)
		{
			CardShort(s, RESULT_FP_SHORT);
			return "";
		}

		t.iFPoint -= CARD_POWERUP_FP;
		t.listPlayer.Remove(pConsumed);
		p.iEnchantLevel++;
		for (int i = 0; i < p.aiAbValuesEnchant.Length; i++)
			p.aiAbValuesEnchant[i] = p.iEnchantLevel;
		return null;
	}

	// The enchant level and each ability's, as the power-up's replies carry them.
	static byte[] EnchantBytes(STPlayer p)
	{
		return Array.ConvertAll(p.aiAbValuesEnchant, i => (byte)i);
	}

	// What a power-up's reply carries from its result on (ResponsePowerUp2, a rate item's ResponseUseItem): success, the
	// fund and points left, the card and the one used up, the enchant levels, the grade, the potential and the limited
	// edition's bonus level.
	static COut Enchanted(this COut kOut, Team t, STPlayer p, long i64PlayerIDConsumed)
	{
		return kOut.Push(1).Push(t.iFPoint).Push(t.iDPoint).Push((long)p.ui64PlayerID).Push(i64PlayerIDConsumed).Push((byte)p.iEnchantLevel)
			.Bytes(EnchantBytes(p)).Push((byte)p.ePlayerCardGrade).Push((byte)p.iMaxCostLevel).Push(p.iBonusEnchant);
	}

	// The power-up of the card screen (RequestPowerUp2 carries the result, 1: success, and the limited edition's bonus level).
	static string PowerUp(Session s, CIn kIn, bool bResult)
	{
		long i64PlayerID, i64PlayerIDConsumed;
		kIn.Pop(out i64PlayerID).Pop(out i64PlayerIDConsumed);
		string strFields = "card " + i64PlayerID + " with " + i64PlayerIDConsumed;
		Team t = TeamOf(s);
		string strLeft = Enchant(s, t, i64PlayerID, i64PlayerIDConsumed);
		if (strLeft != null)
			return strFields + strLeft;

		STPlayer p = CardOf(t, i64PlayerID);
		string strReply = "enchant " + p.iEnchantLevel + ", fund " + t.iFPoint + ", " + t.listPlayer.Count + " cards left";
		if (bResult)
			s.Reply("ResponsePowerUp2", o => o.Enchanted(t, p, i64PlayerIDConsumed), "result 1, " + strReply);
		else
			s.Reply("ResponsePowerUp", o => o.Push(t.iFPoint).Push(t.iDPoint).Push(i64PlayerID).Push(i64PlayerIDConsumed).Push((byte)p.iEnchantLevel)
				.Bytes(EnchantBytes(p)).Push((byte)p.ePlayerCardGrade).Push((byte)p.iMaxCostLevel), strReply);
		return strFields;
	}

	/// <summary>
	/// The card evaluation CardMenuEvaluation buys through RequestBuyItem2 (whose handler calls this first): true when the
	/// store item is one of the evaluation's and the reply is sent. Its user data is the card, then the item (an
	/// evaluation) or the slot and option (a check). An evaluation fills the card's first empty slot of four (three
	/// values each: checked, ability, bonus), slot n raising the first ability of the n-th category, by 1 (27001) or 2
	/// (27002); a check marks the slot checked. Each costs fund.
	/// </summary>
	static bool BuyCardEvaluation(Session s, int iStoreItemID, byte[] abyUserData)
	{
		if (iStoreItemID < CARD_EVALUATION_ITEM1 || iStoreItemID > CARD_EVALUATION_CHECK2)
			return false;
		Team t = TeamOf(s);
		long i64PlayerID = 0;
		if (abyUserData.Length >= 8)
			new CIn(abyUserData).Pop(out i64PlayerID);
		STPlayer p = t == null ? null : CardOf(t, i64PlayerID);
		if (p == null)
		{
			s.Note("evaluation of card " + i64PlayerID + ": no such card, left unanswered");
			return true;
		}
		if (t.iFPoint < CARD_EVALUATION_FP)
		{
			CardShort(s, RESULT_FP_SHORT);
			return true;
		}
		if (p.aiEvaluation == null || p.aiEvaluation.Length < 12)
			Array.Resize(ref p.aiEvaluation, 12);

		if (iStoreItemID == CARD_EVALUATION_ITEM1 || iStoreItemID == CARD_EVALUATION_ITEM2)
		{
			int iSlot = 0;
			while (iSlot < 4 && 0 < p.aiEvaluation[iSlot * 3 + 2])
				iSlot++;
			if (iSlot == 4)
			{
				s.Note("evaluation of card " + i64PlayerID + ": no empty slot, left unanswered");
				return true;
			}
			p.aiEvaluation[iSlot * 3] = 0;
			p.aiEvaluation[iSlot * 3 + 1] = iSlot * 4;
			p.aiEvaluation[iSlot * 3 + 2] = iStoreItemID == CARD_EVALUATION_ITEM1 ? 1 : 2;
			t.iFPoint -= CARD_EVALUATION_FP;
			s.Reply("ResponsePlayerEvaluation", o => o.Push(i64PlayerID).Push(t.iGPoint).Push(t.iFPoint).Push(t.iDPoint).Block(b =>
			{
				b.Push(p.aiEvaluation.Length);
				foreach (int i in p.aiEvaluation)
					b.Push((byte)i);
			}), "card " + i64PlayerID + ", slot " + iSlot + ": " + (E_PLAYER_AB_TYPE)(iSlot * 4) + " +" + p.aiEvaluation[iSlot * 3 + 2] + ", fund " + t.iFPoint);
			return true;
		}

		int iCheckSlot = -1;
		if (abyUserData.Length >= 12)
			new CIn(abyUserData).Pop(out i64PlayerID).Pop(out iCheckSlot);
		if (iCheckSlot < 0 || iCheckSlot >= 4 || p.aiEvaluation[iCheckSlot * 3 + 2] <= 0)
		{
			s.Note("check of card " + i64PlayerID + ", slot " + iCheckSlot + ": no filled slot, left unanswered");
			return true;
		}
		p.aiEvaluation[iCheckSlot * 3] = 1;
		t.iFPoint -= CARD_EVALUATION_FP;
		s.Reply("ResponsePlayerEvaluationCheck", o => o.Push(i64PlayerID).Block(b => b.Push(iCheckSlot).Push((byte)1)).Push(t.iGPoint).Push(t.iFPoint).Push(t.iDPoint),
			"card " + i64PlayerID + ", slot " + iCheckSlot + " checked, fund " + t.iFPoint);
		return true;
	}
}
