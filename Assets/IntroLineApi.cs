using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The receiver of the LINE plugin. Created by the intro in S04_LOGIN_WEB_LINE, it inits the
/// plugin with its own object's name, asks for login and stays for the whole run, because every
/// later LINE answer comes to that name: the plugin calls its On* methods with one string of
/// "key=value" pairs joined by '&', each value escaped as a URI data string.
///   OnLineLogin       mid, accessToken, address, port, cdn, authType (1 LINE, 0 guest)
///   OnLineProfile     mid, displayName, pictureUrl
///   OnLineFriends     display, total, then mid, displayName, pictureUrl once per friend
///   OnLineGameFriends as OnLineFriends
///   OnLinePurchase    result ("paid" or anything else for unpaid), productID, orderID
///   OnLineLogout      nothing
/// A login fills SharedData.stAuthLine and, in the intro, moves it on to S05_EFFECT; the profile
/// and friend answers go to the open friend panel, the purchase answer to the shop; a logout takes the game
/// back to the intro, whose login starts again.
/// </summary>
public class IntroLineApi : MonoBehaviour
{
	const string APP_ID = "LGFCMM";
	const int CONNECTION_TIMEOUT = 30;
	const float LOGIN_RETRY_TIME = 3f;

	static IntroLineApi _this;

	public static IntroLineApi Instantiate()
	{
		if (!_this)
		{
			GameObject go = new GameObject("IntroLineApi");
			DontDestroyOnLoad(go);
			_this = go.AddComponent<IntroLineApi>();
			T3LinePlugin.Init(go.name, APP_ID, string.Empty, string.Empty, CONNECTION_TIMEOUT, false, true);
		}
		_this.Login();
		return _this;
	}

	void Login()
	{
		T3LinePlugin.Login();
	}

