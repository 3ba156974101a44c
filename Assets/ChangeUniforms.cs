/*
 * Lists the team's uniforms in a vertical shuttle list, five to a row, and lets the user wear an
 * owned one or buy one for sale. InstantiatePrefab adds the screen as a sub scene. Awake publishes
 * the static _this, and Start attaches the adapter and calls InitUniform. InitUniform builds
 * STUniform entries from SharedData, sorts them, cuts them into rows and hands the rows to the
 * adapter. When a shuttle shows a row, the adapter calls back into _this.SetCell for each slot.
 * Taps send use or buy requests, and both response handlers run InitUniform again to rebuild every
 * row.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class ChangeUniforms : GameScene
{
    /// <summary>
    /// Set in Awake. While it is non-null, InstantiatePrefab returns null instead of creating a
    /// second screen, and the adapter reaches SetCell through it.
    /// </summary>
    static public ChangeUniforms _this;
    /// <summary>
    /// Loaded on the first InstantiatePrefab call and reused afterwards.
    /// </summary>
    static public GameObject _goPrefab;
    public T3DynamicFont _dfontTeamName;
    public T3ListViewShuttleVertical _listView;
    public EfficedentAdapter _adapter;
    public GameObject _goBack;
    /// <summary>
    /// Rows of one to five entries, each filling one list row. InitUniform clears and refills this
    /// same object, and the adapter holds the same reference.
    /// </summary>
    List<List<STUniform>> _listUniforms = new List<List<STUniform>>();
    /// <summary>
    /// The worn-uniform entry from the last InitUniform run. It keeps its old value when no worn
    /// entry is built.
    /// </summary>
    STUniform _stUniformInuse = null;
    /// <summary>
    /// Set when a for-sale slot is tapped. The confirm tap (tag 5561) reads it and then clears it.
    /// </summary>
    STUniform _stUniformBuy = null;
    SMainMenu.BackAction _BackAction;

    /// <summary>
    /// Read by SetPreStartParams to decide whether the screen tweens in.
    /// </summary>
    static bool _bTween = true;
    public static ChangeUniforms InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        if (null != _this)
        {
            return null;
        }

        if (_goPrefab == null)
        {
            _goPrefab = Resources.Load("Prefab/ClubInfo/ChangeUniforms") as GameObject;
        }

        ChangeUniforms ret = SMainMenu._this.AddSubScene(goParent, _goPrefab) as ChangeUniforms;
        ret.SetPreStartParams(aParam);

        // This runs after SetPreStartParams has already read the flag, so the tween decision uses
        // the value left by an earlier SetTween or instantiation.
        _bTween = true;

        return ret;
    }

    public void SetTween(bool bTween)
    {
        _bTween = bTween;
    }


    public override void SetPreStartParams(params object[] aParam)
    {
        base.SetPreStartParams(aParam);

        if(_bTween)
        {
            // Tweens the parent object in. OnTweenInComplete runs when it ends.
            TweenIn(transform.parent.gameObject);
        }
    }

    public override void OnTweenInComplete(bool bChild)
    {
        // The same call also ends both response handlers below.
        AMisc.Progress(false, true);
    }

    public override void Awake()
    {
        base.Awake();

        // Set before Start, so InstantiatePrefab's guard and the adapter's SetCell calls find this
        // instance.
        _this = this;
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();

        SMainMenu._this._scrStatusBar.SetVisibleHelp(false);

        // The adapter must exist before InitUniform, because InitUniform calls _adapter.SetData
        // and notifyDataSetChanged.
        _adapter = new EfficedentAdapter();
        _listView.SetAdapter(_adapter);

        InitUniform();
    }

    #region Adapter
    /// <summary>
    /// Feeds rows to the shuttle list view. Five shuttle objects are instantiated from the
    /// ChangeUniform prefab, and when a shuttle takes data position iPosition, every one of its
    /// five Uniform slots is filled from that row.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        /// <summary>
        /// SetData must run before getCount or getShuttleIn. The list is the screen's own
        /// _listUniforms, so rebuilds made in place are seen here.
        /// </summary>
        List<List<STUniform>> _listData;  // 실제 Adapter에서 이용하여 인스턴스화 해갈 Data

        public void OnDestroy()
        {
            // This empties the screen's _listUniforms too, since both fields refer to the same
            // list.
            _listData.Clear();
        }

        public void SetData(List<List<STUniform>> listData)
        {
            _listData = listData;
        }

        public List<List<STUniform>> GetData()
        {
            return _listData;
        }

        override public void Complete()
        {

        }

        /// <summary>
        /// Shuttle 갯수, 즉 ListView내에 생성해놓은 인스턴스(화면상 보여지는 인스턴스) 
        ///  - 가운데 스프라이트가 총 3개다, 위아래 스프라이트 각 1개씩 있다.(좌우로 삽입 인스턴스 갯수가 지정된다)
        ///  - 위 인스턴스는 0, Warping저리를 위해 2를 할당한다.
        /// ㅁㅁㅁㅁㅁ = ㅁㅁㅁㅁㅁ
        /// ■■■■■ = ■■■■■
        /// ㅁㅁㅁㅁㅁ = ㅁㅁㅁㅁㅁ
        /// </summary>
        override public int getCount()
        {
            // 실제 데이터 Elements
            return _listData.Count;
        }

        override public int getShuttleCount()
        {
            return 5;
        }

        /// <summary>
        /// Shuttle Index 값을 Jump해야 할 값이다.
        /// 데이터가 놓여지는 Class가 다음ㅁ Data인는 경우 0
        /// 데이터가 놓여지는 Class가 다다음 Data인 경우 1
        /// </summary>
        override public int getShuttleSeekJump()
        {
            return 1;
        }

        override public int getShuttleWidth()
        {
            return 300;
        }

        override public GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                // Loaded on the first call and stored through the ref parameter, so later shuttles
                // reuse the prefab.
                goProto = Resources.Load("prefab/ClubInfo/ChangeUniform") as GameObject;
            }

            GameObject go = Instantiate(goProto) as GameObject;
            // The index suffix gives each shuttle its own name.
            go.name = "cice" + iShuttleIdx;

            return go;
        }

        override public IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Fills the shuttle from data row iPosition, then yields once.
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);

            yield return null;
        }

        override public IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // SetCellNull has no body, so a shuttle keeps its content until it is filled again.
            SetCellNull(spriteParent);

            yield return null;
        }

        /// <summary>
        /// Slots are found by the path "&lt;shuttle name&gt;/UniformK". For example, a row of 3
        /// entries fills Uniform1 to Uniform3, then passes null for Uniform4 and Uniform5 so they
        /// are blanked.
        /// </summary>
        void SetCell(exSpriteBase spriteCell, List<STUniform> listData, int iShuttleIdx)
        {
            string strChild = spriteCell.name;
            int iCell = 1;
            for (int i = 0; i < listData.Count; i++)
            {
                ChangeUniforms._this.SetCell(string.Format("{0}/Uniform{1}", strChild, iCell++), listData[i]);
            }
            for (; iCell <= 5; iCell++)
            { 
                ChangeUniforms._this.SetCell(string.Format("{0}/Uniform{1}", strChild, iCell), null);
            }
        }

        void SetCellNull(exSpriteBase spriteCell)
        {
        }
    }
    #endregion

    #region Call back
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            case 5912:
                // _obj holds the STUniform that SetCell attached when it filled the slot's button.
                STUniform stUniform = (STUniform)button._obj;
                if (stUniform != null)
                {
                    // E_INUSE needs no case because SetCell turns off collision on the worn slot's
                    // button.
                    switch (stUniform._eUniformType)
                    {
                        case E_UNIFORM_TYPE.E_USE:
                            COut o1 = new COut(4);
                            o1.AddInt(stUniform._iInvenSlotID);
                            // The selected kit's slot goes in the payload and the worn kit's slot
                            // is passed as the short argument, looked up from the inventory; -1
                            // when no owned kit is worn.
                            Defines.STInven stInvenWorn = SharedData.listInven.Find(element => element.sItemType == 34 && element.iParam1Value == SharedData.stTeamInfo.iUniform);
                            RequestUseItem(Defines.E_SERVICE.CACHE, (short)(stInvenWorn != null ? stInvenWorn.sInvenSlotID : -1), o1.Length, o1.ToArray());

                            break;
                        case E_UNIFORM_TYPE.E_BUY:
                            // The buy popup opens only if the item ID is found in
                            // SharedData.listItems. Otherwise the selection stays stored with no
                            // popup.
                            _stUniformBuy = stUniform;
                            Defines.STItems itemSelect = SharedData.listItems.Find(element => element._iItemID == _stUniformBuy._iItemID);
                            if (itemSelect != null)
                            {
                                ShopPopupBuy.InstantiatePrefab(gameObject, itemSelect);
                            }
                            break;
                    }
                }

                break;
            case 5552://구입창 닫기
                SMainMenu._this.ClearPopup();
                ShopPopupBuy._this.Back();
                break;
            case 5561://구입
                // Sends one buy request for the stored uniform, then forgets it, so a second
                // confirm tap sends nothing. The popup closes whether or not a buy was pending.
                if (_stUniformBuy != null)
                {
                    COut o2 = new COut(4);
                    o2.AddInt(0);
                    RequestBuyItem(Defines.E_SERVICE.CACHE, _stUniformBuy._iItemID, o2.Length, o2.ToArray());
                    _stUniformBuy = null;
                }
                if (null != ShopPopupBuy._this)
                {
                    ShopPopupBuy._this.Back();
                }
                SMainMenu._this.ClearPopup();
                break;
            case 8000://statusBar 아템 누르기
                SMainMenu._this._scrStatusBar.Down();
                break;
        }
    }
    #endregion

    /// <summary>
    /// Neither parameter is used. If SharedData.listInven now holds the bought uniform, InitUniform
    /// lists it as owned instead of for sale.
    /// </summary>
    public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<object> listParam)
    {
        InitUniform();
        AMisc.Progress(false, true);
    }

    /// <summary>
    /// The uniform ID of the newly used slot becomes the team's uniform, and sInvenSlotIDPrev is
    /// not read. If no inventory entry has that slot ID, the team's uniform stays unchanged but the
    /// list is still rebuilt.
    /// </summary>
    public void ResponseUseItemEmblem(short sInvenSlotIDPrev, short sInvenSlotIDNext)
    {
        Defines.STInven stInvenSelect = SharedData.listInven.Find(element => element.sInvenSlotID == sInvenSlotIDNext);
        if (stInvenSelect != null)
        {
            SharedData.stTeamInfo.iUniform = stInvenSelect.iParam1Value;
        }

        InitUniform();
        AMisc.Progress(false, true);
    }

    #region class
    /// <summary>
    /// Display data for one slot: item and inventory slot IDs, front and back image names, state,
    /// price and bonus.
    /// </summary>
    public class STUniform
    {
        public STUniform(int iItemID, int iInvenSlotID, string strUniformName, int iUniformID, E_UNIFORM_TYPE eUniformType, int iCurrencyType, string strCurrencyValue, int iBonusFPoint, int iBonusDPoint)
        {
            _iItemID = iItemID;
            _iInvenSlotID = iInvenSlotID;
            _strUniformName = strUniformName;
            _iCurrencyType = iCurrencyType;
            // int.Parse throws on a non-numeric string. A value such as "12000" becomes "12,000"
            // with the current culture's separator, and owned entries pass "-1", which stays "-1".
            _strCurrencyValue = int.Parse(strCurrencyValue).ToString("n0");
            _iBonusFPoint = iBonusFPoint;
            _iBonusDPoint = iBonusDPoint;

            // If the uniform ID is unknown, the image names, _strValue and _eUniformType keep
            // their defaults, so the type reads as E_BUY. InitUniform checks this key before every
            // construction.
            if (SharedData.dicUniformInfo.ContainsKey(iUniformID))
            {
                Defines.STUniformInfo stUniformInfo;
                stUniformInfo = SharedData.dicUniformInfo[iUniformID];

                if (stUniformInfo != null)
                {
                    // Back and front image names are built from the info record; for example,
                    // iUniformHP 7 gives "uni7".
                    _strUniformNameF = string.Format("uni{0}", stUniformInfo.iUniformHP);
                    _strUniformNameR = string.Format("uni{0}", stUniformInfo.iUniformAP);
                }

                _eUniformType = eUniformType;

                // Uses the raw string, not the formatted one. For example, type 2 with "1500"
                // gives "1500DP". Owned entries pass type -1, which falls to default and gives an
                // empty string.
                switch (iCurrencyType)
                {
                    case 1:
                        _strValue = string.Format("{0}FP", strCurrencyValue);
                        break;
                    case 2:
                        _strValue = string.Format("{0}DP", strCurrencyValue);
                        break;
                    case 3:
                        _strValue = string.Format("{0}GB", strCurrencyValue);
                        break;
                    case 4:
                        _strValue = string.Empty;
                        break;
                    case 9:
                        _strValue = string.Empty;
                        break;
                    default:
                        _strValue = string.Empty;
                        break;
                }
            }
        }

        public int _iItemID;
        public int _iInvenSlotID;
        public string _strUniformNameF;
        public string _strUniformNameR;
        public E_UNIFORM_TYPE _eUniformType;
        /// <summary>
        /// Set by the screen's SetCell to the slot path the entry was last drawn at.
        /// </summary>
        public string _strGameObjectName;
        public string _strValue;
        public int _iCurrencyType;
        public string _strCurrencyValue;
        public string _strUniformName;
        public int _iBonusFPoint;
        public int _iBonusDPoint;
    }

    public enum E_UNIFORM_TYPE
    {
        /// <summary>
        /// Being 0, this is also what an entry whose type was never assigned reads as.
        /// </summary>
        E_BUY = 0,
        E_USE,
        E_INUSE,
    }

    public class sortList : IComparer<STUniform>
    {
        #region IComparer<STUniform> Members

        /// <summary>
        /// Sorts by item ID, highest first; only the sign of the result matters. Equal IDs return
        /// 0, and List.Sort is not stable, so their order is not fixed.
        /// </summary>
        public int Compare(STUniform a, STUniform b)
        {
            int i = 0;

            if (a._iItemID > b._iItemID)
            {
                i += (-1000000);
            }
            else if (a._iItemID < b._iItemID)
            {
                i += (1000000);
            }

            return i;
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Collects entries in three passes: the worn uniform, the other owned uniforms, then for-sale
    /// items not already listed. Because of the sort that follows, the worn entry is not
    /// necessarily first.
    /// </summary>
    void InitUniform()
    {
        AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("CHANGE_UNIFORM", 1)), SharedData.stTeamInfo.strTeamName));

        List<STUniform> listUniforms = new List<STUniform>();
        // Inventory entries of item type 34 are the uniforms handled here; OnTouchUp uses the same
        // filter to find the worn one.
        List<Defines.STInven> listEmblemInven = SharedData.listInven.Where(row => row.sItemType == 34).ToList();
        // Find returns null if no owned kit matches the team's current kit; then no worn entry is
        // added.
        Defines.STInven stInvenInuse = listEmblemInven.Find(element => element.iParam1Value == SharedData.stTeamInfo.iUniform);

        // Only the first inventory entry whose uniform ID matches the team's becomes the worn
        // entry, and only if uniform info exists for it.
        if (stInvenInuse != null && SharedData.dicUniformInfo.ContainsKey(stInvenInuse.iParam1Value))
        {
            string strName = string.Empty;
            Defines.STItems stItem = SharedData.listItems.Find(element => element._iItemID == stInvenInuse.iItemID);
            if (stItem != null)
            {
                strName = stItem._strItemName;
            }

            // A currency type of -1 and a value of "-1" with zero bonuses mean owned entries carry
            // no price text.
            _stUniformInuse = new STUniform(stInvenInuse.iItemID, stInvenInuse.sInvenSlotID, strName, stInvenInuse.iParam1Value, E_UNIFORM_TYPE.E_INUSE, -1, "-1", 0, 0);
            listUniforms.Add(_stUniformInuse);
        }

        // Leaves out every entry matching the worn uniform ID, so a second copy of the worn
        // uniform is not listed at all.
        List<Defines.STInven> listInvenNotInuse = listEmblemInven.Where(row => row.iParam1Value != SharedData.stTeamInfo.iUniform).ToList();
        for (int i = 0; i < listInvenNotInuse.Count; ++i)
        {
            string strName = string.Empty;
            Defines.STItems stItem = SharedData.listItems.Find(element => element._iItemID == listInvenNotInuse[i].iItemID);
            if (stItem != null)
            {
                strName = stItem._strItemName;
            }

            if (SharedData.dicUniformInfo.ContainsKey(listInvenNotInuse[i].iParam1Value))
            {
                listUniforms.Add(new STUniform(listInvenNotInuse[i].iItemID, listInvenNotInuse[i].sInvenSlotID, strName, listInvenNotInuse[i].iParam1Value, E_UNIFORM_TYPE.E_USE, -1, "-1", 0, 0));
            }
        }

        // Items for sale are those with a positive _iSellType and item type 34.
        List<Defines.STItems> listItems = SharedData.listItems.Where(row => 0 < row._iSellType && 34 == row._iItemType).ToList();
        for (int i = 0; i < listItems.Count; ++i)
        {
            // Matches by item ID, so a for-sale item already listed as owned, or listed earlier in
            // this loop, is skipped.
            STUniform stFind = listUniforms.Find(element => element._iItemID == listItems[i]._iItemID);
            if (stFind == null)
            {
                if (SharedData.dicUniformInfo.ContainsKey(listItems[i]._iItemParam1))
                {
                    listUniforms.Add(new STUniform(listItems[i]._iItemID, -1, listItems[i]._strItemName, listItems[i]._iItemParam1, E_UNIFORM_TYPE.E_BUY, listItems[i]._iCurrencyType, listItems[i]._strCurrencyValue, listItems[i]._iBonusFPoint, listItems[i]._iBonusDPoint));
                }
            }
        }

        listUniforms.Sort((IComparer<STUniform>)new sortList());

        _listUniforms.Clear();
        int index = 0;
        // The switch on the remaining count takes five entries at a time, and fewer only for the
        // last row. For example, 12 entries give rows of 5, 5 and 2; no entries give no rows.
        while (index < listUniforms.Count)
        {
            switch (listUniforms.Count - index)
            {
                case 1:
                    _listUniforms.Add(new List<STUniform>() { listUniforms[index++] });
                    break;
                case 2:
                    // The index++ expressions in the initializer run left to right, so each row
                    // takes consecutive entries.
                    _listUniforms.Add(new List<STUniform>() { listUniforms[index++], listUniforms[index++] });
                    break;
                case 3:
                    _listUniforms.Add(new List<STUniform>() { listUniforms[index++], listUniforms[index++], listUniforms[index++] });
                    break;
                case 4:
                    _listUniforms.Add(new List<STUniform>() { listUniforms[index++], listUniforms[index++], listUniforms[index++], listUniforms[index++] });
                    break;
                default:
                    _listUniforms.Add(new List<STUniform>() { listUniforms[index++], listUniforms[index++], listUniforms[index++], listUniforms[index++], listUniforms[index++] });
                    break;
            }
        }

        // Hands over the same list object, then tells the list view to refresh its shuttles.
        _adapter.SetData(_listUniforms);
        _adapter.notifyDataSetChanged(true);
    }

    /// <summary>
    /// Draws one slot at path strName, or blanks it when stUniform is null. The button is looked up
    /// and given stUniform as _obj only when none is passed in; a passed-in button keeps its _obj.
    /// </summary>
    public void SetCell(string strName, STUniform stUniform, T3BaseButton button = null)
    {
        if (stUniform != null)
        {
            stUniform._strGameObjectName = strName;
            if (null == button)
            {
                button = GameObject.Find(strName + "/btnAction").GetComponent<T3BaseButton>();
                button._obj = stUniform;
            }

            // Back and front images are loaded by the names the STUniform constructor built.
            AMisc.SetImageByWeb(GameObject.Find(strName + "/Uniform/UniformR"), stUniform._strUniformNameR, "uniform");
            AMisc.SetImageByWeb(GameObject.Find(strName + "/Uniform/UniformF"), stUniform._strUniformNameF, "uniform");
            AMisc.SetTextDynamic(strName + "/Uniform/dfontName", stUniform._strUniformName);

            SetCellBonus(strName, stUniform);

            // Each state sets its own background, price icon, label, button art and clickability.
            // Buy shows the formatted price, use shows game-text 391 in black, and worn shows
            // game-text 622 in white with the button disabled.
            switch (stUniform._eUniformType)
            {
                case E_UNIFORM_TYPE.E_BUY:
                    GameObject goBG = GameObject.Find(strName + "/BG");
                    exSprite spriteBG = goBG.GetComponent<exSprite>();
                    // A sprite that uses an atlas takes an atlas sprite name; otherwise it takes a
                    // texture path.
                    if (!spriteBG.useAtlas)
                    {
                        AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg1"); 
                    }
                    else
                    {
                        AMisc.SetAtlasImage(spriteBG, "clubinfo_shop_bg1"); 
                    }

                    // Sets an icon only for currency types 1 to 3. Any other type leaves the icon
                    // as it was.
                    switch (stUniform._iCurrencyType)
                    {
                        case 1:
                            AMisc.SetImage(strName + "/btnAction/FP", "Images/New/Common/home_top_fp");
                            break;
                        case 2:
                            AMisc.SetImage(strName + "/btnAction/FP", "Images/New/Common/home_top_dp");
                            break;
                        case 3:
                            AMisc.SetImage(strName + "/btnAction/FP", "Images/New/Common/home_top_gb");
                            break;
                    }
                    // Shows _strCurrencyValue, the thousands-separated price, not _strValue.
                    AMisc.SetTextDynamic(strName + "/btnAction/dfont", stUniform._strCurrencyValue);
                    AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", string.Empty);
                    if(!button.sprite.useAtlas)
                    {
                        button.SetImage("Images/New/Button/shop_buy_n", "Images/New/Button/shop_buy_p", string.Empty);
                    }
                    else
                    {
                        T3SpriteButton spriteBtn = button.gameObject.GetComponent<T3SpriteButton>();
                        spriteBtn.SetImage_ForAtlas("shop_buy_n", "shop_buy_p", string.Empty, string.Empty);
                    }
                    button.SetCollide(true);
                    break;
                case E_UNIFORM_TYPE.E_USE:
                    GameObject goBG2 = GameObject.Find(strName + "/BG");
                    exSprite spriteBG2 = goBG2.GetComponent<exSprite>();
                    if (!spriteBG2.useAtlas)
                    {
                        AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg1");
                    }
                    else
                    {
                        AMisc.SetAtlasImage(spriteBG2, "clubinfo_shop_bg1");                    
                    }

                    AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
                    AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);

                    string str = string.Empty;
                    // If the key is missing, the label stays empty.
                    if (StringData.dicGameText.ContainsKey(391))
                    {
                        str = StringData.dicGameText[391].GetDesc();
                    }
                    AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", str, Color.black);
                    if (!button.sprite.useAtlas)
                    {
                        button.SetImage("Images/New/Button/shop_use_n", "Images/New/Button/shop_use_p", string.Empty);
                    }
                    else
                    {
                        T3SpriteButton spriteBtn = button.gameObject.GetComponent<T3SpriteButton>();
                        spriteBtn.SetImage_ForAtlas("shop_use_n", "shop_use_p", string.Empty, string.Empty);
                    }
                    button.SetCollide(true);
                    break;
                case E_UNIFORM_TYPE.E_INUSE:
                    GameObject goBG3 = GameObject.Find(strName + "/BG");
                    exSprite spriteBG3 = goBG3.GetComponent<exSprite>();
                    if (!spriteBG3.useAtlas)
                    {
                        AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg2");
                    }
                    else
                    {
                        AMisc.SetAtlasImage(spriteBG3, "clubinfo_shop_bg2");                    
                    }
                    
                    AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
                    AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
                    string str2 = string.Empty;
                    if (StringData.dicGameText.ContainsKey(622))
                    {
                        str2 = StringData.dicGameText[622].GetDesc();
                    }
                    AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", str2, Color.white);
                    if (!button.sprite.useAtlas)
                    {
                        button.SetImage("Images/New/Button/shop_inuse", "Images/New/Button/shop_inuse", string.Empty);
                    }
                    else
                    {
                        T3SpriteButton spriteBtn = button.gameObject.GetComponent<T3SpriteButton>();
                        spriteBtn.SetImage_ForAtlas("shop_inuse", "shop_inuse", string.Empty, string.Empty);
                    }
                    // With collision off, the worn slot cannot raise the touch that OnTouchUp
                    // would handle.
                    button.SetCollide(false);
                    break;
            }
        }
        else
        {
            // An empty slot is made transparent, its text is emptied and its button collision is
            // turned off. The button's _obj is left as it was.
            button = GameObject.Find(strName + "/btnAction").GetComponent<T3BaseButton>();
            button.SetImage("Images/Common/transparence", "Images/New/Common/transparence", string.Empty);
            button.SetCollide(false);
            AMisc.SetImage(strName + "/Uniform/UniformR", AMiscGame._texTrans);
            AMisc.SetImage(strName + "/Uniform/UniformF", AMiscGame._texTrans);
            AMisc.SetTextDynamic(strName + "/Uniform/dfontName", string.Empty);
            SetCellBonus(strName, null);
            AMisc.SetImage(strName + "/BG", AMiscGame._texTrans);
            AMisc.SetImage(strName + "/Uniform/BG", AMiscGame._texTrans);
            AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
            AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
            AMisc.SetImage(strName + "/btnAction/Name", AMiscGame._texTrans);
        }
    }

    /// <summary>
    /// Shows the FP bonus if it is non-zero, otherwise the DP bonus, otherwise nothing; when both
    /// are set, FP wins. For example, _iBonusFPoint 2500 shows "+", "2,500" and the FP icon.
    /// </summary>
    void SetCellBonus(string strName, STUniform stUniform)
    {
        if (stUniform != null)
        {
            if (stUniform._iBonusFPoint != 0)
            {
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonusPlus", "+");
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonus", stUniform._iBonusFPoint.ToString("n0"));
                AMisc.SetImage(strName + "/Uniform/BonusGold", "Images/New/Common/home_top_fp");
            }
            else if (stUniform._iBonusDPoint != 0)
            {
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonusPlus", "+");
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonus", stUniform._iBonusDPoint.ToString("n0"));
                AMisc.SetImage(strName + "/Uniform/BonusGold", "Images/New/Common/home_top_dp");
            }
            else
            {
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonusPlus", string.Empty);
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonus", string.Empty);
                AMisc.SetImage(strName + "/Uniform/BonusGold", "Images/New/Common/transparence");
            }
        }
        else
        {
            AMisc.SetTextDynamic(strName + "/Uniform/dfontBonusPlus", string.Empty);
            AMisc.SetTextDynamic(strName + "/Uniform/dfontBonus", string.Empty);
            AMisc.SetImage(strName + "/Uniform/BonusGold", "Images/New/Common/transparence");
        }
    }
}
