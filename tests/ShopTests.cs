using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using Defines;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

/// <summary>
/// The shop reached from the home's main menu (tag 8605): its tabs list the store items of the game's data (a1 Item
/// rows 201 to 214), an item's cell opens the buy popup, whose buy button (116) sends the purchase.
/// </summary>
public class ShopTests
{
	[Fact]
	public void BuyingAnItemPutsItInTheInventoryAndShowsWhatIsLeft()
	{
		using var server = new ServerSide();
		Shop(server);
		Pick("SShop/btnItems 5411", "si0/ShopItem2", "Fund buff");

		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBuyItem2__)).Pop(out int item).Pop(out byte[] user);
		Assert.Equal((205, 4), (item, user.Length));

		// The buff (type 32) in slot 3, then the fund paid for it and what is left.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBuyItem2__, o => Bought(o, 205, b => b.Push((byte)32).Row(3, 205, 32, 1), E_CURRENCY.GAMEMONEY, 99000));
		TestRun.Until(() => Shown("ShopPopup/_dfontTitle: Fund buff bought"));
		STInven row = SharedData.listInven.Single();
		Assert.Equal((3, 205, 32), (row.sInvenSlotID, row.iItemID, row.sItemType));
		Assert.Equal(99000, SharedData.stTeamInfo.iFPoint);
		Assert.True(Shown("_scrStatusBar/_dfontFP: 99,000"));
	}

	[Fact]
	public void ATwoCardPacksCardsAreRevealedAndJoinTheTeamsCards()
	{
		using var server = new ServerSide();
		// Two cards of potential 6.
		Assert.Equal(201, BuyPack(server, 6, 6));
		TestRun.Until(() => GameObject.Find("ShopUseItemPlayerCard") != null && !T3Loading.IsRun());

		// Kept, and back to the shop: the game asks for the team's cards again, the two among them.
		Game.Tap("ShopUseItemPlayerCard/_goButtonConfirm 4044", 120);
		Game.Tap("SMainMenu/_goButtonBack 8000");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestPlayersInfo2__));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponsePlayersInfo2__, o => o.Push((byte)3).Push(0).Push(0).Push((short)(Team.Players + 2))
			.Block(b => { Team.WritePlayers(b); b.Player(18, potential: 6).Player(19, potential: 6); }));
		TestRun.Until(() => SharedData.stTeamInfo.listPlayer.Count == Team.Players + 2 && GameObject.Find("ShopUseItemPlayerCard") == null);
		Assert.Equal(new ulong[] { 19, 20 }, SharedData.stTeamInfo.listPlayer.Where(p => p.iMaxCostLevel == 6).Select(p => p.ui64PlayerID).OrderBy(id => id));
	}

	[Fact]
	public void APacksRareCardIsRevealedAndTheOpeningGoesOnToTheNextCard()
	{
		using var server = new ServerSide();
		BuyPack(server, 6, 6, E_CARDGRADE.E_CARDGRADE_RARE);
		// Each card joins the team's cards as it is drawn: the second once the rare one is revealed.
		TestRun.Until(() => SharedData.stTeamInfo.listPlayer.Count == Team.Players + 2);
	}

	[Fact]
	public void ARevealsPotentialFilterDiscardsTheCardsUpToItAndACardChosenIsDiscardedOnceConfirmed()
	{
		using var server = new ServerSide();
		// Two cards: one of potential 5 (id 19), one of 6 (id 20).
		BuyPack(server, 5, 6);

		// While the cards are revealed, the filter of potential 5 (4112): the card of 5 is released once all are out.
		ShopUseItemPlayerCard reveal = null;
		TestRun.Until(() => (reveal = GameObject.Find("ShopUseItemPlayerCard")?.GetComponent<ShopUseItemPlayerCard>()) != null && reveal._dfontBuyCountCard.text == "1");
		Game.Tap("ShopUseItemPlayerCard/_listFilter2 4112", 1);
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestReleasePlayer__)).Pop(out long filtered);
		Assert.Equal(19, filtered);
		TestRun.Until(() => reveal._dfontBuyCountCardSlot.text.StartsWith(Team.Players + 1 + "/"));

		// The card of 6 chosen (4049) and discarded (4043): its popup's OK (4052, the code's tag) releases it too.
		Game.Tap("InvenCard1/PlayerCard/btnTouch 4049", 40);
		Game.Tap("ShopUseItemPlayerCard/_goButtonRemove 4043");
		Game.Tap("Popup/bg/btnOK");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestReleasePlayer__)).Pop(out long discarded);
		Assert.Equal(20, discarded);
		Assert.DoesNotContain(SharedData.stTeamInfo.listPlayer, p => p.ui64PlayerID > 18);
	}

	[Fact]
	public void APacksCardOfPotential9OffersTheLineTimelinePostWhichIsSentOnItsOK()
	{
		using var server = new ServerSide();
		BuyPack(server, 6, 9);
		TestRun.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(PopupTimeline)).Length > 0);
		Game.Tap("PopupTimeline/Popup/btnOK 9001", 30);
		// The post goes through the game server (type 0, a new star card), in the game's language.
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestPostSomethingToEs__)).Pop(out int type).Pop(out byte locale);
		Assert.Equal((0, (byte)10), (type, locale));
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(PopupTimeline)));
	}

	[Fact]
	public void TheFreeRouletteSpinsAndStopsWhenTouchedOnTheItemItGave()
	{
		using var server = new ServerSide();
		Shop(server);
		Pick("SShop/btnItems 5411", "si1/ShopItem4", "Free roulette");

		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBuyItem2__)).Pop(out int item);
		Assert.Equal(222, item);
		// The roulette (83): its six items, a day to its next free spin, then the item it lands on in its own block, the
		// fund buff in slot 3; nothing paid.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBuyItem2__, o => Bought(o, 222, b => b.Push((byte)83).Push((byte)6).Push(205).Push(213).Push(215).Push(203).Push(204).Push(201)
			.Push(86400).Block(g => g.Push(205).Push((byte)32).Row(3, 205, 32, 1)), E_CURRENCY.GAMEMONEY, Team.FPoint));

		// It spins by itself; its touch (7401) stops it, on the fund buff, shown won.
		TestRun.Until(() => ShopUseItemRoulette._this is ShopUseItemRoulette roulette && roulette._goItems.transform.childCount == 6
			&& roulette._goItems.transform.GetChild(0).localPosition.x < -616f);
		Game.Tap("ShopUseItemRoulette/_sprTouch 7401");
		TestRun.Until(() => Shown("ShopPopup/_dfontTitle: Fund buff won"));
		Assert.Equal(205, SharedData.listInven.Single().iItemID);
	}

	[Fact]
	public void ALuckyBoxBoughtOpensOnTheBallPickedAndItsRepurchaseBuysASecondBall()
	{
		using var server = new ServerSide();
		Shop(server);
		Pick("SShop/btnItems 5411", "si2/ShopItem1", "Lucky box");

		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBuyItem2__)).Pop(out int item);
		Assert.Equal(221, item);
		// The box (82): its five balls' items, then the item it gives in its own block, the fund buff in slot 3; 1,000 paid.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBuyItem2__, o => Bought(o, 221, b => b.Push((byte)82).Push((byte)5).Push(205).Push(213).Push(215).Push(203).Push(204)
			.Block(g => g.Push(205).Push((byte)32).Row(3, 205, 32, 1)), E_CURRENCY.GAMEMONEY, Team.FPoint - 1000));
		ShopUseItemLucky lucky = null;
		TestRun.Until(() => (lucky = GameObject.Find("ShopUseItemLucky")?.GetComponent<ShopUseItemLucky>()) != null && lucky._dfontMent.gameObject.activeSelf);

		// A ball picked (8102) shows the item it gave; its popup closed, the box offers a second ball at the price of the
		// item after the one given (the D-point buff's 1,000 fund): bought (8111), the balls are laid out again.
		Game.Tap("ShopUseItemLucky/_listBallButton1 8102");
		TestRun.Until(() => Shown("ShopPopup/_dfontTitle: Fund buff bought"));
		Game.Tap("ShopPopup/btnOK 9801");
		TestRun.Until(() => Shown("ShopUseItemLucky/_dfontGold: 1000") && lucky._goPopup.transform.localPosition.x == 0f);
		Game.Tap("ShopUseItemLucky/_goPopup/btnBuy 8111");
		TestRun.Until(() => !lucky.IsFirstItem());

		// The second ball (8104) asks the server for its item (a gacha request), which answers with it in a normal draft's
		// block, the D-point buff in slot 4, and the fund left.
		Game.Tap("ShopUseItemLucky/_listBallButton3 8104");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBuyGachaItem__));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBuyGachaItem__, o => o.Push(213).Block(b => b.Block(d => d.Push((byte)E_ITEM_RESPONSE_TYPE.BUYITEMNORMAL).Push((byte)1)
			.Block(g => g.Push(213).Push((byte)32).Row(4, 213, 32, 2))).Push((byte)E_CURRENCY.GAMEMONEY).Push(Team.FPoint - 2000))
			.Push(0).Push(Team.FPoint - 2000).Push(0).Push(Team.DPoint).Push(0).Push(0, new byte[0]).Push(0));
		TestRun.Until(() => Shown("ShopPopup/_dfontTitle: D-point buff bought"));
		Assert.Equal(new[] { 205, 213 }, SharedData.listInven.Select(i => i.iItemID));
		Assert.Equal(Team.FPoint - 2000, SharedData.stTeamInfo.iFPoint);
	}

	[Fact]
	public void TheGachaGivesTheItemItDrew()
	{
		using var server = new ServerSide();
		Shop(server);
		Pick("SShop/btnItems 5411", "si0/ShopItem3", "Gacha");

		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBuyItem2__)).Pop(out int item);
		Assert.Equal(206, item);

		// A drawn item (84): its own block, the D-point buff in slot 5; then the D points left.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBuyItem2__, o => Bought(o, 206, b => b.Push((byte)84).Block(d => d.Push(213).Push((byte)32).Row(5, 213, 32, 2)), E_CURRENCY.DPOINT, 80));
		TestRun.Until(() => Shown("ShopPopup/_dfontTitle: D-point buff bought"));
		Assert.Equal((213, 80), (SharedData.listInven.Single().iItemID, SharedData.stTeamInfo.iDPoint));
	}

	[Fact]
	public void ABuyTheTeamCannotPayIsRefusedAndTheRefusalLeadsToTheGoldenBalls()
	{
		using var server = new ServerSide();
		Shop(server);
		Pick("SShop/btnItems 5411", "si0/ShopItem4", "50 D points");

		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBuyItem2__));
		// Too few golden balls (37): the error popup offers the golden-ball tab.
		server.Send(S.__ENUM_FUNCTION_TYPE_NotifyError__, o => o.Push(37));
		TestRun.Until(() => Shown("NotifyError/bg/fontBody: Not enough golden balls."));
		Assert.Equal((0, 100), (SharedData.listInven.Count, SharedData.stTeamInfo.iDPoint));

		Game.Tap("NotifyError/bg/btnOK");
		TestRun.Until(() => Shown("dfontItemName: 100 golden balls"));
	}

	[Fact]
	public void ATeamNameChangeIsTypedAndBoughtAndANameTooShortIsNotSent()
	{
		using var server = new ServerSide();
		Shop(server);
		Pick("SShop/btnItems 5411", "si0/ShopItem1", "Team-name change");

		Type("ab");
		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		Assert.True(Shown(": " + AMiscGame.GetGameText(101)));
		Assert.False(ShopList._this._bOnebuyButton);

		Type("Lions FC");
		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		// The short name sent nothing: the first change asked for is the second name.
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBuyChangeTeamName__)).Pop(out int item).Pop(out byte[] name);
		Assert.Equal((202, "Lions FC"), (item, Encoding.UTF8.GetString(name)));

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBuyChangeTeamName__, o => o.Push(0));
		TestRun.Until(() => Shown("ChangeTeamNamePopup/_dfontDescription: Your new team name is set."));
		Assert.Equal((true, "Lions FC"), (SharedData.stTeamInfo.bTeamNameChange, SharedData.stTeamInfo.strTeamNameChange));
	}

	[Fact]
	public void GoldenBallsAreOrderedAndTheStoreAnswersUnpaidSoNothingIsCharged()
	{
		using var server = new ServerSide();
		Shop(server);
		Pick("SShop/btnGoldenBalls 5402", "si0/ShopItem1", "100 golden balls");

		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBillingCheck_2__)).Pop(out int item).Pop(out byte store);
		Assert.Equal((207, (byte)Define.CATEGORY_BUY_TYPE.CASH_ANDROID_JAPAN), (item, store));

		// The order for the store; the LINE store answers it unpaid.
		Order(server);
		TestRun.Until(() => Shown("ShopPopup/_dfontTitle: 100 golden balls not bought") && !T3Loading.IsRun());
		Assert.Equal(0, SharedData.stTeamInfo.iGPoint);

		// Closed and ordered again: no charge was asked for in between.
		Game.Tap("ShopPopup/btnOK 9801");
		TestRun.Until(() => ShopPopup._this == null);
		Pick("SShop/btnGoldenBalls 5402", "si0/ShopItem1", "100 golden balls");
		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		TestRun.WhileFramesRun(() =>
		{
			for (var frame = server.Read(); frame.protocol != P.__ENUM_FUNCTION_TYPE_RequestBillingCheck_2__; frame = server.Read())
				Assert.NotEqual(P.__ENUM_FUNCTION_TYPE_RequestBillingCharge_2__, frame.protocol);
			return 0;
		});
	}

	[Fact]
	public void APaidStoreAnswerIsChargedOnlyWhereTheBillingServerFindsThePayment()
	{
		using var server = new ServerSide();
		Shop(server);
		AndroidJava.LinePlugin.PurchasePaid = true;
		Pick("SShop/btnGoldenBalls 5402", "si0/ShopItem1", "100 golden balls");
		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBillingCheck_2__));
		Order(server);

		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBillingCharge_2__)).Pop(out byte[] product).Pop(out byte store).Pop(out byte[] order);
		Assert.Equal(("gb207", "order-1"), (Encoding.UTF8.GetString(product), Encoding.UTF8.GetString(order)));

		// The billing server finds no receipt: nothing is given, the shop's back closes the purchase.
		byte[] productInfo = ServerSide.Bytes(b => b.Push(product.Length, product));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBillingChargeError_2__, o => o.Push((int)ESB_RESULT.ERR_CHARGE_CURRENCY_ITEM_GET_RECEIPT_FAIL).Push(207).Push(productInfo.Length, productInfo));
		TestRun.Until(() => SMainMenu._this.GetBackAction() == SShop._this.BackActionShopPopupBilling);
		Assert.Equal(0, SharedData.stTeamInfo.iGPoint);
		Assert.False(Shown("ShopPopup/_dfontTitle: 100 golden balls bought"));
	}

	// The home of the test team, then the shop from the main menu.
	static void Shop(ServerSide server)
	{
		Game.Home(server);
		Game.Tap("SMainMenu/btnShop 8605");
		TestRun.Until(() => SShop._this != null && !T3Loading.IsRun());
	}

	// The shop's pack bought, answered with two cards of these potentials (type 11), the first of this grade, and the fund left; gives the item asked for.
	static int BuyPack(ServerSide server, int first, int second, E_CARDGRADE grade = E_CARDGRADE.E_CARDGRADE_NORMAL)
	{
		Shop(server);
		Pick("SShop/btnCards 5401", "si0/ShopItem2", "Player pack");
		Game.Tap("ShopPopupBuy/_goBtnbuy 116");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBuyItem2__)).Pop(out int item);
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBuyItem2__, o => Bought(o, 201, b => b.Push((byte)11).Push(2).Player(18, grade, potential: first).Player(19, potential: second), E_CURRENCY.GAMEMONEY, 95000));
		return item;
	}

	// A tab of the shop, then an item's cell once the list shows it: the buy popup opens.
	static void Pick(string tab, string cell, string name)
	{
		Game.Tap(tab);
		TestRun.Until(() => Shown(cell + "/ItemIcon/dfontItemName: " + name));
		Game.Tap(cell + "/btn 114");
		TestRun.Until(() => ShopPopupBuy._this != null);
		TestRun.Frames(1);
	}

	// The buy popup's name box opens the keyboard; the name is typed on it.
	static void Type(string name)
	{
		Game.Tap("ShopPopupBuy/_goNamebg 1111");
		Program.Take(name);
		TestRun.Frames(1);
	}

	// The billing server's order of the golden balls' store product.
	static void Order(ServerSide server)
	{
		byte[] product = Encoding.UTF8.GetBytes("gb207"), order = Encoding.UTF8.GetBytes("order-1");
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBillingCheck_2__, o => o.Push(207).Push(product.Length, product).Push(order.Length, order));
	}

	static bool Shown(string text)
	{
		return Program.Screen().Any(line => line.Contains(text));
	}

	// A buy reply: the item, its block (one buy, what it gave, the currency paid and what is left), the totals.
	static void Bought(COut o, int item, System.Action<COut> given, E_CURRENCY currency, int left)
	{
		int fund = currency == E_CURRENCY.GAMEMONEY ? left : Team.FPoint, points = currency == E_CURRENCY.DPOINT ? left : Team.DPoint;
		o.Push(item).Block(b => { given(b.Push(1)); b.Push((byte)currency).Push(left); }).Push(0).Push(fund).Push(0).Push(points).Push(0).Push(0, new byte[0]).Push(0);
	}
}

/// <summary>Inventory rows as ResponseInven and the buy replies carry them.</summary>
static class Inventory
{
	public static COut Row(this COut o, short slot, int item, short type, int param1, byte use = 0, int start = 0, int end = 0, short count = 1)
	{
		return o.Push(slot).Push(item).Push(type).Push(count).Push(0).Push(use).Push((short)0).Push(start).Push(end).Push(param1);
	}
}
