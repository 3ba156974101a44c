// Part of the stand-in for the game's server: the shop (SShop, ShopList): buying a store item with the team's points,
// the gacha, the team-name change, the store's paid items (billing), which answer unpaid, and trading cards (InTrade).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Defines;

sealed partial class Team
{
	// Store purchases a billing check ordered: order number to store item. None is ever charged here.
	public Dictionary<string, int> dicShopOrder = new Dictionary<string, int>();
	public int iShopOrderCnt;
	// The gacha's draws so far: each draw takes the next item of its pool.
	public int iShopGachaCnt;
	// The lucky box last opened, whose second ball a gacha request buys (ShopUseItemLucky's repurchase).
	public StoreItem luckyBox;
}

/// <summary>A store item as the server sells it; the game lists the Item row of the same id (Assets/Resources/Lua/a1).</summary>
sealed class StoreItem
{
	public int iItemID;
	// The Item row's item type: 11 cards, 12 one card shown large, 20 and 25 the card menus' transcendence and power-up rate items, 24 a contract extension,
	// 29 a trade chance card, 31 D points, 32 buff, 33 emblem, 34 kit, 35 team-name change, 84 a drawn item, 82 a lucky box, 83 the free roulette, 91 golden balls.
	public short sItemType;
	public E_CURRENCY eCurrency;
	public int iPrice;
	// Cards of a pack, points or balls given, uses of an item.
	public int iCount = 1;
	// An emblem's or a kit's number, a buff's kind (1 fund, 2 D points), a trade chance card's row of the trade odds.
	public int iParam1;
	// A buff's time in seconds.
	public int iParam3;
	// The potential of a pack's cards.
	public int iPotential;
	// A paid item's store product: only the store sells it, through billing.
	public string strProductID;
	// What a drawn item (type 84) draws from, in turn; a lucky box's or the roulette's items.
	public int[] aiPool;
}

static partial class GameServer
{
	// The refusals the game's PopupError knows (SetError): the roster is full (100), too few golden balls (37), too few
	// D points (207), too few fund (235); the team name's rules (ErrorInfo 10004, 10005).
	const int ERROR_ROSTER_FULL = 100;
	const int ERROR_GPOINT_SHORT = 37;
	const int ERROR_DPOINT_SHORT = 207;
	const int ERROR_FPOINT_SHORT = 235;
	const int ERROR_NAME_LENGTH = 10004;
	// An item the shop does not sell here, and an item the team does not hold (ErrorInfo 830, 831 in the game's text data).
	const int ERROR_NOT_SOLD = 830;
	const int ERROR_NOT_HELD = 831;
	// What the billing server answers a charge no store payment stands behind: no receipt of a final purchase
	// (ESB_RESULT 26, the _2 requests), an invalid in-app billing (vstService.eResult 7, the first ones).
	static readonly int BILLING_NO_RECEIPT = (int)ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_GET_RECEIPT_FAIL;
	static readonly int BILLING_INVALID = (int)vstService.eResult.IVALID_INAPP_BILLING;
	const int BUFF_SECONDS = 7 * 24 * 60 * 60;

