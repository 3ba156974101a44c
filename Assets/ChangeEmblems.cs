/*
 * Builds the club emblem screen. It gathers the team's worn emblem, its other owned emblems and
 * the shop emblems it does not own, sorts them, packs them into rows of up to five and hands the
 * rows to a shuttle list view through EfficedentAdapter. When the list view brings a row into
 * view, the adapter calls back into the live screen through the static _this to fill each slot.
 * Tapping a slot either requests wearing an owned emblem or opens a purchase popup, and the buy
 * and use responses rebuild the whole list from SharedData. Awake must set _this before any cell
 * is filled, and Start creates the adapter before the first InitEmblem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ChangeEmblems : GameScene
{
    /// <summary>
    /// State of one emblem slot; it picks the cell background, the button art and what a tap on the
    /// button does in Action_5912.
    /// </summary>
    public enum E_EMBLEM_TYPE
    {
        E_BUY,
        E_USE,
        E_INUSE,
    }

    /// <summary>
    /// One entry shown in a slot, built by InitEmblem either from an inventory row (owned) or from
    /// a shop item (for sale).
    /// </summary>
    public class STEmblem
    {
        public int          _iItemID = 0;
        public int          _iInvenSlotID = 0;
        public string       _strEmblemFileName = string.Empty;
        public string       _strEmblemItemName = string.Empty;        
        public E_EMBLEM_TYPE _eEmblemType;
        /// <summary>
        /// Path of the slot this entry was last drawn into, written by SetCell.
        /// </summary>
        public string       _strGameObjectName = string.Empty;
        public string       _strValue = string.Empty;
        public int          _iCurrencyType = 0;
        public string       _strCurrencyValue = string.Empty;
        public int          _iBonusFPoint = 0;
        public int          _iBonusDPoint = 0;

        public STEmblem( int iItemID, int iInvenSlotID, 
                         int iEmblemID, string strEmblemItemName,
                         E_EMBLEM_TYPE eEmblemType, int iCurrencyType, string strCurrencyValue,
                         int iBonusFPoint, int iBonusDPoint )
        {
            _iItemID            = iItemID;
            _iInvenSlotID       = iInvenSlotID;
            // The emblem ID becomes the picture name, e.g. 12 gives "emb12", which SetCell loads
            // through AMisc.SetImageByWeb.
            _strEmblemFileName  = string.Format( "emb{0}", iEmblemID );
            _strEmblemItemName  = strEmblemItemName;
            _eEmblemType        = eEmblemType;
            _iCurrencyType      = iCurrencyType;
            // int.Parse throws on text that is not a whole number. Owned entries pass "-1", which
            // stays "-1"; a price of "12000" becomes "12,000" with the current culture's group
            // separator.
            _strCurrencyValue   = int.Parse( strCurrencyValue ).ToString("n0");
            _iBonusFPoint       = iBonusFPoint;
            _iBonusDPoint       = iBonusDPoint;

            // _strValue keeps the unformatted price with a currency suffix, e.g. type 2 and "500"
            // give "500DP"; types 4, 9 and any unlisted type give an empty string.
            switch( iCurrencyType )
            {
            case 1:     _strValue = string.Format( "{0}FP", strCurrencyValue );     break;
            case 2:     _strValue = string.Format( "{0}DP", strCurrencyValue );     break;
            case 3:     _strValue = string.Format( "{0}GB", strCurrencyValue );     break;
            case 4:     _strValue = string.Empty;                                   break;
            case 9:     _strValue = string.Empty;                                   break;
            default:    _strValue = string.Empty;                                   break;
            }
        }
    }

    /// <summary>
    /// Orders emblems by item ID, highest first: a larger ID in a returns -1000000 so a comes
    /// earlier, a smaller one returns 1000000, and equal IDs return 0. Only the sign matters to
    /// List.Sort.
    /// </summary>
    public class sortList : IComparer<STEmblem>
    {
        public int Compare( STEmblem a, STEmblem b )
        {
            int ret = 0;

            if( a._iItemID > b._iItemID )
            {
                ret += -1000000;
            }
            else if( a._iItemID < b._iItemID )
            {
                ret += 1000000;
            }

            return ret;
        }
    }

    /// <summary>
    /// Feeds rows of emblems to the shuttle list view; each element of _listData is one row of one
    /// to five entries.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter 
    {
        /// <summary>
        /// Holds the same list object as the scene's _listEmblems, since SetData keeps the
        /// reference rather than a copy.
        /// </summary>
        private List<List<STEmblem>>        _listData;

        public void OnDestroy()
        {
            // Because the list is shared, this also empties the scene's _listEmblems.
            _listData.Clear();
        }

        public void SetData( List<List<STEmblem>> listData )
        {
            _listData = listData;
        }

        public List<List<STEmblem>> GetData()
        {
            return _listData;
        }
        
        public override void Complete() {}

        public override int getCount()
        {
            // Counts rows, not emblems: 12 emblems packed by InitEmblem make 3 rows.
            return _listData.Count;
        }
        
        public override int getShuttleCount()
        {
            return 4; // 최대 갯수
        }
        
        public override int getShuttleSeekJump()
        {
            return 1;
        }
        
        public override int getShuttleWidth()
        {
            return 300;
        }

        public override GameObject getShuttleView( ref GameObject goProto, int iShuttleIdx )
        {
            // goProto is passed by reference, so the loaded prefab goes back to the caller and
            // later calls with that reference skip the load.
            if( null == goProto)
            {
                goProto = Resources.Load("prefab/ClubInfo/ChangeEmblem") as GameObject;
            }
            
            GameObject go = Instantiate( goProto ) as GameObject;
            // Each view is named from its shuttle index, e.g. index 2 gives "cice2".
            go.name = "cice" + iShuttleIdx;
            return go;
        }

        public override IEnumerator getShuttleIn( exSprite spriteParent, int iShuttleIdx, int iPosition )
        {
            // iPosition is the row index into _listData; that row's entries are drawn into the
            // view's slots.
            SetCell( spriteParent, _listData[ iPosition ], iShuttleIdx );
            yield return null;
		}
		public override IEnumerator getShuttleOut( exSprite spriteParent, int iShuttleIdx, int iPosition )
        {
            // Leaving a row clears nothing; the slots keep their content until the next
            // getShuttleIn redraws them.
            SetCellNull( spriteParent );
            yield return null;
		}

        /// <summary>
        /// Fills the five slots Emblem1 to Emblem5 under the view: the row's entries go to the
        /// first slots in order, and every slot after them is drawn empty. A row of 2 fills Emblem1
        /// and Emblem2 and blanks Emblem3 to Emblem5.
        /// </summary>
        private void SetCell( exSpriteBase spriteCell, List<STEmblem> listData, int iShuttleIdx )
        {
            string path = spriteCell.name;
            int iPosition = 1;

            for( int i = 0; i < listData.Count; ++i )
            {
                // The drawing is done by the live screen through the static _this, which Awake
                // sets.
                ChangeEmblems._this.SetCell( string.Format( "{0}/Emblem{1}", path, iPosition++ ), listData[ i ] );
            }
            for( ; iPosition <= 5; ++iPosition )
            {
                ChangeEmblems._this.SetCell( string.Format( "{0}/Emblem{1}", path, iPosition ), null );
            }
        }

        private void SetCellNull( exSpriteBase spriteCell)
        {

        }
    }

    /// <summary>
    /// The single live screen; InstantiatePrefab refuses to create another while it is set.
    /// </summary>
    public static ChangeEmblems                 _this;
    /// <summary>
    /// Prefab asset cached across instances after the first load.
    /// </summary>
    public static GameObject					_goPrefab                       = null;
    
    public T3DynamicFont				        _dfontTeamName;

    public T3ListViewShuttleVertical            _listView;
    /// <summary>
    /// Replaced with a new adapter in Start, so any value assigned beforehand is discarded.
    /// </summary>
    public EfficedentAdapter                    _adapter;

    public GameObject                           _goBack;

    /// <summary>
    /// Rows of up to five emblems, rebuilt by InitEmblem and shared with the adapter.
    /// </summary>
    private List<List<STEmblem>>                _listEmblems = new List<List<STEmblem>>();
    private STEmblem _stEmblemInuse = null;
    /// <summary>
    /// Shop emblem chosen by the last buy tap, kept until the confirm button (tag 5561) sends the
    /// request.
    /// </summary>
    private STEmblem _stEmblemBuy = null;

    private SMainMenu.BackAction				_BackAction = null;

    /// <summary>
    /// Returns null without creating anything if a screen already exists. Otherwise it adds the
    /// prefab as a sub scene under goParent, passes aParam on to PreStart and switches the tween-in
    /// back on, so a SetTween(false) made before this call is overwritten.
    /// </summary>
    public static ChangeEmblems InstantiatePrefab( GameObject goParent, params object[] aParam )
    {
        if( null != _this )
        {
            return null;
        }
        if( null == _goPrefab )
        {
            _goPrefab = Resources.Load( "Prefab/ClubInfo/ChangeEmblems" ) as GameObject;
        }
        ChangeEmblems change = SMainMenu._this.AddSubScene( goParent, _goPrefab ) as ChangeEmblems;
        change.SetPreStartParams( aParam );
        _bTween = true;
        return change;
    }
    /// <summary>
    /// Static so InstantiatePrefab can reset it before the instance exists; PreStart reads it to
    /// decide whether to play TweenIn.
    /// </summary>
    private static bool _bTween = true;
    public void SetTween(bool bTween)
    {
        _bTween = bTween;
    }

    protected override void PreStart( params object[] aoParam )
    {
        base.PreStart( aoParam );
        if (_bTween)
            TweenIn( gameObject.transform.parent.gameObject );
    }
    public override void OnTweenInComplete(bool bChild)
    {
        // Same progress call the response handlers make once the list is rebuilt.
        AMisc.Progress( false, true );
    }

    public override void Awake()
    {
        base.Awake();
        // Set here, before Start, so the adapter's cell callbacks can reach this screen.
        _this                           = this;
    }

    public override void Start()
    {
        base.Start();
        SMainMenu._this._scrStatusBar.SetVisibleHelp( false );
        _adapter = new EfficedentAdapter();
        _listView.SetAdapter( _adapter );
        // The adapter has to exist and be bound to the list view before InitEmblem hands it the
        // rows.
        InitEmblem();
    }
   

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        // Tags not listed are ignored: 8000 lowers the status bar, 5561 confirms a purchase, 5552
        // closes the purchase popup without buying, and 5912 is the action button of an emblem
        // slot.
        switch( button.iTag )
        {
            case 8000:					SMainMenu._this._scrStatusBar.Down();		break;
            case 5561:      Action_5561(button);    break;
            case 5552:      Action_5552(button);    break;

            case 5912:      Action_5912(button);    break;
        }
    }

    #region Action

    private void Action_5561( T3BaseButton button )
    {
        // Sends a buy request only if Action_5912 picked a shop emblem; the payload is a 4-byte
        // buffer holding the int 0. Clearing the pick afterwards keeps a second confirm from
        // sending another request.
        if( _stEmblemBuy != null )
        {
            COut out2 = new COut( 4 );
            out2.AddInt( 0 );
            RequestBuyItem( Defines.E_SERVICE.CACHE, _stEmblemBuy._iItemID, out2.Length, out2.ToArray() );
            _stEmblemBuy = null;
        }

        // The popup is closed whether or not a request was sent.
        if( null != ShopPopupBuy._this )
        {
            ShopPopupBuy._this.Back();
        }
        SMainMenu._this.ClearPopup();
    }

    private void Action_5552( T3BaseButton button )
    {
        SMainMenu._this.ClearPopup();
        ShopPopupBuy._this.Back();
    }

    private void Action_5912( T3BaseButton button )
    {
        // button._obj holds the entry SetCell attached to this slot. E_INUSE entries match no case
        // and do nothing.
        STEmblem stEmblem = (STEmblem)button._obj;
        if( null != stEmblem )
        {
            switch( stEmblem._eEmblemType )
            {
            case E_EMBLEM_TYPE.E_USE:
                COut out2 = new COut( 4 );
                // The chosen emblem's inventory slot is the 4-byte payload.
                out2.AddInt( stEmblem._iInvenSlotID );
                // Sends the slot of the emblem now in use (-1 when no owned emblem is worn) as the
                // first argument and the slot of the chosen one in the payload. The server answer
                // arrives in ResponseUseItemEmblem as previous and next slot.
                Defines.STInven stInvenWorn = SharedData.listInven.Find( element => element.sItemType == 33 && element.iParam1Value == SharedData.stTeamInfo.iEmblem );
                RequestUseItem( Defines.E_SERVICE.CACHE, (short)( stInvenWorn != null ? stInvenWorn.sInvenSlotID : -1 ), out2.Length, out2.ToArray() );
                break;

            case E_EMBLEM_TYPE.E_BUY:
                // Remembered for Action_5561. If the item is missing from SharedData.listItems, no
                // popup opens but the pick stays set.
                _stEmblemBuy = stEmblem;
                Defines.STItems stItems = SharedData.listItems.Find( element => element._iItemID == _stEmblemBuy._iItemID );
                if( null != stItems )
                {
                    ShopPopupBuy.InstantiatePrefab( this.gameObject, stItems );
                }
                break;
            }
        }
    }

    #endregion

    #region Response
    /// <summary>
    /// The delegate and parameter list are not read; the list is rebuilt from the current
    /// SharedData and AMisc.Progress(false, true) is called.
    /// </summary>
    public void ResponseBuyItem( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems
                               , List<object> listParam )
    {
        InitEmblem();
        AMisc.Progress( false, true );
    }
    /// <summary>
    /// Only the next slot is used: its emblem ID becomes the team emblem, so the rebuild marks it
    /// E_INUSE and lists the previously worn one as E_USE. If that slot is not in the inventory,
    /// the team emblem is left unchanged and the list is rebuilt anyway.
    /// </summary>
    public void ResponseUseItemEmblem( short sInvenSlotIDPrev, short sInvenSlotIDNext )
    {
        Defines.STInven stInven = SharedData.listInven.Find( element => element.sInvenSlotID == sInvenSlotIDNext );
        if( stInven != null )
        {
            SharedData.stTeamInfo.iEmblem = stInven.iParam1Value;
        }

        InitEmblem();
        AMisc.Progress( false, true );
    }
    #endregion

    /// <summary>
    /// Rebuilds every row from SharedData in three passes: the worn emblem, the other owned
    /// emblems, then shop emblems not already listed. Emblems are item type 33, and an inventory
    /// row's iParam1Value is the emblem ID compared with the team's iEmblem.
    /// </summary>
    private void InitEmblem()
    {
        // Title: the team name is formatted into a game text looked up through T3Lua.
        AMisc.SetTextDynamic( _dfontTeamName, string.Format( StringData.GetStringFromGameText( T3Lua.GetString("CHANGE_EMBLEM", 1) ), SharedData.stTeamInfo.strTeamName ) );
        
        List<STEmblem> listEmblem = new List<STEmblem>();
        List<Defines.STInven> listEmb = SharedData.listInven.Where( row => row.sItemType == 33 ).ToList();

        Defines.STInven stInvenTemp = null;
        Defines.STItems stItemsTemp = null;

        // Find takes the first match, so if two owned items carry the worn emblem ID only that one
        // is listed; the filter in the next pass drops the others.
        stInvenTemp = listEmb.Find( element => element.iParam1Value == SharedData.stTeamInfo.iEmblem );
        string strItemName = string.Empty;
        // Find returns null if no owned emblem matches the team emblem; then no worn entry is
        // added.
        if( null != stInvenTemp )
        {
            stItemsTemp = SharedData.listItems.Find( element => element._iItemID == stInvenTemp.iItemID );
            if( null != stItemsTemp ) strItemName = stItemsTemp._strItemName;
            // Owned entries get currency type -1, price "-1" and zero bonuses, so their cells show
            // no price and no bonus.
            _stEmblemInuse = new STEmblem( stInvenTemp.iItemID, stInvenTemp.sInvenSlotID, stInvenTemp.iParam1Value, strItemName, E_EMBLEM_TYPE.E_INUSE, -1, "-1", 0, 0 );
            listEmblem.Add( _stEmblemInuse );
        }

        List<Defines.STInven> listInven = listEmb.Where( row => row.iParam1Value != SharedData.stTeamInfo.iEmblem ).ToList(); ;
        for( int i = 0; i < listInven.Count; ++i )
        {
            string strItemName2 = string.Empty;
            stItemsTemp = SharedData.listItems.Find( element => element._iItemID == listInven[ i ].iItemID );
            if( null != stItemsTemp ) strItemName2 = stItemsTemp._strItemName;
            listEmblem.Add( new STEmblem( listInven[ i ].iItemID, listInven[ i ].sInvenSlotID, listInven[ i ].iParam1Value, strItemName2, E_EMBLEM_TYPE.E_USE, -1, "-1", 0, 0 ) );
        }

        // Shop emblems are type-33 items with a positive sell type. An item whose ID already
        // appears among the owned entries is skipped, so an owned emblem is shown once, as owned.
        List<Defines.STItems> listItems = SharedData.listItems.Where( row => 0 < row._iSellType && 33 == row._iItemType ).ToList();
        for( int i = 0; i < listItems.Count; ++i )
        {
            STEmblem stEmblem = listEmblem.Find( element => element._iItemID == listItems[ i ]._iItemID );
            if( null == stEmblem )
            {
                // Shop entries have no inventory slot (-1) and take the emblem ID from
                // _iItemParam1.
                listEmblem.Add( new STEmblem( listItems[ i ]._iItemID, -1, listItems[ i ]._iItemParam1, listItems[ i ]._strItemName, E_EMBLEM_TYPE.E_BUY, listItems[ i ]._iCurrencyType, listItems[ i ]._strCurrencyValue, listItems[ i ]._iBonusFPoint, listItems[ i ]._iBonusDPoint ) );
            }
        }

        // Orders by item ID descending, so the worn emblem, added first, stays first only if it
        // has the highest ID.
        listEmblem.Sort( new sortList() );

        _listEmblems.Clear();

        // Splits into rows of five with the remainder as the last row: 12 entries give rows of 5,
        // 5 and 2, and an empty list gives no rows. The switch is on the count left, and each
        // initializer evaluates its i++ left to right, moving i past the row.
        for( int i = 0; i < listEmblem.Count; )
        {
            switch( listEmblem.Count - i )
            {
            case 1:
                _listEmblems.Add( new List<STEmblem>()
                {
                    listEmblem[ i++ ]
                } );
                break;
            case 2:
                _listEmblems.Add( new List<STEmblem>()
                {
                    listEmblem[ i++ ], listEmblem[ i++]
                } );
                break;
            case 3:
                _listEmblems.Add( new List<STEmblem>()
                {
                    listEmblem[ i++ ], listEmblem[ i++], listEmblem[ i++]
                } );
                break;
            case 4:
                _listEmblems.Add( new List<STEmblem>()
                {
                    listEmblem[ i++ ], listEmblem[ i++], listEmblem[ i++], listEmblem[ i++]
                } );
                break;
            default:
                _listEmblems.Add( new List<STEmblem>()
                {
                    listEmblem[ i++ ], listEmblem[ i++], listEmblem[ i++], listEmblem[ i++], listEmblem[ i++]
                } );
                break;
            }
        }
        _adapter.SetData( _listEmblems );
        _adapter.notifyDataSetChanged( true );
    }
        
    /// <summary>
    /// Draws one slot. strName is the slot's hierarchy path from the adapter; a null entry blanks
    /// the slot and disables its button. When no button is passed, the slot's btnAction child is
    /// looked up and given the entry in _obj, which Action_5912 reads back; a passed-in button's
    /// _obj is left as is.
    /// </summary>
    public void SetCell( string strName, STEmblem stEmblem, T3BaseButton button = null )
    {
        if (stEmblem != null)
        {
            stEmblem._strGameObjectName = strName;

            if (null == button)
            {
              
                button = GameObject.Find(strName + "/btnAction").GetComponent<T3BaseButton>();
                button._obj = stEmblem;
            }

            AMisc.SetImageByWeb(GameObject.Find(strName + "/Emblem"), stEmblem._strEmblemFileName, "emblem");
           
            // Each case takes its art from the atlas when the sprite uses one and from a resource
            // path otherwise.
            switch (stEmblem._eEmblemType)
            {
                case ChangeEmblems.E_EMBLEM_TYPE.E_BUY:
                    GameObject goTemp = GameObject.Find(strName + "/BG");

                    exSprite sprtTemp = goTemp.GetComponent<exSprite>();

                    if (!sprtTemp.useAtlas)
                        AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg1");
                    else
                        AMisc.SetAtlasImage(sprtTemp, "clubinfo_shop_bg1");

                    AMisc.SetTextDynamic(strName + "/Emblem/dfontName", stEmblem._strEmblemItemName);
                    SetCellBonus(strName, stEmblem);
                    // The currency icon is chosen for types 1 to 3; any other type leaves the icon
                    // as it was.
                    sprtTemp = GameObject.Find(strName + "/btnAction/FP").GetComponent<exSprite>();
                    if (!sprtTemp.useAtlas)
                    {
                        switch (stEmblem._iCurrencyType)
                        {
                            case 1:
                                AMisc.SetImage(strName + "/btnAction/FP", "Images/Home/home_top_fp");
                                break;
                            case 2:
                                AMisc.SetImage(strName + "/btnAction/FP", "Images/Home/home_top_dp");
                                break;
                            case 3:
                                AMisc.SetImage(strName + "/btnAction/FP", "Images/Home/home_top_gb");
                                break;
                        }
                    }
                    else
                    {
                        switch (stEmblem._iCurrencyType)
                        {
                            case 1:
                                AMisc.SetAtlasImage(sprtTemp, "atlas_top_fp");
                                break;
                            case 2:
                                AMisc.SetAtlasImage(sprtTemp, "atlas_top_dp");
                                break;
                            case 3:
                                AMisc.SetAtlasImage(sprtTemp, "atlas_top_gb");
                                break;
                        }
                    }
                    // The price shown is the grouped _strCurrencyValue, not _strValue, and the
                    // action label is cleared so only the price shows.
                    AMisc.SetTextDynamic(strName + "/btnAction/dfont", stEmblem._strCurrencyValue);
                    AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", string.Empty);
                    if (!button.sprite.useAtlas)
                        button.SetImage("Images/New/Button/shop_buy_n", "Images/New/Button/shop_buy_p");
                    else
                    {
                        T3SpriteButton spriteButton = button.gameObject.GetComponent<T3SpriteButton>();
                        spriteButton.SetImage_ForAtlas("shop_buy_n", "shop_buy_p");
                    }
                    button.SetCollide(true);
                    break;

                case ChangeEmblems.E_EMBLEM_TYPE.E_USE:
                    GameObject goTemp1 = GameObject.Find(strName + "/BG");
                    exSprite sprtTemp1 = goTemp1.GetComponent<exSprite>();

                    if (!sprtTemp1.useAtlas)
                        AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg1");
                    else
                        AMisc.SetAtlasImage(sprtTemp1, "clubinfo_shop_bg1");

                    AMisc.SetTextDynamic(strName + "/Emblem/dfontName", stEmblem._strEmblemItemName);
                    SetCellBonus(strName, stEmblem);
                    // Owned emblems hide the currency icon and price and show game text 391, if it
                    // is loaded, as the button label.
                    AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
                    AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
                    string strButton = string.Empty;
                    if (StringData.dicGameText.ContainsKey(391))
                        strButton = StringData.dicGameText[391].GetDesc();
                    AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", strButton, Color.black);
                    if (!button.sprite.useAtlas)
                        button.SetImage("Images/New/Button/shop_use_n", "Images/New/Button/shop_use_p");
                    else
                    {
                        T3SpriteButton spriteButton = button.gameObject.GetComponent<T3SpriteButton>();
                        spriteButton.SetImage_ForAtlas("shop_use_n", "shop_use_p");
                    }
                    button.SetCollide(true);
                    break;

                // The worn emblem uses the second background and one image for both the normal and
                // pressed button, and its button is made non-collidable.
                case ChangeEmblems.E_EMBLEM_TYPE.E_INUSE:
                    GameObject goTemp2 = GameObject.Find(strName + "/BG");
                    exSprite sprtTemp2 = goTemp2.GetComponent<exSprite>();

                    if (!sprtTemp2.useAtlas)
                        AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg2");
                    else
                        AMisc.SetAtlasImage(sprtTemp2, "clubinfo_shop_bg2");

                    AMisc.SetTextDynamic(strName + "/Emblem/dfontName", stEmblem._strEmblemItemName);
                    SetCellBonus(strName, stEmblem);
                    AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
                    AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
                    string strButton2 = string.Empty;
                    if (StringData.dicGameText.ContainsKey(622))
                        strButton2 = StringData.dicGameText[622].GetDesc();
                    AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", strButton2, Color.white);
                    if (!button.sprite.useAtlas)
                        button.SetImage("Images/New/Button/shop_inuse", "Images/New/Button/shop_inuse");
                    else
                    {
                        T3SpriteButton spriteButton = button.gameObject.GetComponent<T3SpriteButton>();
                        spriteButton.SetImage_ForAtlas("shop_inuse", "shop_inuse");
                    }
                    button.SetCollide(false);
                    break;
            }
        }
        else
        {
            button = GameObject.Find(strName + "/btnAction").GetComponent<T3BaseButton>();
            button.SetCollide(false);
            // An empty slot gets a transparent background and icon and cannot be tapped. Its
            // emblem picture, name, bonus and button texts are cleared as well.
            AMisc.SetImage(strName + "/BG", AMiscGame._texTrans);
            AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
            AMisc.SetImage(strName + "/Emblem", AMiscGame._texTrans);
            AMisc.SetTextDynamic(strName + "/Emblem/dfontName", string.Empty);
            AMisc.SetTextDynamic(strName + "/Emblem/dfontBonusPlus", string.Empty);
            AMisc.SetTextDynamic(strName + "/Emblem/dfontBonus", string.Empty);
            AMisc.SetImage(strName + "/Emblem/BonusGold", "Images/New/Common/transparence");
            AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
            AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", string.Empty);
        }
    }

    /// <summary>
    /// Shows an FP bonus if there is one, else a DP bonus, else clears the bonus fields; when both
    /// are nonzero only FP is shown. A bonus of 1500 shows "+" and "1,500" with the FP icon.
    /// </summary>
    private void SetCellBonus( string strName, STEmblem stEmblem )
    {
        if( stEmblem._iBonusFPoint != 0 )
        {
            AMisc.SetTextDynamic( strName + "/Emblem/dfontBonusPlus", "+" );
            AMisc.SetTextDynamic( strName + "/Emblem/dfontBonus", stEmblem._iBonusFPoint.ToString( "n0" ) );
            AMisc.SetImage( strName + "/Emblem/BonusGold", "Images/New/Common/home_top_fp" );
        }
        else if( stEmblem._iBonusDPoint != 0 )
        {
            AMisc.SetTextDynamic( strName + "/Emblem/dfontBonusPlus", "+" );
            AMisc.SetTextDynamic( strName + "/Emblem/dfontBonus", stEmblem._iBonusDPoint.ToString( "n0" ) );
            AMisc.SetImage( strName + "/Emblem/BonusGold", "Images/New/Common/home_top_dp" );
        }
        else
        {
            AMisc.SetTextDynamic( strName + "/Emblem/dfontBonusPlus", string.Empty );
            AMisc.SetTextDynamic( strName + "/Emblem/dfontBonus", string.Empty );
            AMisc.SetImage( strName + "/Emblem/BonusGold", "Images/New/Common/transparence" );
        }
    }
}
