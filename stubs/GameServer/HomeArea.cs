// Part of the stand-in for the game's server: what the home screen and its popups ask for after its first load, the
// event info, the mailbox (message service), the tickets, missions, achievements and tutorial quests, the LINE event,
// another team's info, and the requests of a logged-in client that read no reply (billing info, posts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Defines;

/// <summary>A letter in a team's mailbox: what it gives when claimed, as ResponseGetInfoTeamLetterBox reads one.</summary>
sealed class HomeLetter
{
	public int iIndex;
	public int iLetterBoxID;
	public short sLetterBoxType;
	// "<kind>_<language key>_<text>": the game skips the first part and reads key and text pairs (10 is English).
	public string strMessage;
	public int iFPoint;
	public int iDPoint;
	// The store item it hands out (0: none), given as bought when the letter is claimed.
	public int iItemID;
	public uint uiRegDate;
	public uint uiExpireDate;
}

sealed partial class Team
{
	// The mailbox. A new team finds its welcome letter (index 1 and letter box 1001101 are the ones the home's
	// tutorial claims and scrolls to, HomeMessages), then a letter with a lucky box.
	public List<HomeLetter> listHomeLetter = new List<HomeLetter> { GameServer.WelcomeLetter(), GameServer.LuckyBoxLetter() };
	public int iHomeLastLetterIndex = 2;
	// The ticket clock: when the last ticket came (0: the team has not asked for its tickets yet).
	public int iHomeTicketClock;
	// Attendance: the days attended and the last day one was counted on (days since 1970).
	public int iHomeAttendDays;
	public int iHomeAttendLastDay;
	// The LINE event: its progress, the golden balls counted, and the five stages cleared and rewarded (bit i).
	public int iHomeLineEventProgress;
	public int iHomeLineEventGoldenBall;
	public byte byHomeLineEventClear;
	public byte byHomeLineEventReward;
}

static partial class GameServer
{
	// The ticket: the item table's row of item type 93 (HomeTopTicket counts these); five is the full count and one
	// more comes every 1800 seconds below it (LoginNet.ResponseInvenTicketInfo's refresh).
	const int TICKET_ITEM_ID = 2;
	const short TICKET_ITEM_TYPE = 93;
	const int TICKET_FULL = 5;
	const int TICKET_REFILL_SEC = 1800;
	// The trade's tiers, one a potential from 6 to 9 (TradeList's _listSquadPlayer6 to 9).
	const int TRADE_TIERS = 4;
	// The power-up's rates: potentials 1 to 10, enchant levels up to 6 (a rare material counts as 6), in hundredths of a percent.
	const int FUSION_TOP_POTENTIAL = 10;
	const int FUSION_TOP_ENCHANT = 6;
	const int FUSION_SURE = 10000;
	// Tutorial quests are numbered from 101001 (LoginNet.ResponseTutorialReward); bit i of the tutorial flags is 101001 + i.
	const int FIRST_TUTORIAL_ID = 101001;
	// An index that names nothing to claim (a letter not in the box, a quest not done).
	static readonly int RESULT_INVALID_INDEX = (int)vstService.eResult.FAIL_IVALID_INDEX;
	// The rewards of the quests, achievements and tutorial quests the game's tables list (fund, points), by their ids
	// (the Quest, Mission and Tutorial_Quest rows of its data); others give none.
	static readonly Dictionary<int, (int iFund, int iDPoint)> _dicHomeQuestReward = new Dictionary<int, (int, int)>
	{
		{ 101001, (300, 0) },
		{ 900001, (500, 0) },
		{ 20001, (2000, 0) },
	};

	internal static HomeLetter WelcomeLetter()
	{
		uint uiNow = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		return new HomeLetter { iIndex = 1, iLetterBoxID = 1001101, sLetterBoxType = 1, strMessage = "welcome_10_Welcome to the league", iFPoint = 1000,
			uiRegDate = uiNow, uiExpireDate = uiNow + 30 * 86400 };
	}

	internal static HomeLetter LuckyBoxLetter()
	{
		HomeLetter l = WelcomeLetter();
		l.iIndex = 2;
		l.iLetterBoxID = 1001102;
		l.strMessage = "gift_10_A lucky box for you";
		l.iFPoint = 0;
		l.iItemID = LUCKY_BOX_ITEM_ID;
		return l;
	}

