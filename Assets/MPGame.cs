/*
 * Runs one match scene. It builds both squads from the shared match data, plays an introduction,
 * and then follows the match through a per-frame phase machine (eSTATE) from setup, through both
 * halves, to the walk-out. Update first runs Update3D for the intro timers, weather setup and
 * emblem fade, then dispatches on _eState. The Noti_ and Mode_ entry points receive match events
 * and change _ePlayMode, _eState, the scores and the player GameObjects, which the per-frame code
 * then reads. The same players and ball are drawn either in a 3D stadium or in a flat 2D view;
 * Setup2D3D switches every camera, renderer and player between the two. _listLeft and _listRight
 * each hold eighteen PlayerManager slots, and FindPlayer treats team 0 as left.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class MPGame : PopupScene
{
	/// <summary>
	/// Set first in Awake. Static helpers such as GetPlayerList read both squad lists through it,
	/// so it points at the most recently awoken scene.
	/// </summary>
	public static MPGame		_this;
	
	///////////////////////////////////////////////////////
	public enum E_FOUL_TYPE{
		NONE			= -1,
		YELLOW			= 0,
		RED				= 1,
		FOUL			= 2,
		OFFSIDE			= 3,
		THROWIN			= 4,
		CORNER_KICK		= 5,
		FREE_KICK		= 6,
		GOAL_KICK		= 7,
		PENALTY_KICK	= 8,
	}
	
	/// <summary>
	/// Phases in order. Setup2D3D compares against FIRST_BEFORE, so every value below it counts as
	/// still in the introduction. MOVING_LENS has the same value as INTRODUCTION3.
	/// </summary>
	public enum eSTATE{
		INIT			= 0,
		INTRODUCTION1	= 1,
		INTRODUCTION2	= 2,
		INTRODUCTION3	= 3,
		FIRST_BEFORE	= 4,
		FIRST_HALF		= 5,
		HALF_BEFORE		= 6,
		SECOND_HALF		= 7,
		WALK_OUT		= 8,
		GAMEOVER		= 9,
		MOVING_LENS		= INTRODUCTION3,
	}
	///////////////////////////////////////////////////////
	public float	_iGameSpeed;
	
	/// <summary>
	/// These factors are multiplied by fPlaySpeed and written to Time.timeScale. Play runs at 1.3
	/// times normal speed, while the introduction and the goal ceremony run at normal speed.
	/// </summary>
	public const float TIME_SCALE_INTRO    = 1.0f;
    public const float TIME_SCALE_PLAY     = 1.3f;
    public const float TIME_SCALE_CEREMONEY= 1.0f;
	public const float TIME_SCALE_NORMAL   = 1.0f;

	
	public const float SHADOW_RADIUS         = 1200f;
	public const float GROUND_HALF_WIDTH     = 525;      // 가로 1050/2
	public const float GROUND_HALF_HEIGHT    = 340;      // 세로 680/2
	public const float PENALTY_AREA_WIDTH    = 165f;     // 페널티 에리어 가로 길이
	public const float PENALTY_AREA_HEIGHT   = 403.2f;   // 페널티 에리어 세로 길이
	
	public const int WEATHER_DUSK            = 0;
	public const int WEATHER_CLOUDY          = 1;
	public const int WEATHER_RAIN            = 2;
	public const int WEATHER_SNOW            = 3;
	public const int WEATHER_DAY             = 4;
	public const int WEATHER_NIGHT           = 5;
	public const int NUM_WEATHER             = 6;
	
	/// <summary>
	/// TERM_INTRO and TERM_START_AI equal the 2.5 and 8 second delays that Update3D writes as
	/// literals. EMBLEM_LEFT and EMBLEM_RIGHT are the ground object's child indexes that
	/// State_Introduction uses for the two team emblems.
	/// </summary>
	private const float TERM_INTRO           = 2.5f;
	private const float TERM_START_AI        = 8f;
	private const int EMBLEM_LEFT            = 19;
	private const int EMBLEM_RIGHT           = 20;
	private const float TICK_INTRO           = 5f;
		
	public static float STADIUM_FIELD_WIDTH_X     = 105f;		// 필드 가로 길이
	public static float STADIUM_FIELD_WIDTH_Z     = 68f;		// 필드 세로 길이
	
	/// <summary>
	/// Static initializers run once when the class loads, so changing a width later does not update
	/// these halves or the limits below.
	/// </summary>
	public static float STADIUM_FIELD_HALF_WIDTH_X= STADIUM_FIELD_WIDTH_X/2f;		// x축 필드 가로길이의 절반
	public static float STADIUM_FIELD_HALF_WIDTH_Z= STADIUM_FIELD_WIDTH_Z/2f;		// z축 필드 가로길이의 절반
	
	public static float STADIUM_FIELD_MAX_X       = STADIUM_FIELD_WIDTH_X;			// 필드 제한 X축 최대값
	public static float STADIUM_FIELD_MIN_X       = -STADIUM_FIELD_WIDTH_X;			// 필드 제한 X축 최소값
	public static float STADIUM_FIELD_MAX_Z       = STADIUM_FIELD_WIDTH_Z;			// 필드 제한 Z축 최대값
	public static float STADIUM_FIELD_MIN_Z       = -STADIUM_FIELD_WIDTH_Z;			// 필드 제한 Z축 최소값

	public static float GOAL_POST_WIDTH           = 7.3f;		// 골폭 7.3 미터
	public static float GOAL_POST_HEIGHT          = 2.44f;		// 골 높이 2.44 미터

	public static float MOTION_SCALE              = 7.85f;	// 모션 데이타와 게임 필드와의 비례 상수
	public static float DEFAULT_GAME_SPEED        = 1.0f;
	public static float fPlaySpeed                = 1.0f;
	
	public static int PLAYER_COUNT				  = 11;

	/// <summary>
	/// List slot of each side's goalkeeper, -1 before setup. State_Init sets it to 0, and
	/// Noti_ChangePlayer moves it to the incoming slot when the keeper is substituted.
	/// </summary>
	public static int _iLeftListGK                = -1;	// 좌측 수문장 포지션 .
	public static int _iRightListGK               = -1;	// 우측 수문장 포지션 .
	
	public static Vector3[] vecLightPos           = {
		new Vector3(100f, 0, 100f), // 전광판쪽 왼쪽 
		new Vector3(-100f, 0, 100f),// 전광판쪽 오른쪽
		new Vector3(100f, 0, -100f),
		new Vector3(-100f, 0, -100f),
	};
	
	public Vector3				vecDayRoofShadowCenter         = new Vector3(155f, 0, -1265f);
	/// <summary>
	/// Static, so the value chosen in Awake outlives the scene. It picks both the ground prefab in
	/// InitGround and the sky or fog applied by InitWeather.
	/// </summary>
	public static int			nWeather						= WEATHER_DAY;
	///////////////////////////////////////////////////////////////////////////
	private const int				NUM_HIDE_SIGN_BOARD             = 3;
	[HideInInspector]
	public	List<PlayerManager>     _listLeft;
	[HideInInspector]
	public  List<PlayerManager>     _listRight;
	public  GoBall                  _scrBall;
	public	AiManager               _aiManager;
	public  Camera                  _cameraField;
	public	ScoreBoard              _scoreBoard;
	public	GameObject              _goField;
	[HideInInspector]
	public	bool                    _b3DPlay;
	[HideInInspector]
	public	FieldCamera				_cameraLook;
	
		public SmoothFollow		ceremoneyCam;
	///////////////////////////////////////////////////////////////////////////
	[HideInInspector]
	public	float                   tickNow;
	[HideInInspector]
	public	bool                    _bCheckShoot;
	public	GameObject              fieldCamParents;
	public	ObjectBG[]              prefabGround;
	public	GameObject              objSnow;
	public	GameObject              objRain;
	protected ParticleContainer     partFireWork;
	public	ParticleContainer       prefabFireWork;
	public	GameObject              crowdRoot;
	private bool					bInitWeather;
	private bool					bFireWorkPlayOnce;

	/// <summary>
	/// Filled by FindSignBoard with three boards looked up by name. An entry stays null if no scene
	/// object has that name.
	/// </summary>
	protected	GameObject[]        SignBoard = new GameObject[NUM_HIDE_SIGN_BOARD];

	/// <summary>
	/// Start times of the intro camera timer and the AI start timer. Update3D treats zero as not
	/// running, and StartIntro and StartGame each reset their own value to zero, so each timer
	/// fires once.
	/// </summary>
	private float					tickIntro;
	private float					tickStartIntro;
	
	/// <summary>
	/// Latest scores from Noti_Score. GameOver3D compares them to choose winning, losing or draw
	/// poses.
	/// </summary>
	private int						nScoreL;
	private int						nScoreR;
	
	/// <summary>
	/// Time the emblem fade began; zero means no fade. State_Introduction sets it to tickNow plus a
	/// tiny amount, so it is positive even when tickNow is zero.
	/// </summary>
	private float					fStartEmblem;
	///////////////////////////////////////////////////////////////////////////
	public  ObjectBG			 _goBG3D;
	private	GameObject           _goGoal2DL;
	private GameObject           _goGoal2DR;
	public  T3Button			_btn2D3D;
	public	T3Button            _btnCompPlayer;
	public	T3Button			_btnPredict;
	public	T3SpriteButton		_btnSetting;
	public  T3Button            _btnSkip;
	/// <summary>
	/// Current phase. Update dispatches on it every frame, and the notification handlers move it
	/// forward.
	/// </summary>
	public	eSTATE _eState = eSTATE.INIT;
	///////////////////////////////////////////////////////////////////////////
	private EvtGoal				_evtGoalL;
	private EvtGoal				_evtGoalR;
	public	EvtFoul				_evtFoul;
	public	EvtPossession		_evtPossession;
	public	EvtShootLog			_evtShootLog;
	public	EvtKickoff			_evtKickoff;
	///////////////////////////////////////////////////////////////////////////
	private GameObject			_goGoal = null;
	/// <summary>
	/// Gates whether the prediction button opens its popup.
	/// </summary>
	public	bool				_bOneTouch = true;
	///////////////////////////////////////////////////////////////////////////
	public	BroadCast			_broadcast;    // 중계 방송 클래스
	///////////////////////////////////////////////////////////////////////////
	[HideInInspector]
	public GameObject           	_goPlayerName;
	/// <summary>
	/// Both fields are set to the last kicker or header by Noti_Kick. _stHaveGoal is used to hide
	/// that player's health bar when the ball moves on; Mode_Goal credits _stMPlayerGoal on a goal.
	/// Both are cleared if that player is substituted out.
	/// </summary>
	private PlayerManager       	_stHaveGoal;
	private PlayerManager       	_stMPlayerGoal;
    public  static Camera       	_cameraBall;
	public  static Camera       	_cameraPlay;
	/// <summary>
	/// True from the moment a half is set up until the next PlayOn, which then moves FIRST_BEFORE
	/// to FIRST_HALF or HALF_BEFORE to SECOND_HALF.
	/// </summary>
	private bool					_bBeforeHalf;
	[HideInInspector]
	public Defines.EFmtPlayMode _ePlayMode;
	[HideInInspector]
	public Texture2D _tex2DUniformH;
	[HideInInspector]
	public Texture2D _tex2DUniformA;
	[HideInInspector]
	public Texture2D _tex2DUniformGKH;
	[HideInInspector]
	public Texture2D _tex2DUniformGKA;
	[HideInInspector]
	public Texture2D _tex3DUniformH;
	[HideInInspector]
	public Texture2D _tex3DUniformA;
	[HideInInspector]
	public Texture2D _tex3DUniformGKH;
	[HideInInspector]
	public Texture2D _tex3DUniformGKA;
	
	public GameObject MiniMap;

	
	/// <summary>
	/// Seconds summed from Time.deltaTime, which is scaled by Time.timeScale, while in
	/// INTRODUCTION2 and INTRODUCTION3.
	/// </summary>
	private float						_fTimeIntroduction;          // 인트로 딜레이용 시간.
	/// <summary>
	/// Penalty areas in ground units, with each rectangle anchored at its minimum corner. The left
	/// area spans x -525 to -360 and the right one 360 to 525, both from y -201.6 to 201.6.
	/// </summary>
	public  UnityEngine.Rect[]          rtPenaltyArea                = { new UnityEngine.Rect(-GROUND_HALF_WIDTH, -PENALTY_AREA_HEIGHT/2, PENALTY_AREA_WIDTH, PENALTY_AREA_HEIGHT),
	new UnityEngine.Rect(GROUND_HALF_WIDTH-PENALTY_AREA_WIDTH, -PENALTY_AREA_HEIGHT/2, PENALTY_AREA_WIDTH, PENALTY_AREA_HEIGHT)};
	/// <summary>
	/// Queued substitutions, each stored as {team, uniform texture, outgoing, incoming}.
	/// EvtChangePlayer shows them together.
	/// </summary>
	private List<object[]>	_listChangePlayer;
	public override void OnDestroy()
	{
		// When the application is quitting, none of the restore work below runs, not even
		// base.OnDestroy.
		if (true == BaseScene._bAppQuit)		return;
		
		// Stops the AI first, then restores the menu background, normal speed, sounds and music
		// that the match changed.
		_aiManager.Destroy();
		
		///////////////////////////////////////////////////////
		SRoot._this.SetBG("bg_main_small");
		fPlaySpeed = 1.0f;
		Time.timeScale = TIME_SCALE_NORMAL;
		SRoot._this.SetVisibleBG(true);
		
		_b3DPlay = true;
		
		ASound.StopCheer();
		ASound.StopJeer();
		ASound.StopShout();
		ASound.StopRain();
		ASound.StopWind();
		ASound.PlayBGM();
        Resources.UnloadUnusedAssets();
		/////////////////////////////////////////////////////////

		base.OnDestroy();
	}

	public override void Awake()
	{
		// Assigned before base.Awake, so _this is already valid during it.
		_this	= this;
		base.Awake();
		
		AMiscGame.ReadHighPolygonPlayerTable();
		AMiscGame.ReadOriginIDTable();
		_listLeft				= new List<PlayerManager>();
		_listRight				= new List<PlayerManager>();
		_aiManager				= new AiManager();
		// Game speed starts at the default and is passed to AiManager at once.
		_iGameSpeed				= DEFAULT_GAME_SPEED;
		
		_aiManager.ChangeSpeed(_iGameSpeed);
		///////////////////////////////////////////////////////
		_cameraField            = GameObject.Find("Main Camera").GetComponent<Camera>();
		_cameraBall             = GameObject.Find("Ball Camera").GetComponent<Camera>();
		_cameraPlay             = GameObject.Find("Base Camera").GetComponent<Camera>();
		
		///////////////////////////////////////////////////////
		_evtGoalL				= GameObject.Find("Goal_Left").GetComponent<EvtGoal>();
		_evtGoalR				= GameObject.Find("Goal_Right").GetComponent<EvtGoal>();

		// World tour picks weather from the stage table, whose entries are WEATHER_ values. For
		// example, level 1 gives stage 0 and entry 4, which is WEATHER_DAY. Levels outside 1 to 15
		// are clamped to the nearest end.
		if (SMatch._stMatchInfo.eGamesType == Defines.E_GAMESTYPE.WORLDTOUR)
		{
			int[] WTSTAGE2WEATHER	= { 4, 0, 2, 3, 4, 2, 0, 1, 4, 5, 4, 3, 1, 2, 5 }; 
			int nStage				= SMatch._stMatchInfo.iGamesLevel-1;
			if (nStage < 0)					nStage	= 0;
			else if (nStage >= WTSTAGE2WEATHER.Length)
											nStage	= WTSTAGE2WEATHER.Length-1;
			nWeather				= WTSTAGE2WEATHER[nStage];
		} else {
			// Other games derive weather from the two team ids, so the same pair always gets the
			// same weather. For example, ids 7 and 12 give 19 % 6 = 1, which is WEATHER_CLOUDY.
			nWeather				= (SMatch._stMatchInfo.iTeamID+SharedData.stTeamInfo.iTeamID)%6;
		}
		
		// Reads nWeather, so it must run after the choice above.
		InitGround();

	}

	void InitGround()
	{
		// Day weather uses the second ground prefab; every other weather uses the first.
		if (nWeather == WEATHER_DAY) {
			_goBG3D                 = (ObjectBG)Instantiate(prefabGround[1]);
		} else {
			_goBG3D                 = (ObjectBG)Instantiate(prefabGround[0]);
		}
		
		_goBG3D.name		= "ground3D";
		crowdRoot				= GameObject.Find("Crowd_ALL");
		FindSignBoard();	
		// The ground stays inactive until Setup2D3D turns it on for 3D play.
		_goBG3D.gameObject.SetActive(false);
		_goBG3D.transform.parent	= _goField.transform;
	}

	/// <summary>
	/// Returns the scene to no fog and depth-only camera clearing, and hides the snow and rain
	/// particles.
	/// </summary>
	public void ResetWeather()
	{
		RenderSettings.fog			= false;
		if (null != _cameraField && null != _cameraField)
			_cameraField.clearFlags	= CameraClearFlags.Depth;
		if (null != objSnow)
			objSnow.renderer.enabled= false;
		if (null != objRain)
			objRain.renderer.enabled= false;
	}

	/// <summary>
	/// Like every weather method here, it sets particle visibility first, even in 2D. It then
	/// returns in 2D before touching the sky, fog or camera clearing.
	/// </summary>
	public void WeatherDusk()
	{
		if (null != objSnow)
			objSnow.renderer.enabled= false;
		if (null != objRain)
			objRain.renderer.enabled= false;
		if (false == _b3DPlay)		return;
			
		RenderSettings.fog			= false;
		if (null != _cameraField)
			_cameraField.clearFlags	= CameraClearFlags.Skybox;
		// The sky material comes from SharedData.wwwAssetData3D, which InitWeather has already
		// checked is loaded.
		RenderSettings.skybox		= (Material)SharedData.wwwAssetData3D.assetBundle.Load("sky_Sunset", typeof(Material));
		RenderSettings.skybox.shader	= Shader.Find("FCM/Skybox");
		if (RenderSettings.skybox == null)			Debug2.Log("Can't read Skybox Material");
	}

	public void WeatherNight()
	{
		if (null != objSnow)
			objSnow.renderer.enabled= false;
		if (null != objRain)
			objRain.renderer.enabled= false;
		if (false == _b3DPlay)		return;
			
		RenderSettings.fog			= false;
		if (null != _cameraField)
			_cameraField.clearFlags	= CameraClearFlags.Skybox;
		RenderSettings.skybox		= (Material)SharedData.wwwAssetData3D.assetBundle.Load("sky_Night", typeof(Material));
		RenderSettings.skybox.shader	= Shader.Find("FCM/Skybox");
		
		// Night fireworks start at most once per scene, even though Setup2D3D reapplies the
		// weather each time 3D is turned on.
		if (false == bFireWorkPlayOnce)
		{
			SetVisibleFireWork(true);
			bFireWorkPlayOnce		= true;
		}
	}

	private void WeatherDay()
	{
		if (null != objSnow)
			objSnow.renderer.enabled= false;
		if (null != objRain)
			objRain.renderer.enabled= false;
		if (false == _b3DPlay)		return;
		
		RenderSettings.fog			= false;
		if (null != _cameraField)
			_cameraField.clearFlags	= CameraClearFlags.Skybox;
		RenderSettings.skybox			= (Material)SharedData.wwwAssetData3D.assetBundle.Load("sky_Day", typeof(Material));
		RenderSettings.skybox.shader	= Shader.Find("FCM/Skybox");
	}
	
	private void WeatherSnow()
	{
		if (null != objSnow)
			objSnow.renderer.enabled= true;
		if (null != objRain)
			objRain.renderer.enabled= false;

		if (false == _b3DPlay)		return;
	
		// Snow adds wind sound and exponential fog, and the camera clears to the fog colour so the
		// background matches the fog.
		ASound.PlayWind();
		RenderSettings.fog			= true;
		RenderSettings.fogDensity	= 0.001f;
		RenderSettings.fogColor		= new Color(0.47f, 0.521f, 0.592f, 1f);
		RenderSettings.fogMode		= FogMode.Exponential;
		if (null != _cameraField) {
			_cameraField.backgroundColor	= RenderSettings.fogColor;
			_cameraField.clearFlags			= CameraClearFlags.Color;
		}
	}
	
	private void WeatherRain()
	{
		if (null != objSnow)
			objSnow.renderer.enabled= false;
		if (null != objRain)
			objRain.renderer.enabled= true;

		if (false == _b3DPlay)		return;

		// Rain uses the same fog settings as snow, with rain sound in place of wind.
		ASound.PlayRain();
		
		RenderSettings.fog			= true;
		RenderSettings.fogDensity	= 0.001f;
		RenderSettings.fogColor		= new Color(0.47f, 0.521f, 0.592f, 1f);
		RenderSettings.fogMode		= FogMode.Exponential;
		if (null != _cameraField) {
			_cameraField.backgroundColor	= RenderSettings.fogColor;
			_cameraField.clearFlags			= CameraClearFlags.Color;
		}
	}
	
	private void WeatherClowdy()
	{
		if (null != objSnow)
			objSnow.renderer.enabled= false;
		if (null != objRain)
			objRain.renderer.enabled= false;

		if (false == _b3DPlay)	return;
			
		// Cloudy uses the same fog as rain and snow, with no particles or sound.
		RenderSettings.fog			= true;
		RenderSettings.fogDensity	= 0.001f;
		RenderSettings.fogColor		= new Color(0.47f, 0.521f, 0.592f, 1f);
		RenderSettings.fogMode		= FogMode.Exponential;
		if (null != _cameraField) {
			_cameraField.backgroundColor	= RenderSettings.fogColor;
			_cameraField.clearFlags			= CameraClearFlags.Color;
		}
	}

#region <Sound이 끝나는 시점에 callback으로 넘길 함수들>
	/// <summary>
	/// Chains the firework sounds. PlayFireWork1 calls back here, and the second sound calls
	/// Firework3Sound when it ends, so the three sounds play in order.
	/// </summary>
	private void Firework2Sound()
	{
		ASound.PlayFireWork2(Firework3Sound);
	}
	
	private void Firework3Sound()
	{
		ASound.PlayFireWork3();
	}
#endregion
	
	/// <summary>
	/// Creates the firework particles under the field on the first request to show them; hiding
	/// before they exist does nothing. The sound chain restarts on every show.
	/// </summary>
	private void SetVisibleFireWork(bool bVisible)
	{
		if (null == partFireWork && bVisible)
		{
			partFireWork	= (ParticleContainer)Instantiate(prefabFireWork);
			partFireWork.transform.parent	= _goField.transform;
		}
		if (null != partFireWork)	partFireWork.SetVisible(bVisible);
		
		
		if (bVisible) {
			ASound.PlayFireWork1(Firework2Sound);
		}
	}
	
	private void InitWeather()
	{
		// Applies the weather once. Nothing runs again until Setup2D3D clears the flag.
		if (true == bInitWeather)	return;
		
		// Until the 3D asset bundle has finished loading, this returns without setting the flag,
		// so Update3D retries it every frame.
		if (null == SharedData.wwwAssetData3D || SharedData.wwwAssetData3D.isDone == false)	return;

		// A value outside 0 to 5 matches no branch, but the flag is still set below.
		if (nWeather == WEATHER_DUSK)			WeatherDusk();
		else if (nWeather == WEATHER_CLOUDY)	WeatherClowdy();
		else if (nWeather == WEATHER_RAIN)		WeatherRain();
		else if (nWeather == WEATHER_SNOW)		WeatherSnow();
		else if (nWeather == WEATHER_DAY)		WeatherDay();
		else if (nWeather == WEATHER_NIGHT)		WeatherNight();
		
		bInitWeather			= true;
	}

	private void FindSignBoard()
	{
		SignBoard[0]			= GameObject.Find("Signboard_C_003");
		SignBoard[1]			= GameObject.Find("Signboard_C_004");
		SignBoard[2]			= GameObject.Find("Signboard_A_001");
	}

	/// <summary>
	/// Stops every active Animation under the crowd root. Does nothing if the root was not found in
	/// InitGround.
	/// </summary>
	private void StopCrowd()
	{
		if (null == crowdRoot)			return;

		Animation[] aniList		= crowdRoot.gameObject.GetComponentsInChildren<Animation>();
		for (int i = 0; i != aniList.Length; ++i)	aniList[i].Stop();
	}
		
	/// <summary>
	/// Shows or hides all active crowd renderers together.
	/// </summary>
	public void SetVisibleCrowd(bool bV)
	{
		if (null == crowdRoot)			return;

		Renderer[] aniList		= crowdRoot.gameObject.GetComponentsInChildren<Renderer>();
		for (int i = 0; i != aniList.Length; ++i)	aniList[i].enabled	= bV;
	}
	
	/// <summary>
	/// Sets the speed of each crowd animation's Crowd@single state and plays the animation. With
	/// fEnd above 1, even-indexed animations use fSpeed and odd ones use fEnd; for example,
	/// PlayCrowd(4, 6) after a goal alternates 4 and 6. Otherwise all use fSpeed. Animations
	/// without that state still play, at their current speed.
	/// </summary>
	private void PlayCrowd(float fSpeed, float fEnd = 1.0f)
	{
		if (null == crowdRoot)			return;

		Animation[] aniList		= crowdRoot.gameObject.GetComponentsInChildren<Animation>();
		for (int i = 0; i != aniList.Length; ++i)
		{
			AnimationState curAni	= aniList[i].gameObject.animation["Crowd@single"];
			if (null != curAni)
			{
				if (1 < fEnd)
				{
					if (0 == i%2)	curAni.speed	= fSpeed;
					else			curAni.speed	= fEnd;
				}
				else
				{
					curAni.speed	= fSpeed;
				}
			}
			aniList[i].Play();
		}
	}

	/// <summary>
	/// Places the buttons and swaps the skip image for four languages; any other language keeps the
	/// current image. It then builds the match in State_Init. The view toggle and skip buttons are
	/// hidden afterwards, even if State_Init moved them, and ViewBtnSkip brings them back after
	/// kickoff.
	/// </summary>
	public override void Start()
	{
		base.Start();

		SRoot._this.SetBG("bg_2D_field");

		_btnCompPlayer.transform.localPosition	= new Vector3(580f, 200f, _scoreBoard.transform.localPosition.z);
		_btnPredict.transform.localPosition	= new Vector3(580f, 130f, _scoreBoard.transform.localPosition.z);
		_btnSetting.gameObject.SetActive(false);
		
		switch (SharedData.GetCurrLanguage())
		{
		case Defines.LanguageType.ENG:
			AMisc.SetImage(_btnSkip.sprite, "Images/Match/skip/btn_skip_en", false);
			break;
		case Defines.LanguageType.INNI:
			AMisc.SetImage(_btnSkip.sprite, "Images/Match/skip/btn_skip_in", false);
			break;
		case Defines.LanguageType.JAP:
			AMisc.SetImage(_btnSkip.sprite, "Images/Match/skip/btn_skip_jp", false);
			break;
		case Defines.LanguageType.THAI:
			AMisc.SetImage(_btnSkip.sprite, "Images/Match/skip/btn_skip_th", false);
			break;
		}
		State_Init();
		
		_btn2D3D.gameObject.SetActive(false);
		_btnSkip.gameObject.SetActive(false);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// While a tutorial runs, only a button tagged 8000 gets past this check.
		if (button.iTag != 8000 && STutorial.IsRun())		return;
		
		switch (button.iTag)
		{
		case 300:
			{
				// Toggles between the 3D and 2D views.
				_b3DPlay	= !_b3DPlay;
				Setup2D3D(_b3DPlay);
			}
			break;
		case 301:
			{
				// Opens the player comparison popup with both lists and closes the settings popup
				// if it is open.
				CompPlayer.InstantiatePrefab(gameObject, new object[] {_listLeft , _listRight});
				if (null != MatchSetting._this)		MatchSetting._this.TweenOut();
			}
			break;
		case 302:
			break;
		case 303:
			{
				if (_bOneTouch)
				{
					// Opens the result prediction popup only while _bOneTouch is set.
					PopupGamePredict.InstantiatePrefab(gameObject, SMatch._stMatchInfo.iGameID, SMatch._stMatchInfo.iScheduleID, (int)SMatch._stMatchInfo.eGamesType, (int)SMatch._stMatchInfo.ePredictedResult);
				}
			}
			break;
		case 304:
			// Hides the settings button, opens match settings and closes the comparison popup if
			// it is open.
			ButtonSettingOut();
			MatchSetting.InstantiatePrefab(gameObject);
			if (null != CompPlayer._this)		CompPlayer._this.TweenOut(); 
			break;
		case 305:
			{
				// Without a connection the skip tap does nothing. Otherwise the button is disabled
				// and a progress indicator is shown while the cache service handles the request.
				if (BaseScene._loginNet._socket.IsConnected() == false)		return;
				_btnSkip.SetEnable(false);
				AMisc.Progress(true, true);
				BaseScene._loginNet._kProxyCache.RequestSkipMatch(Defines.E_SERVICE.CACHE, SMatch._stMatchInfo.iGameID, SMatch._stMatchInfo.iScheduleID, (int)SMatch._stMatchInfo.eGamesType);
			}
			break;
		}
	}

	/// <summary>
	/// Shows the settings button only in the four phases from FIRST_BEFORE to SECOND_HALF; in any
	/// other phase the button is left as it is.
	/// </summary>
	public void ButtonSettingIn()
	{
		if (null != _btnSetting)
		{
			switch ( _eState )
			{
			case eSTATE.FIRST_BEFORE:
			case eSTATE.FIRST_HALF:
			case eSTATE.HALF_BEFORE:
			case eSTATE.SECOND_HALF:
				_btnSetting.gameObject.SetActive(true);
				break;
			}
		}
	}

	public void ButtonSettingOut()
	{
		if (null != _btnSetting)
		{
			_btnSetting.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Slides the score board, comparison button and skip button into view over 0.6 seconds. In
	/// normal play, the prediction button is shown and slid in for the three league game types and
	/// hidden for others. For replays and test play it is left unchanged. The settings button is
	/// shown in every case.
	/// </summary>
	public void UiIn()
	{
		iTween.MoveTo(_scoreBoard.gameObject, iTween.Hash("y", 280f, "islocal", true, "easeType", iTween.EaseType.linear, "delay", 0.0f,"time", 0.6f));
		iTween.MoveTo(_btnCompPlayer.gameObject, iTween.Hash("x", 490f, "islocal", true, "easeType", iTween.EaseType.linear, "delay", 0.0f,"time", 0.6f));
		iTween.MoveTo(_btnSkip.gameObject, iTween.Hash("y", 280f, "islocal", true, "easeType", iTween.EaseType.linear, "time", 0.6f));
		if (Defines.E_MATCHTYPE.PLAY == SMatch._stMatchInfo.eMatchType)
		{
			switch (SMatch._stMatchInfo.eGamesType)
			{
			case Defines.E_GAMESTYPE.ROOKIELG:
			case Defines.E_GAMESTYPE.AMALG:
			case Defines.E_GAMESTYPE.PROLG:
					_btnPredict.gameObject.SetActive(true);
					iTween.MoveTo(_btnPredict.gameObject, iTween.Hash("x", 490f, "islocal", true, "easeType", iTween.EaseType.linear, "delay", 0.0f,"time", 0.6f));
					break;
			default:
					_btnPredict.gameObject.SetActive(false);
					break;
			}
		}			
		
		_btnSetting.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Snaps the buttons and score board to their off-screen positions without tweening, then
	/// clears the menu's popups and sub scenes.
	/// </summary>
	public void UiOut()
	{
		_btn2D3D.transform.localPosition = new Vector3(600f, _btn2D3D.transform.localPosition.y, _btn2D3D.transform.localPosition.z);
		_btnSkip.transform.localPosition = new Vector3(_btnSkip.transform.localPosition.x, 360f, _btnSkip.transform.localPosition.z);
		_btnCompPlayer.transform.localPosition	= new Vector3(600f, _btnCompPlayer.transform.localPosition.y, _btnCompPlayer.transform.localPosition.z);
		_btnPredict.transform.localPosition	= new Vector3(600f, _btnCompPlayer.transform.localPosition.y, _btnCompPlayer.transform.localPosition.z);
		_scoreBoard.transform.localPosition		= new Vector3(_scoreBoard.transform.localPosition.x, 360f, _scoreBoard.transform.localPosition.z);
		
		SMainMenu._this.ClearPopup();
		SMainMenu._this.ClearAllSubScene();
	}
	
	/// <summary>
	/// The player's own team is on the left when playing at home and on the right when away.
	/// Passing false returns the other list.
	/// </summary>
	public static List<PlayerManager> GetPlayerList(bool bMy)
	{
		if ( SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME )
		{
			if ( bMy )			return _this._listLeft;
			else				return _this._listRight;
		}
		else
		{
			if ( bMy )			return _this._listRight;
			else				return _this._listLeft;
		}
	}

	/// <summary>
	/// Switches every visual between 3D and 2D. It runs when the view is toggled and at the end of
	/// State_Init. The 2D background and goal renderers are always the inverse of the 3D ground.
	/// </summary>
	private void Setup2D3D(bool b3DPlay)
	{
		_goBG3D.gameObject.SetActive(b3DPlay);
		if ( b3DPlay )
		{
			// Clearing the flag makes InitWeather apply the sky and fog again, since 2D mode set
			// the camera to depth-only clearing.
			bInitWeather		= false;
			InitWeather();
			// During the introduction of a replay or test play, the camera is not aimed at the
			// ball, leaving the intro camera in control. Otherwise the camera rig animation and
			// the crowd stop, and the camera follows the ball.
			if (Defines.E_MATCHTYPE.REPLAY == SMatch._stMatchInfo.eMatchType && eSTATE.FIRST_BEFORE > _eState)
			{
				_cameraLook.enabled		= false;
				_cameraLook.target		= null;
			}
			else if (Defines.E_MATCHTYPE.TESTPLAY == SMatch._stMatchInfo.eMatchType && eSTATE.FIRST_BEFORE > _eState)
			{
				_cameraLook.enabled		= false;
				_cameraLook.target		= null;
			} else {
				fieldCamParents.animation.Stop();
				StopCrowd();
				_cameraField.transform.localPosition	= new Vector3(0f, 150f, -300f);
				_cameraLook.enabled		= true;
				_cameraLook.target		= _scrBall.transform;
			}
			
			_goPlayerName.transform.localPosition	= new Vector3(0f, 30f, 0f);
			
			_scrBall.renderer.material.shader	= Shader.Find("AM_Shader/VertexLit");
			
			AMisc.SetImage(_btn2D3D.sprite, "Images/Match/3D", false);
			// Stored so State_Init starts the next match in the same view: 1 means 3D, 0 means 2D.
			PlayerPrefs.SetInt("3DPLAY", 1);
			MiniMap.SetActive(true);
		}
		else
		{
			// 2D uses a fixed overhead camera at (0, 540, -495), pitched 48 degrees with a field
			// of view of 55. The ball is also detached.
			StopCrowd();
			fieldCamParents.animation.Stop();
			SetVisibleFireWork(false);
			if (null != _cameraField)
				_cameraField.clearFlags				= CameraClearFlags.Depth;
			_cameraField.transform.position			= new Vector3(0f, 540f, -495f);
			_cameraField.transform.rotation			= Quaternion.Euler(48f, 0f, 0f);
			_cameraField.camera.fieldOfView			= 55f;
			
			_cameraLook.enabled						= false;
			
			
			// In 2D, the name label faces along the ball camera's view.
			_goPlayerName.transform.LookAt(_goPlayerName.transform.position + _cameraBall.transform.rotation * Vector3.forward, _cameraBall.transform.rotation * Vector3.up);
			_scrBall.renderer.material.shader		= Shader.Find("Mobile/VertexLit");
			_scrBall.Detach();
            AMisc.SetImage(_btn2D3D.sprite, "Images/Match/2D", false);
			PlayerPrefs.SetInt("3DPLAY", 0);
			MiniMap.SetActive(false);
		}
		
		SRoot._this.SetVisibleBG(!b3DPlay);
		_goGoal2DL.renderer.enabled		= !b3DPlay;
		_goGoal2DR.renderer.enabled		= !b3DPlay;
		_goBG3D.SetVisible(b3DPlay);
		
		_scrBall.Set3D(b3DPlay);
		
		
		// Both lists hold eighteen slots, but only players with a GameObject are switched.
		List<PlayerManager> listMy		= GetPlayerList(true);
		List<PlayerManager> listYour	= GetPlayerList(false);
		
		foreach( PlayerManager data in listMy )
		{
			if ( null != data.goPlayer )
				data.goPlayer.Set3D( b3DPlay );
		}
		foreach( PlayerManager data in listYour )
		{
			if ( null != data.goPlayer )
				data.goPlayer.Set3D( b3DPlay );
		}
		
		// Quality is applied only for 3D, after the players have switched.
		if (true == b3DPlay)		MatchSetting.Setup3DQuality((Defines.E_PLAYER_QUALITY)MatchSetting.GetValue(Defines.E_MATCH_SETTING.QUALITY_3D));
	}
	
	/// <summary>
	/// Sends every player that has a GameObject a LOOK_BALL motion event with the given duration.
	/// </summary>
	private void LookBall(float fTerm)
	{
		List<PlayerManager> listMy		= GetPlayerList(true);
		List<PlayerManager> listYour	= GetPlayerList(false);
		
		foreach( PlayerManager data in listMy )
		{
			if ( null != data.goPlayer )
				data.goPlayer.SetEvent(GOPlayer.eMOTION_STATE.LOOK_BALL, fTerm);
		}
		foreach( PlayerManager data in listYour )
		{
			if ( null != data.goPlayer )
				data.goPlayer.SetEvent(GOPlayer.eMOTION_STATE.LOOK_BALL, fTerm);
		}
	}

	/// <summary>
	/// Turns the name label to face the way the active camera looks: the field camera in 3D, the
	/// ball camera in 2D. Called every frame from Update.
	/// </summary>
	private void UpdatePlayerName()
	{
		if ( _b3DPlay )
		{
			_goPlayerName.transform.LookAt(_goPlayerName.transform.position + _cameraField.transform.rotation * Vector3.forward, _cameraField.transform.rotation * Vector3.up);
		}
		else
		{
			_goPlayerName.transform.LookAt(_goPlayerName.transform.position + _cameraBall.transform.rotation * Vector3.forward, _cameraBall.transform.rotation * Vector3.up);
		}
	}

	/// <summary>
	/// Passes itself as the end callback, so the cheer starts again each time it finishes.
	/// </summary>
	public void SoundEnd()
	{
		ASound.PlayCheer(SoundEnd);
	}
	
	/// <summary>
	/// Runs from Update3D eight seconds after a 3D introduction begins; in 2D, State_Init starts
	/// the thread instead. It starts the AI thread on the buffered match data, moves to
	/// INTRODUCTION3, puts the camera behind the ball and applies the saved name and health bar
	/// visibility.
	/// </summary>
	private void StartGame()
	{
		_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);
		_aiManager.GameStart(false);
		
		_eState	= eSTATE.INTRODUCTION3;
		_cameraField.transform.localPosition	= new Vector3(0f, 150f, -300f);
		_cameraLook.enabled		= true;
		_cameraLook.target		= _scrBall.transform;
		tickStartIntro			= 0;
						
		Defines.E_PLAYER_UI_VISIBLE eNameVisible = (Defines.E_PLAYER_UI_VISIBLE)MatchSetting.GetValue(Defines.E_MATCH_SETTING.PALYERNAME);
		MatchSetting.SetupPlayerNameVisible(eNameVisible);
		
		Defines.E_PLAYER_UI_VISIBLE eHPVisible = (Defines.E_PLAYER_UI_VISIBLE)MatchSetting.GetValue(Defines.E_MATCH_SETTING.HEALTH);
		MatchSetting.SetupPlayerHPVisible(eHPVisible);
		
		_btn2D3D.gameObject.SetActive(false);
		_btnSkip.gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs first in each Update: the two intro timers, the pending weather setup and the emblem
	/// fade.
	/// </summary>
	private void Update3D()
	{
		tickNow							= Time.time;
		
		// Each timer counts only while its start value is positive. 2.5 seconds after the intro
		// begins, the camera moves to the intro pose; 8 seconds after, the game starts.
		if (tickNow > tickIntro+2.5f && tickIntro > 0)
		{
			StartIntro();
		}
		if (tickNow > tickStartIntro+8f && tickStartIntro > 0)
		{
			StartGame();
		}
		
		InitWeather();
		
		if (fStartEmblem > 0)
		{
			// The elapsed time over 8 seconds drives half a sine wave, so alpha rises to 0.25 at 4
			// seconds and falls back to 0. For example, 2 seconds gives sin(0.25π) ≈ 0.71 and
			// alpha ≈ 0.18.
			float fSin	= (tickNow-fStartEmblem)/8f;
			// Past 8 seconds the fade ends, both emblem renderers turn off, and the final alpha
			// written is 0.
			if (fSin > 1)
			{
				fStartEmblem		= 0;
				fSin				= 0;
				_goBG3D.objChild[19].renderer.enabled		= false;
				_goBG3D.objChild[20].renderer.enabled		= false;
			}
			fSin	= Mathf.Sin(fSin*Mathf.PI);
			
			Color					clrEmblem	= new Color(0.5f, 0.5f, 0.5f, fSin*0.25f);
			_goBG3D.objChild[19].renderer.material.SetColor("_TintColor", clrEmblem);
			_goBG3D.objChild[20].renderer.material.SetColor("_TintColor", clrEmblem);
		}
	}

	public override void Update()
	{
		// Runs before the dispatch, so a StartGame fired here moves _eState to INTRODUCTION3 and
		// that phase is handled in the same frame.
		Update3D();
		switch ( _eState )
		{
		case eSTATE.INIT:
			State_Init();
			break;
		case eSTATE.INTRODUCTION1:
		case eSTATE.INTRODUCTION2:
		case eSTATE.INTRODUCTION3:
			State_Introduction(_eState);
			break;
		case eSTATE.FIRST_BEFORE:
		case eSTATE.FIRST_HALF:
		case eSTATE.HALF_BEFORE:
		case eSTATE.SECOND_HALF:
			State_Playing(_eState);
			break;
		case eSTATE.WALK_OUT:
			State_WalkOut(_eState);
			break;
		case eSTATE.GAMEOVER:
			State_GameOver(_eState);
			break;
		}
		// Possession and shot stats refresh every frame until game over, but not while the AI
		// reports IsSpentTime.
		if ( eSTATE.GAMEOVER != _eState )
		if ( !_aiManager.IsSpentTime() ) {
			
			_evtPossession.SetVisible(FcmCallback.GetMin(), FcmCallback.GetSec(), _aiManager._fPossession);
			_evtShootLog.SetVisible(FcmCallback.GetMin(), FcmCallback.GetSec(), _aiManager._aiShootOnTarget[0], _aiManager._aiShoot[0], _aiManager._aiShootOnTarget[1], _aiManager._aiShoot[1]);
				
		}
		
		UpdatePlayerName();
	}
	
	/// <summary>
	/// Builds the match: UI by match type, score board, eighteen players per side with uniforms,
	/// player data, AI setup, sounds and the starting phase. It runs from Start, and Update calls
	/// it again on each frame where the phase is still INIT.
	/// </summary>
	private void State_Init()
	{
		// 로컬라이징 구문 변경시 사용
		if ( StringData.dicGameText.ContainsKey(1005) )			_btnCompPlayer.SetText("font", StringData.dicGameText[1005].GetDesc());
		if ( StringData.dicGameText.ContainsKey(1023) )			_btnSetting.SetText("font", StringData.dicGameText[1023].GetDesc());
		
		// Status에 따라 UI 다르게 
		if ( Defines.E_MATCHTYPE.REPLAY == SMatch._stMatchInfo.eMatchType )
		{
			_btnPredict.gameObject.SetActive(false);
			_btnSkip.gameObject.SetActive(false);
		}
		else if ( Defines.E_MATCHTYPE.TESTPLAY == SMatch._stMatchInfo.eMatchType )
		{
			_btnPredict.gameObject.SetActive(false);
			_btnSkip.gameObject.SetActive(false);
		}
		else
		{
			switch (SMatch._stMatchInfo.eGamesType)
			{
			case Defines.E_GAMESTYPE.WORLDTOUR:
			case Defines.E_GAMESTYPE.FRIENDLYRANKING:
				break;
			default:
				_btnSkip.gameObject.SetActive(false);
				break;
			}
			ChangePredict();			
		}

		// 스코어 보드 초기화
		string 		strTeamHome;
		string		strTeamAway;
		int			nEmblemHome;
		int			nEmblemAway;
		// Score board home and away follow eHomeAway: when playing at home, the player's own team
		// is the home side.
		if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
		{
			strTeamHome		= SharedData.stTeamInfo.strTeamName;
			strTeamAway		= SMatch._stMatchInfo.strTeamName;
			
			nEmblemHome		= SharedData.stTeamInfo.iEmblem;
			nEmblemAway		= SMatch._stMatchInfo.iEmblem;
		} else {
			strTeamHome		= SMatch._stMatchInfo.strTeamName;
			strTeamAway		= SharedData.stTeamInfo.strTeamName;
			
			nEmblemHome		= SMatch._stMatchInfo.iEmblem;
			nEmblemAway		= SharedData.stTeamInfo.iEmblem;
		}
		_scoreBoard.SetDefault(SMatch._stMatchInfo, nEmblemHome, nEmblemAway, strTeamHome, strTeamAway);
		_scoreBoard.SetScore(0, 0);
		_scoreBoard.SetTime(0, 0);
		
		_goGoal2DL                  = GameObject.Find("goalpostL");
		_goGoal2DR                  = GameObject.Find("goalpostR");
		GameObject goPlayerInstance = Resources.Load("Prefab/Match/3DPlayer") as GameObject;
		_cameraLook					= _cameraField.GetComponent<FieldCamera>();
		_goPlayerName				= GameObject.Find("Field/fontName");
		Defines.STUniformInfo	uiHome		= null;
		Defines.STUniformInfo	uiAway		= null;
		
		// A uniform id of 0 is replaced with a fixed default id before lookup. An id missing from
		// dicUniformInfo leaves that side's info null.
		if (SharedData.stTeamInfo.iUniform == 0)			SharedData.stTeamInfo.iUniform	= 10999;
		if (SMatch._this._stOtherTeamInfo.iUniform == 0)	SMatch._this._stOtherTeamInfo.iUniform	= 10999;
		bool bMyTeamIsHome		= true;
		if ( SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME )
		{
			if (SharedData.dicUniformInfo.ContainsKey(SharedData.stTeamInfo.iUniform))
				uiHome				= SharedData.dicUniformInfo[SharedData.stTeamInfo.iUniform];
			if (SharedData.dicUniformInfo.ContainsKey(SMatch._this._stOtherTeamInfo.iUniform))
				uiAway				= SharedData.dicUniformInfo[SMatch._this._stOtherTeamInfo.iUniform];
		} else {
			bMyTeamIsHome			= false;
			if (SharedData.dicUniformInfo.ContainsKey(SMatch._this._stOtherTeamInfo.iUniform))
				uiHome				= SharedData.dicUniformInfo[SMatch._this._stOtherTeamInfo.iUniform];
			if (SharedData.dicUniformInfo.ContainsKey(SharedData.stTeamInfo.iUniform))
				uiAway				= SharedData.dicUniformInfo[SharedData.stTeamInfo.iUniform];
		}
		// Slots 0 to 10 are on the field and get GameObjects; slots 11 to 17 are created without
		// one. Slot 0 gets the keeper uniform and gloves.
		for ( int i = 0; i < 18; ++i)
		{
			PlayerManager	plMyPlayer	= new PlayerManager(bMyTeamIsHome, i);
			PlayerManager	plYrPlayer	= new PlayerManager(!bMyTeamIsHome, i);
			
			if ( i < PLAYER_COUNT )
			{
			plMyPlayer.bInField			= true;
			plYrPlayer.bInField			= true;
			
			StringBuilder	sbMy		= new StringBuilder();
			StringBuilder	sbYour		= new StringBuilder();
			StringBuilder	sbMyTex		= new StringBuilder();
			StringBuilder	sbYourTex	= new StringBuilder();
			
			sbMy.AppendFormat("Left{0}", i);
			sbYour.AppendFormat("Right{0}", i);
			// Textures load only once. At slot 0, _tex2DUniformH is still null, so the keeper
			// textures load; at slot 1 the outfield ones load. From then on the null checks fail
			// and loading is skipped.
			if ( 0 != i ) {
				sbMyTex.AppendFormat("unis{0}", uiHome.iUniformHP);
				sbYourTex.AppendFormat("unis{0}", uiAway.iUniformAP);
				if (null == _tex2DUniformH) {
					_tex2DUniformH	= (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbMyTex.ToString());
					_tex3DUniformH	= (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbMyTex + "_3d");
					_tex2DUniformA	= (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbYourTex.ToString());
					_tex3DUniformA	= (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbYourTex + "_3d");
				}
				plMyPlayer.goPlayer		= InstantiatePlayer(goPlayerInstance, _goField, sbMy.ToString(), _tex2DUniformH, _tex3DUniformH);
				plYrPlayer.goPlayer		= InstantiatePlayer(goPlayerInstance, _goField, sbYour.ToString(), _tex2DUniformA, _tex3DUniformA);
			} else {
				sbMyTex.AppendFormat("unis{0}", uiHome.iUniformHG);
				sbYourTex.AppendFormat("unis{0}", uiAway.iUniformAG);
				if (null == _tex2DUniformH) {
					_tex2DUniformGKH	= (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbMyTex.ToString());
					_tex3DUniformGKH	= (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbMyTex + "_3d");
					_tex2DUniformGKA	= (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbYourTex.ToString());
					_tex3DUniformGKA	= (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbYourTex + "_3d");
				}
				plMyPlayer.goPlayer		= InstantiatePlayer(goPlayerInstance, _goField, sbMy.ToString(), _tex2DUniformGKH, _tex3DUniformGKH);
				plYrPlayer.goPlayer		= InstantiatePlayer(goPlayerInstance, _goField, sbYour.ToString(), _tex2DUniformGKA, _tex3DUniformGKA);
				plMyPlayer.goPlayer.SetGKGloves("gloves_gk_03");
				plYrPlayer.goPlayer.SetGKGloves("gloves_gk_02");
			}
			plMyPlayer.UpdateIDX();
			plYrPlayer.UpdateIDX();
			
			// Players start in two columns at x -6 and 6, spaced 15 apart from z -200; for
			// example, slot 10 starts at z -50.
			plMyPlayer.goPlayer.transform.position		= new Vector3(-6f, 0, -200 + i*15);
			plYrPlayer.goPlayer.transform.position		= new Vector3(6f, 0, -200 + i*15);
			
			GOPlayer goPlayerMy	= plMyPlayer.goPlayer.GetComponent<GOPlayer>();
			AMisc.SetImage(goPlayerMy._sprMinimapIcon, "Images/Match/minimap_b", false);
			GOPlayer goPlayerYour	= plYrPlayer.goPlayer.GetComponent<GOPlayer>();
			AMisc.SetImage(goPlayerYour._sprMinimapIcon, "Images/Match/minimap_r", false);
			
			// The stored view, default 3D, decides which minimap icon style each player starts
			// with.
			int n3DPlayPref 		= PlayerPrefs.GetInt("3DPLAY", 1);
			bool b3D				= true;
			if (0 == n3DPlayPref)	b3D	= false;
			
			goPlayerMy.Resetting2DIcon(b3D);
			goPlayerYour.Resetting2DIcon(b3D);
			
			}
			_listLeft.Add(plMyPlayer);
			_listRight.Add(plYrPlayer);
		}
		for ( int i = 0; i < 18; ++i)
		{
			// Match data goes into the slot named by iTeamFormatIdx1, not the array index, so list
			// slots follow formation order.
			Defines.STPlayer sgPlayer	= SMatch._this._aPlayerL[i];
			int iPlayerIdx	= sgPlayer.iTeamFormatIdx1;
			_listLeft[iPlayerIdx].SetPlayer(sgPlayer);
			if ( null != _listLeft[iPlayerIdx].goPlayer )
				_listLeft[iPlayerIdx].goPlayer.SetName( sgPlayer.GetPlayerName() );
		}
		for ( int i = 0; i < 18; ++i)
		{
			Defines.STPlayer sgPlayer	= SMatch._this._aPlayerR[i];
			int iPlayerIdx	= sgPlayer.iTeamFormatIdx1;
			_listRight[iPlayerIdx].SetPlayer(sgPlayer);
			if ( null != _listRight[iPlayerIdx].goPlayer )
				_listRight[iPlayerIdx].goPlayer.SetName( sgPlayer.GetPlayerName() );
		}
		// Slot 0 of each list becomes that side's keeper, and GOPlayer records the player index of
		// each.
		_iLeftListGK			= 0;
		_iRightListGK			= 0;
		GOPlayer.LEFT_GOAL_KEEPER = _listLeft[0].iIdx;
		GOPlayer.RIGHT_GOAL_KEEPER= _listRight[0].iIdx;
		if (null != MP2L._this)		MP2L._this.TweenOut(gameObject);
		if (null != MP2R._this)		MP2R._this.TweenOut(gameObject);
		
		// The AI is set up only after both lists are filled.
		_aiManager.Init(this);

		ASound.PlayShout();
		ASound.PlayCheer(SoundEnd);
		
		int n3DPlay = PlayerPrefs.GetInt("3DPLAY", 1);
		// Play speed is the default here; the intro paths below lower it to normal speed in 3D.
		Time.timeScale = fPlaySpeed * TIME_SCALE_PLAY;
		switch ( SMatch._stMatchInfo.eMatchType )
		{
		// Replays and test play always get the introduction. In 3D its timers start here; in 2D
		// the AI thread starts at once.
		case Defines.E_MATCHTYPE.REPLAY:
		case Defines.E_MATCHTYPE.TESTPLAY:
			_eState = eSTATE.INTRODUCTION1;
			_aiManager.GameStart(false);

			if ( n3DPlay != 0 )			
			{
				tickIntro			= Time.time;
				tickStartIntro		= Time.time;
				Time.timeScale		= fPlaySpeed * TIME_SCALE_INTRO;
			}
			else
				_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);
			break;
		case Defines.E_MATCHTYPE.PLAY:
			// A live match with _fTimeRemain of -10 or more gets the introduction. Otherwise it
			// jumps straight to FIRST_BEFORE with the UI slid in.
			if (-10f <= MP1._fTimeRemain)
			{
				_eState = eSTATE.INTRODUCTION1;
				_aiManager.GameStart(false);
				if ( n3DPlay != 0 )			
				{
					tickIntro			= Time.time;
					tickStartIntro		= Time.time;
					Time.timeScale		= fPlaySpeed * TIME_SCALE_INTRO;
				}
				else
					_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);
			}
			else
			{
				_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);
				_bBeforeHalf			= true;
				UiIn();
				_eState = eSTATE.FIRST_BEFORE;
				_aiManager.GameStart(true);
			}
			break;
		case Defines.E_MATCHTYPE.PLAY_TIMESPENT:
			// A match whose time is already spent skips the introduction.
			_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);
			_bBeforeHalf			= true;
			UiIn();
			_eState = eSTATE.FIRST_BEFORE;
			_aiManager.GameStart(true);
			break;
		}
		STutorial.IsRunAndNext("rank", 0, 14);
		STutorial.IsRunAndNext("1", 0, 25);
		
		MatchSetting.Init();
		// The view comes from the stored preference and is applied last, after the phase and
		// players are ready.
		_b3DPlay			= true;
		if (0 == n3DPlay)	_b3DPlay = false;
		Setup2D3D(_b3DPlay);
	}
	
	/// <summary>
	/// In 3D only: stops the crowd and the camera rig animation, resets the rig, and places the
	/// camera at a fixed intro pose. Clearing tickIntro stops its timer.
	/// </summary>
	private void StartIntro()
	{
		if (false == _b3DPlay)		return;
		StopCrowd();
		fieldCamParents.animation.Stop();
		fieldCamParents.transform.localPosition	= Vector3.zero;
		fieldCamParents.transform.localRotation	= Quaternion.identity;

		_cameraField.transform.localPosition	= new Vector3(20, 10, 50);
		_cameraField.transform.localRotation	= Quaternion.Euler(new Vector3(-25, 210, 0));
		
		tickIntro				= 0;
	}
	
	///////////////////////////////////////////////////////////////////////////////
	private void TestCode(byte[] abyData)
	{
		// Skips seven leading ints, then reads the left formation and then the right one from the
		// same stream, using Unicode strings.
		CIn inStream	= new CIn(abyData);
		inStream.SetEncoder( System.Text.Encoding.Unicode );
		inStream.ReadInt();
		inStream.ReadInt();
		inStream.ReadInt();
		inStream.ReadInt();
		inStream.ReadInt();
		inStream.ReadInt();
		inStream.ReadInt();
		
		vsmMatchFormation.FmtFormation stFormationL = new vsmMatchFormation.FmtFormation();
		vsmMatchFormation.FmtFormation stFormationR = new vsmMatchFormation.FmtFormation();
		
		MP1.FillTeamInfo(ref stFormationL, ref inStream);
		MP1.FillTeamInfo(ref stFormationR, ref inStream);
	}
	
	///////////////////////////////////////////////////////////////////////////////
	private GOPlayer InstantiatePlayer(GameObject proto, GameObject goParent, string strName, Texture2D tex2D, Texture2D tex3D)
	{
		// Clones the player prefab, names it, parents it to the field with the given offset, and
		// gives it the two uniform textures.
		GameObject goInstance	= (GameObject)Instantiate(proto);
		goInstance.name			= strName;
		
		SetParent(goInstance, goParent, new Vector3(0, 1000, -340));
		
		GOPlayer gcPlayer		= goInstance.GetComponent<GOPlayer>();
		gcPlayer.SetUniformImage(tex2D, tex3D);
		return gcPlayer;
	}
	
	/// <summary>
	/// Substitutes slot iIn for slot iOut in team iTeam, where 0 is left. The incoming manager
	/// takes over the outgoing one's GameObject, formation indexes swap, keeper tracking follows,
	/// and a popup is queued.
	/// </summary>
	public void Noti_ChangePlayer( int iTeam, int iOut, int iIn )
	{
		if (null == _listChangePlayer)		_listChangePlayer	= new List<object[]>();
		Defines.E_LINEUP eLineup	= AMiscGame.GetLinupForGame(SMatch._stMatchInfo.eGamesType);

		int iIdx									= -1;
		Texture2D tex								= null;
		List<PlayerManager>	listMove				= null;
		
		// Team 0 uses the home outfield texture for the popup; any other team uses the away one.
		if (iTeam == 0)		{tex	= _tex2DUniformH;	listMove	= _listLeft;}
		else				{tex	= _tex2DUniformA;	listMove	= _listRight;}
		
		PlayerManager	plOut	= listMove[iOut];
		PlayerManager	plIn	= listMove[iIn];

		plIn.bInField								= true;
		plIn.goPlayer								= plOut.goPlayer;
		plIn.eChangeIn								= PlayerManager.INOUT.IN;
		
		plOut.bInField								= false;
		plOut.eChangeIn								= PlayerManager.INOUT.OUT;
		plOut.goPlayer								= null;
		
		// Cleared so a later goal or health bar change is not applied to a player who has left the
		// field.
		if (_stHaveGoal == plOut)				_stHaveGoal = null;
		if (_stMPlayerGoal == plOut)			_stMPlayerGoal = null;
		
		// The lineup decides which formation index is swapped: iTeamFormatIdx1 for 4-4-2,
		// iTeamFormatIdx2 otherwise.
		if ( eLineup == Defines.E_LINEUP._4_4_2 )
		{
			iIdx								= plOut.stPlayer.iTeamFormatIdx1;
			plOut.stPlayer.iTeamFormatIdx1		= plIn.stPlayer.iTeamFormatIdx1;
			plIn.stPlayer.iTeamFormatIdx1		= iIdx;
		}
		else
		{
			iIdx								= plOut.stPlayer.iTeamFormatIdx2;
			plOut.stPlayer.iTeamFormatIdx2		= plIn.stPlayer.iTeamFormatIdx2;
			plIn.stPlayer.iTeamFormatIdx2		= iIdx;
		}
		
		if ( 0 == iTeam )
		{
			// If the keeper's slot leaves, the incoming slot becomes keeper both here and in
			// GOPlayer.
			if ( iOut == _iLeftListGK )	{_iLeftListGK	= iIn;
				GOPlayer.LEFT_GOAL_KEEPER	= plIn.iIdx;}
		}
		else
		{
			if ( iOut == _iRightListGK ){_iRightListGK	= iIn;
				GOPlayer.RIGHT_GOAL_KEEPER	= plIn.iIdx;}
		}
		
		// Releases the ball in case the outgoing player held it.
		if (_this._scrBall.bAttached)
			_this._scrBall.Detach();
		
		// Counts substitutions along one position. A player replacing a starter gets 1, and
		// whoever later replaces that player gets 2.
		plIn.iChangeIdx								= plOut.iChangeIdx + 1;
		// Minute and second separated by a space, for example "63 12".
		plIn.strChangeTime							= string.Format("{0} {1}", FcmCallback.GetMin(), FcmCallback.GetSec());
		
		// Reskins the reused GameObject for the new player and reapplies quality and view.
		plIn.goPlayer.ClearHighPolygonMesh();
		plIn.SetPlayer(plIn.stPlayer);
		plIn.goPlayer.SetTexture();
		plIn.goPlayer.SetName( plIn.stPlayer.GetPlayerName() );
		Defines.E_PLAYER_QUALITY e3DQualityMode = (Defines.E_PLAYER_QUALITY)MatchSetting.GetValue(Defines.E_MATCH_SETTING.QUALITY_3D);
		plIn.goPlayer.Set3DQuality( e3DQualityMode );
		plIn.goPlayer.Set3D( _this._b3DPlay );
		
		// Each call schedules EvtChangePlayer in 3 seconds. The first run shows every queued
		// change and empties the list, so later runs find nothing to show.
		_listChangePlayer.Add(new object[] {iTeam, tex, plOut, plIn});
		if (_listChangePlayer.Count != 0)		{
			Invoke("EvtChangePlayer", 3f);}
	}
	
	/// <summary>
	/// Shows one popup per queued substitution, left team first. List.Sort is not stable, so the
	/// order within one team may change.
	/// </summary>
	private void EvtChangePlayer()
	{
		_listChangePlayer.Sort((object[] a, object[] b) =>
						{
							return ((int)a[0]).CompareTo((int)b[0]);
						});
		for ( int i = 0; i < _listChangePlayer.Count; ++i )
		{
			object[] objInfo			= _listChangePlayer[i];
			Texture2D tex				= (Texture2D)objInfo[1];
			PlayerManager plOut			= (PlayerManager)objInfo[2];
			PlayerManager plIn			= (PlayerManager)objInfo[3];
			
			ChangePlayer.InstantiatePrefab(gameObject, tex, plIn.stPlayer.GetPlayerName(), plOut.stPlayer.GetPlayerName());
		}
		_listChangePlayer.Clear();
	}
	
	/// <summary>
	/// Updates the board and keeps the scores for GameOver3D.
	/// </summary>
	public void Noti_Score( int iScoreL, int iScoreR )
	{
		_scoreBoard.SetScore(iScoreL, iScoreR);
		nScoreL						= iScoreL;
		nScoreR						= iScoreR;
	}
	
	/// <summary>
	/// Health is stored only for players with a GameObject, that is, on the field. The slot must
	/// exist in the list, or the lookup throws.
	/// </summary>
	public void Noti_Health( int iTeam, int iPlayer, int iHealth )
	{
		PlayerManager plFind		= FindPlayer(iTeam, iPlayer);
		if (null != plFind.goPlayer)
		{
			plFind.iHealth			= iHealth;
			plFind.goPlayer.SetHealth(iHealth);
		}
	}
	
	/// <summary>
	/// Counts an assist for that slot if the player is on the field.
	/// </summary>
	public void Noti_Assist( int iTeam, int iPlayer, int iHealth )
	{
		PlayerManager plFind		= FindPlayer(iTeam, iPlayer);
		if (null != plFind.goPlayer)
		{
			plFind.iAssist++;
		}
	}
	
	/// <summary>
	/// Credits the goal, speeds up the crowd, and shows the goal event at the end that the scorer
	/// attacks.
	/// </summary>
	public void Mode_Goal( PlayerManager stMPlayerGoal )
	{
		if (null == stMPlayerGoal)		return;
		
		// The goal counts even when the scorer has no GameObject; only the goal event is skipped
		// then.
		stMPlayerGoal.iGoal++;

		PlayCrowd(4f, 6f);
		// iMyTeam becomes 0 when the scorer's side is the left list: the player's own team at
		// home, or the opponent when away.
		int iMyTeam					= 1;
		if ( stMPlayerGoal.bMy )
		{
			if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)	iMyTeam	= 0;
		}
		else
		{
			if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.AWAY)	iMyTeam	= 0;
		}
		
		if (null == stMPlayerGoal.goPlayer)				return;
		
		// A left-list scorer shows the right goal event in the first half and the left one
		// afterwards, since ends change at half time. A right-list scorer gets the opposite.
		if (OppTeam(iMyTeam) == 1)
		{
			if (eSTATE.FIRST_HALF == _eState)	_evtGoalR.SetVisible(stMPlayerGoal.stPlayer);
			else								_evtGoalL.SetVisible(stMPlayerGoal.stPlayer);
		} else {
			if (eSTATE.FIRST_HALF == _eState)	_evtGoalL.SetVisible(stMPlayerGoal.stPlayer);
			else								_evtGoalR.SetVisible(stMPlayerGoal.stPlayer);
		}
	}
	
	/// <summary>
	/// Kick and header sounds play only in 2D; other notice types play nothing.
	/// </summary>
	public void Mode_Shoot( int iUserId1, int iUserId2, Defines.eGSIM_NOTI eNotiType )
	{
		if (_b3DPlay)			return;
		
		switch (eNotiType)
		{
		case Defines.eGSIM_NOTI.KICK_INTENTION:		ASound.PlayShootKick();		break;
		case Defines.eGSIM_NOTI.HEADER_INTENTION:	ASound.PlayShootHead();		break;
		}
	}

	/// <summary>
	/// Team 0 is the left list and any other value the right. iPos is a list slot, and one outside
	/// the list throws.
	/// </summary>
	public PlayerManager FindPlayer( int iTeam, int iPos )
	{
		if ( 0 == iTeam )
		{
			return _listLeft[iPos];
		}
		else
		{
			return _listRight[iPos];
		}
	}
	
	/// <summary>
	/// Handles a kick notice in three steps. First the notice type updates the ball holder, name
	/// label, and foul or card kind. Then, in 3D, certain raw notice numbers animate a kick or
	/// reset players. Finally, fouls and cards raise the foul popup. iUserId1 is the team and
	/// iUserId2 the slot.
	/// </summary>
	public void Noti_Kick(float fTime, int iNotiType, int iUserId1, int iUserId2, int iVal1, int iVal2, float fVal1, float fVal2, float fVal3, int iVal3, int iVal4, int iCheckTime)
	{
		E_FOUL_TYPE ftChangeType	= E_FOUL_TYPE.NONE;
		switch ( (Defines.eGSIM_NOTI)iNotiType )
		{
		case Defines.eGSIM_NOTI.PASS_TRY_SUC:
			{
				// A successful pass clears the name label until the next kick.
				AMisc.SetTextDynamic(_goPlayerName, string.Empty);
				break;
			}
		case Defines.eGSIM_NOTI.KICK_INTENTION:
		case Defines.eGSIM_NOTI.HEADER_INTENTION:
		case Defines.eGSIM_NOTI.DEADBALL_KICKER:
			{
				// The visibility read here comes from the HEALTH setting. With HAVEBALL, only the
				// ball holder shows a health bar, so the old holder's bar is hidden before
				// switching.
				Defines.E_PLAYER_UI_VISIBLE	eNameVisible = (Defines.E_PLAYER_UI_VISIBLE)MatchSetting.GetValue(Defines.E_MATCH_SETTING.HEALTH);
				
				if (Defines.E_PLAYER_UI_VISIBLE.HAVEBALL	== eNameVisible)
				{
					if ( null != _stHaveGoal && null != _stHaveGoal.goPlayer ) _stHaveGoal.goPlayer.SetHPVisible( false );
				}
				
				PlayerManager findPlayer	= FindPlayer( iUserId1, iUserId2 );
				
				// Both fields point at the kicker; Mode_Goal later credits _stMPlayerGoal.
				_stHaveGoal				= findPlayer;
				_stMPlayerGoal			= findPlayer;
				
				if ( null == _stHaveGoal || null == _stMPlayerGoal )				return;
				if (Defines.E_PLAYER_UI_VISIBLE.HAVEBALL	== eNameVisible)		_stHaveGoal.goPlayer.SetHPVisible( true );
				AMisc.SetTextDynamic( _goPlayerName, _stHaveGoal.stPlayer.GetPlayerName() );
				
				if (findPlayer == null)												return;
				if (null == findPlayer.goPlayer)									return;
				
				Defines.E_PLAYER_UI_VISIBLE	eVisible = (Defines.E_PLAYER_UI_VISIBLE)MatchSetting.GetValue(Defines.E_MATCH_SETTING.PALYERNAME);
				switch ( eVisible )
				{
				case Defines.E_PLAYER_UI_VISIBLE.MINE:		_goPlayerName.SetActive( _stHaveGoal.bMy );		break;
				default:									_goPlayerName.SetActive(true);					break;
				}
				// Attaches the name label to the kicker's icon with offset (0, 38, -10).
				_vec3Temp.Set(0f, 38f, -10f);
				SetParent(_goPlayerName, findPlayer.goPlayer.objIcon, _vec3Temp);
				break;
			}
		case Defines.eGSIM_NOTI.FOUL:
			// A foul plays jeers, is explained by the broadcast, and in 3D animates both players.
			ASound.PlayJeer(SoundEnd);
			_broadcast.SetExplainFoul(iUserId1, iUserId2, iVal1, iVal2);
			if (_b3DPlay)	Foul(iUserId1, iUserId2, iVal1, (Defines.eFOULKIND_TYPE)iVal2);
			break;
		case Defines.eGSIM_NOTI.FOUL_PLAYER:	ftChangeType	= E_FOUL_TYPE.FOUL;		break;
		// The card kind is iVal1 + 1, cast to E_FOUL_TYPE.
		case Defines.eGSIM_NOTI.CARD:			ftChangeType	= (E_FOUL_TYPE)(iVal1 + 1);	break;
		case Defines.eGSIM_NOTI.WHISTLEKIND:
			AMisc.SetTextDynamic(_goPlayerName, string.Empty);
			// Offside takes priority. Otherwise the restart play mode picks the kind, and modes
			// not listed leave NONE.
			if (Defines.E_WHISTLE_TYPE.OFFSIDE == (Defines.E_WHISTLE_TYPE)iVal2)			ftChangeType	= E_FOUL_TYPE.OFFSIDE;
			else {
				switch ( (Defines.EFmtPlayMode)iVal1 )
				{
				case Defines.EFmtPlayMode.FreeKick:			ftChangeType	= E_FOUL_TYPE.FREE_KICK;		break;
				case Defines.EFmtPlayMode.ThrowIn:			ftChangeType	= E_FOUL_TYPE.THROWIN;		break;
				case Defines.EFmtPlayMode.Corners:			ftChangeType	= E_FOUL_TYPE.CORNER_KICK;	break;
				case Defines.EFmtPlayMode.GoalKick:			ftChangeType	= E_FOUL_TYPE.GOAL_KICK;		break;
				case Defines.EFmtPlayMode.PenaltyKick:		ftChangeType	= E_FOUL_TYPE.PENALTY_KICK;	break;
				}
			}
			break;
		case Defines.eGSIM_NOTI.FREEKICK_PK:
			// When both values are nonzero, the penalty wins because it is assigned last.
			if (iVal1 != 0) ftChangeType = E_FOUL_TYPE.FREE_KICK;
			if (iVal2 != 0) ftChangeType = E_FOUL_TYPE.PENALTY_KICK;
			break;
		}
		PlayerManager plKicker	= FindPlayer(iUserId1, iUserId2);
		if (_b3DPlay)
		{
			if (iNotiType == 35 || iNotiType == 36 || iNotiType == 38 || iNotiType == 41 || iNotiType == 8)
			{
				// The angle is -fVal1 with whole turns removed, then converted to degrees. For
				// example, fVal1 of -7 gives 0.717 radians, about 41 degrees.
				float fKickAngle	= 57.29578f*UT_BoundAngleRadian(-fVal1);
				if (null != plKicker && null != plKicker.goPlayer)
					plKicker.goPlayer.Kick(iNotiType, iVal1,iUserId1, iVal2, fKickAngle);
			}
			// On a free kick, the side not taking it resets to standing over 0.5 seconds; when
			// team 0 kicks, the right list resets.
			if (iNotiType == 38 && _ePlayMode == Defines.EFmtPlayMode.FreeKick)
			{
				if (0 == iUserId1) 
				{
					foreach ( PlayerManager player in _listRight )
					{
						if ( null != player.goPlayer )
							player.goPlayer.SetEvent( GOPlayer.eMOTION_STATE.RESET_STAND, 0.5f );
					}
				}
				else
				{
					foreach ( PlayerManager player in _listLeft )
					{
						if ( null != player.goPlayer )
							player.goPlayer.SetEvent( GOPlayer.eMOTION_STATE.RESET_STAND, 0.5f );
					}
				}
			}
			else if (iNotiType == 38)
			{
				// Throw In
				if (_ePlayMode == Defines.EFmtPlayMode.ShortThrowIn || _ePlayMode == Defines.EFmtPlayMode.ThrowIn ||
				   _ePlayMode == Defines.EFmtPlayMode.LongThrowIn || _ePlayMode == Defines.EFmtPlayMode.PenaltyKick)
				{
					// During throw-ins and penalty kicks, every player turns to the ball for 0.2.
					LookBall(0.2f);
				}
			}
		}
		// Only yellow, red and foul raise the popup, with the home texture for team 0 and the away
		// texture otherwise.
		switch (ftChangeType)
		{
		case E_FOUL_TYPE.YELLOW:
		case E_FOUL_TYPE.RED:
		case E_FOUL_TYPE.FOUL:
			{
				Texture2D	uniformTexture	= null;
				if (iUserId1 == 0){uniformTexture	= _tex2DUniformH;}
				else			  {uniformTexture	= _tex2DUniformA;}
				_evtFoul.SetVisible(ftChangeType, plKicker, uniformTexture);
			}
			break;
		}
	}
	
	/// <summary>
	/// Records the play mode. On the first PlayOn after a half is set up, it starts that half.
	/// </summary>
	public void Noti_PlayOn( int iPlayMode )
	{
		_ePlayMode					= (Defines.EFmtPlayMode)iPlayMode;
		switch ( (Defines.EFmtPlayMode)iPlayMode)
		{
		case Defines.EFmtPlayMode.PlayOn:
			if (_bBeforeHalf)		{
				if (_eState == eSTATE.FIRST_BEFORE)				_eState = eSTATE.FIRST_HALF;
				else if (_eState == eSTATE.HALF_BEFORE)			_eState	= eSTATE.SECOND_HALF;
				_bBeforeHalf		= false;
			}
			break;
		}
	}
	/// <summary>
	/// Returns whichever current keeper is closer to the ball; a tie goes to the left keeper.
	/// </summary>
	private GOPlayer GetNearGoalKeeper()
	{
		GOPlayer l	= FindPlayer(0,_iLeftListGK).goPlayer;
		GOPlayer r	= FindPlayer(1,_iRightListGK).goPlayer;
		
		Vector3 lv	= _scrBall.transform.position - l.transform.position;
		Vector3 rv	= _scrBall.transform.position - r.transform.position;
		
		float fm1	= lv.magnitude;
		float fm2	= rv.magnitude;
		
		if ( fm1 > fm2 )
		{
			return r;
		}
		return l;
	}

	/// <summary>
	/// Runs before Noti_PlayMode stores the new mode, so _ePlayMode still holds the previous one.
	/// Leaving a ceremony restores play speed, the follow camera and the crowd in 3D, and in either
	/// view turns players to the ball and re-enables the view toggle.
	/// </summary>
	private void PlayModeChange3D(int iPlayMode, int iVal1, int iVal2)
	{
		int iTeam	= -1;
		int iIdx	= -1;
		GOPlayer m_CheerPlayer = null;
		if (_ePlayMode == Defines.EFmtPlayMode.Celemony && (Defines.EFmtPlayMode)iPlayMode != Defines.EFmtPlayMode.Celemony)
		{
			if ( _b3DPlay && _ePlayMode == Defines.EFmtPlayMode.Celemony)
			{
				Time.timeScale		= fPlaySpeed * TIME_SCALE_PLAY;
				ceremoneyCam.StopCeremoney();
				ceremoneyCam.enabled = false;
				_cameraLook.enabled = true;
				_cameraLook.InitPos();
				StopCrowd();
				
				SetVisibleFireWork(false);
			}
			LookBall(0);
			_btn2D3D.SetEnable(true);
		}
		
		// GOPlayer.LastPlayer encodes team and slot. Values 1 to 18 mean the right list at slot
		// LastPlayer-1, and 19 and above the left list at LastPlayer-19; for example, 22 is left
		// slot 3. Zero or less means no one.
		if (GOPlayer.LastPlayer > 0)
		{
			if (GOPlayer.LastPlayer < 19)
			{
				iTeam					= 1;			// 우
				iIdx					= GOPlayer.LastPlayer-1;
			}
			else
			{
				iTeam					= 0;			// 좌
				iIdx					= GOPlayer.LastPlayer-19;
			}
			m_CheerPlayer				= FindPlayer(iTeam, iIdx).goPlayer;
		}
		
		switch ((Defines.EFmtPlayMode)iPlayMode)
		{
		case Defines.EFmtPlayMode.Celemony:
			{
				// 응원
				if (null != m_CheerPlayer)
				{
					// The ceremony animation and its speed run only in 3D while the AI has not
					// reported spent time. Either way, the view toggle is disabled while a last
					// player is known.
					if (_b3DPlay && false == _aiManager.IsSpentTime())
					{
						Time.timeScale	= fPlaySpeed * TIME_SCALE_CEREMONEY;
						m_CheerPlayer.Ceremony();
					}
					_btn2D3D.SetEnable(false);
				}
			}
			break;
		case Defines.EFmtPlayMode.GoalKick: // 골킥:
			{
				// Leaving a ceremony into a goal kick re-aims the follow camera at the ball.
				if ( _b3DPlay && _ePlayMode == Defines.EFmtPlayMode.Celemony)
				{
					_cameraLook.target = _scrBall.transform;
					ceremoneyCam.StopCeremoney();
					ceremoneyCam.enabled = false;
					_cameraLook.enabled = true;
					_cameraLook.InitPos();
				}
				LookBall(0);
				_btn2D3D.SetEnable(true);
			}
			break;

		case Defines.EFmtPlayMode.GK_Catch: // 골키퍼:
			{
				// A keeper catch happens only when some player was last on the ball. The shot
				// timer resets and the nearer keeper catches.
				if (null != m_CheerPlayer)
				{
					GOPlayer.tickShoot	= 0;
					m_CheerPlayer = GetNearGoalKeeper();
					if (null != m_CheerPlayer)
						m_CheerPlayer.GKCatch();
				}
			}
			break;
		
		case Defines.EFmtPlayMode.Goal: // 골:
			break;
		}
	}
	
	/// <summary>
	/// Collision and tackle fouls get paired animations on the offender and the fouled player;
	/// other kinds animate nothing. playerNum is the offender's slot in team iTeamNum, and
	/// oppPlayerNum is the fouled player's slot in the other team.
	/// </summary>
	private void Foul(int iTeamNum, int playerNum, int oppPlayerNum, Defines.eFOULKIND_TYPE foulKind)
	{
		GOPlayer foulOppPlayer		= FindPlayer(iTeamNum, playerNum).goPlayer;
		GOPlayer foulTargetPlayer	= FindPlayer(OppTeam(iTeamNum), oppPlayerNum).goPlayer;
		
		if ( Defines.eFOULKIND_TYPE.COLLISION == foulKind )
		{
			foulOppPlayer.SetActionEvent(GOPlayer.eMOTION_ACTION.FOUL, 0);
			foulTargetPlayer.SetActionEvent(GOPlayer.eMOTION_ACTION.GET_FOULED, 0);
		} else if ( Defines.eFOULKIND_TYPE.TACKLE == foulKind ) {
			foulOppPlayer.SetActionEvent(GOPlayer.eMOTION_ACTION.FOUL_SLIDING, 0);
			foulTargetPlayer.SetActionEvent(GOPlayer.eMOTION_ACTION.GET_FOULED_SLIDING, 0);
		}
	}
	
	/// <summary>
	/// Plays end poses: the winners celebrate with staggered delays and the losers take a losing
	/// pose, or everyone takes the draw pose. GetPlayerList already swaps by home or away, so in
	/// both branches listMy is the left list and listYour the right list, matching nScoreL and
	/// nScoreR.
	/// </summary>
	private void GameOver3D()
	{
		int iDelayIdx		= 0;
		List<PlayerManager> listMy = null;
		List<PlayerManager> listYour = null;
		if ( SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME )
		{
			listMy		= GetPlayerList(true);
			listYour	= GetPlayerList(false);
		}
		else
		{
			listMy		= GetPlayerList(false);
			listYour	= GetPlayerList(true);
		}
		
		if ( nScoreL > nScoreR )
		{
			foreach (PlayerManager data in listMy)
			{
				iDelayIdx++;
				// Winning poses alternate. An odd count gives WIN_POST01 plus 2 and an even one
				// WIN_POST01, with a delay of 0.1 times the count; for example, the fourth slot
				// waits 0.4 seconds. Slots without a GameObject still advance the count.
				if ( null != data.goPlayer )		data.goPlayer.SetActionEvent(GOPlayer.eMOTION_ACTION.WIN_POST01 + (iDelayIdx%2)*2, 0.1f * iDelayIdx);
			}
			foreach (PlayerManager data in listYour)
			{
				if ( null != data.goPlayer )	data.goPlayer.SetActionEvent(GOPlayer.eMOTION_ACTION.LOSE_POST, 0);
			}
		}
		else if ( nScoreR > nScoreL )
		{
			foreach (PlayerManager data in listMy)
			{
				if ( null != data.goPlayer )	data.goPlayer.SetActionEvent(GOPlayer.eMOTION_ACTION.LOSE_POST, 0);
			}
			foreach (PlayerManager data in listYour)
			{
				iDelayIdx++;
				if ( null != data.goPlayer )		data.goPlayer.SetActionEvent(GOPlayer.eMOTION_ACTION.WIN_POST01 + (iDelayIdx%2*2), 0.1f * iDelayIdx);
			}
		}
		else
		{
			foreach (PlayerManager data in listMy)
			{
				if ( null != data.goPlayer )		data.goPlayer.SetActionEvent(GOPlayer.eMOTION_ACTION.DRAW_POST, 0);
			}
			foreach (PlayerManager data in listYour)
			{
				if ( null != data.goPlayer )		data.goPlayer.SetActionEvent(GOPlayer.eMOTION_ACTION.DRAW_POST, 0);
			}
		}
	}
	
	/// <summary>
	/// Releases the ball and clears upper-body animations on all players; Noti_PlayMode calls it
	/// for the half-time display.
	/// </summary>
	private void ResetAttachBall()
	{
		_scrBall.Detach();
		List<PlayerManager> listMy		= null;
		List<PlayerManager> listYour	= null;
		if ( SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME )
		{
			listMy		= GetPlayerList(true);
			listYour	= GetPlayerList(false);
		}
		else
		{
			listMy		= GetPlayerList(false);
			listYour	= GetPlayerList(true);
		}
		
		foreach (PlayerManager data in listMy)
		{
			if ( null != data.goPlayer )		data.goPlayer.RemoveUpperAni();
		}
		foreach (PlayerManager data in listYour)
		{
			if ( null != data.goPlayer )		data.goPlayer.RemoveUpperAni();
		}
	}
	
	/// <summary>
	/// Handles play mode changes. It applies 3D effects first, then stores the new mode, then
	/// updates the phase, sound and UI. The broadcast explains the change in every case.
	/// </summary>
	public void Noti_PlayMode( float fTime, int iPlayMode, int iUserId1, int iUserId2, int iVal1, int iVal2, float fVal1, float fVal2, float fVal3, int iVal3, int iVal4, int iCheckTime )
	{
		PlayModeChange3D(iPlayMode, iVal1, iVal2);
		_ePlayMode					= (Defines.EFmtPlayMode)iPlayMode;
		switch ( (Defines.EFmtPlayMode)iPlayMode)
		{
		case Defines.EFmtPlayMode.PlayOn:
			// The first PlayOn after setup starts the half; the second half also resets the 3D
			// camera.
			if (_bBeforeHalf)		{
				if (_eState == eSTATE.FIRST_BEFORE)			{
					_eState		= eSTATE.FIRST_HALF;
					StopCrowd();
				} else if (_eState == eSTATE.HALF_BEFORE)	{
					_eState		= eSTATE.SECOND_HALF;
					if (_b3DPlay)
					{
						_cameraLook.InitPos();
					}
					StopCrowd();
				}
				_bBeforeHalf	= false;
			}
			break;
		case Defines.EFmtPlayMode.BeforeKickOff:
			// The kickoff event plays only before the first half, and three seconds later the view
			// and skip buttons appear.
			if (_eState == eSTATE.FIRST_BEFORE)
			{
				_evtKickoff.Play();
				Invoke("ViewBtnSkip", 3);
			}
			break;
		case Defines.EFmtPlayMode.Whistle:
			ASound.PlayWhistleShort();
			break;
		case Defines.EFmtPlayMode.Goal: // 골:
			_bCheckShoot				= false;
			Mode_Goal(_stMPlayerGoal);
			ASound.PlayWhistleTwice();
			ASound.PlayGoal(SoundEnd);
			break;
		case Defines.EFmtPlayMode.GoalKick:
			break;
		case Defines.EFmtPlayMode.Celemony:
			break;
		case Defines.EFmtPlayMode.Corners:
			ASound.PlayWhistleShort();
			break;
		case Defines.EFmtPlayMode.GK_Catch:
			break;
		case Defines.EFmtPlayMode.HalfTime_Disp:
			ResetAttachBall();
			ASound.PlayWhistleTwice();
			break;
		case Defines.EFmtPlayMode.HalfTime:
			// Half time waits for the next PlayOn to start SECOND_HALF.
			_eState					= eSTATE.HALF_BEFORE;
			_bBeforeHalf			= true;
			break;
		case Defines.EFmtPlayMode.IndirectFreeKick:
			break;
		case Defines.EFmtPlayMode.Card_Yellow: // 옐로우카드
		case Defines.EFmtPlayMode.Card_Red: // 레드카드
			ASound.PlayWhistleShort();
			break;
		case Defines.EFmtPlayMode.Card_Red_By_Yellow: // 두번째옐로우카드 퇴장.
			ASound.PlayWhistleShort();
			break;
		case Defines.EFmtPlayMode.Injury: // 부상:
			break;
		case Defines.EFmtPlayMode.Offside:
			ASound.PlayWhistleShort();
			break;
		case Defines.EFmtPlayMode.ChangePlayer:
			break;
		case Defines.EFmtPlayMode.GameOver:
			ASound.PlayWhistleThree();
			
			// Guarded so that repeated game over notices, or one arriving after State_Playing has
			// already set WALK_OUT, do not rerun the ending. Speed resets, the AI stops, 3D
			// players pose, and the result is requested two seconds later.
			if ( eSTATE.WALK_OUT != _eState )
			{
				fPlaySpeed = 1f;
				Time.timeScale = TIME_SCALE_NORMAL;
				
				_eState		= eSTATE.WALK_OUT;
				_aiManager.GameStop();
				if (_b3DPlay)
				{
					GameOver3D();
				}
				Invoke("OnRequestLeagueMatchResult", 2);
			}
			break;
		}
		
		_broadcast.SetExplainPlayModeChange(fTime, (Defines.EFmtPlayMode)iPlayMode);
	}
	
	/// <summary>
	/// Always shows the view toggle. The skip button appears only outside replays, and only for
	/// world tour, friendly ranking and world challenge.
	/// </summary>
	private void ViewBtnSkip()
	{
		_btn2D3D.gameObject.SetActive(true);
		if (Defines.E_MATCHTYPE.REPLAY != SMatch._stMatchInfo.eMatchType)
		{
			switch (SMatch._stMatchInfo.eGamesType)
			{
			case Defines.E_GAMESTYPE.WORLDTOUR:
			case Defines.E_GAMESTYPE.FRIENDLYRANKING:
			case Defines.E_GAMESTYPE.WORLDCHALLENGE:
				_btnSkip.gameObject.SetActive(true);
				_btnSkip.SetEnable(true);			
				break;
			}
		}
	}
	
	/// <summary>
	/// Requests the result except in test play. Reached by Invoke from Noti_PlayMode or as the
	/// tween completion callback in State_Playing.
	/// </summary>
	private void OnRequestLeagueMatchResult()
	{
		switch (SMatch._stMatchInfo.eMatchType)
		{
		case Defines.E_MATCHTYPE.TESTPLAY:			                            break;
		default:							SMatch._this.Request();		break;
		}
	}
	
	/// <summary>
	/// Team 0 maps to 1, and every other value maps to 0.
	/// </summary>
	public static int OppTeam(int teamNum)
	{
		int oppTeamNum;

		if(teamNum == 0)
			oppTeamNum = 1;
		else
			oppTeamNum = 0;

		return oppTeamNum;
	}

	/// <summary>
	/// Returns the signed angle, in degrees within (-180, 180], from the org-to-base direction to
	/// the org-to-target direction, with counter-clockwise positive. For org (0,0) and base (1,0),
	/// target (0,1) gives 90 and (0,-1) gives -90. base must differ from org, or the zero length
	/// gives non-finite values.
	/// </summary>
	public static float UT_GetAngle( float orgx, float orgy, float basex, float basey, float targetx, float targety )
	{
		float x = 0, y = 0;
		UT_Rotation3( orgx, orgy, 
					  basex, basey, 
					  targetx, targety, 
					  ref x, 
					  ref y );
		
		float fRadian = Mathf.Atan2( y, x );
		
        return UT_BoundAngleDegree( 57.2957796f * fRadian );
	}
	
	/// <summary>
	/// Dot product of (x, y) with the base vector, divided by the base length: the component along
	/// the base direction.
	/// </summary>
	private static float ROT_X(float _x,float _y,float _baseX,float _baseY,float _baseR) 
	{
		return ((_baseX * _x) + (_baseY * _y)) / _baseR;
	}

	/// <summary>
	/// 2D cross product of the base with (x, y), divided by the base length: the component
	/// perpendicular to the base, positive to its left.
	/// </summary>
	private static float ROT_Y(float _x,float _y,float _baseX,float _baseY,float _baseR) 
	{
		return ((_baseX * _y) - (_baseY * _x)) / _baseR;
	}
	
	/// <summary>
	/// Expresses target relative to org in a frame whose x axis points from org toward base, and
	/// writes the result to px and py. For example, org (1,1), base (1,3) and target (2,1) give x
	/// 1, y 0, plane (0,2) and R 2, so px is 0 and py is -1.
	/// </summary>
	private static void UT_Rotation3( float orgx, float orgy, 
						float basex, float basey,
						float targetx, float targety,
						ref float px, ref float py)
	{
		float x, y, plane_x, plane_y, rot_plane_x, rot_plane_y;
		
		x = targetx - orgx;
		y = targety - orgy;
		
		plane_x = basex - orgx;
		plane_y = basey - orgy;
		
		float R = Mathf.Sqrt((plane_x * plane_x) + (plane_y * plane_y));	
		
		rot_plane_x = ROT_X(x, y, plane_x, plane_y, R);
		rot_plane_y = ROT_Y(x, y, plane_x, plane_y, R);
		
		px = rot_plane_x;
		py = rot_plane_y;
	}

	/// <summary>
	/// Removes whole turns by truncating toward zero, then folds the result into (-180, 180]. For
	/// example, 370 gives 10, 190 gives -170, and -540 gives -180, which then becomes 180.
	/// </summary>
	public static float UT_BoundAngleDegree(float angleDegree)
	{
		angleDegree -= (int)(angleDegree / 360) * 360;

		if(angleDegree > 180)
			angleDegree -= 360;
		else if(angleDegree <= -180)
			angleDegree += 360;

		return angleDegree;
	}
	
	/// <summary>
	/// Removes whole turns toward zero but does not fold further, so the result keeps the input's
	/// sign and lies strictly between -2π and 2π. For example, 7 gives about 0.717 and -7 about
	/// -0.717.
	/// </summary>
	public static float UT_BoundAngleRadian(float _angleRadian)
	{
		 float angleRadian = _angleRadian - (int)(_angleRadian/(2 * Mathf.PI)) * (2 * Mathf.PI);

		return angleRadian;
	}

	/// <summary>
	/// Casts the returned byte straight to E_MATCH_RESULT, stores it for the match, and redraws the
	/// prediction button.
	/// </summary>
	public void ResponseSimpleToTo( int nGamesId, int nScheduleId, int nGamesType, byte byPredictedResult )
	{
		SMatch._stMatchInfo.ePredictedResult	= (Defines.E_MATCH_RESULT)byPredictedResult;
		ChangePredict();
	}
	
	/// <summary>
	/// Shows the prediction button. With no prediction yet, it stays clickable and shows only the
	/// title. Otherwise it becomes non-clickable, with a result background and result text, and its
	/// two text lines move to y 10 and -16. A missing text id leaves an empty string.
	/// </summary>
	private void ChangePredict()
	{
		_btnPredict.gameObject.SetActive(true);

		string strKeyTitle			= string.Empty;
		if ( StringData.dicGameText.ContainsKey(1024) )
			strKeyTitle				= StringData.dicGameText[1024].GetDesc();
		string strKeyResult			= string.Empty;
		
		switch (SMatch._stMatchInfo.ePredictedResult)
		{
		case Defines.E_MATCH_RESULT.NONE:
			_btnPredict.SetCollide(true);
			break;
		case Defines.E_MATCH_RESULT.WIN:
			_btnPredict.SetCollide(false);
			_btnPredict.SetImage("Images/Match/btn_bg1", string.Empty, string.Empty);
			if ( StringData.dicGameText.ContainsKey(1028) )
				strKeyResult			= StringData.dicGameText[1028].GetDesc();
			break;
		case Defines.E_MATCH_RESULT.DRAW:
			_btnPredict.SetCollide(false);
			_btnPredict.SetImage("Images/Match/btn_bg1", string.Empty, string.Empty);
			if ( StringData.dicGameText.ContainsKey(1029) )
				strKeyResult			= StringData.dicGameText[1029].GetDesc();
			break;
		case Defines.E_MATCH_RESULT.LOSE:
			_btnPredict.SetCollide(false);
			_btnPredict.SetImage("Images/Match/btn_bg1", string.Empty, string.Empty);
			if ( StringData.dicGameText.ContainsKey(1030) )
				strKeyResult			= StringData.dicGameText[1030].GetDesc();
			break;
		}
		
		T3DynamicFont dynFontTitle = _btnPredict.SetText("font", strKeyTitle);
		T3DynamicFont dynFontAnswer = _btnPredict.SetText("font2", strKeyResult);
		
		Defines.E_MATCH_RESULT	eCurrPredictResult		= SMatch._stMatchInfo.ePredictedResult;
		switch ( eCurrPredictResult )
		{
		case Defines.E_MATCH_RESULT.NONE:
			break;
		default:
			dynFontTitle.transform.localPosition		= new Vector3(dynFontTitle.transform.localPosition.x, 10, dynFontTitle.transform.localPosition.z);
			dynFontAnswer.transform.localPosition		= new Vector3(dynFontAnswer.transform.localPosition.x, -16, dynFontAnswer.transform.localPosition.z);
			break;
		}
	}
	/////////////////////////////////////////////////////////////////
	private void State_Introduction(eSTATE eState)
	{
		// INTRODUCTION1 runs for one frame, sends players out and starts the emblem fade.
		// INTRODUCTION2 waits 3.5 seconds, then moves on in 2D; in 3D it waits for StartGame to
		// change the phase. INTRODUCTION3 waits until the counter passes 2.5 seconds. In 3D the
		// counter is not reset, so INTRODUCTION3 can end at once.
		switch ( eState )
		{
		case eSTATE.INTRODUCTION1:
		
			for ( int i = 0; i < _listLeft.Count; ++i )
			{
				PlayerManager data		= _listLeft[i];
				if (false == data.bInField)			continue;
				if ( _b3DPlay )
				{
					// 3D players walk toward two columns at x -6 and 6, spaced 10 apart from z
					// -50. MoveTo also receives 4.0 and a per-slot value of 1+0.2*i, which is 3.0
					// for slot 10.
					data.goPlayer.MoveTo(new Vector3(-6f, 0, -50 + i*10), 4.0f, 1f+0.2f*i);
				}
				else
				{
					// 2D players start below the field at z -410 minus the slot number. They tween
					// over 2 seconds, staggered 0.2 seconds per slot, to z 200-43*i with a random
					// extra x of 0 to 19; for example, slot 10 ends at z -230.
					_vec3Temp.Set(-28, 0, (-410)-i*1);
					data.goPlayer.transform.localPosition			= _vec3Temp;

					int	iTargetZ		= 200-i*43;
					int iRandom			= UnityEngine.Random.Range(0, 20);
					iTween.MoveTo(data.goPlayer.gameObject, iTween.Hash("x", -(28+iRandom), "z", iTargetZ, "islocal", true, "time", 2.0f, "delay", (i+1)*0.2f));
				}
			}
			for ( int i = 0; i < _listRight.Count; ++i )
			{
				PlayerManager data		= _listRight[i];
				if (false == data.bInField)			continue;
				if ( _b3DPlay )
				{
					data.goPlayer.MoveTo(new Vector3(6f, 0, -50 + i*10), 4.0f, 1f+0.2f*i);
				}
				else
				{
					_vec3Temp.Set(+28, 0, (-410)-i*1);
					data.goPlayer.transform.localPosition			= _vec3Temp;

					int	iTargetZ		= 200-i*43;
					int iRandom			= UnityEngine.Random.Range(0, 20);
					iTween.MoveTo(data.goPlayer.gameObject, iTween.Hash("x", 28+iRandom, "z", iTargetZ, "islocal", true, "time", 2.0f, "delay", (i+1)*0.2f));
				}
			}
			_vec3Temp.Set(0, 1.5f, 0);
			_scrBall.gameObject.transform.localPosition	= _vec3Temp;
			
			if (_b3DPlay)
			{
				// The ground emblems take the score board's emblem textures before the fade
				// starts.
				_goBG3D.objChild[EMBLEM_LEFT].renderer.material.mainTexture		= _scoreBoard._btnEmblemL.sprite.renderer.material.mainTexture;
				_goBG3D.objChild[EMBLEM_RIGHT].renderer.material.mainTexture	= _scoreBoard._btnEmblemR.sprite.renderer.material.mainTexture;
				fStartEmblem	= tickNow + 0.001f;
			}
			
			_eState = eSTATE.INTRODUCTION2;
			break;
		case eSTATE.INTRODUCTION2:
			{
				_fTimeIntroduction = _fTimeIntroduction + Time.deltaTime;

				if ( 3.5f < _fTimeIntroduction )
				{
					if ( _b3DPlay )
					{
						return;
					}
					_fTimeIntroduction	= 0f;
					_eState				= eSTATE.INTRODUCTION3;
				}
			}
			break;
		case eSTATE.INTRODUCTION3:
			_fTimeIntroduction = _fTimeIntroduction + Time.deltaTime;
			if ( 2.5f < _fTimeIntroduction )
			{
				// 게임스타트.
				_eState = eSTATE.FIRST_BEFORE;
				_bBeforeHalf = true;
				
				// Replays and test play get the speed control, and their fireworks are hidden.
				if ( SMatch._stMatchInfo.eMatchType == Defines.E_MATCHTYPE.REPLAY || SMatch._stMatchInfo.eMatchType == Defines.E_MATCHTYPE.TESTPLAY)
				{
					ControlSpeed.InstantiatePrefab(gameObject);
				   
					SetVisibleFireWork( false );
				}
				
				ASound.PlayWhistleLong();

				UiIn();
				
				Time.timeScale		= fPlaySpeed * TIME_SCALE_PLAY;
			}
			break;
		}
	}	
	private void State_Playing(eSTATE eState)
	{
		// Runs every frame during both halves and their lead-ins. It shows the view toggle and
		// updates the AI, every player slot and the ball, then the match clock.
		if (_btn2D3D.gameObject.activeSelf == false)		_btn2D3D.gameObject.SetActive(true);
		_aiManager.Update();
		for ( int i = 0; i < _listLeft.Count; ++i )
		{
			_listLeft[i].UpdateTime();
		}
		for ( int i = 0; i < _listRight.Count; ++i )
		{
			_listRight[i].UpdateTime();
		}
		_scrBall.UpdateTime();
		switch ( eState )
		{
		case eSTATE.HALF_BEFORE:
			{
				_scoreBoard.SetAddTime(false, 0);
			}
			break;
		case eSTATE.FIRST_HALF:
		case eSTATE.SECOND_HALF:
			int iResultMin		= FcmCallback.GetMin();
			int iResultSec		= FcmCallback.GetSec();
			int iResultAddTime	= 0;
			bool bAddTime		= false;
			switch ( _eState )
			{
			case eSTATE.FIRST_HALF:
				// From minute 43 of the first half, the added time _iDisp1 / 6 (integer division,
				// so 20 gives 3) is shown during the first 10 seconds of minute 43. The clock then
				// holds at 45:00. The second half does the same at 88 and 90.
				if (43 <= iResultMin)
				{
					bAddTime	= true;
					iResultAddTime	= _aiManager._iDisp1 / 6;
					if (iResultMin == 43 && 10 >iResultSec)
					{
						_scoreBoard.SetAddTime(true, iResultAddTime);	
					}
					if (45 <= iResultMin)
					{
						iResultMin		= 45;
						iResultSec		= 0;
					}
				}
				break;
			case eSTATE.SECOND_HALF:
				if (88 <= iResultMin)
				{
					bAddTime	= true;
					iResultAddTime	= _aiManager._iDisp2 / 6;
					if (iResultMin == 88 && 10 >iResultSec) {
						_scoreBoard.SetAddTime(true, iResultAddTime);	
					}
					
					if (90 <= iResultMin) {
						iResultMin		= 90;
						iResultSec		= 0;
					}
				}
				break;
			}
			if (bAddTime) {
				_scoreBoard.SetTime(iResultMin, iResultSec);
			} else {
				_scoreBoard.SetTime(iResultMin, iResultSec);
			}
			
			// When the AI reports the end, the flag is consumed and the phase moves to WALK_OUT. A
			// 3-second tween of this object then requests the result on completion.
			if ( _aiManager._bGameOver )
			{
				_aiManager._bGameOver	= false;
				_eState					= eSTATE.WALK_OUT;
				ButtonSettingOut();
				iTween.MoveTo(gameObject, iTween.Hash("x", 0.0f, "time", 3.0f, "onupdatetarget", gameObject, "oncomplete", "OnRequestLeagueMatchResult"));
			}
			break;
		}
	}
	
	/// <summary>
	/// In 3D nothing happens and the phase stays WALK_OUT, since GameOver3D handles the ending. In
	/// 2D, each on-field player walks to (0, -280) at 10 units per second, so from (0, 200) the 480
	/// units take 48 seconds. The phase then moves to GAMEOVER, so this runs once.
	/// </summary>
	private void State_WalkOut(eSTATE eState)
	{
		if (true == _b3DPlay)			return;
		
		_vec3Temp.Set(0, 0, -280f);
		for ( int i = 0; i < _listLeft.Count; ++i )
		{
			PlayerManager data		= _listLeft[i];
			if (false == data.bInField)			continue;
			
			float fLength			= Mathf.Abs(Vector3.Distance(data.goPlayer.gameObject.transform.localPosition, _vec3Temp))/10f;
			iTween.MoveTo(data.goPlayer.gameObject, iTween.Hash("x", 0, "z", -280, "islocal", true, "time", fLength));
		}
		for ( int i = 0; i < _listRight.Count; ++i )
		{
			PlayerManager data		= _listRight[i];
			if (false == data.bInField)			continue;
			
			float fLength			= Mathf.Abs(Vector3.Distance(data.goPlayer.gameObject.transform.localPosition, _vec3Temp))/10f;
			iTween.MoveTo(data.goPlayer.gameObject, iTween.Hash("x", 0, "z", -280, "islocal", true, "time", fLength));
		}
		_eState		= eSTATE.GAMEOVER;
	}
	
	/// <summary>
	/// Final phase: nothing updates here, and Update also stops refreshing the match stats.
	/// </summary>
	private void State_GameOver(eSTATE eState)
	{
		
	}
}
