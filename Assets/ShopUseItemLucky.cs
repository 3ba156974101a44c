/*
 * Runs the lucky-ball item popup. A single ball bounces and splits into five, and the player opens
 * one for free. The other four then show their items, and the player may pay to open one more
 * before everything rolls away and the object destroys itself. Progress is a state machine on
 * _eSceneType: timed states advance in Update against the shared _fTimeTick/_fTimeTickUpdate pair,
 * while tween stages chain through iTween "oncomplete" callbacks that call methods of this class
 * by name, so renaming those methods breaks the chain. Init must run first, and the public
 * E_SCENE_FIRST_END, E_SCENE_SECOND_GET and E_SCENE_SECOND_END are entry points that nothing in
 * this class calls itself.
 */
using UnityEngine;
using System.Collections.Generic;
using Defines;

/// <summary>
/// 아이템 럭키볼(사용)
/// </summary>
public class ShopUseItemLucky : PopupScene
{
	// 이동시간
	const float _fMoveTimeX = 0.3f;
	const float _fMoveTimeY = 1.2f;


	// 게임오브젝트
	public GameObject _goBall;
	public GameObject _goBallShadow;

	/// <summary>
	/// These four lists are indexed together by ball slot 0 to 4. Several loops run to a fixed 5,
	/// and the spread code indexes slots 0, 1, 3 and 4 directly, so each list needs five entries.
	/// </summary>
	public List<GameObject> _listBall;
	public List<GameObject> _listBallShadow;
	public List<GameObject> _listBallButton;
	public List<GameObject> _listItemIcon;

	/// <summary>
	/// Price panel for the repurchase: slid to x 0 to show it, to SCENE_MOVE_POS_X after a
	/// successful purchase, and to y -1000 on exit.
	/// </summary>
	public GameObject _goPopup;

	public exSprite _sprGold;
	public exSprite _sprBG;

	public T3DynamicFont _dfontGold;

	public T3DynamicFont _dfontMent;
	public T3DynamicFont _dfontMent2;
	public T3DynamicFont _dfontBuy;
	public T3DynamicFont _dfontClose;


	// 씬의 타입
	enum E_SCENE_TYPE : int
	{
		/// <summary>
		/// Values are grouped by hundreds per phase, and their numeric order matters: IsFirstItem
		/// treats every value at or above E_SCENE_SECOND_SELECT_AND_BUY as the paid round.
		/// </summary>
		E_SCENE_READY				= 100,	// 준비
		E_SCENE_PLAY				= 101,	// 플레이중

		E_SCENE_FIRST_SELECT		= 200,	// (첫번째) 선택
		E_SCENE_FIRST_EFFECT		= 201,	// (첫번째) 선택에 의한 효과여는중
		E_SCENE_FIRST_EFFECT2		= 202,	// (첫번째) 선택에 의한 효과여는후
		E_SCENE_FIRST_ICON			= 203,	// (첫번째) 아이템이 올라감
		E_SCENE_FIRST_ICON_DELAY	= 204,	// (첫번째) 아이템이 올라간후 대기
		E_SCENE_FIRST_SHOW			= 205,	// (첫번째) 아이템이 보여짐
		E_SCENE_FIRST_END			= 206,	// (첫번째) 끝남

		E_SCENE_REPURCHASE_ICON			= 300,	// (두번째) 재구매할 아이템이 올라감
		E_SCENE_REPURCHASE_SHOW			= 301,	// (두번째) 재구매할 아이템이 보여짐
		E_SCENE_REPURCHASE_DELAY		= 302,	// (두번째) 재구매할 아이템이 보여진 후 대기
		E_SCENE_REPURCHASE_POPUP		= 303,	// (두번째) 재구매할 아이템의 팝업
		E_SCENE_REPURCHASE_ICON_DELETE	= 304,	// (두번째) 재구매할 아이템이 내려감
		E_SCENE_REPURCHASE_BALL_GATHER	= 305,	// (두번째) 재구매할 아이템이 내려간후 볼이 다가옴
		E_SCENE_REPURCHASE_BALL_SCATTER	= 306,	// (두번째) 재구매할 아이템이 내려간후 볼이 다가온후 흐트러짐

		E_SCENE_SECOND_SELECT_AND_BUY	= 400,	// (두번째) 선택후 구매
		E_SCENE_SECOND_GET				= 401,	// (두번째) 구매후 효과여기
		E_SCENE_SECOND_EFFECT			= 402,	// (두번째) 구매후 효과여는중
		E_SCENE_SECOND_EFFECT2			= 403,	// (두번째) 구매후 효과여는후
		E_SCENE_SECOND_SHOW				= 404,	// (두번째) 아이템이 보여짐
		E_SCENE_SECOND_END				= 405,	// (두번째) 끝남
	}
	/// <summary>
	/// MoveOut refuses to run while the state is still READY or PLAY.
	/// </summary>
	E_SCENE_TYPE _eSceneType = E_SCENE_TYPE.E_SCENE_READY;

	/// <summary>
	/// Stores the new state and picks the back-button handler. In the pick states and the states
	/// where balls move before a pick, back opens this popup's exit confirmation. During reveal
	/// effects, the price panel and the paid reward, the handler saved by Init is restored.
	/// E_SCENE_REPURCHASE_ICON_DELETE and E_SCENE_FIRST_END are not listed, so entering them leaves
	/// the handler as it was.
	/// </summary>
	void SetSceneType(E_SCENE_TYPE eSceneType)
	{
		_eSceneType = eSceneType;

		switch(_eSceneType)
		{
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_BALL_GATHER:
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_BALL_SCATTER:
		case E_SCENE_TYPE.E_SCENE_FIRST_SELECT:
		case E_SCENE_TYPE.E_SCENE_SECOND_SELECT_AND_BUY:
		case E_SCENE_TYPE.E_SCENE_READY:
		case E_SCENE_TYPE.E_SCENE_PLAY:
			SMainMenu._this.SetBackAction(BackActionShopUseItemLucky);
			break;

		case E_SCENE_TYPE.E_SCENE_REPURCHASE_ICON:
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_SHOW:
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_DELAY:
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_POPUP:
		case E_SCENE_TYPE.E_SCENE_FIRST_EFFECT:
		case E_SCENE_TYPE.E_SCENE_FIRST_EFFECT2:
		case E_SCENE_TYPE.E_SCENE_FIRST_ICON:
		case E_SCENE_TYPE.E_SCENE_FIRST_ICON_DELAY:
		case E_SCENE_TYPE.E_SCENE_FIRST_SHOW:
		case E_SCENE_TYPE.E_SCENE_SECOND_GET:
		case E_SCENE_TYPE.E_SCENE_SECOND_EFFECT:
		case E_SCENE_TYPE.E_SCENE_SECOND_EFFECT2:
		case E_SCENE_TYPE.E_SCENE_SECOND_SHOW:
		case E_SCENE_TYPE.E_SCENE_SECOND_END:
			SMainMenu._this.SetBackAction(_prevBackAction);
			break;
		}
	}