	// Now, in seconds since 1970.
	internal static int Now()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	static bool Bit(byte[] aby, int i)
	{
		return 0 <= i && i < aby.Length * 8 && (aby[i / 8] & (1 << (i % 8))) != 0;
	}

	static void SetBit(byte[] aby, int i)
	{
		aby[i / 8] |= (byte)(1 << (i % 8));
	}

	/// <summary>
	/// The sales, fusion rates, trade lists and transcendence prices of the running events, as LoginNet.ResponseEventInfo
	/// reads them: no event runs, so every list is empty and every rate and price 0, but for what the screens take as
	/// always there: the power-up's rates (CardMenuFusionRate.GetFusionRate: each potential's, 100% as the power-up here
	/// always succeeds, and none more for each target and material enchant level), the four trade tiers of
	/// TradeList.Start (potentials 6 to 9, none in use, each with the ten blank players the reader takes) and a
	/// transcendence's price and items (CardMenuFusion). A team's first login of a day also counts its attendance (NotifyEventAttendanceInfo: the days attended,
	/// which SRoot shows in EventAttend).
	/// </summary>
	static string RequestEventInfo(Session s, CIn kIn)
	{
		s.Reply("ResponseEventInfo", o => o.Block(b =>
		{
			b.Push(0).Push(0).Push(FUSION_TOP_POTENTIAL);
			for (int i = 1; i <= FUSION_TOP_POTENTIAL; i++)
				b.Push(i).Push(FUSION_SURE).Push(0);
			b.Push(FUSION_TOP_ENCHANT * (FUSION_TOP_ENCHANT + 1));
			for (int i = 1; i <= FUSION_TOP_ENCHANT; i++)
				for (int j = 0; j <= FUSION_TOP_ENCHANT; j++)
					b.Push(i).Push(0).Push(j).Push(0);
			for (int i = 1; i < 7; i++)
				b.Push(0);
			b.Push(0u).Push(0u).Push((short)TRADE_TIERS);
			for (int i = 0; i < TRADE_TIERS; i++)
			{
				b.Push(6 + i).Push((int)E_MODE.NOT_USE);
				for (int j = 0; j < 10; j++)
					b.OfferedPlayer(new STPlayer(), false).Push((short)0);
			}
			b.Push((short)0).Push((short)0).Push(CARD_TRANSCEND_FP).Push(0).Push(CARD_TRANSCEND_ITEMS);
		}), "no event running, " + TRADE_TIERS + " trade tiers not in use");
		Team t = TeamOf(s);
		int iToday = Now() / 86400;
		if (t != null && t.iHomeAttendLastDay != iToday)
		{
			// The stamp card has 14 days; the fifteenth starts a new card.
			t.iHomeAttendDays = t.iHomeAttendDays % 14 + 1;
			t.iHomeAttendLastDay = iToday;
			s.Reply("NotifyEventAttendanceInfo", o => o.Push(t.iHomeAttendDays), "day " + t.iHomeAttendDays + " attended");
		}
		return string.Empty;
	}

	static string RequestLetterBoxCount(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		s.Reply("ResponseLetterBoxCount", o => o.Push(t.listHomeLetter.Count), t.listHomeLetter.Count + " letters");
		return string.Empty;
	}

	/// <summary>The letters in the team's mailbox, as LoginNet.ResponseGetInfoTeamLetterBox reads them.</summary>
	static string RequestGetInfoTeamLetterBox(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		s.Reply("ResponseGetInfoTeamLetterBox", o => o.Block(b =>
		{
			b.Push(t.listHomeLetter.Count);
			foreach (HomeLetter l in t.listHomeLetter)
				b.Push(l.iIndex).Push(l.iLetterBoxID).Push(l.sLetterBoxType).Text(l.strMessage).Push(l.iItemID).Push(l.iItemID == 0 ? (short)0 : Store(l.iItemID).sItemType).Push(l.iFPoint).Push(l.iDPoint)
					.Push(l.uiRegDate).Push(0u).Push(l.uiExpireDate).Push((byte)0).Push(0).Push(0).Text(string.Empty).Push((short)0);
		}), t.listHomeLetter.Count + " letters");
		return string.Empty;
	}

