using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
namespace Defines
{
    public class STCupInfo : System.IComparable<STCupInfo>
    {
        /// <summary>
        /// One entry per rank, with eight ranks per reward table; rank index must stay within 0..7.
        /// </summary>
        public int[] aiRankFund = new int[8];
        public int[] aiRankDPoint = new int[8];
        public int[] aiRankGoldenBall = new int[8];
        public int iLGTOSPECINDEX;//랭킹스펙 인덱스
        public int iGAMESID;//우승컵 ID
        public E_GAMESTYPE eGAMESTYPE;//리그갭 
        public int iNATIONID;//우승컵 베이스 국가
        public int iCITYID;//우승컵 베이스 도시
        public string strGAMESTITLE;//대회명
        public int iLGTOSPECCOUNT;//랭킹스펙 개수
        public int iSTARTTIME;// 우승컵 시작시간(초)
        public int iFINISHTIME;// 우승컵 종료시간(초)
        public int iMINTEAMCOUNTLIMIT;// 참가할 수 있는 최소 팀 숫자
        public int iMAXTEAMCOUNTLIMIT;// 참가할 수 있턴 최대 팀 숫자
        public int iMINTEAMGAMESTYPE;// 참가할 수 있는 최소 팀 리그
        public int iMAXTEAMGAMESTYPE;// 참가할 수 있는 최대 팀 리그
        public int iENTRANCEFEE;// 참가비
        public int iJOINEDTEAMCOUNT;// 현재 참가한 팀 숫자
        public int iMATCHLOSEFUND;// 게임 패배 머니
        public int iMATCHDRAWFUND;// 게임 무승부 머니
        public int iMATCHWINFUND;// 게임 승리 머니
        public int iTOPSCOREFUND;// 득점 상금
        public int iTOPASSISTFUND;// 공헌 상금
        public int iBEST11FUND;// 베스트 11상금
        public int iMATCHLOSEDPOINT;// 게임 패배 D 포인트
        public int iMATCHDRAWDPOINT;// 게임 무승부 D 포인트
        public int iMATCHWINDPOINT;// 게임 승리 D 포인트
        public int iTOPSCOREDPOINT;// 득점 D 포인트
        public int iTOPASSISTDPOINT;// 공헌 D 포인트
        public int iBEST11DPOINT;// 베스트 11 D 포인트
        public int iMATCHLOSEFAME;// 게임 패배 명성 포인트
        public int iMATCHDRAWFAME;// 게임 무승부 명성 포인트
        public int iMATCHWINFAME;//  게임 승리 명성 포인트
        public int iTOPSCOREFAME;// 득점 명성 포인트
        public int iTOPASSISTFAME;// 공헌 명성 포인트
        public int iBEST11FAME;// 베스트 11 명성 포인트
		public int iDayOfSeason;// 시즌 우승컵일 경우 몇번째 주
		public E_CUP_STATE eOriginState; // FND각 단계
		public E_CUP_STATE eRealState; // 화면각 단계
		/// <summary>
		/// Used only as the primary sort key in CompareTo; iSTARTTIME is not consulted for
		/// ordering.
		/// </summary>
		public int iSTARTDATE;// 우승컵 시작시간(촤태소) // 리스트 정렬용
		public int iENDDATE;// 우승컵 종료시간(촤태소) // 리스트 정렬용
        public int iMINTEAMGAMESLEVEL;//참여가능 최소 리그레벨
        public int iMAXTEAMGAMESLEVEL;//참여가능 최대 리그레벨

        /// <summary>
        /// A short, unlike the other int ids, so group ids must fit in -32768..32767.
        /// </summary>
        public short iGAMESIDGROUP;//우승컵 묶음 id
        public bool bJoin = false;

