/*
 * Shows the team's match schedule: one day of the season at a time, filtered by a category tab,
 * with a "next match" panel above the list. Start builds the list from the cached
 * SharedData.listSchedule through ResponseLeagueSchedule and SortList. SortList filters, pads and
 * hands rows to the nested adapter, then calls NextMatch to fill the panel. Taps either open the
 * SMatch scene, after SetMatchInfo writes the chosen match into SMatch._stMatchInfo, or go to the
 * server through Request. The server's answers come back through the Response and Notify methods.
 * Sort type, target day and the one-time notice flag are static, so they carry over between
 * instances of the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Defines;

using Debug = Debug2;
public class SSchedule : GameScene
{
    #region Enums

    /// <summary>
    /// Request ids start at 1. They are passed to Request as int and cast back in its switch.
    /// </summary>
    private enum E_REQUEST_TYPE
    {
        E_REQUEST_LEAGUESCHEDULE = 1,
        E_REQUEST_LEAGUEMATCHRESULT,
        E_REQUEST_MATCHREWARD,
    }
    #endregion

    #region Delegate, Event
    /// <summary>
    /// Feeds schedule rows to the vertical shuttle list view. The view reuses up to 15 cell
    /// objects, each 70 units tall, and fills them through getShuttleIn as rows scroll into place.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        public delegate void AdapterComplete();
        List<Defines.STSchedule> _listData;
        List<GameObject> _listGo;

        public EfficedentAdapter()
        {

        }
        public void OnDestroy()
        {
            _listData.Clear();
        }

        /// <summary>
        /// Stores the caller's list itself as the row source, so later changes to that list are
        /// seen through getCount and getShuttleIn. It forgets the previously tracked cell objects,
        /// without destroying them, before the view builds new ones.
        /// </summary>
        public void SetData(List<Defines.STSchedule> listData)
        {
            _listData  = listData;

            if (null == _listGo)
            {
                _listGo = new List<GameObject>();
            }
            else
            {
                _listGo.Clear();
            }
        }

        public List<Defines.STSchedule> GetData()
        {
            return _listData;
        }
        public List<GameObject> GetGo()
        {
            return _listGo;
        }

        public override int getCount()
        {
            return _listData.Count;
        }
        public override int getShuttleCount()
        {
            return 15;
        }
        public override int getShuttleSeekJump()
        {
            return 1;
        }
        public override int getShuttleWidth()
        {
            return (70);
        }
        /// <summary>
        /// Runs once the view has laid out its cells. It scrolls to the first real row that still
        /// has a reward to claim or no final result, then shows the notice toast if it has not yet
        /// been shown.
        /// </summary>
        public override void Complete()
        {
            base.Complete();
            AMisc.Progress(false, true);

            int iScrollPos = 0;
            for (int iNum = 0; iNum < _listData.Count; iNum++)
            {
                Defines.STSchedule s = _listData[iNum];
                if (s.uiTeamID == 0)
                    continue;

                if ((Defines.E_REWARD_ICON.SHOW == s.eReward) || (Defines.E_RESULT.RESULT != s.eResult))
                {
                    // Targets in the first four rows leave the list at the top. For example, a
                    // target at index 2 keeps position 0, while one at index 9 becomes 9.
                    if (3 < iNum)
                        iScrollPos = iNum;

                    break;
                }
            }

            // Caps the position so that the last seven rows still fill the view. With the 11
            // padded rows SortList always supplies, the cap is 4, so index 9 scrolls to 4.
            GetScrollView().SetPosition(Math.Min(iScrollPos, _listData.Count - 7));

            // The flag is static, so the toast appears once per run of the app, not once per visit
            // to this scene.
            if (SSchedule._bNotiOnce == false)
            {
                SSchedule._bNotiOnce = true;
                Toast(StringData.GetStringFromGameText(T3Lua.GetString("NOTI_REMOVED_GIFT")), 4f);
            }
        }

        /// <summary>
        /// Loads the row prefab only when goProto is null. Because goProto is passed by ref, the
        /// caller keeps the loaded prefab for later calls. Each copy is named "SL" plus its shuttle
        /// index, and ResponseMatchReward builds paths from that name.
        /// </summary>
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                goProto = (GameObject)Resources.Load("prefab/Schedule/ScheduleList");
            }

            GameObject goTemplate = UnityEngine.Object.Instantiate(goProto) as GameObject;
            goTemplate.name = "SL" + iShuttleIdx;
            _listGo.Add(goTemplate);

            return goTemplate;
        }

        /// <summary>
        /// Fills the recycled cell with the row at the data position, which can differ from the
        /// shuttle index. Leaving a cell needs no cleanup.
        /// </summary>
        public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCell(spriteParent, _listData[iPosition], iPosition);
            yield return null;
        }

        public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            yield return null;
        }

        void SetCell(exSpriteBase spriteCell, Defines.STSchedule stData, int iPosition)
        {
            ScheduleList scheduleList = spriteCell.GetComponent<ScheduleList>();
            scheduleList.SetScheduleList(stData, iPosition);

            // The row's match, which the row and result taps (4001, 4002) read back.
            T3BaseButton button = spriteCell.GetComponent<T3BaseButton>();
            if (null != button)
            {
                button._obj = stData;
            }
        }

        void SetCellNull(exSpriteBase spriteCell)
        {
        }
    }
    #endregion

    #region Object Variable
    /// <summary>
    /// Set in Awake so that other scenes and network callbacks can reach the live instance.
    /// </summary>
    public static SSchedule     _this;

    /// <summary>
    /// Category of the list: 0 shows all matches, and 1 to 5 follow E_TAB. It is static, so a new
    /// scene instance keeps the last tab.
    /// </summary>
    static int                  _iSortType;
    public List<T3BaseButton>   _listSort;
    public List<T3DynamicFont>  _listSortFont;
    public T3DynamicFont        _dfontTeamName;
    public T3DynamicFont        _dfontDay;
    public T3ListViewShuttleVertical _listView;

    public GameObject           _goGroup;
    private GameObject          _goScroll;

    /// <summary>
    /// An absolute day, in the same GetTotalDayUTC units as match times, to jump to on the next
    /// SortList. It is -1 when no jump is pending and is reset to -1 once used.
    /// </summary>
    public static int           _iNextMatchDay = -1;

    public T3DynamicFont        _dfontNextMatchLeague;
    public T3DynamicFont        _dfontNextMatchDate;
    public T3DynamicFont        _dfontNextMatchLeft;
    public exSprite             _sprNextMatchLeftEmblem;
    public T3DynamicFont        _dfontNextMatchRight;
    public exSprite             _sprNextMatchRightEmblem;
    public T3BaseButton         _btnNextMatchResult;
    public T3DynamicFont        _dfontNextMatchResult;
    public exSprite             _sprNextMatchReward;

    public List<T3DynamicFont> _listListBarFont;

    /// <summary>
    /// Created in Start. Every rebuild of the list passes through it.
    /// </summary>
    EfficedentAdapter _adapter;

    /// <summary>
    /// The rows on screen: one category and one day, padded to at least 11 entries.
    /// </summary>
    List<Defines.STSchedule> _listSchedule;
    Defines.STSchedule _stScheduleNext;
    /// <summary>
    /// The match last tapped in the list. ResponseLeagueMatchResult, ResponseMatchReward and Replay
    /// read it, so a tap must come before their calls.
    /// </summary>
    Defines.STSchedule _stSchedule;

    /// <summary>
    /// A 1-based day of the season shown by the list, or -1 until Start fills it from the team
    /// info.
    /// </summary>
    private static     int      _iDayOfSeason = -1;
    /// <summary>
    /// Also re-arms _bDayOfSeasonCheck, so a pending _iNextMatchDay may again replace the day in
    /// SortList.
    /// </summary>
    public  static     void SetDayOfSeason(int iDayOfSeason)
    {
        SSchedule._iDayOfSeason = iDayOfSeason;        
        _bDayOfSeasonCheck = true;      
    }
    private static bool _bDayOfSeasonCheck = true;    

    /// <summary>
    /// The highest day the next-day button may reach. SortList recomputes it.
    /// </summary>
    private int _iLastDayOfSeason;

    public static bool          _bNotiOnce = false;

    private GameObject          _goNextMatchBJ;
    private GameObject          _goMyBJ;
    #endregion
    #region Base Mono

    /// <summary>
    /// Sets the tab and an optional absolute day for the next time this scene builds its list.
    /// </summary>
    public static void SetSortType(int iSortType, int iNextMatchDay = -1)
    {
        SSchedule._iSortType = iSortType;
        SSchedule._iNextMatchDay = iNextMatchDay;
    }

    public override void Awake()
    {
        base.Awake();

        _this = this;

        // Tab labels use game text ids 495 upward, one per label in list order. The list bar
        // labels use ids 508 upward.
        for (int iCount = 0; iCount < _listSortFont.Count; iCount++)
        {
            AMiscGame.SetGameText(_listSortFont[iCount], 495 + iCount);
        }

        for (int iCount = 0; iCount < _listListBarFont.Count; iCount++)
        {
            AMiscGame.SetGameText(_listListBarFont[iCount], 508 + iCount);
        }
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();

        SRoot._this.SetBG("bg_schedule_result");

        float fDelay = 0.40f;
        // Each tab slides to local y 0, starting 0.1 s after the previous one. The first starts at
        // 0.4 s.
        for (int iCount = 0; iCount < _listSort.Count; iCount++)
        {
            _listSort[iCount].SetChecked(false);

            iTween.MoveTo(_listSort[iCount].gameObject, iTween.Hash("y", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutExpo, "delay", fDelay, "time", 0.4f));
            fDelay += 0.1f;
        }
        _listSchedule = new List<Defines.STSchedule>();
        _adapter = new EfficedentAdapter();
        _listView.SetAdapter(_adapter);

        // Keeps a day set earlier through SetDayOfSeason and otherwise opens on the team's current
        // day.
        if ((-1 == _iDayOfSeason) && (_bDayOfSeasonCheck == true))
        {
            _iDayOfSeason = SharedData.stTeamInfo.iDayOfSeason;
        }

        // Builds the list straight from the cached shared schedule, with no server request.
        ResponseLeagueSchedule();
        AMisc.Progress(false, true);
    }

    public override void Update()
    {
        // Keeps the header group moving with the list's scroll. Scroll y is clamped to the range
        // -228 to -15, then shifted by 228, so the group y stays between 0 and 213. For example,
        // scroll at -100 puts the group at 128.
        if ( null != _goScroll)
        {
            float fPos = _goScroll.transform.localPosition.y;

            if (-228.0f > fPos )
                fPos = -228.0f;
            if ( -15.0f < fPos )
                fPos = -15.0f;
            fPos += +228.0f;

            _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, fPos, _goGroup.transform.localPosition.z);
        }
        else
        {
            // On the first frame the scroll object is found by its scene path. It is then reset to
            // its top position, -228, together with the group.
            _goScroll = GameObject.Find("SSchedule/Group/List/Scroll");
            _goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, -228.0f, _goScroll.transform.localPosition.z);
            _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0.0f, _goGroup.transform.localPosition.z);
        }
    }
    #endregion

    /// <summary>
    /// Empties the list view and returns the header group to its top before the list is refilled.
    /// </summary>
    private void InitScroll()
    {
        _listView.Clear();

        _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0.0f, _goGroup.transform.localPosition.z);
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        // All taps are ignored while a loading screen runs.
        if ( T3Loading.IsRun() )
            return;

        switch (button.iTag)
        {
        case 4001: // 리시트 전체 선택
            _stSchedule = (Defines.STSchedule)button._obj;
            if (null != _stSchedule)
            {
                switch (_stSchedule.eResult)
                {
                // A finished match needs its result from the server first.
                // ResponseLeagueMatchResult then opens the result view, reading _stSchedule, which
                // is set above.
                case Defines.E_RESULT.RESULT:
                    {
                        SetMatchInfo(Defines.E_MATCHTYPE.RESULT, _stSchedule);
                        Request((int)E_REQUEST_TYPE.E_REQUEST_LEAGUEMATCHRESULT, _stSchedule.iGameID, _stSchedule.iScheduleID, _stSchedule.eGameType, 0);
                    }
                    break;
                case Defines.E_RESULT.READY:
                    {
                        // A ready row opens the match only when both an opponent user number and a
                        // team id are present.
                        if (_stSchedule.iUserNumber != 0 && _stSchedule.uiTeamID != 0)
                        {
                            SetMatchInfo(Defines.E_MATCHTYPE.READY, _stSchedule);
                            SMainMenu._this.ChangeScene("SMatch", false, false, null);
                        }
                    }
                    break;
                case Defines.E_RESULT.PLAY:
                    {
                        T3Time t3Curr = new T3Time(SharedData.iServerTimeSec);
                        T3Time t3st = _stSchedule.time;
                        // Uses the later of the scheduled and the real start time.
                        if (null != _stSchedule.timeReal)
                        {
                            if (_stSchedule.time.TotalSeconds < _stSchedule.timeReal.TotalSeconds)
                            {
                                t3st = _stSchedule.timeReal;
                            }
                        }
                        float fRemainTime = t3st.TotalSeconds - t3Curr.TotalSeconds;
                        // Entry is refused once the match started more than 6 minutes (360 s) ago.
                        // For example, a start at 1000 s with the server at 1400 s gives -400,
                        // which is refused, while 1300 s gives -300, which is allowed.
                        if (-1.0f * 60.0f * 6.0f > fRemainTime)
                        {
                            Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_ENTRANCE")), 3f);
                        }
                        else
                        {
                            SetMatchInfo(Defines.E_MATCHTYPE.PLAY, _stSchedule);
                            SMainMenu._this.ChangeScene("SMatch", false, false, null);
                        }
                    }
                    break;
                case Defines.E_RESULT.NONE:
                    {
                        SetMatchInfo(Defines.E_MATCHTYPE.INFO, _stSchedule);
                        SMainMenu._this.ChangeScene("SMatch", false, false, null);
                    }
                    break;
                }
            }
            break;

        case 4002: // 경기결과
            // The result button sits inside the row, so the match is read from the row's button on
            // its parent. The match opens as a result directly, with no server request.
            _stSchedule = (Defines.STSchedule)button.transform.parent.GetComponent<T3BaseButton>()._obj;
            if (null != _stSchedule)
            {
                SetMatchInfo(Defines.E_MATCHTYPE.RESULT, _stSchedule);
                SMainMenu._this.ChangeScene("SMatch", false, false, null);
            }
            break;
        case 4021:
        case 4022:
        case 4023:
        case 4024:
        case 4025:
        case 4026:
            // Tags 4021 to 4026 map to sort types 0 to 5.
            SortList(button.iTag - 4021);
            break;
        // The previous-day button stops at day 1, and the next-day button stops at
        // _iLastDayOfSeason. Both rebuild the list with the current tab.
        case 4031:
            if (_iDayOfSeason > 1)
            {
                _iDayOfSeason--;
                AMisc.SetTextDynamic(_dfontDay, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSCHEDULE", 1)), _iDayOfSeason));
                SortList();
            }
            break;
        case 4032:
            if (_iLastDayOfSeason > _iDayOfSeason)
            {
                _iDayOfSeason++;
                AMisc.SetTextDynamic(_dfontDay, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSCHEDULE", 1)), _iDayOfSeason));
                SortList();
            }
            break;
        }
    }

    /// <summary>
    /// Copies the match fields into the static SMatch._stMatchInfo. Every caller here does this
    /// just before changing to the SMatch scene.
    /// </summary>
    public static void SetMatchInfo(Defines.E_MATCHTYPE eMatchType, Defines.STSchedule stScheduleResult)
    {
        SMatch._stMatchInfo.eMatchType = eMatchType;
        SMatch._stMatchInfo.iGameID = stScheduleResult.iGameID;
        SMatch._stMatchInfo.iScheduleID = stScheduleResult.iScheduleID;
        SMatch._stMatchInfo.eGamesType = stScheduleResult.eGameType;
        SMatch._stMatchInfo.iGamesLevel = stScheduleResult.iGameLevel;
        SMatch._stMatchInfo.iGamesNode = stScheduleResult.iGameNode;
        SMatch._stMatchInfo.iRound = stScheduleResult.usRound;
        SMatch._stMatchInfo.strTeamName = stScheduleResult.strTeamName;
        SMatch._stMatchInfo.time = stScheduleResult.time;
        SMatch._stMatchInfo.eHomeAway = stScheduleResult.eHomeAway;
        SMatch._stMatchInfo.iUserNumber = stScheduleResult.iUserNumber;
        SMatch._stMatchInfo.iTeamID = (int)stScheduleResult.uiTeamID;
        SMatch._stMatchInfo.iEmblem = stScheduleResult.iEmblem;
    }
    public void Replay()
    {
        SetMatchInfo(Defines.E_MATCHTYPE.REPLAY, _stSchedule);
        SMainMenu._this.ChangeScene("SMatch", false, false, null);
    }
    /// <summary>
    /// Rebuilds the list in a fixed order: reset the scroll, pick the category, resolve the day,
    /// filter to that day, pad, hand the rows to the adapter, mark the tab, and refresh the
    /// next-match panel. Passing -1 keeps the current tab. bRefresh is passed on to the adapter's
    /// notifyDataSetChanged.
    /// </summary>
    void SortList(int iSortType = -1, bool bRefresh = true)
    {
        // 초기화
        InitScroll();

        // 타입설정
        if (-1 != iSortType)
        {
            _iSortType = iSortType;
        }

        // 시즌별로 건지기
        _listSchedule.Clear();
        switch (_iSortType)
        {
        case 1: // 리그
            _listSchedule.AddSchedule(SharedData.listSchedule.Where(row => row.eGameType == Defines.E_GAMESTYPE.PROLG || row.eGameType == Defines.E_GAMESTYPE.AMALG || row.eGameType == E_GAMESTYPE.ROOKIELG).ToList());
            break;
        case 2: // 거인
            _listSchedule.AddSchedule(SharedData.listSchedule.Where(row => row.eGameType == Defines.E_GAMESTYPE.FRIENDLYRANKING).ToList());
            break;
        case 3: // 컵
            _listSchedule.AddSchedule(SharedData.listSchedule.Where(row => 
                row.eGameType == Defines.E_GAMESTYPE.AMA1LGCUP || row.eGameType == Defines.E_GAMESTYPE.AMA2LGCUP || row.eGameType == Defines.E_GAMESTYPE.AMA3LGCUP || row.eGameType == Defines.E_GAMESTYPE.PROLGCUP ||
                row.eGameType == Defines.E_GAMESTYPE.FACUP || 
                row.eGameType == Defines.E_GAMESTYPE.GREENCUP || row.eGameType == Defines.E_GAMESTYPE.YELLOWCUP || row.eGameType == Defines.E_GAMESTYPE.REDCUP || row.eGameType == Defines.E_GAMESTYPE.PURPLECUP ||
                row.eGameType == Defines.E_GAMESTYPE.GREENCUP || row.eGameType == Defines.E_GAMESTYPE.YELLOWCUP || row.eGameType == Defines.E_GAMESTYPE.REDCUP || row.eGameType == Defines.E_GAMESTYPE.PURPLECUP ||
                row.eGameType == Defines.E_GAMESTYPE.CHAMPION_CUP).ToList());
            break;
        case 4: // 유저
            _listSchedule.AddSchedule(SharedData.listSchedule.Where(row => row.eGameType == Defines.E_GAMESTYPE.USERFRIENDLY).ToList());
            break;
        case 5: // 이벤트
            _listSchedule.AddSchedule(SharedData.listSchedule.Where(row => row.eGameType == Defines.E_GAMESTYPE.WORLDTOUR | row.eGameType == Defines.E_GAMESTYPE.WORLDCHALLENGE).ToList());
            break;
        // Any type outside 1 to 5 falls back to 0, which shows every match.
        default:
            _iSortType = 0;
            _listSchedule.AddSchedule(SharedData.listSchedule);
            break;
        }

        var timeSeasonStart = new T3Time(SharedData.stTeamInfo.iDayOfSeasonStart);
        int iStartTotalDay = timeSeasonStart.GetTotalDayUTC;

        // A pending absolute day turns into a 1-based day of the season, but only while the check
        // flag is set. For example, a season start on day 19000 and a next match on day 19004 give
        // day 5. The flag is then cleared, so later rebuilds keep the day the player chose. The
        // pending day is always cleared.
        if (-1 != _iNextMatchDay)
        {
            if(_bDayOfSeasonCheck == true)
            {
                _iDayOfSeason = _iNextMatchDay - iStartTotalDay + 1;
                _bDayOfSeasonCheck = false;
            }
            _iNextMatchDay = -1;
        }

        if (0 < _listSchedule.Count)
        {
            // During the tutorial the day filter is skipped and only day 1 can be reached.
            if(STutorial.IsRun())
                _iLastDayOfSeason = 1;
            else
            {
                // Keeps the rows that fall on the chosen day. The last reachable day comes from
                // the final entry of the whole shared list, whatever the tab. If the chosen
                // category has no rows, the last day keeps its old value.
                _listSchedule = _listSchedule.Where(row => row.time.GetTotalDayUTC == iStartTotalDay + _iDayOfSeason -1).ToList();
                _iLastDayOfSeason = SharedData.listSchedule[SharedData.listSchedule.Count - 1].time.GetTotalDayUTC - iStartTotalDay + 1;
            }
        }

        // 리스트가 작으면 빈 블럭으로 채운다
        for (int iCount = _listSchedule.Count; iCount < 11; iCount++)
        {
            // Blank rows keep the list at least 11 rows long. The adapter's scroll cap relies on
            // this minimum.
            _listSchedule.Add(new Defines.STSchedule());
        }

        _adapter.SetData(_listSchedule);
        _adapter.notifyDataSetChanged(bRefresh);

        for (int iCount = 0; iCount < _listSort.Count; iCount++)
        {
            _listSort[iCount].SetChecked(false);
        }
        // The tab buttons are ordered in reverse of the sort types: type 0 (all) is index 5, and
        // type 5 is index 0. The list must hold at least 6 buttons.
        _listSort[5 - _iSortType].SetChecked(true);
        AMisc.SetTextDynamic(_dfontDay, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSCHEDULE", 1)), _iDayOfSeason));

        NextMatch();

    }

    /// <summary>
    /// Picks the match for the panel from the rows on screen, in this order: the last row that is
    /// ready or playing; then the first row with no result and both ids set; then the last row with
    /// a result. When nothing is found, the panel is cleared and its button disabled.
    /// </summary>
    void NextMatch()
    {
        _stScheduleNext = null;

        // 진행할 차례
        if (0 < _listSchedule.Count)
        {
            for (int iCount = _listSchedule.Count - 1; iCount >= 0; iCount--)
            {
                if (_listSchedule[iCount].eResult == Defines.E_RESULT.READY || _listSchedule[iCount].eResult == Defines.E_RESULT.PLAY)
                {
                    _stScheduleNext = _listSchedule[iCount];
                    break;
                }
            }

            // 비어있는 차례
            if (null == _stScheduleNext)
            {
                for (int iCount = 0; iCount < _listSchedule.Count; iCount++)
                {
                    if (_listSchedule[iCount].iGameID != 0 && _listSchedule[iCount].iScheduleID != 0 && _listSchedule[iCount].eResult == Defines.E_RESULT.NONE)
                    {
                        _stScheduleNext = _listSchedule[iCount];
                        break;
                    }
                }
            }

            // 끝난 차례
            if (null == _stScheduleNext)
            {
                for (int iCount = _listSchedule.Count - 1; iCount >= 0; iCount--)
                {
                    if (_listSchedule[iCount].eResult == Defines.E_RESULT.RESULT)
                    {
                        _stScheduleNext = _listSchedule[iCount];
                        break;
                    }
                }
            }
        }

        if (null != _stScheduleNext)
        {
            // 리그
            AMisc.SetTextDynamic(_dfontNextMatchLeague, AMiscGame.GetLeagueName(_stScheduleNext.eGameType, _stScheduleNext.iGameLevel));
            DateTime dateTime = _stScheduleNext.time.GetDate(true);
            AMisc.SetTextDynamic(_dfontNextMatchDate, string.Format("{0}/{1} {2:00}:{3:00}", dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute));

            // Our team appears on the left for home matches and on the right for away matches.
            if (Defines.E_HOMEAWAY.HOME == _stScheduleNext.eHomeAway)
            {
                AMisc.SetTextDynamic(_dfontNextMatchLeft, SharedData.stTeamInfo.strTeamName);
                AMisc.SetImageByWeb(_sprNextMatchLeftEmblem.gameObject, "emb" + SharedData.stTeamInfo.iEmblem, "emblem");
                AMisc.SetTextDynamic(_dfontNextMatchRight, _stScheduleNext.strTeamName);
                AMisc.SetImageByWeb(_sprNextMatchRightEmblem.gameObject, "emb" + _stScheduleNext.iEmblem, "emblem");
            }
            else
            {
                AMisc.SetTextDynamic(_dfontNextMatchLeft, _stScheduleNext.strTeamName);
                AMisc.SetImageByWeb(_sprNextMatchLeftEmblem.gameObject, "emb" + _stScheduleNext.iEmblem, "emblem");
                AMisc.SetTextDynamic(_dfontNextMatchRight, SharedData.stTeamInfo.strTeamName);
                AMisc.SetImageByWeb(_sprNextMatchRightEmblem.gameObject, "emb" + SharedData.stTeamInfo.iEmblem, "emblem");
            }

            // Icons are hidden by shrinking them to a scale of 0.0001 instead of disabling them.
            // Showing an icon restores scale 1.
            if (Defines.E_REWARD_ICON.SHOW == _stScheduleNext.eReward)
            {
                AMisc.SetAtlasImage(_sprNextMatchReward, "schedule_reward");
                _sprNextMatchReward.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            else
            {
                _sprNextMatchReward.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            }

            _btnNextMatchResult.SetChecked(true);
            _btnNextMatchResult.SetCollide(true);
            // Tapping the panel button can read the chosen match from _obj.
            _btnNextMatchResult._obj = _stScheduleNext;
            // Shown again at full size after a day with no match hid it.
            _btnNextMatchResult.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            switch (_stScheduleNext.eResult)
            {
            case Defines.E_RESULT.RESULT:
                _btnNextMatchResult.SetImage("schedule_lang_type_result_n", "schedule_lang_type_result_p", string.Empty);
                AMiscGame.SetGameText(_dfontNextMatchResult, 504);

                break;
            case Defines.E_RESULT.PLAY:
                _btnNextMatchResult.SetImage("schedule_lang_type_play_n", "schedule_lang_type_play_p", string.Empty);
                AMiscGame.SetGameText(_dfontNextMatchResult, 502);
                break;
            case Defines.E_RESULT.READY:
                _btnNextMatchResult.SetImage("schedule_lang_type_ready_n", "schedule_lang_type_ready_p", string.Empty);
                AMiscGame.SetGameText(_dfontNextMatchResult, 503);
                break;
            case Defines.E_RESULT.NONE:
                _btnNextMatchResult.SetImage("schedule_lang_type_info_n", "schedule_lang_type_info_p", string.Empty);
                AMiscGame.SetGameText(_dfontNextMatchResult, 501);
                break;
            }
        }
        else
        {
            AMisc.SetTextDynamic(_dfontNextMatchLeague, StringData.GetStringFromGameText(T3Lua.GetString("SSCHEDULE", 2)));
            AMisc.SetTextDynamic(_dfontNextMatchDate, string.Empty);
            AMisc.SetTextDynamic(_dfontNextMatchLeft, string.Empty);
            AMisc.SetImage(_sprNextMatchLeftEmblem, AMiscGame._texTrans, false);
            AMisc.SetTextDynamic(_dfontNextMatchRight, string.Empty);
            AMisc.SetImageByWeb(_sprNextMatchRightEmblem.gameObject, "emb" + SharedData.stTeamInfo.iEmblem, "emblem");
            AMisc.SetImage(_sprNextMatchRightEmblem, AMiscGame._texTrans, false);

            // Disables and hides the button and clears its match, so a tap cannot act on a match
            // from an earlier day.
            _btnNextMatchResult.SetChecked(false);
            _btnNextMatchResult.SetCollide(false);
            _btnNextMatchResult._obj = null;
            _btnNextMatchResult.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            AMisc.SetTextDynamic(_dfontNextMatchResult, string.Empty);

            _sprNextMatchReward.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);

            if(_goMyBJ != null)
                GameObject.DestroyImmediate(_goMyBJ);
            if(_goNextMatchBJ != null)
                GameObject.DestroyImmediate(_goNextMatchBJ);
        }
    }

    /// <summary>
    /// base.Request runs before the switch, which reads the _iRequestState field rather than the
    /// argument. When the socket is down, it returns without showing progress. Otherwise progress
    /// stays on until a response handler turns it off.
    /// </summary>
    public override void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);

        if (false == _loginNet._socket.IsConnected())
            return;

        AMisc.Progress(true, true);

        // Registers this scene with _loginNet before the request is sent.
        _loginNet.SetScene(this);
        switch ((E_REQUEST_TYPE)_iRequestState)
        {
        case E_REQUEST_TYPE.E_REQUEST_LEAGUESCHEDULE:  //리그일정
            _loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);
            break;
        case E_REQUEST_TYPE.E_REQUEST_LEAGUEMATCHRESULT:        //리그경기결과
            // Parameter order: game id, schedule id, game type and one more int, which this scene
            // always sends as 0. Each parameter must be a boxed int, or the cast throws.
            _loginNet._kProxyCache.RequestLeagueMatchResult(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (int)aParam[2], (int)aParam[3]);
            break;
        case E_REQUEST_TYPE.E_REQUEST_MATCHREWARD:
            _loginNet._kProxyCache.RequestMatchReward(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (int)aParam[2]);
            break;
        default:
            AMisc.Progress(false, true);
            break;
        }
    }

    /// <summary>
    /// Writes the team name into game text 266 and rebuilds the list with the current tab.
    /// </summary>
    public void ResponseLeagueSchedule()
    {
        AMisc.SetTextDynamic(_dfontTeamName, string.Format(AMiscGame.GetGameText(266), SharedData.stTeamInfo.strTeamName));
        SortList(_iSortType);
    }

    /// <summary>
    /// Clears the reward mark on the row with this schedule id, searching by schedule id alone. It
    /// then opens the result view with the home/away side and game type of _stSchedule, the match
    /// that was tapped.
    /// </summary>
    public void ResponseLeagueMatchResult(int nGamesId, int nScheduleId, Defines.STLeagueMatch stLeagueMatch)
    {
        List<Defines.STSchedule> listSchedule = _adapter.GetData();
        Defines.STSchedule s = listSchedule.Find(element => element.iScheduleID == nScheduleId);
        if (null != s)
        {
            s.eReward = Defines.E_REWARD_ICON.HIDE;
        }

        ScheduleResult._eTweenType = ScheduleResult.E_TWEEN_TYPE.SCHEDULE;

        // 씬이동
        object[] aParam = new object[] { stLeagueMatch, _stSchedule.eHomeAway, _stSchedule.eGameType, gameObject.name, true, true, nGamesId, nScheduleId };
        SMainMenu._this.AddSubScene(gameObject, "Prefab/Schedule/ScheduleResult", aParam);
    }

    /// <summary>
    /// Sends game id, schedule id and game type, in that order.
    /// </summary>
    public void RequestMatchReward(int nGamesID, int nScheduleID, int nGameType)
    {
        Request((int)E_REQUEST_TYPE.E_REQUEST_MATCHREWARD, nGamesID, nScheduleID, nGameType);
    }

    /// <summary>
    /// Hides the reward icon on the next-match panel and clears the reward on the tapped match. It
    /// then sets every active cell's reward icon from its own row, finding each icon by its "SL"
    /// name path. The reward details are passed on to ScheduleResult when it is open, and progress
    /// is turned off.
    /// </summary>
    public void ResponseMatchReward(int nGamesId, int nScheduleId, byte byRet, int nFund, int nDPoint, int nTotalFund, int nTotalDPoint, List<Defines.STItems> listItems, int nFundBuff, int nDPointBuff)
    {
        // sprite hide
        GameObject.Find("Group/Info/Sub1/btnResult/sprReward").transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
        _stSchedule.eReward = Defines.E_REWARD_ICON.HIDE;


        // cell reward
        List<GameObject> listGo = _adapter.GetGo();
        for (int iCount = 0; iCount < listGo.Count; iCount++)
        {
            ScheduleList scheduleCell = listGo[iCount].GetComponent<ScheduleList>();
            if (true == scheduleCell.gameObject.activeSelf)
            {
                if (scheduleCell._stSchedule.iGameID != 0 && scheduleCell._stSchedule.iScheduleID != 0 && scheduleCell._stSchedule.eReward == Defines.E_REWARD_ICON.SHOW)
                {
                    AMisc.SetImage(listGo[iCount].name + "/Reward", "schedule_reward");
                    GameObject.Find(listGo[iCount].name + "/Reward").transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }
                else
                {
                    GameObject.Find(listGo[iCount].name + "/Reward").transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
                }
            }
        }

        // result
        if (null != ScheduleResult._this)
        {
            ScheduleResult._this.ResponseMatchReward( nGamesId, nScheduleId, byRet, nFund, nDPoint, nTotalFund, nTotalDPoint, listItems, nFundBuff, nDPointBuff);
        }
        
        AMisc.Progress(false, true);
    }

    /// <summary>
    /// Looks in the rows on screen for a match with the same game and schedule ids and marks it as
    /// playing. It then rebuilds the list with refresh off. STutorial.IsRunAndNext is called with
    /// "rank" whether or not a row matched.
    /// </summary>
    public void NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
        var s = _listSchedule.Find(element => element.iGameID == nGamesId && element.iScheduleID == nScheduleId);
        if (null != s)
        {
            s.eResult = Defines.E_RESULT.PLAY;
            SortList(-1, false);
        }

        STutorial.IsRunAndNext("rank");

        AMisc.Progress(false, true);
    }

    /// <summary>
    /// The game type is not used. Any change asks the server for the whole schedule again.
    /// </summary>
    public void NotifyGamesType(Defines.E_GAMESTYPE eGameType)
    {
        Request((int)E_REQUEST_TYPE.E_REQUEST_LEAGUESCHEDULE);
    }

    /// <summary>
    /// Rebuilds the list from the shared schedule with the current tab and day, then turns progress
    /// off.
    /// </summary>
    public void NotifyLeagueResult()
    {
        SortList(-1, true);
        AMisc.Progress(false, true);
    }
	public enum E_TAB { LEAGUE = 1, FRIENDLYRANKING, CUP, FRIENDLY, WORLDTOUR }	// sort types of SortList; 0 is all
	public enum STChkIdx { eGameType }
}
