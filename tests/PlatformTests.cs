/*
 * Checks the platform hooks along the login and home path. After login, a push token is sent with
 * the device language. The home connects the LINE ads SDK only once and starts the armor check.
 * Armor SDK results sent to its callback object either open a popup or are only logged.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using Cache = __CALVAVEX_PROXY__.CCli2Cache;
using Login = __CALVAVEX_PROXY__.CCli2Login;
using LoginReply = __CALVAVEX_STUB__.CLogin2Cli;

public class PlatformTests
{
	[Fact]
	public void TheLoginRegistersPushAndSendsItsTokenWithTheDevicesLanguage()
	{
		using var server = new ServerSide();
		Game.Start(server);
		Game.ToLogin(server, true);
		Game.Tap("btnNormal");
		TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__));
		// The login reply carries the LINE plugin's access token, after which the client sends its
		// push token to the cache server.
		server.Send(Defines.E_SERVICE.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseLogin__, o => o.Push(0).AddString(AndroidJava.LinePlugin.AccessToken));
		CIn token = TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestPushTokenInfo__));
		// The push token request holds the push id as length-prefixed ASCII, then the system
		// language as a byte.
		token.Pop(out int _, out byte[] id).Pop(out byte language);
		Assert.Equal((T3PushMessage.GetID(), (byte)Application.systemLanguage), (Encoding.ASCII.GetString(id), language));
		Assert.NotEmpty(T3PushMessage.GetID());
	}

	[Fact]
	public void TheHomeConnectsLineAdsWithTheLineUserOnceAndStartsTheArmorCheck()
	{
		using var server = new ServerSide();
		string log = TestRun.Logged(() => Game.Home(server));
		// Exactly one connect line is logged during the whole home load.
		Assert.Single(log.Split('\n'), line => line.Trim() == "LineAdsSdk: connected locally for local");
		Assert.Contains("Warning: AirArmorCallback - AIR_CALLBACK_DONE : ", log);

		// Back at the home from the settings: no second connection.
		log = TestRun.Logged(() =>
		{
			Game.Tap("SMainMenu/btnSetting 8607");
			TestRun.Until(() => SSetting._this != null && !T3Loading.IsRun());
			Game.Tap("SMainMenu/_goButtonBack 8000");
			TestRun.Until(() => SHome._this != null && SHome._this.gameObject.activeInHierarchy && !T3Loading.IsRun());
		});
		// Returning from the settings to the home logs nothing from the ads SDK.
		Assert.DoesNotContain("LineAdsSdk", log);
	}

	[Fact]
	public void ArmorResultsOpenTheRootingOrTheCheatingPopupOrAreOnlyLogged()
	{
		using var server = new ServerSide();
		Game.Home(server);
		// The SDK's results come as it sends them: to its callback object, "<type>:<info>".
		foreach (var (result, shown) in new[] { ("2:classes.dex", null), ("4:su found", "This device is rooted: the game cannot run safely."), ("8:debugger", "A tool that changes the game was found.") })
		{
			// Counts the popup body lines before each result, so a result that only logs is shown
			// to add none.
			int popups = Program.Screen().Count(line => line.StartsWith("ArmorPlugin/Popup/bg/fontBody: "));
			AndroidJavaStandIn.UnitySendMessage("ArmorApi", "CallbackProxy", result);
			// Three frames let the callback be handled and any popup be drawn.
			TestRun.Frames(3);
			if (shown == null)
				Assert.Equal(popups, Program.Screen().Count(line => line.StartsWith("ArmorPlugin/Popup/bg/fontBody: ")));
			else
				Assert.Contains("ArmorPlugin/Popup/bg/fontBody: " + shown, Program.Screen());
		}
	}
}
