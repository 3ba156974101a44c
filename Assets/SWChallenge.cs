/*
 * Runs the world challenge scene, where the player picks a difficulty level and then a continent
 * or a hidden team. Start installs the asset bundle and then requests level info. Each level
 * response sends a continent request, and a shared counter calls Init once the continent responses
 * are in. Init restores the saved level, and SetLevel draws the reward, background, continent
 * buttons and one-time effects. Touches request nation info or a match, and the responses open a
 * continent popup, a hidden-team popup or the schedule scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Defines;

public class SWChallenge : GameScene
{
	public enum LEVEL: int
	{
		NONE = -1,
		NORMAL = 1,
		HARD,
		HELL,
		MAX
	}
	
	/// <summary>
	/// PlayerPrefs key for the last selected level ID. Init reads it back and SetLevel writes it.
	/// </summary>
	public readonly string ppLevel = "WCLEVEL";
	/// <summary>
	/// PlayerPrefs flags, indexed by a level's iIndex, marking that the clear effect already played
	/// for that level. CheckContinentClear deletes them while any continent is uncleared.
	/// </summary>
	public readonly string[] ppClearEff = new string[] {"CELAR1", "CELAR2", "CELAR3"};
	/// <summary>
	/// Same scheme as above, but for the hidden-stage effect.
	/// </summary>
	public readonly string[] ppHiddenEff = new string[] {"HIDDEN1", "HIDDEN2", "HIDDEN3"};
	
	private enum E_REQUEST_TYPE: int
	{
		E_REQUEST_WC_LEVEL_INFO = 0,	
		E_REQUEST_WC_CONTINENT_INFO,
		E_REQUEST_WC_NATION_INFO,
		E_REQUEST_WC_MATCH
	}
	
	public static SWChallenge _this = null;
	
	public List<T3BaseButton>			_listLevelBtn;
	public List<WCButton>				_listContinentBtn;
	public List<T3DynamicFont>			_listFonts;
	
	public GameObject 					_goReward, _goLevelTitle;
	public exSprite						_sprReward, _sprBg;
	public exSprite						_sprLevelBg;
	
	public T3DynamicFont				_fontReward;
	
	/// <summary>
	/// Level data keyed by level ID and filled by ReseponseWCLevel. Lookups index it directly, so a
	/// missing ID throws KeyNotFoundException.
	/// </summary>
	public Dictionary<int, STWCLevel>	_dicLevel = new Dictionary<int, STWCLevel>();
	/// <summary>
	/// Continent data keyed by continent ID. IDs come in blocks of _listContinentBtn.Count per
	/// level, and the last slot of each block is the hidden continent. With 6 buttons, level 2
	/// spans IDs 7 to 12, and 12 is its hidden continent.
	/// </summary>
	public Dictionary<int, STWCContinent>	_dicContinent = new Dictionary<int, STWCContinent>();
	private LEVEL _iSelectLevel = LEVEL.NONE;
	
	/// <summary>
	/// Count of continent responses still outstanding. It goes up once per level requested and down
	/// once per response.
	/// </summary>
	private int _iAllPacketRecv;
	/// <summary>
	/// Hidden-team state built by SetHiddenTeam and read by button 9702 and ResponseWcMatch. It is
	/// reset to null after a match response or by InitHiddenTeam.
	/// </summary>
	private SWCContinent.STWCTeam _stHidden;
	
	public override void Awake ()
	{
		base.Awake();
		_this = this;
		// The progress indicator stays up until Init hides it after every continent response has
		// arrived.
		AMisc.Progress(true, true, -1);
	}
	
	public override void Start ()
	{
		base.Start();

		SMainMenu._this._scrStatusBar.Up();
		SMainMenu._this._scrStatusBar.SetVisibleHelp(true);
		StartCoroutine(DataLoading());
	}
	
	private IEnumerator DataLoading ()
	{
		// The bundle must be installed before any response reaches SetLevelBackground, which loads
		// textures from SharedData.wwwAssetWorldChallenge. Request(0) is E_REQUEST_WC_LEVEL_INFO.
		yield return StartCoroutine(AMiscGame.InstallAssetBundleWC());
		Request(0);
	}
	
	private void Init()
	{
		SetLevelBtnLock();
		
		int levelId = PlayerPrefs.GetInt(ppLevel, -1);
		// Before the season's second day the saved key is deleted. The levelId already read above
		// is still used for this run.
		if (SharedData.stTeamInfo.iDayOfSeason < 2 && levelId != -1) {
			PlayerPrefs.DeleteKey(ppLevel);
		}
		
		// A missing key reads as -1, which casts to LEVEL.NONE and then falls back to NORMAL.
		_iSelectLevel = (LEVEL)levelId;
		if (_iSelectLevel == LEVEL.NONE) {
			_iSelectLevel = LEVEL.NORMAL;
		}
		else 
		{
			// Walks down from the saved level to the highest one still unlocked. If none is
			// unlocked, NORMAL is selected.
			while (_iSelectLevel >= LEVEL.NORMAL) {
				if (CheckLevel(_iSelectLevel)) {
					break;
				}
				_iSelectLevel -= 1;
			}
			if (_iSelectLevel < LEVEL.NORMAL) {
				_iSelectLevel = LEVEL.NORMAL;
			}
		}
		
		SetLevel(_iSelectLevel);
		SetFonts();
		
		AMisc.Progress(false, true, -1);
	}
	
	/// <summary>
	/// Uses fixed indices 0 to 4, so _listFonts needs at least five entries.
	/// </summary>
	private void SetFonts ()
	{
		AMiscGame.SetGameText(_listFonts[0], 1510);
		AMiscGame.SetGameText(_listFonts[1], 1511);
		AMiscGame.SetGameText(_listFonts[2], 1512);
		AMiscGame.SetGameText(_listFonts[3], 1513);
		AMiscGame.SetGameText(_listFonts[4], 8001);
	}
	
	private void SetLevelBtnLock()
	{
		GameObject goBtnLock = null;
		GameObject goBtnText = null;
		for (int i = 0; i < _listLevelBtn.Count; ++i) {
			goBtnLock = GameObject.Find(_listLevelBtn[i].name + "/sprLock");
			goBtnText = GameObject.Find(_listLevelBtn[i].name + "/font");
			// Button i stands for level i+1 because NORMAL is 1. Its lock sprite and text are
			// looked up by name with GameObject.Find, which returns the first match in the scene.
			if (CheckLevel((LEVEL)(i + 1))) {
				goBtnLock.SetActive(false);
				goBtnText.SetActive(true);
			} else {
				goBtnLock.SetActive(true);
				goBtnText.SetActive(false);
			}
		}
	}
	
	public override void OnTouchUp (T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Tags 5000 to 5002 are level buttons and tags 5010 to 5015 are continent buttons. 2104
		// opens the shop with type 4, and 9702 acts on the hidden team according to its tour
		// state.
		switch (button.iTag)
		{
			case 5000:
			case 5001:
			case 5002:
				// ReseponseWCLevel stored the level ID in _obj, so the cast yields a LEVEL
				// directly.
				_iSelectLevel = (LEVEL)button._obj;
				SetLevel(_iSelectLevel);
				break;
			case 5010://button_Normal 0
			case 5011://button_Normal 1
			case 5012://button_Normal 2
			case 5013://button_Normal 3
			case 5014://button_Normal 4
			case 5015://button_Normal 5
				// WCButton.SetContinent stored the continent ID in _obj. The answer arrives in
				// ResponseWCNationTeam.
				int iContinentId = (int)button._obj;
				Request((int)E_REQUEST_TYPE.E_REQUEST_WC_NATION_INFO, iContinentId);
				break;
			case 2104:
				SMainMenu._this.ChangeScene("SShop");
				SShop.SetType(4);
				break;
			case 9702:
				// Until SetHiddenTeam has built _stHidden, this button does nothing.
				if (_stHidden != null) {
					SWCContinent.STWCTeam hiddenTeam = _stHidden;
					switch (hiddenTeam._eTourType) {
					case STour.E_TOUR_TYPE.E_TOUR_READY:
						Defines.STSchedule stSchedule = SharedData.listSchedule.Find(delegate(Defines.STSchedule element) 
																	{
																		return element.eGameType == Defines.E_GAMESTYPE.WORLDCHALLENGE && element.eResult != Defines.E_RESULT.RESULT;
																	});
						// The match is entered only when the pending world challenge entry is
						// against the hidden team itself.
						if (stSchedule != null && hiddenTeam._stWorldTour._iTeamID == (long)stSchedule.uiTeamID) {
							SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.READY, stSchedule);
							SMainMenu._this.ClearPopup();
							SMainMenu._this.ChangeScene("SMatch");
						}
						break;
					case STour.E_TOUR_TYPE.E_TOUR_OPEN:
					case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_OPEN:
						SMainMenu._this.BackScene();
						// The match request uses the hidden team's challenge index, and the result
						// comes back through ResponseWcMatch.
						Request((int)E_REQUEST_TYPE.E_REQUEST_WC_MATCH, hiddenTeam._stWorldTour._iWorldTourLevel);
						break;
					case STour.E_TOUR_TYPE.E_TOUR_PLAY:
					case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_PLAY:
						Defines.STSchedule stScheduleHidden = SharedData.listSchedule.Find(delegate(Defines.STSchedule element) 
																			{
																				return element.eGameType == Defines.E_GAMESTYPE.WORLDCHALLENGE && element.eResult != Defines.E_RESULT.RESULT;
																			});
						if (stScheduleHidden != null && hiddenTeam._stWorldTour._iTeamID == (long)stScheduleHidden.uiTeamID) {
							T3Time tsNow = new T3Time(SharedData.iServerTimeSec);
							// Takes the later of time and timeReal, or time when timeReal is null.
							// For example, time 1000 and timeReal 1200 give 1200, while time 1300
							// and timeReal 1200 give 1300.
							T3Time tsMatch = (stScheduleHidden.timeReal == null || stScheduleHidden.time.TotalSeconds > stScheduleHidden.timeReal.TotalSeconds) ? stScheduleHidden.time : stScheduleHidden.timeReal;
							float tick = tsMatch.TotalSeconds - tsNow.TotalSeconds;
							// Entry is allowed up to 360 seconds after the start; past that a toast
							// is shown. For example, a start 300 seconds ago gives tick = -300,
							// which is still accepted.
							if (tick >= -360f) {
								SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.PLAY, stScheduleHidden);
								SMainMenu._this.ClearPopup();
								SMainMenu._this.ChangeScene("SMatch");
							}
							else
							{
								BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_ENTRANCE")), 3.0f);
							}
						}
						break;
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// Saves the choice, checks only this level's button, shows the reward item or a transparent
	/// image, and sets the background. Continent buttons open only when the level is unlocked and,
	/// past the first level, the previous level is cleared. The clear and hidden effects are
	/// checked last.
	/// </summary>
	private void SetLevel(LEVEL eLevel)
	{
		int iLevelId = (int)eLevel;
		PlayerPrefs.SetInt(ppLevel, iLevelId);
		
		// A level whose data never arrived throws here.
		STWCLevel stWCLevel = _dicLevel[(int)eLevel];
		CheckContinentClear(stWCLevel);
		
		for (int i = 0; i < _listLevelBtn.Count; ++i) {
			if (i != stWCLevel.iIndex) {
				_listLevelBtn[i].SetChecked(false);
			}
		}
		_listLevelBtn[stWCLevel.iIndex].SetChecked(true);
		
		Defines.STItems stItemInfo = SharedData.listItems.Find(delegate(Defines.STItems element) 
																{
																	return element._iItemID == stWCLevel.iRewardItemid;
																});
		if (stItemInfo != null) {
			AMisc.SetImageByWeb(_goReward, string.Format("item{0}", stItemInfo._iResImageID), "item");
			AMisc.SetClip(_sprReward, new Vector2(130, 170), new Vector2(100, 65), new Vector2(0 , 0.3f));
			AMisc.SetTextDynamic(_fontReward, stItemInfo._strItemName);
		} else {
			AMisc.SetImage(_goReward, AMiscGame._texTrans);
			AMisc.SetTextDynamic(_fontReward, string.Empty);
		}
		SetLevelBackground(eLevel);
		if (CheckLevel(eLevel)) {
			if (stWCLevel.iIndex > 0) {
				// The previous level is looked up with iIndex as a level ID. This finds it when
				// iIndex is zero-based and IDs start at 1: HARD with iIndex 1 reads ID 1, NORMAL.
				STWCLevel prevStWCLevel = _dicLevel[stWCLevel.iIndex];
				if (prevStWCLevel.bClear == true) {
					SetContinentBtn(stWCLevel);
				} else {
					SetContinentBtnLock();
				}
			} else {
				SetContinentBtn(stWCLevel);
			}	
		} else {
			SetContinentBtnLock();
		}
		
		CheckClear(stWCLevel);
		CheckHidden(stWCLevel);
	}
	
	private void CheckContinentClear(STWCLevel wcLevel)
	{
		// The loop stops one short of the end because the last button is the hidden continent. One
		// uncleared regular continent resets both effect flags, so the effects can play again once
		// the level is cleared.
		for (int i = 0; i < _listContinentBtn.Count - 1; ++i)
		{
			int continentId = _listContinentBtn.Count * (wcLevel.iLevelID - 1) + (i + 1);
			STWCContinent stMinor = _dicContinent[continentId];
			if (stMinor.bClear == false)
			{
				PlayerPrefs.DeleteKey(ppHiddenEff[wcLevel.iIndex]);
				PlayerPrefs.DeleteKey(ppClearEff[wcLevel.iIndex]);
				break;
			}	
		}
	}
	
	/// <summary>
	/// A level is unlocked when the team's game type ranks above the level's type. It is also
	/// unlocked for the same type when the team's iGameLevel is at or below the level's. For
	/// example, with the same type, team 3 against requirement 5 is unlocked, and team 6 is locked.
	/// </summary>
	private bool CheckLevel(LEVEL level)
	{
		bool bEnable = false;
		
		STWCLevel stWCLevel = _dicLevel[(int)level];
		E_GAMESTYPE eGameType = SharedData.stTeamInfo.eGameType;
		int iGameLevel = SharedData.stTeamInfo.iGameLevel;
		
		if (eGameType > stWCLevel.eGameType) {
			bEnable = true;
		} else if (eGameType == stWCLevel.eGameType && iGameLevel <= stWCLevel.iGameLevel) {
			bEnable = true;
		}
		
		return bEnable;
	}
	
	private void SetLevelBackground(LEVEL level)
	{
		string pptex1 = string.Empty;
		string pptex2 = string.Empty;
		// Only NORMAL, HARD and HELL are mapped. The two backgrounds come from the world challenge
		// bundle, while the title is set by image name.
		switch (level) {
		case LEVEL.NORMAL:
			pptex1 = "bg_namal";
			pptex2 = "top_nomal";
			break;
		case LEVEL.HARD:
			pptex1 = "bg_hard";
			pptex2 = "top_hard";
			break;
		case LEVEL.HELL:
			pptex1 = "bg_hell";
			pptex2 = "top_hell";
			break;	
		}
		
		AMisc.SetImage(_sprLevelBg, (Texture2D)SharedData.wwwAssetWorldChallenge.assetBundle.Load(pptex1), false);
		AMisc.SetImage(_sprBg, (Texture2D)SharedData.wwwAssetWorldChallenge.assetBundle.Load("world_all"), false);
		AMisc.SetImage(_goLevelTitle, pptex2, false);
	}
	
	private void SetContinentBtn(STWCLevel stWCLevel)
	{
		// A regular button from the second on is locked when the continent just before it is
		// uncleared, so continents open in order. SetContinent calls SetLock(false) itself, so the
		// lock must be applied after it.
		for (int i = 0; i < _listContinentBtn.Count - 1; ++i)
		{
			int continentId = _listContinentBtn.Count * (stWCLevel.iLevelID - 1) + (i + 1);
			STWCContinent stContinent = _dicContinent[continentId];
			_listContinentBtn[i].SetContinent(stContinent);
			if (i > 0)
			{
				STWCContinent stPrevContinent = _dicContinent[continentId - 1];
				if (stPrevContinent.bClear == false)
				{
					_listContinentBtn[i].SetLock(true);
				}
			}
		}
	}
	
	/// <summary>
	/// The last, hidden slot is left untouched here.
	/// </summary>
	private void SetContinentBtnLock()
	{
		for (int i = 0; i < _listContinentBtn.Count - 1; ++i)
		{
			_listContinentBtn[i].SetLock(true);
		}
	}
	
	private void CheckHidden(STWCLevel wcLevel)
	{
		string pp = ppHiddenEff[wcLevel.iIndex];
		int check = PlayerPrefs.GetInt(pp, 0);
		
		// The hidden slot is shown only when eHidden is VISIBLE. It is cast to WCHiddenButton, so
		// that slot must hold one.
		if (wcLevel.eHidden == E_WC_HIDDEN.VISIBLE) {
			int continentId = _listContinentBtn.Count * (wcLevel.iLevelID - 1) + _listContinentBtn.Count;
			STWCContinent hidden = _dicContinent[continentId];
			_listContinentBtn[_listContinentBtn.Count -1].gameObject.SetActive(true);
			WCHiddenButton hiddenButton = (WCHiddenButton)_listContinentBtn[_listContinentBtn.Count - 1];
			hiddenButton.SetContinent(wcLevel.iLevelID, hidden);
			
			// The hidden-stage effect plays once while the flag is unset and the hidden continent
			// is still uncleared.
			if ((check == 0) && hidden.bClear == false)
			{
				PlayerPrefs.SetInt(pp, 1);
				PlayHiddenStageAni();
			}
		} else {
			_listContinentBtn[_listContinentBtn.Count -1].gameObject.SetActive(false);
		}
	}
	
	private void CheckClear(STWCLevel wcLevel)
	{
		string pp = ppClearEff[wcLevel.iIndex];
		int check = PlayerPrefs.GetInt(pp, 0);
		
		// The clear effect plays once per level until CheckContinentClear deletes the flag.
		if (wcLevel.bClear && (check == 0))
		{
			PlayerPrefs.SetInt(pp, 1);
			PlayCompleteAni();
		}	
	}
	
	private void PlayCompleteAni()
	{
		string fxPath = "Effect/WC/fx_Complete_text";
		GameObject fxObj = (GameObject)GameObject.Instantiate(Resources.Load(fxPath));
		StartCoroutine(DeleteObj(fxObj));
	}
	
	private void PlayHiddenStageAni()
	{
		string fxPath = "Effect/WC/fx_HiddenStage_text";
		GameObject fxObj = (GameObject)GameObject.Instantiate(Resources.Load(fxPath));
		StartCoroutine(DeleteObj(fxObj));
	}
	
	private IEnumerator DeleteObj(GameObject obj)
	{
		// Each effect instance is destroyed five seconds after it was spawned.
		yield return new WaitForSeconds(5.0f);
		GameObject.DestroyImmediate(obj);
	}
	
	public override void Request (int iRequestState, params object[] aParam)
	{
		// base.Request runs first, and the switch below branches on _iRequestState. Without a
		// socket connection nothing is sent, and no progress indicator is shown.
		base.Request (iRequestState, aParam);
		
		// 네트웍 상태 체크.
		if(!BaseScene._loginNet._socket.IsConnected()) {
			return;
		}
		
		// 서버 응답 씬 설정.
		BaseScene._loginNet.SetScene(this);
		
		// 요청 상태에 따른 분기처리.
		switch(_iRequestState) {
		case (int)E_REQUEST_TYPE.E_REQUEST_WC_LEVEL_INFO:
			AMisc.Progress(true, true, -1);
			BaseScene._loginNet._kProxyCache.RequestWcLevelInfo(Defines.E_SERVICE.CACHE);
			break;
		case (int)E_REQUEST_TYPE.E_REQUEST_WC_CONTINENT_INFO:
			AMisc.Progress(true, true, -1);
			BaseScene._loginNet._kProxyCache.RequestWcContinentInfo(Defines.E_SERVICE.CACHE, (int)aParam[0]);
			break;
		case (int)E_REQUEST_TYPE.E_REQUEST_WC_NATION_INFO:
			AMisc.Progress(true, true, -1);
			BaseScene._loginNet._kProxyCache.RequestWcTeamInfo(Defines.E_SERVICE.CACHE, (int)aParam[0]);
			break;
		case (int)E_REQUEST_TYPE.E_REQUEST_WC_MATCH:
			// Unlike the other requests, matching shows no progress indicator here.
			// ResponseWcMatch shows it instead.
			BaseScene._loginNet._kProxyCache.RequestWcMatching(Defines.E_SERVICE.CACHE, (int)aParam[0]);
			break;
		}
	}
	
	public void ReseponseWCLevel(List<Defines.STWCLevel> listLevel)
	{
		for(int i = 0; i < listLevel.Count; ++i)
		{
			// A duplicate level ID makes Dictionary.Add throw. More levels than level buttons
			// makes _listLevelBtn[i] throw.
			_dicLevel.Add(listLevel[i].iLevelID, listLevel[i]);
			
			_listLevelBtn[i]._obj = listLevel[i].iLevelID;//Level Info
			
			// The counter rises before each continent request, so Init waits for one response per
			// level.
			_iAllPacketRecv++;
			Request((int)E_REQUEST_TYPE.E_REQUEST_WC_CONTINENT_INFO, listLevel[i].iLevelID);
		}
	}
	
	public void ResponseWCContinent(List<Defines.STWCContinent> listContinent)
	{
		for(int i = 0; i < listContinent.Count; ++i)
		{
			// A continent ID already present makes Add throw.
			_dicContinent.Add(listContinent[i].iContinentID, listContinent[i]);
		}
		
		_iAllPacketRecv--;
		
		// Init runs when the last outstanding continent response brings the counter to zero.
		if (_iAllPacketRecv <= 0) 
		{
			Init();
		}
	}
	
	public void ResponseWCNationTeam(int iContinentId, List<Defines.STWCNationTeam> listNationTeam)
	{
		// An iIndex below the last button slot is a regular continent and opens the continent
		// popup. The last slot is the hidden team.
		if (_dicContinent[iContinentId].iIndex < _listContinentBtn.Count - 1) {
			SWCContinent.InstantiatePrefab(gameObject, _iSelectLevel, _dicContinent[iContinentId].iIndex, _dicContinent[iContinentId].iRewardItemId, listNationTeam);
		} else {
			SetHiddenTeam(listNationTeam);
		}
		
	}
	
	public void ResponseWcMatch(int nTeamId1, int nTeamId2, int nChallengeIndex, int nChallengeContinent, int nChallengeNation, int nChallengeLevel,
		int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		AMisc.Progress(true, true, -1);
		
		// If no entry with this schedule and game ID exists, one is built from _stHidden, so
		// _stHidden must be set in that case. The list is re-sorted by lTime after the add.
		STSchedule stSchedule = SharedData.listSchedule.Find(delegate(STSchedule element) {return element.iScheduleID == nScheduleId && element.iGameID == nGamesId;});
		if (stSchedule == null) {
			stSchedule = new STSchedule();
			stSchedule.iGameID = nGamesId;
			stSchedule.iScheduleID = nScheduleId;
			stSchedule.eGameType = (E_GAMESTYPE)nGamesType;
			stSchedule.eHomeAway = E_HOMEAWAY.AWAY;
			stSchedule.iEmblem = _stHidden._stWorldTour._iEmblem;
			stSchedule.strTeamName = _stHidden._stWorldTour._strTeamName;
			stSchedule.uiTeamID = (uint)_stHidden._stWorldTour._iTeamID;
			stSchedule.iUserNumber = _stHidden._stWorldTour._iUserNumber;
			stSchedule.eResult = E_RESULT.NONE;
			stSchedule.lTime = nTime;
			stSchedule.time = new T3Time(stSchedule.lTime);
			stSchedule.eReward = E_REWARD_ICON.HIDE;
			SharedData.listSchedule.Add(stSchedule);
			SharedData.listSchedule.Sort((STSchedule a, STSchedule b) => {return a.lTime.CompareTo(b.lTime);});
		} 
		_stHidden = null;
		// The inventory response drives ResponseInven, which moves to the schedule scene.
		BaseScene._loginNet._kProxyCache.RequestInven(E_SERVICE.CACHE);
		BaseScene._loginNet._kProxyCache.RequestInvenTicketInfo(E_SERVICE.CACHE, SharedData.iServerTimeSec);
	}
	
	public void ResponseInven()
	{
		// While an iTween is running on this object, the scene change is skipped.
		if (iTween.IsPlaying(gameObject))
			return;
		
		AMisc.Progress(true, true, -1);
		SMainMenu._this.ClearAllSubScene();
		SMainMenu._this.ClearLastScene();
		SSchedule.SetSortType(5);
		SMainMenu._this.ChangeScene("SSchedule");
		SMainMenu._this._scrStatusBar.Down();
	}
	
	
	private void SetHiddenTeam(List<STWCNationTeam> nationTeam)
	{
		bool bSetData = true;
		// Only the first team is used, so an empty list throws here.
		STWCNationTeam stHidden = nationTeam[0];
		_stHidden = new SWCContinent.STWCTeam(0, _listContinentBtn[_listContinentBtn.Count - 1]._button);
		STSchedule stSchedule = SharedData.listSchedule.Find(delegate(STSchedule element) 
															{
																return element.eGameType == E_GAMESTYPE.WORLDCHALLENGE && element.eResult != E_RESULT.RESULT;
															});
		
		// A cleared team is COMPLETE_OPEN with no pending world challenge entry and COMPLETE_PLAY
		// otherwise. An uncleared team becomes OPEN, READY or PLAY from that same entry.
		if (stHidden.bClear == true) {
			if (stSchedule == null) //시간이 지나도 경기가 없으면 습득 완료
				_stHidden._eTourType = STour.E_TOUR_TYPE.E_TOUR_COMPLETE_OPEN;
			else//시간 안되면 완료 플레이 
				_stHidden._eTourType = STour.E_TOUR_TYPE.E_TOUR_COMPLETE_PLAY;
		} else {
			_stHidden._eTourType = STour.E_TOUR_TYPE.E_TOUR_CLOSE;
			if (bSetData) {
				if (stSchedule == null) {//경기 가능만 해주고 습득 정보는 가지고 있음
					_stHidden._eTourType = STour.E_TOUR_TYPE.E_TOUR_OPEN;
				} else if (stSchedule.eResult == E_RESULT.READY) {
					_stHidden._eTourType = STour.E_TOUR_TYPE.E_TOUR_READY;
				} else {
					_stHidden._eTourType = STour.E_TOUR_TYPE.E_TOUR_PLAY;
				}
				bSetData = false;
			}
		}
		STWorldTour tour = new STWorldTour();
		tour._iTeamID = stHidden.iTeamId;
		tour._iUserNumber = stHidden.iUserNum;
		tour._iWorldTourLevel = stHidden.iChallengeIndex;
		tour._strTeamName = stHidden.strTeamName;
		tour._iItemID = stHidden.iRewardItemid;
		tour._iFund = stHidden.sFP;
		tour._iEmblem = stHidden.sEmblem;
		tour._iDPoint = stHidden.sDP;
		
		// iWtInfo is 1 for a cleared team and 0 otherwise. The popup reads this tour data, and the
		// progress shown by Request is then hidden.
		tour.iWtInfo = stHidden.bClear == true ? 1 : 0;
		_stHidden._stWorldTour = tour;
		TourPopup.InstantiatePrefab(gameObject, _stHidden);
		
		AMisc.Progress(false, true, -1);
		
	}
	
	public void InitHiddenTeam()
	{
		if (_stHidden != null) {
			_stHidden = null;
		}
	}
}
