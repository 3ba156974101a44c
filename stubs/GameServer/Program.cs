// Stand-in for the game's server, which is not rebuilt: on 127.0.0.1:<port> it answers each request the game's
// proxies send and its stubs read a reply for, with the plainest well-formed reply built from a small state of
// its own (State.cs), and logs and leaves unanswered every other request; it also answers the game's web addresses (Web.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

/// <summary>
/// One TCP port for every service. A frame, both ways, starts with a little-endian int whose top
/// byte is the service and whose low 24 bits count the bytes after it (BaseNet.Send,
/// ClientSocket.ReceiveCallback, LoginNet.OnReceive).
/// - Login, cache and message services: a ushort message id, then the fields in proxy/stub order.
///   A request is answered by the method of this class named like it (RequestTeamBaseInfo2 ...), which
///   reads its fields, replies through the Session and gives what it read for the log.
/// - Patch service 70 (Patchs.RequestPatch through ClientSocket.SendForPatch, Patchs.OnReceive):
///   a byte message type, then its fields (Patch.cs).
/// - LINE service 0x4C: LINE's own question, which of its users' friends play (OnLineAsk, Social.cs).
/// Every field is written with the game's COut and read with its CIn.
/// </summary>
static partial class GameServer
{
	const byte SERVICE_PATCH = 70;

	// Requests are answered one at a time, whatever the connection: the state is shared.
	static readonly object _lock = new object();
	// The game's request ids (__ENUM_FUNCTION_TYPE_<name>__ of its proxies), to their names.
	static readonly Dictionary<ushort, string> _dicRequest = Names(typeof(__CALVAVEX_PROXY__.CCli2Cache), typeof(__CALVAVEX_PROXY__.CCli2Login), typeof(__CALVAVEX_PROXY__.CCli2Message));
	static string _strVersion = "1.0.0";

	static int Main(string[] args)
	{
		int iPort;
		if (args.Length < 1 || args.Length > 2 || !int.TryParse(args[0], out iPort) || iPort < 0 || iPort > 65535)
		{
			Console.Error.WriteLine("usage: GameServer <port> [<version>]");
			Console.Error.WriteLine("  port: TCP port on 127.0.0.1 (0: any free port, printed)");
			Console.Error.WriteLine("  version: the app version the patch check answers (default 1.0.0)");
			return 2;
		}
		if (args.Length > 1)
			_strVersion = args[1];

		_strPatchDir = WriteBundles();
		TcpListener listener = new TcpListener(IPAddress.Loopback, iPort);
		listener.Start();
		Log("server", "listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + ", version " + _strVersion);
		ServeWeb();
		while (true)
		{
			Socket sock = listener.AcceptSocket();
			Thread thread = new Thread(() => Serve(sock));
			thread.IsBackground = true;
			thread.Start();
		}
	}

	// The names of a proxy's or stub's message ids.
	static Dictionary<ushort, string> Names(params Type[] atype)
	{
		Dictionary<ushort, string> dic = new Dictionary<ushort, string>();
		foreach (Type type in atype)
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static))
				if (f.FieldType == typeof(ushort) && f.Name.StartsWith("__ENUM_FUNCTION_TYPE_"))
					dic[(ushort)f.GetValue(null)] = f.Name.Substring(21, f.Name.Length - 23);
		return dic;
	}

	internal static void Log(string strWho, string strText)
	{
		lock (Console.Out)
			Console.WriteLine("[" + strWho + "] " + strText);
	}

	static bool ReadFull(Socket sock, byte[] abyBuf)
	{
		int iRead = 0;
		while (iRead < abyBuf.Length)
		{
			int n = sock.Receive(abyBuf, iRead, abyBuf.Length - iRead, SocketFlags.None);
			if (n == 0)
				return false;
			iRead += n;
		}
		return true;
	}

	/// <summary>
	/// One connection: frames are read and answered in order until the client closes. The account
	/// a login succeeds with belongs to this connection, as the game logs in and plays on one socket.
	/// </summary>
	static void Serve(Socket sock)
	{
		Session session = new Session(sock);
		Log(session.strPeer, "connected");
		byte[] abyHead = new byte[4];
		try
		{
			while (ReadFull(sock, abyHead))
			{
				int iHead;
				new CIn(abyHead).Pop(out iHead);
				byte byService = (byte)((uint)iHead >> 24);
				byte[] abyBody = new byte[iHead & 0x00ffffff];
				if (!ReadFull(sock, abyBody))
					break;

				if (byService == SERVICE_PATCH)
					OnPatch(session, abyBody);
				else if (byService == SERVICE_LINE)
					OnLineAsk(session, abyBody);
				else
					OnRequest(session, byService, abyBody);
			}
		}
		catch (Exception e)
		{
			Log(session.strPeer, e.GetType().Name + ": " + e.Message);
		}
		Log(session.strPeer, "closed");
		sock.Close();
	}

	static void OnRequest(Session session, byte byService, byte[] abyBody)
	{
		CIn kIn = new CIn(abyBody);
		ushort ushID;
		kIn.Pop(out ushID);
		string strName;
		MethodInfo handler = _dicRequest.TryGetValue(ushID, out strName) ? typeof(GameServer).GetMethod(strName, BindingFlags.NonPublic | BindingFlags.Static, null, new Type[] { typeof(Session), typeof(CIn) }, null) : null;
		if (handler == null)
		{
			Log(session.strPeer, "<- service 0x" + byService.ToString("X2") + " request " + ushID + " " + (strName ?? "?") + " (" + (abyBody.Length - 2) + " bytes): not stood in for, left unanswered");
			return;
		}
		lock (_lock)
		{
			string strFields = (string)handler.Invoke(null, BindingFlags.DoNotWrapExceptions, null, new object[] { session, kIn }, null);
			Log(session.strPeer, "<- " + strName + " (" + ushID + ")" + (string.IsNullOrEmpty(strFields) ? string.Empty : ": " + strFields));
			session.Flush();
		}
	}
}

