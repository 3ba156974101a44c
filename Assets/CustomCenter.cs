/*
 * Opens the customer-center web page as a popup. It builds a form body from the saved login, POSTs
 * it into a web view and reacts to the page's callbacks. Start must call WebCustomCenter first,
 * because that call creates the view that Start then shows. A success message ends by
 * disconnecting every socket and returning to the intro, after any key-specific reset. An error
 * also returns to the intro, and closing tears the view down and removes this component.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomCenter : PopupScene 
{
	T3Webview _webLogin;
	
	//----------
	public override void Start()
	{
		WebCustomCenter();
		_webLogin.Visible(true);
	}
	
	void WebCustomCenter()
	{
		string strUrl = T3Lua.GetString("URL_CUSTOMERCENTER");
		
		byte gameKey = (byte)T3Lua.GetInt("GAME_KEY");
		
		string strID = string.Empty;
		string strAuthToken = string.Empty;
		// Guests keep their ID and token under separate preference keys, so the saved user type
		// picks which pair is posted.
		if(LoginNet.E_USERTYPE.GUEST == (LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE"))
		{
			strID = PlayerPrefs.GetString("ID_GUEST");
			strAuthToken = PlayerPrefs.GetString("TOKEN_GUEST");
		}
		else
		{
			strID = PlayerPrefs.GetString("ID");
			strAuthToken = PlayerPrefs.GetString("TOKEN");
		}
		// ID and token are percent-escaped because they go into a form body; the user type is sent
		// as its numeric value.
		string strPost = string.Format("gameKey={0}&userType={1}&userID={2}&os={3}&authToken={4}",
										gameKey,
										(byte)((LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE")),
										System.Uri.EscapeDataString(strID),
										LoginNet.GetMarket(),
										System.Uri.EscapeDataString(strAuthToken));
										
		_webLogin = T3Webview.Instantiate(this.gameObject);
		_webLogin._delegateSuccess = Success;
		_webLogin._delegateError = Error;
		_webLogin._delegateClose = Close;
		_webLogin._delegateLoadComplete = LoadComplete;
		_webLogin.LoadPost(strUrl, strPost);
	}
	
	void Success(UniWebViewMessage message)
	{
		if(message.args.ContainsKey("withdrawauth"))
		{
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("CUSTOMCENTER", 1)));
			SIntro.InitLoginData();
		}
		else if (message.args.ContainsKey("logoutInfo"))
		{
			// Sends an empty push-token payload before the login data is reset.
			byte[] byteUTF8 = AMisc.StringToByte(string.Empty);
			BaseScene._loginNet._kProxyCache.RequestPushTokenInfo(
				Defines.E_SERVICE.CACHE, byteUTF8.Length, byteUTF8,
				(byte)Application.systemLanguage);
				
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("CUSTOMCENTER", 2)));
			SIntro.InitLoginData();
		}
		else if(message.args.ContainsKey("transferInfo"))
		{
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("CUSTOMCENTER", 3)));
			SIntro.InitLoginData(true);
		}
		
		foreach(KeyValuePair<string, string> item in message.args)
		{
			Debug.Log(item.Key + "   " + item.Value);
		}
		// Runs for every success message, including one that carries none of the three keys above.
		AMisc.Progress(true);
		ClientSocketManager.DisconnectAll();
		SIntro.GoIntro();
	}
	
	void Error(string strError)
	{
		SIntro.GoIntro();
		SIntro.InitLoginData();
	}
	
	void Close()
	{
		if(true == (null != _webLogin))
		{
			_webLogin.Clear();
			_webLogin = null;
		}
		// Destroy(this) removes only this component, not its GameObject.
		Destroy(this);
		AMisc.Progress(false);	
	}
	
	void LoadComplete(string strUrl)
	{
	}
}
