using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Defines;
using Xunit;
using Proxy = __CALVAVEX_PROXY__.CCli2Cache;
using Stub = __CALVAVEX_STUB__.CCache2Cli;

/// <summary>
/// The club screen reached from the home's main menu (tag 8606) and its customisation: the emblem (5911), kit (5921)
/// and buff (5902) screens, which use the team's inventory items, and the team-name change (5904).
/// </summary>
public class ClubTests
{
	const int Day = 24 * 60 * 60;
	const int Now = 1700000000;

	[Fact]
	public void TheEmblemScreenBuysAnEmblemAndTheTeamWearsIt()
	{
		using var server = new ServerSide();
		// The team wears emblem 1 (item 209) from slot 1.
		Club(server, b => b.Push((short)1).Row(1, 209, 33, 1, use: 1));
		Game.Tap("SClubInfo/btnEmblem 5911");
		TestRun.Until(() => ChangeEmblems._this != null);

		// Emblem 200 (item 203) is on sale beside the one worn.
		Game.Tap("cice0/Emblem2/btnAction 5912");
		TestRun.Until(() => ShopPopupBuy._this != null);
		Game.Tap("ShopPopupBuy/_goBtnbuy 5561");
		TestRun.WhileFramesRun(() => server.ReadUntil(Proxy.__ENUM_FUNCTION_TYPE_RequestBuyItem2__)).Pop(out int item);
		Assert.Equal(203, item);
		server.Send(Stub.__ENUM_FUNCTION_TYPE_ResponseBuyItem2__, o => o.Push(203).Block(b => b.Push(1).Push((byte)33).Row(2, 203, 33, 200).Push((byte)E_CURRENCY.GAMEMONEY).Push(98000))
			.Push(0).Push(98000).Push(0).Push(Team.DPoint).Push(0).Push(0, new byte[0]).Push(0));
		TestRun.Until(() => 2 == SharedData.listInven.Count);

		// Now held, it is worn: the request names the slot worn, its use info the slot to wear.
		Game.Tap("cice0/Emblem2/btnAction 5912");
		TestRun.WhileFramesRun(() => server.ReadUntil(Proxy.__ENUM_FUNCTION_TYPE_RequestUseItem__)).Pop(out short worn).Pop(out byte[] use);
		Assert.Equal((1, 2), (worn, BitConverter.ToInt32(use)));
		server.Send(Stub.__ENUM_FUNCTION_TYPE_ResponseUseItem__, o => o.Push((short)1).Block(b => b.Push((short)33).Push((short)1).Push((short)2)));
		TestRun.Until(() => 200 == SharedData.stTeamInfo.iEmblem);
	}

	[Fact]
	public void TheKitScreenPutsOnAnOwnedKit()
	{
		using var server = new ServerSide();
		Club(server, b => b.Push((short)2).Row(1, 212, 34, 1, use: 1).Row(2, 204, 34, 200));
		Game.Tap("SClubInfo/btnKit 5921");
		TestRun.Until(() => ChangeUniforms._this != null);

		Game.Tap("cice0/Uniform2/btnAction 5912");
		TestRun.WhileFramesRun(() => server.ReadUntil(Proxy.__ENUM_FUNCTION_TYPE_RequestUseItem__)).Pop(out short worn).Pop(out byte[] use);
		Assert.Equal((1, 2), (worn, BitConverter.ToInt32(use)));
		server.Send(Stub.__ENUM_FUNCTION_TYPE_ResponseUseItem__, o => o.Push((short)1).Block(b => b.Push((short)34).Push((short)1).Push((short)2)));
		TestRun.Until(() => 200 == SharedData.stTeamInfo.iUniform);
	}