        /// <summary>
        /// Orders cups by start date, and by game type when start dates are equal. For example,
        /// start dates 100 and 200 sort 100 first whatever the type. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(STCupInfo stCupInfoOther)
        {            
            int iResult = 0;
            if (iSTARTDATE == stCupInfoOther.iSTARTDATE)
            {
                iResult = eGAMESTYPE.CompareTo(stCupInfoOther.eGAMESTYPE);
            }
            else
            {
                iResult = iSTARTDATE.CompareTo(stCupInfoOther.iSTARTDATE);
            }
            return iResult;
        }
    }

    public class STCupMatchInfo
    {
        public int iDayOfSeason;// 시즌 우승컵일 경우 몇번째 주
        public int iGamesID;// 우승컵ID
        public int iMatchCount;// 참여경기 숫자
        public int iWinCount;// 승리 수
        public int iLoseCount;// 패배 수
        public int iDrawCount;// 무승부 수
        public int iGsCount;// 득점수
        public int iGpCount;// 실점수
        public int iPkWinCount;// 승부차기 승리
        public int iPkLoseCount;// 승부차기 패배
        public int iPkDrawCount;// 승부차기 무승부
        public int iPoint;// 승점
        public int iRank;// 현재 랭킹
    }

    public class STCupRoundInfo
    {
        public int iGAMESID;//우승컵 id
        public int iSCHEDULEID;//경기 id
        public int iMATCHTIME;//경기 시간(초)
        public int iGAMESTYPE;//리그갭
        public int iGAMESLEVEL;//
        public int iGAMESNODE;//
        public int iROUNDNUM;//라운드 넘버(0~4)
        public int iGAMESTATE;//e_GAMESTATE
        public int iTime;//시간
        public bool bReward;//보상여부
        /// <summary>
        /// Each two-element array holds the two sides of a match, with index 0 and index 1
        /// referring to the same team across all these arrays.
        /// </summary>
        public int[] aiUSERNUM = new int[2];//유저넘버
        public int[] aiNATIONID = new int[2];//팀 국가
        public int[] aiTEAMID = new int[2];//팀아이디
        public string[] astrTEAMNAME = new string[2];//팀 이름
        public int[] aiEmblem = new int[2];//팀 엠블럼id
        public int[] aiGOAL = new int[2];//팀 득점
        public int[] aiEXTRAGOAL = new int[2];//팀 승부차기 득점 // 대각선 그때 득점 상태
        public int[] aiBJ = new int[2];// 배당률
    }

    public class STFriend
    {
        public int _iFriendTeamID;
        public int _iFriendUserNumber;
        public string _strFriendLoginID;
        public string _strFriendTeamName;
        public string _strDisplayName;
        public short _sFriendEmblemID;
        public int _iLastConnectTime;
        public byte _byFriendType;// 친구상태
        public byte _byFriendAllow;// 친구허락상태
        public byte _byFriendAllowType;// 친구허락상태타입
        public int _iFriendAllowDate;// 친구허락시간
        public int _iFriendRegDate;// 친구등록시간
        public int _iSocialSendDate;
        public int _iFriendlyLeagueDate;
        public int _iGameType;// 리그타입
        public int _iGamesLevel;// 리그레벨
        public int _sNation;// 국가
        /// <summary>
        /// Kept separate from _byFriendType; both are raw server bytes.
        /// </summary>
        public byte _byIsFriend;
        /// <summary>
        /// Defaults to 0, meaning no invite recorded yet.
        /// </summary>
        public long _lInviteTime = 0;
        public bool _bSelect = false;
        public string _strCellName;

        // 친선 도전 사용
        public int iBJ = 0;

		public string _strPlatformType;			// Facebook / Line
		public string _strPlatformID;			// Facebook 고유키 / Line 고유키
		public string _strMid;
		public string _strPictureUrl;
		public E_FRIEND_LINE_TYPE _eFriendLineType;
		public bool _bGuest = false;

		// 편지함
		public long _lMatchTime = 0;
		public long _lRewardTime = 0;

        // 편지함
        public long _lLastConnectTime = 0;

