/*
 * Runs a 15-step world tour map. Start binds each step button to an STTour entry and asks for tour
 * info. ResponseWtInfo attaches the server entries, works out each step's state, then draws the
 * map. Touching a step opens a popup, and the confirm button either requests a match and flies the
 * airplane, or enters the match scene for a pending schedule. The airplane's arrival and
 * ResponseInven each call MoveSchdule, and only the second call switches to the schedule scene.
 * The progress indicator is hidden only after both the tween-in and the map drawing have finished,
 * in either order.
 */
using UnityEngine;
using System.Collections.Generic;

public class STour : GameScene
{
	/// <summary>
	/// Values for _iRequestState in Request. Start and BackStart pass the literal 1 (info), the
	/// confirm button passes 2 with a level argument, and ResponseWorldTourMatch passes 3.
	/// </summary>
	private enum E_REQUEST_TYPE
	{
		E_REQUEST_WT_INFO		= 1,
		E_REQUEST_WT_MATCHING	= 2,
		E_REQUEST_WT_INVEN		= 3,
	};

	/// <summary>
	/// State of one map step. DrawMap shows NONE and CLOSE with the _m image, OPEN, READY and PLAY
	/// with _n, and COMPLETE with _p. COMPLETE_OPEN and COMPLETE_PLAY are never assigned in this
	/// class.
	/// </summary>
	public enum E_TOUR_TYPE
	{
		E_TOUR_NONE				= 0,
		E_TOUR_OPEN				= 1,
		E_TOUR_CLOSE			= 2,	// 잠김		
		E_TOUR_READY			= 3,
		E_TOUR_PLAY				= 4,
		E_TOUR_COMPLETE			= 5,	// 클리어
		E_TOUR_COMPLETE_OPEN	= 6,
		E_TOUR_COMPLETE_PLAY	= 7,
	};

	/// <summary>
	/// One map step: the scene button found by path, its server data and its current state.
	/// </summary>
	public class STTour
	{
		public int							_iStep;						// 단계
		public string						_strGameObjectName;			// 단계 gameobject 이름
		public GameObject					_go;						// STOUR/Tour/btn
		public T3BaseButton					_btn;						// btn
		public Vector3						_vec;						// 위치
		public Defines.STWorldTour			_stWorldTour;				// 월드투어 데이터
		public GameObject					_goLine;					// 단계를 연결하는 선
		public STour.E_TOUR_TYPE			_eTourType;					// 월드투어 타입

		public STTour() {}
		/// <summary>
		/// Expects a button object named btnTour{iStep} that has a T3BaseButton; its local position
		/// is cached once here.
		/// </summary>
		public STTour(int iStep)
		{
			_iStep = iStep;
			_strGameObjectName = string.Format("STour/Tour/btn/btnTour{0}", _iStep);
			_go = GameObject.Find(_strGameObjectName);
			_btn = _go.GetComponent<T3BaseButton>();
			_vec = _go.transform.localPosition;
			// Only steps 1 to 14 get a connecting line, with a two-digit name (step 3 gives
			// Line03). Step 15 keeps a null _goLine, which DrawMap skips.
			if( 15 > _iStep ) _goLine = GameObject.Find(string.Format("STour/Tour/Line/Line{0:00}", _iStep));
		}
	};