	// The store, as the Item rows 201 to 214 of the game's data list it.
	static readonly StoreItem[] STORE = {
		new StoreItem { iItemID = 201, sItemType = 11, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 5000, iCount = 2, iPotential = 6 },
		new StoreItem { iItemID = 202, sItemType = 35, eCurrency = E_CURRENCY.DPOINT, iPrice = 10 },
		new StoreItem { iItemID = 203, sItemType = 33, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 2000, iParam1 = 200 },
		new StoreItem { iItemID = 204, sItemType = 34, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 2000, iParam1 = 200 },
		new StoreItem { iItemID = 205, sItemType = 32, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 1000, iParam1 = 1, iParam3 = BUFF_SECONDS },
		new StoreItem { iItemID = 206, sItemType = 84, eCurrency = E_CURRENCY.DPOINT, iPrice = 20, aiPool = new[] { 205, 213 } },
		new StoreItem { iItemID = 207, sItemType = 91, eCurrency = E_CURRENCY.CASH, iCount = 100, strProductID = "gb207" },
		new StoreItem { iItemID = 208, sItemType = 31, eCurrency = E_CURRENCY.GOLDENBALL, iPrice = 10, iCount = 50 },
		new StoreItem { iItemID = 213, sItemType = 32, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 1000, iParam1 = 2, iParam3 = BUFF_SECONDS },
		new StoreItem { iItemID = 214, sItemType = 12, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 3000, iCount = 1, iPotential = 6 },
		new StoreItem { iItemID = 215, sItemType = ITEM_CONTRACT, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 1000 },
		new StoreItem { iItemID = 220, sItemType = 29, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 1000, iParam1 = TRADE_CHANCE_ATTRIBUTE },
		// A lucky box (82), sold and handed out in a letter: five balls of these items, the first the one picked, the
		// second the one its repurchase buys.
		new StoreItem { iItemID = 221, sItemType = 82, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 1000, aiPool = new[] { 205, 213, 215, 203, 204 } },
		// The free roulette (83): it lands on the first of its items, six, as many as its strip needs to pass the
		// middle (ShopUseItemRoulette.Update: 205 apart, each past -1000 put after the last).
		new StoreItem { iItemID = 222, sItemType = 83, eCurrency = E_CURRENCY.GAMEMONEY, aiPool = new[] { 205, 213, 215, 203, 204, 201 } },
		// The card menus' (Cards.cs): a power-up rate item, a transcendence item, a pack of two cards of potential 10.
		new StoreItem { iItemID = 25001, sItemType = ITEM_POWERUP_RATE, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 1000, iParam1 = 10 },
		new StoreItem { iItemID = 20001, sItemType = ITEM_TRANSCEND, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 1000 },
		new StoreItem { iItemID = 11001, sItemType = 11, eCurrency = E_CURRENCY.GAMEMONEY, iPrice = 5000, iCount = 2, iPotential = 10 },
	};
	// The lucky box a new team's letter hands out.
	const int LUCKY_BOX_ITEM_ID = 221;
	// The free roulette's time to its next free spin, which its screen counts down.
	const int ROULETTE_SECONDS = 24 * 60 * 60;
	// The trade chance card's row of the trade odds (a1's TradeMaterialProbability), its param 1.
	const int TRADE_CHANCE_ATTRIBUTE = 401;
	// A trade's price for each card by its potential (6 to 8), as the game's Tradeprice rows give it.
	static readonly Dictionary<int, (int iFund, int iDPoint)> TRADE_PRICE = new Dictionary<int, (int, int)> { { 6, (1000, 5) }, { 7, (2000, 10) }, { 8, (4000, 20) } };

	static StoreItem Store(int iItemID)
	{
		return STORE.FirstOrDefault(i => i.iItemID == iItemID) ?? CLUB_KIT.FirstOrDefault(i => i.iItemID == iItemID);
	}

	/// <summary>A new inventory row in the team's next free slot.</summary>
	static STInven NewInven(Team t, StoreItem item, int iParam1)
	{
		short sSlot = (short)(t.listInven.Count == 0 ? 1 : t.listInven.Max(i => i.sInvenSlotID) + 1);
		STInven stInven = new STInven(sSlot, item.iItemID, item.sItemType, (short)item.iCount, Now(), 0, 0, 0, 0, iParam1, 0, 0, 0);
		t.listInven.Add(stInven);
		return stInven;
	}

	/// <summary>An inventory row as the buy replies and ResponseInven carry it.</summary>
	static COut Inven(this COut kOut, STInven i)
	{
		return kOut.Push(i.sInvenSlotID).Push(i.iItemID).Push(i.sItemType).Push(i.sItemCount).Push(i.iInvenRegDate).Push(i.byIsuse).Push(i.sItemUseDay)
			.Push(i.iItemUseStartDate).Push(i.iItemUseEndDate).Push(i.iParam1Value);
	}

	static int Points(Team t, E_CURRENCY eCurrency)
	{
		switch (eCurrency)
		{
		case E_CURRENCY.GAMEMONEY: return t.iFPoint;
		case E_CURRENCY.DPOINT: return t.iDPoint;
		case E_CURRENCY.GOLDENBALL: return t.iGPoint;
		case E_CURRENCY.SOCIALPOINT: return t.iSocialPoint;
		}
		return 0;
	}

