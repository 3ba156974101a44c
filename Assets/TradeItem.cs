/*
 * Builds a selectable list of type-29 inventory items grouped by iParam2Value and mirrors the
 * chosen group's icon onto InTrade. Awake creates the adapter, and Init attaches it to the list
 * view and calls SetItemGroupList. SetItemGroupList groups SharedData.listInven, sorts the groups,
 * restores or defaults the selection and pushes the data to the adapter. The nested adapter fills
 * each visible row and stores that row's group on its button. A touch on a row (tag 5915) marks
 * that group as selected by its _iIndex and refreshes the list, and ItemGroupListSelect records
 * the choice and updates the icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Trade item
/// </summary>
public class TradeItem : PopupScene
{
    /// <summary>
    /// List view adapter over item groups. SetData stores the caller's list reference, so later
    /// edits to that list show up on the next refresh.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        #region property
        private List<Defines.STItemGroupList> _listData = new List<Defines.STItemGroupList>();
        #endregion

        #region private method
        #endregion

        #region public method

        public EfficedentAdapter()
            : base()
        {

        }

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

        /// <summary>
        /// Fixed values for the shuttle list: 7 row views, a seek jump of 1 and a width of 200.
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
            return 200;
        }

        public override void Complete()
        {
        }

        /// <summary>
        /// The prototype is loaded once through the ref parameter and reused for later rows. Each
        /// copy is named with its shuttle index, so each row can be found by name.
        /// </summary>
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                goProto = Resources.Load("prefab/Card/PowerUpItemList") as GameObject;
            }
            GameObject go = Instantiate(goProto) as GameObject;
            go.name = "PowerUpItemList" + iShuttleIdx;
            return go;
        }

        /// <summary>
        /// Fills the row with the group at iPosition, which must be below getCount().
        /// </summary>
        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCell(spriteParent, _listData[iPosition]);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            yield return null;
        }

        /// <summary>
        /// Attaches the group to the row's button so OnTouchUp can read it back. It also records
        /// the row name on the group, so the icon and labels are found by path under that row.
        /// </summary>
        private void SetCell(exSpriteBase spriteCell, Defines.STItemGroupList stData)
        {
            T3BaseButton t3bbutton = spriteCell.GetComponent<T3BaseButton>();
            if (null != t3bbutton)
            {
                t3bbutton._obj = stData;
            }

            if (null != stData)
            {
                stData._strGameObjectName = spriteCell.name;
                AMisc.SetImageByWeb(GameObject.Find(stData._strGameObjectName + "/ItemIcon"), string.Format("item{0}", stData._iResImageID), "item");

                AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemCount", string.Format("x{0}", stData._iItemCount));
                AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemName", stData._strItemName);
                AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontDescription", stData._strDescription);

                // Selected groups show the select overlay image. Other groups get the transparent
                // texture, so a reused row loses an earlier highlight.
                if (true == stData._bSelect)
                {
                    AMisc.SetImage(spriteCell.name + "/Select", "Images/Card/card_powerup_item_select", false);
                }
                else
                {
                    AMisc.SetImage(spriteCell.name + "/Select", AMiscGame._texTrans, false);
                }
            }
            else
            {
                // A null group blanks every part of the row.
                AMisc.SetImage(spriteCell.name + "/ItemIcon", AMiscGame._texTrans, false);
                AMisc.SetTextDynamic(spriteCell.name + "/dfontItemCount", string.Empty);
                AMisc.SetTextDynamic(spriteCell.name + "/dfontItemName", string.Empty);
                AMisc.SetTextDynamic(spriteCell.name + "/dfontDescription", string.Empty);
                AMisc.SetImage(spriteCell.name + "/Select", AMiscGame._texTrans, false);
            }
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {
        }
        #endregion
    }

    public static TradeItem _this = null;

    private List<Defines.STItemGroupList> _listItemGroupList;   //스피리츠 컨버트에 사용할 아이템 리스트

    EfficedentAdapter _adapter;         //어답터(행처럼 쓰임)
    public T3ListViewShuttleVertical _listView; //리스트 뷰(길게 보여준다.)

    public Defines.STItemGroupList _stItemGroupListSelect;  //선택 된 아이템 정보

    public T3BaseButton _btnCardMenuFusionItemUse;      //퓨전 카드용 컨버트 버튼(좌,우 이동3

    public T3DynamicFont _dfontItemNone;                //소지 하고 있는 아이템이 없을 때 흘러가는 문구
    public bool _bNotitem;

    // awake
    public override void Awake()
    {
        base.Awake();
        _this = this;
        _adapter = new EfficedentAdapter();
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        int i;
        Defines.STItemGroupList t3bbutton;

        int iTag = button.iTag;
        switch (iTag)
        {
            case 5915://아이템 버튼
                // The button carries the group set by the adapter's SetCell. Groups are matched by
                // _iIndex, which is their position after SetItemGroupList's sort, so at most one
                // group ends up selected and ItemGroupListSelect is called for it.
                t3bbutton = (Defines.STItemGroupList)button._obj;
                if (null != t3bbutton)
                {
                    for (i = 0; i < _listItemGroupList.Count; ++i)
                    {
                        if (_listItemGroupList[i]._iIndex == t3bbutton._iIndex)
                        {
                            _listItemGroupList[i]._bSelect = true;
                            ItemGroupListSelect(_listItemGroupList[i]);
                        }
                        else
                        {
                            _listItemGroupList[i]._bSelect = false;
                        }
                    }
                    _adapter.SetData(_listItemGroupList);
                    _adapter.notifyDataSetChanged(false);
                }
                break;
        }
    }
    #region private method
    #endregion


    #region public method
    /// <summary>
    /// Initialize
    /// </summary>
    public void Init()
    {
        //스피리츠 컨버트의 아이템 리스트 초기화 
        _listItemGroupList = new List<Defines.STItemGroupList>();
        // Attaches the adapter and then fills it. _listItemGroupList is created just above, so
        // Init must run before OnTouchUp or SetItemGroupList use it.
        _listView.SetAdapter(_adapter);
        SetItemGroupList();

        //트레이드 아이템 존재 유무 확인
        ItemListCount();
    }


    /// <summary>
    /// 트레이드 아이템 존재 유무 확인
    /// </summary>
    public void ItemListCount()
    {
        // 갯수별로 그룹핑 해 본다
        Dictionary<int, List<Defines.STInven>> dicInven = new Dictionary<int, List<Defines.STInven>>();
        // _bNotitem becomes true if any type-29 entry has a count above 0, and false when there
        // are no entries. If entries exist but all counts are 0, it keeps its earlier value.
        List<Defines.STInven> listInven = SharedData.listInven.Where(row => 29 == row.sItemType).ToList();

        for (int i = 0; i < listInven.Count; ++i)
        {
            if (0 < listInven[i].sItemCount)
            {
                _bNotitem = true;
            }
        }

        if (0 == listInven.Count)
        {
            _bNotitem = false;
        }
    }

    /// <summary>
    /// 스피리츠 컨버트용 아이템 리스트 설정
    /// </summary>
    public void SetItemGroupList()
    {
        //리스트 초기화
        _listItemGroupList.Clear();

        // 갯수별로 그룹핑 해 본다
        Dictionary<int, List<Defines.STInven>> dicInven = new Dictionary<int, List<Defines.STInven>>();
        List<Defines.STInven> listInven = SharedData.listInven.Where(row => 29 == row.sItemType).ToList();

        //서버에서 int값을 받아오는거라 다시 준비된리스트를 소트
        listInven.Sort((a, b) => (a.sItemType.CompareTo(b.sItemType)));

        //받아온 숫자에 맞춰서 만들고 정리해주는 데
        for (int i = 0; i < listInven.Count; ++i)
        {
            // Buckets inventory rows by iParam2Value. Rows with values 4, 4, 7 give two buckets: 4
            // holds two rows and 7 holds one.
            if (false == dicInven.ContainsKey(listInven[i].iParam2Value))
            {
                dicInven[listInven[i].iParam2Value] = new List<Defines.STInven>();
            }
            dicInven[listInven[i].iParam2Value].Add(listInven[i]);
        }

        foreach (KeyValuePair<int, List<Defines.STInven>> dic in dicInven)
        {
            //스피리츠 컨버트 리스트에 리스트 생성 & 추가
            Defines.STItemGroupList stItemGroupList = _listItemGroupList.Find(element => element._iParam2Value == dic.Key);
            if (null == stItemGroupList)
            {
                stItemGroupList = new Defines.STItemGroupList();
                stItemGroupList._iParam2Value = dic.Key;
                stItemGroupList._listInven = new List<Defines.STInven>();
                stItemGroupList._iItemCount = 0;
                stItemGroupList._strDescription = string.Empty;
                stItemGroupList._strItemName = string.Empty;
                stItemGroupList._iResImageID = 0;
                stItemGroupList._iItemType = 0;

                _listItemGroupList.Add(stItemGroupList);
            }

            //리스트의 수만큼 반복
            for (int iIdx = 0; iIdx < dic.Value.Count; ++iIdx)
            {
                // Rows whose iItemID has no entry in SharedData.listItems add nothing to the
                // group, although the group itself was already added.
                Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == dic.Value[iIdx].iItemID);
                if (null != item)
                {
                    // Name, description, image, type and _iParam1Value come from the lowest-ID
                    // item that shares this item's type and param2. They are filled only while the
                    // image ID is still 0.
                    if (0 == stItemGroupList._iResImageID)
                    {
                        List<Defines.STItems> listFilter = SharedData.listItems.Where(row => row._iItemType == item._iItemType && row._iItemParam2 == item._iItemParam2).ToList();
                        if (0 < listFilter.Count)
                        {
                            //먼저 넣은 아이템으로 정렬
                            listFilter.Sort((a, b) => (a._iItemID.CompareTo(b._iItemID)));
                            stItemGroupList._strItemName = listFilter[0]._strItemName;
                            stItemGroupList._strDescription = listFilter[0]._strItemDescription;
                            stItemGroupList._iResImageID = listFilter[0]._iResImageID;
                            stItemGroupList._iItemType = listFilter[0]._iItemType;
                            stItemGroupList._iParam1Value = listFilter[0]._iItemParam1;
                        }
                    }
                    stItemGroupList._listInven.Add(dic.Value[iIdx]);
                    // The group count is the sum of its rows' counts; rows of 3 and 2 give 5,
                    // which the adapter shows as "x5".
                    stItemGroupList._iItemCount += dic.Value[iIdx].sItemCount;
                }
            }
        }


        //컨버트 리스트를  스타트업으로 정렬 해준다 - 상위가 많이 보여야 하고 숫자가 높아야 한다.
        _listItemGroupList.Sort((a, b) => (b._iParam1Value.CompareTo(a._iParam1Value)));

        //선택 변경 체크
        if (null == _stItemGroupListSelect)
        {
            // With no earlier selection, the first group after sorting becomes selected.
            for (int i = 0; i < _listItemGroupList.Count; ++i)
            {
                _listItemGroupList[i]._iIndex = i;
                if (0 == i)
                {
                    _listItemGroupList[0]._bSelect = true;
                    ItemGroupListSelect(_listItemGroupList[0]);
                }
                else
                {
                    _listItemGroupList[i]._bSelect = false;
                }
            }
        }
        else
        {
            bool bSelectCheck = false;
            for (int i = 0; i < _listItemGroupList.Count; ++i)
            {
                _listItemGroupList[i]._iIndex = i;
                // Otherwise the earlier choice is found again by comparing the iItemID of each
                // group's first inventory row. Only the first match is selected, and if nothing
                // matches, the selection is cleared.
                if (false == bSelectCheck && _stItemGroupListSelect._listInven[0].iItemID == _listItemGroupList[i]._listInven[0].iItemID)
                {
                    bSelectCheck = true;
                    _listItemGroupList[i]._bSelect = true;
                    ItemGroupListSelect(_listItemGroupList[i]);
                }
                else
                {
                    _listItemGroupList[i]._bSelect = false;
                }
            }
            if (false == bSelectCheck)
            {
                ItemGroupListSelect(null);
            }
        }

        _adapter.SetData(_listItemGroupList);
        _adapter.notifyDataSetChanged(true);


        // The use button is touchable and fully white only when at least one group exists.
        // Otherwise it is greyed to half brightness, and game text 6008, if present, is shown in
        // the empty-list label.
        if (0 < _listItemGroupList.Count)
        {
            _btnCardMenuFusionItemUse.SetCollide(true);
            _btnCardMenuFusionItemUse.sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            _btnCardMenuFusionItemUse.SetCollide(false);
            _btnCardMenuFusionItemUse.sprite.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            if (StringData.dicGameText.ContainsKey(6008) == true)
            {
                AMiscGame.SetGameText(_dfontItemNone, 6008);
            }
        }
        _btnCardMenuFusionItemUse.sprite.Commit();
    }

    /// <summary>
    /// 아이템 선택 
    /// </summary>
    /// <param name="stItemGroupList"></param>
    public void ItemGroupListSelect(Defines.STItemGroupList stItemGroupList)
    {
        // A non-null group becomes the selection, and its web image is set on InTrade's rate icon;
        // InTrade._this must exist.
        if (null != stItemGroupList)
        {
            _stItemGroupListSelect = stItemGroupList;

            AMisc.SetImageByWeb(InTrade._this._sprTradeRateItemIcon.gameObject, string.Format("item{0}", stItemGroupList._iResImageID), "item");
            AMisc.SetClip(InTrade._this._sprTradeRateItemIcon, new Vector2(156, 203), new Vector2(100, 75), new Vector2(0.0f, 0.25f));

        }
        else
        {
            // Clearing deselects every group and refreshes the list only if something was selected
            // before. It then shows the transparent texture on the icon, with the same clip as the
            // selected case.
            if (_stItemGroupListSelect != null)
            {
                for (int i = 0; i < _listItemGroupList.Count; ++i)
                {
                    _listItemGroupList[i]._bSelect = false;
                }
                _adapter.SetData(_listItemGroupList);
                _adapter.notifyDataSetChanged(true);
            }

            _stItemGroupListSelect = null;
            AMisc.SetImage(InTrade._this._sprTradeRateItemIcon, AMiscGame._texTrans, false);
            AMisc.SetClip(InTrade._this._sprTradeRateItemIcon, new Vector2(156, 203), new Vector2(100, 75), new Vector2(0.0f, 0.25f));
        }
    }

    #endregion
}
