/*
 * Builds the item tab of the card menu. It filters the shared inventory by item type and groups
 * entries by iParam2Value. It fills each group's name and icon from the shared item table, then
 * hands the groups to a recycling list view through the nested adapter. The adapter draws each
 * visible cell and stores the group on the cell's button. It also selects the first group once
 * loading completes. A cell touch moves the selection and turns the card. The adapter reaches back
 * through the static _this, so Awake must run before any data is bound.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CardMenuItem : CardMenu
{
    /// <summary>
    /// Set in Awake and used by the adapter's Complete and SetCell, so only the most recently
    /// awakened instance receives those calls.
    /// </summary>
    public static CardMenuItem _this;
    public T3ListViewShuttleVertical _listView;
    /// <summary>
    /// Set either by a cell touch or by the adapter's Complete.
    /// </summary>
    public Defines.STItemGroupList _stItemGroupListSelect;
    public T3BaseButton _btnItemUse;
    public T3DynamicFont _dfontItemNone;
    public T3DynamicFont _dfontItemUse;

    /// <summary>
    /// SetData stores this same list object in the adapter, so clearing and refilling it here
    /// changes what the adapter counts and draws.
    /// </summary>
    private List<Defines.STItemGroupList> _listItemGroupList = new List<Defines.STItemGroupList>();

    private EfficedentAdapter _adapter = new EfficedentAdapter();

    public override void Awake()
    {
        base.Awake();
        _this = this;
        _listView.SetAdapter( _adapter );
    }

    public override void Start()
    {
        base.Start();
    }

    public override void MoveIn(Defines.STPlayer stPlayer)
    {
        base.MoveIn( stPlayer );
        AMiscGame.SetGameText( _dfontTab1, 401 );
        AMisc.SetTextDynamic( _dfontTab2, string.Empty );
        AMiscGame.SetGameText( _dfontItemUse, 391 );
    }

    public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
    {
        switch( button.iTag )
        {
            case 5940:  // ListView Button
                // Deselect the old group before reading the new one from the button's _obj, which
                // SetCell stored when the cell was drawn.
                SelectCell( _stItemGroupListSelect, false );
                _stItemGroupListSelect = ( Defines.STItemGroupList )button._obj;
                SelectCell( _stItemGroupListSelect, true );

                // The cast gives null for a button without a group, which skips rotation; a group
                // with no inventory entry skips it as well.
                if( _stItemGroupListSelect != null && 0 < _stItemGroupListSelect._listInven.Count )
                    SelectItemCardRotate( _stItemGroupListSelect._listInven[ 0 ].iItemID );

                break;

            case 5911:  // 아이템 사용
                break;

            case 5912:  // 아이템 구매
                break;
        }
    }

    /// <summary>
    /// Any server response rebuilds the whole item list from the current inventory.
    /// </summary>
    public override void Response()
    {
        SetItemGroupList();
    }

    public override void SetItemGroupList()
    {
        // 카드 갱신을 위해서
        _stPlayer = SCard._this._stSelectPlayer;

        // 아이템 종류에 따라서 묶어주고 리스트를 만들어준다.
        _listItemGroupList.Clear();

        Dictionary<int, List<Defines.STInven>> dicItemGroupList = new Dictionary<int, List<Defines.STInven>>();

        // Keeps types 21–24, 26–28, 41 and 42.
        List<Defines.STInven> listInven = (from row in SharedData.listInven
                                           where (20 < row.sItemType && row.sItemType < 30 && row.sItemType != 25 && row.sItemType != 29)
                                           || row.sItemType == 41 || row.sItemType == 42         // 41 배고픔 방지제, 42 컨디션 회복제
                                           select row).ToList();

        // Sorting by type makes each group's entries go in ascending type order.
        listInven.Sort((a, b) => a.sItemType.CompareTo(b.sItemType));

        for (int i = 0; i < listInven.Count; i++)
        {
            if (!dicItemGroupList.ContainsKey(listInven[i].iParam2Value))
            {
                dicItemGroupList[listInven[i].iParam2Value] = new List<Defines.STInven>();
            }

            dicItemGroupList[listInven[i].iParam2Value].Add(listInven[i]);
            // Logs every grouped inventory entry on each rebuild.
            T3LinePlugin.IosUnityLog(">>>> " + listInven[i].iItemID + ", " + listInven[i].sItemType + ", " + listInven[i].sItemCount + ", " + listInven[i].iParam2Value);
        }

        foreach (KeyValuePair<int, List<Defines.STInven>> dic in dicItemGroupList)
        {
            Defines.STItemGroupList stItemGroupList = _listItemGroupList.Find(delegate(Defines.STItemGroupList element)
            {
                return element._iParam2Value == dic.Key;
            });

            if (stItemGroupList == null)
            {
                stItemGroupList = new Defines.STItemGroupList();
                stItemGroupList._iParam2Value = dic.Key;
                stItemGroupList._listInven = new List<Defines.STInven>();
                stItemGroupList._iItemCount = 0;
                stItemGroupList._strDescription = string.Empty;
                stItemGroupList._strItemName = string.Empty;
                stItemGroupList._iResImageID = 0;
                _listItemGroupList.Add(stItemGroupList);
            }
                
            for (int i = 0; i < dic.Value.Count; i++)
            {
                // Linear lookup of the item definition. An inventory entry with no definition is
                // left out of the group entirely, both from its list and from its count.
                Defines.STItems stItems = SharedData.listItems.Find(delegate(Defines.STItems element)
                {
                    return element._iItemID == dic.Value[i].iItemID;
                });

                if (stItems != null)
                {
                    // An image ID of 0 marks a group not yet filled in. The lookup repeats for
                    // later entries while it stays 0.
                    if (stItemGroupList._iResImageID == 0)
                    {
                        List<Defines.STItems> listItems1 = (from row in SharedData.listItems
                                                            where row._iItemType == stItems._iItemType && row._iItemParam2 == stItems._iItemParam2    // 이상한 데이터가 들어 있음
                                                            select row).ToList();

                        if (0 < listItems1.Count)
                        {
                            // The lowest item ID among definitions sharing this type and param2
                            // supplies the group's name, icon, type and param1.
                            listItems1.Sort((a, b) => a._iItemID.CompareTo(b._iItemID));

                            stItemGroupList._strItemName = listItems1[0]._strItemName;
                            stItemGroupList._strDescription = listItems1[0]._strItemName;
                            stItemGroupList._iResImageID = listItems1[0]._iResImageID;
                            stItemGroupList._iItemType = listItems1[0]._iItemType;
                            stItemGroupList._iParam1Value = listItems1[0]._iItemParam1;
                        }
                    }
                    stItemGroupList._listInven.Add(dic.Value[i]);
                    // Counts add up across entries. For example, entries of 3 and 2 show as "x5"
                    // in the cell.
                    stItemGroupList._iItemCount += dic.Value[i].sItemCount;
                }
            }
        }
        
        // With no groups, the use button is checked, made non-touchable and greyed, and the "none"
        // text appears. Otherwise the text is cleared.
        if (_listItemGroupList.Count == 0)
        {
            _btnItemUse.SetChecked( true );
            _btnItemUse.SetCollide( false );
            _btnItemUse.SetImage( "card_item_bt_m", "card_item_bt_m", string.Empty );
            AMiscGame.SetGameText( _dfontItemNone, 392 );
        }
        else
        {
            _btnItemUse.SetChecked( false );
            _btnItemUse.SetCollide(true);
            _btnItemUse.SetImage("card_item_bt_n", "card_item_bt_p", string.Empty);
            AMisc.SetTextDynamic( _dfontItemNone, string.Empty );
        }

        // The refresh makes the list view redraw the cells and then call Complete, which selects
        // the first group.
        _adapter.SetData( _listItemGroupList );
        _adapter.notifyDataSetChanged( true );
    }

    /// <summary>
    /// The _bSelect flag persists on the group, so SetCell reapplies it whenever a recycled cell
    /// shows this group again. The highlight is shown or hidden by scaling the cell's Select child
    /// to 1 or 0. Find returning nothing skips the scale change.
    /// </summary>
    public void SelectCell(Defines.STItemGroupList stItemGroupList, bool bSelect)
    {
        // 선택 위젯 처리
        if (stItemGroupList != null)
        {
            stItemGroupList._bSelect = bSelect;

            if (stItemGroupList._bSelect)
            {
                AMisc.SetImage(stItemGroupList._strGameObjectName + "/Select", "card_powerup_item_select", false, default(Vector3));
                GameObject goSelect = GameObject.Find(stItemGroupList._strGameObjectName + "/Select");
                if (goSelect)
                    goSelect.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                GameObject goSelect = GameObject.Find(stItemGroupList._strGameObjectName + "/Select");
                if (goSelect)
                    goSelect.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
    }

    /// <summary>
    /// Only the first inventory entry of the touched group decides the turn. Item 23001 shows the
    /// stat side, 24003 the rear, and any other ID the front.
    /// </summary>
    public void SelectItemCardRotate(int iItemID)
    {
        if (iItemID == 23001)	// 스탯 강화 아이템
        {
            SCard._this._scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.STAT);
        }
        else if (iItemID == 24003)	// 포지션 강화 아이템
        {
            SCard._this._scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.REAR);
        }
        else
        {
            SCard._this._scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
        }
    }

    /// <summary>
    /// Shuttle adapter over the group list. It keeps 5 reusable cell views, 200 units wide, and
    /// seeks one position at a time.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        private List<Defines.STItemGroupList> _listData = new List<Defines.STItemGroupList>();

        /// <summary>
        /// Clearing here also empties CardMenuItem's own group list, since both refer to the same
        /// object.
        /// </summary>
        public void OnDestroy()
        {
            _listData.Clear();
        }

        public void SetData(List<Defines.STItemGroupList> listData)
        {
            _listData = listData;
        }

        public List<Defines.STItemGroupList> GetData()
        {
            return _listData;
        }

        public override int getCount()
        {
            return _listData.Count;
        }

        public override int getShuttleCount()
        {
            return 5;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 200;
        }

        /// <summary>
        /// Selects the first group when the list is non-empty. The previously selected group's flag
        /// is not cleared here.
        /// </summary>
        public override void Complete()
        {
            if (0 < _listData.Count())
            {
                CardMenuItem._this.SelectCell(_listData[0], true);
                CardMenuItem._this._stItemGroupListSelect = _listData[0];
            }
        }

        /// <summary>
        /// The prefab is loaded only while goProto is null. Because goProto is passed by ref, the
        /// caller keeps the loaded prefab for later calls.
        /// </summary>
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                goProto = Resources.Load("prefab/Card/CardMenuItemList") as GameObject;
            }

            GameObject go = Instantiate(goProto) as GameObject;
            // The index-based name is the root of the child paths ("CardMenuItemList0/ItemIcon"
            // and so on) that SetCell and SelectCell look up.
            go.name = "CardMenuItemList" + iShuttleIdx;

            return go;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Binds the group at this list position into the reused cell, then yields once.
            SetCell(spriteParent, _listData[iPosition]);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, Defines.STItemGroupList stData)
        {
            T3BaseButton btn = spriteCell.GetComponent<T3BaseButton>();
            if( null != btn )
            {
                // Lets the 5940 touch case in OnTouchUp recover the group from the pressed cell.
                btn._obj = stData;
            }

            if (stData != null)
            {
                // Records the cell's name on the group so SelectCell can find this cell's Select
                // child by path.
                stData._strGameObjectName = spriteCell.name;
                // The icon is fetched by the name "item" plus the group's image ID, e.g. "item305"
                // for image ID 305.
                AMisc.SetImageByWeb(GameObject.Find(stData._strGameObjectName + "/ItemIcon"), string.Format("item{0}", stData._iResImageID), "item");
                AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemCount", string.Format("x{0}", stData._iItemCount));
                AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemName", stData._strItemName);
                AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontDescription", stData._strDescription);
                CardMenuItem._this.SelectCell(stData, stData._bSelect);
            }
            else
            {
                // A null entry blanks the cell: a transparent texture for the icon and highlight,
                // and empty texts.
                AMisc.SetImage(spriteCell.name + "/ItemIcon", AMiscGame._texTrans, false, default(Vector3));
                AMisc.SetTextDynamic(spriteCell.name + "/dfontItemCount", string.Empty);
                AMisc.SetTextDynamic(spriteCell.name + "/dfontItemName", string.Empty);
                AMisc.SetTextDynamic(spriteCell.name + "/dfontDescription", string.Empty);
                AMisc.SetImage(spriteCell.name + "/Select", AMiscGame._texTrans, false, default(Vector3));
            }
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {

        }
    }
}
