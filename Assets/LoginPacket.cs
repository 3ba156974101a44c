/*
 * Three shop popups live here: a purchase-result popup, a confirm-to-buy popup that doubles as the
 * team-name entry for item type 35, and a timed item-reveal scene. The first two are built by a
 * static InstantiatePrefab that loads a Resources prefab and stores parameters. Each registers
 * itself through its static _this with SMainMenu in Awake, and opens by scaling its panel from 0.8
 * to 1 with iTween. Closing scales the panel to zero, and iTween's completion callback then does
 * the follow-up work: routing back to SHome or SShop, or running a stored action. The reveal scene
 * chains timed iTween callbacks from Play1 to Play2, and a tap can jump ahead or close it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Result popup whose title and description come from numbered SSHOP_POPUP game-text entries,
/// filled in by MoveIn, InitSuccess, InitFailded or InitError.
/// </summary>
public class ShopPopup : T3Popup
{
	/// <summary>
	/// Holds the live popup instance, not an asset. It is created on the first InstantiatePrefab
	/// and reused while it compares non-null. After Destroy(gameObject) in MoveOutTweenEnd, Unity's
	/// overloaded null test makes it null again, so the next call builds a fresh one.
	/// </summary>
	public static GameObject _goPrefab;
	public GameObject		_goPopup;
	public T3DynamicFont	_dfontTitle;
	public T3DynamicFont	_dfontDescription;
	public T3DynamicFont	_dfontDescription2;
	public T3DynamicFont	_dfontConform;
	/// <summary>
	/// Set by MoveIn and invoked once the close tween ends; its return value decides whether the
	/// default back action still runs.
	/// </summary>
	LoginNet.DelegateRunResponseBuyItems _delRunResponseBuyItems;
	/// <summary>
	/// Set through SetPopupType; 1 returns to SHome, any other value including the default 0
	/// returns to SShop.
	/// </summary>
	int _iPopupType;
	/// <summary>
	/// Set on the first confirm tap and cleared in MoveOutTweenEnd, so repeated taps during the
	/// close cannot request BackScene again.
	/// </summary>
	bool _bTweenEnd	= false;
	public static ShopPopup _this = null;

	/// <summary>
	/// The first element of aParam must be a boxed Vector3, because PreStart casts aoParam[0] to
	/// one for the popup's local position.
	/// </summary>
	public static void InstantiatePrefab( params object[] aParam )
	{
		if( null == _goPrefab )
		{
			_goPrefab = ( GameObject )Instantiate( Resources.Load( "Prefab/Shop/ShopPopup" ) );
			_goPrefab.name = "ShopPopup";
		}
		ShopPopup script = _goPrefab.GetComponent<ShopPopup>();
		script._bAbleHardBackButton = true;
		script._bAbleBackScene = true;
		script.SetPreStartParams( aParam );
	}

	/// <summary>
	/// An empty parameter array throws IndexOutOfRangeException here, and a non-Vector3 first
	/// element throws InvalidCastException.
	/// </summary>
	protected override void PreStart( object[] aoParam )
	{
		base.PreStart( aoParam );

		Vector3 vec3Pos = ( Vector3 )aoParam[0];
		transform.localPosition = vec3Pos;
	}
	public override void Awake()
	{
		base.Awake();
		_this = this;
		// The popup registers with the main menu here; MoveOutTweenEnd undoes this with ClearPopup
		// before destroying the object.
		SMainMenu._this.AddPopup( _this );
	}
	
	public override void Back()
	{
		MoveOut();
	}
	/// <summary>
	/// A store item id with no match in SharedData.listItems makes stItem null, and the generic
	/// texts 3 and 4 are shown instead.
	/// </summary>
	public void MoveIn( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID )
	{
		_delRunResponseBuyItems = delRunResponseBuyItems;

		// 루레성공
		Defines.STItems stItem = SharedData.listItems.Find( element => element._iItemID == nStoreItemID );
		// The icon setter runs before the null check, so it also receives null when the id is not
		// found.
		AMiscGame.SetItem( "ShopPopup/Popup/ItemIcon", stItem, 1f );

		if( stItem != null ) {

			string strDesc = string.Empty;
			// The free-roulette flag picks texts 15/16 instead of 1/2; MoveOut clears it, so the
			// roulette wording applies only to this popup.
			if( SShop._this._scrShopList._bFreeRoulette ) {
				AMisc.SetTextDynamic( _dfontTitle, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 15) ), stItem._strItemName ) );
				strDesc = string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 16) ), stItem._strItemDescription );
			} else {
				AMisc.SetTextDynamic( _dfontTitle, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 1) ), stItem._strItemName ) );
				strDesc = string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 2) ), stItem._strItemDescription );
			}
			// _strItemDescription2 must not be null, since its Length is read. For "Desc" and "x"
			// the result is "Desc<c:888888ff>\n(x)</c>", which puts the second note on its own
			// grey line.
			if( 0 < stItem._strItemDescription2.Length ) {
				strDesc = string.Format( "{0}<c:888888ff>\n({1})</c>", strDesc, stItem._strItemDescription2 );
			}

			AMisc.SetTextDynamic( _dfontDescription, strDesc );
		} else {

			AMisc.SetTextDynamic( _dfontTitle, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 3) ) ) );
			AMisc.SetTextDynamic( _dfontDescription, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 4) ) ) );
		}
		AMiscGame.SetGameText( _dfontConform, 572 );

		// The panel starts at 0.8 scale and easeOutBack overshoots slightly before settling at 1
		// over 0.2 seconds.
		_goPopup.transform.localScale = new Vector3( 0.8f, 0.8f, 1f );
		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 1f, "y", 1f,
		   									   "easeType", iTween.EaseType.easeOutBack, "time", 0.2f ) );
	}
	/// <summary>
	/// Shrinks the panel to zero in 0.2 seconds. iTween then calls MoveOutTweenEnd by name on this
	/// gameObject, which performs the actual return and destruction.
	/// </summary>
	public bool MoveOut()
	{
		if( SShop._this._scrShopList._bFreeRoulette ) {
			SShop._this._scrShopList._bFreeRoulette = false;
		}

		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 0f, "y", 0f,
		   									   "easeType", iTween.EaseType.easeInBack, "time", 0.2f,
											   "oncompletetarget", gameObject, "oncomplete", "MoveOutTweenEnd" ) );
		return false;
	}

	void MoveOutTweenEnd()
	{
		if( _delRunResponseBuyItems != null ) {
			// A delegate returning true has handled the follow-up itself, so the back action is
			// skipped. A false result, or no delegate at all, falls through to BackActionShopPopup
			// on the screen chosen by _iPopupType.
			if( _delRunResponseBuyItems() == false ) {
				switch( _iPopupType )
				{
				case 1:
					SHome._this.BackActionShopPopup();
					break;
				default:
					SShop._this.BackActionShopPopup();
					break;
				}
			}
		} else {
			switch( _iPopupType )
			{
			case 1:
				SHome._this.BackActionShopPopup();
				break;
			default:
				SShop._this.BackActionShopPopup();
				break;
			}
		}
		_bTweenEnd = false;
		// ClearPopup runs before Destroy so the main menu no longer tracks this popup once it is
		// gone.
		SMainMenu._this.ClearPopup();
		Destroy( gameObject );
	}

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag )
		{
		case 9801:	// 확인버튼
		case 9802:	// 확인버튼
			// Closing is requested through SMainMenu.BackScene rather than MoveOut directly; it is
			// ignored if the main menu is gone or a close is already pending.
			if( null != SMainMenu._this && !_bTweenEnd ) {
				_bTweenEnd = true;
				SMainMenu._this.BackScene( true, false );
			}
			break;
		}
	}
	public void SetPopupType(int iPopupType)
	{
		_iPopupType = iPopupType;
	}
	/// <summary>
	/// Recenters the panel in x and y while keeping its z depth, replays the open tween, shows the
	/// success texts 1 and 2, and reports the purchase through FBPlugin only when the item was
	/// found.
	/// </summary>
	public void InitSuccess(int nStoreItemID)
	{
		_goPopup.transform.localPosition = new Vector3( 0f, 0f, _goPopup.transform.localPosition.z );
		_goPopup.transform.localScale = new Vector3( 0.8f, 0.8f, 1f );
		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 1f, "y", 1f,
		   									   "easeType", iTween.EaseType.easeOutBack, "time", 0.2f ) );

		Defines.STItems stItem = SharedData.listItems.Find( element => element._iItemID == nStoreItemID );
		AMiscGame.SetItem( "ShopPopup/Popup/ItemIcon", stItem, 0.95f );
		
		if( stItem != null ) {
			AMisc.SetTextDynamic( _dfontTitle, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 1) ), stItem._strItemName ) );
			AMisc.SetTextDynamic( _dfontDescription, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 2) ), stItem._strItemDescription ) );
		} else {
			AMisc.SetTextDynamic( _dfontTitle, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 3) ) ) );
			AMisc.SetTextDynamic( _dfontDescription, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 4) ) ) );
		}
		AMiscGame.SetGameText( _dfontConform, 572 );

		if( stItem != null ) {
			FBPlugin.instance.Log_Purchased( stItem._strCurrencyValue, stItem._strCurrencyMark );
		}
	}
	/// <summary>
	/// Shows the failure texts 5 and 6, or the generic 3 and 4 when the item id is unknown, using
	/// the same recentre and tween as InitSuccess.
	/// </summary>
	public void InitFailded(int nStoreItemID)
	{
		_goPopup.transform.localPosition = new Vector3( 0f, 0f, _goPopup.transform.localPosition.z );
		_goPopup.transform.localScale = new Vector3( 0.8f, 0.8f, 1f );
		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 1f, "y", 1f,
		   									   "easeType", iTween.EaseType.easeOutBack, "time", 0.2f ) );

		Defines.STItems stItem = SharedData.listItems.Find( element => element._iItemID == nStoreItemID );
		AMiscGame.SetItem( "ShopPopup/Popup/ItemIcon", stItem, 0.95f );
		if( stItem != null ) {
			AMisc.SetTextDynamic( _dfontTitle, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 5) ), stItem._strItemName ) );
			AMisc.SetTextDynamic( _dfontDescription, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 6) ), stItem._strItemDescription ) );
		} else {
			AMisc.SetTextDynamic( _dfontTitle, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 3) ) ) );
			AMisc.SetTextDynamic( _dfontDescription, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 4) ) ) );
		}
		AMiscGame.SetGameText( _dfontConform, 572 );
	}
	/// <summary>
	/// Shows the same texts as InitFailded: 5 and 6 for a known item, 3 and 4 otherwise.
	/// </summary>
	public void InitError(int nStoreItemID, int enumResult)
	{
		_goPopup.transform.localPosition = new Vector3( 0f, 0f, _goPopup.transform.localPosition.z );
		_goPopup.transform.localScale = new Vector3( 0.8f, 0.8f, 1f );
		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 1f, "y", 1f,
		   									   "easeType", iTween.EaseType.easeOutBack, "time", 0.2f ) );

		Defines.STItems stItem = SharedData.listItems.Find( element => element._iItemID == nStoreItemID );
		AMiscGame.SetItem( "ShopPopup/Popup/ItemIcon", stItem, 0.95f );
		if( stItem != null ) {
			AMisc.SetTextDynamic( _dfontTitle, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 5) ), stItem._strItemName ) );
			AMisc.SetTextDynamic( _dfontDescription, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 6) ), stItem._strItemDescription ) );
		} else {
			AMisc.SetTextDynamic( _dfontTitle, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 3) ) ) );
			AMisc.SetTextDynamic( _dfontDescription, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 4) ) ) );
		}
		AMiscGame.SetGameText( _dfontConform, 572 );
	}
}

/// <summary>
/// Buy-confirmation popup showing price and currency icon. For item type 35 it also serves as the
/// team-name change dialog, using the touch-screen keyboard.
/// </summary>
public class ShopPopupBuy : T3Popup
{
	public static ShopPopupBuy _this;
	public static GameObject _goPrefab;
	/// <summary>
	/// Static because InstantiatePrefab stores it before the instance exists, and PreStart later
	/// passes it to Init.
	/// </summary>
	static Defines.STItems _stItems;
	public GameObject		_goPopup;
	public T3DynamicFont	_dfontTitle;
	public T3DynamicFont	_dfontDescription;
	public exSprite			_sprGold;
	public T3DynamicFont	_dfontGold;
	public T3DynamicFont	_dfontBuy;
	public T3DynamicFont	_dfontCancel;
	public T3DynamicFont _dfontOK;
	public GameObject _goNamebg;
	public GameObject _goItemIcon;
	public GameObject _goBtnbuy;
	public GameObject _goBtnCancel;
	public GameObject _goBtnOK;
	public GameObject _goBG1;
	public GameObject _goBG2;
	public T3DynamicFont	_fontTeamName;
	private TouchScreenKeyboard _touchKeyboard = null;
	bool _bShowInputEditor = false;

	/// <summary>
	/// Action run after the close tween finishes; Init resets it to null, and only the name-change
	/// branch sets it, to reopen the buy popup.
	/// </summary>
	ShopPopupBuy.Action _action;

	public void SetAction(ShopPopupBuy.Action action)
	{
		_action = action;
	}
	public delegate void Action();


	/// <summary>
	/// Returns null while a ShopPopupBuy is still registered in _this, or when the prefab fails to
	/// load; otherwise returns the script with its parameters queued.
	/// </summary>
	public static ShopPopupBuy InstantiatePrefab( GameObject goParent, Defines.STItems stItem, params object[] aParam )
	{
		if( null != _this ) {
			return null;
		}
		if( null == _goPrefab ) {
			_goPrefab = ( GameObject )Instantiate( Resources.Load( "Prefab/Shop/ShopPopupBuy" ) );
		}
		if( null == _goPrefab ) {
			return null;
		}

		T3BaseObject.SetParent( _goPrefab, goParent );
		_stItems = stItem;
		// The one-buy flag is cleared on open and again when the close tween completes; the club's
		// emblem and kit screens open this popup with no shop list.
		if( null != ShopList._this ) {
			ShopList._this._bOnebuyButton = false;
		}
		ShopPopupBuy script = _goPrefab.GetComponent<ShopPopupBuy>();
		script.SetPreStartParams( aParam );
		return script;
	}

	public override void Awake()
	{
		base.Awake();
		_this = this;
		SMainMenu._this.AddPopup( _this );
	}
	/// <summary>
	/// Depends on InstantiatePrefab having stored _stItems first, since Init dereferences it
	/// without a null check.
	/// </summary>
	protected override void PreStart( object[] aoParam )
	{
		base.PreStart( aoParam );
		Init(_stItems);

		AMiscGame.SetGameText( _dfontBuy, 54 );

		TweenIn( gameObject.transform.parent.gameObject );
	}
	
	public override void Update()
	{
		if( _bShowInputEditor ) {
			UpdateKey();
		}
	}

	/// <summary>
	/// Runs only after the system keyboard reports done. Its text is copied into
	/// SShop._strChangeTeamName and the name label, and the handle is dropped so the same result is
	/// not applied twice. A null text just drops the handle.
	/// </summary>
	void UpdateKey()
	{
		if( null != _touchKeyboard && _touchKeyboard.done ) {

			string strEditText = _touchKeyboard.text;
			if( null == strEditText ) {
				_touchKeyboard = null;
				return;
			}

			SShop._this._strChangeTeamName = strEditText;
			
			_fontTeamName.text = strEditText;
			_fontTeamName.Commit();

			_touchKeyboard = null;
		}
	}

	/// <summary>
	/// Always clears the name label. Passing true shows the name background and opens the keyboard
	/// with empty initial text; false hides it and forgets any open keyboard handle.
	/// </summary>
	public void EnableKeyboard( bool bShowInputEditor )
	{
		_fontTeamName.text = string.Empty;
		_bShowInputEditor = bShowInputEditor;
        
		if( true == _bShowInputEditor ) {
			_goNamebg.SetActive(true);
			_touchKeyboard = TouchScreenKeyboard.Open( string.Empty );
		} else {
			_goNamebg.SetActive(false);
			_touchKeyboard = null;
		}
	}

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		if( T3Loading.IsRun() ) {
			return; // 로딩중엔 변화시키지 않음.
		}

		switch( button.iTag )
		{
		case 1111:	// 구매버튼
			EnableKeyboard( true );
			break;
		}
	}

	/// <summary>
	/// Resets the popup to the buy/cancel layout with no action. Item type 35 then switches to the
	/// name layout in one of three states; other types show the icon and a left-top description.
	/// </summary>
	public void Init( Defines.STItems stItem )
	{
		AMisc.SetTextDynamic( _dfontTitle, string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 7) ), stItem._strItemName ) );
		string info = string.Format( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 8) ), stItem._strItemDescription );
		if( 0 < stItem._strItemDescription2.Length ) {
			info = string.Format( "{0}<c:888888ff>\n({1})</c>", info, stItem._strItemDescription2 );
		}

		SetAction(null);
		_sprGold.renderer.enabled = true;
		_goBtnbuy.SetActive(true);
		_goBtnCancel.SetActive(true);
		_goBtnOK.SetActive(false);

		// This branch reads ShopList._this without a null check, so it requires an open ShopList.
		if( stItem._iItemType == 35 ) {
			_goBG2.SetActive(true);
			_goBG1.SetActive(false);

			_dfontDescription.transform.localPosition = new Vector3(0f, 20f, -1f);
			_dfontDescription._Anchor = T3DynamicFont.AlignAnchor.Center;
			_goItemIcon.SetActive(false);
		
			// The already-bought flag is consumed here, set back to false, so this OK-only state
			// shows once per setting.
			if( true == ShopList._this._bAlreadyBuyNamePop ) {
				// 이미상점에서 구입한 아이템임.
				AMiscGame.SetGameText( _dfontTitle, 169 );
                ShopList._this._bAlreadyBuyNamePop = false;
				_goNamebg.SetActive(true);
				_goBtnOK.SetActive(true);
				_goBtnbuy.SetActive(false);
				_goBtnCancel.SetActive(false);
				AMiscGame.SetGameText( _dfontOK, 572 );
			} else if( true == SharedData.stTeamInfo.bTeamNameChange && false == ShopList._this._bChangeNamePop  ) {
                // 변경가능하고, 팀이름 변경창이 열린 상태가 아닐경우

				AMiscGame.SetGameText( _dfontTitle, 1200 );   
				// When a name change is allowed and no change dialog is open, the description
				// becomes game text 683. The buy type is set to 0, and closing with OK reopens a
				// buy popup through ShopList.InstantiateShopPopupBuy.
				info = StringData.GetStringFromGameText("683");
				ShopList._this._iShopPopupBuyType = 0;
                SetAction(ShopList._this.InstantiateShopPopupBuy);

				_goNamebg.SetActive(false);
				EnableKeyboard( false );
				
				_goBtnOK.SetActive( true );
				_goBtnbuy.SetActive(false);
				_goBtnCancel.SetActive(false);

				AMiscGame.SetGameText( _dfontOK, 572 );
			} else {
				// Otherwise the name background stays visible with the default buy and cancel
				// buttons.
				AMiscGame.SetGameText(_dfontTitle, 169);
				_goNamebg.SetActive(true);
			}
			
		} else {
			_goBG1.SetActive(true);
			_goBG2.SetActive(false);
			_goNamebg.SetActive(false);
			_goItemIcon.SetActive(true);
			EnableKeyboard(false);
			AMiscGame.SetItem("ShopPopupBuy/Popup/ItemIcon", stItem, 1f);
			
			_dfontDescription.transform.localPosition = new Vector3(-70f, 100f, -1f);
			_dfontDescription._Anchor = T3DynamicFont.AlignAnchor.Left_T;
		}

		AMisc.SetTextDynamic( _dfontDescription, info );

		// The currency type picks the icon. useAtlas decides between a loose texture path and an
		// atlas sprite name, and the value string is shown unchanged.
		switch( stItem._iCurrencyType ) {
		case 1:	// 티켓
			if( false == _sprGold.useAtlas ) {
				AMisc.SetImage( _sprGold, string.Format( "Images/Home/home_top_fp" ), false );
			} else {
				AMisc.SetAtlasImage( _sprGold, "atlas_top_fp" );
			}
			AMisc.SetTextDynamic( _dfontGold, string.Format( "{0}", stItem._strCurrencyValue ) );
			break;
		case 2:	// 응원
			if( false == _sprGold.useAtlas ) {
				AMisc.SetImage( _sprGold, string.Format( "Images/Home/home_top_dp" ), false );
			} else {
				AMisc.SetAtlasImage( _sprGold, "atlas_top_dp" );
			}
			AMisc.SetTextDynamic( _dfontGold, string.Format( "{0}", stItem._strCurrencyValue ) );
			break;
		case 3:	// 코인
			if( false == _sprGold.useAtlas ) {
				AMisc.SetImage( _sprGold, string.Format( "Images/Home/home_top_gb" ), false );
			} else {
				AMisc.SetAtlasImage( _sprGold, "atlas_top_gb" );
			}
			AMisc.SetTextDynamic( _dfontGold, string.Format( "{0}", stItem._strCurrencyValue ) );
			break;
		case 4:	// 광고
			if( false == _sprGold.useAtlas ) {
				AMisc.SetImage( _sprGold, string.Format( "Images/Home/home_top_sp" ), false );
			} else {
				AMisc.SetAtlasImage( _sprGold, "atlas_top_sp" );
			}
			AMisc.SetTextDynamic( _dfontGold, string.Format( "{0}", stItem._strCurrencyValue ) );
			break;
		case 9:	// 라인인앱구매
			if( false == _sprGold.useAtlas ) {
				AMisc.SetImage( _sprGold, AMiscGame._texTrans, false );
			} else {
				_sprGold.renderer.enabled = false;
			}
			// Asks the LINE plugin for the price twice. The false form is written back into the
			// passed item's _strCurrencyValue, and the true form is what the label shows.
			string strLinePriceNum = T3LinePlugin.LineGetPrice( stItem._strPurchaseID_android, false );
			stItem._strCurrencyValue = strLinePriceNum;
			string strLinePrice = T3LinePlugin.LineGetPrice( stItem._strPurchaseID_android, true );
			AMisc.SetTextDynamic( _dfontGold, strLinePrice );
			break;
		default: {
				// Unrecognised currency types hide the icon but still show the raw value.
				_sprGold.renderer.enabled = false;
				AMisc.SetTextDynamic( _dfontGold, string.Format( "{0}", stItem._strCurrencyValue ) );
			}
			break;
		}
		// The cancel label comes from network message 48 when that entry is loaded, else a dash.
		if( StringData.dicNetworkMsg.ContainsKey( 48 ) ) {
			AMisc.SetTextDynamic( _dfontCancel, StringData.dicNetworkMsg[48].GetDesc() );
		} else {
			AMisc.SetTextDynamic( _dfontCancel, "-" );
		}
	}

	public override void TweenIn( GameObject goParent )
	{
		_goPopup.transform.localScale = new Vector3( 0.8f, 0.8f, 1f );
		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 1f, "y", 1f,
		   									   "easeType", iTween.EaseType.easeOutBack, "time", 0.2f ) );
	}

	public override void Back()
	{
		if( null != this ) {
			TweenOut( gameObject.transform.parent.gameObject, true );
		}
	}

	/// <summary>
	/// The completion callback receives true through oncompleteparams.
	/// </summary>
	public override void TweenOut( GameObject goParent, bool bDestroy = true )
	{
		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 0f, "y", 0f,
		   									   "easeType", iTween.EaseType.easeInBack, "time", 0.2f,
										   	   "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true ) );
	}

	/// <summary>
	/// The one-buy flag is cleared before the base close handling, and _action runs last, after it.
	/// </summary>
	public override void OnTweenOutComplete( bool bDestroy )
	{
		if( null != ShopList._this ) {
			ShopList._this._bOnebuyButton = false;
		}

		base.OnTweenOutComplete( bDestroy );

		if( _action != null ) {
			_action();
		}
	}
}

/// <summary>
/// Full-screen reveal of a received item. Init waits 0.2 seconds, Play1 plays the first effect for
/// 2.7 seconds, then Play2 swaps effects and grows the item icon, so the reveal starts 2.9 seconds
/// after Init unless a tap skips ahead.
/// </summary>
public class ShopUseItemDP : PopupScene
{
	enum E_SCENE_TYPE
	{
		E_SCENE_READY = 100,
		E_SCENE_PLAY1 = 101,
		E_SCENE_PLAY2 = 102,
		E_SCENE_PLAY3 = 103,
		E_SCENE_PLAY4 = 104
	};

	public GameObject _goItem;
	public GameObject _goBG;
	public T3DynamicFont _dfontItemDescription;

	GameObject _goEffect1;
	GameObject _goEffect2;
	Defines.STItems _stItems;
	/// <summary>
	/// Tracks progress so taps before the reveal skip to it and taps after it close the scene.
	/// </summary>
	E_SCENE_TYPE _eSceneType = E_SCENE_TYPE.E_SCENE_READY;

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag )
		{
		case 7770:
			{
				// Stopping this object's iTweens cancels the pending timer, so Play1 or Play2
				// cannot fire again after the manual jump.
				if( _eSceneType == E_SCENE_TYPE.E_SCENE_READY || _eSceneType == E_SCENE_TYPE.E_SCENE_PLAY1 ) {
					iTween.Stop( gameObject );
					Play2();
				}else{
					MoveOut();
				}
			}
			break;
		}
	}


	/// <summary>
	/// Brings the status bar back down over 0.4 seconds, removes any effect objects still alive,
	/// then destroys the scene.
	/// </summary>
	public bool MoveOut()
	{
		SMainMenu._this._scrStatusBar.TweenUp( 0.4f );
		
		if( null != _goEffect1 ) {
			Destroy( _goEffect1 );
		}
		if( null != _goEffect2 ) {
			Destroy( _goEffect2 );
		}
		
		Destroy( gameObject );
		return false;
	}

	/// <summary>
	/// The item shown is looked up by iItemID, which must exist in SharedData.listItems, because
	/// Play2 reads its name without a null check.
	/// </summary>
	public void Init( GameObject parent, LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<int> listItemID, int iItemID )
	{
		_eSceneType = E_SCENE_TYPE.E_SCENE_READY;
		// The status bar is hidden at once here and restored only by MoveOut.
		SMainMenu._this._scrStatusBar.TweenDown( 0f, 0f );
		
		_stItems = SharedData.listItems.Find( element => element._iItemID == iItemID );
		AMiscGame.SetItem( "ShopUseItemDP/ItemIcon", _stItems, 1f );
		// The icon starts at zero scale and stays hidden until Play2 grows it.
		_goItem.transform.localScale = new Vector3( 0f, 0f, 1f );
		AMisc.SetTextDynamic( _dfontItemDescription, string.Empty );

		iTween.UpdateTime( gameObject, iTween.Hash( "time", 0.2f,
							"oncompletetarget", gameObject, "oncomplete", "Play1" ) );
	}

	void Play1()
	{
		_eSceneType = E_SCENE_TYPE.E_SCENE_PLAY1;
		// The effect is parented to this scene so it moves with it.
		_goEffect1 = ( GameObject )Instantiate( Resources.Load( string.Format( "Effect/prefab/Etc/Gacya0602" ) ) );
		_goEffect1.transform.name = "Gacya0602";
		_goEffect1.transform.parent = gameObject.transform;

		iTween.UpdateTime( gameObject, iTween.Hash( "time", 2.7f,
							"oncompletetarget", gameObject, "oncomplete", "Play2" ) );
	}

	void Play2()
	{
		_eSceneType = E_SCENE_TYPE.E_SCENE_PLAY2;
		Destroy( _goEffect1 );

		_goEffect2 = ( GameObject )Instantiate( Resources.Load( string.Format( "Effect/prefab/Etc/Gacha0602_1"  ) ) );
		_goEffect2.transform.name = "Gacha0602_1";
		_goEffect2.transform.parent = gameObject.transform;

		// Game text 653 is a format string that receives the item name.
		AMisc.SetTextDynamic( _dfontItemDescription, string.Format( AMiscGame.GetGameText( 653 ), _stItems._strItemName ) );

		// Grows the icon from zero to full size over 0.5 seconds with an overshoot, then calls
		// Play4 by name.
		iTween.ScaleTo( _goItem, iTween.Hash( "x", 1f, "y", 1f,
		   									   "easeType", iTween.EaseType.easeOutBack, "time", 0.5f,
											   "oncompletetarget", gameObject, "oncomplete", "Play4" ) );
	}

	/// <summary>
	/// Marks the third stage and removes the second effect object.
	/// </summary>
	void Play3()
	{
		_eSceneType = E_SCENE_TYPE.E_SCENE_PLAY3;
		Destroy( _goEffect2 );
	}

	void Play4()
	{
	}
}
