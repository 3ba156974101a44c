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

	// The home of the test team (or of these players), the event info asked for at the login with the four trade tiers
	// the trade's list reads (potentials 6 to 9, none in use, ten blank players each), the trade from the main menu,
	// then its panel.
	static InTrade Trade(ServerSide server, int count = Team.Players, Action<COut> players = null)
	{
		Game.Home(server, count, players);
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
