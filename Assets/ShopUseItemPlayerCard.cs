/*
 * Plays the card-pack opening after a player-card item is used. First comes a timed intro. Then
 * each drawn player is revealed one at a time, with effects that depend on grade. Last comes a
 * browsing stage where the user keeps or releases the drawn cards. Update moves _iPlayerCardStep
 * through 10, 20, 30 and 40, calling CardOpen2, CardOpen3 and CardOpen4 as each stage timer
 * expires. From there GetPlayer and the OnComplete* callbacks, which iTween calls by name, form a
 * loop that moves players from _listSetPlayer to _listGetPlayer until none are left, and then
 * _bGetCardEffectEnd lets touches through. The confirm and remove buttons animate cards away,
 * update the shared team list and finish through the back action chosen in CardOpen1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// shop.
/// </summary>
public class ShopUseItemPlayerCard : PopupScene {
	private const int TIMELINE_MAX_COST_LEVEL = 9;	// Cost Lv.9 장착시 타임라인 팝업 처리
	/// <summary>
	/// static.
	/// </summary>
	public static ShopUseItemPlayerCard _this;
	/// <summary>
	/// Horizontal spacing between cards in the card container; every seat position computed below
	/// is a multiple of it.
	/// </summary>
	private const int iCardWidth = 300;
	/// <summary>
	/// Base camera, which OnCompleteShake1 shakes for high-grade reveals.
	/// </summary>
	private Camera _cameraDefault = null;
	/// <summary>
	/// Card Camera and CardBack Camera are added to the SRoot T3ButtonManager in Awake and removed
	/// in OnDestroy, so those calls must stay paired.
	/// </summary>
	private Camera _cameraCard = null;
	private Camera _cameraCardBack = null;
	/// <summary>
	/// UI.
	/// </summary>
	public GameObject _goShopUseItemPlayerCard;
	/// <summary>
	/// Potential filter buttons tagged 4110 to 4113; OnTouchUp indexes a value table by tag minus
	/// 4110, and CardOpen4 checks element 0 as the default, which matches table value 0.
	/// </summary>
	public List<T3BaseButton> _listFilter;
	/// <summary>
	/// Labels for the filter buttons, filled in Awake from consecutive game text IDs starting at
	/// 611.
	/// </summary>
	public List<T3DynamicFont> _listFilterFont;
	/// <summary>
	/// Panel with the draws-left and slot counters; it slides in during CardOpen4 and moves to y
	/// -270 once the cards are laid out.
	/// </summary>
	public GameObject _goBuyCount;
	public T3DynamicFont _dfontBuyCountCard;
	public T3DynamicFont _dfontBuyCountCardSlot;
	public T3DynamicFont _dfontBuyCountPlayerSlot;
	/// <summary>
	/// Parent of every card object; its local x is the scroll offset that dragging changes and
	/// Update clamps.
	/// </summary>
	public GameObject _goInvenCards;
	public GameObject _goButtonRemove;
	public GameObject _goButtonConfirm;
	public GameObject _goItemIcon;
	/// <summary>
	/// Full overlay, made opaque while the pack effect plays in CardOpen2 and transparent in Start
	/// and CardOpen4.
	/// </summary>
	public exSprite _sprHideCard;
	public GameObject _goPlayerPackItemIcon;
	public T3DynamicFont _dfontPlayerPackItemName;
	public exSprite _sprPlayerPackCount;
	public exSprite _sprPlayerPackDp;
	public T3DynamicFont _dfontPlayerPackDp;
	public T3DynamicFont _dfontConfirmFont;
	public T3DynamicFont _dfontRemoveFont;
	/// <summary>
	/// res.
	/// </summary>
	private Object _objInvenCard = null;

	/// <summary>
	/// net.
	/// </summary>
	public delegate void RequestReleasePlayer(long ui64PlayerID);
	/// <summary>
	/// Set through SetRequestReleasePlayer; OnCompleteRemoveStart calls it once per released player
	/// and skips it when unset.
	/// </summary>
	private RequestReleasePlayer _delRequestReleasePlayer = null;
	/// <summary>
	/// Called by ResponsePlayersInfo; a false result hands control to the ShopUseItemLucky object
	/// in the scene.
	/// </summary>
	private LoginNet.DelegateRunResponseBuyItems _delRunResponseBuyItems = null;

	/// <summary>
	/// PlayerCard.
	/// </summary>
	private class STGetPlayer
	{
		/// <summary>
		/// Player shown on this card; removal from SharedData.stTeamInfo.listPlayer matches against
		/// this value.
		/// </summary>
		public Defines.STPlayer _stPlayer;
		public GameObject _goCard;
		public GameObject _goHideCard;
		public GameObject _goPlayerCard;
		/// <summary>
		/// _bSelect marks the card for the next confirm or remove; _bFilter records that the
		/// potential filter has already judged it, so each card is judged once.
		/// </summary>
		public bool _bSelect;
		public bool _bFilter;
	}
	/// <summary>
	/// Players still to reveal, taken from the front by GetPlayer; after CardOpen1 this is the
	/// caller's own list, so that list empties as cards are revealed.
	/// </summary>
	private List<Defines.STPlayer> _listSetPlayer = new List<Defines.STPlayer>();
	/// <summary>
	/// Revealed cards in display order; seat positions, the counters and the scroll clamp are all
	/// computed from its count.
	/// </summary>
	private List<STGetPlayer> _listGetPlayer = new List<STGetPlayer>();
	/// <summary>
	/// Cards the potential filter picked for release; ShowCardSlot subtracts its count from slot
	/// use until OnCompleteRemoveStart receives this same list and clears it.
	/// </summary>
	private List<STGetPlayer> _listRemovePlayer = new List<STGetPlayer>();
	/// <summary>
	/// Set once the last card is revealed; until then the touch handlers accept only the filter
	/// buttons.
	/// </summary>
	private bool _bGetCardEffectEnd = false;
	/// <summary>
	/// True makes each reveal run the grade effect chain, false just slides the card in; CardOpen4
	/// sets it before the first reveal.
	/// </summary>
	private bool _bGetCardEffectShow = false;
	/// <summary>
	/// Card currently in the effect chain; the OnComplete* callbacks read its grade and cost, and
	/// Step3 nulls it before the next reveal.
	/// </summary>
	private STGetPlayer _stGetCard = null;
	/// <summary>
	/// Effect objects for the current reveal; Step1 and Step3 destroy and null them, so one reveal
	/// never leaves its effects behind for the next.
	/// </summary>
	private GameObject _goCardEffect = null;
	private GameObject _goCardEffectEx = null;
	private GameObject _goCardBackEffect = null;

	/// <summary>
	/// data.
	/// </summary>
	private bool _bScroll = false;
	/// <summary>
	/// Drag state: _vec2Hit is the touch-down anchor, _vec2Delay the latest move point, and
	/// _vec3Card the container position at touch-down; a zero _vec2Hit is read as no anchor yet.
	/// </summary>
	private Vector2 _vec2Hit = Vector2.zero;
	private Vector2 _vec2Delay = Vector2.zero;
	private Vector2 _vec2Move = Vector2.zero;
	private Vector3 _vec3Card = Vector3.zero;
	/// <summary>
	/// Blocks OnTouchDown while a confirm or remove animation runs; set before those tweens start
	/// and cleared by OnCompleteConfirmEnd, OnCompleteRemoveEnd or the back actions.
	/// </summary>
	private bool _bTouchLock = false;
	/// <summary>
	/// Cards whose max cost level is at or below this value are auto-selected for release; the
	/// filter buttons set 0, 4, 5 or 6.
	/// </summary>
	private int _iFilterPoten = 0;
	/// <summary>
	/// Button tag that started the current scroll, or -1 after OnCompleteScroll; a move or release
	/// on a different tag ends the scroll.
	/// </summary>
	private int _iTag = 0;
	/// <summary>
	/// Intro stage: 10, 20 and 30 while the timed intro runs, 40 once reveals begin; Update
	/// dispatches on it.
	/// </summary>
	private int _iPlayerCardStep = 0;
	/// <summary>
	/// Frame time gathered in the current intro stage, compared with _fTimeTickUpdate, the stage
	/// length that CardOpen1 to CardOpen3 set.
	/// </summary>
	private float _fTimeTick = 0.0f;
	private float _fTimeTickUpdate = 0.0f;
	private Defines.STItems _stItem;
	/// <summary>
	/// Cards in the pack, taken from the item's count; ShowCardSlot subtracts the revealed cards to
	/// show draws left.
	/// </summary>
	private int _iCardBuyCount = 0;
	/// <summary>
	/// Discard confirmation popup; it is non-null only while shown, and tags 4051 and 4052 act only
	/// when it is set.
	/// </summary>
	private T3Popup _popup;
	private GameObject _goCardPack;
	/// <summary>
	/// Turns on the scroll clamp in Update; it is off while cards are re-laid out and on again once
	/// the layout tweens end.
	/// </summary>
	private bool _bLimitCardMove = false;
	private int _iEsType = 0; // 타임라인 사용에 필요한 EsType - 1. Cost Lv.9 이상 카드 뽑기 EsTYpe=0, 2. Cost Lv.9 이상 카드 강화 EsTYpe=1, 3. 훈련 완료시 EsType=2 , 4. 히어로 진화시 EsType=3
	private string _strSendTimeline = null; // 서버 전송용 string
	/// <summary>
	/// Hide-card sprite that Update fades out whenever _bHide is set; OnCompleteCardEffectStep2
	/// raises the flag and Step3 clears it.
	/// </summary>
	private exSprite _sprHide = null;
	private bool _bHide = false;
	/// <summary>
	/// When non-zero, replaces the drawn player's max cost level when effects, sounds and timings
	/// are chosen.
	/// </summary>
	private int iTestEffect = 0;

	/// <summary>
	/// ShopCardOpen back
	/// </summary>
	private SMainMenu.BackAction _BackAction;
	/// <summary>
	/// Takes both card cameras off the SRoot button manager; the SRoot lookup can fail during
	/// teardown, hence the null checks.
	/// </summary>
	public override void OnDestroy()
	{
		GameObject goSRoot = GameObject.Find("SRoot");
		if(null != goSRoot)
		{
			goSRoot.GetComponent<T3ButtonManager>().RemoveCamera(_cameraCard);
		}
		if(null != goSRoot)
		{
			goSRoot.GetComponent<T3ButtonManager>().RemoveCamera(_cameraCardBack);
		}
		base.OnDestroy();
	}

	/// <summary>
	/// Finds the cameras by scene path, so those objects must exist when the popup is created, and
	/// adds the card cameras to the T3ButtonManager. Effect and touch state are reset before any
	/// opening starts.
	/// </summary>
	public override void Awake() {
		base.Awake();

		_cameraDefault = GameObject.Find("Cameras/Base Camera").GetComponent<Camera>();
		_cameraCard = GameObject.Find("Card Camera").GetComponent<Camera>();
		SRoot._this.GetComponent<T3ButtonManager>().AddCamera(_cameraCard);
		_cameraCardBack = GameObject.Find("CardBack Camera").GetComponent<Camera>();
		SRoot._this.GetComponent<T3ButtonManager>().AddCamera(_cameraCardBack);

		// Filter label i gets game text 611+i, so the label order must follow those IDs.
		for(int i=0; i<_listFilterFont.Count; ++i) {
			AMiscGame.SetGameText(_listFilterFont[i], 611+i);
		}
		AMiscGame.SetGameText(_dfontBuyCountPlayerSlot, 279); // 1000068 // 선수 슬롯 Calligraph421 Dm BT(24)

		_goCardEffect = null;
		_goCardEffectEx = null;
		_goCardBackEffect = null;
		_stGetCard = null;
		_bTouchLock = false;
	}

	// Use this for initialization
	public override void Start() {
		// Loads the card prefab once; GetPlayer repeats the check in case it runs first.
		if(null == _objInvenCard) { _objInvenCard = Resources.Load("Prefab/Inven/InvenCard"); }

		_sprHideCard.color = new Color(1f, 1f, 1f, 0f);
		_sprHideCard.Commit();
	}

	/// <summary>
	/// 타임라인 팝업 서버 전송 callback 함수
	/// </summary>
	void SendTimeline() {
		SShop._this.Request(7, new object[] {_iEsType, _strSendTimeline}); // 10002
		AMisc.Progress(false, true, -1);
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>
	public void CardOpen1(
		  LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems
		, int nStoreItemID
		, List<Defines.STPlayer> listPlayer
		, int iUseItemReopenMaxCount
		, bool bShop) {
		// Starts stage 10; after 0.6 s Update calls CardOpen2.
		_iPlayerCardStep = 10;

		_fTimeTick = 0.0f;
		_fTimeTickUpdate = 0.6f;
		// The back action decides how the popup closes. From the shop it asks SShop for player
		// info and waits for ResponsePlayersInfo; from home it refreshes and destroys itself at
		// once.
		if(bShop)
		{
			_BackAction = OutShopUseItemPlayerCardShop;
		}
		else
		{
			_BackAction = OutShopUseItemPlayerCardHome;
		}
		SMainMenu._this.SetBackAction(_BackAction);

		_delRunResponseBuyItems = delRunResponseBuyItems;
		// Finds the bought item by ID; if there is none, the draw count stays at 0.
		_stItem = SharedData.listItems.Find(element => element._iItemID==nStoreItemID);

		_listSetPlayer.Clear();
		// Keeps the caller's list itself, not a copy, and GetPlayer removes entries from it.
		_listSetPlayer = listPlayer;

		// At most one timeline popup opens, for the first player with max cost level 9 or more;
		// the loop stops there even when SShop is absent.
		for( int i = 0; i < _listSetPlayer.Count; ++i )
		{
			// 타임라인 이벤트
			if( TIMELINE_MAX_COST_LEVEL <=  _listSetPlayer[i].iMaxCostLevel ) 
			{					
				if (null != SShop._this)
				{
					_iEsType = 0;
					_strSendTimeline = _listSetPlayer[i].GetPlayerName();
					PopupTimeline _popupTimeline = PopupTimeline.InstantiatePrefab(gameObject, _iEsType);
					_popupTimeline.SetSendTimeline(SendTimeline);
				}
				break;
			}
		}

		_bLimitCardMove = false;
		// Destroys cards from an earlier opening before the lists restart.
		for(int i=0; i<_listGetPlayer.Count; ++i) {
			Destroy(_listGetPlayer[i]._goCard);
		}
		_listGetPlayer.Clear();
		_bGetCardEffectEnd = false;
		_bGetCardEffectShow = false;

		if(_stItem != null) {
			_iCardBuyCount = _stItem._iItemCount;

			// 카드팩.
			AMisc.SetImage(_goPlayerPackItemIcon, "Effect/FCManager/Image/CardBack__03");
			AMisc.SetTextDynamic(_dfontPlayerPackItemName, string.Empty);
			AMisc.SetImage(_sprPlayerPackCount, AMiscGame._texTrans);
			AMisc.SetImage(_sprPlayerPackDp, AMiscGame._texTrans);
			AMisc.SetTextDynamic(_dfontPlayerPackDp, string.Empty);
			// The pack icon drops to y -32 and grows to 1.15 by 1.255 over 0.4 s after a 0.1 s
			// delay, which fits inside the 0.6 s of stage 10.
			iTween.MoveTo(_goPlayerPackItemIcon, iTween.Hash("y", -32f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
			iTween.ScaleTo(_goPlayerPackItemIcon, iTween.Hash("x", 1.15f, "y", 1.255f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		} else {
			_iCardBuyCount = 0;
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	public void CardOpen2() {
		// Stage 20 lasts 0.4 s; it shows the pack-opening effect over the item icon and makes the
		// overlay opaque.
		_iPlayerCardStep = 20;

		_fTimeTick = 0.0f;
		_fTimeTickUpdate = 0.4f;

		_goCardPack = (GameObject)Instantiate(Resources.Load("Effect/Prefab/Cardopen/Cardpack"));
		T3BaseObject.SetParent(_goCardPack, _goItemIcon, new Vector3(-2f, -32f, -100f));

		_sprHideCard.color = new Color(1f, 1f, 1f, 1f);
		_sprHideCard.Commit();
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	public void CardOpen3() {
		// Stage 30 lasts 0.5 s and hides the pack icon; Update then calls CardOpen4.
		_iPlayerCardStep = 30;

		_fTimeTick = 0.0f;
		_fTimeTickUpdate = 0.5f;

		_goPlayerPackItemIcon.SetActive(false);
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	public void CardOpen4() {
		// Stage 40 leaves the stage timers idle; from here iTween callbacks drive progress instead
		// of Update.
		_iPlayerCardStep = 40;

		_bGetCardEffectEnd = false;
		_bGetCardEffectShow = true;
		_goCardEffect = null;
		_goCardEffectEx = null;
		_goCardBackEffect = null;
		_stGetCard = null;
		// The pack effect made in CardOpen2 is removed here.
		Destroy(_goCardPack);

		// Defaults to the first filter, value 0, so only cards with max cost level 0 or below are
		// auto-selected unless the user picks another filter before the last reveal.
		_iFilterPoten = 0; //potential filter.
		_listFilter[_iFilterPoten].SetChecked(true);
		float fDelay = 0.1f;
		// Filter buttons slide to x 350 one after another, 0.1 s apart, and the counter panel
		// follows the last one; with four buttons the delays run from 0.1 to 0.4 s and the panel
		// starts at 0.5 s.
		for(int i=0; i<_listFilter.Count; ++i) {
			iTween.MoveTo(_listFilter[i].gameObject, iTween.Hash("x", 350, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.5f));
			fDelay += 0.1f;
		}

		iTween.MoveTo(_goBuyCount, iTween.Hash("x", 265, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.5f));

		_sprHideCard.color = new Color(1f, 1f, 1f, 0f);
		_sprHideCard.Commit();

		_listRemovePlayer.Clear();
		GetPlayer();
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void GetPlayer() {
		// Each call does one reveal. While players remain, earlier cards are re-seated and
		// filtered, then the front player becomes a new card at x 0, and the effect chain or slide
		// tween calls back here when done. When none remain, the final filter pass runs and
		// touches open.
		if(0 < _listSetPlayer.Count) {
			// Runs before the new card is added, so it lays out only earlier cards and leaves the
			// seat at x 0 free.
			EnumerateCardAddFilter(false);

			STGetPlayer stGetCard = new STGetPlayer();
			stGetCard._stPlayer = _listSetPlayer[0];
			_listSetPlayer.Remove(_listSetPlayer[0]);

			if(null == _objInvenCard) { _objInvenCard = Resources.Load("Prefab/Inven/InvenCard"); }
			// Card names are InvenCard plus the index; the GameObject.Find paths below need that
			// name to be unique in the scene.
			stGetCard._goCard = (GameObject)Instantiate(_objInvenCard);
			stGetCard._goCard.transform.name = string.Format("InvenCard{0}", _listGetPlayer.Count);
			T3BaseObject.SetParent(stGetCard._goCard, _goInvenCards, new Vector3(0, 5, -100));
			T3BaseButton button = GameObject.Find(stGetCard._goCard.transform.name+"/PlayerCard/btnTouch").GetComponent<T3BaseButton>();
			// Stores the record on the touch button so OnTouchUp can toggle this card's selection.
			button._obj = stGetCard;
			stGetCard._goHideCard = GameObject.Find(stGetCard._goCard.transform.name+"/HideCard");
			stGetCard._goPlayerCard = GameObject.Find(stGetCard._goCard.transform.name+"/PlayerCard");
			stGetCard._bSelect = false;
			stGetCard._bFilter = false;
			string sPlayerFront = stGetCard._goCard.transform.name+"/PlayerCard/PlayerFront";
			AMiscGame.SetCardFront(sPlayerFront, stGetCard._stPlayer);
			AMiscGame.SetCardFrontSelect(sPlayerFront, false);

			if(_bGetCardEffectShow) {
				stGetCard._goHideCard.SetActive(true);
				stGetCard._goPlayerCard.SetActive(true);

				_stGetCard = stGetCard;
				OnCompleteCardEffectStep1();
			} else {
				stGetCard._goHideCard.SetActive(false);
				stGetCard._goPlayerCard.SetActive(true);
				// Without effects the card slides to x 0 over 0.5 s, and OnCompleteNoneCardEffect
				// then reveals the next one.
				iTween.MoveTo(stGetCard._goCard, iTween.Hash("x", 0, "y", 5, "z", -50, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteNoneCardEffect"));
			}
			_listGetPlayer.Add(stGetCard);
			// Each drawn player joins the shared team list at once; OnCompleteRemoveStart takes
			// released players out again.
			SharedData.stTeamInfo.listPlayer.Add(stGetCard._stPlayer);
		} else {
			// Final pass: with bEnd true, kept cards are not moved, and the filtered set is
			// released after the tweens.
			EnumerateCardAddFilter(true);

			_bGetCardEffectEnd = true;
			float fDelay = 0.1f;
			// Every filter button but the last flies out, 0.1 s apart; only the last carries the
			// callback that deactivates them all.
			for(int i=0; i<_listFilter.Count-1; ++i) {
				iTween.MoveTo(_listFilter[i].gameObject, iTween.Hash("x", 1000, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));
				fDelay += 0.1f;
			}
			iTween.MoveTo(_listFilter[_listFilter.Count-1].gameObject, iTween.Hash("x", 1000, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteButtonFilter"));
		}
		ShowCardSlot();
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void OnCompleteButtonFilter(){
		// Runs once the last button's exit tween ends, after the earlier, equally long tweens have
		// finished.
		for(int i=0; i<_listFilter.Count; ++i) {
			_listFilter[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void OnCompleteCardEffectStep1() {
		// Clears effects left from the last reveal, then picks this card's effect by grade; each
		// branch schedules the next step 0.2 s later.
		if(null != _goCardEffect) {
			Destroy(_goCardEffect);
			_goCardEffect = null;
		}
		if(null != _goCardEffectEx) {
			Destroy(_goCardEffectEx);
			_goCardEffectEx = null;
		}
		if(null != _goCardBackEffect) {
			Destroy(_goCardBackEffect);
			_goCardBackEffect = null;
		}

		// Rare grades play no effect here and go straight on to OnCompleteCardEffectStep3.
		switch(_stGetCard._stPlayer.ePlayerCardGrade) {
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE :
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE :
				iTween.UpdateTime(gameObject, iTween.Hash("time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteCardEffectStep3"));
				break;
			// Star players get front, star and back effects and grade sound 9, then go on to
			// Step2.
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER :
				_goCardEffect = (GameObject)Instantiate(Resources.Load("Effect/Prefab/Cardopen/allstar_front"));
				T3BaseObject.SetParent(_goCardEffect, _goInvenCards, new Vector3(0, 5, -100));
				ParticleSystem[] childParticle = _goCardEffect.GetComponentsInChildren<ParticleSystem>();
				for(int j=0; j<childParticle.Length; ++j) { childParticle[j].gameObject.layer = LayerMask.NameToLayer("Popup"); }
				_goCardEffectEx = (GameObject)Instantiate(Resources.Load("Effect/Prefab/Cardopen/allstar_star"));
				T3BaseObject.SetParent(_goCardEffectEx, _goInvenCards, new Vector3(0, 0, 0));
				_goCardBackEffect = (GameObject)Instantiate(Resources.Load("Effect/Prefab/Cardopen/allstar_back"));
				T3BaseObject.SetParent(_goCardBackEffect, _goInvenCards, new Vector3(0, 5, -50));
				ASound.PlayGradeCard(9);
				iTween.UpdateTime(gameObject, iTween.Hash("time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteCardEffectStep2"));
				
				break;
			default :
				int iGradColor = 0;
				// The cost level picks the prefab by its two-digit name, so cost 7 loads 07Front
				// and 07Back; any cost below 6 uses the 05 pair.
				if(0!=iTestEffect) { iGradColor = iTestEffect; } else { iGradColor = _stGetCard._stPlayer.iMaxCostLevel; }

				if(6 <= iGradColor) {
					_goCardEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/{0:00}Front", iGradColor)));
				} else {
					_goCardEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/{0:00}Front", 5)));
				}
				T3BaseObject.SetParent(_goCardEffect, _goInvenCards, new Vector3(0, 5, -100));
				childParticle = _goCardEffect.GetComponentsInChildren<ParticleSystem>();
				for(int j=0; j<childParticle.Length; ++j) { childParticle[j].gameObject.layer = LayerMask.NameToLayer("Popup"); }
				if(6 <= iGradColor) {
					_goCardBackEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/{0:00}Back", iGradColor)));
				} else {
					_goCardBackEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/{0:00}Back", 5)));
				}
				T3BaseObject.SetParent(_goCardBackEffect, _goInvenCards, new Vector3(0, 5, -50));

				// 카드에맞는 사운드 효과 넣어줌(SoundProcess.cs)
				ASound.PlayGradeCard(iGradColor);

				iTween.UpdateTime(gameObject, iTween.Hash("time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteCardEffectStep2"));
				break;
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>
	
	public override void Update() {
		// Stages 10 to 30 each wait for their timer and then call the next CardOpen method, which
		// resets the timer and changes the stage; stage 40 only applies the hide-card fade that
		// the effect chain asks for.
		switch(_iPlayerCardStep) {
			case 10 :
				_fTimeTick += Time.deltaTime;
				if(_fTimeTickUpdate <= _fTimeTick) {
					CardOpen2();
				}
				break;
			case 20 :
				_fTimeTick += Time.deltaTime;
				if(_fTimeTickUpdate <= _fTimeTick) {
					CardOpen3();
				}
				break;
			case 30 :
				_fTimeTick += Time.deltaTime;
				if(_fTimeTickUpdate <= _fTimeTick) {
					CardOpen4();
				}
				break;
			case 40 :
				if(_bHide) {
					_bHide = false;
					// Reads _stGetCard, so _bHide must be cleared before that field is nulled;
					// Step3 clears the flag first.
					_sprHide = _stGetCard._goHideCard.GetComponent<exSprite>();
					_sprHide.color = new Color(_sprHide.color.r, _sprHide.color.g, _sprHide.color.b, 0f);
					_sprHide.Commit();
				}
				break;
		}

		// Clamps the container's x to plus or minus |n*150 - 550| for n cards; for 5 cards the
		// bound is 200, so x stays within -200..200, and for 2 cards it is 250.
		if(_bLimitCardMove) {
			float fMaxMove = -550f + (_listGetPlayer.Count*150f);
			if(0.0f<fMaxMove) { fMaxMove *= -1f; }
			if(_goInvenCards.transform.localPosition.x < fMaxMove) {
				_goInvenCards.transform.localPosition = new Vector3(fMaxMove, _goInvenCards.transform.localPosition.y, _goInvenCards.transform.localPosition.z);
			} else {
				fMaxMove = fMaxMove*-1f;
				if(fMaxMove<_goInvenCards.transform.localPosition.x) {
					_goInvenCards.transform.localPosition = new Vector3(fMaxMove, _goInvenCards.transform.localPosition.y, _goInvenCards.transform.localPosition.z);
				}
			}
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void OnCompleteCardEffectStep2(){
		// Fades out the hide card now and again from Update through _bHide, then times the effect.
		// Star players wait 2.7 s before the shake, and cost 6 skips the shake and ends after 1.6
		// s. Cost 7 waits 0.2 s and costs 8 and 9 wait 0.5 s before shaking; any other cost ends
		// after 1.3 s.
		_sprHide = _stGetCard._goHideCard.GetComponent<exSprite>();
		_sprHide.color = new Color(_sprHide.color.r, _sprHide.color.g, _sprHide.color.b, 0f);
		_sprHide.Commit();
		switch(_stGetCard._stPlayer.ePlayerCardGrade) {
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE :
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE :
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER :
				iTween.UpdateTime(gameObject, iTween.Hash("time", 2.7f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteShake1"));
				if(null != _stGetCard) {
					_bHide = true;
				}
				break;
			default:
				int iGradColor = 0;
				if(0!=iTestEffect) { iGradColor = iTestEffect; } else { iGradColor = _stGetCard._stPlayer.iMaxCostLevel; }
				switch(iGradColor) {
					case 6 :
						iTween.UpdateTime(gameObject, iTween.Hash("time", 1.6f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteCardEffectStep3"));
						break;
					case 7 :
						iTween.UpdateTime(gameObject, iTween.Hash("time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteShake1"));
						break;
					case 8 :
						iTween.UpdateTime(gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteShake1"));
						break;
					case 9 :
						iTween.UpdateTime(gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteShake1"));
						break;
					default :
						iTween.UpdateTime(gameObject, iTween.Hash("time", 1.3f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteCardEffectStep3"));
						break;
				}
				if(null != _stGetCard) {
					_bHide = true;
				}
				break;
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>
	void OnCompleteShake1() {
		// Shakes the base camera, then continues in Shake2: star players 50 units for 0.5 s, cost
		// 7 20 units for 0.4 s, cost 8 50 units for 0.4 s, cost 9 50 units for 1 s. Any other cost
		// schedules nothing here, so the reveal would not go on.
		switch(_stGetCard._stPlayer.ePlayerCardGrade) {
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE :
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE :
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER :
				iTween.ShakePosition(_cameraDefault.gameObject, iTween.Hash("x", 50, "y", 50, "easeType", iTween.EaseType.easeOutQuart, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteShake2"));
				break;
			default:
				int iGradColor = 0;
				if(0!=iTestEffect) { iGradColor = iTestEffect; } else { iGradColor = _stGetCard._stPlayer.iMaxCostLevel; }
				switch(iGradColor) {
					case 7 :
						iTween.ShakePosition(_cameraDefault.gameObject, iTween.Hash("x", 20, "y", 20, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteShake2"));
						break;
					case 8 :
						iTween.ShakePosition(_cameraDefault.gameObject, iTween.Hash("x", 50, "y", 50, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteShake2"));
						break;
					case 9 :
						iTween.ShakePosition(_cameraDefault.gameObject, iTween.Hash("x", 50, "y", 50, "easeType", iTween.EaseType.easeOutQuart, "time", 1f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteShake2"));
						break;
				}
				break;
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>
	void OnCompleteShake2(){
		// Holds the finished effect before Step3: 3 s for star players, 1.2 s for cost 7, 0.9 s
		// for cost 8 and 1.3 s for cost 9. A cost 9 reveal thus takes 0.2 + 0.5 + 1 + 1.3 = 3.0 s
		// from Step1.
		switch(_stGetCard._stPlayer.ePlayerCardGrade) {
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE :
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE :
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER :
				iTween.UpdateTime(gameObject, iTween.Hash("time", 3f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteCardEffectStep3"));
				break;
			default:
				int iGradColor = 0;
				if(0!=iTestEffect) { iGradColor = iTestEffect; } else { iGradColor = _stGetCard._stPlayer.iMaxCostLevel; }
				switch(iGradColor) {
					case 7 :
						iTween.UpdateTime(gameObject, iTween.Hash("time", 1.2f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteCardEffectStep3"));
						break;
					case 8 :
						iTween.UpdateTime(gameObject, iTween.Hash("time", 0.9f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteCardEffectStep3"));
						break;
					case 9 :
						iTween.UpdateTime(gameObject, iTween.Hash("time", 1.3f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteCardEffectStep3"));
						break;
				}
				break;
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void OnCompleteCardEffectStep3() {
		// Ends one reveal by showing the card face, destroying the effects and clearing _stGetCard
		// before GetPlayer, which may set _stGetCard again at once.
		if(null != _stGetCard) {
			_bHide = false;
			
			_stGetCard._goHideCard.SetActive(false);
			_stGetCard._goPlayerCard.SetActive(true);
		}
		if(null != _goCardEffect) {
			Destroy(_goCardEffect);
			_goCardEffect = null;
		}
		if(null != _goCardEffectEx) {
			Destroy(_goCardEffectEx);
			_goCardEffectEx = null;
		}
		if(null != _goCardBackEffect) {
			Destroy(_goCardBackEffect);
			_goCardBackEffect = null;
		}
		_stGetCard = null;
		GetPlayer();
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void OnCompleteNoneCardEffect() {
		GetPlayer();
	}
	
	/// <summary>
	/// ShopCardOpen.
	/// </summary>
	
	public override void OnTouchDown(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit){
		// Ignored until every card is revealed, and while a confirm or remove runs. A new touch
		// during a scroll only ends that scroll. Otherwise the slot area starts a scroll at once,
		// while a card only records the anchor and becomes a scroll in OnTouchMove.
		if(!_bGetCardEffectEnd || _bTouchLock) { return; }

		if(_bScroll) {
			OnCompleteScroll();
		} else {
			switch(button.iTag) {
				case 4041: // Card slot button.
					_bScroll = true;
					_iTag = 4041;
					_vec2Hit = vec2Hit;
					_vec2Delay = vec2Hit;
					_vec2Move = Vector2.zero;
					_vec3Card = _goInvenCards.transform.localPosition;
					break;
				case 4049: // Card button.
					_vec2Hit = vec2Hit;
					_vec2Delay = vec2Hit;
					_vec2Move = Vector2.zero;
					_vec3Card = _goInvenCards.transform.localPosition;
					break;
			}
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	public override void OnTouchMove(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit){
		// Drags the container by the horizontal distance from the anchor, and only when there are
		// at least two cards; moving onto a different tagged button ends the scroll.
		if(!_bGetCardEffectEnd) { return; }

		if(_bScroll) {
			if(_iTag == button.iTag) {
				if(1 < _listGetPlayer.Count) {
					_vec2Delay = vec2Hit;
					_vec2Move = vec2Hit - _vec2Hit;
					_goInvenCards.transform.localPosition = new Vector3(_vec3Card.x + (_vec2Move.x*1f), _vec3Card.y, _vec3Card.z);
				}
			} else {
				OnCompleteScroll();
			}
		} else {
			switch(button.iTag) {
				case 4041: // Card slot button.
					_bScroll = true;
					_iTag = 4041;
					// A zero anchor means OnTouchDown recorded none, so the current point becomes
					// the anchor.
					if(Vector2.zero == _vec2Hit) {
						_vec2Hit = vec2Hit;
						_vec2Delay = vec2Hit;
						_vec2Move = Vector2.zero;
						_vec3Card = _goInvenCards.transform.localPosition;
					}
					break;
				case 4049: // Card button.
					// A card touch turns into a drag after more than 20 px of sideways travel.
					// Below that the anchor is zeroed, so the next move on the card compares
					// against zero and, if that exceeds 20 px, starts a scroll anchored at that
					// point.
					if(20f < Mathf.Abs(_vec2Hit.x - vec2Hit.x)) {
						_bScroll = true;
						_iTag = 4049;
						if(Vector2.zero == _vec2Hit) {
							_vec2Hit = vec2Hit;
							_vec2Delay = vec2Hit;
							_vec2Move = Vector2.zero;
							_vec3Card = _goInvenCards.transform.localPosition;
						}
					} else {
						OnCompleteScroll();
					}
					break;
			}
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit){
		// Before the last reveal only the filter buttons respond. Tags 4110 to 4113 pick values 0,
		// 4, 5 and 6; for example tag 4112 sets 5, so later passes send cards of cost 5 or less to
		// release. Cards judged by an earlier pass are not judged again.
		if(!_bGetCardEffectEnd) {
			switch(button.iTag) {
				case 4110: // Filter buttons.
				case 4111:
				case 4112:
				case 4113:
					for(int i=0; i<_listFilter.Count; ++i) {
						_listFilter[i].SetChecked(false);
					}
					button.SetChecked(true);
					int[] aFilterPoten = new int[]{0, 4, 5, 6};
					_iFilterPoten = aFilterPoten[button.iTag-4110];
					break;
			}
			return;
		}

		// On release the final drag offset is applied, then the last move's delta is added as a
		// 0.2 s coast before OnCompleteScroll resets the drag state.
		if(_bScroll) {
			if(_iTag == button.iTag) {
				_vec2Move = vec2Hit - _vec2Hit;
				_goInvenCards.transform.localPosition = new Vector3(_vec3Card.x + (_vec2Move.x*1f), _vec3Card.y, _vec3Card.z);
				iTween.MoveTo(_goInvenCards, iTween.Hash("x", _goInvenCards.transform.position.x + ((vec2Hit-_vec2Delay).x*1f), "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteScroll"));
			} else {
				OnCompleteScroll();
			}
		} else {
			switch(button.iTag) {
				case 4049: // Card button.
					// The record stored in GetPlayer; tapping toggles its selection and SetButton
					// relabels the buttons.
					STGetPlayer stSelect = (STGetPlayer)button._obj;
					stSelect._bSelect = !stSelect._bSelect;
					AMiscGame.SetCardFrontSelect(stSelect._goCard.transform.name+"/PlayerCard/PlayerFront", stSelect._bSelect);
					
					OnCompleteScroll();
					SetButton();
					break;
				case 4043: // Remove Button.
					_bLimitCardMove = false;
					// Remove with nothing selected means remove all, so every card is selected
					// first.
					int iSelect1 = 0;
					for(int i=0; i<_listGetPlayer.Count; ++i) {
						if(_listGetPlayer[i]._bSelect) { iSelect1++; }
					}
					if(iSelect1 == 0) {
						for(int i=0; i<_listGetPlayer.Count; ++i) {
							_listGetPlayer[i]._bSelect = true;
						}
					}
					List<STGetPlayer> aSelectPlayer1 = new List<STGetPlayer>();
					for(int i=0; i<_listGetPlayer.Count; ++i) {
						if(_listGetPlayer[i]._bSelect) {
							aSelectPlayer1.Add(_listGetPlayer[i]);
						}
					}

					// 팝업 처리
					int iValue = 0;
					// If any selected card has max cost level 6 or more, a confirmation popup
					// opens instead of releasing at once; its discard button (4052) leads to
					// SHOPUSEITEMPLAYERCARD_REMOVE and its cancel button (4051) clears every
					// selection.
					for(int i=0; i<aSelectPlayer1.Count; i++ ) 
					{
						if( 6 <= aSelectPlayer1[i]._stPlayer.iMaxCostLevel )
						{
							iValue++;
						}
					}
					if( 0 < iValue )
					{
						// Closes any earlier popup first so only one is open.
						if (null != _popup)
						{
							_popup.Invisible(null, string.Empty);
							_popup = null;
							SMainMenu._this.ClearPopup();
						}

						_popup = T3Popup.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup");
						string sPopupTitle = string.Empty;
						if(StringData.dicGameText.ContainsKey(289)) { sPopupTitle = StringData.dicGameText[289].GetDesc(); }
						string sPopupText = string.Empty;
						if(StringData.dicGameText.ContainsKey(290)) { sPopupText = StringData.dicGameText[290].GetDesc(); }
						_popup.SetText(sPopupTitle, sPopupText); 
						_popup.SetButtonTag(4052, 4051);
					}
					else
					{
						// The stagger is 1/n s, capped at 0.2 s. For 3 cards it is 0.2 s, so the
						// cards leave at 0.2, 0.4 and 0.6 s, and the last tween ends at 1.1 s.
						// OnCompleteRemoveStart runs at 0.2*3 + 0.2 + 0.5 = 1.3 s.
						float fDelay = 1f/aSelectPlayer1.Count;
						if(0.2f<fDelay) { fDelay = 0.2f; }
						for(int i=0; i<aSelectPlayer1.Count; ++i) {
							iTween.MoveTo(aSelectPlayer1[i]._goCard, iTween.Hash("x", 0, "y", 550, "easeType", iTween.EaseType.easeOutQuart, "delay", ((fDelay*i)+fDelay), "time", 0.5f));
							iTween.ScaleTo(aSelectPlayer1[i]._goCard, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeOutQuart, "delay", ((fDelay*i)+fDelay), "time", 0.5f));
						}
						iTween.UpdateTime(gameObject, iTween.Hash("time", (fDelay*aSelectPlayer1.Count)+fDelay+0.5f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteRemoveStart", "oncompleteparams", new object[]{aSelectPlayer1}));
						_bTouchLock = true;

						iTween.MoveTo(_goButtonConfirm, iTween.Hash("y", -600, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
						iTween.MoveTo(_goButtonRemove, iTween.Hash("y", -600, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.2f, "time", 0.4f));
					}
					break;
				case 4051: // 폐기 확인 팝업 Cancel 버튼
					if (null != _popup)
					{
						// Cancel undoes every selection, including the select-all made when
						// nothing was chosen, and empties the pending release list.
						for(int i=0; i<_listGetPlayer.Count; ++i) {
							_listGetPlayer[i]._bSelect = false;
							AMiscGame.SetCardFrontSelect(_listGetPlayer[i]._goCard.transform.name+"/PlayerCard/PlayerFront", _listGetPlayer[i]._bSelect);
						}
						_listRemovePlayer.Clear();
						_popup.Invisible(null, string.Empty);
						_popup = null;
						SMainMenu._this.ClearPopup();
					}
					break;
				case 4052: // 폐기 확인 팝업 폐기 버튼
					if (null != _popup)
					{
						// Gives the discard routine to the popup as its completion action before
						// hiding it.
						_popup.SetComplete(SHOPUSEITEMPLAYERCARD_REMOVE);
						_popup.Invisible(null, string.Empty);
						_popup = null;
						SMainMenu._this.ClearPopup();
					}
					break;
				case 4044: // Confirm Button.
					// Confirm with nothing selected keeps every card. All cards fly down to y -650
					// with a 1/n s stagger, and OnCompleteConfirm closes the popup after n*(1/n) +
					// 1/n + 0.5 s, which is 1.75 s for 4 cards.
					int iSelect2 = 0;
					for(int i=0; i<_listGetPlayer.Count; ++i) {
						if(_listGetPlayer[i]._bSelect) { iSelect2++; }
					}
					if(iSelect2 == 0) {
						float fDelay = 1f/_listGetPlayer.Count;
						for(int i=0; i<_listGetPlayer.Count; ++i) {
							iTween.MoveTo(_listGetPlayer[i]._goCard, iTween.Hash("x", 0, "y", -650, "easeType", iTween.EaseType.easeOutQuart, "delay", ((fDelay*i)+fDelay), "time", 0.5f));
							iTween.ScaleTo(_listGetPlayer[i]._goCard, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeOutQuart, "delay", ((fDelay*i)+fDelay), "time", 0.5f));
						}
						iTween.UpdateTime(gameObject, iTween.Hash("time", (fDelay*_listGetPlayer.Count)+fDelay+0.5f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteConfirm"));

						iTween.MoveTo(_goButtonConfirm, iTween.Hash("y", -600, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
						iTween.MoveTo(_goButtonRemove, iTween.Hash("y", -600, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.2f, "time", 0.4f));
					}

					// Selected cards are kept and taken off the screen; unlike remove, they stay
					// in the shared team list and no release request is sent.
					List<STGetPlayer> aSelectPlayer2 = new List<STGetPlayer>();
					for(int i=0; i<_listGetPlayer.Count; ++i) {
						if(_listGetPlayer[i]._bSelect) {
							aSelectPlayer2.Add(_listGetPlayer[i]);
						}
					}
					if(0<aSelectPlayer2.Count) {
						float fDelay = 1f/aSelectPlayer2.Count;
						if(0.2f<fDelay) { fDelay = 0.2f; }
						for(int i=0; i<aSelectPlayer2.Count; ++i) {
							iTween.MoveTo(aSelectPlayer2[i]._goCard, iTween.Hash("x", 0, "y", -650, "easeType", iTween.EaseType.easeOutQuart, "delay", ((fDelay*i)+fDelay), "time", 0.5f));
							iTween.ScaleTo(aSelectPlayer2[i]._goCard, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeOutQuart, "delay", ((fDelay*i)+fDelay), "time", 0.5f));
						}
						iTween.UpdateTime(gameObject, iTween.Hash("time", (fDelay*aSelectPlayer2.Count)+fDelay+0.5f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteConfirmStart", "oncompleteparams", new object[]{aSelectPlayer2}));
						_bTouchLock = true;
					}

					// The buttons leave in both confirm cases; EnumerateCardNoneFilterEnd brings
					// them back if cards remain.
					iTween.MoveTo(_goButtonConfirm, iTween.Hash("y", -600, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
					iTween.MoveTo(_goButtonRemove, iTween.Hash("y", -600, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.2f, "time", 0.4f));
					break;
			}
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// 폐기 확인 팝업 OK 버튼 Callback
	/// </summary>
	void SHOPUSEITEMPLAYERCARD_REMOVE()
	{
		// Discard confirmed in the popup: the same steps as the remove button's no-popup branch.
		// With nothing selected it selects all, then flies the selection up and releases it in
		// OnCompleteRemoveStart.
		int iSelect1 = 0;
		for(int i=0; i<_listGetPlayer.Count; ++i) 
		{
			if(_listGetPlayer[i]._bSelect) iSelect1++;
		}
		
		if(iSelect1 == 0) 
		{
			for(int i=0; i<_listGetPlayer.Count; ++i) 
			{
				_listGetPlayer[i]._bSelect = true;
			}
		}

		List<STGetPlayer> aSelectPlayer1 = new List<STGetPlayer>();
		for(int i=0; i<_listGetPlayer.Count; ++i) 
		{
			if(_listGetPlayer[i]._bSelect)
			{
				aSelectPlayer1.Add(_listGetPlayer[i]);
			}
		}
		
		if(0<aSelectPlayer1.Count) 
		{
			float fDelay = 1f/aSelectPlayer1.Count;
			if(0.2f<fDelay) fDelay = 0.2f;

			for(int i=0; i<aSelectPlayer1.Count; ++i) 
			{
				iTween.MoveTo(aSelectPlayer1[i]._goCard, iTween.Hash("x", 0, "y", 550, "easeType", iTween.EaseType.easeOutQuart, "delay", ((fDelay*i)+fDelay), "time", 0.5f));
				iTween.ScaleTo(aSelectPlayer1[i]._goCard, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeOutQuart, "delay", ((fDelay*i)+fDelay), "time", 0.5f));
			}
			iTween.UpdateTime(gameObject, iTween.Hash("time", (fDelay*aSelectPlayer1.Count)+fDelay+0.5f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteRemoveStart", "oncompleteparams", new object[]{aSelectPlayer1}));
			_bTouchLock = true;
		}
		
		iTween.MoveTo(_goButtonConfirm, iTween.Hash("y", -600, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		iTween.MoveTo(_goButtonRemove, iTween.Hash("y", -600, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.2f, "time", 0.4f));		
	}
	
	/// <summary>
	/// ShopCardOpen.
	/// </summary>
	
	void OnCompleteSkip() {
		// Continues the reveal loop with the next card.
		GetPlayer();
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void OnCompleteScroll() {
		// Ends any drag; the zero anchor tells OnTouchMove to re-anchor on the next drag, and tag
		// -1 matches no button.
		_bScroll = false;
		_iTag = -1;
		_vec2Hit = Vector2.zero;
		_vec2Delay = Vector2.zero;
		_vec2Move = Vector2.zero;
		_vec3Card = Vector3.zero;
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void OnCompleteConfirm() {
		// Keep-all path: every card object is destroyed, and the popup closes through the back
		// action chosen in CardOpen1.
		for(int i=0; i<_listGetPlayer.Count; ++i) {
			Destroy(_listGetPlayer[i]._goCard);
		}
		_listGetPlayer.Clear();

		_BackAction();
	}

	/// <summary>
	/// If never set, released cards still leave the shared team list, but no release request is
	/// made.
	/// </summary>
	public void SetRequestReleasePlayer(RequestReleasePlayer delRequestReleasePlayer) {
		_delRequestReleasePlayer = delRequestReleasePlayer;
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void OnCompleteConfirmStart(object[] obj) {
		// Drops the kept cards from the display list and leaves the shared team list as it is; the
		// remaining cards are re-centred and touches unlock after 1 s, or the popup closes if none
		// remain.
		List<STGetPlayer> aSelect = (List<STGetPlayer>)obj[0];
		for(int i=0; i<aSelect.Count; ++i) 
		{
			_listGetPlayer.Remove(aSelect[i]);
		}

		if(0<_listGetPlayer.Count) {
			EnumerateCardNoneFilter();
			SetButton();
			ShowCardSlot();

			iTween.UpdateTime(gameObject, iTween.Hash("time", 1.0f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteConfirmEnd"));
		} else {
			_BackAction();
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void OnCompleteConfirmEnd() {
		_bTouchLock = false;
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>	
	
	void OnCompleteRemoveStart(object[] obj) {
		// Receives either a local selection list or _listRemovePlayer itself from the final filter
		// pass, so clearing aRemove at the end also empties _listRemovePlayer in that case.
		List<STGetPlayer> aRemove = (List<STGetPlayer>)obj[0];
		for(int i=0; i<aRemove.Count; ++i) {
			if(_delRequestReleasePlayer != null) {
				// Each player gets a release request, then leaves the shared team list and the
				// display list.
				_delRequestReleasePlayer((long)aRemove[i]._stPlayer.ui64PlayerID);
			}
			SharedData.stTeamInfo.listPlayer.Remove(aRemove[i]._stPlayer);
			
			_listGetPlayer.Remove(aRemove[i]);
		}
		for(int i=0; i<aRemove.Count; ++i) {
			Destroy(aRemove[i]._goCard);
		}
		aRemove.Clear();

		// The final filter pass always ends here, even with nothing to release, so this is where
		// the remaining cards are first centred and the buttons shown; ShowCardSlot(0) displays
		// zero draws left.
		if(0<_listGetPlayer.Count) {
			EnumerateCardNoneFilter();
			SetButton();
			ShowCardSlot(0);

			iTween.UpdateTime(gameObject, iTween.Hash("time", 1.0f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteRemoveEnd"));
		} else {
			_BackAction();
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>	
	
	void OnCompleteRemoveEnd() {
		// Turns touches and the scroll clamp back on once the re-layout tweens are done.
		_bTouchLock = false;
		_bLimitCardMove = true;
	}

	/// <summary>
	/// ShopCardOpen back.
	/// </summary>	
	bool OutShopUseItemPlayerCardHome()
	{
		// Home exit: asks SHome to refresh players, destroys the popup and clears the back action,
		// returning false.
		SHome._this.RequestPlayersInfo();

		_bTouchLock = false;
		gameObject.SetActive(false);
		Destroy(gameObject);

		SMainMenu._this.SetBackAction(null);
		return false;
	}
	bool OutShopUseItemPlayerCardShop()
	{
		// Shop exit only requests player info; ResponsePlayersInfo destroys the popup, not this
		// method.
		SShop._this.RequestPlayersInfo();
		
		return false;
	}
	
	/// <summary>
	/// ShopCardOpen back.
	/// </summary>
	public void ResponsePlayersInfo() {
		// Closes the popup, gives the back key back to the shop and resumes the purchase flow. The
		// buy-items delegate runs, and if it returns false the ShopUseItemLucky object is told its
		// first scene ended; with no delegate, the shop's item-card back action runs.
		_bTouchLock = false;
		gameObject.SetActive(false);
		Destroy(gameObject);

		SMainMenu._this.SetBackAction(SShop._this.BackAction);

		if(_delRunResponseBuyItems != null) {
			if(!_delRunResponseBuyItems()) {
				GameObject go = GameObject.Find("ShopUseItemLucky");
				if(null != go) {
					go.GetComponent<ShopUseItemLucky>().E_SCENE_FIRST_END();
				}
			}
		} else {
			SShop._this.BackActionItemPlayerCard();
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void EnumerateCardAddFilter(bool bEnd) {

		// Re-seats revealed cards so the newest kept card ends at x 0, and sends newly filtered
		// cards to y 400 at scale 0.2. Seats start 300 left per kept card: with 3 revealed and
		// none released, seats are -900, -600 and -300, leaving 0 for the next card. When the
		// newest card is filtered out in this pass, seating starts one width further right.
		float fTimeTick = 0.5f;
		for(int i=0; i<_listGetPlayer.Count; ++i) {
			_listGetPlayer[i]._goCard.transform.position = new Vector3(_listGetPlayer[i]._goCard.transform.position.x, _listGetPlayer[i]._goCard.transform.position.y, -390);
		}
		int iSeatX = (_listGetPlayer.Count-_listRemovePlayer.Count) * -iCardWidth;
		if(0<_listGetPlayer.Count && _listGetPlayer[_listGetPlayer.Count-1]._stPlayer.iMaxCostLevel <= _iFilterPoten) {
			iSeatX = iSeatX+iCardWidth;
		}
		for(int i=0; i<_listGetPlayer.Count; ++i) {
			// Each card meets the filter only once; later calls only re-seat it.
			if(!_listGetPlayer[i]._bFilter) {
				_listGetPlayer[i]._bFilter = true;
				if(_listGetPlayer[i]._stPlayer.iMaxCostLevel <= _iFilterPoten) {
					// A card the user has already selected is sent away but not added to the
					// release list.
					if(!_listGetPlayer[i]._bSelect) {
						_listGetPlayer[i]._bSelect = true;
						AMiscGame.SetCardFrontSelect(_listGetPlayer[i]._goCard.transform.name+"/PlayerCard/PlayerFront", _listGetPlayer[i]._bSelect);

						_listRemovePlayer.Add(_listGetPlayer[i]);
					}

					iTween.MoveTo(_listGetPlayer[i]._goCard, iTween.Hash("x", 0, "y", 400, "easeType", iTween.EaseType.easeOutQuart, "time", fTimeTick));
					iTween.ScaleTo(_listGetPlayer[i]._goCard, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeOutQuart, "time", fTimeTick));
				} else {
					if(!bEnd) {
						if(!_listGetPlayer[i]._bSelect) {
							iTween.MoveTo(_listGetPlayer[i]._goCard, iTween.Hash("x", iSeatX, "easeType", iTween.EaseType.easeOutQuart, "time", fTimeTick));
							iSeatX += iCardWidth;
						}
					}
				}
			} else {
				if(!bEnd) {
					if(!_listGetPlayer[i]._bSelect) {
						iTween.MoveTo(_listGetPlayer[i]._goCard, iTween.Hash("x", iSeatX, "easeType", iTween.EaseType.easeOutQuart, "time", fTimeTick));
						iSeatX += iCardWidth;
					}
				}
			}
		}
		if(bEnd) {
			for(int i=0; i<_listGetPlayer.Count; ++i) {
				_listGetPlayer[i]._goCard.transform.position = new Vector3(_listGetPlayer[i]._goCard.transform.position.x, _listGetPlayer[i]._goCard.transform.position.y, -500);
			}

			// Releases the filtered cards after the 0.5 s tweens; the field list itself is passed,
			// and OnCompleteRemoveStart empties it.
			iTween.UpdateTime(gameObject, iTween.Hash("time", fTimeTick, "oncompletetarget", gameObject, "oncomplete", "OnCompleteRemoveStart", "oncompleteparams", new object[]{_listRemovePlayer}));
		}

		ShowCardSlot();
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void EnumerateCardNoneFilter() {
		// Centres the remaining cards in a reset container; for n cards the first seat is
		// (n-1)*-300/2, giving -300, 0 and 300 for 3 cards and -150 and 150 for 2. Needs at least
		// one card, which both callers check.
		_goInvenCards.transform.localPosition = new Vector3(0f, _goInvenCards.transform.localPosition.y, _goInvenCards.transform.localPosition.z);
		for(int i=0; i<_listGetPlayer.Count; ++i) {
			_listGetPlayer[i]._goCard.transform.position = new Vector3(_listGetPlayer[i]._goCard.transform.position.x, _listGetPlayer[i]._goCard.transform.position.y, -500);
		}
		int iSeatX = (_listGetPlayer.Count-1) * -iCardWidth/2;
		// Only the first card's tween carries the callback, so the follow-up runs once.
		iTween.MoveTo(_listGetPlayer[0]._goCard, iTween.Hash("x", iSeatX, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "EnumerateCardNoneFilterEnd"));
		iSeatX += iCardWidth;
		for(int i=1; i<_listGetPlayer.Count; ++i) {
			iTween.MoveTo(_listGetPlayer[i]._goCard, iTween.Hash("x", iSeatX, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f));
			iSeatX += iCardWidth;
		}

		ShowCardSlot();
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void EnumerateCardNoneFilterEnd() {
		// Brings the container, counter panel and buttons to their resting y with 0.1 s staggers;
		// EnumerateCardNoneFilterEnd2 turns on the scroll clamp once the container arrives.
		iTween.MoveTo(_goInvenCards, iTween.Hash("y", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "EnumerateCardNoneFilterEnd2"));
		iTween.MoveTo(_goBuyCount, iTween.Hash("y", -270, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f));
		
		iTween.MoveTo(_goButtonConfirm, iTween.Hash("y", -270, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		iTween.MoveTo(_goButtonRemove, iTween.Hash("y", -270, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.2f, "time", 0.4f));
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void EnumerateCardNoneFilterEnd2() {
		_bLimitCardMove = true;
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void SetButton() {
		// Picks button labels by whether any card is selected: game texts 285 and 287 with none
		// selected, 286 and 288 with a selection.
		int iSelect = 0;
		for(int i=0; i<_listGetPlayer.Count; ++i) {
			if(_listGetPlayer[i]._bSelect) {
				iSelect++;
			}
		}
		if(iSelect==0) {
			AMiscGame.SetGameText(_dfontConfirmFont, 285);
			AMiscGame.SetGameText(_dfontRemoveFont, 287);
		} else {
			AMiscGame.SetGameText(_dfontConfirmFont, 286);
			AMiscGame.SetGameText(_dfontRemoveFont, 288);
		}
	}

	/// <summary>
	/// ShopCardOpen.
	/// </summary>

	void ShowCardSlot(int iCount = -1) {
		// 표시할때는 0~.
		if(-1 == iCount) {
			// Draws left is the pack count minus cards on screen, so a 5-card pack with 2 revealed
			// shows 3; any other argument shows 0.
			AMisc.SetTextDynamic(_dfontBuyCountCard, (_iCardBuyCount-_listGetPlayer.Count).ToString()); // 뽑을 수 있는 수
		} else {
			AMisc.SetTextDynamic(_dfontBuyCountCard, "0");
		}
		// Slot use counts drawn players already in the team list, minus those waiting for release:
		// 28 players with 2 pending and a limit of 30 shows 26/30.
		AMisc.SetTextDynamic(_dfontBuyCountCardSlot, string.Format("{0}/{1}", SharedData.stTeamInfo.listPlayer.Count-_listRemovePlayer.Count, SharedData.stTeamInfo.iMaxPlayerCount)); // 넘길 수 있는 수
	}
}
