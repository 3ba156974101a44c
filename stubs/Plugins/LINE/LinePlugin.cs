// Stand-in for the LINE game SDK's Android plugin (Java class com.linecorp.LGFCMM.AndroidPlugin): one local account, no friends, no store; answers through UnitySendMessage.
using System;
using System.Globalization;
using UnityEngine;

namespace AndroidJava
{
	// Answers go to the GameObject named in _Line_Init, on the next frame, as "key=value&key=value"
	// with each value escaped by Uri.EscapeDataString:
	//   OnLineLogin       mid, accessToken, address, port, cdn, authType (1: a LINE account)
	//   OnLineProfile     mid, displayName, pictureUrl
	//   OnLineFriends     display, total (no friends: 0 and 0)
	//   OnLineGameFriends display, total (no friends: 0 and 0)
	//   OnLinePurchase    result (paid or cancel), productID, orderID
	// Settings, read at each login: LINE_MID (default "local"), LINE_GAMESERVER_ADDRESS (default
	// 127.0.0.1), LINE_GAMESERVER_PORT (default 9000), LINE_CDNSERVER_HTTP (default http://<address>:8080, where
	// the game server stand-in answers the game's web addresses).
	[AndroidJavaStandIn("com.linecorp.LGFCMM.AndroidPlugin")]
	public class LinePlugin
	{
		// Billing answers unpaid (cancel) unless a test sets this.
		public static bool PurchasePaid;

		// The token of the current login: a new one per login, empty when logged out.
		public static string AccessToken { get; private set; } = string.Empty;

		static string _strObjectName;
		static string _strLanguage;
		static string _strPushDeviceID = string.Empty;

		static string Setting(string strName, string strDefault)
		{
			string str = Environment.GetEnvironmentVariable(strName);
			return string.IsNullOrEmpty(str) ? strDefault : str;
		}

		static string Mid
		{
			get { return Setting("LINE_MID", "local"); }
		}

		static string Message(params string[] astrPairs)
		{
			string str = string.Empty;
			for (int i = 0; i + 1 < astrPairs.Length; i += 2)
				str += (i > 0 ? "&" : string.Empty) + astrPairs[i] + "=" + Uri.EscapeDataString(astrPairs[i + 1] ?? string.Empty);
			return str;
		}

		static void Answer(string strMethod, string strMessage)
		{
			if (string.IsNullOrEmpty(_strObjectName))
			{
				Debug.Log("LINE: " + strMethod + " not sent: _Line_Init named no object to answer");
				return;
			}
			AndroidJavaStandIn.UnitySendMessage(_strObjectName, strMethod, strMessage);
		}

		static void _Line_Init(string strClassName, string appId, string configKey, string gcmProjectNumber, int connectionTimeout, bool bWellcomeView, bool bLine)
		{
			_strObjectName = strClassName;
		}

		static void _Line_Login()
		{
			string strAddress = Setting("LINE_GAMESERVER_ADDRESS", "127.0.0.1");
			AccessToken = Guid.NewGuid().ToString("N");
			Answer("OnLineLogin", Message(
				"mid", Mid,
				"accessToken", AccessToken,
				"address", strAddress,
				"port", Setting("LINE_GAMESERVER_PORT", "9000"),
				"cdn", Setting("LINE_CDNSERVER_HTTP", "http://" + strAddress + ":8080"),
				"authType", "1"));
		}

		static void _Line_LoginWithoutView()
		{
			_Line_Login();
		}

		static void _Line_Logout(bool bLine)
		{
			AccessToken = string.Empty;
		}

		// The login finishes inside _Line_Login, so none is ever in progress.
		static bool _IsProcessLogin()
		{
			return false;
		}

		static void _Line_GetMyProfile()
		{
			Answer("OnLineProfile", Message("mid", Mid, "displayName", Mid, "pictureUrl", string.Empty));
		}

		static void _Line_GetMyFriends(int iStart, int iEnd)
		{
			Answer("OnLineFriends", Message("display", "0", "total", "0"));
		}

		static void _Line_GetMyGameFriends(int iStart, int iEnd)
		{
			Answer("OnLineGameFriends", Message("display", "0", "total", "0"));
		}

		static void _Line_SendMessage(string strToChannelID, string strEventType, string strTemplateId, string strFriendID, string strMsgs)
		{
			Debug.Log("LINE: no friend " + strFriendID + " to send " + strTemplateId + " to");
		}

		static void _Line_ShowNotice()
		{
			Debug.Log("LINE: no notice board here");
		}

		static void _Line_GetNotice()
		{
			Debug.Log("LINE: no notice board here");
		}

		static void _Line_ShowBoard(string category)
		{
			Debug.Log("LINE: no board here: " + category);
		}

		static void _Line_ShowBoardWithTermId(string category, string termid, string title)
		{
			Debug.Log("LINE: no board here: " + category + " " + termid);
		}

		static void _Line_InAppPurchase(string txid, string productID, string price, string orderID, string cpId, bool bDebug, string currency)
		{
			Answer("OnLinePurchase", Message("result", PurchasePaid ? "paid" : "cancel", "productID", productID, "orderID", orderID));
		}

		// The device's region and its currency; no store here, so every product is priced 0.
		static string _Line_Location()
		{
			return RegionInfo.CurrentRegion.TwoLetterISORegionName;
		}

		static string _Line_GetCurrency(string strProductID)
		{
			return RegionInfo.CurrentRegion.ISOCurrencySymbol;
		}

		static string _Line_Priceinfo(string productID, bool priceflag)
		{
			return "0";
		}

		static string _Line_GetLan()
		{
			return _strLanguage ?? CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		}

		static void _Line_SetLanguage(string strLanguage)
		{
			_strLanguage = strLanguage;
		}

		static string _Line_GetNameActivity()
		{
			return "com.unity3d.player.UnityPlayerActivity";
		}

		static string _Line_Phase()
		{
			return "real";
		}

		static void _Line_Popup(string strTitle, string strMessage, string strButton1)
		{
			Debug.Log("LINE popup: " + strTitle + ": " + strMessage + " [" + strButton1 + "]");
		}

		// Push registration gives this device a new id; nothing is ever pushed to it.
		static void _Line_RegisterPush()
		{
			_strPushDeviceID = Guid.NewGuid().ToString("N");
		}

		static void _Line_UnRegisterPush()
		{
			_strPushDeviceID = string.Empty;
		}

		static string _Line_GetPushDeviceID()
		{
			return _strPushDeviceID;
		}

		static void _Line_AggregateRequest()
		{
		}
	}
}