	static void Pay(Team t, E_CURRENCY eCurrency, int iPrice)
	{
		switch (eCurrency)
		{
		case E_CURRENCY.GAMEMONEY: t.iFPoint -= iPrice; break;
		case E_CURRENCY.DPOINT: t.iDPoint -= iPrice; break;
		case E_CURRENCY.GOLDENBALL: t.iGPoint -= iPrice; break;
		case E_CURRENCY.SOCIALPOINT: t.iSocialPoint -= iPrice; break;
		}
	}

	// The refusal for too few points of a currency.
	static int Short(E_CURRENCY eCurrency)
	{
		switch (eCurrency)
		{
		case E_CURRENCY.GAMEMONEY: return ERROR_FPOINT_SHORT;
		case E_CURRENCY.DPOINT: return ERROR_DPOINT_SHORT;
		case E_CURRENCY.GOLDENBALL: return ERROR_GPOINT_SHORT;
		}
		return ERROR_NOT_SOLD;
	}

	/// <summary>Why the team cannot buy the item (a NotifyError code), else 0. Paid items are sold by the store only.</summary>
	static int Refusal(Team t, StoreItem item)
	{
		if (item == null || item.eCurrency == E_CURRENCY.CASH || item.eCurrency == E_CURRENCY.NOSELL)
			return ERROR_NOT_SOLD;
		if (Points(t, item.eCurrency) < item.iPrice)
			return Short(item.eCurrency);
		int iCards = item.sItemType == 11 || item.sItemType == 12 ? item.iCount : 0;
		if (t.listPlayer.Count + iCards > t.sMaxPlayerCount)
			return ERROR_ROSTER_FULL;
		return 0;
	}

	/// <summary>
	/// Gives the team the item and writes what LoginNet.SetResponseBuyItem reads for its type: the cards, the inventory
	/// rows, the new total; a drawn item (84) writes its block with the item it drew.
	/// </summary>
	static string Give(Team t, StoreItem item, COut kOut)
	{
		switch (item.sItemType)
		{
		case 11:
		case 12:
			{
				kOut.Push(item.iCount);
				for (int i = 0; i < item.iCount; i++)
				{
					// A pack's cards go to the bench.
					STPlayer p = NewPlayer(SQUAD_POSITIONS[(t.listPlayer.Count + i) % SQUAD_POSITIONS.Length], 100, (E_NATION)t.sNation);
					p.iMaxCostLevel = item.iPotential;
					CardLevel(p);
					t.listPlayer.Add(p);
					kOut.Player(p);
				}
				return item.iCount + " cards of potential " + item.iPotential;
			}
		case 31:
			t.iDPoint += item.iCount;
			kOut.Push(t.iDPoint);
			return item.iCount + " D points";
		case 91:
			t.iGPoint += item.iCount;
			kOut.Push(t.iGPoint);
			return item.iCount + " golden balls";
		case 32:
		case 33:
		case 34:
			{
				STInven stInven = NewInven(t, item, item.iParam1);
				kOut.Inven(stInven);
				return "item " + item.iItemID + " in slot " + stInven.sInvenSlotID;
			}
		case ITEM_TRANSCEND:
		case ITEM_CONTRACT:
		case ITEM_POWERUP_RATE:
		case 29:
			{
				// A player item (the card screen's) or a trade chance card (the trade's): its rows, one here.
				STInven stInven = NewInven(t, item, item.iParam1);
				kOut.Push(1).Inven(stInven);
				return "item " + item.iItemID + " in slot " + stInven.sInvenSlotID;
			}
		case 35:
			// LoginNet reads nothing more: the game goes on to use the change it bought.
			return "item " + item.iItemID + " in slot " + NewInven(t, item, 0).sInvenSlotID;
		case 82:
		case 83:
			{
				// A lucky box's or the roulette's items, the roulette's time, then the item it gives, written as given.
				StoreItem won = Store(item.aiPool[0]);
				kOut.Push((byte)item.aiPool.Length);
				foreach (int iItemID in item.aiPool)
					kOut.Push(iItemID);
				if (item.sItemType == 83)
					kOut.Push(ROULETTE_SECONDS);
				else
					t.luckyBox = item;
				string strWon = null;
				kOut.Block(b => strWon = Give(t, won, b.Push(won.iItemID).Push((byte)won.sItemType)));
				return (item.sItemType == 82 ? "lucky box: " : "roulette: ") + item.aiPool.Length + " items, gave " + won.iItemID + ": " + strWon;
			}
		case 84:
			{
				StoreItem drawn = Store(item.aiPool[t.iShopGachaCnt++ % item.aiPool.Length]);
				string strDrawn = null;
				kOut.Block(b => strDrawn = Give(t, drawn, b.Push(drawn.iItemID).Push((byte)drawn.sItemType)));
				return "drew " + drawn.iItemID + ": " + strDrawn;
			}
		}
		return "nothing";
	}

