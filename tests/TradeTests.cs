using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class TradeTests
{
	[Fact]
	public void TradeSendsTheChosenCardsAndTheReplyPaysForIt()
	{
		TestRun.Start();
		using var server = new ServerSide();
		InTrade trade = Trade(server);
		var cards = new[] { Card(11, 6), Card(12, 7), Card(13, 8) };
		SharedData.stTeamInfo.listPlayer.AddRange(cards);

		Tap(trade, cards[0]);
		Tap(trade, cards[2]);
		trade.E_REQUEST_TRADE();    // what the trade confirm popup (tag 7804) completes with
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestTrade__).Pop(out byte[] abyTrade);
		new CIn(abyTrade).Pop(out byte byCount).Pop(out ulong uFirst).Pop(out ulong uSecond);
		Assert.Equal(((byte)2, 11ul, 13ul), (byCount, uFirst, uSecond));

		// The new card (a forward: its id, level and potential, the rest zero), the trade type and potential, then the fund and D points left.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseTrade__, k => k.Block(b => b.Push(99ul).Push(new byte[17]).Push((byte)8).Push((byte)8).Push(new byte[104])
			.Push(1).Push(8).Push(1500).Push(40)));
		TestRun.Until(() => 40 == SharedData.stTeamInfo.iDPoint);
		Assert.Equal(1500, SharedData.stTeamInfo.iFPoint);
	}

	[Fact]
	public void ChosenCardsArePricedByPotentialAndFillAtMostFiveSlots()
	{
		TestRun.Start();
		using var server = new ServerSide();
		InTrade trade = Trade(server);
		SharedData.stTradeData._tradeprice = new[] { (100, 5), (200, 10), (400, 20) }
			.Select(p => new Defines.STTradeData.TradePrice { iPriceFund = p.Item1, iPriceDPoint = p.Item2 }).ToList();
		var cards = Enumerable.Range(0, 6).Select(i => Card(30ul + (ulong)i, 0 == i ? 6 : 8)).ToList();

		Tap(trade, cards[0]);
		Assert.False(trade._btnTrade.IsCollide);
		Tap(trade, cards[1]);
		Assert.Equal(("500", "25"), (trade._dfontFP.text, trade._dfontDP.text));
		Assert.True(trade._btnTrade.IsCollide);

		cards.Skip(2).ToList().ForEach(card => Tap(trade, card));
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 0 }, cards.Select(card => card.iSelectType));
	}

	[Fact]
	public void ASortButtonReordersTheTradeList()
	{
		TestRun.Start();
		Scene.Root();
		var sorts = Scene.Wake<MemberSorts>("Sorts", s => s._goList = new GameObject("List"));
		var buttons = Enumerable.Range(KeyDefine.MEMBER_SORT_1, 10).Select(iTag => Scene.Button(iTag)).ToList();
		buttons.ForEach(button => button.transform.parent = sorts.transform);
		// Potentials 6, 8, 7, 8 can be traded; 9 cannot.
		var players = new[] { 6, 8, 7, 8, 9 }.Select((iLevel, i) => Card(1ul + (ulong)i, iLevel)).ToList();
		var adapter = new InTrade.EfficedentAdapter();
		adapter.InitData(players);
		sorts.Init(adapter.SetData, () => players);

		sorts.OnTouchUp(buttons[3], 0, Vector2.zero);
		Assert.Equal(KeyDefine.MEMBER_SORT_4, sorts._iSort);
		Assert.Equal(new[] { true }, buttons.Where(b => b._bChecked).Select(b => b == buttons[3]));
		var rows = adapter.GetData();
		Assert.Equal(new[] { 11, 12, 12, 21 }, rows.Select(row => row._iType));
		Assert.Equal(new ulong[] { 2, 4, 3, 1 }, rows.Where(row => null != row._listPlayer).SelectMany(row => row._listPlayer).Select(p => p.ui64PlayerID));
	}

	// The trade screen as STrade opens it, over the main menu.
	static InTrade Trade(ServerSide server)
	{
		Net.Connect(server);
		Scene.MainMenu();
		SharedData.stTradeData._tradeprice = Enumerable.Repeat(new Defines.STTradeData.TradePrice { iPriceFund = 100, iPriceDPoint = 5 }, 3).ToList();
		SharedData.stTradeData._tradeprobability = new List<Defines.STTradeData.TradeProbability>();
		InTrade trade = Scene.Wake<InTrade>("InTrade", t =>
		{
			Scene.Fill(t);
			t._PlayerList = Enumerable.Range(0, 5).Select(i => Scene.Fill(Scene.Wake<SquadPlayer>("slot" + i))).ToList();
			Scene.Fill(t._scrTradeitem);
		});
		TestRun.Frames(2);
		return trade;
	}

	// A card of the team's at this level and potential, on the bench.
	static Defines.STPlayer Card(ulong uID, int iMaxLevel)
	{
		return new Defines.STPlayer { ui64PlayerID = uID, iCostLevel = iMaxLevel, iMaxCostLevel = iMaxLevel, iTeamFormatIdx1 = 100, iTeamFormatIdx2 = 100 };
	}

	// A tap on a card of the trade list.
	static void Tap(InTrade trade, Defines.STPlayer stPlayer)
	{
		SquadPlayer card = Scene.Fill(Scene.Wake<SquadPlayer>("card" + stPlayer.ui64PlayerID));
		card.SetPlayer(stPlayer);
		trade.OnTouchUp(Scene.Button(8900, card), 0, Vector2.zero);
	}
}
