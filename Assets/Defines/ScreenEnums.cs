// Enums and constants of namespace Defines used by the screens: shop, friends, schedule, match and login.
namespace Defines
{
	/// <summary>
	/// Nation ids with a flag image; the same numbers as the flag switch in AMiscGame.SetNation.
	/// </summary>
	public enum E_COUNTRY
	{
		KOREA = 1,
		JAPAN = 2,
		ENGLAND = 3,
		France = 4,
		SPAIN = 5,
		GERMANY = 6,
		AMERICA = 9,
		CHINA = 10,
		NETHERLANDS = 11,
		PORTUGAL = 13,
		NATION_KOREA = 1001,
		NATION_JAPAN = 1002,
	}

	/// <summary>
	/// Side index into the cup round arrays: index 0 is the left (home) team, 1 the right.
	/// </summary>
	public enum E_HomeAway
	{
		HOME = 0,
		AWAY = 1,
	}

	/// <summary>
	/// Store charge errors; 10, 12 and 26 are the Application codes named next to the cases.
	/// </summary>
	public enum ESB_RESULT
	{
		ERR_CHARGE_CURRENCY_ITEM_USERINFO_NOT_FOUND = 10,
		ERR_CHARGE_CURRENCY_ITEM_PURCHASE_POSSIBLE_PERIOD_EXPIRED = 12,
		ERR_CHARGE_CURRENCY_ITEM_RECEIPT,
		ERR_CHARGE_CURRENCY_ITEM_NOT_ENOUGH_LAST_COMMISION_INFO,
		ERR_CHARGE_CURRENCY_ITEM_TIMEOVER,
		ERR_CHARGE_CURRENCY_ITEM_SETTING_FAIL,
		ERR_CHARGE_CURRENCY_ITEM_GET_RECEIPT_FAIL = 26,
		ERR_CHARGE_CURRENCY_ITEM_GOOGLE_STORE_ERROR,
	}

	/// <summary>
	/// Shop tabs, 1 to 6 as the shop's item lists 1 to 6; 0 opens the tab screen.
	/// </summary>
	public enum CATEGORY_SHOP_TAB
	{
		PLAYER_CARD = 1,
		GOLDENBALL,
		ITEM,
		STADIUM,
		TICKET,
		GAMEMONEY,
	}

	/// <summary>
	/// Error codes of NotifyError; 0 is success.
	/// </summary>
	public enum RES_RESULT
	{
		USER_HACK = 1,
		USER_HACK2,
		DUPLICATED_TEAM_COLOR,
		USER_HACK3,
		USER_HACK4,
		DUPLICATED_DESIGNATION,
		REGULAR_CANT_MATCH,
		DUPLICATED_GEMS,
		INVALID_GEMS,
		ALREADY_EXIST_NICK,
	}

	public class Localize
	{
		/// <summary>
		/// Game text ids of the main menu labels.
		/// </summary>
		public enum StringId
		{
			STRING_HOME,
			STRING_SQUAD,
			STRING_SCHEDULE,
			STRING_LEAGUE,
			STRING_SHOP,
			STRING_CLUB_INFO,
			STRING_SETTINGS,
			STRING_TERMS,
			STRING_CORP_RULE,
			STRING_BACK,
		}
	}

	/// <summary>
	/// Currency of a shop item: 1 fp, 2 dp, 3 golden ball, 4 sp, as the currency icons are chosen.
	/// </summary>
	public enum CURRENCYTYPE
	{
		FP = 1,
		DP,
		GOLDENBALL,
		SP,
	}

	/// <summary>
	/// Message keys; the number in each name is the key.
	/// </summary>
	public enum MessengerKey
	{
		COMMENT10 = 10,
		COMMENT20 = 20,
		COMMENT22 = 22,
		COMMENT23 = 23,
		COMMENT36 = 36,
		COMMENT47 = 47,
		COMMENT501 = 501,
	}

	public enum E_UI_TAG
	{
		C_LR = 5,
		C_RR,
		C_DIMONCARD,
		C_CARD,
		C_CARDNOMR,
		MP2_LINEUP_CLOSE,
	}