	// 데이지게임 첫번째 사용시 일정시간
	float _fTimeItem = 0.7f;

	/// <summary>
	/// Callback passed to Init; Update invokes it on reaching E_SCENE_FIRST_SHOW, after the free
	/// item has been revealed.
	/// </summary>
	LoginNet.DelegateRunResponseBuyItems _delRunResponseBuyItems;

	/// <summary>
	/// Slot (0 to 4) of the ball opened for free, or -1 before a pick; the repurchase loops and
	/// MoveOut skip this slot.
	/// </summary>
	int _iSelectBallFirst = -1;
	int _iItemIDFirst;
	/// <summary>
	/// Slot of the ball opened in the paid round, -1 until then.
	/// </summary>
	int _iSelectBallSecond = -1;
	/// <summary>
	/// Starts as the first ID left in the caller's list after the free ID is removed;
	/// E_SCENE_SECOND_GET replaces it with the ID it receives. The price panel and the buy check
	/// both read it.
	/// </summary>
	int _iItemIDSecond;
	List<STPlayer> _listPlayerSecond;

	/// <summary>
	/// Shuffled IDs for the four unpicked balls, consumed in slot order by loops that skip
	/// _iSelectBallFirst, so it must hold at least four entries.
	/// </summary>
	List<int> _listItemID;

	STItems _stItemLucky;
	STItems _stItemFirst;
	STItems _stItemSecond;

	GameObject _goEffect;
	GameObject _goEffectItem;

	/// <summary>
	/// Shared timer for the timed states. Entering one resets _fTimeTick to 0 and sets
	/// _fTimeTickUpdate to its wait, e.g. 0.7 s, then 1.3 s, then 1 s for the free reveal.
	/// </summary>
	float _fTimeTick;
	float _fTimeTickUpdate;
	/// <summary>
	/// Set during the bounce intro so taps cannot pick a ball before the row is laid out.
	/// </summary>
	bool _bTouchLock;

	/// <summary>
	/// Back handler that was active before Init; restored by SetSceneType in effect states and by
	/// MoveOutTweenOut on exit.
	/// </summary>
	SMainMenu.BackAction _prevBackAction;
	/// <summary>
	/// Currently open error or exit-confirmation popup; tag 8113 closes it and
	/// BackActionShopUseItemLucky hides it before making a new one.
	/// </summary>
	T3Popup _popup;

	/// <summary>
	/// Set by MoveOut; from then on Update and OnTouchUp return at once while the exit tweens play.
	/// </summary>
	bool _bMoveOut = false;

	public override void Awake()
	{
		base.Awake();

		// Fills the prompt, second prompt, buy and close labels from the game text table.
		AMiscGame.SetGameText(_dfontMent  , 609);
		AMiscGame.SetGameText(_dfontMent2 , 610);
		AMiscGame.SetGameText(_dfontBuy   , 54);
		AMiscGame.SetGameText(_dfontClose , 572);
	}

	/// <summary>
	/// Routes button tags: 8101 to 8105 are the five balls, 8111 and 8112 buy or decline in the
	/// price panel, and 8113 is the error popup's button. 7801 and 7802 come from the exit
	/// confirmation built in BackActionShopUseItemLucky.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (_bTouchLock == true)
			return;

		if (_bMoveOut == true)
			return;

		switch (button.iTag)
		{
			// 아이템 선택( 상 )
			case 8101:
			case 8102:
			case 8103:
			case 8104:
			case 8105:
				// A ball tap counts only in the two pick states; in any other state it does
				// nothing.
				switch (_eSceneType)
				{
					// 아이템 선택( 최초 무료 )
					case E_SCENE_TYPE.E_SCENE_FIRST_SELECT:
						// Free pick. The tapped button is disabled and hidden so it cannot be
						// picked again, and the 0.7 s effect timer that Update watches starts.
						SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_EFFECT);

						button.SetEnable(false);
						button.gameObject.SetActive(false);

						// Tag to slot, e.g. 8103 - 8101 = 2, which is Ball3 in the 1-based object
						// paths.
						_iSelectBallFirst = button.iTag - 8101;

						_fTimeTick = 0;
						_fTimeTickUpdate = _fTimeItem;

						// effect
						_goEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/_Ballopen")));
						_goEffect.transform.name = "EffectBall";
						// Both effects sit 40 units below the ball's local centre at z -100.
						T3BaseObject.SetParent(_goEffect,  gameObject, new Vector3(_listBall[_iSelectBallFirst].transform.localPosition.x, _listBall[_iSelectBallFirst].transform.localPosition.y - 40, -100));
						_goEffectItem = (GameObject)Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/_ballopen_item")));
						_goEffectItem.transform.name = "EffectBallItem";
						T3BaseObject.SetParent(_goEffectItem,  gameObject, new Vector3(_listBall[_iSelectBallFirst].transform.localPosition.x, _listBall[_iSelectBallFirst].transform.localPosition.y - 40, -100));

						// Looked up here so Update can place its icon; null if the ID is not in
						// SharedData.listItems.
						_stItemFirst = SharedData.listItems.Find(element => element._iItemID == _iItemIDFirst);

						_dfontMent.gameObject.SetActive(false);

						if (null != _listBallShadow[_iSelectBallFirst])
							_listBallShadow[_iSelectBallFirst].SetActive(false);

						break;

					// 아이템 선택( 두번째 구매 )
					case E_SCENE_TYPE.E_SCENE_SECOND_SELECT_AND_BUY:
						// Paid pick: this only records the slot and sends the purchase request.
						// The reveal continues when E_SCENE_SECOND_GET is called with the result.
						SetSceneType(E_SCENE_TYPE.E_SCENE_SECOND_GET);

						button.SetEnable(false);
						button.gameObject.SetActive(false);

						_iSelectBallSecond = button.iTag - 8101;

						// 서버에 구매요청
						SShop._this.Request(5);

						_dfontMent.gameObject.SetActive(false);

						break;
				}

