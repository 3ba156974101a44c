using UnityEngine;
using System.Text;

using Defines;

public class Intro51LoginWeb
{
	#region PRIVATE 멤버 변수
	static T3Webview	_webLogin;

	static bool			_bInitGoogle = false;
	#endregion


	#region PUBLIC 멤버 함수
	public Intro51LoginWeb()
	{ }


	static SIntro _intro = null;
	public static void Visible(SIntro intro)
	{
		Debug2.Log( "Intro51LoginWeb" );

		_intro = intro;

		byte gameKey = (byte)T3Lua.GetInt("GAME_KEY");
		string url = T3Lua.GetString("URL_WEBLOGIN");
		string postMessage = string.Format("os={0}&gameKey={1}&deviceID={2}", LoginNet.GetMarket(), gameKey, "push");

		_webLogin = T3Webview.Instantiate(_intro.gameObject);
		_webLogin._delegateSuccess = Success;
		_webLogin._delegateError = Error;
		_webLogin._delegateClose = Close;

		_webLogin.LoadPost(url, postMessage);
		_webLogin.Visible(true);
	}


	static void Success(UniWebViewMessage message)
	{
		if( message.args.ContainsKey( "loginInfo" ) ) 
		{
			// The payload is pipe-separated: result code, GPoint, account ID, token, user type.
			// Any result other than zero is treated as an auth failure; indexes 1 to 4 are read
			// only on success, so a short success payload throws here.
			string[] datas = message.args["loginInfo"].Split('|');
			int retVal = int.Parse( datas[0] );
			if( retVal == 0 ) {
				SharedData.stTeamInfo.iGPoint = int.Parse( datas[1] );
				PlayerPrefs.SetString("ID", datas[2]);
				PlayerPrefs.SetString("TOKEN", datas[3]);
				PlayerPrefs.SetInt("USERTYPE", byte.Parse(datas[4]));
				_intro.Connect();
			}
			else
			{
				BaseScene.Toast( StringData.GetStringFromGameText(T3Lua.GetString("AUTH_FAIL")), 3.0f );
				SIntro.InitLoginData(false);
			}
			
			// The web view is cleared on both outcomes of loginInfo, so it never outlives a login
			// attempt.
			if( null != _webLogin )
			{
				_webLogin.Clear();
				_webLogin = null;
			}

			if( retVal != 0 )
			{
				AMisc.Progress(false, true);
				return;
			}
		}
		else if( message.args.ContainsKey( "loginSnsInfo" ))
		{
			if( message.args["loginSnsInfo"].CompareTo("google") == 0 )
			{
				if( null != _webLogin )
				{
					_webLogin.Clear();
					_webLogin = null;
				}

				// If the GooglePlusObj object does not exist yet, the flag is set so the next
				// Google failure retries the login instead of resetting state.
				if( GameObject.Find("GooglePlusObj") == null ) {
					_bInitGoogle = true;
				}
				else {
					LoginGooglePlus();
				}
			}
		}	

		// This runs for every other message, including ones with neither key; a failed login, Error
		// and Close call Progress with false instead.
		AMisc.Progress( true, true );
	}


