/*
 * Shows a modal popup whose text and buttons depend on a type number passed on creation. Types 1
 * and 2 show OK and Cancel, type 2 also opens the on-screen keyboard for a team name, and types 3
 * and 4 show a single centred OK. While the keyboard is open, Update polls it and writes the
 * finished text to the label and to SClubInfo. Closing scales the popup out and then runs the
 * callback given to SetAction.
 */
using UnityEngine;

public class ChangeTeamNamePopup : T3Popup
{
	public delegate void Action();
	public static ChangeTeamNamePopup				_this;
	public static GameObject						_goPrefab					 = null;
	
	private static Defines.STItems _stItems = null;
	
	public GameObject								_goPopup;
	public T3DynamicFont							_dfontTitle;
	public T3DynamicFont							_dfontDescription;
	public T3BaseButton								_btnOK;
	public T3DynamicFont							_dfontOK;
	public T3BaseButton								_btnCancel;
	public T3DynamicFont							_dfontCancel;
	
	public GameObject								_goNameBG;
	public T3DynamicFont							_fontTeamName;

	private TouchScreenKeyboard						_touchKeyboard				 = null;
	private bool									_bShowInputEditor			 = false;
	private Action									_action						 = null;
	private static int								_iPopupType					 = 0;

	public void SetAction( Action action )
	{
		_action = action;
	}

	/// <summary>
	/// Returns null when a popup already exists or the prefab cannot be loaded. _goPrefab holds an
	/// instantiated copy, not the asset, and is parented under goParent. aParam[0] must be a boxed
	/// int, the popup type; an empty array or another type throws.
	/// </summary>
	public static ChangeTeamNamePopup InstantiatePrefab( GameObject goParent, params object[] aParam )
	{
		if( null != _this )
		{
			return null;
		}
		if( null == _goPrefab )
		{
			_goPrefab = Instantiate( Resources.Load("Prefab/ClubInfo/ChangeTeamNamePopup") ) as GameObject;
		}
		if( null == _goPrefab )
		{
			return null;
		}		
		
		T3BaseObject.SetParent( _goPrefab, goParent );

		// Kept in a static because PreStart passes it to Init.
		_iPopupType = (System.Int32)aParam [ 0 ];

		ChangeTeamNamePopup change = _goPrefab.GetComponent< ChangeTeamNamePopup >();
		change.SetPreStartParams( aParam );

		return change;
	}
	
	public override void Awake()
	{
		base.Awake();
		_this = this;
		
		// Registers with the main menu's popup list as soon as the object wakes.
		SMainMenu._this.AddPopup( _this );
	}
	
	protected override void PreStart( params object[] aoParam )
	{
		base.PreStart( aoParam );
		
		AMiscGame.SetGameText( _dfontTitle,			169 );
		AMiscGame.SetGameText( _dfontOK,			572 );
		AMiscGame.SetGameText( _dfontCancel,		654 );

		// Init runs after the default title is set, so type 4 can replace it.
		Init( _iPopupType );
		
		TweenIn( gameObject.transform.parent.gameObject );
	}

	public override void Update()
	{
		if( _bShowInputEditor )
		{
			UpdateKey();
		}
	}
	/// <summary>
	/// Acts once the keyboard reports done; a null text drops the keyboard without changing the
	/// name. The entered name goes both to SClubInfo and to the label.
	/// </summary>
	private void UpdateKey()
	{
		if( null != _touchKeyboard )
		{
			if( _touchKeyboard.done == true )
			{
				string strName = _touchKeyboard.text;
				
				if( strName == null )
				{
					_touchKeyboard = null;
					return;
				}

				SClubInfo._this._strChangeTeamName = strName;
                _fontTeamName.text = strName;
                _fontTeamName.Commit();
				_touchKeyboard = null;
			}
		}
	}
	
	///////////////////////////////////////////////////////////////////////////////
	// touch event 
	
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		// Touches are ignored while a loading screen runs; tag 1111 reopens the keyboard.
		if( T3Loading.IsRun() == true )
			return;
		
