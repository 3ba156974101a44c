// Stand-in for the game's server, which is not rebuilt: on 127.0.0.1:<port> it answers what the start sends (the patch version check and its files, guest registration, login, game login, Ping) from a small state of its own, and logs and leaves unanswered every other request.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// One TCP port for every service. A frame, both ways, starts with a little-endian int whose top
/// byte is the service and whose low 24 bits count the bytes after it (BaseNet.Send,
/// ClientSocket.ReceiveCallback, LoginNet.OnReceive).
/// - Login, cache and message services: a ushort message id, then the fields in proxy/stub order.
/// - Patch service 70 (Patchs.RequestPatch through ClientSocket.SendForPatch, Patchs.OnReceive):
///   a byte message type, then its fields.
/// Every field is written with the game's COut and read with its CIn.
/// </summary>
static class GameServer
{
	// The game's own service bytes and message ids; the patch service byte and message type are
	// the literals Patchs writes.
	static readonly byte SERVICE_CACHE = Defines.E_SERVICE.CACHE;
	static readonly byte SERVICE_LOGIN = Defines.E_SERVICE.LOGIN;
	const byte SERVICE_PATCH = 70;
	// Patchs: 5 asks for the version, 4 for the list of files.
	const byte PATCH_VERSION = 5;
	const byte PATCH_FILES = 4;
	// The asset bundles the game loads from persistentDataPath (T3Lua, ASound, AMiscGame); each is a zip whose
	// entries are the files in Patch/<bundle>/ beside this program's project (a text asset "x.lua" is the file x.lua.txt,
	// as in Unity), none where there is no such folder.
	static readonly string[] BUNDLES = { "lua1", "item", "sound", "girl", "event", "atlasfullimage", "worldchallenge", "cardpack", "uniform", "help_ENG", "help_JAP", "help_THAI", "help_INNI", "data3d" };
	// Patchs.PatchProcess: option 1 unpacks a bundle's text files, any other saves the file as it is.
	const byte PATCH_SAVE = 0;
	static string _strPatchDir;

	static readonly ushort REQUEST_LOGIN_EX = __CALVAVEX_PROXY__.CCli2Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__;
	static readonly ushort REQUEST_REGISTER_GUEST = __CALVAVEX_PROXY__.CCli2Login.__ENUM_FUNCTION_TYPE_RequestRegisterGuest__;
	static readonly ushort REQUEST_GAME_LOGIN = __CALVAVEX_PROXY__.CCli2Cache.__ENUM_FUNCTION_TYPE_RequestGameLogin__;
	static readonly ushort PING = __CALVAVEX_PROXY__.CCli2Cache.__ENUM_FUNCTION_TYPE_Ping__;

	static readonly ushort RESPONSE_LOGIN = __CALVAVEX_STUB__.CLogin2Cli.__ENUM_FUNCTION_TYPE_ResponseLogin__;
	static readonly ushort RESPONSE_REGISTER_GUEST = __CALVAVEX_STUB__.CLogin2Cli.__ENUM_FUNCTION_TYPE_ResponseRegisterGuest__;
	static readonly ushort RESPONSE_GAME_LOGIN = __CALVAVEX_STUB__.CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseGameLogin__;

	// 0 is success (UnitDefine.ERROR_CODE.HSE_OK, SRoot.ResponseLogin); any other login result
	// fails; Defines.E_LoginResult.NULL_CHARACTERINFO sends a game login without a team to team
	// creation; Defines.E_REUSE_STATE.NORMAL is an account in use.
	static readonly int RESULT_OK = (int)UnitDefine.ERROR_CODE.HSE_OK;
	const int RESULT_FAIL = 1;
	static readonly int RESULT_NULL_CHARACTERINFO = (int)Defines.E_LoginResult.NULL_CHARACTERINFO;
	static readonly byte REUSE_STATE_NORMAL = (byte)Defines.E_REUSE_STATE.NORMAL;

	class Account
	{
		public string strID;
		// Null for an account first seen at login (a LINE or other sign-in): its token is checked
		// by its own provider, not here.
		public string strToken;
		// Nothing creates a team yet, so game login always leads to team creation.
		public bool bTeam = false;
	}

