//***********************************************************************************
// HOME-일반처리-우편함
// ***********************************************************************************
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

//===================================================================================
//	HOME-일반처리-우편함 메시지 
//===================================================================================
public class HomeMessages : PopupScene
{
    //---------------------------------------------------------------------------
    //	클래스 멤버 - public
    public static HomeMessages _this;
    //---------------------------------------------------------------------------
    //	클래스 멤버 - 카피 참조
    public static GameObject _goPrefab;
    //---------------------------------------------------------------------------
    //	화면 컨트롤
    public T3DynamicFont _dfontTopTeamName;
    /// <summary>
    /// Display controls for the letter box screen. The top group shows the team name, a clipped
    /// percentage bar and an "x of y (z%)" label. The list view shows the messages, and the
    /// notification label shows text only when the list is empty. The get-all and offerwall buttons
    /// follow.
    /// </summary>
    public exSprite _sprTopPerBar;
    public T3DynamicFont _dfontTopPer;
    public T3ListViewShuttleVertical _listView;
    public T3DynamicFont _dfontNotification;
    public T3BaseButton _btnGetAll;
    public T3DynamicFont _dfontGetAll;
    public T3BaseButton _btnLineAds;
    public T3DynamicFont _dfontLineAds;
    public exSprite _sprLineAdsGB;
    //---------------------------------------------------------------------------
    //	멤버 변수
    public int _iLoadDoneCount = 0;
    //---------------------------------------------------------------------------
    //	멤버 변수
    private EfficedentAdapter _adapter;
    /// <summary>
    /// The message list this screen works on. The same list object is handed to the adapter through
    /// SetData, so removing an item here also changes what the adapter sees once
    /// notifyDataSetChanged is called.
    /// </summary>
    private List<Defines.STMessage> _listMessage;
    /// <summary>
    /// OnTouchUp ignores every button while this is true; OnTweenInComplete and CompleteList set it
    /// back to false.
    /// </summary>
    private bool _bTouchLock;
    private T3Popup _popup = null;
    /// <summary>
    /// Counts the two events that must both happen before the progress indicator is hidden: the
    /// tween-in finishing (after the first one) and the list view completing. TweenIn resets it to
    /// 0, and only a value of exactly 2 triggers AMisc.Progress(false, ...).
    /// </summary>
    private int _iProgress = 0;

    /// <summary>
    /// Gates the offerwall button in OnTouchUp; Awake sets it to true.
    /// </summary>
    private bool _bLineAds;

    //---------------------------------------------------------------------------
    //	로드 정보, 받아온 장비들
    private GameObject _goItemLucky;
    private GameObject _goItemPlayerCard;
    private GameObject _goItemPlayerCardGiant;

    //===========================================================================
    //	클래스 인터페이스
    //===========================================================================
    // 화면 등록
    public static HomeMessages InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        // Only one instance can exist through this path: Awake stores every new instance in _this,
        // so a second call while it is set returns null and creates nothing.
        if (null != _this)
        {
            return null;
        }