	/// <summary>The item given and its block as LoginNet.ResponseBuyItem2 reads it: one buy, what it gave, the currency and what is left of it.</summary>
	static byte[] BuyInfo(Team t, StoreItem item, out string strGiven)
	{
		string strGave = null;
		byte[] abyInfo = ServerBytes(b =>
		{
			b.Push(1).Push((byte)item.sItemType);
			strGave = Give(t, item, b);
			b.Push((byte)item.eCurrency).Push(Points(t, item.eCurrency));
		});
		strGiven = strGave;
		return abyInfo;
	}

	/// <summary>ResponseBuyItem and ResponseBuyItem2: the item, what it gave, the currency paid and what is left of it, the totals.</summary>
	static string Buy(Session s, string strReply, int iItemID)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "item " + iItemID + ": no team, left unanswered";
		StoreItem item = Store(iItemID);
		int iRefusal = Refusal(t, item);
		if (iRefusal != 0)
			return Refuse(s, iRefusal, "item " + iItemID);

		Pay(t, item.eCurrency, item.iPrice);
		string strGiven;
		byte[] abyInfo = BuyInfo(t, item, out strGiven);
		s.Reply(strReply, o => o.Push(iItemID).Bytes(abyInfo).Push(0).Push(t.iFPoint).Push(0).Push(t.iDPoint).Push(0).Push(0, new byte[0]).Push(t.iGPoint),
			strGiven + "; paid " + item.iPrice + " " + item.eCurrency + ", fund " + t.iFPoint + ", points " + t.iDPoint + ", balls " + t.iGPoint);
		return "item " + iItemID;
	}

	static string Refuse(Session s, int iError, string strFields)
	{
		s.Reply("NotifyError", o => o.Push(iError), "error " + iError);
		return strFields;
	}

	static byte[] ServerBytes(Action<COut> fields)
	{
		COut kOut = new COut();
		fields(kOut);
		return kOut.ToArray();
	}

	// Not sent by the game (its buys go through RequestBuyItem2); answered the same way.
	static string RequestBuyItem(Session s, CIn kIn)
	{
		int iItemID;
		kIn.Pop(out iItemID);
		return Buy(s, "ResponseBuyItem", iItemID);
	}

	static string RequestBuyItem2(Session s, CIn kIn)
	{
		int iItemID;
		int iLenUser;
		byte[] abyUser;
		kIn.Pop(out iItemID).Pop(out iLenUser, out abyUser);
		if (BuyCardEvaluation(s, iItemID, abyUser))
			return "card evaluation " + iItemID;
		return Buy(s, "ResponseBuyItem2", iItemID);
	}

	/// <summary>
	/// The gacha: the drawn-item store item bought, its draw answered as a normal draft (one block per item drawn); with a
	/// lucky box open, its second ball instead: the box's second item, bought at its own price, as the box's popup shows it.
	/// </summary>
	static string Gacha(Session s, string strReply)
	{
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		StoreItem gacha = t.luckyBox != null ? Store(t.luckyBox.aiPool[1]) : STORE.First(i => i.sItemType == 84);
		int iRefusal = Refusal(t, gacha);
		if (iRefusal != 0)
			return Refuse(s, iRefusal, "gacha " + gacha.iItemID);

		Pay(t, gacha.eCurrency, gacha.iPrice);
		StoreItem drawn = t.luckyBox != null ? gacha : Store(gacha.aiPool[t.iShopGachaCnt++ % gacha.aiPool.Length]);
		t.luckyBox = null;
		string strGiven = null;
		byte[] abyDraws = ServerBytes(b => b.Push((byte)E_ITEM_RESPONSE_TYPE.BUYITEMNORMAL).Push((byte)1)
			.Block(d => strGiven = Give(t, drawn, d.Push(drawn.iItemID).Push((byte)drawn.sItemType))));
		byte[] abyInfo = ServerBytes(b => b.Push(abyDraws.Length).Push(abyDraws).Push((byte)gacha.eCurrency).Push(Points(t, gacha.eCurrency)));
		s.Reply(strReply, o => o.Push(gacha.iItemID).Bytes(abyInfo).Push(0).Push(t.iFPoint).Push(0).Push(t.iDPoint).Push(0).Push(0, new byte[0]).Push(t.iGPoint),
			"drew " + drawn.iItemID + ": " + strGiven + "; paid " + gacha.iPrice + " " + gacha.eCurrency);
		return "gacha " + gacha.iItemID;
	}

	static string RequestBuyGachaItem(Session s, CIn kIn)
	{
		return Gacha(s, "ResponseBuyGachaItem");
	}

	static string RequestBuyGachaItem2(Session s, CIn kIn)
	{
		return Gacha(s, "ResponseBuyGachaItem2");
	}

	// 0 for a name the team may take, else the code the game shows.
	static int NameRefusal(Team t, string strName)
	{
		if (strName.Length < 3 || strName.Length > 10)
			return ERROR_NAME_LENGTH;
		if (_dicAccount.Values.Any(a => a.team != null && (a.team.strName == strName || (a.team != t && a.team.strTeamNameChange == strName))))
			return RESULT_NAME_TAKEN;
		return 0;
	}

	/// <summary>A team-name change bought and used at once: the new name is kept as the team's change (its base info's).</summary>
	static string RequestBuyChangeTeamName(Session s, CIn kIn)
	{
		int iItemID;
		int iLenName;
		byte[] abyName;
		int iLenUser;
		byte[] abyUser;
		kIn.Pop(out iItemID).Pop(out iLenName, out abyName).Pop(out iLenUser, out abyUser);
		string strName = Wire.Text(abyName);
		Team t = TeamOf(s);
		if (t == null)
			return "item " + iItemID + ", name " + strName + ": no team, left unanswered";

		StoreItem item = Store(iItemID);
		int iResult = item == null || item.sItemType != 35 ? ERROR_NOT_SOLD : Refusal(t, item);
		if (iResult == 0)
			iResult = NameRefusal(t, strName);
		if (iResult == 0)
		{
			Pay(t, item.eCurrency, item.iPrice);
			t.strTeamNameChange = strName;
		}
		s.Reply("ResponseBuyChangeTeamName", o => o.Push(iResult), "result " + iResult + ", points " + t.iDPoint + ", name change " + t.strTeamNameChange);
		return "item " + iItemID + ", name " + strName;
	}

	/// <summary>An owned team-name change used: one fewer in the inventory.</summary>
	static string RequestUseChangeTeamName(Session s, CIn kIn)
	{
		int iLenName;
		byte[] abyName;
		kIn.Pop(out iLenName, out abyName);
		string strName = Wire.Text(abyName);
		Team t = TeamOf(s);
		if (t == null)
			return "name " + strName + ": no team, left unanswered";

		STInven stInven = t.listInven.Find(i => i.sItemType == 35 && 0 < i.sItemCount);
		int iResult = stInven == null ? ERROR_NOT_HELD : NameRefusal(t, strName);
		if (iResult == 0)
		{
			UseUp(t, stInven);
			t.strTeamNameChange = strName;
		}
		byte[] abyData = iResult == 0 ? ServerBytes(b => b.Push(abyName.Length, abyName)) : new byte[0];
		s.Reply("ResponseUseChangeTeamName", o => o.Push(iResult).Push((uint)abyData.Length, abyData), "result " + iResult + ", name change " + t.strTeamNameChange);
		return "name " + strName;
	}

	// One use of an inventory row; the row goes when none is left.
	static void UseUp(Team t, STInven stInven)
	{
		if (--stInven.sItemCount <= 0)
			t.listInven.Remove(stInven);
	}

	// A store item's order for the store to take payment for; the store never pays here, so no order is ever charged.
	static string Order(Team t, int iItemID)
	{
		string strOrder = "order-" + t.iTeamID + "-" + ++t.iShopOrderCnt;
		t.dicShopOrder[strOrder] = iItemID;
		return strOrder;
	}

	/// <summary>The billing check of a paid item (SShop): its store product and a new order, which the store is to pay.</summary>
	static string RequestBillingCheck_2(Session s, CIn kIn)
	{
		int iItemID;
		byte byStore;
		int iLenCurrency, iLenPrice;
		byte[] abyCurrency, abyPrice;
		kIn.Pop(out iItemID).Pop(out byStore).Pop(out iLenCurrency, out abyCurrency).Pop(out iLenPrice, out abyPrice);
		string strFields = "item " + iItemID + ", store " + byStore + ", " + Wire.Text(abyPrice) + " " + Wire.Text(abyCurrency);
		Team t = TeamOf(s);
		if (t == null)
			return strFields + ": no team, left unanswered";
		StoreItem item = Store(iItemID);
		if (item == null || item.strProductID == null)
			return Refuse(s, ERROR_NOT_SOLD, strFields);

		string strOrder = Order(t, iItemID);
		byte[] abyProduct = Encoding.UTF8.GetBytes(item.strProductID), abyOrder = Encoding.UTF8.GetBytes(strOrder);
		s.Reply("ResponseBillingCheck_2", o => o.Push(iItemID).Bytes(abyProduct).Bytes(abyOrder), "product " + item.strProductID + ", order " + strOrder + " (to be paid in the store)");
		return strFields;
	}

	/// <summary>The billing check of the in-app billing (SHome, SCard): the item as its store product, and a new order.</summary>
	static string RequestBillingCheck(Session s, CIn kIn)
	{
		int iItemID;
		byte byStore;
		kIn.Pop(out iItemID).Pop(out byStore);
		string strFields = "item " + iItemID + ", store " + byStore;
		Team t = TeamOf(s);
		if (t == null)
			return strFields + ": no team, left unanswered";
		StoreItem item = Store(iItemID);
		if (item == null || item.strProductID == null)
			return Refuse(s, ERROR_NOT_SOLD, strFields);

		byte[] abyOrder = Encoding.UTF8.GetBytes(Order(t, iItemID));
		s.Reply("ResponseBillingCheck", o => o.Push(iItemID).Push(iItemID).Bytes(abyOrder), "order " + Wire.Text(abyOrder) + " (to be paid in the store)");
		return strFields;
	}

	// A charge: the billing server finds no payment from the store for the order, so nothing is charged and nothing given.
	static string ChargeUnpaid_2(Session s, CIn kIn, string strReply)
	{
		int iLenProduct, iLenOrder, iLenAcptNo, iLenAcptEncrypt;
		byte[] abyProduct, abyOrder, abyAcptNo, abyAcptEncrypt;
		byte byStore;
		kIn.Pop(out iLenProduct, out abyProduct).Pop(out byStore).Pop(out iLenOrder, out abyOrder).Pop(out iLenAcptNo, out abyAcptNo).Pop(out iLenAcptEncrypt, out abyAcptEncrypt);
		string strOrder = Wire.Text(abyOrder);
		Team t = TeamOf(s);
		int iItemID;
		if (t == null || !t.dicShopOrder.TryGetValue(strOrder, out iItemID))
			iItemID = 0;
		byte[] abyProductInfo = ServerBytes(b => b.Push(abyProduct.Length, abyProduct));
		s.Reply(strReply, o => o.Push(BILLING_NO_RECEIPT).Push(iItemID).Bytes(abyProductInfo), "result " + BILLING_NO_RECEIPT + " (no payment from the store), item " + iItemID + ": nothing charged");
		return "product " + Wire.Text(abyProduct) + ", store " + byStore + ", order " + strOrder;
	}

	static string RequestBillingCharge_2(Session s, CIn kIn)
	{
		return ChargeUnpaid_2(s, kIn, "ResponseBillingChargeError_2");
	}

	static string RequestBillingCharge2_2(Session s, CIn kIn)
	{
		return ChargeUnpaid_2(s, kIn, "ResponseBillingChargeError2_2");
	}

	static string ChargeUnpaid(Session s, CIn kIn, string strReply)
	{
		int iProduct;
		byte byStore;
		int iLenOrder, iLenAcptNo, iLenAcptEncrypt;
		byte[] abyOrder, abyAcptNo, abyAcptEncrypt;
		kIn.Pop(out iProduct).Pop(out byStore).Pop(out iLenOrder, out abyOrder).Pop(out iLenAcptNo, out abyAcptNo).Pop(out iLenAcptEncrypt, out abyAcptEncrypt);
		s.Reply(strReply, o => o.Push(BILLING_INVALID).Push(iProduct).Push(iProduct), "result " + BILLING_INVALID + " (no payment from the store): nothing charged");
		return "product " + iProduct + ", store " + byStore + ", order " + Wire.Text(abyOrder);
	}

	static string RequestBillingCharge(Session s, CIn kIn)
	{
		return ChargeUnpaid(s, kIn, "ResponseBillingChargeError");
	}

	static string RequestBillingCharge2(Session s, CIn kIn)
	{
		return ChargeUnpaid(s, kIn, "ResponseBillingChargeError2");
	}

	/// <summary>
	/// The cards a trade gives up (a count, then their ids), if each is the team's, on the bench and of potential 6 to
	/// 8, two to five of them; else null.
	/// </summary>
	static List<STPlayer> TradeCards(Team t, byte[] abyCards)
	{
		CIn kCards = new CIn(abyCards);
		byte byCount;
		kCards.Pop(out byCount);
		List<STPlayer> listCard = new List<STPlayer>();
		for (int i = 0; i < byCount; i++)
		{
			ulong ui64ID;
			kCards.Pop(out ui64ID);
			STPlayer p = t.listPlayer.Find(c => c.ui64PlayerID == ui64ID);
			if (p == null || listCard.Contains(p) || !TRADE_PRICE.ContainsKey(p.iMaxCostLevel) || p.iTeamFormatIdx1 != 100 || p.iTeamFormatIdx2 != 100)
				return null;
			listCard.Add(p);
		}
		return 2 <= listCard.Count && listCard.Count <= 5 ? listCard : null;
	}

	/// <summary>
	/// A trade: the cards go, their prices are paid, and one new card of the best potential given up comes to the bench
	/// (the plainest outcome: no chance of a higher one). Gives the refusal, else 0.
	/// </summary>
	static int Trade(Team t, List<STPlayer> listCard, out STPlayer stNew)
	{
		stNew = null;
		if (listCard == null)
			return ERROR_NOT_HELD;
		int iFund = listCard.Sum(p => TRADE_PRICE[p.iMaxCostLevel].iFund), iDPoint = listCard.Sum(p => TRADE_PRICE[p.iMaxCostLevel].iDPoint);
		if (t.iFPoint < iFund)
			return ERROR_FPOINT_SHORT;
		if (t.iDPoint < iDPoint)
			return ERROR_DPOINT_SHORT;

		t.iFPoint -= iFund;
		t.iDPoint -= iDPoint;
		foreach (STPlayer p in listCard)
			t.listPlayer.Remove(p);
		STPlayer best = listCard.OrderByDescending(p => p.iMaxCostLevel).First();
		stNew = NewPlayer(best.eBestPosAbType, 100, (E_NATION)t.sNation);
		stNew.iCostLevel = stNew.iMaxCostLevel = best.iMaxCostLevel;
		t.listPlayer.Add(stNew);
		return 0;
	}

	/// <summary>The trade of InTrade (E_REQUEST_TRADE), answered with the new card, the trade's kind and potential, and the fund and points left.</summary>
	static string RequestTrade(Session s, CIn kIn)
	{
		int iLen;
		byte[] abyCards;
		kIn.Pop(out iLen, out abyCards);
		Team t = TeamOf(s);
		if (t == null)
			return "no team, left unanswered";
		List<STPlayer> listCard = TradeCards(t, abyCards);
		string strFields = listCard == null ? "cards the team cannot trade" : listCard.Count + " cards: " + string.Join(", ", listCard.Select(p => p.ui64PlayerID + " (potential " + p.iMaxCostLevel + ")"));
		STPlayer stNew;
		int iRefusal = Trade(t, listCard, out stNew);
		if (iRefusal != 0)
			return Refuse(s, iRefusal, strFields);

		byte[] abyTrade = ServerBytes(b => b.Player(stNew).Push(1).Push(stNew.iMaxCostLevel).Push(t.iFPoint).Push(t.iDPoint));
		s.Reply("ResponseTrade", o => o.Bytes(abyTrade), "new card " + stNew.ui64PlayerID + " of potential " + stNew.iMaxCostLevel + ", fund " + t.iFPoint + ", points " + t.iDPoint);
		return strFields;
	}

	/// <summary>
	/// An inventory item used: the reply LoginNet reads for the item's type, built by the screen's part of the server
	/// (club: buff, emblem, kit, team name; trade: a trade with an item). The item types of other screens (the cards'
	/// and squad's 20, 21, 23 to 26, 41) go to UseOtherItem, which their part of the server may implement; unanswered
	/// until it does.
	/// </summary>
	static string RequestUseItem(Session s, CIn kIn)
	{
		short sSlot;
		int iLenUse;
		byte[] abyUse;
		kIn.Pop(out sSlot).Pop(out iLenUse, out abyUse);
		Team t = TeamOf(s);
		if (t == null)
			return "slot " + sSlot + ": no team, left unanswered";
		STInven stInven = t.listInven.Find(i => i.sInvenSlotID == sSlot);
		if (stInven == null)
			return Refuse(s, ERROR_NOT_HELD, "slot " + sSlot + ": not in the inventory");

		string strFields = "slot " + sSlot + ", item " + stInven.iItemID + " (type " + stInven.sItemType + ")";
		switch (stInven.sItemType)
		{
		case 29:
			return strFields + ", " + UseTradeItem(s, t, stInven, abyUse);
		case 32:
			return strFields + ", " + UseBuff(s, t, stInven, abyUse);
		case 33:
		case 34:
			return strFields + ", " + UseClubKit(s, t, stInven, abyUse);
		case 35:
			return strFields + ", " + UseTeamName(s, t, stInven, abyUse);
		}
		string strUsed = null;
		UseOtherItem(s, t, stInven, abyUse, ref strUsed);
		return strFields + (strUsed == null ? ": not stood in for, left unanswered" : ", " + strUsed);
	}

	// The use of an item of another screen: replies as LoginNet.ResponseUseItem reads the item's type and says what it
	// did in strUsed (left null: not stood in for).
	static partial void UseOtherItem(Session s, Team t, STInven stInven, byte[] abyUse, ref string strUsed);

	// A trade with a trade item (type 29, E_REQUEST_TRADE_ITEM): as a trade, and one fewer of the item; LoginNet reads
	// the item's slot and what is left of it, the new card, the fund and points.
	static string UseTradeItem(Session s, Team t, STInven stInven, byte[] abyUse)
	{
		STPlayer stNew;
		int iRefusal = Trade(t, TradeCards(t, abyUse), out stNew);
		if (iRefusal != 0)
		{
			Refuse(s, iRefusal, null);
			return "a trade the team cannot make";
		}
		UseUp(t, stInven);
		byte[] abyInfo = ServerBytes(b => b.Push((short)29).Push(stInven.sInvenSlotID).Push(stInven.sItemCount).Player(stNew).Push(0).Push(0).Push(t.iFPoint).Push(t.iDPoint));
		s.Reply("ResponseUseItem", o => o.Push(stInven.sInvenSlotID).Bytes(abyInfo), "new card " + stNew.ui64PlayerID + ", " + stInven.sItemCount + " items left");
		return "trade";
	}
}