	/// <summary>
	/// Set in Awake. While it is non-null, InstantiatePrefab refuses to build another instance.
	/// </summary>
	public static STour								_this;
	private static GameObject						_goPrefab;
	public HomeTopTicket							_scrHomeTopTicket;
	public T3DynamicFont							_dfontTeamName;		// 팀명
	public List<T3BaseButton>						_listOption;			// 월드투어 버튼 UI object
	public GameObject								_goAirplane;			// airplane object
	/// <summary>
	/// Step whose popup was last opened through tag 9700. It is read by tag 9702 and by
	/// ResponseWorldTourMatch, which also clears it.
	/// </summary>
	public STTour									_stTour = null;			// 현재 선택된 월드투어
	private List<STTour>							_listTour;				// Tour/btn[i] object attach STTour instance list
	private List<Defines.STWorldTour>				_listWorldTour;			// 월드투어 데이터
	/// <summary>
	/// Starting point of the next flight. Start sets it to step 4, DrawMap resets it to step 1, and
	/// AirplaneTweenEnd stores the arrival point.
	/// </summary>
	private Vector3									_vecAirplane;			// 비행기 위치
	/// <summary>
	/// True while the airplane is flying; OnTouchUp ignores every button meanwhile.
	/// </summary>
	private bool									_bTouchLock;			// 터치 허용 여부
	/// <summary>
	/// Each of these two flags is checked together with the other, so whichever handler finishes
	/// second hides the progress indicator.
	/// </summary>
	private bool									_bMapDrawEnd;			// 월드투어 맵 그리기 완료
	private bool									_bTweenInEnd;			// STour 진입 완료
	/// <summary>
	/// Counts calls to MoveSchdule; only the second call acts.
	/// </summary>
	private int										_iMoveSchedule;			// 스케쥴 이동

