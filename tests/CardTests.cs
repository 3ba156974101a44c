using System.Collections.Generic;
using System.Linq;
using Defines;
using Xunit;
using Proxy = __CALVAVEX_PROXY__.CCli2Cache;
using Stub = __CALVAVEX_STUB__.CCache2Cli;

public class CardTests
{
	[Fact]
	public void GrowingAPositionSendsTheCardAndPositionAndTheReplyRaisesThatPosition()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);
		var screen = Scene.Part<SCard>("SCard");
		(screen._stSelectPlayer, screen._iCardMenuGrowthPositionSelect) = (Rows.TeamPlayer(41), 13);
		screen._scrCardPlayerRotation = Scene.Fill(Scene.Part<CardPlayerRotation>());

		screen.OnTouchUp(Scene.Button(5841), 0, default);

		server.ReadUntil(Proxy.__ENUM_FUNCTION_TYPE_RequestUpgradePos__).Pop(out long id).Pop(out byte position);
		Assert.Equal((41L, (byte)13), (id, position));

		Net.Reply(Stub.__ENUM_FUNCTION_TYPE_ResponseUpgradePos__, kOut => kOut.Push(41L).Push((byte)13).Push(72.9f).Push(500));

		Assert.Equal(72, SharedData.stTeamInfo.listPlayer.Single().afPosAbValues[13]);
	}

	[Fact]
	public void APowerUpReplyUpgradesTheCardEverywhereUsesUpTheOtherAndCapsTheFund()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);
		var listed = Rows.TeamPlayer(41);
		Rows.TeamPlayer(42);
		var screen = SCard._this = Scene.Fill(Scene.Part<SCard>("SCard"));
		screen._stSelectPlayer = listed.Clone();
		screen._stSelectPlayer.aiAbValuesEnchant = new int[24];

		Net.Reply(Stub.__ENUM_FUNCTION_TYPE_ResponsePowerUp2__, kOut => kOut.Push(1).Push(123456789).Push(700).Push(41L).Push(42L).Push((byte)3)
			.Push(2, new byte[] { 5, 6 }).Push((byte)E_CARDGRADE.E_CARDGRADE_RARE).Push((byte)9).Push(2));

		foreach (var card in new[] { screen._stSelectPlayer, listed })
			Assert.Equal((3, 5, 6, E_CARDGRADE.E_CARDGRADE_RARE, 9, 2), (card.iEnchantLevel, card.aiAbValuesEnchant[0], card.aiAbValuesEnchant[1], card.ePlayerCardGrade, card.iMaxCostLevel, card.iBonusEnchant));
		Assert.Equal(new[] { listed }, SharedData.stTeamInfo.listPlayer);
		Assert.Equal((99999999, 700), (SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint));
	}

	[Fact]
	public void FusionRateAddsTheTablesInHundredthsAndTheEventBonusOnlyInItsWindow()
	{
		TestRun.Start();
		Assert.Equal(0, T3Lua.Instance.GetInterface().lua_dostring(
			"CardProbability_count = 2 CardProbability = { {[1]=5, [2]=1000}, {[1]=6, [2]=2000} } " +
			"CardEnchant_count = 2 CardEnchant = { {[1]=3, [2]=2, [3]=1500, [4]=2050}, {[1]=2, [2]=3, [3]=9000, [4]=9000} }"));
		(SharedData.dicFusionRatePoten, SharedData.listFusionRateCard) = (null, null);
		SharedData.dicFusionRatePotenPlus = new Dictionary<int, int> { [3] = 500 };
		SharedData.PredictedServerTimeInSec = 1000;
		var rate = new CardMenuFusionRate();

		(SharedData.lTimeFusionRatePotenPlusStart, SharedData.lTimeFusionRatePotenPlusEnd) = (0, 999);
		Assert.Equal(45, rate.GetFusionRate(5, 3, 2));
		Assert.Equal(55, rate.GetFusionRate(6, 3, 2));
		(SharedData.lTimeFusionRatePotenPlusStart, SharedData.lTimeFusionRatePotenPlusEnd) = (1000, 2000);
		Assert.Equal(50, rate.GetFusionRate(5, 3, 2));
	}

	[Fact]
	public void AnEvaluationReplyPaysFromTheTeamsAssetsAndFillsTheCardsSlots()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);
		var bar = Scene.MainMenu()._scrStatusBar;
		var screen = SCard._this = Scene.Fill(Scene.Part<SCard>("SCard"));
		screen._stSelectPlayer = Rows.TeamPlayer(41);
		var evaluation = CardMenuEvaluation._this = Scene.Part<CardMenuEvaluation>();
		Scene.Set(evaluation, "_stPlayer", screen._stSelectPlayer.Clone());
		var slots = new byte[] { 1, 4, 2, 0, 0, 0, 1, 7, 3, 0, 0, 0 };

		Net.Reply(Stub.__ENUM_FUNCTION_TYPE_ResponsePlayerEvaluation__, kOut => kOut.Push(41L).Push(30).Push(1200).Push(800)
			.Block(b => b.Push(slots.Length).Push(slots)));

		Assert.Equal((30, 1200, 800), (SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint));
		Assert.Equal(("30", "800"), (bar._dfontGP.text, bar._dfontDP.text));
		Assert.Equal(slots.Select(b => (int)b), screen._stSelectPlayer.aiEvaluation);
	}
}
