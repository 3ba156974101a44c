/*
 * Builds one World Challenge continent screen inside the main menu and lets the player pick and
 * play the stages on it. InstantiatePrefab loads a prefab for the chosen continent and passes its
 * parameters on to PreStart. PreStart paints the background, reward and title, creates one
 * STWCTeam per stage button, and derives each stage's tour state from the nation-team list and the
 * shared schedule list. Touching a stage stores it as the selected team and opens a popup. The
 * proceed button then either enters an existing match or sends a matching request, whose replies
 * add a schedule and finally switch to the schedule scene.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// SWorldChallenge - 대륙별 UI Scene 클래스
/// </summary>
public class SWCContinent : GameScene
{
    // Static - Public
    public static SWCContinent _this;

    // Prefab
    public List<WCButton> _listStages;
    public T3DynamicFont _fontTitle;
    public T3DynamicFont _fontReward;

    public GameObject _goReward;
    public GameObject _goLevelTitle;
    public exSprite _sprReward;
    public exSprite _sprBg;
    public exSprite _sprLevelBg;

    /// <summary>
    /// Parallel to _listStages: entry i is built from button i in PreStart, and AddNationTeamData
    /// writes team i into it.
    /// </summary>
    List<STWCTeam> _listStagesData = new List<STWCTeam>();

    /// <summary>
    /// Static because InstantiatePrefab sets it before the instance exists; SetTitle and
    /// SetLevelBackground read it later. It must be 0..4 to index arContinentName.
    /// </summary>
    static int _iContinentIdx;

    /// <summary>
    /// Set when a stage is touched and read by the proceed button and by ResponseWcMatch, which
    /// clears it once the match reply is handled.
    /// </summary>
    STWCTeam _stSelectTeam;

    enum E_REQUEST_TYPE
    {
        E_REQUEST_WC_MATCH = 0,
    };

    /// <summary>
    /// The order matches the case indexes in SetTitle and SetLevelBackground; for example, index 2
    /// loads "Prefab/WChallenge/SWChallengeAfrica".
    /// </summary>
    static string[] arContinentName = { "Asia", "NorthAmerica", "Africa", "SouthAmerica", "Europe" };

    /// <summary>
    /// Instantiates the prefab.
    /// </summary>
    /// <returns>The prefab.</returns>
    public static SWCContinent InstantiatePrefab(GameObject goParent, params object[] aParams)
    {
        // Only one instance at a time: _this is set in Awake, and while it is set no second scene
        // is created.
        if (_this != null)
            return null;

        // Parameter layout used here and in PreStart: [0] level (cast to SWChallenge.LEVEL), [1]
        // continent index, [2] reward item ID, [3] List<STWCNationTeam>. An index outside 0..4
        // throws on the array lookup below.
        _iContinentIdx = (int)aParams[1];

        GameObject goPrefabs = (GameObject)Resources.Load("Prefab/WChallenge/SWChallenge" + arContinentName[_iContinentIdx]);
        if (null == goPrefabs)
            return null;

        SWCContinent scene = (SWCContinent)SMainMenu._this.AddSubScene(goParent, goPrefabs);
        // Hands the same parameter array to PreStart, which runs later with it as aoParam.
        scene.SetPreStartParams(aParams);
        return scene;
    }

    public override void Awake()
    {
        base.Awake();

        _this = this;
    }

    protected override void PreStart(object[] aoParam)
    {
        // Moves the scene to x = 1300 while keeping y and z; Start then calls TweenIn on the
        // parent.
        transform.localPosition = new Vector3(1300, transform.localPosition.y, transform.localPosition.z);

        SetLevelBackground((SWChallenge.LEVEL)(int)aoParam[0]);

        // Looks up the reward item by the ID in aoParam[2]. When no item matches, a transparent
        // image and an empty name are shown instead.
        Defines.STItems itemData = SharedData.listItems.Find(element => element._iItemID == (int)aoParam[2]);
        if (itemData != null)
        {
            AMisc.SetImageByWeb(_goReward, "item" + string.Format("{0}", itemData._iResImageID), "item");
            AMisc.SetClip(_sprReward, new Vector2(130, 170), new Vector2(100, 65), new Vector2(0, 0.3f));
            AMisc.SetTextDynamic(_fontReward, itemData._strItemName);
        }
        else
        {
            AMisc.SetImage(_goReward, AMiscGame._texTrans);
            AMisc.SetTextDynamic(_fontReward, string.Empty);
        }

        // The stage data must exist before AddNationTeamData, which indexes _listStagesData by
        // team position. A team list longer than the button list would therefore go out of range.
        for (int i = 0; i < _listStages.Count; ++i)
        {
            _listStagesData.Add(new STWCTeam(i, _listStages[i]._button));
            _listStages[i].SetNation(_listStagesData[i]);
        }

        AddNationTeamData((List<Defines.STWCNationTeam>)aoParam[3]);
        SetTitle();

        base.PreStart(aoParam);
    }

    void SetTitle()
    {
        switch (_iContinentIdx)
        {
            case 0: AMiscGame.SetGameText(_fontTitle, 1516); break;
            case 1: AMiscGame.SetGameText(_fontTitle, 1517); break;
            case 2: AMiscGame.SetGameText(_fontTitle, 1518); break;
            case 3: AMiscGame.SetGameText(_fontTitle, 1519); break;
            case 4: AMiscGame.SetGameText(_fontTitle, 1520); break;
        }
    }

    public override void Start()
    {
        base.Start();

        TweenIn(gameObject.transform.parent.gameObject);
    }

    /// <summary>
    /// Assigns each stage a tour state. Cleared teams become COMPLETE_OPEN, or COMPLETE_PLAY if
    /// they still have an unfinished schedule. Only the first uncleared team is playable: it
    /// becomes OPEN, READY or PLAY, and bIsFirstPlay keeps every later one CLOSE. For example,
    /// [cleared, cleared, not, not] with no pending schedules gives COMPLETE_OPEN, COMPLETE_OPEN,
    /// OPEN, CLOSE.
    /// </summary>
    void AddNationTeamData(List<Defines.STWCNationTeam> listTeam)
    {
        bool bIsFirstPlay = true;

        for (int i = 0; i < listTeam.Count; ++i)
        {
            // Finds a World Challenge schedule for this team's user number that has not yet
            // reached RESULT; null means no pending match for the team.
            Defines.STSchedule data =
                SharedData.listSchedule.Find(element => element.eGameType == Defines.E_GAMESTYPE.WORLDCHALLENGE
                                                     && element.iUserNumber == listTeam[i].iUserNum
                                                     && element.eResult != Defines.E_RESULT.RESULT);

            if (listTeam[i].bClear)
            {
                if (data == null)
                {
                    _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_COMPLETE_OPEN;
                }
                else
                {   // 완료후
                    _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_COMPLETE_PLAY;
                }
            }
            else
            {
                _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_CLOSE;
                // 잠겨있는곳
                if (bIsFirstPlay)
                {
                    if (data == null)
                    {
                        // 오픈
                        _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_OPEN;
                    }
                    else
                    {
                        // 대기
                        if (data.eResult == Defines.E_RESULT.READY)
                        {
                            _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_READY;
                        }
                        else
                        {   // 경기중
                            _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_PLAY;
                        }
                    }

                    bIsFirstPlay = false;
                }
            }

            // Copies the server team fields into the tour record that the popup and the proceed
            // button read later, such as the team ID, level and emblem.
            Defines.STWorldTour worldTour = new Defines.STWorldTour();
            worldTour._iTeamID = listTeam[i].iTeamId;
            worldTour._iUserNumber = listTeam[i].iUserNum;
            worldTour._iWorldTourLevel = listTeam[i].iChallengeIndex; // 1 ~ 7
            worldTour._strTeamName = listTeam[i].strTeamName;
            worldTour._iItemID = listTeam[i].iRewardItemid;
            worldTour._iFund = listTeam[i].sFP;
            worldTour._iEmblem = listTeam[i].sEmblem;
            worldTour._iDPoint = listTeam[i].sDP;
            // 1 marks a cleared team, 0 an uncleared one.
            worldTour.iWtInfo = (listTeam[i].bClear) ? 1 : 0;
            _listStagesData[i]._stWorldTour = worldTour;
        }

        // Drawing runs only after every stage's state has been set.
        NationTeamDraw();
    }

    /// <summary>
    /// The level chooses the level overlay and title image, and the continent index chooses the
    /// background. Both textures come from the World Challenge asset bundle. A level outside the
    /// three cases leaves its names empty.
    /// </summary>
    void SetLevelBackground(SWChallenge.LEVEL level)
    {
        string bgName = string.Empty, levelName = string.Empty, titleName = string.Empty;
        switch (level)
        {
            case SWChallenge.LEVEL.NORMAL:
                levelName = "bg_namal";
                titleName = "top_nomal";
                break;
            case SWChallenge.LEVEL.HARD:
                levelName = "bg_hard";
                titleName = "top_hard";
                break;
            case SWChallenge.LEVEL.HELL:
                levelName = "bg_hell";
                titleName = "top_hell";
                break;
        }

        switch (_iContinentIdx)
        {
            case 0: bgName = "world_asia"; break;
            case 1: bgName = "world_northamerica"; break;
            case 2: bgName = "world_Africa"; break;
            case 3: bgName = "world_Southamerica"; break;
            case 4: bgName = "world_Europe"; break;
        }

        AMisc.SetImage(_sprBg, (Texture2D)SharedData.wwwAssetWorldChallenge.assetBundle.Load(bgName));
        AMisc.SetImage(_sprLevelBg, (Texture2D)SharedData.wwwAssetWorldChallenge.assetBundle.Load(levelName));
        AMisc.SetImage(_goLevelTitle, titleName);
    }

    public override void TweenIn(GameObject goParent)
    {
        base.TweenIn(goParent);
    }

    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);

        // After the tween-in, the status bar goes down and the progress indicator is hidden;
        // TweenOut raises the bar again.
        SMainMenu._this._scrStatusBar.Down();
        AMisc.Progress(false, true, -1);
    }

    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        base.TweenOut(goParent, bDestroy);

        SMainMenu._this._scrStatusBar.Up();
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            case 5200:                  // 스테이지 선택
                // The button's attached object is treated as the stage's STWCTeam, and it becomes
                // the selection used by the proceed button.
                STWCTeam stSelect = (STWCTeam)button._obj;
                if (stSelect != null)
                {
                    _stSelectTeam = stSelect;
                    TourPopup.InstantiatePrefab(gameObject, stSelect);
                }
                break;

            case 9701:                  // 뒤로가기
                SMainMenu._this.BackScene();
                break;

            // What happens depends on the selected stage's state. READY and PLAY enter the match
            // scene only if the first unfinished World Challenge schedule belongs to this team.
            // OPEN and COMPLETE_OPEN leave this scene and request matching for the team's
            // challenge level. Any other state does nothing.
            case 9702:                  // 투어 진행
                if (_stSelectTeam != null)
                {
                    STWCTeam clearTeam = _stSelectTeam;
                    switch (clearTeam._eTourType)
                    {
                        case STour.E_TOUR_TYPE.E_TOUR_READY:
                            // This takes the first unfinished World Challenge schedule of any
                            // team, not one looked up by this team. The team ID check below
                            // decides whether it applies.
                            Defines.STSchedule scheduleReady = SharedData.listSchedule.Find(element => element.eGameType == Defines.E_GAMESTYPE.WORLDCHALLENGE && element.eResult != Defines.E_RESULT.RESULT);

                            if (scheduleReady != null && clearTeam._stWorldTour._iTeamID == scheduleReady.uiTeamID)
                            {
                                SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.READY, scheduleReady);
                                SMainMenu._this.ClearPopup();
                                SMainMenu._this.ChangeScene("SMatch", false);
                            }
                            break;

                        case STour.E_TOUR_TYPE.E_TOUR_OPEN:
                        case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_OPEN:
                            SMainMenu._this.BackScene();
                            // The challenge level (1 to 7) is sent as aParam[0]. The reply arrives
                            // in ResponseWcMatch, which relies on _stSelectTeam still being set.
                            Request((int)E_REQUEST_TYPE.E_REQUEST_WC_MATCH, clearTeam._stWorldTour._iWorldTourLevel);
                            break;

                        case STour.E_TOUR_TYPE.E_TOUR_PLAY:
                        case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_PLAY:
                            Defines.STSchedule schedulePlay = SharedData.listSchedule.Find(element => element.eGameType == Defines.E_GAMESTYPE.WORLDCHALLENGE && element.eResult != Defines.E_RESULT.RESULT); ;
                            if (schedulePlay != null && clearTeam._stWorldTour._iTeamID == schedulePlay.uiTeamID)
                            {
                                // 경기 시작 가능시간 체크
                                T3Time time = new T3Time(SharedData.iServerTimeSec);

                                // Starts from the scheduled time and switches to the real time
                                // only when that is later.
                                T3Time gameTime = schedulePlay.time;
                                
                                // 사전 경기 시간이 실제 경기 시간보다 다음일경우(네트워크 이상으로 변경이 안된 경기가 존재할 수 있음) 체크 시간을 실제 경기 시간으로 변경
                                if (schedulePlay.timeReal != null)
                                {
                                    if(schedulePlay.time.TotalSeconds < schedulePlay.timeReal.TotalSeconds)
                                    {
                                        gameTime = schedulePlay.timeReal;
                                    }
                                }

                                // This is the gap between the match time and the server time. If
                                // the match time is more than 360 seconds behind the server time,
                                // entry is refused with a toast and the scene stays put.
                                float fTemp = gameTime.TotalSeconds - time.TotalSeconds;
                                // For example, with a game time of 1000 and a server time of 1400,
                                // fTemp is -400, so entry is refused; with a server time of 1300,
                                // fTemp is -300 and the match opens.
                                if (-360.0f > fTemp)
                                {
                                    BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_ENTRANCE")), 3.0f);
                                    return;
                                }
                                SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.PLAY, schedulePlay);
                                SMainMenu._this.ClearPopup();
                                SMainMenu._this.ChangeScene("SMatch", false);
                            }
                            break;

                        default:
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Maps each state to the stage button. NONE and CLOSE lock it; OPEN, READY and PLAY unlock it;
    /// the three complete states fill progress to 100 without changing the lock.
    /// </summary>
    void NationTeamDraw()
    {
        for (int i = 0; i < _listStages.Count; ++i)
        {
            switch (_listStagesData[i]._eTourType)
            {
                case STour.E_TOUR_TYPE.E_TOUR_NONE:
                case STour.E_TOUR_TYPE.E_TOUR_CLOSE:                // 잠김
                    _listStages[i].SetLock(true);
                    break;
                case STour.E_TOUR_TYPE.E_TOUR_OPEN:                 // 오픈
                case STour.E_TOUR_TYPE.E_TOUR_READY:                // 대기중
                case STour.E_TOUR_TYPE.E_TOUR_PLAY:                 // 경기중
                    _listStages[i].SetLock(false);
                    break;
                case STour.E_TOUR_TYPE.E_TOUR_COMPLETE:             // 클리어
                case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_OPEN:        // 클리어(경기전)
                case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_PLAY:        // 클리어(경기중)
                    _listStages[i].SetProgress(100.0f);
                    break;
            }
        }
    }

    /// <summary>
    /// The base call records the request state, and the switch reads that stored _iRequestState.
    /// Nothing is sent while the socket is disconnected, and SetScene routes the reply back to this
    /// scene.
    /// </summary>
    public override void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);

        if (!BaseScene._loginNet._socket.IsConnected())
            return;

        BaseScene._loginNet.SetScene(this);

        switch ((E_REQUEST_TYPE)_iRequestState)
        {
            case E_REQUEST_TYPE.E_REQUEST_WC_MATCH:
                {
                    BaseScene._loginNet._kProxyCache.RequestWcMatching(Defines.E_SERVICE.CACHE, (int)aParam[0]);
                }
                break;
        }
    }

    /// <summary>
    /// Handles the matching reply. A schedule with the same schedule and game IDs is reused;
    /// otherwise a new AWAY schedule is built from the selected team, so _stSelectTeam must still
    /// be set here. The list is then re-sorted by lTime, ascending. Afterwards the selection is
    /// cleared and inventory and ticket info are requested, which leads on to ResponseInven.
    /// </summary>
    public void ResponseWcMatch(int nTeamId1, int nTeamId2, int nChallengeIndex, int nChallengeContinent, int nChallengeNation, int nChallengeLevel, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
        AMisc.Progress(true, true, -1);
        Defines.STSchedule newSchedule = SharedData.listSchedule.Find(element => element.iScheduleID == nScheduleId && element.iGameID == nGamesId);

        if (newSchedule == null)
        {
            newSchedule = new Defines.STSchedule();
            newSchedule.iGameID = nGamesId;
            newSchedule.iScheduleID = nScheduleId;
            newSchedule.eGameType = (Defines.E_GAMESTYPE)nGamesType;
            newSchedule.eHomeAway = Defines.E_HOMEAWAY.AWAY;
            newSchedule.iEmblem = _stSelectTeam._stWorldTour._iEmblem;
            newSchedule.strTeamName = _stSelectTeam._stWorldTour._strTeamName;
            newSchedule.uiTeamID = (uint)_stSelectTeam._stWorldTour._iTeamID;
            newSchedule.iUserNumber = _stSelectTeam._stWorldTour._iUserNumber;
            newSchedule.eResult = Defines.E_RESULT.NONE;
            newSchedule.lTime = nTime;
            newSchedule.time = new T3Time(newSchedule.lTime);
            newSchedule.eReward = Defines.E_REWARD_ICON.HIDE;
            SharedData.listSchedule.Add(newSchedule);
            // Keeps the shared schedule list in time order after the insert; for example, times
            // 300, 100 and 200 end up as 100, 200, 300.
            SharedData.listSchedule.Sort((a, b) => a.lTime.CompareTo(b.lTime));
        }

        _stSelectTeam = null;
        BaseScene._loginNet._kProxyCache.RequestInven(Defines.E_SERVICE.CACHE);
        BaseScene._loginNet._kProxyCache.RequestInvenTicketInfo(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec);
    }

    /// <summary>
    /// Ignored while an iTween animation is playing on this object. Otherwise it clears all
    /// sub-scenes and the last scene, sets the sort type to 5, and switches to the schedule scene.
    /// </summary>
    public void ResponseInven()
    {
        if (iTween.IsPlaying(gameObject))
            return;

        AMisc.Progress(true, true, -1);
        SMainMenu._this.ClearAllSubScene();
        SMainMenu._this.ClearLastScene();
        SSchedule.SetSortType(5);
        SMainMenu._this.ChangeScene("SSchedule", false);
        SMainMenu._this._scrStatusBar.Down();
    }

    // Sub class --------------------------------------------------
    public class STWCTeam : STour.STTour
    {
        public T3DynamicFont        _fontStage;

        public STWCTeam(int iStep, T3BaseButton btn)
        {
            _iStep               = iStep;
            _strGameObjectName   = btn.name;
            _go                  = btn.gameObject;
            _btn                 = btn;
            _vec                 = _go.transform.localPosition;
            // Takes the first T3DynamicFont found under the button; VisibleFont shows or hides
            // that font's object.
            _fontStage = _go.GetComponentInChildren<T3DynamicFont>();
        }

        public void VisibleFont(bool visible)
        {
            _fontStage.gameObject.SetActive(visible);
        }
    }
}
