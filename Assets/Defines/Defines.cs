/*
 * Holds the plain data classes that carry sheet rows and server records: service bytes,
 * achievement, mission and package rows, shop items, inventory slots, league and schedule rows.
 * Most classes only store fields. STItems does real work in its constructor: it splits the item
 * type into category and option, picks a shop type, parses the sell window and clears the sell
 * type when the current time is outside that window. It also reads SharedData.stAuthLine.currency,
 * so the auth data must be set before any STItems is built.
 */
using System;
using System.Collections.Generic;

namespace Defines
{
	/// <summary>
	/// Service codes are mutable static byte fields rather than constants, so they can't be used as
	/// case labels or attribute arguments, and any code can reassign them.
	/// </summary>
	public class E_SERVICE
	{
		public static byte MESSANGER	= 0x18;
		public static byte CACHE		= 0x2A;
		public static byte LOGIN		= 0x2B;
		public static byte MESSAGE		= 0x52;
	};

/// <summary>
/// Text of one achievement, keyed by the same iAchievementID as the STAchievementSheet row it
/// belongs to.
/// </summary>
public class STAchievementStringSheet
{
	public int iAchievementID;
	public string strAchievementTitle;
	public string strAchievementDescription;
}

public class STAchievementSheet
{
	public int iIndex;
	public int iAchievementID;
	public int iAchievementIcon;
	public int iCategory;
	public int iCurrencyType;
	public int iCurrencyValue;
	public int iItemID;
	public int iUseType;
	public E_GAMESTYPE eGameType;
	/// <summary>
	/// No constructor sets this reference, so it stays null until a caller attaches the matching
	/// text row.
	/// </summary>
	public STAchievementStringSheet stAchievementStringSheet;
}

/// <summary>
/// One mission row; eRewardType says how to read iReward, and E_QUEST_REWARD.FP is the same value
/// as FUND (0).
/// </summary>
public class STMissionSheet
{
	public int iIndex;
	public int iMissionID;
	public int iMissionDay;
	public int iMissionLevel;
	public int iMissionLevelStep;
	public E_GAMESTYPE eGameType;
	public int iGameLevel;
	public string strTitle;
	public string strDesc;
	public string strDesc2;
	public E_QUEST_REWARD eRewardType;
	public int iReward;
	public int iIconType;
};

public class STPackageItemSheet
{
	public int iIDNumber;				// Sript Index
	public int iPackageID;				// packageId
	public int iPackageType;			// Package Type
	public int iItemID;					// ItemId
	public int iProbability;			// 보상 확률
};

/// <summary>
/// Holds one fusion rate entry; the constructor copies its four arguments in order with no checks.
/// </summary>
public class STFusionRateCard
{
	public int _iPotenRate;
	public int _iTargetEnchant;
	public int _iCurrentEnchant;
	public int _iEnchantRate;
	
	public STFusionRateCard(int iPotenRate, int iTargetEnchant, int iCurrentEnchant, int iEnchantRate)
	{
		_iPotenRate = iPotenRate;
		_iTargetEnchant = iTargetEnchant;
		_iCurrentEnchant = iCurrentEnchant;
		_iEnchantRate = iEnchantRate;
	}
}

/// <summary>
/// One shop item. The public constructor derives shop type, sell dates and the effective sell type
/// from raw sheet values.
/// </summary>
public class STItems
{
	/// <summary>
	/// Set only by the category switch in the constructor; it is never passed in directly.
	/// </summary>
	public E_ITEMTYPE _eShopType;
	public int _iItemType;
	public int _iItemCategory;
	public int _iItemCategoryOption;
	public int _iItemID;
	public int _iShopIndex;
	public string _strItemName;
	public string _strItemDescription;
	public string _strItemDescription2;
	public int _iUseType;
	public int _iSellType;
	public int _iCurrencyType;
	/// <summary>
	/// Prices are kept as strings, as are the JPY and USD values, so no numeric conversion happens
	/// here.
	/// </summary>
	public string _strCurrencyValue;
	public string _strCurrencyMark;
	public int _iResImageID;
	public int _iItemCount;
	public int _iItemLevel;
	public int _iBonusFPoint;
	public int _iBonusDPoint;
	public int _iItemParam1;
	public int _iItemParam2;
	public int _iItemParam3;
	public int _iItemParam4;
	public int _iBonusItemID;
	public string _strPurchaseID_ios;
	public string _strPurchaseID_android;
	public string _strPurchaseID_naver;
	public DateTime _timeSellStart;
	public DateTime _timeSellFinish;
	public int _iSaleType;
	public int _iSaleTypeSheet;
	public DateTime _timeSaleStart;
	public DateTime _timeSaleFinish;
	public int _iPriorityItemID;
	public string _strCurrencyValueJPY;
	public string _strCurrencyValueUSD;