				break;

			// 구매하기
			case 8111:
				// Affordability check for the repurchase item. iError starts at 1 and drops to 0
				// only when the price fits the balance of currency types 1 to 4, so any other
				// currency type is refused. int.Parse throws if the price string is not a whole
				// number.
				_stItemSecond = SharedData.listItems.Find(element => element._iItemID == _iItemIDSecond);

				int iError = 1;
				int iCheckValue = int.Parse(_stItemSecond._strCurrencyValue);

				switch (_stItemSecond._iCurrencyType)
				{
					case 1: if (iCheckValue <= SharedData.stTeamInfo.iFPoint) iError = 0;		break;
					case 2: if (iCheckValue <= SharedData.stTeamInfo.iDPoint) iError = 0;		break;
					case 3: if (iCheckValue <= SharedData.stTeamInfo.iGPoint) iError = 0;		break;
					case 4: if (iCheckValue <= SharedData.stTeamInfo.iSocialPoint) iError = 0;	break;
				}

				// Item type 11 also needs room on the team: 18 players plus a 3-player item
				// against a maximum of 20 gives 21 > 20, so iError becomes 2.
				if (0 == iError && 11 == _stItemSecond._iItemType)
				{
					if (SharedData.stTeamInfo.listPlayer.Count + _stItemSecond._iItemCount <= SharedData.stTeamInfo.iMaxPlayerCount)
						iError = 0;
					else
						iError = 2;
				}

				if (iError == 0)
				{
					// On success in the price panel, the panel slides away and its completion
					// starts E_SCENE_REPURCHASE_ICON_DELETE; in any other state a successful check
					// simply exits.
					switch (_eSceneType)
					{
						// 구매할 경우
						case E_SCENE_TYPE.E_SCENE_REPURCHASE_POPUP:
							iTween.MoveTo(_goPopup, iTween.Hash("x", SCENE_MOVE_POS_X,
																  "islocal", true,
																  "easeType", iTween.EaseType.easeOutQuart,
																  "delay", 0.2f,
																  "time", 0.4f,
																  "oncompletetarget", gameObject,
																  "oncomplete", "E_SCENE_REPURCHASE_ICON_DELETE"));
							break;

						default:
							MoveOut();
							break;
					}
				}
				else
				{
					// Error popup: both buttons carry tag 8113, which closes it, and its
					// completion callback exits through MOVEOUT.
					_popup = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup");
					_popup.name = "PopupError";

					_popup.transform.parent	= gameObject.transform;

					_popup.transform.localPosition = new Vector3(0, 0, -1);

					_popup.SetComplete(MOVEOUT);

					_popup.SetButtonTag(8113, 8113);

					_popup.SetComplete(MOVEOUT);

					string strTitle = string.Empty;
					string strDesc  = string.Empty;

					// Error 1 (not enough currency) shows entry 38's title and text. Error 2 (team
					// full) keeps title 38 but takes entry 100's text. A missing entry leaves that
					// string empty.
					if (1 == iError)
					{
						if (StringData.dicErrorInfo.ContainsKey(38))
						{
							strTitle = StringData.dicErrorInfo[38].GetName();
							strDesc  = StringData.dicErrorInfo[38].GetDesc();
						}

						_popup.SetText(strTitle, strDesc);
					}
					else if (2 == iError)
					{
						if(StringData.dicErrorInfo.ContainsKey(38))
						{
							strTitle = StringData.dicErrorInfo[38].GetName();
						}

						if(StringData.dicErrorInfo.ContainsKey(100))
						{
							strDesc  = StringData.dicErrorInfo[100].GetDesc();
						}

						_popup.SetText(strTitle, strDesc);
					}
				}

				break;

			// 구매하지 않기
			case 8112:
				// Declining only matters while the price panel is showing.
				switch (_eSceneType)
				{
					// 구매하지 않을 경우
					case E_SCENE_TYPE.E_SCENE_REPURCHASE_POPUP:
						MoveOut();
						break;
				}

				break;


			case 8113:
				// Hides the error popup and clears the reference so the back handler does not hide
				// it again.
				_popup.Invisible();
				_popup = null;

				SMainMenu._this.ClearPopup();
				break;

			// 팝업을 닫자
			case 7801:
			{
				// This path must match the name set in BackActionShopUseItemLucky; 7801 only
				// dismisses the confirmation.
				GameObject goPopup = GameObject.Find("ShopUseItemLucky/popupBackActionShopUseItemLucky");
				if (null != goPopup)
					Destroy(goPopup);
			}
			break;

			// 나가자
			case 7802:
			{
				// 7802 dismisses the confirmation and then exits.
				GameObject goPopup = GameObject.Find("ShopUseItemLucky/popupBackActionShopUseItemLucky");
				if (null != goPopup)
					Destroy(goPopup);
			}

