/*
 * Drives the match scene. A static MatchInfo describes the match on screen, and the two rosters
 * and formations feed the lineup popups for the left and right sides. Two button tags open those
 * popups. Request sends result, opponent, reward or match-info queries to the cache service behind
 * a progress indicator. The Response methods close panels, store data or pass results to MP1 and
 * ScheduleResult. NotifyMatchStart marks a started match in the shared schedule list and tells MP1
 * when it is the one shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SMatch : GameScene
{
	/// <summary>
	/// Static handle to the latest SMatch, assigned in Awake.
	/// </summary>
	public static SMatch _this;

	public MP1 _MP1;

	/// <summary>
	/// Static, so it outlives any one scene instance; every request, lineup builder and
	/// NotifyMatchStart reads the match identity from here.
	/// </summary>
	public static MatchInfo _stMatchInfo = new MatchInfo();
	public class MatchInfo
	{
		public Defines.E_MATCHTYPE eMatchType;
		public int iGameID;		// 리그ID
		public int iScheduleID;		// 스케줄ID
		public T3Time time;	// 일시
		public T3Time timeReal;		// 실시간 경기시작 일시
		public Defines.E_GAMESTYPE eGamesType;	// 대회종류
		public int iGamesLevel;	// 대회레벨
		public int iGamesNode;		// 대회노드 (a조, b조...)
		public int iRound;			// 게임라운드 (1라운드,2라운드...)
		public Defines.E_HOMEAWAY eHomeAway;	// 홈, 어웨이
		public string strTeamName;						// 원정팀 이름
		public int iUserNumber;
		public int iTeamID;
		public int iEmblem;										// 원정팀 엠블렘
		public Defines.E_MATCH_RESULT ePredictedResult;	// 승패예측 결과
	}

	/// <summary>
	/// Created fresh in Awake; _stFmtL goes to the left lineup popup and _stFmtR to the right one.
	/// </summary>
	public vsmMatchFormation.FmtFormation _stFmtL;
	public vsmMatchFormation.FmtFormation _stFmtR;
	/// <summary>
	/// Rosters read by LeftLineUp and RightLineUp; each must be set before its popup is opened.
	/// </summary>
	public Defines.STPlayer[] _aPlayerL;
	public Defines.STPlayer[] _aPlayerR;	
	
	GameObject _goResult;
	/// <summary>
	/// Opponent team data stored by ResponseOtherTeamInfo.
	/// </summary>
	public Defines.STTeamInfo _stOtherTeamInfo;

	GameObject _goP2L;
	GameObject _goP2R;

	/// <summary>
	/// Values start at 1, so 0 matches none of them, and ResponseOtherTeamInfo resets
	/// _iRequestState to 0. MATCH_PREDICT has no case in Request and only hides the progress
	/// indicator again.
	/// </summary>
	public enum E_REQUEST
	{
		MATCH_RESULT = 1,
		OTHER_TEAMINFO,
		MATCH_REWARD,
		MATCH_INFO,
		MATCH_PREDICT
	}

	/// <summary>
	/// While the application is quitting it returns at once, skipping both the BGM call and
	/// base.OnDestroy.
	/// </summary>
	public override void OnDestroy()
	{
		if (_bAppQuit == true)
			return;

		ASound.PlayBGM(null);

		base.OnDestroy();
	}

	public override void Awake() 
	{
		// base.Awake runs before _this is set. MP1 is found by object name; if none is found, _MP1
		// keeps any value assigned in the inspector.
		base.Awake();
		_this = this;
		_stFmtL = new vsmMatchFormation.FmtFormation();
		_stFmtR = new vsmMatchFormation.FmtFormation();

		GameObject go = GameObject.Find("MP1");
		if (null != go)
			_MP1 = go.GetComponent<MP1>();
	}

	public override void Start()
	{
		base.Start();

		ASound.PlayMatchReady(null);
		
		SMainMenu._this._scrStatusBar.Down();
	}

	/// <summary>
	/// The branch follows the stored _stMatchInfo.eGamesType, while the text uses the eGamesType
	/// argument. Only ROOKIELG writes to the strName path. AMALG and PROLG add the level, so level
	/// 2 round 5 shows the league name plus "2-5R", and any other type shows the league name alone
	/// in the bottom bar.
	/// </summary>
	public static void SetLeagueRound(string strName, Defines.E_GAMESTYPE eGamesType, int iGamesLevel, int iRound)
	{
		switch (_stMatchInfo.eGamesType)
		{
    		case Defines.E_GAMESTYPE.ROOKIELG:	 
    			AMisc.SetTextDynamic(strName, string.Format("{0}-{1}R", AMiscGame.GetLeagueName(eGamesType), iRound));	
    			break;
    		case Defines.E_GAMESTYPE.AMALG:
    		case Defines.E_GAMESTYPE.PROLG:
    			AMisc.SetTextDynamic("BarBottom/dfontInfo", string.Format("{0}{1}-{2}R", AMiscGame.GetLeagueName(eGamesType), iGamesLevel, iRound));		
    			break;
    		default:		   	
    			AMisc.SetTextDynamic("BarBottom/dfontInfo", string.Format("{0}", AMiscGame.GetLeagueName(eGamesType)));		
    			break;
		}
	}

	public void LeftLineUp()
	{
		// The left side shows the home team: our team when eHomeAway is HOME, otherwise the
		// opponent from _stMatchInfo. strAway carries the emblem sprite name, so emblem 12 gives
		// "emb12".
		string strHome, strAway;
		if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
		{
			strHome = SharedData.stTeamInfo.strTeamName;
			strAway = string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
		}
		else
		{
			strHome = _stMatchInfo.strTeamName;
			strAway = string.Format("emb{0}", _stMatchInfo.iEmblem);
		}

		// Each roster entry gets a new STMatchPlayer with only stPlayer set; its other fields keep
		// their defaults.
		List<Defines.STLeagueMatch.STMatchPlayer> listPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();
		for (int i = 0; i < _aPlayerL.Length; i++)
		{
			Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();
			listPlayer.Add(stMatchPlayer);
			stMatchPlayer.stPlayer = _aPlayerL[i];
		}

		// Maps the match type to the result state the popup shows: INFO counts as READY, REPLAY
		// and TESTPLAY as RESULT, and PLAY_TIMESPENT as PLAY.
		Defines.E_RESULT eResult = Defines.E_RESULT.NONE;
		switch (_stMatchInfo.eMatchType)
		{
    		case Defines.E_MATCHTYPE.RESULT:	
    			eResult = Defines.E_RESULT.RESULT;
    			break;
    		case Defines.E_MATCHTYPE.READY:	
    			eResult = Defines.E_RESULT.READY;
    			break;
    		case Defines.E_MATCHTYPE.PLAY:	
    			eResult = Defines.E_RESULT.PLAY;
    			break;
    		case Defines.E_MATCHTYPE.INFO:	
    			eResult = Defines.E_RESULT.READY;
    			break;
    		case Defines.E_MATCHTYPE.REPLAY:	
    			eResult = Defines.E_RESULT.RESULT;
    			break;
    		case Defines.E_MATCHTYPE.TESTPLAY:	
    			eResult = Defines.E_RESULT.RESULT;
    			break;
    		case Defines.E_MATCHTYPE.PLAY_TIMESPENT:	
    			eResult = Defines.E_RESULT.PLAY;
    			break;
    		case Defines.E_MATCHTYPE.NONE:
    			eResult = Defines.E_RESULT.NONE;
    			break;
		}

		Defines.E_MP_RES eMPRes = Defines.E_MP_RES.MATCH_INFO;
		// A popup is created only for INFO, PLAY, READY, REPLAY and TESTPLAY; RESULT,
		// PLAY_TIMESPENT and NONE open nothing. The seventh argument is true only for PLAY and
		// REPLAY.
		switch (_stMatchInfo.eMatchType)
		{
    		case Defines.E_MATCHTYPE.INFO:	
    			MP2L.InstantiatePrefab(gameObject, 
    				new object[] {_stMatchInfo.eGamesType, eResult, strHome, strAway, _stFmtL, listPlayer, false, eMPRes, _stMatchInfo.eMatchType});
    			break;
    		case Defines.E_MATCHTYPE.PLAY:	
    			MP2L.InstantiatePrefab(gameObject, 
    				new object[] {_stMatchInfo.eGamesType, eResult, strHome, strAway, _stFmtL, listPlayer, true, eMPRes, _stMatchInfo.eMatchType});
    			break;
    		case Defines.E_MATCHTYPE.READY:	
    			MP2L.InstantiatePrefab(gameObject, 
    				new object[] {_stMatchInfo.eGamesType, eResult, strHome, strAway, _stFmtL, listPlayer, false, eMPRes, _stMatchInfo.eMatchType});
    			break;
    		case Defines.E_MATCHTYPE.REPLAY:	
    			MP2L.InstantiatePrefab(gameObject, 
    				new object[] {_stMatchInfo.eGamesType, eResult, strHome, strAway, _stFmtL, listPlayer, true, eMPRes, _stMatchInfo.eMatchType});
    			break;
    		case Defines.E_MATCHTYPE.TESTPLAY:	
    			MP2L.InstantiatePrefab(gameObject, 
    				new object[] {_stMatchInfo.eGamesType, eResult, strHome, strAway, _stFmtL, listPlayer, false, eMPRes, _stMatchInfo.eMatchType});
    			break;
		}
	}

	public void RightLineUp()
	{
		// Mirrors LeftLineUp, with the sides swapped: the right side shows the away team, so the
		// names trade places. It uses _aPlayerR, _stFmtR, MP2R and the OTHER_TEAMINFO resource
		// tag.
		string strHome, strAway;
		if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
		{
			strHome = _stMatchInfo.strTeamName;
			strAway = string.Format("emb{0}", _stMatchInfo.iEmblem);
		}
		else
		{
			strHome = SharedData.stTeamInfo.strTeamName;
			strAway = string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
		} 

		List<Defines.STLeagueMatch.STMatchPlayer> listPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();
		for (int i = 0; i < _aPlayerR.Length; i++)
		{
			Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();
			listPlayer.Add(stMatchPlayer);
			stMatchPlayer.stPlayer = _aPlayerR[i];
		}
		
		Defines.E_RESULT eResult = Defines.E_RESULT.NONE;
		switch (_stMatchInfo.eMatchType)
		{
    		case Defines.E_MATCHTYPE.RESULT:	
    			eResult = Defines.E_RESULT.RESULT;
    			break;
    		case Defines.E_MATCHTYPE.READY:	
    			eResult = Defines.E_RESULT.READY;
    			break;
    		case Defines.E_MATCHTYPE.PLAY:	
    			eResult = Defines.E_RESULT.PLAY;
    			break;
    		case Defines.E_MATCHTYPE.INFO:	
    			eResult = Defines.E_RESULT.READY;
    			break;
    		case Defines.E_MATCHTYPE.REPLAY:	
    			eResult = Defines.E_RESULT.RESULT;
    			break;
    		case Defines.E_MATCHTYPE.TESTPLAY:	
    			eResult = Defines.E_RESULT.RESULT;
    			break;
    		case Defines.E_MATCHTYPE.PLAY_TIMESPENT:	
    			eResult = Defines.E_RESULT.PLAY;
    			break;
    		case Defines.E_MATCHTYPE.NONE:
    			eResult = Defines.E_RESULT.NONE;
    			break;
		}

		Defines.E_MP_RES eMPRes = Defines.E_MP_RES.OTHER_TEAMINFO;
		// The same five match types open a popup here as on the left.
		switch (_stMatchInfo.eMatchType)
		{
    		case Defines.E_MATCHTYPE.INFO:	
    			MP2R.InstantiatePrefab(gameObject, 
    				new object[] {_stMatchInfo.eGamesType, eResult, strHome, strAway, _stFmtR, listPlayer, false, eMPRes, _stMatchInfo.eMatchType});
    			break;
    		case Defines.E_MATCHTYPE.PLAY:	
    			MP2R.InstantiatePrefab(gameObject, 
    				new object[] {_stMatchInfo.eGamesType, eResult, strHome, strAway, _stFmtR, listPlayer, true, eMPRes, _stMatchInfo.eMatchType});
    			break;
    		case Defines.E_MATCHTYPE.READY:	
    			MP2R.InstantiatePrefab(gameObject, 
    				new object[] {_stMatchInfo.eGamesType, eResult, strHome, strAway, _stFmtR, listPlayer, false, eMPRes, _stMatchInfo.eMatchType});
    			break;
    		case Defines.E_MATCHTYPE.REPLAY:
    			MP2R.InstantiatePrefab(gameObject, 
    				new object[] {_stMatchInfo.eGamesType, eResult, strHome, strAway, _stFmtR, listPlayer, true, eMPRes, _stMatchInfo.eMatchType});
    			break;
    		case Defines.E_MATCHTYPE.TESTPLAY:
    			MP2R.InstantiatePrefab(gameObject, 
    				new object[] {_stMatchInfo.eGamesType, eResult, strHome, strAway, _stFmtR, listPlayer, false, eMPRes, _stMatchInfo.eMatchType});
    			break;
		}
	}

	/// <summary>
	/// During a tutorial only the button tagged 8000 gets through, and while loading no button
	/// does. Tags 5011 and 5012 open the left and right lineups, then call ButtonSettingOut on the
	/// match game.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (button.iTag != 8000 && STutorial.IsRun() == true)
			return;
		if (T3Loading.IsRun() == true)
			return;
		switch ((int)button.iTag)
		{
    		case 5011:
    			LeftLineUp();
    			MPGame._this.ButtonSettingOut();
    			break;
    		case 5012:
    			RightLineUp();
    			MPGame._this.ButtonSettingOut();
    			break;
		}
	}

	public override void Request(int iRequestState = (int)E_REQUEST.MATCH_RESULT, params object[] aParam)
	{
		base.Request(iRequestState, aParam);

		// Without a socket connection it returns after base.Request and before the progress
		// indicator is shown.
		if (_loginNet._socket.IsConnected() == false)	return;

		// Progress is shown here and hidden by the matching Response method, or at once by the
		// default case for request states that send no query.
		AMisc.Progress(true, true);

		switch ((E_REQUEST)iRequestState)
		{
    		case E_REQUEST.MATCH_RESULT:
    			// Any open lineup popup is tweened out before the result request is sent.
    			if (null != MP2L._this)	MP2L._this.TweenOut(gameObject, true);
    			if (null != MP2R._this)	MP2R._this.TweenOut(gameObject, true);
    			_loginNet._kProxyCache.RequestLeagueMatchResult(
    				Defines.E_SERVICE.CACHE, 
    				_stMatchInfo.iGameID, 
    				_stMatchInfo.iScheduleID, 
    				(int)_stMatchInfo.eGamesType, 
    				0);
    			break;
    		case E_REQUEST.OTHER_TEAMINFO:
    			BaseScene._loginNet._kProxyCache.RequestOtherTeamInfo2(Defines.E_SERVICE.CACHE,
    				_stMatchInfo.iUserNumber,
    				_stMatchInfo.iTeamID);
    			break;
    		case E_REQUEST.MATCH_REWARD:
    			BaseScene._loginNet._kProxyCache.RequestMatchReward(Defines.E_SERVICE.CACHE,
    				_stMatchInfo.iGameID, _stMatchInfo.iScheduleID, (int)_stMatchInfo.eGamesType);
    			break;
    		case E_REQUEST.MATCH_INFO:
    			BaseScene._loginNet._kProxyCache.RequestMatchInfo2(Defines.E_SERVICE.CACHE,
    				_stMatchInfo.iGameID, _stMatchInfo.iScheduleID, (int)_stMatchInfo.eGamesType);
    			break;
    		default:
    			AMisc.Progress(false, true);
    			break;
		}
	}

	/// <summary>
	/// Closes the player comparison and match setting panels if present and hides the match UI. The
	/// tween type is a static on ScheduleResult, so it is set before AddSubScene creates the result
	/// screen.
	/// </summary>
	public void ResponseLeagueMatchResult(Defines.STLeagueMatch stLeagueMatch)
	{
		if (null != CompPlayer._this)	CompPlayer._this.TweenOut(null, true);
		if (null != MatchSetting._this)	MatchSetting._this.TweenOut(null, true);
		MPGame._this.ButtonSettingOut();
		MPGame._this.UiOut();

		ScheduleResult._eTweenType = ScheduleResult.E_TWEEN_TYPE.MATCH;

		// Positional arguments for the ScheduleResult sub-scene; their order must match what that
		// scene reads.
		object[] aV = new object[] {
			stLeagueMatch, 
			_stMatchInfo.eHomeAway,
			_stMatchInfo.eGamesType, 
			name, false,
			false,0,0};
		SMainMenu._this.AddSubScene(gameObject, "Prefab/Schedule/ScheduleResult", aV);

		AMisc.Progress(false, true);
	}

	/// <summary>
	/// _MP1 must already be set, as by the lookup in Awake, for the opponent data to reach it; the
	/// request state then returns to 0.
	/// </summary>
	public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
	{
		_stOtherTeamInfo = stOtherTeamInfo;
		_MP1.ResponseOtherTeamInfo(stOtherTeamInfo);
		AMisc.Progress(false, true);
		_iRequestState = 0;
	}

	/// <summary>
	/// Request goes first so the result query is sent before the match game switches to WALK_OUT
	/// and SpentTime(false) is called; ResponseSkipMatch takes the same steps.
	/// </summary>
	public bool ResponseSkipWtMatch( int nGamesId, int nScheduleId)
	{
		Request((int)E_REQUEST.MATCH_RESULT);
		MPGame._this._eState = MPGame.eSTATE.WALK_OUT;
		AMisc.Progress(false, true);
		MPGame._this._aiManager.SpentTime(false);
		return true;
	}

	public bool ResponseSkipMatch(int nGamesId, int nScheduleId)
	{
		Request((int)E_REQUEST.MATCH_RESULT);
		MPGame._this._eState = MPGame.eSTATE.WALK_OUT;
		AMisc.Progress(false, true);
		MPGame._this._aiManager.SpentTime(false);
		return true;
	}

	public void ResponseMatchReward(int nGamesId, int nScheduleId, byte byRet, 
		int nFund, 
		int nDPoint, 
		int nTotalFund, 
		int nTotalDPoint, 
		List<Defines.STItems> listItems,
		int nFundBuff, 
		int nDPointBuff)
	{
		// ScheduleResult._this is used without a null check, so a ScheduleResult instance must
		// exist when the reward arrives; every value is passed through unchanged.
		ScheduleResult._this.ResponseMatchReward(nGamesId, nScheduleId, byRet, nFund, nDPoint, nTotalFund, nTotalDPoint, listItems, nFundBuff, nDPointBuff);
		AMisc.Progress(false, true);
	}

	public void NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		// List.Find returns the first schedule whose two IDs both match, or null when none does,
		// in which case the shared list is left as it is.
		Defines.STSchedule stSchedule = SharedData.listSchedule.Find(
			delegate(Defines.STSchedule element)
			{
				if (element.iGameID == nGamesId && element.iScheduleID == nScheduleId)
				{
					return true;
				}
				return false;
			}
		);

		if (null != stSchedule)
		{
			stSchedule.eResult = Defines.E_RESULT.PLAY;
			stSchedule.timeReal = new T3Time(nTime);
		}
		// MP1 is told only when the started match is the one this scene shows; nGamesType is cast
		// to E_GAMESTYPE for it.
		if (_stMatchInfo.iGameID == nGamesId && _stMatchInfo.iScheduleID == nScheduleId)
		{
			_MP1.ResponseMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, (Defines.E_GAMESTYPE)nGamesType, nTime);
		}
	}
}
