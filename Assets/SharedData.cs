using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using Defines;
using UnityEngine;

/// <summary>
/// all player game information storage
/// start to login->receive player's info->complete bytes are being stored in here
/// </summary>
public class SharedData
{
    /// <summary>
    /// A direct write here does not reset baseClientTime, so the getter adds all elapsed time since
    /// the last set through PredictedServerTimeInSec.
    /// </summary>
    public static int iServerTimeSec = 0;
    public static int iTicketUpdateTimeSec = 0;
    public static int iTicket = 0;

	public static STTeamInfo stTeamInfo; //게임 옵션에 저장되는 구단 정보
    public static STAUTHLINE stAuthLine; //라인인증에 사용되는 정보
    public static STReceipt stReceipt; //인앱에 사용되는 정보
    public static Dictionary<string, STLineProduct> dicProduct; //라인 상품정보

	public static List<STSchedule> listSchedule; //스케쥴 정보
	public static List<STLeagueTable> listLeagueTable; //리그 테이블 정보

	public static List<STLeagueResult> listLeagueResult; //리그 결과 정보
	public static List<STItems> listItems; //아이템 리스트
	public static List<STInven> listInven; //인벤 리스트
    public static Dictionary<int, STUniformInfo> dicUniformInfo;

	public static int iBuffFP;
	public static int iBuffFPLeftDay;
	public static int iBuffFPLeftDayMax;
	public static int iBuffDP;
	public static int iBuffDPLeftDay;
	public static int iBuffDPLeftDayMax;
	public static List<STAdvice> listAdvice; //조언 리스트

	public static System.Collections.BitArray abitAchievement; //업적 수행 비트 배열
	public static System.Collections.BitArray abitAchievementReward; //업적 완료 비트 배열( 보상받은 상태 )
	public static System.Collections.BitArray abitMissionReserve; //미션 진행 예약완료 비트 배열
	public static System.Collections.BitArray abitMission; //미션 진행중 비트 배열
	public static System.Collections.BitArray abitMissionReward; //미션 완료 비트 배열
	public static System.Collections.BitArray abitTutorialReserve; //튜토리얼 예약진행중 비트 배열
	public static System.Collections.BitArray abitTutorial; //튜토리얼 진행중 비트 배열
	public static System.Collections.BitArray abitTutorialReward; //튜토리얼 완료 비트 배열

	public static int iUserNumber;
	public static int iTeamID;

	//지역 이미지
	public static CardNickname _scrCardNickname;
	public static WWW wwwAssetUniform;
	public static WWW wwwAssetData3D;
	public static WWW wwwAssetGirl;
	public static WWW wwwAssetItem;
	public static WWW wwwAssetEvent;
	public static WWW wwwAssetHelp;
	public static WWW wwwAssetSeasonResult;
	public static WWW wwwAssetCardPack;
	public static WWW wwwAssetAtlas;
	public static WWW wwwAssetWorldChallenge;

	//SCENE
	public static Dictionary<string, int> dicScenes;

	//이름
	public static Dictionary<int, byte[]> dicPlayerName;

	//카드 거래
	public static STTradeData stTradeData;
	
	//카드 초월
	public static STTranscendence stTranscendenceData;
	private static Defines.LanguageType eCurrLanguage;

    private static DateTime baseClientTime = DateTime.MinValue;


    /// <summary>
    /// Estimated server clock in seconds. The setter stores the server value and notes the local
    /// UTC instant, and the getter adds the time elapsed since then. For example, set to 1000 and
    /// read 90 s later, it returns 1090.
    /// </summary>
    public static int PredictedServerTimeInSec
    {
        get
        {

            // UtcNow keeps the estimate unaffected by local time-zone or daylight-saving changes.
            // The cast below truncates fractional seconds.
            TimeSpan timeElapsed = DateTime.UtcNow - baseClientTime;
            return iServerTimeSec + (int)timeElapsed.TotalSeconds;
        }
        set
        {
            // The base instant and the server value are set together, so the elapsed time counts
            // from the moment this value was received.
            baseClientTime = DateTime.UtcNow;
            iServerTimeSec = value;
        }
    }

	// 라인 친구
	public static List<STFriend> _listFriendLine = null;
	public static string strTeamName = string.Empty;
	public static string strEmblem = string.Empty;

	public static Defines.LanguageType GetCurrLanguage()
	{
		return eCurrLanguage;
	}
	/// <summary>
	/// Persists the choice as an int under the "LANGUAGE" PlayerPrefs key, so it survives restarts.
	/// GetCurrLanguage only returns the in-memory value.
	/// </summary>
	public static void SetCurrLanguage( Defines.LanguageType eLanguage )
	{
		eCurrLanguage =  eLanguage;
		PlayerPrefs.SetInt ("LANGUAGE", (int)eCurrLanguage);
	}

	// 이벤트 배너
	public static Dictionary<int, STEventDisplay> _dicEventDisplay = null;

	// 선수강화 확률보기
	public static Dictionary<int, int> dicFusionRatePoten = null;
	public static List<Defines.STFusionRateCard> listFusionRateCard = null;
	public static Dictionary<int, int> dicFusionRatePotenPlus = null;
	public static long lTimeFusionRatePotenPlusStart = 0;
	public static long lTimeFusionRatePotenPlusEnd = 0;

	// 유져 인증 실패시에 결제 방지
	// 상품 목록 받아오지 못한 경우 on
	// 상품 목록 정상적으로 받아왔을 경우 off
	public static string strLoginServer = string.Empty;
	public static int iReserve = 0;


	/// <summary>
	/// Each channel is 255/255 = 1.0, so Use and Ready are both opaque white.
	/// </summary>
	public static Color _colorEvaluationUse = new Color(255/255.0f,255/255.0f,255/255.0f,255/255.0f);
	public static Color _colorEvaluationReady = new Color(255/255.0f,255/255.0f,255/255.0f,255/255.0f);
	/// <summary>
	/// Grey-blue, about (0.525, 0.537, 0.659, 1.0).
	/// </summary>
	public static Color _colorEvaluationNone = new Color(134/255.0f,137/255.0f,168/255.0f,255/255.0f);
	public static Dictionary<int, string> _dicEvaluationAbilityString = null;

	/// <summary>
	/// 모든 정보 초기화
	/// </summary>
	public static void Init()
	{
        // Replaces only the containers and structs listed here with fresh empty ones. Buffs, bit
        // arrays, WWW handles, friend lists and the other statics keep their current values.
        stAuthLine = new STAUTHLINE();
        stReceipt = new STReceipt();

        stTeamInfo  = new STTeamInfo();
		listSchedule  = new List<STSchedule>();
		listLeagueTable  = new List<STLeagueTable>();
		listLeagueResult  = new List<STLeagueResult>();
		listItems  = new List<STItems>();
		listInven  = new List<STInven>();
        dicUniformInfo = new Dictionary<int, STUniformInfo>();

		_scrCardNickname = new CardNickname();
		dicScenes  = new Dictionary<string, int>();

		listAdvice  = new List<STAdvice>();
		stTradeData = new STTradeData();
	}	
}
