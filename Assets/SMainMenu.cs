/*
 * Runs the main menu shell. It keeps a history stack of scenes, a stack of sub-scenes opened over
 * a parent scene, a popup list and an optional back callback. BackScene consumes these in a fixed
 * order: popups first, then the back callback, then sub-scenes, then the scene history, which
 * always falls back to SHome. ChangeScene pushes history and loads levels or prefabs, and it also
 * drops all sub-scenes and the back callback. The class also animates the bottom menu and option
 * buttons, pulses the schedule reward badge and shows timed event banners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DynamicData;

public class SMainMenu : PopupScene
{
	/// <summary>
	/// Minimum gap in seconds between two openings of a terms page, measured on
	/// realtimeSinceStartup.
	/// </summary>
	private const float	TIME_PREVENT_TOUCH	= 2.0f;
	/// <summary>
	/// Assigned in Awake, so other objects reach the menu through this static reference.
	/// </summary>
	public static SMainMenu	_this;
	public GameObject				_goButtonBack;
	public GameObject				_goButtonMenu;
	public MainMenuStatusBar		_scrStatusBar;
	public exSprite					_sprScheduleReward;
	public List<T3DynamicFont>		_listBottomFont;
	public T3DynamicFont			_dfontBack;

	// Scene
	public List<STScene>			_listScene;

	// SubScene
	private List<STSubScene>		_listSubScene;

	// Popup
	private List<T3Popup>			_listPopup;

	// 저장 된 Scene
	private	List<STSaveScene>		_listSaveScene;

	/// <summary>
	/// Slot i of this list shows the event entry stored under key i in SharedData._dicEventDisplay.
	/// </summary>
	public List<exSprite>			_listEventDisplay;

	private GameObject				_goMainMenuHelper;
	public GameObject				_goNextTuto;

	/// <summary>
	/// Time of the last accepted terms touch. Starting at 0, a touch in the first two seconds after
	/// startup is ignored.
	/// </summary>
	private float					_fPreventTouch;

	public delegate bool BackAction();
	/// <summary>
	/// Runs in BackScene when no popup is open. It stays installed while it returns false and is
	/// cleared once it returns true. ChangeScene and ChangeSceneHome also clear it.
	/// </summary>
	private BackAction				_backAction;

	/// <summary>
	/// When set, Update pulses the schedule reward badge using _fTimeTick (time inside the current
	/// half second) and _iBadgeType (phase 0 to 3).
	/// </summary>
	private bool					_bScheduleBadge;
	private float					_fTimeTick;
	private float					_fTimeTickShopEvent;
	private int						_iBadgeType;

	public GameObject				_goOption;
	public List<T3BaseButton>		_listOptionButton;

	/// <summary>
	/// One opened sub-scene. Popping it calls OnPreDestroy on goSub, reactivates goParent and calls
	/// its BackStart.
	/// </summary>
	public class STSubScene
	{
		public GameObject	 	goParent;
		public GameObject		goSub;
	}

	/// <summary>
	/// One history entry. bPrefab decides whether going back must destroy the scene's object by
	/// name.
	/// </summary>
	public class STScene
	{
		public string			name;
		public bool				bPrefab;

		public STScene( string strName, bool bPrefab )
		{
			if( true == bPrefab )
			{
				// Prefab scenes are stored by their last path segment, so "a/b/SName" becomes
				// "SName". A path without '/' gives -1 + 1 = 0 and keeps the whole string.
				int iPos	= strName.LastIndexOf( "/" );
				name		= strName.Substring( iPos + 1 );
			}
			else
			{
				name	= strName;
			}
			this.bPrefab	= bPrefab;
		}
	}

	/// <summary>
	/// Names only, so RestoreScene can match a saved sub-scene after the objects are gone.
	/// </summary>
	public class STSaveScene
	{
		public string strParent;
		public string strSub;	
	}

	//-------------------------------------------------------------------------------------
	public override void	OnDestroy()
	{
		base.OnDestroy();

		if( null != _goMainMenuHelper )
		{
			Destroy( _goMainMenuHelper );
			_goMainMenuHelper	= null;
		}
	}

	public override void	Awake()
	{
		base.Awake();
		// The lists must exist before Init, ChangeScene or any Add call.
		_this					= this;

		_listScene				= new List<STScene>();

		_listSubScene			= new List<STSubScene>();
		_listPopup				= new List<T3Popup>();
		_listSaveScene			= new List<STSaveScene>();
	}

	public void		ResetString()
	{
		// Assumes _listBottomFont has at least nine labels in this fixed order.
		AMiscGame.SetGameText( _listBottomFont[0], (int)Defines.Localize.StringId.STRING_HOME );
		AMiscGame.SetGameText( _listBottomFont[1], (int)Defines.Localize.StringId.STRING_SQUAD );
		AMiscGame.SetGameText( _listBottomFont[2], (int)Defines.Localize.StringId.STRING_SCHEDULE );
		AMiscGame.SetGameText( _listBottomFont[3], (int)Defines.Localize.StringId.STRING_LEAGUE );
		AMiscGame.SetGameText( _listBottomFont[4], (int)Defines.Localize.StringId.STRING_SHOP);
		AMiscGame.SetGameText( _listBottomFont[5], (int)Defines.Localize.StringId.STRING_CLUB_INFO );
		AMiscGame.SetGameText( _listBottomFont[6], (int)Defines.Localize.StringId.STRING_SETTINGS );
		AMiscGame.SetGameText( _listBottomFont[7], (int)Defines.Localize.StringId.STRING_TERMS );
		AMiscGame.SetGameText( _listBottomFont[8], (int)Defines.Localize.StringId.STRING_CORP_RULE );

		AMiscGame.SetGameText( _dfontBack, (int)Defines.Localize.StringId.STRING_BACK );
	}

	//-------------------------------------------------------------------------------------
	public override void	Start()
	{
		base.Start();

		// Adds the scene's "Fore Camera" to the root object's T3ButtonManager.
		SRoot._this.GetComponent<T3ButtonManager>().AddCamera( GameObject.Find("Fore Camera").GetComponent<Camera>() );

		ResetString();

		_goNextTuto.SetActive( false );

		_scrStatusBar.SetVisibleHelp( false );
	}

	//-------------------------------------------------------------------------------------
	public void		Init()
	{
		// Home 화면 임시로 활성화
		_listScene.Clear();
		// History becomes a single non-prefab SHome entry, so BackScene has a base to fall back
		// to.
		STScene stScene		= new STScene( "SHome", false );
		_listScene.Add( stScene );
	}

	//-------------------------------------------------------------------------------------
	public override void	OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		// Touches are dropped while a loading screen runs, so no scene change starts during a
		// load.
		if( T3Loading.IsRun() )
		{
			return;
		}

		switch( button.iTag )
		{
		// The on-screen back button goes through the same BackScene path as any other back
		// request.
		case 8000 :
			if( SWChallenge._this != null )
				SWChallenge._this.InitHiddenTeam();
			BackScene( true );
			break;

		case 8601 :	// 포지션 설정
			ChangeScene( "SCard" );
			break;

		case 8602 :	// 선수 관리
			ChangeScene( "SSquad" );
			break;

		case 8603 :	// 스케쥴
			ChangeScene( "SSchedule" );
			SSchedule.SetSortType( (int)SSchedule.STChkIdx.eGameType, -1 );
			SSchedule.SetDayOfSeason( SharedData.stTeamInfo.iDayOfSeason );
			break;

		case 8604 :	// 리그
			ChangeScene( "SLeague" );
			break;

		case 8605 :	// 상점
			// Starts a currency request on the home scene before the shop level loads.
			SHome._this.RequestProductCurrency();
			ChangeScene( "SShop" );
			break;

		case 8606 :	// 팀 정보
			ChangeScene( "SClubInfo" );
			break;

		case 8607 :	// 설정
			ChangeScene( "SSetting" );
			break;

		case 8608 :
			ChangeScene( "STrade");
			break;

		case 8609 :
			ChangeScene( "SWChallenge" );
			break;

		case 8700 :
			// The same button opens help when none exists and otherwise goes back inside help.
			if( null == Help._this )
			{
				Help.InstantiatePrefab( SRoot._this.gameObject );
			}
			else
			{
				Help._this.Back();
			}
			break;

		case 6901 : // 개인정보 수집 및 이용방침
			// Example: an opening at 10.0 s blocks a touch at 11.5 s (gap 1.5), while a touch at
			// 12.1 s opens the page and becomes the new mark. Both terms buttons share this mark.
			if( TIME_PREVENT_TOUCH < Mathf.Abs( Time.realtimeSinceStartup - _fPreventTouch ) )
			{
				_fPreventTouch	= Time.realtimeSinceStartup;

				int WEBPAGE_TERMS1 = 638;
				
				// An empty string is passed when the text table has no entry for this id.
				string null_fix_4 = string.Empty;
				if ( DynamicData.StringData.dicGameText.ContainsKey(WEBPAGE_TERMS1) )
				{
					null_fix_4 = DynamicData.StringData.dicGameText [WEBPAGE_TERMS1].GetDesc ();
				}
				T3LinePlugin.ShowBoardWithTermId( "terms", "LGFCMM_sikin", null_fix_4 );
			}
			break;
		case 6902 : // E-Biz 이용약관
			if( TIME_PREVENT_TOUCH < Mathf.Abs( Time.realtimeSinceStartup - _fPreventTouch ) )
			{
				_fPreventTouch	= Time.realtimeSinceStartup;
				
				int WEBPAGE_TERMS2 = 637;

				string null_fix_5 = string.Empty;
				if ( DynamicData.StringData.dicGameText.ContainsKey(WEBPAGE_TERMS2) )
				{
					null_fix_5 = DynamicData.StringData.dicGameText [WEBPAGE_TERMS2].GetDesc ();
				}

				T3LinePlugin.ShowBoardWithTermId( "terms", "LGAPP_ebiz_rules", null_fix_5 );
			}
			break;
		case 9500 :
			STutorial.IsRunAndNext();
			break;
		}
	}

	//-------------------------------------------------------------------------------------
	public void ClearLastScene()
	{
		// Only drops the top history entry. No level is loaded, and an empty list is left alone.
		if( 0 < _listScene.Count )
		{
			_listScene.RemoveAt( _listScene.Count - 1 );
		}
	}

	//-------------------------------------------------------------------------------------
	public void	ClearLastSubScene()
	{
		if( 0 < _listSubScene.Count )
		{
			_listSubScene.RemoveAt( _listSubScene.Count - 1 );
		}
	}

	//-------------------------------------------------------------------------------------
	public void ClerAllScene()
	{
		// Unlike ClearAllSubScene, this forgets the sub-scenes without destroying their objects or
		// reactivating their parents.
		_listSubScene.Clear();
		_listScene.Clear();
	}

	//-------------------------------------------------------------------------------------
	public void	AddPopup( T3Popup popup )
	{
		_listPopup.Add( popup );
	}

	//-------------------------------------------------------------------------------------
	public void	ClearPopup()
	{
		// Destroys every non-null popup object at once, then empties the list, so BackScene finds
		// no popup afterwards.
		for( int i = 0; i < _listPopup.Count; ++i )
		{
			if( null != _listPopup[i] )
			{
				DestroyImmediate( _listPopup[i].gameObject );
			}
		}
		_listPopup.Clear();
	}

	//-------------------------------------------------------------------------------------
	public void ChangeSceneHome()
	{
		// Both stacks are emptied before ChangeScene, so SHome becomes the only history entry and
		// no sub-scene survives.
		_backAction	= null;
		_listSubScene.Clear();
		_listScene.Clear();
		ChangeScene( "SHome" );

		// ChangeScene only lowers the bottom menu for other scenes, so it is raised here.
		BottomMenuUp();

		// Status Bar
		_scrStatusBar.TweenDown( 0.0f, 0.3f );
	}

	//-------------------------------------------------------------------------------------
	public void ChangeScene( string strSceneName, bool bBackScene = false, bool bPrefab = false, object[] objParam = null )
	{
		// Every call shows progress, destroys all sub-scenes and drops the back callback, even
		// when the target scene is already open.
		AMisc.Progress(true,true);

		ClearAllSubScene();

		_backAction	= null;	// 백하고 관련 기능은 여기다 넣지 말고 각자 OnBack 이나 다른 곳에서 처리하기로.

		// 같은 씬으로는 이동 불가능 하게
		if( null == GameObject.Find( "SRoot/" + strSceneName ) )
		{
			// Reached only when no object with this name exists under SRoot. Otherwise nothing is
			// loaded or pushed, but the toast hide and the home fallback below still run.
			STScene stScene = new STScene( strSceneName, bPrefab );

			// With bBackScene true nothing is pushed or loaded, and only the bottom menu is
			// lowered.
			bool bLoadLevel	= false;
			if( false == bBackScene )
			{
				if( 0 == stScene.name.CompareTo( "SHome" ) )
				{
					// Going home clears the history first, so SHome always becomes the sole entry.
					_listScene.Clear();
				}

				if( 1 <= _listScene.Count )
				{
					int			iIdx	= _listScene.Count - 1;
					STScene		stLastScene	= _listScene[iIdx];

					// A scene equal to the top is loaded again without a duplicate push. [SHome,
					// SShop] with "SShop" keeps the stack and reloads the shop.
					if( 0 != stLastScene.name.CompareTo(stScene.name) )
					{
						_listScene.Add( stScene );
						bLoadLevel	= true;
					}
					else
					{
						// a to a
						bLoadLevel	=  true;
					}
				}
				else
				{
					_listScene.Add( stScene );
					bLoadLevel	= true;
				}
			}

			if( true == bLoadLevel )
			{
				// Scene Changing
				if( bPrefab )
				{
					// 씬 제거
					AMisc.LoadLevelRemoveCurrentScene( stScene.name );

					GameObject goPrefab = (GameObject)Resources.Load( strSceneName );
					GameObject goInstance = (GameObject)Instantiate( goPrefab );

					GameScene cScene = goInstance.GetComponent<GameScene>();
					// Parameters are handed over before the instance runs its own Start.
					cScene.SetPreStartParams( objParam );
				}
				else
				{
					AMisc.LoadLevelChange( stScene.name, false, false );
				}
			}

			// Every scene other than SHome hides the bottom menu.
			if( 0 != stScene.name.CompareTo( "SHome" ) )
			{
				BottomMenuDown();
			}
		}
        BaseScene.ToastHide();
        // home 없을 시에는 home push
        if ( 0 >= _listScene.Count )
        {
            // Keeps at least one history entry, so BackScene always has home to fall back to.
            _listScene.Add(new STScene("SHome", bPrefab));
        }
	}

	//-------------------------------------------------------------------------------------
	public bool BackScene( bool bCheckLoading = true, bool bHardBackButton = false )
	{
		// While loading, true reports the back request as handled without acting. Callers can skip
		// the check with bCheckLoading false.
		if( true == T3Loading.IsRun() && bCheckLoading == true )
		{
			return true;
		}

		// Popups destroyed elsewhere compare equal to null and are pruned before the top one is
		// chosen.
		for( int i = 0; i < _listPopup.Count; ++i )
		{
			if( _listPopup[i] == null )
				_listPopup.Remove( _listPopup[i] );
		}

		if( 0 != _listPopup.Count )
		{
			Debug.Log( "_ListPopup Count = " + _listPopup.Count );
			int iPopupIdx		= _listPopup.Count - 1;
			T3Popup	popup		= _listPopup[iPopupIdx];

			// A popup can refuse the hardware back key but still allow the on-screen back. True is
			// returned so the request goes no further.
			if( true == bHardBackButton  &&
				false == popup._bAbleHardBackButton )
			{
				return true;	// 하드웨어 백버튼은 막음. 그런데 씬은 막음
			}

			if( false == popup._bAbleBackScene )
			{
				return true;	// 씬 못 바꾸면 막음
			}

			// Only the top popup is closed per back request, and it leaves the list here.
			popup.Back();

			_listPopup.RemoveAt( iPopupIdx );
			return true;
		}
		else if( null != _backAction )
		{
			// Always reports handled. A false result keeps the callback for the next back press.
			if( true == _backAction() )
			{
				_backAction	= null;
			}
			return true;
		}
		else if( 0 != _listSubScene.Count )
		{
			// Sub-scenes pop in last-in, first-out order. The parent is reactivated before
			// BackStart, so it runs on an active object.
			int				iIdx			= _listSubScene.Count - 1;
			STSubScene		stSubInfo		= _listSubScene[iIdx];

			if( null != stSubInfo.goSub )
			{
				stSubInfo.goSub.GetComponent<BaseScene>().OnPreDestroy( stSubInfo.goParent );
			}

			if( false == stSubInfo.goParent.activeInHierarchy )
			{
				stSubInfo.goParent.SetActive( true );
			}
			stSubInfo.goParent.GetComponent<BaseScene>().BackStart();

			_listSubScene.RemoveAt( iIdx );

			return true;
		}
		else
		{
			// 이미지 로딩이 안완료되었을 때는 씬 이동 안함
			if( false == AMisc._syncScene.isDone )
			{
				// False reports the back request as unhandled while the previous async scene load
				// is still running.
				return false;
			}

			int			iIdx	= _listScene.Count - 1;
			// iIdx above 0 needs at least two entries. With only [SHome], false is returned and
			// nothing changes.
			if( 0 < iIdx )
			{
				STScene		stLastScene	= _listScene[iIdx];

				// Prefab scenes live as objects rather than levels, so they are destroyed by their
				// short name.
				if( true == stLastScene.bPrefab )
				{
					DestroyImmediate( GameObject.Find( stLastScene.name ) );
				}

				_listScene.Remove( stLastScene );

				// [SHome, SSquad, SCard] pops SCard and loads SSquad. [SHome, SShop] pops to a
				// single entry, so the history is reset to SHome and the home menu and status bar
				// return.
				if( 1 < _listScene.Count )
				{
					if ( stLastScene.name == "SMatch" )
					{
						// Leaving a ranking or world tour match goes to SLeague, or to SHome
						// during the tutorial, instead of the entry below in the history. The
						// stack itself is not changed here.
						if( SMatch._stMatchInfo.eGamesType == Defines.E_GAMESTYPE.FRIENDLYRANKING ||
							SMatch._stMatchInfo.eGamesType == Defines.E_GAMESTYPE.WORLDTOUR)
						{
							if(STutorial.IsRun())
							{
								AMisc.Progress(true,true);
								AMisc.LoadLevelChange( "SHome", false, false );
							}
							else
							{
								AMisc.Progress(true,true);
								AMisc.LoadLevelChange( "SLeague", false, false );
							}
						}
						else
						{
							iIdx		= _listScene.Count - 1;
							stLastScene	= _listScene[iIdx];
							
							AMisc.LoadLevelChange( stLastScene.name, false, false );
						}
					} 
					else 
					{
						iIdx		= _listScene.Count - 1;
						stLastScene	= _listScene[iIdx];

						AMisc.LoadLevelChange( stLastScene.name, false, false );
					}
				}
				else
				{
					_listScene.Clear();
					_listScene.Add( new STScene( "SHome", false ) );
					AMisc.LoadLevelChange( "SHome", false, false );

					BottomMenuUp();

					// Status Bar
					_scrStatusBar.TweenDown( 0.0f, 0.3f );
				}
			}
			else
			{
				return false;
			}
			return true;
		}
	}

	//-------------------------------------------------------------------------------------
	public BackAction GetBackAction()
	{
		return _backAction;
	}

	//-------------------------------------------------------------------------------------
	public void	SetBackAction( BackAction backAction )
	{
		_backAction	= backAction;
		// Setting a callback also empties the popup list without destroying the popups, so
		// BackScene reaches the callback first.
		_listPopup.Clear();
	}

	//-------------------------------------------------------------------------------------
	public void	ClearAllSubScene()
	{
		// The count is captured first and index 0 is removed each pass, so entries are torn down
		// oldest first: each parent is reactivated and each sub object destroyed at once.
		int	iSubSceneCnt	= _listSubScene.Count;
		for( int i = 0 ; i < iSubSceneCnt ; i++ )
		{
			STSubScene	stSubInfo	= _listSubScene[0];

			if( null != stSubInfo.goParent &&
				false == stSubInfo.goParent.activeInHierarchy )
			{
				stSubInfo.goParent.SetActive( true );
			}

			if( null != stSubInfo.goSub )
			{
				DestroyImmediate( stSubInfo.goSub );
			}
			_listSubScene.RemoveAt(0);
		}
	}

	//-------------------------------------------------------------------------------------
	public BaseScene	AddSubScene( GameObject goParent, string strPfPath , params object[] objParam)
	{
		// Loads the prefab by resource path, then uses the GameObject overload.
		GameObject	goPrefab	= (GameObject)Resources.Load( strPfPath );

		return AddSubScene( goParent, goPrefab, objParam );
	}

	//-------------------------------------------------------------------------------------
	public void SetSubScene(GameObject goParent, GameObject goPrefab , object[] objParam = null)
	{
		// Records the given object as the sub-scene without instantiating or parenting it.
		STSubScene	stSubInfo	= new STSubScene();
		stSubInfo.goParent		= goParent;
		stSubInfo.goSub			= goPrefab;
		_listSubScene.Add( stSubInfo );
	}

	public BaseScene AddSubScene( GameObject goParent, GameObject goPrefab , object[] objParam = null)
	{
		// The new instance gets its parameters before it is parented and pushed. A null objParam
		// skips SetPreStartParams.
		GameObject	goInstance	= (GameObject)Instantiate( goPrefab );
		BaseScene	baseInstance	= goInstance.GetComponent<BaseScene>();
		if( objParam != null )
		{
			baseInstance.SetPreStartParams( objParam);
		}

		T3BaseObject.SetParent( goInstance, goParent );

		STSubScene	stSubInfo	= new STSubScene();
		stSubInfo.goParent		= goParent;
		stSubInfo.goSub			= goInstance;
		_listSubScene.Add( stSubInfo );

		return baseInstance;
	}

	//-------------------------------------------------------------------------------------
	public void	AddSubSceneForList( GameObject goParent, GameObject go )
	{
		// Registers an existing object as a sub-scene, so BackScene and ClearAllSubScene treat it
		// like an instantiated one.
		STSubScene	stSubInfo	= new STSubScene();
		stSubInfo.goParent		= goParent;
		stSubInfo.goSub			= go;
		_listSubScene.Add( stSubInfo );
	}

	//-------------------------------------------------------------------------------------
	public void	SaveCurrentScene()
	{
		// Appends the parent and sub names of every open sub-scene. Earlier saves are not cleared
		// here, and a null parent or sub would throw.
		for( int i = 0 ; i < _listSubScene.Count ; i++ )
		{
			STSubScene	stSubInfo	= _listSubScene[i];

			STSaveScene	stSave		= new STSaveScene();
			stSave.strParent		= stSubInfo.goParent.name;
			stSave.strSub			= stSubInfo.goSub.name;

			_listSaveScene.Add( stSave );
		}
	}

	//-------------------------------------------------------------------------------------
	public void		RestoreScene()
	{
		StartCoroutine( IRestoreScene() );
	}

	//-------------------------------------------------------------------------------------
	private IEnumerator	IRestoreScene()
	{
		// Waits until loading ends, then checks only the first saved entry. Only the SHome
		// messages sub-scene is reopened, by replaying a touch on SHome's second option button.
		// All saved entries are then discarded.
		if( 0 < _listSaveScene.Count )
		{
			while( T3Loading.IsRun() )
			{
				yield return new WaitForEndOfFrame();
			}

			STSaveScene		stSave	= _listSaveScene[0];

			if( 0 == stSave.strParent.CompareTo( "SHome" ) && 0 == stSave.strSub.CompareTo( "HomeMessages" ) )
			{
				T3BaseButton	button	= SHome._this._listOption[1];
				SHome._this.OnTouchUp( button, 0, Vector2.zero );
			}

			_listSaveScene.RemoveRange( 0, _listSaveScene.Count );
		}
		yield return null;
	}

	//-------------------------------------------------------------------------------------
	public void		BottomMenuUp( float fDelay = 0.2f )
	{
		// Running tweens are stopped first so the new slide does not fight a previous one.
		if( iTween.IsPlaying( _goButtonBack ) )
		{
			iTween.Stop( _goButtonBack );
		}

		if( iTween.IsPlaying( _goButtonMenu ) )
		{
			iTween.Stop( _goButtonMenu );
		}

		SetLineOption( false );

		GameObject goSchedule = GameObject.Find( "btnSchedule/Reward" );
		if( goSchedule )
		{
			AMisc.SetVisible( goSchedule.name, true );
		}

		// The back button slides to x -600, and the menu rises to y -265 0.1 seconds later.
		iTween.MoveTo( _goButtonBack, iTween.Hash(	"x", -600.0f,
													"islocal", true,
													"easeType", iTween.EaseType.easeOutQuart,
													"delay", fDelay,
													"time", 0.2f ) );
		iTween.MoveTo( _goButtonMenu, iTween.Hash(	"y", -265.0f,
													"islocal", true,
													"easeType", iTween.EaseType.easeOutQuart,
													"delay", fDelay + 0.1f,
													"time", 0.2f ) );
	}

	//-------------------------------------------------------------------------------------
	public void		BottomMenuDown()
	{
		if( iTween.IsPlaying( _goButtonBack ) )
		{
			iTween.Stop( _goButtonBack );
		}

		if( iTween.IsPlaying( _goButtonMenu ) )
		{
			iTween.Stop( _goButtonMenu );
		}

		SetLineOption( false );

		GameObject goSchedule = GameObject.Find( "btnSchedule/Reward" );
		if( goSchedule )
		{
			AMisc.SetVisible( goSchedule.name, false );
		}

		// Snaps both parts to their lowered positions (x -477, y -390) without a tween.
		_goButtonBack.transform.localPosition = new Vector3( -477.0f, _goButtonBack.transform.localPosition.y, _goButtonBack.transform.localPosition.z );
		_goButtonMenu.transform.localPosition = new Vector3( _goButtonMenu.transform.localPosition.x, -390.0f, _goButtonMenu.transform.localPosition.z );
	}

	public void SetScheduleBadge(Defines.STSchedule stSchedule)
	{
		// A non-null schedule shows the badge and starts the pulse. Null hides it and stops it.
		// The tick restarts either way.
		if( stSchedule != null)
		{
			_sprScheduleReward.gameObject.SetActive (true);
			_bScheduleBadge = true;
			_fTimeTick = 0;
		}
		else
		{
			_sprScheduleReward.gameObject.SetActive (false);
			_bScheduleBadge = false;
			_fTimeTick = 0;
		}
	}

	public override void Update ()
	{
		if( true == _bScheduleBadge )
		{
			_fTimeTick += Time.deltaTime;
			// Every 0.5 s the phase advances through 0 to 3. Phases 0 and 1 pulse the badge, so it
			// pulses for one second and then holds its last scale for one second.
			if( 0.5f <= _fTimeTick )
			{
				_fTimeTick -= 0.5f;
				_iBadgeType ++;
				if( 3 < _iBadgeType )
				{
					_iBadgeType = 0;
				}
			}

			switch( _iBadgeType )
			{
			case 0:
			case 1:
				{
					// The scale peaks at 1.0 when the tick is 0.25 and is 0.75 at both 0 and 0.5
					// s.
					float fScale = 1.0f - Mathf.Abs( _fTimeTick - 0.25f );
					_sprScheduleReward.gameObject.transform.localScale = new Vector3( fScale, fScale, 1.0f );
				}
				break;
			}
		}
	}

	public void SetLineOption( bool bEnable )
	{
		if( bEnable )
		{
			_goOption.SetActive( true );

			// Each button starts at y -60 and rises to -2. The delays are 0.5, 0.6, 0.7 and so on,
			// so the buttons rise one after another.
			float fDelay = 0.5f;
			int i = 0;
			while( i < _listOptionButton.Count )
			{
				_listOptionButton[i].gameObject.transform.localPosition = new Vector3( _listOptionButton[i].gameObject.transform.localPosition.x, -60.0f, _listOptionButton[i].gameObject.transform.localPosition.z );
				iTween.MoveTo( _listOptionButton[i].gameObject, iTween.Hash(	"y", -2.0f,
				                                                       		"islocal", true,
				                                                       		"easeType", iTween.EaseType.easeOutExpo,
				                                                       		"delay", fDelay,
				                                                       		"time", 0.5f ) );

				++i;
				fDelay += 0.1f;
			}
		}
		else
		{
			// Buttons are reset to y -60 before the panel is hidden, so the next show starts from
			// the same place.
			for( int i = 0; i < _listOptionButton.Count; ++i )
			{
				_listOptionButton[i].gameObject.transform.localPosition = new Vector3( _listOptionButton[i].gameObject.transform.localPosition.x, -60.0f, _listOptionButton[i].gameObject.transform.localPosition.z );
			}
			_goOption.SetActive( false );
		}
	}
	
	public void SettingEventDisplay()
	{
		// SetInActive
		for( int i = 0; i < _listEventDisplay.Count; ++i )
		{
			// All banners are hidden first, so only entries valid at the current server time stay
			// visible.
			_listEventDisplay[i].gameObject.SetActive( false );
		}

		// SetParse
		if( SharedData._dicEventDisplay != null )
		{
			for( int i = 0; i < _listEventDisplay.Count; ++i )
			{
				if(SharedData._dicEventDisplay.ContainsKey(i))
				{
					// Both window ends are inclusive. The sprite is chosen by name from the
					// entry's display type.
					if(SharedData._dicEventDisplay[i].iStartDate <= SharedData.iServerTimeSec &&
					                           SharedData.iServerTimeSec <= SharedData._dicEventDisplay[i].iFinishDate)
					{
						_listEventDisplay[i].gameObject.SetActive( true );
						_listEventDisplay[i].SetSprite( _listEventDisplay[i].atlas,
						                    _listEventDisplay[i].atlas.GetIndexByName( string.Format( "atlas_eventdisplay{0}", SharedData._dicEventDisplay[i].byDisplayType ) ) );
					}
				}
			}

			//// 게임스폰서 확인
			if( SharedData._dicEventDisplay.ContainsKey(106) ) // ActivePlayer
			{
				// SHome is told whether this entry is inside its window. A missing entry counts as
				// inactive. When the dictionary is null, SHome is not called at all.
				if( SharedData._dicEventDisplay[106].iStartDate <= SharedData.iServerTimeSec &&
				   SharedData.iServerTimeSec <= SharedData._dicEventDisplay[106].iFinishDate )
				{
					// Event Active
					if(SHome._this != null)
					{
						SHome._this.EventActive(true);
					}
				}
				else
				{
					// Event End
					if(SHome._this != null)
					{
						SHome._this.EventActive(false);
					}
				}
			}
			else
			{
				if(SHome._this != null)
				{
					SHome._this.EventActive(false);
				}
			}
		}
	}
}