	static void LoginGooglePlus()
	{
		_bInitGoogle = false;
	}
	
	
	static void SuccessGooglePlus( string strAccountName, string strAccessToken )
	{
		PlayerPrefs.SetInt("USERTYPE", 11);
		_intro.Connect();
	}
	
	
	static void FailedGooglePlus()
	{
		Debug.Log( "FailedGooglePlus" );
		
		// A pending init flag turns the first failure into a retry; LoginGooglePlus clears the
		// flag, so a second failure falls through to the reset.
		if( _bInitGoogle )
		{
			LoginGooglePlus();
		}
		else {
			SIntro.InitLoginData(false);
			AMisc.Progress(false, true);
		}
		
	}
	public static void ResponseGoogleLogin(int enumResult, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
	{
		Debug.Log("ResponseGoogleLogin");

		if( enumResult != (int)UnitDefine.ERROR_CODE.HSE_OK )
		{
			SIntro.InitLoginData(false);
			AMisc.Progress(false, true);
			return;
		}

		// Only the first length bytes are decoded for storage, but RequestLoginEx sends the whole
		// arrays using their full Length.
		string strID = Encoding.UTF8.GetString( _pLoginID, 0, _lenLoginID );
		string strToken = Encoding.UTF8.GetString( _pLoginToken, 0, _LenToken );
		
		// The user type comes from what Success or SuccessGooglePlus stored, so one of them must
		// run before this response arrives.
		LoginNet.E_USERTYPE userType = (LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE");		
		
		byte[] byteMarket = AMisc.StringToByte( string.Empty );
		byte gameKey = 29;
		
		PlayerPrefs.SetString("ID", strID);
		PlayerPrefs.SetString("TOKEN", strToken);
		
		BaseScene._loginNet._kProxy.RequestLoginEx( Defines.E_SERVICE.LOGIN, _pLoginID.Length, _pLoginID, _pLoginToken.Length, _pLoginToken, byteMarket.Length, byteMarket, (byte)userType, gameKey, 0);			
    }

	public static void ResponseAfricaLogin(int enumResult, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
	{
		if( enumResult != (int)UnitDefine.ERROR_CODE.HSE_OK )
		{
			SIntro.InitLoginData(false);
			AMisc.Progress(false, true);
			return;
		}

		string strID = Encoding.UTF8.GetString( _pLoginID, 0, _lenLoginID );
		string strToken = Encoding.UTF8.GetString( _pLoginToken, 0, _LenToken );
		
		LoginNet.E_USERTYPE userType = (LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE");		
		
		byte[] byteMarket = AMisc.StringToByte( string.Empty );
		byte gameKey = 29;
		
		PlayerPrefs.SetString("ID", strID);
		PlayerPrefs.SetString("TOKEN", strToken);
		PlayerPrefs.SetInt("USERTYPE", (int)userType);
		BaseScene._loginNet._kProxy.RequestLoginEx( Defines.E_SERVICE.LOGIN, _pLoginID.Length, _pLoginID, _pLoginToken.Length, _pLoginToken, byteMarket.Length, byteMarket, (byte)userType, gameKey, 0);			
	}

	public static void Error(string strError)
	{
		BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("AUTH_FAIL")) + "  " + strError, 3.0f );
		SIntro.InitLoginData(false);
						
		if( null != _webLogin )
		{
			_webLogin.Clear();
			_webLogin = null;
		}
		
		AMisc.Progress(false, true);
	}


	static void Close()
	{
		if( null != _webLogin )
		{
			_webLogin.Clear();
			_webLogin = null;
		}

		// Closing the page returns the intro to the login selection state rather than reporting a
		// failure.
		_intro.SetState(SIntro.E_STATE.S50_LOGIN);
		AMisc.Progress(false, true);
	}
	#endregion
}


public class Intro52LoginGuest
{
	static SIntro _intro;
	public static LoginNet _guestNet;

	public static void Visible(SIntro intro)
	{
		_intro = intro;

		string guestid = PlayerPrefs.GetString("ID_GUEST");
		string gueststr = PlayerPrefs.GetString("TOKEN_GUEST");

		// An empty stored guest ID means no guest account exists yet, so one is registered over a
		// separate "guest" socket; otherwise the saved guest is reused as user type 1.
		if( guestid.Length == 0 ) {
			string ip = SharedData.stAuthLine.GAMESERVER_ADDRESS;
			int port = SharedData.stAuthLine.GAMESERVER_PORT;
			BaseSock.eIPType eType = BaseSock.eIPType.IPv4;
			AMisc.GetHostIP( ref ip, ref eType );

			_guestNet = new LoginNet();
			_guestNet._socket = ClientSocketManager.Connect("guest",
				ip, port, eType,
				OnConnected, OnDisconnected, _guestNet.OnReceive);
		}
		else {
			if( null != _intro ) {
				PlayerPrefs.SetInt("USERTYPE", 1);
				_intro.Connect();				
			}
		}
	}

	public static void OnConnected(ClientSocket cs)
	{
		Debug2.Log("Guest.OnConnected");
		byte[] byteMarket = AMisc.StringToByte( "push" );
		// The request is sent only after the socket connects, because _kProxy needs a live
		// connection.
		_guestNet._kProxy.RequestRegisterGuest(Defines.E_SERVICE.LOGIN, byteMarket.Length, byteMarket, LoginNet.GetMarket());
	}

	public static void OnDisconnected(ClientSocket cs)
	{
		Debug2.Log("Guest.OnDisconnected");
	}


	public static void ResponseRegisterGuest(int enumResult, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
	{
		if( enumResult == (int)UnitDefine.ERROR_CODE.HSE_OK ) {
			// Unlike the Google path, the whole arrays are decoded as ASCII, with no length limit.
			string id = System.Text.ASCIIEncoding.ASCII.GetString(_pLoginID);
			string token = System.Text.ASCIIEncoding.ASCII.GetString(_pLoginToken);

			PlayerPrefs.SetString("ID_GUEST", id);
			PlayerPrefs.SetString("TOKEN_GUEST", token);
			PlayerPrefs.SetInt("USERTYPE", 1);
			if( null != _intro ) {				
				_intro.Connect();				
			}
		}
		else {
			SIntro.InitLoginData(false);	
			AMisc.Progress(false, true);
			BaseScene.Toast( "Failed - RegisterGuest", 3.0f );
		}
	}
}