	static string RequestPopLetterTeamLetterBox(Session s, CIn kIn)
	{
		return PopLetters(s, kIn, "ResponsePopLetterTeamLetterBox");
	}

	static string RequestPopLetterTeamLetterBox2(Session s, CIn kIn)
	{
		return PopLetters(s, kIn, "ResponsePopLetterTeamLetterBox2");
	}

	/// <summary>
	/// Claims the letters the request names (a count, then their indexes): each one in the box gives the team its
	/// fund and points, which the game adds to its totals, and its item, written as bought, and leaves the box; one not
	/// there answers an invalid index.
	/// </summary>
	static string PopLetters(Session s, CIn kIn, string strReply)
	{
		int iLen;
		byte[] aby;
		kIn.Pop(out iLen, out aby);
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		CIn kLetters = new CIn(aby);
		int iCount;
		kLetters.Pop(out iCount);
		List<int> listIndex = new List<int>();
		for (int i = 0; i < iCount; i++)
		{
			int iIndex;
			kLetters.Pop(out iIndex);
			listIndex.Add(iIndex);
		}
		// Each letter's part of the reply: its index, the result, the item, the fund and the points, then the item's block.
		COut kResults = new COut();
		kResults.Push(listIndex.Count);
		int iClaimed = 0;
		foreach (int iIndex in listIndex)
		{
			HomeLetter l = t.listHomeLetter.Find(e => e.iIndex == iIndex);
			if (l == null)
			{
				kResults.Push(iIndex).Push(RESULT_INVALID_INDEX).Push(0).Push(0).Push(0);
				continue;
			}
			t.listHomeLetter.Remove(l);
			t.iFPoint += l.iFPoint;
			t.iDPoint += l.iDPoint;
			iClaimed++;
			kResults.Push(iIndex).Push(RESULT_OK).Push(l.iItemID).Push(l.iFPoint).Push(l.iDPoint);
			if (l.iItemID != 0)
			{
				string strGiven;
				kResults.Bytes(BuyInfo(t, Store(l.iItemID), out strGiven));
				s.Note("letter " + iIndex + ": " + strGiven);
			}
		}
		byte[] abyResults = kResults.ToArray();
		s.Reply(strReply, o => o.Bytes(abyResults), "letters " + string.Join(",", listIndex) + ": " + iClaimed + " claimed, fund " + t.iFPoint + ", points " + t.iDPoint);
		return listIndex.Count + " letters";
	}

	/// <summary>
	/// The team's tickets (inventory rows of item type 93), as LoginNet.ResponseInvenTicketInfo reads them: the
	/// client's time back, the server's time and when the last ticket came. A team asking for the first time starts
	/// with the full five; below five one more comes each 1800 seconds.
	/// </summary>
	static string RequestInvenTicketInfo(Session s, CIn kIn)
	{
		int iCliTime;
		kIn.Pop(out iCliTime);
		Team t = TeamOf(s);
		if (t == null)
			return "client time " + iCliTime + ", no team, left unanswered";
		int iNow = Now();
		STInven ticket = t.listInven.Find(i => i.sItemType == TICKET_ITEM_TYPE);
		if (t.iHomeTicketClock == 0)
		{
			t.iHomeTicketClock = iNow;
			if (ticket == null)
			{
				short sSlot = 1;
				foreach (STInven i in t.listInven)
					sSlot = Math.Max(sSlot, (short)(i.sInvenSlotID + 1));
				ticket = new STInven(sSlot, TICKET_ITEM_ID, TICKET_ITEM_TYPE, TICKET_FULL, iNow, 0, 0, 0, 0, 0, 0, 0, 0);
				t.listInven.Add(ticket);
			}
		}
		if (ticket != null)
		{
			while (ticket.sItemCount < TICKET_FULL && iNow - t.iHomeTicketClock >= TICKET_REFILL_SEC)
			{
				ticket.sItemCount++;
				t.iHomeTicketClock += TICKET_REFILL_SEC;
			}
			if (ticket.sItemCount >= TICKET_FULL)
				t.iHomeTicketClock = iNow;
		}
		List<STInven> listTicket = t.listInven.FindAll(i => i.sItemType == TICKET_ITEM_TYPE);
		int iCount = 0;
		foreach (STInven i in listTicket)
			iCount += i.sItemCount;
		s.Reply("ResponseInvenTicketInfo", o => o.Push(iCliTime).Push(iNow).Push(t.iHomeTicketClock).Block(b =>
		{
			b.Push((short)listTicket.Count);
			foreach (STInven i in listTicket)
				b.Inven(i);
		}), iCount + " tickets, server time " + iNow + ", last ticket at " + t.iHomeTicketClock);
		return "client time " + iCliTime;
	}

