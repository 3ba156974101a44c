/*
 * Runs the pre-match popup for a football match. It shows both sides' lineup strength as six-row
 * bar gauges and two hexagon graphs, and counts down until the match scene can be started. Start
 * picks a path from SMatch._stMatchInfo.eMatchType. The server paths go through Request and come
 * back through ResponseMatchStart, ResponseMatchInfo or ResponseOtherTeamInfo; TESTPLAY builds the
 * data locally. Each response fills the player arrays and formations on SMatch._this, then calls
 * SetBarGraphData and CompleteP1. Update then drives StartGame, which loads the asset bundles and
 * waits for _bReceive. After that it destroys this popup and creates the MPGame prefab under
 * SMatch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

using Defines;
using static vsmMatchFormation;

public class MP1 : PopupScene {
    /// <summary>
    /// Set in Awake to the live popup so that static callers can reach it; it is not cleared in
    /// OnDestroy.
    /// </summary>
    public static MP1 _this;
    /// <summary>
    /// The left, right and centre panels are animated in by TweenP1; only the centre one is scaled
    /// from zero.
    /// </summary>
    public GameObject _goP1L;
    public GameObject _goP1R;
    public GameObject _goP1C;
    GameObject _goP2L;
    GameObject _goP2R;
    GameObject _goBottom;
    /// <summary>
    /// Looked up by path in Awake, so the scene hierarchy must contain these exact names or the
    /// later SetActive and transform calls fail.
    /// </summary>
    GameObject _goTime;
    GameObject _goCount;
    GameObject _goStart;
    /// <summary>
    /// Set when the server reports no match or entry is refused for being late. It makes the PLAY
    /// branch of Update return early from then on.
    /// </summary>
    bool _bNoMatch = false;
    /// <summary>
    /// Records which response last filled this screen; ResponseOtherTeamInfo switches it to
    /// OTHER_TEAMINFO.
    /// </summary>
    public E_MP_RES _eMpRes;
    /// <summary>
    /// Seconds until the scheduled kick-off. Start resets it to zero, Update counts it down each
    /// frame, and StartGame reloads it from server time just before creating MPGame.
    /// </summary>
    public static float _fTimeRemain = 0f;
    /// <summary>
    /// The encoded match blob and its length are kept statically so that they outlive this popup,
    /// which StartGame destroys. ResponseMatchInfo stores the server's blob here and TestPlay
    /// stores a locally encoded one.
    /// </summary>
    public static int _lSizeMatchInfo;
    public static byte[] _pcMatchInfoBuffers;
    /// <summary>
    /// Countdown used by StartGame once bundles are loaded. The game starts when it reaches 3
    /// seconds, and CompleteP1 presets it to 3 for the paths that should not wait.
    /// </summary>
    float _fStartTime;
    /// <summary>
    /// The graph arrays hold six category totals in the order OFF, TEC, GK, DEF, MEN, PHY. The bar
    /// arrays use OFF, TEC, PHY, MEN, DEF, GK, and the Plus arrays hold the bonus added on top of
    /// each bar. All six are allocated together on the first SetBarGraphData call.
    /// </summary>
    int[] _aiGraphDataL;
    int[] _aiGraphDataR;
    int[] _aiBarDataL;
    int[] _aiBarDataR;
    int[] _aiBarDataLPlus;
    int[] _aiBarDataRPlus;
    public MP1Top _top;
    public HexGraph _hexGraphL;
    public HexGraph _hexGraphF;
    /// <summary>
    /// Static flag raised by any response or by TestPlay. StartGame consumes it, so the match scene
    /// is created only after data has arrived.
    /// </summary>
    public static bool _bReceive = false;
    public List<T3DynamicFont> _listGraphFont;
    public T3DynamicFont _dfontLeftLineupFont;
    public T3DynamicFont _dfontRightLineupFont;
    public List<T3DynamicFont> _listLKeyFont;
    public List<T3DynamicFont> _listRKeyFont;
    public List<GameObject> _listLValueBar;
    public List<GameObject> _listRValueBar;
    public List<T3DynamicFont> _listLValueFont;
    public List<T3DynamicFont> _listLValuePlusFont;
    public List<T3DynamicFont> _listRValueFont;
    public List<T3DynamicFont> _listRValuePlusFont;
    /// <summary>
    /// Load state for InstallAssetBundle: 0 means not started, 1 means the coroutine is running,
    /// and 3 means both bundles are ready. StartGame only acts on 0 and 3.
    /// </summary>
    int _iLoadedAssetBundle;
    public override void OnDestroy() {
        // During application quit the base teardown is skipped entirely; otherwise base cleanup
        // runs as usual.
        if(BaseScene._bAppQuit) {
            return;
        }
        base.OnDestroy();
    }
    public override void Awake() {
        base.Awake();
        _this = this;
        // The bottom bar is found through its full path under SMatch, while the time, count and
        // start sprites are found relative to Bottom. The latter two are collapsed to zero scale
        // so they stay invisible until something rescales them.
        _goBottom = GameObject.Find("SMatch/Bottom");
        _goTime = GameObject.Find("Bottom/barBottom/dfont");
        _goCount = GameObject.Find("Bottom/barBottom/sprCount");
        _goStart = GameObject.Find("Bottom/barBottom/sprStart");
        _goStart.transform.localScale = new Vector3(0f, 0f, 1f);
        _goCount.transform.localScale = new Vector3(0f, 0f, 1f);
        // Both hexagon graphs stay hidden until CompleteP1 has data to draw into them.
        _hexGraphL.gameObject.SetActive(false);
        _hexGraphF.gameObject.SetActive(false);
        // Graph labels go in graph order, so slots 2 to 5 get 212, 211, 210 and 209. Each graph
        // slot therefore shows the same text id as its bar row, which gets 207 plus its row index.
        // For example, graph slot 2 is GK and matches bar row 5, which is 207 + 5 = 212.
        AMiscGame.SetGameText(_listGraphFont[0], 207);	// 공격
        AMiscGame.SetGameText(_listGraphFont[1], 208);	// 기술
        AMiscGame.SetGameText(_listGraphFont[2], 212);
        AMiscGame.SetGameText(_listGraphFont[3], 211);
        AMiscGame.SetGameText(_listGraphFont[4], 210);
        AMiscGame.SetGameText(_listGraphFont[5], 209);
        AMiscGame.SetGameText(_dfontLeftLineupFont, 569);
        AMiscGame.SetGameText(_dfontRightLineupFont, 569);
        // The loop runs over the left list's count and indexes the right list with the same index,
        // so both key-font lists need at least that many entries.
        for(int i = 0; i < _listLKeyFont.Count; i++) {
            AMiscGame.SetGameText(_listLKeyFont[i], i + 207);
            AMiscGame.SetGameText(_listRKeyFont[i], i + 207);
        }
    }
    public override void Start() {
        base.Start();
        // Resets per-visit state because the popup instance may be reused. The clock label starts
        // at the scheduled hour and minute.
        SRoot._this.SetBG("bg_2Dbcast");
        _bNoMatch = false;
        _fTimeRemain = 0f;
        _iLoadedAssetBundle = 0;
        _eMpRes = E_MP_RES.MATCH_INFO;
		AMisc.SetTextDynamic(_goTime, string.Format("{0:00}:{1:00}", SMatch._stMatchInfo.time.Hour, SMatch._stMatchInfo.time.Minute));
        TweenP1();
        // READY and INFO ask for request state 1. RESULT and the three play types ask for state 2,
        // but only when both game and schedule IDs are non-zero; with a zero ID nothing is
        // requested and no data will arrive. The play types and TESTPLAY also hide the bottom bar.
        switch(SMatch._stMatchInfo.eMatchType) {
            case E_MATCHTYPE.READY:
            case E_MATCHTYPE.INFO:
                Request(1);
                break;
            case E_MATCHTYPE.RESULT:
                if(SMatch._stMatchInfo.iGameID != 0 && SMatch._stMatchInfo.iScheduleID != 0) {
                    _top.Set(SMatch._stMatchInfo);
                    Request(2);
                }
                break;
            case E_MATCHTYPE.PLAY:
            case E_MATCHTYPE.REPLAY:
            case E_MATCHTYPE.PLAY_TIMESPENT:
                if(SMatch._stMatchInfo.iGameID != 0 && SMatch._stMatchInfo.iScheduleID != 0) {
                    _top.Set(SMatch._stMatchInfo);
                    Request(2);
                }
                _goBottom.SetActive(false);
                break;
            case E_MATCHTYPE.TESTPLAY:
                _top.Set(SMatch._stMatchInfo);
                TestPlay();
                _goBottom.SetActive(false);
                break;
        }
    }
    void TestPlay() {   // 임시 로컬 테스트플레이, 실제 플레이와 무관
        // Fakes a server round trip without the network. The request state is cleared and
        // _bReceive is raised, so StartGame proceeds as if ResponseMatchInfo had arrived.
        _iRequestState = 0;
        _bReceive = true;
        SMatch._stMatchInfo.eMatchType = E_MATCHTYPE.TESTPLAY;
        // Both sides come from the player's own team. The left side uses formation 1 and the right
        // side uses formation 2.
        SMatch._this._stFmtL = SharedData.stTeamInfo.stFmtFormation1;
        SMatch._this._stFmtR = SharedData.stTeamInfo.stFmtFormation2;
        // Left players are those whose formation slot 1 is below 100, sorted by that slot. Each is
        // cloned and given the same value in slot 2, so later code can read either slot and get
        // the same position.
        List<STPlayer> listL = SharedData.stTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx1 < 100).OrderBy(row => row.iTeamFormatIdx1).ToList();
        SMatch._this._aPlayerL = new STPlayer[listL.Count];
        for(int i = 0; i < listL.Count; i++) {
            SMatch._this._aPlayerL[i] = new STPlayer();
            SMatch._this._aPlayerL[i] = listL[i].Clone();
            SMatch._this._aPlayerL[i].iTeamFormatIdx2 = SMatch._this._aPlayerL[i].iTeamFormatIdx1;
        }
        // The right side mirrors the left but keys on slot 2 and copies it into slot 1.
        List<STPlayer> listR = SharedData.stTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx2 < 100).OrderBy(row => row.iTeamFormatIdx2).ToList();
        SMatch._this._aPlayerR = new STPlayer[listR.Count];
        for(int j = 0; j < listR.Count; j++) {
            SMatch._this._aPlayerR[j] = new STPlayer();
            SMatch._this._aPlayerR[j] = listR[j].Clone();
            SMatch._this._aPlayerR[j].iTeamFormatIdx1 = SMatch._this._aPlayerR[j].iTeamFormatIdx2;
        }
        SetBarGraphData(SMatch._this._aPlayerL.ToList(), SMatch._this._aPlayerR.ToList());
        if(SMatch._this._stOtherTeamInfo == null) {
            SMatch._this._stOtherTeamInfo = new STTeamInfo();
        }
        // Both branches write the player's own uniform and a zero BJ, so home or away makes no
        // difference here.
        if(SMatch._stMatchInfo.eHomeAway == E_HOMEAWAY.HOME) {
            SMatch._this._stOtherTeamInfo.iUniform = SharedData.stTeamInfo.iUniform;
            SMatch._this._stOtherTeamInfo.iBJ = 0;
        } else {
            SMatch._this._stOtherTeamInfo.iUniform = SharedData.stTeamInfo.iUniform;
            SMatch._this._stOtherTeamInfo.iBJ = 0;
        }
        SMatch._this._stOtherTeamInfo.iEmblem = SMatch._stMatchInfo.iEmblem;
        SMatch._stMatchInfo.ePredictedResult = E_MATCH_RESULT.NONE;

        // The local lineup is encoded into the same buffer form the server sends, seeded with the
        // current server time. It is then published through the static buffer fields that
        // ResponseMatchInfo would otherwise fill.
        MatchInfoConverter cEncode = new MatchInfoConverter();
        cEncode._iRand = SharedData.iServerTimeSec;
        cEncode._iGameinfo = 0;
        cEncode._stFmtL = SMatch._this._stFmtL;
        cEncode._stFmtR = SMatch._this._stFmtR;
        cEncode._listPlayerL = new List<STPlayer>();
        for(int i = 0; i < SMatch._this._aPlayerL.Length; ++i) {
            cEncode._listPlayerL.Add(SMatch._this._aPlayerL[i]);
        }
        cEncode._listPlayerR = new List<STPlayer>();
        for(int i = 0; i < SMatch._this._aPlayerR.Length; ++i) {
            cEncode._listPlayerR.Add(SMatch._this._aPlayerR[i]);
        }
        cEncode.Make();
        _pcMatchInfoBuffers = cEncode.GetBuffers();
        _lSizeMatchInfo = _pcMatchInfoBuffers.Length;

        // CompleteP1 presets _fStartTime to 3 for TESTPLAY, so StartGame runs without the usual
        // 3-second wait once the bundles are loaded.
        CompleteP1();
        AMisc.Progress(false, true);
    }
    public override void Request(int iRequestState, params object[] aParam) {
        // The base call always runs. The forwarding below is skipped when the login socket is
        // down, so no follow-up is sent in that case.
        base.Request(iRequestState, aParam);
        if(BaseScene._loginNet._socket.IsConnected() == false) {
            return;
        }
        // State 1 is forwarded to SMatch as its request 2, and state 2 as its request 4. Any other
        // state just hides the progress indicator. Nothing is forwarded when SMatch._this is null.
        switch(iRequestState) {
            case 1:
                if(null != SMatch._this) {
                    SMatch._this.Request(2);
                }
                break;
            case 2:
                if(null != SMatch._this) {
                    SMatch._this.Request(4);
                }
                break;
            default:
                AMisc.Progress(false, true);
                break;
        }
    }
    public override void Update() {
        // READY and INFO never start the game from here. REPLAY and TESTPLAY call StartGame every
        // frame, which itself waits for bundles and data. PLAY waits on the kick-off countdown
        // first.
        switch(SMatch._stMatchInfo.eMatchType) {
            case E_MATCHTYPE.READY:	// 준비
            case E_MATCHTYPE.INFO:	// 정보확인
                break;
            case E_MATCHTYPE.REPLAY:	// 재경기
                StartGame();
                break;
            case E_MATCHTYPE.TESTPLAY:
                StartGame();
                break;
            case E_MATCHTYPE.PLAY:	// 경기
                if(_bNoMatch == true) {
                    return;
                }
                // Start sets _fTimeRemain to zero, so the first PLAY frame already falls into the
                // else branch. There, the lateness check and StartGame run every frame until the
                // game starts.
                _fTimeRemain -= Time.deltaTime;
                if(0f < _fTimeRemain) {
                    AMisc.SetTextDynamic(_goTime, string.Format("{0:00}:{1:00}", SMatch._stMatchInfo.time.Hour, SMatch._stMatchInfo.time.Minute));
                } else {
                    // Uses the later of the scheduled time and the server-reported real start
                    // time, the latter being set by ResponseMatchStart.
                    T3Time timeReal = SMatch._stMatchInfo.time;
                    if(SMatch._stMatchInfo.timeReal != null && SMatch._stMatchInfo.time.TotalSeconds < SMatch._stMatchInfo.timeReal.TotalSeconds) {
                        timeReal = SMatch._stMatchInfo.timeReal;
                    }
                    T3Time timeServer = new T3Time(SharedData.iServerTimeSec);
                    // This is how far the later of the scheduled time and the real start time lies
                    // ahead of server time. If it is more than 360 seconds in the past, entry is
                    // refused once and _bNoMatch blocks further checks.
                    float fRemainTime = timeReal.TotalSeconds - timeServer.TotalSeconds;
                    // Example: timeReal 1000 s and server 1400 s give -400, which is refused;
                    // server 1300 s gives -300, which goes on to StartGame.
                    if(fRemainTime < -360f) {
                        UnityEngine.Debug.Log("MP1._fTimeRemain " + fRemainTime + "   " + SMatch._stMatchInfo.time.TotalSeconds + "    " + timeServer.TotalSeconds);
                        Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_ENTRANCE")), 3f);
                        _bNoMatch = true;
                        return;
                    }
                    StartGame();
                }
                break;
        }
    }
    public void StartGame() {
        // The first call starts the bundle loader. Calls made while it runs, with state 1, do
        // nothing. Once it reaches state 3, each call adds the frame time until 3 seconds have
        // built up.
        if(_iLoadedAssetBundle == 0) {
            _iLoadedAssetBundle = 1;
            StartCoroutine(InstallAssetBundle());
        } else if(_iLoadedAssetBundle == 3) {
            _fStartTime += Time.deltaTime;
            if(_fStartTime < 3f) {
                return;
            }

            // Without a received response the method keeps returning here. _fStartTime stays at 3
            // or more, so the game starts on the first frame after data arrives.
            if(_bReceive) {
                _bReceive = false;
                _fStartTime = 0f;

                // The popup and the P2L and P2R panels are destroyed, the top bar is slid to y
                // 250, and tutorial steps are advanced. _fTimeRemain is reset to seconds until the
                // scheduled time, and MPGame is created as a child of SMatch.
                DestroyObject(gameObject);
                GameObject goL = GameObject.Find("P2L");
                DestroyObject(goL);
                GameObject goR = GameObject.Find("P2R");
                DestroyObject(goR);
                _goBottom.SetActive(false);

                iTween.MoveTo(_top.gameObject, iTween.Hash("y", 250f, "easeType", iTween.EaseType.easeOutQuart, "time", 0.5f));
                STutorial.IsRunAndNext("rank", 0f, 13);
                STutorial.IsRunAndNext("1", 0f, 24);
                T3Time t3Time = new T3Time(SharedData.iServerTimeSec);
                _fTimeRemain = SMatch._stMatchInfo.time.TotalSeconds - t3Time.TotalSeconds;
                GameObject goPrefabMPGame = (GameObject)Resources.Load("Prefab/Match/MPGame");
                var goMPGame = (GameObject)Instantiate(goPrefabMPGame);
                goMPGame.name = "MPGame";
                T3BaseObject.SetParent(goMPGame, SMatch._this.gameObject);
            }
        }
    }
    IEnumerator InstallAssetBundle() {
        // Each bundle is loaded from the persistent data folder only if SharedData does not
        // already hold it, so later visits skip the wait. Each load yields one frame at a time
        // until the WWW request is done.
        if(SharedData.wwwAssetUniform == null) {
            UnityEngine.Debug.Log("start Uniform");
            SharedData.wwwAssetUniform = new WWW("file:///" + Application.persistentDataPath + "/uniform." + AMisc.GetPlatformName() + ".unity3d");
            while(!SharedData.wwwAssetUniform.isDone) {
                yield return null;
            }
            UnityEngine.Debug.Log("end Uniform");
        }
        // Unused assets are released after each bundle step to free memory before the next load.
        Resources.UnloadUnusedAssets();
        if(SharedData.wwwAssetData3D == null) {
            UnityEngine.Debug.Log("start Data3D");
            SharedData.wwwAssetData3D = new WWW("file:///" + Application.persistentDataPath + "/data3d." + AMisc.GetPlatformName() + ".unity3d");
            while(!SharedData.wwwAssetData3D.isDone) {
                yield return null;
            }
            UnityEngine.Debug.Log("end Data3D " + SharedData.wwwAssetData3D.bytes.Length);
        }
        Resources.UnloadUnusedAssets();

        // Signals StartGame that both bundles are present.
        _iLoadedAssetBundle = 3;
    }
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
        // Each lineup button opens its side's lineup only when that side's player array exists and
        // is not empty. Names other than btnLineUpL and btnLineUpR are ignored.
        if(null != SMatch._this) {
            if(button.name.CompareTo("btnLineUpL") == 0) {
                if(SMatch._this._aPlayerL != null && 0 < SMatch._this._aPlayerL.Length) {
                    SMatch._this.LeftLineUp();
                }
            } else if(button.name.CompareTo("btnLineUpR") == 0) {
                if(SMatch._this._aPlayerR != null && 0 < SMatch._this._aPlayerR.Length) {
                    SMatch._this.RightLineUp();
                }
            }
        }
    }
    /// <summary>
    /// Widens the grow side's bar to 336 over 0.5 s and moves its name label to iTextPosX. After a
    /// 0.5 s delay, it fades the grow side's score and the strHide object up to full alpha over 0.2
    /// s.
    /// </summary>
    public void TweenTopbarBack(string strGrow, string strHide, int iTextPosX) {
        GameObject goGrow = GameObject.Find(strGrow + "/Bar");
        iTween.GaugeTo(goGrow, iTween.Hash("width", 336, "time", 0.5f));
        GameObject goGrowFontScore = GameObject.Find(strGrow + "/fontScore");
        iTween.ColorTo(goGrowFontScore, iTween.Hash("a", 1.0f, "time", 0.2f, "delay", 0.5f));
        GameObject goGrowFontName = GameObject.Find(strGrow + "/fontName");
        iTween.MoveTo(goGrowFontName, iTween.Hash("x", iTextPosX, "time", 0.5f));
        GameObject goHide = GameObject.Find(strHide);
        iTween.ColorTo(goHide, iTween.Hash("a", 1.0f, "time", 0.2f, "delay", 0.5f));
    }
    void TweenP1() {
        // Entrance animation, with every piece taking 0.7 s. The top bar moves to y 250, the side
        // panels slide in from x -700 and x 700, the bottom bar rises from y -700, and the centre
        // panel grows from zero scale to full size.
        iTween.MoveTo(_top.gameObject, iTween.Hash("y", 250, "easeType", iTween.EaseType.easeOutQuad, "time", 0.7f));
        iTween.MoveFrom(_goP1L, iTween.Hash("x", -700, "easeType", iTween.EaseType.easeOutQuad, "time", 0.7f));
        iTween.MoveFrom(_goP1R, iTween.Hash("x", 700, "easeType", iTween.EaseType.easeOutQuad, "time", 0.7f));
        _goP1C.transform.localScale = Vector3.zero;
        iTween.ScaleTo(_goP1C, iTween.Hash("x", 1, "y", 1, "easeType", iTween.EaseType.easeOutQuad, "time", 0.7f));
        iTween.MoveFrom(_goBottom, iTween.Hash("y", -700, "easeType", iTween.EaseType.easeOutQuad, "time", 0.7f));
    }
    /// <summary>
    /// Guards the one-time drawing of bars and graphs in CompleteP1, so repeated responses only
    /// update _fStartTime.
    /// </summary>
    bool _bOnce;
    void CompleteP1() {
        // READY, INFO and TESTPLAY preset _fStartTime to 3 so StartGame fires with no extra wait.
        // PLAY restarts the 3-second wait unless the value is already exactly 3.
        switch(SMatch._stMatchInfo.eMatchType) {
            case E_MATCHTYPE.READY:
            case E_MATCHTYPE.INFO:
                _fStartTime = 3f;
                STutorial.IsRunAndNext("rank", 0f, 12);
                STutorial.IsRunAndNext("1", 0f, 24);
                break;
            case E_MATCHTYPE.TESTPLAY:
                _fStartTime = 3f;
                break;
            case E_MATCHTYPE.PLAY:
                if(_fStartTime != 3f) {
                    _fStartTime = 0f;
                }
                break;
        }
        if(!_bOnce) {
            _bOnce = true;
            // Bar width is min(130, base + bonus) / 130 * 145. For example, base 100 and bonus 20
            // give about 133.8, while base 120 and bonus 30 are capped at 130, giving the full
            // 145.
            for(int i = 0; i < _aiBarDataL.Length; i++) {
                iTween.GaugeTo(_listLValueBar[i], iTween.Hash("width", Mathf.Min(130f, _aiBarDataL[i] + _aiBarDataLPlus[i]) / 130f * 145, "easeType", iTween.EaseType.easeInQuad, "time", 0.5f));
                AMisc.SetTextDynamic(_listLValueFont[i], string.Format("{0}", _aiBarDataL[i]));
                AMisc.SetTextDynamic(_listLValuePlusFont[i], string.Format("+{0}", _aiBarDataLPlus[i]));
            }
            for(int i = 0; i < _aiBarDataR.Length; i++) {
                iTween.GaugeTo(_listRValueBar[i], iTween.Hash("width", Mathf.Min(130f, _aiBarDataR[i] + _aiBarDataRPlus[i]) / 130f * 145, "easeType", iTween.EaseType.easeInQuad, "time", 0.5f));
                AMisc.SetTextDynamic(_listRValueFont[i], string.Format("{0}", _aiBarDataR[i]));
                AMisc.SetTextDynamic(_listRValuePlusFont[i], string.Format("+{0}", _aiBarDataRPlus[i]));
            }
            // The graphs are enabled before Set is called, so they receive data while active.
            _hexGraphL.gameObject.SetActive(true);
            _hexGraphF.gameObject.SetActive(true);
            _hexGraphL.Set(_aiGraphDataL);
            _hexGraphF.Set(_aiGraphDataR);
        }
    }
    public void ResponseMatchInfo(int nGamesId, int nScheduleId, int lSizeMatchInfo, byte[] pcMatchInfoBuffers,
                                  short iUniform1, short iUniform2, int iPredictedResult, int iTeamType1, int iTeamType2) {
        // Clears the request state and raises _bReceive for StartGame. Even the empty-match path
        // sets _bReceive, but _bNoMatch then stops the PLAY branch of Update.
        _iRequestState = 0;
        _bReceive = true;
        // A zero length means the server has no match. A toast is shown, the progress indicator is
        // hidden, and nothing is decoded.
        if(lSizeMatchInfo == 0) {
            _bNoMatch = true;
			Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_MATCHES")), 3f);
            AMisc.Progress(false, true);
            return;
        }
        // Every non-replay type is promoted to PLAY so that Update runs the kick-off countdown.
        // REPLAY keeps its own branch.
        if(SMatch._stMatchInfo.eMatchType != E_MATCHTYPE.REPLAY) {
            SMatch._stMatchInfo.eMatchType = E_MATCHTYPE.PLAY;
        }
        SMatch._stMatchInfo.iGameID = nGamesId;
        SMatch._stMatchInfo.iScheduleID = nScheduleId;
        _lSizeMatchInfo = lSizeMatchInfo;
        _pcMatchInfoBuffers = pcMatchInfoBuffers;
        // Reads the blob as a fixed sequence of fields, with strings decoded as Unicode. Each read
        // must match the writer's order exactly, because one missed field shifts everything after
        // it.
        CIn cDecode = new CIn(pcMatchInfoBuffers);
        cDecode.SetEncoder(Encoding.Unicode);
        // The first five integers are read only to advance past them.
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        int iTeamScore = cDecode.ReadInt();
        int iOppScore = cDecode.ReadInt();
        // Left team block first, then right; each block is read by FillTeamInfo and its formation
        // is written into SMatch._this.
        FillTeamInfo(ref SMatch._this._stFmtL, ref cDecode);
        FillTeamInfo(ref SMatch._this._stFmtR, ref cDecode);

        // The count comes from the stream and is clamped to the buffer's byte length, so a corrupt
        // value cannot allocate an array larger than the blob could describe.
        int iPlayerCount = Mathf.Clamp(cDecode.ReadInt(), 0, pcMatchInfoBuffers.Length);
        SMatch._this._aPlayerL = new STPlayer[iPlayerCount];
        for(uint i = 0; i < iPlayerCount; ++i) {
            SMatch._this._aPlayerL[i] = new STPlayer();
            FillPlayerInfo(ref SMatch._this._aPlayerL[i], ref cDecode);
        }
        iPlayerCount = Mathf.Clamp(cDecode.ReadInt(), 0, pcMatchInfoBuffers.Length);
        SMatch._this._aPlayerR = new STPlayer[iPlayerCount];
        for(uint i = 0; i < iPlayerCount; ++i) {
            SMatch._this._aPlayerR[i] = new STPlayer();
            FillPlayerInfo(ref SMatch._this._aPlayerR[i], ref cDecode);
        }
        // The reserve value acts as a layout level. Each threshold below appends another trailing
        // section, and it is also stored in SharedData.iReserve.
        int iReserve = cDecode.ReadInt();
        SharedData.iReserve = iReserve;
        // Level 2 and above adds three appearance bytes per player, then a weight byte and a
        // nationality short per player, for each side in turn. Every section carries its own count
        // and reads all its entries; entries beyond the player array are read and discarded to
        // keep the stream aligned.
        if(2 <= iReserve) {
            int iCount = cDecode.ReadInt();
            for(int i = 0; i < iCount; ++i) {
                var iHairStyle = cDecode.ReadByte();
                var iHairColor = cDecode.ReadByte();
                var iRace = cDecode.ReadByte();
                if(i < SMatch._this._aPlayerL.Length) {
                    SMatch._this._aPlayerL[i].iHairStyle = iHairStyle;
                    SMatch._this._aPlayerL[i].iHairColor = iHairColor;
                    SMatch._this._aPlayerL[i].iRace = iRace;
                }
            }
            iCount = cDecode.ReadInt();
            for(int i = 0; i < iCount; ++i) {
                var iHairStyle = cDecode.ReadByte();
                var iHairColor = cDecode.ReadByte();
                var iRace = cDecode.ReadByte();
                if(i < SMatch._this._aPlayerR.Length) {
                    SMatch._this._aPlayerR[i].iHairStyle = iHairStyle;
                    SMatch._this._aPlayerR[i].iHairColor = iHairColor;
                    SMatch._this._aPlayerR[i].iRace = iRace;
                }
            }
            iCount = cDecode.ReadInt();
            for(int i = 0; i < iCount; ++i) {
                var iWeight = cDecode.ReadByte();
                var iNationality = cDecode.ReadShort();
                if(i < SMatch._this._aPlayerL.Length) {
                    SMatch._this._aPlayerL[i].iWeight = iWeight;
                    SMatch._this._aPlayerL[i].iNationality = iNationality;
                }
            }
            iCount = cDecode.ReadInt();
            for(int i = 0; i < iCount; ++i) {
                var iWeight = cDecode.ReadByte();
                var iNationality = cDecode.ReadShort();
                if(i < SMatch._this._aPlayerR.Length) {
                    SMatch._this._aPlayerR[i].iWeight = iWeight;
                    SMatch._this._aPlayerR[i].iNationality = iNationality;
                }
            }
        }
        // Level 5 and above adds one card-grade byte per player for each side. This replaces the
        // grade byte that FillPlayerInfo skips.
        if(5 <= iReserve) {
            int iCount = cDecode.ReadInt();
            for(int i = 0; i < iCount; ++i) {
                E_CARDGRADE eGrade = (E_CARDGRADE)cDecode.ReadByte();
                if(i < SMatch._this._aPlayerL.Length) {
                    SMatch._this._aPlayerL[i].ePlayerCardGrade = eGrade;
                }
            }
            iCount = cDecode.ReadInt();
            for(int i = 0; i < iCount; ++i) {
                E_CARDGRADE eGrade = (E_CARDGRADE)cDecode.ReadByte();
                if(i < SMatch._this._aPlayerR.Length) {
                    SMatch._this._aPlayerR[i].ePlayerCardGrade = eGrade;
                }
            }
        }
        // Level 7 and above has one block per side. Each block holds 24 team-colour slots in six
        // groups of four, sent as two passes that are summed, then a size integer, then 24 bytes
        // per player that split the ability values into base and enchant.
        if(7 <= iReserve) {
            {
                // The six starting offsets of the four-slot groups, covering slots 0 to 23.
                int[] iCS = { 0, 4, 8, 12, 16, 20 };
                int[] aiTeamColor = new int[24];
                int iVectorSize = 0;
                for(int k = 0; k < iCS.Length; ++k) {
                    ResponseMatchInfoSetTeamColor1(iCS[k], ref aiTeamColor, ref cDecode);
                }
                for(int k = 0; k < iCS.Length; ++k) {
                    ResponseMatchInfoSetTeamColor2(iCS[k], ref aiTeamColor, ref cDecode);
                }
                iVectorSize = cDecode.ReadInt();
                // Unlike the counted sections, this loop reads exactly 24 bytes for every decoded
                // player on this side.
                for(int i = 0; i < SMatch._this._aPlayerL.Length; ++i) {
                    for(int k = 0; k < iCS.Length; ++k) {
                        ResponseMatchInfoSetAbValue(iReserve, iCS[k], ref SMatch._this._aPlayerL[i], ref aiTeamColor, ref cDecode);
                    }
                }
            }
            {
                int[] iCS = { 0, 4, 8, 12, 16, 20 };
                int[] aiTeamColor = new int[24];
                int iVectorSize = 0;
                for(int k = 0; k < iCS.Length; ++k) {
                    ResponseMatchInfoSetTeamColor1(iCS[k], ref aiTeamColor, ref cDecode);
                }
                for(int k = 0; k < iCS.Length; ++k) {
                    ResponseMatchInfoSetTeamColor2(iCS[k], ref aiTeamColor, ref cDecode);
                }
                iVectorSize = cDecode.ReadInt();
                for(int i = 0; i < SMatch._this._aPlayerR.Length; ++i) {
                    for(int k = 0; k < iCS.Length; ++k) {
                        ResponseMatchInfoSetAbValue(iReserve, iCS[k], ref SMatch._this._aPlayerR[i], ref aiTeamColor, ref cDecode);
                    }
                }
            }
        }
        // Level 8 and above adds one enchant-level byte per player for each side, using the same
        // read-all, keep-in-range pattern.
        if(8 <= iReserve) {
            int iCount = cDecode.ReadInt();
            for(int i = 0; i < iCount; ++i) {
                var iEnchantLevel = cDecode.ReadByte();
                if(i < SMatch._this._aPlayerL.Length) {
                    SMatch._this._aPlayerL[i].iEnchantLevel = iEnchantLevel;
                }
            }
            iCount = cDecode.ReadInt();
            for(int i = 0; i < iCount; ++i) {
                var iEnchantLevel = cDecode.ReadByte();
                if(i < SMatch._this._aPlayerR.Length) {
                    SMatch._this._aPlayerR[i].iEnchantLevel = iEnchantLevel;
                }
            }
        }
        // Level 9 and above adds, per player, a counted list of evaluation bytes. Bytes past the
        // player array or past aiEvaluation's length are dropped.
        if(9 <= iReserve) {
            int count = cDecode.ReadInt();
            for(int i = 0; i < count; ++i) {
                int count2 = cDecode.ReadInt();
                for(int j = 0; j < count2; ++j) {
                    var iEvaluation = cDecode.ReadByte();
                    if(i < SMatch._this._aPlayerL.Length && j < SMatch._this._aPlayerL[i].aiEvaluation.Length) {
                        SMatch._this._aPlayerL[i].aiEvaluation[j] = iEvaluation;
                    }
                }
            }
            // Reads four triples from each player's aiEvaluation, which therefore needs at least
            // 12 entries. The second byte of a triple is an ability index and the third is an
            // amount taken from that ability. For example, bytes 5 and 2 lower aiAbValues[5] by 2.
            // A zero amount or an index outside the ability range is skipped.
            for(int i = 0; i < SMatch._this._aPlayerL.Length; i++) {
                for(int j = 0; j < 4; j++) {
                    int index = j * 3;
                    int sub = SMatch._this._aPlayerL[i].aiEvaluation[index + 2];
                    int abIndex = SMatch._this._aPlayerL[i].aiEvaluation[index + 1];
                    if(0 < sub && 0 <= abIndex && abIndex < SMatch._this._aPlayerL[i].aiAbValues.Length) {
                        SMatch._this._aPlayerL[i].aiAbValues[abIndex] -= sub;
                    }
                }
            }
            // The right side repeats the same read and subtraction using its own counts.
            count = cDecode.ReadInt();
            for(int i = 0; i < count; ++i) {
                int count2 = cDecode.ReadInt();
                for(int j = 0; j < count2; ++j) {
                    var iEvaluation = cDecode.ReadByte();
                    if(i < SMatch._this._aPlayerR.Length && j < SMatch._this._aPlayerR[i].aiEvaluation.Length) {
                        SMatch._this._aPlayerR[i].aiEvaluation[j] = iEvaluation;
                    }
                }
            }
            for(int i = 0; i < SMatch._this._aPlayerR.Length; i++) {
                for(int j = 0; j < 4; j++) {
                    int index = j * 3;
                    int sub = SMatch._this._aPlayerR[i].aiEvaluation[index + 2];
                    int abIndex = SMatch._this._aPlayerR[i].aiEvaluation[index + 1];
                    if(0 < sub && 0 <= abIndex && abIndex < SMatch._this._aPlayerR[i].aiAbValues.Length) {
                        SMatch._this._aPlayerR[i].aiAbValues[abIndex] -= sub;
                    }
                }
            }
        }
        // Totals are computed only after every section has adjusted the ability values.
        SetBarGraphData(SMatch._this._aPlayerL.ToList(), SMatch._this._aPlayerR.ToList());
        if(SMatch._this._stOtherTeamInfo == null) {
            SMatch._this._stOtherTeamInfo = new STTeamInfo();
        }
        // As home, the opponent's uniform and BJ come from side 2; otherwise they come from side
        // 1.
        if(SMatch._stMatchInfo.eHomeAway == E_HOMEAWAY.HOME) {
            SMatch._this._stOtherTeamInfo.iUniform = iUniform2;
            SMatch._this._stOtherTeamInfo.iBJ = iTeamType2;
        } else {
            SMatch._this._stOtherTeamInfo.iUniform = iUniform1;
            SMatch._this._stOtherTeamInfo.iBJ = iTeamType1;
        }
        SMatch._this._stOtherTeamInfo.iEmblem = SMatch._stMatchInfo.iEmblem;
        // The integer is cast straight to the result enum without a range check.
        SMatch._stMatchInfo.ePredictedResult = (E_MATCH_RESULT)iPredictedResult;
        CompleteP1();
        AMisc.Progress(false, true);
    }
    void ResponseMatchInfoSetTeamColor1(int iIndex, ref int[] aiTeamColor, ref CIn cIn) {
        // Stores four bytes starting at iIndex; ResponseMatchInfoSetTeamColor2 then adds a second
        // four bytes onto the same slots, so each slot ends up as the sum of the two.
        for(int i = 0; i < 4; ++i, ++iIndex) {
            aiTeamColor[iIndex] = cIn.ReadByte();
        }
    }
    void ResponseMatchInfoSetTeamColor2(int iIndex, ref int[] aiTeamColor, ref CIn cIn) {
        for(int i = 0; i < 4; ++i, ++iIndex) {
            aiTeamColor[iIndex] += cIn.ReadByte();
        }
    }
    /// <summary>
    /// Reads four bytes for group iIndex and splits each ability into base and enchant parts. At
    /// level 7 only the team colour is removed from the base; at later levels the byte is removed
    /// too. Example: base 70, colour 3, byte 5 gives base 67 and enchant 8 at level 7, or base 62
    /// and enchant 8 at higher levels.
    /// </summary>
    void ResponseMatchInfoSetAbValue(int iReserve, int iIndex, ref STPlayer stPlayer, ref int[] aiTeamColor, ref CIn cIn) {
        int iAbValue = 0;
        int iTeamColorValue = 0;
        if(iReserve == 7) {
            for(int i = 0; i < 4; ++i, ++iIndex) {
                iAbValue = cIn.ReadByte();
                iTeamColorValue = aiTeamColor[iIndex];
                stPlayer.aiAbValues[iIndex] -= iTeamColorValue;				// 기본능력치에는 팀컬러값이 섞이지 않도록 한다
                stPlayer.aiAbValuesEnchant[iIndex] = iAbValue + iTeamColorValue;	// 강화능력치에 기본능력치 + 팀컬러값을 셋팅한다
            }
        } else {
            for(int i = 0; i < 4; ++i, ++iIndex) {
                iAbValue = cIn.ReadByte();
                iTeamColorValue = aiTeamColor[iIndex];
                stPlayer.aiAbValues[iIndex] -= (iAbValue + iTeamColorValue);	// 기본능력치에는 강화능력치 + 팀컬러값이 섞이지 않도록 한다
                stPlayer.aiAbValuesEnchant[iIndex] = iAbValue + iTeamColorValue;
            }
        }
    }
    public void ResponseOtherTeamInfo(STTeamInfo stOtherTeamInfo) {
        // Builds the preview from two full team records instead of a match blob. The time label is
        // moved to y -20, and the count and start sprites are parked at y 1000.
        _bReceive = true;
        _eMpRes = E_MP_RES.OTHER_TEAMINFO;
        _goTime.transform.localPosition = new Vector3(0, -20f, _goTime.transform.localPosition.z);
        _goCount.transform.localPosition = new Vector3(0f, 1000f, _goCount.transform.localPosition.z);
        _goStart.transform.localPosition = new Vector3(0f, 1000f, _goStart.transform.localPosition.z);
        bool bLeague = false;
        // Only the three league game types count as league matches. League matches use formation 1
        // and slot 1; every other type uses formation 2 and slot 2.
        switch(SMatch._stMatchInfo.eGamesType) {
            case E_GAMESTYPE.ROOKIELG:
            case E_GAMESTYPE.AMALG:
            case E_GAMESTYPE.PROLG:
                bLeague = true;
                break;
        }
        List<STPlayer> listPlayerL;
        List<STPlayer> listPlayerR;
        // The home team is shown on the left, so as home the player's own team fills the left
        // side. Only players whose chosen slot is below 18 are kept, and list order is not
        // re-sorted here.
        if(SMatch._stMatchInfo.eHomeAway == E_HOMEAWAY.HOME) {
            if(bLeague) {
                listPlayerL = SharedData.stTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx1 < 18).ToList();
                listPlayerR = stOtherTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx1 < 18).ToList();
            } else {
                listPlayerL = SharedData.stTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx2 < 18).ToList();
                listPlayerR = stOtherTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx2 < 18).ToList();
            }
        } else {
            if(bLeague) {
                listPlayerL = stOtherTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx1 < 18).ToList();
                listPlayerR = SharedData.stTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx1 < 18).ToList();
            } else {
                listPlayerL = stOtherTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx2 < 18).ToList();
                listPlayerR = SharedData.stTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx2 < 18).ToList();
            }
        }
        // The totals here cover players only; the team-colour bonus is added further down.
        SetBarGraphData(listPlayerL, listPlayerR);
        SMatch._this._aPlayerL = new STPlayer[listPlayerL.Count];
        for(int i = 0; i < listPlayerL.Count; i++) {
            SMatch._this._aPlayerL[i] = listPlayerL[i];
        }
        SMatch._this._aPlayerR = new STPlayer[listPlayerR.Count];
        for(int i = 0; i < listPlayerR.Count; i++) {
            SMatch._this._aPlayerR[i] = listPlayerR[i];
        }

        // These hold two colour ids per side, read from the team's league or free colour pair: l
        // and 0 for the left team, r and f for the right.
        int limit_color_l = 0, limit_color_0 = 0, limit_color_r = 0, limit_color_f = 0;
        if(SMatch._stMatchInfo.eHomeAway == E_HOMEAWAY.HOME) {
            if(bLeague) {
                // The player's own formation is copied through FmtFormationCopy, while the
                // opponent's formation is assigned directly.
                SMatch._this._stFmtL = AMiscGame.FmtFormationCopy(SharedData.stTeamInfo.stFmtFormation1);
                SMatch._this._stFmtR = stOtherTeamInfo.stFmtFormation1;

                limit_color_l = SharedData.stTeamInfo.iTeamColorLeague1;
                limit_color_0 = SharedData.stTeamInfo.iTeamColorLeague2;
                limit_color_r = stOtherTeamInfo.iTeamColorLeague1;
                limit_color_f = stOtherTeamInfo.iTeamColorLeague2;
            } else {
                SMatch._this._stFmtL = AMiscGame.FmtFormationCopy(SharedData.stTeamInfo.stFmtFormation2);
                SMatch._this._stFmtR = stOtherTeamInfo.stFmtFormation2;

                limit_color_l = SharedData.stTeamInfo.iTeamColorFree1;
                limit_color_0 = SharedData.stTeamInfo.iTeamColorFree2;
                limit_color_r = stOtherTeamInfo.iTeamColorFree1;
                limit_color_f = stOtherTeamInfo.iTeamColorFree2;
            }
        } else {
            if(bLeague) {
                SMatch._this._stFmtL = stOtherTeamInfo.stFmtFormation1;
                SMatch._this._stFmtR = AMiscGame.FmtFormationCopy(SharedData.stTeamInfo.stFmtFormation1);

                limit_color_l = stOtherTeamInfo.iTeamColorLeague1;
                limit_color_0 = stOtherTeamInfo.iTeamColorLeague2;
                limit_color_r = SharedData.stTeamInfo.iTeamColorLeague1;
                limit_color_f = SharedData.stTeamInfo.iTeamColorLeague2;
            } else {
                SMatch._this._stFmtL = stOtherTeamInfo.stFmtFormation2;
                SMatch._this._stFmtR = AMiscGame.FmtFormationCopy(SharedData.stTeamInfo.stFmtFormation2);

                limit_color_l = stOtherTeamInfo.iTeamColorFree1;
                limit_color_0 = stOtherTeamInfo.iTeamColorFree2;
                limit_color_r = SharedData.stTeamInfo.iTeamColorFree1;
                limit_color_f = SharedData.stTeamInfo.iTeamColorFree2;
            }
        }
        // The top bar gets a fresh info record with the opponent's emblem and name, plus game
        // type, level, round and home/away copied from the current match.
        SMatch.MatchInfo stMatchInfo = new SMatch.MatchInfo();
        stMatchInfo.eGamesType = SMatch._stMatchInfo.eGamesType;
        stMatchInfo.iGamesLevel = SMatch._stMatchInfo.iGamesLevel;
        stMatchInfo.iRound = SMatch._stMatchInfo.iRound;
        stMatchInfo.eHomeAway = SMatch._stMatchInfo.eHomeAway;
        stMatchInfo.iEmblem = stOtherTeamInfo.iEmblem;
        stMatchInfo.strTeamName = stOtherTeamInfo.strTeamName;
        _top.Set(stMatchInfo);
        #region 팀컬러 계산
        // Starts all 24 ability types at zero. The two colour sheets' per-ability effects are then
        // added in, and the sum is written into each player of the player's own side only: left
        // when home, right when away.
        Dictionary<E_PLAYER_AB_TYPE, int> diclimit_color_0 = new Dictionary<E_PLAYER_AB_TYPE, int>();
        for(int i = 0; i < 24; i++) {
            diclimit_color_0[(E_PLAYER_AB_TYPE)i] = 0;
        }

        #region include basic teamcolor
        if(SMatch._stMatchInfo.eHomeAway == E_HOMEAWAY.HOME) {
            // A colour id with no sheet is skipped, so its effects add nothing.
            TeamColorData.STTeamColorDataSheet scr = CalvavexVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(limit_color_l);
            if(scr != null) {
                for(int i = 0; i < 24; i++) {
                    diclimit_color_0[(E_PLAYER_AB_TYPE)i] += scr._dicEffectSub[(E_PLAYER_AB_TYPE)i];
                }
            }

            TeamColorData.STTeamColorDataSheet scr2 = CalvavexVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(limit_color_0);
            if(scr2 != null) {
                for(int i = 0; i < 24; i++) {
                    diclimit_color_0[(E_PLAYER_AB_TYPE)i] += scr2._dicEffectSub[(E_PLAYER_AB_TYPE)i];
                }
            }

            // Runs over the 24 entries created above. League matches store the sum in the league
            // team-colour array, other matches in the free one.
            for(int i = 0; i < diclimit_color_0.Count; i++) {
                if(bLeague) {
                    for(int j = 0; j < SMatch._this._aPlayerL.Length; j++) {
                        SMatch._this._aPlayerL[j].aiAbValuesLeagueTeamColor[i] = diclimit_color_0[(E_PLAYER_AB_TYPE)i];
                    }
                } else {
                    for(int j = 0; j < SMatch._this._aPlayerL.Length; j++) {
                        SMatch._this._aPlayerL[j].aiAbValuesFreeTeamColor[i] = diclimit_color_0[(E_PLAYER_AB_TYPE)i];
                    }
                }
            }
        } else {
            TeamColorData.STTeamColorDataSheet scr = CalvavexVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(limit_color_r);
            if(scr != null) {
                for(int i = 0; i < 24; i++) {
                    diclimit_color_0[(E_PLAYER_AB_TYPE)i] += scr._dicEffectSub[(E_PLAYER_AB_TYPE)i];
                }
            }

            TeamColorData.STTeamColorDataSheet scr2 = CalvavexVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(limit_color_f);
            if(scr2 != null) {
                for(int i = 0; i < 24; i++) {
                    diclimit_color_0[(E_PLAYER_AB_TYPE)i] += scr2._dicEffectSub[(E_PLAYER_AB_TYPE)i];
                }
            }

            for(int i = 0; i < diclimit_color_0.Count; i++) {
                if(bLeague) {
                    for(int j = 0; j < SMatch._this._aPlayerR.Length; j++) {
                        SMatch._this._aPlayerR[j].aiAbValuesLeagueTeamColor[i] = diclimit_color_0[(E_PLAYER_AB_TYPE)i];
                    }
                } else {
                    for(int j = 0; j < SMatch._this._aPlayerR.Length; j++) {
                        SMatch._this._aPlayerR[j].aiAbValuesFreeTeamColor[i] = diclimit_color_0[(E_PLAYER_AB_TYPE)i];
                    }
                }
            }
        }
        #endregion

        // Category bonuses for each side's colour pair are added onto that side's bar bonus and
        // graph value. Bar rows come from GetPosAB; graph slots keep rows 0 and 1 and map row r to
        // 7 - r otherwise. For example, DEF is row 4, which gives graph slot 3.
        Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dic1 = AMiscGame.GetTeamColorEffect(limit_color_l, limit_color_0);
        Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dic2 = AMiscGame.GetTeamColorEffect(limit_color_r, limit_color_f);

        for(int key = 0; key < 6; key++) {
            E_PLAYER_AB_TYPE_CATEGORY eKey = (E_PLAYER_AB_TYPE_CATEGORY)key;
            if(dic1.ContainsKey(eKey)) {
                _aiBarDataLPlus[GetPosAB(eKey)] += dic1[eKey];
                _aiGraphDataL[GetPosAB(eKey) < 2 ? GetPosAB(eKey) : 7 - GetPosAB(eKey)] += dic1[eKey];
            }
            if(dic2.ContainsKey(eKey)) {
                _aiBarDataRPlus[GetPosAB(eKey)] += dic2[eKey];
                _aiGraphDataR[GetPosAB(eKey) < 2 ? GetPosAB(eKey) : 7 - GetPosAB(eKey)] += dic2[eKey];
            }
        }

        CompleteP1();
        AMisc.Progress(false, true);
        #endregion
    }
    /// <summary>
    /// Maps a category to its bar row in the order OFF, TEC, PHY, MEN, DEF, GK. Any other value
    /// falls back to row 2.
    /// </summary>
    int GetPosAB(E_PLAYER_AB_TYPE_CATEGORY eKey) {
        switch(eKey) {
            case E_PLAYER_AB_TYPE_CATEGORY.OFF: return 0;
            case E_PLAYER_AB_TYPE_CATEGORY.TEC: return 1;
            case E_PLAYER_AB_TYPE_CATEGORY.GK: return 5;
            case E_PLAYER_AB_TYPE_CATEGORY.DEF: return 4;
            case E_PLAYER_AB_TYPE_CATEGORY.MEN: return 3;
            case E_PLAYER_AB_TYPE_CATEGORY.PHY: return 2;
        }
        return 2;
    }
    /// <summary>
    /// Fills a formation in a fixed field order. It reads 11 positions and 11 overlap entries, the
    /// line settings and rates, the two simple strategy bytes, then 40 team and 11×40 personal
    /// option bytes. Next come 6 team and 11×6 personal set-piece bytes, 23 key-player ids, and the
    /// auto-change block of one flag plus six sets of 1 + 6 integers. The result is the reader's
    /// validity after all reads.
    /// </summary>
    public static bool FillFormationInfo(ref FmtFormation cFormation, ref CIn cDecode) {
        for(int i = 0; i < 11; ++i) {
            cFormation.loc_normal[i] = new FmtLocation();
            cFormation.loc_normal[i].line = (EFmtLocVertical)cDecode.ReadInt();
            cFormation.loc_normal[i].seq = (EFmtLocHorizontal)cDecode.ReadInt();
        }
        for(int i = 0; i < 11; ++i) {
            cFormation.overlap[i] = new FmtOverlapping();
            cFormation.overlap[i].ovrLoc.line = (EFmtLocVertical)cDecode.ReadInt();
            cFormation.overlap[i].ovrLoc.seq = (EFmtLocHorizontal)cDecode.ReadInt();
            cFormation.overlap[i].ovrType = (EFmtOverlapType)cDecode.ReadInt();
        }
        cFormation.attLine = (EFmtAttDefLine)cDecode.ReadInt();
        cFormation.defLine = (EFmtAttDefLine)cDecode.ReadInt();
        cFormation.overlapLine = cDecode.ReadInt();
        cFormation.defLineAttRate = cDecode.ReadFloat();
        cFormation.widthRate = cDecode.ReadFloat();
        cFormation.iAtkSimpleStrategyOption = cDecode.ReadByte();
        cFormation.iDefSimpleStrategyOption = cDecode.ReadByte();
        for(int i = 0; i < 40; ++i) {
            cFormation.iDetailStrategyOption[i] = cDecode.ReadByte();
        }
        for(int i = 0; i < 11; ++i) {
            for(int j = 0; j < 40; ++j) {
                cFormation.iDetailStrategyOptionPersonal[i, j] = cDecode.ReadByte();
            }
        }
        for(int i = 0; i < 6; ++i) {
            cFormation.iDetailTeamSetPieceOption[i] = cDecode.ReadByte();
        }
        for(int i = 0; i < 11; ++i) {
            for(int j = 0; j < 6; ++j) {
                cFormation.iDetailPersonalSetPieceOption[i, j] = cDecode.ReadByte();
            }
        }
        for(int i = 0; i < 23; ++i) {
            cFormation.iKeyPlayerUniqueIndex[i] = cDecode.ReadUint64();
        }
        cFormation.stAutoChange.iIsAllOptionEnable = cDecode.ReadInt();
        for(int i = 0; i < 6; ++i) {
            cFormation.stAutoChange.astAutoChangeSet[i] = new PLAYER_AUTO_CHANGE_SET();
            cFormation.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled = cDecode.ReadInt();
            for(int j = 0; j < 6; ++j) {
                cFormation.stAutoChange.astAutoChangeSet[i].iChangeOption[j] = cDecode.ReadInt();
            }
        }
        return cDecode.IsValid();
    }
    /// <summary>
    /// Reads the team ability and level integers, then the formation, then one byte, one integer,
    /// three floats and ten integers that are read only to advance. It returns the team ability
    /// value.
    /// </summary>
    public static int FillTeamInfo(ref FmtFormation cFormation, ref CIn cDecode) {
        int iTotalTeamAbility = cDecode.ReadInt();
        int iLevelID = cDecode.ReadInt();
        FillFormationInfo(ref cFormation, ref cDecode);
        cDecode.ReadByte();
        cDecode.ReadInt();
        cDecode.ReadFloat();
        cDecode.ReadFloat();
        cDecode.ReadFloat();
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        cDecode.ReadInt();
        return iTotalTeamAbility;
    }
    /// <summary>
    /// Decodes one player entry in stream order and returns the reader's validity. The name read
    /// from the stream only advances the reader, because the final name is looked up from the
    /// license number at the end.
    /// </summary>
    public static bool FillPlayerInfo(ref STPlayer cPlayer, ref CIn cDecode) {
        cPlayer.ui64PlayerID = cDecode.ReadUint64();	// UniqueIndex
        cDecode.ReadByte();	// PlayerCardGrade
        cPlayer.iTeamFormatIdx1 = cDecode.ReadByte();
        // Both formation slots get the same index, so code keyed on either slot sees the same
        // position.
        cPlayer.iTeamFormatIdx2 = cPlayer.iTeamFormatIdx1;
        int iPlayerNameLen = cDecode.ReadInt();
        cPlayer.strPlayerName = cDecode.ReadString(iPlayerNameLen);
        // general
        for(int j = 0; j < 6; ++j) {				// VariationWithSkillNDayType
            cDecode.ReadInt();
        }
        cDecode.ReadInt();						// VariationWithSkillNDayType total
        cPlayer.iResID = cDecode.ReadInt();
        cPlayer.iCostLevel = cDecode.ReadInt();
        cPlayer.eBestPosAbType = (E_PLAYER_POS_AB)cDecode.ReadByte();
        // ability
        cPlayer.aiAbValues[0] = cDecode.ReadByte();
        cPlayer.aiAbValues[1] = cDecode.ReadByte();
        cPlayer.aiAbValues[2] = cDecode.ReadByte();
        cPlayer.aiAbValues[3] = cDecode.ReadByte();
        cPlayer.aiAbValues[4] = cDecode.ReadByte();
        cPlayer.aiAbValues[5] = cDecode.ReadByte();
        cPlayer.aiAbValues[6] = cDecode.ReadByte();
        cPlayer.aiAbValues[7] = cDecode.ReadByte();
        cPlayer.aiAbValues[8] = cDecode.ReadByte();
        cPlayer.aiAbValues[9] = cDecode.ReadByte();

        cPlayer.aiAbValues[10] = cDecode.ReadByte();
        cPlayer.aiAbValues[11] = cDecode.ReadByte();
        cPlayer.aiAbValues[12] = cDecode.ReadByte();
        cPlayer.aiAbValues[13] = cDecode.ReadByte();
        cPlayer.aiAbValues[14] = cDecode.ReadByte();
        cPlayer.aiAbValues[15] = cDecode.ReadByte();

        cPlayer.aiAbValues[16] = cDecode.ReadByte();
        cPlayer.aiAbValues[17] = cDecode.ReadByte();
        cPlayer.aiAbValues[18] = cDecode.ReadByte();
        cPlayer.aiAbValues[19] = cDecode.ReadByte();
        cPlayer.aiAbValues[20] = cDecode.ReadByte();
        cPlayer.aiAbValues[21] = cDecode.ReadByte();
        cPlayer.aiAbValues[22] = cDecode.ReadByte();
        cPlayer.aiAbValues[23] = cDecode.ReadByte();

        // The byte after health is skipped, and the daily condition integer is narrowed to ushort.
        cPlayer.iHealth = cDecode.ReadByte();
        cDecode.ReadByte();    // MaxHealth
        cPlayer.iDailyCondition = (ushort)cDecode.ReadInt();
        // posability
        for(int j = 0; j < 16; ++j) {
            cPlayer.afPosAbValues[j] = cDecode.ReadByte();
        }
        cDecode.ReadInt();
        cPlayer.ePlayerNationID = (E_NATION)cDecode.ReadInt();
        cPlayer.byPlayingClubID = (byte)cDecode.ReadInt();
        cPlayer.iPlayerGrade = cDecode.ReadInt();
        cPlayer.iMaxCostLevel = cDecode.ReadInt();
        cPlayer.iLicenseNumber = cDecode.ReadInt();		// 면허번호
        cPlayer.iAge = cDecode.ReadByte();				// 나이
        cPlayer.iHeight = cDecode.ReadInt();			// 키
        cPlayer.strPlayerName = AMiscGame.GetPlayerName(cPlayer.iLicenseNumber);
        return cDecode.IsValid();
    }
    /// <summary>
    /// The six-element arrays are allocated on the first call and reused afterwards. Every call
    /// overwrites the base, bonus and graph values of each side it computes.
    /// </summary>
    void SetBarGraphData(List<STPlayer> listLeft, List<STPlayer> listRight = null) {
        if(_aiGraphDataL == null) {
            _aiGraphDataL = new int[6];
            _aiGraphDataR = new int[6];
            _aiBarDataL = new int[6];
            _aiBarDataR = new int[6];
            _aiBarDataLPlus = new int[6];
            _aiBarDataRPlus = new int[6];
        }
        // Bar rows follow the order OFF, TEC, PHY, MEN, DEF, GK, while the graph follows OFF, TEC,
        // GK, DEF, MEN, PHY. Each graph slot holds base plus bonus, while the bars keep the two
        // apart.
        Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicL = AMiscGame.GetAbilityValue(listLeft);
        _aiBarDataL[0] = dicL[E_PLAYER_AB_TYPE_CATEGORY.OFF];
        _aiBarDataL[1] = dicL[E_PLAYER_AB_TYPE_CATEGORY.TEC];
        _aiBarDataL[2] = dicL[E_PLAYER_AB_TYPE_CATEGORY.PHY];
        _aiBarDataL[3] = dicL[E_PLAYER_AB_TYPE_CATEGORY.MEN];
        _aiBarDataL[4] = dicL[E_PLAYER_AB_TYPE_CATEGORY.DEF];
        _aiBarDataL[5] = dicL[E_PLAYER_AB_TYPE_CATEGORY.GK];

        Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicLPlus = AMiscGame.GetAbilityValuePlus(listLeft);
        _aiBarDataLPlus[0] = dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.OFF];
        _aiBarDataLPlus[1] = dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.TEC];
        _aiBarDataLPlus[2] = dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.PHY];
        _aiBarDataLPlus[3] = dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.MEN];
        _aiBarDataLPlus[4] = dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.DEF];
        _aiBarDataLPlus[5] = dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.GK];

        _aiGraphDataL[0] = dicL[E_PLAYER_AB_TYPE_CATEGORY.OFF] + dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.OFF];
        _aiGraphDataL[1] = dicL[E_PLAYER_AB_TYPE_CATEGORY.TEC] + dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.TEC];
        _aiGraphDataL[2] = dicL[E_PLAYER_AB_TYPE_CATEGORY.GK] + dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.GK];
        _aiGraphDataL[3] = dicL[E_PLAYER_AB_TYPE_CATEGORY.DEF] + dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.DEF];
        _aiGraphDataL[4] = dicL[E_PLAYER_AB_TYPE_CATEGORY.MEN] + dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.MEN];
        _aiGraphDataL[5] = dicL[E_PLAYER_AB_TYPE_CATEGORY.PHY] + dicLPlus[E_PLAYER_AB_TYPE_CATEGORY.PHY];

        // With no right list, the right arrays keep their earlier values, which are zero after the
        // first allocation.
        if(listRight != null) {
            Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicR = AMiscGame.GetAbilityValue(listRight);
            _aiBarDataR[0] = dicR[E_PLAYER_AB_TYPE_CATEGORY.OFF];
            _aiBarDataR[1] = dicR[E_PLAYER_AB_TYPE_CATEGORY.TEC];
            _aiBarDataR[2] = dicR[E_PLAYER_AB_TYPE_CATEGORY.PHY];
            _aiBarDataR[3] = dicR[E_PLAYER_AB_TYPE_CATEGORY.MEN];
            _aiBarDataR[4] = dicR[E_PLAYER_AB_TYPE_CATEGORY.DEF];
            _aiBarDataR[5] = dicR[E_PLAYER_AB_TYPE_CATEGORY.GK];

            Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicRPlus = AMiscGame.GetAbilityValuePlus(listRight);
            _aiBarDataRPlus[0] = dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.OFF];
            _aiBarDataRPlus[1] = dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.TEC];
            _aiBarDataRPlus[2] = dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.PHY];
            _aiBarDataRPlus[3] = dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.MEN];
            _aiBarDataRPlus[4] = dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.DEF];
            _aiBarDataRPlus[5] = dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.GK];

            _aiGraphDataR[0] = dicR[E_PLAYER_AB_TYPE_CATEGORY.OFF] + dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.OFF];
            _aiGraphDataR[1] = dicR[E_PLAYER_AB_TYPE_CATEGORY.TEC] + dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.TEC];
            _aiGraphDataR[2] = dicR[E_PLAYER_AB_TYPE_CATEGORY.GK] + dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.GK];
            _aiGraphDataR[3] = dicR[E_PLAYER_AB_TYPE_CATEGORY.DEF] + dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.DEF];
            _aiGraphDataR[4] = dicR[E_PLAYER_AB_TYPE_CATEGORY.MEN] + dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.MEN];
            _aiGraphDataR[5] = dicR[E_PLAYER_AB_TYPE_CATEGORY.PHY] + dicRPlus[E_PLAYER_AB_TYPE_CATEGORY.PHY];
        }
    }
    public void ResponseMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, E_GAMESTYPE eGamesType, int nTime) {
        // Stores the server's game, schedule, type and real start time. The opponent's team ID is
        // whichever of the two IDs differs from the player's own.
        SMatch._stMatchInfo.iGameID = nGamesId;
        SMatch._stMatchInfo.iScheduleID = nScheduleId;
        SMatch._stMatchInfo.eGamesType = eGamesType;
        SMatch._stMatchInfo.timeReal = new T3Time(nTime);
        if(SharedData.stTeamInfo.iTeamID == nTeamId1) {
            SMatch._stMatchInfo.iTeamID = nTeamId2;
        } else {
            SMatch._stMatchInfo.iTeamID = nTeamId1;
        }
        _top.Set(SMatch._stMatchInfo);	// team name 을 갱신한다
        // Asks the cache service for the match info using the IDs just stored, and shows the
        // progress indicator while waiting.
        BaseScene._loginNet._kProxyCache.RequestMatchInfo2(E_SERVICE.CACHE, SMatch._stMatchInfo.iGameID, SMatch._stMatchInfo.iScheduleID, (int)SMatch._stMatchInfo.eGamesType);
        AMisc.Progress(true, true);
    }
}
