/*
 * Shows the evaluation popup for one player: four evaluation slots and two purchasable evaluation
 * items, and sends purchase requests to the server. SetEvaluation builds the item table once from
 * SharedData.listItems, stores the player, places the panels and fills the item cards and slots. A
 * touch opens a confirmation popup and stores its type and option in fields, and confirming in
 * PopupOut sends a RequestBuyItem based on them. The server response handlers copy the new
 * evaluation values into both this player and SCard's selected player, play a slot effect, then
 * redraw. SetEvaluation must run with bInit true first, because _listEffect is created only there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
* @class		CardMenuEvaluation
* @brief		평가하기
*/
public class CardMenuEvaluation : PopupScene
{
	/// <summary>
	/// Set in Awake so other code can reach the live instance.
	/// </summary>
	public static CardMenuEvaluation	_this;

	public GameObject				_goPenel;						// 판넬

	public List<exSprite>			_listEvaluationListBG;			// 평가하기 목록 배경이미지
	public List<exSprite>			_listEvaluationListCheck;		// 평가하기 목록 체크이미지
	public List<T3BaseButton>		_listEvaluationListButton;		// 평가하기 목록 버튼
	public List<T3DynamicFont>		_listEvaluationListFont1;		// 평가하기 목록 폰트1
	public List<T3DynamicFont>		_listEvaluationListFont2;		// 평가하기 목록 폰트2

	public List<T3BaseButton>		_listEvaluationItemButton;		// 평가하기 아이템 버튼
	public List<T3DynamicFont>		_listEvaluationItemTitle;		// 평가하기 아이템 제목
	public List<T3DynamicFont>		_listEvaluationItemDescription;	// 평가하기 아이템 설명
	public List<T3DynamicFont>		_listEvaluationItemCurrencyValue;// 평가하기 아이템 재화값
	public List<exSprite>			_listEvaluationItemCurrencyType;// 평가하기 아이템 재화종류
	public List<exSprite>			_listEvaluationItemEvent;		// 평가하기 아이템 이벤트

	public T3DynamicFont			_dfontEvaluationHelp;			// 평가하기 도움말

	public GameObject				_goEvaluationPopup;				// 평가하기 팝업
	public GameObject				_goEvaluationPopupPopup;		// 평가하기 팝업팝업
	public T3DynamicFont			_dfontEvaluationPopupTitle;		// 평가하기 팝업 제목
	public T3DynamicFont			_dfontEvaluationPopupDescription;// 평가하기 팝업 설명
	public T3DynamicFont			_dfontEvaluationPopupOK;		// 평가하기 팝업 확인 글씨
	public T3DynamicFont			_dfontEvaluationPopupCancel;	// 평가하기 팝업 취소 글씨

	/// <summary>
	/// Its aiEvaluation array holds three ints per slot: a flag, an ability key and a value.
	/// </summary>
	private Defines.STPlayer		_stPlayer;						// 선수

	/// <summary>
	/// One entry per slot (four in all), null until an effect has played for that slot.
	/// </summary>
	private List<GameObject>		_listEffect;					// 효과 목록

	/// <summary>
	/// Entries 0 and 1 back the two item cards; entry 2 is bought from a slot whose flag is 0, and
	/// entry 3 from any other slot.
	/// </summary>
	private int[]					_aiEvaluationList = new int[] { 27001, 27002, 27003, 27004 };		// 평가하기 ID 목록
	/// <summary>
	/// Built lazily by MakeSheet; an ID with no match in SharedData.listItems gets no entry, so
	/// readers check ContainsKey first.
	/// </summary>
	private Dictionary<int, STEvaluationItem>	_dicEvaluationItem;	// 평가하기 아이템 목록

	/// <summary>
	/// 11 or 12 for the two item cards, or 0 to 3 for a slot index; read by PopupOut.
	/// </summary>
	private int						_iPopupType;					// 팝업 타입
	private int						_iPopupOption;					// 팝업 옵션

