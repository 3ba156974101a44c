// Part of the stand-in for the game's server: guest registration, login and game login, and the requests of a
// logged-in client that need no reply.
using System;
using System.Text;

static partial class GameServer
{
	// 0 is success (UnitDefine.ERROR_CODE.HSE_OK, SRoot.ResponseLogin); any other login result fails;
	// Defines.E_LoginResult.NULL_CHARACTERINFO sends a game login without a team to team creation;
	// Defines.E_REUSE_STATE.NORMAL is an account in use.
	static readonly int RESULT_OK = (int)UnitDefine.ERROR_CODE.HSE_OK;
	const int RESULT_FAIL = 1;
	static readonly int RESULT_NULL_CHARACTERINFO = (int)Defines.E_LoginResult.NULL_CHARACTERINFO;
	static readonly byte REUSE_STATE_NORMAL = (byte)Defines.E_REUSE_STATE.NORMAL;

	static string RequestRegisterGuest(Session s, CIn kIn)
	{
		int iLenDevice;
		byte[] abyDevice;
		byte byOS;
		kIn.Pop(out iLenDevice, out abyDevice).Pop(out byOS);

		Account guest = new Account();
		guest.strID = "guest" + ++_iGuestCnt;
		guest.strToken = Guid.NewGuid().ToString("N");
		_dicAccount[guest.strID] = guest;

		// Intro52LoginGuest keeps the id and token as ID_GUEST and TOKEN_GUEST.
		byte[] abyID = Encoding.ASCII.GetBytes(guest.strID);
		byte[] abyToken = Encoding.ASCII.GetBytes(guest.strToken);
		s.Reply("ResponseRegisterGuest", o => o.Push(RESULT_OK).Bytes(abyID).Bytes(abyToken), "result " + RESULT_OK + ", id " + guest.strID + ", token " + guest.strToken);
		return "device " + Encoding.ASCII.GetString(abyDevice) + ", os " + byOS;
	}

	static string RequestLoginEx(Session s, CIn kIn)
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

		// A registered guest must bring its token; an id first seen here is a sign-in account and
		// is kept from now on.
		Account account = null;
		if (0 < strID.Length && !_dicAccount.TryGetValue(strID, out account))
		{
			account = new Account();
			account.strID = strID;
			_dicAccount[strID] = account;
		}
		if (account != null && account.strToken != null && account.strToken != strToken)
			account = null;
		s.account = account;

		int iResult = account != null ? RESULT_OK : RESULT_FAIL;
		s.Reply("ResponseLogin", o => o.Push(iResult).Bytes(abyToken), "result " + iResult + ", token " + strToken);
		return "id " + strID + ", token " + strToken + ", user type " + byUserType + ", os " + byOS + ", version " + iVersion;
	}

	static string RequestGameLogin(Session s, CIn kIn)
	{
		if (s.account == null)
			return "no login on this connection, left unanswered";

		bool bTeam = s.account.team != null;
		int iResult = bTeam ? RESULT_OK : RESULT_NULL_CHARACTERINFO;
		// Server time in seconds since 1970 (T3Time), a normal account, no new season and so no
		// previous season's results.
		int iTime = Now();
		s.Reply("ResponseGameLogin", o => o.Push(iResult).Push(iTime).Push(REUSE_STATE_NORMAL).Push((byte)0).Push(0, new byte[0]),
			"result " + iResult + (bTeam ? " (home)" : " (no team: team creation)") + ", time " + iTime + ", state " + REUSE_STATE_NORMAL + ", new season 0, previous season 0 bytes");
		return "account " + s.account.strID;
	}

	// A logged-in client's keep-alive, its push token and scene notices: the client reads no reply.
	static string Ping(Session s, CIn kIn)
	{
		return "no reply";
	}

	static string CheckAuthorization(Session s, CIn kIn)
	{
		return "no reply";
	}

	static string RequestPushTokenInfo(Session s, CIn kIn)
	{
		return "no reply";
	}

	static string RequestCheckScene(Session s, CIn kIn)
	{
		int iViewType;
		kIn.Pop(out iViewType);
		return "view " + iViewType + ", no reply";
	}
}
