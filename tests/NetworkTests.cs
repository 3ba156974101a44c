using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;
using Login = __CALVAVEX_PROXY__.CCli2Login;

public class NetworkTests
{
	[Fact]
	public void FramesSplitOrJoinedOnTheWireArriveWhole()
	{
		using var server = new ServerSide();
		Game.Home(server);
		byte[] count = ServerSide.Frame(Defines.E_SERVICE.MESSAGE, __CALVAVEX_STUB__.CMessage2Cli.__ENUM_FUNCTION_TYPE_ResponseLetterBoxCount__, o => o.Push(3));
		byte[] inven = ServerSide.Frame(Defines.E_SERVICE.CACHE, __CALVAVEX_STUB__.CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseInven__, o => o.Block(b => b.Push((short)1)
			.Push((short)1).Push(1).Push((short)0).Push((short)1).Push(0).Push((byte)0).Push((short)0).Push(0).Push(0).Push(0)));

		// The letter count's frame in two writes: nothing is read of its first five bytes alone.
		server.Write(count.Take(5).ToArray());
		Thread.Sleep(50);
		TestRun.Frames(2);
		Assert.Equal(0, SHome._iMessageCount);
		// Its rest and the inventory's frame in one write: both are read, each whole.
		server.Write(count.Skip(5).Concat(inven).ToArray());
		TestRun.Until(() => SharedData.listInven.Count == 1);
		Assert.Equal(3, SHome._iMessageCount);
	}

	[Fact]
	public void ADroppedConnectionOffersAReconnectOnceWhichLogsInAgainOnANewSocket()
	{
		using var server = new ServerSide();
		Game.Home(server);
		string socket = SIntro.strSocket;
		server.Drop();
		TestRun.Until(() => GameObject.Find("PopupReconnect") != null);
		TestRun.Frames(60);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(PopupReconnect)));
		Assert.Null(ClientSocketManager.Find(socket));

		Game.Tap("PopupReconnect/bg/btnOK 11302");
		var login = TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__));
		login.Pop(out int lenId, out byte[] id).Pop(out int lenToken, out byte[] token);
		Assert.Equal(("local", AndroidJava.LinePlugin.AccessToken), (Encoding.ASCII.GetString(id), Encoding.ASCII.GetString(token)));
		Assert.NotEqual(socket, SIntro.strSocket);
		Assert.Same(BaseScene._loginNet._socket, ClientSocketManager.Find(SIntro.strSocket));
	}

	[Fact]
	public void ARefusedPatchConnectionIsReportedAndTriedAgainFiveSecondsLater()
	{
		int port = ServerSide.FreePort();
		Game.Start(port);
		TestRun.Until(() => GameObject.Find("Toast").GetComponentInChildren<T3DynamicFont>().text == "PatchManager.OnDisconnect");
		using var server = new ServerSide(port);
		TestRun.Frames(120);
		Assert.Throws<TimeoutException>(() => server.Read());
		TestRun.Frames(40);
		Assert.Equal(70, TestRun.WhileFramesRun(server.Read).service);
	}

	static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg==");

	// Team creation up to its last page, which shows the chosen pack's emblem from the image server (CDN) the LINE
	// login names: this one, answering every path with these bytes.
	static WebSide LastTeamPage(ServerSide server, byte[] answer)
	{
		var web = new WebSide { Answer = answer };
		Game.TeamCreation(server, web.Url);
		Game.ReserveName(server, "FC Web");
		Game.OfferStars(server, "FC Web");
		Game.PickStarsAndPack(server, 1);
		Game.MakeSquad(server);
		return web;
	}

	[Fact]
	public void AWebImageIsFetchedOnceKeptAndThenShownFromTheCache()
	{
		using var server = new ServerSide();
		using var web = LastTeamPage(server, Png);
		string file = FrameLoop.PersistentDataPath + "/png/emb2.png";
		TestRun.Until(() => File.Exists(file));
		Assert.Equal(Png, File.ReadAllBytes(file));

		// Past the guide, back to page 4 and on again: the emblem is shown again from the file kept, with no second fetch.
		Game.Tap("btnArrR 8001");
		Game.Tap("btnLeft 7001");
		Game.Tap("btnRight 7002");
		var emblem = GameObject.Find("P5/bar/emblem").GetComponent<exSprite>();
		TestRun.Until(() => emblem.renderer.material.mainTexture != null);
		Assert.Equal((3, 2), (emblem.renderer.material.mainTexture.width, emblem.renderer.material.mainTexture.height));
		Assert.Single(web.Asked, asked => asked.page == "/png/emblem/emb2.png");
	}

	[Fact]
	public void OneWebImageOnSeveralCardsAtOnceIsShownOnEach()
	{
		using var server = new ServerSide();
		using var web = new WebSide { Answer = Png };
		Game.TeamCreation(server, web.Url);
		Game.ReserveName(server, "FC Web");
		// Six stars of one nation (Korea): each card loads the one flag file kept, at the same time.
		Game.OfferStars(server, "FC Web", 1);
		Game.Tap("btnArrR 8001");
		var flags = Enumerable.Range(0, 6).Select(i => GameObject.Find("P2/List/Scroll/Line" + i + "/Top/Country").GetComponent<exSprite>()).ToArray();
		TestRun.Until(() => flags.All(flag => flag.renderer.material.mainTexture != null));
		Assert.Single(web.Asked, asked => asked.page == "/png/flag/clubinfo_nation_1.png");
	}

	[Fact]
	public void AWebFileThatIsNotAnImageIsRefused()
	{
		using var server = new ServerSide();
		WebSide web = null;
		string file = null;
		// The refused file's entry is done with: its callback ran and the cache let it go.
		string log = TestRun.Logged(() =>
		{
			web = LastTeamPage(server, Encoding.ASCII.GetBytes("<html>moved</html>"));
			file = FrameLoop.PersistentDataPath + "/png/emb2.png";
			TestRun.Until(() => !SRoot._WebCacheManager.m_caches.Contains(file));
		});
		using (web)
		{
			Assert.Contains("Invalid File Format !!!", log);
			Assert.False(File.Exists(file));
			Game.Tap("btnArrR 8001");
			Assert.Null(GameObject.Find("P5/bar/emblem").GetComponent<exSprite>().renderer.material.mainTexture);
		}
	}
}
