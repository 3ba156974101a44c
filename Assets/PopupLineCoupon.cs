/*
 * Shows a coupon-entry popup with two short text fields, sends their joined text to the message
 * service and shows the server's result code as text. InstantiatePrefab builds and wires the
 * popup, then scales it in while touches are held. Touching a field opens the on-screen keyboard.
 * UpdateKey, polled every frame, copies the finished text back and moves the popup while a
 * keyboard is open. The OK tag sends the request and turns progress on; ResponseCouponResult turns
 * it off and fills the result line.
 */
using UnityEngine;

public class PopupLineCoupon : T3Popup 
{
	/// <summary>
	/// Holds the most recently awakened instance.
	/// </summary>
	public static PopupLineCoupon _this; 
	
	public T3BaseButton	_btnAction;
	
	public T3DynamicFont	_fontTeamName;
	
	public T3DynamicFont	_fontTeamName2;	

	public T3DynamicFont	_fontResult;	
	
	public T3DynamicFont	_btfontClose;

	public GameObject		_box;
	public int ErrorNumber;

	// Use this for initialization
	public override void Awake()
	{
		base.Awake();
		_this = this;
	}

	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		GameObject goPopup = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Popup/PopupLineCoupon"));
		goPopup.name = "PopupLineCoupon";
        // UpdateKey later overwrites the whole local position, z included, on every frame.
        goPopup.transform.localPosition = new Vector3(goPopup.transform.localPosition.x, goPopup.transform.localPosition.y, -100.0f);
		
		T3BaseObject.SetParent(goPopup, goParent, goPopup.transform.localPosition, Vector3.one);
		PopupLineCoupon popupCoupon = (PopupLineCoupon)goPopup.AddComponent(goPopup.name);	
		SMainMenu._this.AddPopup (popupCoupon);
		popupCoupon.InitFind ();

		popupCoupon._btnAction = popupCoupon._goOK.GetComponent<T3BaseButton>();
		
		// The popup is renamed first so that these path lookups under "PopupLineCoupon/bg"
		// resolve.
		popupCoupon._fontTeamName = GameObject.Find(goPopup.name+"/bg/fontTeamName").GetComponent<T3DynamicFont>();
		popupCoupon._fontTeamName2 = GameObject.Find(goPopup.name+"/bg/fontTeamName2").GetComponent<T3DynamicFont>();

		popupCoupon._fontResult = GameObject.Find(goPopup.name+"/bg/fontResult").GetComponent<T3DynamicFont>();

		popupCoupon._box = GameObject.Find(goPopup.name+"/bg/box");
		
#region ButtonSetting
		popupCoupon._bAbleHardBackButton = true;
		popupCoupon._bAbleBackScene = true;
		
		popupCoupon._btfontClose = GameObject.Find(goPopup.name+"/bg/btnClose/dfont").GetComponent<T3DynamicFont>();
		string strMessage = "10007: Promotion Code";
		string strConfirm = "10001: please enter the code";
		if (StringData.dicGameText.ContainsKey(10007))
		{
			strMessage = StringData.dicGameText[10007].GetDesc();
		}
		if (StringData.dicGameText.ContainsKey(10001))
		{
			strConfirm = StringData.dicGameText[10001].GetDesc();
		}

		popupCoupon.SetText(strMessage, strConfirm);	

		popupCoupon._fontResult.text = string.Empty;

		if (StringData.dicGameText.ContainsKey(10006))
		{
			popupCoupon._btfontClose.text = StringData.dicGameText[10006].GetDesc();
		}

		AMisc.SetTextDynamic(popupCoupon._fontResult, popupCoupon._fontResult.text);
		AMisc.SetTextDynamic(popupCoupon._btfontClose, popupCoupon._btfontClose.text);

		// The close label ends up as network message 49, or "-" if that entry is missing,
		// replacing the game-text value set above.
		if(StringData.dicNetworkMsg.ContainsKey(49))
		{
			AMisc.SetTextDynamic(popupCoupon._btfontClose, 
				StringData.dicNetworkMsg[49].GetDesc());
		}
		else
		{
			AMisc.SetTextDynamic(popupCoupon._btfontClose, "-");
		}
#endregion
		
		T3Loading.SetRun(true);
        iTween.ScaleTo(popupCoupon._goBG, iTween.Hash("x", 1.0f, "y", 1.0f,
								"easeType", iTween.EaseType.easeInOutQuart,
								"time", 0.3f,
								"oncompletetarget", popupCoupon.gameObject,
								"oncomplete", "OnCompleteIn" ));

		// OK and close get tags 10005 and 10006, the values OnTouchUp switches on.
		popupCoupon.SetButtonTag(10005, 10006);

