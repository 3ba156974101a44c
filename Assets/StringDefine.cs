// Keys into the game's string tables (StringData) used by popups and lists.

/// <summary>
/// The number in each name is the key: GAMETEXT_n into dicGameText, NETWORK_n into dicNetworkMsg,
/// POPUP_MSG_KEY_n into dicPopupMsg.
/// </summary>
public static class StringDefine
{
	public const int GAMETEXT_26_TEAMNAME_POPUP_TITLE = 26;
	public const int GAMETEXT_27_FRIEND_ADD_POPUP_TITLE = 27;
	public const int GAMETEXT_29_TEAMNAME_POPUP_DESC = 29;
	public const int GAMETEXT_30_FRIEND_ADD_POPUP_DESC = 30;
	public const int GAMETEXT_31_BLACKLIST_ADD_POPUP_DESC = 31;
	public const int GAMETEXT_32_FRIEND_DEL_POPUP_DESC = 32;
	public const int GAMETEXT_33_BLACKLIST_DEL_POPUP_DESC = 33;
	public const int GAMETEXT_572_SAVE_TEXT = 572;
	public const int GAMETEXT_4000_ROOTING_POPUP_BODY = 4000;
	public const int GAMETEXT_4002_DEV_LINE_POPUP_BTN = 4002;
	public const int GAMETEXT_4003_END_GAME_POPUP_BTN = 4003;
	public const int NETWORK_21_HAVE_NEW_VERSION_POPUP_TITLE = 21;
	public const int NETWORK_22_HAVE_NEW_VERSION_POPUP_MSG = 22;
	public const int NETWORK_31_RECONNECT_POPUP_TITLE = 31;
	public const int NETWORK_32_RECONNECT_POPUP_MSG = 32;
	public const int NETWORK_41_INVALID_CONDITION_FOR_REQUEST = 41;
	public const int POPUP_MSG_KEY_200001 = 200001;
}

/// <summary>
/// Game text keys of the card release and trade lists.
/// </summary>
public static class GAMESTRINGDATA
{
	public const int STR_MEMBER_TRADE_MONEY = 0;
	public const int STR_MEMBER_RELEASE_DIALOG_CONTENTS = 1;
	public const int STR_MEMBER_RELEASE_CAUTION = 2;
	public const int STR_MEMBER_RELEASE_LINEUP = 3;
	public const int STR_TRADE_LINEUPNOT = 4;
}

public static class StaticTextData
{
	/// <summary>
	/// Game text keys of the schedule rows; the number in each name is the key.
	/// </summary>
	public static class E_STATICTEXT
	{
		public const int E_STATICTEXT_501 = 501;
		public const int E_STATICTEXT_502 = 502;
		public const int E_STATICTEXT_503 = 503;
		public const int E_STATICTEXT_504 = 504;
		public const int E_STATICTEXT_505 = 505;
		public const int E_STATICTEXT_506 = 506;
		public const int E_STATICTEXT_507 = 507;
	}
}