	/**
	* @brief	Awake
	* @param	__in	none
	* @param	__out	none
	* @return	none
	*/
	public override void Awake()
	{
		base.Awake();
		_this = this;
	}

	/// <summary>
	/// Builds the dictionary only once per instance; later calls do nothing even if
	/// SharedData.listItems has changed.
	/// </summary>
	private void MakeSheet()
	{
		if(_dicEvaluationItem == null)
		{
			_dicEvaluationItem = new Dictionary<int, STEvaluationItem>();
			for(int i = 0 ; i < _aiEvaluationList.Length ; ++i)
			{
				// The lambda captures i, but Find runs at once inside this iteration, so it
				// compares against the current ID.
				Defines.STItems stItems = SharedData.listItems.Find((Defines.STItems element) => { return (element._iItemID == _aiEvaluationList[i]); } );
				if(stItems != null)
				{
					STEvaluationItem stEvaluationItem = new STEvaluationItem();
					stEvaluationItem.iItemID				= stItems._iItemID;
					stEvaluationItem.strTitle				= stItems._strItemName;
					stEvaluationItem.strDescription			= stItems._strItemDescription;
					stEvaluationItem.iCurrencyType			= stItems._iCurrencyType;
					stEvaluationItem.strCurrencyValue		= stItems._strCurrencyValue;

					_dicEvaluationItem[_aiEvaluationList[i]] = stEvaluationItem;
				}
			}
		}
	}

	/// <summary>
	/// With bInit true it also resets the camera depth, the panel position and the effect list;
	/// with false it only refreshes texts, item cards and slots.
	/// </summary>
	public void SetEvaluation(bool bInit, Defines.STPlayer stPlayer)
	{
		MakeSheet();
		_stPlayer = stPlayer;

		if(bInit)
		{
			SCard._this._cameraCard.depth				= 9.0f;
			_goPenel.transform.localPosition			= new Vector3(-470.0f, 600.0f, _goPenel.transform.localPosition.z);
			// TweenEndEvaluation sets y to 0 right after, so the panel always ends at y 0.
			TweenEndEvaluation();
			_listEffect									= new List<GameObject>();

			// Four null placeholders let effects be stored and replaced by slot index.
			for(int i = 0 ; i < 4 ; ++i)
				_listEffect.Add(null);
		}

		// y 600 is the parked position; PopupIn moves the popup to 0 and PopupTweenOut returns it
		// here.
		_goEvaluationPopup.transform.localPosition		= new Vector3(_goEvaluationPopup.transform.localPosition.x, 600.0f, _goEvaluationPopup.transform.localPosition.z);
		AMiscGame.SetGameText(_dfontEvaluationPopupOK, 572);
		AMiscGame.SetGameText(_dfontEvaluationPopupCancel, 654);

		// Only the first two IDs get cards; IDs 2 and 3 are reached through the slot buttons.
		SetItem(0, _aiEvaluationList[0]);
		SetItem(1, _aiEvaluationList[1]);

		AMiscGame.SetGameText(_dfontEvaluationHelp, 5012);// "선수의 변화되는 새로운 모습을 확인하실 수 있습니다."
		SetPlayer();
	}

