// Stand-in for the LINE game SDK's Android plugin (Java class com.linecorp.LGFCMM.AndroidPlugin): one local account, the friends a setting names, no store, no boards; answers through UnitySendMessage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace AndroidJava
{
	// Answers go to the GameObject named in _Line_Init, on the next frame, as "key=value&key=value"
	// with each value escaped by Uri.EscapeDataString:
	//   OnLineLogin       mid, accessToken, address, port, cdn, authType (1: a LINE account)
	//   OnLineProfile     mid, displayName, pictureUrl
	//   OnLineFriends     display, total, then mid and displayName once per friend of the page asked
	//   OnLineGameFriends as OnLineFriends, for the friends who play
	//   OnLinePurchase    result (paid or cancel), productID, orderID
	//   OnLineLogout      nothing (the account is logged out)
	// Settings, read at each call: LINE_MID (default "local"), LINE_GAMESERVER_ADDRESS (default
	// 127.0.0.1), LINE_GAMESERVER_PORT (default 9000), LINE_CDNSERVER_HTTP (default http://<address>:8080, where
	// the game server stand-in answers the game's web addresses),
	// LINE_FRIENDS (the account's friends, "mid:display name" joined by commas; default none).
	// A friend who plays is one whose mid the game server knows: LINE asks it (FriendsWhoPlay).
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

		// LINE_FRIENDS as pairs of mid and display name.
		static List<KeyValuePair<string, string>> Friends()
		{
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			foreach (string strFriend in Setting("LINE_FRIENDS", string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				int iColon = strFriend.IndexOf(':');
				if (0 < iColon)
					list.Add(new KeyValuePair<string, string>(strFriend.Substring(0, iColon), strFriend.Substring(iColon + 1)));
			}
			return list;
		}

		// The page of friends from iStart (the first is 1), at most iCount of them, as the answers carry it.
		static string FriendPage(List<KeyValuePair<string, string>> listFriend, int iStart, int iCount)
		{
			List<string> listPair = new List<string>();
			int iFirst = Math.Max(iStart, 1) - 1;
			int iShown = Math.Max(0, Math.Min(iCount, listFriend.Count - iFirst));
			listPair.AddRange(new string[] { "display", iShown.ToString(), "total", listFriend.Count.ToString() });
			for (int i = iFirst; i < iFirst + iShown; i++)
				listPair.AddRange(new string[] { "mid", listFriend[i].Key, "displayName", listFriend[i].Value });
			return Message(listPair.ToArray());
		}

		// The service and the one question LINE asks the game server: which of these mids it knows (a count, then
		// each mid with its length; the answer the same, with the mids it knows).
		const byte SERVICE_LINE = 0x4C;
		const ushort ASK_KNOWN_MIDS = 1;

		static List<KeyValuePair<string, string>> FriendsWhoPlay(List<KeyValuePair<string, string>> listFriend)
		{
			List<KeyValuePair<string, string>> listPlaying = new List<KeyValuePair<string, string>>();
			using (TcpClient client = new TcpClient())
			{
				client.ReceiveTimeout = 10000;
				client.Connect(Setting("LINE_GAMESERVER_ADDRESS", "127.0.0.1"), int.Parse(Setting("LINE_GAMESERVER_PORT", "9000")));
				MemoryStream body = new MemoryStream();
				BinaryWriter writer = new BinaryWriter(body);
				writer.Write(ASK_KNOWN_MIDS);
				writer.Write(listFriend.Count);
				foreach (KeyValuePair<string, string> friend in listFriend)
				{
					byte[] abyMid = Encoding.UTF8.GetBytes(friend.Key);
					writer.Write(abyMid.Length);
					writer.Write(abyMid);
				}
				BinaryWriter frame = new BinaryWriter(client.GetStream());
				frame.Write(SERVICE_LINE << 24 | (int)body.Length);
				frame.Write(body.ToArray());

				BinaryReader reader = new BinaryReader(client.GetStream());
				reader.ReadInt32();
				reader.ReadUInt16();
				HashSet<string> setKnown = new HashSet<string>();
				for (int i = reader.ReadInt32(); 0 < i; i--)
					setKnown.Add(Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32())));
				listPlaying.AddRange(listFriend.FindAll(friend => setKnown.Contains(friend.Key)));
			}
			return listPlaying;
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
			Debug.Log("LINE: logout of " + Mid);
			AccessToken = string.Empty;
			Answer("OnLineLogout", string.Empty);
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

		// iEnd is the page's size.
		static void _Line_GetMyFriends(int iStart, int iEnd)
		{
			Answer("OnLineFriends", FriendPage(Friends(), iStart, iEnd));
		}

		// The game server is asked off the game's thread; the answer comes on a later frame, as LINE's does.
		static void _Line_GetMyGameFriends(int iStart, int iEnd)
		{
			List<KeyValuePair<string, string>> listFriend = Friends();
			if (listFriend.Count == 0)
			{
				Answer("OnLineGameFriends", FriendPage(listFriend, iStart, iEnd));
				return;
			}
			Task.Run(() =>
			{
				List<KeyValuePair<string, string>> listPlaying;
				try
				{
					listPlaying = FriendsWhoPlay(listFriend);
				}
				catch (Exception e)
				{
					Debug.Log("LINE: the game server did not say which friends play (" + e.Message + "): none");
					listPlaying = new List<KeyValuePair<string, string>>();
				}
				Debug.Log("LINE: " + listPlaying.Count + " of " + listFriend.Count + " friends play");
				Answer("OnLineGameFriends", FriendPage(listPlaying, iStart, iEnd));
			});
		}

		// A message to a friend's LINE chat: nothing is sent from here.
		static void _Line_SendMessage(string strToChannelID, string strEventType, string strTemplateId, string strFriendID, string strMsgs)
		{
			Debug.Log("LINE: message " + strTemplateId + " to " + strFriendID + ": " + strMsgs);
		}

		// The boards are LINE's own pages: nothing to show here.
		static void _Line_ShowNotice()
		{
			Debug.Log("LINE: notice board shown");
		}

		static void _Line_GetNotice()
		{
			Debug.Log("LINE: notice board asked for: nothing new");
		}

		static void _Line_ShowBoard(string category)
		{
			Debug.Log("LINE: board " + category + " shown");
		}

		static void _Line_ShowBoardWithTermId(string category, string termid, string title)
		{
			Debug.Log("LINE: board " + category + " shown" + (string.IsNullOrEmpty(termid) ? string.Empty : ", term " + termid));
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
