using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using Cache = __CALVAVEX_PROXY__.CCli2Cache;

public class PlatformTests
{
	[Fact]
	public void PushRegistersAndItsTokenGoesToTheServerThenSwitchingOffUnregisters()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Connect(server);

		// After the login reply, with the player's push setting (on by default).
		SSetting.SetPush(SSetting.GetPrefPush(), SRoot.OnRegister);
		var token = TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestPushTokenInfo__));
		token.Pop(out int length, out byte[] id).Pop(out byte language);
		Assert.Equal((T3PushMessage.GetID(), (byte)Application.systemLanguage), (Encoding.ASCII.GetString(id), language));

		SSetting.SetPush(0, SRoot.OnRegister);
		Assert.Null(T3PushMessage.GetID());
	}

	[Fact]
	public void LineAdsConnectTurnsOnTheSdkLogAndRunsTheGameHandler()
	{
		TestRun.Start();
		bool handled = false;
		LineAdsSdk.RequestConnect("key", "secret", "mid-7", () => handled = true);
		Assert.True(handled);
		Assert.True(LineAdsSdk.debug);
	}

	[Fact]
	public void ArmorResultsOpenTheRootingOrCheatingPopupOrOnlyLog()
	{
		TestRun.Start();
		var log = new List<(string text, string trace)>();
		Application.RegisterLogCallback((text, trace, type) => log.Add((text, trace)));
		ArmorPlugin.instance.InitGame();
		TestRun.Frames(1);
		Assert.Contains(log, l => l.text == "AirArmorCallback - AIR_CALLBACK_DONE : ");

		// The SDK's answers come the way it sends them: UnitySendMessage to its callback object.
		string[] answers = { "4:su found", "8:debugger", "2:classes.dex" };
		var popups = answers.Select(answer =>
		{
			log.Clear();
			AndroidJavaStandIn.UnitySendMessage("ArmorApi", "CallbackProxy", answer);
			TestRun.Frames(1);
			// Popups are prefabs, missing here: which one the listener opened shows in the failed instantiation.
			var failed = log.FirstOrDefault(l => l.trace.Contains(".InstantiatePrefab("));
			return failed.trace == null ? "none" : new[] { "PopupRooting", "PopupCheating" }.First(p => failed.trace.Contains(p + ".InstantiatePrefab("));
		}).ToArray();
		Assert.Equal(new[] { "PopupRooting", "PopupCheating", "none" }, popups);
	}
}
