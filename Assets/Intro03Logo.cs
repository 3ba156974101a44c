/*
 * Shows the title logo for a set time, then either opens a language selection popup or goes
 * straight on to the web login state. Visible creates the prefab and arms a static timer and flag.
 * Update counts the timer down to TIME_LOGO, then branches on StringData._bShowLanguagePopup. In
 * the popup, the four language buttons act as one exclusive choice held in _eSettingLanguage. The
 * confirm button stores that choice, reloads install strings and plays a shrink tween. The tween's
 * completion callback sets the intro background, removes the popup and moves the intro on.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class Intro03Logo : PopupScene 
{	
	/// <summary>
	/// Static and not const: Update zeroes it after the first run, so any later Start in the same
	/// session skips setting the logo image.
	/// </summary>
	static float TIME_LOGO = 1f;
	
	/// <summary>
	/// Static, so the timer and flag are shared by every instance; Visible resets both before each
	/// showing.
	/// </summary>
	static float		_fTime;
	static bool			_bUpdate;

	public exSprite		_sprLogo;

	public GameObject	_goLanguagePopup;
	public GameObject	_goLanguagePopupPopup;
	public T3DynamicFont	_dfontLanguageTitle;
	public T3DynamicFont	_dfontLanguageDescrition;
	public List<T3BaseButton>	_listLanguageButton;
	public List<T3DynamicFont>	_listLanguageFont;
	public T3DynamicFont	_dfontConformFont;

	/// <summary>
	/// Starts at the enum's default value; InitPopup checks a button only when this is one of the
	/// four listed languages.
	/// </summary>
	private Defines.LanguageType _eSettingLanguage;

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	//----------------------------------------------------------------------------
	public static void Visible( SIntro intro )
	{
		GameObject goObject = (GameObject)GameObject.Instantiate( Resources.Load("Prefab/Title/Logo") );

		SetParent( goObject, intro.gameObject );

		_fTime = 0f;
		_bUpdate = true;
	}
		
	//----------------------------------------------------------------------------
	public override void Start()
	{
		// While TIME_LOGO is still 1 this sets the logo; after a first run has zeroed it, the logo
		// image is left unset.
		if( 0f < TIME_LOGO )
		{
			AMisc.SetImage( _sprLogo, "Images/intro/logo2", false );
		}
	}	

	//----------------------------------------------------------------------------
	public override void Update()
	{
		if( _bUpdate )
		{
			_fTime += Time.deltaTime;
			
			// With TIME_LOGO at 1 this fires on the first frame where the summed deltaTime passes
			// one second; clearing _bUpdate stops further checks.
			if( TIME_LOGO < _fTime )
			{
				_fTime = 0f;
				_bUpdate = false;
				TIME_LOGO = 0f;
				
				//! 언어 선택 팝업이 필요한 경우에만 보여진다
				if( StringData._bShowLanguagePopup )
				{
					InitPopup();
					SetLanguagePopup( true );

					// The logo sprite becomes a pixel image tinted opaque black (0,0,0,1) while
					// the popup is up.
					AMisc.SetImage( _sprLogo, "Images/Common/pixel", false );
					AMisc.SetChangeColor( ref _sprLogo, 0f, 0f, 0f, 1f );
				}
				else
				{
					// Japanese gets the "intro" background and every other language "intro_etc";
					// SetLanguagePopupOut makes the same choice after the popup closes.
					if( SharedData.GetCurrLanguage() == Defines.LanguageType.JAP )
					{
						SRoot._this.SetIntroBG("Images/intro/intro");
					}
					else
					{
						SRoot._this.SetIntroBG("Images/intro/intro_etc");
					}

					Destroy( gameObject );
					SIntro._this.SetState( SIntro.E_STATE.S04_LOGIN_WEB_LINE );
				}
			}
		}
	}

	void InitPopup ()
	{
		// Network messages 51 to 57 fill the title, description, four language labels and confirm
		// text, so _listLanguageFont needs at least four entries.
		AMisc.SetTextDynamic (_dfontLanguageTitle, StringData.dicNetworkMsg[51].GetDesc ());
		AMisc.SetTextDynamic (_dfontLanguageDescrition, StringData.dicNetworkMsg[52].GetDesc ());
		AMisc.SetTextDynamic (_listLanguageFont[0], StringData.dicNetworkMsg[53].GetDesc ());
		AMisc.SetTextDynamic (_listLanguageFont[1], StringData.dicNetworkMsg[54].GetDesc ());
		AMisc.SetTextDynamic (_listLanguageFont[2], StringData.dicNetworkMsg[55].GetDesc ());
		AMisc.SetTextDynamic (_listLanguageFont[3], StringData.dicNetworkMsg[56].GetDesc ());
		AMisc.SetTextDynamic (_dfontConformFont, StringData.dicNetworkMsg[57].GetDesc ());

		// Clearing every button first, then checking one, keeps a single language checked.
		for (int i = 0;i < _listLanguageButton.Count;i ++)
		{
			_listLanguageButton[i].SetChecked(false);
		}

		switch (_eSettingLanguage)
		{
		case Defines.LanguageType.JAP:		_listLanguageButton[0].SetChecked(true);	break;
		case Defines.LanguageType.ENG:		_listLanguageButton[1].SetChecked(true);	break;
		case Defines.LanguageType.THAI:		_listLanguageButton[2].SetChecked(true);	break;
		case Defines.LanguageType.INNI:		_listLanguageButton[3].SetChecked(true);	break;
		}
	}
	
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch(button.iTag)
		{
		// Confirm: only starts the hide tween here; the background, destroy and state change wait
		// for SetLanguagePopupOut when the tween ends.
		case 20022:
			SetLanguagePopup(false);
			SharedData.SetCurrLanguage(_eSettingLanguage);
			// Strings are cleared and reloaded after the new language is stored, so they load for
			// the chosen language.
			StringData.ClearInstall();
			StringData.LoadInstall();
			break;
		// Tags 20023 to 20026 map to buttons 0 to 3 and to JAP, ENG, THAI and INNI, the same
		// pairing InitPopup uses.
		case 20023:
			_eSettingLanguage = Defines.LanguageType.JAP;
			//누른것만 true
			for (int i = 0;i < _listLanguageButton.Count;i ++)
			{
				_listLanguageButton[i].SetChecked(false);
			}
			_listLanguageButton[0].SetChecked(true);
			break;
		case 20024:
			_eSettingLanguage = Defines.LanguageType.ENG;
			//누른것만 true
			for (int i = 0;i < _listLanguageButton.Count;i ++)
			{
				_listLanguageButton[i].SetChecked(false);
			}
			_listLanguageButton[1].SetChecked(true);
			break;
		case 20025:
			_eSettingLanguage = Defines.LanguageType.THAI;
			//누른것만 true
			for (int i = 0;i < _listLanguageButton.Count;i ++)
			{
				_listLanguageButton[i].SetChecked(false);
			}
			_listLanguageButton[2].SetChecked(true);
			break;
		case 20026:
			_eSettingLanguage = Defines.LanguageType.INNI;
			//누른것만 true
			for (int i = 0;i < _listLanguageButton.Count;i ++)
			{
				_listLanguageButton[i].SetChecked(false);
			}
			_listLanguageButton[3].SetChecked(true);
			break;
		}
	}
	void SetLanguagePopup( bool bEnable )
	{
		if( bEnable == true )
		{
			_goLanguagePopup.SetActive(true);
			// Moves the popup to y 0 to show it; SetLanguagePopupOut parks it back at y 800.
			_goLanguagePopup.transform.localPosition = new Vector3(_goLanguagePopup.transform.localPosition.x, 0f, _goLanguagePopup.transform.localPosition.z);
			_goLanguagePopupPopup.transform.localScale = new Vector3(0.8f,0.8f,1f);
			// Grows the inner popup from 0.8 to full size over 0.2 seconds; iTween then calls
			// SetLanguagePopupIn by name on this object.
			iTween.ScaleTo( _goLanguagePopupPopup, iTween.Hash( "x",1f, "y", 1f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.2f, "oncompletetarget", base.gameObject,  "oncomplete", "SetLanguagePopupIn") );
		}
		else 
		{
			// Shrinks the inner popup to zero over 0.2 seconds; the scene only moves on when
			// iTween calls SetLanguagePopupOut.
			iTween.ScaleTo( _goLanguagePopupPopup, iTween.Hash( "x",0f, "y", 0f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.2f, "oncompletetarget", base.gameObject,  "oncomplete", "SetLanguagePopupOut") );
		}
	}
	/// <summary>
	/// Completion target named by the show tween; it has no work to do.
	/// </summary>
	void SetLanguagePopupIn()
	{
		
	}
	
	/// <summary>
	/// Runs after the shrink tween, so the language read here is the one confirmed in OnTouchUp.
	/// </summary>
	void SetLanguagePopupOut()
	{
		if( SharedData.GetCurrLanguage() == Defines.LanguageType.JAP )
		{
			SRoot._this.SetIntroBG("Images/intro/intro");
		}
		else
		{
			SRoot._this.SetIntroBG("Images/intro/intro_etc");
		}

		_goLanguagePopup.transform.localPosition = new Vector3(_goLanguagePopup.transform.localPosition.x, 800f, _goLanguagePopup.transform.localPosition.z);
		// Position and scale are restored before deactivating, so the popup is back in its hidden
		// layout.
		_goLanguagePopupPopup.transform.localScale = new Vector3(1f,1f,1f);
		_goLanguagePopup.SetActive(false);
		
		Destroy( gameObject );
		SIntro._this.SetState( SIntro.E_STATE.S04_LOGIN_WEB_LINE );
	}
}
