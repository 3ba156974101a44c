/*
 * Drives a cup-competition screen: it asks the server for the cups of one cup type and shows them
 * under a "today" list and a "season" list. It also opens rule, round, match, player-rank and
 * best-11 views from button taps. Each user action goes through Request, which shows a progress
 * overlay and calls the cache proxy. The server answers through the public Response methods, which
 * fill the views and clear the overlay. The last tapped cup is kept in _stCupLast, so the round
 * and match responses know which cup they belong to.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class SCup : GameScene
{

	/// <summary>
	/// Request codes that Request switches on; their int values are what gets passed through the
	/// base class.
	/// </summary>
	private enum E_REQUEST
	{
		CUP_INFO,
		CUP_MATCH_INFO,
		CUP_ROUND_INFO,
		PARTICIPATION_IN_CUP
	}

	/// <summary>
	/// Static, so the type chosen by the last PreStart that had parameters stays in force for later
	/// scenes that open without any parameters.
	/// </summary>
	public static Defines.E_CUP_TYPE _eCupType = Defines.E_CUP_TYPE.FA;

	
	public GameObject _goNotiRookie;
	public T3DynamicFont _dfontNotiRookie;
	
	public T3DynamicFont _dfont1Today;
	public T3DynamicFont _dfont2Season;
	
	public T3DynamicFont _dfontBest11;
	public T3DynamicFont _dfontPlayerRank;
	
	/// <summary>
	/// Start writes to indexes 0 through 6, so this list needs at least seven entries.
	/// </summary>
	public List< T3DynamicFont > _dfontSeasonBar = new List< T3DynamicFont >();

	private CupToday _today;
	private CupSeason _season;

	public T3GroupCheck _grpCheck;
	/// <summary>
	/// Public, but Start replaces it with an empty list; the emptiness check in ResponseCupInfo and
	/// the rank and best-11 buttons read it afterwards.
	/// </summary>
	public List< Defines.STCupInfo > _listCup;

	public T3SpriteButton _btnPlayerRank;
	public T3SpriteButton _btnBest11;
	public T3DynamicFont _dfontCupNone;

	/// <summary>
	/// Set on every rule-button tap and read later by ResponseCupRound and AddSceneMatchInfo, so
	/// round responses refer to whichever cup was tapped last.
	/// </summary>
	private Defines.STCupInfo _stCupLast;
	private GameObject _goSeasonBar;
	/// <summary>
	/// Assigned only in ResponseCupMatchInfo; once it is set, the season tab redraws from it
	/// instead of asking the server again.
	/// </summary>
	private List< Defines.STCupMatchInfo > _listCupMatch;


	/// <summary>
	/// Points to the most recently started instance; PreStart sets it, and ResponseCupInfo reads
	/// _listCup through it.
	/// </summary>
	public	static	SCup _this	=	null;
	
	public override void OnTweenInComplete( bool bChild )
	{
		base.OnTweenInComplete( bChild );
		
		// The delay is incremented before each use, so the tab buttons start at 0.4 s, 0.5 s, 0.6
		// s and so on, giving a staggered rise.
		float fDelay = 0.3f;
		for( int i=0; i<_grpCheck._list.Count; i++ )
		{
			T3BaseButton btn = _grpCheck._list[ i ];
			
			// Each tab button is snapped down to y = -65 and then eased back to y = 0 over 0.4 s.
			btn.transform.localPosition = new Vector3( btn.transform.localPosition.x, -65.0f, btn.transform.localPosition.z );
			iTween.MoveTo( btn.gameObject,
			iTween.Hash( "y", 0.0f,"islocal", true, "easeType", iTween.EaseType.easeOutExpo, "delay", fDelay += 0.1f, "time", 0.4f ) );
		}
		

		// FA cups keep the bottom menu lowered; SYSTEM and every other type raise it.
		switch( _eCupType ) {
		case Defines.E_CUP_TYPE.FA:
			BottomMenu( false );
			break;

		case Defines.E_CUP_TYPE.SYSTEM:
			BottomMenu( true );
			break;

		default:
			BottomMenu( true );
			break;
		}

		_grpCheck.gameObject.SetActive( true );
		SMainMenu._this._scrStatusBar.Up();
		SMainMenu._this._scrStatusBar.SetVisibleHelp( false );
	}
	
	public override void TweenOut( GameObject goParent, bool bDestroy = true )
	{
		base.TweenOut( goParent, bDestroy );
		SMainMenu._this._scrStatusBar.Up();
		SMainMenu._this._scrStatusBar.SetVisibleHelp( false );
	}


	protected override void PreStart( object[] aoParam )
	{
		_this = this;
		
		if( aoParam != null ) {
			// Unboxing with (byte) requires the first parameter to be boxed as a byte exactly; a
			// boxed int or enum here throws InvalidCastException.
			_eCupType = ( Defines.E_CUP_TYPE )( byte )aoParam[ 0 ];
		}
		Request( ( int )E_REQUEST.CUP_INFO, ( byte )_eCupType );
		
		_goSeasonBar = GameObject.Find( "SeasonBar" );
		// The season bar starts hidden and only appears when the season tab is tapped.
		_goSeasonBar.SetActive( false );
		
		SMainMenu._this._scrStatusBar.Up();
		SMainMenu._this._scrStatusBar.SetVisibleHelp( false );
	}
	
	public override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();

		// The numbers are game-text ids that AMiscGame resolves into the labels.
		AMiscGame.SetGameText( _dfont1Today, 583 );
		AMiscGame.SetGameText( _dfont2Season, 586 );
		
		AMiscGame.SetGameText( _dfontBest11, 519 );
		AMiscGame.SetGameText( _dfontPlayerRank, 518 );
		
		AMiscGame.SetGameText( _dfontSeasonBar[ 0 ], 498 );
		AMiscGame.SetGameText( _dfontSeasonBar[ 1 ], 625 );
		AMiscGame.SetGameText( _dfontSeasonBar[ 2 ], 590 );
		AMiscGame.SetGameText( _dfontSeasonBar[ 3 ], 591 );
		AMiscGame.SetGameText( _dfontSeasonBar[ 4 ], 505 );
		AMiscGame.SetGameText( _dfontSeasonBar[ 5 ], 592 );
		AMiscGame.SetGameText( _dfontSeasonBar[ 6 ], 593 );
		
		
		_listCup = new List< Defines.STCupInfo >();
		
		_today = new CupToday();
		_today.Init();
		
		_season = new CupSeason();
		_season.Init();
		
		_goNotiRookie.SetActive( false );
		// The rookie notice is shown only for FA cups when the team's game type is ROOKIELG.
		if( _eCupType == Defines.E_CUP_TYPE.FA ) {
			if( SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.ROOKIELG ) {
				_goNotiRookie.SetActive( true );
				
				AMiscGame.SetGameText( _dfontNotiRookie, 594 );
			}
		}
		BottomMenu( false );
		
		SMainMenu._this._scrStatusBar.Up();
		SMainMenu._this._scrStatusBar.SetVisibleHelp( false );
	}
	
	public override void BackStart()
	{
	}
	
	// Update is called once per frame
	public override void Update()
	{
		base.Update();
	}

	public override void	Request( int iRequestState, params object[] aParam )
	{
		base.Request( iRequestState, aParam );
		
		// When the socket is down, the method returns before any progress overlay is shown, so
		// nothing is waiting to be cleared.
		if( false == BaseScene._loginNet._socket.IsConnected() )
		{
			return;
		}		
		
		BaseScene._loginNet.SetScene( this );
		// Switches on the _iRequestState field rather than the iRequestState parameter.
		switch( _iRequestState )
		{
			case ( int )E_REQUEST.CUP_INFO:
			{
				AMisc.Progress( true, true );
				
				// The cup type arrives boxed as a byte, the same way PreStart and the season tab
				// pass it.
				BaseScene._loginNet._kProxyCache.RequestCupInfo( Defines.E_SERVICE.CACHE, ( byte )aParam[ 0 ] );
			}
			break;
			
			case ( int )E_REQUEST.CUP_MATCH_INFO:
			{
				AMisc.Progress( true, true );
				
				BaseScene._loginNet._kProxyCache.RequestCupMatchInfo( Defines.E_SERVICE.CACHE, ( byte )aParam[ 0 ] );
			}
			break;
			
			case ( int )E_REQUEST.CUP_ROUND_INFO:
			{
				AMisc.Progress( true, true );
				// Takes the game id, game type and spec index, in the order the rule-button
				// handler passes them; each must be boxed as an int.
				BaseScene._loginNet._kProxyCache.RequestCupRoundInfo2( Defines.E_SERVICE.CACHE, ( int )aParam[ 0 ], ( int )aParam[ 1 ], ( int )aParam[ 2 ] );

			}
			break;
			
			case ( int )E_REQUEST.PARTICIPATION_IN_CUP:
			{
				AMisc.Progress( true, true );
				BaseScene._loginNet._kProxyCache.RequestParticipationInCup( Defines.E_SERVICE.CACHE, ( int )aParam[ 0 ], ( int )aParam[ 1 ] );
			}
			break;
			
			default:
			{
				
				// An unknown code hides the overlay instead of showing it.
				AMisc.Progress( false, true );
				return;
			}

		}
	}
	
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag )
		{
		// Today
		case 10001:
			{
				// Opens the today tab only if it is not already the checked tab and its scroll
				// view is hidden, so repeated taps do not add its listener twice.
				if( false == _grpCheck.IsSame( button ) && false == _today._svToday.gameObject.activeInHierarchy )
				{
				_today._svToday.AddListener();
					_today._svToday.gameObject.SetActive( true );
					_today._svToday.MoveDefaultPosition();
					
					
					_grpCheck.SetCheck( button );
					
					_goSeasonBar.SetActive( false );
					
					_season._adapterSeason.GetScrollView().gameObject.SetActive( false );
				}
			}
			break;
			
		// Season
		case 10002:
			{
				// Switching to season is allowed only while the today view is active; its listener
				// is removed before the view is hidden.
				if( false == _grpCheck.IsSame( button ) && _today._svToday.gameObject.activeInHierarchy )
				{
					_grpCheck.SetCheck( button );

				    _today._svToday.RemoveListener();
					_today._svToday.gameObject.SetActive( false );
					
			
					_goSeasonBar.SetActive( true );
					
					// Reuses the cached match list if one exists; otherwise it asks the server,
					// and ResponseCupMatchInfo fills the view later.
					if( null != _listCupMatch ) {
						ResponseCupMatchInfo( _listCupMatch );
					} else {
						Request( ( int )E_REQUEST.CUP_MATCH_INFO, ( byte )_eCupType );
					}
				}
			}
			break;
			
		// Rule
		case 20000:
			{
				// The button carries its cup in _obj; the same value is kept in _stCupLast for the
				// round response.
				_stCupLast = ( Defines.STCupInfo )button._obj;
				switch( _eCupType ) {
				case Defines.E_CUP_TYPE.SYSTEM:
					_grpCheck.gameObject.SetActive( false );
					
					SMainMenu._this._scrStatusBar.TweenDown( 0.0f, 0.3f );
					
					Request( ( int )E_REQUEST.CUP_ROUND_INFO, _stCupLast.iGAMESID, ( int )_stCupLast.eGAMESTYPE, _stCupLast.iLGTOSPECINDEX );
					break;
					
				case Defines.E_CUP_TYPE.FA:
					// FA cups with a spec count of zero or less ignore taps.
					if( 0 >= _stCupLast.iLGTOSPECCOUNT ) break;
					
					// An FA tap joins only while registration is open and the team has not joined
					// yet. It opens rounds only for joined cups that are in play or finished.
					// Other combinations do nothing.
					switch( _stCupLast.eRealState ) {
					case Defines.E_CUP_STATE.REGISTRATION:
						if( false == _stCupLast.bJoin ) {
							Request( ( int )E_REQUEST.PARTICIPATION_IN_CUP, _stCupLast.iGAMESID, ( int )_stCupLast.eGAMESTYPE );
						}
						break;
						
					case Defines.E_CUP_STATE.INPLAY:
					case Defines.E_CUP_STATE.END:
						if( true == _stCupLast.bJoin ) {
							_grpCheck.gameObject.SetActive( false );
							
							SMainMenu._this._scrStatusBar.TweenDown( 0.0f, 0.3f );
							
							Request( ( int )E_REQUEST.CUP_ROUND_INFO, _stCupLast.iGAMESID, ( int )_stCupLast.eGAMESTYPE, _stCupLast.iLGTOSPECINDEX );
						}
						break;
					}
					break;
				}
			}
			break;
			
		// Player Rank
		case 10301:
			{
				// Player rank and best 11 are not available for FA cups, and they need at least
				// one loaded cup; both use the first cup's game type.
				if( _eCupType == Defines.E_CUP_TYPE.FA ) break;
				
				if( 0 < _listCup.Count ) {
					AMisc.Progress( true, true );
					
					SPlayerRank.InstantiatePrefab( gameObject, ( int )_listCup[ 0 ].eGAMESTYPE, 0 );
					
					BottomMenu( false );
				}
			}
			break;

		// Best 11
		case 10302:
			{
				if( _eCupType == Defines.E_CUP_TYPE.FA ) break;
				
				if( 0 < _listCup.Count ) {
					AMisc.Progress( true, true );
					
					SBest11.InstantiatePrefab( gameObject, Defines.E_LINEUP.FREE, ( int )_listCup[ 0 ].eGAMESTYPE, 0 );
					
					BottomMenu( false );
				}
			}
			break;
			
		// bottom menu timeout
		case 8000:
			{
				// The timeout lowers the bottom menu only when no round scene is open.
				if( null == SRound._this ) {
					BottomMenu( false );
				}
			}
			break;
			
		}
	}
	
	public void BottomMenu( bool bUp )
	{
		// When bUp is false, the two y positions swap (-292 and -360) and the ease becomes
		// easeOutQuart.
		float fBottomMenuOn = -360.0f;
		float fBottomMenuOff = -292.0f;
		iTween.EaseType eType = iTween.EaseType.easeInQuart;
		if( false == bUp )
		{
			fBottomMenuOn = -292.0f;
			fBottomMenuOff = -360.0f;
			eType = iTween.EaseType.easeOutQuart;
		}
		else
		{
			// Raising the menu stops early while a help view is open together with a best-11 or
			// player-rank view.
			if( null != Help._this ) {
				if( null != SBest11._this ) return;
				if( null != SPlayerRank._this ) return;
			}
		}
	}
	
	public void AddSceneMatchInfo( Defines.STCupRoundInfo stData, int iRound, int iDisqualifiedRound, GameObject goCurrent )
	{
		// The game state is narrowed to a byte and read as a result code. None, play and ready
		// open the pre-match view; any other state opens the result view. Both views get the same
		// four parameters.
		switch( ( Defines.E_RESULT )( byte )stData.iGAMESTATE ) {
		case Defines.E_RESULT.NONE:
		case Defines.E_RESULT.PLAY:
		case Defines.E_RESULT.READY:
			{
				BaseScene sScene = SMainMenu._this.AddSubScene( gameObject, "Prefab/Cup/CupMatch", new object[]{ stData, _stCupLast, iRound, iDisqualifiedRound } );
				sScene.TweenIn( gameObject );
			}
			break;

		default:
			{
				BaseScene sScene = SMainMenu._this.AddSubScene( gameObject, "Prefab/Cup/CupResult", new object[]{ stData, _stCupLast, iRound, iDisqualifiedRound } );
				sScene.TweenIn( gameObject );
			}
			break;
		}
	}
	
	public static string GetRoundName( int iRound )
	{
		// The sign is dropped, so -3 and 3 give the same name.
		iRound = Mathf.Abs( iRound );
		
		// 8강이하는 따로 처리해준다
		if( 8 >= iRound )
		{
			// Rounds up to 8 use a per-round text looked up by index from the "ROUND" entry.
			return StringData.GetStringFromGameText(T3Lua.GetString("ROUND", iRound));			
		}
		
		// Larger rounds are shown as 2^round plus a suffix; for example 10 becomes 1024, grouped
		// by "n0" as "1,024" in an English culture.
		return string.Format( "{0}{1}", (( int )Mathf.Pow( 2, iRound )).ToString("n0"),  StringData.GetStringFromGameText(T3Lua.GetString("TROUND") ) );
	}
	
	public void SetTeamCount( string strCellName, Defines.STCupInfo stCup )
	{
		// 16384 stays as the maximum only for cup types that are neither SYSTEM nor FA.
		int iMaxTeanCount = 16384;
		Color sBlueColor = new Color( 36.0f/255.0f, 43.0f/255.0f, 66.0f/255.0f );
		Color sRightBlue = new Color( 2.0f/255.0f, 174.0f/255.0f, 1.0f );
		
		switch( _eCupType ) {
		case Defines.E_CUP_TYPE.SYSTEM:
			// For SYSTEM cups the maximum is 2^spec count; for example, a count of 6 gives 64
			// teams.
			iMaxTeanCount = ( int )Mathf.Pow( 2, ( float )stCup.iLGTOSPECCOUNT );
			break;
			
		case Defines.E_CUP_TYPE.FA:
			iMaxTeanCount = stCup.iMAXTEAMCOUNTLIMIT;
			
			// 신청 인원이 모자를 경우
			if( stCup.iJOINEDTEAMCOUNT < stCup.iMINTEAMCOUNTLIMIT ) {
				// An FA cup below its minimum team count shows the joined number in grey.
				sBlueColor = new Color( 125.0f/255.0f, 126.0f/255.0f, 131.0f/255.0f );
				sRightBlue = Color.red;
			}
			break;
		}
		
		// 2번째 폰트
		T3DynamicFont dfont = AMisc.SetTextDynamic( strCellName + "/Body/fontPl2", "/" + iMaxTeanCount );
		
		// 1번째 폰트
		T3DynamicFont dfont2 = AMisc.SetTextDynamic( strCellName + "/Body/fontPl1", stCup.iJOINEDTEAMCOUNT.ToString(), sBlueColor );
		
		// 1/2 setting
		dfont2.transform.localPosition = new Vector3( dfont.transform.localPosition.x - dfont.GetLineWidth() - 3, dfont2.transform.localPosition.y, dfont2.transform.localPosition.z );
	}
	
	/// <summary>
	/// Sets the button.
	/// </summary>
	/// <param name='strCellName'>
	/// str cell name.
	/// </param>
	/// <param name='stCup'>
	/// st cup.
	/// </param>
	public void SetButton( string strCellName, Defines.STCupInfo stCup, bool bJoinedOther )
	{
		// Each cell is expected to have a Body/btnJoin child; the button's image comes from a
		// resource path or an atlas name, depending on useAtlas.
		T3SpriteButton sButton = GameObject.Find( strCellName + "/Body/btnJoin" ).GetComponent< T3SpriteButton >();
		
		switch( stCup.eRealState ) {
		case Defines.E_CUP_STATE.INPLAY:
			{
				string strDebug="Joining";
				// While a cup is in play, only teams that joined can press the button; both cases
				// use text 2109, or "Joining" if it is missing.
				if( true == stCup.bJoin ) {
					sButton.SetCollide( true );
					if( false == sButton.sprite.useAtlas){
						sButton.SetImage( "Images/Cup/joining_nor", "Images/Cup/joining_pre", string.Empty, string.Empty );
					}else{
						sButton.SetImage_ForAtlas( "joining_nor", "joining_pre", string.Empty, string.Empty );						
					}
					
					if( StringData.dicGameText.ContainsKey( 2109 ) )
						strDebug = StringData.dicGameText[ 2109 ].GetDesc();
				} else {
					sButton.SetCollide( false );
					if( false == sButton.sprite.useAtlas){
						sButton.SetImage( "Images/Cup/joining_dis", string.Empty, string.Empty, string.Empty );
					}else{
						sButton.SetImage_ForAtlas( "joining_dis", string.Empty, string.Empty, string.Empty );
					}
					if( StringData.dicGameText.ContainsKey( 2109 ) )
						strDebug = StringData.dicGameText[ 2109 ].GetDesc();
				}
				sButton.SetText( "dfont", strDebug );
			}
			break;
			
		case Defines.E_CUP_STATE.REGISTRATION:
		
			// Once the team has joined another cup, every registration button is disabled. The
			// label still tells the joined cup ("Joining") apart from the others ("Join").
			if( true == bJoinedOther ) {
				sButton.SetCollide( false );
					if( false == sButton.sprite.useAtlas){
						sButton.SetImage( "Images/Cup/joining_dis",string.Empty, string.Empty,  string.Empty );
					}else{
						sButton.SetImage_ForAtlas( "joining_dis",string.Empty, string.Empty,  string.Empty );
					}
				
				if( true == stCup.bJoin ) {
					string strDebug = "Joining";
					if( StringData.dicGameText.ContainsKey( 2109 ) )
						strDebug = StringData.dicGameText[ 2109 ].GetDesc();
					sButton.SetText( "dfont", strDebug );
					
					GameObject goCell = GameObject.Find( strCellName + "/Body" );
					exSprite sSprCell = goCell.GetComponent< exSprite >();
					if(false == sSprCell.useAtlas){
						AMisc.SetImage( strCellName + "/Body", "Images/Cup/bg_nor", false );
					}else{
						AMisc.SetAtlasImage(sSprCell, "bg_nor");
					}
				} else {
						if( false == sButton.sprite.useAtlas){
							sButton.SetImage( "Images/Cup/joining_dis",string.Empty, string.Empty,  string.Empty );
						}else{
							sButton.SetImage_ForAtlas( "joining_dis",string.Empty, string.Empty,  string.Empty );
						}
					
					string strDebug = "Join";
					if( StringData.dicGameText.ContainsKey( 2107 ) )
						strDebug = StringData.dicGameText[ 2107 ].GetDesc();
					sButton.SetText( "dfont", strDebug );
					
					GameObject goCell = GameObject.Find( strCellName + "/Body" );
					exSprite sSprCell = goCell.GetComponent< exSprite >();
					if(false == sSprCell.useAtlas){
						AMisc.SetImage( strCellName + "/Body", "Images/Cup/bg_nor", false );
					}else{
						AMisc.SetAtlasImage(sSprCell, "bg_nor");
					}
				}
			} else if( stCup.iJOINEDTEAMCOUNT == stCup.iMAXTEAMCOUNTLIMIT ) {
				sButton.SetCollide( false );
					if( false == sButton.sprite.useAtlas){
						sButton.SetImage( "Images/Cup/full", string.Empty, string.Empty,  string.Empty );
					}else{
						sButton.SetImage_ForAtlas( "full", string.Empty, string.Empty,  string.Empty );
					}
				
				string strDebug = "Closed";
				if( StringData.dicGameText.ContainsKey( 2111 ) )
					strDebug = StringData.dicGameText[ 2111 ].GetDesc();
				 sButton.SetText( "dfont", strDebug );
			} else {
				sButton.SetCollide( true );
					if( false == sButton.sprite.useAtlas){
						sButton.SetImage( "Images/Cup/join_nor", "Images/Cup/join_pre",string.Empty,  string.Empty );
					}else{
						sButton.SetImage_ForAtlas( "join_nor", "join_pre",string.Empty,  string.Empty );
					}
				
				string strDebug = "Join";
				if( StringData.dicGameText.ContainsKey( 2107 ) )
					strDebug = StringData.dicGameText[ 2107 ].GetDesc();
				sButton.SetText( "dfont", strDebug );
			}
			break;
			
		case Defines.E_CUP_STATE.END:
			{
				string strDebug = "Match Finished";
				// A finished cup can be pressed only if the team joined it and enough teams
				// entered to reach the minimum.
				if( true == stCup.bJoin && stCup.iJOINEDTEAMCOUNT >= stCup.iMINTEAMCOUNTLIMIT ) {
					sButton.SetCollide( true );
					if( false == sButton.sprite.useAtlas){
						sButton.SetImage( "Images/Cup/close_nor", "Images/Cup/close_pre", string.Empty, string.Empty );
					}else{
						sButton.SetImage_ForAtlas( "close_nor", "close_pre", string.Empty, string.Empty );
					}
					
					if( StringData.dicGameText.ContainsKey( 2108 ) )
						strDebug = StringData.dicGameText[ 2108 ].GetDesc();
				} else {
					sButton.SetCollide( false );
					if( false == sButton.sprite.useAtlas){
						sButton.SetImage( "Images/Cup/close_dis", string.Empty, string.Empty, string.Empty );
					}else{
						sButton.SetImage_ForAtlas( "close_dis", string.Empty, string.Empty, string.Empty );
					}
					
					if( StringData.dicGameText.ContainsKey( 2108 ) )
						strDebug = StringData.dicGameText[ 2108 ].GetDesc();
				}
				sButton.SetText( "dfont", strDebug );
			}
			break;
			
		case Defines.E_CUP_STATE.WAIT:
			// Waiting cups get a transparent, non-pressable button with no atlas check and no text
			// change.
			sButton.SetCollide( false );
			
			sButton.SetImage( "Images/Common/transparence", string.Empty, string.Empty, string.Empty );
			break;
		}
	}
	
	
	// SERVER
	public void ResponseCupInfo( List< Defines.STCupInfo > listCupInfo )
	{
		// The list is passed by ref to the today view; the emptiness check below reads _listCup,
		// not the list that came in.
		_today.ResponseCupInfo( ref listCupInfo );
		AMisc.Progress();
		
		// 대회가 하나도 없을 경우
		if( 0 == _this._listCup.Count ) {
			// The "no cups" text 2112 appears only for FA; for any other type the label is left as
			// it is.
			if( _eCupType == Defines.E_CUP_TYPE.FA ) {
				AMiscGame.SetGameText( _dfontCupNone, 2112 );
			}
		} else {
			AMisc.SetTextDynamic( _dfontCupNone, string.Empty );
		}
	}
	
	public void ResponseParticipationInCup( int nGamesId, int nGamesType, int nCurrentTeamCount, int nFee )
	{
		for(int	i=0;i<_listCup.Count;++i)
		{
			Defines.STCupInfo stCup = _listCup[ i ];
			if( stCup.iGAMESID == nGamesId ) {
				stCup.bJoin = true;
				stCup.iJOINEDTEAMCOUNT = nCurrentTeamCount;
			}

			// Every cell is redrawn with bJoinedOther set to true, so after joining, the other
			// registration buttons become disabled. Cell names are 1-based: index 0 draws "Cell1".
			SetButton( "Cell" + (i+1), stCup, true );
		}
		
		// The entry fee is subtracted locally and clamped at zero; for example, 50 points minus a
		// fee of 80 leaves 0. The status bar is then refreshed with all four assets.
		SharedData.stTeamInfo.iFPoint -= nFee;
		if( 0 > SharedData.stTeamInfo.iFPoint ) {
			SharedData.stTeamInfo.iFPoint = 0;
		}
		SMainMenu._this._scrStatusBar.SetAsset( SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint );
		AMisc.Progress();
	}
	
	public void ResponseCupMatchInfo( List< Defines.STCupMatchInfo > listCupMatch )
	{
		_listCupMatch = listCupMatch;
		
		_season._adapterSeason.GetScrollView().AddListener();
		_season._adapterSeason.GetScrollView().gameObject.SetActive( true );
		// Both lists go to the season adapter together, so it can pair cups with their matches.
		_season._adapterSeason.SetData(ref _listCup, ref listCupMatch) ;
		_season._adapterSeason.notifyDataSetChanged( true );
		AMisc.Progress();
	}
	
	public void ResponseCupRound( int iDisqualifiedRound, int iGamesId, int iGamesType, int iRound, List< Defines.STCupRoundInfo > listCupRound )
	{
		// An empty round list shows a toast, clears the overlay and stops.
		if( 0 == listCupRound.Count )
		{
			Toast( "Error - ResponseCupRound 0", 3.0f );
			AMisc.Progress();
			return;
		}
		
		// For a spec index above 8 the first round entry opens directly as a match or result view.
		// Otherwise the whole list goes to the round scene together with the cup and its ids.
		if( 8 < _stCupLast.iLGTOSPECINDEX )
		{
			AddSceneMatchInfo( listCupRound[0], iRound, iDisqualifiedRound, gameObject );
		}
		else
		{	
			// Scene change~
			BaseScene sScene = SMainMenu._this.AddSubScene( gameObject, "Prefab/Cup/SRound", new object[]{ _stCupLast, iGamesId, iGamesType, iDisqualifiedRound, iRound, listCupRound } ) ;
		}
	}
}
