/*
 * Builds the shop popup's tabbed item list and paints single shop items. ShopList.Init reads
 * SharedData.listItems once and checks each item's sale and sell time windows against server time.
 * It sorts the sellable items into six tab lists, hides the items named by priority IDs and folds
 * each tab's sale types into a badge value in _aiEvent. SetType picks one tab list, SetShopItems
 * cuts it into rows of four, and the nested EfficedentAdapter writes each row into its slots'
 * buttons and icons. Touches on those buttons come back to OnTouchUp, which remembers the selected
 * item and sends the buy popup and SShop purchase requests; ShopItem.SetItem separately fills one
 * detail view under ShopItem with an item's images, cost and name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

/// <summary>
/// Apart from its own DPcase child, every object this component paints is found by a scene-wide
/// GameObject.Find path under ShopItem, so whatever object that path matches first is the one
/// changed.
/// </summary>
public class ShopItem : MonoBehaviour {
    public ShopItem()
    {
     }
    /// <summary>
    /// Resets the case, emblem and both uniform images to AMiscGame._texTrans first, so artwork
    /// from a previously shown item does not remain. It then loads the picture chosen by
    /// _eShopType, moves the cost icon and cost text, and finally sets the currency icon, cost
    /// string and name. Each move replaces x and y and keeps the widget's current z.
    /// </summary>
    public void SetItem(Defines.STItems stItem)
    {
        // DP and dfontDP are the cost icon and cost text that each branch below repositions and
        // that the end of the method fills.
        GameObject _sprCostItemIcon = GameObject.Find("ShopItem/DP");
        GameObject _fontCostItemValue = GameObject.Find("ShopItem/dfontDP");
        // DPcase is looked up relative to this component's transform and must exist, because
        // FindChild returns null for a missing child and the .gameObject access would then throw.
        GameObject _sprItemCase = transform.FindChild("DPcase").gameObject;
        exSprite spriteItemCase = _sprItemCase.GetComponent<exSprite>();
        // An atlas-based case sprite is not reset here; it changes only when the category-3 branch
        // below sets it to shop_inuse.
        if (!spriteItemCase.useAtlas)
        {
            AMisc.SetImage("ShopItem/DPcase", AMiscGame._texTrans, false);
        }
        AMisc.SetImage("ShopItem/Emblem", AMiscGame._texTrans, false);
        AMisc.SetImage("ShopItem/UniformR", AMiscGame._texTrans, false);
        AMisc.SetImage("ShopItem/UniformF", AMiscGame._texTrans, false);
        // Most branches load the web image item{_iResImageID} into ShopItem/Item. A type not
        // listed falls to default, which loads that picture but leaves the cost widgets where they
        // were.
        switch (stItem._eShopType) {
            case Defines.E_ITEMTYPE.GOLDENBALL:
            {
                GameObject g = GameObject.Find("ShopItem/Item");
                AMisc.SetImageByWeb(g, string.Format("item{0}", stItem._iResImageID), "item");
                _sprCostItemIcon.transform.localPosition = new Vector3(-72f, -105f, _sprCostItemIcon.transform.localPosition.z);
                _fontCostItemValue.transform.localPosition = new Vector3(82f, -108f, _fontCostItemValue.transform.localPosition.z);
                break;
            }
            case Defines.E_ITEMTYPE.GAMEMONEY:
            {
                    GameObject g = GameObject.Find("ShopItem/Item");
                    AMisc.SetImageByWeb(g, string.Format("item{0}", stItem._iResImageID), "item");
                    _sprCostItemIcon.transform.localPosition = new Vector3(-72f, -105f, _sprCostItemIcon.transform.localPosition.z);
                    _fontCostItemValue.transform.localPosition = new Vector3(82f, -108f, _fontCostItemValue.transform.localPosition.z);
                    break;
            }
            case Defines.E_ITEMTYPE.PLAYERCARD:
            {
                    GameObject g = GameObject.Find("ShopItem/Item");
                    AMisc.SetImageByWeb(g, string.Format("item{0}", stItem._iResImageID), "item");
                    // Player cards place the cost widgets 7 units nearer the centre horizontally
                    // and 7 units higher than the other types: the icon goes to -65,-98 instead of
                    // -72,-105 and the value to 75,-101 instead of 82,-108.
                    _sprCostItemIcon.transform.localPosition = new Vector3(-65f, -98f, _sprCostItemIcon.transform.localPosition.z);
                    _fontCostItemValue.transform.localPosition = new Vector3(75f, -101f, _fontCostItemValue.transform.localPosition.z);
                    break; 
            }
            case Defines.E_ITEMTYPE.ITEM:
            {
                // In this switch only category 3 gets special artwork: the case switches to
                // shop_inuse, and _iItemCategoryOption picks an emblem, a uniform pair or the
                // usual item picture.
                switch (stItem._iItemCategory)
                {
                    case 3:
                        {
                            GameObject _sprClothItemUniformRear = GameObject.Find("ShopItem/UniformR");
                            GameObject _sprClothItemUniformFront = GameObject.Find("ShopItem/UniformF");
                            if (spriteItemCase.useAtlas)
                            {
                                AMisc.SetAtlasImage(spriteItemCase, "shop_inuse");
                            }
                            else {
                                AMisc.SetImage("ShopItem/DPcase", "Images/Shop/shop_inuse", false);
                            }
                            switch (stItem._iItemCategoryOption)
                            {
                                case 3:
                                    {
                                        GameObject g = GameObject.Find("ShopItem/Emblem");
                                        // Option 3 shows emblem emb{_iItemParam1}. ShopItem/Item
                                        // is not loaded in this path, so it keeps whatever it
                                        // showed before.
                                        AMisc.SetImageByWeb(g, string.Format("emb{0}", stItem._iItemParam1), "emblem");
                                        break;
                                    }
                                case 4:
                                    {
                                        // _iItemParam1 must be a key of dicUniformInfo, because
                                        // the Dictionary indexer throws KeyNotFoundException for a
                                        // missing key; the null test only catches a key stored
                                        // with a null value.
                                        Defines.STUniformInfo uniFormInfo = SharedData.dicUniformInfo[stItem._iItemParam1];
                                        if (uniFormInfo != null)
                                        {
                                            // iUniformHP goes to the front sprite and iUniformAP
                                            // to the rear sprite, and both are loaded from the
                                            // uniform web category.
                                            string urlFront = string.Format("uni{0}", uniFormInfo.iUniformHP);
                                            string urlRear = string.Format("uni{0}", uniFormInfo.iUniformAP);
                                            AMisc.SetImageByWeb(_sprClothItemUniformRear, urlRear, "uniform");
                                            AMisc.SetImageByWeb(_sprClothItemUniformFront, urlFront, "uniform");
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        GameObject g = GameObject.Find("ShopItem/Item");
                                        AMisc.SetImageByWeb(g, string.Format("item{0}", stItem._iResImageID), "item");
                                        break;
                                    }
                            }
                        }
                        break;
                    default:
                        {
                            GameObject g = GameObject.Find("ShopItem/Item");
                            AMisc.SetImageByWeb(g, string.Format("item{0}", stItem._iResImageID), "item");
                            break;
                        }
                }
                // Every ITEM category shares the standard cost layout, which is applied after the
                // inner switch.
                _sprCostItemIcon.transform.localPosition = new Vector3(-72f, -105f, _sprCostItemIcon.transform.localPosition.z);
                _fontCostItemValue.transform.localPosition = new Vector3(82f, -108f, _fontCostItemValue.transform.localPosition.z);
                break;
            }
            case Defines.E_ITEMTYPE.TICKET:
            {
                    GameObject g = GameObject.Find("ShopItem/Item");
                    AMisc.SetImageByWeb(g, string.Format("item{0}", stItem._iResImageID), "item");
                    _sprCostItemIcon.transform.localPosition = new Vector3(-72f, -105f, _sprCostItemIcon.transform.localPosition.z);
                    _fontCostItemValue.transform.localPosition = new Vector3(82f, -108f, _fontCostItemValue.transform.localPosition.z);
                    break;
            }
            default:
                {
                    GameObject g = GameObject.Find("ShopItem/Item");
                    AMisc.SetImageByWeb(g, string.Format("item{0}", stItem._iResImageID), "item");
                    break;
                }
        }
        // The cost icon makes the same atlas-or-texture choice as the case sprite. A currency type
        // other than FP, DP, GOLDENBALL or SP leaves the icon unchanged.
        exSprite spriteCostItemIcon = _sprCostItemIcon.GetComponent<exSprite>();
        if (!spriteCostItemIcon.useAtlas)
        {
            switch (stItem._iCurrencyType)
            {
                case (int)Defines.CURRENCYTYPE.FP:
                    AMisc.SetImage(_sprCostItemIcon, string.Format("Images/Home/home_top_fp"), false);
                    break;
                case (int)Defines.CURRENCYTYPE.DP:
                    AMisc.SetImage(_sprCostItemIcon, string.Format("Images/Home/home_top_dp"), false);
                    break;
                case (int)Defines.CURRENCYTYPE.GOLDENBALL:
                    AMisc.SetImage(_sprCostItemIcon, string.Format("Images/Home/home_top_gb"), false);
                    break;
                case (int)Defines.CURRENCYTYPE.SP: //Support Point
                    AMisc.SetImage(_sprCostItemIcon, string.Format("Images/Home/home_top_sp"), false);
                    break;
            };
        }
        else
        {
            switch (stItem._iCurrencyType)
            {
                case (int)Defines.CURRENCYTYPE.FP:
                    AMisc.SetAtlasImage(spriteCostItemIcon, "atlas_top_fp");
                    break;
                case (int)Defines.CURRENCYTYPE.DP:
                    AMisc.SetAtlasImage(spriteCostItemIcon, "atlas_top_dp");
                    break;
                case (int)Defines.CURRENCYTYPE.GOLDENBALL:
                    AMisc.SetAtlasImage(spriteCostItemIcon, "atlas_top_gb");
                    break;
                case (int)Defines.CURRENCYTYPE.SP: //Support Point
                    AMisc.SetAtlasImage(spriteCostItemIcon, "atlas_top_sp");
                    break;
            };
        }
        // The cost string is shown exactly as stored, with no number formatting, and the name goes
        // to the scene-wide ShopItem/dfontName text.
        AMisc.SetTextDynamic(_fontCostItemValue, string.Format("{0}", stItem._strCurrencyValue));
        AMisc.SetTextDynamic("ShopItem/dfontName", string.Format("{0}", stItem._strItemName));
    }
}

/// <summary>
/// Awake publishes the instance through the static _this, so the most recently awakened ShopList is
/// the one that other code reaches.
/// </summary>
public class ShopList : PopupScene {
	public static ShopList _this;
	public exSprite _sprItemNull;
    public T3DynamicFont _dfontItemNull;
	public EfficedentAdapter _adapter;
	/// <summary>
	/// Rows of up to four items for the tab currently shown. SetData keeps this same list object
	/// inside _adapter, so clearing either one clears both.
	/// </summary>
	private List<List<Defines.STItems>> _listShopItems;
    private Defines.STItems _stSelectShopItem;
    /// <summary>
    /// One badge value per tab, filled by SetSaleType during Init: 0 none, 1 NEW, 2 HOT, 3
    /// TIME_ATTACK, 4 SALE. The slots do not follow _listItem order: _listItem1→0, _listItem2→1,
    /// _listItem6→2, _listItem3→3, _listItem4→4, _listItem5→5.
    /// </summary>
    public int[] _aiEvent;
    /// <summary>
    /// Per-tab lists built once by Init: 1 PLAYER_CARD, 2 GOLDENBALL, 3 ITEM, 4 STADIUM, 5 TICKET,
    /// 6 GAMEMONEY. They stay null until Init runs, and SetType depends on them.
    /// </summary>
    private List<Defines.STItems> _listItem1;
	private List<Defines.STItems> _listItem2;
	private List<Defines.STItems> _listItem3;
	private List<Defines.STItems> _listItem4;
    private List<Defines.STItems> _listItem5;
    private List<Defines.STItems> _listItem6;

    private GameObject _goShopPopupBuy;

    /// <summary>
    /// Set when a free-roulette item is bought; this class never clears it.
    /// </summary>
    public bool _bFreeRoulette;
    /// <summary>
    /// ONE_BUY and CONFIRM_BUY set this and this class never clears it, so once either fires, both
    /// are ignored until some code resets the public flag.
    /// </summary>
    public bool _bOnebuyButton;
    public bool _bChangeNamePop;
    public bool _bAlreadyBuyNamePop;
    /// <summary>
    /// ONE_BUY treats 1 as a team-name change and any other value as a plain close.
    /// InstantiateShopPopupBuy sets a different flag for 0 and for 1.
    /// </summary>
    public int _iShopPopupBuyType;

    public override void OnDestroy() {
        base.OnDestroy();
        if (null != _goShopPopupBuy) {
            Destroy(_goShopPopupBuy);
            _goShopPopupBuy = null;
        }
    }

    /// <summary>
    /// Creates the adapter and the row list here so that both exist before Start binds the adapter
    /// and before any SetShopItems call; _aiEvent starts with six zeroed slots.
    /// </summary>
    public override void Awake () 
	{
		base.Awake ();
		_this = this;
        _aiEvent = new int[6];
        _adapter = new EfficedentAdapter ();
        _listShopItems = new List<List<Defines.STItems>> ();
    }

    public override void Start () 
	{
		base.Start ();
        // The list view must be a child named List, and its path is rooted at this object's
        // current name, so renaming the object breaks the lookup.
        T3ListViewShuttleVertical list = GameObject.Find(name + "/List").GetComponent<T3ListViewShuttleVertical>();
        list.SetAdapter( _adapter );
    }

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
        switch (button.iTag) {
            case (int)Defines.UI_TAG.CHECK_ITEMINFO:
                // The explicit cast throws if _obj holds another type. A null _obj passes the cast
                // and the popup is skipped.
                _stSelectShopItem = (Defines.STItems)button._obj;
                if (_stSelectShopItem != null)
                {
                    _bChangeNamePop = false;
                    ShopPopupBuy.InstantiatePrefab(gameObject, _stSelectShopItem);                        
                }
                break;
            case (int)Defines.UI_TAG.ONE_BUY:
            {

                if(_bOnebuyButton == true)
                {
                    return;
                }
                _bOnebuyButton = true;
                
                // Type 1 sends the team-name change request; any other type only closes the buy
                // popup.
                if (_iShopPopupBuyType == 1)
                {
                    SShop._this.RequestUseChangeTeamName();
                }
                else
                {
                    ShopPopupBuy._this.Back();
                }

                ASound.PlaySelectButton();
                break;

            }

		case (int)Defines.UI_TAG.CONFIRM_BUY:
		{
                // This log reads _stSelectShopItem before the guard, so CONFIRM_BUY needs an
                // earlier CHECK_ITEMINFO selection.
                Debug2.Log("ByItem :" + _stSelectShopItem._iItemID + "Currency :" + _stSelectShopItem._strCurrencyValue + "CurrencyMark :" + _stSelectShopItem._strCurrencyMark);

                if (_bOnebuyButton == true)
                {
                    return;
                }
                _bOnebuyButton = true;

                // CATEGORY_SUPPORT_JAPAN_CURRENCY items go through a billing check whose buy type
                // depends on the platform. Android passes SharedData.stAuthLine.currency as the
                // last argument, and every other platform passes the item's _strCurrencyMark.
                if (_stSelectShopItem._iItemType == Define.CATEGORY_SUPPORT_JAPAN_CURRENCY) {
                    if(Application.platform == RuntimePlatform.Android) {
                        SShop._this.RequestBillingCheck(_stSelectShopItem._iItemID, (int)Define.CATEGORY_BUY_TYPE.CASH_ANDROID_JAPAN, _stSelectShopItem._strCurrencyValue, SharedData.stAuthLine.currency);
                    }
                    else {
                        SShop._this.RequestBillingCheck(_stSelectShopItem._iItemID, (int)Define.CATEGORY_BUY_TYPE.CASH_IOS_JAPAN, _stSelectShopItem._strCurrencyValue, _stSelectShopItem._strCurrencyMark);
                    }
                }
                else if (_stSelectShopItem._iItemType == Define.CATEGORY_CHANGER_TEAM_NAME){ //ChangeTeamName
                    SShop._this.RequestBuyChangeTeamName(_stSelectShopItem._iItemID);
                }
				else{
                    // Free-roulette items raise _bFreeRoulette and then take the same
                    // RequestBuyItem call as every other remaining type.
                    if (_stSelectShopItem._iItemType == Define.CATEGORY_GET_FREE_ROULETEE) //CashItem Free Roulette
                    {
                        _bFreeRoulette = true;
                    }
                    SShop._this.RequestBuyItem(_stSelectShopItem._iItemID);
				}

                ASound.PlaySelectButton();
                break;
            }
            case (int)Defines.UI_TAG.CANCEL_BUY:
		{
                // Cancel only closes the popup and leaves _bOnebuyButton as it is.
                ShopPopupBuy._this.Back();
                ASound.PlaySelectButton();
				break;
			}
		}
    }

    /// <summary>
    /// Reopens the buy popup for the remembered selection. Type 0 sets _bChangeNamePop, type 1 sets
    /// _bAlreadyBuyNamePop, and any other value opens nothing.
    /// </summary>
    public void InstantiateShopPopupBuy()
    {
        switch (_iShopPopupBuyType)
        {
            case 0: //ShopPopupBuy
                ShopPopupBuy.InstantiatePrefab(gameObject, _stSelectShopItem);
                _bChangeNamePop = true;
                break;
            case 1: //ShopPopupChangeTeamName
                ShopPopupBuy.InstantiatePrefab(gameObject, _stSelectShopItem);
                _bAlreadyBuyNamePop = true;
                break;
        }
    }
    /// <summary>
    /// Cuts a tab list into rows of four and keeps the source order. With 10 items, index 0 takes
    /// 4, index 4 takes 4, and index 8 sees a count of 2 and takes 2, giving rows of 4, 4 and 2.
    /// The switch only needs cases 1 to 3, because the loop runs only while at least one item is
    /// left.
    /// </summary>
    private void SetShopItems(List<Defines.STItems> list)
    {
        _listShopItems.Clear();
        int index = 0;
        while (index < list.Count)
        {
            int count = list.Count - index;
            if (4 <= count)
            {
                // The list[index++] arguments are evaluated left to right, so each row keeps the
                // source order.
                _listShopItems.Add(new List<Defines.STItems>() { list[index++], list[index++], list[index++], list[index++]});
            }
            else
            {
                switch (count)
                {
                    case 1:
                        _listShopItems.Add(new List<Defines.STItems>() { list[index++] });
                        break;
                    case 2:
                        _listShopItems.Add(new List<Defines.STItems>() { list[index++], list[index++]});
                        break;
                    case 3:
                        _listShopItems.Add(new List<Defines.STItems>() { list[index++], list[index++], list[index++]});
                        break;
                }
            }
        }

        // An empty tab list gives no rows, so the SSHOP text and its sprite are shown. Any row
        // hides both.
        if (0 < _listShopItems.Count)
        {
            AMisc.SetTextDynamic(_dfontItemNull, string.Empty);
            _sprItemNull.enabled = false;
        }
        else
        {
            AMisc.SetTextDynamic(_dfontItemNull, StringData.GetStringFromGameText(T3Lua.GetString("SSHOP", 1)));
            _sprItemNull.enabled = true;
        }
        for (int i = 0; i < _listShopItems.Count; i++)
        {
            for (int j = 0; j < _listShopItems[i].Count; j++)
            {
                Debug2.Log("_listShopItems _strPurchaseID_android: " + _listShopItems[i][j]._strPurchaseID_android + "Name: " + _listShopItems[i][j]._strItemName + "Price: " + _listShopItems[i][j]._strCurrencyValue);
            }
        }

        // SetData rewrites the item names in place before the view is told to rebuild.
        _adapter.SetData(_listShopItems);
        _adapter.notifyDataSetChanged(true);
    }
    /// <summary>
    /// Turns on selling of the JAPAN_ALLSTAR_ITEM entry while its event is displayed. This needs
    /// _iSellType 0 on the item, an EVENT_ALLSTAR_JAPAN entry of type ALLSTAR_JAPAN_GO, and
    /// iServerTimeSec within iStartDate..iFinishDate inclusive. The change to 1 is made on the
    /// shared item, and nothing here sets it back.
    /// </summary>
    private void CheckJapanAllStar()
    {
        Defines.STItems stFind = SharedData.listItems.Find(element => element._iItemID == Define.JAPAN_ALLSTAR_ITEM);
        if (null != stFind && stFind._iSellType == 0)
        {
            bool japanAllStarEvent = false;
            if (null != SharedData._dicEventDisplay &&
                SharedData._dicEventDisplay.ContainsKey(Define.EVENT_ALLSTAR_JAPAN) &&
                SharedData._dicEventDisplay[Define.EVENT_ALLSTAR_JAPAN].byDisplayType == (int)Define.CATEGORY_EVENT_DISPLAY.ALLSTAR_JAPAN_GO &&
                SharedData._dicEventDisplay[Define.EVENT_ALLSTAR_JAPAN].iStartDate <= SharedData.iServerTimeSec &&
                SharedData.iServerTimeSec <= SharedData._dicEventDisplay[Define.EVENT_ALLSTAR_JAPAN].iFinishDate)
            {
                japanAllStarEvent = true;
            }
            if (japanAllStarEvent)
            {
                stFind._iSellType = 1;
            }
        }
    }
    /// <summary>
    /// Builds the tab lists only on the first call, while _listItem1 is still null. Later calls
    /// only rerun CheckJapanAllStar, so sell-type or time changes after the first call do not reach
    /// the tabs or badges.
    /// </summary>
    public void Init()
    {
        //일본 올스타 체크
        CheckJapanAllStar();

        List<int> listPriorityItemID = new List<int>();
        if (null == _listItem1)
        {
            _listItem1 = new List<Defines.STItems>();
            _listItem2 = new List<Defines.STItems>();
            _listItem3 = new List<Defines.STItems>();
            _listItem4 = new List<Defines.STItems>();
            _listItem5 = new List<Defines.STItems>();
            _listItem6 = new List<Defines.STItems>();
            // Server seconds go through T3Time into a DateTime so they can be compared by Ticks
            // with each item's time windows. Both ends of every window are inclusive.
            T3Time T3CurrentTime = new T3Time(SharedData.iServerTimeSec);
            DateTime CurrentTime = new DateTime(T3CurrentTime.Year, T3CurrentTime.Month, T3CurrentTime.Day, T3CurrentTime.Hour, T3CurrentTime.Minute, T3CurrentTime.Second);
            for (int i = 0; i < SharedData.listItems.Count; ++i)
            {
                //Sale 시간 체크해서 List 생성
                Defines.STItems stItem = SharedData.listItems[i];
                if (stItem._timeSaleStart.Ticks <= CurrentTime.Ticks && CurrentTime.Ticks <= stItem._timeSaleFinish.Ticks)
                {
                    // _iSaleType is written on the shared item: the sheet value inside the sale
                    // window and 0 outside it.
                    stItem._iSaleType = stItem._iSaleTypeSheet;
                }
                else
                {
                    stItem._iSaleType = 0;
                }

                //판매 시간 체크해서 우선순위 정렬
                if (stItem._iSellType != (int)Defines.SHOP_SELL_TYPE.SELL_STOP)
                {
                    if (stItem._timeSellStart.Ticks <= CurrentTime.Ticks && CurrentTime.Ticks <= stItem._timeSellFinish.Ticks)
                    {
                        if (stItem._iPriorityItemID != 0)
                        {
                            listPriorityItemID.Add(stItem._iPriorityItemID);
                        }
                    }
                    else
                    {
                        listPriorityItemID.Add(stItem._iItemID);
                    }
                }

                //판매중인 상품만 표시
                if (stItem._iSellType == (int)Defines.SHOP_SELL_TYPE.SELL_START
                    && stItem._iItemType != (int)Defines.CATEGORY_ITEM.REFUEL_CARDPOINT
                    &&  stItem._iItemType != (int)Defines.CATEGORY_ITEM.STAMINA_RECOVERY)
                {
                    switch (stItem._iShopIndex)
                    {
                        case (int)Defines.CATEGORY_SHOP_TAB.PLAYER_CARD:
                            _listItem1.Add(stItem);
                            break;
                        case (int)Defines.CATEGORY_SHOP_TAB.GOLDENBALL:
                            _listItem2.Add(stItem);
                            break;
                        case (int)Defines.CATEGORY_SHOP_TAB.ITEM:
                            _listItem3.Add(stItem);
                            break;
                        case (int)Defines.CATEGORY_SHOP_TAB.STADIUM:
                            _listItem4.Add(stItem);
                            break;
                        case (int)Defines.CATEGORY_SHOP_TAB.TICKET:
                            _listItem5.Add(stItem);
                            break;
                        case (int)Defines.CATEGORY_SHOP_TAB.GAMEMONEY:
                            _listItem6.Add(stItem);
                            break;
                    }
                }
            }

            //우선순위 숨김 판매
            for (int i = 0; i < listPriorityItemID.Count; ++i)
            {
                // Each hidden ID removes one match from the first tab list, searched from
                // _listItem1 to _listItem6, that holds it. A repeated ID removes another copy, and
                // an ID that matches nothing is skipped.
                Defines.STItems stFind = null;
                stFind = _listItem1.Find(element => element._iItemID == listPriorityItemID[i]);
                if (null != stFind)
                {
                    _listItem1.Remove(stFind);
                    continue;
                }

                stFind = _listItem2.Find(element => element._iItemID == listPriorityItemID[i]);
                if (null != stFind)
                {
                    _listItem2.Remove(stFind);
                    continue;
                }

                stFind = _listItem3.Find(element => element._iItemID == listPriorityItemID[i]);
                if (null != stFind)
                {
                    _listItem3.Remove(stFind);
                    continue;
                }
                stFind = _listItem4.Find(element => element._iItemID == listPriorityItemID[i]);
                if (null != stFind)
                {
                    _listItem4.Remove(stFind);
                    continue;
                }

                stFind = _listItem5.Find(element => element._iItemID == listPriorityItemID[i]);
                if (null != stFind)
                {
                    _listItem5.Remove(stFind);
                    continue;
                }

                stFind = _listItem6.Find(element => element._iItemID == listPriorityItemID[i]);
                if (null != stFind)
                {
                    _listItem6.Remove(stFind);
                    continue;
                }
            }

            //아이템 할인 타입
            for (int i = 0; i < _listItem1.Count; i++)
            {
                // The badges fold over each tab's remaining items, and SetSaleType's rules make
                // the result the same in any item order.
                SetSaleType(_listItem1[i]._iSaleType, ref _aiEvent[0]);
            }
            for (int i = 0; i < _listItem2.Count; i++)
            {
                SetSaleType(_listItem2[i]._iSaleType, ref _aiEvent[1]);
            }
            for (int i = 0; i < _listItem3.Count; i++)
            {
                SetSaleType(_listItem3[i]._iSaleType, ref _aiEvent[3]);
            }
            for (int i = 0; i < _listItem4.Count; i++)
            {
                SetSaleType(_listItem4[i]._iSaleType, ref _aiEvent[4]);
            }
            for (int i = 0; i < _listItem5.Count; i++)
            {
                SetSaleType(_listItem5[i]._iSaleType, ref _aiEvent[5]);
            }
            for (int i = 0; i < _listItem6.Count; i++)
            {
                SetSaleType(_listItem6[i]._iSaleType, ref _aiEvent[2]);
            }
        }
    }
	
    /// <summary>
    /// Raises iEvent by the precedence TIME_ATTACK (3) &gt; SALE (4) &gt; HOT (2) &gt; NEW (1) &gt;
    /// none (0). Trace for a tab holding NEW, SALE, HOT: 0→1, then 1→4, then HOT keeps 4 because it
    /// only replaces 0 or 1. A later TIME_ATTACK sets 3, and SALE never overwrites 3. Other sale
    /// values leave iEvent unchanged.
    /// </summary>
    void SetSaleType(int iSaleType, ref int iEvent)
    {
        switch (iSaleType)
        {
            case (int)Defines.CATEGORY_SHOP_ITEM_SALE.NEW:
                if (0 == iEvent)
                {
                    iEvent = 1;
                }
                break;
            case (int)Defines.CATEGORY_SHOP_ITEM_SALE.HOT:
                if (0 == iEvent || 1 == iEvent)
                {
                    iEvent = 2;
                }
                break;
            case (int)Defines.CATEGORY_SHOP_ITEM_SALE.TIME_ATTACK:
                    iEvent = 3;
                break;
            case (int)Defines.CATEGORY_SHOP_ITEM_SALE.SALE:
                    if (3 != iEvent)
                    {
                        iEvent = 4;
                    }
                break;
        }
    }

    /// <summary>
    /// Shows one tab: each known index picks its own list, and any other value shows the GAMEMONEY
    /// list. Init must run first, because SetShopItems reads the list's Count.
    /// </summary>
    public void SetType(int iShopIndex)
    {
        List<Defines.STItems> items = null;
        switch (iShopIndex)
        {
            case (int)Defines.CATEGORY_SHOP_TAB.PLAYER_CARD:
                items = _listItem1;
                break;
            case (int)Defines.CATEGORY_SHOP_TAB.GOLDENBALL:
                items = _listItem2;
                break; 
            case (int)Defines.CATEGORY_SHOP_TAB.ITEM:
                items = _listItem3;
                break;
            case (int)Defines.CATEGORY_SHOP_TAB.STADIUM:
                items = _listItem4;
                break;
            case (int)Defines.CATEGORY_SHOP_TAB.TICKET:
                items = _listItem5;
                break;
            default:
                items = _listItem6;
                break;
        }
        SetShopItems(items);
    }

    /// <summary>
    /// Feeds the rows to the shuttle list view. getCount is the number of rows, getShuttleView
    /// builds a row object from the ShopItems prefab, and getShuttleIn fills that object with one
    /// row's items.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        /// <summary>
        /// Holds the list passed to SetData by reference, so it is ShopList's own row list and not
        /// a copy.
        /// </summary>
        List<List<Defines.STItems>> _listData;
        /// <summary>
        /// Collects the button of each row object as it is created; SetData empties it.
        /// </summary>
        private List<T3BaseButton> _listButton = new List<T3BaseButton>();

        /// <summary>
        /// Clearing here also empties ShopList's row list, because both fields point to the same
        /// object; SetData must have run before this.
        /// </summary>
        public void OnDestroy()
        {
            _listData.Clear();
        }

        public override void Complete()
		{
		}
		
		/// <summary>
		/// Turns line breaks in each name into spaces on the shared item objects, so a name split
		/// into Gold and Pack becomes Gold Pack, and two breaks in a row leave two spaces. Trim
		/// then removes the space added after the last piece. Calling it again changes nothing,
		/// because no break remains.
		/// </summary>
		public void SetData(List<List<Defines.STItems>> listData)
        {
            _listData = listData;
            for (int i = 0; i < _listData.Count; i++) {
                for (int j = 0; j < _listData[i].Count; j++) {
                    string[] temp = _listData[i][j]._strItemName.Split('\n');
                    _listData[i][j]._strItemName = string.Empty;
                    for (int k = 0; k < temp.Count(); k++) {
                        _listData[i][j]._strItemName += temp[k] + " ";
                    }
                    _listData[i][j]._strItemName = _listData[i][j]._strItemName.Trim();
                }
            }
            _listButton.Clear ();
        }
        public List<List<Defines.STItems>> GetData()
        {
            return _listData;
        }
        public List<T3BaseButton> GetButton()
		{
			return _listButton;
		}

        public override int getCount()
		{
			return _listData.Count;
		}
		
		/// <summary>
		/// These shuttle settings are fixed constants and do not change with the data; only
		/// getCount follows the row list.
		/// </summary>
		public override int getShuttleCount()
		{
            return 7;
        }
		
		public override int getShuttleSeekJump()
		{
			return 1;
        }
		
		public override int getShuttleWidth()
		{
			return 300;
		}

		/// <summary>
		/// goProto is passed by ref, so the prefab loaded on the first call is handed back and
		/// reused later. Each copy is named si plus its shuttle index, and its T3BaseButton goes
		/// into _listButton; GetComponent gives null when the copy has none, and that null is
		/// stored too.
		/// </summary>
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			if( null == goProto ) {
                goProto = (GameObject)Resources.Load<GameObject>("prefab/Shop/ShopItems");
			}
			GameObject go = Instantiate( goProto ) as GameObject;
			go.name = "si" + iShuttleIdx;
            _listButton.Add(go.GetComponent<T3BaseButton>());
            return go;
		}

        /// <summary>
        /// iPosition indexes _listData, so it must be below getCount. The row is filled before the
        /// first yield.
        /// </summary>
        public override IEnumerator getShuttleIn( exSprite spriteParent, int iShuttleIdx, int iPosition )
        {
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
            yield return null;
		}
		
		
		/// <summary>
		/// SetCellNull has an empty body, so a row that leaves the view keeps its slot contents
		/// until getShuttleIn fills it again.
		/// </summary>
		public override IEnumerator getShuttleOut( exSprite spriteParent, int iShuttleIdx, int iPosition )
        {
          SetCellNull(spriteParent);
            yield return null;
		}

        /// <summary>
        /// Writes up to four items into slots ShopItem1..ShopItem4 under the row. A filled slot
        /// stores its item in button._obj, which OnTouchUp casts back, and becomes touchable. For a
        /// last row of 2 items, slots 3 and 4 are made untouchable and their icons are set with
        /// null.
        /// </summary>
        private void SetCell(exSpriteBase spriteCell, List<Defines.STItems> listData, int iShuttleIdx)
        {
            for (int i = 0; i < 4; ++i)
            {
                // The path must resolve, because GetComponent is called directly on the Find
                // result. The null test covers an object without a T3BaseButton, and such a slot's
                // icon is also left untouched.
                T3BaseButton button = GameObject.Find(string.Format("{0}/ShopItem{1}/btn", spriteCell.name, i + 1)).GetComponent<T3BaseButton>();
                if (null != button)
                {
                    if (i < listData.Count)
                    {
                        button._obj = listData[i];
                        button.SetCollide(true);
                        
                        var iconTargetObj = string.Format("{0}/ShopItem{1}/ItemIcon", spriteCell.name, i + 1);
                        AMiscGame.SetItem(iconTargetObj, listData[i]);
                       
                    }
                    else
                    {
                        button.SetCollide(false);
                        AMiscGame.SetItem(string.Format("{0}/ShopItem{1}/ItemIcon", spriteCell.name, i + 1),null);
                    }
                }
            }



        }


        private void SetCellNull(exSpriteBase spriteCell)
        {

        }
    }
}