		return popupCoupon;
	}
	
	// The opening tween's end (its oncomplete): touches were held while it ran.
	private void OnCompleteIn()
	{
		T3Loading.SetRun(false);
	}

	TouchScreenKeyboard _touchKeyboard;
	
	private int _inputboxNumber = -1;
	public override void Update()
	{
		UpdateKey ();
	}

	private void UpdateKey()
	{
		// While a keyboard is open the popup sits at y 180; once the reference is cleared it
		// returns to the origin.
		if(null != _touchKeyboard)
		{
			if (_touchKeyboard.done)
			{
				string strText = _touchKeyboard.text;
				// Input is cut to four characters, so "ABCDEF" becomes "ABCD".
				if (strText.Length > 4)
				{
					strText = strText.Substring (0, 4);
				}
				if(_inputboxNumber == 0)
				{
					_fontTeamName.text = strText;
					_fontTeamName.Commit();
				}
				else if(_inputboxNumber == 1)
				{
					_fontTeamName2.text = strText;
					_fontTeamName2.Commit();
				}

				_touchKeyboard = null;
				
				// The action button follows only the field just edited: clearing either field
				// disables it even if the other field still has text.
				if(0 < strText.Length)
				{
					_btnAction.SetEnable(true);
				}
				else
				{
					_btnAction.SetEnable(false);
				}
			}
			
			gameObject.transform.localPosition = new Vector3(0.0f, 180.0f, 0.0f);
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);			
		}
	}

	// 네트워크 응답 브로드캐스트 메세지
	public void ResponseCouponResult(int nResult)
	{
		AMisc.Progress(false);

		// For codes 325 to 327 the game-text entry replaces the literal and turns the line red; if
		// the entry is missing, the literal shows in the current color.
		switch(nResult)
		{
		case 325 :
			_fontResult.text = "325, 10002: coupon code no.";
			if(StringData.dicGameText.ContainsKey(10002))
			{
				_fontResult.text = StringData.dicGameText[10002].GetDesc();
				_fontResult._Color = Color.red;
			}

			AMisc.SetTextDynamic(_fontResult, _fontResult.text);
			break;

		case 326 :
			_fontResult.text = "326, 10008: coupon code has already been used.";
			if(StringData.dicGameText.ContainsKey(10008))
			{
				_fontResult.text = StringData.dicGameText[10008].GetDesc();
				_fontResult._Color = Color.red;
			}

			AMisc.SetTextDynamic(_fontResult, _fontResult.text);
			break;

		case 327 :
			_fontResult.text = "327, 10003: coupon code is expired.";
			if(StringData.dicGameText.ContainsKey(10003))
			{
				_fontResult.text = StringData.dicGameText[10003].GetDesc();
				_fontResult._Color = Color.red;
			}

			AMisc.SetTextDynamic(_fontResult, _fontResult.text);
			break;

		case 12 :
			_fontResult.text = "12, system error";
			_fontResult._Color = Color.red;
			AMisc.SetTextDynamic(_fontResult, _fontResult.text);
			break;

		case 3 :
			_fontResult.text = "3, system error";
			_fontResult._Color = Color.red;
			AMisc.SetTextDynamic(_fontResult, _fontResult.text);
			break;

		// The color is not touched here, so it keeps whatever an earlier result set.
		case 0 :
			_fontResult.text = "0, success";
			if(StringData.dicGameText.ContainsKey(10004))
			{
				_fontResult.text = StringData.dicGameText[10004].GetDesc();
			}

			AMisc.SetTextDynamic(_fontResult, _fontResult.text);
			break;
		// Any unlisted code clears the result line.
		default :
			AMisc.SetTextDynamic(_fontResult, string.Empty);
			break;
		}
	}
		
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 10001 :
			_inputboxNumber = 0;
			// The keyboard opens with the field's current text, and the field is blanked on screen
			// until UpdateKey writes the result back.
			_touchKeyboard = TouchScreenKeyboard.Open(_fontTeamName.text, TouchScreenKeyboardType.EmailAddress);
			
			AMisc.SetTextDynamic(_fontTeamName, string.Empty);
			break;
			
		case 10002 :
			_inputboxNumber = 1;
			_touchKeyboard = TouchScreenKeyboard.Open(_fontTeamName2.text, TouchScreenKeyboardType.EmailAddress);
			
			AMisc.SetTextDynamic(_fontTeamName2, string.Empty);
			break;
		case 10005 :
			// The code sent is both fields joined, at most eight characters; the length passed is
			// the string's character count, alongside its UTF-8 bytes.
			string strMessage = _fontTeamName.text+_fontTeamName2.text;

			int iLength = strMessage.Length;
			byte[] byteUTF8 = new System.Text.UTF8Encoding().GetBytes(strMessage);
			
			BaseScene._loginNet._kProxyMessage.RequestCoupon(Defines.E_SERVICE.MESSAGE, iLength, byteUTF8);
			AMisc.Progress(true);
			break;
		case 10006 :
			Invisible(null, string.Empty);			
			break;
		}
	}
}