        // 어드민에서만 사용
        public string _strPictureUrl_url;
        public string _strPictureUrl_file;
    }

	public class STFriendPresent
	{
		public string _strMid;					// 발송자 Mid
		public int _iLetterBoxGroupID;			// 편지함 그룹 아이디
		public int _iEventType;					// 이벤트 타입
		public int _iFriendCount;				// 다른 친구1명 이상 요청하여 기본1명에 추가될 친구수. 
		public int _iLetterBoxID;				// 편지함 아이디
		public int _iPresentType;				// 지급타입. 프렌드/타운/카드/캐릭터/Ticket/Heart/럭키스팟/아이템
		public int _iItemID;					// 카드/캐릭터/Ticket/Heart/럭키스팟/아이템/타운 등 아이템 아이디
		public int _iResImageID;				// 이미지리스소스리스트 아이디
		public string _strItemName;				// 선물명
	}

	public class STWorldTour
	{
		public int _iTeamID;
		public int _iUserNumber;
		public string _strTeamName;
		public int _iEmblem;
		public int _iWorldTourLevel;
		public int _iItemID;
		public int _iFund;
		public int _iDPoint;
        /// <summary>
        /// Bit flags; test with iWtInfo &amp; 0x01 for the level-reach flag.
        /// </summary>
        public int iWtInfo;//wt 정보 bit 0x01 : 레벨도달가능 여부
        public int iDailyInfo; //1이면 보급가능 2 는 한번 타입 소진
	}
	/// 편지함, 메일함 메시지 정보
	public class STMessage
	{
		/// <summary>
		/// 0 to 99 are message slots, and the value 100 is used to carry the count.
		/// </summary>
		public int iIndex;//index 0~99, 100 -> count
		public int iLetterBoxID;
		public int iLetterBoxType;
		public Dictionary<string, string> dicLetterBoxMessage;

		public int iItemID;
		public int iItemType;

		public int iFPoint;
		public int iDPoint;

		public long lRegDate;
		public long lUseDate;
		public long lExpireDate;

        public T3Time timeRegDate;
        public T3Time timeUseDate;
        public T3Time timeExpireDate;

		public byte byUse;

		public int iSendTeamID;
		public int iSendUserNum;
		public string strSendTeamName;
		public int iSendEmblemID;
	}

	/// 통합 기록( 톱 리그 위치)
	public class STTotalRecordRank
	{
		public int iGameType; /// 리그 타입
		public int iGameLevel; /// 리그 레벨
		public int iRank1Count; /// 1위 횟수
		public int iRank2Count; /// 2위 횟수
	}

	/// 통합 기록
	public class STTotalRecordInfo
	{
		public E_GAMESTYPE eGameType; /// 리그 타입
		public int iGameLevel; /// 리그 레벨
		public int iTotalGames;	/// 총 경기수
		public int iTotalWin;	/// 승
		public int iTotalDraw;	/// 무
		public int iTotalLose;	/// 패
		public int iTotalRate;	/// 승률
		public int iTotalGoal;	/// 총 득점
		public int iTotalConc;	/// 총 실점
		public int iTotalPoint; /// 총 승점
		public int iTotalSeasonCount; /// 통합 우승 횟수
	}

	// 전술전용 - USER_AUTO_CHANGE_SET 구조체의 select를 제어하는 컨테이너
	public class STTacticAutoChangeOptions
	{
		public int _iIsAllOptionEnable;
		/// <summary>
		/// Created empty by the constructor, so it is never null for a fresh instance.
		/// </summary>
		public List<vsmMatchFormation.PLAYER_AUTO_CHANGE_SET> _listChangeSet;
		public STTacticAutoChangeOptions()
		{
			_listChangeSet = new List<vsmMatchFormation.PLAYER_AUTO_CHANGE_SET>();
		}
	}