	/// <summary>
	/// Slot i reads aiEvaluation at i*3, i*3+1 and i*3+2, e.g. slot 2 reads 6, 7 and 8. The loop
	/// follows _listEvaluationListFont2.Count, so the other slot lists must be at least that long.
	/// </summary>
	private void SetPlayer()
	{
		for(int i = 0 ; i < _listEvaluationListFont2.Count ; ++i)
		{
			int iIndex							= i * 3;
			AMisc.SetImage(_listEvaluationListCheck[i], AMiscGame._texTrans, false);
			// A positive value marks a filled slot.
			if(0 < _stPlayer.aiEvaluation[iIndex + 2])
			{
				string strAbility				= "-(-)";
				if(SharedData._dicEvaluationAbilityString != null && SharedData._dicEvaluationAbilityString.ContainsKey(_stPlayer.aiEvaluation[iIndex + 1]))
				{
					strAbility					= string.Format("{0} +{1}", SharedData._dicEvaluationAbilityString[_stPlayer.aiEvaluation[iIndex + 1]], _stPlayer.aiEvaluation[iIndex + 2]);
				}
				// With ability text "A(B)" and value 5 the string "A(B) +5" splits into "A", "B"
				// and " +5", so Font1 shows "A" and Font2 "B +5". The fallback "-(-)" splits into
				// "-", "-" and an empty string.
				string[] strSubString			= strAbility.Split(new char[]{'(', ')'});

				// The flag stored here is read back in OnTouchUp to choose which popup to open.
				_listEvaluationListButton[i]._obj	= _stPlayer.aiEvaluation[iIndex];
				_listEvaluationListButton[i].SetCollide(true);
				// Flag 0 uses the ready background and color; any other flag uses the in-use look.
				if(_stPlayer.aiEvaluation[iIndex] == 0)
				{
					AMisc.SetAtlasImage(_listEvaluationListBG[i], "card_growth_evaluation_3");
					AMisc.SetTextDynamic(_listEvaluationListFont1[i], strSubString[0], SharedData._colorEvaluationReady);
					AMisc.SetTextDynamic(_listEvaluationListFont2[i], string.Format("{0}{1}", strSubString[1], strSubString[2]), SharedData._colorEvaluationReady);
				}
				else
				{

					AMisc.SetAtlasImage(_listEvaluationListBG[i], "card_growth_evaluation_2");
					AMisc.SetTextDynamic(_listEvaluationListFont1[i], strSubString[0], SharedData._colorEvaluationUse);
					AMisc.SetTextDynamic(_listEvaluationListFont2[i], string.Format("{0}{1}", strSubString[1], strSubString[2]), SharedData._colorEvaluationUse);
				}
			}
			//empty
			else
			{
				AMisc.SetAtlasImage(_listEvaluationListBG[i], "card_growth_evaluation_1");
				AMisc.SetTextDynamic(_listEvaluationListFont1[i], string.Empty, SharedData._colorEvaluationNone);
				AMiscGame.SetGameText(_listEvaluationListFont2[i], 5042, SharedData._colorEvaluationNone);

				// Empty slots cannot be tapped.
				_listEvaluationListButton[i].SetCollide(false);
			}
		}
	}

	private void TweenEndEvaluation()
	{
		_goPenel.transform.localPosition = new Vector3(-470.0f, 0, _goPenel.transform.localPosition.z);
	}

	private void SetItem(int iIndex, int iID)
	{
		if(_dicEvaluationItem.ContainsKey(iID))
		{
			_listEvaluationItemButton[iIndex].SetCollide(true);
			_listEvaluationItemButton[iIndex]._obj		= _dicEvaluationItem[iID];

			AMisc.SetTextDynamic(_listEvaluationItemTitle[iIndex], _dicEvaluationItem[iID].strTitle);
			AMisc.SetTextDynamic(_listEvaluationItemDescription[iIndex], _dicEvaluationItem[iID].strDescription);
			AMisc.SetTextDynamic(_listEvaluationItemCurrencyValue[iIndex], _dicEvaluationItem[iID].strCurrencyValue);

			// A currency type other than 1 to 4 leaves the icon unchanged.
			switch(_dicEvaluationItem[iID].iCurrencyType)
			{
			case 1:
				AMisc.SetImage(_listEvaluationItemCurrencyType[iIndex], string.Format("home_top_fp"), false);
				break;
			case 2:
				AMisc.SetImage(_listEvaluationItemCurrencyType[iIndex], string.Format("home_top_dp"), false);
				break;
			case 3:
				AMisc.SetImage(_listEvaluationItemCurrencyType[iIndex], string.Format("home_top_gb"), false);
				break;
			case 4:
				AMisc.SetImage(_listEvaluationItemCurrencyType[iIndex], string.Format("home_top_sp"), false);
				break;
			}
		}
		else
		{
			// With no item data the button is disabled and the title is left as it was.
			_listEvaluationItemButton[iIndex].SetCollide(false);

			AMiscGame.SetGameText(_listEvaluationItemDescription[iIndex], 267);// "- 아이템 정보 없음 -"
			AMisc.SetTextDynamic(_listEvaluationItemCurrencyValue[iIndex], "0");
			AMisc.SetImage(_listEvaluationItemCurrencyType[iIndex], AMiscGame._texTrans, false);
		}

		// Event badges are refreshed after every SetItem call, not once per screen.
		SetEvent();
	}

