/*
 * Modal popup with a header, body, optional icon and OK/Close buttons, built from the
 * "Prefab/Popup/Popup" resource. InstantiatePrefab adds the requested popup class by name and lets
 * InitFind look up the child objects and default button labels. It then grows the background from
 * zero scale and lays out the buttons by type. Closing runs in reverse: Invisible or Back shrinks
 * the background over 0.3 seconds while T3Loading runs, and the tween's completion calls
 * OnComplete, which fires the optional callback and destroys the popup.
 */
using UnityEngine;

public class T3Popup : PopupScene
{
	public delegate void Complete( );

	public enum E_TYPE
	{
		CLOSE = 0,
		OK,
		OK_CLOSE
	};

	public GameObject	_goBG;
	public GameObject	_goOK;
	public GameObject	_goClose;
	public GameObject	_goDark;
	public T3DynamicFont _fontHead;
	public T3DynamicFont _fontBody;
	public T3DynamicFont _fontOK;
	public T3DynamicFont _fontClose;
	public exSprite		_icon;

	public bool			_bAbleHardBackButton;
	public bool			_bAbleBackScene;

	private Complete	_delComplete = null;

	private GameObject	_goTweenTarget;
	private string		_strComplete = string.Empty;

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public static T3Popup InstantiatePrefab( GameObject goParent, E_TYPE eType, string strClassName = "T3Popup", bool bAbleHardBackButton = true, bool bAbleBackScene = true )
	{
		GameObject		go			= (GameObject)Instantiate( Resources.Load("Prefab/Popup/Popup") );
		go.name = "Popup";
		T3BaseObject.SetParent(  go, goParent, go.transform.localPosition, Vector3.one );

		// The component type comes from strClassName, so subclasses can use this factory; the cast
		// needs that class to derive from T3Popup.
		T3Popup popup = (T3Popup)go.AddComponent( strClassName );
		
		// InitFind must run before the tween and SetType, because both use _goBG and the button
		// objects it finds.
		popup.InitFind();
		
		// 애니메이션: 생성
		iTween.ScaleTo(	popup._goBG, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.3f) );
		popup.SetType( eType );

		if( null != SMainMenu._this )
		{
			popup._bAbleHardBackButton = bAbleHardBackButton;
			popup._bAbleBackScene = bAbleBackScene;
			// Only popups that take part in back navigation are handed to the main menu, and the
			// two flags are stored only when a main menu exists.
			if( bAbleBackScene )
			{
				SMainMenu._this.AddPopup( popup );
			}
		}

		AMisc.Progress(false, true, -1);