	/// <summary>
	/// Being private, this constructor can be called only from inside STItems, so other code must
	/// go through the full constructor that parses dates.
	/// </summary>
	private STItems()
	{
	}
	
	/// <summary>
	/// Both date strings must be non-null and at least 19 characters long, or Substring throws
	/// before the object is finished.
	/// </summary>
	public STItems(int iItemType, int iItemID, int iShopIndex, string strItemName, string strItemDescription, string strItemDescription2, int iUseType, int iSellType, int iCurrencyType, string strCurrencyValue, int iResImageID, int iItemCount,
					int iItemLevel, int iBonusFPoint, int iBonusDPoint, int iItemParam1, int iItemParam2, int iItemParam3, int iItemParam4, int iBonusItemID,
					string strPurchaseID_ios, string strPurchaseID_android, string strPurchaseID_naver, string strSellStartDate, string strSellFinishDate, int iSaleType,
					string strCurrencyValueJPY, string strCurrencyValueUSD)
	{
		_iItemType = iItemType;

		// The item type carries two decimal digits: tens are the category and units the option.
		// For example 92 gives category 9, option 2, which is GAMEMONEY.
		_iItemCategory = iItemType / 10;
		_iItemCategoryOption = iItemType % 10;

		// Category 1 (item types 10-19) gives PLAYERCARD. For example, item type 35 gives category
		// 3 and falls to default, so it becomes ITEM. Any type of 100 or more gives a category of
		// 10 or more and also becomes ITEM.
		switch(_iItemCategory)
		{
		case 1:
			{
				_eShopType = E_ITEMTYPE.PLAYERCARD;
				break;
			}
		case 9:
			{
				// When category 9 has an option other than 1-3, _eShopType is left at its default
				// enum value.
				switch(_iItemCategoryOption)
				{
				case 1:
					{
						_eShopType = E_ITEMTYPE.GOLDENBALL;
						break;
					}
				case 2:
					{
						_eShopType = E_ITEMTYPE.GAMEMONEY;
						break;
					}
				case 3:
					{
						_eShopType = E_ITEMTYPE.TICKET;
						break;
					}
				}
				break;
			}
		default:
			{
				_eShopType = E_ITEMTYPE.ITEM;
				break;
			}
		}

		_iItemID = iItemID;
		_iShopIndex = iShopIndex;
		_strItemName = strItemName;
		_strItemDescription = strItemDescription;
		_strItemDescription2 = strItemDescription2;
		_iUseType = iUseType;
		_iSellType = iSellType;

		// Logs the sell type for item 34028 only and changes no field.
		if(_iItemID == 34028)
		{
			Debug2.Log("DefineData2 iSellType _iSellType: " + _iSellType + " iSellType : " + iSellType);
		}

		_iCurrencyType = iCurrencyType;
		_strCurrencyValue = strCurrencyValue;
		// The currency mark comes from the shared auth data at construction time, not from the
		// sheet.
		_strCurrencyMark = SharedData.stAuthLine.currency;
		_iResImageID = iResImageID;
		_iItemCount = iItemCount;
		_iItemLevel = iItemLevel;
		_iBonusFPoint = iBonusFPoint;
		_iBonusDPoint = iBonusDPoint;
		_iItemParam1 = iItemParam1;
		_iItemParam2 = iItemParam2;
		_iItemParam3 = iItemParam3;
		_iItemParam4 = iItemParam4;
		_iBonusItemID = iBonusItemID;
		_strPurchaseID_ios = strPurchaseID_ios;
		_strPurchaseID_android = strPurchaseID_android;
		_strPurchaseID_naver = strPurchaseID_naver;
		_iSaleType = iSaleType;
		// Sale timing starts empty here and is filled in separately.
		_iSaleTypeSheet = 0;
		_timeSaleStart = new DateTime();
		_timeSaleFinish = new DateTime();
		_strCurrencyValueJPY = strCurrencyValueJPY;
		_strCurrencyValueUSD = strCurrencyValueUSD;

		// Sell dates are expected as "yyyy.MM.dd HH:mm:ss" with fixed positions: the date is in
		// characters 0-9 and the time in characters 11-18. Shorter strings throw.
		string[] dateSell = strSellStartDate.Substring(0, 10).Split(new Char[] {'.'});
		string[] timeSell = strSellStartDate.Substring(11, 8).Split(new Char[] {':'});

		// Parts are parsed as Int16, so a part outside the Int16 range throws.
		int iYear = Int16.Parse(dateSell[0]);
		int iMonth = Int16.Parse(dateSell[1]);
		int iDay = Int16.Parse(dateSell[2]);
		int iHour = Int16.Parse(timeSell[0]);
		int iMinute = Int16.Parse(timeSell[1]);
		int iSeconds = Int16.Parse(timeSell[2]);
		
		// Minutes and seconds of 60 or more are clamped to 59 so the DateTime constructor accepts
		// them. Out-of-range months, days or hours still throw.
		if(iMinute >= 60)	iMinute = 59;
		if(iSeconds >= 60)	iSeconds = 59;
		
		// The DateTime is built with an unspecified kind, so the later tick comparison against
		// DateTime.Now treats the sheet time as local time.
		_timeSellStart = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSeconds);