	/// <summary>
	/// Clears every badge, then badge i shows only when event 102+i exists and server time lies
	/// within its start and finish, both inclusive; badge 1 checks event 103.
	/// </summary>
	private void SetEvent()
	{
		for(int i = 0 ; i < _listEvaluationItemEvent.Count ; ++i)
			AMisc.SetImage(_listEvaluationItemEvent[i], AMiscGame._texTrans, false);

		if(SharedData._dicEventDisplay != null)
		{
			for(int i = 0 ; i < _listEvaluationItemEvent.Count ; ++i)
			{
				int		iEventID	= 102 + i;
				if(SharedData._dicEventDisplay.ContainsKey(iEventID))
				{
					if(SharedData._dicEventDisplay[iEventID].iStartDate <= SharedData.iServerTimeSec && SharedData.iServerTimeSec <= SharedData._dicEventDisplay[iEventID].iFinishDate)
						AMisc.SetImage(_listEvaluationItemEvent[i], string.Format("shop_itemevent{0}", SharedData._dicEventDisplay[iEventID].byDisplayType), false);
				}
			}
		}
	}


	#region - OnTouch -
	/**
	* @brief	OnTouchUp
	* @param	__in	T3BaseButton button
	* @param	__in	int iTouchIdx
	* @param	__in	Vector2 vec2Hit
	* @param	__out	none
	* @return	none
	*/
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
		case 5891:// 평가하기 아이템 버튼 - 첫번째 ...
			// The cast holds because SetItem stored an STEvaluationItem in _obj, and buttons
			// without one are disabled.
			STEvaluationItem stEvaluationItem1	= (STEvaluationItem)button._obj;
			string strPopupDescription1			= string.Format(AMiscGame.GetGameText(5006), stEvaluationItem1.strCurrencyValue);
			PopupIn(AMiscGame.GetGameText(5010), strPopupDescription1, 11);
			break;

		case 5892:// 평가하기 아이템 버튼 - ... 두번째 ...
			STEvaluationItem stEvaluationItem2	= (STEvaluationItem)button._obj;
			string strPopupDescription2			= string.Format(AMiscGame.GetGameText(5007), stEvaluationItem2.strCurrencyValue);
			PopupIn(AMiscGame.GetGameText(5011), strPopupDescription2, 12);
			break;

		case 5893:// 평가하기 목록 버튼 - ... P
		case 5894:// 평가하기 목록 버튼 - ... S
		case 5895:// 평가하기 목록 버튼 - ... T
		case 5896:// 평가하기 목록 버튼 - ... F
			// Popup type is the slot index, e.g. tag 5895 gives 2. A slot whose flag is 0 gets the
			// priced popup with option 1; any other flag gets option 0.
			int iOption							= (int)button._obj;
			if(0 == iOption)
			{
				// Without data for entry 2 no popup opens.
				if(!_dicEvaluationItem.ContainsKey(_aiEvaluationList[2]))
					break;
				string strPopupDescription3		= string.Format(AMiscGame.GetGameText(5008), _dicEvaluationItem[_aiEvaluationList[2]].strCurrencyValue);
				PopupIn(AMiscGame.GetGameText(5016), strPopupDescription3, button.iTag - 5893, 1);
			}
			else
				PopupIn(AMiscGame.GetGameText(5041), AMiscGame.GetGameText(5009), button.iTag - 5893);
			break;

