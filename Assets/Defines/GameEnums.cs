/*
 * Shared enumerations for match results and types, in-match notification codes, login commands and
 * statuses, player positions and abilities, missions, rewards, lineups and store items. Several
 * pin their underlying type to byte or int and give explicit values, so those numbers stay fixed
 * wherever they are exchanged or stored. Others rely on implicit numbering, where inserting a
 * member shifts every later value. Some members are aliases that share a value with an earlier
 * member.
 */
using UnityEngine;

namespace Defines
{
	/// <summary>
	/// Byte-backed, with values running from 0 to 5 in order.
	/// </summary>
	public enum E_RESULT : byte
	{
		NONE		= 0,
		RESULT 			,
		PLAY			,
		READY			,
		UNEARNEDWIN		,
		RESULT_EXTRA	,
		/// <summary>
		/// BYE equals UNEARNEDWIN (4) and PK equals RESULT_EXTRA (5), so a switch cannot list an
		/// alias and its target as separate cases.
		/// </summary>
		BYE = UNEARNEDWIN, PK = RESULT_EXTRA,
	}

	/// <summary>
	/// NONE comes last with value 7 rather than 0, so default(E_MATCHTYPE) is RESULT.
	/// </summary>
	public enum E_MATCHTYPE : int
	{
		RESULT			= 0,
		READY			,
		PLAY			,
		INFO			,
		REPLAY			,
		PLAY_TIMESPENT	,
		TESTPLAY		,
		NONE			,
	}

	public enum eGSIM_NOTI : int
	{
		/// <summary>
		/// Starting at -1 makes TEAM_2_SCORE 0, and later members count up from there: CHECK_INJURE
		/// is 46 and TEAM_SUBWAIT is 49.
		/// </summary>
		NONE = -1,
		TEAM_2_SCORE,
		HP,
		SHOOT_SHOOT_ON_TARGET,
		TACKLE,
		SCORE,
		SHOOT_ON_TARGET,
		ASSIST,
		PASS_TRY_SUC,
		INTERCEPT,
		SUBIN_SUBOUT,
		POINT,
		PLAYMODE,
		POSS_BALL,
		POSS_ATT,
		POSS_SEC_1,
		POSS_SEC_2,
		POSS_SEC_3,
		TEAM_RECORD_SHOOT_ON_TARGET,
		TEAM_RECORD_SHOOT,
		TEAM_RECORD_CORNER,
		TEAM_RECORD_FREE,
		TEAM_RECORD_FOUL,
		TEAM_RECORD_PASS,
		TEAM_RECORD_PASS_TRY,
		TEAM_RECORD_INTERCEPT,
		TEAM_RECORD_TACKLE_SUCCESS,
		TEAM_RECORD_TACKLE_YELLOWCARD,
		TEAM_RECORD_TACKLE_REDCARD,
		TEAM_PENALTY_SHOOT_OUT,
		PLAYER_RECORD_LOSE_A_POINT,
		SOUND_PLAY,
		TEAM_RECORD_INJURY_FIRST,
		TEAM_RECORD_INJURY_SECOND,
		CHANGE_POSITION,
		CHANGE_FRICTION,
		KICK_INTENTION,
		HEADER_INTENTION,
		FOUL,
		DEADBALL_KICKER,
		FREEKICK_PK,
		WHISTLEKIND,
		KICKER,
		FOUL_PLAYER,
		INJURY,
		SUBIN_SUBOUT_EVENT,
		CARD,
		CHECK_INJURE,

		// 마이스타일 발동.
		SHOUT_TACTICS_ACTIVATED, 
		SHOUT_TACTICS_DEACTIVATED, 

		// 상태창 대기선수 멈추기.
		TEAM_SUBWAIT,
	}

	public enum E_SCENEID : int
	{
		CARD,
		SQUAD,
		SCHEDULE,
		LEAGUE,
		SHOP,
		CLUBINFO,
		SETTING,
	}

