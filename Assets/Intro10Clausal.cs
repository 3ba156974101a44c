/*
 * Shows a terms page in a web view once per install, using the PlayerPrefs key CLAUSAL as the
 * marker. With the key at 0, Visible posts the OS, game key and device fields to the configured
 * URL behind a progress indicator. Either the success or the error callback sets the key to 1,
 * moves the intro to the server check and closes the view. With the key already set, Visible goes
 * straight to the server check.
 */
using UnityEngine;
using System;
using System.Text;
public class Intro10Clausal
{
	static SIntro			_intro;
	static T3Webview		_webLogin;

	public		Intro10Clausal()
	{

	}

	public static void Visible( SIntro intro )
	{
		// Kept static so the static Success and Error callbacks can reach the intro.
		_intro = intro;

		int iConfirm = PlayerPrefs.GetInt("CLAUSAL", 0);
		if( 0 == iConfirm )
		{
			AMisc.Progress( true
			               , true, -1 );
	
			byte byGameKey = (byte)T3Lua.GetInt("GAME_KEY");
			string strUrl = T3Lua.GetString("URL_CLAUSAL");
			string strParam = string.Format(@"os={0}&gameKey={1}&deviceID={2}"
			                                , LoginNet.GetMarket()
			                                , byGameKey
			                                , "push");
			
			_webLogin = T3Webview.Instantiate( intro.gameObject );
			_webLogin._delegateSuccess = Success;
			_webLogin._delegateError = Error;
			_webLogin.LoadPost( strUrl, strParam );
			_webLogin.Visible( true );
			_webLogin.closeButtonEnable = false;
		}
		else
		{
			intro.SetState( SIntro.E_STATE.S20_CHECKSERVER );
		}
	}

	static void Success( UniWebViewMessage message ) 
	{
		PlayerPrefs.SetInt("CLAUSAL", 1);

		_intro.SetState( SIntro.E_STATE.S20_CHECKSERVER );
		Close();
	}

	static void Error(string strError) 
	{
		PlayerPrefs.SetInt("CLAUSAL", 1);

		_intro.SetState( SIntro.E_STATE.S20_CHECKSERVER );
		Close();
	}

	/// <summary>
	/// Clears and drops the web view only if one is held, then hides the progress indicator that
	/// Visible showed.
	/// </summary>
	static void Close()
	{
		if( null != _webLogin )
		{
			_webLogin.Clear();
			_webLogin = null;
		}
		AMisc.Progress( false
		               , true, -1 );
	}
}
