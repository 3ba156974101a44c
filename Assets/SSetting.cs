/*
 * Runs the settings screen: on Start it reads the BGM, push and sound-effect flags from
 * PlayerPrefs, paints the three toggle buttons, decides which option rows are visible, fills every
 * label with localized text and hides the progress indicator after a short delay. OnTouchUp
 * dispatches each button by its iTag. The toggles write PlayerPrefs and apply the change at once.
 * The language popup edits a pending language that only the confirm button commits. The buy-info
 * button sends a property request whose reply, ResponseProperty, fills and opens the buy-info
 * popup. Both popups open and close with an iTween scale whose completion callback finishes the
 * work.
 */
using System.Collections.Generic;
using UnityEngine;

public class SSetting : GameScene
{
	/// <summary>
	/// Toggle buttons whose image mirrors the stored flag; SetOnOff paints them at start and
	/// ChangeOnOff repaints them on each press.
	/// </summary>
	public T3Button _btn11BGM, _btn12Push, _btn13FX;
	public T3DynamicFont _dfont11BGMFont, _dfont12PushFont, _dfont13FXFont;

	public exSprite _sprLogOut;
	
	/// <summary>
	/// Indexes here line up with _listOptionFont in ResetString; both lists need at least seven
	/// entries, and row 5's visibility follows the current language.
	/// </summary>
	public List<GameObject> _listOption;
	public List<T3DynamicFont> _listOptionFont;
	
	/// <summary>
	/// Pending language choice: SetOption seeds it from the current language, tags 20023-20026
	/// change it, and only tag 20022 applies it.
	/// </summary>
	Defines.LanguageType _eSettingLanguage;
	
	/// <summary>
	/// Outer container that is activated and moved into or out of view; the inner object below is
	/// the one that is scaled.
	/// </summary>
	public GameObject _goLanguagePopup;
	public GameObject _goLanguagePopupPopup;
	
	public T3DynamicFont _dfontLanguageTitle;
	public T3DynamicFont _dfontLanguageDescrition;
	
	public List<T3BaseButton> _listLanguageButton;
	public List<T3DynamicFont> _listLanguageFont;
	
	public T3DynamicFont _dfontConformFont, _dfontCloseFont;
	
	public GameObject _goBuyInfoPopup;
	public GameObject _goBuyInfoPopupPopup;
	
	public T3DynamicFont _dfontBuyInfoTitle;
	/// <summary>
	/// Needs twelve entries, read as three groups of four: label, value, label, value.
	/// </summary>
	public List<T3DynamicFont> _listBuyInfoValue;
	
	public T3DynamicFont _dfontBuyInfoConformFont;
	
	private PopupLineCoupon _popupLineCoupon = null;
	
	public enum E_REQUEST 
	{
		PROPERTY = 1
	}
	
	/// <summary>
	/// Static handle to the instance whose Awake ran last; it stays set after the scene goes away.
	/// </summary>
	public static SSetting _this = null;
	
	public override void Awake()
	{
		base.Awake();
		
		_this = this;
	}
	
	/// <summary>
	/// Reads game texts by id into the fixed labels; this needs _listOptionFont with at least 7
	/// entries and _listLanguageFont with at least 4.
	/// </summary>
	public void ResetString()
	{	
		AMiscGame.SetGameText(_dfont11BGMFont, 619);
		AMiscGame.SetGameText(_dfont12PushFont, 555);
		AMiscGame.SetGameText(_dfont13FXFont, 620);
		
		AMiscGame.SetGameText(_listOptionFont[0], 556);
		AMiscGame.SetGameText(_listOptionFont[1], 10007);
		AMiscGame.SetGameText(_listOptionFont[2], 601);
		AMiscGame.SetGameText(_listOptionFont[3], 602);
		AMiscGame.SetGameText(_listOptionFont[4], 603);
		AMiscGame.SetGameText(_listOptionFont[5], 604);
		AMiscGame.SetGameText(_listOptionFont[6], 1105);
		
		AMiscGame.SetGameText(_dfontLanguageTitle, 603);
		AMiscGame.SetGameText(_dfontLanguageDescrition, 621);
		
		AMiscGame.SetGameText(_listLanguageFont[0], 1101);
		AMiscGame.SetGameText(_listLanguageFont[1], 1102);
		AMiscGame.SetGameText(_listLanguageFont[2], 1103);
		AMiscGame.SetGameText(_listLanguageFont[3], 1104);
		
		// The confirm and close captions come from the network message table, and show "-" when
		// the key is missing, so the method never throws on an absent entry.
		if (StringData.dicNetworkMsg.ContainsKey(47)) {
			AMisc.SetTextDynamic(_dfontConformFont, StringData.dicNetworkMsg[47].GetDesc());
		} else {
			AMisc.SetTextDynamic(_dfontConformFont, "-");
		}
		
		if (StringData.dicNetworkMsg.ContainsKey(49)) {
			AMisc.SetTextDynamic(_dfontCloseFont, StringData.dicNetworkMsg[49].GetDesc());
		} else {
			AMisc.SetTextDynamic(_dfontCloseFont, "-");
		}
	}
	