	public void OnLineLogin(string strMessage)
	{
		List<KeyValuePair<string, string>> listPair = Parse(strMessage);
		string strMid = Get(listPair, "mid");
		string strToken = Get(listPair, "accessToken");
		int iPort;
		if (string.IsNullOrEmpty(strMid) || string.IsNullOrEmpty(strToken) || !int.TryParse(Get(listPair, "port"), out iPort))
		{
			// The login is asked again a little later; the intro waits in its LINE state.
			Invoke("Login", LOGIN_RETRY_TIME);
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("AUTH_FAIL")), LOGIN_RETRY_TIME);
			return;
		}

		Defines.STAUTHLINE stAuth = SharedData.stAuthLine;
		stAuth.mid = strMid;
		stAuth.accessToken = strToken;
		stAuth.GAMESERVER_ADDRESS = Get(listPair, "address");
		stAuth.GAMESERVER_PORT = iPort;
		stAuth.CDNSERVER_HTTP = Get(listPair, "cdn");
		// Without a CDN from LINE the game falls back to its own addresses (URL_CDN, LOGIN_IP).
		stAuth.iUseLineCDN = string.IsNullOrEmpty(stAuth.CDNSERVER_HTTP) ? 0 : 1;
		stAuth.eAuthType = ("1" == Get(listPair, "authType")) ? Defines.E_AUTH_TYPE.LINE : Defines.E_AUTH_TYPE.GUEST;
		stAuth.bAuthIsLine = (Defines.E_AUTH_TYPE.LINE == stAuth.eAuthType);
		// The login screen signs in with the account and its token (SIntroLine.Update, SRoot.OnConnected).
		PlayerPrefs.SetString("ID", strMid);
		PlayerPrefs.SetString("TOKEN", strToken);

		// A login asked again later (resume, error popup) only refreshes the data.
		if (null != SIntro._this && SIntro.E_STATE.S04_LOGIN_WEB_LINE == SIntro._eState)
			SIntro._this.SetState(SIntro.E_STATE.S05_EFFECT);
	}

	public void OnLineProfile(string strMessage)
	{
		if (null == HomeFriendsLinePenel._this)
			return;

		List<Defines.STLineFriend> listFriend = GetFriends(Parse(strMessage));
		HomeFriendsLinePenel._this.ResponseLineMyProfile(0 < listFriend.Count ? listFriend[0] : null);
	}

	public void OnLineFriends(string strMessage)
	{
		if (null == HomeFriendsLinePenel._this)
			return;

		List<KeyValuePair<string, string>> listPair = Parse(strMessage);
		HomeFriendsLinePenel._this.ResponseLineFriend(GetFriends(listPair), GetInt(listPair, "display"), GetInt(listPair, "total"));
	}

	public void OnLineGameFriends(string strMessage)
	{
		if (null == HomeFriendsLinePenel._this)
			return;

		List<KeyValuePair<string, string>> listPair = Parse(strMessage);
		HomeFriendsLinePenel._this.ResponseLineGameFriend(GetFriends(listPair), GetInt(listPair, "display"), GetInt(listPair, "total"));
	}

	/// <summary>
	/// A paid purchase is charged to the server through the shop; any other answer tells the shop
	/// that the purchase of the matching store item failed.
	/// </summary>
	public void OnLinePurchase(string strMessage)
	{
		if (null == SShop._this)
			return;

		List<KeyValuePair<string, string>> listPair = Parse(strMessage);
		string strProductID = Get(listPair, "productID");
		if ("paid" == Get(listPair, "result"))
		{
			byte[] abyProductID = AMisc.StringToByte(strProductID);
			byte[] abyOrderID = AMisc.StringToByte(Get(listPair, "orderID"));
			SShop._this.RequestBillingCharge(abyProductID.Length, abyProductID, (byte)Define.CATEGORY_BUY_TYPE.CASH_ANDROID_JAPAN, abyOrderID.Length, abyOrderID);
		}
		else
		{
			// The loading the billing check showed ends with the store's answer; the failure popup
			// closes through the main menu, which waits while loading runs.
			AMisc.Progress(false, true, -1);
			Defines.STItems stItem = SharedData.listItems.Find(row => row._strPurchaseID_android == strProductID);
			SShop._this.ResponseBillingPurchasingFailded(null != stItem ? stItem._iItemID : 0);
		}
	}

	/// <summary>
	/// Cleared as a logout clears the stored login (CustomCenter's), then back to the intro; a logout the
	/// intro itself asked for leaves it where it is.
	/// </summary>
	public void OnLineLogout(string strMessage)
	{
		if (null != SIntro._this)
			return;

		SIntro.InitLoginData();
		SIntro.GoIntro();
	}

	static List<KeyValuePair<string, string>> Parse(string strMessage)
	{
		List<KeyValuePair<string, string>> listPair = new List<KeyValuePair<string, string>>();
		if (string.IsNullOrEmpty(strMessage))
			return listPair;

		string[] astrPair = strMessage.Split('&');
		for (int i = 0; i < astrPair.Length; i++)
		{
			int iEqual = astrPair[i].IndexOf('=');
			if (0 < iEqual)
				listPair.Add(new KeyValuePair<string, string>(astrPair[i].Substring(0, iEqual), Uri.UnescapeDataString(astrPair[i].Substring(iEqual + 1))));
		}
		return listPair;
	}

	static string Get(List<KeyValuePair<string, string>> listPair, string strKey)
	{
		for (int i = 0; i < listPair.Count; i++)
		{
			if (listPair[i].Key == strKey)
				return listPair[i].Value;
		}
		return string.Empty;
	}

	static int GetInt(List<KeyValuePair<string, string>> listPair, string strKey)
	{
		int iValue;
		return int.TryParse(Get(listPair, strKey), out iValue) ? iValue : 0;
	}

	/// <summary>
	/// Each "mid" starts a new entry; the name and picture after it belong to that entry.
	/// </summary>
	static List<Defines.STLineFriend> GetFriends(List<KeyValuePair<string, string>> listPair)
	{
		List<Defines.STLineFriend> listFriend = new List<Defines.STLineFriend>();
		Defines.STLineFriend stFriend = null;
		for (int i = 0; i < listPair.Count; i++)
		{
			switch (listPair[i].Key)
			{
			case "mid":
				stFriend = new Defines.STLineFriend();
				stFriend.strMid = listPair[i].Value;
				listFriend.Add(stFriend);
				break;
			case "displayName":
				if (null != stFriend)
					stFriend.strDisplayName = listPair[i].Value;
				break;
			case "pictureUrl":
				if (null != stFriend)
					stFriend.strPictureUrl = listPair[i].Value;
				break;
			}
		}
		return listFriend;
	}
}