        // The prefab is loaded from Resources once and cached in the static field, so later
        // instantiations reuse it.
        if (null == _goPrefab)
            _goPrefab = (GameObject)Resources.Load(string.Format("{0}{1}", "Prefab/", "Home/HomeMessages"));
        // AddSubScene creates the scene under goParent, and the parameters are stored for the
        // later PreStart call.
        HomeMessages goSC = (HomeMessages)SMainMenu._this.AddSubScene(goParent, _goPrefab);
        goSC.SetPreStartParams(aParam);
        return goSC;
    }
    //---------------------------------------------------------------------------
    // SetPreStartParam에서 파라미터 받아옴, 준비단계에 필요한 것을 세팅한다.
    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);

        // Sends request 41 to the home scene before the tween starts, so the list data can arrive
        // while the screen is animating in.
        SHome._this.Request(41);

        TweenIn(transform.parent.gameObject);
    }
    // 초기화
    public override void Awake()
    {
        base.Awake();

        // Set before anything else uses it, because the adapter's Complete callback and
        // InstantiatePrefab's single-instance check both rely on the static reference.
        _this = this;

        // The adapter must be attached before any data is set. ResponseGetInfoTeamLetterBox and
        // ResponsePopLetterTeamLetterBox call into _adapter directly.
        _adapter = new EfficedentAdapter();
        _listView.SetAdapter(_adapter);

        // Starts with an empty list, so SetButtonDisable in Start finds no messages and disables
        // get-all until data arrives.
        _listMessage = new List<Defines.STMessage>();

        AMiscGame.SetGameText(this._dfontGetAll, 558);

        AMiscGame.SetGameText(this._dfontLineAds, 659);
        // The offerwall button's backing sprite is shown and the flag that lets OnTouchUp open the
        // offerwall is enabled.
        _sprLineAdsGB.gameObject.SetActive(true);
        _bLineAds = true;
    }
    // 시작해주고... 뭔차이냐?
    public override void Start()
    {
        base.Start();
    
        SMainMenu._this._scrStatusBar.SetVisibleHelp(false);

        // At this point the list is normally still empty, so the get-all button starts disabled
        // and the offerwall button is positioned by the event check.
        SetButtonDisable();
    }
    public override void TweenIn(GameObject goParent)
    {
        base.TweenIn(goParent);

        // Resets the two-step progress counter on every tween-in, so the indicator is hidden only
        // after both this tween and the list load finish again.
        _iProgress = 0;
        if (SHome._this)
            SHome._this.ClickHomeOption();
    }
    /// <summary>
    /// TweenIn의 Wait전에 완료된후 호출되는 함수 //포지션 이동으로 열리는 scene에서 사용, //자식 Scene이 열렸다면 자식SC의 TweenInComplete를 먼저호출
    /// 또한, Scene형이 아닐경우 마지막으로 ParentPopup에서 재귀 호출됌.
    /// </summary>
    public override void OnTweenInComplete(bool bChild)
    {
        // Unlocks touch as soon as the screen has finished sliding in.
        _bTouchLock = false;

        // The first completion after creation is not counted toward _iProgress. From the second
        // completion on, each one adds a step. For example, with _iLoadDoneCount already at 1, the
        // next completion raises it to 2, bumps _iProgress to 1, and CompleteList's step then
        // reaches 2 and hides the indicator.
        _iLoadDoneCount++;
        if (_iLoadDoneCount > 1)
        {
            _iProgress++;
            if (_iProgress == 2)
                AMisc.Progress(false, true, -1);
        }

        SMainMenu._this._scrStatusBar.TweenUp(0f);
    }
    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        // Returns the home scene to its main state before the base class tweens this screen out
        // and, by default, destroys it.
        if (null != SHome._this)
        {
            SHome._this.BackHome();
        }

        SHome._this.BackHome();

        base.TweenOut(goParent, bDestroy);
    }
    // 모두 받기 버튼 활성화 및 광고 버튼 위치 설정
    private void SetButtonDisable()
    {
        // Get-all is enabled only when at least one message is in the list.
        bool bEnableGetAll = true;
        Color colorGetAll = new Color(1f, 1f, 1f, 1f);
        if (_listMessage.Count == 0)
        {
            bEnableGetAll = false;
            colorGetAll = new Color(1f, 1f, 1f, 0.3f);
        }

        _btnGetAll.SetEnable(bEnableGetAll);

        bool bEventEnable = false;
        // Checks display entry 104 in the event table. The event counts as active only when the
        // entry exists, its display type is 11, and the server time lies within its start and
        // finish values, both ends inclusive.
        if (SharedData._dicEventDisplay != null && 
            SharedData._dicEventDisplay.ContainsKey(104) && 
            SharedData._dicEventDisplay[104].byDisplayType == 11 && 
            SharedData._dicEventDisplay[104].iStartDate <= SharedData.iServerTimeSec && 
            SharedData.iServerTimeSec <= SharedData._dicEventDisplay[104].iFinishDate)
        {
            bEventEnable = true;
        }

        // Moves the offerwall button vertically by the event state: y = -295 while the event is
        // active, y = -360 otherwise; x and z are kept.
        if (bEventEnable == true)
        {
            _btnLineAds.transform.localPosition = new Vector3(_btnLineAds.transform.localPosition.x, -295f, _btnLineAds.transform.localPosition.z);
        }
        else
        {
            _btnLineAds.transform.localPosition = new Vector3(_btnLineAds.transform.localPosition.x, -360f, _btnLineAds.transform.localPosition.z);
        }
    }

    //---------------------------------------------------------------------------
    //	UI Button 터치에 대한 응답
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        // While locked, every button tag is ignored, including get-all and the offerwall.
        if (_bTouchLock)
            return;
        switch (button.iTag)
        {
            case 6031:       //	수락
                // During the tutorial the accept button always sends message index 1 instead of
                // the tapped cell's message. Outside the tutorial the index comes from the
                // STMessage that SetCell stored on the button.
                if (STutorial.IsRun())
                {
                    COut cop = new COut(8);
                    cop.AddInt(1);  // 수신함 메세지 갯수 
                    cop.AddInt(1);  // 수신함 메세지 인덱스
                    // Request 42 carries a count followed by that many message indices. A single
                    // accept sends a count of 1 and one index; get-all below uses the same layout
                    // with a larger count.
                    SHome._this.Request(42, cop.Length, cop.ToArray());
                }
                else
                {
                    Defines.STMessage stMessage = (Defines.STMessage)button._obj;
                    if (stMessage != null)
                    {
                        COut cop = new COut(8);
                        cop.AddInt(1);  // 수신함 메세지 갯수 
                        cop.AddInt(stMessage.iIndex);  // 수신함 메세지 인덱스
                        SHome._this.Request(42, cop.Length, cop.ToArray());
                    }
                }
                break;
            case 6032:       //	갖기
                {
                    // Push(0, out nPrevLen) writes a placeholder count and records where it sits,
                    // so Replace can fill in the real count after the loop has decided which
                    // messages to include.
                    int nPrevLen = 0;
                    COut cout = new COut( 4 );
                    cout.Push( 0, out nPrevLen );
                    int nCount = 0;
                    bool bResult = true;
                    for ( int i = 0; i < _listMessage.Count; ++i )
                    {
                        Defines.STMessage stMessage = _listMessage[ i ];
                        // Messages whose item is found in listItems with category 1 are skipped
                        // and mark bResult false. Messages with no item (iItemID 0) or with an
                        // item of any other category are included. For example, with indices 5, 7
                        // and 9, where 7 carries a category-1 item, the packet holds count 2
                        // followed by 5 and 9.
                        if ( 0 != stMessage.iItemID )
                        {
                            Defines.STItems stItem = SharedData.listItems.Find( delegate( Defines.STItems element )
                            {
                                return element._iItemID == stMessage.iItemID;
                            } );
                            if( null != stItem && stItem._iItemCategory == 1 )
                            {
                                bResult = false;
                                continue;
                            }
                        }

                        nCount++;
                        cout.Push( stMessage.iIndex ); // 우편함 Index
                    }
                    // Overwrites the placeholder with the final count. The request is sent even
                    // when the count is 0.
                    cout.Replace( nPrevLen, nCount );
                    SHome._this.Request( 42, cout.Length, cout.ToArray() );

                    // The toast appears only when no message was skipped, that is, when no
                    // category-1 item was found in the list.
                    if (bResult)
                    {
                        BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NOTRECEIVECARD")), 3.0f);
                    }
                }
                break;
            case 6033:	//	무료재화 받기
                // Only runs while _bLineAds is set. The login server name chooses which publisher
                // ID is used: the exact string "REAL" selects the live one, and any other value
                // selects the test one.
                if (_bLineAds)
                {
                    if( SharedData.strLoginServer.CompareTo( "REAL" ) == 0)
                    {
                        string api_key_live = "YOUR_LINE_ADS_API_KEY";
                        string sdk_secret_live = "YOUR_LINE_ADS_SDK_SECRET";
                        string line_mid = SharedData.stAuthLine.mid;
                        string PUBLISHER_ID = "YOUR_LINE_ADS_PUBLISHER_ID_LIVE";

                        // RequestConnect receives a callback that opens the offerwall in
                        // landscape, so the offerwall opens only after the connect call reports
                        // back, using the player's LINE mid from the stored auth data.
                        LineAdsSdk.RequestConnect(api_key_live, sdk_secret_live, line_mid, () => LineAdsSdk.OpenOfferwall(PUBLISHER_ID, LineAdsSdk.OfferwallOrientation.Landscape));
                    }
                    else
                    {
                        string api_key_live = "YOUR_LINE_ADS_API_KEY"; 
                        string sdk_secret_live = "YOUR_LINE_ADS_SDK_SECRET";
                        string line_mid = SharedData.stAuthLine.mid;
                        string PUBLISHER_ID = "YOUR_LINE_ADS_PUBLISHER_ID_TEST";

                        LineAdsSdk.RequestConnect(api_key_live, sdk_secret_live, line_mid, () => LineAdsSdk.OpenOfferwall(PUBLISHER_ID, LineAdsSdk.OfferwallOrientation.Landscape));
                    }
                }
                break;
            case 7779: // 적재적소에 고객쎈터 실행 팝업
                // Hides the current popup, if there is one, and drops the reference so the next
                // tap does nothing.
                if (null != _popup)
                {
                    _popup.Invisible(null, string.Empty);
                    _popup = null;
                }
                break;
        }
    }
    //===========================================================================
    //	패킷 처리
    //===========================================================================
    public void ResponseGetInfoTeamLetterBox(List<Defines.STMessage> listMessage)
    {
        // Clears the previous list object, which the adapter still references until SetData below,
        // and then adopts the caller's list object itself as the screen's list.
        this._listMessage.Clear();
        this._listMessage = listMessage;

        AMisc.SetTextDynamic(_dfontTopTeamName, SharedData.stTeamInfo.strTeamName + StringData.GetStringFromGameText(T3Lua.GetString("SHOME_MESSAGE", 1)));

        // Both values are the count of the same list. When it is non-empty the result is (n*100)/n
        // = 100; when it is empty the division is skipped and the result stays 0. For example, 4
        // messages give "4 of 4 (100%)" and 0 give "0 of 0 (0%)".
        int iTopPerMax = this._listMessage.Count();
        int iTopPer = this._listMessage.Count();
        int iTopResult = 0;
        if (iTopPerMax != 0)
        {
            iTopResult = (iTopPer * 100) / iTopPerMax;
        }

        // Clips the bar sprite, whose full size is 278x33, to iTopResult percent horizontally and
        // 100 percent vertically.
        AMisc.SetClip(_sprTopPerBar, new Vector2(278, 33), new Vector2(iTopResult, 100));

        AMisc.SetTextDynamic(_dfontTopPer, string.Format("{0} of {1} ({2}%)", iTopPer, iTopPerMax, iTopResult));

        // The empty-box notice is shown only when no messages remain; otherwise the label is
        // cleared.
        if (0 >= iTopPerMax)
        {
            AMisc.SetTextDynamic(_dfontNotification, StringData.GetStringFromGameText(T3Lua.GetString("SHOME_MESSAGE", 2)));
        }
        else
        {
            AMisc.SetTextDynamic(_dfontNotification, string.Empty);
        }

        // Hands the new list to the adapter and rebuilds the list view. When the shuttle pass
        // finishes, the adapter's Complete calls CompleteList.
        _adapter.SetData(this._listMessage);
        _adapter.notifyDataSetChanged( false );
    }
    public void ResponsePopLetterTeamLetterBox(int iErrorRet, int iMessageIndex, int iItemIndex, int iFund, int iDPoint, int nLenBuyInfo, byte[] pchBuyInfo)
    {
        // The list is updated only when the server reports error code 0. The letter-box count
        // refresh at the end runs whether or not an error occurred.
        if (0 == iErrorRet)
        {
            // Finds the claimed message by its server index. If it is not in the list, the display
            // is left as it is, but an attached item can still be processed below.
            Defines.STMessage stMessage = _listMessage.Find(delegate(Defines.STMessage element)
            {
                return element.iIndex == iMessageIndex;
            });
            if (null != stMessage)
            {
                _listMessage.Remove(stMessage);

                // Recomputes the header the same way as ResponseGetInfoTeamLetterBox. Because both
                // counts come from the shrunken list, removing the last message gives 0 of 0 (0%)
                // and shows the empty notice.
                int iTopPerMax = this._listMessage.Count();
                int iTopPer = this._listMessage.Count();
                int iTopResult = 0;
                if (iTopPerMax != 0)
                {
                    iTopResult = (iTopPer * 100) / iTopPerMax;
                }

                AMisc.SetClip(_sprTopPerBar, new Vector2(278, 33), new Vector2(iTopResult, 100));

                AMisc.SetTextDynamic(_dfontTopPer, string.Format("{0} of {1} ({2}%)", iTopPer, iTopPerMax, iTopResult));

                if (0 >= iTopPerMax)
                {
                    AMisc.SetTextDynamic(_dfontNotification, StringData.GetStringFromGameText(T3Lua.GetString("SHOME_MESSAGE", 2)));
                }
                else
                {
                    AMisc.SetTextDynamic(_dfontNotification, string.Empty);
                }

                _adapter.SetData(_listMessage);
                _adapter.notifyDataSetChanged(false);
            }

            // A claimed item with purchase data is passed to LoginNet, which handles it as a
            // buy-item response with the home scene set as the current scene. The team's current F
            // and D points are passed unchanged.
            if (0 != iItemIndex &&
                0 != nLenBuyInfo && 
                null != pchBuyInfo)
            {
                LoginNet._this.SetScene(SHome._this);

                LoginNet._this.ResponseBuyItem2(iItemIndex,
                                                nLenBuyInfo,
                                                pchBuyInfo,
                                                0,
                                                SharedData.stTeamInfo.iFPoint,
                                                0,
                                                SharedData.stTeamInfo.iDPoint,
                                                0,
                                                0,
                                                null,
                                                0 );
            }
        }

        // 우편함의 메뉴 갯수 갱신 요청
        if( null != SHome._this )
        {
            // Asks the home scene to refresh its letter box count.
            SHome._this.RequestLetterBoxCount();
        }
    }
    // 서버에서 아이템을 구매를 요청과 다를 경우 서버에서 보내주는 화면 뿌려주는 함수
    public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<System.Object> listParam)
    {
        // listParam[0] holds the response type as a boxed int. The remaining slots depend on that
        // type and are unboxed with exact casts, so a slot holding a different type than its case
        // expects throws InvalidCastException.
        Defines.E_ITEM_RESPONSE_TYPE eResponseType = (Defines.E_ITEM_RESPONSE_TYPE)(int)listParam[0];
        switch (eResponseType)
        {
            // Lucky, player card and giant player card results create popups under this screen.
            // Every other listed type goes to ShopPopup. A type not listed falls through the
            // switch and only hides the progress indicator.
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY:
                ResponseBuyItemLucky(delRunResponseBuyItems, (int)listParam[1], (List<int>)listParam[2], (int)listParam[3]);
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
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDGIANT:
                ResponseBuyItemPlayerCardGiant(delRunResponseBuyItems, (int)listParam[1], (List<Defines.STPlayer>)listParam[2]);
                break;
        }

        // Hides the progress indicator after any response type, including ones that no case
        // handles.
        AMisc.Progress(false, true, -1);

    }
    // 럭키박스 구매 함수 처리 : 서버로부터 실제 구매에 대한 응답이 오면 들어오는 함수
    private void ResponseBuyItemLucky(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<int> listItemID, int iItemID)
    {
        // Hides the indicator before building the lucky popup. ResponseBuyItem hides it again
        // after this returns.
        AMisc.Progress(false, true, -1);

        if (null != _goItemLucky)
        {
            Destroy(_goItemLucky);
        }

        _goItemLucky = (GameObject)Instantiate(Resources.Load("Prefab/Shop/ShopUseItemLucky"));
        _goItemLucky.name = "ShopUseItemLucky";

        T3BaseObject.SetParent(_goItemLucky, this.gameObject, new Vector3(_goItemLucky.transform.localPosition.x, _goItemLucky.transform.localPosition.y, -200)); // 우편함 PopUp Sprite뒤에 있는 SC_HOMEMESSAGES(-150)의 하위노드에 연결하며 depth를 -200으로 지정

        ShopUseItemLucky cpItemLucky = _goItemLucky.GetComponent<ShopUseItemLucky>();
        // The lucky popup receives the store item, the list of item IDs and the single item ID,
        // together with the delegate LoginNet supplied to continue the purchase flow.
        cpItemLucky.Init(0, delRunResponseBuyItems, nStoreItemID, listItemID, iItemID);
    }
    // 플레이어 카드 구매처리 함수 : 서버로부터 실제 구매에 대한 응답이 오면 들어오는 함수
    private void ResponseBuyItemPlayerCard(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<Defines.STPlayer> listPlayer)
    {
        // Replaces any earlier player card popup, so repeated responses do not stack copies under
        // the screen.
        if (null != _goItemPlayerCard)
        {
            Destroy(_goItemPlayerCard);
        }

        _goItemPlayerCard = (GameObject)Instantiate(Resources.Load("Prefab/Shop/ShopUseItemPlayerCard"));
        _goItemPlayerCard.name = "ShopUseItemPlayerCard";

        T3BaseObject.SetParent(_goItemPlayerCard, this.gameObject); // SC_HOMEMESSAGES의 하위노드로 연결

        ShopUseItemPlayerCard cpItemPlayerCard = _goItemPlayerCard.GetComponent<ShopUseItemPlayerCard>();
        cpItemPlayerCard.CardOpen1(delRunResponseBuyItems ,nStoreItemID, listPlayer, 0, false);
        // Gives the card popup a callback that routes player-release requests through
        // RequestReleasePlayer to the home scene.
        cpItemPlayerCard.SetRequestReleasePlayer( RequestReleasePlayer );
    }
    // 대형 플레이어 카드 구매처리 함수 : 서버로부터 실제 구매에 대한 응답이 오면 들어오는 함수
    private void ResponseBuyItemPlayerCardGiant(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<Defines.STPlayer> listPlayer)
    {
        if (null != _goItemPlayerCardGiant)
        {
            Destroy(_goItemPlayerCardGiant);
        }

        _goItemPlayerCardGiant = (GameObject)Instantiate(Resources.Load("Prefab/Shop/ShopUseItemPlayerCardGiant"));
        _goItemPlayerCardGiant.name = "ShopUseItemPlayerCardGiant";

        T3BaseObject.SetParent(_goItemPlayerCardGiant, this.gameObject );

        ShopUseItemPlayerCardGiant cpItemPlayerCardGiant = _goItemPlayerCardGiant.GetComponent<ShopUseItemPlayerCardGiant>();

        // Unlike the normal card popup, the giant card popup is also given this screen's
        // GameObject as its first argument. It receives the same release callback.
        cpItemPlayerCardGiant.Init(base.gameObject, delRunResponseBuyItems, nStoreItemID, listPlayer, 0, false);
        cpItemPlayerCardGiant.SetRequestReleasePlayer( RequestReleasePlayer );
    }

    /// <summary>
    /// Forwards a release request for the given player ID to the home scene, which owns the request
    /// path to the server.
    /// </summary>
    public void RequestReleasePlayer( long ui64PlayerId )
    {
        SHome._this.RequestReleasePlayer( ui64PlayerId );
    }

    private void ResponseBuyItemPlayerItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }
    private void ResponseBuyItemEmblemUniform(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, Defines.STInven stInven)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }
    private void ResponseBuyItemFund(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }
    private void ResponseBuyItemDPoint(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }
    private void ResponseBuyItemGPoint(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }
    private void ResponseBuyItemTicket(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }
    private void ResponseBuyItemChangeName(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }
    private void ResponseBuyItemPlayerCardSlot(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }
    // 상점에서 아이템을 구입할때 호출되는 함수
    public void ShopPopup(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
    }
    // 리스트를 로드하고 나서 하는일? 스몰프로 모든 과정을 거쳤는데... 이후에 처리해야할 부분?
    public void CompleteList()
    {
        _bTouchLock = false;

        // (캡틴) 튜토리얼
        if( STutorial.IsRun() )
        {
            for( int i = 0; i < _listMessage.Count; ++i )
            {
                Defines.STMessage stMessage = _listMessage[ i ];
                if( 1001101 == stMessage.iLetterBoxID )
                {
                    _adapter.GetScrollView().SetPosition( i );
                    break;
                }
            }
        }

        SetButtonDisable();
        _iProgress++;
        if (_iProgress == 2)
            AMisc.Progress(false, true, -1);
    }

    #region EfficedentAdapter
    /// <summary>
    /// Feeds the message list to the shuttle list view. The view asks it for the count, the number
    /// of reusable cells, their spacing and their contents, and it calls Complete back into
    /// HomeMessages when a pass finishes.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        /// <summary>
        /// Holds a reference to HomeMessages' own list rather than a copy, so it reflects removals
        /// once the view is notified.
        /// </summary>
        private List<Defines.STMessage> _listData;

        public EfficedentAdapter() { }
        public void OnDestroy()
        {
            // Clears the shared list object, which also empties HomeMessages._listMessage because
            // both hold the same reference.
            _listData.Clear();
        }
        public void SetData(List<Defines.STMessage> listData)
        {
            _listData = listData;
        }
        public List<Defines.STMessage> GetData()
        {
            return _listData;
        }
        /// <summary>
        /// 셔틀을 모두 돌고나서 입니다
        /// </summary>
        public override void Complete()
        {
            // Reaches the screen through the static instance, so it depends on HomeMessages._this
            // having been set in Awake.
            HomeMessages._this.CompleteList();
        }
        // baseData를 이용하여 리스트 카운트를 넘겨준다.
        public override int getCount()
        {
            // Reads the list assigned by SetData. Until SetData has run, _listData is unset.
            return _listData.Count;
        }
        // 프리펩을 셔틀에서 몇개를 사용할 건지를 리턴해준다.
        public override int getShuttleCount()
        {
            // Twelve cell objects are created and reused as the list scrolls, whatever the number
            // of messages.
            return 12;
        }
        // shuttleMax를 넘기고 Seek에서 몇을 건너 뛰어가면서 shuttleMax만큼 보여줄 건지를 리턴해준다. 1을 넘겨주면 1칸씩 2를 넘겨주면 2칸씩 보여준다.
        public override int getShuttleSeekJump()
        {
            return 1;
        }
        // 리턴 강제인가...
        public override int getShuttleWidth()
        {
            // Spacing between cells in list units.
            return 111;
        }
        // 뷰생성
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            // Loads the cell prefab on the first call and stores it through the ref parameter, so
            // the other cells reuse it. Each copy is named with its shuttle index, and SetCell
            // relies on that name to find its children.
            if (null == goProto)
                goProto = (GameObject)Resources.Load("prefab/Home/HomeMessage");
            GameObject goSC = Instantiate(goProto) as GameObject;
            goSC.name = "homemessage" + iShuttleIdx;
            return goSC;
        }
        // 셔틀 In
        public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Fills the reused cell with the message at iPosition, which must be a valid index
            // into _listData.
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
            yield return null;
        }
        // 셔틀 Out
        public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCellNull(spriteParent);
            yield return null;
        }

        // 리스트에 정보 세팅
        private void SetCell(exSpriteBase spriteCell, Defines.STMessage stData, int iShuttleIdx)
        {
            if (stData != null )
            {
                // note : 우편함 받기 버튼
                T3BaseButton btnGetItem = GameObject.Find(spriteCell.name + "/btnAction").GetComponent<T3BaseButton>();
                btnGetItem._obj = stData;

                string strPath = spriteCell.name;

                // 검색할 ITEM(재화, 선수, 장비)
                Defines.STItems stItems = SharedData.listItems.Find(delegate(Defines.STItems element)
                {
                    return element._iItemID == stData.iItemID;
                });

                // 받기
                T3DynamicFont dfont = GameObject.Find( string.Format( "{0}/btnAction/dfont", spriteCell.name ) ).GetComponent<T3DynamicFont>();
                AMiscGame.SetGameText(dfont, 557);

                // 게임텍스트
                string strIndexCountry = "23";
                switch (SharedData.GetCurrLanguage())
                {
                    case Defines.LanguageType.JAP:		//	일어
                        strIndexCountry = "22";
                        break;
                    case Defines.LanguageType.ENG:		//	영어
                        strIndexCountry = "10";
                        break;
                    case Defines.LanguageType.THAI:		//	태국어
                        strIndexCountry = "36";
                        break;
                    case Defines.LanguageType.INNI:
                        strIndexCountry = "20";          //인니어
                        break;
                }

                // Display priority runs from a known item, to non-zero F points, to non-zero D
                // points, to the raw item ID. Only the first match is used, so a message with both
                // an item and points shows the item.
                if (null != stItems)
                {
                    string strItemCount = string.Empty;
                    string strImagePath = string.Empty;
                    switch (stItems._iItemCategory)
                    {
                        // Only category 1 shows a count, formatted like "X3" for a count of 3.
                        // Category 9 uses the point image, and every other category uses the
                        // default image with an empty count.
                        case 1:
                            strImagePath = "Images/New/Message/home_message_items";
                            strItemCount = string.Format("X{0}", stItems._iItemCount);
                            break;
                        case 9:
                            strImagePath = "Images/New/Message/home_message_point";
                            break;
                        default:
                            strImagePath = "Images/New/Message/home_message_default";
                            break;
                    }

                    // 메인 아이콘
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Icon", strPath)), strImagePath, false);

                    // 포인트 아이콘
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Point", strPath)), "atlas_top_msg", false);

                    // 텍스트
                    if (stData.dicLetterBoxMessage.ContainsKey(strIndexCountry))
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", stData.dicLetterBoxMessage[strIndexCountry]));
                    }
                    else
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", "-"));
                    }

                    AMisc.SetTextDynamic(string.Format("{0}/dfont2", spriteCell.name), string.Format("{0}", stItems._strItemDescription));
                    AMisc.SetTextDynamic(string.Format("{0}/dfontCount", spriteCell.name), strItemCount);
                }
                else if (stData.iFPoint != 0)
                {
                    // 메인 아이콘
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Icon", strPath)), "Images/New/Message/home_message_point", false);

                    // 포인트 아이콘
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Point", strPath)), "atlas_top_fp", false);

                    // 텍스트
                    if (stData.dicLetterBoxMessage.ContainsKey(strIndexCountry))
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", stData.dicLetterBoxMessage[strIndexCountry]));
                    }
                    else
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", "-"));
                    }

                    // Points use the "n0" format, which adds group separators without decimals;
                    // for example, 12000 is shown with a thousands separator in the current
                    // culture.
                    AMisc.SetTextDynamic(string.Format("{0}/dfont2", spriteCell.name), string.Format("{0}", stData.iFPoint.ToString("n0")));
                    AMisc.SetTextDynamic(string.Format("{0}/dfontCount", spriteCell.name), string.Empty);
                }
                else if (stData.iDPoint != 0)
                {
                    // 메인 아이콘
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Icon", strPath)), "Images/New/Message/home_message_point", false);

                    // 포인트 아이콘
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Point", strPath)), "atlas_top_dp", false);

                    // 텍스트
                    if (stData.dicLetterBoxMessage.ContainsKey(strIndexCountry))
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", stData.dicLetterBoxMessage[strIndexCountry]));
                    }
                    else
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", "-"));
                    }

                    AMisc.SetTextDynamic(string.Format("{0}/dfont2", spriteCell.name), string.Format("{0}", stData.iDPoint.ToString("n0")));
                    AMisc.SetTextDynamic(string.Format("{0}/dfontCount", spriteCell.name), string.Empty);
                }
                else
                {
                    // 메인 아이콘
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Icon", strPath)), "Images/New/Message/home_message_items", false);

                    // 포인트 아이콘
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Point", strPath)), AMiscGame._texTrans, false);

                    // 텍스트
                    if (stData.dicLetterBoxMessage.ContainsKey(strIndexCountry))
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", stData.dicLetterBoxMessage[strIndexCountry]));
                    }
                    else
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", "-"));
                    }

                    // Without a matching item or any points, the second line shows the bare item
                    // ID, and the point icon is set from AMiscGame._texTrans.
                    AMisc.SetTextDynamic(string.Format("{0}/dfont2", spriteCell.name), string.Format("{0}", stData.iItemID));
                    AMisc.SetTextDynamic(string.Format("{0}/dfontCount", spriteCell.name), string.Empty);
                }

                // 마지막 줄의 텍스트(날짜)
                AMisc.SetTextDynamic(string.Format("{0}/btnAction/dfontTime", spriteCell.name), string.Format("{0}\n{1}", StringData.GetStringFromGameText(T3Lua.GetString("SHOME_MESSAGE", 3)), stData.timeExpireDate.GetDate(true).ToString("yyyy/M/d H:m")));
            }
        }
        // 셔틀 라인에서 없어질때 처리해야할 비주얼 처리
        private void SetCellNull(exSpriteBase spriteCell)
        {
        }
    } // public class EfficedentAdapter : T3BaseShuttleAdapter
    #endregion
}