	/// <summary>
	/// Sets which option rows are shown; rows 0 and 6 stay hidden, and rows 1 and 5 are decided by
	/// the checks below.
	/// </summary>
	void SetOption()
	{
		_listOption[0].SetActive(false);
		_listOption[1].SetActive(false);		// 10007 일괄 메일 ON
		_listOption[2].SetActive(true);		// 601 게임이용규칙
		_listOption[3].SetActive(true);		// 602 개인 정보 취급 방식
		_listOption[4].SetActive(true);		// 603 LINE FAQ
		_listOption[5].SetActive(true);		// 604 지원 센터
		_listOption[6].SetActive(false);
		
		// This check sets row 5's final visibility from the current language and overrides the
		// unconditional value set above.
		if (SharedData.GetCurrLanguage() == Defines.LanguageType.JAP) {
			_listOption[5].SetActive(true);		// 일본어 경우에만 표시.
		} else {
			_listOption[5].SetActive(false);		// 일본어 경우에만 표시.
		}
		
		_eSettingLanguage = SharedData.GetCurrLanguage();
		
		// Row 1 appears only while event entry 100 exists with display type 11 and the server time
		// lies inside its window, both ends included; with start 1000 and finish 2000, a time of
		// 2000 shows the row and 2001 leaves it hidden.
		if (SharedData._dicEventDisplay != null
			&& SharedData._dicEventDisplay.ContainsKey(100)
			&& SharedData._dicEventDisplay[100].byDisplayType == 11
			&& SharedData._dicEventDisplay[100].iStartDate <= SharedData.iServerTimeSec
			&& SharedData.iServerTimeSec <= SharedData._dicEventDisplay[100].iFinishDate)
		{
			_listOption[1].SetActive(true);
		}
	}
	
	public override void Start()
	{
		base.Start();
		
		SRoot._this.SetBG("bg_login");
		
		// Each flag defaults to 1 when no key is stored, so a first run shows every toggle as on.
		int iBGM = GetPrefBGM(); 
		int iFX = GetPrefFX();
		int iPush = GetPrefPush();
		
		// Each toggle button gets the image matching its stored preference here.
		SetOnOff(iBGM, ref _btn11BGM);
		SetOnOff(iPush, ref _btn12Push);
		SetOnOff(iFX, ref _btn13FX);
		
		SetOption();
		
		ResetString();
		
		SMainMenu._this._scrStatusBar.TweenUp(0.4f);
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
		
		// Invoke finds StartDelay by its name, so renaming that method silently stops the progress
		// indicator from being hidden.
		Invoke("StartDelay", 0.3f);
	}
	
