using System.IO;
using UnityEngine;
using Xunit;

public class WebTests
{
	[Fact]
	public void CustomerCentrePostsTheLoginToItsPage()
	{
		TestRun.Start();
		Scene.Root();
		using var web = new WebSide();
		T3Lua.Instance.GetInterface().lua_dostring("URL_CUSTOMERCENTER = '" + web.Url + "/customercenter'");
		PlayerPrefs.SetInt("USERTYPE", (int)LoginNet.E_USERTYPE.LINE);
		PlayerPrefs.SetString("ID", "mid-3");
		PlayerPrefs.SetString("TOKEN", "tok-3");

		// The settings screen's customer-centre button adds this to its own object.
		new GameObject("SSetting").AddComponent<CustomCenter>();
		Assert.Equal(("/customercenter", "gameKey=" + T3Lua.GetInt("GAME_KEY") + "&userType=" + (int)LoginNet.E_USERTYPE.LINE + "&userID=mid-3&os=29&authToken=tok-3"),
			web.Request(1));
	}

	[Fact]
	public void AFailedNoticeIsClosedAndTheNoticeWaitsForTheNextDay()
	{
		TestRun.Start();
		Scene.Root();
		using var web = new WebSide { Status = 404 };
		T3Lua.Instance.GetInterface().lua_dostring("URL_NOTICE = '" + web.Url + "/notice'");
		PlayerPrefs.SetInt("USERTYPE", 2);
		SharedData.iServerTimeSec = 1715342400;
		var go = new GameObject("SRootNotice");

		var notice = go.AddComponent<WebNotice>();
		Assert.Equal("/notice?gameKey=" + T3Lua.GetInt("GAME_KEY") + "&marketNum=29&userType=2", web.Request(1).page);
		TestRun.Until(() => notice == null);
		Assert.Null(GameObject.Find("T3Webview"));
		// The day it closed is kept (SRoot's server clock runs on meanwhile).
		Assert.InRange(PlayerPrefs.GetInt("WEB_NOTICE"), 1715342400, SharedData.iServerTimeSec);

		SharedData.iServerTimeSec += 60;
		notice = go.AddComponent<WebNotice>();
		TestRun.Frames(2);
		Assert.True(notice == null);
		Assert.Null(GameObject.Find("T3Webview"));

		SharedData.iServerTimeSec += 86400;
		go.AddComponent<WebNotice>();
		web.Request(2);
	}

	[Fact]
	public void WebViewReportsTheLoadedPage()
	{
		string page = "file://" + Path.Combine(TestRun.Start(), "event.html");
		File.WriteAllText(page.Substring(7), "<html>event</html>");
		string loaded = null;
		var view = T3Webview.Instantiate(new GameObject("WebEvent"));
		view._delegateLoadComplete = url => loaded = url;
		view._delegateError = text => loaded = text;
		view.Load(page);
		TestRun.Until(() => loaded != null);
		Assert.Equal(page, loaded);
	}
}