	/// 정규 시즌 결과
	public class STSeasonResults
	{
		public short sSeasonYear;	/// 정규시즌 년도
		public short sSeasonWeek;	/// 정규시즌 주차
		public E_GAMESTYPE eGameType; /// 리그 타입
		public int iNationID; /// 국가 아이디
		public byte byCityID; /// 도시 아이디
		public int iGameLevel; /// 리그 레벨
		public int iGameNode; /// 리그 노드
		public int iRank; /// 순위
		public short sWin; /// 승
		public short sDraw; /// 무
		public short sLose; /// 패
		public float fPoint; /// 승점
		public short sGoal; /// 득점
		public short sConc; /// 실점
		public int iFPoint; /// 진출금
		public int iDPoint; /// D포인트
		public int iGoldenBall; /// 골든볼

		// 초기화 하지 못하게 한다.
		private STSeasonResults()
		{}

		public STSeasonResults(ref CIn cIn)
		{
			Set(ref cIn);
		}

		/// <summary>
		/// Fields are read in the exact order and widths of the packet: short, short, int, int,
		/// byte, int, int, int, three shorts, float, two shorts, int, int. Reordering, or changing
		/// a width, shifts every later field.
		/// </summary>
		public void Set(ref CIn cIn)
		{
			sSeasonYear = cIn.ReadShort();
			sSeasonWeek = cIn.ReadShort();
			// The raw int is cast without range checking, so unknown values become undefined
			// E_GAMESTYPE members.
			eGameType = (E_GAMESTYPE)cIn.ReadInt();
			iNationID = cIn.ReadInt();
			byCityID = cIn.ReadByte();
			iGameLevel = cIn.ReadInt();
			iGameNode = cIn.ReadInt();
			iRank = cIn.ReadInt();
			sWin = cIn.ReadShort();
			sDraw = cIn.ReadShort();
			sLose = cIn.ReadShort();
			fPoint = cIn.ReadFloat();
			sGoal = cIn.ReadShort();
			sConc = cIn.ReadShort();
			iFPoint = cIn.ReadInt();
			iDPoint = cIn.ReadInt();
		}
	}

    #region Data 용 구조체
	// Error Msg 
	[System.Serializable]
	public class STErrorInfo
	{
		/// <summary>
		/// Byte arrays hold UTF-8 text; every getter in these table classes decodes it the same
		/// way.
		/// </summary>
		public byte[] abyDesc { get; set; }//대 사
		public byte[] abyName { get; set; }//국가 명
		public int iIndex;//국가 인덱스

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetDesc()
		{
			// Decodes the bytes on every call and returns a new string. A null array makes
			// Encoding.GetString throw ArgumentNullException, and an empty array gives an empty
			// string.
			return Encoding.UTF8.GetString( abyDesc );
		}
		public string GetName()
		{
			return Encoding.UTF8.GetString( abyName );
		}
	}

	// Game Text
	[System.Serializable]
	public class STGameText
	{
		public byte[] abyDesc { get; set; }//대 사
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetDesc()
		{
			return Encoding.UTF8.GetString( abyDesc );
		}
	}

	// FCMM Quest
	[System.Serializable]
	public class STFcmmQuest
	{
		public int iQuestMsgId { get; set; }//sq_craft_message_resource
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public int GetQuestMsgId()
		{
			return iQuestMsgId;
		}
	}

	// Quest String
	[System.Serializable]
	public class STQuestString
	{
		public byte[] abyQuestMsg { get; set; }//Quest Msg
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetQuestMsg()
		{
			return Encoding.UTF8.GetString( abyQuestMsg );
		}
	}