	void StartDelay()
	{
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// A value of 0 shows the off image, and any other value shows the on image.
	/// </summary>
	void SetOnOff(int iOn, ref T3Button button)
	{
		if(iOn == 0)
		{
			button.SetImage("Images/New/Setting/btn_off", string.Empty, string.Empty);
		}
		else
		{
			button.SetImage("Images/New/Setting/btn_on", string.Empty, string.Empty);
		}
	}
	
	/// <summary>
	/// Flips the value in place and repaints the button to match: 0 becomes 1, and any other value
	/// becomes 0, so a stored 2 turns into 0.
	/// </summary>
	void ChangeOnOff(ref int iOn, ref T3Button button)
	{
		if(iOn == 0)
		{
			iOn = 1;
			button.SetImage("Images/New/Setting/btn_on", string.Empty, string.Empty);
		}
		else
		{
			iOn = 0;
			button.SetImage("Images/New/Setting/btn_off", string.Empty, string.Empty);
		}
	}
	
	/// <summary>
	/// Calls Init on every use; only the value 1 registers with the callback, and any other value
	/// unregisters.
	/// </summary>
	public static void SetPush(int iPush, T3PushMessage._onRegister delegateOnRegister)
	{
		T3PushMessage.Init();
		
		if(iPush == 1)
		{
			T3PushMessage.Register(delegateOnRegister);
		}
		else
		{
			T3PushMessage.UnRegister();
		}
	}
	
	/// <summary>
	/// Unknown tags fall through the switch and do nothing.
	/// </summary>
	public override void OnTouchUp (T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
			case 20001:
			{
				// Each toggle re-reads the stored value instead of keeping a field, so the button,
				// PlayerPrefs and the sound system are always derived from the same number.
				int iBGM = GetPrefBGM();
				ChangeOnOff(ref iBGM, ref _btn11BGM);
				PlayerPrefs.SetInt("BGM", iBGM);
				
				// The BGM is enabled only when the stored value is exactly 1.
				SoundSystem.EnableBGM = iBGM == 1 ? true : false;
				break;
			}
			
			case 20002:
			{
				int iPush = GetPrefPush();
				ChangeOnOff(ref iPush, ref _btn12Push);
				PlayerPrefs.SetInt("PUSH", iPush);

				SetPush(iPush, SRoot.OnRegister);
				break;
			}
			
			case 20003:
			{
				int iFX = GetPrefFX();
				ChangeOnOff(ref iFX, ref _btn13FX);
				PlayerPrefs.SetInt("FX", iFX);
				
				SoundSystem.EnableFX = iFX == 1 ? true : false;
				break;
			}
			case 20004:
			{
				AMisc.Progress(true, false);
				gameObject.AddComponent<CustomCenter>();
				break;
			}
			case 20005:
			{
				// The popup instance is kept in a field; nothing else here reads it.
				_popupLineCoupon = (PopupLineCoupon)PopupLineCoupon.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE);
				break;
			}
			
			
			case 20011:
			{
				T3LinePlugin.ShowBoardWithTermId("notice", string.Empty, string.Empty);	
				break;
			}
			
			case 20012:
			{
				T3LinePlugin.ShowBoardWithTermId("help", string.Empty, string.Empty);	
				break;
			}
			
			case 20013:
			{
				// Opens the popup and clears every check, then checks the button for the pending
				// language. Index order is JAP 0, ENG 1, THAI 2, INNI 3, the same as tags
				// 20023-20026; any other language leaves no button checked.
				SetLanguagePopup(true);
				
				for(int i=0; i<_listLanguageButton.Count; i++)
				{
					_listLanguageButton[i].SetChecked(false);
				}
				
				switch(_eSettingLanguage)
				{
					case Defines.LanguageType.JAP:
					{
						_listLanguageButton[0].SetChecked(true);
						break;
					}	
					
					case Defines.LanguageType.ENG:
					{
						_listLanguageButton[1].SetChecked(true);
						break;
					}	
					
					case Defines.LanguageType.THAI:
					{
						_listLanguageButton[2].SetChecked(true);
						break;
					}	
					
					case Defines.LanguageType.INNI:
					{
						_listLanguageButton[3].SetChecked(true);
						break;
					}	
				}
				
				break;	
			}
			
			case 20014:
			{
				// This only sends the request; the popup opens later, when ResponseProperty
				// handles the reply.
				Request((int)E_REQUEST.PROPERTY);	
				break;
			}
			
			case 20015:
			{
				T3LinePlugin.Logout(SharedData.stAuthLine.bAuthIsLine);
				break;
			}
			
			case 20021:
			{
				// Closes without resetting _eSettingLanguage, so a cancelled pick is still the
				// pending one when the popup is reopened.
				SetLanguagePopup(false);	
				break;
			}
			
			case 20022:
			{
				// Work happens only when the choice differs from the current language: it clears
				// SHome._bInitHome, switches StringData, and clears and drops
				// _dicEvaluationAbilityString.
				if(_eSettingLanguage != SharedData.GetCurrLanguage())
				{
					SHome._bInitHome = false;
					StringData.ChangeLanguage(_eSettingLanguage);
					
					if(SharedData._dicEvaluationAbilityString != null)
					{
						SharedData._dicEvaluationAbilityString.Clear();
					}
					SharedData._dicEvaluationAbilityString = null;
				}
				
				SetLanguagePopup(false);
				break;
			}
			
			case 20023:
			{
				_eSettingLanguage = Defines.LanguageType.JAP;
				
				// Unchecks every button before checking one, so the buttons act as a single-choice
				// group.
				for(int i=0; i<_listLanguageButton.Count; i++)
				{
					_listLanguageButton[i].SetChecked(false);
				}
				
				_listLanguageButton[0].SetChecked(true);
				break;	
			}
			
			case 20024:
			{
				_eSettingLanguage = Defines.LanguageType.ENG;
				
				for(int i=0; i<_listLanguageButton.Count; i++)
				{
					_listLanguageButton[i].SetChecked(false);
				}
				
				_listLanguageButton[1].SetChecked(true);
				break;	
			}
			
			case 20025:
			{
				_eSettingLanguage = Defines.LanguageType.THAI;
				
				for(int i=0; i<_listLanguageButton.Count; i++)
				{
					_listLanguageButton[i].SetChecked(false);
				}
				
				_listLanguageButton[2].SetChecked(true);
				break;	
			}
			
			case 20026:
			{
				_eSettingLanguage = Defines.LanguageType.INNI;
				
				for(int i=0; i<_listLanguageButton.Count; i++)
				{
					_listLanguageButton[i].SetChecked(false);
				}
				
				_listLanguageButton[3].SetChecked(true);
				break;	
			}
			
			case 20031:
			{
				SetBuyInfo(false);	
				break;
			}
		}
	}
	
	/// <summary>
	/// Returns 1 when the key has never been written.
	/// </summary>
	public static int GetPrefBGM()
	{
		return PlayerPrefs.GetInt("BGM", 1);
	}
	
	public static int GetPrefFX()
	{
		return PlayerPrefs.GetInt("FX", 1);
	}
	
	public static int GetPrefPush()
	{
		return PlayerPrefs.GetInt("PUSH", 1);
	}
	
	
	/// <summary>
	/// Base.Request runs first, then _iRequestState is read. When the login socket is disconnected
	/// the method returns silently and shows no progress. Otherwise it shows progress and makes
	/// this scene the receiver before sending.
	/// </summary>
	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);
		
		if (false == BaseScene._loginNet._socket.IsConnected())
			return;

		AMisc.Progress(true, true);
		BaseScene._loginNet.SetScene(this);
		
		switch (_iRequestState) 
		{
			case (int)E_REQUEST.PROPERTY:
			{
				BaseScene._loginNet._kProxyCache.RequestProperty(Defines.E_SERVICE.CACHE);
				break;
			}
		}
	}
	
	/// <summary>
	/// Fills the twelve buy-info slots as pairs: label 635 with the real amount, then label 636
	/// with the other amount, for the three currencies in turn. "n0" adds group separators, so in
	/// an en-US culture 12345 becomes "12,345". The method then opens the popup and hides the
	/// progress indicator that Request showed.
	/// </summary>
	public void ResponseProperty(int nGoldenBall, int nRealGoldenBall, int nFund, int nRealFund, int nDPoint, int nSocialPoint, int nRealDPoint)
	{
		AMiscGame.SetGameText(_listBuyInfoValue[0], 635);
		AMisc.SetTextDynamic(_listBuyInfoValue[1], string.Format(AMiscGame.GetGameText(283), nRealGoldenBall.ToString("n0")));
		AMiscGame.SetGameText(_listBuyInfoValue[2], 636);
		AMisc.SetTextDynamic(_listBuyInfoValue[3], string.Format(AMiscGame.GetGameText(283), nGoldenBall.ToString("n0")));
		
		
		AMiscGame.SetGameText(_listBuyInfoValue[4], 635);
		AMisc.SetTextDynamic(_listBuyInfoValue[5], string.Format(AMiscGame.GetGameText(283), nRealFund.ToString("n0")));
		AMiscGame.SetGameText(_listBuyInfoValue[6], 636);
		AMisc.SetTextDynamic(_listBuyInfoValue[7], string.Format(AMiscGame.GetGameText(283), nFund.ToString("n0")));
		
		
		AMiscGame.SetGameText(_listBuyInfoValue[8], 635);
		AMisc.SetTextDynamic(_listBuyInfoValue[9], string.Format(AMiscGame.GetGameText(283), nRealDPoint.ToString("n0")));
		AMiscGame.SetGameText(_listBuyInfoValue[10], 636);
		AMisc.SetTextDynamic(_listBuyInfoValue[11], string.Format(AMiscGame.GetGameText(283), nDPoint.ToString("n0")));
		
		AMiscGame.SetGameText(_dfontBuyInfoTitle, 604);
		AMiscGame.SetGameText(_dfontBuyInfoConformFont, 572);
		
		SetBuyInfo(true);
		AMisc.Progress(false, true);
	}
	
	
	/// <summary>
	/// On open it activates the container, moves it to y -50 and grows the inner object from 0.1 to
	/// 1 over 0.4 s. On close it only shrinks the inner object to 0.1, and SetLanguagePopupOut does
	/// the rest when the tween ends.
	/// </summary>
	void SetLanguagePopup(bool bEnable)
	{
		if(bEnable)
		{
			_goLanguagePopup.SetActive(true);
			_goLanguagePopup.transform.localPosition = new Vector3(_goLanguagePopup.transform.localPosition.x, -50.0f, _goLanguagePopup.transform.localPosition.z);
			
			_goLanguagePopupPopup.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
			// iTween calls the completion method by name on gameObject, so renaming
			// SetLanguagePopupIn or SetLanguagePopupOut breaks the callback.
			iTween.ScaleTo(_goLanguagePopupPopup, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "SetLanguagePopupIn"));
		}
		else
		{
			iTween.ScaleTo(_goLanguagePopupPopup, iTween.Hash("x", 0.1f, "y", 0.1f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "SetLanguagePopupOut"));
		}
	}
	
	void SetLanguagePopupIn()
	{
		
	}
	
	/// <summary>
	/// Rechecks row 5 because the language may have just changed. It then parks the container at y
	/// 800 and restores scale 1 before deactivating, so the next open starts from a known state.
	/// </summary>
	void SetLanguagePopupOut()
	{
		if(SharedData.GetCurrLanguage() == Defines.LanguageType.JAP)
		{
			_listOption[5].SetActive(true);		// 일본어 경우에만 표시.
		}
		else
		{
			_listOption[5].SetActive(false);		// 일본어 경우에만 표시.
		}
		
		_goLanguagePopup.transform.localPosition = new Vector3(_goLanguagePopup.transform.localPosition.x, 800.0f, _goLanguagePopup.transform.localPosition.z);
		_goLanguagePopupPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_goLanguagePopup.SetActive(false);
	}
	
	/// <summary>
	/// Works the same way as SetLanguagePopup, but for the buy-info popup, and finishes in
	/// SetBuyInfoOut.
	/// </summary>
	void SetBuyInfo(bool bEnable)
	{
		if(bEnable)
		{
			_goBuyInfoPopup.SetActive(true);
			_goBuyInfoPopup.transform.localPosition = new Vector3(_goBuyInfoPopup.transform.localPosition.x, -50.0f, _goBuyInfoPopup.transform.localPosition.z);
			
			_goBuyInfoPopupPopup.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
			iTween.ScaleTo(_goBuyInfoPopupPopup, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "SetBuyInfoIn"));
		}
		else
		{
			iTween.ScaleTo(_goBuyInfoPopupPopup, iTween.Hash("x", 0.1f, "y", 0.1f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "SetBuyInfoOut"));
		}
	}
	
	void SetBuyInfoIn()
	{
		
	}
	
	void SetBuyInfoOut()
	{
		_goBuyInfoPopup.transform.localPosition = new Vector3(_goBuyInfoPopup.transform.localPosition.x, 800.0f, _goBuyInfoPopup.transform.localPosition.z);
		_goBuyInfoPopupPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_goBuyInfoPopup.SetActive(false);
	}
}
