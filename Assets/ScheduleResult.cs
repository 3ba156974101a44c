/*
 * Shows the result popup after a match. It fills both teams' stats, scores, emblems, penalty
 * goals, man of the match and goal lists, plays a win, draw or lose effect, and decides whether a
 * reward request and the replay button follow. PreStart unpacks its parameters, runs
 * SetScheduleResult, then TweenIn. When the slide-in ends, OnTweenInComplete sends the reward
 * request if SetScheduleResult allowed one, and ResponseMatchReward takes the reply and opens the
 * bonus popup. The parent name, SSchedule or SMatch, decides how lineups are shown, how rewards
 * are requested and how going back works.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class ScheduleResult : PopupScene
{
	public T3DynamicFont _dfontLeftTeamTopName;
	public T3DynamicFont _dfontLeftTeamTopScore;
	public exSprite _sprLeftTeamTopEmble;

	public enum E_TWEEN_TYPE
	{
		SCHEDULE,
		MATCH
	}

	/// <summary>
	/// Static handle to the live instance, set in Awake and cleared in OnDestroy.
	/// </summary>
	public static ScheduleResult _this = null;
	/// <summary>
	/// Static, so one value is shared by every instance; it must be set before TweenIn or TweenOut
	/// runs, since both switch on it.
	/// </summary>
	public static E_TWEEN_TYPE _eTweenType = E_TWEEN_TYPE.SCHEDULE;
	/// <summary>
	/// Compared exactly against "SSchedule" and "SMatch". Any other value makes the touch, lineup
	/// and reward branches do nothing, and ScheduleResultBack treats it like SMatch.
	/// </summary>
	string _strParent;
	int _nGamesId;
	int _nScheduleId;
	Defines.E_GAMESTYPE _eGameType = Defines.E_GAMESTYPE.NONE;

	int _nFund;										// 펀드보상량
	int _nDPoint;									// DPOINT보상량
	int _nFundStart;								// FUND 시작 값
	int _nDPointStart;								// DPOINT 시작 값

	/// <summary>
	/// Only the objects for the outcome that happened are set. ScheduleResultBack destroys all
	/// three.
	/// </summary>
	GameObject _goWinText;
	GameObject _goWinPaper;
	GameObject _goLose;

	GameObject _goP2L;
	GameObject _goP2R;

	/// <summary>
	/// Side chosen by the last lineup button; OnTouchUp sets it before calling SetLineUP, which
	/// reads it.
	/// </summary>
	bool _bLineUpLeft = true;

	public GameObject _goPK;
	public T3DynamicFont _fontPK1;
	public T3DynamicFont _fontPK2;

	public List<T3DynamicFont> _listCenterFont = new List<T3DynamicFont>();
	public T3DynamicFont _dfontReplayFont;
	public T3DynamicFont _dfontLeftLineupFont;
	public T3DynamicFont _dfontRightLineupFont;

	/// <summary>
	/// While true, OnTouchUp ignores every button.
	/// </summary>
	public bool _bResultBonusActivety = false;
	
	/// <summary>
	/// Set by SetScheduleResult; OnTweenInComplete requests a reward only when it is true.
	/// </summary>
	bool _bReward = false;
	GameObject _goReplay;	
	public Defines.STLeagueMatch _stLeagueMatch;
	public GameObject _goResult;
	public List<Defines.STLeagueMatch.STLeagueMatchGoal> _listLeftGoalPlayer;
	public List<Defines.STLeagueMatch.STLeagueMatchGoal> _listRightGoalPlayer;
	/// <summary>
	/// Set by SetScheduleResult from the goal comparison and passed on to the bonus popup.
	/// </summary>
	Defines.E_MATCH_RESULT _eMatchReslut;
	/// <summary>
	/// Filled by SelectAdvice; every advice check reads these two, so they are valid only after
	/// SelectAdvice has picked the side.
	/// </summary>
	private List<Defines.STLeagueMatch.STMatchPlayer> _listMyPlayer;
	private Defines.STLeagueMatch.STLeagueMatchResult _stMyResult;


	/// <summary>
	/// One row of the goal list: formatted time, scorer and assister text.
	/// </summary>
	public class STGoalPlayer
	{
		public string _strTime;
		public string _strGoal;
		public string _strAssist;

		public STGoalPlayer()
		{

		}

		public STGoalPlayer(string strTime, string strGoal, string strAssist)
		{
			_strTime = strTime;
			_strGoal = strGoal;
			_strAssist = strAssist;
		}
	}

	/// <summary>
	/// SCHEDULE uses the base slide-in. MATCH clears the last sub scene, hides the clip panels and
	/// bottom bar, and slides the result block in by itself.
	/// </summary>
	public override void TweenIn(GameObject goParent)
	{
		switch (_eTweenType)
		{
		case E_TWEEN_TYPE.SCHEDULE:
		{
			base.TweenIn(goParent);
			break;
		}
		case E_TWEEN_TYPE.MATCH:
		{
			SMainMenu._this.ClearLastSubScene();

			GameObject _goClipTopL = GameObject.Find("LeftTeam/ClipTop");
			GameObject _goClipBottomL = GameObject.Find("LeftTeam/ClipBottom");
			GameObject _goClipTopR = GameObject.Find("RightTeam/ClipTop");
			GameObject _goClipBottomR = GameObject.Find("RightTeam/ClipBottom");

			GameObject _goPanel = GameObject.Find("Panel/ClipPanel");

			_goPanel.SetActive(false);
			_goClipTopL.SetActive(false);
			_goClipBottomL.SetActive(false);
			_goClipTopR.SetActive(false);
			_goClipBottomR.SetActive(false);

			GameObject btmBBar = GameObject.Find("MPGame/BBar");
			if (null != btmBBar) btmBBar.SetActive(false);

			// The result block starts off screen at x 1200 and moves to 0 over 0.2 s after a 0.2 s
			// delay; completion calls OnTweenInComplete(true).
			_goResult.transform.localPosition = new Vector3(1200, _goResult.transform.localPosition.y, _goResult.transform.localPosition.z);
			iTween.MoveTo(_goResult,			iTween.Hash("x",  0, "islocal", true, "easeType", iTween.EaseType.easeInQuart,	"time", 0.2f, "delay", 0.2f, "oncompletetarget", this.gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true));
			break;
		}
		}
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);

		AMisc.Progress(false, true);

		// The reward request waits until the slide-in has finished, so the bonus popup opens on a
		// settled screen.
		if (_bReward == true)
		{
			RequestMatchReward();
		}
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		switch (_eTweenType)
		{
		case E_TWEEN_TYPE.SCHEDULE:
		{
			int moveX = 0;
			// The parent slides to SCENE_MOVE_POS_X when a tour or rank scene instance exists,
			// otherwise to 0.
			if ((null != STour._this) || (null != SRank._this)) moveX = SCENE_MOVE_POS_X;
			iTween.MoveTo(goParent,
			              iTween.Hash(
				"x", moveX,
				"islocal", true,
				"easeType", iTween.EaseType.easeOutQuart,
				"time", 0.2f,
				"delay", 0.2f,
				"oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", bDestroy));

			break;
		}
		case E_TWEEN_TYPE.MATCH:
		{
			// Match mode moves this object, not the parent, off to x -1200.
			iTween.MoveTo(gameObject,
			              iTween.Hash(
				"x", -1200,
				"islocal", true,
				"easeType", iTween.EaseType.easeOutQuart,
				"time", 0.2f,
				"delay", 0.2f,
				"oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", bDestroy));
			break;
		}
		}
	}

	public override void OnPreDestroy(GameObject goParent)
	{
		// Touches are locked first so no button acts during teardown.
		_bLockTouch = true;
		base.OnPreDestroy(goParent);
	}
	public override void OnDestroy ()
	{
		_this = null;
		base.OnDestroy();
	}

	public override void Awake()
	{
		base.Awake();

		_this = this;

		// Center labels take consecutive text ids from 562 upward, one per list entry in order.
		for (int i = 0; i < _listCenterFont.Count; i++)
		{
			AMiscGame.SetGameText(_listCenterFont[i], 562 + i);
		}

		AMiscGame.SetGameText(_dfontReplayFont, 570);
		AMiscGame.SetGameText(_dfontLeftLineupFont, 569);
		AMiscGame.SetGameText(_dfontRightLineupFont, 569);
	}

	/// <summary>
	/// Parameter layout: 0 match data, 1 home/away boxed as byte, 2 game type boxed as int, 3
	/// parent name, 4 reward button flag, 5 replay button flag, 6 games id, 7 schedule id. The
	/// boxed values must be exactly byte and int, because unboxing to any other type throws.
	/// </summary>
	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);

		InitReward();
		SetScheduleResult(
			(Defines.STLeagueMatch)aoParam[0],
			(Defines.E_HOMEAWAY)(byte)aoParam[1],
			(Defines.E_GAMESTYPE)((int)aoParam[2]),
			(string)aoParam[3],
			(bool)aoParam[4],
			(bool)aoParam[5],
			(int)aoParam[6],
			(int)aoParam[7]);

		TweenIn(transform.parent.gameObject);
	}

	void InitReward()
	{
		// The replay button is looked up once and kept; SetScheduleResult and ResponseMatchReward
		// call this again before using it.
		if (null == _goReplay)
		{
			_goReplay = GameObject.Find("Result/Center/btnReplay");
		}

	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// During a tutorial only the button tagged 8000 gets past this check.
		if (button.iTag != 8000 && STutorial.IsRun()) return;
		if (_bResultBonusActivety) return;
		if (_bLockTouch == false)
		{
			switch (button.iTag)
			{
			case 4103:
			{
				// Replay is handed to the SSchedule object found by name.
				GameObject.Find("SSchedule").GetComponent<SSchedule>().Replay();
				break;
			}
			case 4201:
			{
				// The side flag is set before SetLineUP reads it. In SMatch mode the match scene
				// shows the lineup instead.
				_bLineUpLeft = true;
				if (_strParent.CompareTo("SSchedule") == 0)
				{
					SetLineUP(_stLeagueMatch);
				}
				else if (_strParent.CompareTo("SMatch") == 0)
				{
					if (null != SMatch._this)
					{
						SMatch._this.LeftLineUp();
					}
				}
				break;
			}
			case 4202:
			{
				_bLineUpLeft = false;
				if (_strParent.CompareTo("SSchedule") == 0)
				{
					SetLineUP(_stLeagueMatch);
				}
				else if (_strParent.CompareTo("SMatch") == 0)
				{
					if (null != SMatch._this)
					{
						SMatch._this.RightLineUp();
					}
				}
				break;
			}
			}
		}
	}

	/// <summary>
	/// SSchedule parent: go back one scene. Any other parent: reset the background and change to
	/// SSchedule. The win or lose effect objects are destroyed either way, and the method always
	/// returns true.
	/// </summary>
	public bool ScheduleResultBack()
	{
		if (_strParent.CompareTo("SSchedule") == 0)
		{
			SMainMenu._this.BackScene();
		}
		else
		{
			SRoot._this.SetBG("bg_home");
			SMainMenu._this.ChangeScene("SSchedule", false, false, null);
		}

		DestroyImmediate(_goWinText);
		DestroyImmediate(_goWinPaper);
		DestroyImmediate(_goLose);
		
		return true;
	}

	/// <summary>
	/// SSchedule mode takes the formation and players from the stored match result and opens the
	/// lineup prefab in RESULT mode with ten parameters. SMatch mode reads formation and players
	/// from the live match scene and opens it in READY mode with eight parameters. The emblem name
	/// is "emb" plus the number, e.g. emblem 7 gives "emb7".
	/// </summary>
	public void SetLineUP(Defines.STLeagueMatch stMatch)
	{
		vsmMatchFormation.FmtFormation stFormation;

		if (_strParent.CompareTo("SSchedule") == 0)
		{
			Defines.STLeagueMatch.STLeagueMatchResult stResult;
			List<Defines.STLeagueMatch.STMatchPlayer> listMatchPlayer;

			if (_bLineUpLeft == true)
			{
				stResult = stMatch.stTeam1;
				listMatchPlayer = _stLeagueMatch.listMatchPlayer1;
			}
			else
			{
				stResult = stMatch.stTeam2;
				listMatchPlayer = _stLeagueMatch.listMatchPlayer2;
			}

			string strTeamName = stResult.strTeamName;
			string strEmblem = string.Format("emb{0}", stResult.iEmblem);
			stFormation = stResult.stFmtFormation;

			if (_bLineUpLeft == true)
			{
				MP2L.InstantiatePrefab(gameObject, new object[]
				                       {
					_eGameType, 
					Defines.E_RESULT.RESULT, 
					strTeamName, 
					strEmblem, 
					stFormation, 
					listMatchPlayer, 
					false,
					Defines.E_MP_RES.MATCH_INFO,
					Defines.E_MATCHTYPE.NONE,
					Defines.E_MATCHTYPE.NONE
				});
			}
			else
			{
				MP2R.InstantiatePrefab(gameObject, new object[]
				                       {
					_eGameType, 
					Defines.E_RESULT.RESULT, 
					strTeamName, 
					strEmblem, 
					stFormation, 
					listMatchPlayer, 
					false,
					Defines.E_MP_RES.MATCH_INFO,
					Defines.E_MATCHTYPE.NONE,
					Defines.E_MATCHTYPE.NONE
				});
			}
		}
		else if (_strParent.CompareTo("SMatch") == 0)
		{
			string strName;
			string strEmblem;
			// The match scene holds bare player data, so each entry is wrapped in a new match
			// player record to fit the list type the prefab takes.
			List<Defines.STLeagueMatch.STMatchPlayer> listPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();

			if (_bLineUpLeft == true)
			{
				stFormation = SMatch._this._stFmtL;
				strName = _stLeagueMatch.stTeam1.strTeamName;
				strEmblem = string.Format("emb{0}", _stLeagueMatch.stTeam1.iEmblem);

				for (int i = 0; i < SMatch._this._aPlayerL.Length; i++)
				{
					Defines.STLeagueMatch.STMatchPlayer stPlayer = new Defines.STLeagueMatch.STMatchPlayer();
					listPlayer.Add(stPlayer);
					stPlayer.stPlayer = SMatch._this._aPlayerL[i];
				}

				MP2L.InstantiatePrefab(gameObject, new object[]
				{
					SMatch._stMatchInfo.eGamesType, 
					Defines.E_RESULT.READY, 
					strName, 
					strEmblem, 
					stFormation, 
					listPlayer, 
					false,
					Defines.E_MP_RES.MATCH_INFO,
				});
			}
			else
			{
				stFormation = SMatch._this._stFmtR;
				strName = _stLeagueMatch.stTeam2.strTeamName;
				strEmblem = string.Format("emb{0}", _stLeagueMatch.stTeam2.iEmblem);

				for (int i = 0; i < SMatch._this._aPlayerR.Length; i++)
				{
					Defines.STLeagueMatch.STMatchPlayer stPlayer = new Defines.STLeagueMatch.STMatchPlayer();
					listPlayer.Add(stPlayer);
					stPlayer.stPlayer = SMatch._this._aPlayerR[i];
				}

				MP2R.InstantiatePrefab(gameObject, new object[]
				                       {
					SMatch._stMatchInfo.eGamesType, 
					Defines.E_RESULT.READY, 
					strName, 
					strEmblem, 
					stFormation, 
					listPlayer, 
					false,
					Defines.E_MP_RES.MATCH_INFO,
				});
			}
		}
	}

	/// <summary>
	/// SSchedule mode asks the schedule scene with games id, schedule id and game type. SMatch mode
	/// sends request 3 to the match scene when it exists.
	/// </summary>
	void RequestMatchReward()
	{
		if (_strParent.CompareTo("SSchedule") == 0)
		{
			SSchedule._this.RequestMatchReward(_nGamesId, _nScheduleId, (int)_eGameType);
		}
		else if (_strParent.CompareTo("SMatch") == 0)
		{
			if (SMatch._this != null)
			{
				SMatch._this.Request(3);
			}
		}
	}

	/// <summary>
	/// Totals are stored in shared team info before the bonus popup opens. The status bar is moved,
	/// and the letter box count is refreshed only when at least one item was received. listItems
	/// must not be null, since its Count is read.
	/// </summary>
	public void ResponseMatchReward(int nGamesId, int nScheduleId, byte byRet, int nFund, int nDPoint, int nTotalFund, int nTotalDPoint, List<Defines.STItems> listItems, int nFundBuff, int nDPointBuff)
	{
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;

		ScheduleResultBonus.InstantiatePrefab(
			gameObject, 
			nFund, 
			nDPoint, 
			nTotalFund, 
			nTotalDPoint, 
			listItems, 
			nFundBuff, 
			nDPointBuff, 
			_eMatchReslut);

		SMainMenu._this._scrStatusBar.TweenUp();

		InitReward();

		if (0 < listItems.Count)
		{
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
		}
		AMisc.Progress(false, true);
	}

	public void ShowAdvice()
	{
		SelectAdvice();

		Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!! ADVICE RESULT !!!!!!!!!!!!!!!!!!!!");

	}

	/// <summary>
	/// The player's side is the team whose name matches the shared team name; otherwise team 2 is
	/// used. Advice entries are checked in list order, and the first whose check returns more than
	/// 0 is shown, so at most one message appears.
	/// </summary>
	private void SelectAdvice()
	{
		//Me 찾기
		if (_stLeagueMatch.stTeam1.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName) == 0)
		{
			_stMyResult = _stLeagueMatch.stTeam1;
			_listMyPlayer = _stLeagueMatch.listMatchPlayer1;
		}
		else
		{
			_stMyResult = _stLeagueMatch.stTeam2;
			_listMyPlayer = _stLeagueMatch.listMatchPlayer2;
		}

		// An index that no case handles leaves the result unchanged, so its entry is skipped.
		int iAdviceResult = 0;
		Defines.STAdvice stAdvice = null;
		for (int i = 0; i < SharedData.listAdvice.Count; i++)
		{
			stAdvice = (Defines.STAdvice)SharedData.listAdvice[i];
			switch (stAdvice._iIndex)
			{
			case 1:				//1	팀워크 미사용
			{
				iAdviceResult = IsUseTeamColor();
				break;
			}
			case 3:				//3	연봉캡 남음
			{
				iAdviceResult = GetSalarycapGap(5);
				break;
			}
			case 4:	//4	리플레이스먼트 라인업 포함
			{
				iAdviceResult = IsReplacePlayerInLineUp();
				break;
			}
			case 5:		//5	지정선수 미선정
			{
				iAdviceResult = IsPlayerEmptyInDesignation();
				break;
			}
			case 6:	//6	선수 최저 컨디션
			{
				iAdviceResult = GetPlayerHealtyMinLimit(90);
				break;
			}
			case 7:		//7	선수 최저 연봉
			{
				iAdviceResult = GetPlayerCostMinLimit(3);
				break;
			}
			case 8:		//8	선수 최저 포지션 능력치
			{
				iAdviceResult = GetPlayerMinPosValue(80);
				break;
			}
			case 9:			//9	슈팅과 득점의 차이
			{
				iAdviceResult = GetShotAndGoalGap(10);
				break;
			}
			case 10:				//10 슈팅 횟수
			{
				iAdviceResult = GetShotCountMin(1);
				break;
			}
			case 11:			//11 볼점유율
			{
				iAdviceResult = GetBollPossession(40);
				break;
			}
			case 12:				//12 상대방 득점
			{
				iAdviceResult = GetEnemyScore(5);
				break;
			}
			}

			if (iAdviceResult > 0)
			{
				break;
			}
		}

		Debug.Log (iAdviceResult + " &&&&&&&&&&&&&  " + stAdvice);
		// When the list is empty, stAdvice stays null and nothing is shown.
		if (iAdviceResult > 0 && stAdvice != null)
		{
			string strLeagueName = null;
			// League games (PROLG, ROOKIELG, AMALG) use text 213; all other types use text 214.
			// The chosen text fills the advice text's format slot.
			if (_eGameType != Defines.E_GAMESTYPE.PROLG &&
			    _eGameType != Defines.E_GAMESTYPE.ROOKIELG &&
			    _eGameType != Defines.E_GAMESTYPE.AMALG)
			{
				strLeagueName = AMiscGame.GetGameText(214);
			}
			else
			{
				strLeagueName = AMiscGame.GetGameText(213);
			}

			string strMessage = string.Format(stAdvice.GetAdviceText(), strLeagueName);

			ScheduleResultAdvice.InstantiatePrefab(gameObject, strMessage);
		}
	}

	/// <summary>
	/// Returns 1 as soon as one player's first 24 enchant values add up to 0, otherwise 0. Each
	/// player must have at least 24 enchant values.
	/// </summary>
	private int IsUseTeamColor()
	{
		int iReturn = 0;
		int iEnchantSum;
		for (int i = 0; i < _listMyPlayer.Count; i++)
		{
			iEnchantSum = 0;
			for (int j = 0; j < 24; j++)
			{
				iEnchantSum += _listMyPlayer[i].stPlayer.aiAbValuesEnchant[j];
			}
			if (iEnchantSum == 0)
			{
				iReturn = 1;
				break;
			}
		}
		Debug.Log ("ISTeamcolor " + _stMyResult.sTeamColor1 + " " + _stMyResult.sTeamColor2);
		return iReturn;
	}

	/// <summary>
	/// League games only. Returns the salary cap minus the summed cost levels when that gap is
	/// larger than gap, otherwise 0. With gap 5 and cap 50: cost 42 gives 8; cost 46 gives 4, which
	/// is not above 5, so 0.
	/// </summary>
	private int GetSalarycapGap(int gap)
	{
		if (_eGameType != Defines.E_GAMESTYPE.PROLG &&
		    _eGameType != Defines.E_GAMESTYPE.ROOKIELG &&
		    _eGameType != Defines.E_GAMESTYPE.AMALG)
		{
			return 0;
		}

		int iReturn = 0;
		
		int iSalaryCap = SharedData.stTeamInfo.iSalaryCap;
		int iTeamCost = 0;
		for (int i = 0; i < _listMyPlayer.Count; i++)
		{
			iTeamCost += _listMyPlayer[i].stPlayer.iCostLevel;
		}
		iReturn = iSalaryCap - iTeamCost;
		if (gap >= iReturn) 
		{
			iReturn = 0;
		}

		return iReturn;
	}

	/// <summary>
	/// Returns 1 if any player has license number 100001 or 100002. The loop does not stop early,
	/// so the answer is the same either way.
	/// </summary>
	private int IsReplacePlayerInLineUp()
	{
		int iReturn = 0;
		for (int i = 0; i < _listMyPlayer.Count; i++)
		{
			if (_listMyPlayer[i].stPlayer.iLicenseNumber == 100001 ||
				_listMyPlayer[i].stPlayer.iLicenseNumber == 100002)
			{
				iReturn = 1;
			}
		}
		return iReturn;
	}

	/// <summary>
	/// Checks 14 key player slots and returns 1 at the first slot whose value is 255 or reads as -1
	/// after the int cast.
	/// </summary>
	private int IsPlayerEmptyInDesignation()
	{
		int iReturn = 0;
		for (int i = 0; i < 14; i++)
		{
			if((ulong)_stMyResult.stFmtFormation.iKeyPlayerUniqueIndex[i] == 255 || (int)_stMyResult.stFmtFormation.iKeyPlayerUniqueIndex[i] == -1)
			{
				iReturn = 1;
				break;
			}
		}

		return iReturn;
	}

	/// <summary>
	/// League games only. Returns 1 if any player's health is below the limit; with 90, health 89
	/// counts and 90 does not.
	/// </summary>
	private int GetPlayerHealtyMinLimit(int healty)
	{
		if (_eGameType != Defines.E_GAMESTYPE.PROLG &&
		    _eGameType != Defines.E_GAMESTYPE.ROOKIELG &&
		    _eGameType != Defines.E_GAMESTYPE.AMALG)
		{
			return 0;
		}

		int iReturn = 0;
		for (int i = 0; i < _listMyPlayer.Count; i++)
		{
			if (_listMyPlayer[i].stPlayer.iHealth < healty)
			{
				iReturn = 1;
			}
		}

		return iReturn;
	}

	/// <summary>
	/// Returns 1 if any player's cost level is at or below the limit; with 3, level 3 counts.
	/// </summary>
	private int GetPlayerCostMinLimit(int cost)
	{
		int iReturn = 0;
		for (int i = 0; i < _listMyPlayer.Count; i++)
		{
			if (_listMyPlayer[i].stPlayer.iCostLevel <= cost)
			{
				iReturn = 1;
			}
		}
		return iReturn;
	}


	private int GetPlayerMinPosValue(int value)
	{
		int iReturn = 0;
		for (int i = 0; i < _listMyPlayer.Count; i++)
		{
			Defines.STPlayer stPlayer = _listMyPlayer[i].stPlayer;
			if (_stMyResult.stFmtFormation.loc_normal.Length <= stPlayer.iTeamFormatIdx1) continue;
			int iLine = (int)_stMyResult.stFmtFormation.loc_normal[stPlayer.iTeamFormatIdx1].line;
			int iSeq = (int)_stMyResult.stFmtFormation.loc_normal[stPlayer.iTeamFormatIdx1].seq;

			int iPosIdx = iLine * 5 + iSeq;

			int iAbValue = _listMyPlayer[i].stPlayer.afPosAbValues[AMiscGame.ConvertPosIndexToPosition(iPosIdx)];

			Debug.Log (_eGameType + " " + i + " GetPlayerMinPosValue " + iAbValue + " " + iPosIdx);

			if (iAbValue < value)
			{
				iReturn = 1;
				break;
			}
		}

		return iReturn;
	}

	/// <summary>
	/// Returns 1 when shots minus goals reaches the gap. With gap 10: 14 shots and 3 goals give 11,
	/// so 1; 12 shots and 3 goals give 9, so 0.
	/// </summary>
	private int GetShotAndGoalGap(int gap)
	{
		if (gap > _stMyResult.bySHOOT - _stMyResult.byGOAL)
		{
			return 0;
		}
		
		return 1;
	}

	/// <summary>
	/// With count 1, only a side with zero shots returns 1.
	/// </summary>
	private int GetShotCountMin(int count)
	{
		if (count <= _stMyResult.bySHOOT)
		{
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Compares the raw possession field, not the percentage SetScheduleResult shows; with 40, a
	/// value of 39 returns 1.
	/// </summary>
	private int GetBollPossession(int posse)
	{
		if (posse <= _stMyResult.sPOSS)
		{
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Returns 1 when goals conceded reach the limit; with 5, five or more.
	/// </summary>
	private int GetEnemyScore(int score)
	{
		if (score > _stMyResult.byCONC)
		{
			return 0;
		}
		return 1;
	}


	/// <summary>
	/// Team 1 is always shown on the left and team 2 on the right. eHomeAway only decides which
	/// side counts as the player's for the win, draw or lose effect.
	/// </summary>
	public void SetScheduleResult(Defines.STLeagueMatch stLeagueMatch, Defines.E_HOMEAWAY eHomeAway, Defines.E_GAMESTYPE eGamesType, string strParent, bool bRewardButton, bool bReplayButton, int nGamesId = 0, int nScheduleId = 0)
	{
		_stLeagueMatch = stLeagueMatch;

		_eGameType = eGamesType;

		_strParent = strParent;

		_nGamesId = nGamesId;
		_nScheduleId = nScheduleId;

		Defines.STLeagueMatch.STLeagueMatchResult stLeftResult = stLeagueMatch.stTeam1;
		Defines.STLeagueMatch.STLeagueMatchResult stRightResult = stLeagueMatch.stTeam2;

		// Any exception while filling the stat labels is swallowed, so the penalty, man of the
		// match, effect and reward steps still run.
		try
		{
			int iPoss = 0;
			// Left possession as a whole percentage: 30 and 20 give 30*100/50 = 60, so left shows
			// 60% and right 40%. When both are 0, left shows 0% and right 100%.
			if (0 < (stLeftResult.sPOSS + stRightResult.sPOSS))
			{
				iPoss = (int)((float)stLeftResult.sPOSS * 100 / (stLeftResult.sPOSS + stRightResult.sPOSS));
			}
			string strStats = "Result/Center/LeftScore";
			for (int i = 0; i < 2; i++)
			{
				if (0 == i)
				{
					AMisc.SetTextDynamic(string.Format("{0}/fontShots", strStats), stLeftResult.bySHOOT.ToString());
					AMisc.SetTextDynamic(string.Format("{0}/fontOnTarget", strStats), stLeftResult.bySHOOTOT.ToString());
					AMisc.SetTextDynamic(string.Format("{0}/fontPossession", strStats), string.Format("{0}%", iPoss));
					AMisc.SetTextDynamic(string.Format("{0}/fontFree", strStats), stLeftResult.byFREEKICK.ToString());
					AMisc.SetTextDynamic(string.Format("{0}/fontFouls", strStats), stLeftResult.byFOUL.ToString());

					AMisc.SetTextDynamic(_dfontLeftTeamTopName, stLeftResult.strTeamName);
					AMisc.SetTextDynamic(_dfontLeftTeamTopScore, stLeftResult.byGOAL.ToString());
					AMisc.SetImageByWeb(_sprLeftTeamTopEmble.gameObject, string.Format("emb{0}",stLeftResult.iEmblem), "emblem");
				}
				else
				{
					strStats = "Result/Center/RightScore";

					AMisc.SetTextDynamic(string.Format("{0}/fontShots", strStats), stRightResult.bySHOOT.ToString());
					AMisc.SetTextDynamic(string.Format("{0}/fontOnTarget", strStats), stRightResult.bySHOOTOT.ToString());
					AMisc.SetTextDynamic(string.Format("{0}/fontPossession", strStats), string.Format("{0}%", (100 - iPoss)));
					AMisc.SetTextDynamic(string.Format("{0}/fontFree", strStats), stRightResult.byFREEKICK.ToString());
					AMisc.SetTextDynamic(string.Format("{0}/fontFouls", strStats), stRightResult.byFOUL.ToString());

					
					string strPath = "Result/RightTeam/Top";

					AMisc.SetTextDynamic(string.Format("{0}/fontName", strPath), stRightResult.strTeamName);
					AMisc.SetTextDynamic(string.Format("{0}/fontScore", strPath), stRightResult.byGOAL.ToString());
					AMisc.SetImageByWeb(GameObject.Find(string.Format("{0}/Emblem", strPath)), string.Format("emb{0}",stRightResult.iEmblem), "emblem");
				}
			}
		}
		catch
		{}

		// The penalty block appears only when either side scored a penalty goal.
		if (0 < stLeftResult.iGoalPK + stRightResult.iGoalPK)
		{
			_goPK.SetActive(true);

			AMisc.SetTextDynamic(_fontPK1, stLeftResult.iGoalPK.ToString());
			AMisc.SetTextDynamic(_fontPK2, stRightResult.iGoalPK.ToString());
		}
		else
		{
			_goPK.SetActive(false);
		}

		// Only the first flagged player per side gets a badge; true marks the left side, false the
		// right.
		foreach (Defines.STLeagueMatch.STMatchPlayer stPlayer in stLeagueMatch.listMatchPlayer1)
		{
			if (stPlayer.bMom == true)
			{
				Mom.InstantiatePrefab(_goResult, new object[]
				{
					true,
					stPlayer.stPlayer
				});
				break;
			}
		}

		foreach (Defines.STLeagueMatch.STMatchPlayer stPlayer in stLeagueMatch.listMatchPlayer2)
		{
			if (stPlayer.bMom == true)
			{
				Mom.InstantiatePrefab(_goResult, new object[]
				{
					false,
					stPlayer.stPlayer
				});
				break;
			}
		}


		// Home means the left team is the player's. A left win plays the win text and paper; a tie
		// plays the draw effect; otherwise the lose effect. Positions are set after EffectPlay has
		// parented each object.
		if (eHomeAway == Defines.E_HOMEAWAY.HOME) 
		{
			if (stLeftResult.byGOAL > stRightResult.byGOAL)
			{
				_goWinText = EffectPlay("Effect/prefab/2D/YouWinText");
				_goWinPaper = EffectPlay("Effect/prefab/2D/YouWinColorPaper");

				_goWinText.transform.localPosition = new Vector3(0, 110, -11);
				_goWinPaper.transform.localPosition = new Vector3(0, 266, -12);

				_eMatchReslut = Defines.E_MATCH_RESULT.WIN;
			}
			else if (stLeftResult.byGOAL == stRightResult.byGOAL) 
			{
				_goLose = EffectPlay("Effect/prefab/2D/YouDraw");
				_goLose.transform.localPosition = new Vector3(0, 110, -11);

				_eMatchReslut = Defines.E_MATCH_RESULT.DRAW;
			}
			else
			{
				_goLose = EffectPlay("Effect/prefab/2D/YouLose");
				_goLose.transform.localPosition = new Vector3(0, 110, -11);

				_eMatchReslut = Defines.E_MATCH_RESULT.LOSE;
			}
		}
		else
		{
			// Away mirrors the home case: a right-side win counts as the player's win.
			if (stLeftResult.byGOAL < stRightResult.byGOAL)
			{
				_goWinText = EffectPlay("Effect/prefab/2D/YouWinText");
				_goWinPaper = EffectPlay("Effect/prefab/2D/YouWinColorPaper");

				_goWinText.transform.localPosition = new Vector3(0, 110, -11);
				_goWinPaper.transform.localPosition = new Vector3(0, 266, -12);

				_eMatchReslut = Defines.E_MATCH_RESULT.WIN;
			}
			else if (stLeftResult.byGOAL == stRightResult.byGOAL) 
			{
				_goLose = EffectPlay("Effect/prefab/2D/YouDraw");
				_goLose.transform.localPosition = new Vector3(0, 110, -11);

				_eMatchReslut = Defines.E_MATCH_RESULT.DRAW;
			}
			else
			{
				_goLose = EffectPlay("Effect/prefab/2D/YouLose");
				_goLose.transform.localPosition = new Vector3(0, 110, -11);

				_eMatchReslut = Defines.E_MATCH_RESULT.LOSE;
			}
		}

		// Goals are split by team id. Each time is shown as minutes:seconds with two digits and a
		// trailing quote, e.g. 7 and 5 give "07:05'".
		_listLeftGoalPlayer = stLeagueMatch.listGoal.Where(row => row.iTEAMID == stLeftResult.iTeamID).ToList();
		List<STGoalPlayer> listLeft = new List<STGoalPlayer>();
		for (int i = 0; i < _listLeftGoalPlayer.Count; i++)
		{
			listLeft.Add(new STGoalPlayer(
				string.Format("{0:00}:{1:00}'", 
				              _listLeftGoalPlayer[i].byTIMEMIN, 
				              _listLeftGoalPlayer[i].byTIMESEC), 
				              _listLeftGoalPlayer[i].strGoal, 
				              _listLeftGoalPlayer[i].strAssist));
		}
		// The condition holds for any count, so the list view gets a new adapter even when the
		// side scored nothing.
		if (0 <= listLeft.Count)
		{
			T3ListViewShuttleVertical lv = GameObject.Find("LeftTeam/GoalPlayer/List").GetComponent<T3ListViewShuttleVertical>();
			EfficedentAdapter adapter = new EfficedentAdapter();
			
			lv.SetAdapter(adapter);
			adapter.SetName("Left");
			adapter.SetData(listLeft);
			adapter.notifyDataSetChanged(true);
		}

		_listRightGoalPlayer = stLeagueMatch.listGoal.Where(row => row.iTEAMID == stRightResult.iTeamID).ToList();
		List<STGoalPlayer> listRight = new List<STGoalPlayer>();
		for (int i = 0; i < _listRightGoalPlayer.Count; i++)
		{
			listRight.Add(new STGoalPlayer(
				string.Format("{0:00}:{1:00}'", 
				              _listRightGoalPlayer[i].byTIMEMIN, 
				              _listRightGoalPlayer[i].byTIMESEC), 
				_listRightGoalPlayer[i].strGoal, 
				_listRightGoalPlayer[i].strAssist));
		}
		if (0 <= listRight.Count)
		{
			T3ListViewShuttleVertical lv = GameObject.Find("RightTeam/GoalPlayer/List").GetComponent<T3ListViewShuttleVertical>();
			EfficedentAdapter adapter = new EfficedentAdapter();

			lv.SetAdapter(adapter);
			adapter.SetName("Right");
			adapter.SetData(listRight);
			adapter.notifyDataSetChanged(true);
		}

		// The left side always shows the home marker and the right side never does, whatever
		// eHomeAway says.
		AMisc.SetVisible("LeftTeam/HomeAway", true);
		AMisc.SetVisible("RightTeam/HomeAway", false);

		// The bar text comes from the static match info, not from eGamesType. AMALG and PROLG add
		// level and round, e.g. level 3, round 12 gives the league name followed by "3-12R"; other
		// types show only the league name.
		switch (SMatch._stMatchInfo.eGamesType)
		{
		case Defines.E_GAMESTYPE.AMALG:
		{
			AMisc.SetTextDynamic("Center/MatchBar/font", string.Format("{0}{1}-{2}R", AMiscGame.GetLeagueName(SMatch._stMatchInfo.eGamesType), SMatch._stMatchInfo.iGamesLevel, SMatch._stMatchInfo.iRound));
			break;
		}
		case Defines.E_GAMESTYPE.PROLG:
		{
			AMisc.SetTextDynamic("Center/MatchBar/font", string.Format("{0}{1}-{2}R", AMiscGame.GetLeagueName(SMatch._stMatchInfo.eGamesType), SMatch._stMatchInfo.iGamesLevel, SMatch._stMatchInfo.iRound));
			break;
		}
		case Defines.E_GAMESTYPE.FRIENDLYRANKING:
		{
			AMisc.SetTextDynamic("Center/MatchBar/font", string.Format("{0}", AMiscGame.GetLeagueName(SMatch._stMatchInfo.eGamesType)));
			break;
		}
		default:
		{
			AMisc.SetTextDynamic("Center/MatchBar/font", string.Format("{0}", AMiscGame.GetLeagueName(SMatch._stMatchInfo.eGamesType)));
			break;
		}
		}

		// The reward is the one for whichever team name matches the player's team; if neither
		// matches it stays 0.
		int iFund = 0;
		if (stLeagueMatch.stTeam1.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName) == 0)
		{
			iFund = stLeagueMatch.iReward1;
		}
		else if (stLeagueMatch.stTeam2.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName) == 0)
		{
			iFund = stLeagueMatch.iReward2;
		}

		InitReward();
		_bReward = false;
		// With no reward recorded, a reward request is queued for after the slide-in when the
		// reward button flag is set, and the replay button follows its flag. With a reward
		// recorded, the replay button is changed only for replay matches and otherwise keeps its
		// current state.
		if (iFund == 0)
		{
			if (bRewardButton == true)
			{
				_bReward = true;
			}
			_goReplay.SetActive(bReplayButton);
		}
		else
		{
			if (SMatch._stMatchInfo.eMatchType == Defines.E_MATCHTYPE.REPLAY)
			{
				_goReplay.SetActive(bReplayButton);
			}
		}
	}

	
	/// <summary>
	/// Loads and clones the prefab, removes "(Clone)" from its name, parents it under the result
	/// block at its own local position, and starts its animation after a short wait. The caller
	/// positions it afterwards.
	/// </summary>
	private GameObject EffectPlay(string strPath)
	{
		GameObject goEffect = (GameObject)Instantiate(Resources.Load(strPath));
		goEffect.name = goEffect.name.Replace("(Clone)", string.Empty);
		
		Vector3 vec3 = goEffect.transform.localPosition;
		T3BaseObject.SetParent(goEffect, _goResult, vec3);

		StartCoroutine(EffectCoroutine(goEffect));
		
		return goEffect;
	}
	
	/// <summary>
	/// The animation starts 0.2 s later. The coroutine runs on this component, so it stops if the
	/// component's object is destroyed first.
	/// </summary>
	private IEnumerator EffectCoroutine(GameObject go)
	{
		yield return new WaitForSeconds(0.2f);

		AMisc.PlayAni(go);
	}
}