	/// <summary>A mission (quest) taken on: its reserve flag is kept and the index comes back.</summary>
	static string RequestReserveQuest(Session s, CIn kIn)
	{
		int iIdx, iID;
		kIn.Pop(out iIdx).Pop(out iID);
		Team t = TeamOf(s);
		if (t == null || iIdx < 0 || t.abyMissionReserve.Length * 8 <= iIdx)
		{
			s.Reply("NotifyError", o => o.Push(RESULT_INVALID_INDEX), "invalid index");
			return "index " + iIdx + ", quest " + iID;
		}
		SetBit(t.abyMissionReserve, iIdx);
		s.Reply("ResponseReserveQuest", o => o.Push(iIdx), "index " + iIdx + " reserved");
		return "index " + iIdx + ", quest " + iID;
	}

	static string RequestRewardQuest(Session s, CIn kIn)
	{
		return Reward(s, kIn, "ResponseRewardQuest", t => t.abyMission, t => t.abyMissionReward);
	}

	static string RequestRewardMission(Session s, CIn kIn)
	{
		return Reward(s, kIn, "ResponseRewardMission", t => t.abyAchievement, t => t.abyAchievementReward);
	}

	/// <summary>
	/// A done quest's (or achievement's) reward, once: the fund and points of its id are added and the reply gives
	/// the index and the new totals. One not done, or already rewarded, answers an invalid index.
	/// </summary>
	static string Reward(Session s, CIn kIn, string strReply, Func<Team, byte[]> done, Func<Team, byte[]> rewarded)
	{
		int iIdx, iID;
		kIn.Pop(out iIdx).Pop(out iID);
		string strFields = "index " + iIdx + ", id " + iID;
		Team t = TeamOf(s);
		if (t == null || !Bit(done(t), iIdx) || Bit(rewarded(t), iIdx))
		{
			s.Reply("NotifyError", o => o.Push(RESULT_INVALID_INDEX), "not done or already rewarded");
			return strFields;
		}
		SetBit(rewarded(t), iIdx);
		AddReward(t, iID);
		s.Reply(strReply, o => o.Push(iIdx).Push(t.iFPoint).Push(t.iDPoint), "index " + iIdx + ", fund " + t.iFPoint + ", points " + t.iDPoint);
		return strFields;
	}

	static void AddReward(Team t, int iID)
	{
		(int iFund, int iDPoint) reward;
		if (_dicHomeQuestReward.TryGetValue(iID, out reward))
		{
			t.iFPoint += reward.iFund;
			t.iDPoint += reward.iDPoint;
		}
	}

	/// <summary>The achievements' progress counts: the server keeps none, so the list is empty.</summary>
	static string RequestListMissionPreceed(Session s, CIn kIn)
	{
		s.Reply("ResponseListMissionPreceed", o => o.Block(b => b.Push(0)), "0 achievements in progress");
		return string.Empty;
	}

	/// <summary>A tutorial quest taken on: its reserve flag is kept; the reply is its place from the first tutorial.</summary>
	static string RequestReserveTutorialQuest(Session s, CIn kIn)
	{
		int iID;
		kIn.Pop(out iID);
		Team t = TeamOf(s);
		int iIdx = iID - FIRST_TUTORIAL_ID;
		if (t == null || iIdx < 0 || t.abyTutorialReserve.Length * 8 <= iIdx)
		{
			s.Reply("NotifyError", o => o.Push(RESULT_INVALID_INDEX), "invalid tutorial");
			return "tutorial " + iID;
		}
		SetBit(t.abyTutorialReserve, iIdx);
		s.Reply("ResponseReserveTutorialQuest", o => o.Push(iIdx), "tutorial " + iIdx + " reserved");
		return "tutorial " + iID;
	}

