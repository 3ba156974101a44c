/*
 * Drives a player-card management scene: a scrolling roster built by the nested EfficedentAdapter,
 * two card objects that trade places whenever the selection changes, and side menus chosen by
 * button tag that slide in beside the card. Touch callbacks either open confirmation popups or
 * call Request, which shows a progress indicator and forwards the call to the cache proxy. The
 * matching Response methods update SharedData.stTeamInfo, refresh the card and list, play a prefab
 * effect and hide the indicator again. After each list build the adapter calls AdapterComplete
 * through the static _this, which makes the first row the selection when none is set. Closing a
 * menu runs a four-step chain of delayed calls and tween callbacks, and the transcendence button
 * is re-enabled only when that chain finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using LitJson;
using CalvavexVMInterface;

public class SCard : GameScene {
	/// <summary>
	/// Request codes passed to Request. Numbering starts at 1, so 0, which Request writes back into
	/// _iRequestState when it finishes, never matches a real request.
	/// </summary>
	private enum E_REQUEST
	{
		CONTRACT = 1,
		RELEASEPLAYER,
		UPGRADEPOS,
		UPGRADESTAT,
		POWERUP,
		POWERUP2,
		BILLINGCHECK,
		BILLINGCHARGE,
		POSTSOMETHINGTOES
	}

	/// <summary>
	/// Set in Awake to the most recently awakened instance. The nested adapter reaches the scene
	/// through it in Complete, and SelectPlayer(STPlayer) reads the rotation script through it.
	/// </summary>
	public static SCard		_this			= null;

	/// <summary>
	/// Awake looks both cameras up by object name and overwrites whatever the inspector assigned.
	/// </summary>
	public Camera			_cameraCard; // card camera
	public Camera			_cameraCardBack; // card back camera

	public T3BaseButton		_btnSelectPlayer = null;
	/// <summary>
	/// Player shown on the card. It is null between Start and the first AdapterComplete. SetList
	/// clears it while _bSortInit is false, so the next AdapterComplete selects the first row of
	/// the new order.
	/// </summary>
	public Defines.STPlayer	_stSelectPlayer = null;

	public T3DynamicFont	_dfontPlayer;
	public T3DynamicFont	_dfontPlayerCount;
	public T3DynamicFont	_dfontPlayerMax;
	public T3DynamicFont	_dfontFP;
	public T3DynamicFont	_dfontDP;
	public T3DynamicFont	_dfontGB;
	public GameObject		_goPlayer;
	public GameObject		_goGB;

	public GameObject		_goCardBottomMenu;
	public GameObject		_goCard;
	public GameObject		_goCardBottom;
	public GameObject		_goList;
	public GameObject		_goSortBar;
	// 카드 메뉴
	private CardMenu		_scrCardMenu;
	/// <summary>
	/// Menus indexed by _iCardMenuIndex. _scrCardMenu, declared just above, points at the open menu
	/// or is null when none is open, and that null check decides whether a menu tap opens, switches
	/// or closes a menu.
	/// </summary>
	public List<CardMenu>	_listCardMenu;
	/// <summary>
	/// Runs parallel to _listCardMenu. An entry turns true the first time its menu is opened, so
	/// each menu's GameObject is activated only once and is afterwards only moved in and out.
	/// </summary>
	private List<bool>		_listCardMenuInit;
	public List<T3BaseButton>	_listCardMenuButtom;
	public List<T3DynamicFont>	_listCardMenuFont;
	/// <summary>
	/// Sent as the position byte of the UPGRADEPOS request when tag 5841 is pressed. It is public,
	/// and nothing in this class writes it.
	/// </summary>
	public int				_iCardMenuGrowthPositionSelect = 0;

	// ShuttleList
	public MemberSorts		_scrMemberSorts;
	public GameObject		_goScroll;
	public T3ListViewShuttleVertical	_listView;
	public EfficedentAdapter		_adapter;
	/// <summary>
	/// Scroll content position captured in Start; SetList puts the scroll back here after every
	/// re-sort.
	/// </summary>
	public Vector3			_vecScroll;

	/// <summary>
	/// Flipped by every SwapCard. True means _goCard1 is the shown card with circle 0; false means
	/// _goCard2 with circle 1.
	/// </summary>
	private bool			_bCardSelect1;
	public GameObject		_goCard1;
	public GameObject		_goCard2;
	/// <summary>
	/// _goCardIn is the card on display at local y 12, and _goCardOut is the spare waiting at y
	/// 312. SwapCard and its tween callbacks exchange the two roles.
	/// </summary>
	private GameObject		_goCardIn;
	private GameObject		_goCardOut;
	private T3CircleMesh	_circleCard;
	public List<T3CircleMesh> _listCardCircle;

	public CardPlayerRotation	_scrCardPlayerRotation;

	/// <summary>
	/// True from SwapCard until SwapCardTweenEnd2. While it is set, row taps do not change the
	/// selection and further swaps are ignored, so the two cards are never mid-tween in swapped
	/// roles.
	/// </summary>
	private bool			_bCardTween = false;
	private bool			_bCardRotation = false;
	/// <summary>
	/// When true, SetList keeps the current selection instead of clearing it. The response handlers
	/// set it before they rebuild the list.
	/// </summary>
	public bool				_bSortInit = false;

	private T3Popup			_popup = null;

	/// <summary>
	/// UpGradeStat sends its request only while this is false. Tags 8901-8903 and
	/// ResponseUpgradeStat clear it.
	/// </summary>
	public bool				_bUpgradeStat = false;
	public T3BaseButton		_CardUpgradeStateButton;

	///////////////////////////////////////////////////////////////////////////
	// Effect
	///////////////////////////////////////////////////////////////////////////
	private bool			_bCardEffectStart = false;
	/// <summary>
	/// Turns true on the first AdapterComplete, which moves _goCard back from vt3_Card_TempPosY to
	/// the position saved in Start.
	/// </summary>
	private bool			_b_StartInitComp = false;
	private Vector3			vt3_Card_StartLPos = new Vector3 ();
	/// <summary>
	/// Local y at which Start parks _goCard until the roster has finished building.
	/// </summary>
	float vt3_Card_TempPosY = 500f;

	// Team Effect
	private Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>	_dicTeamColorEffect;
	private TeamColorData		_scrTeamColorData;

	public delegate void EffectDelegate();
	// Effect
	public GameObject		_goEffect;
	/// <summary>
	/// Script on the current effect instance; it is valid only while _goEffect is non-null.
	/// </summary>
	private CardEffectBase	_scrEffect;
	///////////////////////////////////////////////////////////////////////////

	public delegate void EndMenu();
	
	// Use
	private int iReleaseType;

	// timeline
	private int				_iEsType;
	/// <summary>
	/// Request stores the type and message of a POSTSOMETHINGTOES call here, because SendTimeline
	/// runs later as the timeline popup's callback and takes no arguments.
	/// </summary>
	private string			_strSendTimeline;

	private bool _bEventPopup;

	/// <summary>
	/// Holds -1 when no menu is open. Values 0-2 come from CardMenu (tags 8901-8903 minus 8901),
	/// and 3 comes from the transcendence button. CardMenuBackAction2 resets it to -1.
	/// </summary>
	private int _iCardMenuIndex = -1;

	/// <summary>
	/// CardMenuBackAction clears this and CardMenuBackAction4 sets it again. While it is false, tag
	/// 8904 is ignored, so the back chain cannot be interrupted by reopening the transcendence
	/// menu.
	/// </summary>
	private bool _OneTouchMenu = true;

	// C# 버튼 깜빡이 스프라이트 바꾸기용 string
	exSprite spr_BlinkBtn;
	/// <summary>
	/// Image paths alternated by the blink coroutine. Entry 0 is also the resting image, restored
	/// whenever blinking stops.
	/// </summary>
	string[] arr_str_ChangeBtnName = {"Images/New/Button/card_bt1_n", "Images/New/Button/card_bt3_n"};

	float f_curTime_Blink = 0f;
	/// <summary>
	/// Seconds between image flips while the transcendence button blinks.
	/// </summary>
	float f_TurnTime_Blink = 0.4f;
	bool b_isNowBlink = false;
	/// <summary>
	/// Image last drawn by the blink coroutine. Each flip inverts it; true selects entry 0 and
	/// false selects entry 1.
	/// </summary>
	bool b_isShowNormalImage_InBlink = false;

	///////////////////////////////////////////////////////////////////////////
	// 초기화
	///////////////////////////////////////////////////////////////////////////
	public override void OnDestroy() {
		// Unregisters the two cameras that Awake added to the SRoot button manager; both calls are
		// skipped when SRoot no longer exists.
		base.OnDestroy ();
		GameObject go = GameObject.Find("SRoot");
		if(null != go) go.GetComponent<T3ButtonManager>().RemoveCamera(_cameraCard);
		if(null != go) go.GetComponent<T3ButtonManager>().RemoveCamera(_cameraCardBack);
	}

	public override void Awake() {
		base.Awake ();
		// Published before Start runs, so the adapter callbacks and other scripts can reach this
		// scene.
		_this = this;
		
		// 카드 카메라 초기화
		_cameraCard = GameObject.Find("Card Camera").GetComponent<Camera>();
		// The back camera is found by an exact name that contains two spaces, so renaming either
		// camera object in the scene breaks these lookups.
		GameObject.Find("SRoot").GetComponent<T3ButtonManager>().AddCamera( _cameraCard );
		// 카드 back 카메라 초기화
		_cameraCardBack = GameObject.Find ("CardBack  Camera").GetComponent<Camera> ();
		GameObject.Find("SRoot").GetComponent<T3ButtonManager>().AddCamera( _cameraCardBack );
	}
	
	public override void Start() {
		base.Start ();

		SRoot._this.SetBG ("bg_login");

		// The selection starts empty and every shared player is unflagged, so the first
		// AdapterComplete picks the first row and highlights only that row.
		_stSelectPlayer = null;
		for(int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++) {
			SharedData.stTeamInfo.listPlayer[i].bSelected = false;
		}
		// The adapter receives the shared roster list itself; InitData stores that reference
		// rather than building its own list.
		_adapter = new EfficedentAdapter();
		_adapter.InitData(SharedData.stTeamInfo.listPlayer);

		// 정렬메뉴 초기화
		_scrMemberSorts.SetActive();
		// The sort menu gets SetList to re-sort the roster and GetList to read the sorted result.
		_scrMemberSorts.Init(SetList, GetList);
 
		// 리스트 초기화
		_listView.SetAdapter(_adapter);
		_adapter.SetScrollView(_listView);
		_vecScroll = _goScroll.transform.localPosition;

		//card initial position
		_goCard1.transform.position = new Vector3(_goCard1.transform.position.x, 312f, _goCard1.transform.position.z);
		// Card 1 waits above at y 312 as the spare and card 2 sits at y 12 as the shown card. This
		// matches the _goCardIn and _goCardOut assigned below and the false starting value of
		// _bCardSelect1.
		_goCard2.transform.position = new Vector3(_goCard2.transform.position.x, 12f, _goCard1.transform.position.z);
		for(int i = 0; i < _listCardCircle.Count; i++) {
			// Each card has its own circle mesh: circle 0 belongs to card 1 and circle 1 to card
			// 2, the pairing that SwapCard keeps.
			_listCardCircle[i].Create(18, 48.0f, 0.0f);
		}
		_goCardIn = _goCard2;
		_goCardOut = _goCard1;
		_circleCard = _listCardCircle[1];
		// The rotation script always belongs to the shown card; SwapCard repeats this binding each
		// time the cards trade roles.
		_scrCardPlayerRotation = _goCardIn.GetComponent<CardPlayerRotation>();
		_scrCardPlayerRotation.SetBottonButtonY(_goCardBottom, 20f, 140f, 20f);
		_scrCardPlayerRotation.Init();

		AMisc.SetTextDynamic(_dfontPlayer, StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 1)));
		// Shows the roster count over the maximum: 23 players with a maximum of 40 displays "23"
		// and "/40".
		AMisc.SetTextDynamic(_dfontPlayerCount, string.Format("{0}", SharedData.stTeamInfo.listPlayer.Count));
		AMisc.SetTextDynamic(_dfontPlayerMax, string.Format("/{0}" , SharedData.stTeamInfo.iMaxPlayerCount));
		SetAsset();
		// Builds the roster with the initial sort key 3101, the same key CardMenuBackAction2 uses
		// when it rebuilds the list.
		SetList(3101);

		SMainMenu._this._scrStatusBar.Up();
		SMainMenu._this._scrStatusBar.SetVisibleHelp(true);

		AMisc.Progress(false, true);

		// Menu
		_listCardMenuInit = new List<bool>();
		// Every menu starts inactive and unflagged; CardMenu and the transcendence branch activate
		// each one the first time it is opened.
		for(int i = 0; i < _listCardMenu.Count; i++) {
			_listCardMenuInit.Add(false);
			_listCardMenu[i].gameObject.SetActive(false);
		}
		for(int i = 0; i < _listCardMenuFont.Count; i++) {
			// Menu labels take consecutive game-text ids, so font 0 shows text 380, font 1 shows
			// text 381, and so on.
			AMiscGame.SetGameText(_listCardMenuFont[i] , 380 + i);
		}

		// 카드가 내려왔다가 올라오면서 필요한 read
		if ( _goCard != null )
		{
			// The card is parked at vt3_Card_TempPosY and brought back by the first
			// AdapterComplete, once the list exists.
			vt3_Card_StartLPos = _goCard.transform.localPosition;
			_goCard.transform.localPosition = new Vector3 (vt3_Card_StartLPos.x, vt3_Card_TempPosY, vt3_Card_StartLPos.z);
		}
	}


	///////////////////////////////////////////////////////////////////////////
	// 카드 정렬
	///////////////////////////////////////////////////////////////////////////
	public void SetList(int iSort) {
		// Re-sorts the roster with the given key and rebuilds the list view. Unless _bSortInit is
		// set, the selection is dropped first, so the next AdapterComplete selects the first row
		// of the new order.
		if(_bSortInit == false) {
			if(_stSelectPlayer != null) {
				_stSelectPlayer.bSelected = false;
				_stSelectPlayer = null;
			}
			_bSortInit = false;
		}
		_adapter.SetData(iSort);
		_adapter.notifyDataSetChanged(true);
		_goScroll.transform.localPosition = _vecScroll;
		// Five or fewer rows get a zero-length scroll bar. With six or more rows, for example 12
		// players, the bar is 440 long inside the given rect.
		if(5 >= _adapter.getCount()) {
			_listView.SetCustomScrollBar(_goScroll, 0.0f, new Rect());
		}
		else {
	  		_listView.SetCustomScrollBar(_goScroll, 440.0f, new Rect(-550.0f, 172.0f, 50.0f, 406.0f));
		}
	}
	public List<Defines.STPlayer> GetList() {
		return _adapter.GetList();
	}

	/// <summary>
	/// Called by the adapter's Complete with the first row object, whose button has just been bound
	/// to the first player of the sorted roster. With no selection, that row becomes the selection:
	/// it is flagged, gets the pressed background and team colour totals are recomputed, then the
	/// card is filled and the bottom buttons shown. With a selection, only the card is refreshed.
	/// </summary>
	public void AdapterComplete(GameObject go) {
		// The first call also restores the card parked in Start; later calls skip this.
		if(_b_StartInitComp == false)
		{
			//카드 위치를 되돌림.
			_goCard.transform.localPosition = vt3_Card_StartLPos;
			_b_StartInitComp = true;
		}

		if(_stSelectPlayer == null) {
			_btnSelectPlayer = go.GetComponent<T3BaseButton>();
			_stSelectPlayer = (Defines.STPlayer)_btnSelectPlayer._obj;
			_stSelectPlayer.bSelected = true;
			exSprite goSprite = _btnSelectPlayer.transform.FindChild("BG").GetComponent<exSprite>();
			goSprite.SetSprite(goSprite.atlas, goSprite.atlas.GetIndexByName("atlas_manage_bg_p"), false);

			SetTeamColorEffect();

			//카드 갱신
			UpdateCard();

			CardMenuButtomIn();
		}
		else {
			UpdateCard();
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	// Override callback
	///////////////////////////////////////////////////////////////////////////
	public override void OnTouchDown(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
		// Touches are ignored while _bCardEffectStart is set; EndEffect clears it.
		if(_bCardEffectStart)
			return;

		// Only the two popups leading to contract and release requests open on touch down; every
		// other tag is handled in OnTouchUp.
		switch(button.iTag) {
			case 8941: // 계약해지
				// Any open popup is hidden before a new one replaces _popup, so only one popup is
				// tracked at a time.
				if(null != _popup) { _popup.Invisible(); }
				_popup = T3Popup.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
				_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 2)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 3)));
				// OK carries tag 7802, which OnTouchUp turns into the contract request. Close
				// carries 7801, which only hides the popup.
				_popup.SetButtonTag(7802, 7801);
				break;
			case 8942: // 방출
				_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
				if(null != _popup) { _popup.Invisible(); }
				_popup = T3Popup.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
				// Release can proceed only when both team format indexes equal 100. Any other
				// player gets a popup whose two buttons both carry 7801, so confirming just closes
				// it.
				if (_stSelectPlayer.iTeamFormatIdx1 == 100 && _stSelectPlayer.iTeamFormatIdx2 == 100) {
					_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 4)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 5)));
					_popup.SetButtonTag(7803, 7801);
				} else {
					_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 4)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 7)));
					_popup.SetButtonTag(7801, 7801);
				}
				break;
		}
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
		if(_bCardEffectStart)
			return;
		
		switch(button.iTag) {
			case 2000:// 카드 선택
				// While the cards are swapping, a row tap does not change the selection, but the
				// sort menu still closes.
				if(!_bCardTween)
					SelectPlayer(button);
 				_scrMemberSorts.MoveOut();
				break;
			case 1003:// 카드 앞면 회전
				_scrCardPlayerRotation.Rotation(true);
				_scrMemberSorts.MoveOut();
				break;
			case 1004:// 카드 뒷면 회전
				_scrCardPlayerRotation.Rotation(false);
 				_scrMemberSorts.MoveOut();
				break;
			case 8901:// 프로필
			case 8902:// 도핑
			case 8903:// 핑거프린팅
				// Tags 8901-8903 become menu indexes 0-2. The menu opens only when neither card is
				// tweening.
				_bUpgradeStat = false;
				if(false == iTween.IsPlaying(_goCardIn) && false == iTween.IsPlaying(_goCardOut)) {
					CardMenu(button.iTag - 8901);
					_scrMemberSorts.MoveOut();
				}

				// After tag 8903, the second tab of the open menu is hidden.
				if(null != _scrCardMenu && button.iTag == 8903 && null != _scrCardMenu) //핑거프린팅
				{
					_scrCardMenu._btnTab2.gameObject.SetActive(false);
				}
				break;
			case 8904:// 트랜센던스
				// Ignored while the back chain started by CardMenuBackAction is still running.
				if (false == _OneTouchMenu) return;
					
				// Unlike CardMenu, the transcendence menu places the card, bottom menu and roster
				// with direct positions instead of tweens.
				if(null == _scrCardMenu) {
					_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);

					// 카드 메뉴 밑 깔림
					_iCardMenuIndex = 3;
					if(_listCardMenuInit[_iCardMenuIndex] == false)	{
						_listCardMenuInit[_iCardMenuIndex] = true;
						_listCardMenu[_iCardMenuIndex].gameObject.SetActive(true);
					}
					_scrCardMenu = _listCardMenu[_iCardMenuIndex];
					_scrCardMenu.MoveIn(_stSelectPlayer);

					// 카드 메뉴
					_goCardBottom.transform.position = new Vector3(270f, _goCardBottom.transform.position.y, _goCardBottom.transform.position.z);
					
					// 카드 밑쪽 버튼
					_goCard.transform.position = new Vector3(15f, _goCard.transform.position.y, _goCard.transform.position.z);
					
					// 명단
					_goList.transform.position = new Vector3(-900f, _goList.transform.position.y, _goList.transform.position.z);

					EndEffect();
					CardMenuButtomOut();

				} else {
					// Pressing the button again while the transcendence menu is open closes it.
					// From another menu, it swaps menus and leaves the layout as it is.
					if (_iCardMenuIndex == 3) {
						CardMenuBackAction();
					} else {
						// A camera with higher depth renders later, so the card camera at 9 draws
						// over the back camera at 8.
						_cameraCard.depth = 9f;
						_cameraCardBack.depth = 8f;

						// Out
						_scrCardMenu.MoveOut();
						// In
						_iCardMenuIndex = 3;
						if(_listCardMenuInit[_iCardMenuIndex] == false)	{
							_listCardMenuInit[_iCardMenuIndex]= true;
							_listCardMenu[_iCardMenuIndex].gameObject.SetActive(true);
						}
						_scrCardMenu = _listCardMenu[_iCardMenuIndex];
						_scrCardMenu.MoveIn(_stSelectPlayer);
					}
				}
				_scrMemberSorts.MoveOut();
				break;
			case 7801: // 팝업 OK
				if(null != _popup) {
					_popup.Invisible();
					_popup = null;
				}
				break;
			case 7802: // 계약해지 진행
				if(null != _popup) {
					// The request method is handed to the popup as its completion callback before
					// the popup is hidden and forgotten.
					_popup.SetComplete( new T3Popup.Complete(E_REQUEST_CONTRACT) );
					_popup.Invisible();
					_popup = null;
				}
				break;
			case 7803: // 방출 진행
				if(null != _popup) {
					_popup.SetComplete( new T3Popup.Complete(E_REQUEST_RELEASEPLAYER) );
					_popup.Invisible();
					_popup = null;
				}
				break;
			case 7804: // 팝업 업그레이드 진행
				if(null != _popup) {
					// The open menu must be the fusion menu here, since it is cast to
					// CardMenuFusion. A selected inventory item turns the upgrade into an item use
					// instead of a player power-up.
					Defines.STInven invenItem = ((CardMenuFusion)_scrCardMenu).GetSelectInven();
					if (null != invenItem)
					{
						_popup.SetComplete (new T3Popup.Complete (E_REQUEST_POWERUP_ITEM));
					}
					else
					{
						_popup.SetComplete (new T3Popup.Complete (E_REQUEST_POWERUP));
					}
					_popup.Invisible();
					_popup = null;
				}
				break;
			case 7805: // 팝업 PlayerItem21 진행
				if(null != _popup) {
					// Item use with two 64-bit ids, the shown player first and the fusion menu's
					// chosen player second. The first inventory entry of the selected item group
					// supplies the slot.
					COut param = new COut(8);
					param.AddUint64(_stSelectPlayer.ui64PlayerID);
					param.AddUint64(CardMenuFusion._this.GetSelectPlayer().ui64PlayerID);
					RequestUseItem(Defines.E_SERVICE.CACHE, ((CardMenuFusionItem)CardMenuFusionItem._this)._stItemGroupListSelect._listInven[0].sInvenSlotID, param.Length, param.ToArray());

					_scrCardMenu.Action();
					_popup.Invisible();
					_popup = null;
				}
				break;
				case 5871: // 업그레이드 OffenceLevel 5871
				case 5872: // 업그레이드 Tec 5872
				case 5873: // 업그레이드 Men 5873
				case 5874: // 업그레이드 Phy 5874
				case 5875: // 업그레이드 OurGoal 5875

			    //책 뒤집혀질것을 고려해서 사운드 출력 0.5초 딜레이 추가
                AMisc.SetCollider(SMainMenu._this._goButtonBack, false);
				// The pressed button is kept for UpGradeStat, which runs 0.5 s later through
				// Invoke. The back button collider stays off in the meantime, and UpGradeStat
				// switches it on again when it sends the request.
				_CardUpgradeStateButton = button;
                Invoke("UpGradeStat", 0.5f);
				
				break;
			case 5841: // 포지션 성장 FW,MF,DF,GK
				// Turns the card to the rear and asks to grow the position held in
				// _iCardMenuGrowthPositionSelect. The casts match the long and byte unboxing in
				// Request.
				_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.REAR);
				Request((int)E_REQUEST.UPGRADEPOS, (long)_stSelectPlayer.ui64PlayerID, (byte)_iCardMenuGrowthPositionSelect);
				break;
			case 5921: // 업그레이드 선수 확률정보 카드
				_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
				CardMenuFusion._this.SetRate();
				if(null != _popup) { _popup.Invisible(); }
				_popup = T3Popup.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
				// The text depends on the fusion menu's chosen player. Rare and star-rare grades
				// get one message. Other grades get text 12 formatted with the enchant level when
				// it is non-zero, so level 3 is inserted into it, or text 10 at level 0.
				switch(CardMenuFusion._this.GetSelectPlayer().ePlayerCardGrade)
				{
				case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
					_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 9)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 13)));
					break;
				default:
					if(CardMenuFusion._this.GetSelectPlayer().iEnchantLevel != 0)
					{
						_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 9)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 12)), CardMenuFusion._this.GetSelectPlayer().iEnchantLevel));
					}
					else
					{
						_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 9)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 10)));
					}
					break;
				}
				_popup.SetButtonTag(7804, 7801);
				break;
			case 5922: // 업그레이드 소비성, 무한성 카드
				if(null != _popup) { _popup.Invisible();  }
				_popup = T3Popup.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
				_popup.transform.localPosition = new Vector3(_popup.transform.localPosition.x, _popup.transform.localPosition.y, -100.0f);
				_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 9)), StringData.GetStringFromGameText("7006"));
				_popup.SetButtonTag(7805, 7801);
				break;
			case 5941: // 계약기한 연장
				// Nothing is sent when the selected item group has no inventory entries; otherwise
				// the first entry is used on the shown player.
				if (0 == CardMenuItem._this._stItemGroupListSelect._listInven.Count)
					break;
				COut param1 = new COut(8);
				param1.AddUint64(_stSelectPlayer.ui64PlayerID);
				RequestUseItem(Defines.E_SERVICE.CACHE, CardMenuItem._this._stItemGroupListSelect._listInven[0].sInvenSlotID, param1.Length, param1.ToArray());
				break;
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	// 카드 메뉴
	///////////////////////////////////////////////////////////////////////////
	public void UpGradeStat()
	{
		// Turns the stored button into a stat type byte: 5871 gives 1, 5872 gives 4, 5873 gives 3
		// and 5874 gives 5. Tag 5875 gives 6 for a player whose best position type is GK and keeps
		// the default 2 otherwise.
		if (_bUpgradeStat == false) {
			int iType = 2;
			switch (_CardUpgradeStateButton.iTag - 5871) {
			case 0://업그레이드 OffenceLevel
				iType = 1;
				break;
			case 1://업그레이드 Tec
				iType = 4;
				break;
			case 2://업그레이드 Men
				iType = 3;
				break;
			case 3://업그레이드 Phy
				iType = 5;
				break;
			case 4://업그레이드 OurGoal
				if (_stSelectPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK) {
					iType = 6;//유소년 선수 경력치 항목 제거. Def -> GK로 변경
				}
				break;
			}

		
			// Re-enables the back button that OnTouchUp disabled before scheduling this call.
			AMisc.SetCollider(SMainMenu._this._goButtonBack, true);

			_scrCardPlayerRotation.Rotation (Defines.E_CARD_ROTATION.STAT);
			Request ((int)E_REQUEST.UPGRADESTAT, (long)_stSelectPlayer.ui64PlayerID, (byte)iType);
		}
	}


	// 카드 메뉴
	private void CardMenu(int iCardMenuIndex) {
		// With no menu open, the requested menu opens if it is allowed. With a menu open, the same
		// index closes it and any other index switches to the new menu.
		if(null == _scrCardMenu) {
			bool bEnable = true;
			// Index 1 has grade limits: rare and star-rare cards need iMaxCostLevel 10, and
			// all-star cards must be below enchant level 5.
			if(iCardMenuIndex == 1) { //강화
				switch(_stSelectPlayer.ePlayerCardGrade)
				{
				case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
					if(_stSelectPlayer.iMaxCostLevel != 10) bEnable = false;
					break;
				case Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER:
					if(_stSelectPlayer.iEnchantLevel >= 5) bEnable = false;
					break;
				}
			}
			// 유소년 선수인 경우 강화,핑거프린팅 못보게 수정
			if (_stSelectPlayer.iLicenseNumber == 100001 || _stSelectPlayer.iLicenseNumber == 100002) {
				// Players with license number 100001 or 100002 cannot open any of these menus,
				// whatever the index.
				bEnable = false;
			}

			if(bEnable)
			{
				// Indexes 1 and 2 show the card front; every other index shows the stat side.
				switch(iCardMenuIndex)
				{
				case 1:
				case 2:
					_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
					break;
				default:
					_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.STAT);
					break;
				}
				
				_iCardMenuIndex = iCardMenuIndex;
				if(false == _listCardMenuInit[_iCardMenuIndex]) {
					_listCardMenuInit[_iCardMenuIndex] = true;
					_listCardMenu[_iCardMenuIndex].gameObject.SetActive(true);
				}
				_scrCardMenu = _listCardMenu[_iCardMenuIndex];
				_scrCardMenu.MoveIn(_stSelectPlayer);
				
				_goCardBottom.transform.position = new Vector3(0f, _goCardBottom.transform.position.y, _goCardBottom.transform.position.z);
				
				// Index 1 pulls the card to x -202 and other indexes to -190, while the roster and
				// sort bar slide to -900. All three tweens last 0.4 s after a 0.1 s delay.
				if(iCardMenuIndex == 1) {
					iTween.MoveTo(_goCard,iTween.Hash("x", -202f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
				} else {
					iTween.MoveTo(_goCard,iTween.Hash("x", -190f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
				}
				
				iTween.MoveTo(_goList,iTween.Hash("x", -900f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
				iTween.MoveTo(_goSortBar,iTween.Hash("x", -900f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
				
				EndEffect();
				CardMenuButtomOut();
				
				// _goPlayer and _goGB trade between y -70 and 0. An open menu puts _goPlayer at
				// -70 and _goGB at 0, and closing the menu reverses this.
				_goPlayer.transform.localPosition = new Vector3(_goPlayer.transform.localPosition.x, -70f, _goPlayer.transform.localPosition.z);
				_goGB.transform.localPosition = new Vector3(_goGB.transform.localPosition.x, 0f, _goGB.transform.localPosition.z);
			}
			else
			{
				// 유소년 선수인 경우 강화.핑거프린팅 못보게 수정
				if (_stSelectPlayer.iLicenseNumber == 100001 || _stSelectPlayer.iLicenseNumber == 100002) {
					string msg = StringData.GetStringFromGameText ("669");
					BaseScene.Toast (msg, 3.0f);
				}
				// The grade toast appears for rare, star-rare and all-star grades whatever caused
				// the refusal. A player with license 100001 and a rare grade therefore sees both
				// messages.
				switch(_stSelectPlayer.ePlayerCardGrade)
				{
				case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
				case Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER:
					BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 11)), 3.0f);
					break;
				}
								
				_goPlayer.transform.localPosition = new Vector3(_goPlayer.transform.localPosition.x, 0f, _goPlayer.transform.localPosition.z);
				_goGB.transform.localPosition = new Vector3(_goGB.transform.localPosition.x, -70f, _goGB.transform.localPosition.z);
			}
		}
		else
		{
			// Choosing the same index again acts as a toggle and runs the back chain.
			if (_iCardMenuIndex == iCardMenuIndex) {
				CardMenuBackAction ();
			} else {
				_cameraCard.depth = 9f;
				_cameraCardBack.depth = 8f;

				// Out
				_scrCardMenu.MoveOut ();
				// In
				_iCardMenuIndex = iCardMenuIndex;
				if (_listCardMenuInit [_iCardMenuIndex] == false) {
					_listCardMenuInit [_iCardMenuIndex] = true;
					_listCardMenu [_iCardMenuIndex].gameObject.SetActive (true);
				}
				_scrCardMenu = _listCardMenu [_iCardMenuIndex];
				_scrCardMenu.MoveIn (_stSelectPlayer);
				
				_goPlayer.transform.localPosition = new Vector3 (_goPlayer.transform.localPosition.x, -70f, _goPlayer.transform.localPosition.z);
				_goGB.transform.localPosition = new Vector3 (_goGB.transform.localPosition.x, 0f, _goGB.transform.localPosition.z);
			}
		}
		_scrMemberSorts.MoveOut();
	}
	// 카드 메뉴 하단버튼 In
	private void CardMenuButtomIn() {
		// Bottom buttons return to y 0 except while index 3 is open. CardMenuBackAction2 resets
		// the index to -1 before calling this, so the buttons do come back.
		if(_iCardMenuIndex != 3) {
			for(int i = 0; i < _listCardMenuButtom.Count; i++) {
				_listCardMenuButtom[i].gameObject.transform.localPosition = new Vector3(_listCardMenuButtom[i].gameObject.transform.localPosition.x , 0f, _listCardMenuButtom[i].gameObject.transform.localPosition.z);
			}
		}
	}
	// 카드 메뉴 하단버튼 Out
	private void CardMenuButtomOut() {
		// Hides the bottom buttons at y -60 and registers CardMenuBackAction as the main menu's
		// back action, so the back button closes the menu.
		for(int i = 0; i < _listCardMenuButtom.Count; i++) {
			_listCardMenuButtom[i].gameObject.transform.localPosition = new Vector3(_listCardMenuButtom[i].gameObject.transform.localPosition.x , -60f, _listCardMenuButtom[i].gameObject.transform.localPosition.z);
		}
		
		SMainMenu._this.SetBackAction(CardMenuBackAction);
	}
	//카드 메뉴 돌아가기 버튼기능
	//자신의 선수는 강화에 노출 되지 않아야 함. 스텝을 나눠줌
	public bool CardMenuBackAction() {
		if(null != _scrCardMenu) {
			// 돌아갈때 버튼 불량현상 수정 
			for (int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; ++i) {
				if(SharedData.stTeamInfo.listPlayer[i].ui64PlayerID == _stSelectPlayer.ui64PlayerID)
					SharedData.stTeamInfo.listPlayer[i].bSelected = true;
				else
					SharedData.stTeamInfo.listPlayer[i].bSelected = false;
			}
			_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
			_cameraCard.depth = 9f;
			_cameraCardBack.depth = 8f;
			_scrCardMenu.End(false);
			// Out
			_scrCardMenu.MoveOut();
			_scrCardMenu = null;

			EndEffect();

			// Resets the release mode, so a later release is handled as a normal one.
			iReleaseType = 0;

			_goPlayer.transform.localPosition = new Vector3(_goPlayer.transform.localPosition.x, 0f, _goPlayer.transform.localPosition.z);
			_goGB.transform.localPosition = new Vector3(_goGB.transform.localPosition.x, -70f, _goGB.transform.localPosition.z);

			// 정렬메뉴
			_goSortBar.transform.position = new Vector3(-516f, _goSortBar.transform.position.y, _goSortBar.transform.position.z);
			_scrMemberSorts.MoveOut();

			// Blocks the transcendence button until CardMenuBackAction4 finishes.
			_OneTouchMenu = false;
			Invoke("CardMenuBackAction2", 0.3f);
		}
		return true;
	}
	/// <summary>
	/// After the transcendence menu, the roster is rebuilt from the shared list and sorted with key
	/// 3101, and step three waits for the adapter to run the one-shot end delegate. After any other
	/// menu, the list scrolls to the selected player and step three runs at once.
	/// </summary>
	private void CardMenuBackAction2() {
		// 스텝 분리함
		if (_iCardMenuIndex == 3) {
			_adapter.InitData(SharedData.stTeamInfo.listPlayer);
			_scrMemberSorts.Init(SetList, GetList);
			
			_listView.SetAdapter(_adapter);
			_adapter.SetScrollView(_listView);
			
			SetList(3101);

			//리스트 끝나고 실행
			_adapter.SetEndMenu(CardMenuBackAction3);

		} else
		{
			if (_stSelectPlayer != null) {
				_adapter.MoveToCell(_stSelectPlayer.ui64PlayerID);
			}
			CardMenuBackAction3();
		}
		
		// The index is cleared before CardMenuButtomIn, which would otherwise skip showing the
		// bottom buttons for index 3.
		_iCardMenuIndex = -1;
		CardMenuButtomIn();

		
	}
	/// <summary>
	/// Slides the card back to x 0 over 0.2 s; the tween's completion calls CardMenuBackAction4 by
	/// name on this object.
	/// </summary>
	private void CardMenuBackAction3()
	{
		// 카드 원상복귀
		iTween.MoveTo(_goCard,iTween.Hash("x", 0f, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f, "oncompletetarget", this.gameObject, "oncomplete", "CardMenuBackAction4"));
	}
	/// <summary>
	/// Last step: the roster and bottom menu return to their resting x positions, and the
	/// transcendence button accepts touches again.
	/// </summary>
	private void CardMenuBackAction4()
	{
		// 명단
		_goList.transform.position = new Vector3(-242f, _goList.transform.position.y, _goList.transform.position.z);
		
		// 카드 메뉴
		_goCardBottom.transform.position = new Vector3(270f, _goCardBottom.transform.position.y, _goCardBottom.transform.position.z);

		_OneTouchMenu = true;
	}

	///////////////////////////////////////////////////////////////////////////
	// 선수 선택
	///////////////////////////////////////////////////////////////////////////
	public void SelectPlayer(T3BaseButton button) {
		// Tapping the row of the player already shown changes nothing.
		Defines.STPlayer stPlayer = (Defines.STPlayer)button._obj;
		if(_stSelectPlayer.ui64PlayerID != stPlayer.ui64PlayerID) {
			
			// The previous row loses its pressed background. This goes through the stored button
			// when there is one; otherwise the created rows are searched for the one bound to the
			// previous player.
			if(null != _btnSelectPlayer) {
				_stSelectPlayer.bSelected = false;
				exSprite goSpriteBefore = _btnSelectPlayer.transform.FindChild("BG").GetComponent<exSprite>();
				goSpriteBefore.SetSprite(goSpriteBefore.atlas, goSpriteBefore.atlas.GetIndexByName("atlas_manage_bg_n"), false);
			}
			else {
				List<GameObject> listGo = _adapter.GetListGo();
				for(int i = 0; i < listGo.Count; i++) {
					T3BaseButton baseButton = listGo[i].GetComponent<T3BaseButton>();
					Defines.STPlayer player = (Defines.STPlayer)baseButton._obj;
					if(_stSelectPlayer.ui64PlayerID == player.ui64PlayerID) {
						_btnSelectPlayer = baseButton;
						_stSelectPlayer.bSelected = false;
						exSprite goSpriteBefore = _btnSelectPlayer.transform.FindChild("BG").GetComponent<exSprite>();
						goSpriteBefore.SetSprite(goSpriteBefore.atlas, goSpriteBefore.atlas.GetIndexByName("atlas_manage_bg_n"), false);
						break;
					}
				}
			}
			
			_btnSelectPlayer = button;
			_stSelectPlayer = stPlayer;
			
			_stSelectPlayer.bSelected = true;
			exSprite goSprite = _btnSelectPlayer.transform.FindChild("BG").GetComponent<exSprite>();
			goSprite.SetSprite(goSprite.atlas, goSprite.atlas.GetIndexByName("atlas_manage_bg_p"), false);
			
			//카드 갱신
			SwapCard();
		}
	}
	/// <summary>
	/// Selects a player object directly and swaps the card. It then activates the rear side and
	/// moves the rear Bottom objects of both cards to x 1000 while the transcendence menu is open,
	/// or to 0 otherwise. These objects are found by full scene path, and a missing one is skipped.
	/// </summary>
	public void SelectPlayer(Defines.STPlayer stPlayer) {
		_stSelectPlayer = stPlayer;
		SwapCard();

		_this._scrCardPlayerRotation._goCardRear.SetActive (true);
		GameObject goBottomCard1 = GameObject.Find ("SCard/Card/1/PlayerRear/Bottom");
		GameObject goBottomCard2 = GameObject.Find ("SCard/Card/2/PlayerRear/Bottom");
		Debug2.Log ("CardMenuIndex :" + _iCardMenuIndex);
		if (_iCardMenuIndex == 3) {
			if (null != goBottomCard1) { goBottomCard1.transform.localPosition = new Vector3 (1000, 0f, 0f); }
			if (null != goBottomCard2) { goBottomCard2.transform.localPosition = new Vector3 (1000, 0f, 0f); }
		} else {
			if (null != goBottomCard1) { goBottomCard1.transform.localPosition = new Vector3 (0f, 0f, 0f); }
			if (null != goBottomCard2) { goBottomCard2.transform.localPosition = new Vector3 (0f, 0f, 0f); }
		}
	}
	/// <summary>
	/// First part of the card exchange; it is ignored while a swap is running. It flips the roles,
	/// binds the rotation script and circle to the new shown card, and fills that card. It then
	/// drops the old card to y -288 after 0.2 s over 0.3 s, continuing in SwapCardTweenEnd1.
	/// </summary>
	private void SwapCard() {
		if(!_bCardTween) {
			_bCardSelect1 = !_bCardSelect1;
			if(_bCardSelect1) {
				_goCardIn = _goCard1;
				_goCardOut = _goCard2;
				_circleCard = _listCardCircle[0];
			}
			else {
				_goCardIn = _goCard2;
				_goCardOut = _goCard1;
				_circleCard = _listCardCircle[1];
			}
			_scrCardPlayerRotation = _goCardIn.GetComponent<CardPlayerRotation>();
			_scrCardPlayerRotation.SetBottonButtonY(_goCardBottom, 20f, 140f, 20f);
			_scrCardPlayerRotation.Init();

			//카드 갱신
			UpdateCard();
			iTween.MoveTo(_goCardOut, iTween.Hash("y", -288f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.2f, "time", 0.3f, "oncompletetarget", this.gameObject, "oncomplete", "SwapCardTweenEnd1"));
			// Each card's Enchant Level label is moved to local x -50 during the swap;
			// SwapCardTweenEnd1 does the same for the incoming card.
			Transform tfTemp = _goCardOut.transform.FindChild("PlayerFront/Enchant/Level");
			tfTemp.localPosition = new Vector3(-50,tfTemp.localPosition.y,tfTemp.localPosition.z);

			_bCardTween = true;
			EndEffect();
		}
	}
	/// <summary>
	/// Second step: the incoming card, waiting above at y 312, has its rotation cleared and moves
	/// down to y 12 over 0.2 s, after which SwapCardTweenEnd2 runs.
	/// </summary>
	private void SwapCardTweenEnd1() {
		_goCardIn.transform.rotation = Quaternion.Euler(0,0,0);
		iTween.MoveTo(_goCardIn, iTween.Hash("y", 12f, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f, "oncompletetarget", this.gameObject, "oncomplete", "SwapCardTweenEnd2"));
		Transform tfTemp = _goCardIn.transform.FindChild("PlayerFront/Enchant/Level");
		tfTemp.localPosition = new Vector3(-50,tfTemp.localPosition.y,tfTemp.localPosition.z);
	}
	/// <summary>
	/// Snaps both cards to their resting local heights, the shown card at 12 and the spare at 312,
	/// both at the outgoing card's x and z. It then clears the spare's rotation and unlocks
	/// swapping.
	/// </summary>
	private void SwapCardTweenEnd2() {
		_goCardIn.transform.localPosition = new Vector3(_goCardOut.transform.localPosition.x, 12, _goCardOut.transform.localPosition.z);
		_goCardOut.transform.localPosition = new Vector3(_goCardOut.transform.localPosition.x, 312, _goCardOut.transform.localPosition.z);
		_goCardOut.transform.rotation = Quaternion.Euler(0,0,0);
		_bCardTween = false;
	}
	private void RotationCardTweenEnd() {
		_bCardTween = false;
	}

	///////////////////////////////////////////////////////////////////////////
	// 카드
	///////////////////////////////////////////////////////////////////////////
	public void UpdateCard() {
		// Fills the shown card with the selected player, passing the card's name and its circle,
		// then re-evaluates whether the transcendence button should blink.
		_scrCardPlayerRotation.SetPlayer(_stSelectPlayer, _goCardIn.name, true, null, _circleCard, Defines.E_LINEUP.NORMAL);

		CheckEnableTranscendence ();
	}

	///////////////////////////////////////////////////////////////////////////
	// 팀 컬러
	///////////////////////////////////////////////////////////////////////////
	private void SetTeamColorEffect()	{
		// Totals team colour effects per ability category from two sheets, starting from zero in
		// six categories. For example, OFF +2 from the first sheet and +3 from the second gives
		// OFF 5. A sheet key outside the six would throw, since += reads the key before writing
		// it.
		_dicTeamColorEffect = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>();
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = 0;
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = 0;
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = 0;
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = 0;
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = 0;
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = 0;
		
		// 팀컬러 데이터 초기화
		_scrTeamColorData = TeamColorScript.Instance.scrTeamColorData;
		
		// 팀컬러 1
		TeamColorData.STTeamColorDataSheet stTeamColorDataSheetLeague = _scrTeamColorData.GetTeamColorDataSheet(SharedData.stTeamInfo.iTeamColorLeague1);
		// A missing sheet (null) contributes nothing.
		if(stTeamColorDataSheetLeague != null) {
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> kvp in stTeamColorDataSheetLeague._dicEffect) {
				_dicTeamColorEffect[kvp.Key] += kvp.Value;
			}
		}
		
		// 팀컬러 2
		TeamColorData.STTeamColorDataSheet stTeamColorDataSheetTeam = _scrTeamColorData.GetTeamColorDataSheet(SharedData.stTeamInfo.iTeamColorLeague2);
		if(stTeamColorDataSheetTeam != null) {
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> kvp in stTeamColorDataSheetTeam._dicEffect) {
				_dicTeamColorEffect[kvp.Key] += kvp.Value;
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// 이펙트 실행
	///////////////////////////////////////////////////////////////////////////
	private void SetEffect(string strEffectName, EffectDelegate delEffectUpdate = null) {
		// Only one effect exists at a time. Any running effect is ended and destroyed before
		// "prefab/Card/" plus the name is loaded from Resources and parented under this scene. The
		// new effect gets the optional update delegate and calls EndEffect when it finishes.
		EndEffect();
		
		_goEffect = (GameObject)Instantiate(Resources.Load(string.Format("prefab/Card/{0}", strEffectName)));
		
		_goEffect.transform.name = strEffectName;
		_goEffect.transform.parent = this.gameObject.transform;	

		_scrEffect = _goEffect.GetComponent<CardEffectBase>();
		_scrEffect.SetEffectUpdate(delEffectUpdate);
		_scrEffect.SetEffectEnd(this.EndEffect);
	}
	
	/// <summary>
	/// Passes the object the current effect should move. SetEffect must run first, since _scrEffect
	/// belongs to the latest effect.
	/// </summary>
	private void SetEffectMoveGo(GameObject goMove) {
		_scrEffect.SetEffectMoveGo(goMove);
	}
	
	/// <summary>
	/// Does nothing when no effect exists. Otherwise it lets the effect script finish, destroys its
	/// object and re-enables touch handling.
	/// </summary>
	private void EndEffect() {
		if(null != _goEffect) {
			_scrEffect.EndEffect();
			Destroy(_goEffect);
			_goEffect = null;
			_bCardEffectStart = false;
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// 서버 연동
	///////////////////////////////////////////////////////////////////////////
	private void E_REQUEST_CONTRACT() {
		// Contract payload: the shown player's 64-bit id packed by COut, sent together with its
		// length.
		COut param = new COut(8);
		param.AddUint64(_stSelectPlayer.ui64PlayerID);
		Request((int)E_REQUEST.CONTRACT, param.Length, param.ToArray());
	}

	/// <summary>
	/// Release mode 1 is used while the transcendence menu (index 3) is open, so the responses keep
	/// that menu. Otherwise mode 0 closes any open menu first. The id is cast to long because
	/// Request unboxes it as long.
	/// </summary>
	private void E_REQUEST_RELEASEPLAYER() {

		if (_iCardMenuIndex == 3) {
			iReleaseType = 1;
		} else {
			iReleaseType = 0;

			if(null != _scrCardMenu) {
				CardMenuBackAction ();
			}
		}
		
		Request((int)E_REQUEST.RELEASEPLAYER, (long)_stSelectPlayer.ui64PlayerID);
	}
	
	/// <summary>
	/// Releases the given player id in mode 1 without closing any menu.
	/// </summary>
	public void E_REQUEST_RELEASEPLAYERS(long ui64PlayerID) {
		iReleaseType = 1;
		
		Request((int)E_REQUEST.RELEASEPLAYER, ui64PlayerID);
	}

	/// <summary>
	/// Power-up using the fusion menu's chosen player as material, sent as POWERUP2; nothing is
	/// sent when the menu has no choice.
	/// </summary>
	public void E_REQUEST_POWERUP() {
		Defines.STPlayer selectPlayer = ((CardMenuFusion)_scrCardMenu).GetSelectPlayer();
		if(selectPlayer != null) 
		{
			_scrCardMenu.Action();

			Request((int)E_REQUEST.POWERUP2, (long)_stSelectPlayer.ui64PlayerID, (long)selectPlayer.ui64PlayerID);
		}
	}

	/// <summary>
	/// Item-based power-up. It needs both a chosen material player and an inventory item, and sends
	/// the two ids together with the item's slot.
	/// </summary>
	public void E_REQUEST_POWERUP_ITEM() {
		Defines.STPlayer selectPlayer = ((CardMenuFusion)_scrCardMenu).GetSelectPlayer();
		Defines.STInven invenItem = ((CardMenuFusion)_scrCardMenu).GetSelectInven();
		if(selectPlayer != null && invenItem != null) 
		{
			_scrCardMenu.Action();
			
			COut param = new COut(16);
			
			param.AddUint64(_stSelectPlayer.ui64PlayerID);
			param.AddUint64(selectPlayer.ui64PlayerID);
			RequestUseItem(Defines.E_SERVICE.CACHE, invenItem.sInvenSlotID, param.Length, param.ToArray());
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	// Request Scene
	///////////////////////////////////////////////////////////////////////////
	public override void Request(int iRequestState, params object[] aParam) {
		// Each case unboxes aParam with exact casts, so callers must box exactly those types.
		// UPGRADESTAT, for example, needs a long id and a byte type; a boxed ulong or int would
		// make the cast throw InvalidCastException.
		base.Request(iRequestState, aParam);
		// Without a connected socket, nothing is sent and the progress indicator is not shown.
		if(!_loginNet._socket.IsConnected())
		{
			return;
		}
		// The indicator stays on until a response handler, SendTimeline or the default case turns
		// it off.
		AMisc.Progress(true, true);
		
		_loginNet.SetScene(this);
		
		// The switch reads the inherited _iRequestState rather than the parameter, and clears it
		// to 0 once the call is dispatched.
		switch(_iRequestState) {
		case (int)E_REQUEST.CONTRACT:
			_loginNet._kProxyCache.RequestContract(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte[])aParam[1]);
			break;
		case (int)E_REQUEST.RELEASEPLAYER:
			_loginNet._kProxyCache.RequestReleasePlayer(Defines.E_SERVICE.CACHE, (long)aParam[0]);
			break;
		case (int)E_REQUEST.UPGRADEPOS:
			_loginNet._kProxyCache.RequestUpgradePos(Defines.E_SERVICE.CACHE, (long)aParam[0], (byte)aParam[1]);
			break;
		case (int)E_REQUEST.UPGRADESTAT:
			_loginNet._kProxyCache.RequestUpgradeStat(Defines.E_SERVICE.CACHE, (long)aParam[0], (byte)aParam[1]);
			break;
		case (int)E_REQUEST.POWERUP:
			_loginNet._kProxyCache.RequestPowerUp(Defines.E_SERVICE.CACHE, (long)aParam[0], (long)aParam[1]);
			break;
		case (int)E_REQUEST.POWERUP2:
			_loginNet._kProxyCache.RequestPowerUp2(Defines.E_SERVICE.CACHE, (long)aParam[0], (long)aParam[1]);
			break;
		case (int)E_REQUEST.BILLINGCHECK:
			_loginNet._kProxyCache.RequestBillingCheck(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte)aParam[1]);
			break;
		case (int)E_REQUEST.BILLINGCHARGE:
			InappBilling.Instance.SendBillingCharge(ref _loginNet, (string)aParam[0], (string)aParam[1], (string)aParam[2], (string)aParam[3]);
			break;
		// Timeline posts are not sent here. The type and text are stored and a popup opens;
		// SendTimeline sends them when the popup calls back.
		case (int)E_REQUEST.POSTSOMETHINGTOES:
			_iEsType 			= (int)aParam[0];
			_strSendTimeline 	= (string)aParam[1];

			PopupTimeline popupTimeline = PopupTimeline.InstantiatePrefab(this.gameObject, _iEsType);
			popupTimeline.SetSendTimeline(SendTimeline);
			break;
		default:
			AMisc.Progress(false, true);
			break;
		}
		_iRequestState = 0;
	}
	
	/// <summary>
	/// Builds the post from the UTF-8 bytes of the stored text, a locale byte and the access token
	/// converted by AMisc.StringToByte, each array sent with its length. The locale byte is chosen
	/// from the current language, with 23 for any language not listed. It also hides the progress
	/// indicator shown by Request.
	/// </summary>
	private void SendTimeline() {
		UTF8Encoding encoding 	= new UTF8Encoding();
		byte[] bSendMsg 		= encoding.GetBytes(_strSendTimeline);
		byte locale = 23;

		switch (SharedData.GetCurrLanguage ()) {
		case Defines.LanguageType.ENG:
			locale = 10;
			break;
		case Defines.LanguageType.JAP:
			locale = 22;
			break;
		case Defines.LanguageType.THAI:
			locale = 36;
			break;
		case Defines.LanguageType.INNI:
			locale = 20;
			break;
		}
		string accessToken 		= SharedData.stAuthLine.accessToken;
		byte[] type				= AMisc.StringToByte (accessToken); 
    	_loginNet._kProxyCache.RequestPostSomethingToEs(Defines.E_SERVICE.CACHE, _iEsType, (byte)locale, type.Length, type, bSendMsg.Length, bSendMsg);

		AMisc.Progress(false, true);
	}

	/// <summary>
	/// Caps each of the three currencies at 99999999 in SharedData before showing it, so 123456789
	/// is stored and shown as 99,999,999 in an English culture. Format "n0" adds the current
	/// culture's group separators and no decimals.
	/// </summary>
	public void SetAsset() {
		
		int nMaxMaxMoney	= 99999999; 
		
		// fp
		if(nMaxMaxMoney < SharedData.stTeamInfo.iFPoint) {
			SharedData.stTeamInfo.iFPoint = nMaxMaxMoney;
		}
		AMisc.SetTextDynamic(_dfontFP, SharedData.stTeamInfo.iFPoint.ToString("n0"));
		
		// dp
		if(nMaxMaxMoney < SharedData.stTeamInfo.iDPoint) {
			SharedData.stTeamInfo.iDPoint = nMaxMaxMoney;
		}
		AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
		
		// gp
		if(nMaxMaxMoney < SharedData.stTeamInfo.iGPoint) {
			SharedData.stTeamInfo.iGPoint = nMaxMaxMoney;
		}
		AMisc.SetTextDynamic(_dfontGB, SharedData.stTeamInfo.iGPoint.ToString("n0"));
	}
	
	/// <summary>
	/// Handles the contract reply according to iReleaseType. In mode 0 the shown player's end time
	/// and the fund change only when the reply contains that player's id, but the toast always
	/// appears. In mode 1 the fund is updated whether or not the id is present.
	/// </summary>
	public void ResponseContract(int iTime, int lLeftFund, Dictionary<ulong, int> dicContract) {
		// list view 책 뒤집혀도 한번에 업데이트
		
		if (iReleaseType == 0) {
			if (dicContract.ContainsKey (_stSelectPlayer.ui64PlayerID)) {
				_stSelectPlayer.iContractEndTime = dicContract [_stSelectPlayer.ui64PlayerID];
				UpdateCard ();
				// ChangeCell redraws only the row bound to this player, without rebuilding the
				// list.
				_adapter.ChangeCell (_stSelectPlayer.ui64PlayerID, 0);
				
				SharedData.stTeamInfo.iFPoint = lLeftFund;
				
				SMainMenu._this._scrStatusBar.SetAsset (SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
				AMisc.SetTextDynamic (_dfontFP, SharedData.stTeamInfo.iFPoint.ToString ("n0"));
			}
			
			BaseScene.Toast (string.Format (StringData.GetStringFromGameText (T3Lua.GetString ("CONTRACTRELEASE", 1)), _stSelectPlayer.GetPlayerName ()), 3.0f);
			AMisc.Progress (false, true);
		} else if (iReleaseType == 1) {
			if (dicContract.ContainsKey (_stSelectPlayer.ui64PlayerID)) {
				_stSelectPlayer.iContractEndTime = dicContract [_stSelectPlayer.ui64PlayerID];
				UpdateCard ();
			}
			
			SharedData.stTeamInfo.iFPoint = lLeftFund;
			
			SMainMenu._this._scrStatusBar.SetAsset (SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
			AMisc.SetTextDynamic (_dfontFP, SharedData.stTeamInfo.iFPoint.ToString ("n0"));
			AMisc.Progress (false, true);
		}
		
	}
	
	/// <summary>
	/// In mode 0, the next selection is picked before the released player is removed: the player
	/// after it, or two from the end when it was last. With five players, releasing index 4 selects
	/// index 3, which stays index 3; releasing index 2 selects the old index 3, which becomes index
	/// 2. Mode 1 only removes the player and notifies the open menu.
	/// </summary>
	public void ResponseReleasePlayer(int lDpoint, long i64PlayerID) {
		if (iReleaseType == 0) {
			BaseScene.Toast (string.Format (StringData.GetStringFromGameText (T3Lua.GetString ("CONTRACTRELEASE", 2)), _stSelectPlayer.GetPlayerName ()), 3.0f);
			
			Defines.STPlayer stDeletePlayer = _stSelectPlayer;
			// Fallback selection when the id is not in the roster.
			_stSelectPlayer = SharedData.stTeamInfo.listPlayer [0];
			for (int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++) {
				if (i64PlayerID == (long)SharedData.stTeamInfo.listPlayer [i].ui64PlayerID) {
					int iIndex = i + 1;
					if (SharedData.stTeamInfo.listPlayer.Count <= iIndex) {
						iIndex = SharedData.stTeamInfo.listPlayer.Count - 2;
					}
					_stSelectPlayer = SharedData.stTeamInfo.listPlayer [iIndex];
					break;
				}
			}
			
			SharedData.stTeamInfo.listPlayer.Remove (stDeletePlayer);
			
			for (int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++) {
				if (SharedData.stTeamInfo.listPlayer [i].ui64PlayerID == _stSelectPlayer.ui64PlayerID) {
					SharedData.stTeamInfo.listPlayer [i].bSelected = true;
				}
				else {
					SharedData.stTeamInfo.listPlayer [i].bSelected = false;
				}
			}
			
			_adapter.InitData (SharedData.stTeamInfo.listPlayer);
			// Keeps the new selection through SetList, then scrolls to it and refreshes the card.
			_bSortInit = true;
			SetList (_scrMemberSorts._iSort);
			_adapter.MoveToCell (_stSelectPlayer.ui64PlayerID);
			UpdateCard ();
			
			AMisc.SetTextDynamic (_dfontPlayerCount, string.Format ("{0}", SharedData.stTeamInfo.listPlayer.Count));
			
			SharedData.stTeamInfo.iDPoint = lDpoint;
			AMisc.SetTextDynamic (_dfontDP, SharedData.stTeamInfo.iDPoint.ToString ("n0"));
			SetList (_scrMemberSorts._iSort);
			
			AMisc.Progress (false, true);
		} else if (iReleaseType == 1) {
			Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find (delegate (Defines.STPlayer element) {	
				return (long)element.ui64PlayerID == i64PlayerID; } );
			SharedData.stTeamInfo.listPlayer.Remove (stPlayer);
			
			AMisc.SetTextDynamic (_dfontPlayerCount, string.Format ("{0}", SharedData.stTeamInfo.listPlayer.Count));
			
			SharedData.stTeamInfo.iDPoint = lDpoint;
			AMisc.SetTextDynamic (_dfontDP, SharedData.stTeamInfo.iDPoint.ToString ("n0"));
			
			_scrCardMenu.Response();
		}
		
		_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
		
		SMainMenu._this._scrStatusBar.SetAsset (SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
	}
	
	/// <summary>
	/// Stat upgrade reply. A value is stored only for stat indexes below 24, the size of the
	/// ability array copied in ResponseUseItemPlayerItem2326. The cost level before and after
	/// GetLevelExp picks the effect: unchanged plays the upgrade effect on the stat side, changed
	/// plays the level-up effect on the front.
	/// </summary>
	public void ResponseUpgradeStat(long i64PlayerID, byte byStat, byte byStatValue, int lDpoint) {
		// Allows the next UpGradeStat request.
		_bUpgradeStat = false;
		int iPrevCostLevel = _stSelectPlayer.iCostLevel;
		if(byStat < 24) {
			_stSelectPlayer.aiAbValues[byStat] = byStatValue;
		}
		
		_stSelectPlayer.GetLevelExp();
		
		UpdateCard();
		_adapter.ChangeCell(_stSelectPlayer.ui64PlayerID, 0);
		
		_bEventPopup = false;
		if (iPrevCostLevel == _stSelectPlayer.iCostLevel) {
			SetEffect ("CardEffectUpgrade", CardEffectUpgrade);
			
			_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.STAT);
		} else {
			SetEffect ("CardEffectLevelUp", CardEffectUpgrade);
			
			_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
		}
		
		SharedData.stTeamInfo.iDPoint = lDpoint;
		AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
		
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		
		_scrCardMenu.Response();
		
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// End callback shared by the effects: raises the card camera to depth 10 and ends the open
	/// menu with true.
	/// </summary>
	public void CardEffectUpgrade() {
		_cameraCard.depth = 10.0f;
		_scrCardMenu.End( true );
	}
	
	/// <summary>
	/// Item variant of the end callback. It also turns the card to its rear unless menu index 2 is
	/// open, and refreshes the card before ending the menu.
	/// </summary>
	public void CardEffectUpgradeTrue() {
		if (_iCardMenuIndex != 2) {
			Debug2.Log (_iCardMenuIndex);
			_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.REAR);
		}
		
		_cameraCard.depth = 10.0f;
		UpdateCard();
		_scrCardMenu.End( true );
	}
	
	/// <summary>
	/// The position value is truncated to an int, so 3.7 becomes 3. The effect is told which
	/// position grew, and the list is rebuilt keeping the selection and scrolled to it.
	/// </summary>
	public void ResponseUpgradePos(long i64PlayerID, byte byPos, float byPosValue, int lDpoint) {
		_stSelectPlayer.afPosAbValues[byPos] = (int)byPosValue;
		
		_stSelectPlayer.GetLevelExp();
		
		_bEventPopup = false;
		SetEffect("CardEffectPosition", CardEffectUpgrade);
		_goEffect.GetComponent<CardEffectPosition>().SetPositionIndex(byPos);
		
		_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.REAR);
		
		UpdateCard();

		SharedData.stTeamInfo.iDPoint = lDpoint;
		AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
		
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		
		_adapter.InitData(SharedData.stTeamInfo.listPlayer);
		_bSortInit = true;
		SetList(_scrMemberSorts._iSort);
		_adapter.MoveToCell(_stSelectPlayer.ui64PlayerID);
		
		_scrCardMenu.Response();
		
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// Copies the enchant result onto the shown player and onto the roster entry with the returned
	/// id, removes the consumed material player and stores the remaining currencies. Rare and
	/// star-rare results play the rare effect and open a timeline post of type 1 with game text
	/// 3000; other grades play the power-up effect. Either way, the fusion menu's player object is
	/// reset to local 0,0 and handed to the effect to move.
	/// </summary>
	public void ResponsePowerUp(int lLeftFund, int lLeftDPoint, long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel, int nLenEnchantInfo, byte[] pcEnchantInfo, byte byPlayerCardGrade, byte byMaxCostLevel) {
		_stSelectPlayer.iEnchantLevel = byEnchantLevel;
		// Entries are copied for the full length of pcEnchantInfo, so aiAbValuesEnchant must hold
		// at least that many.
		for(int i = 0; i < pcEnchantInfo.Length; i++)
		{
			_stSelectPlayer.aiAbValuesEnchant[i] = pcEnchantInfo[i];
		}
		_stSelectPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)byPlayerCardGrade;
		_stSelectPlayer.iMaxCostLevel = byMaxCostLevel;
		
		Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find(delegate (Defines.STPlayer element) {	
			return (long)element.ui64PlayerID == i64PlayerID; } );
		if(stPlayer != null) 
		{
			stPlayer.iEnchantLevel = byEnchantLevel;
			for(int i = 0; i < pcEnchantInfo.Length; i++)
			{
				stPlayer.aiAbValuesEnchant[i] = pcEnchantInfo[i];
			}
			stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)byPlayerCardGrade;
			stPlayer.iMaxCostLevel = byMaxCostLevel;
		}
		
		Defines.STPlayer stPlayerConsumed = SharedData.stTeamInfo.listPlayer.Find(delegate (Defines.STPlayer element) {	
			return (long)element.ui64PlayerID == i64PlayerIDConsumed; } );
		if(stPlayerConsumed != null) 
		{
			SharedData.stTeamInfo.listPlayer.Remove(stPlayerConsumed);
		}
		
		SharedData.stTeamInfo.iFPoint = lLeftFund;
		AMisc.SetTextDynamic(_dfontFP, SharedData.stTeamInfo.iFPoint.ToString("n0"));
		SharedData.stTeamInfo.iDPoint = lLeftDPoint;
		AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
		
		switch(_stSelectPlayer.ePlayerCardGrade)
		{
		case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
		case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
			_cameraCard.depth = 9.0f;
			_bEventPopup = false;
			SetEffect("CardEffectRare", CardEffectUpgrade);
			GameObject goPlayerRare = GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
			goPlayerRare.transform.localPosition = new Vector3(0f, 0f, goPlayerRare.transform.localPosition.z);
			SetEffectMoveGo(goPlayerRare);
			Request((int)E_REQUEST.POSTSOMETHINGTOES, 1, AMiscGame.GetGameText(3000));
			break;
		default:
			_cameraCard.depth = 9.0f;
			_bEventPopup = false;
			SetEffect("CardEffectPowerUp", CardEffectUpgrade);
			GameObject goPlayer = GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
			goPlayer.transform.localPosition = new Vector3(0f, 0f, goPlayer.transform.localPosition.z);
			SetEffectMoveGo(goPlayer);
			break;
		}
		
		_adapter.InitData(SharedData.stTeamInfo.listPlayer);
		_bSortInit = true;
		SetList(_scrMemberSorts._iSort);
		_adapter.MoveToCell(_stSelectPlayer.ui64PlayerID);
		
		_scrCardMenu.Response();
		
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// Makes the same updates as ResponsePowerUp plus the bonus enchant, with both currencies
	/// capped at 99999999 before storing. nResult 1 selects the success effects; any other value
	/// plays the failure effect and sets _bEventPopup.
	/// </summary>
	public void ResponsePowerUp2(int nResult, int lLeftFund, int lLeftDPoint, long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel, int nLenEnchantInfo, byte[] pcEnchantInfo, byte byPlayerCardGrade, byte byMaxCostLevel, int iBonusEnchant) {
		_stSelectPlayer.iEnchantLevel = byEnchantLevel;
		for(int i = 0; i < pcEnchantInfo.Length; i++)
		{
			_stSelectPlayer.aiAbValuesEnchant[i] = pcEnchantInfo[i];
		}
		_stSelectPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)byPlayerCardGrade;
		_stSelectPlayer.iMaxCostLevel = byMaxCostLevel;
		_stSelectPlayer.iBonusEnchant = iBonusEnchant;
		
		Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find(delegate (Defines.STPlayer element) {	
			return (long)element.ui64PlayerID == i64PlayerID; } );
		if(stPlayer != null) 
		{
			stPlayer.iEnchantLevel = byEnchantLevel;
			for(int i = 0; i < pcEnchantInfo.Length; i++)
			{
				stPlayer.aiAbValuesEnchant[i] = pcEnchantInfo[i];
			}
			stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)byPlayerCardGrade;
			stPlayer.iMaxCostLevel = byMaxCostLevel;
			stPlayer.iBonusEnchant = iBonusEnchant;
		}
		
		Defines.STPlayer stPlayerConsumed = SharedData.stTeamInfo.listPlayer.Find(delegate (Defines.STPlayer element) {	
			return (long)element.ui64PlayerID == i64PlayerIDConsumed; } );
		if(stPlayerConsumed != null) 
		{
			SharedData.stTeamInfo.listPlayer.Remove(stPlayerConsumed);
		}
		
		int nMaxMaxMoney	= 99999999; 

		if(nMaxMaxMoney < lLeftFund)
			lLeftFund = nMaxMaxMoney;

		if(nMaxMaxMoney < lLeftDPoint)
			lLeftDPoint = nMaxMaxMoney;

		SharedData.stTeamInfo.iFPoint = lLeftFund;
		AMisc.SetTextDynamic(_dfontFP, SharedData.stTeamInfo.iFPoint.ToString("n0"));
		SharedData.stTeamInfo.iDPoint = lLeftDPoint;
		AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
		if(nResult == 1)
		{
			switch(_stSelectPlayer.ePlayerCardGrade)
			{
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
				_cameraCard.depth = 9.0f;
				_bEventPopup = false;
				SetEffect("CardEffectRare", CardEffectUpgrade);
				GameObject goPlayerRare = GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
				goPlayerRare.transform.localPosition = new Vector3(0f, 0f, goPlayerRare.transform.localPosition.z);
				SetEffectMoveGo(goPlayerRare);
				Request((int)E_REQUEST.POSTSOMETHINGTOES, 1, AMiscGame.GetGameText(3000));
				break;
			default:
				_cameraCard.depth = 9.0f;
				_bEventPopup = false;
				SetEffect("CardEffectPowerUp", CardEffectUpgrade);
				GameObject goPlayer = GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
				goPlayer.transform.localPosition = new Vector3(0f, 0f, goPlayer.transform.localPosition.z);
				SetEffectMoveGo(goPlayer);
				break;
			}
		}
		else
		{
			_cameraCard.depth = 9.0f;
			_bEventPopup = true;
			SetEffect("CardEffectPowerUpFail", CardEffectUpgrade);
			GameObject goPlayerFail = GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
			goPlayerFail.transform.localPosition = new Vector3(0f, 0f, goPlayerFail.transform.localPosition.z);
			SetEffectMoveGo(goPlayerFail);
		}
		
		_adapter.InitData(SharedData.stTeamInfo.listPlayer);
		_bSortInit = true;
		SetList(_scrMemberSorts._iSort);
		_adapter.MoveToCell(_stSelectPlayer.ui64PlayerID);
		
		_scrCardMenu.Response();

		SMainMenu._this._scrStatusBar.SetAsset (SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// Chooses the effect from bSuccess. Success below enchant level 6 plays the power-up effect
	/// and opens a timeline post; success at 6 or more plays only the rare effect; failure plays
	/// the failure effect. Either way, the card is refreshed and the list is rebuilt keeping the
	/// selection.
	/// </summary>
	private void ResponsePowerUpTest(ulong i64PlayerIDConsumed, bool bSuccess) {
		if(bSuccess)
		{
			_bEventPopup = false;
			if(6 > _stSelectPlayer.iEnchantLevel)
			{
				_cameraCard.depth = 9.0f;
				SetEffect("CardEffectPowerUp", CardEffectUpgrade);
				GameObject goPlayer = GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
				goPlayer.transform.localPosition = new Vector3(0f, 0f, goPlayer.transform.localPosition.z);
				SetEffectMoveGo(goPlayer);
				Request((int)E_REQUEST.POSTSOMETHINGTOES, 1, AMiscGame.GetGameText(3000));
			}
			else
			{
				// 풀강
				SetEffect("CardEffectRare", CardEffectUpgrade);
			}
		}
		else
		{
			_cameraCard.depth = 9.0f;
			_bEventPopup = false;
			SetEffect("CardEffectPowerUpFail", CardEffectUpgrade);
			GameObject goPlayer = GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
			goPlayer.transform.localPosition = new Vector3(0f, 0f, goPlayer.transform.localPosition.z);
			SetEffectMoveGo(goPlayer);
		}
		UpdateCard();
		_adapter.InitData(SharedData.stTeamInfo.listPlayer);
		_bSortInit = true;
		SetList(_scrMemberSorts._iSort);
		_adapter.MoveToCell(_stSelectPlayer.ui64PlayerID);
		_scrCardMenu.Response();
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// Plays the all-star effect and marks the roster entry with the returned id as an all-star
	/// card. It then removes the consumed player, rebuilds the list keeping the selection and
	/// stores both currencies.
	/// </summary>
	public void ResponseUseItemPlayerItem20(long i64PlayerID, long i64PlayerIDConsumed, int lLeftFund,int lLeftDPoint) {
		SetEffect("CardEffectAllStar", CardEffectUpgrade);
		GameObject goPlayer = GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
		goPlayer.transform.localPosition = new Vector3(0f, 0f, goPlayer.transform.localPosition.z);
		SetEffectMoveGo(goPlayer);
		
		Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find(delegate (Defines.STPlayer element) {	
			return (long)element.ui64PlayerID == i64PlayerID; } );
		if(stPlayer != null) 
		{
			stPlayer.ePlayerCardGrade = Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER;
		}
		
		Defines.STPlayer stPlayerConsumed = SharedData.stTeamInfo.listPlayer.Find(delegate (Defines.STPlayer element) {	
			return (long)element.ui64PlayerID == i64PlayerIDConsumed; } );
		if(stPlayerConsumed != null) 
		{
			SharedData.stTeamInfo.listPlayer.Remove(stPlayerConsumed);
		}
		
		_adapter.InitData(SharedData.stTeamInfo.listPlayer);
		_bSortInit = true;
		SetList(_scrMemberSorts._iSort);
		_adapter.MoveToCell(_stSelectPlayer.ui64PlayerID);
		
		SharedData.stTeamInfo.iFPoint = lLeftFund;
		SharedData.stTeamInfo.iDPoint = lLeftDPoint;
		
		_scrCardMenu.Response();
		AMisc.SetTextDynamic(_dfontFP, SharedData.stTeamInfo.iFPoint.ToString("n0"));
		AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
		SMainMenu._this._scrStatusBar.SetAsset (SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// Sets the shown player's health from the reply. The inventory slot keeps the returned count
	/// while it is above zero and is removed from SharedData.listInven at zero; an unknown slot
	/// changes nothing. The other item replies below apply the same slot rule.
	/// </summary>
	public void ResponseUseItemPlayerItem21(ulong ui64PlayerId, byte byABCondition, short sInvenSlotID, short sItemCount) {
		_stSelectPlayer.iHealth = byABCondition;
		SetEffect("CardEffectUpgrade", CardEffectUpgradeTrue);
		
		Defines.STInven stInven = SharedData.listInven.Find(delegate (Defines.STInven element) {	
			return element.sInvenSlotID == sInvenSlotID; } );
		if(stInven != null) 
		{
			if(0 < sItemCount)
			{
				stInven.sItemCount = sItemCount; 
			}
			else 
			{
				SharedData.listInven.Remove(stInven);
			}
		}
		_scrCardMenu.Response();
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// Copies all 24 ability values, indexes 0 to 23, so both arrays must hold at least 24 entries.
	/// It then copies every position value for the length of afPosAbValues and redraws the player's
	/// row.
	/// </summary>
	public void ResponseUseItemPlayerItem2326(ulong ui64PlayerId, byte byCostLevel, int[] aiAbValues, int[] afPosAbValues, short sInvenSlotID, short sItemCount) {
		_stSelectPlayer.iCostLevel = byCostLevel;
		_stSelectPlayer.aiAbValues[0] = aiAbValues[0];
		_stSelectPlayer.aiAbValues[1] = aiAbValues[1];
		_stSelectPlayer.aiAbValues[2] = aiAbValues[2];
		_stSelectPlayer.aiAbValues[3] = aiAbValues[3];
		_stSelectPlayer.aiAbValues[4] = aiAbValues[4];
		_stSelectPlayer.aiAbValues[5] = aiAbValues[5];
		_stSelectPlayer.aiAbValues[6] = aiAbValues[6];
		_stSelectPlayer.aiAbValues[7] = aiAbValues[7];
		_stSelectPlayer.aiAbValues[8] = aiAbValues[8];
		_stSelectPlayer.aiAbValues[9] = aiAbValues[9];
		_stSelectPlayer.aiAbValues[10] = aiAbValues[10];
		_stSelectPlayer.aiAbValues[11] = aiAbValues[11];
		_stSelectPlayer.aiAbValues[12] = aiAbValues[12];
		_stSelectPlayer.aiAbValues[13] = aiAbValues[13];
		_stSelectPlayer.aiAbValues[14] = aiAbValues[14];
		_stSelectPlayer.aiAbValues[15] = aiAbValues[15];
		_stSelectPlayer.aiAbValues[16] = aiAbValues[16];
		_stSelectPlayer.aiAbValues[17] = aiAbValues[17];
		_stSelectPlayer.aiAbValues[18] = aiAbValues[18];
		_stSelectPlayer.aiAbValues[19] = aiAbValues[19];
		_stSelectPlayer.aiAbValues[20] = aiAbValues[20];
		_stSelectPlayer.aiAbValues[21] = aiAbValues[21];
		_stSelectPlayer.aiAbValues[22] = aiAbValues[22];
		_stSelectPlayer.aiAbValues[23] = aiAbValues[23];
		
		for(int i = 0; i < afPosAbValues.Length; i++) {
			_stSelectPlayer.afPosAbValues[i] = afPosAbValues[i];
		}
		_adapter.ChangeCell(_stSelectPlayer.ui64PlayerID, 0);//list view 책 뒤집혀도 한번에 업데이트
		
		
		SetEffect("CardEffectUpgrade", CardEffectUpgradeTrue);
		
		Defines.STInven stInven = SharedData.listInven.Find(delegate (Defines.STInven element) {	
			return element.sInvenSlotID == sInvenSlotID; } );
		if(stInven != null) 
		{
			if(0 < sItemCount)
			{
				stInven.sItemCount = sItemCount;
			}
			else 
			{
				SharedData.listInven.Remove(stInven);
			}
		}
		_scrCardMenu.Response();
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// Stores the new contract end time, then redraws both the card and the player's row.
	/// </summary>
	public void ResponseUseItemPlayerItem24(ulong ui64PlayerId, int iContractEndTime, short sInvenSlotID, short sItemCount) {
		_stSelectPlayer.iContractEndTime = iContractEndTime;
		UpdateCard();
		_adapter.ChangeCell(_stSelectPlayer.ui64PlayerID, 0);//list view 책 뒤집혀도 한번에 업데이트
		
		SetEffect("CardEffectUpgrade", CardEffectUpgradeTrue);
		
		Defines.STInven stInven = SharedData.listInven.Find(delegate (Defines.STInven element) {	
			return element.sInvenSlotID == sInvenSlotID; } );
		if(stInven != null) 
		{
			if(0 < sItemCount)
			{
				stInven.sItemCount = sItemCount;
			}
			else 
			{
				SharedData.listInven.Remove(stInven);
			}
		}
		_scrCardMenu.Response();
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// Errors reach a menu only when one is open.
	/// </summary>
	public void ErrorPowerUp(int iType) {
		if(null != _scrCardMenu)
		{
		_scrCardMenu.Error(iType);
		}
	}
	
	public void AddPlayer(Defines.STPlayer stNewPlayer) {
		
	}
	
	public void TutorialEnd() {
	}
	
	public void ResponseBillingCharge(int iStoreItemID, int iTotalGoldenBall) {
	}
	
	/// <summary>
	/// Passes the store item, app store item and order number on to InappBilling.PurchaseProduct.
	/// </summary>
	public void ResponseBillingCheck(int nStoreItemID, int nAppStoreItemID, string strOderNum) {
		InappBilling.Instance.PurchaseProduct(nStoreItemID, nAppStoreItemID, strOderNum);
	}	
	
	/// <summary>
	/// Both billing requests go through Request, which dispatches them under BILLINGCHARGE and
	/// BILLINGCHECK.
	/// </summary>
	public void RequestBillingCharge(string strProductID, string strPayload, string strOderId, string strToken) {
		Request((int)E_REQUEST.BILLINGCHARGE, strProductID, strPayload, strOderId, strToken);
	}	
	
	public void RequestBillingCheck(int nStoreItemID, byte byAppStore) {
		Request((int)E_REQUEST.BILLINGCHECK, nStoreItemID, byAppStore);
	}
	
	public void ResponseBillingPurchasingFailded(int nStoreItemID) {
		
	}
	
	public void ResponseBillingChargeError(int nStoreItemID, int enumResult){
		
	}
	
	public void ShowBillingErrorPopupMessage (string strMessage)
	{		
	}

	void CheckEnableTranscendence(){
		// Decides whether the transcendence button blinks. No selection, or license 100001 or
		// 100002, turns it off. All-star cards blink below enchant level 5 and stop at 5 or above.
		// Grade 0, star and giant cards blink below level 6; at level 6 or more, and for every
		// other grade, the check moves on to items and material.
		if (_stSelectPlayer == null) {
			OnOffEnableTranscendence (false);
			return;
		}
		if (_stSelectPlayer.iLicenseNumber == 100001 || _stSelectPlayer.iLicenseNumber == 100002) {
			OnOffEnableTranscendence (false);
			return;
		}
		if (_stSelectPlayer.ePlayerCardGrade == Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER) {
			if (_stSelectPlayer.iEnchantLevel < 5) {
				OnOffEnableTranscendence (true); //올스타 max 강화 5
				return;
			}
			OnOffEnableTranscendence (false);
			return;
		} else if (
			(int)_stSelectPlayer.ePlayerCardGrade == 0 ||
			_stSelectPlayer.ePlayerCardGrade == Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER ||
			_stSelectPlayer.ePlayerCardGrade == Defines.E_CARDGRADE.E_CARDGRADE_GIANT
		) {
			if (_stSelectPlayer.iEnchantLevel < 6) {
				OnOffEnableTranscendence (true); //강화 max 강화 6
				return;
			}

		}

		// SetTranscendenceItemGroupList runs on the fusion item menu before its _TransitemCount is
		// compared with the count required by SharedData.stTranscendenceData.
		CardMenuFusionItem._this.SetTranscendenceItemGroupList ();
		//#1. 여기에 재료 영입이 10인 선수가 있는지 체크합니다.
		//2. 그리고 상품에 입력된 개수 만큼 아이템이 있는지 확인합니다.
		int itemCount = SharedData.stTranscendenceData.iItemCount;
		// Too few items turns blinking off, for example 2 items held against 3 required.
		if (CardMenuFusionItem._this._TransitemCount < itemCount) {
			OnOffEnableTranscendence (false);
			return;
		}

		// Material candidates are players whose two format indexes are both 100. One with
		// iMaxCostLevel 10, other than the shown player, turns blinking on; when none qualifies,
		// the button keeps its current state.
		var fusionPlayer = SharedData.stTeamInfo.listPlayer.Where (row => row.iTeamFormatIdx1 == 100 && 100 == row.iTeamFormatIdx2).ToList ();

		bool b_isIvenPlayerMax = false;
		foreach (var stPlayer in fusionPlayer) {
			if (stPlayer.iMaxCostLevel == 10 && stPlayer.ui64PlayerID != _stSelectPlayer.ui64PlayerID) {
				b_isIvenPlayerMax = true;
				break;
			}
		}

		if (b_isIvenPlayerMax == true) {
			OnOffEnableTranscendence (true);
			return;
		}
	}

	void OnOffEnableTranscendence(bool b_isOn = false)
	{
		// The button sprite under Menu/btnFusion is looked up once and then cached.
		if (spr_BlinkBtn == null) 
		{
			spr_BlinkBtn = transform.FindChild("Menu").FindChild("btnFusion").GetComponent<exSprite>();
		}

		// A coroutine starts only when the button is not already blinking, so repeated calls never
		// stack coroutines. Turning blinking off clears b_isNowBlink, which the running coroutine
		// checks every frame to exit, and restores image 0.
		if (b_isOn == true && b_isNowBlink == false) {
			f_curTime_Blink = 0f;
			b_isShowNormalImage_InBlink = false;
			b_isNowBlink = true;
			AMisc.SetImage (spr_BlinkBtn, arr_str_ChangeBtnName [0]);
			StartCoroutine (CR_BlinkButtonImage_Transcendence ());
		} else if (b_isOn == false && b_isNowBlink == true) {
			b_isNowBlink = false;
			AMisc.SetImage (spr_BlinkBtn, arr_str_ChangeBtnName [0]);
			StopCoroutine (CR_BlinkButtonImage_Transcendence ());
		}else if(b_isOn == false){
			b_isNowBlink = false;
			AMisc.SetImage (spr_BlinkBtn, arr_str_ChangeBtnName [0]);
		}
	}


	IEnumerator CR_BlinkButtonImage_Transcendence()
	{
		// Runs once per frame. Leftover time is kept when flipping: 0.45 s accumulated flips once
		// and carries 0.05 s. The flag starts false, so the first flip at 0.4 s redraws image 0,
		// and image 1 first appears at 0.8 s.
		while (true) 
		{
			yield return null;
			f_curTime_Blink += Time.deltaTime;
			
			if (f_curTime_Blink >= f_TurnTime_Blink) 
			{
				f_curTime_Blink -= f_TurnTime_Blink;
				b_isShowNormalImage_InBlink = !b_isShowNormalImage_InBlink;

				int i_no = default(int);
				if (b_isShowNormalImage_InBlink == true) 
				{
					i_no = 0;
				}
				else 
				{
					i_no = 1;
				}

				AMisc.SetImage (spr_BlinkBtn, arr_str_ChangeBtnName [i_no]);

			}

			// The exit check runs after each frame's flip test, so the loop ends within one frame
			// of b_isNowBlink turning false.
			if (b_isNowBlink == false) 
			{
				break;
			}
		}
	}

	/// <summary>
	/// Writes the returned enchant info into the roster entry with the matching id, if there is
	/// one, and applies the slot rule to the item. It then plays the upgrade effect with
	/// CardEffectUpgradeTrue as its end callback.
	/// </summary>
	public void ResponseUseItemPlayerItem41(ulong ui64PlayerId, short sInvenSlotID, short sItemCount, byte[] pcEnchantInfo) {
		//선수의 id 값을 찾아온다.
		Defines.STPlayer selectPlayer = SharedData.stTeamInfo.listPlayer.Find(delegate (Defines.STPlayer element) {	
			return element.ui64PlayerID == ui64PlayerId; } );
		
		//가져온 선수에 대하여 강화 정보를 내려준다.
		if(selectPlayer != null) {
			for(int i = 0; i < pcEnchantInfo.Length; i++) {
				selectPlayer.aiAbValuesEnchant[i] = pcEnchantInfo[i];
			}
		}
		
		//인벤에 있는 item을 찾아온다.
		Defines.STInven stInven = SharedData.listInven.Find(delegate (Defines.STInven element) {	
			return element.sInvenSlotID == sInvenSlotID; } );
		
		//사용할 인벤정보가 존재하면 해당 인벤에 대해서 데이터를 갱신하고, 없다면 지운다.
		if(stInven != null) {
			if(0 < sItemCount) {
				stInven.sItemCount = sItemCount; 
			}else {
				SharedData.listInven.Remove(stInven);
			}
		}
		
		//포피 업 애니메이션을 재생한다.
		SetEffect("CardEffectUpgrade", CardEffectUpgradeTrue);
		_scrCardMenu.Response();
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// Adapter for the vertical shuttle list. It sorts the shared roster and creates row objects
	/// from the Member prefab, naming each one Line plus its shuttle index. It binds a player to a
	/// row when the shuttle asks for that position; getShuttleCount reports six rows.
	/// </summary>
	public class EfficedentAdapter : T3BaseShuttleAdapter {
		///////////////////////////////////////////////////////////////////////////
		// 데이터
		///////////////////////////////////////////////////////////////////////////
		private int _iSort;
		private List<Defines.STPlayer> _listPlayer;
		/// <summary>
		/// Row objects created by getShuttleView. SetData empties this list; ChangeCell, Complete
		/// and SelectPlayer search it.
		/// </summary>
		private List<GameObject> _listGo = new List<GameObject>();
		/// <summary>
		/// Expiry circles, one per shuttle index, allocated together with the prototype.
		/// </summary>
		private T3CircleMesh[] _circle;
		/// <summary>
		/// Shared by every adapter instance and reused by MakeString.
		/// </summary>
		private static StringBuilder _sb = new StringBuilder();
		private PlayerListSort _scrPlayerListSort;

		/// <summary>
		/// One-shot callback that Complete runs and then clears.
		/// </summary>
		private EndMenu _delEndMenu;
		
		///////////////////////////////////////////////////////////////////////////
		// 초기화
		///////////////////////////////////////////////////////////////////////////
		public void InitData(List<Defines.STPlayer> listData) {
			// Stores the given list itself, not a copy, and creates a fresh sorter on every call.
			_listPlayer = listData;
			_scrPlayerListSort = new PlayerListSort();
		}
		public void SetData(int iSort){
			// Row highlights are unchecked and the row list is emptied before sorting. The list is
			// passed by ref, so the sorter may reorder it in place or replace it.
			for (int i = 0; i < _listGo.Count; i++) 
			{
				_listGo [i].GetComponent<T3BaseButton> ().SetChecked (false);
			}

			_listGo.Clear ();

			_iSort = iSort;
			_scrPlayerListSort.Sort(ref _listPlayer, _iSort);
		}
		public List<Defines.STPlayer> GetList() {
			return _listPlayer;
		}
		public List<GameObject> GetListGo() {
			return _listGo;
		}
		public override int getCount() {
			return _listPlayer.Count;
		}
		public void OnDestroy() {
			_listPlayer.Clear();
		}
		public List<Defines.STPlayer> GetListPlayer() {
			return _listPlayer;
		}
		public override int getShuttleCount() {
			return 6;
		}
		public override int getShuttleSeekJump() {
			return 1;
		}
		public override int getShuttleWidth() {
			return 135;
		}
		public void SetEndMenu(EndMenu delEndMenu) {
			_delEndMenu = delEndMenu;
		}
		/// <summary>
		/// After the list is built, the end delegate runs once. Then the first row is bound to the
		/// first player and reported to the scene through AdapterComplete; with no rows, the scene
		/// is not called.
		/// </summary>
		public override void Complete() {
			if (_delEndMenu != null) {
				_delEndMenu ();
				_delEndMenu = null;
			}
			if(_listGo != null && 0 < _listGo.Count && null != _listGo[0]) {
				T3BaseButton scrBaseButton = _listGo[0].GetComponent<T3BaseButton>();
				if(null != scrBaseButton) {
					scrBaseButton._obj = _listPlayer[0];
					SCard._this.AdapterComplete(_listGo[0]);
				}
			}
			AMisc.Progress(false, true);
		}
		/// <summary>
		/// The prototype is loaded from Resources only while goProto is still null, and the circle
		/// array is sized at that moment. Each row is named from its shuttle index, so index 3
		/// gives "Line3", which ChangeCell parses back.
		/// </summary>
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx) {
			if(null == goProto) {
                goProto = (GameObject)UnityEngine.Resources.Load("prefab/Card/Member");
				_circle = new T3CircleMesh[this.getShuttleCount()];
			}
            GameObject go = UnityEngine.Object.Instantiate(goProto) as GameObject;
            go.name = MakeString("Line", iShuttleIdx.ToString());
			_listGo.Add(go);
			_circle[iShuttleIdx] = AMisc.GetChild(go, "Expire").GetComponent<T3CircleMesh>();
			_circle[iShuttleIdx].Create(18, 22.0f, 0.0f);
			return go;
		}
		/// <summary>
		/// Binds the player at the list position to the row for that shuttle index.
		/// </summary>
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition) {
			Defines.STPlayer stPlayer = _listPlayer[iPosition];
			SetCell(spriteParent, stPlayer, iShuttleIdx);
			yield return null;
		}
		
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition) {
			SetCellNull(spriteParent);
			yield return null;
		}
		/// <summary>
		/// Redraws every created row bound to either id. The shuttle index is parsed from the row
		/// name after its four-letter prefix, so "Line3" gives 3.
		/// </summary>
		public void ChangeCell(ulong ui64Photo, ulong ui64Cell) {
			for(int i = 0; i < _listGo.Count; i++) {
				T3BaseButton scrBaseButton = _listGo[i].GetComponent<T3BaseButton>();
				Defines.STPlayer stPlayer = (Defines.STPlayer)scrBaseButton._obj;
				if(stPlayer.ui64PlayerID == ui64Photo) {
					int iIdx = int.Parse(scrBaseButton.name.Substring(4));
					SetCell(scrBaseButton.GetComponent<exSprite>(), stPlayer, iIdx);
				}
				else if(stPlayer.ui64PlayerID == ui64Cell) {
					int iIdx = int.Parse(scrBaseButton.name.Substring(4));
					SetCell(scrBaseButton.GetComponent<exSprite>(), stPlayer, iIdx);
				}
			}
		}

		///////////////////////////////////////////////////////////////////////////
		// 셀 설정
		///////////////////////////////////////////////////////////////////////////
		private void SetCell(exSpriteBase spriteCell, Defines.STPlayer stPlayer, int iShuttleIdx) {
			// The row's button is bound to the player, and its background shows the pressed image
			// when the player is flagged as selected. License 100001 or 100002 gets a full grey
			// circle. Otherwise the days left pick the colour: over 20 green, 11 to 20 yellow, 1
			// to 10 red, and grey for 0 or less.
			T3BaseButton scrBaseButton = spriteCell.GetComponent<T3BaseButton>();
			if(null != scrBaseButton) {
				scrBaseButton._obj = stPlayer;
			}

			exSprite goSprite = scrBaseButton.transform.FindChild("BG").GetComponent<exSprite>();
			if(stPlayer.bSelected) {
				goSprite.SetSprite(goSprite.atlas, goSprite.atlas.GetIndexByName("atlas_manage_bg_p"), false);
			}
			else {
				goSprite.SetSprite(goSprite.atlas, goSprite.atlas.GetIndexByName("atlas_manage_bg_n"), false);
			}

			CardMember scrMember = spriteCell.GetComponent<CardMember>();
			scrMember.SetCardMember(stPlayer);
			if(stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
			{
				_circle[iShuttleIdx].SetColor(Color.gray);
				_circle[iShuttleIdx].LerpAngle(-360f, 0f, 0f);
			}
			else
			{
				int iDays = stPlayer.GetLeftContractDays();
				Color color;
				if(20 < iDays) {
					color = Color.green;
				}
				else if(10 < iDays) {
					color = Color.yellow;
				}
				else if(0 < iDays) {
					color = Color.red;
				}
				else {
					color = Color.gray;
				}
				// The circle fills in proportion to 90 days: 45 days gives fAngle -180 and
				// LerpAngle(180). Zero or fewer days, or 90 or more, keeps -360 and draws 360.
				float fAngle = -360f;
				if(0 < iDays && iDays < 90) {
					fAngle = Math.Max(-(360f * iDays / 90f), -360f);
				}
				_circle[iShuttleIdx].SetColor(color);
				_circle[iShuttleIdx].LerpAngle(-fAngle, 0f, 0f);
			}
		}

		/// <summary>
		/// Scrolls to the player's position in the current order, or to position 0 when the id is
		/// absent.
		/// </summary>
		public void MoveToCell(ulong ui64PlayerId)
		{
			int iIndex = 0;
			for(int i = 0; i < _listPlayer.Count; i++) 
			{
				Defines.STPlayer stPlayer = _listPlayer[i];
				if(stPlayer.ui64PlayerID == ui64PlayerId)
				{
					iIndex = i;
					break;
				}
			}
			GetScrollView().SetPosition(iIndex);
		}
		private void SetCellNull(exSpriteBase spriteCell) {
		}
		
		/// <summary>
		/// Concatenates the parts through the shared builder after emptying it.
		/// </summary>
		private string MakeString(params string[] str) {
			_sb.Remove(0, _sb.Length);
			for(int i = 0; i < str.Length; i++) { _sb.Append(str[i]); }
			return _sb.ToString();
		}
	}
}
