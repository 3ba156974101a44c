using System.Linq;
using Defines;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

/// <summary>
/// The card screen (SCard), opened from the home's main menu: a card's contract and release from its rear, its growth
/// and evaluation, its power-up (with a rate item or not) and transcendence, and the fusion rates the screen takes.
/// </summary>
public class CardTests
{
	// The card screen from the main menu's button, its list laid out and its first card chosen.
	static SCard Open()
	{
		Game.Tap("SMainMenu/Bottom/btnCard 8601");
		TestRun.Until(() => SCard._this != null && SCard._this._stSelectPlayer != null && !T3Loading.IsRun());
		return SCard._this;
	}

	static bool Shown(string text)
	{
		return Program.Screen().Any(line => line.EndsWith(": " + text));
	}

	static CIn Asked(ServerSide server, ushort request)
	{
		return TestRun.WhileFramesRun(() => server.ReadUntil(request));
	}

	[Fact]
	public void TheStatusBarsHelpShowsTheBundlesImageForTheScreenAndTheBackKeyClosesIt()
	{
		using var server = new ServerSide();
		Game.Home(server);
		Open();
		Game.Tap("SMainMenu/_scrStatusBar/_btnHelp 8700");
		// The card screen is none of those with their own image: h6, in the language's bundle.
		TestRun.Until(() => Help._this != null && Help._this._bg.renderer.material.mainTexture != null);
		Assert.Equal("h6_ENG", Help._this._bg.renderer.material.mainTexture.name);

		Program.Take("back");
		TestRun.Until(() => Help._this == null);
		Assert.NotNull(SCard._this);
	}