	/// <summary>
	/// Codes are grouped by hundreds. An unlisted number still casts to this enum without error but
	/// matches no member.
	/// </summary>
	public enum E_LINE_COMMAND : int
	{
		UNKNOWN = -1,
		INIT = 10,
		INTERNAL_CHECK = 11,
		LOGIN = 100,
		LEAD_LINE_LOGIN = 101,
		DEL_AUTH_INFO = 102,
		LITMUS = 200,
		LAN = 300,
		BILLING = 400,
	}


	public enum E_LINE_STATUS : int
	{
		SUCCESS = 0,
		FAILURE = 1,

		LOGIN_CANCEL = 10,			// 사용자의 명시적 로그인 취소
		ACCESSTOKEN_EXPIRE = 11,    //  만료된 accesstoken 으로 자동로그인 시도하는 경우 리턴

		REFRESH_APP_INFO = 20,

		MAINTENANCE  = 21,		// 매출환경 점검 중
		FORCE_UPDATE = 22,		// 강제 업데이트

		NOT_DETECT_MAINTENANCE_FORCE_UPDATE = 23,

		NOT_DETECT_CHEATING = 30,
		DETECT_ROOTING = 31,
		DETECT_CHEATING = 32,
		USER_DISAGREE_GETTING_LOG = 33,
		USER_AGREE_GETTING_LOG = 34,

		LITMUS_INIT_FAIL = 35,		// 리트머스 초기화 실패

		SERVER_ERROR = 101, // 서버 에러

	}

	public enum LanguageType : int
	{
		ENG = 0,
		KOR = 1,
		JAP = 2,
		CHN = 3,
		THAI = 4,
		INNI = 5,
		ESP = 6
	}

	public enum E_PLAYER_UI_VISIBLE : int
	{
		ALL,
		HAVEBALL,
		MINE,
	}

	public enum E_MP_RES : byte
	{
		MATCH_INFO = 0,
		OTHER_TEAMINFO,
	}

	public enum E_WC_HIDDEN : int
	{
		NONE,
		VISIBLE,
		INVISIBLE
	}
}

namespace Defines
{
	/// <summary>
	/// MAX (4) equals the count of real positions, which makes it usable as an array size or loop
	/// bound; the same holds for MAX 16, END 24 and MAX 6 below.
	/// </summary>
	public enum E_PLAYER_POS_SIMPLE : byte
	{
		FW = 0,
		MF,
		DF,
		GK,
		MAX,
	}

	public enum E_PLAYER_POS_AB : byte
	{
		ST = 0,
		LWF,
		RWF,
		CAM,
		LWM,
		RWM,
		CM,
		LM,
		RM,
		CDM,
		LWB,
		RWB,
		CB,
		LB,
		RB,
		GK,
		MAX,
	};

	public enum E_PLAYER_AB_TYPE : int
	{
		OFF_SHOOT = 0,
		OFF_PASS,
		OFF_OFFTHEBALL,
		OFF_FINISH,
		DEF_TACKLE,
		DEF_POSITIONING,
		DEF_MARKING,
		DEF_CONCENTRATION,
		PHY_VELOCITY,
		PHY_AGILITY,
		PHY_STAMINA,
		PHY_STRENGTH,
		TEC_DRIBBLE,
		TEC_HEADING,
		TEC_TECHNIQUE,
		TEC_CROSS,
		MEN_DECISION,
		MEN_ANTICIPATION,
		MEN_DETERMINATION,
		MEN_LEADERSHIP,
		GK_HANDLING,
		GK_COMMUNICATION,
		GK_REFLEX,
		GK_GOALKICK,
		END,
	}

	public enum E_PLAYER_AB_TYPE_CATEGORY : int
	{
		OFF = 0,
		DEF,
		PHY,
		TEC,
		MEN,
		GK,
		MAX,
	}

	public enum E_PLAYER_QUALITY : int
	{
		LOW = 0,
		MID,
		HIGH,
	}
}

namespace Defines
{
	#region Mission
	public enum E_MISSION_STATE : int
	{
		NONE = 0,
		ACCEPT,
		ONGOING,
		REWARD,
	}

	public enum E_QUEST_REWARD : byte
	{
		FUND = 0,
		POINT,
		LETTER_BOX_GROUP_ID,
		/// <summary>
		/// FP aliases FUND, and both are 0.
		/// </summary>
		FP = FUND,
	}