	static readonly object _lock = new object();
	static readonly Dictionary<string, Account> _dicAccount = new Dictionary<string, Account>();
	static int _iGuestCnt;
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
		while (true)
		{
			Socket sock = listener.AcceptSocket();
			Thread thread = new Thread(() => Serve(sock));
			thread.IsBackground = true;
			thread.Start();
		}
	}

	static void Log(string strWho, string strText)
	{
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
		string strPeer = sock.RemoteEndPoint.ToString();
		Log(strPeer, "connected");
		Account account = null;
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
					OnPatch(sock, strPeer, abyBody);
				else
					OnRequest(sock, strPeer, byService, abyBody, ref account);
			}
		}
		catch (Exception e)
		{
			Log(strPeer, e.GetType().Name + ": " + e.Message);
		}
		Log(strPeer, "closed");
		sock.Close();
	}

	static void Send(Socket sock, byte byService, byte[] abyBody)
	{
		COut kFrame = new COut();
		kFrame.Push((byService << 24) | abyBody.Length).Push(abyBody);
		sock.Send(kFrame.ToArray());
	}

	static void Reply(Socket sock, string strPeer, byte byService, ushort ushID, string strName, COut kOut, string strFields)
	{
		COut kBody = new COut();
		kBody.Push(ushID).Push(kOut.ToArray());
		Send(sock, byService, kBody.ToArray());
		Log(strPeer, "  -> " + strName + " (" + ushID + "): " + strFields);
	}

	// The bundles as the game's files <bundle>.android.unity3d, in a folder of this run's; the patch hands them out
	// as file:// addresses, this server being on the game's machine.
	static string WriteBundles()
	{
		string strSource = null;
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null && strSource == null; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, "Patch")))
				strSource = Path.Combine(d.FullName, "Patch");
		string strDir = Directory.CreateTempSubdirectory("gameserver-patch-").FullName;
		foreach (string strBundle in BUNDLES)
			using (ZipArchive zip = ZipFile.Open(Path.Combine(strDir, strBundle + ".android.unity3d"), ZipArchiveMode.Create))
				if (strSource != null && Directory.Exists(Path.Combine(strSource, strBundle)))
					foreach (string strFile in Directory.GetFiles(Path.Combine(strSource, strBundle)))
						zip.CreateEntryFromFile(strFile, Path.GetFileName(strFile));
		return strDir;
	}

	/// <summary>
	/// The version check: the version given to the server; a client whose file version is below the
	/// number of bundles asks for the files (one version each, in order) and fetches them.
	/// </summary>
	static void OnPatch(Socket sock, string strPeer, byte[] abyBody)
	{
		CIn kIn = new CIn(abyBody);
		byte byType;
		kIn.Pop(out byType);
		if (byType != PATCH_VERSION && byType != PATCH_FILES)
		{
			Log(strPeer, "<- patch message " + byType + ": not stood in for, left unanswered");
			return;
		}

		int iGameType;
		int iLenOS;
		byte[] abyOS;
		int iFileVersion;
		int iLenApp;
		byte[] abyApp;
		kIn.Pop(out iGameType).Pop(out iLenOS, out abyOS).Pop(out iFileVersion).Pop(out iLenApp, out abyApp);
		Log(strPeer, "<- patch " + (byType == PATCH_VERSION ? "version check" : "files request") + ": game type " + iGameType + ", os " + Encoding.UTF8.GetString(abyOS).TrimEnd('\0')
			+ ", file version " + iFileVersion + ", app version " + Encoding.UTF8.GetString(abyApp).TrimEnd('\0'));

		int iFiles = Math.Max(0, BUNDLES.Length - iFileVersion);
		COut kOut = new COut();
		if (byType == PATCH_VERSION)
		{
			// Patchs.OnReceive reads: type, result (0 fails), two ints it skips, the full-download
			// flag, the number of files, an int it skips, then the app version as length and text.
			kOut.Push(PATCH_VERSION).Push((byte)1).Push(iGameType).Push(iFileVersion).Push((byte)0).Push(iFiles).Push(BUNDLES.Length).AddString(_strVersion);
			Send(sock, SERVICE_PATCH, kOut.ToArray());
			Log(strPeer, "  -> patch version: result 1, full 0, files " + iFiles + ", app version " + _strVersion);
			return;
		}
		// Per file: its version, address, file name, size, checksum and option.
		kOut.Push(PATCH_FILES).Push((byte)1).Push(iFiles);
		for (int i = iFileVersion; i < BUNDLES.Length; i++)
		{
			string strName = BUNDLES[i] + ".android.unity3d";
			string strPath = Path.Combine(_strPatchDir, strName);
			kOut.Push(i + 1).AddString(new Uri(strPath).AbsoluteUri).AddString(strName).Push((int)new FileInfo(strPath).Length).Push(0).Push(PATCH_SAVE);
		}
		Send(sock, SERVICE_PATCH, kOut.ToArray());
		Log(strPeer, "  -> patch files: " + iFiles + " bundles from " + _strPatchDir);
	}

	static void OnRequest(Socket sock, string strPeer, byte byService, byte[] abyBody, ref Account account)
	{
		CIn kIn = new CIn(abyBody);
		ushort ushID;
		kIn.Pop(out ushID);

		if (byService == SERVICE_LOGIN && ushID == REQUEST_REGISTER_GUEST)
			OnRegisterGuest(sock, strPeer, kIn);
		else if (byService == SERVICE_LOGIN && ushID == REQUEST_LOGIN_EX)
			account = OnLoginEx(sock, strPeer, kIn);
		else if (byService == SERVICE_CACHE && ushID == REQUEST_GAME_LOGIN)
			OnGameLogin(sock, strPeer, account);
		else if (byService == SERVICE_CACHE && ushID == PING)
			Log(strPeer, "<- Ping (" + ushID + "): no reply, the client has no message for one");
		else
			Log(strPeer, "<- service 0x" + byService.ToString("X2") + " request " + ushID + " (" + (abyBody.Length - 2) + " bytes): not stood in for, left unanswered");
	}

	static void OnRegisterGuest(Socket sock, string strPeer, CIn kIn)
	{
		int iLenDevice;
		byte[] abyDevice;
		byte byOS;
		kIn.Pop(out iLenDevice, out abyDevice).Pop(out byOS);
		Log(strPeer, "<- RequestRegisterGuest (" + REQUEST_REGISTER_GUEST + "): device " + Encoding.ASCII.GetString(abyDevice) + ", os " + byOS);

		Account guest = new Account();
		lock (_lock)
		{
			guest.strID = "guest" + ++_iGuestCnt;
			guest.strToken = Guid.NewGuid().ToString("N");
			_dicAccount[guest.strID] = guest;
		}

		// Intro52LoginGuest keeps the id and token as ID_GUEST and TOKEN_GUEST.
		byte[] abyID = Encoding.ASCII.GetBytes(guest.strID);
		byte[] abyToken = Encoding.ASCII.GetBytes(guest.strToken);
		COut kOut = new COut();
		kOut.Push(RESULT_OK).Push(abyID.Length, abyID).Push(abyToken.Length, abyToken);
		Reply(sock, strPeer, SERVICE_LOGIN, RESPONSE_REGISTER_GUEST, "ResponseRegisterGuest", kOut,
			"result " + RESULT_OK + ", id " + guest.strID + ", token " + guest.strToken);
	}

	static Account OnLoginEx(Socket sock, string strPeer, CIn kIn)
	{
		int iLenID;
		byte[] abyID;
		int iLenToken;
		byte[] abyToken;
		int iLenDevice;
		byte[] abyDevice;
		byte byUserType;
		byte byOS;
		int iVersion;
		kIn.Pop(out iLenID, out abyID).Pop(out iLenToken, out abyToken).Pop(out iLenDevice, out abyDevice).Pop(out byUserType).Pop(out byOS).Pop(out iVersion);
		string strID = Encoding.ASCII.GetString(abyID);
		string strToken = Encoding.ASCII.GetString(abyToken);
		Log(strPeer, "<- RequestLoginEx (" + REQUEST_LOGIN_EX + "): id " + strID + ", token " + strToken + ", user type " + byUserType + ", os " + byOS + ", version " + iVersion);

		// A registered guest must bring its token; an id first seen here is a sign-in account and
		// is kept from now on.
		Account account = null;
		lock (_lock)
		{
			if (0 < strID.Length && !_dicAccount.TryGetValue(strID, out account))
			{
				account = new Account();
				account.strID = strID;
				_dicAccount[strID] = account;
			}
			if (account != null && account.strToken != null && account.strToken != strToken)
				account = null;
		}

		int iResult = account != null ? RESULT_OK : RESULT_FAIL;
		COut kOut = new COut();
		kOut.Push(iResult).Push(abyToken.Length, abyToken);
		Reply(sock, strPeer, SERVICE_LOGIN, RESPONSE_LOGIN, "ResponseLogin", kOut, "result " + iResult + ", token " + strToken);
		return account;
	}

	static void OnGameLogin(Socket sock, string strPeer, Account account)
	{
		if (account == null)
		{
			Log(strPeer, "<- RequestGameLogin (" + REQUEST_GAME_LOGIN + "): no login on this connection, left unanswered");
			return;
		}
		Log(strPeer, "<- RequestGameLogin (" + REQUEST_GAME_LOGIN + "): account " + account.strID);

		int iResult = account.bTeam ? RESULT_OK : RESULT_NULL_CHARACTERINFO;
		// Server time in seconds since 1970 (T3Time), a normal account, no new season and so no
		// previous season's results.
		int iTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		COut kOut = new COut();
		kOut.Push(iResult).Push(iTime).Push(REUSE_STATE_NORMAL).Push((byte)0).Push(0, new byte[0]);
		Reply(sock, strPeer, SERVICE_CACHE, RESPONSE_GAME_LOGIN, "ResponseGameLogin", kOut,
			"result " + iResult + (account.bTeam ? " (home)" : " (no team: team creation)") + ", time " + iTime + ", state " + REUSE_STATE_NORMAL + ", new season 0, previous season 0 bytes");
	}
}