	/// <summary>A taken tutorial quest's reward, once: it is then done and rewarded; the reply gives its id, the new totals and no items.</summary>
	static string RequestTutorialReward(Session s, CIn kIn)
	{
		int iID;
		kIn.Pop(out iID);
		Team t = TeamOf(s);
		int iIdx = iID - FIRST_TUTORIAL_ID;
		if (t == null || !Bit(t.abyTutorialReserve, iIdx) || Bit(t.abyTutorialReward, iIdx))
		{
			s.Reply("NotifyError", o => o.Push(RESULT_INVALID_INDEX), "not taken or already rewarded");
			return "tutorial " + iID;
		}
		SetBit(t.abyTutorial, iIdx);
		SetBit(t.abyTutorialReward, iIdx);
		AddReward(t, iID);
		s.Reply("ResponseTutorialReward", o => o.Push(iID).Push(t.iFPoint).Push(t.iDPoint).Push(0u, new byte[0]), "tutorial " + iIdx + " rewarded");
		return "tutorial " + iID;
	}

	/// <summary>The LINE event: its progress, golden balls, and the five stages' cleared and rewarded flags (one byte each).</summary>
	static string RequestLineEventInfo(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		s.Reply("ResponseLineEventInfo", o => o.Push(RESULT_OK).Block(b => b.Push(t.iHomeLineEventProgress).Push(t.iHomeLineEventGoldenBall).Push(5))
			.Bytes(new byte[] { t.byHomeLineEventClear }).Bytes(new byte[] { t.byHomeLineEventReward }),
			"progress " + t.iHomeLineEventProgress + ", cleared 0x" + t.byHomeLineEventClear.ToString("X2") + ", rewarded 0x" + t.byHomeLineEventReward.ToString("X2"));
		return string.Empty;
	}

	/// <summary>A cleared stage's reward is kept as taken; the client reads no reply.</summary>
	static string RequestLineEventReward(Session s, CIn kIn)
	{
		int iNumber;
		kIn.Pop(out iNumber);
		Team t = TeamOf(s);
		bool bCleared = t != null && 0 <= iNumber && iNumber < 8 && (t.byHomeLineEventClear & (1 << iNumber)) != 0;
		if (bCleared)
			t.byHomeLineEventReward |= (byte)(1 << iNumber);
		return "stage " + iNumber + (bCleared ? ", rewarded" : ", not cleared") + ", no reply";
	}

	static string RequestOtherTeamInfo(Session s, CIn kIn)
	{
		return OtherTeamInfo(s, kIn, "ResponseOtherTeamInfo");
	}

	static string RequestOtherTeamInfo2(Session s, CIn kIn)
	{
		return OtherTeamInfo(s, kIn, "ResponseOtherTeamInfo2");
	}

	/// <summary>
	/// Another team's info by its id, as LoginNet.ResponseOtherTeamInfo reads it: its base fields, formations, colours,
	/// its players, whether it is a friend, and 96 bytes of team-colour bonuses (none). A team the server does not have
	/// comes back empty.
	/// </summary>
	static string OtherTeamInfo(Session s, CIn kIn, string strReply)
	{
		int iUserNum, iTeamID;
		kIn.Pop(out iUserNum).Pop(out iTeamID);
		Team other = null;
		foreach (Account a in _dicAccount.Values)
			if (a.team != null && a.team.iTeamID == iTeamID)
				other = a.team;
		if (other == null)
		{
			s.Reply(strReply, o => o.Push(iUserNum).Push(iTeamID).Push(0u, new byte[0]), "no such team");
			return "user " + iUserNum + ", team " + iTeamID;
		}
		byte[] abyInfo = ToBytes(b =>
		{
			b.Push(other.iTeamID).Push(other.iTeamID).Text(other.strName).Push(other.sNation).Push((byte)0).Push((int)other.eGameType).Push(other.iGameLevel)
				.Push(0).Push(other.iFPoint).Push(0).Push(0).Push(other.iDPoint).Push(other.sMaxPlayerCount).Push(other.iMaxInvenSlotCount).Push(0)
				.Bytes(other.abyFormation1 ?? new byte[0]).Bytes(other.abyFormation2 ?? new byte[0]).Push(other.sUniform).Push(other.sEmblem);
			foreach (short sColor in other.asTeamColor)
				b.Push(sColor);
			b.Push((byte)other.listPlayer.Count);
			foreach (STPlayer p in other.listPlayer)
				b.Player(p);
			b.Push((byte)0).Push(new byte[96]);
		});
		s.Reply(strReply, o => o.Push(iUserNum).Push(iTeamID).Push((uint)abyInfo.Length, abyInfo), "team " + other.strName + ", " + other.listPlayer.Count + " players");
		return "user " + iUserNum + ", team " + iTeamID;
	}