	// Supporter Msg.
	[System.Serializable]
	public class STMissionMsg
	{
		public byte[] abyMissionName { get; set; }
		public byte[] abyMissionDescription { get; set; }
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetMissionName()
		{
			return Encoding.UTF8.GetString( abyMissionName );
		}
		public string GetMissionDescription()
		{
			return Encoding.UTF8.GetString( abyMissionDescription );
		}
	}
	// #Legend_player Tip 추가 - 20140611
	[System.Serializable]
	public class STLicensePlayer
	{
		public byte byAttribute { get; set; }
		public byte[] abyName { get; set; }
		public byte[] abyFullName { get; set; }
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetName()
		{
			return Encoding.UTF8.GetString( abyName );
		}
		public string GetFullName()
		{
			return Encoding.UTF8.GetString( abyFullName );
		}
	}
	// #Playing_nation Tip 추가 - 20140701
	[System.Serializable]
	public class STPlayingNation
	{
		public byte[] abyNation { get; set; }
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetNation()
		{
			return Encoding.UTF8.GetString( abyNation );
		}
	}
	//class STTeamColor 추가 - 20140611
	[System.Serializable]
	public class STTeamColor
	{
		public byte[] abyName { get; set; }
		public byte[] abyEffect { get; set; }
		public byte[] abyDesc { get; set; }
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetName()
		{
			return Encoding.UTF8.GetString( abyName );
		}
		public string GetEffect()
		{
			return Encoding.UTF8.GetString( abyEffect );
		}
		public string GetDesc()
		{
			return Encoding.UTF8.GetString( abyDesc );
		}
	}

	/// 아이템 정보
	[System.Serializable]
	public class STItemInfo
	{
		public byte[] abyName { get; set; }
		public byte[] abyDesc { get; set; }
		public byte[] abyDesc1 { get; set; }
		public int iIndex; // 아이템 Index

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetName()
		{
			return Encoding.UTF8.GetString( abyName );
		}
		public string GetDesc()
		{
			return Encoding.UTF8.GetString( abyDesc );
		}
		public string GetDesc1()
		{
			return Encoding.UTF8.GetString( abyDesc1 );
		}
	}

	/// 튜토리얼
	[System.Serializable]
	public class STTutorial
	{
		public byte[] abyDesc { get; set; }
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetDesc()
		{
			return Encoding.UTF8.GetString( abyDesc );
		}
	}

	/// 팝업
	[System.Serializable]
	public class STPopupMsg
	{
		public byte[] abyName { get; set; }
		public byte[] abyDesc { get; set; }
		public int iIndex; // 아이템 Index

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetName()
		{
			return Encoding.UTF8.GetString( abyName );
		}
		public string GetDesc()
		{
			return Encoding.UTF8.GetString( abyDesc );
		}
	}

	// UI MAP
	[System.Serializable]
	public class STUIMap
	{
        /// <summary>
        /// Eleven independent UTF-8 strings per map row, each with its own getter below.
        /// </summary>
        public byte[] abyMapStr1 { get; set; }
        public byte[] abyMapStr2 { get; set; }
        public byte[] abyMapStr3 { get; set; }
        public byte[] abyMapStr4 { get; set; }
        public byte[] abyMapStr5 { get; set; }
        public byte[] abyMapStr6 { get; set; }
        public byte[] abyMapStr7 { get; set; }
        public byte[] abyMapStr8 { get; set; }
        public byte[] abyMapStr9 { get; set; }
        public byte[] abyMapStr10 { get; set; }
        public byte[] abyMapStr11 { get; set; }

		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetMapStr1()
		{
			return Encoding.UTF8.GetString( abyMapStr1 );
		}
		public string GetMapStr2()
		{
			return Encoding.UTF8.GetString( abyMapStr2 );
		}
		public string GetMapStr3()
		{
			return Encoding.UTF8.GetString( abyMapStr3 );
		}
		public string GetMapStr4()
		{
			return Encoding.UTF8.GetString( abyMapStr4 );
		}
		public string GetMapStr5()
		{
			return Encoding.UTF8.GetString( abyMapStr5 );
		}
		public string GetMapStr6()
		{
			return Encoding.UTF8.GetString( abyMapStr6 );
		}
		public string GetMapStr7()
		{
			return Encoding.UTF8.GetString( abyMapStr7 );
		}
		public string GetMapStr8()
		{
			return Encoding.UTF8.GetString( abyMapStr8 );
		}
		public string GetMapStr9()
		{
			return Encoding.UTF8.GetString( abyMapStr9 );
		}
		public string GetMapStr10()
		{
			return Encoding.UTF8.GetString( abyMapStr10 );
		}
		public string GetMapStr11()
		{
			return Encoding.UTF8.GetString( abyMapStr11 );
		}
	}

