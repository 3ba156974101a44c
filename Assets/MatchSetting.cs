/*
 * Holds four match options in a static array saved through PlayerPrefs: 3D quality, player name
 * display, HP bar display and camera lock. It shows them in a popup as rows of radio-style
 * buttons. Init must run before the popup opens or any getter is used: it loads the array, falls
 * back to defaults where nothing was saved, and applies every option to the players and the
 * camera. PreStart marks each row's saved choice. A touch then stores and saves the new value and
 * reapplies just that option. The static _this keeps a second popup from opening.
 */
using UnityEngine;
//--------------------------------------------------------------------------------------------------------------
public class MatchSetting : PopupScene 
{
	/// <summary>
	/// Number of option rows; it sizes _aiSet and _abtn and bounds the loops in PreStart and
	/// TweenIn.
	/// </summary>
	const int COUNT = 4;
	public static MatchSetting _this;
	public static GameObject _goPrefab;
	public T3DynamicFont _fontTop;

	/// <summary>
	/// Currently checked button of each row, indexed like _aiSet.
	/// </summary>
	T3BaseButton[] _abtn;

	// 매치설정 데이터 원본
	public static int[] _aiSet;

	public System.Collections.Generic.List<T3DynamicFont> _listBar1Font;
	public System.Collections.Generic.List<T3DynamicFont> _listBar2Font;
	public System.Collections.Generic.List<T3DynamicFont> _listBar3Font;
	public System.Collections.Generic.List<T3DynamicFont> _listBar4Font;