	static byte[] ToBytes(Action<COut> fields)
	{
		COut kOut = new COut();
		fields(kOut);
		return kOut.ToArray();
	}

	/// <summary>The team's players, the older request's form of RequestPlayersInfo2.</summary>
	static string RequestPlayersInfo(Session s, CIn kIn)
	{
		return PlayersInfo(s, kIn, "ResponsePlayersInfo");
	}

	/// <summary>The team's base info, the older request's form of RequestTeamBaseInfo2 (the same fields; its reader stops at the league colours).</summary>
	static string RequestTeamBaseInfo(Session s, CIn kIn)
	{
		return TeamBaseInfo(s, kIn, "ResponseTeamBaseInfo");
	}

	/// <summary>The team's currencies as the settings screen shows them: golden balls, fund, points, social points (paid and free alike).</summary>
	static string RequestProperty(Session s, CIn kIn)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		s.Reply("ResponseProperty", o => o.Push(t.iGPoint).Push(0).Push(t.iFPoint).Push(0).Push(t.iDPoint).Push(t.iSocialPoint).Push(0),
			"golden balls " + t.iGPoint + ", fund " + t.iFPoint + ", points " + t.iDPoint + ", social " + t.iSocialPoint);
		return string.Empty;
	}

	/// <summary>A match's predicted result, taken: the reply gives the match back with the prediction.</summary>
	static string RequestSimpleToTo(Session s, CIn kIn)
	{
		int iGamesID, iScheduleID, iGamesType;
		byte byPredicted;
		kIn.Pop(out iGamesID).Pop(out iScheduleID).Pop(out iGamesType).Pop(out byPredicted);
		s.Reply("ResponseSimpleToTo", o => o.Push(iGamesID).Push(iScheduleID).Push(iGamesType).Push(byPredicted), "prediction " + byPredicted + " taken");
		return "match " + iGamesID + ", schedule " + iScheduleID + ", type " + iGamesType + ", prediction " + byPredicted;
	}

	// The billing info (address, country, token) and the LINE billing items: the client reads no reply; billing stays unpaid.
	static string RequestBillingInfo(Session s, CIn kIn)
	{
		int iLenIP, iLenLocation, iLenToken;
		byte[] abyIP, abyLocation, abyToken;
		kIn.Pop(out iLenIP, out abyIP).Pop(out iLenLocation, out abyLocation).Pop(out iLenToken, out abyToken);
		return "ip " + Encoding.UTF8.GetString(abyIP) + ", country " + Encoding.UTF8.GetString(abyLocation) + ", no reply";
	}

	static string RequestBillingItems(Session s, CIn kIn)
	{
		return "no reply";
	}

	// A post to the timeline: the client reads no reply.
	static string RequestPostSomethingToEs(Session s, CIn kIn)
	{
		int iEsType, iLenToken, iLenText;
		byte byLocale;
		byte[] abyToken, abyText;
		kIn.Pop(out iEsType).Pop(out byLocale).Pop(out iLenToken, out abyToken).Pop(out iLenText, out abyText);
		return "type " + iEsType + ", locale " + byLocale + ", text " + Encoding.UTF8.GetString(abyText) + ", no reply";
	}
}