	/// 편지함 
	[System.Serializable]
	public class STLetterBox
	{
		public byte[] abyLetterBoxStr { get; set; }
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetLetterBoxStr()
		{
			return Encoding.UTF8.GetString( abyLetterBoxStr );
		}
	}

	[System.Serializable]
	public class STFriendInvite
	{
		public byte[] abyDesc { get; set; }//대 사
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetDesc()
		{
			return Encoding.UTF8.GetString( abyDesc );
		}
	}

	[System.Serializable]
	public class STSceneInfo
	{
		public byte[] abyName { get; set; }
		public byte[] abyLocalName { get; set; }
		public int iIndex;
		public int iMainNo;
		public int iSubNo;

		public int GetIndex()
		{
			return iIndex;
		}
		public int GetMainNo()
		{
			return iMainNo;
		}
		public int GetSubNo()
		{
			return iSubNo;
		}
		public string GetName()
		{
			return Encoding.UTF8.GetString( abyName );
		}
		public string GetLocalName()
		{
			return Encoding.UTF8.GetString( abyLocalName );
		}
	}

	[System.Serializable]
	public class STBroadcastMsg
	{
		public byte[] abyMsg { get; set; }//대 사
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetMsg()
		{
			return Encoding.UTF8.GetString( abyMsg );
		}
	}

	[System.Serializable]
	public class STNetworkMsg
	{
		public byte[] abyDesc { get; set; }//대 사
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetDesc()
		{
			return Encoding.UTF8.GetString( abyDesc );
		}
	}

	/// <summary>
	/// 선수 조언 List
	/// </summary>
	public class STAdvice
	{
		public int _iIndex;//index 0~99, 100 -> count
		public int _iGrade;
		string _strAdviceText;

		/// <summary>
		/// Only index, grade and text are stored.
		/// </summary>
		public STAdvice(int index, int grade, int shotcut, string script, string text)
		{
			_iIndex = index;
			_iGrade = grade;
            _strAdviceText = text;
		}
		public string GetAdviceText()
		{
			return _strAdviceText;
		}
	}
	[System.Serializable]
	public class STAdviceText
	{
		public byte[] abyAdviceDescription { get; set; }
		public int iIndex;

		public int GetIndex()
		{
			return iIndex;
		}
		public string GetAdviceDescription()
		{
			return Encoding.UTF8.GetString( abyAdviceDescription );
		}
	}

	[System.Serializable]
	public class STEventDisplay
	{
		public int iSceneId;
		public byte byDisplayType;
		public int iStartDate;
		public int iFinishDate;
	}
	[System.Serializable]
	public class STTradeData
	{
		public List<PlayerList> _playerlist;
		public List<TradePrice> _tradeprice;
		public List<TradeProbability> _tradeprobability;

		/// <summary>
		/// iPricePoTential is not set by SetTradePrice and keeps its previous value.
		/// </summary>
		public struct TradePrice
		{
			public int iPricePoTential;
			public int iPriceFund;
			public int iPriceDPoint;

			/// <summary>
			/// The struct is a value type, so calling this on a list element's copy does not change
			/// the element in the list. Write the modified copy back.
			/// </summary>
			public void SetTradePrice(int fund, int dpoint)
			{
				iPriceFund = fund;
				iPriceDPoint = dpoint;
			}
		}