		case 5897:// 평가하기 팝업 확인
			PopupOut(true);
			break;

		case 5898:// 평가하기 팝업 취소
			PopupOut(false);
			break;
		}
	}

	/// <summary>
	/// Stores type and option for PopupOut, shows the popup at y 0 and grows it from 0.8 to full
	/// scale over 0.2 seconds.
	/// </summary>
	private void PopupIn(string strTitle, string strDescription, int iPopupType, int iPopupOption = 0)
	{
		_iPopupType								= iPopupType;
		_iPopupOption							= iPopupOption;

		AMisc.SetTextDynamic(_dfontEvaluationPopupTitle, strTitle);
		AMisc.SetTextDynamic(_dfontEvaluationPopupDescription, strDescription);

		_goEvaluationPopup.transform.localPosition	= new Vector3(_goEvaluationPopup.transform.localPosition.x, 0.0f, _goEvaluationPopup.transform.localPosition.z);
		_goEvaluationPopupPopup.transform.localScale= new Vector3(0.8f, 0.8f, 1.0f);
		iTween.ScaleTo(_goEvaluationPopupPopup, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.2f, "oncomplete", "PopupTweenIn"));
	}

	/// <summary>
	/// Named as the oncomplete target of the grow tween.
	/// </summary>
	private void PopupTweenIn()
	{	}

	/// <summary>
	/// Shrinks the popup to zero, after which PopupTweenOut parks it; only a confirm sends a
	/// request, chosen by the stored type.
	/// </summary>
	private void PopupOut(bool bAction)
	{
		iTween.ScaleTo(_goEvaluationPopupPopup, iTween.Hash("x", 0.0f, "y", 0.0f, "easeType", iTween.EaseType.easeInQuart, "time", 0.2f, "oncomplete", "PopupTweenOut"));

		if(bAction)
		{
			switch(_iPopupType)
			{
			case 11:
				// 12 matches one ulong (8 bytes) plus one int (4 bytes) added below.
				COut coutItem1				= new COut(12);
				coutItem1.AddUint64(_stPlayer.ui64PlayerID);
				coutItem1.AddInt(_aiEvaluationList[0]);
				RequestBuyItem(Defines.E_SERVICE.CACHE, _aiEvaluationList[0], coutItem1.Length, coutItem1.ToArray());
				break;
			case 12:
				COut coutItem2				= new COut(12);
				coutItem2.AddUint64(_stPlayer.ui64PlayerID);
				coutItem2.AddInt(_aiEvaluationList[1]);
				RequestBuyItem(Defines.E_SERVICE.CACHE, _aiEvaluationList[1], coutItem2.Length, coutItem2.ToArray());
				break;
			case 0:
			case 1:
			case 2:
			case 3:
				// 16 matches one ulong plus two ints.
				COut cout					= new COut(16);
				cout.AddUint64(_stPlayer.ui64PlayerID);
				cout.AddInt(_iPopupType);
				cout.AddInt(_iPopupOption);
				// Option 1 buys entry 2 of the ID list, and option 0 buys entry 3.
				if(1 == _iPopupOption)
					RequestBuyItem(Defines.E_SERVICE.CACHE, _aiEvaluationList[2], cout.Length, cout.ToArray());
				else
					RequestBuyItem(Defines.E_SERVICE.CACHE, _aiEvaluationList[3], cout.Length, cout.ToArray());
				break;
			}
		}
	}

	private void PopupTweenOut()
	{
		_goEvaluationPopup.transform.localPosition = new Vector3(_goEvaluationPopup.transform.localPosition.x, 600.0f, _goEvaluationPopup.transform.localPosition.z);
	}
	#endregion - OnTouch -


	#region - Response -
	/// <summary>
	/// Reads indices up to 11, so aiEvaluation needs at least 12 entries. An effect plays for each
	/// slot with flag 0 and a positive value, placed at y 170 - i*120 (slot 0 at 170, slot 3 at
	/// -190).
	/// </summary>
	public void ResponsePlayerEvaluation(long i64PlayerID, int[] aiEvaluation)
	{
		for(int i = 0 ; i < 4 ; ++i)
		{
			int iIndex					= i * 3;
			if(aiEvaluation[iIndex] == 0 && 0 < aiEvaluation[iIndex + 2])
			{
				if(null != _listEffect[i])
					UnityEngine.Object.DestroyImmediate(_listEffect[i]);
				AMisc.PlayAni(EffectPlay("Effect/prefab/Intro/evaluation", i));
				_listEffect[i].transform.localPosition	= new Vector3(-470.0f, 170.0f - i * 120.0f, _listEffect[i].transform.localPosition.z);
			}
		}

		// Both copies are updated so this popup and SCard's card agree before SetPlayer and
		// UpdateCard redraw.
		for(int i = 0 ; i < aiEvaluation.Length ; ++i)
		{
			_stPlayer.aiEvaluation[i]					= aiEvaluation[i];
			SCard._this._stSelectPlayer.aiEvaluation[i]	= aiEvaluation[i];
		}
		SetPlayer();
		SCard._this.UpdateCard();

		AMisc.Progress(false);
	}

	/// <summary>
	/// Loads the prefab, strips "(Clone)" from its name, parents it under this object and stores it
	/// in _listEffect so the caller can place it.
	/// </summary>
	private GameObject EffectPlay(string strPath, int iIndex)
	{
		_listEffect[iIndex] = (GameObject)GameObject.Instantiate(Resources.Load(strPath));
		_listEffect[iIndex].name = _listEffect[iIndex].name.Replace("(Clone)", string.Empty);
		T3BaseObject.SetParent(_listEffect[iIndex], this.gameObject, _listEffect[iIndex].transform.localPosition);

		StartCoroutine(EffectCoroutine(_listEffect[iIndex]));

		return _listEffect[iIndex];
	}

	/// <summary>
	/// Plays the animation again 0.2 seconds after it was first started.
	/// </summary>
	private IEnumerator EffectCoroutine(GameObject go)
	{
		yield return new WaitForSeconds(0.2f);
		AMisc.PlayAni(go);
	}

	/// <summary>
	/// Updates only the flag entry of slot iSlotNum at index iSlotNum*3, and plays the effect only
	/// when iChecked is 1.
	/// </summary>
	public void ResponsePlayerEvaluationCheck(long i64PlayerID, int iSlotNum, int iChecked)
	{
		int iIndex					= iSlotNum * 3;
		if(iChecked == 1)
		{
			if(null != _listEffect[iSlotNum])
				UnityEngine.Object.DestroyImmediate(_listEffect[iSlotNum]);
			AMisc.PlayAni(EffectPlay("Effect/prefab/Intro/evaluation", iSlotNum));
			_listEffect[iSlotNum].transform.localPosition	= new Vector3(-470.0f, 170.0f - iSlotNum * 120.0f, _listEffect[iSlotNum].transform.localPosition.z);
		}

		_stPlayer.aiEvaluation[iIndex]					= iChecked;
		SCard._this._stSelectPlayer.aiEvaluation[iIndex]= iChecked;
		SetPlayer();
		SCard._this.UpdateCard();

		AMisc.Progress(false);
	}
	#endregion - Response -


	// 시트
	public class STEvaluationItem
	{
		public int iItemID;				// 아이템 ID
		public string strTitle;			// 제목
		public string strDescription;	// 설명
		public int iCurrencyType;		// 가격(통화)
		public string strCurrencyValue;	// 가격(수치)
	}
}