			MOVEOUT();
			break;
		}
	}

	/// <summary>
	/// Parameterless void wrapper around MoveOut, used where popups take a completion callback.
	/// </summary>
	void MOVEOUT()
	{
		MoveOut();
	}

	/// <summary>
	/// Drives only the timed states; the others wait for taps or tween callbacks. Each timed branch
	/// adds Time.deltaTime and moves on once the threshold is reached.
	/// </summary>
	public override void Update()
	{
		if (_bMoveOut == true)
			return;

		switch (_eSceneType)
		{
			// 이펙트 연출 ( 공 )
			case E_SCENE_TYPE.E_SCENE_FIRST_EFFECT:
				_fTimeTick += Time.deltaTime;
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					// 0.7 s after the free pick, the item icon is placed on the opened ball and
					// tweens to y 0 at half scale. The next wait is 2 - 0.7 = 1.3 s, so the two
					// effect stages last 2 s together.
					SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_EFFECT2);

					_fTimeTick = 0;
					_fTimeTickUpdate = 2f - _fTimeItem;

					// 아이템 세팅
					AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", _iSelectBallFirst + 1), _stItemFirst, 0f);

					iTween.MoveTo(_listItemIcon[_iSelectBallFirst], iTween.Hash("y", 0f,
																				"islocal", true,
																				"easeType", iTween.EaseType.easeOutQuart,
																				"delay", 0.1f,
																				"time", 0.4f));
					iTween.ScaleTo(_listItemIcon[_iSelectBallFirst], iTween.Hash("x", 0.5f,
																				 "y", 0.5f,
																				 "islocal", true,
																				 "easeType", iTween.EaseType.easeOutQuart,
																				 "delay", 0.1f,
																				 "time", 0.4f));
				}
				break;

			// 이펙트 연출 ( 아이템 )
			case E_SCENE_TYPE.E_SCENE_FIRST_EFFECT2:
				_fTimeTick += Time.deltaTime;
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_ICON);

					// effect
					if (null != _goEffect)
						Destroy(_goEffect);
					if (null != _goEffectItem)
						Destroy(_goEffectItem);

					// Effects are removed before the 1 s wait that ends in E_SCENE_FIRST_SHOW.
					E_SCENE_FIRST_ICON_DELAY();
				}
				break;

			// 최초 아이템 지급
			case E_SCENE_TYPE.E_SCENE_FIRST_ICON_DELAY:
				_fTimeTick += Time.deltaTime;
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					// After that wait the status bar returns and the Init callback runs. The class
					// then stays in E_SCENE_FIRST_SHOW until E_SCENE_FIRST_END is called.
					SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_SHOW);

					// 상태바 내려가 있는것도 올라가자
					SMainMenu._this._scrStatusBar.TweenUp(0.4f);

					// 받았을때 반응
					if (null != _delRunResponseBuyItems)
						_delRunResponseBuyItems();
				}
				break;

			// 이펙트 연출 ( 재구매시 대기 )
			case E_SCENE_TYPE.E_SCENE_REPURCHASE_DELAY:
				_fTimeTick += Time.deltaTime;
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					// After the 1 s pause the price panel slides in with the currency icon for
					// types 1 to 4, as a texture or an atlas sprite depending on how _sprGold
					// renders, plus the price text. If the item is not found, the icon is blanked
					// and the price shows 0. The timer is not reset because the new state is not
					// timed.
					SetSceneType(E_SCENE_TYPE.E_SCENE_REPURCHASE_POPUP);

					// 팝업을 띄우자
					iTween.MoveTo(_goPopup, iTween.Hash("x", 0f,
															"islocal", true,
															"easeType", iTween.EaseType.easeOutQuart,
															"delay", 0.2f,
															"time", 0.4f));

					STItems stItems = SharedData.listItems.Find(element => element._iItemID == _iItemIDSecond);
					if (stItems != null)
					{
						if (_sprGold.useAtlas == false)
						{
							switch (stItems._iCurrencyType)
							{
								case 1: AMisc.SetImage(_sprGold, "Images/Home/home_top_fp", false);	break;
								case 2: AMisc.SetImage(_sprGold, "Images/Home/home_top_dp", false);	break;
								case 3: AMisc.SetImage(_sprGold, "Images/Home/home_top_gb", false);	break;
								case 4: AMisc.SetImage(_sprGold, "Images/Home/home_top_sp", false);	break;
							}
						}
						else
						{
							switch (stItems._iCurrencyType)
							{
								case 1: AMisc.SetAtlasImage(_sprGold, "atlas_top_fp");	break;
								case 2: AMisc.SetAtlasImage(_sprGold, "atlas_top_dp");	break;
								case 3: AMisc.SetAtlasImage(_sprGold, "atlas_top_gb");	break;
								case 4: AMisc.SetAtlasImage(_sprGold, "atlas_top_sp");	break;
							}
						}

						AMisc.SetTextDynamic(_dfontGold, string.Format("{0}", stItems._strCurrencyValue));
					}
					else
					{
						if (_sprGold.useAtlas == false)
							AMisc.SetImage(_sprGold, AMiscGame._texTrans, false);
						else
							_sprGold.renderer.enabled = false;

						AMisc.SetTextDynamic(_dfontGold, "0");
					}
				}
				break;

			// 이펙트 연출 ( 공 )
			case E_SCENE_TYPE.E_SCENE_SECOND_EFFECT:
				_fTimeTick += Time.deltaTime;
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					// Same 0.7 s then 1.3 s sequence as the free pick, using the bought slot and
					// item.
					SetSceneType(E_SCENE_TYPE.E_SCENE_SECOND_EFFECT2);

					_fTimeTick = 0;
					_fTimeTickUpdate = 2f - _fTimeItem;

					// 아이템 세팅
					AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", _iSelectBallSecond + 1), _stItemSecond, 0f);

					iTween.MoveTo(_listItemIcon[_iSelectBallSecond], iTween.Hash("y", 0f,
																				 "islocal", true,
																				 "easeType", iTween.EaseType.easeOutQuart,
																				 "delay", 0.1f,
																				 "time", 0.4f));
					iTween.ScaleTo(_listItemIcon[_iSelectBallSecond], iTween.Hash("x", 0.5f,
																				  "y", 0.5f,
																				  "islocal", true,
																				  "easeType", iTween.EaseType.easeOutQuart,
																				  "delay", 0.1f,
																				  "time", 0.4f));
				}
				break;

			// 이펙트 연출 ( 아이템 )
			case E_SCENE_TYPE.E_SCENE_SECOND_EFFECT2:
				_fTimeTick += Time.deltaTime;
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					// The reward popup opens through E_SCENE_SECOND_SHOW once the effects are
					// gone.
					SetSceneType(E_SCENE_TYPE.E_SCENE_SECOND_SHOW);

					// 상태바 내려가 있는것도 올라가자
					SMainMenu._this._scrStatusBar.TweenUp(0.4f);

					// effect
					if (null != _goEffect)
						Destroy(_goEffect);
					if (null != _goEffectItem)
						Destroy(_goEffectItem);

					E_SCENE_SECOND_SHOW();
				}
				break;
		}
	}

	// 최초 아이템 지급
	void E_SCENE_FIRST_ICON_DELAY()
	{
		// Starts the 1 s wait after the free item's effects are removed; called directly from
		// Update.
		SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_ICON_DELAY);

		_fTimeTick = 0;
		_fTimeTickUpdate = 1f;
	}

	// 최초 아이템 지급이 끝났다
	public void E_SCENE_FIRST_END()
	{
		// Reveals the other four balls slot by slot, skipping the free pick, each taking the next
		// shuffled ID. With the pick at slot 1, slots 0, 2, 3 and 4 get entries 0, 1, 2 and 3.
		// Each found icon rises to y 190 at half scale, its tween naming E_SCENE_REPURCHASE_ICON
		// as completion. The state stays E_SCENE_FIRST_SHOW.
		int iIdx = 0;
		for (int i = 0; i < 5; ++i)
		{
			// 선택하지 않은 볼만
			if (_iSelectBallFirst != i)
			{
				int iItemID = _listItemID[iIdx++];
				STItems stItem = SharedData.listItems.Find(element => element._iItemID == iItemID);

				if (null != stItem)
				{
					AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", i + 1), stItem, 0f);

					iTween.MoveTo(_listItemIcon[i], iTween.Hash("y", 190f,
																"islocal", true,
																"easeType", iTween.EaseType.easeOutQuart,
																"delay", 0.1f,
																"time", 0.4f,
																"oncompletetarget", gameObject,
																"oncomplete", "E_SCENE_REPURCHASE_ICON"));
					iTween.ScaleTo(_listItemIcon[i], iTween.Hash("x", 0.5f,
																 "y", 0.5f,
																 "islocal", true,
																 "easeType", iTween.EaseType.easeOutQuart,
																 "delay", 0.1f,
																 "time", 0.4f));
				}
			}
		}
	}

	// 구매할 아이템 지급
	void E_SCENE_REPURCHASE_ICON()
	{
		int iIdx = 0;
		for (int i = 0; i < 5; ++i)
		{
			// 선택하지 않은 볼만
			if (_iSelectBallFirst != i)
			{
				// Closes the gap left by the free ball: x = -270 + 180 × n for n = 0..3 gives
				// -270, -90, 90, 270.
				float fX = -(180 * 1.5f) + 180 * iIdx++;

				// After the post-increment, iIdx == 4 marks the fourth ball, and only its tween
				// starts E_SCENE_REPURCHASE_DELAY, so the pause begins once the row is in place.
				if (iIdx == 4)
				{
					iTween.MoveTo(_listBall[i], iTween.Hash("x", fX,
															"delay", 0.1f,
															"time", 1f,
															"oncompletetarget", gameObject,
															"oncomplete", "E_SCENE_REPURCHASE_DELAY"));
				}
				else
				{
					iTween.MoveTo(_listBall[i], iTween.Hash("x", fX,
															"delay", 0.1f,
															"time", 1f));
				}

				// Each ball rolls one full turn toward its target, since iTween multiplies
				// RotateBy amounts by 360; a negative z is used when moving right.
				if (fX > _listBall[i].transform.localPosition.x)
				{
					iTween.RotateBy(_listBallButton[i], iTween.Hash("z", -1f,
																	"delay", 0.1f,
																	"time", 1f));
				}
				else
				{
					iTween.RotateBy(_listBallButton[i], iTween.Hash("z", 1f,
																   "delay", 0.1f,
																   "time", 1f));
				}
			}
		}

		// The free ball is removed here, which is another reason later loops and MoveOut skip its
		// slot.
		Destroy(_listBall[_iSelectBallFirst]);
	}

	void E_SCENE_REPURCHASE_DELAY()
	{
		// Starts the 1 s pause that Update ends by showing the price panel.
		SetSceneType(E_SCENE_TYPE.E_SCENE_REPURCHASE_DELAY);

		_fTimeTick = 0;
		_fTimeTickUpdate = 1f;
	}

	void E_SCENE_REPURCHASE_ICON_DELETE()
	{
		// Runs after the price panel leaves on a successful purchase. The status bar slides down
		// over 0.3 s, and the revealed icons sink to y 0 and shrink to zero, their tweens naming
		// E_SCENE_REPURCHASE_BALL_GATHER as completion. The ID lookup only skips slots whose item
		// is missing.
		SetSceneType(E_SCENE_TYPE.E_SCENE_REPURCHASE_ICON_DELETE);

		// 상태바 내려간다
		SMainMenu._this._scrStatusBar.TweenDown(0f, _fMoveTimeX);

		int iIdx = 0;
		for (int i = 0; i < 5; ++i)
		{
			// 선택하지 않은 볼만
			if (_iSelectBallFirst != i)
			{
				int iItemID = _listItemID[iIdx++];

				STItems stItem = SharedData.listItems.Find(element => element._iItemID == iItemID);

				if (null != stItem)
				{
					iTween.MoveTo(_listItemIcon[i], iTween.Hash("y", 0f,
																"islocal", true,
																"easeType", iTween.EaseType.easeOutQuart,
																"delay", 0.1f,
																"time", 0.4f,
																"oncompletetarget", gameObject,
																"oncomplete", "E_SCENE_REPURCHASE_BALL_GATHER"));
					iTween.ScaleTo(_listItemIcon[i], iTween.Hash("x", 0f,
																 "y", 0f,
																 "islocal", true,
																 "easeType", iTween.EaseType.easeOutQuart,
																 "delay", 0.1f,
																 "time", 0.4f));
				}
			}
		}
	}

	void E_SCENE_REPURCHASE_BALL_GATHER()
	{
		// Gathers the four balls at x 0 over 0.5 s, each rolling toward the centre. While hidden,
		// each icon is set to _stItemFirst's data. The fourth ball's tween leads to
		// E_SCENE_REPURCHASE_BALL_SCATTER.
		SetSceneType(E_SCENE_TYPE.E_SCENE_REPURCHASE_BALL_GATHER);

		int iIdx = 0;
		for (int i = 0; i < 5; ++i)
		{
			// 선택하지 않은 볼만
			if (_iSelectBallFirst != i)
			{
				int iItemID = _listItemID[iIdx++];

				STItems stItem = SharedData.listItems.Find(element => element._iItemID == iItemID);

				if (null != stItem)
				{
					AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", i + 1), _stItemFirst, 0f);

					if(iIdx == 4)
					{
						iTween.MoveTo(_listBall[i], iTween.Hash("x", 0f,
																"delay", 0.1f,
																"time", 0.5f,
																"oncompletetarget", gameObject,
																"oncomplete", "E_SCENE_REPURCHASE_BALL_SCATTER"));
					}
					else
					{
						iTween.MoveTo(_listBall[i], iTween.Hash("x", 0f,
																"delay", 0.1f,
																"time", 0.5f));
					}

					if (0f > _listBall[i].transform.localPosition.x)
					{
						iTween.RotateBy(_listBallButton[i], iTween.Hash("z", -1f,
																		"delay", 0.1f,
																		"time", 0.5f));
					}
					else
					{
						iTween.RotateBy(_listBallButton[i], iTween.Hash("z", 1f,
																	   "delay", 0.1f,
																	   "time", 0.5f));
					}
				}
			}
		}
	}

	void E_SCENE_REPURCHASE_BALL_SCATTER()
	{
		// Spreads the balls back to -270, -90, 90 and 270 over 0.5 s, using the same formula as
		// E_SCENE_REPURCHASE_ICON. The fourth ball's tween opens the paid pick.
		SetSceneType(E_SCENE_TYPE.E_SCENE_REPURCHASE_BALL_SCATTER);

		int iIdx = 0;
		for (int i = 0; i < 5; ++i)
		{
			// 선택하지 않은 볼만
			if (_iSelectBallFirst != i)
			{
				float fX = -(180 * 1.5f) + 180 * iIdx++;

				if (iIdx == 4)
				{
					iTween.MoveTo(_listBall[i], iTween.Hash("x", fX,
															"delay", 0.1f,
															"time", 0.5f,
															"oncompletetarget", gameObject,
															"oncomplete", "E_SCENE_SECOND_SELECT_AND_BUY"));
				}
				else
				{
					iTween.MoveTo(_listBall[i], iTween.Hash("x", fX,
															"delay", 0.1f,
															"time", 0.5f));
				}

				if (fX > _listBall[i].transform.localPosition.x)
				{
					iTween.RotateBy(_listBallButton[i], iTween.Hash("z", -1f,
																	"delay", 0.1f,
																	"time", 0.5f));
				}
				else
				{
					iTween.RotateBy(_listBallButton[i], iTween.Hash("z", 1f,
																	"delay", 0.1f,
																	"time", 0.5f));
				}
			}
		}
	}

	void E_SCENE_SECOND_SELECT_AND_BUY()
	{
		// Enables the paid pick and restarts the blinking prompt.
		SetSceneType(E_SCENE_TYPE.E_SCENE_SECOND_SELECT_AND_BUY);

		_dfontMent.gameObject.SetActive(true);
		MentActionFadeOut();
	}

	public void E_SCENE_SECOND_GET(int iItemID, List<STPlayer> listPlayer = null)
	{
		// Entry point for the purchase result. It records the bought item ID and appends any
		// players received to the team's list. It then starts the same two effects on the bought
		// ball and the 0.7 s timer that Update advances. With a null listPlayer nothing is added,
		// and E_SCENE_SECOND_SHOW later shows the shop popup instead of player cards.
		SetSceneType(E_SCENE_TYPE.E_SCENE_SECOND_EFFECT);

		_fTimeTick = 0;
		_fTimeTickUpdate = _fTimeItem;

		_iItemIDSecond = iItemID;
		_listPlayerSecond = listPlayer;
		if(_listPlayerSecond != null)
		{
			for(int i = 0 ; i < _listPlayerSecond.Count ; ++i )
			{
				SharedData.stTeamInfo.listPlayer.Add(listPlayer[i]);
			}
		}

		// effect
		_goEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/_Ballopen")));
		_goEffect.transform.name = "EffectBall";
		T3BaseObject.SetParent(_goEffect,  gameObject, new Vector3(_listBall[_iSelectBallSecond].transform.localPosition.x, _listBall[_iSelectBallSecond].transform.localPosition.y - 40, -100));

		_goEffectItem = (GameObject)Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/_ballopen_item")));
		_goEffectItem.transform.name = "EffectBall";
		T3BaseObject.SetParent(_goEffectItem,  gameObject, new Vector3(_listBall[_iSelectBallSecond].transform.localPosition.x, _listBall[_iSelectBallSecond].transform.localPosition.y - 40, -100));

		_stItemSecond = SharedData.listItems.Find(element => element._iItemID == _iItemIDSecond);

		if (null != _listBallShadow[_iSelectBallSecond])
			_listBallShadow[_iSelectBallSecond].SetActive(false);
	}

	void E_SCENE_SECOND_SHOW()
	{
		// Player rewards get the player-card view; any other reward gets the generic shop popup.
		if(_listPlayerSecond != null)
			SShop._this.ShopPlayerCard(_iItemIDSecond,_listPlayerSecond);
		else
			SShop._this.ShowShopPopup(null, _iItemIDSecond);
	}

	public void E_SCENE_SECOND_END()
	{
		// Clears the bought ball's icon, then starts the exit.
		AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", _iSelectBallSecond + 1), null, 1f);

		MoveOut();
	}

	public bool IsFirstItem()
	{
		// True until the paid pick opens: 303 (price panel) gives true, while 400 and 401 give
		// false.
		if (_eSceneType >= E_SCENE_TYPE.E_SCENE_SECOND_SELECT_AND_BUY)
			return false;

		return true;
	}

	public void Init(int iLuckyType, LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<int> listItemID, int iItemID)
	{
		// Must run before anything else. It saves the back handler to restore, installs this
		// popup's exit prompt, and records iItemID as the free item.
		AMisc.SetImage(_sprBG, (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("bg_shop"), false);

		_prevBackAction = SMainMenu._this.GetBackAction();
		SMainMenu._this.SetBackAction(BackActionShopUseItemLucky);

		_delRunResponseBuyItems = delRunResponseBuyItems;

		_stItemLucky = SharedData.listItems.Find(element => element._iItemID == iItemID);

		_iItemIDFirst = iItemID;
		_listItemID = listItemID;

		// 리스트 셔플
		_listItemID.Remove(_iItemIDFirst);
		// Taken before the shuffle, so the default repurchase item follows the caller's order;
		// this throws if only the free ID was in the list.
		_iItemIDSecond = listItemID[0];

		int iCount = _listItemID.Count;
		List<int> listResult = new List<int>();

		for (int i = 0; i < iCount; ++i)
		{
			// Each pass picks a random remaining index (Unity's int Random.Range excludes the
			// upper bound), so [7, 3, 9, 5] may come out [9, 7, 5, 3]. Removing by value takes one
			// copy, so duplicates survive.
			int iRnd = Random.Range(0, _listItemID.Count);

			int iItemIDTemp = _listItemID[iRnd];

			listResult.Add(iItemIDTemp);
			_listItemID.Remove(iItemIDTemp);
		}

		_listItemID = listResult;

		_dfontMent.gameObject.SetActive(false);
		SetSceneType(E_SCENE_TYPE.E_SCENE_PLAY);

		// 상태바 내려감
		SMainMenu._this._scrStatusBar.Down();

		BallActionStart();
	}

	/// <summary>
	/// Back-button handler while the player can act. It replaces any open popup with an exit
	/// confirmation showing two game texts plus the lucky item's second description, so the item
	/// must have been found in Init. The first button (7802) exits and the second (7801) only
	/// closes it.
	/// </summary>
	bool BackActionShopUseItemLucky()
	{
		// 이미 팝업을 띄워놓았으면, 끄자.
		if (null != _popup)
		{
			// 나가기 요청이 오면, 제거
			_popup.Invisible();
		}

		_popup = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup");
		// OnTouchUp finds this popup by this name to destroy it.
		_popup.name = "popupBackActionShopUseItemLucky";

		_popup.transform.localPosition = new Vector3(_popup.transform.localPosition.x, _popup.transform.localPosition.y, -100);

		string strMentLucky  = StringData.GetStringFromGameText(T3Lua.GetString("SHOPUSEITEMLUCKY", 2));
		string strMentResult = string.Format("{0}\n{1}", strMentLucky, _stItemLucky._strItemDescription2);

		// 나가시겠습니까?
		_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SHOPUSEITEMLUCKY", 1)), strMentResult);

		_popup.SetComplete(MOVEOUT);

		_popup.SetButtonTag(7802, 7801);

		return false;
	}

	public bool MoveOut()
	{
		// During the intro states READY and PLAY this returns without doing anything, even if the
		// exit was confirmed.
		if (_eSceneType == E_SCENE_TYPE.E_SCENE_READY)
			return false;

		if (_eSceneType == E_SCENE_TYPE.E_SCENE_PLAY)
			return false;

		_bMoveOut = true;

		// Every ball not opened in either round clears its icon and rolls 650 units off its nearer
		// side in 0.7 s, e.g. x -90 goes to -740 and x 90 goes to 740.
		for (int i = 0; i < _listBall.Count; ++i)
		{
			// 선택하지 않은 볼만
			if (i != _iSelectBallFirst && i != _iSelectBallSecond)
			{
				AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", i + 1), null, 1f);

				if (0 > _listBall[i].transform.localPosition.x)
				{
					iTween.MoveTo(_listBall[i], iTween.Hash("x", _listBall[i].transform.localPosition.x - 650,
															"time", 0.7f));
					iTween.RotateBy(_listBallButton[i], iTween.Hash("z", 1f,
																	"time", 0.7f));
				}
				else
				{
					iTween.MoveTo(_listBall[i], iTween.Hash("x", _listBall[i].transform.localPosition.x + 650,
															"time", 0.7f));
					iTween.RotateBy(_listBallButton[i], iTween.Hash("z", -1f,
																	"time", 0.7f));
				}
			}
		}

		// effect
		if (null != _goEffect)
			Destroy(_goEffect);
		if (null != _goEffectItem)
			Destroy(_goEffectItem);

		// The prompt rises and the panel drops; UpdateTime acts as a 1 s timer that ends in
		// MoveOutTweenOut.
		iTween.MoveTo(_dfontMent.gameObject, iTween.Hash("y", 400f, "time", 1f));
		iTween.MoveTo(_goPopup, iTween.Hash("y", -1000f, "time", 1f));

		iTween.UpdateTime(gameObject, iTween.Hash("time", 1f,
													"oncompletetarget", gameObject,
													"oncomplete", "MoveOutTweenOut"));

		return false;
	}

	void MoveOutTweenOut()
	{
		// Restores the back handler saved in Init before the object is destroyed.
		SMainMenu._this.SetBackAction(_prevBackAction);

		SMainMenu._this._scrStatusBar.TweenUp(0.4f);

		Destroy(gameObject);
	}

	// 텍스트 나타나기
	void MentActionFadeIn()
	{
		// Together with MentActionFadeOut this forms an endless blink: 0.8 s in, 1 s out, each
		// completion starting the other.
		iTween.FadeTo(_dfontMent.gameObject, iTween.Hash("alpha", 1f,
														  "time", 0.8f,
														  "oncompletetarget", gameObject,
														  "oncomplete", "MentActionFadeOut"));
	}


	// 텍스트 사라지기
	void MentActionFadeOut()
	{
		iTween.FadeTo(_dfontMent.gameObject, iTween.Hash("alpha", 0f,
														  "time", 1f,
														  "oncompletetarget", gameObject,
														  "oncomplete", "MentActionFadeIn"));
	}

	const float MOVE_POS_Iphone = -50;

	// 터치 락을 걸고 공을 흔들어보자
	void BallActionStart()
	{
		// Intro: the single ball drops to y -50, then a callback chain squashes and bounces it
		// three times. The peaks fall (110, 10, -25), each landing at -40, and the squash eases
		// (0.8, 0.9, 0.95), before the ball splits into five.
		iTween.MoveTo(_goBall, iTween.Hash("y", MOVE_POS_Iphone,
											"islocal", true,
											"easeType", iTween.EaseType.easeInQuad,
											"time", 0.5f,
											"oncompletetarget", gameObject,
											"oncomplete", "BallAction1Scale"));

		_bTouchLock = true;

		// Row shadows and item icons are hidden until the split.
		for (int i = 0; i < _listBall.Count; ++i)
		{
			_listBallShadow[i].SetActive(false);
			AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", i + 1), null, 1f);
		}

		for (int i = 0; i < _listBallShadow.Count; ++i)
		{
			_listBallShadow[i].SetActive(false);
		}
	}

	// 공이 부숴졌다
	void BallAction1Scale()
	{
		iTween.ScaleTo(_goBall, iTween.Hash("y", 0.8f,
											 "islocal", true,
											 "time", 0.05f,
											 "oncompletetarget", gameObject,
											 "oncomplete", "BallAction1Up"));
	}

	// 공이 올라갔다 ( 1차 바운드 )
	void BallAction1Up()
	{
		// Each rise also restores the y scale flattened by the previous squash.
		iTween.MoveTo(_goBall, iTween.Hash("y", 110f,
											"islocal", true,
											"easeType", iTween.EaseType.easeOutQuad,
											"time", 0.2f,
											"oncompletetarget", gameObject,
											"oncomplete", "BallAction1Down"));
		iTween.ScaleTo(_goBall, iTween.Hash("y", 1f,
											 "islocal", true,
											 "easeType", iTween.EaseType.easeOutQuad,
											 "time", 0.2f));
	}
	// 공이 떨어졌다

	void BallAction1Down()
	{
		iTween.MoveTo(_goBall, iTween.Hash("y", -40f,
											"islocal", true,
											"easeType", iTween.EaseType.easeInQuad,
											"time", 0.25f,
											"oncompletetarget", gameObject,
											"oncomplete", "BallAction2Scale"));
	}

	void BallAction2Scale()
	{
		iTween.ScaleTo(_goBall, iTween.Hash("y", 0.9f,
											 "islocal", true,
											 "time", 0.05f,
											 "oncompletetarget", gameObject,
											 "oncomplete", "BallAction2Up"));
	}

	void BallAction2Up()
	{
		iTween.MoveTo(_goBall, iTween.Hash("y", 10f,
											"islocal", true,
											"easeType", iTween.EaseType.easeOutQuad,
											"time", 0.15f,
											"oncompletetarget", gameObject,
											"oncomplete", "BallAction2Down"));
		iTween.ScaleTo(_goBall, iTween.Hash("y", 1f,
											 "islocal", true,
											 "easeType", iTween.EaseType.easeOutQuad,
											 "time", 0.15f));
	}

	void BallAction2Down()
	{
		iTween.MoveTo(_goBall, iTween.Hash("y", -40f,
											"islocal", true,
											"time", 0.15f,
											"oncompletetarget", gameObject,
											"oncomplete", "BallAction3Scale"));
	}

	void BallAction3Scale()
	{
		iTween.ScaleTo(_goBall, iTween.Hash("y", 0.95f,
											 "islocal", true,
											 "time", 0.05f,
											 "oncompletetarget", gameObject,
											 "oncomplete", "BallAction3Up"));
	}

	void BallAction3Up()
	{
		iTween.MoveTo(_goBall, iTween.Hash("y", -25f,
											"islocal", true,
											"easeType", iTween.EaseType.easeOutQuad,
											"time", 0.1f,
											"oncompletetarget", gameObject,
											"oncomplete", "BallAction3Down"));

		iTween.ScaleTo(_goBall, iTween.Hash("y", 1f,
											 "islocal", true,
											 "easeType", iTween.EaseType.easeOutQuad,
											 "time", 0.1f));

	}

	void BallAction3Down()
	{
		iTween.MoveTo(_goBall, iTween.Hash("y", -40f,
											"islocal", true,
											"time", 0.1f,
											"oncompletetarget", gameObject,
											"oncomplete", "BallActionHorizontal1"));

	}

	void BallActionHorizontal1()
	{
		// Split: the row shadows appear and the single ball's shadow goes. Balls 0 and 4 move
		// first to ±180 with a half turn each.
		for (int i = 0; i < _listBallShadow.Count; ++i)
		{
			_listBallShadow[i].SetActive(true);
		}

		_goBallShadow.SetActive(false);

		iTween.MoveTo(_listBall[0], iTween.Hash("x", -180f,
												"time", _fMoveTimeX,
												"oncompletetarget", gameObject,
												"oncomplete", "BallActionHorizontal2"));
		iTween.MoveTo(_listBall[4], iTween.Hash("x", 180f,
												"time", _fMoveTimeX));
		iTween.RotateBy(_listBallButton[0], iTween.Hash("z", 0.5f,
														"time", _fMoveTimeX));
		iTween.RotateBy(_listBallButton[4], iTween.Hash("z", -0.5f,
														"time", _fMoveTimeX));
	}

	void BallActionHorizontal2()
	{
		// Final row: x -360, -180, 180 and 360, with ball 2 left where it is. Balls 1 and 3 are
		// flipped 180 degrees at once before their half-turn tweens start.
		iTween.MoveTo(_listBall[0], iTween.Hash("x", -180f * 2f,
												"time", _fMoveTimeX,
												"oncompletetarget", gameObject,
												"oncomplete", "BallActionEnd"));
		iTween.MoveTo(_listBall[1], iTween.Hash("x", -(180f * 1f),
												"time", _fMoveTimeX));
		iTween.MoveTo(_listBall[3], iTween.Hash("x", (180f * 1f),
												"time", _fMoveTimeX));
		iTween.MoveTo(_listBall[4], iTween.Hash("x", 180f * 2f,
												"time", _fMoveTimeX));

		_listBallButton[1].transform.Rotate(0, 0, 180);
		_listBallButton[3].transform.Rotate(0, 0, 180);

		iTween.RotateBy(_listBallButton[0], iTween.Hash("z", 0.5f,
														"time", _fMoveTimeX));
		iTween.RotateBy(_listBallButton[1], iTween.Hash("z", 0.5f,
														"time", _fMoveTimeX));
		iTween.RotateBy(_listBallButton[3], iTween.Hash("z", -0.5f,
														"time", _fMoveTimeX));
		iTween.RotateBy(_listBallButton[4], iTween.Hash("z", -0.5f,
														"time", _fMoveTimeX));
	}

	void BallActionEnd()
	{
		// Row is in place, so the free pick opens: touch unlocks and the prompt starts blinking.
		SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_SELECT);

		// 상태바 내려감
		SMainMenu._this._scrStatusBar.TweenDown(0f, _fMoveTimeX);

		_bTouchLock = false;

		_dfontMent.gameObject.SetActive(true);
		MentActionFadeOut();
	}
}
