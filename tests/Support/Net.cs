using System;
using UnityEngine;

/// <summary>The game's LoginNet talking to the test's server side.</summary>
public static class Net
{
	/// <summary>
	/// Logged in: the root (SRoot dispatches the socket each frame), the loading indicator, and LoginNet's
	/// socket connected to the server side with its receive handler, as after the login.
	/// </summary>
	public static LoginNet Connect(ServerSide server)
	{
		Scene.Root();
		Scene.Loading();
		var net = BaseScene._loginNet = new LoginNet();
		net._socket = ClientSocketManager.Connect(SIntro.strSocket, "127.0.0.1", server.Port, BaseSock.eIPType.IPv4, null, null, net.OnReceive);
		TestRun.Until(() => net._socket.STATE == BaseSock.eConnStateType.CONNECTED);
		return net;
	}

	/// <summary>Steps frames until the replies sent before are handled: a reply with no effect, sent last, is read.</summary>
	public static void Settle(ServerSide server)
	{
		var stub = BaseScene._loginNet._kStubCache;
		ushort marker = stub.Protocol == __CALVAVEX_STUB__.CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseTeamTactic__
			? __CALVAVEX_STUB__.CCache2Cli.__ENUM_FUNCTION_TYPE_ResponsePersonalTactic__ : __CALVAVEX_STUB__.CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseTeamTactic__;
		server.Send(marker, null);
		TestRun.Until(() => stub.Protocol == marker);
	}

	/// <summary>Logged in, on the home screen (its Awake stops at its missing atlas right after setting SHome._this).</summary>
	public static SHome Home(ServerSide server)
	{
		Connect(server);
		return new GameObject("SHome").AddComponent<SHome>();
	}

	/// <summary>The game server LINE's login named is the server side; a new LoginNet, as the intro makes it.</summary>
	public static LoginNet PointAt(ServerSide server)
	{
		SharedData.stAuthLine.GAMESERVER_ADDRESS = "127.0.0.1";
		SharedData.stAuthLine.GAMESERVER_PORT = server.Port;
		SharedData.stAuthLine.iUseLineCDN = 1;
		return BaseScene._loginNet = new LoginNet();
	}

	/// <summary>
	/// A reply as the socket hands it to LoginNet. A handler that goes on to draw on one of the screen's
	/// missing objects stops there, as the frame loop would stop it.
	/// </summary>
	public static void Reply(byte service, ushort protocol, Action<COut> fields)
	{
		Scene.Logged(() => BaseScene._loginNet.OnReceive(null, ServerSide.Frame(service, protocol, fields)));
	}

	public static void Reply(ushort protocol, Action<COut> fields)
	{
		Reply(Defines.E_SERVICE.CACHE, protocol, fields);
	}
}