	//--------------------------------------------------------------------------------------------------------------
	public static void InstantiatePrefab( GameObject goParent, params object[] aParam )
	{
		// A second call while a popup exists is ignored; _this is set in the new instance's Awake.
		if( null != _this )
		{
			return;
		}
		// The prefab is loaded once and cached in the static field for later openings.
		if( null == _goPrefab )
		{
			_goPrefab = (GameObject)Resources.Load( "Prefab/Match/MatchSetting" );
		}
		MatchSetting scene = (MatchSetting)SMainMenu._this.AddSubScene( goParent, _goPrefab, null );
		// aParam reaches PreStart through SetPreStartParams.
		scene.SetPreStartParams( aParam );
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void Awake()
	{
		base.Awake();
		_this = this;

		//모회면 텍스트 수정
		AMiscGame.SetGameText( _fontTop, 1008 );
		// 3D 품질
		AMiscGame.SetGameText( _listBar1Font[0], 1009 );
		AMiscGame.SetGameText( _listBar1Font[1], 1014 );
		AMiscGame.SetGameText( _listBar1Font[2], 1015 );
		AMiscGame.SetGameText( _listBar1Font[3], 1016 );
		// 선수이름 표시
		AMiscGame.SetGameText( _listBar2Font[0], 1010 );
		AMiscGame.SetGameText( _listBar2Font[1], 1017 );
		AMiscGame.SetGameText( _listBar2Font[2], 1018 );
		AMiscGame.SetGameText( _listBar2Font[3], 1019 );
		// 체력바 표시
		AMiscGame.SetGameText( _listBar3Font[0], 1011 );
		AMiscGame.SetGameText( _listBar3Font[1], 1017 );
		AMiscGame.SetGameText( _listBar3Font[2], 1018 );
		AMiscGame.SetGameText( _listBar3Font[3], 1019 );
		// 카메라 잠금
		AMiscGame.SetGameText( _listBar4Font[0], 1012 );
		AMiscGame.SetGameText( _listBar4Font[1], 1020 );
		AMiscGame.SetGameText( _listBar4Font[2], 1021 );
	}
	//--------------------------------------------------------------------------------------------------------------
	public static void Init()
	{
		// Each value is saved under MATCH_SET_ plus its one-based row, so slot 0 uses MATCH_SET_1;
		// GetInt's second argument is the value used when nothing was saved yet.
		_aiSet = new int[COUNT];
		_aiSet[0] = PlayerPrefs.GetInt( string.Format( "MATCH_SET_{0}", 1 ), 2 );	// Default기능: 가이드
		_aiSet[1] = PlayerPrefs.GetInt( string.Format( "MATCH_SET_{0}", 2 ), 0 );	// Default기능: 전체
		_aiSet[2] = PlayerPrefs.GetInt( string.Format( "MATCH_SET_{0}", 3 ), 0 );	// Default기능: 전체
		_aiSet[3] = PlayerPrefs.GetInt( string.Format( "MATCH_SET_{0}", 4 ), 1 );	// Default기능: 잠금 모드

		// Stored ints are cast straight to the enums, so each maps by its numeric enum value.
		Setup3DQuality( (Defines.E_PLAYER_QUALITY)GetValue( Defines.E_MATCH_SETTING.QUALITY_3D ) );
		SetupPlayerNameVisible( (Defines.E_PLAYER_UI_VISIBLE)GetValue( Defines.E_MATCH_SETTING.PALYERNAME ) );
		SetupPlayerHPVisible( (Defines.E_PLAYER_UI_VISIBLE)GetValue( Defines.E_MATCH_SETTING.HEALTH ) );
		SetCameraLock( GetValue( Defines.E_MATCH_SETTING.CAMERA_3D ) );
	}
	//--------------------------------------------------------------------------------------------------------------
	protected override void PreStart( object[] aoParam )
	{
		base.PreStart( aoParam );

		_abtn = new T3BaseButton[COUNT];
		for( int i=0; i<COUNT; ++i )
		{
			int j = 1+i;
			// Finds the saved choice's button by path, using row i+1 and button value+1; for
			// example, a saved quality of 2 in row 1 gives MatchSetting/bar1/btn3.
			_abtn[i] = GameObject.Find( string.Format( "MatchSetting/bar{0}/btn{1}", j, _aiSet[i]+1 ) ).GetComponent<T3BaseButton>();
			// Because _abtn[i] already holds this button, ChangeOnOff clears and then rechecks the
			// same one and writes the same value back to PlayerPrefs.
			ChangeOnOff( i, _aiSet[i], ref _abtn[i] );
		}


		TweenIn( gameObject.transform.parent.gameObject );
	}
	//--------------------------------------------------------------------------------------------------------------
	void ChangeOnOff( int iIdx, int iValue, ref T3BaseButton button )
	{
		// Unchecks the row's previous button, if there is one, before the new one takes its place,
		// so only one button per row shows as checked.
		if( null != _abtn[iIdx] )
		{
			_abtn[iIdx].SetChecked( false );
			_abtn[iIdx].SetImage( "Images/Match/Setting/btn_down", string.Empty, string.Empty );
		}

		_abtn[iIdx] = button;
		_abtn[iIdx].SetChecked( true );
		_abtn[iIdx].SetImage( "Images/Match/Setting/btn_up", string.Empty, string.Empty );

		// Memory and PlayerPrefs are updated together, so the choice is what the next Init loads.
		_aiSet[iIdx] = iValue;
		PlayerPrefs.SetInt( string.Format( "MATCH_SET_{0}", iIdx+1 ), iValue );
	}
	//--------------------------------------------------------------------------------------------------------------
	public static int GetValue( Defines.E_MATCH_SETTING eIdx )
	{
		// Indexes _aiSet by the enum's numeric value; Init must have run first or the array is
		// null.
		return _aiSet[(int)eIdx];
	}
	//--------------------------------------------------------------------------------------------------------------
	public static void SetupPlayerNameVisible( Defines.E_PLAYER_UI_VISIBLE eVisible )
	{
		bool bActive_Me=true, bActive_Enemy=true;

		// ALL shows names for both teams, MINE only for the local team, and any other value hides
		// both.
		switch( eVisible )
		{
		case Defines.E_PLAYER_UI_VISIBLE.ALL :
			{
				bActive_Me = true;
				bActive_Enemy = true;
			}
			break;
		case Defines.E_PLAYER_UI_VISIBLE.MINE :
			{
				bActive_Me = true;
				bActive_Enemy = false;
			}
			break;
		default :
			{
				bActive_Me = false;
				bActive_Enemy = false;
			}
			break;
		}

		System.Collections.Generic.List<PlayerManager> listPlayerMine = MPGame.GetPlayerList(true);
		System.Collections.Generic.List<PlayerManager> listPlayerEnemy = MPGame.GetPlayerList(false);

		// Players whose goPlayer is null are skipped rather than failing.
		foreach( PlayerManager each in listPlayerMine )
		{
			if( null != each.goPlayer )
			{
				each.goPlayer.SetNameVisible( bActive_Me );
			}
		}

		foreach( PlayerManager each in listPlayerEnemy )
		{
			if( null != each.goPlayer )
			{
				each.goPlayer.SetNameVisible( bActive_Enemy );
			}
		}
	}
	//--------------------------------------------------------------------------------------------------------------
	public static void SetupPlayerHPVisible( Defines.E_PLAYER_UI_VISIBLE eVisible )
	{
		bool bActive_Me=true, bActive_Enemy=true;

		// Same mapping as for names: ALL shows both teams, MINE only the local one, anything else
		// hides both.
		switch( eVisible )
		{
		case Defines.E_PLAYER_UI_VISIBLE.ALL :
			{
				bActive_Me = true;
				bActive_Enemy = true;
			}
			break;
		case Defines.E_PLAYER_UI_VISIBLE.MINE :
			{
				bActive_Me = true;
				bActive_Enemy = false;
			}
			break;
		default :
			{
				bActive_Me = false;
				bActive_Enemy = false;
			}
			break;
		}

		System.Collections.Generic.List<PlayerManager> listPlayerMine = MPGame.GetPlayerList(true);
		System.Collections.Generic.List<PlayerManager> listPlayerEnemy = MPGame.GetPlayerList(false);

		foreach( PlayerManager each in listPlayerMine )
		{
			if( null != each.goPlayer )
			{
				each.goPlayer.SetHPVisible( bActive_Me );
			}
		}

		foreach( PlayerManager each in listPlayerEnemy )
		{
			if( null != each.goPlayer )
			{
				each.goPlayer.SetHPVisible( bActive_Enemy );
			}
		}
	}
	//--------------------------------------------------------------------------------------------------------------
	public static int GetQualityIndex( string strQuality )
	{
		// Looks up a quality level by name in Unity's quality list and returns -1 when no level
		// has that name.
		for( int i=0;i<QualitySettings.names.Length;++i )
		{
			if( QualitySettings.names[i] == strQuality )
			{
				return i;
			}
		}

		return -1;
	}
	//--------------------------------------------------------------------------------------------------------------
	public static void Setup3DQuality( Defines.E_PLAYER_QUALITY eQuality )
	{
		System.Collections.Generic.List<PlayerManager> listPlayerMine = MPGame.GetPlayerList(true);
		System.Collections.Generic.List<PlayerManager> listPlayerEnemy = MPGame.GetPlayerList(false);

		foreach( PlayerManager each in listPlayerMine )
		{
			if( null != each.goPlayer )
			{
				each.goPlayer.Set3DQuality( eQuality );
				// Also reapplies the current 3D play flag after changing quality.
				each.goPlayer.Set3D( MPGame._this._b3DPlay );
			}
		}

		foreach( PlayerManager each in listPlayerEnemy )
		{
			if( null != each.goPlayer )
			{
				each.goPlayer.Set3DQuality( eQuality );
				each.goPlayer.Set3D( MPGame._this._b3DPlay );
			}
		}

		int iQualityLevel = -1;
		// HIGH maps to the level named Fast and every other value to Fastest; if the project has
		// no such name, the quality level is left unchanged.
		if( eQuality == Defines.E_PLAYER_QUALITY.HIGH )
		{
			iQualityLevel = GetQualityIndex( "Fast" );
		}
		else
		{
			iQualityLevel = GetQualityIndex( "Fastest" );
		}
		if( iQualityLevel >= 0 )
		{
			QualitySettings.SetQualityLevel( iQualityLevel );
		}

		if( MPGame._this._b3DPlay )
		{
			// The crowd is touched only in 3D play: it is hidden when quality is the enum's
			// default (zero) value and shown otherwise.
			if( eQuality == default(Defines.E_PLAYER_QUALITY) )
			{
				MPGame._this.SetVisibleCrowd( false );
			}
			else
			{
				MPGame._this.SetVisibleCrowd( true );
			}
		}
	}
	//--------------------------------------------------------------------------------------------------------------
	public static void SetCameraLock( int iLock )
	{
		// A stored 0 sets camera mode 1 and any other value sets mode 0, so the default saved
		// value of 1 gives mode 0.
		if( iLock == 0 )
		{
			FieldCamera.nCameraMode = 1;   
		}
		else
		{
			FieldCamera.nCameraMode = 0;	
		}
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		// Tags encode row and choice: the tens digit picks the row and the last digit minus one is
		// the value. For example, tag 1032 stores value 1 in row 2 (HP bar) and reapplies HP
		// visibility.
		switch( button.iTag )
		{
		case 1011:
		case 1012:
		case 1013:
			ChangeOnOff( 0, button.iTag-1011, ref button );
			Setup3DQuality( (Defines.E_PLAYER_QUALITY)GetValue(Defines.E_MATCH_SETTING.QUALITY_3D) );
			break;
		case 1021:
		case 1022:
		case 1023:
			ChangeOnOff( 1, button.iTag-1021, ref button );
			SetupPlayerNameVisible( (Defines.E_PLAYER_UI_VISIBLE)GetValue(Defines.E_MATCH_SETTING.PALYERNAME) );
			break;
		case 1031:
		case 1032:
		case 1033:
			ChangeOnOff( 2, button.iTag-1031, ref button );
			SetupPlayerHPVisible( (Defines.E_PLAYER_UI_VISIBLE)GetValue(Defines.E_MATCH_SETTING.HEALTH) );
			break;
		case 1041:
		case 1042:
			ChangeOnOff( 3, button.iTag-1041, ref button );
			SetCameraLock( GetValue(Defines.E_MATCH_SETTING.CAMERA_3D) );
			break;
		case 1051:
		case 1052:
			ChangeOnOff( 4, button.iTag-1051, ref button );
			break;
		}
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void TweenIn( GameObject goParent )
	{
		// Each row starts off-screen at x -1100 and slides to x 0 over 0.6 s, with a start delay
		// of 0.2 s per row, so the fourth row starts after 0.6 s.
		GameObject[] goList = new GameObject[COUNT];
		for( int i=0; i<COUNT; ++i )
		{
			goList[i] = GameObject.Find( string.Format( "MatchSetting/bar{0}", i+1 ) );
			goList[i].transform.localPosition = new Vector3( -1100, goList[i].transform.localPosition.y, goList[i].transform.localPosition.z );
			iTween.MoveTo( goList[i], iTween.Hash( "x", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.2f*i, "time", 0.6f ) );
		}
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void TweenOut( GameObject goParent=null, bool bDestroy=true )
	{
		// Closing shows the match's setting button again and destroys the popup at once instead of
		// animating; the parameters are not used.
		MPGame._this.ButtonSettingIn();
		DestroyImmediate( gameObject );
	}
}