		switch( button.iTag )
		{
		case 1111: EnableKeyboard( true ); break;
		}
	}
	
	/// <summary>
	/// Every call empties the name label, whether the keyboard is being opened or closed.
	/// </summary>
	public void EnableKeyboard( bool bShowInputEditor )
	{
		_fontTeamName.text = "";

		
		_bShowInputEditor = bShowInputEditor;

		if( _bShowInputEditor )
		{
			_goNameBG.SetActive( true );
			_touchKeyboard = TouchScreenKeyboard.Open("");
		}
		else
		{
			_goNameBG.SetActive( false );
			_touchKeyboard = null;
		}
	}

	/// <summary>
	/// Type 1 moves OK left to x -140 beside an enabled Cancel; type 2 centres OK at x 0 and
	/// disables Cancel with an empty label. Other values change nothing.
	/// </summary>
	public void PopupButtonType( int iType )
	{
		switch( iType )
		{
		case 1:
		{
			_btnOK.transform.localPosition = new Vector3 ( -140.0f, _btnOK.transform.localPosition.y, _btnOK.transform.localPosition.z );
			AMiscGame.SetGameText( _dfontCancel,		654 );
			_btnCancel.SetEnable( true );
			break;
		}
		case 2:
		{
			_btnOK.transform.localPosition = new Vector3 ( 0, _btnOK.transform.localPosition.y, _btnOK.transform.localPosition.z );
			AMisc.SetTextDynamic( _dfontCancel,	"" );
			_btnCancel.SetEnable( false );
			break;
		}
		}

	}

	/// <summary>
	/// Types other than 1 to 4 leave the description and buttons unchanged.
	/// </summary>
	public void Init(int iPopupType)
	{	
		if(iPopupType == 1)			//// 리스트 이미지 개별 변경 하는 팝업 /////
		{			
			AMiscGame.SetGameText( _dfontDescription,		101 );
			EnableKeyboard( false );
			PopupButtonType( 1 );
		}
		else if(iPopupType == 2)	//// 팀 이름 변경  ////
		{
			AMiscGame.SetGameText( _dfontDescription,		160 );
			EnableKeyboard( true );
			PopupButtonType( 1 );
		}
		else if(iPopupType == 3)	//// 구매할 골드가 부족할때 ////
		{
			AMiscGame.SetGameText( _dfontDescription,		392 );
			EnableKeyboard( false );
			PopupButtonType( 2 );
		}
		else if(iPopupType == 4)	//// 엠블럼 구매 ////
		{
			AMiscGame.SetGameText( _dfontTitle ,		661 );
			AMisc.SetTextDynamic( _dfontDescription, 
				string.Format( "{0}\n<c:ff0000ff>{1}</c>", 
				               AMiscGame.GetGameText( 662 ), 
				               AMiscGame.GetGameText( 663 ) ) );
			EnableKeyboard( false );
			PopupButtonType( 2 );
		}
	}
	
	///////////////////////////////////////////////////////////////////////////////
	// tween
	public override void TweenIn( GameObject goParent )
	{
		// Grows the panel from 80 % to full size over half a second; goParent is not used.
		_goPopup.transform.localScale		= new Vector3( 0.8f, 0.8f, 1.0f );
		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f ) );
	}
	
	public override void Back()
	{
		if( null != this )
		{
			TweenOut( gameObject.transform.parent.gameObject, true );
		}
	}
	
	/// <summary>
	/// Shrinks the panel to zero in 0.2 s, then calls OnTweenOutComplete with true regardless of
	/// bDestroy.
	/// </summary>
	public override void TweenOut( GameObject goParent, bool bDestroy = true )
	{
		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 0.0f, "y", 0.0f, "easeType", iTween.EaseType.easeInBack, 
		                                       "time", 0.2f, "oncompletetarget", gameObject, 
		                                       "oncomplete", "OnTweenOutComplete", "oncompleteparams", true ) );
	}
	
	/// <summary>
	/// The SetAction callback runs only after the base close handling, so it fires once the popup
	/// has finished closing.
	/// </summary>
	public override void OnTweenOutComplete( bool bDestroy )
	{
		base.OnTweenOutComplete( bDestroy );
		
		if( null != _action )
		{
			_action();
		}		
	}
}
