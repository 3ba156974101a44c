/*
 * Runs the home screen of the game: it lays out the home widgets, loads the home data from the
 * server and sends most home-level network requests. On the first entry in a process run, Start
 * sends the HOME request. The replies for players, schedule, inventory and team base info each
 * raise AMiscGame._iCompleteAsyncLoad, and the progress indicator closes when the count reaches 4.
 * ResponseTeamBaseInfo runs InitHome; on later entries Start calls InitHome directly. Request maps
 * each E_REQUEST value to a proxy call. Most Response methods update SharedData.stTeamInfo,
 * refresh both asset displays and forward to an open popup through its static _this.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Defines;

public class SHome : GameScene
{

    /// <summary>
    /// Request codes are grouped by tens. Members without an explicit value count on from the one
    /// before, so REWARDMISSION is 2 and LINE5THEVENT is 102. The last eight names are aliases that
    /// reuse values already listed: FRIEND_REQDEL, FRIEND_REJECT, FRIEND_DEL and FRIEND_DELETE all
    /// equal 22.
    /// </summary>
    public enum E_REQUEST
    {
        HOME = 1,
        REWARDMISSION,
        RESERVEQUEST,
        REWARDQUEST,
        PLAYERINFO,
        LISTFRIEND = 11,
        LISTFRIEND_ACCEPT,
        LISTFRIEND_REQUEST,
        LISTFRIEND_RECOMMAND,
        LISTFRIEND_KAKAO,
        LISTFRIEND_LINE,
        MATCHFRIEND = 21,
        DELETEFRIEND,
        ADDFRIEND,
        ACCEPTFRIEND,
        SEARCHFRIEND = 31,
        MESSAGE = 41,
        MESSAGE_RECV,
        RELEASEPLAYER,
        HOME_TICKET = 51,
        TUTORIAL = 61,
        TUTORIAL_REWARD,
        BILLINGCHARGE = 71,
        BILLINGCHECK,
        LISTFRIEND2 = 81,
        ADDPLATFORMFRIEND,
        DELPLATFORMFRIEND,
        INVITETOFRIEND,
        FRIENDMATCH2,
        SENDPRESENTTOFRIEND,
        OTHER_TEAMINFO = 91,
        POSTSOMETHINGTOES = 101,
        LINE5THEVENT, FRIEND_REQDEL = DELETEFRIEND, FRIEND_REJECT = FRIEND_REQDEL,
        FRIEND_DEL = DELETEFRIEND, FRIEND_DELETE = DELETEFRIEND, FRIEND_MATCH = MATCHFRIEND, FRIEND_ALLOW = ACCEPTFRIEND, FRIEND_REQ = ADDFRIEND
    }

    /// <summary>
    /// Static, so it outlives this scene object: it is set once InitHome has run, and later visits
    /// to the home scene skip the HOME server load.
    /// </summary>
    public static bool _bInitHome = false;
    /// <summary>
    /// Static guard, so the rookie-league opening tutorial check in ResponseTeamBaseInfo runs at
    /// most once per process run.
    /// </summary>
    public static bool _bOnceTutorial = false;
    /// <summary>
    /// Static guard, so the LINE ads SDK connect call in InitHome is made only once per process
    /// run.
    /// </summary>
    private static bool _bLineAdsSdk = false;
    public exSprite _atlasFcmm;
	
    public HomeTopAsset _scrHomeTopAsset;
    public HomeTopTicket _scrHomeTopTicket;
    public HomeInfo _scrHomeInfo;
    public HomeNextMatch _scrHomeNextMatch;
    public HomeHelperMessage _scrHomeHelperMessage;
    public GameObject _goHelper;
    public GameObject _goOption;
    public List<T3BaseButton> _listOption;
    public List<T3DynamicFont> _listOptionFont;
    public List<HomeBadge> _listHomeBadge;
    public GameObject _goGachaBadge;
    /// <summary>
    /// True while the gacha event display window holds at server time. Update uses it to drive the
    /// badge timer.
    /// </summary>
    private bool _bGachaBadge = false;
    private bool _bGachaBadgeTime = false;
    private float _fGachaBadgeTime = 0f;
    /// <summary>
    /// Letter box count shared by every home instance. It is written by the count and list replies
    /// and read by SetBadge for the message badge.
    /// </summary>
    public static int _iMessageCount = 0;
    /// <summary>
    /// Set when the helper girl is tapped. Update counts _fTimeTick up to 5 seconds and then puts
    /// back the message saved in _strGirlMessage.
    /// </summary>
    private bool _bGirlTouch = false;
    private float _fTimeTick = 0.0f;
    private string[] _strGirlMessages;
    /// <summary>
    /// Helper message text saved at the first tap of a touch run, so that it can be restored after
    /// the random girl lines.
    /// </summary>
    private string _strGirlMessage = string.Empty;
    private GameObject _goEffectMainParticle = null;
    /// <summary>
    /// Golden ball items from SharedData.listItems, filtered once on the first InitHome and kept
    /// statically.
    /// </summary>
    public static List<Defines.STItems> _listItem = null;
    public T3DynamicFont _dfontVer;
    public GameObject _goEventBadge;
    /// <summary>
    /// True while the sixth option button is shown for the timed event; Update polls the event's
    /// finish time every half second while it is set.
    /// </summary>
    private bool _b5thEvent = false;
    private float _fEventTimeTick = 0;

    //투표
    private int _iEsType = 0;
    private string _strSendTimeline = string.Empty;

	/// <summary>
	/// Latest home instance, assigned in Awake. Other code reaches the scene through it.
	/// </summary>
	public static SHome _this = null;
    public override void Awake()
    {
        base.Awake();
        _this = this;

        // The Japanese build gets its own logo sprite from the same atlas; every other language
        // uses the shared one.
        if (SharedData.GetCurrLanguage() == LanguageType.JAP)
        {
            _atlasFcmm.SetSprite(_atlasFcmm.atlas, _atlasFcmm.atlas.GetIndexByName("atlas_fcmm_jap"), false);
        }
        else
        {
            _atlasFcmm.SetSprite(_atlasFcmm.atlas, _atlasFcmm.atlas.GetIndexByName("atlas_fcmm_etc"), false);
        }
        // Nine helper-girl lines are read from Lua with one-based indexes 1 to 9. The touch
        // handler picks one of them at random.
        _strGirlMessages = new string[9];
        for (int i = 0; i < _strGirlMessages.Length; i++)
        {
            _strGirlMessages[i] = StringData.GetStringFromGameText(T3Lua.GetString("SHOME_GIRLMESSAGE", i + 1));
        }
        // Indexes 4 and 5 are used directly, so _listOption must hold at least six buttons.
        _listOption[4].SetImage("Images/Home/btn_gacha_n", "Images/Home/btn_gacha_p", string.Empty);
        _listOption[5].SetImage("btn_event_n", "btn_event_p", string.Empty);
        AMisc.SetImage(_goEventBadge, string.Format("atlas_eventdisplay3"), false);
        // Game text IDs are consecutive from 452: font 0 shows text 452 and font 3 shows text 455.
        for (int i = 0; i < _listOptionFont.Count; i++)
        {
            AMiscGame.SetGameText(_listOptionFont[i], 452 + i);
        }
    }

    public override void Start()
    {
        base.Start();
        SRoot._this.SetBG("bg_home");
        for (int i = 0; i < _listHomeBadge.Count; i++)
        {
            _listHomeBadge[i].Init();
        }
        // Drops the helper 600 units below its layout position, so the iTween in InitHome can
        // slide it up to y = -42.
        _goHelper.transform.localPosition = new Vector3(_goHelper.transform.localPosition.x, _goHelper.transform.localPosition.y - 600.0f, _goHelper.transform.localPosition.z);
        SMainMenu._this.SettingEventDisplay();
        SMainMenu._this.BottomMenuUp();
        if (null != Help._this) // 메인메뉴로 왔을때 도움말 끄기
        {
            Help._this.Back();
        }
        _bGachaBadge = false;
        int iDisplayType = 0;
        // The gacha badge shows only when a GACHA entry exists and the server time falls inside
        // its inclusive start–finish window. For example, start 1000, finish 2000 and server time
        // 2000 still shows it.
        if (SharedData._dicEventDisplay != null &&
            SharedData._dicEventDisplay.ContainsKey((int)Defines.E_EVENT_DISPLAY.GACHA) &&
            SharedData._dicEventDisplay[(int)Defines.E_EVENT_DISPLAY.GACHA].iStartDate <= SharedData.iServerTimeSec &&
            SharedData.iServerTimeSec <= SharedData._dicEventDisplay[(int)Defines.E_EVENT_DISPLAY.GACHA].iFinishDate)
        {
            _bGachaBadge = true;
            iDisplayType = SharedData._dicEventDisplay[(int)Defines.E_EVENT_DISPLAY.GACHA].byDisplayType;
        }
        if (_bGachaBadge)
        {
            _bGachaBadgeTime = true;
            _fGachaBadgeTime = 0f;
            // The sprite name comes from the event's display type, so display type 2 selects
            // "atlas_eventdisplay2".
            AMisc.SetImage(_goGachaBadge, string.Format("atlas_eventdisplay{0}", iDisplayType), false);
        }
        else
        {
            _goGachaBadge.SetActive(false);
        }
        // Languages without a case here leave the LINE plugin language unchanged.
        switch (SharedData.GetCurrLanguage())
        {
            case LanguageType.ENG: T3LinePlugin.SetLanguage("en"); break;
            case LanguageType.INNI: T3LinePlugin.SetLanguage("id"); break;
            case LanguageType.JAP: T3LinePlugin.SetLanguage("ja"); break;
            case LanguageType.THAI: T3LinePlugin.SetLanguage("th"); break;
        }

        // On the first entry, the HOME request leaves the progress indicator open until all four
        // load replies arrive. On later entries, the cached SharedData is drawn at once and the
        // indicator is closed here.
        if (_bInitHome == false)
        {
            Request((int)E_REQUEST.HOME); 
        }
        else
        {
            InitHome();
    
            AMisc.Progress(false, true, -1);
        }
        SMainMenu._this._scrStatusBar.Down();
        // The label is the VERSION text plus the app version. Any phase other than "real"
        // (case-insensitive) is appended, and every "Ver " substring is then removed. For example,
        // if the text were "Ver 2.1" and the phase "beta", the label would read "2.1beta".
        string strVersion = T3Lua.GetString("APP_VERSION_A");
        string strResult = T3Lua.GetString("VERSION") + strVersion;
        if (T3LinePlugin.GetPhase().ToLower().CompareTo("real") != 0)
        {
            strResult += T3LinePlugin.GetPhase();
        }
        strResult = strResult.Replace("Ver ", string.Empty);
        AMisc.SetTextDynamic(_dfontVer, strResult);

        MakeEvaluationAbilityString();

        RequestLetterBoxCount();
    }

    /// <summary>
    /// bPause is not tested, so the ticket info is requested both when the app pauses and when it
    /// resumes.
    /// </summary>
    public override void OnApplicationPause(bool bPause)
    {
        base.OnApplicationPause(bPause);
        RequestInvenTicketInfo();
    }

    //---------------------------------------------------------------------------
    private void InitHome()
    {
        SetBadge();

        // Finds the girl by scene path, so a "Helper/Girl" object with a HomeHelperGirl component
        // must exist under the scene.
        GameObject.Find("Helper/Girl").GetComponent<HomeHelperGirl>().Play(SharedData.stTeamInfo.eGameType);
        // Slides the helper, lowered by 600 in Start, up to local y -42 over 0.2 s after a 0.2 s
        // delay.
        iTween.MoveTo(
            _goHelper
            , new Hashtable
                {
                    { "y", -42f }
                    , { "islocal", true }
                    , { "time", 0.2f }
                    , { "delay", 0.2f }
                }
        );
        _scrHomeTopAsset.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint);
        _scrHomeInfo.SetHomeInfoStrength(SharedData.stTeamInfo.listPlayer);
        _scrHomeInfo.SetHomeInfoRank(SharedData.listLeagueResult);
        _scrHomeInfo.MoveIn();
        _scrHomeNextMatch.SetNextMatch(SharedData.listSchedule);
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
        _goOption.transform.localPosition = new Vector3(320.0f, _goOption.transform.localPosition.y, _goOption.transform.localPosition.z);
        // With no next match, a fixed message is shown; otherwise the message names the opponent
        // and the kick-off time.
        if (_scrHomeNextMatch._stSchedule == null)
        {
            AMisc.SetTextDynamic(
                _scrHomeHelperMessage._dfontMessage
                , StringData.GetStringFromGameText(T3Lua.GetString("SHOME", 1))
            );
        }
        else
        {
            string strTimeFormat = StringData.GetStringFromGameText(T3Lua.GetString("NEXT_MATCH_TIME", 1)); // ??:??
            // Only the day-of-month field is compared with today. Any other day, not just
            // tomorrow, gets the second format, and a match on the same day number in another
            // month keeps the first.
            if (DateTime.Today.Day != _scrHomeNextMatch._stSchedule.time.Day)
            {
                strTimeFormat = StringData.GetStringFromGameText(T3Lua.GetString("NEXT_MATCH_TIME", 2)); // 내일 ??:??
            }
            DateTime timeTmp = _scrHomeNextMatch._stSchedule.time.GetDate(true);
            string strTime = timeTmp.ToString(strTimeFormat);
            AMisc.SetTextDynamic(
                    _scrHomeHelperMessage._dfontMessage, 
                    string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SHOME", 2)), _scrHomeNextMatch._stSchedule.strTeamName, strTime)
            );
        }

        _scrHomeHelperMessage.MessageIn();

        // Everything up to the end of this block happens only on the first InitHome in the
        // process, because the flag is set at its start.
        if (_bInitHome == false)
        {
            _bInitHome = true;
	
            // Ver 3.4 메인이펙트
            _goEffectMainParticle = (GameObject)Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/C_mainParticle")));
            _goEffectMainParticle.transform.parent = this.gameObject.transform;
            _goEffectMainParticle.transform.name = "EffectMainParticle";

            ArmorPlugin.instance.InitGame();

            // LINE 인게임 상품 목록
            _listItem = SharedData.listItems.Where(row => row._iItemType == (int)E_ITEM_TYPE.GOLDENBALL).ToList();
            List<string> listProduct = new List<string>();
            for (int i = 0; i < _listItem.Count; i++)
            {
                switch ((LoginNet.E_OS)LoginNet.GetMarket())
                {
                    case LoginNet.E_OS.ANDROID:
                        if (_listItem[i]._strPurchaseID_android.CompareTo("0") != 0)
                        {
                            listProduct.Add(_listItem[i]._strPurchaseID_android);
                        }
                        break;
                    case LoginNet.E_OS.NAVER:
                        if (_listItem[i]._strPurchaseID_naver.CompareTo("0") != 0)
                        {
                            listProduct.Add(_listItem[i]._strPurchaseID_naver);
                        }
                        break;
                }
            }
            // Only the first collected ID is handed to the plugin and used for the currency
            // lookup. At least one ID must be collected here, because indexing an empty list
            // throws.
            string strProducts = listProduct[0];
            T3LinePlugin._strProducts = strProducts;
			Debug2.Log("strProducts :" + T3LinePlugin._strProducts);

            SharedData.stAuthLine.currency = T3LinePlugin.LineGetCurrency(strProducts);
            SharedData.stAuthLine.location = T3LinePlugin.GetLocation();

            Debug2.Log("location :" + SharedData.stAuthLine.location + " currency :" + SharedData.stAuthLine.currency);
            // Sends the location and currency found just above to the server. RequestBillingInfo
            // also stores both values back into stAuthLine.
            RequestBillingInfo(SharedData.stAuthLine.location, SharedData.stAuthLine.currency);
        }

        MakeEvaluationAbilityString();

        SMainMenu._this.RestoreScene();
		
		// The ads SDK connects once per process with the LINE user mid. Its completion callback is
		// empty, so nothing waits on the result.
		if (_bLineAdsSdk == false)
        {
            string _strApiKey = "YOUR_LINE_ADS_API_KEY";
            string _strSecretKey = "YOUR_LINE_ADS_SECRET_KEY";
            string _strLineUserId = SharedData.stAuthLine.mid;

            LineAdsSdk.RequestConnect(
                _strApiKey,
                _strSecretKey,
                _strLineUserId,
                () =>
                {
                }
            );
            _bLineAdsSdk = true;
        }

        // Called on every InitHome, first or later.
        T3LinePlugin.LineAggregateRequest();
    }

    public void RequestProductCurrency()
    {
    }

	public static void RequestProduct()
	{
	}


	/// <summary>
	/// Stores location and currency in stAuthLine, then sends the location, the socket's local IP
	/// and the access token as byte arrays, each after its length. The currency is stored but not
	/// sent.
	/// </summary>
	public static void RequestBillingInfo(string strLocation, string strCurrency)
	{
		SharedData.stAuthLine.location = strLocation;
		SharedData.stAuthLine.currency = strCurrency;

		byte[] pchCountry = AMisc.StringToByte(strLocation);
        string localIP = BaseScene._loginNet._socket.LocalIP;
        byte[] pchIP = AMisc.StringToByte(localIP);
        string accessToken = SharedData.stAuthLine.accessToken;
        byte[] pchToken = AMisc.StringToByte(accessToken);
        Debug2.Log(string.Format(">>>> SHome.RequestBillingInfo >> strLocation:{0}, strCurrency:{1}, strIP:{2}", strLocation, strCurrency, localIP));
        BaseScene._loginNet._kProxyCache.RequestBillingInfo(Defines.E_SERVICE.CACHE, 
                                                            pchIP.Length, pchIP,
                                                            pchCountry.Length, pchCountry, 
                                                            pchToken.Length, pchToken);
	}

    /// <summary>
    /// Moves one home badge in, with its index in obj[0], which must be a boxed int. An index past
    /// the badge list is ignored. Nothing moves while the rookie-league first tutorial bit is unset
    /// or any tutorial is running.
    /// </summary>
    private void OptionMoveIn(object[] obj)
    {
        if ((SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.ROOKIELG && !SharedData.abitTutorial[0]) ||
            STutorial.IsRun())
        {
            return;
        }
        int iIdx = (int)obj[0];
        if (_listHomeBadge.Count > iIdx)
        {
            _listHomeBadge[iIdx].MoveIn();
        }
    }

    /// <summary>
    /// Lowers the bottom menu and moves every home badge out, clearing the screen for the option
    /// view.
    /// </summary>
    public void ClickHomeOption()
    {
        SMainMenu._this.BottomMenuDown();
        for (int i = 0; i < _listHomeBadge.Count; i++ )
        {
            _listHomeBadge[i].MoveOut();
        }
    }

    /// <summary>
    /// Rebuilds every home badge from SharedData. It is called from InitHome, BackHome and the
    /// letter box count reply. Every badge is first cleared to 0, and each later step can only
    /// raise one of them, so badges set earlier are not left behind.
    /// </summary>
    public void SetBadge()
    {
        for (int i = 0; i < _listHomeBadge.Count; i++)
        {
            _listHomeBadge[i].SetBadge(i, 0);
        }
        _listHomeBadge[(int)E_HOMEBADGE.MESSAGE].SetBadge((int)E_HOMEBADGE.MESSAGE, _iMessageCount);
        // The achievement badge uses the first sheet entry, in sheet order, that is achieved but
        // not yet rewarded. Its title and description go on the badge.
        if (HomeSheet.Instance.listAchievementSheet != null)
        {
            List<Defines.STAchievementSheet> listAchievement = HomeSheet.Instance.listAchievementSheet;
            if (listAchievement != null && SharedData.abitAchievement != null && SharedData.abitAchievementReward != null)
            {
                //업적
                for (int i = 0; i < listAchievement.Count; i++)
                {
                    if (SharedData.abitAchievement[listAchievement[i].iIndex] == true &&
                        SharedData.abitAchievementReward[listAchievement[i].iIndex] == false)
                    {
                        _listHomeBadge[(int)E_HOMEBADGE.ACHIEVE].SetBadge((int)E_HOMEBADGE.ACHIEVE, 1, listAchievement[i].stAchievementStringSheet.strAchievementTitle, listAchievement[i].stAchievementStringSheet.strAchievementDescription);
                        break;
                    }
                }
            }
        }
        // Computed once before the loop. When true, the inner test below passes for the first
        // mission that clears the outer filter, whatever that mission's own bits are.
        bool bIsNewMission = HomeSheet.Instance.listMissionSheet != null && IsNewMission();
        if (HomeSheet.Instance.listMissionSheet != null)
        {
            List<Defines.STMissionSheet> listMission = HomeSheet.Instance.listMissionSheet;
            for (int i = 0; i < listMission.Count; i++)
            {
                Defines.STMissionSheet stMissionSheet = listMission[i];
                // By && and || precedence this reads (same game type and today's season day) or an
                // all-days mission or an all-games mission.
                if (SharedData.stTeamInfo.eGameType == stMissionSheet.eGameType && SharedData.stTeamInfo.iDayOfSeason == stMissionSheet.iMissionDay || stMissionSheet.iMissionDay == (int)TEAM_TOPMENU_TYPE.DAY_ALL ||
                    E_GAMESTYPE.ALLGAME == stMissionSheet.eGameType)
                {
                    if (SharedData.abitMission[listMission[i].iIndex] == true &&
                        SharedData.abitMissionReserve[listMission[i].iIndex] == true &&
                        SharedData.abitMissionReward[listMission[i].iIndex] == false ||
                        bIsNewMission == true)
                    {
                        _listHomeBadge[(int)E_HOMEBADGE.MISSION].SetBadge((int)E_HOMEBADGE.MISSION, 1, listMission[i].strTitle, listMission[i].strDesc, true);
                        break;
                    }
                }
            }
            // In the rookie league the mission badge can also come from the first tutorial mission
            // whose reward bit is unset. Its last argument is false, while ordinary missions pass
            // true.
            if (SharedData.stTeamInfo.eGameType == E_GAMESTYPE.ROOKIELG)
            {
                try
                {
                    List<Defines.STMissionSheet> listMissionSheet = listMission.Where(row => (int)E_HOMEQUEST_TYPE.TUTORIAL == row.iMissionDay).ToList();
                    for (int i = 0; i < listMissionSheet.Count; i++)
                    {
                        if (listMission[i].iMissionDay == (int)E_HOMEQUEST_TYPE.TUTORIAL)
                            continue;
                        // The Lua table maps a mission ID to a one-based tutorial index;
                        // subtracting 1 makes it a zero-based index into abitTutorialReward.
                        int iIdx = T3Lua.GetInt("Tutorial_Quest_idx", listMissionSheet[i].iMissionID, 1) - 1;
                        if (SharedData.abitTutorialReward[iIdx] == false)
                        {
                            _listHomeBadge[(int)E_HOMEBADGE.MISSION].SetBadge((int)E_HOMEBADGE.MISSION, 1, listMissionSheet[i].strTitle, listMissionSheet[i].strDesc, false);
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
        }
        else
        {
            if (HomeSheet.Instance.listMissionSheet != null)
            {
                List<Defines.STMissionSheet> listMission = HomeSheet.Instance.listMissionSheet;
                for (int i = 0; i < listMission.Count; i++)
                {
                    Defines.STMissionSheet stMissionSheet = listMission[i];
                    if (SharedData.stTeamInfo.eGameType == stMissionSheet.eGameType && SharedData.stTeamInfo.iDayOfSeason == stMissionSheet.iMissionDay || stMissionSheet.iMissionDay == (int)TEAM_TOPMENU_TYPE.DAY_ALL)
                    {
                        if (SharedData.abitMission[listMission[i].iIndex] == true &&
                            SharedData.abitMissionReserve[listMission[i].iIndex] == true &&
                            SharedData.abitMissionReward[listMission[i].iIndex] == false)
                        {
                            _listHomeBadge[(int)E_HOMEBADGE.MISSION].SetBadge((int)E_HOMEBADGE.MISSION, 1, listMission[i].strTitle, listMission[i].strDesc, true);
                            break;
                        }
                    }
                }
            }
        }
        // Finds the first schedule with nonzero game and schedule IDs whose reward icon is SHOW.
        // Find yields the type's default when none matches, and the main menu receives that value
        // as it is.
        Defines.STSchedule stScheduleShowReward =
            SharedData.listSchedule.Find(
                delegate (Defines.STSchedule element)
                {
                    return element.iGameID != 0 && element.iScheduleID != 0 && Defines.E_REWARD_ICON.SHOW == element.eReward;
                }
            );
        SMainMenu._this.SetScheduleBadge(stScheduleShowReward);
    }

    /// <summary>
    /// Rebuilds the mission list the mission screen would show and reports whether any entry has
    /// _bTry other than true. First come today's daily missions, then today's game-type missions,
    /// then tutorials or, when there are none, one main quest. The result only drives the mission
    /// badge in SetBadge.
    /// </summary>
    public bool IsNewMission()
    {
        List<HomeMissions.STMission> listMission = new List<HomeMissions.STMission>();

        //일간퀘스트 로드
        List<Defines.STMissionSheet> listMissionSheetTmp = HomeSheet.Instance.listMissionSheet.Where(row => row.eGameType == E_GAMESTYPE.ALLGAME && row.iGameLevel == 9999 && row.iMissionLevelStep == 0).ToList();
        for (int i = 0; i < listMissionSheetTmp.Count; i++)
        {
            if (SharedData.stTeamInfo.iDayOfSeason == listMissionSheetTmp[i].iMissionDay)
            {
                int iMissionIdx = listMissionSheetTmp[i].iIndex;

                if (SharedData.abitMissionReward[iMissionIdx] == false &&
                    SharedData.abitMissionReserve[iMissionIdx] == false)
                {
                    listMission.Add(
                        new HomeMissions.STMission(
                            iMissionIdx, HomeMissions.E_MISSION_TYPE.NORMAL, listMissionSheetTmp[i],
                            SharedData.abitMissionReserve[iMissionIdx], SharedData.abitMission[iMissionIdx], SharedData.abitMissionReward[iMissionIdx]
                            )
                        );
                }
            }
        }

        // Game-type missions match the team's game type and level. A mission for today is added
        // only if no collected mission already has its iMissionLevel and it is not rewarded. A
        // daily mission at level 2 therefore hides a level-2 game-type mission.
        List<Defines.STMissionSheet> listMissionSheet = HomeSheet.Instance.listMissionSheet.Where(row => row.eGameType == SharedData.stTeamInfo.eGameType && row.iGameLevel == SharedData.stTeamInfo.iGameLevel).ToList();
        for (int i = 0; i < listMissionSheet.Count; i++)
        {
            if (SharedData.stTeamInfo.iDayOfSeason == listMissionSheet[i].iMissionDay)
            {
                HomeMissions.STMission stMission = listMission.Find(
                        delegate (HomeMissions.STMission element)
                        {
                            return element._stMissionSheet.iMissionLevel == listMissionSheet[i].iMissionLevel;
                        }
                    );
                if (stMission == null)
                {
                    int iMissionIdx = listMissionSheet[i].iIndex;
                    Debug.Log("desc : " + listMissionSheet[i].strDesc + "reserve = " + SharedData.abitMissionReserve[iMissionIdx]);

                    if (SharedData.abitMissionReward[iMissionIdx] == false)
                    {
                        listMission.Add(
                                new HomeMissions.STMission(
                                    iMissionIdx, HomeMissions.E_MISSION_TYPE.NORMAL, listMissionSheet[i],
                                    SharedData.abitMissionReserve[iMissionIdx], SharedData.abitMission[iMissionIdx], SharedData.abitMissionReward[iMissionIdx]
                                    )
                                );
                    }
                }
            }
        }


        //튜토리얼 로드
        List<Defines.STMissionSheet> listMissionSheetTutorial = HomeSheet.Instance.listMissionSheet.Where(row => row.eGameType == SharedData.stTeamInfo.eGameType && row.iGameLevel == SharedData.stTeamInfo.iGameLevel).ToList();
        bool bHaveNormalMission = false;
        // A first entry at mission level 0 is dropped before tutorials and main quests are put in
        // front.
        if (listMission.Count > 0)
        {
            if(listMission[0]._stMissionSheet.iMissionLevel == 0)
            {
                listMission.RemoveAt(0);
            }
        }
        for (int i = 0; i < listMissionSheetTutorial.Count; i++)
        {
            if (listMissionSheetTutorial[i].iMissionDay != (int)E_HOMEQUEST_TYPE.TUTORIAL)
                continue;
            int iIdx = T3Lua.GetInt("Tutorial_Quest_idx", listMissionSheetTutorial[i].iMissionID, 1) - 1;

            if (SharedData.abitTutorialReward[iIdx] == false)
            {
                // Each unrewarded tutorial is inserted at the front, so later tutorials end up
                // ahead of earlier ones. The flag records that at least one tutorial was added.
                listMission.Insert(0,
                        new HomeMissions.STMission(iIdx, HomeMissions.E_MISSION_TYPE.TUTORIAL, listMissionSheetTutorial[i],
                        SharedData.abitTutorialReserve[iIdx],
                        SharedData.abitTutorial[iIdx], SharedData.abitTutorialReward[iIdx]
                    )
                );
                bHaveNormalMission = true;
            }
        }
        // With no unrewarded tutorial, the first unrewarded MAIN entry among all-game level-9999
        // missions goes to the front, and the search stops there.
        if (!bHaveNormalMission)
        {
            //메인퀘스트 로드
            List<Defines.STMissionSheet> listMissionSheetGrandTmp = HomeSheet.Instance.listMissionSheet.Where(row => row.eGameType == E_GAMESTYPE.ALLGAME && row.iGameLevel == 9999).ToList();
            for (int i = 0; i < listMissionSheetGrandTmp.Count; i++)
            {
                if ((int)E_HOMEQUEST_TYPE.MAIN != listMissionSheetGrandTmp[i].iMissionDay)
                    continue;
                int iMissionIdx = listMissionSheetGrandTmp[i].iIndex;

                if (SharedData.abitMissionReward[iMissionIdx] == false)
                {
                    listMission.Insert(0,
                            new HomeMissions.STMission(iMissionIdx, HomeMissions.E_MISSION_TYPE.MAIN, listMissionSheetGrandTmp[i],
                            SharedData.abitMissionReserve[iMissionIdx], SharedData.abitMission[iMissionIdx], SharedData.abitMissionReward[iMissionIdx])
                    );
                    break;
                }
            }
        }

        // Any collected mission whose _bTry is not true makes the result true; an empty list gives
        // false.
        HomeMissions.STMission stInvalidMission = listMission.Find(delegate (HomeMissions.STMission e) { return e._bTry != true; });

        if (stInvalidMission != null)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Shows or hides the sixth option button and sets _b5thEvent to match. Nothing happens when
    /// that slot is null.
    /// </summary>
    public void EventActive(bool bActive)
    {
        if (_listOption[5] != null)
        {
            _listOption[5].gameObject.SetActive(bActive);
            _b5thEvent = bActive;
        }
    }

    public override void Update()
    {
        // Five seconds after the last girl tap, the message saved at the first tap comes back.
        // Each new tap resets the timer.
        if (_bGirlTouch == true)
        {
            _fTimeTick += Time.deltaTime;
            if (5.0f <= _fTimeTick)
            {
                _bGirlTouch = false;
                _fTimeTick = 0.0f;
                AMisc.SetTextDynamic(_scrHomeHelperMessage._dfontMessage, _strGirlMessage);
				_strGirlMessage = string.Empty;
            }
        }

        // Closes the progress indicator when all four HOME replies have arrived and
        // ResponseTeamBaseInfo was not the last of them. The counter is reset to 0 for the next
        // load.
        if (AMiscGame._iCompleteAsyncLoad == 4)
        {
            AMiscGame._iCompleteAsyncLoad = 0;
            AMisc.Progress(false, true, -1);
        }

        // Every half second the timer resets, _bGachaBadgeTime flips and the badge goes back to
        // local x 0.
        if (_bGachaBadge == true)
        {
            _fGachaBadgeTime += Time.deltaTime;
            if (0.5f <= _fGachaBadgeTime)
            {
                _fGachaBadgeTime = 0f;
                _bGachaBadgeTime = !_bGachaBadgeTime;
                _goGachaBadge.transform.localPosition = new Vector3(0, _goGachaBadge.transform.localPosition.y, _goGachaBadge.transform.localPosition.z);
            }
        }

        // Subtracting 0.5 rather than zeroing keeps the leftover time. While the flag is set,
        // _dicEventDisplay must hold key 106, whose finish date hides the button once server time
        // reaches it.
        if (_b5thEvent)
        {
            _fEventTimeTick += Time.deltaTime;
            if (_fEventTimeTick >= 0.5f)
            {
                _fEventTimeTick -= 0.5f;
                if (SharedData.iServerTimeSec >= SharedData._dicEventDisplay[106].iFinishDate)
                {
                    _b5thEvent = false;
                    _listOption[5].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The four strings are boxed in the order the BILLINGCHARGE case reads them back: product ID,
    /// payload, order ID, token.
    /// </summary>
    public void RequestBillingCharge(string strProductID, string strPayload, string strOderId, string strToken)
    {
        Request((int)E_REQUEST.BILLINGCHARGE, new object[4] { strProductID, strPayload, strOderId, strToken});
    }

    /// <summary>
    /// The values are boxed as int and byte; the BILLINGCHECK case unboxes them with exactly those
    /// types, and any other type would throw.
    /// </summary>
    public void RequestBillingCheck(int nStoreItemID, byte byAppStore)
    {
		Debug.Log("RequestBillingCheck nStoreItemID : " + nStoreItemID+", byAppStore : "+byAppStore);
        Request((int)E_REQUEST.BILLINGCHECK, new object[2] { nStoreItemID, byAppStore});
	}

    /// <summary>
    /// Button tags choose the action. Taps are ignored while T3Loading runs. The shop tags
    /// 2101–2104 and 315 differ only in the billing tab passed to SShop.
    /// </summary>
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        if (T3Loading.IsRun())
        {
            return;
        }
        switch (button.iTag)
        {
            case 311: // 친구
                HomeFriendsLine.InstantiatePrefab(this.gameObject);
                break;

            case 312: // 메시지
                HomeMessages.InstantiatePrefab(this.gameObject);
                break;

            case 313: // 업적
                HomeAchievements.InstantiatePrefab(this.gameObject);
                break;

            case 314: // 미션
                HomeMissions.InstantiatePrefab(this.gameObject);
                break;

            case 315: // 상점
                SMainMenu._this.ChangeScene("SShop", false, false);
                SShop.SetType((int)E_BILLING_TYPE.PRODUCT);
                break;

            case 320: // 여자
                // The current text is saved only at the first tap of a run, so repeated taps
                // within five seconds keep the original message and not a girl line.
                if (_bGirlTouch == false)
                {
                    _strGirlMessage = _scrHomeHelperMessage._dfontMessage.text;
                }
                _bGirlTouch = true;
                _fTimeTick = 0.0f;
                // Random.Range with ints excludes the upper bound, so the index is 0 to 8 for the
                // nine lines.
                AMisc.SetTextDynamic(_scrHomeHelperMessage._dfontMessage, _strGirlMessages[UnityEngine.Random.Range(0, _strGirlMessages.Length)]);
                break;

            case 321: // 순위
                SMainMenu._this.ChangeScene("SLeague", false, false);
                SLeague.SetType((int)SLeague.E_TYPE.RANK);
                break;

            case 322: // 선수
                SMainMenu._this.ChangeScene("SLeague", false, false);
                SLeague.SetType((int)SLeague.E_TYPE.PLAYER);
                break;

            case 323: // 일정
                SMainMenu._this.ChangeScene("SSchedule", false, false);
                SSchedule.SetDayOfSeason(SharedData.stTeamInfo.iDayOfSeason);
                // The schedule screen opens on the tab for the next match's game type, at that
                // match's UTC day. Game types without a case here set no sort type.
                if (_scrHomeNextMatch._stSchedule != null)
                {
                    switch (_scrHomeNextMatch._stSchedule.eGameType)
                    {
                        case E_GAMESTYPE.ROOKIELG:
                        case E_GAMESTYPE.AMALG:
                        case E_GAMESTYPE.PROLG:
                            SSchedule.SetSortType((int)SSchedule.E_TAB.LEAGUE, _scrHomeNextMatch._stSchedule.time.GetTotalDayUTC);
                            break;
                        case E_GAMESTYPE.GREENCUP:
                        case E_GAMESTYPE.YELLOWCUP:
                        case E_GAMESTYPE.REDCUP:
                        case E_GAMESTYPE.PURPLECUP:
                        case E_GAMESTYPE.AMA3LGCUP:
                        case E_GAMESTYPE.AMA2LGCUP:
                        case E_GAMESTYPE.AMA1LGCUP:
						case E_GAMESTYPE.V2CUP:
                        case E_GAMESTYPE.SUPERCUP:
                        case E_GAMESTYPE.PROLGCUP:
                        case E_GAMESTYPE.CLUBWORLDCUP:
                        case E_GAMESTYPE.FACUP:
                            SSchedule.SetSortType((int)SSchedule.E_TAB.CUP, _scrHomeNextMatch._stSchedule.time.GetTotalDayUTC);
                            break;
                        case E_GAMESTYPE.FRIENDLYRANKING:
                            SSchedule.SetSortType((int)SSchedule.E_TAB.FRIENDLYRANKING, _scrHomeNextMatch._stSchedule.time.GetTotalDayUTC);
                            break;
                        case E_GAMESTYPE.USERFRIENDLY:
                        case E_GAMESTYPE.USER:
                            SSchedule.SetSortType((int)SSchedule.E_TAB.FRIENDLY, _scrHomeNextMatch._stSchedule.time.GetTotalDayUTC);
                            break;
                        case E_GAMESTYPE.WORLDTOUR:
                            SSchedule.SetSortType((int)SSchedule.E_TAB.WORLDTOUR, _scrHomeNextMatch._stSchedule.time.GetTotalDayUTC);
                            break;
                    }
                }
                break;

            case 324:
                Request((int)E_REQUEST.LINE5THEVENT); 
                break;

            case 2101:
                SMainMenu._this.ChangeScene("SShop", false, false);
                SShop.SetType((int)E_BILLING_TYPE.MANAGER);
                break;

            case 2102:
                SMainMenu._this.ChangeScene("SShop", false, false);
                SShop.SetType((int)E_BILLING_TYPE.GIRL);
                break;

            case 2103:
                SMainMenu._this.ChangeScene("SShop", false, false);
                SShop.SetType((int)E_BILLING_TYPE.CARD);
                break;

            case 2104:
                SMainMenu._this.ChangeScene("SShop", false, false);
                SShop.SetType((int)E_BILLING_TYPE.ITEM);
                break;
        }
    }

    /// <summary>
    /// Called when the player returns to the home view. It refreshes the badges, tweens the status
    /// bar down over 0.3 s, raises the bottom menu and always returns true.
    /// </summary>
    public bool BackHome()
    {
        SetBadge();
        SMainMenu._this._scrStatusBar.TweenDown(0.0f, 0.3f);
        SMainMenu._this.BottomMenuUp();
        return true;
    }

    /// <summary>
    /// Sends one request to the server. When the socket is not connected it returns before the
    /// progress indicator is shown. Otherwise the indicator opens, and the matching Response method
    /// or a case below is expected to close it. Parameters come boxed in aParam, and each case
    /// unboxes them with exact types.
    /// </summary>
    public override void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);
        if (BaseScene._loginNet._socket.IsConnected() != true)
        {
            return;
        }
        AMisc.Progress(true, true, -1);

        BaseScene._loginNet.SetScene(this);

        // The switch reads the _iRequestState field, not the iRequestState parameter.
        switch (_iRequestState)
        {
            case (int)E_REQUEST.HOME:
                // HOME sends five requests. The four replies that increase
                // AMiscGame._iCompleteAsyncLoad must all arrive before the indicator closes.
                BaseScene._loginNet._kProxyCache.RequestPlayersInfo2(Defines.E_SERVICE.CACHE, 3, 0, 0);
				BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);
                BaseScene._loginNet._kProxyCache.RequestTeamBaseInfo2(Defines.E_SERVICE.CACHE, 0);
                BaseScene._loginNet._kProxyCache.RequestInven(Defines.E_SERVICE.CACHE);
                BaseScene._loginNet._kProxyCache.CheckAuthorization(Defines.E_SERVICE.CACHE);
                break;

            case (int)E_REQUEST.REWARDMISSION:
                BaseScene._loginNet._kProxyCache.RequestRewardMission(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
                break;

            case (int)E_REQUEST.RESERVEQUEST:
                BaseScene._loginNet._kProxyCache.RequestReserveQuest(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
                break;

            case (int)E_REQUEST.REWARDQUEST:
                BaseScene._loginNet._kProxyCache.RequestRewardQuest(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
                break;

            case (int)E_REQUEST.PLAYERINFO:
                // PLAYERINFO and HOME_TICKET close the indicator before sending, so they run
                // without it.
                AMisc.Progress(false, true, -1);
                BaseScene._loginNet._kProxyCache.RequestPlayersInfo2(Defines.E_SERVICE.CACHE, 3, 0, 0);
                break;

            case (int)E_REQUEST.LISTFRIEND:
                BaseScene._loginNet._kProxyCache.RequestListFriend(Defines.E_SERVICE.CACHE);
                break;

            case (int)E_REQUEST.LISTFRIEND_RECOMMAND:
                BaseScene._loginNet._kProxyCache.RequestListRFriend(Defines.E_SERVICE.CACHE);
                break;
            case (int)E_REQUEST.MATCHFRIEND:
                BaseScene._loginNet._kProxyCache.RequestFriendMatch(Defines.E_SERVICE.CACHE, (int)aParam[0]);
                // Friend actions reset the request state to 0 right after sending.
                _iRequestState = 0;
                break;
            case (int)E_REQUEST.DELETEFRIEND:
                BaseScene._loginNet._kProxyCache.RequestDelFriend(Defines.E_SERVICE.CACHE, (int)aParam[0]);
                _iRequestState = 0;
                break;
            case (int)E_REQUEST.ADDFRIEND:
                BaseScene._loginNet._kProxyCache.RequestAddFriend(Defines.E_SERVICE.CACHE, (int)aParam[0]);
                _iRequestState = 0;
                break;
            case (int)E_REQUEST.ACCEPTFRIEND:
                BaseScene._loginNet._kProxyCache.RequestAllowFriend(Defines.E_SERVICE.CACHE, (int)aParam[0]);
                _iRequestState = 0;
                break;
            // Code 25 has no named E_REQUEST member. It sends friend points to the ID in
            // aParam[0].
            case 25:
                BaseScene._loginNet._kProxyCache.RequestSendFriendPoint(Defines.E_SERVICE.CACHE, (int)aParam[0]);
                _iRequestState = 0;
                break;
            case (int)E_REQUEST.LISTFRIEND2:
                BaseScene._loginNet._kProxyCache.RequestListFriend2(Defines.E_SERVICE.CACHE);
                break;
            case (int)E_REQUEST.ADDPLATFORMFRIEND:
                BaseScene._loginNet._kProxyCache.RequestAddPlatformFriend(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte[])aParam[1]);
                break;
            case (int)E_REQUEST.DELPLATFORMFRIEND:
                BaseScene._loginNet._kProxyCache.RequestDelPlatformFriend(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte[])aParam[1]);
                break;
            case (int)E_REQUEST.INVITETOFRIEND:
                BaseScene._loginNet._kProxyCache.RequestInviteToFriend(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte[])aParam[1]);
                break;
            case (int)E_REQUEST.FRIENDMATCH2:
                BaseScene._loginNet._kProxyCache.RequestFriendMatch2(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte[])aParam[1]);
                break;
            case (int)E_REQUEST.SENDPRESENTTOFRIEND:
                BaseScene._loginNet._kProxyCache.RequestSendPresentToFriend(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte[])aParam[1]);
                break;

            case (int)E_REQUEST.SEARCHFRIEND:
                BaseScene._loginNet._kProxyCache.RequestSearchFriend(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte[])aParam[1]);
                break;

            case (int)E_REQUEST.MESSAGE:
                BaseScene._loginNet._kProxyMessage.RequestGetInfoTeamLetterBox(Defines.E_SERVICE.MESSAGE);
                break;

            case (int)E_REQUEST.MESSAGE_RECV:
                BaseScene._loginNet._kProxyMessage.RequestPopLetterTeamLetterBox2(Defines.E_SERVICE.MESSAGE, (int)aParam[0], (byte[])aParam[1]);
                break;

            case (int)E_REQUEST.RELEASEPLAYER:
                // The ID must be boxed as a long; RequestReleasePlayer passes its long argument
                // for that reason.
                BaseScene._loginNet._kProxyCache.RequestReleasePlayer(Defines.E_SERVICE.CACHE, (long)aParam[0]);
                break;
            case (int)E_REQUEST.HOME_TICKET:
                AMisc.Progress(false, true, -1);
                BaseScene._loginNet._kProxyCache.RequestInvenTicketInfo(Defines.E_SERVICE.CACHE, (int)aParam[0]);
                break;

            case (int)E_REQUEST.TUTORIAL:
                int iIdx = (int)aParam[0];
                BaseScene._loginNet._kProxyCache.RequestReserveTutorialQuest(Defines.E_SERVICE.CACHE, iIdx);
                break;

            case (int)E_REQUEST.TUTORIAL_REWARD:
                BaseScene._loginNet._kProxyCache.RequestTutorialReward(Defines.E_SERVICE.CACHE, (int)aParam[0]);
                break;

            case (int)E_REQUEST.BILLINGCHARGE:
                InappBilling.Instance.SendBillingCharge(ref BaseScene._loginNet, (string)aParam[0], (string)aParam[1], (string)aParam[2], (string)aParam[3]);
                break;

            case (int)E_REQUEST.BILLINGCHECK:
                BaseScene._loginNet._kProxyCache.RequestBillingCheck(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte)aParam[1]);
                break;

            case (int)E_REQUEST.OTHER_TEAMINFO:
                BaseScene._loginNet._kProxyCache.RequestOtherTeamInfo2(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
                break;

            case (int)E_REQUEST.POSTSOMETHINGTOES:
                // No request is sent here. The type and text are stored, and the timeline popup
                // calls SendTimeline, which sends them and closes the indicator.
                _iEsType = (int)aParam[0];
                _strSendTimeline = (string)aParam[1];
                PopupTimeline popupTimeline = PopupTimeline.InstantiatePrefab(this.gameObject, _iEsType);
                popupTimeline.SetSendTimeline(SendTimeline);
                break;

            case (int)E_REQUEST.LINE5THEVENT:
                BaseScene._loginNet._kProxyCache.RequestLineEventInfo(Defines.E_SERVICE.CACHE);
                break;
            // Codes without a case, such as LISTFRIEND_ACCEPT or LISTFRIEND_KAKAO, only close the
            // indicator again.
            default:
                AMisc.Progress(false, true, -1);
                break;
        }
    }

    public void RequestPlayersInfo()
    {
        Request((int)E_REQUEST.PLAYERINFO);
    }

    public void RequestLetterBoxCount()
    {
        // Sent directly through the message proxy, with no request state or progress indicator;
        // the reply arrives at ResponseLetterBoxCount.
        BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
    }
    // 우편 수 응답
    public void ResponseLetterBoxCount(int _Count)
    {
        // Stores the server's count and rebuilds all badges so that the message badge shows it.
        _iMessageCount = _Count;
        SetBadge();
    }

    // The players, the schedule and the inventory are three of the HOME load's four replies (the team base
    // info is the other); Update closes the progress indicator once the four are counted.
    public void ResponsePlayersInfo()
    {
        AMiscGame._iCompleteAsyncLoad++;
    }

    public void ResponseLeagueTable(bool bFirst = true)
    {
    }

    public void ResponseInven()
    {
        AMiscGame._iCompleteAsyncLoad++;
    }

    public void ResponseLeagueSchedule()
    {
        AMiscGame._iCompleteAsyncLoad++;
    }

    /// <summary>
    /// The team base info reply is the HOME reply that builds the screen. The sheets are
    /// initialised before InitHome because SetBadge reads them. It then runs the one-time rookie
    /// tutorial check, shows the LINE event image and requests the billing items.
    /// </summary>
    public void ResponseTeamBaseInfo()
    {
        _iRequestState = 0;
        HomeSheet.Instance.Init();
		InitHome();
        if (_bOnceTutorial == false)
        {
            _bOnceTutorial = true;
            if (SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.ROOKIELG && !SharedData.abitTutorial[0])
            {
                // Starts only when the game type is the rookie league and the first tutorial bit
                // is unset.
                STutorial.StartTutorial(101001);
            }
        }

        EventLineImage._bTodayShow = true;
        EventLineImage.InstantiatePrefab(BaseScene._goRoot);

        //Line BillingItems
        BaseScene._loginNet._kProxyCache.RequestBillingItems(Defines.E_SERVICE.CACHE);

        // Counts this reply as one of the four HOME loads. The indicator closes here if it is the
        // last one; otherwise Update closes it when the others arrive.
        AMiscGame._iCompleteAsyncLoad++;
        if (AMiscGame._iCompleteAsyncLoad == 4)
        {
            AMiscGame._iCompleteAsyncLoad = 0;
            AMisc.Progress(false, true, -1);
        }
    }

    public void RequestInvenTicketInfo()
    {
        // Sends the current server time in seconds, which must be boxed as an int for the
        // HOME_TICKET case.
        Request((int)E_REQUEST.HOME_TICKET, SharedData.iServerTimeSec);
    }

    /// <summary>
    /// The server sends totals, so fund and D points are replaced, not added. The open achievements
    /// popup, if any, receives the same reply.
    /// </summary>
    public void ResponseRewardMission(int iIndex, int nTotalFund, int nTotalDPoint)
    {
        SharedData.stTeamInfo.iFPoint = nTotalFund;
        SharedData.stTeamInfo.iDPoint = nTotalDPoint;
        _scrHomeTopAsset.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint);
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
        if (null != HomeAchievements._this)
        {
            HomeAchievements._this.ResponseRewardMission(iIndex, nTotalFund, nTotalDPoint);
        }
        AMisc.Progress(false, true, -1);
    }

    public void ResponseReserveQuest(int iIndex)
    {
        // Forwards the reservation to the open missions popup, if any, and closes the indicator in
        // either case.
        if (null != HomeMissions._this)
        {
            HomeMissions._this.ResponseReserveQuest(iIndex);
        }
        AMisc.Progress(false, true, -1);
    }

    public void ResponseRewardQuest(int iIndex, int nTotalFund, int nTotalDPoint)
    {
        // As with mission rewards, the quest reply carries totals that replace the stored fund and
        // D points.
        SharedData.stTeamInfo.iFPoint = nTotalFund;
        SharedData.stTeamInfo.iDPoint = nTotalDPoint;
        _scrHomeTopAsset.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint);
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
        if (null != HomeMissions._this)
        {
            HomeMissions._this.ResponseRewardQuest(iIndex, nTotalFund, nTotalDPoint);
        }
        AMisc.Progress(false, true, -1);
    }

    public void RequestReleasePlayer(long ui64PlayerId)
    {
        Request((int)E_REQUEST.RELEASEPLAYER, ui64PlayerId);
    }

    /// <summary>
    /// The reply carries the new D point total. The released player is removed from the team list
    /// by ID, and an unknown ID leaves the list unchanged.
    /// </summary>
    public void ResponseReleasePlayer(int lDpoint, long i64PlayerID)
    {
        SharedData.stTeamInfo.iDPoint = lDpoint;
        Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find(
                delegate (Defines.STPlayer element)
                {
                    return (long)element.ui64PlayerID == i64PlayerID;
                }
            );
        if (stPlayer != null)
        {
            SharedData.stTeamInfo.listPlayer.Remove(stPlayer);
        }
        _scrHomeTopAsset.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint);
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
        AMisc.Progress(false, true, -1);
    }

    public void ResponseGetInfoTeamLetterBox(List<Defines.STMessage> listMessage)
    {
        // The list size becomes the stored message count, whether or not the messages popup is
        // open.
        _iMessageCount = listMessage.Count;
        if (null != HomeMessages._this)
        {
            HomeMessages._this.ResponseGetInfoTeamLetterBox(listMessage);
        }
        // With no open HomeMessages popup the progress indicator is closed at once. Otherwise it
        // closes only once the load counter has passed 1, meaning two loads have finished.
        if (null == HomeMessages._this)
        {
            AMisc.Progress(false, true, -1);
            return;
        }
        HomeMessages._this._iLoadDoneCount++;

        if( HomeMessages._this._iLoadDoneCount > 1)
        {
            AMisc.Progress(false, true, -1);
        }
    }

    /// <summary>
    /// Only forwards to an open friends popup; this method does not close the progress indicator.
    /// </summary>
    public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
    {
        if (null != HomeFriends._this)
        {
            HomeFriends._this.ResponseOtherTeamInfo(stOtherTeamInfo);
        }
    }

    /// <summary>
    /// Fund and D point amounts are added to the stored values, not assigned. The popup handling
    /// and any indicator closing are left to HomeMessages.
    /// </summary>
    public void ResponsePopLetterTeamLetterBox(int iErrorRet, int iMessageIndex, int iItemIndex, int iFund, int iDPoint, int nLenBuyInfo, byte[] pchBuyInfo)
    {
        SharedData.stTeamInfo.iFPoint += iFund;
        SharedData.stTeamInfo.iDPoint += iDPoint;
        _scrHomeTopAsset.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint);
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
        if (null != HomeMessages._this)
        {
            HomeMessages._this.ResponsePopLetterTeamLetterBox(iErrorRet, iMessageIndex, iItemIndex, iFund, iDPoint, nLenBuyInfo, pchBuyInfo);
        }
    }

    /// <summary>
    /// Forwards the purchase reply to an open messages popup, then closes the indicator in either
    /// case.
    /// </summary>
    public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<object> listParam)
    {
        if (null != HomeMessages._this)
        {
            HomeMessages._this.ResponseBuyItem(delRunResponseBuyItems, listParam);
        }
        AMisc.Progress(false, true, -1);
    }

    public void BackActionShopPopup()
    {

    }

    /// <summary>
    /// The reply carries the new golden ball total, which replaces iGPoint. The progress indicator
    /// is not closed here.
    /// </summary>
    public void ResponseBillingCharge(int iStoreItemID, int iTotalGoldenBall)
    {
        SharedData.stTeamInfo.iGPoint = iTotalGoldenBall;
        _scrHomeTopAsset.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint);
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
    }

    /// <summary>
    /// The server's billing check reply starts the store purchase through InappBilling with the
    /// store item, app store item and order number.
    /// </summary>
    public void ResponseBillingCheck(int nStoreItemID, int nAppStoreItemID, string strOderNum)
    {
        InappBilling.Instance.PurchaseProduct(nStoreItemID, nAppStoreItemID, strOderNum);
    }

    public void ResponseBillingPurchasingFailded(int nStoreItemID)
    {
    }

    public void ResponseBillingChargeError(int nStoreItemID, int enumResult)
    {
    }

    public void ShowBillingErrorPopupMessage(string strMessage)
    {
    }


    //Vote
    private void SendTimeline()
    {
        UTF8Encoding utf8 = new UTF8Encoding();
        byte[] source = utf8.GetBytes(_strSendTimeline);

        // Languages without a case below keep the default ID 23.
        byte esID = 23;
        switch (SharedData.GetCurrLanguage())
        {
            case LanguageType.ENG: esID = 10; break;
            case LanguageType.JAP: esID = 22; break;
            case LanguageType.THAI: esID = 36; break;
            case LanguageType.INNI: esID = 20; break;
        }

        string accessToken = SharedData.stAuthLine.accessToken;
        byte[] pchToken = AMisc.StringToByte(accessToken);

        BaseScene._loginNet._kProxyCache.RequestPostSomethingToEs(Defines.E_SERVICE.CACHE, _iEsType, esID, pchToken.Length, pchToken, source.Length, source);

        AMisc.Progress(false, true, -1);
    }

    /// <summary>
    /// Builds the shared ability-to-text map once; later calls do nothing while the map is
    /// non-null. Column 4 of each Lua "Evanluation" row holds an ability type and column 16 its
    /// game text ID. Rows 1 to count − 1 are scanned.
    /// </summary>
    public static void MakeEvaluationAbilityString()
    {
        if (SharedData._dicEvaluationAbilityString == null)
        {
            int[] arrAbility = {
            (int)E_ABILITYTYPE_EVALUATION.ATTCOMMON,
            (int)E_ABILITYTYPE_EVALUATION.ATTMIDDLE,
            (int)E_ABILITYTYPE_EVALUATION.ATTSIDE,
            (int)E_ABILITYTYPE_EVALUATION.ATTPOST,
            (int)E_ABILITYTYPE_EVALUATION.SUPPLYMIDDLE,
            (int)E_ABILITYTYPE_EVALUATION.SUPPLYSIDE,
            (int)E_ABILITYTYPE_EVALUATION.SUPPLYPOST,
            (int)E_ABILITYTYPE_EVALUATION.SUPPLYCOMMON,
            (int)E_ABILITYTYPE_EVALUATION.GOALKEEPER,
            (int)E_ABILITYTYPE_EVALUATION.LEADER,
            (int)E_ABILITYTYPE_EVALUATION.ENDURANCE,
            (int)E_ABILITYTYPE_EVALUATION.FORM,
            (int)E_ABILITYTYPE_EVALUATION.SPECIALABILITY,
            (int)E_ABILITYTYPE_EVALUATION.GK_PART,
            (int)E_ABILITYTYPE_EVALUATION.GK_POSITION,
            (int)E_ABILITYTYPE_EVALUATION.COMMON,
            (int)E_ABILITYTYPE_EVALUATION.SIDE,
            (int)E_ABILITYTYPE_EVALUATION.MIDDLE,
            (int)E_ABILITYTYPE_EVALUATION.POST,
            (int)E_ABILITYTYPE_EVALUATION.AVERAGEGOAL,
            (int)E_ABILITYTYPE_EVALUATION.AVERAGEGOALLOST,
            (int)E_ABILITYTYPE_EVALUATION.AVERAGEALLGOAL,
            (int)E_ABILITYTYPE_EVALUATION.LEAGUEPOINT,
            (int)E_ABILITYTYPE_EVALUATION.MANAGERPOWER
            };

            SharedData._dicEvaluationAbilityString = new Dictionary<int, string>();
            int iCount = T3Lua.GetInt("Evanluation_count");
            // iId is not reset between abilities, so each search resumes at the row where the last
            // match was found. Rows must list abilities in arrAbility's order. For example, rows
            // A, B, C searched for A, C, B find A at row 1 and C at row 3, and the search for B
            // starts at row 3 and finds nothing.
            int iId = 1;
            for (int i = 0; i < arrAbility.Length; i++)
            {
                for (; iId < iCount; iId++)
                {
                    int iAbilitytype = T3Lua.GetInt("Evanluation", iId, 4);
                    if (arrAbility[i] == iAbilitytype)
                    {
                        SharedData._dicEvaluationAbilityString[iAbilitytype] = AMiscGame.GetGameText(T3Lua.GetInt("Evanluation", iId, 16));
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the event popup under this scene object and passes it the server's event info. It is
    /// reached through the LINE5THEVENT request sent by button tag 324.
    /// </summary>
    public void ResponseLineEventInfo(Defines.LineEventInfo info)
    {
        Home5thEvent event5th = Home5thEvent.InstantiatePrefab(this.gameObject);
        event5th.init(info);
    }
}
