/*
 * Builds a team-name popup used to search for a team, to look up a friend's team, or to confirm
 * adding or removing list entries. InstantiatePrefab loads the prefab, registers it with the main
 * menu and finds its child objects by path. It then plays a scale-in tween with touch blocked
 * until OnCompleteIn runs. Callers then call Init with a mode and a friend record. While an
 * on-screen keyboard is pending, Update copies its finished text into the team-name font and
 * enables or disables the action button. OnTouchUp opens the keyboard, sends a home request chosen
 * by the mode stored in Init, or closes the keyboard.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class PopupFSearch : T3Popup
{
	public T3BaseButton _btnAction;
	public T3DynamicFont _fontTeamName;
	public GameObject _box;
	public GameObject _emblem;
	/// <summary>
	/// Mode stored by Init and returned by GetFriendSearchType; it stays 0 until Init runs.
	/// </summary>
	private int _iHomeFriendSearchType;
	public Defines.STFriend _stFriend;
	/// <summary>
	/// Non-null only while a keyboard opened by tag 6101 is pending; UpdateKey or tag 8000 sets it
	/// back to null.
	/// </summary>
	private TouchScreenKeyboard _touchKeyboard;
	public T3DynamicFont _dfontCancel;

	public PopupFSearch()
	{
		
	}
	
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefab/Popup/PopupFSearch"));
		go.name = "PopupFSearch";
		// Keeps the prefab's x and y, sets z to -100, and passes that position on to SetParent.
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -100f);
		T3BaseObject.SetParent(go, goParent, go.transform.localPosition, Vector3.one);

		// AddComponent with a string attaches the script by name, so the object name set above
		// must match this class name. The child paths looked up below also start with that name.
		PopupFSearch popup = (PopupFSearch)go.AddComponent(go.name);

		SMainMenu._this.AddPopup(popup);
		
		popup.InitFind();
		
    	popup. _btnAction = popup._goOK.GetComponent<T3BaseButton>();
    	popup._fontTeamName = GameObject.Find(go.name + "/bg/fontTeamName").transform.GetComponent<T3DynamicFont>();
    	popup._box = GameObject.Find(go.name + "/bg/box");
    	popup._emblem = GameObject.Find(go.name + "/bg/emblem");
				
		popup._bAbleHardBackButton = true;		
		popup._bAbleBackScene = true;

		popup.SetType(eType);
	   	
		// 현재 팝업이 Open될 tween이 실행되는 동안에는 터치 막기
		T3Loading.SetRun(true);		
		
		// The oncomplete target and name make iTween call OnCompleteIn on this popup after _goBG
		// scales to 1 over 0.3 seconds. That call releases the touch block set just above.
		Hashtable hashTween = iTween.Hash("x", 1f, "y", 1f,
		                                  "easeType", iTween.EaseType.easeInOutQuart, "time", 0.3f,
		                                  "oncompletetarget", popup.gameObject, "oncomplete", "OnCompleteIn");
		
		iTween.ScaleTo(popup._goBG, hashTween);
		popup.SetButtonTag(6018, 8000);

    	popup._dfontCancel = GameObject.Find(go.name + "/bg/btnClose/dfont").transform.GetComponent<T3DynamicFont>();			
		// If key 49 is missing from the network messages, the cancel label shows "-".
		if(StringData.dicNetworkMsg.ContainsKey(49))
		{
			AMisc.SetTextDynamic(popup._dfontCancel, StringData.dicNetworkMsg[49].GetDesc() );  // Cancel Txt
		}
		else
		{
			AMisc.SetTextDynamic(popup._dfontCancel, "-");  // Cancel Txt
		}
		
		return popup;
	}
	
	/// <summary>
	/// Stores the friend and mode, then lays out the popup for that mode. Only mode 1 shows the
	/// input box and enables the action button. Only mode 2 shows the emblem and the friend's team
	/// name. Modes 3 to 5 hide both and tag both buttons 8000. Any other value, such as 9, changes
	/// only the stored fields. A missing string key leaves the title or body empty.
	/// </summary>
	public void Init(int iHomeFriendSearchType, Defines.STFriend stFriend)
	{	
		// 멤버변수 초기화	
		_stFriend = stFriend;
		_iHomeFriendSearchType = iHomeFriendSearchType;

		switch (_iHomeFriendSearchType)		// 0:Cancel, 1:OK, 2:FriendAdd, 3:BlackAdd, 4:SameTeam, 9:FriendList
		{
		//---------------------------------------------------------------------- 팀찾기
		case 1:
			// Text 셋팅
			string FTeamPopupTitle1 = string.Empty;
			string FTeamPopupDesc1 = string.Empty;

			if(StringData.dicGameText.ContainsKey(StringDefine.GAMETEXT_26_TEAMNAME_POPUP_TITLE))
			{
				FTeamPopupTitle1 = StringData.dicGameText[StringDefine.GAMETEXT_26_TEAMNAME_POPUP_TITLE].GetDesc();
			}
			
			if(StringData.dicGameText.ContainsKey(StringDefine.GAMETEXT_29_TEAMNAME_POPUP_DESC))
			{
				FTeamPopupDesc1 = StringData.dicGameText[StringDefine.GAMETEXT_29_TEAMNAME_POPUP_DESC].GetDesc();
			}
			
			SetText(FTeamPopupTitle1, FTeamPopupDesc1);
				
			AMisc.SetTextDynamic(_fontTeamName, string.Empty);
			SetButtonTag(6018, 8000);
			_box.SetActive(true);
			_emblem.SetActive(false);
			_btnAction.SetEnable(true);
			break;
			
		//---------------------------------------------------------------------- 스카웃 신청
		case 2:
			// Text 셋팅
			string FTeamPopupTitle2 = string.Empty;
			string FTeamPopupDesc2 = string.Empty;

			if(StringData.dicGameText.ContainsKey(StringDefine.GAMETEXT_27_FRIEND_ADD_POPUP_TITLE))
			{
				FTeamPopupTitle2 = StringData.dicGameText[StringDefine.GAMETEXT_27_FRIEND_ADD_POPUP_TITLE].GetDesc();
			}
			
			if(StringData.dicGameText.ContainsKey(StringDefine.GAMETEXT_30_FRIEND_ADD_POPUP_DESC))
			{
				FTeamPopupDesc2 = StringData.dicGameText[StringDefine.GAMETEXT_30_FRIEND_ADD_POPUP_DESC].GetDesc();
			}
			
			SetText(FTeamPopupTitle2, FTeamPopupDesc2);

			AMisc.SetTextDynamic(_fontTeamName, _stFriend._strFriendTeamName);
			// Mode 2 puts the body at y -40, modes 3 to 5 put it at y 0, and mode 1 leaves it
			// where it was.
			_fontBody.transform.localPosition = new Vector3(0f, -40f, -1f);
			SetButtonTag(6018, 8000);							
			_box.SetActive(false);
			_emblem.SetActive(true);

			int iLineWidth = _fontTeamName.GetLineWidth();		// 버튼 좌측으로 팀명의 길이만큼 이동
			// Integer division centers the offset. With a line width of 120, x becomes -(60) - 52
			// = -112, which places the emblem left of the centered name.
			_emblem.transform.localPosition = new Vector3(-(iLineWidth / 2) - 52, _emblem.transform.localPosition.y, _emblem.transform.localPosition.z);
			// Uses the stFriend parameter, which is the same value just stored in _stFriend.
			AMisc.SetImageByWeb(_emblem, string.Format("emb{0}",stFriend._sFriendEmblemID), "emblem");	// 로컬없으면 웹에서 읽어들이기
			break;						
			
		//---------------------------------------------------------------------- BlackList 등록
		case 3:
			// Text 셋팅
			string FTeamPopupTitle3 = string.Empty;
			string FTeamPopupDesc3 = string.Empty;

			if(StringData.dicGameText.ContainsKey(StringDefine.GAMETEXT_26_TEAMNAME_POPUP_TITLE))
			{
				FTeamPopupTitle3 = StringData.dicGameText[StringDefine.GAMETEXT_26_TEAMNAME_POPUP_TITLE].GetDesc();
			}
			
			if(StringData.dicGameText.ContainsKey(StringDefine.GAMETEXT_31_BLACKLIST_ADD_POPUP_DESC))
			{
				FTeamPopupDesc3 = StringData.dicGameText[StringDefine.GAMETEXT_31_BLACKLIST_ADD_POPUP_DESC].GetDesc();
			}
			
			SetText(FTeamPopupTitle3, FTeamPopupDesc3);
			AMisc.SetTextDynamic(_fontTeamName, string.Empty);			
			
			_fontBody.transform.localPosition = new Vector3(0f, 0f, -1f);
			SetButtonTag(8000, 8000);
			_box.SetActive(false);
			_emblem.SetActive(false);
			break;

		//---------------------------------------------------------------------- 친구 삭제 확인
		case 4:
			// Text 셋팅
			string FTeamPopupTitle4 = string.Empty;
			string FTeamPopupDesc4 = string.Empty;

			if(StringData.dicGameText.ContainsKey(StringDefine.GAMETEXT_26_TEAMNAME_POPUP_TITLE))
			{
				FTeamPopupTitle4 = StringData.dicGameText[StringDefine.GAMETEXT_26_TEAMNAME_POPUP_TITLE].GetDesc();
			}
			
			if(StringData.dicGameText.ContainsKey(StringDefine.GAMETEXT_32_FRIEND_DEL_POPUP_DESC))
			{
				FTeamPopupDesc4 = StringData.dicGameText[StringDefine.GAMETEXT_32_FRIEND_DEL_POPUP_DESC].GetDesc();
			}
			
			SetText(FTeamPopupTitle4, FTeamPopupDesc4);
			AMisc.SetTextDynamic(_fontTeamName, string.Empty);			
			
			_fontBody.transform.localPosition = new Vector3(0f, 0f, -1f);
			SetButtonTag(8000, 8000);
			_box.SetActive(false);
			_emblem.SetActive(false);						
			break;			
			
		//---------------------------------------------------------------------- Black 삭제 확인
		case 5:
			// Text 셋팅
			string FTeamPopupTitle5 = string.Empty;
			string FTeamPopupDesc5 = string.Empty;

			if(StringData.dicGameText.ContainsKey(StringDefine.GAMETEXT_26_TEAMNAME_POPUP_TITLE))
			{
				FTeamPopupTitle5 = StringData.dicGameText[StringDefine.GAMETEXT_26_TEAMNAME_POPUP_TITLE].GetDesc();
			}
			
			if(StringData.dicGameText.ContainsKey(StringDefine.GAMETEXT_33_BLACKLIST_DEL_POPUP_DESC))
			{
				FTeamPopupDesc5 = StringData.dicGameText[StringDefine.GAMETEXT_33_BLACKLIST_DEL_POPUP_DESC].GetDesc();
			}
			
			SetText(FTeamPopupTitle5, FTeamPopupDesc5);
			AMisc.SetTextDynamic(_fontTeamName, string.Empty);			
			
			_fontBody.transform.localPosition = new Vector3(0f, 0f, -1f);
			SetButtonTag(8000, 8000);
			_box.SetActive(false);
			_emblem.SetActive(false);						
			break;						
		}
	}
	
	public override void Update()
	{
		UpdateKey();
	}
	
	private void UpdateKey()
	{
		// Runs every frame from Update. While a keyboard is pending, the popup sits at y 180,
		// including on the frame its text is read. Once the reference is cleared, the next frame
		// moves it back to the origin.
		if (_touchKeyboard != null)
		{
			if (_touchKeyboard.done == true)
			{
				string strText = _touchKeyboard.text;
				
				// Input is cut to 10 characters, so "abcdefghijkl" becomes "abcdefghij". Empty
				// input disables the action button below.
				if (10 < strText.Length)
				{
					strText = strText.Substring(0, 10);
				}
				
				_fontTeamName.text = strText;
				_fontTeamName.Commit();				
			
				_touchKeyboard = null;
							
				if(0 < strText.Length)
				{
					_btnAction.SetEnable(true);
				}
				else
				{
					_btnAction.SetEnable(false);
				}
			}
			
			// Keyboard 띄우기		 checkbox overKey Bug
			gameObject.transform.localPosition = new Vector3(0f, 180f, 0f);
		}
		else									
		{
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);					    
		}
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
		// --------------------------------------------------------------------
		case 6101:		
			// The keyboard opens with the current name as its initial text. The Init(1) call right
			// after then empties the font and re-enables the action button while the keyboard is
			// up.
			_touchKeyboard = TouchScreenKeyboard.Open(_fontTeamName.text, TouchScreenKeyboardType.EmailAddress);			    		

			// KeyBoard Text Update
			Init(1, _stFriend);		// 팀찾기			    
			break;
			
		// --------------------------------------------------------------------
		case 6018:
			// Branches on the mode stored by Init, not on the layout currently shown.
			switch(GetFriendSearchType())
			{
			case 1:				// 팀찾기
				string HomeFriendSearchTeamName = GetHomeFriendSearchTeamName();
				if(HomeFriendSearchTeamName != null && SharedData.stTeamInfo.strTeamName.Equals(HomeFriendSearchTeamName) != true)		// 팀명 비교 같으면 패스, 대소문자 구분
				{
					// The name is sent as its UTF-8 byte count followed by the bytes. A
					// two-syllable Hangul name is 6 bytes, so the arguments are {6, bytes}.
					UTF8Encoding kUTF8 = new UTF8Encoding();
					byte[] utf8Bytes = kUTF8.GetBytes(_fontTeamName.text);
					
					SHome._this.Request(Defines.E_SERVICE_HOME.TEAM_USE_CHECK, new object[]{utf8Bytes.Length, utf8Bytes});
				}
				break;
					
			case 2:		// 스카웃 신청 -> 팀정보 조회
			case 9:
				// Mode 9 has no layout branch in Init but sends the same team lookup as mode 2,
				// using the friend's team ID.
				SHome._this.Request(Defines.E_SERVICE_HOME.FRIEND_TEAM_SEARCH, new object[]{_stFriend._iFriendTeamID});	// 친구페이지에서 팀정보 조회
				break;
					
			case 3:		// 블랙리스트 신청
			case 4:			// 입력 / 삭제 확인
				Invisible();
				break;
			}
			break;
			
		// --------------------------------------------------------------------
		case 8000:
			// Setting active to false hides the keyboard. Clearing the field stops UpdateKey from
			// reading it, so the popup returns to the origin on the next frame.
			if(null != _touchKeyboard)
			{
				_touchKeyboard.active = false;						
				_touchKeyboard = null;
			}
			break;
		}
	}

	/// <summary>
	/// Holds the keyboard result after truncation to 10 characters, or an empty string after Init
	/// modes 1, 3, 4 or 5.
	/// </summary>
	public string GetHomeFriendSearchTeamName() 
	{ 
		return _fontTeamName.text; 
	}

	public int GetFriendSearchType()
	{
		return _iHomeFriendSearchType;
	}
	
	/// <summary>
	/// Called by name from iTween when the opening tween ends; it pairs with the SetRun(true) in
	/// InstantiatePrefab.
	/// </summary>
	private void OnCompleteIn()
    {
		T3Loading.SetRun(false);
    }
	public enum E_Step { NONE = 0, SEARCH = 1, ADD = 2, ISSELF = 4, ISFRIEND = 9 }	// Init types: 1 search, 2 friend add, 4 same team, 9 friend list
}
