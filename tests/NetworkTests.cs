using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Threading;
using RalneRia;
using UnityEngine;
using Xunit;
using Login = __CALVAVEX_PROXY__.CCli2Login;

public class NetworkTests
{
	[Fact]
	public void ReconnectButtonOpensANewLoginSocketAndLogsInAgain()
	{
		TestRun.Start();
		Scene.Root();
		new GameObject("SIntro").AddComponent<SIntro>();
		using var server = new ServerSide();
		Net.PointAt(server);
		// The game logged in before with its LINE account.
		PlayerPrefs.SetInt("USERTYPE", (int)LoginNet.E_USERTYPE.LINE);
		PlayerPrefs.SetString("ID", "mid-7");
		PlayerPrefs.SetString("TOKEN", "tok-7");

		// The popup connects, then shows the progress overlay.
		new GameObject("PopupReconnect").AddComponent<PopupReconnect>().OnTouchUp(Scene.Button(11302), 0, Vector2.zero);
		Assert.Same(BaseScene._loginNet._socket, ClientSocketManager.Find(SIntro.strSocket));

		var login = TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__));
		login.Pop(out int lenId, out byte[] id).Pop(out int lenToken, out byte[] token).Pop(out int lenKey, out byte[] key).Pop(out byte userType);
		Assert.Equal(("mid-7", "tok-7", (byte)LoginNet.E_USERTYPE.LINE), (Encoding.ASCII.GetString(id), Encoding.ASCII.GetString(token), userType));
	}

	[Fact]
	public void FramesSplitOrJoinedOnTheWireArriveWholeAndAClosingPeerDisconnectsOnce()
	{
		TestRun.Start();
		Scene.Root();
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var got = new List<byte[]>();
		int drops = 0;
		ClientSocketManager.Connect("frames", "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, BaseSock.eIPType.IPv4, null, cs => drops++, (cs, data) => got.Add(data));
		using var peer = listener.AcceptTcpClient();
		listener.Stop();
		var wire = peer.GetStream();
		byte[] a = ServerSide.Frame(Defines.E_SERVICE.CACHE, 7, o => o.Push(12345)), b = ServerSide.Frame(Defines.E_SERVICE.LOGIN, 8, o => o.AddString("joined"));

		wire.Write(a, 0, 5);
		Thread.Sleep(50);
		TestRun.Frames(2);
		Assert.Empty(got);
		wire.Write(a.Skip(5).Concat(b).ToArray());
		TestRun.Until(() => got.Count == 2);
		Assert.Equal(new[] { a, b }, got);

		peer.Close();
		TestRun.Until(() => drops == 1);
		TestRun.Frames(5);
		Assert.Equal(1, drops);
		Assert.Null(ClientSocketManager.Find("frames"));
	}

	[Fact]
	public void RefusedConnectIsReportedAsADisconnect()
	{
		TestRun.Start();
		Scene.Root();
		int drops = 0;
		var socket = ClientSocketManager.Connect("refused", "127.0.0.1", ServerSide.FreePort(), BaseSock.eIPType.IPv4, cs => throw new Exception("connected"), cs => drops++, null);
		TestRun.Until(() => drops == 1);
		Assert.Equal(BaseSock.eConnStateType.DISCONNECT, socket.STATE);
		Assert.Null(ClientSocketManager.Find("refused"));
	}

	[Fact]
	public void RemoteConsoleCarriesTheGamesPacketsToTheEditorAndACommandBack()
	{
		TestRun.Start();
		int port = ServerSide.FreePort();
		var editor = new SConsoleNetwork(SConsoleType.EDITOR);
		SystemInfoData info = null;
		string registered = null, command = null;
		editor.delegateOnReceiveSystemInfo = data => info = data;
		editor.delegateOnReceiveRegistCommand = text => registered = text;
		SRemoteConsole.delegateOnReceiveCommand = text => command = text;
		editor.StartHost(port);
		SRemoteConsole.StartClient("127.0.0.1", port);

		// Once connected the game sends its system info, then what it registers, each on its own frame.
		TestRun.Until(() => { editor.Update(); return info != null; });
		SRemoteConsole.RegistCommand("골 reload");
		TestRun.Until(() => { editor.Update(); return registered != null; });
		editor.SendCommand("pause");
		TestRun.Until(() => { editor.Update(); return command != null; });
		Assert.Equal((SystemInfo.operatingSystem, "골 reload", "pause"), (info.operatingSystem, registered, command));
		// Left connected: shutting down ends the sockets' pending callbacks with exceptions, which end a .NET process.
	}

	static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg==");

	[Fact]
	public void WebImageIsFetchedOnceKeptAndThenServedFromTheCache()
	{
		string dir = TestRun.Start();
		Scene.Root();
		using var web = Cdn(Png);
		exSprite first = Sprite(), second = Sprite();

		AMisc.SetImageByWeb(first.gameObject, "emb12", "emblem");
		TestRun.Until(() => first.renderer.material.mainTexture != null);
		AMisc.SetImageByWeb(second.gameObject, "emb12", "emblem");
		TestRun.Until(() => second.renderer.material.mainTexture != null);

		Assert.Equal(new[] { "/png/emblem/emb12.png" }, web.Asked.Select(asked => asked.page));
		Assert.Equal(Png, File.ReadAllBytes(dir + "/png/emb12.png"));
		Assert.Equal((3, 2), (second.renderer.material.mainTexture.width, second.renderer.material.mainTexture.height));
	}

	[Fact]
	public void AWebFileThatIsNotAnImageIsRefused()
	{
		string dir = TestRun.Start();
		Scene.Root();
		using var web = Cdn(Encoding.ASCII.GetBytes("<html>moved</html>"));
		exSprite sprite = Sprite();

		AMisc.SetImageByWeb(sprite.gameObject, "emb13", "emblem");
		var cache = (WebCache.WebCacheBase)SRoot._WebCacheManager.m_caches[dir + "/png/emb13.png"];
		TestRun.Until(() => cache.error != null);
		Assert.Equal("invalid file format", cache.error);
		Assert.False(File.Exists(dir + "/png/emb13.png"));
		Assert.Null(sprite.renderer.material.mainTexture);
	}

	static exSprite Sprite()
	{
		var sprite = new GameObject("Emblem").AddComponent<exSprite>();
		sprite.renderer.material = new Material(Shader.Find("Unlit/Transparent"));
		return sprite;
	}

	// The image server, the CDN the LINE login names: it answers every path with these bytes.
	static WebSide Cdn(byte[] answer)
	{
		var web = new WebSide { Answer = answer };
		SharedData.stAuthLine.CDNSERVER_HTTP = web.Url;
		SharedData.stAuthLine.iUseLineCDN = 1;
		return web;
	}
}