	[Fact]
	public void AContractIsRenewedFromTheCardsRearForItsFund()
	{
		using var server = new ServerSide();
		Game.Home(server);
		STPlayer chosen = Open()._stSelectPlayer;

		Game.Tap("_goCard2/PlayerRear/Bottom/btnContract 8941");
		Assert.True(Shown("Renew this player's contract?"));
		Game.Tap("Popup/bg/btnOK 7802");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestContract__).Pop(out int _, out byte[] cards);
		new CIn(cards).Pop(out ulong id);
		Assert.Equal(chosen.ui64PlayerID, id);

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseContract__, o => o.Push(99000).Block(b => b.Push(0).Push((short)1).Push(id).Push(1800000000)));
		TestRun.Until(() => chosen.iContractEndTime == 1800000000);
		Assert.Equal(99000, SharedData.stTeamInfo.iFPoint);
		Assert.True(Shown("99,000"));
		Assert.True(Shown(chosen.GetPlayerName() + "'s contract is renewed."));
	}

	[Fact]
	public void TooLittleFundForAContractShowsTheFundErrorAndLeavesTheCard()
	{
		using var server = new ServerSide();
		Game.Home(server);
		STPlayer chosen = Open()._stSelectPlayer;
		int contract = chosen.iContractEndTime;

		Game.Tap("_goCard2/PlayerRear/Bottom/btnContract 8941");
		Game.Tap("Popup/bg/btnOK 7802");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestContract__);
		server.Send(S.__ENUM_FUNCTION_TYPE_NotifyError__, o => o.Push(235));

		TestRun.Until(() => Shown("Not enough FP."));
		Assert.True(Shown("FP [235]"));
		Assert.Equal((contract, Team.FPoint), (chosen.iContractEndTime, SharedData.stTeamInfo.iFPoint));
	}

	[Fact]
	public void OnlyACardOffTheLineUpsIsReleasedAndItGivesPoints()
	{
		using var server = new ServerSide();
		// The team and one more forward kept off both line-ups, listed third among the forwards.
		Game.Home(server, Team.Players + 1, o => o.Player(0).Player(1).Player(2).Player(3).Player(4).Player(5).Player(6).Player(7).Player(8)
			.Player(9).Player(10).Player(11).Player(12).Player(13).Player(14).Player(15).Player(16).Player(17).Player(27, slot: 100));
		SCard card = Open();

		Game.Tap("_goCard2/PlayerRear/Bottom/btnRemove 8942");
		Assert.True(Shown("A player in the line-up cannot be released."));
		Game.Tap("Popup/bg/btnOK 7801");
		TestRun.Until(() => !Shown("A player in the line-up cannot be released."));

		var row = card._adapter.GetListGo().Single(go => ((STPlayer)go.GetComponent<T3BaseButton>()._obj).ui64PlayerID == 28);
		Game.Tap(row.name + " 2000");
		TestRun.Until(() => card._stSelectPlayer.ui64PlayerID == 28 && !iTween.IsPlaying(card._goCard1) && !iTween.IsPlaying(card._goCard2));
		Game.Tap("_goCard1/PlayerRear/Bottom/btnRemove 8942");
		Assert.True(Shown("Release this player?"));
		Game.Tap("Popup/bg/btnOK 7803");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestReleasePlayer__).Pop(out long released);
		Assert.Equal(28, released);

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseReleasePlayer__, o => o.Push(105).Push(28L));
		TestRun.Until(() => SharedData.stTeamInfo.listPlayer.Count == Team.Players);
		Assert.DoesNotContain(SharedData.stTeamInfo.listPlayer, p => p.ui64PlayerID == 28);
		Assert.Equal(105, SharedData.stTeamInfo.iDPoint);
		Assert.True(Shown("18"));
		Assert.NotEqual(28UL, card._stSelectPlayer.ui64PlayerID);
	}

	// The card menus open by their tags (SCard 8901 to 8904): growth, enhancement and fusion, items, release selection.
	// The growth menu's buttons are taken by the card screen itself.
	[Fact]
	public void AStatGrowthRaisesTheAbilityTheServerNamesAndTheLevelItsCategoryGives()
	{
		using var server = new ServerSide();
		Game.Home(server);
		STPlayer chosen = Open()._stSelectPlayer;

		Game.Tap("SCard/_listCardMenuButtom0 8901");
		Game.Tap("SCard/_listCardMenu0/_listCardMenuGrowthStat0/_btn 5871");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestUpgradeStat__).Pop(out long id).Pop(out byte type);
		Assert.Equal(((long)chosen.ui64PlayerID, (byte)1), (id, type));

		// Offence at 45 weighs 45 of the data's 40 a level: level 2.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseUpgradeStat__, o => o.Push(id).Push((byte)E_PLAYER_AB_TYPE.OFF_PASS).Push((byte)45).Push(90));
		TestRun.Until(() => SharedData.stTeamInfo.iDPoint == 90);
		Assert.Equal((45, 2), (chosen.aiAbValues[(int)E_PLAYER_AB_TYPE.OFF_PASS], chosen.iCostLevel));
		Assert.Equal("CardEffectLevelUp", SCard._this._goEffect.name);
		Assert.True(Shown("90"));
	}

	[Fact]
	public void APositionGrowthRaisesThePositionAndTooFewPointsShowTheirError()
	{
		using var server = new ServerSide();
		Game.Home(server);
		STPlayer chosen = Open()._stSelectPlayer;

		Game.Tap("SCard/_listCardMenuButtom0 8901");
		Game.Tap("SCard/_listCardMenu0/_btnCardMenuGrowthPositionUse 5841");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestUpgradePos__).Pop(out long id).Pop(out byte position);
		Assert.Equal(((long)chosen.ui64PlayerID, (byte)0), (id, position));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseUpgradePos__, o => o.Push(id).Push(position).Push(61.9f).Push(90));
		TestRun.Until(() => SharedData.stTeamInfo.iDPoint == 90);
		Assert.Equal(61, chosen.afPosAbValues[0]);

		Game.Tap("SCard/_listCardMenu0/_btnCardMenuGrowthPositionUse 5841");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestUpgradePos__);
		server.Send(S.__ENUM_FUNCTION_TYPE_NotifyError__, o => o.Push(207));
		TestRun.Until(() => Shown("Not enough DP."));
		Assert.Equal((61, 90), (chosen.afPosAbValues[0], SharedData.stTeamInfo.iDPoint));
	}

	// The enhancement menu (8902): a card of the list chosen to power the card up, its button (5921, the tag the menu
	// sets), then the popup's OK (7804, the card screen's).
	[Fact]
	public void APowerUpWithACardChosenInItsMenuEnchantsTheCardAndUsesUpTheOther()
	{
		using var server = new ServerSide();
		// The team and a card of the same potential off the line-ups.
		Game.Home(server, Team.Players + 1, o => { Team.WritePlayers(o); o.Player(18); });
		PowerUpInfo(server, 5, 0);
		SCard card = Open();
		STPlayer chosen = card._stSelectPlayer;

		Game.Tap("SCard/_listCardMenuButtom1 8902", 40);
		Game.Tap("CMS0/l 5910", 40);
		Game.Tap("SCard/_listCardMenu1/_btnFusionUse", 40);
		Game.Tap("Popup/bg/btnOK");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestPowerUp2__).Pop(out long id).Pop(out long other);
		Assert.Equal(((long)chosen.ui64PlayerID, 19L), (id, other));

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponsePowerUp2__, o => o.Push(1).Push(123456789).Push(70).Push((long)chosen.ui64PlayerID).Push(other)
			.Push((byte)3).Push(2, new byte[] { 5, 6 }).Push((byte)E_CARDGRADE.E_CARDGRADE_RARE).Push((byte)9).Push(2));
		TestRun.Until(() => chosen.iEnchantLevel == 3);
		Assert.Equal((5, 6, E_CARDGRADE.E_CARDGRADE_RARE, 9, 2), (chosen.aiAbValuesEnchant[0], chosen.aiAbValuesEnchant[1], chosen.ePlayerCardGrade, chosen.iMaxCostLevel, chosen.iBonusEnchant));
		Assert.DoesNotContain(SharedData.stTeamInfo.listPlayer, p => (long)p.ui64PlayerID == other);
		Assert.Equal((99999999, 70), (SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint));
		Assert.Equal("CardEffectRare", card._goEffect.name);
	}

	// The event info asked for at the login: the potential's rate, a first enchant's with a card of none, and a transcendence
	// for 1,000 fund and these many transcendence items.
	static void PowerUpInfo(ServerSide server, int potential, int transcendItems)
	{
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseEventInfo__, o => o.Block(b => b.Push(0).Push(0).Push(1).Push(potential).Push(10000).Push(0)
			.Push(1).Push(1).Push(0).Push(0).Push(0).Push(new byte[32]).Push((short)0).Push((short)0).Push((short)0).Push(1000).Push(0).Push(transcendItems)));
		TestRun.Until(() => SharedData.listFusionRateCard != null && SharedData.listFusionRateCard.Exists(r => r._iTargetEnchant == 1)
			&& SharedData.stTranscendenceData.iItemCount == transcendItems);
	}

	// The enhancement menu's item panel (its bottom button, 5913 as the menu sets it): the power-up rate item (25001, type 25,
	// +10%) chosen (5915), then the power-up as above, asked for with RequestUseItem of the item.
	[Fact]
	public void APowerUpWithARateItemUsesTheItemOnTheCardAndTheOther()
	{
		using var server = new ServerSide();
		Game.Home(server, Team.Players + 1, o => { Team.WritePlayers(o); o.Player(18); }, inventory: b => b.Push((short)1).Row(4, 25001, 25, 0));
		PowerUpInfo(server, 5, 0);
		SCard card = Open();
		STPlayer chosen = card._stSelectPlayer;

		Game.Tap("SCard/_listCardMenuButtom1 8902", 40);
		Game.Tap("SCard/_listCardMenu1/_btnBottom", 40);
		Game.Tap("PowerUpItemList0 5915");
		Assert.True(Shown("+10%"));
		Game.Tap("SCard/_listCardMenu1/_btnFusionUse", 40);
		Game.Tap("Popup/bg/btnOK");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestUseItem__).Pop(out short slot).Pop(out int _, out byte[] use);
		new CIn(use).Pop(out long id).Pop(out long other);
		Assert.Equal(((short)4, (long)chosen.ui64PlayerID, 19L), (slot, id, other));

		// The item's slot and none left, then the power-up's result: enchant 1.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseUseItem__, o => o.Push(slot).Block(b => b.Push((short)25).Push(slot).Push((short)0).Push(1).Push(99000).Push(Team.DPoint)
			.Push(id).Push(other).Push((byte)1).Push(2, new byte[] { 1, 1 }).Push((byte)E_CARDGRADE.E_CARDGRADE_NORMAL).Push((byte)5).Push(0)));
		TestRun.Until(() => chosen.iEnchantLevel == 1);
		Assert.Empty(SharedData.listInven);
		Assert.DoesNotContain(SharedData.stTeamInfo.listPlayer, p => (long)p.ui64PlayerID == other);
		Assert.Equal("CardEffectPowerUp", card._goEffect.name);
	}

	// A card of potential 10 opens the enhancement menu on its transcendence tab (5917): the other card of potential 10 off
	// the line-ups and the transcendence item (20001, type 20) taken with its button (5922, the menu's tag), then the
	// popup's OK (7805, the card screen's).
	[Fact]
	public void ATranscendenceUsesTheItemOnTwoCardsOfPotentialTenAndMakesTheCardAnAllStar()
	{
		using var server = new ServerSide();
		Game.Home(server, Team.Players + 2, o => { Team.WritePlayers(o); o.Player(18, potential: 10).Player(19, potential: 10); },
			inventory: b => b.Push((short)1).Row(4, 20001, 20, 0));
		PowerUpInfo(server, 10, 1);
		SCard card = Open();
		// The list sorted by potential, its first card chosen.
		Game.Tap("SCard/_scrMemberSorts/btnSort 3100");
		Game.Tap("SCard/_scrMemberSorts/_goList/btnPotential 3104");
		Game.Tap("Line0 2000");
		TestRun.Until(() => card._stSelectPlayer.iMaxCostLevel == 10 && !iTween.IsPlaying(card._goCard1) && !iTween.IsPlaying(card._goCard2));
		long chosen = (long)card._stSelectPlayer.ui64PlayerID;

		Game.Tap("SCard/_listCardMenuButtom1 8902", 40);
		Game.Tap("SCard/_listCardMenu1/_btnTab2 5917", 40);
		Game.Tap("SCard/_listCardMenu1/_btnFusionUse", 40);
		Assert.True(Shown("Transcend this card with the card chosen?"));
		Game.Tap("Popup/bg/btnOK");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestUseItem__).Pop(out short slot).Pop(out int _, out byte[] use);
		new CIn(use).Pop(out long id).Pop(out long other);
		Assert.Equal(((short)4, chosen, 39L - chosen), (slot, id, other));

		// The item's slot and none left, the fund and points, the card and the one used up.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseUseItem__, o => o.Push(slot).Block(b => b.Push((short)20).Push((short)1).Push(slot).Push((short)0)
			.Push(99000).Push(Team.DPoint).Push(id).Push(other)));
		TestRun.Until(() => SharedData.stTeamInfo.listPlayer.Count == Team.Players + 1);
		Assert.Equal(E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER, card._stSelectPlayer.ePlayerCardGrade);
		Assert.Empty(SharedData.listInven);
		Assert.Equal(99000, SharedData.stTeamInfo.iFPoint);
	}

	// The items menu (8903): the contract extension (item 215, type 24) chosen in its list, then used on the card (5941).
	[Fact]
	public void AContractExtensionFromTheItemsMenuRenewsTheCardsContractAndIsUsedUp()
	{
		using var server = new ServerSide();
		Game.Home(server, inventory: b => b.Push((short)1).Row(4, 215, 24, 0));
		STPlayer chosen = Open()._stSelectPlayer;

		Game.Tap("SCard/_listCardMenuButtom2 8903");
		Game.Tap("CardMenuItemList0 5940");
		Game.Tap("SCard/_listCardMenu2/_btnItemUse 5941");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestUseItem__).Pop(out short slot).Pop(out int _, out byte[] use);
		new CIn(use).Pop(out ulong id);
		Assert.Equal(((short)4, chosen.ui64PlayerID), (slot, id));

		// The card, its contract's end, the item's slot and none left of it.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseUseItem__, o => o.Push(slot).Block(b => b.Push((short)24).Push(id).Push(1800000000).Push(slot).Push((short)0)));
		TestRun.Until(() => chosen.iContractEndTime == 1800000000);
		Assert.Empty(SharedData.listInven);
	}

	// The release selection (8904): a card off the line-ups marked in its list (1), then its release button (2).
	[Fact]
	public void ACardMarkedInTheReleaseSelectionIsReleasedForPoints()
	{
		using var server = new ServerSide();
		Game.Home(server, Team.Players + 1, o => { Team.WritePlayers(o); o.Player(18); });
		Open();

		Game.Tap("SCard/_listCardMenuButtom3 8904");
		Game.Tap("CardMenuSelectList1/_listSquadPlayer0/_button 1");
		Game.Tap("SCard/_listCardMenu3/_btnTab1 2");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestReleasePlayer__).Pop(out long released);
		Assert.Equal(19, released);

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseReleasePlayer__, o => o.Push(105).Push(19L));
		TestRun.Until(() => SharedData.stTeamInfo.listPlayer.Count == Team.Players);
		Assert.Equal(105, SharedData.stTeamInfo.iDPoint);
	}

	// The event info is the home's notice; the rates come in hundredths of a percent.
	static void EventInfo(ServerSide server, uint bonusFrom, uint bonusTo)
	{
		// Potential 5 gives 1000, target 3 from 2 gives 1500 and 2050, target 3's bonus 500 in its window.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseEventInfo__, o => o.Block(b => b.Push(0).Push(0).Push(1).Push(5).Push(1000).Push(0)
			.Push(1).Push(3).Push(1500).Push(2).Push(2050).Push(0).Push(0).Push(500).Push(0).Push(0).Push(0).Push(bonusFrom).Push(bonusTo)
			.Push((short)0).Push((short)0).Push((short)0).Push(0).Push(0).Push(0)));
		TestRun.Until(() => SharedData.lTimeFusionRatePotenPlusEnd == bonusTo);
	}

	[Fact]
	public void TheFusionRateAddsTheEventInfosRatesAndItsBonusOnlyInItsWindow()
	{
		using var server = new ServerSide();
		Game.Home(server);

		EventInfo(server, 1000, 2000);
		Assert.Equal(45, new CardMenuFusionRate().GetFusionRate(5, 3, 2));
		EventInfo(server, 1000, uint.MaxValue);
		Assert.Equal(50, new CardMenuFusionRate().GetFusionRate(5, 3, 2));
	}

	// The growth menu's evaluation tab (5883): an evaluation bought from its first item slot (5891) and confirmed (5897),
	// then the slot it filled checked (5893), each asked for with RequestBuyItem2 of its evaluation item.
	[Fact]
	public void AnEvaluationBoughtInTheGrowthMenuFillsASlotWhichIsThenChecked()
	{
		using var server = new ServerSide();
		Game.Home(server);
		STPlayer chosen = Open()._stSelectPlayer;

		Game.Tap("SCard/_listCardMenuButtom0 8901");
		Game.Tap("SCard/_listCardMenu0/_btnTab3 5883");
		Game.Tap("SCard/_listCardMenu0/_goPenel3/_listEvaluationItemButton0 5891");
		Assert.True(Shown("Evaluate this player for 1000 FP?"));
		Game.Tap("SCard/_listCardMenu0/_goPenel3/_goEvaluationPopupPopup/btnOK 5897");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestBuyItem2__).Pop(out int item).Pop(out int _, out byte[] user);
		new CIn(user).Pop(out ulong id).Pop(out int evaluation);
		Assert.Equal((27001, chosen.ui64PlayerID, 27001), (item, id, evaluation));

		// Slot 0 filled, not checked yet: ability 4 +1.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponsePlayerEvaluation__, o => o.Push((long)id).Push(0).Push(99000).Push(Team.DPoint)
			.Block(b => b.Push(12).Push(new byte[] { 0, 4, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 })));
		TestRun.Until(() => chosen.aiEvaluation[2] == 1);
		Assert.True(Shown("99,000"));

		Game.Tap("SCard/_listCardMenu0/_goPenel3/_listEvaluationListButton0 5893");
		Assert.True(Shown("Check this evaluation for 1000 FP?"));
		Game.Tap("SCard/_listCardMenu0/_goPenel3/_goEvaluationPopupPopup/btnOK 5897");
		Asked(server, P.__ENUM_FUNCTION_TYPE_RequestBuyItem2__).Pop(out item).Pop(out int _, out user);
		new CIn(user).Pop(out id).Pop(out int slot).Pop(out int option);
		Assert.Equal((27003, 0, 1), (item, slot, option));

		server.Send(S.__ENUM_FUNCTION_TYPE_ResponsePlayerEvaluationCheck__, o => o.Push((long)id).Block(b => b.Push(0).Push((byte)1)).Push(0).Push(98000).Push(Team.DPoint));
		TestRun.Until(() => chosen.aiEvaluation[0] == 1);
		Assert.True(Shown("98,000"));
	}
}
