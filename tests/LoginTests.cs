/*
 * Follows the login flow against the scripted login and cache servers. Guest registration is
 * checked through to the game login and the server clock. A stored guest skips registration on the
 * next start, and a refused registration clears the saved login. Team creation is tested through
 * its pages: name reservation, offered stars and packs, the drawn squad, and the final create,
 * plus the error paths for a refused name and a failed create. Request fields are popped in the
 * order the client writes them, and string fields come as a length and UTF-8 bytes.
 */
using System.Linq;
using System.Text;
using DynamicData;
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
		// Decodes the byte arrays popped from length-prefixed string fields.
		return Encoding.UTF8.GetString(bytes);
	}

	// The login screen's guest button, then the guest warning's OK: the guest login starts.
	static void GuestLogin()
	{
		Game.Tap("btnGuest 12");
		Game.Tap("Popup/bg/btnOK 1123");
	}

	[Fact]
	public void GuestRegistrationKeepsTheServersIdAndTokenThenLogsInWithThem()
	{
		using var server = new ServerSide();
		Game.Start(server);
		Game.ToLogin(server);
		GuestLogin();
		var register = TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestRegisterGuest__));
		// The register request carries the device string (length and bytes), then an os byte equal
		// to LoginNet.GetMarket().
		register.Pop(out int lenDevice, out byte[] device).Pop(out byte os);
		Assert.Equal(("push", LoginNet.GetMarket()), (Text(device), os));

		// Result 0, then the id and token the client must keep.
		server.Send(Service.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseRegisterGuest__, o => o.Push(0).AddString("guest42").AddString("t0k"));
		var login = TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__));
		// The login request holds id, token and key as length-prefixed strings, then the user type
		// byte.
		login.Pop(out int lenId, out byte[] id).Pop(out int lenToken, out byte[] token).Pop(out int lenKey, out byte[] key).Pop(out byte userType);
		// The guest signs in with the server's id and token; the user type sent is always LINE's.
		Assert.Equal(("guest42", "t0k", (byte)LoginNet.E_USERTYPE.LINE), (Text(id), Text(token), userType));
		// Saved prefs keep the guest's id and token under the guest keys, with the user type
		// GUEST, unlike the LINE type sent.
		Assert.Equal(("guest42", "t0k", (int)LoginNet.E_USERTYPE.GUEST), (PlayerPrefs.GetString("ID_GUEST"), PlayerPrefs.GetString("TOKEN_GUEST"), PlayerPrefs.GetInt("USERTYPE")));

		// A successful login reply moves the client on to the cache server's game login.
		server.Send(Service.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseLogin__, o => o.Push(0).AddString("t0k"));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestGameLogin__));
		// No team yet: team creation loads, and the server clock the reply starts runs on.
		const int time = 1700000000;
		// The game login reply: result NULL_CHARACTERINFO, the server time, reuse state NORMAL, a
		// zero byte and an empty block.
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseGameLogin__, o => o.Push((int)Defines.E_LoginResult.NULL_CHARACTERINFO).Push(time).Push((byte)Defines.E_REUSE_STATE.NORMAL).Push((byte)0).Push(0, new byte[0]));
		TestRun.Until(() => STeamCreate._this != null);
		// Up to 60 seconds of slack, since the clock runs on during the frames before the check.
		Assert.InRange(SharedData.iServerTimeSec, time, time + 60);
	}

	[Fact]
	public void StoredGuestLogsInWithoutRegisteringAndARefusedRegistrationClearsTheSavedLogin()
	{
		string dir;
		using (var server = new ServerSide())
		{
			// Game.Start returns the directory it used; passing it to the next start keeps what
			// this run saved.
			dir = Game.Start(server);
			Game.ToLogin(server);
			GuestLogin();
			TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestRegisterGuest__));
			server.Send(Service.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseRegisterGuest__, o => o.Push(0).AddString("guest42").AddString("t0k"));
			TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__));
		}
		// The next start on the device: the kept guest logs in at once.
		using (var server = new ServerSide())
		{
			Game.Start(server, dir);
			Game.ToLogin(server);
			GuestLogin();
			// The first request read after the guest tap is RequestLoginEx, so no registration was
			// sent.
			Assert.Equal(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__, TestRun.WhileFramesRun(server.Read).protocol);
		}

		// A new device: the server refuses the registration, and the LINE login kept is cleared.
		using (var server = new ServerSide())
		{
			// No directory is passed, so this start has none of the earlier saved login.
			Game.Start(server);
			Game.ToLogin(server);
			GuestLogin();
			TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestRegisterGuest__));
			// Result 1 with empty id and token.
			server.Send(Service.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseRegisterGuest__, o => o.Push(1).Push(0, new byte[0]).Push(0, new byte[0]));
			TestRun.Until(() => PlayerPrefs.GetString("ID") == "");
			// TOKEN and ID_GUEST are emptied too, and USERTYPE is set back to LINE.
			Assert.Equal(("", "", (int)LoginNet.E_USERTYPE.LINE), (PlayerPrefs.GetString("TOKEN"), PlayerPrefs.GetString("ID_GUEST"), PlayerPrefs.GetInt("USERTYPE")));
		}
	}

	[Fact]
	public void TeamCreationReservesTheNameTakesTwoStarsAndAPackAndCreatesTheTeam()
	{
		using var server = new ServerSide();
		var team = Game.TeamCreation(server);
		Game.ReserveName(server, "FC 서울").Pop(out int len, out byte[] sent);
		// The length is in UTF-8 bytes: "FC " is 3 and each of the two Hangul syllables is 3,
		// giving 9.
		Assert.Equal((9, "FC 서울"), (len, Text(sent)));

		Game.OfferStars(server, "FC 서울");
		Assert.Equal(new[] { "P0", "P1", "P2", "P3", "P4", "P5" }, team._listPlayer6.Select(p => p.strPlayerName));
		// Two packs are offered, read as (index, nation, emblem) pairs: index 0 with 1 and 1,
		// index 1 with 2 and 2.
		Assert.Equal(new[] { (0, 1, 1), (1, 2, 2) }, team._listPlayerPack.Select(p => (p._iIndex, (int)p._sNation, (int)p._sEmblem)));

		// Picking pack 1 sends the two chosen stars' license numbers, then the pack index as a
		// short.
		Game.PickStarsAndPack(server, 1).Pop(out int first).Pop(out int second).Pop(out short pack);
		Assert.Equal((team._listPlayer6Select[0].iLicenseNumber, team._listPlayer6Select[1].iLicenseNumber, (short)1), (first, second, pack));
		// The two picked stars come from different position categories.
		Assert.NotEqual(team._listPlayer6Select[0].GetPosAbCategory(), team._listPlayer6Select[1].GetPosAbCategory());

		Game.MakeSquad(server);
		// The drawn squad holds license numbers 100 to 117.
		Assert.Equal(Enumerable.Range(100, 18), team._listPlayer.Select(p => p.iLicenseNumber));

		// The last page: complete asks for the team; the reply shows the made team, and its popup goes home.
		Game.Tap("btnArrR 8001");
		Game.Tap("btnRight 7003");
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestCreateTeam__));
		// Result 0 for the create request, followed by two further ints.
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseCreateTeam__, o => o.Push(0).Push(100000).Push(100));
		// Waits for the arrow to come back, showing the made team, before moving on to the popup.
		TestRun.Until(() => GameObject.Find("btnArrR") != null);
		Game.Tap("btnArrR 8001");
		Game.Tap("Popup/bg/btnOK 7004");
		TestRun.Until(() => SHome._this != null);
	}

	[Fact]
	public void TheSquadPageRedrawsTheSquadFromTheSameStarsAndPack()
	{
		using var server = new ServerSide();
		var team = Game.TeamCreation(server);
		Game.ReserveName(server, "FC Redraw");
		Game.OfferStars(server, "FC Redraw");
		Game.PickStarsAndPack(server, 1).Pop(out int first).Pop(out int second).Pop(out short pack);
		// An 18-player squad reply moves the screen to page 4.
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponsePreCreateTeam__, o => o.Push(0).Block(squad => Team.Offered(squad, 18, true)));
		TestRun.Until(() => team._iPage == 4);
		Game.Tap("btnArrR 8001");
		// Keeps the drawn list so the redraw can be detected as a new list object.
		var drawn = team._listPlayer;

		Game.Tap("P4/btnNewPlayer 7100");
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestPreCreateTeam__)).Pop(out int first2).Pop(out int second2).Pop(out short pack2);
		// The redraw resends the same two stars and pack as the first pick.
		Assert.Equal((first, second, pack), (first2, second2, pack2));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponsePreCreateTeam__, o => o.Push(0).Block(squad => Team.Offered(squad, 18, true)));
		TestRun.Until(() => team._listPlayer != drawn && !T3Loading.IsRun());
		// The new squad is shown on the same page.
		Assert.Equal(4, team._iPage);
	}

	[Fact]
	public void ARefusedNameStaysOnTheNamePageAndACreateFailureIsToastedWithItsError()
	{
		using var server = new ServerSide();
		var team = Game.TeamCreation(server);
		Game.ReserveName(server, "Taken");
		// Error 10005 with empty strings refuses the name and opens an error popup.
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseReserveTeamName__, o => o.Push(10005).Push(0, new byte[0]).Push(0, new byte[0]));
		TestRun.Until(() => UnityEngine.Object.FindObjectOfType(typeof(PopupError)) != null);
		Assert.Equal(1, team._iPage);
		// Nothing is offered while the name is refused.
		Assert.Empty(team._listPlayer6);

		// A create reply's error code names its text.
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseCreateTeam__, o => o.Push(10005).Push(0).Push(0));
		// The toast shows the description that dicErrorInfo holds for the reply's code.
		TestRun.Until(() => GameObject.Find("Toast").GetComponentInChildren<T3DynamicFont>().text == StringData.dicErrorInfo[10005].GetDesc());
		Assert.Equal(1, team._iPage);
	}
}