		string[] dateSell2 = strSellFinishDate.Substring(0, 10).Split(new Char[] {'.'});
		string[] timeSell2 = strSellFinishDate.Substring(11, 8).Split(new Char[] {':'});

		int iYear2 = Int16.Parse(dateSell2[0]);
		int iMonth2 = Int16.Parse(dateSell2[1]);
		int iDay2 = Int16.Parse(dateSell2[2]);
		int iHour2 = Int16.Parse(timeSell2[0]);
		int iMinute2 = Int16.Parse(timeSell2[1]);
		int iSeconds2 = Int16.Parse(timeSell2[2]);
		
		if(iMinute2 >= 60)	iMinute2 = 59;
		if(iSeconds2 >= 60) iSeconds2 = 59;

		_timeSellFinish = new DateTime(iYear2, iMonth2, iDay2, iHour2, iMinute2, iSeconds2);

		// An item outside its sell window is switched to sell type 0, judged against the local
		// clock at the moment the object is built. It is not re-checked afterwards.
		if(_iSellType != 0)
		{
			// Both ends of the window count as on sale: when the start equals now, or the finish
			// equals now, the sell type is kept. Only a start later than now or a finish earlier
			// than now clears it.
			if((_timeSellStart.Ticks > DateTime.Now.Ticks) || (DateTime.Now.Ticks > _timeSellFinish.Ticks))
			{
				_iSellType = 0;
			}
		}

		// Starts at 0; the constructor takes no parameter for it.
		_iPriorityItemID = 0;
	}
}

/// <summary>
/// One inventory slot as the server sends it. The constructor copies each argument into the field
/// of the same name.
/// </summary>
public class STInven
{
    public short sInvenSlotID;
    public int iItemID;
    public short sItemType;
    public short sItemCount;
    public int iInvenRegDate;
    public byte byIsuse;
    public short sItemUseDay;
    public int iItemUseStartDate;
    public int iItemUseEndDate;
    public int iParam1Value;
    public int iParam2Value;
    public int iParam3Value;
    public int iParam4Value;
    /// <summary>
    /// Returns iItemID under a second name; there is no separate store id field.
    /// </summary>
    public int iStoreItemID { get { return iItemID; } }
	
	public STInven(
		short sInvenSlotID
		,int iItemID
		,short sItemType
		,short sItemCount
		,int iInvenRegDate
		,byte byIsuse
		,short sItemUseDay
		,int iItemUseStartDate
		,int iItemUseEndDate
		,int iParam1Value
		,int iParam2Value
		,int iParam3Value
		,int iParam4Value
	)
	{
		this.sInvenSlotID = sInvenSlotID;
		this.iItemID = iItemID;
		this.sItemType = sItemType;
		this.sItemCount = sItemCount;
		this.iInvenRegDate = iInvenRegDate;
		this.byIsuse = byIsuse;
		this.sItemUseDay = sItemUseDay;
		this.iItemUseStartDate = iItemUseStartDate;
		this.iItemUseEndDate = iItemUseEndDate;
		this.iParam1Value = iParam1Value;
		this.iParam2Value = iParam2Value;
		this.iParam3Value = iParam3Value;
		this.iParam4Value = iParam4Value;
	}
};

/// <summary>
/// A grouped view of inventory entries. _listInven is null until a caller assigns a list, and
/// _bSelect starts false.
/// </summary>
public class STItemGroupList
{
	public int _iIndex;
	public int _iParam1Value;
	public int _iParam2Value;
	public int _iParam3Value;
	public List<STInven> _listInven;
	public int _iItemCount;
	public int _iItemType;
	public string _strItemName;
	public string _strDescription;
	public int _iResImageID;
	public bool _bSelect;
	public string _strGameObjectName;
}

