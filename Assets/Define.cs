// Constants of the shop's Japan store items, the Lua sheet column indices and the guest login result.

public class Define
{
	/// <summary>
	/// Item type 91, the golden ball items, which are bought through the store (LINE price).
	/// </summary>
	public const int CATEGORY_SUPPORT_JAPAN_CURRENCY = 91;
	/// <summary>
	/// Item type 35, the team-name item.
	/// </summary>
	public const int CATEGORY_CHANGER_TEAM_NAME = 35;
	/// <summary>
	/// Item type 83, the free roulette: the buy reply carries a store item's type, and LoginNet.ResponseBuyItem2
	/// reads type 83 as the roulette's (BUYITEMFREEROULETTE).
	/// </summary>
	public const int CATEGORY_GET_FREE_ROULETEE = 83;
	public const int JAPAN_ALLSTAR_ITEM = 1;
	public const int EVENT_ALLSTAR_JAPAN = 2;

	/// <summary>
	/// App store byte of a billing check: the market numbers of LoginNet.E_OS.
	/// </summary>
	public enum CATEGORY_BUY_TYPE
	{
		CASH_ANDROID_JAPAN = (int)LoginNet.E_OS.ANDROID,
		CASH_IOS_JAPAN = (int)LoginNet.E_OS.IOS,
	}

	/// <summary>
	/// Display type 11 marks a running event, as the other event display checks read it.
	/// </summary>
	public enum CATEGORY_EVENT_DISPLAY
	{
		ALLSTAR_JAPAN_GO = 11,
	}
}

public class Define_Lua
{
	/// <summary>
	/// Columns of the "Mission" sheet.
	/// </summary>
	public enum E_FCMMCOLUMN
	{
		USE_TYPE,
		QUEST_ID,
		OB_FLASH_INDEX,
		MISSION_CATE,
		REWARD_CURRENCY,
		REWARD_CONTENTS,
		ITEM_CODE,
	}

	/// <summary>
	/// Columns of the "Quest" sheet.
	/// </summary>
	public enum E_QUEST_COLUMN
	{
		USE_TYPE,
		GAME_TYPE,
		GAME_LEVEL,
		QUEST_ID,
		QUEST_DAY,
		QUEST_LEVEL,
		QUEST_STEP,
		QUEST_REWARD_TYPE,
		QUEST_REWARD_KEY,
		QUEST_REWARD_RANDOM_ID,
		QUEST_ICON_TYPE,
	}
}

public class UnitDefine
{
	public enum ERROR_CODE
	{
		HSE_OK = 0,
	}
}
