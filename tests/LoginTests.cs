using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using Login = __CALVAVEX_PROXY__.CCli2Login;
using Cache = __CALVAVEX_PROXY__.CCli2Cache;
using LoginReply = __CALVAVEX_STUB__.CLogin2Cli;
using CacheReply = __CALVAVEX_STUB__.CCache2Cli;
using Service = Defines.E_SERVICE;

public class LoginTests
{
	static string Text(byte[] bytes)
	{
		return Encoding.UTF8.GetString(bytes);
	}

	[Fact]
	public void GuestRegistrationKeepsTheServersIdAndTokenThenLogsInWithThem()
	{
		TestRun.Start();
		var intro = Scene.Intro();
		using var server = new ServerSide();
		Net.PointAt(server);

		// What the guest warning popup's OK does (the popup is a prefab).
		Intro52LoginGuest.Visible(intro);
		var register = TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestRegisterGuest__));
		register.Pop(out int lenDevice, out byte[] device).Pop(out byte os);
		Assert.Equal(("push", LoginNet.GetMarket()), (Text(device), os));

		server.Send(Service.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseRegisterGuest__, o => o.Push(0).AddString("guest42").AddString("t0k"));
		TestRun.Until(() => ClientSocketManager.Find("login" + SIntro._iSocketCnt) != null);
		Assert.Equal(("guest42", "t0k", (int)LoginNet.E_USERTYPE.GUEST), (PlayerPrefs.GetString("ID_GUEST"), PlayerPrefs.GetString("TOKEN_GUEST"), PlayerPrefs.GetInt("USERTYPE")));
		Assert.Same(BaseScene._loginNet._socket, ClientSocketManager.Find("login" + SIntro._iSocketCnt));
	}

	[Fact]
	public void LoginSendsTheStoredGuestAndGameLoginTakesTheServerTime()
	{
		TestRun.Start();
		var intro = Scene.Intro();
		using var server = new ServerSide();
		Net.PointAt(server);
		PlayerPrefs.SetInt("USERTYPE", (int)LoginNet.E_USERTYPE.GUEST);
		PlayerPrefs.SetString("ID_GUEST", "guest42");
		PlayerPrefs.SetString("TOKEN_GUEST", "t0k");

		// The login button (tag 0 or 9 in S50_LOGIN), after its progress overlay, a prefab missing here.
		intro.Connect();
		var login = TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__));
		login.Pop(out int lenId, out byte[] id).Pop(out int lenToken, out byte[] token).Pop(out int lenKey, out byte[] key).Pop(out byte userType).Pop(out byte os).Pop(out int version);
		Assert.Equal(("guest42", "t0k", "", (byte)LoginNet.E_USERTYPE.LINE, LoginNet.GetMarket(), 0), (Text(id), Text(token), Text(key), userType, os, version));

		server.Send(Service.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseLogin__, o => o.Push(0).AddString("t0k"));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestGameLogin__));
		// No team yet: the reply's team-creation load waits behind the progress overlay (a missing prefab); the server
		// clock it starts is what it leaves here.
		const int time = 1700000000;
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseGameLogin__, o => o.Push((int)Defines.E_LoginResult.NULL_CHARACTERINFO).Push(time).Push((byte)Defines.E_REUSE_STATE.NORMAL).Push((byte)0).Push(0, new byte[0]));
		TestRun.Until(() => SharedData.iServerTimeSec == time);
	}

	[Fact]
	public void StoredGuestLogsInWithoutRegisteringAndARefusedRegistrationClearsTheSavedLogin()
	{
		TestRun.Start();
		var intro = Scene.Intro();
		using (var server = new ServerSide())
		{
			Net.PointAt(server);
			PlayerPrefs.SetString("ID_GUEST", "guest42");
			Intro52LoginGuest.Visible(intro);
			Assert.Equal(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__, TestRun.WhileFramesRun(server.Read).protocol);
			Assert.Equal((int)LoginNet.E_USERTYPE.GUEST, PlayerPrefs.GetInt("USERTYPE"));
		}

		TestRun.Start();
		intro = Scene.Intro();
		using (var server = new ServerSide())
		{
			Net.PointAt(server);
			PlayerPrefs.SetString("ID", "mid-7");
			Intro52LoginGuest.Visible(intro);
			TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestRegisterGuest__));
			server.Send(Service.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseRegisterGuest__, o => o.Push(1).Push(0, new byte[0]).Push(0, new byte[0]));
			TestRun.Until(() => PlayerPrefs.GetString("ID") == "");
			Assert.Equal(("", (int)LoginNet.E_USERTYPE.LINE), (PlayerPrefs.GetString("ID_GUEST"), PlayerPrefs.GetInt("USERTYPE")));
		}
	}

	// Players as the team-creation replies carry them: two texts, then fixed fields (here zero but the license
	// number), the position and ability bytes, the card grade and, in the pre-create reply, the formation index.
	static COut Players(COut o, int count, bool formationIndex)
	{
		for (int i = 0; i < count; i++)
		{
			o.AddString("").AddString("P" + i).Push(new byte[5]).Push(100 + i).Push(0).Push(new byte[2]).Push(0).Push(new byte[4]).Push(0).Push(new byte[37]);
			if (formationIndex)
				o.Push((byte)i);
		}
		return o;
	}

	// Logged in, with the team-creation scene loaded as the game login's reply loads it (after its progress
	// overlay, a prefab missing here); the screen's objects are missing, so its Awake stops at "finger".
	static STeamCreate StartTeamCreate(ServerSide server)
	{
		var intro = Scene.Intro();
		Net.PointAt(server);
		intro.Connect();
		Application.LoadLevelAdditiveAsync("STeamCreate");
		TestRun.Until(() => STeamCreate._this != null && BaseScene._loginNet._socket.STATE == BaseSock.eConnStateType.CONNECTED);
		return STeamCreate._this;
	}

	[Fact]
	public void ReservedTeamNameBringsTheOfferedPlayersAndPacksToTheTeamCreation()
	{
		TestRun.Start();
		using var server = new ServerSide();
		var team = StartTeamCreate(server);

		// TCP1's OK: STeamCreate.Request(E_REQUEST_RESERVE_TEAMNAME, byte count, UTF-8 bytes), past its progress overlay.
		byte[] name = Encoding.UTF8.GetBytes("FC 서울");
		BaseScene._loginNet._kProxyCache.RequestReserveTeamName(Service.CACHE, name.Length, name);
		var reserve = TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestReserveTeamName__));
		reserve.Pop(out int len, out byte[] sent);
		Assert.Equal((9, "FC 서울"), (len, Text(sent)));

		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseReserveTeamName__, o => o.Push(0).Push(name.Length, name)
			.Block(offer => Players(offer.Push(6), 6, false).Push((short)2).Push((short)10).Push((short)1).Push((short)20).Push((short)2)));
		TestRun.Until(() => team._listPlayerPack.Count > 0);
		Assert.Equal(new[] { "P0", "P1", "P2", "P3", "P4", "P5" }, team._listPlayer6.Select(p => p.strPlayerName));
		Assert.Equal(new[] { 100, 101, 102, 103, 104, 105 }, team._listPlayer6.Select(p => p.iLicenseNumber));
		Assert.Equal(new[] { (0, 10, 1), (1, 20, 2) }, team._listPlayerPack.Select(p => (p._iIndex, (int)p._sNation, (int)p._sEmblem)));
	}

	[Fact]
	public void RefusedNameOffersNothingAndPreCreateSendsTheTwoPicksAndPackAndTakesEighteenPlayers()
	{
		TestRun.Start();
		using var server = new ServerSide();
		var team = StartTeamCreate(server);

		// RequestPage4: the two picked players' license numbers and the pack's index.
		BaseScene._loginNet._kProxyCache.RequestPreCreateTeam(Service.CACHE, 101, 104, (short)1);
		var pre = TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestPreCreateTeam__));
		pre.Pop(out int first).Pop(out int second).Pop(out short pack);
		Assert.Equal((101, 104, (short)1), (first, second, pack));

		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseReserveTeamName__, o => o.Push(5).Push(0, new byte[0]).Block(offer => Players(offer.Push(1), 1, false).Push((short)0)));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponsePreCreateTeam__, o => o.Push(0).Block(squad => Players(squad, 18, true)));
		TestRun.Until(() => team._listPlayer.Count > 0);
		Assert.Empty(team._listPlayer6);
		Assert.Equal(Enumerable.Range(0, 18), team._listPlayer.Select(p => p.iTeamFormatIdx1));
		Assert.Equal(Enumerable.Range(100, 18), team._listPlayer.Select(p => p.iLicenseNumber));
	}
}
