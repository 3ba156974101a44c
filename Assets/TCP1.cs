/*
 * Handles the team-name page of the wizard: a short intro sequence driven by _iPageSub, a touch
 * keyboard for typing the name, and the button that reserves it. _iPageSub starts at 3, and each
 * 8001 tap lowers it by one to step from intro prompts to the input panel. Update polls the
 * keyboard every frame, checks the length of the entered text, and passes accepted names to
 * STeamCreate.SetTeamName. The 9990 button checks the stored name and sends its UTF-8 bytes with
 * their count as the reserve request.
 */
using UnityEngine;
using System.Text;
using Defines;

public class TCP1 : PopupScene
{
	public T3DynamicFont			_dfontCommit;
	public GameObject				_goNameBG;

	T3DynamicFont					_fontTeamName; 

	private TouchScreenKeyboard	_touchKeyboard = null;

	/// <summary>
	/// Intro sub-step; it counts down 3, 2, 1, then stays at 0.
	/// </summary>
	int 							_iPageSub = 3;
	GameObject 						_goP1;
	/// <summary>
	/// Static flag set true in Start and whenever the input panel opens, and cleared by
	/// STeamCreate.ResponseReserveTeamName.
	/// </summary>
	public static bool 				_bShowInputEditor;
	
	public override void OnDestroy()
	{
		base.OnDestroy();

		_fontTeamName	= null;
		_touchKeyboard	= null;
	}

	public override void Start ()
	{
		base.Start();
		
		AMisc.SetTextDynamic("P1/namebg/fontLimit", StringData.GetStringFromGameText(T3Lua.GetString("RESERVE_TEAMNAME")));
		_fontTeamName 	= GameObject.Find("fontTeamName").GetComponent<T3DynamicFont>();

		AMiscGame.SetGameText(_dfontCommit, 572);

		_bShowInputEditor = true;
	}

	public override void Update()
	{
		base.Update();
		UpdateKey();

		if ( null != _goNameBG )
		{
			// The name background sits at y 70 normally and moves to 170 while a keyboard is open.
			float fY = 70f;
			if (null != _touchKeyboard)
			{
				fY = 170f;
			}
			_goNameBG.transform.localPosition = new Vector3(_goNameBG.transform.localPosition.x, fY, _goNameBG.transform.localPosition.z);
		}
	}

	private void UpdateKey()
	{
		if ( null != _touchKeyboard && _touchKeyboard.done)
		{
			string strName = _touchKeyboard.text;
			// A null result discards the keyboard without changing the name.
			if (null == strName) {
				_touchKeyboard = null;
				return;
			}
			// Accepts 2 to 10 characters; a rejected entry shows error 10004 only when no name has
			// been set yet, otherwise the previous name is kept silently.
			if ( 2 > strName.Length || 10 < strName.Length ) 
			{
				if(0  == STeamCreate._this._strTeamName.Length )
				{
					if (StringData.dicErrorInfo.ContainsKey(10004))
					{
						string strError = StringData.dicErrorInfo[10004].GetDesc();
						BaseScene.Toast(strError, 3f);
					}
				}
				_touchKeyboard = null;
				return;
			}
			STeamCreate._this.SetTeamName( strName );
			
			_fontTeamName.text = strName;
			_fontTeamName.Commit();
			_touchKeyboard = null;
		}
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (T3Loading.IsRun()) {	return;	}
		// Reacts only while page 1 is the current wizard page.
		if ( STeamCreate._this._iPage != 1 ) {	return;	}
		
		switch(button.iTag)
		{
			case 1111:
			{
				try
				{
					_touchKeyboard = TouchScreenKeyboard.Open(string.Empty);
				}
				catch(System.Exception e)
				{
					BaseScene.Toast("a1 : " + e.ToString(), 50f);
				}
			}break;
			case 8001:
			{
				// Mathf.Max stops the countdown at 0, so extra taps on the final step do not go
				// negative.
				_iPageSub = Mathf.Max(0, _iPageSub-1);
				Visible();
			}break;
			case 9990:
			{
				// This check requires 3 to 10 characters; shorter or longer names open a popup and
				// nothing is sent.
				if ( 3 > STeamCreate._this._strTeamName.Length || 10 < STeamCreate._this._strTeamName.Length ) 
				{	PopupTeamCreate.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK);		return;	}
				
				UTF8Encoding encoding 	= new System.Text.UTF8Encoding();
				// The length sent is counted in UTF-8 bytes, not characters, so multibyte
				// characters make it larger than the string length.
				uint iByteSize 			= (uint)encoding.GetByteCount(STeamCreate._this._strTeamName);
				byte[] bTeamName		= encoding.GetBytes(STeamCreate._this._strTeamName);
				
				STeamCreate._this.Request((int)STeamCreate.E_REQUEST_TYPE.E_REQUEST_RESERVE_TEAMNAME, (int)iByteSize, bTeamName);
			}break;
		}
	}

	public void Visible()
	{
		if (null == _goP1) _goP1 = GameObject.Find("P1");

		switch(_iPageSub)
		{
		case 3:
			{
				STeamCreate._this.SetBottomBar(false, false, false);	//hide ok btn
				AMisc.SetTextDynamic("fontTeamName", StringData.GetStringFromGameText(T3Lua.GetString("TC_CAPTION")));
				_goP1.SetActive( false );
				PopupGirl.Visible(100001, true);
				_touchKeyboard = null;
			}break;
		case 2:
			{
				PopupGirl.Visible(100002, true);
			}break;
		case 0:
		case 1:
			{
				_touchKeyboard = null;
				STeamCreate._this.SetBottomBar(false, false, false);
				PopupGirl.Invisible();
				_goP1.SetActive( true );

				if (_iPageSub == 1)
				{
					// Setting 0 right away means the slide-in animation plays only on the first
					// entry; later calls at 0 just reopen the keyboard.
					_iPageSub = 0;
					iTween.MoveFrom(_goP1, 
					                iTween.Hash("x", 1500f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f,
					            		"delay", 0.2f));
					try
					{
						_touchKeyboard = TouchScreenKeyboard.Open(string.Empty);
					}
					catch(System.Exception e)
					{
						BaseScene.Toast("a2 : " + e.ToString(), 50f);
					}
				}
				else
				{
					try
					{
						_touchKeyboard = TouchScreenKeyboard.Open(string.Empty);
					}
					catch(System.Exception e)
					{
						BaseScene.Toast("a3 : " + e.ToString(), 50f);
					}
				}

				_bShowInputEditor = true;
			}break;
		}
	}
}
