/*
 * Runs a shop scene. On start it animates the tab buttons, shows event banners from the list
 * component's event ids, and can open a tab straight away from a static type set before loading.
 * Tab touches set the list type and slide the scene left by 1300 local units. Back handlers
 * registered with the main menu undo that slide or close item views spawned on top of it. Requests
 * go through the overridden Request, which unpacks its parameters into proxy-cache calls chosen by
 * E_REQUEST_TYPE and shows a progress indicator. Response methods update SharedData and the status
 * bar and spawn result popups or item-opening views. Several flows share _prevBackAction to save
 * and restore the main menu's back handler around a modal view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 상점
/// </summary>
public class SShop : GameScene
{
	/// <summary>
	/// Static handle to the live instance, set in Awake. MoveType checks it for null before
	/// touching the scene.
	/// </summary>
	public static SShop				_this					= null;
	/// <summary>
	/// Request kinds passed to Request as plain ints and cast back from _iRequestState. Numbering
	/// starts at 1, so the 0 that Request writes back after each call matches no member and falls
	/// into the default branch.
	/// </summary>
	public enum E_REQUEST_TYPE
	{
		RELEASEPLAYER	=1,		//선수 해방하기
		BILLINGCHECK,			//과금체크
		BILLINGCHARGE,			//과금충전
		PLAYERINFO,				//선수 정보(이 요청에서 선수를 받은 후 선수 정보를 얻는다.) Milestone상점을 개발하면서 추가한 메시지
		GACHAITEM,				//타겟 가챠 구입 요청
		GACHAITEM2,				//타겟 가챠 구입 요청2(프로토콜 사양서 2.6 가챠2에 대한 요청)
		POSTSOMETHINGTOES,		//iap심사관련 텍스트콜 요청
		POSTSOMETHINGTOES2,		//iap심사관련 텍스트콜 요청2
	}
	//상점에서 나가는 콜백 처리하는 버튼들을 스트링말고 리스트로 관리
	public List<T3BaseButton>		_listShop;

	/// <summary>
	/// Banner sprites, one per slot. Start reads _scrShopList._aiEvent at the same index, so that
	/// array needs at least as many entries as this list.
	/// </summary>
	public	List<exSprite>			_listEvent;
	/// <summary>
	/// Labels filled in Awake. Indexes 0 to 5 are read, so the list needs at least six entries;
	/// indexes 1 and 2 get the same text id.
	/// </summary>
	public	List<T3DynamicFont>		_listShopFont;
	public	ShopList				_scrShopList;

	/// <summary>
	/// Each item view below replaces its previous instance when a new one is created. BackAction
	/// checks _goItemLucky and _goItemDP first, so while either exists, back closes that view
	/// instead of leaving the shop.
	/// </summary>
	private	GameObject				_goItemPlayerCardGiant	= null;
	private	GameObject				_goItemPlayerCard		= null;
	private	GameObject				_goItemLucky			= null;
	private	GameObject				_goItemDP				= null;
	/// <summary>
	/// Last generic popup built by RequestBuyItem or ShowErrorPopupMessage; each call overwrites
	/// the reference.
	/// </summary>
	private T3Popup					_popup					= null;

	private int						_iStoreItemBuyCount		= -1;

	private float					_fTimeTick				= 0;
	
	private Texture2D				_texEvent1				= null;		//이벤트 이미지 리소스를 현재 씬에 하나만 올려놓는다.(공유)
	private Texture2D				_texEvent2				= null;		//이벤트 이미지 리소스를 현재 씬에 하나만 올려놓는다.(공유)

	/// <summary>
	/// Tab to open on the next Start. SetType stores it; Start applies it when nonzero and then
	/// resets it to 0, so a later visit opens on the main page.
	/// </summary>
	private static int				_iType					= 0;

	/// <summary>
	/// Checked for null by the billing responses and BackActionShopPopupBilling before it is
	/// destroyed or moved out.
	/// </summary>
	private GameObject				_goShopPopup			= null;			//상점 구입 팝업

	private ChangeTeamNamePopup		_popupChangeTeamName	= null;
	private int						_iChangeTeamNameType;                     // 1 - 구입처리 Back , 2 - 사용처리 Back , 4 - 확인 
	/// <summary>
	/// Team name typed by the player. Both change-name requests accept it only when its length is 3
	/// to 10 characters: "Ab" (2) is rejected with a toast, "Tigers" (6) is sent.
	/// </summary>
	public string					_strChangeTeamName = string.Empty;
	private PopupError				_goPopupError			= null;

	/// <summary>
	/// Main-menu back handler saved before a modal view replaces it. BackRoulette and
	/// BackActionShopPopupBilling put it back and clear this field.
	/// </summary>
	private SMainMenu.BackAction	_prevBackAction			= null;

	/// <summary>
	/// Only stores the value; an instance that has already started does not react until a later
	/// Start.
	/// </summary>
	public static void SetType(int iType)
	{
		_iType = iType;
	}
	/// <summary>
	/// Switches a loaded shop to a tab. It sets the list type, slides the scene to local x = -1300
	/// so the list shows, routes back to BackAction and closes any open buy popup. Does nothing
	/// when no instance exists.
	/// </summary>
	public static void MoveType(int iType)
	{
		if(null != SShop._this)
		{
			SShop._this._scrShopList.SetType(iType);
			iTween.MoveTo(SShop._this.gameObject, iTween.Hash("x", -1300, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
			SMainMenu._this.SetBackAction(SShop._this.BackAction);

			if(null != ShopPopupBuy._this)
			{
				ShopPopupBuy._this.Back();
			}
		}
	}

	/// <summary>
	/// Turns off the line option that Start turns on for Japanese. The null guard covers a main
	/// menu that is already gone.
	/// </summary>
	public override void OnDestroy()
	{
		if(null != SMainMenu._this)
			SMainMenu._this.SetLineOption(false);

		base.OnDestroy();
	}

	/// <summary>
	/// Sets the static handle before filling texts, so code that reaches the shop through
	/// SShop._this finds this instance.
	/// </summary>
	public override void Awake() 
	{
		base.Awake();

		SShop._this			= this;

		//상점 컨턴츠 별 텍스트
		AMiscGame.SetGameText(_listShopFont[0], 541);
		AMiscGame.SetGameText(_listShopFont[1], 542);
		AMiscGame.SetGameText(_listShopFont[2], 542);
		AMiscGame.SetGameText(_listShopFont[3], 543);
		AMiscGame.SetGameText(_listShopFont[4], 544);
		AMiscGame.SetGameText(_listShopFont[5], 545);
	}

	public override void Start()
	{
		base.Start();

		//Backgroud Texture Setting
		SRoot._this.SetBG("bg_shop");

		// Each button starts at scale zero and grows to 1 over 0.7 s with a staggered delay: the
		// first at 0.2 s, the second at 0.3 s, the third at 0.4 s. Alpha also fades in from 0 over
		// 1 s.
		float fTime = 0.2f;
		for(int i=0; _listShop.Count()>i; ++i)
		{
			_listShop[i].gameObject.transform.localScale = Vector3.zero;
			iTween.ColorFrom(_listShop[i].gameObject, iTween.Hash("a", 0, "time", 1.0f));
			iTween.ScaleTo(_listShop[i].gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "easeType", iTween.EaseType.easeOutQuart, "delay", fTime, "time", 0.7f));
			fTime +=0.1f;
		}
		SMainMenu._this._scrStatusBar.TweenUp(0.4f);
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
		
		EventShop.InstantiatePrefab();

		// Hides the progress indicator 0.3 s later. Invoke calls StartDelay by its name string, so
		// renaming that method breaks the call without a compile error.
		Invoke("StartDelay", 0.3f);

		_texEvent1	= null;
		_texEvent2	= null;

		//최상단 배너 텍스쳐로딩은 위한 가챠 아이템 정보를 처음에 받아놓는다.
		_scrShopList.Init();

		// Runs after _scrShopList.Init and reads _aiEvent. An entry of 0 hides that banner; any
		// other value picks the image shop_itemevent{value}. For example, 3 loads shop_itemevent3
		// from Images/New/Shop, or from the atlas when the sprite uses one.
		for(int i=0; i<_listEvent.Count; ++i)
		{
			//이벤트 항목이 있다면 배너 이미지를 설정한다.
			exSprite sprEvent = _listEvent[i];
			if(0 != _scrShopList._aiEvent[i])
			{		
				sprEvent.gameObject.SetActive(true);

				if(false == sprEvent.useAtlas)		// 에틀라스를 사용 하지 않는다면
				{
					AMisc.SetImage(sprEvent, string.Format("Images/New/Shop/shop_itemevent{0}", _scrShopList._aiEvent[i]), false);
				}
				else
				{
					AMisc.SetAtlasImage(sprEvent, string.Format("shop_itemevent{0}", _scrShopList._aiEvent[i]));
				}

				_fTimeTick   = 0;
			}
			else
			{
				_listEvent[i].gameObject.SetActive(false);
			}
		}

		// Opens the stored tab directly. GameObject.Find needs the scene object to be named
		// "SShop".
		if (0 != SShop._iType)
		{
			// 상점으로 바로 넘어 간다 
			_scrShopList.SetType(SShop._iType);
			iTween.MoveTo(GameObject.Find("SShop"), iTween.Hash("x", -1300, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
			SMainMenu._this.SetBackAction(BackAction);
			SShop._iType = 0 ; 
		}

		// Only the Japanese language turns the line option on; OnDestroy turns it off again.
		if (SharedData.GetCurrLanguage() == Defines.LanguageType.JAP)
		{
			SMainMenu._this.SetLineOption(true);
		}

	}

	void StartDelay()
	{
		AMisc.Progress(false, true, -1);
	}

	/// <summary>
	/// Dispatches by button tag. Tab tags map to list types: 5401 to 1, 5402 to 2, 5403 to 9, 5411
	/// to 3, 5412 to 4 and 5413 to 5. Each slides the scene to -1300 with a 0.3 s delay over 0.3 s
	/// and closes any buy popup.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
		// 상단 탭바 실행
		case 5401: // 루비 인벤
			//상점 ListBox Type을 설정한다.
			_scrShopList.SetType(1);
			
			iTween.MoveTo(_this.gameObject, iTween.Hash("x", -1300, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.3f, "time", 0.3f));
			SMainMenu._this.SetBackAction(BackAction);

			if(null != ShopPopupBuy._this)
			{
				ShopPopupBuy._this.Back();
			}
			break;
		case 5402: // 골드볼 인벤
			//상점 ListBox Type을 설정한다.
			_scrShopList.SetType(2);
			iTween.MoveTo(_this.gameObject, iTween.Hash("x", -1300, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.3f, "time", 0.3f));
			SMainMenu._this.SetBackAction(BackAction);
			if(null != ShopPopupBuy._this)
			{
				ShopPopupBuy._this.Back();
			}
			break;
		case 5403:
			//상점 ListBox Type을 설정한다.
			_scrShopList.SetType(9);
			iTween.MoveTo(_this.gameObject, iTween.Hash("x", -1300, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.3f, "time", 0.3f));
			SMainMenu._this.SetBackAction(BackAction);

			if(null != ShopPopupBuy._this)
			{
				ShopPopupBuy._this.Back();
			}
			break;
		// 하단 탭바 실행
		case 5411: // 상점 아이템
			//상점 ListBox Type을 설정한다.
			_scrShopList.SetType(3);
			iTween.MoveTo(_this.gameObject, iTween.Hash("x", -1300, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.3f, "time", 0.3f));
			SMainMenu._this.SetBackAction(BackAction);

			if(null != ShopPopupBuy._this)
			{
				ShopPopupBuy._this.Back();
			}
			break;
		case 5412: // 상점 엠블럼
			//상점 ListBox Type을 설정한다.
			_scrShopList.SetType(4);
			iTween.MoveTo(_this.gameObject, iTween.Hash("x", -1300, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.3f, "time", 0.3f));
			SMainMenu._this.SetBackAction(BackAction);
			if(null != ShopPopupBuy._this)
			{
				ShopPopupBuy._this.Back();
			}
			break;
		case 5413: // 상점 유니폼
			//상점 ListBox Type을 설정한다.
			_scrShopList.SetType(5);
			iTween.MoveTo(_this.gameObject, iTween.Hash("x", -1300, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.3f, "time", 0.3f));
			SMainMenu._this.SetBackAction(BackAction);

			if(null != ShopPopupBuy._this)
			{
				ShopPopupBuy._this.Back();
			}
			break;
		// 홈으로 버튼
		case 5555: 
			// Home button: leaves the scene through the main menu when it exists.
			if (null != SMainMenu._this)
				SMainMenu._this.BackScene(true, false);
			break;

		// 팝업 Cancel 버튼
		case 5556:
				// 5556 is the tag RequestBuyItem gives its "ShopPopup" popup, created under this
				// object, so this path finds and destroys that popup.
				GameObject goRemovePopup = GameObject.Find("SShop/ShopPopup"); //화면상에 Popup이 출력되는 상황에서 메인화면으로 나갈시 출력되는 팝업 제거
				UnityEngine.Object.Destroy(goRemovePopup);

				SMainMenu._this.ClearPopup();
			break;

		case 5932:
			// _popupChangeTeamName is assigned only in ResponseChangeTeamName, so this tag is
			// expected only after that popup exists.
			_popupChangeTeamName.Back();
 			break;
		}
	}

	/// <summary>
	/// Restores the back handler saved in ResponseBuyItemFreeRoulette, clears the saved copy and
	/// tweens the roulette view out. Returns true.
	/// </summary>
	bool BackRoulette()
	{
		SMainMenu._this.SetBackAction(_prevBackAction);
		_prevBackAction = null;
		
		ShopUseItemRoulette._this.TweenOut(this.gameObject, true);
		
		return true;
	}
	
	/// <summary>
	/// Handles back in a fixed order: the lucky view first, then the DP view, then the shop itself.
	/// Closing a child view also destroys any open player-card view and returns false.
	/// </summary>
	public bool BackAction()
	{
		if (null != _goItemLucky)
		{
			if (null != _goItemPlayerCard)
				GameObject.Destroy(_goItemPlayerCard);

			_goItemLucky.GetComponent<ShopUseItemLucky>().MoveOut();
			return false;
		}

		if (null != _goItemDP)
		{
			if (null != _goItemPlayerCard)
				GameObject.Destroy(_goItemPlayerCard);

			_goItemDP.GetComponent<ShopUseItemDP>().MoveOut();
			return false;
		}


		GameObject goResult = GameObject.Find("SShop");
		if(null != goResult)
		{
			// With the free-roulette flag set, back leaves the whole scene and returns false.
			// Otherwise the scene slides back to x = 0; this call has no "islocal", so iTween
			// moves it in world space, unlike the -1300 slides.
			if (_scrShopList._bFreeRoulette)
			{
				SMainMenu._this.SetBackAction(null);
				SMainMenu._this.BackScene(true, false);
			}
			else
			{
				iTween.MoveTo(goResult, iTween.Hash("x", 0, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
				SMainMenu._this.SetBackAction(null);
				return true;
			}

		}
		else
		{
			// No "SShop" object found: go to the home scene and return true.
			SMainMenu._this.ChangeSceneHome();
			SMainMenu._this.SetBackAction(null);	
			return true;
		}
		return false;
	}

	/// <summary>
	/// Ends whichever stage of the lucky sequence is showing, destroys the player-card view and
	/// reinstalls BackAction as the back handler.
	/// </summary>
	public bool BackActionItemPlayerCard()
	{
		if (null != _goItemLucky)
		{
			if (_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem())
				_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_FIRST_END();
			else
				_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_END();
		}
		
		GameObject.Destroy(_goItemPlayerCard);
		_goItemPlayerCard = null;

		SMainMenu._this.SetBackAction(BackAction);
		return false;
	}

	/// <summary>
	/// Ends the lucky sequence's current stage like BackActionItemPlayerCard, but leaves the card
	/// view and the back handler as they are.
	/// </summary>
	public bool BackActionShopPopup()
	{
		if (null != _goItemLucky)
		{
			if (_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem())
				_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_FIRST_END();
			else
				_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_END();
		}
		
		return false;
	}

	public void ShowShopPopup(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
	{	
		// Hides progress, then spawns the result popup at z = -400 and passes it the server
		// callback and item id.
		AMisc.Progress(false, true, -1);

		ShopPopup.InstantiatePrefab(new object[]{new Vector3(0, 0, -400)});
		ShopPopup._this.MoveIn(delRunResponseBuyItems, nStoreItemID);
	}
	
	/// <summary>
	/// Opens a card view without a callback (null delegate), replacing any existing one and closing
	/// the buy popup first. Releasing a player from the card goes back through
	/// RequestReleasePlayer.
	/// </summary>
	public void ShopPlayerCard(int nStoreItemID, List<Defines.STPlayer> listPlayer)
	{
		if (null != _goItemPlayerCard)
			GameObject.Destroy(_goItemPlayerCard);

		if(null != ShopPopupBuy._this)
		{
			ShopPopupBuy._this.Back();
		}

		
		_goItemPlayerCard = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Shop/ShopUseItemPlayerCard"));
		_goItemPlayerCard.name = "ShopUseItemPlayerCard";
		T3BaseObject.SetParent(_goItemPlayerCard, this.gameObject);

		ShopUseItemPlayerCard cardPlayer	= _goItemPlayerCard.GetComponent<ShopUseItemPlayerCard>();
		cardPlayer.CardOpen1(null, nStoreItemID, listPlayer, 0, true);
		cardPlayer.SetRequestReleasePlayer(RequestReleasePlayer);
		AMisc.Progress(false, true, -1);
	}

	/// <summary>
	/// Switches to list type 6 by setting positions directly, with no tween: the SShop/Shop panel
	/// goes to y = 800 and SShop/ShopList to x = 0.
	/// </summary>
	public void SetShopSocial()
	{
		_scrShopList.SetType(6);
		SMainMenu._this.SetBackAction(BackAction);
		GameObject goShop = GameObject.Find("SShop/Shop");
		goShop.transform.localPosition = new Vector3(goShop.transform.localPosition.x, 800, goShop.transform.localPosition.z);
		GameObject goShopList = GameObject.Find("SShop/ShopList");
		goShopList.transform.localPosition = new Vector3(0, goShopList.transform.localPosition.y, goShopList.transform.localPosition.z);
	}

	public override void Request(int iRequestState, params object[] aParam)
	{
		// The switch below reads the inherited field _iRequestState, not the iRequestState
		// argument.
		base.Request(iRequestState, aParam);

		// With no socket connection it returns before showing progress and before _iRequestState
		// is reset to 0.
		if(false == _loginNet._socket.IsConnected())
			return;

		// Progress stays visible until a response handler hides it. Only the default branch hides
		// it here, because no request is sent there.
		AMisc.Progress(true, true, -1);
		_loginNet.SetScene(this);
		
		switch((E_REQUEST_TYPE)_iRequestState)
		{
		case E_REQUEST_TYPE.RELEASEPLAYER: //선수 해방 요청
			_loginNet._kProxyCache.RequestReleasePlayer(Defines.E_SERVICE.CACHE, (long)aParam[0]);
			break;
		case E_REQUEST_TYPE.BILLINGCHECK:  // 과금 체크
			{
				// Parameter order from RequestBillingCheck: [0] int item id, [1] boxed byte, [2]
				// price string, [3] currency string or null. Null falls back to
				// stAuthLine.currency. The currency bytes go in the first length/bytes pair and
				// the price bytes in the second. The (byte) unbox throws unless a byte was boxed.
				string strLen = (string)aParam[3];
				if (strLen == null)
					strLen = SharedData.stAuthLine.currency;
				byte[] timeAppStoreItemID = AMisc.StringToByte(strLen);
				
				string strPrice = (string)aParam[2];
				byte[] timeOrderNum = AMisc.StringToByte(strPrice);
				Debug2.Log("CurrencyValue :" + strPrice);
				_loginNet._kProxyCache.RequestBillingCheck_2(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte)aParam[1], timeAppStoreItemID.Length, timeAppStoreItemID, timeOrderNum.Length, timeOrderNum);
			}
			break;
		case E_REQUEST_TYPE.BILLINGCHARGE: // 과금 완료 
			// Arguments arrive in RequestBillingCharge's order. The two trailing length/buffer
			// pairs are always sent as length 0 with a one-byte buffer.
			_loginNet._kProxyCache.RequestBillingCharge_2(Defines.E_SERVICE.CACHE, 
				(int)aParam[0],
				(byte[])aParam[1],
				(byte)aParam[2],
				(int)aParam[3],
				(byte[])aParam[4],
				0,
				new byte[1],
				0,
				new byte[1]);
			break;
		case E_REQUEST_TYPE.PLAYERINFO:
			_loginNet._kProxyCache.RequestPlayersInfo2(Defines.E_SERVICE.CACHE, 3, 0, 0);
			break;
		case E_REQUEST_TYPE.GACHAITEM: 
			_loginNet._kProxyCache.RequestBuyGachaItem(Defines.E_SERVICE.CACHE);
			break;
		case E_REQUEST_TYPE.GACHAITEM2:
			_loginNet._kProxyCache.RequestBuyGachaItem2(Defines.E_SERVICE.CACHE);
			break;
		case E_REQUEST_TYPE.POSTSOMETHINGTOES: //iap심사관련 텍스트콜 요청
			// aParam[0] is an int and aParam[1] a string, sent as its UTF-8 bytes together with
			// the access token's bytes.
			System.Text.UTF8Encoding encoding	= new System.Text.UTF8Encoding();
			byte[] abyPacketID					= encoding.GetBytes((string)aParam[1]);

			// Language codes default to 23 for any language not listed. POSTSOMETHINGTOES2 repeats
			// the same table, so change both together.
			byte byLanguageCode = 23;
			switch(SharedData.GetCurrLanguage())
			{
				case Defines.LanguageType.ENG :		byLanguageCode	= 10;		break;
				case Defines.LanguageType.JAP :		byLanguageCode 	= 22;		break;
				case Defines.LanguageType.THAI :	byLanguageCode 	= 36;		break;
				case Defines.LanguageType.INNI :	byLanguageCode 	= 20;		break;
			}

			string strAccessToken				= SharedData.stAuthLine.accessToken;
			byte[] abyAccessToken				= AMisc.StringToByte(strAccessToken);
			_loginNet._kProxyCache.RequestPostSomethingToEs( Defines.E_SERVICE.CACHE, 
				(int)aParam[0], 
				byLanguageCode,
				abyAccessToken.Length,
				abyAccessToken,
				abyPacketID.Length, 
				abyPacketID);

			break;
		case E_REQUEST_TYPE.POSTSOMETHINGTOES2: //iap심사관련 텍스트콜 요청2
			System.Text.UTF8Encoding encoding1	= new System.Text.UTF8Encoding();
			// Unlike the first variant, the two strings aParam[1] and aParam[2] are packed
			// together with COut as UTF-8, and COut's length and array are sent as the payload.
			COut cCurrencyOutSender				= new COut();
			cCurrencyOutSender.AddString((string)aParam[1], "utf-8");
			cCurrencyOutSender.AddString((string)aParam[2], "utf-8");
			
			byte byLanguageCode1 = 23;
			switch(SharedData.GetCurrLanguage())
			{
				case Defines.LanguageType.ENG :		byLanguageCode1	= 10;		break;
				case Defines.LanguageType.JAP :		byLanguageCode1	= 22;		break;
				case Defines.LanguageType.THAI :	byLanguageCode1	= 36;		break;
				case Defines.LanguageType.INNI :	byLanguageCode1	= 20;		break;
			}

			string strAccessToken1				= SharedData.stAuthLine.accessToken;
			byte[] abyAccessToken1				= AMisc.StringToByte(strAccessToken1);
			_loginNet._kProxyCache.RequestPostSomethingToEs( Defines.E_SERVICE.CACHE, 
				(int)aParam[0], 
				byLanguageCode1,
				abyAccessToken1.Length,
				abyAccessToken1,
				cCurrencyOutSender.Length, 
				cCurrencyOutSender.ToArray());	
			break;
		default:
			AMisc.Progress(false, true, -1);
			break;
		}

		// Cleared after dispatch so the stored state does not carry over to the next request.
		_iRequestState = 0;
	}

	/// <summary>
	/// Closes any buy popup, then forwards the arguments unchanged as the BILLINGCHARGE parameters.
	/// </summary>
	public void RequestBillingCharge(int nLenAppStoreItemID, byte[] pszAppStoreItemID, byte byAppStore, int nLenOrderNum, byte[] pszOrderNum)
	{
		if(null != ShopPopupBuy._this)
		{
			ShopPopupBuy._this.Back();
		}

		Request(((int)E_REQUEST_TYPE.BILLINGCHARGE), nLenAppStoreItemID, pszAppStoreItemID, byAppStore, nLenOrderNum, pszOrderNum);
	}

	/// <summary>
	/// Leaving strCurrencyMark null makes Request use the currency from stAuthLine.
	/// </summary>
	public void RequestBillingCheck(int nStoreItemID, byte byAppStore, string strPrice, string strCurrencyMark = null)
	{
		if(null != ShopPopupBuy._this)
		{
			ShopPopupBuy._this.Back();
		}
		Request(((int)E_REQUEST_TYPE.BILLINGCHECK), nStoreItemID, byAppStore, strPrice, strCurrencyMark);
	}

	public void ResponseBillingCheck(int nStoreItemID, int nAppStoreItemID, string strOderNum)
	{
	}
	//--------------------------------------------------
	// 아이템 구입 
	// 1. 아이템 구입 팝업창(구입 여부 팝업) 
	// 2. 구입을 통해 서버와의 접속 여부 
	// 3. 구입에 대한 서버 결과 처리 결과 
	//---------------------------------------------------
	public void RequestBuyItem(int nStoreItemID)
	{
		if(null != ShopPopupBuy._this)
		{
			ShopPopupBuy._this.Back();
		}

		// Looks up the item in SharedData.listItems. Every send path uses a 4-byte payload holding
		// int 0. Items with shop index 5, except id 82010, need two free roster slots: 28 players
		// with a maximum of 30 gives 30 <= 30 and sends; 29 gives 31 > 30 and shows error 100
		// instead.
		Defines.STItems itemInfo = SharedData.listItems.Find(element => element._iItemID==nStoreItemID);
		if (itemInfo != null)
		{
			if (itemInfo._iShopIndex == 5)
			{
				if (itemInfo._iItemID != 82010)
				{
					if (SharedData.stTeamInfo.listPlayer.Count + 2 <= SharedData.stTeamInfo.iMaxPlayerCount)
					{
						COut cRequest = new COut(4);
						cRequest.AddInt(0);
						RequestBuyItem(Defines.E_SERVICE.CACHE, nStoreItemID, cRequest.Length, cRequest.ToArray());
					}
					else
					{
						PopupError error = (PopupError)PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
						error.transform.name = "NotifyError";
						error.SetError(100);


					}
				}
				else
				{
					COut cRequest = new COut(4);
					cRequest.AddInt(0);
					RequestBuyItem(Defines.E_SERVICE.CACHE, nStoreItemID, cRequest.Length, cRequest.ToArray());
				}
			}
			else
			{
				COut cRequest = new COut(4);
				cRequest.AddInt(0);
				RequestBuyItem(Defines.E_SERVICE.CACHE, nStoreItemID, cRequest.Length, cRequest.ToArray());
			}
		}
		else
		{
			// Unknown item: shows a popup at local x = 1300, which cancels the scene's -1300
			// slide. It is named "ShopPopup" and both buttons carry tag 5556, so OnTouchUp can
			// find and destroy it.
			_popup = T3Popup.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true , true);
			_popup.transform.localPosition = new Vector3(1300, _popup.transform.localPosition.y, _popup.transform.localPosition.z);
			_popup.name = "ShopPopup";
			_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 3)), StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 4)));
			_popup.SetButtonTag(5556, 5556);
		}
	}

	public void RequestReleasePlayer(long ui64PlayerId)
	{
		// Passed to card views as a callback. The long is boxed through params, and Request
		// unboxes it with (long), so the boxed value has to be a long exactly.
		Request(((int)E_REQUEST_TYPE.RELEASEPLAYER), ui64PlayerId);
	}

	//응모권 이름 변경 신청
	public void RequestBuyChangeTeamName(int nStoredID)
	{
		// Length is counted in UTF-16 chars before UTF-8 encoding. Failure toasts game text 101
		// for 3 s and clears ShopList._this._bOnebuyButton. Success sends the name bytes plus a
		// 4-byte payload holding 0.
		if(_strChangeTeamName == string.Empty || _strChangeTeamName == string.Empty || 3 > _strChangeTeamName.Length || 10 < _strChangeTeamName.Length)
		{
			string strTextPacket = AMiscGame.GetGameText(101);
			BaseScene.Toast(strTextPacket, 3f);
			ShopList._this._bOnebuyButton = false;
		}
		else
		{
			System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
			byte[] idText = encoding.GetBytes(_strChangeTeamName);
			COut cOut = new COut(4);
			cOut.AddInt(0);
			AMisc.Progress(true, true, -1);
			_loginNet._kProxyCache.RequestBuyChangeTeamName(Defines.E_SERVICE.CACHE, nStoredID, idText.Length, idText, cOut.Length, cOut.ToArray());
		}

	}

	//응모권 이름 변경 신청
	public void RequestUseChangeTeamName()
	{
		// Same length rule as the buy request. On success it sets ShopList's _iShopPopupBuyType to
		// 99 before sending; ResponseChangeTeamName later reads that field.
		if(_strChangeTeamName == string.Empty || _strChangeTeamName == string.Empty || 3 > _strChangeTeamName.Length || 10 < _strChangeTeamName.Length)
		{
			string strTextPacket = AMiscGame.GetGameText(101);
			BaseScene.Toast(strTextPacket, 3f);
			ShopList._this._bOnebuyButton = false;
		}
		else
		{
			ShopList._this._iShopPopupBuyType = 99;
			System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
			byte[] idText = encoding.GetBytes(_strChangeTeamName);
		
			AMisc.Progress(true, true, -1);
			_loginNet._kProxyCache.RequestUseChangeTeamName(Defines.E_SERVICE.CACHE, idText.Length, idText);
		}
	}

	/// <summary>
	/// A result of 0 stores the new name, sets the change flag and opens the confirmation popup
	/// with type 4. Any other value shows an error popup for that code with button tag 8202. When
	/// ShopList's buy type is 1, that path also hands ShopPopupBuy an action to reopen the buy
	/// popup. Both paths end by closing any buy popup.
	/// </summary>
	public void ResponseChangeTeamName(int lResult, string TeamName = null)
	{
		if(lResult == 0)
		{
			SharedData.stTeamInfo.strTeamNameChange		= TeamName;		//변경한다.
			SharedData.stTeamInfo.bTeamNameChange		= true;
			this._iChangeTeamNameType = 4;
			this._popupChangeTeamName = ChangeTeamNamePopup.InstantiatePrefab(this.gameObject, new object[]{this._iChangeTeamNameType});

			// ShopPopupBuy._this is checked for null here, like the check further down.
			if(null != ShopPopupBuy._this)
				ShopPopupBuy._this.SetAction(null);

		}
		else
		{
			this._goPopupError = (PopupError)PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
			this._goPopupError.transform.name = "ResponseChangeTeamNameError";
			this._goPopupError.SetError(lResult);
			this._goPopupError.SetButtonTag(8202, 8202);
						
			if(ShopList._this._iShopPopupBuyType == 1)
			{
				ShopPopupBuy._this.SetAction(ShopList._this.InstantiateShopPopupBuy);
			}

		}
					
		if(null != ShopPopupBuy._this)
		{
			ShopPopupBuy._this.Back();
		}
	} 


	public void ResponseBuyItemFreeRoulette(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<int> listItemID, int RemainTime, int iItemID)
	{
		AMisc.Progress(false, true, -1);

		// Hides progress and opens the roulette view. The current back handler is saved and then
		// cleared; BackRoulette restores it.
		ShopUseItemRoulette result = ShopUseItemRoulette.InstantiatePrefab(this.gameObject) as ShopUseItemRoulette;
		result.Init(delRunResponseBuyItems, listItemID,  RemainTime, iItemID);

		_prevBackAction = SMainMenu._this.GetBackAction();
		SMainMenu._this.SetBackAction(null);
	}

	public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<object> listParam)
	{
		// listParam[0] selects the kind, and the remaining entries depend on it. Lucky expects [1]
		// int, [2] List<int>, [3] int; free roulette expects five entries. An unknown kind opens
		// nothing, but the tutorial step, status bar refresh and progress hiding below still run.
		Defines.E_ITEM_RESPONSE_TYPE eKind = (Defines.E_ITEM_RESPONSE_TYPE)((int)listParam[0]);
		switch(eKind)
		{
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY:
			ResponseBuyItemLucky(delRunResponseBuyItems,	(int)listParam[1], (List<int>)listParam[2], (int)listParam[3]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARD:
			ResponseBuyItemPlayerCard(delRunResponseBuyItems, (int)listParam[1], (List<Defines.STPlayer>)listParam[2]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERITEM:
			ResponseBuyItemPlayerItem(delRunResponseBuyItems, (int)listParam[1]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMEMBLEMUNIFORM:
			ResponseBuyItemEmblemUniform(delRunResponseBuyItems, (int)listParam[1], (Defines.STInven)listParam[2]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFUND:
			ResponseBuyItemFund(delRunResponseBuyItems, (int)listParam[1]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMDPOINT:
			ResponseBuyItemDPoint(delRunResponseBuyItems, (int)listParam[1]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMGPOINT:
			ResponseBuyItemGPoint(delRunResponseBuyItems, (int)listParam[1]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMTICKET:
			ResponseBuyItemTicket(delRunResponseBuyItems, (int)listParam[1]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMCHANGENAME:
			ResponseBuyItemChangeName(delRunResponseBuyItems, (int)listParam[1]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDSLOT:
			ResponseBuyItemPlayerCardSlot(delRunResponseBuyItems, (int)listParam[1]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE:
			ResponseBuyItemFreeRoulette(delRunResponseBuyItems, (int)listParam[1], (List<int>)listParam[2],  (int)listParam[3], (int)listParam[4]);
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDGIANT:
			ResponseBuyItemPlayerCardGiant(delRunResponseBuyItems, (int)listParam[1], (List<Defines.STPlayer>)listParam[2]);
			break;
		}

		STutorial.IsRunAndNext("101005", 5f, -1);
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		AMisc.Progress(false, true, -1);
	}

	/// <summary>
	/// Sets D points to the server value rather than adding to it, and removes the roster player
	/// with a matching id. A missing id is ignored.
	/// </summary>
	public void ResponseReleasePlayer( int lDpoint, long i64PlayerID)
	{
		SharedData.stTeamInfo.iDPoint		= lDpoint;
		Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find(element => (long)element.ui64PlayerID==i64PlayerID);
		if (stPlayer != null)
			SharedData.stTeamInfo.listPlayer.Remove(stPlayer);


		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		AMisc.Progress(false, true, -1);
	}

	
	private void ResponseBuyItemLucky(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<int> listItemID, int iItemID)
	{
		// Any previous lucky view is destroyed before the lookup, so an item id missing from
		// listItems leaves no lucky view. _iItemParam2 == 0 opens the lucky view; any other value
		// opens the DP view. Both are parented under the list at local x = 0.
		AMisc.Progress(false, true, -1);
		
		if (null != _goItemLucky)
			GameObject.Destroy(_goItemLucky);

		if(null != ShopPopupBuy._this)
		{
			ShopPopupBuy._this.Back();
		}

		Defines.STItems itemInfo = SharedData.listItems.Find(element => element._iItemID==nStoreItemID);
		if (itemInfo != null)
		{
			if (itemInfo._iItemParam2 == 0)
			{
				_goItemLucky = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Shop/ShopUseItemLucky"));
				_goItemLucky.name = "ShopUseItemLucky";
				_goItemLucky.transform.parent = _scrShopList.gameObject.transform;
				_goItemLucky.transform.localPosition = new Vector3(0, _goItemLucky.transform.localPosition.y, _goItemLucky.transform.localPosition.z);

				ShopUseItemLucky cardLucky = _goItemLucky.GetComponent<ShopUseItemLucky>();
				cardLucky.Init(0, delRunResponseBuyItems, nStoreItemID, listItemID, iItemID);
			}
			else
			{
				_goItemDP = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Shop/ShopUseItemDP"));
				_goItemDP.name = "ShopUseItemDP";
				_goItemDP.transform.parent = _scrShopList.gameObject.transform;
				_goItemDP.transform.localPosition = new Vector3(0, _goItemDP.transform.localPosition.y, _goItemDP.transform.localPosition.z);
				
				ShopUseItemDP cardDP = _goItemDP.GetComponent<ShopUseItemDP>();
				cardDP.Init(_scrShopList.gameObject, delRunResponseBuyItems, nStoreItemID, listItemID, iItemID);
			}
		}
	}

	private void ResponseBuyItemPlayerCard(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<Defines.STPlayer> listPlayer)
	{		
		// When a lucky view is on its second item, the result goes into that view. Otherwise a
		// standalone card view opens in place of any old one.
		if (null != _goItemLucky && (!_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem()))
		{
			_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_GET(nStoreItemID, listPlayer);
		}
		else
		{
			if (null != _goItemPlayerCard)
				GameObject.Destroy(_goItemPlayerCard);
			
			if(null != ShopPopupBuy._this)
			{
				ShopPopupBuy._this.Back();
			}		
			
			_goItemPlayerCard = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Shop/ShopUseItemPlayerCard"));
			_goItemPlayerCard.name = "ShopUseItemPlayerCard";
			T3BaseObject.SetParent(_goItemPlayerCard, this.gameObject);
			
			ShopUseItemPlayerCard cardPlayer	= _goItemPlayerCard.GetComponent<ShopUseItemPlayerCard>();
			cardPlayer.CardOpen1(delRunResponseBuyItems, nStoreItemID, listPlayer, 0, true);
			cardPlayer.SetRequestReleasePlayer(RequestReleasePlayer);
		}
	}

	private void ResponseBuyItemPlayerItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
	{		
		// Same routing as the other simple kinds below: second lucky stage goes into the lucky
		// view, otherwise the generic result popup opens.
		if (null != _goItemLucky && (!_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem()))
		{
			_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_GET(nStoreItemID, null);
		}
		else
		{
			ShowShopPopup(delRunResponseBuyItems, nStoreItemID);
		}
	}

	private void ResponseBuyItemEmblemUniform(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, Defines.STInven stInven)
	{
		if (null != _goItemLucky && (!_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem()))
		{
			_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_GET(nStoreItemID, null);
		}
		else
		{
			ShowShopPopup(delRunResponseBuyItems, nStoreItemID);
		}
	}

	private void ResponseBuyItemFund(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
	{
		if (null != _goItemLucky && (!_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem()))
		{
			_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_GET(nStoreItemID, null);
		}
		else
		{
			ShowShopPopup(delRunResponseBuyItems, nStoreItemID);
		}
	}

	private void ResponseBuyItemDPoint(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
	{
		if (null != _goItemLucky && (!_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem()))
		{
			_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_GET(nStoreItemID, null);
		}
		else
		{
			ShowShopPopup(delRunResponseBuyItems, nStoreItemID);
		}
	}

	private void ResponseBuyItemGPoint(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
	{
		if (null != _goItemLucky && (!_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem()))
		{
			_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_GET(nStoreItemID, null);
		}
		else
		{
			ShowShopPopup(delRunResponseBuyItems, nStoreItemID);
		}
	}

	private void ResponseBuyItemTicket(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
	{
		if (null != _goItemLucky && (!_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem()))
		{
			_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_GET(nStoreItemID, null);
		}
		else
		{
			ShowShopPopup(delRunResponseBuyItems, nStoreItemID);
		}
	}

	private void ResponseBuyItemChangeName(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
	{
		if (null != _goItemLucky && (!_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem()))
		{
			_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_GET(nStoreItemID, null);
		}
		else
		{
			ShowShopPopup(delRunResponseBuyItems, nStoreItemID);
		}
	}

	private void ResponseBuyItemPlayerCardSlot(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
	{
		if (null != _goItemLucky && (!_goItemLucky.GetComponent<ShopUseItemLucky>().IsFirstItem()))
		{
			_goItemLucky.GetComponent<ShopUseItemLucky>().E_SCENE_SECOND_GET(nStoreItemID, null);
		}
		else
		{
			ShowShopPopup(delRunResponseBuyItems, nStoreItemID);
		}
	}

	private void ResponseBuyItemPlayerCardGiant(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems,  int nStoreItemID, List<Defines.STPlayer> listPlayer)
	{		
		// Unlike the normal card path, this ignores any lucky view and always opens the giant card
		// view, passing false where the others pass true.
		if (null != _goItemPlayerCardGiant)
			GameObject.Destroy(_goItemPlayerCardGiant);

		_goItemPlayerCardGiant = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Shop/ShopUseItemPlayerCardGiant"));
		_goItemPlayerCardGiant.name = "ShopUseItemPlayerCardGiant";
		T3BaseObject.SetParent(_goItemPlayerCardGiant, this.gameObject);
		
		ShopUseItemPlayerCardGiant cardPlayer	= _goItemPlayerCardGiant.GetComponent<ShopUseItemPlayerCardGiant>();
		cardPlayer.Init(this.gameObject, delRunResponseBuyItems, nStoreItemID, listPlayer,  0, false);
		cardPlayer.SetRequestReleasePlayer(RequestReleasePlayer);
	}
	
	public void ResponseBillingCharge(int iStoreItemID, int iTotalGoldenBall)
	{
		// Replaces G points with the total sent by the server: a total of 500 shows 500 whatever
		// the earlier balance was. Then it shows the success popup at z = -400.
		SharedData.stTeamInfo.iGPoint = iTotalGoldenBall;
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		if (null!= _goShopPopup )
		{
			GameObject.Destroy(_goShopPopup);			
		}
		if(null != ShopPopupBuy._this)
		{
			ShopPopupBuy._this.Back();
		}

		ShopPopup.InstantiatePrefab(new object[]{new Vector3(0, 0, -400)});
		ShopPopup._this.InitSuccess(iStoreItemID);

	}
	
	/// <summary>
	/// Closes any shop or buy popup, then shows the same popup prefab in its failure state.
	/// </summary>
	public void ResponseBillingPurchasingFailded(int nStoreItemID)
	{
		if (null!= _goShopPopup )
		{
			GameObject.Destroy(_goShopPopup);			
		}

		if(null != ShopPopupBuy._this)
		{
			ShopPopupBuy._this.Back();
		}

		ShopPopup.InstantiatePrefab(new object[]{new Vector3(0, 0, -400)});
		ShopPopup._this.InitFailded(nStoreItemID);
	}
	
	/// <summary>
	/// Shows no popup. It saves the current back handler and installs BackActionShopPopupBilling,
	/// which restores it.
	/// </summary>
	public void ResponseBillingChargeError(int nStoreItemID, int enumResult)
	{
		if (null!= _goShopPopup )
		{
			GameObject.Destroy(_goShopPopup);			
		}

		if(null != ShopPopupBuy._this)
		{
			ShopPopupBuy._this.Back();
		}

		_prevBackAction = SMainMenu._this.GetBackAction();
		SMainMenu._this.SetBackAction(this.BackActionShopPopupBilling);
	}
	
	public void ShowErrorPopupMessage(string strMessage)
	{ 
		// Placed at x = 1300 like the unknown-item popup, with z = -900. Both buttons carry tag
		// 8181.
		_popup = T3Popup.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true , true);
		_popup.transform.localPosition = new Vector3(1300, _popup.transform.localPosition.y, -900);
		_popup.SetText("error", strMessage);
		_popup.SetButtonTag(8181 , 8181);
	}

	/// <summary>
	/// Moves out the shop popup if present, then restores the saved back handler and clears the
	/// saved copy. Returns false.
	/// </summary>
	public bool BackActionShopPopupBilling()
	{
		if (_goShopPopup != null)
		{
			_goShopPopup.GetComponent<ShopPopup>().MoveOut();
		}
		SMainMenu._this.SetBackAction(_prevBackAction);
		_prevBackAction = null;
		return false;
	}

	public void RequestPlayersInfo()
	{
		Request(((int)E_REQUEST_TYPE.PLAYERINFO));
	}

	/// <summary>
	/// Passes the result to the open card view, if any, and hides progress in every case.
	/// </summary>
	public void ResponsePlayersInfo()
	{
		if (null != _goItemPlayerCard)
		{
			ShopUseItemPlayerCard cardPlayer	= _goItemPlayerCard.GetComponent<ShopUseItemPlayerCard>();
			cardPlayer.ResponsePlayersInfo();
		}
		AMisc.Progress(false, true, -1);
	}

	public void ResponseBuyGachaItem()
	{
	}

	public void ResponseBuyGachaItem2()
	{
	}
}