	/// <summary>
	/// Returns null if an instance already exists. The prefab is loaded once and cached, and the
	/// parameters are stored for PreStart.
	/// </summary>
	public static STour InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null != _this)
		{
			return null;
		}

		if (null == _goPrefab)
		{
			_goPrefab = (GameObject) Resources.Load("prefab/Tour/STour");
		}

		STour scr = (STour) SMainMenu._this.AddSubScene(goParent, _goPrefab);
		scr.SetPreStartParams(aParam);

		return scr;
	}

	protected override void PreStart(params object[] aoParam)
	{
		base.PreStart(aoParam);

		TweenIn(gameObject.transform.parent.gameObject);
	}

	/// <summary>
	/// Help is shown on every completion, but the status bar tweens up only when the completion is
	/// not for a child.
	/// </summary>
	public override void OnTweenInComplete(bool bChild)
	{
		_bTweenInEnd = true;
		if(_bTweenInEnd == true && _bMapDrawEnd == true)
		{
			AMisc.Progress(false, true, -1);
		}

		if(false == bChild)
		{
			SMainMenu._this._scrStatusBar.TweenUp(0.4f);
		}
		SMainMenu._this._scrStatusBar.SetVisibleHelp(true);

		base.OnTweenInComplete(bChild);
	}

	/// <summary>
	/// Hides the help that OnTweenInComplete made visible.
	/// </summary>
	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		base.TweenOut(goParent, bDestroy);

		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}

	public override void Awake ()
	{
		base.Awake();
		
		_this = this;
	}

	public override void Start ()
	{
		base.Start();

		_listTour = new List<STour.STTour>();
		// Steps 1 to 15 go in order, so _listTour[k] holds step k+1. ResponseWtInfo and DrawMap
		// rely on this indexing.
		for(int i = 1; i <= 15; ++i)
		{
			_listTour.Add(new STTour(i));
		}

		// Index 3 is step 4; DrawMap later moves this starting point to step 1.
		_vecAirplane = _listTour[3]._go.transform.localPosition;

		if(StringData.dicGameText.ContainsKey(900) == true)
		{
			AMisc.SetTextDynamic("fontJapan", StringData.dicGameText[900].GetDesc());
		}

		Request(1);
	}

	/// <summary>
	/// Returning to this scene asks for fresh tour info.
	/// </summary>
	public override void BackStart()
	{
		Request(1);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if(_bLockTouch)
		{
			return;
		}

		if(_bTouchLock)
		{
			return;
		}

		switch(button.iTag)
		{
		case 9700:
			// ResponseWtInfo stores each step's STTour in its button's _obj. Touching the already
			// selected step does not reopen the popup.
			STTour tour = (STTour)button._obj;
			if(null != tour)
			{
				if(null == _stTour || _stTour._iStep != tour._iStep)
				{
					_stTour = tour;
					TourPopup.InstantiatePrefab(gameObject, _stTour);

				}
			}
			break;

		case 9701:
			SMainMenu._this.BackScene(true);
			break;

		// Acts on the selected step by its state; CLOSE, COMPLETE and NONE do nothing here.
		case 9702:
				if (null != _stTour) {
					STour.STTour tTour = _stTour ;

					switch(tTour._eTourType)
					{
						case STour.E_TOUR_TYPE.E_TOUR_OPEN:
							SMainMenu._this.BackScene(true);
							// Level goes as an int in aParam[0]. The reply is handled by
							// ResponseWorldTourMatch, and the flight starts without waiting for
							// it.
							Request(2, tTour._stWorldTour._iWorldTourLevel);
							AirplaneTweenStart(tTour);
							break;
						// 쿨타임(매칭중...)
						case STour.E_TOUR_TYPE.E_TOUR_READY:
							// Takes the first world tour schedule without a final result. It
							// proceeds only if that schedule's team is this step's opponent.
							Defines.STSchedule scheduleReady = SharedData.listSchedule.Find( delegate(Defines.STSchedule element) { return element.eGameType == Defines.E_GAMESTYPE.WORLDTOUR && element.eResult != Defines.E_RESULT.RESULT; } );

							if(null != scheduleReady && tTour._stWorldTour._iTeamID == scheduleReady.uiTeamID)
							{
								SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.READY, scheduleReady);
								SMainMenu._this.ClearPopup();
                                SMainMenu._this.ChangeScene("SMatch", false, false, null);
							}
							break;

						case STour.E_TOUR_TYPE.E_TOUR_PLAY:
							Defines.STSchedule scheduleWorldTour = SharedData.listSchedule.Find( delegate(Defines.STSchedule element)
                            {
                                return element.eGameType == Defines.E_GAMESTYPE.WORLDTOUR && element.eResult != Defines.E_RESULT.RESULT;
                            } );

                            if (null != scheduleWorldTour && tTour._stWorldTour._iTeamID == scheduleWorldTour.uiTeamID)
							{

                                T3Time dt = new T3Time(SharedData.iServerTimeSec);
                                T3Time matchTime = scheduleWorldTour.time;

                                // The later of the scheduled time and timeReal is used, so a later
                                // real start extends the entry window.
                                if (scheduleWorldTour.timeReal != null)
                                {
                                    if (scheduleWorldTour.time.TotalSeconds < scheduleWorldTour.timeReal.TotalSeconds)
                                        matchTime = scheduleWorldTour.timeReal;
                                }

                                // Seconds are subtracted as a float. Entry is refused once the match
                                // time is more than 360 seconds behind the server time.
                                float fRemainTime = matchTime.TotalSeconds - dt.TotalSeconds;
								// Example: with the match at 1000 and server time 1400, the
								// remainder is -400 and entry is refused; at 1300 it is -300 and
								// entry goes ahead.
								if(-360 > fRemainTime)
								{
									BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_ENTRANCE")), 3f);
									// Leaves the inner switch, so no match info is set and the
									// scene does not change.
									break;
								}

                                
								SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.PLAY, scheduleWorldTour);
								SMainMenu._this.ClearPopup();
                                SMainMenu._this.ChangeScene("SMatch", false, false, null);
							}
							break;
					}
				}
			break;
			
		// Copies the own team's data into the shared current-team fields before the squad sub
		// scene reads them.
		case 1101: // 엠블럼 클릭시 셋쿼드 진입
			SMainMenu._this.BackScene(true);
			SharedData.strTeamName = SharedData.stTeamInfo.strTeamName;
			SharedData.strEmblem = string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
			SharedData.iUserNumber = SharedData.stTeamInfo.iUserNumber;
			SharedData.iTeamID = SharedData.stTeamInfo.iTeamID;
			BaseScene scr = SMainMenu._this.AddSubScene(gameObject, "prefab/Squad/SSquad");
			scr.TweenIn(gameObject);
			SMainMenu._this._scrStatusBar.TweenDown(0.0f, 0.3f);
			AMisc.Progress(true, true, -1);
			break;
			
		// Same copy as tag 1101, then opens the schedule sub scene with sort type 5.
		case 1102:
			SMainMenu._this.BackScene(true);
			SharedData.strTeamName = SharedData.stTeamInfo.strTeamName;
			SharedData.strEmblem = string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
			SharedData.iUserNumber = SharedData.stTeamInfo.iUserNumber;
			SharedData.iTeamID = SharedData.stTeamInfo.iTeamID;
			BaseScene @scrSchedule = SMainMenu._this.AddSubScene(gameObject, "prefab/Schedule/SSchedule");
			@scrSchedule.TweenIn(gameObject);
			SSchedule.SetSortType(5);
			SMainMenu._this._scrStatusBar.TweenDown(0.0f, 0.3f);
			AMisc.Progress(true, true, -1);
			break;

		case 2104: // 티켓샵
			SMainMenu._this.ChangeScene("SShop", false, false, null);
			// The shop type is set after ChangeScene is called.
			SShop.SetType(4);
			break;
		}
	}

	private void AirplaneTweenStart(STTour _Tour)
	{
		// The flight always starts at _vecAirplane with a z of -30.
		_goAirplane.transform.localPosition = new Vector3(_vecAirplane.x, _vecAirplane.y, -30.0f);

		float x = _goAirplane.transform.localPosition.x - _Tour._go.transform.localPosition.x;
		x *= x;
		float y = _goAirplane.transform.localPosition.y - _Tour._go.transform.localPosition.y;
		y *= y;
		float fTime = 3.0f;
		if(0.1f < fTime)
		{
			//각도
			x = _Tour._go.transform.localPosition.x - _goAirplane.transform.localPosition.x;
			// The y difference is sign-flipped and Atan2 gets x first, so the angle is measured
			// from straight down. A target directly below gives 0°, directly right gives 90°, and
			// 180° is then added for the sprite.
			y = -_Tour._go.transform.localPosition.y - -_goAirplane.transform.localPosition.y;
			double radian = System.Math.Atan2(x, y);
			float deg = (float)(radian * 180.0d / System.Math.PI);
			
			// Resetting rotation first makes Rotate set an absolute angle instead of adding to the
			// last flight's angle.
			_goAirplane.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			_goAirplane.transform.Rotate(0.0f, 0.0f, deg + 180.0f);
			
			// A 3-second local move. iTween calls AirplaneTweenEnd on this object when it ends,
			// and touch stays locked until then.
			iTween.MoveTo(_goAirplane, iTween.Hash("x", _Tour._go.transform.localPosition.x, "y", _Tour._go.transform.localPosition.y, "islocal", true, "easeType", iTween.EaseType.easeOutCubic, "time", fTime, "oncompletetarget", gameObject, "oncomplete", "AirplaneTweenEnd"));
			_bTouchLock = true;

			ASound.PlayAirplane();
		}
		else
		{
			AirplaneTweenEnd();
		}
	}

	/// <summary>
	/// Hides Help if one exists and stores the arrival point as the next start. It parks the plane
	/// at (1000, 1000), unlocks touch and counts one call toward MoveSchdule.
	/// </summary>
	private void AirplaneTweenEnd()
	{
		GameObject goHelp = GameObject.Find("Help");
			
		if(null != goHelp)
		{
			Help scrHelp = goHelp.GetComponent<Help>();
			scrHelp.Invisible();
		}
		
		_vecAirplane = _goAirplane.transform.localPosition;
		_goAirplane.transform.localPosition = new Vector3(1000.0f, 1000.0f, -30.0f);
		
		_bTouchLock = false;

		MoveSchdule();
	}

	/// <summary>
	/// Redraws every step from its _eTourType. Steps without an atlas sprite load images by path;
	/// atlas buttons switch sprites by name.
	/// </summary>
	private void DrawMap()
	{
		AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("STOUR", 1)), SharedData.stTeamInfo.strTeamName));
		for(int i = 0; i < _listTour.Count; ++i)
		{
			if(!_listTour[i]._btn.sprite.useAtlas)
			{
				switch(_listTour[i]._eTourType)
				{
				case STour.E_TOUR_TYPE.E_TOUR_NONE:
				case STour.E_TOUR_TYPE.E_TOUR_CLOSE:
					_listTour[i]._btn.SetImage("Images/Tour/tour_level_m", "Images/Tour/tour_level_m");
					break;

				case STour.E_TOUR_TYPE.E_TOUR_OPEN:
				case STour.E_TOUR_TYPE.E_TOUR_READY:
				case STour.E_TOUR_TYPE.E_TOUR_PLAY:
					_listTour[i]._btn.SetImage("Images/Tour/tour_level_n", "Images/Tour/tour_level_n");
					break;

				case STour.E_TOUR_TYPE.E_TOUR_COMPLETE:
					_listTour[i]._btn.SetImage("Images/Tour/tour_level_p", "Images/Tour/tour_level_p");
					break;
				}
			}
			else
			{
				T3SpriteButton button = _listTour[i]._btn.gameObject.GetComponent<T3SpriteButton>();
				switch(_listTour[i]._eTourType)
				{
				case STour.E_TOUR_TYPE.E_TOUR_NONE:
				case
				STour.E_TOUR_TYPE.E_TOUR_CLOSE:
					button.SetImage_ForAtlas("tour_level_m", "tour_level_m");
					break;

				case STour.E_TOUR_TYPE.E_TOUR_OPEN:
				case STour.E_TOUR_TYPE.E_TOUR_READY:
				case STour.E_TOUR_TYPE.E_TOUR_PLAY:
					button.SetImage_ForAtlas("tour_level_n", "tour_level_n");
					break;
					
				case STour.E_TOUR_TYPE.E_TOUR_COMPLETE:
					button.SetImage_ForAtlas("tour_level_p", "tour_level_p");
					break;
				}
			}

			// Levels are zero-based, so level 0 is labelled "1".
			AMisc.SetTextDynamic( _listTour[i]._strGameObjectName + "/dfontLevel"
								, (_listTour[i]._stWorldTour._iWorldTourLevel + 1).ToString()
								);
			
			if(null != _listTour[i]._goLine)
			{
				float fAlpha = 1.0f;
				// A line is dimmed to 0.2 alpha when its step's iWtInfo is 0; Commit applies the
				// colour change.
				if(0 == _listTour[i]._stWorldTour.iWtInfo)
				{
					fAlpha = 0.2f;
				}
				exSprite sprLine = _listTour[i]._goLine.GetComponent<exSprite>();
				sprLine.color = new Color(sprLine.color.r, sprLine.color.g, sprLine.color.b, fAlpha);
				sprLine.Commit();
			}
		}

		_vecAirplane = _listTour[0]._go.transform.localPosition;

	}

    //**************************************************************************************************
    // Request / Response
    //**************************************************************************************************
	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);

		// With no connection nothing is sent, and the progress indicator is left as it was.
		if(false == _loginNet._socket.IsConnected())
		{
			return;
		}

		_loginNet.SetScene(this);

		switch (_iRequestState)
		{
			case (int)E_REQUEST_TYPE.E_REQUEST_WT_INFO:
				AMisc.Progress(true, true, -1);
				_loginNet._kProxyCache.RequestWtInfo(Defines.E_SERVICE.CACHE);
				break;

			case (int)E_REQUEST_TYPE.E_REQUEST_WT_MATCHING:
				AMisc.Progress(true, true, -1);
				// aParam[0] must be a boxed int, because it is unboxed directly.
				_loginNet._kProxyCache.RequestWtMatching(Defines.E_SERVICE.CACHE, (int)aParam[0]);
				break;

			case (int)E_REQUEST_TYPE.E_REQUEST_WT_INVEN:
				// This request hides the progress indicator instead of showing it.
				AMisc.Progress(false, true, -1);
				_loginNet._kProxyCache.RequestInven(Defines.E_SERVICE.CACHE);
				break;

			default:
				AMisc.Progress(false, true, -1);
				break;
		}
	}

	/// <summary>
	/// An empty list skips all state work, but the map is still marked as drawn so the progress
	/// indicator can close.
	/// </summary>
	public void ResponseWtInfo(List<Defines.STWorldTour> listWorldTour)
	{
		if(0 < listWorldTour.Count)
		{
			_listWorldTour = listWorldTour;
			// Server entries are matched to steps by index, and each button gets its STTour for
			// tag 9700.
			for(int i = 0; i < _listWorldTour.Count; ++i)
			{
				_listTour[i]._stWorldTour = _listWorldTour[i];
				_listTour[i]._btn._obj = _listTour[i];
			}

			for(int i = 0; i < _listTour.Count; ++i)
			{
				// Only steps still in NONE are derived, so a READY set by a match response
				// survives later refreshes.
				if(STour.E_TOUR_TYPE.E_TOUR_NONE == _listTour[i]._eTourType)
				{
					// Step 1 is OPEN unless iDailyInfo is set, in which case it is COMPLETE.
					if(1 == _listTour[i]._iStep)
					{
						if(0 == _listTour[i]._stWorldTour.iDailyInfo)
						{
							_listTour[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_OPEN;
						}
						else
						{
							_listTour[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_COMPLETE;
						}
					}
					else
					{
						if(0 == _listTour[i]._stWorldTour.iWtInfo)
						{
							// Index _iStep-2 is the previous step: step 5 (index 4) checks index
							// 3, step 4. A step not yet played opens only when that step's iWtInfo
							// is 1.
							if(1 == _listTour[_listTour[i]._iStep - 2]._stWorldTour.iWtInfo)
							{
								_listTour[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_OPEN;
							}
							else
							{
								_listTour[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_CLOSE;
							}
						}
						else
						{
							if(0 == _listTour[i]._stWorldTour.iDailyInfo)
							{
								_listTour[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_OPEN;
							}
							else
							{
								_listTour[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_COMPLETE;
							}
						}
					}
				}
			}
            
            {
                bool bOpen = false;
                // A pending world tour schedule marks its opponent's step READY or PLAY. Any other
                // result leaves the state unchanged but still sets bOpen.
                Defines.STSchedule _schedule = SharedData.listSchedule.Find(delegate(Defines.STSchedule element) { return element.eGameType == Defines.E_GAMESTYPE.WORLDTOUR && element.eResult != Defines.E_RESULT.RESULT; });
                
                if (_schedule != null)
                {
                    STTour _tour = _listTour.Find(delegate(STTour element) { return element._stWorldTour._iTeamID == (int)_schedule.uiTeamID; });
                    if(_tour != null)
                    {
                        if (_schedule.eResult == Defines.E_RESULT.READY)
                            _tour._eTourType = STour.E_TOUR_TYPE.E_TOUR_READY;
                        else if(_schedule.eResult == Defines.E_RESULT.PLAY)
                            _tour._eTourType = STour.E_TOUR_TYPE.E_TOUR_PLAY;
                        bOpen = true;
                    }
                }
                
                // While a match is pending, every remaining OPEN step becomes PLAY. The confirm
                // button then takes the PLAY branch, which only proceeds for the scheduled team.
                if (bOpen)
                {
                    for (int a = 0; a < _listTour.Count; a++)
                    {
                        if (_listTour[ a ]._eTourType == STour.E_TOUR_TYPE.E_TOUR_OPEN)
                            _listTour[ a ]._eTourType = STour.E_TOUR_TYPE.E_TOUR_PLAY;
                    }
                }
            }
			
			DrawMap();
		}

		_bMapDrawEnd = true;
		if(_bTweenInEnd == true && _bMapDrawEnd == true)
		{
			AMisc.Progress(false, true, -1);
		}
	}

	/// <summary>
	/// The matched step is the level plus one (level 2 gives step 3). Only an OPEN step becomes
	/// READY, and the other OPEN steps then become PLAY.
	/// </summary>
	public void ResponseWorldTourMatch(int nTeamId1, int nTeamId2, int nWorldTourLevel, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		bool bOpen = false;
		STTour tourOpen = _listTour.Find(delegate(STTour element) { return element._iStep == (int)nWorldTourLevel + 1; });
		if (null != tourOpen && tourOpen._eTourType == STour.E_TOUR_TYPE.E_TOUR_OPEN)
		{
            tourOpen._eTourType = STour.E_TOUR_TYPE.E_TOUR_READY;
            bOpen = true;
		}

		if (bOpen)
		{
			for (int a = 0; a < _listTour.Count; a++)
			{
				if (_listTour[ a ]._eTourType == STour.E_TOUR_TYPE.E_TOUR_OPEN)
					_listTour[ a ]._eTourType = STour.E_TOUR_TYPE.E_TOUR_PLAY;
			}
		}

		// 스케쥴데이터에 추가
		Defines.STSchedule schedule = SharedData.listSchedule.Find( delegate(Defines.STSchedule element) { return element.iScheduleID == nScheduleId && element.iGameID == nGamesId; } );
		// A schedule is added only when none has the same schedule and game ids. It takes the
		// opponent data from the matched step and keeps the list sorted by ascending lTime.
		if(null == schedule)
		{
			schedule = new Defines.STSchedule();
			schedule.iGameID = nGamesId;
			schedule.iScheduleID = nScheduleId;
			schedule.eGameType = (Defines.E_GAMESTYPE)nGamesType;
			schedule.eHomeAway = Defines.E_HOMEAWAY.AWAY;
			schedule.iEmblem = tourOpen._stWorldTour._iEmblem;
			schedule.strTeamName = tourOpen._stWorldTour._strTeamName;
			schedule.uiTeamID = (uint)tourOpen._stWorldTour._iTeamID;
			schedule.iUserNumber = tourOpen._stWorldTour._iUserNumber;
			schedule.eResult = Defines.E_RESULT.NONE;
			schedule.lTime = nTime;
			schedule.time = new T3Time(schedule.lTime);
			schedule.eReward = Defines.E_REWARD_ICON.HIDE;
			// The game level is left unset when no step is selected.
			if(null != _stTour)
			{
				schedule.iGameLevel = _stTour._stWorldTour._iWorldTourLevel + 1;
			}
			
			SharedData.listSchedule.Add(schedule);
			SharedData.listSchedule.Sort(delegate(Defines.STSchedule a, Defines.STSchedule b) { return a.lTime.CompareTo(b.lTime); } );
		}

		_stTour = null;

		DrawMap();

		// 시간이 달라서, 다시 그리는 식으로 처리
		Request((int)E_REQUEST_TYPE.E_REQUEST_WT_INVEN);

		// Ticket info is requested with the current server time.
		_loginNet._kProxyCache.RequestInvenTicketInfo(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec);
	}

	/// <summary>
	/// Ticket info is requested on both pause and resume, and the progress indicator is hidden.
	/// </summary>
	public override void OnApplicationPause(bool bPause)
	{
		base.OnApplicationPause(bPause);

		_loginNet._kProxyCache.RequestInvenTicketInfo(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec);
		AMisc.Progress(false, true, -1);
	}

	/// <summary>
	/// This is the second path into MoveSchdule, besides the airplane's arrival.
	/// </summary>
	public	void ResponseInven()
	{
		MoveSchdule();
	}

    public void NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
    }

	/// <summary>
	/// Only the call that brings the counter to exactly 2 goes on. The counter is never lowered
	/// here, so later calls return at once.
	/// </summary>
	private void MoveSchdule()
	{
		_iMoveSchedule += 1;
		if(2 != _iMoveSchedule)
		{
			return;
		}

		STutorial.IsRunAndNext("1");

		// Returns if an iTween is still running on this scene's own object.
		if(true == iTween.IsPlaying( gameObject))
		{
			return;
		}

		AMisc.Progress(true, true, -1);
		// Clears sub scenes and the last scene before switching to the schedule scene with sort
		// type 5.
		SMainMenu._this.ClearAllSubScene();
		SMainMenu._this.ClearLastScene();
		SSchedule.SetSortType(5);
		SMainMenu._this.ChangeScene("SSchedule", false, false, null);
		SMainMenu._this._scrStatusBar.TweenDown(0.0f, 0.3f);
	}
}