	public enum UI_TAG
	{
		CHECK_ITEMINFO = 114,
		ONE_BUY,
		CONFIRM_BUY,
		CANCEL_BUY,
	}

	/// <summary>
	/// Platform friend requests; each is the SHome request that sends it.
	/// </summary>
	public enum E_PROTOCOL
	{
		CL_GET_FRIEND = (int)SHome.E_REQUEST.LISTFRIEND2,
		CL_ADD_FRIEND = (int)SHome.E_REQUEST.ADDPLATFORMFRIEND,
		CL_DEL_FRIEND = (int)SHome.E_REQUEST.DELPLATFORMFRIEND,
		CL_INVITE_TO_FRIEND = (int)SHome.E_REQUEST.INVITETOFRIEND,
		CL_FRIENDLY_LEAGUE = (int)SHome.E_REQUEST.FRIENDMATCH2,
		CL_SOCIAL_SERVE = (int)SHome.E_REQUEST.SENDPRESENTTOFRIEND,
	}

	/// <summary>
	/// Abnormal state of the account at game login; 0 is a normal login.
	/// </summary>
	public enum E_REUSE_STATE
	{
		NORMAL = 0,
		RECENT_WITHDRAWAL,
		REUSE_SUSPENSION,
		REUSE_WAITING_REL,
	}

	public enum E_MODE
	{
		NOT_USE,
	}

	public enum E_EVENT_DISPLAY
	{
		GACHA,
	}

	public enum E_BUTTON
	{
		SQUAD_CARD_FRONT = 13,
		SQUAD_CARD_BACK,
		SQUAD_PLAYER_NORMAL,
		SQUAD_PLAYER_SELECT,
	}

	/// <summary>
	/// Sale badge of a shop item, numbered as E_ITEM_STATUS; 0 is no sale.
	/// </summary>
	public enum CATEGORY_SHOP_ITEM_SALE
	{
		HOT = (int)E_ITEM_STATUS.HOT,
		NEW = (int)E_ITEM_STATUS.NEW,
		SALE = (int)E_ITEM_STATUS.SALE,
		TIME_ATTACK,
	}

	public enum CATEGORY_ITEM
	{
		REFUEL_CARDPOINT,
		STAMINA_RECOVERY,
	}

	/// <summary>
	/// 0 is not on sale; any positive sell type is on sale.
	/// </summary>
	public enum SHOP_SELL_TYPE
	{
		SELL_STOP = 0,
		SELL_START = 1,
	}

	public enum E_WHISTLE_TYPE
	{
		OFFSIDE,
	}

	/// <summary>
	/// SHome request codes used by the friend search popup.
	/// </summary>
	public static class E_SERVICE_HOME
	{
		public const int TEAM_USE_CHECK = (int)SHome.E_REQUEST.SEARCHFRIEND;
		public const int FRIEND_TEAM_SEARCH = (int)SHome.E_REQUEST.ADDFRIEND;
	}

	/// <summary>
	/// Cup round 1 is the final (2 teams); round n has 2^n teams.
	/// </summary>
	public enum E_CUPROUND
	{
		FINAL = 1,
	}

	public enum E_ABILITY
	{
		COUNT = (int)E_PLAYER_AB_TYPE.END,
	}

	/// <summary>
	/// Sign of a league table row's movement: up is positive, down negative.
	/// </summary>
	public enum E_LEAGUE_UPDOWN_TYPE
	{
		DOWN = -1,
		IGNORE = 0,
		UP = 1,
	}

	public enum eWEATHER
	{
		NIGHT = MPGame.WEATHER_NIGHT,
	}

	/// <summary>
	/// Index into the tutorial bits.
	/// </summary>
	public enum Tutorial
	{
		PREPARE_TO_RANKING,
	}

	/// <summary>
	/// Game login results; 0 is success.
	/// </summary>
	public enum E_LoginResult
	{
		NULL_CHARACTERINFO = 1,
	}

	public enum E_CAMERA_MODE
	{
		PLAYER,
	}
}