		return popup;
	}

	protected virtual void InitFind()
	{
		// Only the first direct child named "bg" is used; without it the method logs and stops,
		// leaving every other reference unset.
		for( int i = 0; i < this.transform.childCount; ++i )
		{
			if( 0 == this.transform.GetChild( i ).name.CompareTo("bg") )
			{
				_goBG = this.transform.GetChild( i ).gameObject;
				break;
			}
		}
		
		if( null == _goBG )
		{
			Debug.Log("error goBG is NULL");
			return ;
		}

		for( int i = 0; i < _goBG.transform.childCount; ++i )
		{
			Transform child = _goBG.transform.GetChild( i );
			if( 0 == child.name.CompareTo("btnOK") )
			{
				_goOK = child.gameObject;
				
				// Button labels are read only from a first child named "dfont"; otherwise the font
				// reference stays null.
				GameObject goText = child.GetChild( 0 ).gameObject;
				if( 0 == goText.name.CompareTo( "dfont" ) )
				{
					_fontOK = goText.GetComponent< T3DynamicFont >();
				}
			}
			else if( 0 == child.name.CompareTo("btnClose") )
			{
				_goClose = child.gameObject;
				
				GameObject goText = child.GetChild( 0 ).gameObject;
				if( 0 == goText.name.CompareTo( "dfont" ) )
				{
					_fontClose = goText.GetComponent< T3DynamicFont >();
				}
			}
			else if( 0 == child.name.CompareTo("fontHead") )
			{
				GameObject goText = child.gameObject;
				if( null != goText )
				{
					_fontHead = goText.GetComponent< T3DynamicFont >();
				}
			}
			else if( 0 == child.name.CompareTo("fontBody") )
			{
				GameObject goText = child.gameObject;
				if( null != goText )
				{
					_fontBody = goText.GetComponent< T3DynamicFont >();
				}
			}
			else if( 0 == child.name.CompareTo("icon") )
			{
				GameObject goIcon = child.gameObject;
				if( null != goIcon )
				{
					_icon = goIcon.GetComponent< exSprite >();
				}
			}
		}
		
		// 초기 스케일
		_goBG.transform.localScale = new Vector3( 0.0f , 0.0f , 1.0f );
		
		// OK and Close labels come from the network message table and fall back to "-" when the
		// entry is missing.
		if( StringData.dicNetworkMsg.ContainsKey( 47 ) )
		{	
			AMisc.SetTextDynamic( _fontOK,		StringData.dicNetworkMsg[ 47 ].GetDesc() );
		}
		else
		{
			AMisc.SetTextDynamic( _fontOK,		"-" );
		}
		
		if( StringData.dicNetworkMsg.ContainsKey( 48 ) )
		{	
			AMisc.SetTextDynamic( _fontClose,	StringData.dicNetworkMsg[ 48 ].GetDesc() );
		}
		else
		{
			AMisc.SetTextDynamic( _fontClose,	"-" );
		}
	}

	public virtual void SetText( string strHead, string strBody )
	{
		AMisc.SetTextDynamic( _fontHead, strHead );
		AMisc.SetTextDynamic( _fontBody, strBody );
	}

	public virtual void SetButtonText( string strButton )
	{
		AMisc.SetTextDynamic( _fontOK, strButton );
	}

	public virtual void SetButtonText( string strOk, string strCancel )
	{
		AMisc.SetTextDynamic( _fontOK, strOk );
		AMisc.SetTextDynamic( _fontClose, strCancel );
	}

	public virtual void SetType( E_TYPE eType )
	{
		switch( eType )
		{
			case E_TYPE.CLOSE:
				_goOK.SetActive( false );
				_goClose.SetActive( true );
				_goClose.transform.localPosition = new Vector3( 0.0f, _goClose.transform.localPosition.y, _goClose.transform.localPosition.z );
			break;
			case E_TYPE.OK:
				_goOK.SetActive( true );
				_goOK.transform.localPosition = new Vector3( 0.0f, _goOK.transform.localPosition.y, _goOK.transform.localPosition.z );
				_goClose.SetActive( false );
			break;
			// With both buttons shown, they sit at x = -105 and 105 and keep their y and z.
			// Single-button layouts centre the shown button at x = 0.
			case E_TYPE.OK_CLOSE:
				_goOK.SetActive( true );
				_goOK.transform.localPosition = new Vector3( -105.0f, _goOK.transform.localPosition.y, _goOK.transform.localPosition.z );
				_goClose.SetActive( true );
				_goClose.transform.localPosition = new Vector3( 105.0f, _goClose.transform.localPosition.y, _goClose.transform.localPosition.z );
			break;
		}
	}

	public virtual void SetButtonTag( int iTagOK, int iTagClose = 0 )
	{
		if( null != _goOK )
		{
			_goOK.GetComponent<T3BaseButton>().iTag = iTagOK;
		}
		
		if( null != _goClose )
		{
			_goClose.GetComponent<T3BaseButton>().iTag = iTagClose;
		}
	}

	public virtual void SetDark( bool bVisible )
	{
		if( null == _goDark )
		{
			_goDark = GameObject.Find( "Popup/dark" );
		}
		
		_goDark.SetActive( bVisible );
	}


	public virtual void Back()
	{
		Debug.Log( "Popup Back" );
		try
		{
			if( null != this.gameObject )
			{
				// With no target set by Invisible, the tween calls this popup's OnComplete when
				// the shrink ends.
				if( null == _goTweenTarget )
				{
					_goTweenTarget = this.gameObject;
					_strComplete = "OnComplete";
				}
	
				// Marked running for the close animation; OnComplete clears it.
				T3Loading.SetRun( true );
				iTween.ScaleTo(	_goBG, iTween.Hash("x", 0.0f, "y", 0.0f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.3f, "oncompletetarget", _goTweenTarget, "oncomplete", _strComplete ));
			}				
		}
		catch{}
	}

	public virtual void Invisible( GameObject goTweenTarget = null,  string strComplete = "" )
	{
		// A custom target and method replace OnComplete, so the callback, the destruction and
		// T3Loading.SetRun( false ) then happen only if that target does them.
		_goTweenTarget = goTweenTarget;
		_strComplete = strComplete;
		// With a main menu, closing goes through its back-scene handling; otherwise the popup
		// closes itself through Back.
		if( null != SMainMenu._this )
		{
			SMainMenu._this.BackScene( false , false );
		}
		else
		{
			Back();
		}
	}

	protected virtual void OnComplete()
	{
		// The callback runs before the object is destroyed, so it can still read the popup's
		// fields.
		if( _delComplete != null )
		{
			_delComplete();
		}

		GameObject.DestroyImmediate( this.gameObject );
		T3Loading.SetRun( false );
	}

	public void SetComplete( Complete delComplete )
	{
		_delComplete = delComplete;
	}
}
