using System.Linq;
using Xunit;
using S = __CALVAVEX_STUB__.CCache2Cli;

/// <summary>
/// The trade reached from the home's main menu (tag 8608): its panel (5920) lists the bench cards of potential 6 to 8
/// and trades two to five of them for a new card. Choosing the cards needs the card slots of the list's rows and the
/// panel's five trade slots, lists the unwritten layout holds (CardMenuSelectList._listSquadPlayer, InTrade._PlayerList).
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
	public void ATradeReplyShowsTheNewCardWhichJoinsTheTeamAndTakesThePrice()
	{
		using var server = new ServerSide();
		InTrade trade = Trade(server);

		// The new card (written as a player of the team is), the trade's kind and potential, then the fund and D points left.
		byte[] traded = ServerSide.Bytes(b => b.Player(11).Push(1).Push(6).Push(98000).Push(90));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseTrade__, o => o.Push(traded.Length, traded));
		TestRun.Until(() => 90 == SharedData.stTeamInfo.iDPoint);

		Assert.Equal((98000, Team.Players + 1), (SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.listPlayer.Count));
		Assert.NotNull(UnityEngine.GameObject.Find("ShopUseItemPlayerCardGiant"));
		Assert.True(Program.Screen().Any(line => line.EndsWith("_scrStatusBar/_dfontDP: 90")));
	}

	// The home of the test team, the trade from the main menu, then its panel.
	static InTrade Trade(ServerSide server)
	{
		Game.Home(server);
		Game.Tap("SMainMenu/btnTrade 8608");
		TestRun.Until(() => STrade._this != null);
		Game.Tap("STrade/btnTrade 5920");
		TestRun.Until(() => InTrade._this != null && !T3Loading.IsRun());
		return InTrade._this;
	}
}