	[Fact]
	public void ABuffUsedWhileOneOfItsKindRunsIsConfirmedAndReplacesIt()
	{
		using var server = new ServerSide();
		// A fund buff runs for two more days from slot 3; another waits in slot 4.
		Club(server, b => b.Push((short)2).Row(3, 205, 32, 1, use: 1, start: Now - 5 * Day, end: Now + 2 * Day).Row(4, 205, 32, 1));
		Game.Tap("SClubInfo/btnBuff 5902");
		TestRun.Until(() => ChangeBuffs._this != null);
		Assert.Equal(2, SharedData.iBuffFPLeftDay);

		// The waiting one: its popup, then the warning that it replaces the running one, then the request.
		Game.Tap("cicb0/Buff2/btnAction 5912");
		TestRun.Until(() => ChangeBuffsPopup._this != null);
		Game.Tap("ChangeBuffsPopup/btnOK 5561");
		TestRun.Until(() => ChangeBuffsPopup._this != null && ChangeBuffsPopup._this._dfontDescription.text == "Fund buff replaces the running buff of its kind.");
		Game.Tap("ChangeBuffsPopup/btnOK 5561");
		TestRun.WhileFramesRun(() => server.ReadUntil(Proxy.__ENUM_FUNCTION_TYPE_RequestUseItem__)).Pop(out short slot).Pop(out byte[] use);
		Assert.Equal((4, 3), (slot, BitConverter.ToInt32(use)));

		// The reply of item type 32 reaches the buff screen: slot 3 goes, slot 4 runs for 7 days.
		server.Send(Stub.__ENUM_FUNCTION_TYPE_ResponseUseItem__, o => o.Push((short)4).Block(b => b.Push((short)32).Push((short)3).Push((short)4).Push(Now).Push(Now + 7 * Day)));
		TestRun.Until(() => 1 == SharedData.listInven.Count);
		Assert.Equal((4, 1, 7), (SharedData.listInven[0].sInvenSlotID, SharedData.listInven[0].byIsuse, SharedData.iBuffFPLeftDay));
	}

	[Fact]
	public void AHeldTeamNameChangeIsTypedAndUsedAndATakenNameIsRefused()
	{
		using var server = new ServerSide();
		Club(server, b => b.Push((short)1).Row(5, 202, 35, 0));

		// A name the server refuses: its error popup, the change still held.
		Rename(server, "Taken FC");
		server.Send(Stub.__ENUM_FUNCTION_TYPE_ResponseUpdateTeamName__, o => o.Push(10005).Push(0u, new byte[0]));
		TestRun.Until(() => UnityEngine.GameObject.Find("ResponseChangeTeamNameError") != null);
		Assert.Single(SharedData.listInven);

		string name = Rename(server, "Lions FC");
		Assert.Equal("Lions FC", name);
		byte[] used = ServerSide.Bytes(b => b.Push((short)35).Push((short)5).Push((short)0).AddString("Lions FC"));
		server.Send(Stub.__ENUM_FUNCTION_TYPE_ResponseUpdateTeamName__, o => o.Push(0).Push((uint)used.Length, used));
		TestRun.Until(() => SharedData.stTeamInfo.bTeamNameChange);
		Assert.Equal("Lions FC", SharedData.stTeamInfo.strTeamNameChange);
		Assert.Empty(SharedData.listInven);
	}

	// The home with these inventory rows, then the club screen from the main menu.
	static void Club(ServerSide server, Action<COut> inventory)
	{
		Game.Home(server, inventory: inventory);
		Game.Tap("SMainMenu/btnClub 8606");
		TestRun.Until(() => SClubInfo._this != null && !T3Loading.IsRun());
	}

	// The team-name button, its confirm popup's OK (5932), the name typed in the next popup and its OK: the name the
	// use of the held change carries.
	static string Rename(ServerSide server, string name)
	{
		Game.Tap("SClubInfo/btnTeamName 5904");
		TestRun.Until(() => ChangeTeamNamePopup._this != null);
		Game.Tap("ChangeTeamNamePopup/_btnOK 5932");
		TestRun.Until(() => UnityEngine.TouchScreenKeyboard.lastOpened != null && UnityEngine.TouchScreenKeyboard.lastOpened.active);
		Program.Take(name);
		TestRun.Frames(1);
		Game.Tap("ChangeTeamNamePopup/_btnOK 5932");
		TestRun.WhileFramesRun(() => server.ReadUntil(Proxy.__ENUM_FUNCTION_TYPE_RequestUseItem__)).Pop(out short slot).Pop(out byte[] use);
		Assert.Equal(5, slot);
		new CIn(use).Pop(out int length, out byte[] bytes);
		return Encoding.UTF8.GetString(bytes);
	}
}
