using System;
using System.Linq;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

/// <summary>
/// The trade reached from the home's main menu (tag 8608): its panel (5920) lists the bench cards of potential 6 to 8
/// and trades two to five of them, chosen on its list (8900), for a new card, once its popup is confirmed.
/// </summary>
public class TradeTests
{
	[Fact]
	public void ATeamWithNoCardsToTradeFindsThePanelEmptyAndItsTradeButtonOff()
	{
		using var server = new ServerSide();
		InTrade trade = Trade(server);

		Assert.Contains("InTrade/_dfontNonePlayer: " + AMiscGame.GetGameText(6006), string.Join("\n", Program.Screen()));
		Assert.Equal(("0", "0", "0%"), (trade._dfontFP.text, trade._dfontDP.text, trade._dfontProbability.text));
		Assert.False(trade._btnTrade.IsCollide);
	}

	[Fact]
	public void TwoBenchCardsChosenOnThePanelAreTradedForANewCardThatTakesTheirPlaceAndThePrice()
	{
		using var server = new ServerSide();
		// The team and two cards of potential 6 off the line-ups.
		InTrade trade = Trade(server, Team.Players + 2, o => { Team.WritePlayers(o); o.Player(18, potential: 6).Player(19, potential: 6); });
		Game.Tap("TradeMenuSelectList1/_listSquadPlayer0/_button 8900");
		Game.Tap("TradeMenuSelectList1/_listSquadPlayer1/_button 8900");
		Assert.True(trade._btnTrade.IsCollide);

		// The trade button's popup, confirmed by the tag its code set on OK (7804).
		Game.Tap("InTrade/_btnTrade 5921");
		Game.Tap("Popup/bg/btnOK");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestTrade__)).Pop(out int _, out byte[] cards);
		new CIn(cards).Pop(out byte count).Pop(out ulong first).Pop(out ulong second);
		Assert.Equal(((byte)2, 19ul, 20ul), (count, Math.Min(first, second), Math.Max(first, second)));

		// The new card (written as a player of the team is), the trade's kind and potential, then the fund and D points left.
		byte[] traded = ServerSide.Bytes(b => b.Player(20, slot: 100, potential: 6).Push(1).Push(6).Push(98000).Push(90));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseTrade__, o => o.Push(traded.Length, traded));
		TestRun.Until(() => 90 == SharedData.stTeamInfo.iDPoint);
		Assert.Equal((98000, 21ul), (SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.listPlayer.Single(p => p.ui64PlayerID > 18).ui64PlayerID));
		Assert.NotNull(UnityEngine.GameObject.Find("ShopUseItemPlayerCardGiant"));
	}

	[Fact]
	public void ATradeWithTheChanceCardChosenOnItsItemPanelIsSentAsTheItemsUseAndTheItemGoes()
	{
		using var server = new ServerSide();
		// Two cards of potential 6 off the line-ups and a trade chance card (item 220, type 29, its odds row 401) in slot 4.
		InTrade trade = Trade(server, Team.Players + 2, o => { Team.WritePlayers(o); o.Player(18, potential: 6).Player(19, potential: 6); },
			b => b.Push((short)1).Row(4, 220, 29, 401));
		Game.Tap("TradeMenuSelectList1/_listSquadPlayer0/_button 8900");
		Game.Tap("TradeMenuSelectList1/_listSquadPlayer1/_button 8900");

		// The item button (5913, the code's tag) opens the item panel, the card is chosen on it (5915), and the button
		// (now 5914) closes it: the card's 10% is added to the chance.
		Game.Tap("InTrade/_btnBottom");
		Game.Tap("PowerUpItemList0 5915");
		Game.Tap("InTrade/_btnBottom");
		Assert.Equal("10%", trade._dfontProbability.text);

		Game.Tap("InTrade/_btnTrade 5921");
		Game.Tap("Popup/bg/btnOK");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestUseItem__)).Pop(out short slot).Pop(out int _, out byte[] cards);
		new CIn(cards).Pop(out byte count);
		Assert.Equal(((short)4, (byte)2), (slot, count));

		// The item's slot and none left of it, the new card, two unread counts, the fund and D points left.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseUseItem__, o => o.Push(slot).Block(b => b.Push((short)29).Push(slot).Push((short)0)
			.Player(20, slot: 100, potential: 6).Push(0).Push(0).Push(98000).Push(90)));
		TestRun.Until(() => 90 == SharedData.stTeamInfo.iDPoint);
		Assert.Empty(SharedData.listInven);
		Assert.Equal(21ul, SharedData.stTeamInfo.listPlayer.Single(p => p.ui64PlayerID > 18).ui64PlayerID);
	}

	// The home of the test team (or of these players and inventory), the event info asked for at the login with the four trade tiers
	// the trade's list reads (potentials 6 to 9, none in use, ten blank players each), the trade from the main menu,
	// then its panel.
	static InTrade Trade(ServerSide server, int count = Team.Players, Action<COut> players = null, Action<COut> inventory = null)
	{
		Game.Home(server, count, players, inventory: inventory);
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseEventInfo__, o => o.Block(b =>
		{
			b.Push(new byte[48]).Push((short)4);
			for (int i = 0; i < 4; i++)
			{
				b.Push(6 + i).Push(0);
				for (int j = 0; j < 10; j++)
					Team.Offered(b, 1, false).Push((short)0);
			}
			b.Push((short)0).Push((short)0).Push(0).Push(0).Push(0);
		}));
		TestRun.Until(() => SharedData.stTradeData._playerlist != null);
		Game.Tap("SMainMenu/btnTrade 8608");
		TestRun.Until(() => STrade._this != null);
		Game.Tap("STrade/btnTrade 5920");
		TestRun.Until(() => InTrade._this != null && !T3Loading.IsRun());
		return InTrade._this;
	}
}
