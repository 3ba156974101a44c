/*
 * Opens a coupon web page when the popup starts, sending a POST with the stored user's id, token
 * and game key. A success message refreshes billing items and the letter-box count. Closing hides
 * progress, clears the view and removes this component.
 */
using UnityEngine;

public class WebCoupon : PopupScene
{
	T3Webview _webLogin;
	
    public override void Start()
	{
		string url = T3Lua.GetString("URL_COUPON");
		byte byGameKey = (byte)T3Lua.GetInt("GAME_KEY");
		
		byte byUsertype = (byte)PlayerPrefs.GetInt("USERTYPE", 0);
		string strID;
		string strToken;
		
		// The user type comes from PlayerPrefs with a default of 0; the guest type reads the guest
		// keys, and every other type reads the regular keys.
		switch ((LoginNet.E_USERTYPE)byUsertype)
		{
			case LoginNet.E_USERTYPE.GUEST:
			{
				strID = PlayerPrefs.GetString("ID_GUEST");
				strToken = PlayerPrefs.GetString("TOKEN_GUEST");
				break;
			}
			default:
			{
				strID = PlayerPrefs.GetString("ID");
				strToken = PlayerPrefs.GetString("TOKEN");
				break;
			}
		}
		
		// The id and token are URL-escaped, and the id is sent as both userID and uniqueKey;
		// deviceID is a fixed literal, and hp and mac are empty.
		string strParam = string.Format("os={0}&deviceID={1}&hp={2}&mac={3}&userID={4}&userType={5}&uniqueKey={6}&authToken={7}&gameKey={8}&service=coupon",
							LoginNet.GetOS(), "deviceid", string.Empty, string.Empty, System.Uri.EscapeDataString(strID), byUsertype, System.Uri.EscapeDataString(strID), System.Uri.EscapeDataString(strToken), byGameKey);
		
		
		_webLogin = T3Webview.Instantiate(gameObject);
		_webLogin._delegateSuccess = Success;
		_webLogin._delegateError = Error;
		_webLogin._delegateClose = Close;
		_webLogin.LoadPost(url, strParam);
		_webLogin.Visible(true);
	}
	
	void Success(UniWebViewMessage message)
	{
		BaseScene._loginNet._kProxyCache.RequestBillingItems(Defines.E_SERVICE.CACHE);
		BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
	}

	void Error(string strError)
	{
	}

	void Close()
	{
        AMisc.Progress(false, true);
		if(null != _webLogin)
		{
			_webLogin.Clear();
			_webLogin = null;
		}
		// Only this component is destroyed; the GameObject is left in place.
		Destroy(GetComponent<WebCoupon>());
	}
}