	#endregion

	#region Result
	public enum E_MATCH_RESULT : int
	{
		NONE = 0,
		LOSE,
		DRAW,
		WIN,
	}

	public enum E_MATCH_SETTING : int
	{
		QUALITY_3D = 0,
		PALYERNAME,
		HEALTH,
		CAMERA_3D,
		MINIMAP,
	}

	public enum eCARD_TYPE : int
	{
		NONE = 0,

		YELLOW,
		RED,
		RED_BY_YELLOW,
	}

	public enum eFOULKIND_TYPE : int
	{
		TACKLE = 0,
		COLLISION,
		OFFSIDE,
	}
	#endregion

	#region SELECT_TEAM
	/// <summary>
	/// Countries run from 1 to 12 and regions from 1001 to 1006. No member is 0, which is the value
	/// of default(E_NATION).
	/// </summary>
	public enum E_NATION : int
	{
		KOREA = 1,
		ENGLAND,
		ITALY,
		SPAIN,
		NETHERLAND,
		FRANCE,
		BRAZIL,
		ARGENTINA,
		WALES,
		BELGIUM,
		URUGUAY,
		GERMANY,

		EURO = 1001,			// 유럽
		SOUTH_AMERICA,			// 남미
		NORTH_AMERICA,			// 북미
		ASIA,					// 아시아
		AFRICA,					// 아프리카
		OCEANIA,				// 오세아니아
	}

	/// <summary>
	/// No member has value 0, so a default instance matches neither name.
	/// </summary>
	public enum eTEXTINFO_TYPE
	{
		FORMATION		= 3, //(FKR_PROFORMATION)
		MATCHVERSION	= 4,
	}
	#endregion

	#region STROAGE TEAM
	public enum E_TEAM_FORMATION : byte
	{
		NONE = 0,
		STARTING,
		SUBSTITUTE,
		RESERVE,
	}

	public enum E_REWARD_ICON
	{
		SHOW = 0, 
		HIDE, 
		/// <summary>
		/// NONE aliases SHOW, and both are 0.
		/// </summary>
		NONE = SHOW,
	}

	public enum E_LINEUP : byte
	{
		LEAGUE = 0, 
		FREE,
		NONE,
		/// <summary>
		/// THAT, NORMAL and CENTER continue at 3, 4 and 5, while the rest alias LEAGUE at 0. With
		/// several names on 0, converting that value back to a string may return any of them.
		/// </summary>
		THAT, NORMAL, CENTER, CENTERLINE = LEAGUE, FIRST = LEAGUE, LB = LEAGUE, _4_4_2 = LEAGUE, LINEUP1 = LEAGUE,
	}

	#endregion

	#region STORE ITEM
	/// <summary>
	/// Takes an untyped argument array and is visible only inside this assembly.
	/// </summary>
	internal delegate void TweenRender( object[] obj );

	public enum E_ITEM_RESPONSE_TYPE : int 
	{
		BUYITEMLUCKY		= 1,
		BUYITEMPLAYERCARD   ,
		BUYITEMPLAYERITEM	,
		BUYITEMEMBLEMUNIFORM,
		BUYITEMCHANGENAME   ,
		BUYITEMPLAYERCARDSLOT,
		BUYITEMFUND,
		BUYITEMTICKET,
		BUYITEMDPOINT,
		BUYITEMGPOINT,
		BUYITEMFREEROULETTE,
		BUYITEMPLAYERCARDGIANT,
		/// <summary>
		/// Numbering starts at 1, so these last two are 13 and 14.
		/// </summary>
		BUYITEMNORMAL, BUYITEMLUCKYSELECT,
	}

	public enum E_ITEM_STATUS : byte
	{
		NONE = 0,
		HOT,
		NEW,
		SALE,
	}

	public enum E_ITEM_TYPE : byte
	{
		ALL = 0,
		CARD,
		PLAYER,
		TEAM,
		PACKAGE,
		MONEY,
		/// <summary>
		/// GOLDENBALL jumps to 91, while the members before it are 0 to 5.
		/// </summary>
		GOLDENBALL = 91,
	}
	
	#endregion
}
