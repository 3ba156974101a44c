/*
 * Runs the card-trade screen, where the player picks cards of max cost level 6 to 8 and combines
 * them, optionally with an inventory item. A shuttle list view shows the eligible cards from the
 * shared team list, three per row. Tapping a card moves it into one of the fixed slots in
 * _SelectPlayerList, and a selected card's iSelectType is set to 1 on the shared record. After
 * each change the price and the success probability are recomputed from SharedData.stTradeData,
 * and the trade button is enabled once two slots are filled. Confirming sends the selected IDs to
 * the server, and ResponseTradeCard then removes the consumed cards, shows the result card and
 * resets the screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InTrade : PopupScene {
	/// <summary>
	/// One row of the list view: SetData builds a type 11 row first, type 12 rows holding up to
	/// three players each, and a type 21 row last.
	/// </summary>
	public class STTradeSelect {
		public int _iType;
		public List<Defines.STPlayer> _listPlayer;
		public string _strGameObjectName;
		public STTradeSelect(int iType, List<Defines.STPlayer> listPlayer) {
			this._iType = iType;
			this._listPlayer = listPlayer;
			this._strGameObjectName = string.Empty;
		}
	}
	/// <summary>
	/// Set in Awake; while it is non-null, InstantiatePrefab refuses to create a second screen.
	/// </summary>
	public static InTrade _this;
	public TradeItem _scrTradeitem;
	/// <summary>
	/// Loaded from Resources on first use and kept in a static, so later instances reuse the same
	/// prefab.
	/// </summary>
	public static GameObject _goPrefab;
	public GameObject _goTrade;
	public GameObject _goTradeItem;
	public GameObject _goRate;
	/// <summary>
	/// Result popup built in ResponseTradeCard; any previous one is destroyed before a new one is
	/// made.
	/// </summary>
	private GameObject _goItemPlayerCardGiant;
	private InTrade.EfficedentAdapter _adapter = new InTrade.EfficedentAdapter();
	/// <summary>
	/// One entry per slot view in _PlayerList, built in Start; _SelectPlayer is true while that
	/// slot holds a chosen card.
	/// </summary>
	private List<InTrade.SelectPlayerList> _SelectPlayerList;
	public T3ListViewShuttleVertical _listView;
	public List<SquadPlayer> _PlayerList;
	public MemberSorts _scrMemberSorts;
	public GameObject _goScroll;
	public Vector3 _vecScroll;
	/// <summary>
	/// ID of the card last opened in the big-card preview; SelectTradePlayer compares against it to
	/// decide between previewing and deselecting, and sets it back to 0 on deselect.
	/// </summary>
	private ulong _preUiPlayerID;
	/// <summary>
	/// Assigned in SetPlayerList to the same list object as SharedData.stTeamInfo.listPlayer, so
	/// iSelectType changes made through it show in the shared team data.
	/// </summary>
	private List<Defines.STPlayer> _listPlayer;
	private class SelectPlayerList {
		public SquadPlayer _PlayerList;
		public bool _SelectPlayer;
		public SelectPlayerList() {
		}
		public void SetPlayerListState(SquadPlayer playerlist, bool selectplayer) {
			this._PlayerList = playerlist;
			this._SelectPlayer = selectplayer;
		}
	}
	public exSprite _PotenChange;
	public GameObject _goCard;
	public GameObject _goCardFrame;
	public CardPlayerRotation _scrCardPlayerRotation;
	public T3DynamicFont _dfontFP;
	public T3DynamicFont _dfontDP;
	public T3DynamicFont _dfontItemSlot;
	public T3DynamicFont _dfontGuide;
	public T3DynamicFont _dfontProbability;
	public T3DynamicFont _dfontPName;
	public T3DynamicFont _dfontbtnPlayerList;
	public T3DynamicFont _dfontbtnTrade;
	public T3DynamicFont _dfontTradeTitle;
	public T3DynamicFont _dfontStandard;
	public T3DynamicFont _dfontbtnItem;
	public T3DynamicFont _dfontbtnUseItem;
	public T3DynamicFont _dfontNonePlayer;
	public exSprite _sprTradeRateItemIcon;
	public exSprite _atlas_Level;
	public T3BaseButton _btnBottom;
	public T3BaseButton _btnTrade;
	/// <summary>
	/// Alpha of the level-change flash; PotenChange animates it, and Update forces it to 0 while no
	/// flash runs.
	/// </summary>
	private Color _ColorAlpha = new Color(1f, 1f, 1f, 0f);
	/// <summary>
	/// Flash direction: true fades alpha down, false fades it up; PotenChange flips it when alpha
	/// leaves the 0 to 1 range.
	/// </summary>
	private bool _bbotton = true;
	/// <summary>
	/// Set once the flash has faded in, so reaching zero while fading out only ends the flash after
	/// a fade-in.
	/// </summary>
	private bool _StartState;
	private bool _ChangeStart;
	private float _fTimeTick;
	/// <summary>
	/// Highest level seen by the last SetProbability call; a change starts the flash.
	/// SetbuttonReSet sets it back to 0.
	/// </summary>
	private int CheckPotential;
	/// <summary>
	/// Raw probability sum from the trade table without any item bonus; it is divided by 100 only
	/// for display.
	/// </summary>
	private int _Probability;
	public bool _ShowBigCard;
	private bool _bOneTouch;
	private T3Popup _popup;
	/// <summary>
	/// Returns null if a screen already exists; otherwise adds the prefab under goParent through
	/// SMainMenu and forwards aParam before Start runs.
	/// </summary>
	public static InTrade InstantiatePrefab(GameObject goParent, params object[] aParam) {
		if (null != InTrade._this) {
			return null;
		}
		if (InTrade._goPrefab == null) {
			InTrade._goPrefab = (UnityEngine.Resources.Load("Prefab/Trade/InTrade") as GameObject);
		}
		InTrade inTrade = (InTrade)SMainMenu._this.AddSubScene(goParent, InTrade._goPrefab, null);
		inTrade.SetPreStartParams(aParam);
		return inTrade;
	}
	/// <summary>
	/// Clears iSelectType on the shared player records so selections do not remain after the screen
	/// closes. Because an unsigned ID is never below zero, the filter matches every entry.
	/// </summary>
	public override void OnDestroy() {
		base.OnDestroy();
		List<Defines.STPlayer> list = (from row in this._listPlayer
		where 0uL <= row.ui64PlayerID
		select row).ToList<Defines.STPlayer>();
		for (int i = 0; i < list.Count; i++) {
			list[i].iSelectType = 0;
		}
	}
	public override void Awake() {
		base.Awake();
		InTrade._this = this;
	}
	/// <summary>
	/// Builds one unselected, hidden slot entry per slot view, closes the item panel (bottom button
	/// tag 5913) and sets the default texts. It starts with the trade button disabled and the level
	/// badge hidden.
	/// </summary>
	public override void Start() {
		base.Start();
		this._SelectPlayerList = new List<InTrade.SelectPlayerList>();
		for (int i = 0; i < this._PlayerList.Count; i++) {
			InTrade.SelectPlayerList selectPlayerList = new InTrade.SelectPlayerList();
			this._PlayerList[i].gameObject.SetActive(false);
			selectPlayerList.SetPlayerListState(this._PlayerList[i], false);
			this._SelectPlayerList.Add(selectPlayerList);
		}
		this._scrTradeitem.Init();
		this._btnBottom.iTag = 5913;
		this._scrTradeitem.ItemGroupListSelect(null);
		AMiscGame.SetGameText(this._dfontPName, 6000, "", "", "", "");
		AMiscGame.SetGameText(this._dfontItemSlot, 6001, "", "", "", "");
		AMiscGame.SetGameText(this._dfontbtnItem, 6002, "", "", "", "");
		AMiscGame.SetGameText(this._dfontbtnTrade, 6003, "", "", "", "");
		AMiscGame.SetGameText(this._dfontTradeTitle, 6003, "", "", "", "");
		AMiscGame.SetGameText(this._dfontbtnPlayerList, 6004, "", "", "", "");
		AMiscGame.SetGameText(this._dfontGuide, 6007, "", "", "", "");
		AMiscGame.SetGameText(this._dfontStandard, 6013, "", "", "", "");
		AMiscGame.SetGameText(this._dfontbtnUseItem, 391, "", "", "", "");
		AMisc.SetTextDynamic(this._dfontProbability, "0%");
		AMisc.SetTextDynamic(this._dfontFP, "0");
		AMisc.SetTextDynamic(this._dfontDP, "0");
		this._goCardFrame.SetActive(false);
		this._btnTrade.SetCollide(false);
		this._btnTrade.SetImage("Images/New/Button/card_growth_stat_m", "Images/New/Button/card_growth_stat_m", string.Empty);
		// CheckPotential has not been computed yet at this point, so this picks the badge sprite
		// for that initial value before the badge is hidden.
		this._atlas_Level.SetSprite(this._atlas_Level.atlas, this._atlas_Level.atlas.GetIndexByName(string.Format("atlas_level_{0}", this.CheckPotential).ToLower()), false);
		this._atlas_Level.gameObject.SetActive(false);
		this._StartState = false;
		AMisc.Progress(false, true, -1);
	}
	/// <summary>
	/// The flash runs only while _ChangeStart is set. Otherwise the overlay is kept fully
	/// transparent.
	/// </summary>
	public override void Update() {
		if (this._ChangeStart) {
			this.PotenChange();
		}
		else {
			this._ColorAlpha.a = 0f;
			this._PotenChange.color = this._ColorAlpha;
		}
	}
	public void SetSubScene(GameObject goParent) {
		SMainMenu._this.SetSubScene(goParent, base.gameObject, null);
	}
	/// <summary>
	/// Passes false to the base, whatever the caller asked. It also resets the STrade page
	/// positions and moves this screen to local x 1500.
	/// </summary>
	public override void OnTweenOutComplete(bool bDestroy) {
		bDestroy = false;
		STrade._this.PageState = false;
		iTween.Stop(base.gameObject);
		STrade._this.gameObject.transform.position = new Vector3(0f, base.gameObject.transform.position.y, base.gameObject.transform.position.z);
		STrade._this._stTradeList.gameObject.transform.localPosition = new Vector3(0f, STrade._this._stTradeList.gameObject.transform.position.y, STrade._this._stTradeList.gameObject.transform.position.z);
		base.gameObject.transform.localPosition = new Vector3(1500f, base.gameObject.transform.position.y, base.gameObject.transform.position.z);
		SMainMenu._this._scrStatusBar.Down();
		base.OnTweenOutComplete(bDestroy);
	}
	/// <summary>
	/// Taps are ignored during loading or while _bLockTouch is set; the action is chosen by the
	/// button's iTag.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
		if (T3Loading.IsRun() || this._bLockTouch) {
			return;
		}
		switch (button.iTag) {
		// Closes the big-card preview. Tag 8002 also restores the status bar and back button,
		// while 8000 only clears TradeList's status-bar flag.
		case 8000:
		case 8002:
			if (this._scrCardPlayerRotation != null) {
				this._scrCardPlayerRotation.MoveY(-280f);
				this._scrCardPlayerRotation.Init();
				this._goCardFrame.SetActive(false);
				this._ShowBigCard = false;
				this._bOneTouch = false;
				if (button.iTag == 8002) {
					this.StatusBarHide(true);
				}
				else {
					TradeList._this._StatusBarState = false;
				}
			}
			break;
		// Acts only while a "NotifyError" object exists. It restores the trade UI, clears the
		// selection flag on eligible cards, empties every slot and then rebuilds the list once the
		// slots are clear.
		case 8181:
		case 999999:
			if (InTrade._this != null && GameObject.Find("NotifyError") != null) {
				this.SetTradeObjectActive(true);
				this.SetbuttonReSet();
				List<Defines.STPlayer> list = (from row in this._listPlayer
				where 6 <= row.iMaxCostLevel && 9 > row.iMaxCostLevel && 1 == row.iSelectType
				select row).ToList<Defines.STPlayer>();
				for (int i = 0; i < list.Count; i++) {
					list[i].iSelectType = 0;
				}
				for (int j = 0; j < this._SelectPlayerList.Count; j++) {
					this._SelectPlayerList[j]._PlayerList.SetPlayer(this._SelectPlayerList[j]._PlayerList.gameObject.name, null);
					this._SelectPlayerList[j]._PlayerList.gameObject.SetActive(false);
					this._SelectPlayerList[j]._SelectPlayer = false;
				}
				this.SetPlayerList();
			}
			break;
		case 8706:
			this._scrCardPlayerRotation.Rotation(false);
			break;
		case 8707:
			this._scrCardPlayerRotation.Rotation(true);
			break;
		// Tap on a card in the list. After the toggle, the badge shows when any slot is filled and
		// the trade button is enabled at two or more. Price and probability are then recomputed.
		case 8900:
		{
			SquadPlayer squadPlayer = (SquadPlayer)button._obj;
			if (squadPlayer._stPlayer == null) {
				return;
			}
			this.SelectTradePlayer(squadPlayer, button.iTag);
			List<InTrade.SelectPlayerList> listSelected = (from row in this._SelectPlayerList
			where true == row._SelectPlayer
			select row).ToList<InTrade.SelectPlayerList>();
			if (0 < listSelected.Count) {
				this._atlas_Level.gameObject.SetActive(true);
			}
			else if (0 >= listSelected.Count) {
				this._atlas_Level.gameObject.SetActive(false);
			}
			this._bOneTouch = true;
			if (2 <= listSelected.Count) {
				this._btnTrade.SetImage("Images/New/Button/card_powerup_bt", "Images/New/Button/card_powerup_bt", string.Empty);
				this._btnTrade.SetCollide(true);
			}
			else {
				this._btnTrade.SetImage("Images/New/Button/card_growth_stat_m", "Images/New/Button/card_growth_stat_m", string.Empty);
				this._btnTrade.SetCollide(false);
			}
			this.SetPrice();
			this.SetProbability();
			break;
		}
		// Tap on a filled slot. The slot is found by player ID, the card is unmarked in both the
		// view and the shared record, and the list is redrawn in its current order.
		case 8901:
		{
			SquadPlayer squadPlayer2 = (SquadPlayer)button._obj;
			if (squadPlayer2._stPlayer == null) {
				return;
			}
			InTrade.SelectPlayerList selectPlayerList = this._SelectPlayerList.Find((InTrade.SelectPlayerList row) => row._SelectPlayer && squadPlayer2._stPlayer.ui64PlayerID == row._PlayerList._stPlayer.ui64PlayerID);
			if (selectPlayerList == null) {
				return;
			}
			squadPlayer2._iSelectType = 0;
			squadPlayer2.SelectSquadPlayer(squadPlayer2._stPlayer.iSelectType);
			Defines.STPlayer sTPlayer = this._listPlayer.Find((Defines.STPlayer row) => row.ui64PlayerID == squadPlayer2._stPlayer.ui64PlayerID);
			sTPlayer.iSelectType = 0;
			SquadPlayer playerList = selectPlayerList._PlayerList;
			playerList.SetPlayer(playerList.gameObject.name, null);
			playerList.gameObject.SetActive(false);
			// activeSelf is false here, so the slot is recorded as free.
			selectPlayerList.SetPlayerListState(playerList, playerList.gameObject.activeSelf);
			this.Reload_PlayerList_WithoutSortReset();
			List<InTrade.SelectPlayerList> listSelected = (from row in this._SelectPlayerList
			where true == row._SelectPlayer
			select row).ToList<InTrade.SelectPlayerList>();
			if (0 < listSelected.Count) {
				this._atlas_Level.gameObject.SetActive(true);
			}
			else if (0 >= listSelected.Count) {
				this._atlas_Level.gameObject.SetActive(false);
			}
			if (2 <= listSelected.Count) {
				this._btnTrade.SetImage("Images/New/Button/card_powerup_bt", "Images/New/Button/card_powerup_bt", string.Empty);
				this._btnTrade.SetCollide(true);
			}
			else {
				this._btnTrade.SetImage("Images/New/Button/card_growth_stat_m", "Images/New/Button/card_growth_stat_m", string.Empty);
				this._btnTrade.SetCollide(false);
			}
			this.SetPrice();
			this.SetProbability();
			break;
		}
		// With an item chosen, this clears the choice and redisplays the probability with useitem
		// false. With no item chosen, it opens the item panel by swapping the x positions of the
		// two panels (800 and 300) and switches the button to tag 5914.
		case 5913:
			if (this._scrTradeitem._stItemGroupListSelect != null) {
				this._scrTradeitem.ItemGroupListSelect(null);
				this.SetTradeItemProbability(this._Probability, false);
				AMiscGame.SetGameText(this._dfontbtnItem, 6002, "", "", "", "");
			}
			else {
				this._scrTradeitem.SetItemGroupList();
				AMiscGame.SetGameText(this._dfontbtnItem, 6014, "", "", "", "");
				this._btnBottom.iTag = 5914;
				this._goTrade.transform.localPosition = new Vector3(800f, this._goTrade.transform.localPosition.y, this._goTrade.transform.localPosition.z);
				this._goTradeItem.transform.localPosition = new Vector3(300f, this._goTradeItem.transform.localPosition.y, this._goTradeItem.transform.localPosition.z);
			}
			break;
		// Closes the item panel by restoring both positions and tag 5913. If an item was picked,
		// the button shows text 6015 and the probability includes the item bonus.
		case 5914:
			AMiscGame.SetGameText(this._dfontbtnItem, 6002, "", "", "", "");
			this._btnBottom.iTag = 5913;
			this._goTrade.transform.localPosition = new Vector3(300f, this._goTrade.transform.localPosition.y, this._goTrade.transform.localPosition.z);
			this._goTradeItem.transform.localPosition = new Vector3(800f, this._goTradeItem.transform.localPosition.y, this._goTradeItem.transform.localPosition.z);
			if (this._scrTradeitem._stItemGroupListSelect != null) {
				AMiscGame.SetGameText(this._dfontbtnItem, 6015, "", "", "", "");
				this.SetTradeItemProbability(this._Probability, true);
			}
			break;
		// Opens the trade confirmation popup after hiding any open one; OK carries tag 7804 and
		// close carries tag 7801.
		case 5921:
			if (null != this._popup) {
				this._popup.Invisible(null, string.Empty);
			}
			this._popup = T3Popup.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true, true);
			this._popup.SetText(AMiscGame.GetGameText(6003, "", "", "", "", ""), AMiscGame.GetGameText(6016, "", "", "", "", ""));
			this._popup.SetButtonTag(7804, 7801);
			break;
		case 7801:
			if (null != this._popup) {
				this._popup.Invisible(null, string.Empty);
				this._popup = null;
			}
			break;
		// Registers the request to send when the popup completes: the item request when an
		// inventory item is selected, and the plain trade otherwise. The trade UI is hidden while
		// the request is pending.
		case 7804:
			if (null != this._popup) {
				Defines.STInven sTInven = this.GetSelectInven();
				if (sTInven != null) {
					this._popup.SetComplete(new T3Popup.Complete(this.E_REQUEST_TRADE_ITEM));
				}
				else {
					this._popup.SetComplete(new T3Popup.Complete(this.E_REQUEST_TRADE));
				}
				this._popup.Invisible(null, string.Empty);
				this._popup = null;
				if (null != InTrade._this) {
					this.SetTradeObjectActive(false);
				}
			}
			break;
		}
	}
	/// <summary>
	/// Moves alpha in steps of the accumulated tick, at 3 units per second. At about 60 fps the
	/// tick is about 0.05 per frame, so a full fade takes about 20 frames. A flash starting at
	/// alpha 0 while fading down dips below 0 and flips to fading up. It then passes 1, flips back,
	/// and stops once alpha is back at 0 or below.
	/// </summary>
	private void PotenChange() {
		this._fTimeTick += Time.deltaTime * 3f;
		if (0.01f <= this._fTimeTick) {
			if (!this._bbotton) {
				this._ColorAlpha.a += this._fTimeTick;
				this._fTimeTick = 0f;
				this._PotenChange.color = this._ColorAlpha;
				this._StartState = true;
			}
			else {
				this._ColorAlpha.a -= this._fTimeTick;
				this._fTimeTick = 0f;
				this._PotenChange.color = this._ColorAlpha;
				if (0f >= this._ColorAlpha.a && this._StartState) {
					this._ChangeStart = false;
				}
			}
		}
		if (0f > this._ColorAlpha.a) {
			this._bbotton = false;
		}
		else {
			if (1f < this._ColorAlpha.a) {
				this._bbotton = true;
			}
		}
	}
	/// <summary>
	/// true raises the status bar and puts the back button at x -477; false lowers the bar and
	/// moves the button to x -1300.
	/// </summary>
	private void StatusBarHide(bool StatusBarshow) {
		if (StatusBarshow) {
			SMainMenu._this._scrStatusBar.Up();
			SMainMenu._this._goButtonBack.transform.localPosition = new Vector3(-477f, SMainMenu._this._goButtonBack.transform.localPosition.y, SMainMenu._this._goButtonBack.transform.localPosition.z);
		}
		else {
			SMainMenu._this._scrStatusBar.Down();
			SMainMenu._this._goButtonBack.transform.localPosition = new Vector3(-1300f, SMainMenu._this._goButtonBack.transform.localPosition.y, SMainMenu._this._goButtonBack.transform.localPosition.z);
		}
	}
	/// <summary>
	/// Uses the shared record's iSelectType: 0 means the card is not selected, 1 means it already
	/// sits in a slot.
	/// </summary>
	public void SelectTradePlayer(SquadPlayer scrSquadPlayer, int iTag) {
		switch (scrSquadPlayer._stPlayer.iSelectType) {
		// Fills the first free slot. When every slot is taken the tap does nothing and the card
		// stays unselected.
		case 0:
		{
			InTrade.SelectPlayerList selectPlayerList = this._SelectPlayerList.Find((InTrade.SelectPlayerList row) => !row._SelectPlayer);
			if (selectPlayerList == null) {
				return;
			}
			scrSquadPlayer._stPlayer.iSelectType = 1;
			scrSquadPlayer.SelectSquadPlayer(scrSquadPlayer._stPlayer.iSelectType);
			SquadPlayer playerList = selectPlayerList._PlayerList;
			playerList.SetPlayer(playerList.gameObject.name, scrSquadPlayer._stPlayer);
			playerList._atlas_Level.SetSprite(playerList._atlas_Level.atlas, playerList._atlas_Level.atlas.GetIndexByName(string.Format("atlas_level_{0}", playerList._stPlayer.iMaxCostLevel).ToLower()), false);
			playerList.gameObject.SetActive(true);
			selectPlayerList.SetPlayerListState(playerList, playerList.gameObject.activeSelf);
			this._bOneTouch = false;
			break;
		}
		// The first tap on a selected card, with no preview open and no preview of it yet, opens
		// the big-card preview and keeps it selected. A tap while the preview is shown, or a
		// repeat tap on the last previewed card, removes it from its slot and rebuilds the list.
		case 1:
		{
			InTrade.SelectPlayerList selectPlayerList2 = this._SelectPlayerList.Find((InTrade.SelectPlayerList row) => row._SelectPlayer && scrSquadPlayer._stPlayer.ui64PlayerID == row._PlayerList._stPlayer.ui64PlayerID);
			if (selectPlayerList2 == null) {
				return;
			}
			scrSquadPlayer._iSelectType = 0;
			scrSquadPlayer.SelectSquadPlayer(scrSquadPlayer._stPlayer.iSelectType);
			if (!this._ShowBigCard && this._preUiPlayerID != scrSquadPlayer._stPlayer.ui64PlayerID) {
				if (!this._goCardFrame.activeSelf) {
					scrSquadPlayer._iSelectType = 1;
					this._preUiPlayerID = scrSquadPlayer._stPlayer.ui64PlayerID;
					this._goCardFrame.SetActive(true);
					this._scrCardPlayerRotation.SetPlayer(scrSquadPlayer._stPlayer, "Cards/Card", false, null, null, Defines.E_LINEUP.THAT);
					this._ShowBigCard = true;
					this._scrCardPlayerRotation.MoveY(0f);
					this.StatusBarHide(false);
				}
			}
			else {
				Defines.STPlayer sTPlayer = this._listPlayer.Find((Defines.STPlayer row) => row.ui64PlayerID == scrSquadPlayer._stPlayer.ui64PlayerID);
				sTPlayer.iSelectType = 0;
				this._preUiPlayerID = 0uL;
				SquadPlayer playerList2 = selectPlayerList2._PlayerList;
				playerList2.SetPlayer(playerList2.gameObject.name, null);
				playerList2.gameObject.SetActive(false);
				selectPlayerList2.SetPlayerListState(playerList2, playerList2.gameObject.activeSelf);
				this.SetPlayerList();
			}
			break;
		}
		}
	}
	/// <summary>
	/// Shows or hides the trade panel, the card list and the rate panel together.
	/// </summary>
	public void SetTradeObjectActive(bool active) {
		this._goTrade.gameObject.SetActive(active);
		this._listView.gameObject.SetActive(active);
		this._goRate.gameObject.SetActive(active);
	}
	/// <summary>
	/// Reloads the shared team list into the adapter and hooks MemberSorts so a sort change calls
	/// SetList and reads through GetList. The closing SetItemGroupList call runs SetList(1), so the
	/// list ends in sort order 1.
	/// </summary>
	public void SetPlayerList() {
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
		base.gameObject.SetActive(true);
		this._listPlayer = SharedData.stTeamInfo.listPlayer;
		this._adapter.InitData(this._listPlayer);
		this._scrMemberSorts.SetActive();
		this._scrMemberSorts.Init(new MemberSorts.MemberSort(this.SetList), new MemberSorts.GetPlayer(this.GetList));
		this.SetList(this._scrMemberSorts._iSort);
		this._listView.SetAdapter(this._adapter);
		this._adapter.SetScrollView(this._listView);
		this.SetItemGroupList();
	}
	/// <summary>
	/// Redraws the rows without rebuilding or re-sorting them, so a slot change keeps the scroll
	/// position and order.
	/// </summary>
	public void Reload_PlayerList_WithoutSortReset() {
		this._adapter.notifyDataSetChanged(true);
	}
	/// <summary>
	/// Shows text 6006 when no card has a max cost level from 6 to 8, then redraws the list with
	/// sort 1.
	/// </summary>
	public void SetItemGroupList() {
		List<Defines.STPlayer> source = (from row in this._listPlayer
		where 6 <= row.iMaxCostLevel && 9 > row.iMaxCostLevel
		select row).ToList<Defines.STPlayer>();
		if (source.Count<Defines.STPlayer>() == 0) {
			AMiscGame.SetGameText(this._dfontNonePlayer, 6006, "", "", "", "");
		}
		this.SetList(1);
		this._bOneTouch = false;
	}
	/// <summary>
	/// Rebuilds the rows for the given sort and resets the scroll bar. Three rows or fewer means
	/// the header, footer and at most one card row; for example, one eligible card gives rows 11,
	/// 12 and 21, and gets the zero-length scroll bar.
	/// </summary>
	public void SetList(int iSort) {
		this._adapter.SetData(iSort);
		this._adapter.notifyDataSetChanged(true);
		this._goScroll.transform.localPosition = this._vecScroll;
		if (3 >= this._adapter.getCount()) {
			this._listView.SetCustomScrollBar(this._goScroll, 0f, default(Rect));
		}
		else {
			this._listView.SetCustomScrollBar(this._goScroll, 440f, new Rect(-550f, 172f, 50f, 406f));
		}
	}
	/// <summary>
	/// Adds up fund and D-point costs over the filled slots, using price row level minus 6; cards
	/// of level 6 and 8 cost rows 0 plus 2. The texts are rewritten inside the loop, so they end
	/// showing the full total. Levels outside 6 to 8 add nothing.
	/// </summary>
	private void SetPrice() {
		int iFund = 0;
		int iDPoint = 0;
		for (int i = 0; i < this._SelectPlayerList.Count<InTrade.SelectPlayerList>(); i++) {
			if (!(this._SelectPlayerList[i]._PlayerList == null)) {
				if (this._SelectPlayerList[i]._SelectPlayer) {
					switch (this._SelectPlayerList[i]._PlayerList._stPlayer.iMaxCostLevel) {
					case 6:
						iFund += SharedData.stTradeData._tradeprice[0].iPriceFund;
						AMisc.SetTextDynamic(this._dfontFP, iFund.ToString());
						iDPoint += SharedData.stTradeData._tradeprice[0].iPriceDPoint;
						AMisc.SetTextDynamic(this._dfontDP, iDPoint.ToString());
						break;
					case 7:
						iFund += SharedData.stTradeData._tradeprice[1].iPriceFund;
						AMisc.SetTextDynamic(this._dfontFP, iFund.ToString());
						iDPoint += SharedData.stTradeData._tradeprice[1].iPriceDPoint;
						AMisc.SetTextDynamic(this._dfontDP, iDPoint.ToString());
						break;
					case 8:
						iFund += SharedData.stTradeData._tradeprice[2].iPriceFund;
						AMisc.SetTextDynamic(this._dfontFP, iFund.ToString());
						iDPoint += SharedData.stTradeData._tradeprice[2].iPriceDPoint;
						AMisc.SetTextDynamic(this._dfontDP, iDPoint.ToString());
						break;
					}
				}
				else {
					AMisc.SetTextDynamic(this._dfontFP, iFund.ToString());
					AMisc.SetTextDynamic(this._dfontDP, iDPoint.ToString());
				}
			}
		}
	}
	/// <summary>
	/// Sums table rows 200 plus level and 300 plus enchant level for each selected card with a
	/// nonzero licence number. Row 100 plus the highest level is added only when exactly five such
	/// cards are counted. For example, cards of level 6 and 7 with enchant 0 add rows 206, 207 and
	/// 300 twice.
	/// </summary>
	private void SetProbability() {
		int iMaxLevel = 0;
		int iRises = 0;
		int iProbability = 0;
		List<Defines.STPlayer> list = new List<Defines.STPlayer>();
		for (int j = 0; j < this._SelectPlayerList.Count<InTrade.SelectPlayerList>(); j++) {
			if (!(this._SelectPlayerList[j]._PlayerList == null) && this._SelectPlayerList[j]._PlayerList._stPlayer != null && this._SelectPlayerList[j]._SelectPlayer) {
				if (this._SelectPlayerList[j]._PlayerList._stPlayer.iLicenseNumber != 0) {
					list.Add(this._SelectPlayerList[j]._PlayerList._stPlayer);
				}
				// Tracks the highest iMaxCostLevel among selected cards. iRises counts how often the
				// maximum rose and is not read afterwards.
				if (iMaxLevel < this._SelectPlayerList[j]._PlayerList._stPlayer.iMaxCostLevel) {
					iMaxLevel = this._SelectPlayerList[j]._PlayerList._stPlayer.iMaxCostLevel;
					iRises++;
				}
			}
		}
		// A change in the highest selected level starts the badge flash; the same level stops it.
		if (this.CheckPotential != iMaxLevel) {
			this.CheckPotential = iMaxLevel;
			this._ChangeStart = true;
		}
		else {
			this._ChangeStart = false;
		}
		this._atlas_Level.SetSprite(this._atlas_Level.atlas, this._atlas_Level.atlas.GetIndexByName(string.Format("atlas_level_{0}", iMaxLevel).ToLower()), false);
		int attribute = 100;
		attribute += iMaxLevel;
		for (int k = 0; k < list.Count<Defines.STPlayer>(); k++) {
			int basespotential = 200 + list[k].iMaxCostLevel;
			iProbability += SharedData.stTradeData._tradeprobability.Find((Defines.STTradeData.TradeProbability row) => row.iAttribute == basespotential).iProbability;
		}
		for (int l = 0; l < list.Count<Defines.STPlayer>(); l++) {
			int enchantcount = 300 + list[l].iEnchantLevel;
			iProbability += SharedData.stTradeData._tradeprobability.Find((Defines.STTradeData.TradeProbability row) => row.iAttribute == enchantcount).iProbability;
		}
		if (list.Count == 5) {
			iProbability += SharedData.stTradeData._tradeprobability.Find((Defines.STTradeData.TradeProbability row) => row.iAttribute == attribute).iProbability;
		}
		this._Probability = iProbability;
		this.SetTradeItemProbability(this._Probability, true);
	}
	/// <summary>
	/// When an item is chosen, the table row whose iAttribute equals the item's _iParam1Value gives
	/// the bonus, which is added or subtracted. The result is divided by 100 with integer division,
	/// so 7550 shows as "75%".
	/// </summary>
	private void SetTradeItemProbability(int probability, bool useitem = true) {
		if (this._scrTradeitem._stItemGroupListSelect != null) {
			int itemattribute = SharedData.stTradeData._tradeprobability.Find((Defines.STTradeData.TradeProbability row) => row.iAttribute == this._scrTradeitem._stItemGroupListSelect._iParam1Value).iAttribute;
			if (this._scrTradeitem._stItemGroupListSelect._iParam1Value == itemattribute) {
				if (useitem) {
					probability += SharedData.stTradeData._tradeprobability.Find((Defines.STTradeData.TradeProbability row) => row.iAttribute == itemattribute).iProbability;
				}
				else {
					probability -= SharedData.stTradeData._tradeprobability.Find((Defines.STTradeData.TradeProbability row) => row.iAttribute == itemattribute).iProbability;
				}
			}
		}
		probability /= 100;
		AMisc.SetTextDynamic(this._dfontProbability, probability.ToString() + "%");
	}
	/// <summary>
	/// Builds the packet from a count byte followed by each selected player ID. The count is pushed
	/// first as a placeholder and overwritten at pos once the loop knows it; for example, three
	/// selected slots give a count of 3 and three IDs. The trade button is disabled as soon as one
	/// ID is added.
	/// </summary>
	public void E_REQUEST_TRADE() {
		COut cOut = new COut(this._PlayerList.Count);
		byte b = 0;
		int pos = 0;
		cOut.Push(b, out pos);
		for (int i = 0; i < this._SelectPlayerList.Count; i++) {
			if (this._SelectPlayerList[i]._SelectPlayer) {
				cOut.AddUint64(this._SelectPlayerList[i]._PlayerList._stPlayer.ui64PlayerID);
				b += 1;
				this._btnTrade.SetCollide(false);
			}
		}
		cOut.Replace(pos, b);
		BaseScene._loginNet._kProxyCache.RequestTrade(Defines.E_SERVICE.CACHE, cOut.Length, cOut.ToArray());
	}
	/// <summary>
	/// Same layout as E_REQUEST_TRADE, but slots are picked by their active view rather than the
	/// _SelectPlayer flag. The selected inventory slot ID is sent with them, so an item must be
	/// selected.
	/// </summary>
	public void E_REQUEST_TRADE_ITEM() {
		COut cOut = new COut(16);
		Defines.STInven sTInven = this.GetSelectInven();
		byte b = 0;
		int pos = 0;
		cOut.Push(b, out pos);
		for (int i = 0; i < this._SelectPlayerList.Count; i++) {
			if (this._SelectPlayerList[i]._PlayerList.gameObject.activeSelf) {
				cOut.AddUint64(this._SelectPlayerList[i]._PlayerList._stPlayer.ui64PlayerID);
				b += 1;
				this._btnTrade.SetCollide(false);
			}
		}
		cOut.Replace(pos, b);
		BaseScene._loginNet._kProxyCache.RequestUseItem(Defines.E_SERVICE.CACHE, sTInven.sInvenSlotID, cOut.Length, cOut.ToArray());
	}
	/// <summary>
	/// Shows the resulting card in a new ShopUseItemPlayerCardGiant, replacing any earlier one. It
	/// then removes each consumed card from the shared team list and frees its slot, redrawing the
	/// list after each removal.
	/// </summary>
	public void ResponseTradeCard(Defines.STPlayer stPlayer, short sInvenSlotID = 0, short sItemCount = 0) {
		if (null != this._goItemPlayerCardGiant) {
			UnityEngine.Object.Destroy(this._goItemPlayerCardGiant);
		}
		List<Defines.STPlayer> list = new List<Defines.STPlayer>();
		list.Add(stPlayer);
		this._goItemPlayerCardGiant = (UnityEngine.Object.Instantiate(Resources.Load("Prefab/Shop/ShopUseItemPlayerCardGiant")) as GameObject);
		this._goItemPlayerCardGiant.name = "ShopUseItemPlayerCardGiant";
		T3BaseObject.SetParent(this._goItemPlayerCardGiant, base.gameObject);
		ShopUseItemPlayerCardGiant component = this._goItemPlayerCardGiant.GetComponent<ShopUseItemPlayerCardGiant>();
		component.Init(base.gameObject, list, InTrade._this);
		for (int i = 0; i < this._SelectPlayerList.Count; i++) {
			if (this._SelectPlayerList[i]._PlayerList.gameObject.activeSelf) {
				SharedData.stTeamInfo.listPlayer.Remove(this._SelectPlayerList[i]._PlayerList._stPlayer);
				this._adapter.InitData(SharedData.stTeamInfo.listPlayer);
				this.SetList(this._scrMemberSorts._iSort);
				this._SelectPlayerList[i]._PlayerList.gameObject.SetActive(false);
				this._SelectPlayerList[i]._SelectPlayer = false;
			}
		}
		// A nonzero slot ID means an item was used. Its stack takes the new count, or is removed
		// from the inventory at zero, and the item list is refreshed with no selection.
		if (sInvenSlotID != 0) {
			Defines.STInven sTInven = SharedData.listInven.Find((Defines.STInven element) => element.sInvenSlotID == sInvenSlotID);
			if (sTInven != null) {
				if (0 < sItemCount) {
					sTInven.sItemCount = sItemCount;
				}
				else {
					SharedData.listInven.Remove(sTInven);
				}
				this._scrTradeitem.SetItemGroupList();
				this._scrTradeitem.ItemGroupListSelect(null);
			}
		}
		this.SetbuttonReSet();
	}
	/// <summary>
	/// Returns the screen to its starting state: trade disabled, badge hidden, level and
	/// probability zeroed and the item panel closed. It also rebuilds the list and refreshes the
	/// status bar currencies from the team info.
	/// </summary>
	private void SetbuttonReSet() {
		this._btnTrade.SetImage("Images/New/Button/card_growth_stat_m", "Images/New/Button/card_growth_stat_m", string.Empty);
		this._btnTrade.SetCollide(false);
		this._atlas_Level.gameObject.SetActive(false);
		this.CheckPotential = 0;
		this._Probability = 0;
		this._btnBottom.iTag = 5913;
		this.SetPlayerList();
		AMisc.SetTextDynamic(this._dfontFP, "0");
		AMisc.SetTextDynamic(this._dfontDP, "0");
		AMisc.SetTextDynamic(this._dfontProbability, this._Probability.ToString() + "%");
		AMiscGame.SetGameText(this._dfontbtnItem, 6002, "", "", "", "");
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
	}
	public List<Defines.STPlayer> GetList() {
		return this._listPlayer;
	}
	/// <summary>
	/// First inventory entry of the chosen item group, or null when no item is chosen.
	/// </summary>
	public Defines.STInven GetSelectInven() {
		if (this._scrTradeitem._stItemGroupListSelect != null) {
			return this._scrTradeitem._stItemGroupListSelect._listInven[0];
		}
		return null;
	}
	/// <summary>
	/// Feeds the rows built from the team list to the shuttle list view, one recycled view per
	/// visible row.
	/// </summary>
	public class EfficedentAdapter : T3BaseShuttleAdapter {
		private List<InTrade.STTradeSelect> _listCardMenuSelect = new List<InTrade.STTradeSelect>();
		private int _iSort;
		private PlayerListSort _scrPlayerListSort;
		private List<Defines.STPlayer> _listPlayer;
		public void OnDestroy() {
			this._listCardMenuSelect.Clear();
		}
		/// <summary>
		/// Keeps a reference to the given list, resets the sort to 1 and creates the sorter only
		/// once.
		/// </summary>
		public void InitData(List<Defines.STPlayer> listPlayer) {
			this._iSort = 1;
			this._listPlayer = listPlayer;
			if (this._scrPlayerListSort == null) {
				this._scrPlayerListSort = new PlayerListSort();
			}
		}
		/// <summary>
		/// Sorts the list in place, then wraps the eligible cards between a header row and a footer
		/// row. Eligible cards have level 6 to 8 and both team format indexes at 100, which keeps
		/// them out of any formation. Seven eligible cards give rows of 3, 3 and 1, so five rows in
		/// total.
		/// </summary>
		public void SetData(int iSort) {
			this._scrPlayerListSort.Sort(ref this._listPlayer, iSort);
			this._listCardMenuSelect.Clear();
			this._listCardMenuSelect.Add(new InTrade.STTradeSelect(11, null));
			List<Defines.STPlayer> list = (from row in this._listPlayer
			where 6 <= row.iMaxCostLevel && 9 > row.iMaxCostLevel && row.iTeamFormatIdx1 == 100 && 100 == row.iTeamFormatIdx2
			select row).ToList<Defines.STPlayer>();
			int count = list.Count;
			int iNext = 0;
			while (iNext < count) {
				List<Defines.STPlayer> listRow = new List<Defines.STPlayer>();
				int iInRow = count - iNext;
				if (3 < iInRow) {
					iInRow = 3;
				}
				for (int i = 0; i < iInRow; i++) {
					listRow.Add(list[iNext++]);
				}
				this._listCardMenuSelect.Add(new InTrade.STTradeSelect(12, listRow));
			}
			this._listCardMenuSelect.Add(new InTrade.STTradeSelect(21, null));
		}
		public List<InTrade.STTradeSelect> GetData() {
			return this._listCardMenuSelect;
		}
		public override int getCount() {
			return this._listCardMenuSelect.Count;
		}
		/// <summary>
		/// Fixed shuttle settings: eight reusable row views, a seek jump of 1 and a width value of
		/// 150.
		/// </summary>
		public override int getShuttleCount() {
			return 8;
		}
		public override int getShuttleSeekJump() {
			return 1;
		}
		public override int getShuttleWidth() {
			return 150;
		}
		public override void Complete() {
			AMisc.Progress(false, true, -1);
		}
		/// <summary>
		/// Loads the row prototype on the first call and hands it back through ref, so later calls
		/// reuse it. Each instance is named with its shuttle index.
		/// </summary>
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx) {
			if (null == goProto) {
				goProto = (UnityEngine.Resources.Load("prefab/Trade/TradeMenuSelectList") as GameObject);
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(goProto) as GameObject;
			gameObject.name = "TradeMenuSelectList" + iShuttleIdx;
			return gameObject;
		}
		/// <summary>
		/// Fills the recycled view with the row at iPosition, then yields once.
		/// </summary>
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition) {
			this.SetCell(spriteParent, this._listCardMenuSelect[iPosition]);
			yield return null;
			yield break;
		}
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition) {
			yield return null;
			yield break;
		}
		/// <summary>
		/// Passes the row to the view's CardMenuSelectList, then sets the level badge sprite on
		/// each card view that holds a player.
		/// </summary>
		private void SetCell(exSpriteBase spriteCell, InTrade.STTradeSelect stData) {
			CardMenuSelectList component = spriteCell.GetComponent<CardMenuSelectList>();
			component.SetCardMenuSelect(spriteCell.name, stData);
			for (int i = 0; i < component._listSquadPlayer.Count<SquadPlayer>(); i++) {
				if (component._listSquadPlayer[i]._stPlayer != null) {
					component._listSquadPlayer[i]._atlas_Level.SetSprite(component._listSquadPlayer[i]._atlas_Level.atlas, component._listSquadPlayer[i]._atlas_Level.atlas.GetIndexByName(string.Format("atlas_level_{0}", component._listSquadPlayer[i]._stPlayer.iMaxCostLevel).ToLower()), false);
				}
			}
		}
		private void SetCellNull(exSpriteBase spriteCell) {
		}
	}
}
