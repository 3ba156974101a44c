namespace Defines
{
    /// <summary>
    /// E_HomeAway
    /// </summary>
    public enum E_HOMEAWAY : byte
    {
        AWAY = 0,
        HOME = 1,
    }

    /// <summary>
    /// 재화 타입
    /// </summary>
    public enum E_CURRENCY
    {
        /// <summary>
        /// The numbers skip from 4 to 9, so CASH has to be checked by its value, not by being the
        /// next in order.
        /// </summary>
        NOSELL      = 0,    // 만만0 비매품 재화
        GAMEMONEY   = 1,    // 만만1 게임머니
        DPOINT      = 2,    // 만만2 DP
        GOLDENBALL  = 3,    // 만만3 황금공
        SOCIALPOINT = 4,    // 만만4 소셜포인트
        CASH        = 9,    // 만만9 캐시
    }

    /// <summary>
    /// 아이템 타입
    /// </summary>
    public enum E_ITEMTYPE
    {
        /// <summary>
        /// This numbering differs from E_CURRENCY: here GOLDENBALL is 1 and GAMEMONEY is 2, so
        /// values cannot be cast from one to the other.
        /// </summary>
        GOLDENBALL = 1, // 황금공
        GAMEMONEY = 2,  // 게임머니
        PLAYERCARD = 3, // 선수
        ITEM = 4,       // 아이템
        TICKET = 5,     // 티켓
        SOCIAL=6,       // 소셜포인트
    }

    /// <summary>
    /// 아이템 획득 타입
    /// </summary>
    public enum E_ITEM_GETTYPE : byte
    {
        NONE                    = 0,    // 없음
        GAMEMONEY_SELL          = 1,    // 게임머니 판매
        GAMEMONEY_GIFT          = 2,    // 게임머니 선물
        /// <summary>
        /// 3 and 6 mean "sell or gift" and are separate values, not bit flags; 1 | 2 gives 3 only
        /// by chance.
        /// </summary>
        GAMEMONEY_SELL_GIFT     = 3,    // 게임머니 판매or선물
        CASH_SELL               = 4,    // 캐쉬 판매
        CASH_GIFT               = 5,    // 캐쉬 선물
        CASH_SELL_GIFT          = 6,    // 캐쉬 판매or선물
    }

    /// <summary>
    /// Game 스타일
    /// </summary>
    public enum E_GAMESTYPE
    {
        NONE = 0,

        // 리그
        ROOKIELG = 001,		        // 루키리그
        /// <summary>
        /// Amateur leagues start at 11 and pro leagues at 21, per the comments, so a level is
        /// presumably added onto the base value.
        /// </summary>
        AMALG = 11,				    // 아마 리그 11~ 
        PROLG = 21,				    // 프로리그 21~

        // 컵대회
        AMA3LGCUP = 111,			// 아마 3부리그 컵대회
        AMA2LGCUP = 112,			// 아마 2부리그 컵대회
        AMA1LGCUP = 113,			// 아마 1부리그 컵대회
        PROLGCUP = 121,				// 프로 리그 컵대회
        CLUBWORLDCUP = 131,			// 클럽월드컵
        FACUP = 141,                // FA컵
        V2CUP = 151,                // V2컵
        SUPERCUP = 152,                // 수퍼컵

        // 친선대회
        GREENCUP = 201,				// 그린컵 (친선대회1)
        YELLOWCUP = 202,			// 옐로우컵 (친선대회2)
        REDCUP = 203,				// 레드컵 (친선대회3)
        PURPLECUP = 204,			// 퍼플컵 (친선대회4)
        
        // 홀짝식 ID....
        FREECUP			= GREENCUP,				// 프리컵대회
		SILVERCUP			=	YELLOWCUP,				// 실버컵대회
		GOLDCUP			= REDCUP,				// 골드컵대회
		CHAMPIONCUP		= PURPLECUP,				// 챔피언컵대회
        
        /// <summary>
        /// These also reuse 201 to 204, so one value has three names; only CHAMPION_CUP at 205 is
        /// new.
        /// </summary>
        SILVER_CUP1		= 201,			// 실버 컵 1
        SILVER_CUP2		= 202,			// 실버 컵 2
        GOLD_CUP1		= 203,			// 골드 컵 1
        GOLD_CUP2		= 204,			// 골드 컵 2
        CHAMPION_CUP	= 205,			// 챔피언 컵
        
        FRIENDLYRANKING = 401,      // 도전경기 랭킹(기존 : 친선2경기)
        USERFRIENDLY = 402,			// 유저 친선
        USER = 403,			// 유저 도전경기

        // 월드투어
        WORLDTOUR = 404,		// 월드투어
        WORLDCHALLENGE = 405,		// 월드챌린지

        // 리그 운영
        FEDERATIONUSER = 501,			// 리그 운영 유저대전
        FEDERATIONSYSTEM = 502,			// 리그 운영 챌린지

        // 기타
        SINGLE = 601,        // 레이드
        EVENTGAME = 701,	 // 이벤트 경기.

        /// <summary>
        /// Used as a wildcard meaning every game type, not a real match type.
        /// </summary>
        FRIENDLY = USERFRIENDLY, FRIENDLYLG = FRIENDLYRANKING,
        ALLGAME = 9999,     // 모든 게임.									
    }

    /// <summary>
    /// E_FORMATION_NAME
    /// </summary>
    public enum E_FORMATION_NAME : byte
    {
        /// <summary>
        /// MAX must stay last; it is the count of formations, 12, and the byte type limits the list
        /// to 256 entries.
        /// </summary>
        F442 = 0,
        F433,
        F451,
        F343,
        F352,
        F3151,
        F532,
        F541,
        F4222,
		F334,
        F244,
        F253,
        MAX,
    }

    /// <summary>
    /// E_CupState
    /// </summary>
    public enum E_CUP_STATE : byte
    {
        WAIT = 0,
        REGISTRATION = 1,
        INPLAY = 2,
        END = 3,
        NONE,
    }

    /// <summary>
    /// E_CupType
    /// </summary>
    public enum E_CUP_TYPE : byte
    {
        /// <summary>
        /// 00 and 01 are just 0 and 1.
        /// </summary>
        SYSTEM = 00,
        FA = 01,
    }

    /// <summary>
    /// E_EventType
    /// </summary>
    public enum E_EVENTTYPE : int
    {
        NONE = 0,
        NEW = 1,
        HOT = 2,
        EVENT = 3,
        SALE = 4,
    }
    
    
    public enum ENUM_MESSENGERTYPE
    {
        ENUM_GETCARD = 1,       // 카드 뽑기
        ENUM_ONE_TIME = 2,      // 1회성
        ENUM_PERMANENT = 3,     // 유통기한 O
        ENUM_PERMANENT_REMOVE = 4,  // 유통기한 O, 메시지 바로 삭제
        ENUM_URGENTMESSAGE = 5,
    }

    /// <summary>
    /// E_FriendLine
    /// </summary>
    public enum E_FRIEND_LINE_TYPE
    {
        E_FRIEND_LINE_NONE = 0,
        E_FRIEND_LINE_FRIEND = 1,
        E_FRIEND_LINE_GAMEFRIEND = 2
    }

    /// <summary>
    /// E_EAuthType
    /// </summary>
    public enum E_AUTH_TYPE
    {
        GUEST = 0, // 게스트 로그인
        LINE = 1,  // 라인 연동 로그인.
    }
}