/// <summary>
/// The four uniform values are mapped by position: the first goes to HP, then HG, AP and AG.
/// Callers must pass them in that order.
/// </summary>
public class STUniformInfo
{
	public int iItemID;
	public int iUniformHP;
	public int iUniformHG;
	public int iUniformAP;
	public int iUniformAG;
	
	public STUniformInfo(int iItemID, int iUniform1, int iUniform2, int iUniform3, int iUniform4)
	{
		this.iItemID = iItemID;
		this.iUniformHP = iUniform1;
		this.iUniformHG = iUniform2;
		this.iUniformAP = iUniform3;
		this.iUniformAG = iUniform4;
	}
};

/// <summary>
/// One team row of a league table. sGames through sPts are shorts, so each count is limited to
/// 32767.
/// </summary>
public class STLeagueTable
{
	public uint		uiTeamID;
	public int		iUserNumber;
	public string	strTeamName;
	public E_GAMESTYPE eGamesType;
	public short	sGames;
	public short	sWin;
	public short	sDraw;
	public short	sLose;
	public short	sGoals;
	public short	sConc;
	public short	sGD;
	public short	sPts;
	public int		iEmblem;
	public int		iRank;
	public int		iUpDown;
	public int		iBJ;		//G4만

	/// <summary>
	/// Name and ID start empty so a table row can be shown before server data arrives.
	/// </summary>
	public STLeagueTable()
	{
		// Empty rather than null, so the name can be shown or concatenated before server data
		// fills it.
		strTeamName = string.Empty;
		iUserNumber = 0;
		uiTeamID = 0;
	}
};

/// <summary>
/// One promotion entry. iPromotionID is a byte, so it holds 0 to 255, and the three strings start
/// empty rather than null.
/// </summary>
public class STLineEvent
{
	public int iLanguageID;
	public byte iPromotionID;
	public string strPromotionTitle = string.Empty;
	public string strPromotionImgUrl = string.Empty;
	public string strPromotionUrl = string.Empty;
}

/// <summary>
/// One league result of the user's team. The counts are shorts, and eGameType with iGameLevel
/// identify the league.
/// </summary>
public class STLeagueResult
{
	public int		iGameID;
	public E_GAMESTYPE eGameType;
	public int		iGameLevel;
	public short	sRank;
	public short	sMatchCount;
	public short	sWinCount;
	public short	sLoseCount;
	public short	sDrawCount;
	public short	sGSCount;
	public short	sGPCount;
	public short	sPoint;
}

/// <summary>
/// One fixture. time and timeReal are separate T3Time values, and timeReal keeps the time the user
/// picked for display.
/// </summary>
public class STSchedule
{
	public int					iGameID;
	public int					iScheduleID;		//구분용
	public long					lTime;
	public T3Time				time;
	public T3Time				timeReal;			//유저가 선택한 시간 보여주기
	public E_GAMESTYPE			eGameType;
	public int					iGameLevel;
	public int					iGameNode;
	public ushort				usRound;
	public E_HOMEAWAY			eHomeAway;

	/// <summary>
	/// Opponent fields; uiTeamID and iUserNumber are not set by the constructor and start at 0.
	/// </summary>
	public string				strTeamName;
	public uint					uiTeamID;
	public int					iUserNumber;
	public int					iEmblem;
	
	/// <summary>
	/// Defaults to E_RESULT.NONE (0) until a result is stored, and the goal bytes default to 0.
	/// </summary>
	public E_RESULT				eResult;
	public byte					byGoal1;
	public byte					byGoal2;
	public byte					byGoalPS1;
	public byte					byGoalPS2;
	
	public E_REWARD_ICON		eReward;			//광고 / 보상 버튼
	public int					iBJ;				//출전 명단 발표되나(bJudge)

	/// <summary>
	/// The reward button starts hidden until a result sets it.
	/// </summary>
	public STSchedule()
	{
		iGameID = 0;
		// HIDE is 1. Without this line the field would default to 0, which is SHOW (and NONE), and
		// the reward button would appear.
		eReward = E_REWARD_ICON.HIDE;
	}
};

/// <summary>
/// Player pack entry. Nation and emblem are shorts, apart from the int-based E_NATION values.
/// </summary>
public class STPlayerPack
{
	public int _iIndex;
	public short _sNation;
	public short _sEmblem;
}
}