/// <summary>A connection: its account once logged in, and the replies to the request in hand.</summary>
sealed class Session
{
	// The game's reply ids, to their stub class: the class names the service.
	static readonly Dictionary<string, (byte, ushort)> _dicReply = Replies();

	readonly Socket _sock;
	readonly List<string> _listLog = new List<string>();
	public readonly string strPeer;
	public Account account;

	public Session(Socket sock)
	{
		_sock = sock;
		strPeer = sock.RemoteEndPoint.ToString();
	}

	static Dictionary<string, (byte, ushort)> Replies()
	{
		Dictionary<string, (byte, ushort)> dic = new Dictionary<string, (byte, ushort)>();
		foreach ((Type type, byte byService) in new (Type, byte)[] { (typeof(__CALVAVEX_STUB__.CCache2Cli), Defines.E_SERVICE.CACHE), (typeof(__CALVAVEX_STUB__.CLogin2Cli), Defines.E_SERVICE.LOGIN), (typeof(__CALVAVEX_STUB__.CMessage2Cli), Defines.E_SERVICE.MESSAGE) })
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static))
				if (f.FieldType == typeof(ushort) && f.Name.StartsWith("__ENUM_FUNCTION_TYPE_") && !dic.ContainsKey(f.Name.Substring(21, f.Name.Length - 23)))
					dic[f.Name.Substring(21, f.Name.Length - 23)] = (byService, (ushort)f.GetValue(null));
		return dic;
	}

	/// <summary>A framed message of a service, as it is.</summary>
	public void Send(byte byService, byte[] abyBody)
	{
		COut kFrame = new COut();
		kFrame.Push((byService << 24) | abyBody.Length).Push(abyBody);
		_sock.Send(kFrame.ToArray());
	}

	/// <summary>The reply or notice named like the game's stub method, its fields written with COut; logged after the request.</summary>
	public void Reply(string strName, Action<COut> fields, string strFields)
	{
		(byte byService, ushort ushID) = _dicReply[strName];
		COut kOut = new COut();
		kOut.Push(ushID);
		fields(kOut);
		Send(byService, kOut.ToArray());
		_listLog.Add("  -> " + strName + " (" + ushID + ")" + (string.IsNullOrEmpty(strFields) ? string.Empty : ": " + strFields));
	}

	/// <summary>A line for the log after the request's.</summary>
	public void Note(string strText)
	{
		_listLog.Add("  " + strText);
	}

	internal void Flush()
	{
		foreach (string str in _listLog)
			GameServer.Log(strPeer, str);
		_listLog.Clear();
	}
}