		public struct TradeProbability
		{
			public int iTRADEMPINDEX;
			/// <summary>
			/// 0 stands for materials 1 to 10, and 1 for 11 to 50.
			/// </summary>
			public int iMaterialtype;	//0: 1~10, 1: 11~50
			/// <summary>
			/// The order is inverted, so 0 is type 3 and 2 is type 1.
			/// </summary>
			public int iAttribute;		//0: 타입3, 1: 타입2, 2: 타입1
			public int iProbability;	//terms

			public void SetTradeProbability(int probability)
			{
				iProbability = probability;
			}
		}

		public struct PlayerList
		{
			public int iPoTential;
			public int iSelectMode;
			public List<STPlayer> stPlayerlist;
		}
	}
	[System.Serializable]
	public class STTranscendence
	{
		public int iPriceFund;
		public int iPriceDPoint;
		public int iItemCount;
	}

    public class STWCLevel
    {
        public int iIndex;
        public int iLevelID;
        public E_GAMESTYPE eGameType;
        public int iGameLevel;
        public int iRewardItemid;
        public E_WC_HIDDEN eHidden;
        public bool bClear;
    }

    public class STWCContinent
    {
        public int iIndex;
        public int iContinentID;
        public int iRewardItemId;
        public int iClearCount;
        public int iTotalCount;
        public bool bClear;
    }

    public class STWCNationTeam
    {
        public int iIndex;
        public int iTeamId;
        public int iUserNum;
        public string strTeamName;
        public short sEmblem;
        public short sUniform;
        public int iTeamType;
        public int iChallengeIndex;
        public int iContienentGroup;
        /// <summary>
        /// Which challenge round this team belongs to.
        /// </summary>
        public int iLevelGroup; // 도전 차수
        public int iRewardItemid;

        public short sFP;
        public short sDP;
        public bool bClear;
    }

	public class LineEventInfo
	{
		/// <summary>
		/// Scale is 1,000,000 = 100 %, so 500000 means half done.
		/// </summary>
		public int iProgress;//(1,000,000 progress base 1/1000000)
		public int iGoldenball;
		/// <summary>
		/// One flag per event stage, five stages. bReward uses the same indices.
		/// </summary>
		public bool[] bClear = new bool[5];
		public bool[] bReward = new bool[5];
		public LineEventInfo()
		{
		}
		/// <summary>
		/// Negative values are clamped to 0. Writing iProgress directly skips that clamp.
		/// </summary>
		public int Progress
		{
			set 
			{
				if (value < 0) { value = 0; }
				iProgress = value; 
			}
			get { return iProgress; }
		}
		/// <summary>
		/// Same clamp as Progress; writing iGoldenball directly skips it.
		/// </summary>
		public int Goldenball
		{
			set 
			{
				if (value < 0) { value = 0; }
				iGoldenball = value; 
			}
			get { return iGoldenball; }
		}
	}

	public class STAUTHLINE
	{
		//line 사용자 정보
		public string currency = string.Empty;
		public string location = string.Empty;

		//서버 로그인 정보
		public E_AUTH_TYPE eAuthType;
		/// <summary>
		/// Defaults to true until login sets another auth type.
		/// </summary>
		public bool bAuthIsLine = true;
		public string mid;	
		public string accessToken;
		public string verifyToken;
		/// <summary>
		/// Empty until the login response fills it; GAMESERVER_PORT defaults to 0.
		/// </summary>
		public string GAMESERVER_ADDRESS = string.Empty;
		public int GAMESERVER_PORT;
		public string CDNSERVER_HTTP = string.Empty;

		public int iUseLineCDN ;
	}

	public class STReceipt
	{
		public string AppStoreItemID; //상품타입
		public string OrderNum; //주문번호
	} 

	public class STLineFriend
	{
		public string strMid;
		public string strDisplayName;
		public string strPictureUrl;
	}
	public class STLineProduct
	{
		public string strProductID;
		public string strPrice;
		public string strCurrency;
		public string strLocation;
	}
    #endregion Data 용 구조체

}
