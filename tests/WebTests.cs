using System.Text;
using UnityEngine;
using Xunit;
using DynamicData;
using PM = __CALVAVEX_PROXY__.CCli2Message;
using SM = __CALVAVEX_STUB__.CMessage2Cli;

public class WebTests
{
	// The settings screen from the home's bottom menu, the customer-centre page's address (a Lua setting) on the web side.
	static void Settings(ServerSide server, WebSide web)
	{
		Game.Home(server);
		T3Lua.Instance.GetInterface().lua_dostring("URL_CUSTOMERCENTER = '" + web.Url + "/customercenter'");
		Game.Tap("SMainMenu/btnSetting 8607");
		TestRun.Until(() => SSetting._this != null && !T3Loading.IsRun());
	}

	// The settings' support button: the customer centre's page posted to; gives what was posted.
	static (string page, string form) CustomerCentre(ServerSide server, WebSide web)
	{
		Settings(server, web);
		Game.Tap("SSetting/btnSupport 20004");
		return web.Request(1);
	}

	// Back at the intro (its patch check answered), to its login screen; the login kept on this device cleared.
	static void BackAtTheIntro(ServerSide server)
	{
		TestRun.Until(() => SIntro._this != null);
		Game.ToLogin(server);
		Assert.True(SHome._this == null);
		Assert.Equal(0, PlayerPrefs.GetInt("WEB_NOTICE", -1));
	}

	[Fact]
	public void TheSupportButtonPostsTheLoginToTheCustomerCentreWhoseWithdrawalSendsThePlayerToTheIntro()
	{
		using var server = new ServerSide();
		using var web = new WebSide();
		// The user type is the one kept on the device (none before a logout: 0).
		var posted = CustomerCentre(server, web);
		Assert.Equal(("/customercenter", "gameKey=29&userType=0&userID=local&os=29&authToken=" + PlayerPrefs.GetString("TOKEN")), posted);
		TestRun.Frames(5);
		Assert.NotNull(GameObject.Find("SSetting/T3Webview"));

		// The page tells the game the account was closed, as the web view hands a page's message on.
		AndroidJavaStandIn.UnitySendMessage("T3Webview", "OnReceivedMessage", "close?withdrawauth=1");
		TestRun.Until(() => Program.Screen().Contains("SRoot/Toast: Your account was closed."));
		BackAtTheIntro(server);
	}

	[Fact]
	public void TheCustomerCentresPageLoadsAndTheBackKeyClosesItOnTheSettings()
	{
		using var server = new ServerSide();
		using var web = new WebSide();
		CustomerCentre(server, web);
		TestRun.Frames(5);
		Assert.True(T3Loading.IsRun());

		// The back key closes the page alone: the settings stay.
		Program.Take("back");
		TestRun.Until(() => GameObject.Find("SSetting/T3Webview") == null);
		TestRun.Frames(5);
		Assert.False(T3Loading.IsRun());
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(SSetting)));
		Assert.True(SIntro._this == null);
	}

	[Fact]
	public void ACustomerCentrePageThatFailsToLoadSendsThePlayerToTheIntroFromWhichTheLoginGoesHomeAgain()
	{
		using var server = new ServerSide();
		using var web = new WebSide { Status = 404 };
		CustomerCentre(server, web);
		BackAtTheIntro(server);

		// The intro's LINE login gives the account again: the login screen signs in with it.
		Assert.Equal("local", PlayerPrefs.GetString("ID"));
		Game.LogIn(server);
	}

	[Fact]
	public void TheCouponPopupSendsTheCodeOfItsTwoBoxesAndShowsTheServersAnswer()
	{
		using var server = new ServerSide();
		using var web = new WebSide();
		Settings(server, web);
		Game.Tap("SSetting/btnCoupon 20005");
		TestRun.Until(() => !T3Loading.IsRun());
		foreach (var (box, tag, typed) in new[] { ("fontTeamName", 10001, "ABCD"), ("fontTeamName2", 10002, "EFGHI") })
		{
			Game.Tap("PopupLineCoupon/bg/" + box + " " + tag);
			Program.Take(typed);
			TestRun.Frames(2);
		}
		Game.Tap("PopupLineCoupon/bg/btnOK 10005");
		// Each box holds four letters.
		TestRun.WhileFramesRun(() => server.ReadUntil(PM.__ENUM_FUNCTION_TYPE_RequestCoupon__)).Pop(out int _, out byte[] code);
		Assert.Equal("ABCDEFGH", Encoding.UTF8.GetString(code));

		foreach (var (result, shown) in new[] { (325, "No coupon of that code."), (0, "The coupon is used: see your mailbox.") })
		{
			server.Send(Defines.E_SERVICE.MESSAGE, SM.__ENUM_FUNCTION_TYPE_ResponseCoupon__, o => o.Push(code.Length, code).Push(result));
			TestRun.Until(() => Program.Screen().Contains("SRoot/SSetting/PopupLineCoupon/bg/fontResult: " + shown));
		}
	}
}
