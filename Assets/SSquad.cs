/*
 * Drives the squad-editing screen: it turns button touches into selections, swaps and moves, opens
 * and closes the formation, colour, strategy, item, substitution, auto-lineup and key-player
 * panels, and saves the lineup to the cache service. Selection lives in _scrSquadPlayer1 and
 * _scrSquadPlayer2. Animated actions set _bTouchLock and schedule TouchLockFalse, because
 * OnTouchUp drops all input while the lock is set. Edits call SquadChange(true) to mark the lineup
 * unsaved, so leaving or switching lineups first offers to save. Saving packs data into the shared
 * _listParam and dispatches through Request, and the Response methods write the results into
 * SharedData.stTeamInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene component for the squad screen, reachable through the static _this. Its state is split
/// between the panel flags, the two selected cards, the unsaved-change flag and the auto-lineup
/// snapshot. Every panel-opening path resets the others through the Init... and BackAction...
/// helpers.
/// </summary>
public class SSquad : GameScene {

	/// <summary>
	/// Request codes passed to Request and cast back from _iRequestState. Numbering starts at 1, so
	/// a state of 0 or any unlisted value falls into the default case, which only hides the
	/// progress indicator.
	/// </summary>
	private enum E_REQUEST_TYPE : int {
		E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR = 1,
		E_REQUEST_RELEASEPLAYER,
		E_REQUEST_TACTIC_AUTO_CHANGEOPTION,
		E_REQUEST_CONTRACT,
		E_REQUEST_FIXKEYPLAYER,
		E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR_FIXKEYPLAYER,
		E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR_FIXKEYPLAYER_OVERLAP,
	};

	/// <summary>
	/// Components wired in the scene. Apart from the null check on _scrSquadPlayerComparison in
	/// InitMenuComparison, they are used without checks, so each one must be assigned.
	/// </summary>
	public GameObject						_goSquadField;
	public SquadField						_scrSquadField;
	public SquadTeamColor					_scrSquadTeamColor;
	public SquadMenuStrategy				_scrSquadMenuStrategy;
	public SquadMenuItem					_scrSquadMenuItem;
	public SquadMenuSub						_scrSquadMenuSub;
	public SquadPlayerComparison			_scrSquadPlayerComparison;
	public SquadPopup						_scrSquadPopup;
	public SquadPopupSave					_scrSquadPopupSave;
	public SquadPopupLineup					_scrSquadPopupLineup;
	public SquadFieldAutoLineup				_scrSquadFieldAutoLineup;
	public SquadDesignation					_scrSquadDesignation;
	public CardPlayerRotation				_scrCardPlayerRotation;

	/// <summary>
	/// Open or closed flags for the side panels. Each toggle button checks its flag to choose
	/// between opening the panel and running the matching BackAction. The Init... helpers reset the
	/// flags to false.
	/// </summary>
	private bool							_bSquadTeamColor		= false;
	private bool							_bSquadMenuStrategy		= false;
	private bool							_bSquadMenuItem			= false;
	private bool							_bSquadMenuSub			= false;
	private bool							_bSquadMenuAuto			= false;
	private bool							_bSquadDesignation		= false;
	/// <summary>
	/// Public so other components can read it. It is set on the first opening of the key-player
	/// panel and reset in SquadFieldInitStart. Both that first opening and ErrorDesignation pass it
	/// to _scrSquadDesignation.Init.
	/// </summary>
	public	bool							_bSquadDesignationInit	= false;
	private bool							_bSquadPopup			= false;

	/// <summary>
	/// Maps a move-button index (0–25) to the value stored in _iType1Index when a card is moved to
	/// that cell. The same index gives the column as index % 5 and the row as index / 5. For
	/// example, index 12 gives _iType1Index 6, column 2 and row 2, and index 25 gives row 5, column
	/// 0.
	/// </summary>
	private int[] 				aiPosAbIndex = {2,0,0,0,1, 5,3,3,3,4, 8,6,6,6,7, 11,9,9,9,10, 14,12,12,12,13, 15};
	/// <summary>
	/// Makes sure the strategy panel's GameObject is activated only the first time the panel is
	/// opened.
	/// </summary>
	private bool								_bSquadMenuStrategyInit	= false;
	
	/// <summary>
	/// Assigned in Awake. RequestTeamTacticAndPositionAndTeamColor reads the field list through it.
	/// </summary>
	public static SSquad 						_this;
	public Camera 								_cameraCard;
	public Defines.E_LINEUP						_eLineUp;
	/// <summary>
	/// While true, OnTouchUp ignores every button; OnTouchDown does not check it. TouchLockFalse
	/// clears it, and so do InitSquad, the Squad selection branches, SquadFieldInitEnd,
	/// BackActionMenuAuto and BackActionDesignation.
	/// </summary>
	public  bool								_bTouchLock				= false;

	/// <summary>
	/// Looked up by the object name "Formation" on the first formation-button touch.
	/// InitMenuFormation skips its MoveOut while it is still null.
	/// </summary>
	private SquadFieldFormation					_scrSquadFieldFormation	= null;
	private bool 								_bSquadFieldFormation	= false;
	
	/// <summary>
	/// True while the lineup has unsaved edits, and only SquadChange changes it.
	/// _bSquadChangeEffect holds the highlight object attached to the save button for as long as
	/// the flag is true.
	/// </summary>
	private bool								_bSquadChange			= false;
	private GameObject							_bSquadChangeEffect		= null;

	/// <summary>
	/// Set when an item-use button is pressed so that ResponseUseItemPlayerItem24 shows a
	/// completion popup. That handler clears it after showing the popup.
	/// </summary>
	private bool								_bUsePop				= false;
	/// <summary>
	/// Set when the save prompt is confirmed. It blocks a new save prompt until one of the
	/// save-result close buttons resets it.
	/// </summary>
	private bool								_bSavePop				= false;

	/// <summary>
	/// Unregisters the card camera that Awake added to the button manager. The null check skips
	/// this when no SRoot object is found.
	/// </summary>
	public override void OnDestroy() {
		GameObject	objSRoot	= GameObject.Find("SRoot");
		if(null != objSRoot) {
			objSRoot.GetComponent<T3ButtonManager>().RemoveCamera(_cameraCard);
		}
		base.OnDestroy();
	}
	/// <summary>
	/// Publishes the instance through _this and registers _cameraCard with the SRoot button manager
	/// so touches on the card view reach this scene. Unlike OnDestroy, it assumes SRoot exists.
	/// </summary>
	public override void Awake() {
		base.Awake();

		_this = this;

		GameObject.Find("SRoot").GetComponent<T3ButtonManager>().AddCamera(_cameraCard);

	}

	/// <summary>
	/// Builds the league lineup view and locks touch. SquadFieldInitStart schedules
	/// SquadFieldInitEnd half a second later, and that method releases the lock once the field is
	/// laid out.
	/// </summary>
	public override void Start() {
		base.Start();

		SquadFieldInitStart();

		_bTouchLock	= true;

		SMainMenu._this._scrStatusBar.Down();
	}

	/// <summary>
	/// Selection state used by Squad: player 1 is the first card tapped, and player 2 is the card
	/// chosen for comparison and swapping. SelectSquadPlayer(0) clears a card's highlight; 1 marks
	/// the lone selection, 2 marks player 1 while a second card or an item target is chosen, and 3
	/// marks player 2.
	/// </summary>
	private SquadPlayer							_scrSquadPlayer1 = null;
	private SquadPlayer							_scrSquadPlayer2 = null;

	/// <summary>
	/// The confirmation popup currently shown. Each handler that creates one hides the previous
	/// popup first, and the OK and close cases hide it, null it and clear the main menu's popup
	/// reference.
	/// </summary>
	private T3Popup								_popup		= null;

	/// <summary>
	/// Player taken from the pressed card button's payload in OnTouchDown. E_REQUEST_CONTRACT,
	/// E_REQUEST_RELEASEPLAYER and ResponseContract read it, and only ResponseContract clears it.
	/// </summary>
	private Defines.STPlayer					_stSelectPlayer = null;

	/// <summary>
	/// Handles presses on the card detail's top and bottom buttons. These carry an STPlayer in
	/// button._obj, and each press opens a two-button popup.
	/// </summary>
	public override void OnTouchDown(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {

		switch(button.iTag) {
			case T3BaseButtonTAG.SQUAD_TOUCH_PLAYER_UP:
				_stSelectPlayer = (Defines.STPlayer)button._obj;

				if(null != _popup) {
					_popup.Invisible(null, string.Empty);
				}

				_popup	= T3Popup.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup");

				// Contract extension is offered only when the player holds neither of the two
				// license numbers that Replacement also tests and has 60 or fewer contract days
				// left. For example, 45 days left opens the contract popup. With 61 days, the
				// text-only popup opens, and both of its buttons just close it.
				if(100001 != _stSelectPlayer.iLicenseNumber &&
				   100002 != _stSelectPlayer.iLicenseNumber &&
				   60 >= _stSelectPlayer.GetLeftContractDays()) {

					_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 2)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 3)));
					_popup.SetButtonTag(T3BaseButtonTAG.SQUAD_POPUP_OK_CONTRACT, T3BaseButtonTAG.SQUAD_POPUP_CLOSE);
				} else {
					_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 2)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 8)));
					_popup.SetButtonTag(T3BaseButtonTAG.SQUAD_POPUP_CLOSE, T3BaseButtonTAG.SQUAD_POPUP_CLOSE);
				}
				break;
			case T3BaseButtonTAG.SQUAD_TOUCH_PLAYER_DOWN:
				_stSelectPlayer = (Defines.STPlayer)button._obj;
				if(null != _stSelectPlayer) {
					if(null != _popup) {
						_popup.Invisible(null, string.Empty);
					}

					_popup	= T3Popup.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup");

					// Release is offered only when the player is outside both lineups (index 100
					// in iTeamFormatIdx1 and iTeamFormatIdx2). This must hold both in SharedData
					// and in the copy carried by the button. A player missing from SharedData
					// never gets the release option.
					bool				bAllRest	= false;
					Defines.STPlayer	stPlayer	= SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element){
						return element.ui64PlayerID == _stSelectPlayer.ui64PlayerID;
					});
					if(null != stPlayer) {
						if(100 == stPlayer.iTeamFormatIdx1 && 100 == stPlayer.iTeamFormatIdx2 && 100 == _stSelectPlayer.iTeamFormatIdx1 && 100 == _stSelectPlayer.iTeamFormatIdx2) {
							bAllRest	= true;
						}
					}

					if(bAllRest) {
						_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 4)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 5)));
						_popup.SetButtonTag(T3BaseButtonTAG.SQUAD_POPUP_OK_RELEASEPLAYER, T3BaseButtonTAG.SQUAD_POPUP_CLOSE);
					} else {
						_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 4)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 7)));
						_popup.SetButtonTag(T3BaseButtonTAG.SQUAD_POPUP_CLOSE, T3BaseButtonTAG.SQUAD_POPUP_CLOSE);
					}
				}
				break;
		}
	}

	/// <summary>
	/// Central dispatcher for released buttons, keyed by iTag. Cases that start an animation set
	/// _bTouchLock and schedule TouchLockFalse through iTween.UpdateTime, so every touch during the
	/// animation is dropped.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
		if(false == _bTouchLock) {
			switch(button.iTag) {
				// Touching the card detail resets the member sort order, the selection and the
				// formation picker, and slides every move panel and the menu strip out.
				case T3BaseButtonTAG.SQUAD_CARD:
					_scrSquadField.InitSortList();

					InitMenuComparison();
					InitMenuFormation();

					_scrSquadField._scrSquadFieldMove.MoveOut();
					_scrSquadField._scrSquadFieldMoveSub.MoveOut();
					_scrSquadField.SquadFieldReserveMoveOut();
					_scrSquadField.SquadMenuMoveOut();

					SetBlankButton(false);
					break;
				case T3BaseButtonTAG.SQUAD_LINEUP:
					// With unsaved edits the lineup switch waits behind a popup. Its OK tag saves
					// first through E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR, and its other tag
					// switches lineups and discards the edits.
					if(true == _bSquadChange) {
						if(null != _popup) {
							_popup.Invisible(null, string.Empty);
						}
						
						_popup	= T3Popup.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup");
						_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 1)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 2)));
						_popup.SetButtonTag(T3BaseButtonTAG.SQUAD_POPUP_OK_TEAMTACTIC_POSITION_TEAMCOLOR, T3BaseButtonTAG.SQUAD_POPUP_OK_CHANGELINEUP);
					} else {
						// The auto-lineup undo runs before ChangeLineup, so indices changed by an
						// unsaved auto lineup are restored in SharedData before the other lineup
						// is loaded from it. SquadChange(false) then drops the unsaved flag and
						// the snapshot.
						UndoActionMenuAuto();
						SquadChange(false);
						ChangeLineup();
						_scrSquadTeamColor.TeamColorOut();
						InitTeamColor();

						InitMenuComparison();
						InitMenuFormation();
						InitMenuStrategy();
						InitMenuItem();
						InitMenuSub();
						InitMenuAuto();

						_scrSquadField._scrSquadFieldMove.MoveOut();
						_scrSquadField._scrSquadFieldMoveSub.MoveOut();
						_scrSquadField.SquadFieldReserveMoveOut();
						_scrSquadField.SquadMenuMoveOut();
						_scrSquadField._scrMemberSorts.MoveOut();

						_scrSquadPopupLineup.MoveIn(_eLineUp);
					}
					SetBlankButton(false);
					break;
				// OK on the unsaved-changes popup hands the save routine to the popup through
				// SetComplete, then hides the popup.
				case T3BaseButtonTAG.SQUAD_POPUP_OK_TEAMTACTIC_POSITION_TEAMCOLOR:
					if(null != _popup) {
						_popup.SetComplete(E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR);
						_popup.Invisible(null, string.Empty);
						_popup	= null;
						SMainMenu._this.ClearPopup();
					}
					break;
				// Discard-and-switch path: after dismissing the popup it runs the same steps as
				// the immediate switch in the SQUAD_LINEUP case.
				case T3BaseButtonTAG.SQUAD_POPUP_OK_CHANGELINEUP:
					if(null != _popup) {
						_popup.Invisible(null, string.Empty);
						_popup	= null;
						SMainMenu._this.ClearPopup();
					}
					UndoActionMenuAuto();
					SquadChange(false);
					ChangeLineup();
					_scrSquadTeamColor.TeamColorOut();
					InitTeamColor();
					InitMenuComparison();
					InitMenuFormation();
					InitMenuStrategy();
					InitMenuItem();
					InitMenuSub();
					InitMenuAuto();
					_scrSquadField._scrSquadFieldMove.MoveOut();
					_scrSquadField._scrSquadFieldMoveSub.MoveOut();
					_scrSquadField.SquadFieldReserveMoveOut();
					_scrSquadField.SquadMenuMoveOut();
					_scrSquadField._scrMemberSorts.MoveOut();
					_scrSquadPopupLineup.MoveIn(_eLineUp);
					break;
				// Leave without saving. SquadComplete restores any auto-lineup snapshot and
				// changes to the home scene.
				case T3BaseButtonTAG.SQUAD_POPUP_OK_CLOSE:
					SquadComplete();
					break;
				// Closes the card and sub-move panels, returns the field to the analog layout and
				// drops the selection. A half-second lock covers the animation.
				case T3BaseButtonTAG.SQUAD_MOVETOUCH:
					_scrSquadField._scrSquadFieldCard.MoveOut();
					_scrSquadField._scrSquadFieldMoveSub.MoveOut();
					_scrSquadField.MoveFieldPlayerAnalog();
					_bTouchLock	= true;
					iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));
					SetBlankButton(false);
					InitSquad();
					break;
				// The six rotation cases differ only in which card face is shown and whether the
				// contract button accepts touches. The remove button is disabled in every case.
				case T3BaseButtonTAG.SQUAD_MOVE_REAR:
					_scrSquadField._scrSquadFieldBottom._btnContract.SetCollide(true);
					_scrSquadField._scrSquadFieldBottom._btnRemove.SetCollide(false);
					_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.REAR);
					break;
				case T3BaseButtonTAG.SQUAD_MOVE_STAT:
					_scrSquadField._scrSquadFieldBottom._btnContract.SetCollide(false);
					_scrSquadField._scrSquadFieldBottom._btnRemove.SetCollide(false);
					_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.STAT);
					break;
				case T3BaseButtonTAG.SQUAD_MOVE_FRONT:
					_scrSquadField._scrSquadFieldBottom._btnContract.SetCollide(true);
					_scrSquadField._scrSquadFieldBottom._btnRemove.SetCollide(false);
					_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
					break;
				case T3BaseButtonTAG.SQUAD_CARD_TO_MOVE_STAT:
					_scrSquadField._scrSquadFieldBottom._btnContract.SetCollide(true);
					_scrSquadField._scrSquadFieldBottom._btnRemove.SetCollide(false);
					_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.STAT);
					break;				
				case T3BaseButtonTAG.SQUAD_CARD_TO_MOVE_FRONT:
					_scrSquadField._scrSquadFieldBottom._btnContract.SetCollide(false);
					_scrSquadField._scrSquadFieldBottom._btnRemove.SetCollide(false);
					_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
					break;
				case T3BaseButtonTAG.SQUAD_CARD_TO_MOVE_REAR:
					_scrSquadField._scrSquadFieldBottom._btnContract.SetCollide(true);
					_scrSquadField._scrSquadFieldBottom._btnRemove.SetCollide(false);
					_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.REAR);
					break;
				case T3BaseButtonTAG.SQUAD_SHORTCUT_ROSTER:
					SMainMenu._this.ChangeScene("SCard", false, false, null);
					break;
				// Moves the selected card to a grid cell through a move button whose payload is a
				// SquadFieldMoveBtn. The card moves only if it is placed (index not 100) and the
				// cell is real (index not -1). The cell index sets _iType2Index and its column and
				// row, and aiPosAbIndex supplies _iType1Index. If a second card is already
				// selected, the selection is simply cleared.
				case T3BaseButtonTAG.SQUAD_MOVE_PLAYER_COMPARISON:
					if(null != _scrSquadPlayer1) {
						if(null != _scrSquadPlayer2) {
							InitSquad();
						} else {
							SquadFieldMoveBtn		scrSquadFieldMovePlayerBtn	= (SquadFieldMoveBtn)button._obj;								
							if(null != scrSquadFieldMovePlayerBtn) {
								bool	bChange				= false;

								if(100 != _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx && -1 != scrSquadFieldMovePlayerBtn._iIndex) {
									bChange	= true;
									_scrSquadPlayer1._stSquadFieldPlayer._iType1Index	= aiPosAbIndex[scrSquadFieldMovePlayerBtn._iIndex];
									_scrSquadPlayer1._stSquadFieldPlayer._iType2Index	= scrSquadFieldMovePlayerBtn._iIndex;
									_scrSquadPlayer1._stSquadFieldPlayer._iType2IndexX	= _scrSquadPlayer1._stSquadFieldPlayer._iType2Index % 5;
									_scrSquadPlayer1._stSquadFieldPlayer._iType2IndexY	= _scrSquadPlayer1._stSquadFieldPlayer._iType2Index / 5;
								}

								if(bChange) {
									if(100 != _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx) {
										_scrSquadPlayer1.SetPosAB();
									}

									// The tween target is the move button's world position.
									// FieldPlayerMoveEnd runs when the card arrives and clears the
									// selection.
									Vector3		vec3	= button.gameObject.transform.position;
									
									
									_scrSquadPlayer1.SelectSquadPlayer(0);
									
									_scrSquadField._scrSquadFieldMove.MoveOut();
									_scrSquadField._scrSquadFieldMoveSub.MoveOut();
									_scrSquadField.SquadFieldReserveMoveOut();
									_scrSquadField.SetSquadFieldFormation();
									
									iTween.MoveTo(_scrSquadPlayer1.gameObject, iTween.Hash("x", vec3.x, "y", vec3.y, "easeType", iTween.EaseType.easeOutQuart, 
						                                                                   "delay", 0.1f, "time", 0.4f, 
						                                                                   "oncompletetarget", base.gameObject, "oncomplete", "FieldPlayerMoveEnd"));
									_bTouchLock	= true;
									iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));

									SetBlankButton(false);
								} else {
									InitSquad();
								}
							}
							// The lineup is marked changed and overlap settings are cleared
							// whenever a move button is used with one card selected, whether or
							// not the card actually moved.
							SquadChange(true);
							_scrSquadMenuStrategy.ClearOverlapping();
						}
					}
					_scrSquadField._scrMemberSorts.MoveOut();
					break;
				// Ignored while the key-player or strategy panel is open, because those panels
				// handle card touches themselves.
				case T3BaseButtonTAG.SQUAD_MOVE_MEMBER_LIST:
					if(_bSquadDesignation || _bSquadMenuStrategy) {
						break;
					}
				
					InitSquad();
					_scrSquadField._scrMemberSorts.MoveOut();
					_scrSquadField.MoveFieldPlayerAnalog();
					_bTouchLock	= true;
					iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));
					SMainMenu._this.SetBackAction(SquadBackAction);
					SetBlankButton(false);
					break;
				// Key-player option buttons are forwarded unchanged to the designation panel.
				case T3BaseButtonTAG.SQUAD_TATIC_OPTION_1:
				case T3BaseButtonTAG.SQUAD_TATIC_OPTION_2:
				case T3BaseButtonTAG.SQUAD_TATIC_OPTION_3:
					_scrSquadDesignation.OnTouchUp(button);
					break;
				// Card taps go to the key-player panel or the strategy panel when one is open.
				// Otherwise the item menu uses a single-card toggle in state 2 to choose the item
				// target, and the normal screen runs the Squad selection state machine.
				case T3BaseButtonTAG.SQUAD_MOVE_PLAYER:
				case T3BaseButtonTAG.SQUAD_MOVE_PLAYERRESERVE:
					if(_bSquadDesignation) {
						_scrSquadDesignation.OnTouchUp(button);
					} else if(_bSquadMenuStrategy) {
						_scrSquadMenuStrategy.OnTouchUp(button);
					} else {
						SquadPlayer		scrSquadPlayer	= (SquadPlayer)button._obj;

						if(null != scrSquadPlayer) {
							if(_bSquadMenuItem) {
								// With an item target already chosen, any tap clears it rather
								// than switching to the tapped card.
								if(null != _scrSquadPlayer1) {
									_scrSquadPlayer1.SelectSquadPlayer(0);
									_scrSquadPlayer1	= null;
								} else {
									_scrSquadPlayer1	= scrSquadPlayer;
									_scrSquadPlayer1.SelectSquadPlayer(2);
								}
							} else {
								Squad(scrSquadPlayer);
							}
						}
						_scrSquadField._scrMemberSorts.MoveOut();
						_scrSquadPopupLineup.MoveOut();
					}
					break;
					
				// Toggles the formation picker. The back action switches between
				// BackActionFormation and SquadBackAction, so the back key closes the picker
				// first.
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION:
 					if(null == _scrSquadFieldFormation) {
						_scrSquadFieldFormation	= GameObject.Find("Formation").GetComponent<SquadFieldFormation>();
					}
										
					if(false == _bSquadFieldFormation) {
						_scrSquadFieldFormation.MoveIn();
						SMainMenu._this.SetBackAction(BackActionFormation);
					} else {
						_scrSquadFieldFormation.MoveOut();
						SMainMenu._this.SetBackAction(SquadBackAction);
					}
					_bSquadFieldFormation	= !_bSquadFieldFormation;

					InitMenuComparison();

					_scrSquadField._scrSquadFieldMove.MoveOut();
					_scrSquadField._scrSquadFieldMoveSub.MoveOut();
					_scrSquadField.SquadFieldReserveMoveOut();
					_scrSquadField.MoveFieldPlayerAnalog();
					_scrSquadField._scrMemberSorts.MoveOut();
					_scrSquadPopupLineup.MoveOut();
					
					_bTouchLock	= true;
					iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));

					SetBlankButton(false);

					break;
				
				// The formation index is the tag's offset from SQUAD_BUTTON_FORMATION_532, which
				// relies on the twelve tags being consecutive values starting there. Overlap
				// settings are cleared on every formation change, and input is locked for a full
				// second.
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_532:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_343:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_3421:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_352:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_4312:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_442D:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_352W:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_4231:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_41212:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_433:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_4321:
				case T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_442:
					_scrSquadField.SetSquadFieldFormationIndex(button.iTag - T3BaseButtonTAG.SQUAD_BUTTON_FORMATION_532);
					_scrSquadMenuStrategy.ClearOverlapping();

					InitMenuFormation();
					 
					SquadChange(true);
					_bTouchLock	= true;
					iTween.UpdateTime(base.gameObject, iTween.Hash("time", 1.0f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));
					break;
				// Opening the colour panel closes the move panels and the selection, then passes
				// the current field list and colours to SetTeamColor. A second press commits the
				// colours through BackActionTeamColor.
				case T3BaseButtonTAG.SQUAD_BUTTON_TEAMCOLOR:
					if(false == _bSquadTeamColor) {
						_scrSquadTeamColor.MoveIn();
						_scrSquadField.SquadMenuMoveIn(BackActionTeamColor);
						_bSquadTeamColor	= true;

						InitSquadField();
						InitMenuComparison();

						_scrSquadTeamColor.SetTeamColor(_scrSquadField._listPlayerField, _eLineUp, _scrSquadField._iTeamColor1, _scrSquadField._iTeamColor2, 0.0f, true);

					} else {
						BackActionTeamColor();
					}
					_scrSquadField._scrMemberSorts.MoveOut();
					SetBlankButton(false);
					break;
				// Ignored while _bSquadFieldPlayerMove is set. The panel object is activated only
				// on first use, and the same button later closes the panel through
				// BackActionMenuStrategy.
				case T3BaseButtonTAG.SQUAD_BUTTON_STRATEGY:
					if(false == _scrSquadField._bSquadFieldPlayerMove) {
						if(false == _bSquadMenuStrategy) {
							_scrSquadField._scrSquadFieldCard.MoveOut();
							_scrSquadField._scrSquadFieldMoveSub.MoveOut();
							_scrSquadField.MoveFieldPlayerAnalog();
							
							if(false == _bSquadMenuStrategyInit) {
								_scrSquadMenuStrategy.gameObject.SetActive(true);
								_bSquadMenuStrategyInit = true;
							}
							
							_scrSquadMenuStrategy.MoveIn();
							_scrSquadField.SquadMenuMoveIn(BackActionMenuStrategy);
							_bSquadMenuStrategy	= true;

							InitSquadField();
							InitMenuComparison();
						} else {
							BackActionMenuStrategy();
						}
						
						_scrSquadField._scrMemberSorts.MoveOut();
						_scrSquadPopupLineup.MoveOut();
						InitMenuFormation();
						
						SetBlankButton(false);
					}
					break;
				// The attack option is the tag's offset from ..._ATTACK_NORMAL, 0–5 for the six
				// tags. The defence cases below use ..._DEFENCE_NORMAL the same way.
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_ATTACK_NORMAL:
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_ATTACK_RIGHT:
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_ATTACK_LEFT:
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_ATTACK_SHOOT:
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_ATTACK_PASS:
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_ATTACK_CROSS:
					_scrSquadMenuStrategy.ChangeAttack(button.iTag - T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_ATTACK_NORMAL, 0.1f);
					SquadChange(true);
					_bTouchLock	= true;
					iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));
					break;
				
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_DEFENCE_NORMAL:
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_DEFENCE_PLUS:
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_DEFENCE_MINUS:
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_DEFENCE_LEFT:
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_DEFENCE_RIGHT:
				case T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_DEFENCE_OFFSIDE_TRAP:
					_scrSquadMenuStrategy.ChangeDefence(button.iTag - T3BaseButtonTAG.SQUAD_BUTTON_STRAETEGY_DEFENCE_NORMAL, 0.1f);
					SquadChange(true);
					_bTouchLock	= true;
					iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));
					break;
				// Same toggle pattern as the strategy button. The item menu uses _scrSquadPlayer1
				// as its single-card target, so opening it first clears any selection through
				// InitMenuComparison.
				case T3BaseButtonTAG.SQUAD_BUTTON_ITEM:
					if(false == _scrSquadField._bSquadFieldPlayerMove) {
						if(false == _bSquadMenuItem) {
							_scrSquadField._scrSquadFieldCard.MoveOut();
							_scrSquadField._scrSquadFieldMoveSub.MoveOut();
							_scrSquadField.MoveFieldPlayerAnalog();
							_scrSquadField.SquadMenuMoveIn(BackActionMenuItem);
							
							_scrSquadMenuItem.MoveIn();

							_bSquadMenuItem	= true;
							
							InitSquadField();
							InitMenuComparison();
						} else {
							BackActionMenuItem();
						}
						_scrSquadPopupLineup.MoveOut();

						SetBlankButton(false);
					}
					break;
				// The use type (0, 1 or 2) is the tag's offset from ..._USE_ABMAX and selects
				// single card, all field players or all reserves in RequestUseItemPlayerItem. The
				// item group selected in the item menu supplies the item kind and the inventory
				// slots.
				case T3BaseButtonTAG.SQUAD_BUTTON_ITEM_USE_ABMAX:
				case T3BaseButtonTAG.SQUAD_BUTTON_ITEM_USE_FULLFITNESS:
				case T3BaseButtonTAG.SQUAD_BUTTON_ITEM_USE_OUTEND:
					_bUsePop	= true;
					RequestUseItemPlayerItem(button.iTag - T3BaseButtonTAG.SQUAD_BUTTON_ITEM_USE_ABMAX, _scrSquadMenuItem._stItemGroupListSelect._iItemType, _scrSquadMenuItem._stItemGroupListSelect);
					break;
					
				// Both substitution rows are filled from the current lineup's two auto-change sets
				// before the panel opens. The two team-colour labels are moved to z 270 at the
				// same time.
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION:
					if(false == _scrSquadField._bSquadFieldPlayerMove) {
						if(false == _bSquadMenuSub) {
							_scrSquadMenuSub.gameObject.SetActive(true);

							if(Defines.E_LINEUP.LEAGUE == _eLineUp) {
								_scrSquadMenuSub._scrSquadMenuSub1.InitSquadMenuSubItem(1, SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0]);
								_scrSquadMenuSub._scrSquadMenuSub2.InitSquadMenuSubItem(2, SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1]);
							} else {
								_scrSquadMenuSub._scrSquadMenuSub1.InitSquadMenuSubItem(1, SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[0]);
								_scrSquadMenuSub._scrSquadMenuSub2.InitSquadMenuSubItem(2, SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[1]);
							}

							_scrSquadField._scrSquadFieldCard.MoveOut();
							_scrSquadField._scrSquadFieldMoveSub.MoveOut();
							_scrSquadField.MoveFieldPlayerAnalog();
							_scrSquadField.SquadMenuMoveIn(BackActionMenuSub);

							_scrSquadTeamColor._dfontTeamColor1.transform.localPosition	= new Vector3(_scrSquadTeamColor._dfontTeamColor1.transform.localPosition.x, _scrSquadTeamColor._dfontTeamColor1.transform.localPosition.y, 270.0f);
							_scrSquadTeamColor._dfontTeamColor2.transform.localPosition	= new Vector3(_scrSquadTeamColor._dfontTeamColor2.transform.localPosition.x, _scrSquadTeamColor._dfontTeamColor2.transform.localPosition.y, 270.0f);
							_scrSquadMenuSub.MoveIn();
							_bSquadMenuSub	= true;
							
							InitSquadField();
							InitMenuComparison();
						} else {
							BackActionMenuSub();
						}
						_scrSquadField._scrMemberSorts.MoveOut();
						_scrSquadPopupLineup.MoveOut();
						SetBlankButton(false);
					}
					break;
				// Each option row encodes its choice as the tag's offset from the row's first tag.
				// The row itself comes from button._obj, so one set of tags serves both
				// substitution rows.
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_TIME_1:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_TIME_2:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_TIME_3:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_TIME_4:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_TIME_5:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_TIME_6:
					SquadMenuSubItem	scrSubItemTime	= (SquadMenuSubItem)button._obj;
					scrSubItemTime.SetTimeIndex(button.iTag - T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_TIME_1);
					SquadChange(true);
					break;
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_HEALTH_1:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_HEALTH_2:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_HEALTH_3:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_HEALTH_4:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_HEALTH_5:
					SquadMenuSubItem	scrSubItemHealth = (SquadMenuSubItem)button._obj;
					scrSubItemHealth.SetHealthIndex(button.iTag - T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_HEALTH_1);
					SquadChange(true);
					break;
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POS_1:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POS_2:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POS_3:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POS_4:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POS_5:
					SquadMenuSubItem	scrSubItemPos = (SquadMenuSubItem)button._obj;
					scrSubItemPos.SetPosIndex(button.iTag - T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POS_1);
					SquadChange(true);
					break;
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POSAB_1:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POSAB_2:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POSAB_3:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POSAB_4:
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POSAB_5:
					SquadMenuSubItem	scrSubItemPosAb = (SquadMenuSubItem)button._obj;
					scrSubItemPosAb.SetPosABIndex(button.iTag - T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_POSAB_1);
					SquadChange(true);
					break;
				// Toggles whether this substitution row is used.
				case T3BaseButtonTAG.SQUAD_BUTTON_SUBOPTION_NON:
					SquadMenuSubItem	scrSubItemUse = (SquadMenuSubItem)button._obj;
					scrSubItemUse.SetUse();
					SquadChange(true);
					break;
					
				// InitSquadField(false) skips the analog layout and its timed lock, because
				// OpenMenuAuto sets a lock that BackActionMenuAuto releases at the end of the
				// chained animation. A second press runs BackActionMenuAuto directly. The lineup
				// is marked changed in both cases.
				case T3BaseButtonTAG.SQUAD_BUTTON_AUTO:
					if(false == _scrSquadField._bSquadFieldPlayerMove) {
						if(false == _bSquadMenuAuto) {
							_scrSquadField.SquadMenuMoveIn(BackActionMenuAuto);
							
							_bSquadMenuAuto	= true;
							
							InitSquadField(false);
							InitMenuComparison();
							
							OpenMenuAuto();
						} else {
							BackActionMenuAuto();
						}
						_scrSquadField._scrMemberSorts.MoveOut();
						_scrSquadPopupLineup.MoveOut();
						SetBlankButton(false);
						SquadChange(true);
						InitTeamColor();
					}
					break;
				// If a popup is already shown, the save prompt becomes that popup's completion.
				// Otherwise the prompt opens unless a save is already in progress (_bSavePop).
				case T3BaseButtonTAG.SQUAD_BUTTON_SAVE:
					if(null != _popup) {
						_popup.SetComplete(SQUAD_SAVE);
						_popup.Invisible(null, string.Empty);
						_popup	= null;
						SMainMenu._this.ClearPopup();
					} else {
						if(false == _bSavePop) {
							SQUAD_SAVE();
						}
					}
					break;
				case T3BaseButtonTAG.SQUAD_TEAM_BUTTON_OK:
				case T3BaseButtonTAG.SQUAD_TEAM_BUTTON_CANCEL:
					// SquadPopup.MoveOutTweenEnd releases the lock once the popup has slid out.
					_bTouchLock	= true;
					PopupOff();
					_scrSquadField._scrMemberSorts.MoveOut();
					break;
				// Closing the save-result popup re-enables the save prompt and restores the
				// default back action.
				case T3BaseButtonTAG.SQUAD_TEAM_BUTTON_CLOSE_RETRY:
				case T3BaseButtonTAG.SQUAD_TEAM_BUTTON_CLOSE_OK:
					_bSavePop	= false;

					PopupSaveOff();
					_scrSquadField._scrMemberSorts.MoveOut();
					SMainMenu._this.SetBackAction(SquadBackAction);
					break;
				case T3BaseButtonTAG.SQUAD_POPUP_OK:
					if(null != _popup) {
						_popup.Invisible(null, string.Empty);
						_popup	= null;
						SMainMenu._this.ClearPopup();
					}
					break;
				// Confirming the save prompt sets _bSavePop and hands the save routine to the
				// popup. The flag stays set until the save-result popup is closed.
				case T3BaseButtonTAG.SQUAD_POPUP_OK_RETRY:
					if(null != _popup) {
						_bSavePop	= true;

						_popup.SetComplete(E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR);
						_popup.Invisible(null, string.Empty);
						_popup	= null;
						SMainMenu._this.ClearPopup();
					}
					break;
				case T3BaseButtonTAG.SQUAD_POPUP_CLOSE:
					if(null != _popup) {
						_popup.Invisible(null, string.Empty);
						_popup	= null;
						SMainMenu._this.ClearPopup();
					}
					break;
				// Confirms the contract extension opened from OnTouchDown. The request reads
				// _stSelectPlayer.
				case T3BaseButtonTAG.SQUAD_POPUP_OK_CONTRACT:
					if(null != _popup) {
						_popup.SetComplete(E_REQUEST_CONTRACT);
						_popup.Invisible(null, string.Empty);
						_popup	= null;
						SMainMenu._this.ClearPopup();
					}
					break;
				// Confirms the release offered in OnTouchDown for a player outside both lineups.
				case T3BaseButtonTAG.SQUAD_POPUP_OK_RELEASEPLAYER:
					if(null != _popup) {
						_popup.SetComplete(E_REQUEST_RELEASEPLAYER);
						_popup.Invisible(null, string.Empty);
						_popup	= null;
						SMainMenu._this.ClearPopup();
					}
					break;


				// Opens the key-player panel, running Init only on the first opening. The list,
				// reserve, field and colour panels then slide aside while the designation panel
				// slides to x 235. BackActionDesignation tweens each object back to its resting
				// coordinate.
				case T3BaseButtonTAG.SQUAD_DESIGNATION:
					if(!_scrSquadField._bSquadFieldPlayerMove) {
						if(!_bSquadDesignation) {
							if(!_bSquadDesignationInit) {
								_bSquadDesignationInit	= true;
								_scrSquadDesignation.Init(_bSquadDesignationInit);
							}
							
							_bSquadDesignation	= true;
							
							_scrSquadField._scrSquadFieldCard.MoveOut();
							_scrSquadField._scrSquadFieldMoveSub.MoveOut();
							_scrSquadField.MoveFieldPlayerAnalog();
							_scrSquadField.SquadMenuMoveIn(BackActionDesignation);
							_scrSquadField._scrMemberSorts.MoveOut();
							_scrSquadPopupLineup.MoveOut();
							
							InitMenuFormation();

							InitSquadField();
							InitMenuComparison();
							
							iTween.MoveTo(_scrSquadField._goListSort, iTween.Hash("x", -800.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
							iTween.MoveTo(_scrSquadField._goSquadReserve, iTween.Hash("x", -800.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
							iTween.MoveTo(_scrSquadField._goSquadField, iTween.Hash("x", -155.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
							iTween.MoveTo(_scrSquadTeamColor.gameObject, iTween.Hash("y", 800.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
							iTween.MoveTo(_scrSquadDesignation.gameObject, iTween.Hash("x", 235.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
							
							_scrSquadDesignation.SetEnable();
							
							SetBlankButton(false);
						} else {
							BackActionDesignation();
						}
					}
					break;
					
			} 
		}
	}

	/// <summary>
	/// Returns true for the two license numbers that the screen treats specially. Such players
	/// cannot receive items, are not offered a contract extension, and are released after a save
	/// when they sit outside both lineups.
	/// </summary>
	bool Replacement(int iLicenseNumber) {
		if((Int32)100001 == iLicenseNumber ||
		   (Int32)100002 == iLicenseNumber) {
			return true;
		}
		
		return			false;
	}
	
	/// <summary>
	/// Activates the notice popup on first use and slides it in. It remembers the current back
	/// action so PopupOff can restore it, then routes the back key to PopupOff.
	/// </summary>
	private void PopupOn(string strTitle, string strDescription) {
		if(false == _bSquadPopup) {
			_bSquadPopup = true;
			_scrSquadPopup.gameObject.SetActive(true);
		}
		
		_scrSquadPopup.MoveIn(strTitle, strDescription);
		
		_prevBackAction = SMainMenu._this.GetBackAction();
		SMainMenu._this.SetBackAction(PopupOff);
	}
	
	/// <summary>
	/// Holds the back action that was active before PopupOn or PopupSaveOn; both share it. The Off
	/// methods restore it and reset it to null.
	/// </summary>
	private SMainMenu.BackAction				_prevBackAction	= null;
	/// <summary>
	/// Slides the notice popup out and hands the back key back to the action saved by PopupOn.
	/// </summary>
	private bool PopupOff() {
		_scrSquadPopup.MoveOut();
		SMainMenu._this.SetBackAction(_prevBackAction);
		_prevBackAction	= null;
		return false;
	}

	/// <summary>
	/// Shows the save summary with the four ability totals computed in
	/// ResponseTeamTacticAndPositionAndTeamColor, the strategy names, the colour names and both
	/// substitution-row flags. The back key closes it through PopupSaveOff.
	/// </summary>
	private void PopupSaveOn(string strTitle, string strDescrition, float fScorePrev, float fScoreNext, float fScorePrevPlus, float fScoreNextPlus,
	                         string strStrategyAttack, string strStrategyDefence, string strTeamColor1, string strTeamColor2, bool bSub1, bool bSub2) {
		_scrSquadPopupSave.gameObject.SetActive(true);
		_scrSquadPopupSave.MoveIn(_eLineUp, strTitle, strDescrition, fScorePrev, fScoreNext, fScorePrevPlus, fScoreNextPlus, strStrategyAttack, strStrategyDefence, strTeamColor1, strTeamColor2, bSub1, bSub2);
		_prevBackAction = SMainMenu._this.GetBackAction();
		SMainMenu._this.SetBackAction(PopupSaveOff);
	}
	
	/// <summary>
	/// Deactivates the save summary, calls its MoveOut and restores the back action saved by
	/// PopupSaveOn.
	/// </summary>
	private bool PopupSaveOff() {
		_scrSquadPopupSave.gameObject.SetActive(false);
		_scrSquadPopupSave.MoveOut();
		SMainMenu._this.SetBackAction(_prevBackAction);
		_prevBackAction	= null;
		return false;
	}
	
	private void MenuTweenEnd() {
	}
	
	/// <summary>
	/// Only a true argument has an effect: it sets both blank buttons to the league or free image
	/// for the current lineup. Calls with false leave the buttons as they are.
	/// </summary>
	private void SetBlankButton(bool bEnable) {
		if(bEnable) {
			if(Defines.E_LINEUP.LEAGUE == _eLineUp) {
				_scrSquadField._btnBlank1.SetImage("squad_clear_l", "squad_clear_l");
				_scrSquadField._btnBlank2.SetImage("squad_clear_l", "squad_clear_l");
			} else {
				_scrSquadField._btnBlank1.SetImage("squad_clear_f", "squad_clear_f");
				_scrSquadField._btnBlank2.SetImage("squad_clear_f", "squad_clear_f");
			}
		} else {
		}
	}

	/// <summary>
	/// Selection state machine for card taps outside the side panels. With no selection, the tap
	/// becomes player 1 and the move panels open. Tapping player 1 again opens its card detail, or
	/// drops player 2 if one is set. A different card with only player 1 set becomes player 2 and
	/// opens the comparison. Tapping player 2 again attempts the swap. Any other card replaces
	/// player 1 and clears player 2.
	/// </summary>
	private void Squad(SquadPlayer scrSquadPlayer) {
		if(null == _scrSquadPlayer1) {
			_scrSquadPlayer1	= scrSquadPlayer;
			_scrSquadPlayer1.SelectSquadPlayer(1);
			
			InitMenuFormation();
			InitMenuStrategy();

			_scrSquadPlayerComparison.MoveOut();
			_scrSquadField._scrSquadFieldMove.MoveIn(_scrSquadPlayer1._stSquadFieldPlayer, _scrSquadField._listPlayerField);
			_scrSquadField._scrSquadFieldMoveSub.MoveIn(_scrSquadPlayer1._stSquadFieldPlayer, _scrSquadField._listPlayerField);
			_scrSquadField.SquadFieldReserveMoveIn(_scrSquadPlayer1._stSquadFieldPlayer);
			_scrSquadField.MoveFieldPlayerDigital();
			
			_bTouchLock	= false;
			
			SetBlankButton(true);
		} else if(_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.ui64PlayerID == scrSquadPlayer._stSquadFieldPlayer._stPlayer.ui64PlayerID) {
			if(null == _scrSquadPlayer2) {
				_scrSquadField._scrSquadFieldCard.Init();

				_scrSquadField.InitCircleCard();
				
				_scrCardPlayerRotation.Init();
				// Placed players are drawn with the next team-colour effects and the field's
				// colours. A player outside the lineup (index 100) gets no effects and colours 0.
				if(100 != _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx) {
					_scrCardPlayerRotation.SetPlayer(_scrSquadPlayer1._stSquadFieldPlayer._stPlayer, "FieldCard/Card", true, _scrSquadTeamColor._dicEffectNext, _scrSquadField._circleCard, _scrSquadField._iTeamColor1, _scrSquadField._iTeamColor2);

				} else {
					_scrCardPlayerRotation.SetPlayer(_scrSquadPlayer1._stSquadFieldPlayer._stPlayer, "FieldCard/Card", true, null, _scrSquadField._circleCard, 0, 0);
				}
				
				_scrSquadField._scrSquadFieldBottom.SetPlayer(_scrSquadPlayer1._stSquadFieldPlayer._stPlayer);
				_scrSquadField._scrSquadFieldCard.MoveIn();
				_scrSquadField._scrSquadFieldBottom._btnContract.SetCollide(false);
				_scrSquadField._scrSquadFieldBottom._btnRemove.SetCollide(false);
				
				_scrSquadPlayer1.SelectSquadPlayer(0);
				_scrSquadPlayer1	= null;
				
				_scrSquadPlayerComparison.MoveOut();
				_scrSquadField._scrSquadFieldMove.MoveOut();
				_scrSquadField._scrSquadFieldMoveSub.MoveOut();
				_scrSquadField.SquadFieldReserveMoveOut();
				
				_bTouchLock	= false;
				
				// From here the back key closes the card detail through BackActionSquadCard.
				SMainMenu._this.SetBackAction(BackActionSquadCard);
			} else {
				_scrSquadPlayer2.SelectSquadPlayer(0);
				_scrSquadPlayer2	= null;
				
				_scrSquadPlayer1	= scrSquadPlayer;
				_scrSquadPlayer1.SelectSquadPlayer(1);
	
				InitMenuFormation();
				InitMenuStrategy();
				
				_scrSquadPlayerComparison.MoveOut();
				_scrSquadField._scrSquadFieldMove.MoveIn(_scrSquadPlayer1._stSquadFieldPlayer, _scrSquadField._listPlayerField);
				_scrSquadField._scrSquadFieldMoveSub.MoveIn(_scrSquadPlayer1._stSquadFieldPlayer, _scrSquadField._listPlayerField);
				_scrSquadField.SquadFieldReserveMoveIn(_scrSquadPlayer1._stSquadFieldPlayer);
				_scrSquadField.MoveFieldPlayerDigital();
				
				_bTouchLock	= false;
			}
		} else if(null == _scrSquadPlayer2) {
			_scrSquadPlayer1.SelectSquadPlayer(2);
			
			_scrSquadPlayer2	= scrSquadPlayer;
			_scrSquadPlayer2.SelectSquadPlayer(3);
			
			_scrSquadPlayerComparison.MoveIn(_scrSquadPlayer1, _scrSquadPlayer2);
			SMainMenu._this.SetBackAction(BackActionComparison);

			
			_bTouchLock	= false;

		} else if(_scrSquadPlayer2._stSquadFieldPlayer._stPlayer.ui64PlayerID == scrSquadPlayer._stSquadFieldPlayer._stPlayer.ui64PlayerID) {
		
			// bDuplicate starts true and is cleared in the allowed cases. These are two cards with
			// the same origin ID, both cards placed, both cards outside, or a placed card traded
			// for an outside card whose origin ID no field-list entry already has. A swap that
			// stays flagged shows the SSQUAD 11/12 popup and clears the selection.
			bool		bDuplicate	= true;
			if(_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.iOriginID == _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.iOriginID) {
				bDuplicate	= false;

			} else if(100 != _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx &&
			          100 == _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx) {

				SquadField.STSquadFieldPlayer stSquadPlayer = _scrSquadField._listPlayerField.Find(delegate(SquadField.STSquadFieldPlayer element) {
					return element._stPlayer.iOriginID == _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.iOriginID;
				});

				if(null == stSquadPlayer) {
					bDuplicate = false;
				}
			} else if(100 == _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx &&
			          100 != _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx) {
				
				SquadField.STSquadFieldPlayer stSquadPlayer = _scrSquadField._listPlayerField.Find(delegate(SquadField.STSquadFieldPlayer element) {
					return element._stPlayer.iOriginID == _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.iOriginID;
				});
				
				if(null == stSquadPlayer) {
					bDuplicate = false;
				}
			} else {
				bDuplicate	= false;
			}
			
			if(false == bDuplicate) {
				// The cap check applies only to the league lineup, and only when one card is
				// placed and the other is outside. It sums iCostLevel over the first 18 field-list
				// entries and adds the incoming cost minus the outgoing cost. For example, a sum
				// of 180 with outgoing cost 10 and incoming 14 gives 184. That fails against a cap
				// of 182 and passes against a cap of 184.
				bool		bSalaryCapOver	= true;
				
				if(Defines.E_LINEUP.FREE == _eLineUp) {
					bSalaryCapOver	= false;
				} else if(100 != _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx &&
				          100 != _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx) {
					bSalaryCapOver	= false;
				} else if(100 == _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx &&
				          100 == _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx) {
					bSalaryCapOver	= false;
				} else {
					int		iCostTotal	= 0;
					for(int i = 0; 18 > i; i++) {
						iCostTotal	+= _scrSquadField._listPlayerField[i]._stPlayer.iCostLevel;
					}
					if(100 == _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx) {
						iCostTotal	+= (_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.iCostLevel - _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.iCostLevel);
					} else {
						iCostTotal	+= (_scrSquadPlayer2._stSquadFieldPlayer._stPlayer.iCostLevel - _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.iCostLevel);
					}
					
					if(SharedData.stTeamInfo.iSalaryCap >= iCostTotal) {
						bSalaryCapOver	= false;
					}
				}


				if(false == bSalaryCapOver) {

				
					// bGoalKeeper true blocks the swap. It passes when neither card or both cards
					// have GK as their best position. If a GK in a reserve slot (11–17) is
					// involved, the swap passes when at least two entries with index 11 or more
					// are GKs. If a GK outside the lineup is involved, it passes when at most five
					// such entries are GKs. A GK in a field slot traded for a non-GK stays
					// blocked.
					bool	bGoalKeeper	= true;
					if(Defines.E_PLAYER_POS_AB.GK != _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.eBestPosAbType &&
					   Defines.E_PLAYER_POS_AB.GK != _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.eBestPosAbType) {
						bGoalKeeper	= false;
					} else if(Defines.E_PLAYER_POS_AB.GK == _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.eBestPosAbType &&
					          Defines.E_PLAYER_POS_AB.GK == _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.eBestPosAbType) {
						bGoalKeeper	= false;
					} else if((11 <= _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx && 18 > _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx &&
					           Defines.E_PLAYER_POS_AB.GK == _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.eBestPosAbType) ||
					          (11 <= _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx && 18 > _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx &&
					           Defines.E_PLAYER_POS_AB.GK == _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.eBestPosAbType)) {
						
						List<SquadField.STSquadFieldPlayer> listPlayerGK	= _scrSquadField._listPlayerField.Where(row =>
						                                                                                            11 <= row._iTeamFormatIdx && (Defines.E_PLAYER_POS_AB.GK == row._stPlayer.eBestPosAbType)
						                                                                                            ).ToList();
						if(2 <= listPlayerGK.Count) {
							bGoalKeeper	= false;
						}
					} else if((100 == _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx && Defines.E_PLAYER_POS_AB.GK == _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.eBestPosAbType) ||
					          (100 == _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx && Defines.E_PLAYER_POS_AB.GK == _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.eBestPosAbType)) {
						
						List<SquadField.STSquadFieldPlayer> listPlayerGK	= _scrSquadField._listPlayerField.Where(row =>
						                                                                                             11 <= row._iTeamFormatIdx && (Defines.E_PLAYER_POS_AB.GK == row._stPlayer.eBestPosAbType)
						                                                                                             ).ToList();
						if(5 >= listPlayerGK.Count) {
							bGoalKeeper	= false;
						}
					}
					
					if(false == bGoalKeeper) {

						// 지명자 체크
						if(11 > _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx && 11 <= _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx) {
							// 지명자 중 후보 선수가 오면 지명 초기화
							for(int i = 0; i < _scrSquadDesignation._listSquadDesignation.Count; i++) {
								// Key-player slots are matched by player ID, and only the card
								// leaving the field slots is cleared from them.
								if(null != _scrSquadDesignation._listSquadDesignation[i]._stPlayer) {
									if(_scrSquadDesignation._listSquadDesignation[i]._stPlayer.ui64PlayerID == _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.ui64PlayerID) {
										_scrSquadDesignation._listSquadDesignation[i].SetPlayer(string.Empty, null);
										_scrSquadDesignation._listSquadDesignation[i].SetButton(T3BaseButtonTAG.SQUAD_TATIC_OPTION_1);
									}
								}
							}
						} else if(11 > _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx && 11 <= _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx) {
							// 지명자 중 후보 선수가 오면 지명 초기화
							for(int i = 0; i < _scrSquadDesignation._listSquadDesignation.Count; i++) {
								if(null != _scrSquadDesignation._listSquadDesignation[i]._stPlayer) {
									if(_scrSquadDesignation._listSquadDesignation[i]._stPlayer.ui64PlayerID == _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.ui64PlayerID) {
										_scrSquadDesignation._listSquadDesignation[i].SetPlayer(string.Empty, null);
										_scrSquadDesignation._listSquadDesignation[i].SetButton(T3BaseButtonTAG.SQUAD_TATIC_OPTION_1);
									}
								}
							}
						}
					
	
					
						// The two field entries exchange their STPlayer references. Each slot
						// keeps its format index and grid position while the player it shows
						// changes, and SetSquadPlayer redraws both cards.
						Defines.STPlayer	stPlayer	= _scrSquadPlayer1._stSquadFieldPlayer._stPlayer;
					
						_scrSquadPlayer1._stSquadFieldPlayer._stPlayer	= _scrSquadPlayer2._stSquadFieldPlayer._stPlayer;
						_scrSquadPlayer2._stSquadFieldPlayer._stPlayer	= stPlayer;
					
					
						_scrSquadPlayer1.SetSquadPlayer(string.Empty, _scrSquadPlayer1._stSquadFieldPlayer, _eLineUp);
						_scrSquadPlayer2.SetSquadPlayer(string.Empty, _scrSquadPlayer2._stSquadFieldPlayer, _eLineUp);
					
						// Each card is snapped to the other's position and tweened back to its
						// own, so the players appear to slide past each other. FieldPlayerEnd runs
						// when the second tween completes. Touch and list scrolling stay locked
						// until TouchLockFalse runs 0.3 s later.
						Vector3			vec3Pos1		= _scrSquadPlayer1.gameObject.transform.position;
						Vector3			vec3Pos2		= _scrSquadPlayer2.gameObject.transform.position;
					
						_scrSquadPlayer1.gameObject.transform.position	= vec3Pos2;
						_scrSquadPlayer2.gameObject.transform.position	= vec3Pos1;
					
						iTween.MoveTo(_scrSquadPlayer1.gameObject, iTween.Hash("x", vec3Pos1.x, "y", vec3Pos1.y, "z", vec3Pos1.z, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.05f, "time", 0.2f));
						iTween.MoveTo(_scrSquadPlayer2.gameObject, iTween.Hash("x", vec3Pos2.x, "y", vec3Pos2.y, "z", vec3Pos2.z, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.05f, "time", 0.2f,
						                                                       "oncompletetarget", base.gameObject, "oncomplete", "FieldPlayerEnd"));
						_bTouchLock	= true;
						_scrSquadField._listView._bScrollLock	= true;
						iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.3f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));

						_scrSquadPlayerComparison.MoveOut();
						_scrSquadField._scrSquadFieldMove.MoveOut();
						_scrSquadField._scrSquadFieldMoveSub.MoveOut();
						_scrSquadField.SquadFieldReserveMoveOut();

						// When the swap crosses the lineup boundary, the field level is recomputed
						// and both team colours are reset to 0, as ActionMenuAuto does.
						if(100 == _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx || 100 == _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx) {
							_scrSquadField.SetSquadFieldLevel();
							_scrSquadField._iTeamColor1		= 0;
							_scrSquadField._iTeamColor2		= 0;
							_scrSquadTeamColor.InitTeamColor(0, 0, false);
						}

						SquadChange(true);

						SMainMenu._this.SetBackAction(SquadBackAction);
					
						SetBlankButton(false);
					} else {
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 7)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 8)));
						InitSquad();
					}
				} else {
					PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 9)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 10)));
					InitSquad();
				}
			} else {
				PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 11)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 12)));
				InitSquad();
				
			}
		} else {
			// A third, different card restarts the selection with itself as player 1 and no
			// comparison.
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1	= scrSquadPlayer;
			_scrSquadPlayer1.SelectSquadPlayer(1);

			_scrSquadPlayer2.SelectSquadPlayer(0);
			_scrSquadPlayer2	= null;
			
			_scrSquadPlayerComparison.MoveOut();
			_scrSquadField._scrSquadFieldMove.MoveIn(_scrSquadPlayer1._stSquadFieldPlayer, _scrSquadField._listPlayerField);
			_scrSquadField._scrSquadFieldMoveSub.MoveIn(_scrSquadPlayer1._stSquadFieldPlayer, _scrSquadField._listPlayerField);
			_scrSquadField.SquadFieldReserveMoveIn(_scrSquadPlayer1._stSquadFieldPlayer);

			_bTouchLock	= false;
		}
	}

	/// <summary>
	/// Clears both selections, closes the comparison and move panels, then unlocks touch
	/// immediately.
	/// </summary>
	private void InitSquad() {
		if(null != _scrSquadPlayer1) {
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1	= null;
		}
		
		if(null != _scrSquadPlayer2) {
			_scrSquadPlayer2.SelectSquadPlayer(0);
			_scrSquadPlayer2	= null;
		}
		
		_scrSquadPlayerComparison.MoveOut();
		
		_scrSquadField._scrSquadFieldMove.MoveOut();
		_scrSquadField._scrSquadFieldMoveSub.MoveOut();
		_scrSquadField.SquadFieldReserveMoveOut();
		
		_bTouchLock	= false;
	}
	
	/// <summary>
	/// Back key during a comparison clears the selection and returns to the analog layout under a
	/// half-second lock.
	/// </summary>
	private bool BackActionComparison() {
		InitSquad();

		_scrSquadField._scrMemberSorts.MoveOut();
		_scrSquadField.MoveFieldPlayerAnalog();
		_bTouchLock	= true;
		iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));

		SMainMenu._this.SetBackAction(SquadBackAction);
		return false;
	}

	/// <summary>
	/// Back key while the formation picker is open closes it, any selection and the move panels,
	/// then restores the default back action.
	/// </summary>
	private bool BackActionFormation() {
		InitMenuFormation();

		InitMenuComparison();

		_scrSquadField._scrSquadFieldMove.MoveOut();
		_scrSquadField._scrSquadFieldMoveSub.MoveOut();
		_scrSquadField.SquadFieldReserveMoveOut();
		_scrSquadField.MoveFieldPlayerAnalog();
		_scrSquadField._scrMemberSorts.MoveOut();
		
		SMainMenu._this.SetBackAction(SquadBackAction);
		
		return false;
	}

	/// <summary>
	/// Commits the colours chosen in the colour panel to the field before closing the panel, then
	/// applies their effects with SetEffect.
	/// </summary>
	private bool BackActionTeamColor() {

		_scrSquadField._iTeamColor1 = _scrSquadTeamColor._iTeamColor1;
		_scrSquadField._iTeamColor2 = _scrSquadTeamColor._iTeamColor2;

		_scrSquadTeamColor.SetEffect();

		_scrSquadField.SquadMenuMoveOut();
		
		InitTeamColor();
		
		InitSquadField();
		InitMenuComparison();

		SMainMenu._this.SetBackAction(SquadBackAction);
		return false;
	}

	/// <summary>
	/// Slides the colour panel out and clears its flag without copying the chosen colours to the
	/// field.
	/// </summary>
	private void InitTeamColor() {
		_scrSquadTeamColor.MoveOut();
		_bSquadTeamColor	= false;
	}

	/// <summary>
	/// The strategy, item and substitution back actions share one pattern. Each closes the menu
	/// strip, resets its panel and flag, restores the analog layout with its half-second lock,
	/// clears the selection and returns the back key to SquadBackAction.
	/// </summary>
	private bool BackActionMenuStrategy() {
		_scrSquadField.SquadMenuMoveOut();
		
		InitMenuStrategy();
		
		InitSquadField();
		InitMenuComparison();
		
		SMainMenu._this.SetBackAction(SquadBackAction);
		return false;
	}

	private void InitMenuStrategy() {
		_scrSquadMenuStrategy.MoveOut();
		_bSquadMenuStrategy	= false;
	}

	private bool BackActionMenuItem() {
		_scrSquadField.SquadMenuMoveOut();

		InitMenuItem();
		
		InitSquadField();
		InitMenuComparison();

		SMainMenu._this.SetBackAction(SquadBackAction);
		return false;
	}

	private void InitMenuItem() {
		_scrSquadMenuItem.MoveOut();
		_bSquadMenuItem	= false;
	}

	private bool BackActionMenuSub() {
		_scrSquadField.SquadMenuMoveOut();

		InitMenuSub();
		
		InitSquadField();
		InitMenuComparison();

		SMainMenu._this.SetBackAction(SquadBackAction);
		return false;
	}

	private void InitMenuSub() {
		_scrSquadMenuSub.MoveOut();
		_bSquadMenuSub	= false;
	}

	/// <summary>
	/// End of the auto-lineup sequence, invoked by CloseMenuAuto when the return tweens finish or
	/// by a second press of the auto button. Unlike the other back actions, it clears the touch
	/// lock itself, resets the designation selection and shows a result toast.
	/// </summary>
	private bool BackActionMenuAuto() {
		_scrSquadField.SquadMenuMoveOut();
		
		InitMenuAuto();
		
		InitSquadField();
		InitMenuComparison();

		_bTouchLock = false;
		_scrSquadDesignation.SquadPlayerSelectInit();
		SMainMenu._this.SetBackAction(SquadBackAction);
		
		
		string strResult	= StringData.GetStringFromGameText("670");
		Toast(strResult, 3.0f);

		return false;
	}

	/// <summary>
	/// Back key on the card detail only slides the card out.
	/// </summary>
	private bool BackActionSquadCard() {
		_scrSquadField._scrSquadFieldCard.MoveOut();

		SMainMenu._this.SetBackAction(SquadBackAction);
		return false;
	}

	/// <summary>
	/// Reverses the SQUAD_DESIGNATION opening by tweening each object back to its resting
	/// coordinate. It then reloads the strategy view with SetData using the strategy panel's
	/// current formation and unlocks touch.
	/// </summary>
	private bool BackActionDesignation() {
		_bSquadDesignation			= false;

		iTween.MoveTo(_scrSquadField._goListSort, iTween.Hash("x", -514.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		iTween.MoveTo(_scrSquadField._goSquadReserve, iTween.Hash("x", -365.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		iTween.MoveTo(_scrSquadField._goSquadField, iTween.Hash("x", 150.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		iTween.MoveTo(_scrSquadTeamColor.gameObject, iTween.Hash("y", 0.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		iTween.MoveTo(_scrSquadDesignation.gameObject, iTween.Hash("x", 1000.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));

		_scrSquadDesignation.MoveOut();
		_scrSquadField.SquadMenuMoveOut();

		_scrSquadMenuStrategy.SetData(_scrSquadMenuStrategy._FmtFormation);

		InitMenuAuto();
		
		_bTouchLock = false;
		SMainMenu._this.SetBackAction(SquadBackAction);
		return false;
	}

	/// <summary>
	/// Only clears the flag, because the auto lineup has no panel of its own to slide out.
	/// </summary>
	private void InitMenuAuto() {
		_bSquadMenuAuto	= false;
	}

	/// <summary>
	/// First stage of the auto-lineup animation. Each of the first 18 field-list entries records
	/// its current local position as its return target and its distance to a gather point: (0,
	/// -450, 0) for the first 11 entries, (650, -240, 0) for the rest. Field players then tween to
	/// the first point, nearest first, and reserves to the second.
	/// </summary>
	private void OpenMenuAuto() {
		Vector3		vec3DefaultPos	= new Vector3(0.0f, -450.0f, 0.0f);
		Vector3		vec3ReservePos	= new Vector3(650.0f, -240.0f, 0.0f);

		for(int i = 0; 18 > i; i++) {
			_scrSquadField._listPlayerField[i]._vecTargetPosition	= _scrSquadField._listPlayerField[i]._go.transform.localPosition;
			
			if(11 > i) {
				_scrSquadField._listPlayerField[i]._fDistance	= Vector3.Distance(_scrSquadField._listPlayerField[i]._vecTargetPosition, vec3DefaultPos);
			} else {
				_scrSquadField._listPlayerField[i]._fDistance	= Vector3.Distance(_scrSquadField._listPlayerField[i]._vecTargetPosition, vec3ReservePos);
			}
			
		}
		
		float		fDelay		= 0.4f;
		float		fTime		= 0.4f;
		
		List<SquadField.STSquadFieldPlayer>	arrListPlayer	= _scrSquadField._listPlayerField.Where(row => 11 > row._iTeamFormatIdx).ToList();
		arrListPlayer.Sort((s1, s2) => s1._fDistance.CompareTo(s2._fDistance));
		
		// Pairs start 0.1 s apart from a 0.4 s delay, at 0.4, 0.5, 0.6, 0.7 and 0.8 s, with the
		// eleventh player at 0.9 s. CloseMenuAuto is therefore invoked at 0.9 + 0.4 = 1.3 s. This
		// needs at least eleven entries with index below 11.
		for(int i = 0; 5 > i; i++) {
			iTween.MoveTo(arrListPlayer[(i * 2)]._go, iTween.Hash("x", vec3DefaultPos.x, "y", vec3DefaultPos.y, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", fTime));
			iTween.MoveTo(arrListPlayer[(i * 2) + 1]._go, iTween.Hash("x", vec3DefaultPos.x, "y", vec3DefaultPos.y, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", fTime));
			fDelay	+= 0.1f;
		}
		
		iTween.MoveTo(arrListPlayer[10]._go, iTween.Hash("x", vec3DefaultPos.x, "y", vec3DefaultPos.y, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", fTime));
		Invoke("CloseMenuAuto", fDelay + fTime);
		
		// Resets the delay to zero so the reserve tweens start at once, 0.1 s apart.
		fDelay	-= fDelay;
		
		List<SquadField.STSquadFieldPlayer>	arrListPlayerReserve	= _scrSquadField._listPlayerField.Where(row => 
		                                                                                                    11 <= row._iTeamFormatIdx &&
		                                                                                                    18 > row._iTeamFormatIdx).ToList();
		
		arrListPlayerReserve.Sort((s1, s2) => s1._fDistance.CompareTo(s2._fDistance));

		for(int i = 0; i < arrListPlayerReserve.Count; i++) {
			iTween.MoveTo(arrListPlayerReserve[i]._go, iTween.Hash("x", vec3ReservePos.x, "y", vec3ReservePos.y, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", fTime));
			fDelay	+= 0.1f;
		}
		
		// The lock lasts until BackActionMenuAuto clears it at the end of the chain.
		_bTouchLock	= true;
	}
	
	/// <summary>
	/// Snapshot of each player's stored lineup index, keyed by player ID and taken before an auto
	/// lineup. It is null when there is nothing to undo. SquadChange(false) discards it, so a save
	/// keeps the auto result.
	/// </summary>
	Dictionary<UInt64, int>	_dicAutoTeamFormatIdx	= null;
	
	/// <summary>
	/// Writes the snapshot back into the current lineup's index field: iTeamFormatIdx1 for the
	/// league lineup, iTeamFormatIdx2 otherwise. This covers every player still listed in
	/// SharedData, and players missing from the snapshot are left as they are. The snapshot is
	/// dropped afterwards in every case.
	/// </summary>
	private void UndoActionMenuAuto() {
		if(null != _dicAutoTeamFormatIdx) {
			if(Defines.E_LINEUP.LEAGUE == _eLineUp) {
				for(int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++) {
					if(_dicAutoTeamFormatIdx.ContainsKey(SharedData.stTeamInfo.listPlayer[i].ui64PlayerID)) {
						SharedData.stTeamInfo.listPlayer[i].iTeamFormatIdx1	= _dicAutoTeamFormatIdx[SharedData.stTeamInfo.listPlayer[i].ui64PlayerID];
					}
				}
			} else {
				for(int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++) {
					if(_dicAutoTeamFormatIdx.ContainsKey(SharedData.stTeamInfo.listPlayer[i].ui64PlayerID)) {
						SharedData.stTeamInfo.listPlayer[i].iTeamFormatIdx2	= _dicAutoTeamFormatIdx[SharedData.stTeamInfo.listPlayer[i].ui64PlayerID];
					}
				}
			}
		}

		_dicAutoTeamFormatIdx	= null;
	}

	/// <summary>
	/// Takes the undo snapshot, asks the auto-lineup component for a new formation and player list,
	/// and rebuilds the field from them. Dictionary.Add throws if two players share an ID. Only
	/// LEAGUE and FREE lineups are rebuilt, but the level refresh, colour reset and overlap clear
	/// run for any lineup.
	/// </summary>
	private void ActionMenuAuto() {
		_dicAutoTeamFormatIdx	= null;
		_dicAutoTeamFormatIdx	= new Dictionary<UInt64, int>();

		if(Defines.E_LINEUP.LEAGUE == _eLineUp) {
			for(int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++) {
				_dicAutoTeamFormatIdx.Add(SharedData.stTeamInfo.listPlayer[i].ui64PlayerID, SharedData.stTeamInfo.listPlayer[i].iTeamFormatIdx1);
			}
			
			_scrSquadFieldAutoLineup.AutoLineupLeague(_scrSquadField._listPlayerField, _scrSquadField.GetPlayerReserve());
			_scrSquadField.ResetSquadFieldPlayer(_eLineUp, _scrSquadFieldAutoLineup._stFmtFormation, _scrSquadFieldAutoLineup._listPlayer);
		} else if(Defines.E_LINEUP.FREE == _eLineUp) {
			for(int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++) {
				_dicAutoTeamFormatIdx.Add(SharedData.stTeamInfo.listPlayer[i].ui64PlayerID, SharedData.stTeamInfo.listPlayer[i].iTeamFormatIdx2);
			}
			
			_scrSquadFieldAutoLineup.AutoLineupFree(_scrSquadField._listPlayerField, _scrSquadField.GetPlayerReserve());
			_scrSquadField.ResetSquadFieldPlayer(_eLineUp, _scrSquadFieldAutoLineup._stFmtFormation, _scrSquadFieldAutoLineup._listPlayer);
		}
		_scrSquadField.SetSquadFieldLevel();
		_scrSquadField._iTeamColor1		= 0;
		_scrSquadField._iTeamColor2		= 0;
		_scrSquadTeamColor.InitTeamColor(0, 0, false);
		
		_scrSquadMenuStrategy.ClearOverlapping();
	}
	
	/// <summary>
	/// Second stage, invoked 1.3 s after OpenMenuAuto. It applies the auto lineup, then tweens
	/// players in local coordinates back to the _vecTargetPosition values recorded in OpenMenuAuto,
	/// with the same 0.4 s start and 0.1 s step. BackActionMenuAuto is invoked at 1.3 s to finish.
	/// The reserve part reads entries 0 to 6, so it expects at least seven entries with index
	/// 11–17.
	/// </summary>
	private void CloseMenuAuto() {
		ActionMenuAuto();
		
		float		fDelay	= 0.4f;
		float		fTime	= 0.4f;
		
		List<SquadField.STSquadFieldPlayer>	arrListPlayer	= _scrSquadField._listPlayerField.Where(row => 11 > row._iTeamFormatIdx).ToList();
		arrListPlayer.Sort((s1, s2) => s1._fDistance.CompareTo(s2._fDistance));
		
		for(int i = 0; 5 > i; i++) {
			iTween.MoveTo(arrListPlayer[(i * 2)]._go, iTween.Hash("x", arrListPlayer[(i * 2)]._vecTargetPosition.x, "y", arrListPlayer[(i * 2)]._vecTargetPosition.y, 
			                                                      "islocal", true, "easeType", iTween.EaseType.easeOutQuart, 
			                                                      "delay", fDelay, "time", fTime
			                                                      ));
			iTween.MoveTo(arrListPlayer[(i * 2) + 1]._go, iTween.Hash("x", arrListPlayer[(i * 2) + 1]._vecTargetPosition.x, "y", arrListPlayer[(i * 2) + 1]._vecTargetPosition.y, 
			                                                          "islocal", true, "easeType", iTween.EaseType.easeOutQuart, 
			                                                          "delay", fDelay, "time", fTime
			                                                          ));
			fDelay	+= 0.1f;
		}
		
		iTween.MoveTo(arrListPlayer[10]._go, iTween.Hash("x", arrListPlayer[10]._vecTargetPosition.x, "y", arrListPlayer[10]._vecTargetPosition.y, 
		                                                 "islocal", true, "easeType", iTween.EaseType.easeOutQuart, 
		                                                 "delay", fDelay, "time", fTime
		                                                 ));
		Invoke("BackActionMenuAuto", fDelay + fTime);
		
		fDelay	= 0.4f;
		
		List<SquadField.STSquadFieldPlayer>	arrListPlayerReserve	= _scrSquadField._listPlayerField.Where(row => 
		                                                                                                    11 <= row._iTeamFormatIdx &&
		                                                                                                    18 > row._iTeamFormatIdx
		                                                                                                    ).ToList();
		arrListPlayerReserve.Sort((s1, s2) => s1._fDistance.CompareTo(s2._fDistance));
		
		for(int i = 0; i < 6; i++) {
			iTween.MoveTo(arrListPlayerReserve[i]._go, iTween.Hash("x", arrListPlayerReserve[i]._vecTargetPosition.x, "y", arrListPlayerReserve[i]._vecTargetPosition.y, 
			                                                       "islocal", true, "easeType", iTween.EaseType.easeOutQuart, 
			                                                       "delay", fDelay, "time", fTime
			                                                       ));
			fDelay	+= 0.1f;
		}
		
		iTween.MoveTo(arrListPlayerReserve[6]._go, iTween.Hash("x", arrListPlayerReserve[6]._vecTargetPosition.x, "y", arrListPlayerReserve[6]._vecTargetPosition.y, 
		                                                       "islocal", true, "easeType", iTween.EaseType.easeOutQuart, 
		                                                       "delay", fDelay, "time", fTime
		                                                       ));
		
	}
	
	/// <summary>
	/// Closes the move panels. With bAnalog, the default, it also restores the analog field layout
	/// under a half-second lock.
	/// </summary>
	private void InitSquadField(bool bAnalog = true) {
		_scrSquadField._scrSquadFieldMove.MoveOut();
		_scrSquadField._scrSquadFieldMoveSub.MoveOut();
		_scrSquadField.SquadFieldReserveMoveOut();
		if(bAnalog) {
			_scrSquadField.MoveFieldPlayerAnalog();
			
			_bTouchLock	= true;
			iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));
		}
	}
	
	/// <summary>
	/// Completion callback of the swap tween. Format indices stay with the slots, so when the swap
	/// crossed the lineup boundary, the entry with index 100 now holds the outgoing player.
	/// ChangePlayerReserve receives the player now placed first and that outgoing player second.
	/// Then the selection is cleared and the analog layout restored under a half-second lock.
	/// </summary>
	private void FieldPlayerEnd() {
		if(100 == _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx && 100 != _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx) {
			_scrSquadField.ChangePlayerReserve(_scrSquadPlayer2._stSquadFieldPlayer._stPlayer, _scrSquadPlayer1._stSquadFieldPlayer._stPlayer);
		} else if(100 != _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx && 100 == _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx) {
			_scrSquadField.ChangePlayerReserve(_scrSquadPlayer1._stSquadFieldPlayer._stPlayer,_scrSquadPlayer2._stSquadFieldPlayer._stPlayer);
		}
		
		_scrSquadPlayer1.SelectSquadPlayer(0);
		_scrSquadPlayer1	= null;
		
		_scrSquadPlayer2.SelectSquadPlayer(0);
		_scrSquadPlayer2	= null;
		
		_scrSquadPlayerComparison.MoveOut();
		
		_scrSquadField.MoveFieldPlayerAnalog();
		
		_bTouchLock	= true;
		iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));
	} 
	
	/// <summary>
	/// Completion callback of the move-to-cell tween: clears player 1's highlight and restores the
	/// analog layout under a half-second lock.
	/// </summary>
	private void FieldPlayerMoveEnd() {
		if(null != _scrSquadPlayer1) {
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1	= null;
		}
		_scrSquadField.MoveFieldPlayerAnalog();
		
		_bTouchLock	= true;
		iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));
	} 

	/// <summary>
	/// Target of every iTween.UpdateTime and Invoke lock timer. It also releases the list-view
	/// scroll lock set during swaps.
	/// </summary>
	private void TouchLockFalse() {
		_bTouchLock	= false;	
		_scrSquadField._listView._bScrollLock	= false;	
	}

	/// <summary>
	/// Always starts in the league lineup, loading formation 1, the league colours and the salary
	/// cap. Both league auto-change sets are copied into the substitution rows, enabled when
	/// iChangeSetEnabled is 1, with options 0–3 going to time, health, position and
	/// position-ability. It then hides the substitution and notice panels and schedules
	/// SquadFieldInitEnd.
	/// </summary>
	private void SquadFieldInitStart() {
		SMainMenu._this.SetBackAction(SquadBackAction);
		
		_eLineUp	= Defines.E_LINEUP.LEAGUE;

		_scrSquadField.ChangeLineup(_eLineUp, SharedData.stTeamInfo.stFmtFormation1, SharedData.stTeamInfo.listPlayer, SharedData.stTeamInfo.iSalaryCap, SharedData.stTeamInfo.iTeamColorLeague1, SharedData.stTeamInfo.iTeamColorLeague2, 0.0f);
		
		// 리그 리니업 데이터
		if(SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0].iChangeSetEnabled == 1) {
			_scrSquadMenuSub._scrSquadMenuSub1._bNotUse		= false;
		} else {
			_scrSquadMenuSub._scrSquadMenuSub1._bNotUse		= true;
		}
		_scrSquadMenuSub._scrSquadMenuSub1._iTimeIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0].iChangeOption[0];
		_scrSquadMenuSub._scrSquadMenuSub1._iHealthIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0].iChangeOption[1];
		_scrSquadMenuSub._scrSquadMenuSub1._iPosIndex		= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0].iChangeOption[2];
		_scrSquadMenuSub._scrSquadMenuSub1._iPosABIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0].iChangeOption[3];

		if(SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1].iChangeSetEnabled == 1) {
			_scrSquadMenuSub._scrSquadMenuSub2._bNotUse		= false;
		} else {
			_scrSquadMenuSub._scrSquadMenuSub2._bNotUse		= true;
		}
		_scrSquadMenuSub._scrSquadMenuSub2._iTimeIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1].iChangeOption[0];
		_scrSquadMenuSub._scrSquadMenuSub2._iHealthIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1].iChangeOption[1];
		_scrSquadMenuSub._scrSquadMenuSub2._iPosIndex		= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1].iChangeOption[2];
		_scrSquadMenuSub._scrSquadMenuSub2._iPosABIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1].iChangeOption[3];
		
		_bSquadDesignationInit	= false;

		_scrSquadMenuSub.gameObject.SetActive(false);

		_bSquadPopup	= false;
		_scrSquadPopup.gameObject.SetActive(false);
		
		_scrSquadTeamColor.TeamColorOut();
		
		Invoke("SquadFieldInitEnd", 0.5f);
	}

	/// <summary>
	/// Undoes an unapplied auto lineup so its indices do not remain in SharedData, then changes to
	/// the home scene.
	/// </summary>
	private void SquadComplete() {
		UndoActionMenuAuto();
		SMainMenu._this.ChangeScene("SHome", false, false, null);
	}

	/// <summary>
	/// Default back-key handler. With unsaved edits it shows the save prompt, whose second button
	/// leaves without saving. Otherwise, while Help.IsRun() is true, it clears its own back action,
	/// goes back a scene and reinstalls itself; if not, it leaves for the home scene.
	/// </summary>
	private bool SquadBackAction() {
		if(true == _bSquadChange) {
			if(null != _popup) {
				_popup.Invisible(null, string.Empty);
			}

			_popup	= T3Popup.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup");
			_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 1)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 2)));
			_popup.SetButtonTag(T3BaseButtonTAG.SQUAD_POPUP_OK_TEAMTACTIC_POSITION_TEAMCOLOR, T3BaseButtonTAG.SQUAD_POPUP_OK_CLOSE);
			
		} else {
			if(Help.IsRun()) {
				SMainMenu._this.SetBackAction(null);
				SMainMenu._this.BackScene(true, false);
				SMainMenu._this.SetBackAction(SquadBackAction);
			} else {
				SquadComplete();
			}
		}
		return false;
	}

	/// <summary>
	/// Runs 0.5 s after SquadFieldInitStart. It lays out levels and formation, applies the field's
	/// colours, shows the lineup panel, unlocks touch and hides the progress indicator.
	/// </summary>
	private void SquadFieldInitEnd() {
		_scrSquadField.SetSquadFieldLevel();
		_scrSquadField.SetSquadFieldFormation();
		_scrSquadTeamColor.InitTeamColor(_scrSquadField._iTeamColor1, _scrSquadField._iTeamColor2, false);
		
		_scrSquadPopupLineup.MoveIn(_eLineUp);

		_bTouchLock	= false;
		AMisc.Progress(false, true);
	}

	/// <summary>
	/// Toggles between the league lineup (formation 1, league colours, team salary cap) and the
	/// free lineup (formation 2, free colours, cap argument 0). It reloads both substitution rows
	/// from that formation's auto-change sets and locks input for one second.
	/// </summary>
	private void ChangeLineup() {
		
		if(Defines.E_LINEUP.LEAGUE == _eLineUp) {
			_eLineUp	= Defines.E_LINEUP.FREE;
			_scrSquadField.ChangeLineup(_eLineUp, SharedData.stTeamInfo.stFmtFormation2, SharedData.stTeamInfo.listPlayer, 0, SharedData.stTeamInfo.iTeamColorFree1, SharedData.stTeamInfo.iTeamColorFree2, 0.1f);
			
			// 자유 리니업 데이터
			if(SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[0].iChangeSetEnabled == 1) {
				_scrSquadMenuSub._scrSquadMenuSub1._bNotUse		= false;
			} else {
				_scrSquadMenuSub._scrSquadMenuSub1._bNotUse		= true;
			}
			_scrSquadMenuSub._scrSquadMenuSub1._iTimeIndex	= SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[0].iChangeOption[0];
			_scrSquadMenuSub._scrSquadMenuSub1._iHealthIndex	= SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[0].iChangeOption[1];
			_scrSquadMenuSub._scrSquadMenuSub1._iPosIndex		= SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[0].iChangeOption[2];
			_scrSquadMenuSub._scrSquadMenuSub1._iPosABIndex	= SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[0].iChangeOption[3];
			
			if(SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[1].iChangeSetEnabled == 1) {
				_scrSquadMenuSub._scrSquadMenuSub2._bNotUse		= false;
			} else {
				_scrSquadMenuSub._scrSquadMenuSub2._bNotUse		= true;
			}
			_scrSquadMenuSub._scrSquadMenuSub2._iTimeIndex	= SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[1].iChangeOption[0];
			_scrSquadMenuSub._scrSquadMenuSub2._iHealthIndex	= SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[1].iChangeOption[1];
			_scrSquadMenuSub._scrSquadMenuSub2._iPosIndex		= SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[1].iChangeOption[2];
			_scrSquadMenuSub._scrSquadMenuSub2._iPosABIndex	= SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[1].iChangeOption[3];
			
		} else {
			_eLineUp	= Defines.E_LINEUP.LEAGUE;
			_scrSquadField.ChangeLineup(_eLineUp, SharedData.stTeamInfo.stFmtFormation1, SharedData.stTeamInfo.listPlayer, SharedData.stTeamInfo.iSalaryCap, SharedData.stTeamInfo.iTeamColorLeague1, SharedData.stTeamInfo.iTeamColorLeague2, 0.1f);
			
			// 리그 리니업 데이터
			if(SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0].iChangeSetEnabled == 1) {
				_scrSquadMenuSub._scrSquadMenuSub1._bNotUse		= false;
			} else {
				_scrSquadMenuSub._scrSquadMenuSub1._bNotUse		= true;
			}
			_scrSquadMenuSub._scrSquadMenuSub1._iTimeIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0].iChangeOption[0];
			_scrSquadMenuSub._scrSquadMenuSub1._iHealthIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0].iChangeOption[1];
			_scrSquadMenuSub._scrSquadMenuSub1._iPosIndex		= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0].iChangeOption[2];
			_scrSquadMenuSub._scrSquadMenuSub1._iPosABIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[0].iChangeOption[3];

			if(SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1].iChangeSetEnabled == 1) {
				_scrSquadMenuSub._scrSquadMenuSub2._bNotUse		= false;
			} else {
				_scrSquadMenuSub._scrSquadMenuSub2._bNotUse		= true;
			}
			_scrSquadMenuSub._scrSquadMenuSub2._iTimeIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1].iChangeOption[0];
			_scrSquadMenuSub._scrSquadMenuSub2._iHealthIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1].iChangeOption[1];
			_scrSquadMenuSub._scrSquadMenuSub2._iPosIndex		= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1].iChangeOption[2];
			_scrSquadMenuSub._scrSquadMenuSub2._iPosABIndex	= SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[1].iChangeOption[3];
		}
		_bTouchLock	= true;
		iTween.UpdateTime(base.gameObject, iTween.Hash("time", 1.0f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));
	}

	/// <summary>
	/// Clears both selected cards and hides the comparison. Unlike InitSquad, it leaves the move
	/// panels and the touch lock alone.
	/// </summary>
	private void InitMenuComparison() {
		if(null != _scrSquadPlayer1) {
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1	= null;
		}
		
		if(null != _scrSquadPlayer2) {
			_scrSquadPlayer2.SelectSquadPlayer(0);
			_scrSquadPlayer2	= null;
		}

		if(null != _scrSquadPlayerComparison) {
			_scrSquadPlayerComparison.MoveOut();
		}
	}

	/// <summary>
	/// Hides the formation picker if it has been looked up, and always clears its flag so the next
	/// formation press opens it.
	/// </summary>
	private void InitMenuFormation() {
		if(null != _scrSquadFieldFormation) {
			_scrSquadFieldFormation.MoveOut();
		}

		_bSquadFieldFormation	= false;
	}

	/// <summary>
	/// Opens the save prompt. Its OK tag (SQUAD_POPUP_OK_RETRY) starts the save, and its other tag
	/// only closes the prompt.
	/// </summary>
	private void SQUAD_SAVE() {
		_popup	= T3Popup.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup");
		_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 3)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 4)));
		_popup.SetButtonTag(T3BaseButtonTAG.SQUAD_POPUP_OK_RETRY, T3BaseButtonTAG.SQUAD_POPUP_OK);
	}
	
	/// <summary>
	/// Save routine handed to popups through SetComplete. It clears the unsaved flag and the auto
	/// snapshot first, then sends the auto-change options before the lineup. Both requests fill the
	/// shared _listParam, and each Request call reads it before the next request clears it.
	/// </summary>
	private void E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR() {
		_scrSquadField._scrSquadFieldCard.MoveOut();
		_scrSquadField._scrSquadFieldMoveSub.MoveOut();
		_scrSquadField.MoveFieldPlayerAnalog();
		
		SquadChange(false);
		
		_bTouchLock	= true;
		iTween.UpdateTime(base.gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "TouchLockFalse"));

		InitSquad();
		
		RequestTacticAutoChangeOption();
		RequestTeamTacticAndPositionAndTeamColor();
		AMisc.Progress(true, true);
	}

	/// <summary>
	/// Sends the selected player's 8-byte ID as a byte array. The contract case of Request reads
	/// the length and bytes from its own parameters rather than from _listParam.
	/// </summary>
	private void E_REQUEST_CONTRACT() {
		if(null != _stSelectPlayer) {
			COut		cOut	= new COut(8);

			cOut.AddUint64(_stSelectPlayer.ui64PlayerID);

			Request((int)SSquad.E_REQUEST_TYPE.E_REQUEST_CONTRACT, cOut.Length, cOut.ToArray());
		}
	}

	/// <summary>
	/// The release case of Request reads the ID from _listParam. The same ID passed as a parameter
	/// reaches only base.Request.
	/// </summary>
	private void E_REQUEST_RELEASEPLAYER() {
		if(null != _stSelectPlayer) {
			_listParam.Clear();
			_listParam.Add((Int64)_stSelectPlayer.ui64PlayerID);
			Request((int)SSquad.E_REQUEST_TYPE.E_REQUEST_RELEASEPLAYER, (Int64)_stSelectPlayer.ui64PlayerID);
		}
	}

	/// <summary>
	/// Shared dispatcher. After base.Request it stops if the login socket is disconnected.
	/// Otherwise it shows the progress indicator and calls the matching cache-service method,
	/// unpacking arguments from _listParam in the order the Request... methods added them. The
	/// switch reads the inherited _iRequestState and resets it to 0 at the end.
	/// </summary>
	public override void Request(int iRequestState, params object[] aParam) {
		base.Request(iRequestState, aParam);
		
		if (false == BaseScene._loginNet._socket.IsConnected()) {
			return;
		}

		BaseScene._loginNet.SetScene(this);

		AMisc.Progress(true, true);
		
		switch ((E_REQUEST_TYPE)_iRequestState) {
			case E_REQUEST_TYPE.E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR:
				BaseScene._loginNet._kProxyCache.RequestTeamTacticAndPositionAndTeamColor(Defines.E_SERVICE.CACHE,
				                                                                          (byte)_listParam[0], (byte)_listParam[1], (byte)_listParam[2],
				                                                                          (int)_listParam[3], (byte[])_listParam[4],
				                                                                          (int)_listParam[5], (byte[])_listParam[6],
				                                                                          (short)_listParam[7], (short)_listParam[8]);
				break;
			case  E_REQUEST_TYPE.E_REQUEST_RELEASEPLAYER:
				BaseScene._loginNet._kProxyCache.RequestReleasePlayer(Defines.E_SERVICE.CACHE, (Int64)_listParam[0]);
				break;
			case E_REQUEST_TYPE.E_REQUEST_TACTIC_AUTO_CHANGEOPTION:
				BaseScene._loginNet._kProxyCache.RequestTacticAutoChangeOption(Defines.E_SERVICE.CACHE, (byte)_listParam[0], (Int32)(_listParam[1]), (byte[])_listParam[2]);
				break;
			case E_REQUEST_TYPE.E_REQUEST_CONTRACT:
				BaseScene._loginNet._kProxyCache.RequestContract(Defines.E_SERVICE.CACHE, (Int32)(aParam[0]), (byte[])aParam[1]);
				break;
			case E_REQUEST_TYPE.E_REQUEST_FIXKEYPLAYER:
				BaseScene._loginNet._kProxyCache.RequestFixKeyPlayer(Defines.E_SERVICE.CACHE, (byte)_listParam[0], (Int32)(_listParam[1]), (byte[])_listParam[2]);
				break;
			case E_REQUEST_TYPE.E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR_FIXKEYPLAYER:
				BaseScene._loginNet._kProxyCache.RequestTeamTacticAndPositionAndTeamColorAndKeyPlayer(Defines.E_SERVICE.CACHE,
				                                                                                      (byte)_listParam[0], (byte)_listParam[1], (byte)_listParam[2],
				                                                                                      (int)_listParam[3], (byte[])_listParam[4],
				                                                                                      (int)_listParam[5], (byte[])_listParam[6],
				                                                                                      (short)_listParam[7], (short)_listParam[8],
				                                                                                      (int)_listParam[9], (byte[])_listParam[10]);
				break;
			case E_REQUEST_TYPE.E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR_FIXKEYPLAYER_OVERLAP:
				BaseScene._loginNet._kProxyCache.RequestTeamTacticAndPositionAndTeamColorAndKeyPlayerOverlap(Defines.E_SERVICE.CACHE,
				                                                                                             (byte)_listParam[0], (byte)_listParam[1], (byte)_listParam[2],
				                                                                                             (int)_listParam[3], (byte[])_listParam[4],
				                                                                                             (int)_listParam[5], (byte[])_listParam[6],
				                                                                                             (short)_listParam[7], (short)_listParam[8],
				                                                                                             (int)_listParam[9], (byte[])_listParam[10],
				                                                                                             (int)_listParam[11], (byte[])_listParam[12]);
				break;
			default:
				AMisc.Progress(false, true);
				break;
		}
		
		_iRequestState	= 0;
	}

	/// <summary>
	/// One field player's overlap setting as sent to the server. byLine and bySseq are the overlap
	/// point's row and column and byType its overlap type; the format index is kept for sorting and
	/// the player for logging.
	/// </summary>
	private class STOverlapping {
		public int						iTeamFormatIdx;
		public Defines.STPlayer			_stPlayer;
		public byte						byLine;
		public byte						bySseq;
		public byte						byType;
	};

	/// <summary>
	/// Builds the full save request. The field list is first sorted by format index so that slots
	/// 0–10 come first. The response later reads the first 18 entries in that same order.
	/// </summary>
	public void RequestTeamTacticAndPositionAndTeamColor() {
		_scrSquadField._listPlayerField.Sort((a, b) => a._iTeamFormatIdx.CompareTo(b._iTeamFormatIdx));
		
		// 포지셔닝 데이터
		
		COut							cOut	= new COut(_scrSquadField._listPlayerField.Count * 12);
		// 12 bytes per entry: the 8-byte player ID followed by the 4-byte format index. Every
		// entry in the field list is included, not only the first 18.
		for(int i = 0; i < _scrSquadField._listPlayerField.Count; i++) {
			cOut.AddUint64(_scrSquadField._listPlayerField[i]._stPlayer.ui64PlayerID);
			cOut.AddInt(_scrSquadField._listPlayerField[i]._iTeamFormatIdx);
		}
		
		// 선수위치 데이터
		COut							cOut1	= new COut(22 * 4);
		// Grid row then column for each of the first 11 entries: 22 ints, 88 bytes.
		for(int i = 0; i < 11; i++) {
			cOut1.AddInt(_scrSquadField._listPlayerField[i]._iType2IndexY);
			cOut1.AddInt(_scrSquadField._listPlayerField[i]._iType2IndexX);
		}
		
		
		// 선수전술 데이터
		byte							btStrategyAttack	= (byte)_scrSquadMenuStrategy.GetAttack();
		byte							btStrategyDefence	= (byte)_scrSquadMenuStrategy.GetDefence();


		// 선수색상
		Int16			iTeamColor1	= (Int16)_scrSquadTeamColor._iTeamColor1;
		Int16			iTeamColor2	= (Int16)_scrSquadTeamColor._iTeamColor2;
		// Negative colour values are sent as 0.
		if(iTeamColor1 < 0) {
			iTeamColor1	= 0;
		}
		if(iTeamColor2 < 0) {
			iTeamColor2	= 0;
		}
		
		
		// 지명자
		string				strLogSquadFix	= ">>>> Squad.Save #4 " + _eLineUp + " - ";
		// One int per key-player slot: the format index of the designated player as found in the
		// field list, or -1 when the slot is empty or the player is not in the list. The string
		// only feeds the debug log.
		Int32				iDesignationCnt	= _scrSquadDesignation._listSquadDesignation.Count;
		COut				cOut2			= new COut((Int32)(iDesignationCnt * 4));
		
		List<SquadField.STSquadFieldPlayer>	_listDesignation	= new List<SquadField.STSquadFieldPlayer>();
		
		foreach(SquadPlayer squadplayer in _scrSquadDesignation._listSquadDesignation) {
			if(null != squadplayer._stPlayer) {
				SquadField.STSquadFieldPlayer	stSquadPlayerDesignation	= _this._scrSquadField._listPlayerField.Find(delegate (SquadField.STSquadFieldPlayer element) {
					return element._stPlayer.ui64PlayerID == squadplayer._stPlayer.ui64PlayerID;
				});
				
				if(null != stSquadPlayerDesignation) {
					_listDesignation.Add(stSquadPlayerDesignation);
				} else {
					_listDesignation.Add(null);
				}
			} else {
				_listDesignation.Add(null);
			}
		}
		
		for(int i = 0; i < iDesignationCnt; i++) {
			SquadField.STSquadFieldPlayer	player 	= _listDesignation.Count > i ? _listDesignation[i] : null;			
			
			Int32				iTeamFormatIdx  = -1;
			string				strName			= "null";
			
			if(null != player) {
				iTeamFormatIdx	= player._iTeamFormatIdx;
				strName			= player._stPlayer.GetPlayerName();
			}
			
			cOut2.AddInt(iTeamFormatIdx);
			strLogSquadFix += string.Format("({0}, {1} : {2}, {3}), ", i, _scrSquadDesignation._listSquadDesignation[i]._iGroup, iTeamFormatIdx, strName);
		}
		Debug2.Log(strLogSquadFix);
		
		
		// 오버래핑
		// 아래의 정보는 vsmFormation 기준으로 한것
		if(null == _listOverlapping) {
			_listOverlapping					= new List<STOverlapping>();
		} else {
			_listOverlapping.Clear();
		}
		for(int i = 0; i < 11; i++) {
			Int32					iOverlappingPoint	= _scrSquadMenuStrategy._dicSquadPlayerOverlappingPoint[i];
			Int32					iTeamFormatIdx		= _scrSquadMenuStrategy._listSquadPlayer[i]._stSquadFieldPlayer._iTeamFormatIdx;

			vsmMatchFormation.EFmtLocVertical			eLocLine	= (vsmMatchFormation.EFmtLocVertical)(iOverlappingPoint / 5);
			vsmMatchFormation.EFmtLocHorizontal			eLocSSeq	= (vsmMatchFormation.EFmtLocHorizontal)(iOverlappingPoint % 5);
			vsmMatchFormation.EFmtOverlapType			eOverLapType	= vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeAlways;

			if(eLocLine == _scrSquadMenuStrategy._FmtFormation.loc_normal[iTeamFormatIdx].line && eLocSSeq == _scrSquadMenuStrategy._FmtFormation.loc_normal[iTeamFormatIdx].seq) {
				eOverLapType = vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeNone;
			}
			
			STOverlapping		stOverlapping	= new STOverlapping();
			stOverlapping.iTeamFormatIdx		= iTeamFormatIdx;
			stOverlapping._stPlayer				= _scrSquadMenuStrategy._listSquadPlayer[i]._stPlayer;
			
			stOverlapping.byLine				= (byte)eLocLine;
			stOverlapping.bySseq				= (byte)eLocSSeq;
			stOverlapping.byType				= (byte)eOverLapType;
			
			_listOverlapping.Add(stOverlapping);
		}
		
		// Sorted by format index so the 3 bytes per player go out in slot order. The response
		// copies them into overlap[i] in the same order.
		_listOverlapping.Sort((a, b) => a.iTeamFormatIdx.CompareTo(b.iTeamFormatIdx));

		COut		cOut4		= new COut(11 * 3);

		string		strLog2 = ">>>> Squad.Save #5 " + _eLineUp + ", " + cOut4.Length + " >> ";


		for(int i = 0; i < _listOverlapping.Count; i++) {
			cOut4.AddByte(_listOverlapping[i].byLine);
			cOut4.AddByte(_listOverlapping[i].bySseq);
			cOut4.AddByte(_listOverlapping[i].byType);
			strLog2 += string.Format("[({0}, {1}), ({2}, {3}, {4}), ({5}, {6}, {7})], ", i, _listOverlapping[i].iTeamFormatIdx, _listOverlapping[i].byLine, _listOverlapping[i].bySseq, _listOverlapping[i].byType, 
			                         _listOverlapping[i]._stPlayer.GetPlayerName(), _listOverlapping[i]._stPlayer.iTeamFormatIdx1, _listOverlapping[i]._stPlayer.iTeamFormatIdx2);
		}

		Debug2.Log(strLog2);
		
		// Parameters are added in the order the OVERLAP case of Request unpacks them. That order
		// is lineup, attack and defence, then length and bytes for positions and for the grid, the
		// two colours as shorts, and length and bytes for key players and for overlaps.
		if(null != cOut && null != cOut1 && null != cOut2 && null != cOut4) {
			_listParam.Clear();
			_listParam.Add((byte)_eLineUp);
			_listParam.Add(btStrategyAttack);
			_listParam.Add(btStrategyDefence);
			_listParam.Add(cOut.ToArray().Length);
			_listParam.Add(cOut.ToArray());
			_listParam.Add(cOut1.ToArray().Length);
			_listParam.Add(cOut1.ToArray());
			_listParam.Add((short)iTeamColor1);
			_listParam.Add((short)iTeamColor2);
			_listParam.Add(cOut2.ToArray().Length);
			_listParam.Add(cOut2.ToArray());
			_listParam.Add(cOut4.ToArray().Length);
			_listParam.Add(cOut4.ToArray());
			
			Request((int)E_REQUEST_TYPE.E_REQUEST_TEAMTACKTIC_POSITION_TEAMCOLOR_FIXKEYPLAYER_OVERLAP);
		}
	}
	
	private List<STOverlapping>				_listOverlapping	= null;
	
	/// <summary>
	/// Applies a successful save to SharedData for the current lineup and shows the summary popup.
	/// The four totals are computed before the stored indices are rewritten. Each is the ceiling of
	/// its summed values divided by 6, and the Plus variants also add the stored team-colour
	/// effects. For example, values summing to 400 give ceil(66.67) = 67.
	/// </summary>
	public void ResponseTeamTacticAndPositionAndTeamColor() {
		Int32		iTotalAttack		= 0;
		Int32		iTotalConc			= 0;
		Int32		iTotalAttackPlus	= 0;
		Int32		iTotalConcPlus		= 0;

		Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32>		dicAvValue		= null;
		Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32>		dicAvValuePlus	= null;
		Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32>		dicAvValuePrev	= null;
		Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32>		dicAvValuePlusPrev	= null;
		Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32>		dicTeamColor		= null;
		
		if(Defines.E_LINEUP.LEAGUE == _eLineUp) {
		
			// One pair of totals uses SharedData players whose stored index is below 18. The other
			// pair uses field-list entries whose player's stored index is below 18.
			List<Defines.STPlayer>	listPlayer			= SharedData.stTeamInfo.listPlayer.Where(row => 18 > row.iTeamFormatIdx1).ToList();

			List<Defines.STPlayer>	listPlayerPrev		= new List<Defines.STPlayer>();
			for(int i = 0; i < _scrSquadField._listPlayerField.Count; i++) {
				if(_scrSquadField._listPlayerField[i]._stPlayer.iTeamFormatIdx1 < 18) {
					listPlayerPrev.Add(_scrSquadField._listPlayerField[i]._stPlayer);
				}
			}
			dicAvValue				= AMiscGame.GetAbilityValue(listPlayer);
			dicAvValuePlus			= AMiscGame.GetAbilityValuePlus(listPlayer);
			dicAvValuePrev			= AMiscGame.GetAbilityValue(listPlayerPrev);
			dicAvValuePlusPrev		= AMiscGame.GetAbilityValuePlus(listPlayerPrev);
			dicTeamColor			= AMiscGame.GetTeamColorEffect(SharedData.stTeamInfo.iTeamColorLeague1, SharedData.stTeamInfo.iTeamColorLeague2);
			
			
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicAvValue) {
				iTotalAttack			+= value.Value;
			}
			iTotalAttack			= (Int32)Math.Ceiling((iTotalAttack / 6.0f));
			
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicAvValuePlus) {
				iTotalAttackPlus		+= value.Value;
			}
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicTeamColor) {
				iTotalAttackPlus		+= value.Value;
			}
			iTotalAttackPlus		= (Int32)Math.Ceiling((iTotalAttackPlus / 6.0f));
			
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicAvValuePrev) {
				iTotalConc			+= value.Value;
			}
			iTotalConc				= (Int32)Math.Ceiling((iTotalConc / 6.0f));
			
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicAvValuePlusPrev) {
				iTotalConcPlus		+= value.Value;
			}
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicTeamColor) {
				iTotalConcPlus		+= value.Value;
			}
			iTotalConcPlus		= (Int32)Math.Ceiling((iTotalConcPlus / 6.0f));
			
			// Every player is first set to 100, then each of the first 18 field-list entries, in
			// the order sorted by the request, gets its format index. Players not matched keep
			// 100.
			for(Int32 i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++) {
				SharedData.stTeamInfo.listPlayer[i].iTeamFormatIdx1 = 100;
			}
			
			for(Int32 i = 0; i < 18; i++) {
				Defines.STPlayer		stPlayer	= SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element) {
					return element.ui64PlayerID == _scrSquadField._listPlayerField[i]._stPlayer.ui64PlayerID;
				});
				
				if(null != stPlayer) {
					stPlayer.iTeamFormatIdx1	= _scrSquadField._listPlayerField[i]._iTeamFormatIdx;
				}
			}
			
			// The grid rows and columns of the 11 field slots go into loc_normal in slot order.
			List<SquadField.STSquadFieldPlayer>	listFieldPlayers	= _scrSquadField._listPlayerField.Where(row => 11 > row._iTeamFormatIdx).ToList();
			listFieldPlayers.Sort((a, b) => a._iTeamFormatIdx.CompareTo(b._iTeamFormatIdx));
			
			// 선수위치 데이터
			for(int i = 0; i < 11; i++) {
				SharedData.stTeamInfo.stFmtFormation1.loc_normal[i].line = (vsmMatchFormation.EFmtLocVertical)listFieldPlayers[i]._iType2IndexY;
				SharedData.stTeamInfo.stFmtFormation1.loc_normal[i].seq  = (vsmMatchFormation.EFmtLocHorizontal)listFieldPlayers[i]._iType2IndexX;
			}
			
			// 선수전술 데이터
			SharedData.stTeamInfo.stFmtFormation1.iAtkSimpleStrategyOption	= _scrSquadMenuStrategy.GetAttack();
			SharedData.stTeamInfo.stFmtFormation1.iDefSimpleStrategyOption	= _scrSquadMenuStrategy.GetDefence();
			
			
			
			// Colours of zero or below are stored as 0, matching what the request sent for
			// negatives.
			if(0 < _scrSquadTeamColor._iTeamColor1) {
				SharedData.stTeamInfo.iTeamColorLeague1	= _scrSquadTeamColor._iTeamColor1;
			} else {
				SharedData.stTeamInfo.iTeamColorLeague1	= 0;
			}
			if(0 < _scrSquadTeamColor._iTeamColor2) {
				SharedData.stTeamInfo.iTeamColorLeague2	= _scrSquadTeamColor._iTeamColor2;
			} else {
				SharedData.stTeamInfo.iTeamColorLeague2	= 0;
			}
			
			_scrSquadField._iTeamColor1				= _scrSquadTeamColor._iTeamColor1;
			_scrSquadField._iTeamColor2				= _scrSquadTeamColor._iTeamColor2;
			
			// UpdateLineup runs after SharedData is updated so the field is rebuilt from the saved
			// data.
			_scrSquadField.UpdateLineup(_eLineUp, SharedData.stTeamInfo.stFmtFormation1, SharedData.stTeamInfo.listPlayer, false);
			PopupSaveOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 13)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 14)),
			            iTotalAttack, iTotalConc, iTotalAttackPlus, iTotalConcPlus, _scrSquadMenuStrategy.GetAttackString(), _scrSquadMenuStrategy.GetDefenceString(), _scrSquadTeamColor._strTeamColor1, _scrSquadTeamColor._strTeamColor2,
			            _scrSquadMenuSub._scrSquadMenuSub1._bNotUse, _scrSquadMenuSub._scrSquadMenuSub2._bNotUse);
		} else {
			
			// Same steps as the league branch, applied to iTeamFormatIdx2, formation 2 and the
			// free colours.
			List<Defines.STPlayer>	_pListPlayer	= SharedData.stTeamInfo.listPlayer.Where(row => 18 > row.iTeamFormatIdx2).ToList();
			List<Defines.STPlayer>	_pListPrevPlayer	= new List<Defines.STPlayer>();
			for(int i = 0; i < _scrSquadField._listPlayerField.Count; i++) {
				if(_scrSquadField._listPlayerField[i]._stPlayer.iTeamFormatIdx2 < 18) {
					_pListPrevPlayer.Add(_scrSquadField._listPlayerField[i]._stPlayer);
				}
			}
			dicAvValue				= AMiscGame.GetAbilityValue(_pListPlayer);
			dicAvValuePlus			= AMiscGame.GetAbilityValuePlus(_pListPlayer);
			dicAvValuePrev			= AMiscGame.GetAbilityValue(_pListPrevPlayer);
			dicAvValuePlusPrev		= AMiscGame.GetAbilityValuePlus(_pListPrevPlayer);
			dicTeamColor			= AMiscGame.GetTeamColorEffect(SharedData.stTeamInfo.iTeamColorFree1, SharedData.stTeamInfo.iTeamColorFree2);
			
			
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicAvValue) {
				iTotalAttack			+= value.Value;
			}
			
			iTotalAttack			= (Int32)Math.Ceiling((iTotalAttack / 6.0f));
			
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicAvValuePlus) {
				iTotalAttackPlus		+= value.Value;
			}
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicTeamColor) {
				iTotalAttackPlus		+= value.Value;
			}
			iTotalAttackPlus		= (Int32)Math.Ceiling((iTotalAttackPlus / 6.0f));
			
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicAvValuePrev) {
				iTotalConc				+= value.Value;
			}
			iTotalConc				= (Int32)Math.Ceiling((iTotalConc / 6.0f));

			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicAvValuePlusPrev) {
				iTotalConcPlus			+= value.Value;
			}
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, Int32> value in dicTeamColor) {
				iTotalConcPlus			+= value.Value;
			}
			iTotalConcPlus			= (Int32)Math.Ceiling((iTotalConcPlus / 6.0f));
			
			for(Int32 i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++) {
				SharedData.stTeamInfo.listPlayer[i].iTeamFormatIdx2 = 100;
			}
			
			for(Int32 i = 0; i < 18; i++) {
				Defines.STPlayer		stPlayer	= SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element) {
					return element.ui64PlayerID == _scrSquadField._listPlayerField[i]._stPlayer.ui64PlayerID;
				});
				
				if(null != stPlayer) {
					stPlayer.iTeamFormatIdx2	= _scrSquadField._listPlayerField[i]._iTeamFormatIdx;
				}
			}
			
			List<SquadField.STSquadFieldPlayer>	listFieldPlayers	= _scrSquadField._listPlayerField.Where(row => 11 > row._iTeamFormatIdx).ToList();
			listFieldPlayers.Sort((a, b) => a._iTeamFormatIdx.CompareTo(b._iTeamFormatIdx));
			
			for(int i = 0; i < 11; i++) {
				SharedData.stTeamInfo.stFmtFormation2.loc_normal[i].line = (vsmMatchFormation.EFmtLocVertical)listFieldPlayers[i]._iType2IndexY;
				SharedData.stTeamInfo.stFmtFormation2.loc_normal[i].seq  = (vsmMatchFormation.EFmtLocHorizontal)listFieldPlayers[i]._iType2IndexX;
			}

			// 선수전술 데이터
			SharedData.stTeamInfo.stFmtFormation2.iAtkSimpleStrategyOption	= _scrSquadMenuStrategy.GetAttack();
			SharedData.stTeamInfo.stFmtFormation2.iDefSimpleStrategyOption	= _scrSquadMenuStrategy.GetDefence();
			
			if(0 < _scrSquadTeamColor._iTeamColor1) {
				SharedData.stTeamInfo.iTeamColorFree1	= _scrSquadTeamColor._iTeamColor1;
			} else {
				SharedData.stTeamInfo.iTeamColorFree1	= 0;
			}
			if(0 < _scrSquadTeamColor._iTeamColor2) {
				SharedData.stTeamInfo.iTeamColorFree2	= _scrSquadTeamColor._iTeamColor2;
			} else {
				SharedData.stTeamInfo.iTeamColorFree2	= 0;
			}
			
			_scrSquadField._iTeamColor1		= _scrSquadTeamColor._iTeamColor1;
			_scrSquadField._iTeamColor2		= _scrSquadTeamColor._iTeamColor2;
			
			_scrSquadField.UpdateLineup(_eLineUp, SharedData.stTeamInfo.stFmtFormation2, SharedData.stTeamInfo.listPlayer, false);
			PopupSaveOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 15)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 16)),
			            iTotalAttack, iTotalConc, iTotalAttackPlus, iTotalConcPlus, _scrSquadMenuStrategy.GetAttackString(), _scrSquadMenuStrategy.GetDefenceString(), _scrSquadTeamColor._strTeamColor1, _scrSquadTeamColor._strTeamColor2,
			            _scrSquadMenuSub._scrSquadMenuSub1._bNotUse, _scrSquadMenuSub._scrSquadMenuSub2._bNotUse);
		}
		
		// Every player left outside both lineups whose license passes Replacement is released,
		// each with its own request. The counter lets ResponseReleasePlayer refresh the list only
		// after the last answer.
		_iResponseReleasePlayerCount = 0;
		for(int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++) {
			if(SharedData.stTeamInfo.listPlayer[i].iTeamFormatIdx1 == 100 && SharedData.stTeamInfo.listPlayer[i].iTeamFormatIdx2 == 100) {
				if(Replacement(SharedData.stTeamInfo.listPlayer[i].iLicenseNumber)) {
					_iResponseReleasePlayerCount++;
					_listParam.Clear();
					_listParam.Add((Int64)SharedData.stTeamInfo.listPlayer[i].ui64PlayerID);
					Request((int)E_REQUEST_TYPE.E_REQUEST_RELEASEPLAYER);
				}
			}
		}
		
		// Each key-player slot stores the designated player's newly stored index, or 255 for an
		// empty slot.
		Int32			iDesignationCnt	= _scrSquadDesignation._listSquadDesignation.Count;
		for(int i = 0; i < iDesignationCnt; i++) {
			Defines.STPlayer	stPlayer	= _scrSquadDesignation._listSquadDesignation[i]._stPlayer;
			
			if(Defines.E_LINEUP.LEAGUE == _eLineUp) {
				if(null == stPlayer) {
					SharedData.stTeamInfo.stFmtFormation1.iKeyPlayerUniqueIndex[i]	= 255;
				} else {
					SharedData.stTeamInfo.stFmtFormation1.iKeyPlayerUniqueIndex[i]	= (ulong)stPlayer.iTeamFormatIdx1;
				}
			} else {
				if(null == stPlayer) {
					SharedData.stTeamInfo.stFmtFormation2.iKeyPlayerUniqueIndex[i]	= 255;
				} else {
					SharedData.stTeamInfo.stFmtFormation2.iKeyPlayerUniqueIndex[i]	= (ulong)stPlayer.iTeamFormatIdx2;
				}
			}
		}
		
		
		// 오버래핑
		if(Defines.E_LINEUP.LEAGUE == _eLineUp) {
			// 전술 3D 데이터에 넣는다
			for(int i = 0; i < _listOverlapping.Count; i++) {
				SharedData.stTeamInfo.stFmtFormation1.overlap[i].ovrLoc.line	= (vsmMatchFormation.EFmtLocVertical)_listOverlapping[i].byLine;		// CG overlapping의 heigt(line)
				SharedData.stTeamInfo.stFmtFormation1.overlap[i].ovrLoc.seq	= (vsmMatchFormation.EFmtLocHorizontal)_listOverlapping[i].bySseq;		// CG overlapping의 width(sseq)
				SharedData.stTeamInfo.stFmtFormation1.overlap[i].ovrType		= (vsmMatchFormation.EFmtOverlapType)_listOverlapping[i].byType;			// CG overlapping 타입
			}
			
			// 포지션 3D 데이터에 넣는다
			_scrSquadMenuStrategy.SetData(SharedData.stTeamInfo.stFmtFormation1);
			
			// 오버래핑 갱신
			_scrSquadMenuStrategy.InitOverlapping();
		} else {
			for(int i = 0; i < _listOverlapping.Count; i++) {
				SharedData.stTeamInfo.stFmtFormation2.overlap[i].ovrLoc.line	= (vsmMatchFormation.EFmtLocVertical)_listOverlapping[i].byLine;		// CG overlapping의 heigt(line)
				SharedData.stTeamInfo.stFmtFormation2.overlap[i].ovrLoc.seq		= (vsmMatchFormation.EFmtLocHorizontal)_listOverlapping[i].bySseq;		// CG overlapping의 width(sseq)
				SharedData.stTeamInfo.stFmtFormation2.overlap[i].ovrType		= (vsmMatchFormation.EFmtOverlapType)_listOverlapping[i].byType;			// CG overlapping 타입
			}
			
			// 포지션 3D 데이터에 넣는다
			_scrSquadMenuStrategy.SetData(SharedData.stTeamInfo.stFmtFormation2);
			
			// 오버래핑 갱신
			_scrSquadMenuStrategy.InitOverlapping();
		}
		
		// Emptied once copied into the formation; the next save rebuilds it.
		_listOverlapping.Clear();
		
		// The current colour effects are copied into _dicEffectPrev for all six categories.
		_scrSquadTeamColor._dicEffectPrev[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF]	= _scrSquadTeamColor._dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF];
		_scrSquadTeamColor._dicEffectPrev[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC]	= _scrSquadTeamColor._dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC];
		_scrSquadTeamColor._dicEffectPrev[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN]	= _scrSquadTeamColor._dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN];
		_scrSquadTeamColor._dicEffectPrev[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY]	= _scrSquadTeamColor._dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY];
		_scrSquadTeamColor._dicEffectPrev[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF]	= _scrSquadTeamColor._dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF];
		_scrSquadTeamColor._dicEffectPrev[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK]		= _scrSquadTeamColor._dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK];
	}
	
	/// <summary>
	/// Sends the key players alone: one int per slot with the player's stored index for the current
	/// lineup, or -1 when the slot is empty. Unlike the full save, it reads the index from STPlayer
	/// instead of looking the player up in the field list.
	/// </summary>
	private void RequestFixKeyPlayer() {
		Int32			iDesignationCnt	= _scrSquadDesignation._listSquadDesignation.Count;
		COut			cOut	= new COut(iDesignationCnt * 4);
		for(int i = 0; i < iDesignationCnt; i++) {
			Defines.STPlayer		stPlayer	= _scrSquadDesignation._listSquadDesignation[i]._stPlayer;
			
			if(null == stPlayer) {
				cOut.AddInt(-1);
			} else if(Defines.E_LINEUP.LEAGUE == _eLineUp) {
				cOut.AddInt(stPlayer.iTeamFormatIdx1);
			} else {
				cOut.AddInt(stPlayer.iTeamFormatIdx2);
			}
		}
		
		_listParam.Clear();
		_listParam.Add((byte)_eLineUp);
		_listParam.Add(cOut.ToArray().Length);
		_listParam.Add(cOut.ToArray());
		Request((int)E_REQUEST_TYPE.E_REQUEST_FIXKEYPLAYER);
	}
	
	/// <summary>
	/// Copies one byte per slot into iKeyPlayerUniqueIndex of the formation selected by byLineUp,
	/// so the server's lineup byte, not _eLineUp, picks the target.
	/// </summary>
	public void ResponseFixKeyPlayer(byte byLineUp, Int32 nLenKeyPlayerFormations, byte[] pchKeyPlayerFormations) {
		if((byte)Defines.E_LINEUP.LEAGUE == byLineUp) {
			for(int i = 0; i < nLenKeyPlayerFormations; i++) {
				SharedData.stTeamInfo.stFmtFormation1.iKeyPlayerUniqueIndex[i]	= pchKeyPlayerFormations[i];
			}
		} else {
			for(int i = 0; i < nLenKeyPlayerFormations; i++) {
				SharedData.stTeamInfo.stFmtFormation2.iKeyPlayerUniqueIndex[i]	= pchKeyPlayerFormations[i];
			}
		}

		AMisc.Progress(false);
	}
	
	/// <summary>
	/// Number of release answers still expected after a save.
	/// </summary>
	private Int32					_iResponseReleasePlayerCount	= 0;
	/// <summary>
	/// Each answer updates iDPoint and removes the released player from SharedData. When the count
	/// reaches zero or below, the list view is refreshed and progress hidden. A single release from
	/// OnTouchDown takes the count from 0 to -1, which also refreshes.
	/// </summary>
	public void ResponseReleasePlayer(Int32 lDpoint, Int64 i64PlayerID) {
		_iResponseReleasePlayerCount--;
		
		SharedData.stTeamInfo.iDPoint	= lDpoint;
		
		Defines.STPlayer		stPlayer	= SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element) {
			return (Int64)element.ui64PlayerID == i64PlayerID;
		});
		
		if(null != stPlayer) {
			SharedData.stTeamInfo.listPlayer.Remove(stPlayer);
		}

		if(0 >= _iResponseReleasePlayerCount) {
			_scrSquadField.UpdateList();
			AMisc.Progress(false);
		}
	}

	/// <summary>
	/// Packs 16 bytes. A leading 1 comes first. Each of the two substitution rows adds an enabled
	/// byte (0 when _bNotUse) and its time, health, position and position-ability indices. Five
	/// zero bytes follow: 1 + 5 + 5 + 5 = 16.
	/// </summary>
	public void RequestTacticAutoChangeOption() {
		COut					cOut	= new COut(16);
		cOut.AddByte(1);
		if(true == _scrSquadMenuSub._scrSquadMenuSub1._bNotUse) {
			cOut.AddByte(0);
		} else {
			cOut.AddByte(1);
		}
		cOut.AddByte((byte)_scrSquadMenuSub._scrSquadMenuSub1._iTimeIndex);
		cOut.AddByte((byte)_scrSquadMenuSub._scrSquadMenuSub1._iHealthIndex);
		cOut.AddByte((byte)_scrSquadMenuSub._scrSquadMenuSub1._iPosIndex);
		cOut.AddByte((byte)_scrSquadMenuSub._scrSquadMenuSub1._iPosABIndex);

		if(true == _scrSquadMenuSub._scrSquadMenuSub2._bNotUse) {
			cOut.AddByte(0);
		} else {
			cOut.AddByte(1);
		}
		cOut.AddByte((byte)_scrSquadMenuSub._scrSquadMenuSub2._iTimeIndex);
		cOut.AddByte((byte)_scrSquadMenuSub._scrSquadMenuSub2._iHealthIndex);
		cOut.AddByte((byte)_scrSquadMenuSub._scrSquadMenuSub2._iPosIndex);
		cOut.AddByte((byte)_scrSquadMenuSub._scrSquadMenuSub2._iPosABIndex);

		// 나머지 5개는 일단 null 채움
		cOut.AddByte((byte)0);
		cOut.AddByte((byte)0);
		cOut.AddByte((byte)0);
		cOut.AddByte((byte)0);
		cOut.AddByte((byte)0);

		_listParam.Clear();
		_listParam.Add((byte)_eLineUp);
		_listParam.Add(cOut.Length);
		_listParam.Add(cOut.ToArray());
		Request((Int32)(E_REQUEST_TYPE.E_REQUEST_TACTIC_AUTO_CHANGEOPTION));
	}
	
	/// <summary>
	/// Replaces the current lineup's auto-change sets with the ones the server returned, starting
	/// at index 0, and marks all options enabled.
	/// </summary>
	public void ResponseTacticAutoChangeOption(Defines.STTacticAutoChangeOptions stTacticAutoChangeOptions) {
		if(Defines.E_LINEUP.LEAGUE == _eLineUp) {
			// 리그 자동변경 데이터
			SharedData.stTeamInfo.stFmtFormation1.stAutoChange.iIsAllOptionEnable	= 1;
			for(int i = 0; i < stTacticAutoChangeOptions._listChangeSet.Count; i++) {
				SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[i]					= stTacticAutoChangeOptions._listChangeSet[i];
				
				SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled	= stTacticAutoChangeOptions._listChangeSet[i].iChangeSetEnabled;
				
				for(int j = 0; j < stTacticAutoChangeOptions._listChangeSet[i].iChangeOption.Length; j++) {
					SharedData.stTeamInfo.stFmtFormation1.stAutoChange.astAutoChangeSet[i].iChangeOption[j]	= stTacticAutoChangeOptions._listChangeSet[i].iChangeOption[j];
				}
			}			
		} else {
			// 자유 자동변경 데이터
			SharedData.stTeamInfo.stFmtFormation2.stAutoChange.iIsAllOptionEnable	= 1;
			for(int i = 0; i < stTacticAutoChangeOptions._listChangeSet.Count; i++) {
				SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[i]					= stTacticAutoChangeOptions._listChangeSet[i];
				
				SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled	= stTacticAutoChangeOptions._listChangeSet[i].iChangeSetEnabled;
				
				for(int j = 0; j < stTacticAutoChangeOptions._listChangeSet[i].iChangeOption.Length; j++) {
					SharedData.stTeamInfo.stFmtFormation2.stAutoChange.astAutoChangeSet[i].iChangeOption[j]	= stTacticAutoChangeOptions._listChangeSet[i].iChangeOption[j];
				}
			}
		}

		AMisc.Progress(false);
	}

	// 선수 아이템 사용 요청
	public void RequestUseItemPlayerItem(int iType, int iItemType, Defines.STItemGroupList stItemGroupList) {
		// Item kinds 21 and 24 are handled; any other kind does nothing. iType 0 targets the
		// single card chosen in the item menu, 1 all players with index below 11, and 2 those with
		// index 11–17. Kind 21 applies to players with health below 100 and kind 24 to contracts
		// with 60 or fewer days left. Replacement-license players are skipped.
		switch(iItemType) {
			case 21:
			switch(iType) {
				case 0:
					// Counts are decremented locally before the server answers. The response
					// handlers then overwrite the slot count with the server's value.
					if(1 <= stItemGroupList._iItemCount) {
						if(null != _scrSquadPlayer1) {
							if(100001 == _scrSquadPlayer1._stPlayer.iLicenseNumber ||
							   100002 == _scrSquadPlayer1._stPlayer.iLicenseNumber) {
								string		strResult	= StringData.GetStringFromGameText("669");
								Toast(strResult, 3.0f);
							} else if(100 > _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.iHealth) {
								stItemGroupList._iItemCount--;
								
								COut		cOut		= new COut(8);
								
								cOut.AddUint64(_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.ui64PlayerID);
								
								_listParam.Clear();
								_listParam.Add((short)stItemGroupList._listInven[0].sInvenSlotID);
								_listParam.Add(cOut.Length);
								_listParam.Add(cOut.ToArray());
								RequestUseItem(Defines.E_SERVICE.CACHE, (Int16)_listParam[0], (Int32)_listParam[1], (byte[])_listParam[2]);
							} else {
								PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 17)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 18)));
							}
						} else {
							PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 19)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 20)));
						}
					} else {
						// The shortage message shows how many items are still missing, here 1
						// minus the count.
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 21)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 22)), 1 - stItemGroupList._iItemCount));
					}
					break;
				case 1:
					// Bulk use needs at least 11 items, or 7 for reserves, even if fewer players
					// qualify. With 8 items, the shortage popup reports 11 - 8 = 3.
					if(11 <= stItemGroupList._iItemCount) {
						int		iSuccessCnt	= 0;
						List<SquadField.STSquadFieldPlayer>	playerList	= _scrSquadField._listPlayerField.Where(row => 11 > row._iTeamFormatIdx).ToList();
						for(int i = 0; i < playerList.Count; i++) {
							if(100 > playerList[i]._stPlayer.iHealth && false == Replacement(playerList[i]._stPlayer.iLicenseNumber)) {
								stItemGroupList._iItemCount--;
								
								COut		cOut		= new COut(8);
								
								cOut.AddUint64(playerList[i]._stPlayer.ui64PlayerID);
								
								_listParam.Clear();
								// Items come from inventory slot 0 while it has any left. Once it
								// is empty, the next item comes from slot 1 and slot 0 is removed
								// from the group, so the former slot 1 becomes slot 0 for the
								// following player.
								if(0 < stItemGroupList._listInven[0].sItemCount) {
									stItemGroupList._listInven[0].sItemCount -= 1;
									
									_listParam.Add((short)stItemGroupList._listInven[0].sInvenSlotID);
								} else {
									stItemGroupList._listInven[1].sItemCount -= 1;
									
									_listParam.Add((short)stItemGroupList._listInven[1].sInvenSlotID);
									
									stItemGroupList._listInven.Remove(stItemGroupList._listInven[0]);
								}
								_listParam.Add(cOut.Length);
								_listParam.Add(cOut.ToArray());
								RequestUseItem(Defines.E_SERVICE.CACHE, (Int16)_listParam[0], (Int32)_listParam[1], (byte[])_listParam[2]);
								iSuccessCnt++;
							}
						}
						
						// Reports how many use requests were sent, not how many the server
						// accepted.
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 23)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 24)), iSuccessCnt));
					} else {
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 21)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 22)), 11 - stItemGroupList._iItemCount));
					}
					break;
				case 2:
					if(7 <= stItemGroupList._iItemCount) {
						int		iSuccessCnt	= 0;
						List<SquadField.STSquadFieldPlayer>	playerList	= _scrSquadField._listPlayerField.Where(row => 11 <= row._iTeamFormatIdx && 18 > row._iTeamFormatIdx).ToList();
						for(int i = 0; i < playerList.Count; i++) {
							if(100 > playerList[i]._stPlayer.iHealth && false == Replacement(playerList[i]._stPlayer.iLicenseNumber)) {
								stItemGroupList._iItemCount--;
								
								COut		cOut		= new COut(8);
								
								cOut.AddUint64(playerList[i]._stPlayer.ui64PlayerID);
								
								_listParam.Clear();
								if(0 < stItemGroupList._listInven[0].sItemCount) {
									stItemGroupList._listInven[0].sItemCount			-= 1;
									
									_listParam.Add((short)stItemGroupList._listInven[0].sInvenSlotID);
								} else {
									stItemGroupList._listInven[1].sItemCount			-= 1;
									
									_listParam.Add((short)stItemGroupList._listInven[1].sInvenSlotID);
									
									stItemGroupList._listInven.Remove(stItemGroupList._listInven[0]);
								}
								_listParam.Add(cOut.Length);
								_listParam.Add(cOut.ToArray());
								RequestUseItem(Defines.E_SERVICE.CACHE, (Int16)_listParam[0], (Int32)_listParam[1], (byte[])_listParam[2]);
								iSuccessCnt++;
							}
						}
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 23)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 24)), iSuccessCnt));
					} else {
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 21)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 22)), 7 - stItemGroupList._iItemCount));
					}
					break;
			}
			break;
			case 24:
			switch(iType) {
				case 0:
					_bUsePop	= true;
					if(1 <= stItemGroupList._iItemCount) {
						if(null != _scrSquadPlayer1) {
							if(100001 == _scrSquadPlayer1._stPlayer.iLicenseNumber ||
							   100002 == _scrSquadPlayer1._stPlayer.iLicenseNumber) {
								string		strResult	= StringData.GetStringFromGameText("669");
								Toast(strResult, 3.0f);
							} else if(60 >= _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.GetLeftContractDays()) {
								stItemGroupList._iItemCount--;
								
								COut		cOut		= new COut(8);
								cOut.AddUint64(_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.ui64PlayerID);
								
								_listParam.Clear();
								_listParam.Add((short)stItemGroupList._listInven[0].sInvenSlotID);
								_listParam.Add(cOut.Length);
								_listParam.Add(cOut.ToArray());
								RequestUseItem(Defines.E_SERVICE.CACHE, (Int16)_listParam[0], (Int32)_listParam[1], (byte[])_listParam[2]);
							} else {
								PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 27)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 28)));
							}
						} else {
							PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 29)), StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 30)));
						}
					} else {
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 31)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 32)), 1 - stItemGroupList._iItemCount));
					}
					break;
				case 1:
					if(11 <= stItemGroupList._iItemCount) {
						int		iSuccessCnt	= 0;
						List<SquadField.STSquadFieldPlayer>	playerList	= _scrSquadField._listPlayerField.Where(row => 11 > row._iTeamFormatIdx).ToList();
						for(int i = 0; i < playerList.Count; i++) {
							if(60 >= playerList[i]._stPlayer.GetLeftContractDays() && false == Replacement(playerList[i]._stPlayer.iLicenseNumber)) {
								stItemGroupList._iItemCount--;
								
								COut		cOut		= new COut(8);
								
								cOut.AddUint64(playerList[i]._stPlayer.ui64PlayerID);
								
								_listParam.Clear();
								if(0 < stItemGroupList._listInven[0].sItemCount) {
									stItemGroupList._listInven[0].sItemCount -= 1;
									
									_listParam.Add((short)stItemGroupList._listInven[0].sInvenSlotID);
								} else {
									stItemGroupList._listInven[1].sItemCount -= 1;
									
									_listParam.Add((short)stItemGroupList._listInven[1].sInvenSlotID);
									
									stItemGroupList._listInven.Remove(stItemGroupList._listInven[0]);
								}
								_listParam.Add(cOut.Length);
								_listParam.Add(cOut.ToArray());
								RequestUseItem(Defines.E_SERVICE.CACHE, (Int16)_listParam[0], (Int32)_listParam[1], (byte[])_listParam[2]);
								iSuccessCnt++;
							}
						}
						
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 33)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 34)), iSuccessCnt));
					} else {
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 31)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 32)), 11 - stItemGroupList._iItemCount));
					}
					break;
				case 2:
					if(7 <= stItemGroupList._iItemCount) {
						int		iSuccessCnt	= 0;
						List<SquadField.STSquadFieldPlayer>	playerList	= _scrSquadField._listPlayerField.Where(row => 11 <= row._iTeamFormatIdx && 18 > row._iTeamFormatIdx).ToList();
						for(int i = 0; i < playerList.Count; i++) {
							if(60 >= playerList[i]._stPlayer.GetLeftContractDays() && false == Replacement(playerList[i]._stPlayer.iLicenseNumber)) {
								stItemGroupList._iItemCount--;
								
								COut		cOut		= new COut(8);
								
								cOut.AddUint64(playerList[i]._stPlayer.ui64PlayerID);
								
								_listParam.Clear();
								if(0 < stItemGroupList._listInven[0].sItemCount) {
									stItemGroupList._listInven[0].sItemCount			-= 1;
									
									_listParam.Add((short)stItemGroupList._listInven[0].sInvenSlotID);
								} else {
									stItemGroupList._listInven[1].sItemCount			-= 1;
									
									_listParam.Add((short)stItemGroupList._listInven[1].sInvenSlotID);
									
									stItemGroupList._listInven.Remove(stItemGroupList._listInven[0]);
								}
								_listParam.Add(cOut.Length);
								_listParam.Add(cOut.ToArray());
								RequestUseItem(Defines.E_SERVICE.CACHE, (Int16)_listParam[0], (Int32)_listParam[1], (byte[])_listParam[2]);
								iSuccessCnt++;
								
							}
						}
						
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 33)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 34)), iSuccessCnt));
					} else {
						PopupOn(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 31)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 32)), 7 - stItemGroupList._iItemCount));
					}
					break;
			}
			break;
		}
	}

	// 선수 아이템 사용 응답
	public void ResponseUseItemPlayerItemInitStat(UInt64 ui64PlayerId, byte byABCondition, short sInvenSlotID, short sItemCount) {
		
		// Applies a condition-item result. The new condition replaces iHealth in SharedData and in
		// the matching field entry, and the card's UpdateSquadPlayerHealth receives the previous
		// value. The inventory slot takes the server's count, or is removed when that count is 0
		// or less. Finally the item menu refreshes, the item target is cleared and progress is
		// hidden.
		Defines.STPlayer	stPlayer	= SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element) {
			return element.ui64PlayerID == ui64PlayerId;
		});
		
		if(null != stPlayer) {
			Int32	 iHealth	= stPlayer.iHealth;

			stPlayer.iHealth	= byABCondition;

			SquadField.STSquadFieldPlayer	stSquadPlayer	= _scrSquadField._listPlayerField.Find(delegate(SquadField.STSquadFieldPlayer element) {
				return element._stPlayer.ui64PlayerID == ui64PlayerId;
			});
			
			if(null != stSquadPlayer) {
				stSquadPlayer._stPlayer.iHealth	= byABCondition;
				stSquadPlayer._go.GetComponent<SquadPlayer>().UpdateSquadPlayerHealth(iHealth);
			}
		}
		
		
		
		Defines.STInven	stInven	= SharedData.listInven.Find(delegate(Defines.STInven element) {
			return element.sInvenSlotID == sInvenSlotID;
		});

		if(null != stInven) {
			if(0 < sItemCount) {
				stInven.sItemCount	= sItemCount;
			} else {
				SharedData.listInven.Remove(stInven);
			}
		}

		_scrSquadMenuItem.Response();
		
		if(null != _scrSquadPlayer1) {
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1	= null;
		}

		AMisc.Progress(false);
	}

	public void ResponseUseItemPlayerItem21(UInt64 ui64PlayerId, byte byABCondition, short sInvenSlotID, short sItemCount) {
		
		// Same handling as ResponseUseItemPlayerItemInitStat, used for item kind 21.
		Defines.STPlayer	stPlayer	= SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element) {
			return element.ui64PlayerID == ui64PlayerId;
		});
		
		if(null != stPlayer) {
			Int32	 iHealth	= stPlayer.iHealth;

			stPlayer.iHealth	= byABCondition;
			
			SquadField.STSquadFieldPlayer	stSquadPlayer	= _scrSquadField._listPlayerField.Find(delegate(SquadField.STSquadFieldPlayer element) {
				return element._stPlayer.ui64PlayerID == ui64PlayerId;
			});
			
			if(null != stSquadPlayer) {
				stSquadPlayer._stPlayer.iHealth	= byABCondition;
				stSquadPlayer._go.GetComponent<SquadPlayer>().UpdateSquadPlayerHealth(iHealth);
			}
		}
		
		
		
		Defines.STInven	stInven	= SharedData.listInven.Find(delegate(Defines.STInven element) {
			return element.sInvenSlotID == sInvenSlotID;
		});

		if(null != stInven) {
			if(0 < sItemCount) {
				stInven.sItemCount	= sItemCount;
			} else {
				SharedData.listInven.Remove(stInven);
			}
		}

		_scrSquadMenuItem.Response();
		
		if(null != _scrSquadPlayer1) {
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1	= null;
		}

		AMisc.Progress(false);
	}

	public void ResponseUseItemPlayerItem23(UInt64 ui64PlayerId, byte byCostLevel, int[] aiAbValues, int[] afPosAbValues, short sInvenSlotID, short sItemCount) {
		// Applies a result that rewrites the cost level and ability values 0–23, both in
		// SharedData and in the matching field entry, so aiAbValues must hold at least 24 values.
		// Inventory and selection are then updated as in the other item responses.
		Defines.STPlayer	stPlayer	= SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element) {
			return element.ui64PlayerID == ui64PlayerId;
		});
		
		if(null != stPlayer) {
			stPlayer.iCostLevel	= byCostLevel;

			stPlayer.aiAbValues[0]			= aiAbValues[0];
			stPlayer.aiAbValues[1]			= aiAbValues[1];
			stPlayer.aiAbValues[2]			= aiAbValues[2];
			stPlayer.aiAbValues[3]			= aiAbValues[3];
			stPlayer.aiAbValues[4]			= aiAbValues[4];
			stPlayer.aiAbValues[5]			= aiAbValues[5];
			stPlayer.aiAbValues[6]			= aiAbValues[6];
			stPlayer.aiAbValues[7]			= aiAbValues[7];
			stPlayer.aiAbValues[8]			= aiAbValues[8];
			stPlayer.aiAbValues[9]			= aiAbValues[9];
			stPlayer.aiAbValues[10]			= aiAbValues[10];
			stPlayer.aiAbValues[11]			= aiAbValues[11];
			stPlayer.aiAbValues[12]			= aiAbValues[12];
			stPlayer.aiAbValues[13]			= aiAbValues[13];
			stPlayer.aiAbValues[14]			= aiAbValues[14];
			stPlayer.aiAbValues[15]			= aiAbValues[15];
			stPlayer.aiAbValues[16]			= aiAbValues[16];
			stPlayer.aiAbValues[17]			= aiAbValues[17];
			stPlayer.aiAbValues[18]			= aiAbValues[18];
			stPlayer.aiAbValues[19]			= aiAbValues[19];
			stPlayer.aiAbValues[20]			= aiAbValues[20];
			stPlayer.aiAbValues[21]			= aiAbValues[21];
			stPlayer.aiAbValues[22]			= aiAbValues[22];
			stPlayer.aiAbValues[23]			= aiAbValues[23];
			
			SquadField.STSquadFieldPlayer	stSquadPlayer	= _scrSquadField._listPlayerField.Find(delegate(SquadField.STSquadFieldPlayer element) {
				return element._stPlayer.ui64PlayerID == ui64PlayerId;
			});
			
			if(null != stSquadPlayer) {
				stSquadPlayer._stPlayer.iCostLevel	= byCostLevel;
				
				stSquadPlayer._stPlayer.aiAbValues[0]		= aiAbValues[0];
				stSquadPlayer._stPlayer.aiAbValues[1]		= aiAbValues[1];
				stSquadPlayer._stPlayer.aiAbValues[2]		= aiAbValues[2];
				stSquadPlayer._stPlayer.aiAbValues[3]		= aiAbValues[3];
				stSquadPlayer._stPlayer.aiAbValues[4]		= aiAbValues[4];
				stSquadPlayer._stPlayer.aiAbValues[5]		= aiAbValues[5];
				stSquadPlayer._stPlayer.aiAbValues[6]		= aiAbValues[6];
				stSquadPlayer._stPlayer.aiAbValues[7]		= aiAbValues[7];
				stSquadPlayer._stPlayer.aiAbValues[8]		= aiAbValues[8];
				stSquadPlayer._stPlayer.aiAbValues[9]		= aiAbValues[9];
				stSquadPlayer._stPlayer.aiAbValues[10]		= aiAbValues[10];
				stSquadPlayer._stPlayer.aiAbValues[11]		= aiAbValues[11];
				stSquadPlayer._stPlayer.aiAbValues[12]		= aiAbValues[12];
				stSquadPlayer._stPlayer.aiAbValues[13]		= aiAbValues[13];
				stSquadPlayer._stPlayer.aiAbValues[14]		= aiAbValues[14];
				stSquadPlayer._stPlayer.aiAbValues[15]		= aiAbValues[15];
				stSquadPlayer._stPlayer.aiAbValues[16]		= aiAbValues[16];
				stSquadPlayer._stPlayer.aiAbValues[17]		= aiAbValues[17];
				stSquadPlayer._stPlayer.aiAbValues[18]		= aiAbValues[18];
				stSquadPlayer._stPlayer.aiAbValues[19]		= aiAbValues[19];
				stSquadPlayer._stPlayer.aiAbValues[20]		= aiAbValues[20];
				stSquadPlayer._stPlayer.aiAbValues[21]		= aiAbValues[21];
				stSquadPlayer._stPlayer.aiAbValues[22]		= aiAbValues[22];
				stSquadPlayer._stPlayer.aiAbValues[23]		= aiAbValues[23];
			}
		}
		
		
		
		Defines.STInven	stInven	= SharedData.listInven.Find(delegate(Defines.STInven element) {
			return element.sInvenSlotID == sInvenSlotID;
		});
		
		if(null != stInven) {
			if(0 < sItemCount) {
				stInven.sItemCount	= sItemCount;
			} else {
				SharedData.listInven.Remove(stInven);
			}
		}
		
		_scrSquadMenuItem.Response();
		
		if(null != _scrSquadPlayer1) {
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1	= null;
		}
		
		AMisc.Progress(false);
	}

	public void ResponseUseItemPlayerItem24(UInt64 ui64PlayerId, Int32 iContractEndTime , short sInvenSlotID, short sItemCount) {
		
		// Stores the new contract end time in SharedData and in the field entry, updates the
		// inventory slot, and clears the item target. When the item came from the item buttons
		// (_bUsePop), it then shows a completion popup naming the item.
		Defines.STPlayer	stPlayer	= SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element) {
			return element.ui64PlayerID == ui64PlayerId;
		});
		
		if(null != stPlayer) {
			stPlayer.iContractEndTime	= iContractEndTime;

			SquadField.STSquadFieldPlayer	stSquadPlayer	= _scrSquadField._listPlayerField.Find(delegate(SquadField.STSquadFieldPlayer element) {
				return element._stPlayer.ui64PlayerID == ui64PlayerId;
			});
			
			if(null != stSquadPlayer) {
				stSquadPlayer._stPlayer.iContractEndTime	= iContractEndTime;
			}
		}
		
		Defines.STInven	stInven	= SharedData.listInven.Find(delegate(Defines.STInven element) {
			return element.sInvenSlotID == sInvenSlotID;
		});

		if(null != stInven) {
			if(0 < sItemCount) {
				stInven.sItemCount	= sItemCount;
			} else {
				SharedData.listInven.Remove(stInven);
			}
		}

		_scrSquadMenuItem.Response();
		
		if(null != _scrSquadPlayer1) {
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1	= null;
		}
		
		AMisc.Progress(false);

		if(true == _bUsePop) {
			_bUsePop		= false;

			string		strName		= StringData.dicItemInfo[stInven.iItemID].GetName() + " " + AMiscGame.GetGameText(382);
			string		strComplete	= AMiscGame.GetGameText(1044);

			T3Popup			pPopup		= T3Popup.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK, "T3Popup");
			pPopup.SetText(string.Empty, string.Format(strComplete, strName));
			pPopup.SetButtonTag(T3BaseButtonTAG.POPUP_CLOSE, T3BaseButtonTAG.POPUP_CLOSE);
		}
	}

	public void ResponseContract(Int32 lLeftFund, Dictionary<UInt64, Int32> dicContract) {
		// Applies a contract extension for the player chosen in OnTouchDown. When the server's map
		// includes that player, the end time, remaining funds (iFPoint) and card back are updated.
		// The toast is shown either way, and the selection is then cleared.
		if(null != _stSelectPlayer) {
			if(dicContract.ContainsKey(_stSelectPlayer.ui64PlayerID)) {
				_stSelectPlayer.iContractEndTime	= dicContract[_stSelectPlayer.ui64PlayerID];
				SharedData.stTeamInfo.iFPoint		= lLeftFund;
				AMiscGame.SetCardRear("FieldCard/Card/PlayerRear", _stSelectPlayer, _scrSquadField._circleCard, false);
			}
			
			Toast(string.Format(StringData.GetStringFromGameText(T3Lua.GetString("CONTRACTRELEASE", 1)), _stSelectPlayer.GetPlayerName()), 3.0f);
			
			_stSelectPlayer	= null;
		}

		AMisc.Progress(false);
	}
	
	/// <summary>
	/// Resets the colour panel to colours 0 and lets the field reset its own colour state.
	/// </summary>
	public void ErrorTeamColor() {
		_scrSquadTeamColor.InitTeamColor(0, 0, false);
		
		_scrSquadField.ErrorTeamColor();
	}
	
	/// <summary>
	/// Re-initialises the key-player panel with the current first-open flag.
	/// </summary>
	public void ErrorDesignation() {
		_scrSquadDesignation.Init(_bSquadDesignationInit);
	}
	
	/// <summary>
	/// true sets the unsaved flag once and attaches the highlight effect to the save button at a
	/// fixed local offset; repeated true calls do nothing more. false clears the flag, destroys the
	/// effect and drops the auto-lineup snapshot, so UndoActionMenuAuto has nothing to restore
	/// after a save.
	/// </summary>
	public void SquadChange(bool bSquadChange) {
		if(bSquadChange) {
			if(false == _bSquadChange) {
				_bSquadChange	= true;
				_bSquadChangeEffect = EffectPlay("Effect/prefab/Etc/SaveTouch");
				_bSquadChangeEffect.transform.parent		= _scrSquadField._btnMenuSave.gameObject.transform;
				_bSquadChangeEffect.transform.localPosition	= new Vector3(20.0f, -5.0f, -100.0f);
			}
		} else {
			_bSquadChange	= false;
			GameObject.Destroy(_bSquadChangeEffect);
			_bSquadChangeEffect = null;
			_dicAutoTeamFormatIdx   = null;
		}
	}

	/// <summary>
	/// Locks input for fTime seconds using Invoke rather than an iTween timer. It is public so
	/// other components can pause the screen.
	/// </summary>
	public void SetTouchLock(float fTime) {
		_bTouchLock	= true;
		Invoke("TouchLockFalse", fTime);
	}

	/// <summary>
	/// Instantiates the prefab at strPath and strips the "(Clone)" suffix from its name. It parents
	/// the effect to this scene with the effect's own local position, then starts EffectCoroutine,
	/// which plays the animation 0.2 s later.
	/// </summary>
	GameObject EffectPlay(string strPath) {
		GameObject		goEffect	= (GameObject)GameObject.Instantiate(Resources.Load(strPath));
		goEffect.name				= goEffect.name.Replace("(Clone)", string.Empty);
		Vector3			vec3Rotate	= goEffect.transform.localPosition;
		
		T3BaseObject.SetParent(goEffect, this.gameObject, vec3Rotate);
		
		StartCoroutine(EffectCoroutine(goEffect));
		return					goEffect;
	}

	IEnumerator EffectCoroutine(GameObject go) {
		yield return new WaitForSeconds(0.2f);
		
		AMisc.PlayAni(go);
	}

}
