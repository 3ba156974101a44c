using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class ShopTests
{
	static string Text(byte[] aby)
	{
		return Encoding.UTF8.GetString(aby);
	}

	[Fact]
	public void BuyItemSendsTheStoreItemAndTheReplyFillsInventoryAndBalance()
	{
		TestRun.Start();
		using var server = new ServerSide();
		SShop shop = Shop(server);
		SharedData.listItems.Add(Rows.Item(21, 1001, 3));

		shop.RequestBuyItem(1001);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBuyItem2__).Pop(out int iItemID).Pop(out byte[] abyUser);
		Assert.Equal((1001, 4), (iItemID, abyUser.Length));

		// An inventory item (type 20) in slot 7, three of them; then the golden balls left.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBuyItem2__, k => k.Push(1001)
			.Block(b => Inven(b.Push(1).Push((byte)20).Push(1), 7, 1001, 3).Push((byte)Defines.E_CURRENCY.GOLDENBALL).Push(450))
			.Push(0).Push(2000).Push(0).Push(30).Push(0).Push(0, new byte[0]).Push(0));
		TestRun.Until(() => 0 < SharedData.listInven.Count);

		Defines.STInven stInven = SharedData.listInven[0];
		Assert.Equal((7, 1001, 3), (stInven.sInvenSlotID, stInven.iItemID, stInven.sItemCount));
		Assert.Equal((450, 2000, 30), (SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint));
		Assert.Equal("450", SMainMenu._this._scrStatusBar._dfontGP.text);
	}

	[Fact]
	public void GachaSendsItsRequestAndANormalDraftPutsEachItemInTheInventory()
	{
		TestRun.Start();
		using var server = new ServerSide();
		SShop shop = Shop(server);

		shop.Request((int)SShop.E_REQUEST_TYPE.GACHAITEM);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBuyGachaItem__);

		// Two drafted items, each in its own block (store item, kind, inventory rows); then the D points left.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBuyGachaItem__, k => k.Push(2000).Block(b => b.Push(0).Push((byte)Defines.E_ITEM_RESPONSE_TYPE.BUYITEMNORMAL).Push((byte)2)
			.Block(first => Inven(first.Push(2001).Push((byte)20).Push(1), 3, 2001, 1))
			.Block(second => Inven(second.Push(2002).Push((byte)32), 4, 2002, 1))
			.Push((byte)Defines.E_CURRENCY.DPOINT).Push(75))
			.Push(0).Push(900).Push(0).Push(10).Push(0).Push(0, new byte[0]).Push(0));
		TestRun.Until(() => 2 == SharedData.listInven.Count);

		Assert.Equal(new[] { 2001, 2002 }, SharedData.listInven.ConvertAll(row => row.iItemID));
		Assert.Equal((75, 900), (SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iFPoint));
	}

	[Fact]
	public void TeamNameChangeSendsTheNameAndTheReplyKeepsIt()
	{
		TestRun.Start();
		using var server = new ServerSide();
		SShop shop = Shop(server);
		shop._strChangeTeamName = "Lions FC";

		shop.RequestUseChangeTeamName();
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestUseChangeTeamName__).Pop(out byte[] abyName);
		Assert.Equal("Lions FC", Text(abyName));

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseUseChangeTeamName__, k => k.Push(0).Block(b => b.Push(8).Push(Encoding.UTF8.GetBytes("Lions FC"))));
		TestRun.Until(() => SharedData.stTeamInfo.bTeamNameChange);
		Assert.Equal("Lions FC", SharedData.stTeamInfo.strTeamNameChange);
	}

	[Fact]
	public void ShopRequestsThatBreakARuleSendNothing()
	{
		TestRun.Start();
		using var server = new ServerSide();
		SShop shop = Shop(server);
		SharedData.listItems.AddRange(new[] { Rows.Item(11, 5001, 5), Rows.Item(11, 82010, 5), Rows.Item(35, 3501, 3) });
		SharedData.stTeamInfo.iMaxPlayerCount = 1;

		// A pack of players needs room for two more; the rejection is an error popup (a missing prefab).
		Scene.Logged(() => shop.RequestBuyItem(5001));
		// A team name of 2 letters is refused with a toast, and the buy button works again.
		ShopList._this._bOnebuyButton = true;
		shop._strChangeTeamName = "ab";
		shop.RequestBuyChangeTeamName(3501);
		Assert.False(ShopList._this._bOnebuyButton);
		Assert.Equal(AMiscGame.GetGameText(101), GameObject.Find("Toast").GetComponentInChildren<T3DynamicFont>().text);
		// A failed rename keeps the old name and marks the buy popup for the name (type 1).
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseUseChangeTeamName__, k => k.Push(7).Push(0u, new byte[0]));
		TestRun.Until(() => 1 == ShopList._this._iShopPopupBuyType);
		Assert.False(SharedData.stTeamInfo.bTeamNameChange);

		// Item 82010 is let through with a full roster, and is the first thing the server hears.
		shop.RequestBuyItem(82010);
		var frame = server.Read();
		frame.fields.Pop(out int iItemID);
		Assert.Equal((P.__ENUM_FUNCTION_TYPE_RequestBuyItem2__, 82010), (frame.protocol, iItemID));
	}

	[Fact]
	public void ShopPurchaseAnswersUnpaidAndSendsNoCharge()
	{
		TestRun.Start();
		using var server = new ServerSide();
		SShop shop = Shop(server);
		IntroLineApi.Instantiate();
		SharedData.listItems.Add(Rows.Item(91, 9101, 2, purchaseId: "gb100"));
		ShopPopup popup = Scene.Wake<ShopPopup>("ShopPopup", p => p._goPopup = new GameObject("Popup"));
		ShopPopup._goPrefab = popup.gameObject;
		popup._goPopup.transform.localPosition = new Vector3(500, 0, 0);

		shop.RequestBillingCheck(9101, (byte)Define.CATEGORY_BUY_TYPE.CASH_ANDROID_JAPAN, "120");
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBillingCheck_2__).Pop(out int iItemID).Pop(out byte byStore);
		Assert.Equal((9101, (byte)Define.CATEGORY_BUY_TYPE.CASH_ANDROID_JAPAN), (iItemID, byStore));
		OrderPurchase(server, "order-1");

		// The store answers unpaid: the shop's failure popup comes up (placed at x 0) and nothing is charged.
		TestRun.Until(() => 0f == popup._goPopup.transform.localPosition.x);
		shop.RequestPlayersInfo();
		Assert.Equal(P.__ENUM_FUNCTION_TYPE_RequestPlayersInfo2__, server.Read().protocol);
	}

	[Fact]
	public void PaidLinePurchaseSendsTheBillingCharge()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Shop(server);
		IntroLineApi.Instantiate();
		SharedData.listItems.Add(Rows.Item(91, 9101, 2, purchaseId: "gb100"));
		AndroidJava.LinePlugin.PurchasePaid = true;

		OrderPurchase(server, "order-2");
		TestRun.Until(() => T3Loading.IsRun());    // the shop's charge request shows the loading indicator
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBillingCharge_2__).Pop(out byte[] abyProduct).Pop(out byte byStore).Pop(out byte[] abyOrder);
		Assert.Equal(("gb100", (byte)Define.CATEGORY_BUY_TYPE.CASH_ANDROID_JAPAN, "order-2"), (Text(abyProduct), byStore, Text(abyOrder)));
	}

	[Fact]
	public void InappBillingAnswersUnpaidAndOnlyAPaidAnswerSendsBillingCharge()
	{
		TestRun.Start();
		using var server = new ServerSide();
		SHome home = Net.Home(server);

		home.RequestBillingCheck(9101, (byte)LoginNet.E_OS.ANDROID);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestBillingCheck__);
		byte[] abyOrder = AMisc.StringToByte("order-3");
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBillingCheck__, k => k.Push(9101).Push(9101).Push(abyOrder.Length, abyOrder));
		TestRun.Until(() => S.__ENUM_FUNCTION_TYPE_ResponseBillingCheck__ == BaseScene._loginNet._kStubCache.Protocol);

		// Nothing is charged for the unpaid purchase: the next frame is the charge of the test's paid one.
		InappBilling.Instance.PurchaseSucceeded("9101", "payload", "GPA.1", "token");
		var frame = server.Read();
		Assert.Equal(P.__ENUM_FUNCTION_TYPE_RequestBillingCharge__, frame.protocol);
		frame.fields.Pop(out int iProduct).Pop(out byte byStore).Pop(out byte[] abyOrderId).Pop(out byte[] abyToken).Pop(out byte[] abyPayload);
		Assert.Equal((9101, (byte)LoginNet.E_OS.ANDROID, "GPA.1", "token", "payload"), (iProduct, byStore, Text(abyOrderId), Text(abyToken), Text(abyPayload)));
	}

	// The shop scene open over the main menu, its list beside it.
	static SShop Shop(ServerSide server)
	{
		Net.Connect(server);
		Scene.MainMenu();
		var list = Scene.Wake<ShopList>("ShopList");
		return Scene.Wake<SShop>("SShop", s => (s._listShopFont, s._scrShopList) = (new List<T3DynamicFont>(new T3DynamicFont[6]), list));
	}

	// The server's order for the store purchase of item 9101: its store product and the order number.
	static void OrderPurchase(ServerSide server, string strOrder)
	{
		byte[] abyProduct = AMisc.StringToByte("gb100"), abyOrder = AMisc.StringToByte(strOrder);
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseBillingCheck_2__, k => k.Push(9101).Push(abyProduct.Length, abyProduct).Push(abyOrder.Length, abyOrder));
	}

	// One inventory row as the buy replies carry it.
	static COut Inven(COut k, short sSlot, int iItemID, short sCount)
	{
		return k.Push(sSlot).Push(iItemID).Push((short)0).Push(sCount).Push(0).Push((byte)0).Push((short)0).Push(0).Push(0).Push(0);
	}
}
