/*
 * Builds the selectable list of items for the card fusion popup and reports the chosen item back
 * to the CardMenuFusion screen. Init creates a fresh group list, attaches the nested adapter to
 * the list view and rebuilds groups from the shared inventory and item tables. Inventory rows are
 * bucketed by iParam2Value and merged into one entry per bucket that carries catalog text, image,
 * total count and bonus value. ItemGroupListSelect stores the chosen entry and writes its icon and
 * "+N%" text onto widgets owned by CardMenuFusion._this, so that screen must already exist. Awake
 * must run before either list builder, because it creates the adapter they attach.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class CardMenuFusionItem : PopupScene
{

	/// <summary>
	/// Entries shown in the list. After SetData the adapter holds this same list reference, so flag
	/// changes made here are what the cells read on their next refresh.
	/// </summary>
	private List<Defines.STItemGroupList>		_listItemGroupList;
	private EfficedentAdapter					_adapter;
	public T3ListViewShuttleVertical			_listView;

	/// <summary>
	/// Currently chosen entry, or null when none is chosen. SetItemGroupList uses it to restore the
	/// selection after a rebuild by comparing the first inventory item ID of each entry.
	/// </summary>
	public Defines.STItemGroupList				_stItemGroupListSelect;
	public T3BaseButton							_btnCardMenuFusionItemUse;
	/// <summary>
	/// Set by ItemListCount: true when any type 25 inventory row has a positive count, false when
	/// there are no type 25 rows at all.
	/// </summary>
	public bool									_bNotitem = false;
	
// context data.
	public int									_TransitemCount = 0;

	/// <summary>
	/// Static handle to the most recent instance; each Awake overwrites it.
	/// </summary>
	public static CardMenuFusionItem		_this = null;

	public override void Awake ()
	{
		base.Awake ();

		_this = this;

		// Created here so it exists before Init or SetTranscendenceItemGroupList hands it to the
		// list view.
		_adapter = new EfficedentAdapter();
	}

	public override void OnTouchUp (T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 5915 :		// 강화 확률 증가 아이템 사용 버튼
		{
			// SetCell stores the row's entry in the button's _obj, so a tapped row yields its own
			// entry here.
			Defines.STItemGroupList stItemGroupList = (Defines.STItemGroupList)button._obj;

			if (stItemGroupList != null)
			{
				// Entries are matched by _iIndex, which equals their position after the rebuild
				// sort. For example, tapping the entry with index 2 in a three-entry list leaves
				// the flags false, false, true and calls ItemGroupListSelect only for that entry.
				for (int i = 0; i < _listItemGroupList.Count; i++)
				{
					if (_listItemGroupList[i]._iIndex == stItemGroupList._iIndex)
					{
						_listItemGroupList[i]._bSelect = true;
						ItemGroupListSelect(_listItemGroupList[i]);
					}
					else
					{
						_listItemGroupList[i]._bSelect = false;
					}
				}

				// Redraws the visible cells so the Select highlight follows the new flags.
				_adapter.SetData(_listItemGroupList);
				_adapter.notifyDataSetChanged(false);
			}
			break;
		}
		}	// end switch (button.iTag)
	}

	/// <summary>
	/// 보유중인 강화 확률 증가 아이템 정보 불러오기
	/// </summary>
	public void Init ()
	{
		// The list is recreated on every call and must exist before SetItemGroupList runs, because
		// that method starts by clearing it.
		_listItemGroupList = new List<Defines.STItemGroupList>();
		_listView.SetAdapter(_adapter);

		SetItemGroupList();
		ItemListCount();
	}


	public void ItemListCount()
	{
		Dictionary<int, List<Defines.STInven>> dicInven = new Dictionary<int, List<Defines.STInven>>();
		// Only type 25 rows are considered here, with no card-grade filter. This differs from
		// SetItemGroupList, which also filters on iParam3Value.
		List<Defines.STInven> list = SharedData.listInven.Where(row => 25 == row.sItemType).ToList();
		for (int i = 0;i<list.Count;i++)
		{
			if ( 0 < list[i].sItemCount )
			{
				_bNotitem = true;
			}
		}
		if ( 0 == list.Count )
		{
			_bNotitem = false;
		}
	}

	/// <summary>
	/// 보유중인 강화 확률 증가 아이템 정보 불러오기
	/// </summary>
	public void SetItemGroupList ()
	{
		_listItemGroupList.Clear();
		Dictionary<int, List<Defines.STInven>> dicInven = new Dictionary<int, List<Defines.STInven>>();
		List<Defines.STInven> list = new List<Defines.STInven>();

		Defines.STPlayer player = CardMenuFusion._this.GetSTPlayer();
		// An all-star player (CardMenuFusion's current card) sees rows with iParam3Value 1. Any
		// other grade, and also a null player, sees rows with iParam3Value 0.
		if(player != null && player.ePlayerCardGrade == Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER)
		{
			list = SharedData.listInven.Where(row => row.sItemType == 25 && row.iParam3Value == 1).ToList();
		}
		else
		{
			list = SharedData.listInven.Where(row => row.sItemType == 25 && row.iParam3Value == 0).ToList();
		}

		
		list.Sort(delegate(Defines.STInven a, Defines.STInven b)
		{
			return a.sItemType.CompareTo(b.sItemType);
		});

		// Buckets rows by iParam2Value. For example, rows with param2 values 3, 3 and 5 give two
		// buckets: 3 holds two rows and 5 holds one.
		for (int i = 0; i < list.Count; i++)
		{
			if (!dicInven.ContainsKey(list[i].iParam2Value))
			{
				dicInven[list[i].iParam2Value] = new List<Defines.STInven>();
			}

			dicInven[list[i].iParam2Value].Add(list[i]);
		}

		foreach (KeyValuePair<int, List<Defines.STInven>> dic in dicInven)
		{
			Defines.STItemGroupList stItemGroupList = _listItemGroupList.Find(element => element._iParam2Value == dic.Key);

			if (stItemGroupList == null)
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

			for (int i = 0; i < dic.Value.Count; i++)
			{
				// An inventory row whose item ID has no catalog entry is skipped entirely. It is
				// neither listed nor counted.
				Defines.STItems stItem = SharedData.listItems.Find(element => element._iItemID == dic.Value[i].iItemID);
				if (stItem != null)
				{
					// _iResImageID of 0 marks an entry whose display data is not yet filled. The
					// data comes from the lowest-ID catalog item sharing this item's type and
					// param2. If that item's image ID is itself 0, the lookup repeats for the next
					// row.
					if (stItemGroupList._iResImageID == 0)
					{
						List<Defines.STItems> list_STItems = SharedData.listItems.Where(row => row._iItemType == stItem._iItemType && row._iItemParam2 == stItem._iItemParam2).ToList();
						if (0 < list_STItems.Count)
						{
							list_STItems.Sort(delegate(Defines.STItems a, Defines.STItems b)
							{
								return a._iItemID.CompareTo(b._iItemID);
							});
							stItemGroupList._strItemName = list_STItems[0]._strItemName;
							stItemGroupList._strDescription = list_STItems[0]._strItemDescription;
							stItemGroupList._iResImageID = list_STItems[0]._iResImageID;
							stItemGroupList._iItemType = list_STItems[0]._iItemType;
							stItemGroupList._iParam1Value = list_STItems[0]._iItemParam1;
							stItemGroupList._iParam3Value = list_STItems[0]._iItemParam3;
						}
					}

					stItemGroupList._listInven.Add(dic.Value[i]);
					// Counts add up across stacks. For example, stacks of 2 and 3 show as "x5" in
					// the cell.
					stItemGroupList._iItemCount += dic.Value[i].sItemCount;
				}
			}
		}

		// Sorts entries by descending _iParam1Value, the bonus shown as "+N%". For example, 10,
		// 30, 20 becomes 30, 20, 10.
		_listItemGroupList.Sort(delegate(Defines.STItemGroupList a, Defines.STItemGroupList b)
		{
			return b._iParam1Value.CompareTo(a._iParam1Value);
		});


		// With no earlier selection, the first entry after the sort (highest bonus) is selected.
		// _iIndex is renumbered to match positions either way.
		if (_stItemGroupListSelect == null)
		{
			for (int i = 0; i < _listItemGroupList.Count; i++)
			{
				_listItemGroupList[i]._iIndex = i;
				if (i == 0)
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
			// Restores the earlier choice by first inventory item ID, and the bSelect guard keeps
			// it to one match. If nothing matches, no entry is flagged and _stItemGroupListSelect
			// keeps its old reference.
			bool bSelect = false;
			for (int i = 0; i < _listItemGroupList.Count; i++)
			{
				_listItemGroupList[i]._iIndex = i;
				if (!bSelect && _stItemGroupListSelect._listInven[0].iItemID == _listItemGroupList[i]._listInven[0].iItemID)
				{
					bSelect = true;
					_listItemGroupList[i]._bSelect = true;
					ItemGroupListSelect(_listItemGroupList[i]);
				}
				else
				{
					_listItemGroupList[i]._bSelect = false;
				}
			}
		}
	
		
		_adapter.SetData(_listItemGroupList);
		_adapter.notifyDataSetChanged(true);

		// The use button is touchable and full brightness only when at least one entry exists.
		// Otherwise it is disabled, drawn at half brightness, and game text 658 goes into
		// CardMenuFusion's "none" label if the text table has that key.
		if (0 < _listItemGroupList.Count)
		{
			_btnCardMenuFusionItemUse.SetCollide(true);
			_btnCardMenuFusionItemUse.sprite.color = new Color(1f, 1f, 1f, 1f);
		}
		else
		{
			_btnCardMenuFusionItemUse.SetCollide(false);
			_btnCardMenuFusionItemUse.sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);

			if (StringData.dicGameText.ContainsKey(658))
			{
				AMiscGame.SetGameText(CardMenuFusion._this._dfontFusionItemNone, 658);
			}
		}

		// Pushes the color change to the button sprite.
		_btnCardMenuFusionItemUse.sprite.Commit();
	}

	/// <summary>
	/// 트랜센던스 카드 소재 보여주는 기능
	/// </summary>
	public void SetTranscendenceItemGroupList ()
	{
		// Transcendence mode uses type 20 items with no card-grade filter and no sort by bonus.
		// _bSelect is left untouched.
		_listItemGroupList = new List<Defines.STItemGroupList>();
		// This builder stands alone: it creates its own list and attaches the adapter, so Init is
		// not required before it.
		_listView.SetAdapter(_adapter);
		_listItemGroupList.Clear();

		Dictionary<int, List<Defines.STInven>> dicInven = new Dictionary<int, List<Defines.STInven>>();
		List<Defines.STInven> list = SharedData.listInven.Where(row => 20 == row.sItemType).ToList();
	
		list.Sort(delegate(Defines.STInven a, Defines.STInven b)
		{
			return a.sItemType.CompareTo(b.sItemType);
		});

		for (int i = 0; i < list.Count; i++)
		{
			if (!dicInven.ContainsKey(list[i].iParam2Value))
			{
				dicInven[list[i].iParam2Value] = new List<Defines.STInven>();
			}

			dicInven[list[i].iParam2Value].Add(list[i]);
		}

		foreach (KeyValuePair<int, List<Defines.STInven>> dic in dicInven)
		{
			Defines.STItemGroupList stItemGroupList = _listItemGroupList.Find(element => element._iParam2Value == dic.Key);

			if (stItemGroupList == null)
			{
				stItemGroupList = new Defines.STItemGroupList();
				stItemGroupList._iParam2Value = dic.Key;
				stItemGroupList._listInven = new List<Defines.STInven>();
				stItemGroupList._iItemCount = 0;
				stItemGroupList._strDescription = string.Empty;
				stItemGroupList._strItemName = string.Empty;
				stItemGroupList._iResImageID = 0;
				stItemGroupList._iItemType = 0;
				// _iIndex is set at creation in dictionary enumeration order, because this builder
				// does not sort entries afterwards.
				stItemGroupList._iIndex = _listItemGroupList.Count;
				_listItemGroupList.Add(stItemGroupList);
			}

			for (int i = 0; i < dic.Value.Count; i++)
			{
				Defines.STItems stItem = SharedData.listItems.Find(element => element._iItemID == dic.Value[i].iItemID);
				if (stItem != null)
				{
					if (stItemGroupList._iResImageID == 0)
					{
						List<Defines.STItems> list_STItems = SharedData.listItems.Where(row => row._iItemType == stItem._iItemType && row._iItemParam2 == stItem._iItemParam2).ToList();
						if (0 < list_STItems.Count)
						{
							list_STItems.Sort(delegate(Defines.STItems a, Defines.STItems b)
							{
								return a._iItemID.CompareTo(b._iItemID);
							});
							stItemGroupList._strItemName = list_STItems[0]._strItemName;
							stItemGroupList._strDescription = list_STItems[0]._strItemDescription;
							stItemGroupList._iResImageID = list_STItems[0]._iResImageID;
							stItemGroupList._iItemType = list_STItems[0]._iItemType;
							stItemGroupList._iParam1Value = list_STItems[0]._iItemParam1;
						}
					}

					stItemGroupList._listInven.Add(dic.Value[i]);
					stItemGroupList._iItemCount += dic.Value[i].sItemCount;
					// Overwritten for every counted row. After the loops it holds the total of the
					// last entry built.
					_TransitemCount = stItemGroupList._iItemCount;
				}
			}
			// Assigned for each bucket in turn, so it ends on the last entry. With no type 20
			// rows, neither this field nor _TransitemCount changes.
			_stItemGroupListSelect = stItemGroupList;
		}

		
		// The transcendence icon is shown whether or not any entries were found.
		CardMenuFusion._this._sprTransItemIcon.gameObject.SetActive(true);
		_adapter.SetData(_listItemGroupList);
		_adapter.notifyDataSetChanged(true);

		if (0 < _listItemGroupList.Count)
		{
			_btnCardMenuFusionItemUse.SetCollide(true);
			_btnCardMenuFusionItemUse.sprite.color = new Color(1f, 1f, 1f, 1f);
		}
		else
		{
			_btnCardMenuFusionItemUse.SetCollide(false);
			_btnCardMenuFusionItemUse.sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);

			if (StringData.dicGameText.ContainsKey(658))
			{
				AMiscGame.SetGameText(CardMenuFusion._this._dfontFusionItemNone, 658);
			}
		}

		_btnCardMenuFusionItemUse.sprite.Commit();
	}

	/// <summary>
	/// 선택한 확률 증가 아이템 적용
	/// </summary>
	/// <param name="stItemGroupList">St item group list.</param>
	public void ItemGroupListSelect (Defines.STItemGroupList stItemGroupList)
	{
		// For a non-null entry, loads web image "item" plus its _iResImageID and shows its bonus.
		// For example, _iParam1Value 15 displays "+15%".
		if (stItemGroupList != null)
		{
			_stItemGroupListSelect = stItemGroupList;

			AMisc.SetImageByWeb(CardMenuFusion._this._sprFusionRateItemIcon.gameObject, string.Format("item{0}", stItemGroupList._iResImageID), "item");
			AMisc.SetClip(CardMenuFusion._this._sprFusionRateItemIcon, new Vector2(155f, 203f), new Vector2(100f, 75f), new Vector2(0f, 0.25f));
			AMisc.SetTextDynamic(CardMenuFusion._this._dfontFusionRateItem, string.Format("+{0}%", stItemGroupList._iParam1Value));
		}
		else
		{
			// Passing null clears the choice. If something was selected, all flags are cleared and
			// the cells redrawn. The icon is then set to the transparent texture and the text to
			// "+0%".
			if (_stItemGroupListSelect != null)
			{
				for (int i = 0; i < _listItemGroupList.Count; i++)
				{
					_listItemGroupList[i]._bSelect = false;
				}

				_adapter.SetData(_listItemGroupList);
				_adapter.notifyDataSetChanged(true);
			}
			_stItemGroupListSelect = null;
			AMisc.SetImage(CardMenuFusion._this._sprFusionRateItemIcon, AMiscGame._texTrans, false);
			AMisc.SetClip(CardMenuFusion._this._sprFusionRateItemIcon, new Vector2(155f, 203f), new Vector2(100f, 75f), new Vector2(0f, 0.25f));
			AMisc.SetTextDynamic(CardMenuFusion._this._dfontFusionRateItem, "+0%");
		}
	}

	/// <summary>
	/// Efficedent adapter.
	/// </summary>
	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		/// <summary>
		/// After SetData this is the owner's list, not a copy, so OnDestroy's Clear also empties
		/// CardMenuFusionItem's list.
		/// </summary>
		private List<Defines.STItemGroupList> _listData = new List<Defines.STItemGroupList>();

		public EfficedentAdapter()
		{
		}
		
		public void OnDestroy()
		{
			_listData.Clear();
		}
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="listData">List data.</param>
		public void SetData(List<Defines.STItemGroupList> listData)
		{
			_listData = listData;
		}
		
		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <returns>The data.</returns>
		public List<Defines.STItemGroupList> GetData()
		{
			return _listData;
		}
		
		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <returns>The count.</returns>
		public override int getCount()
		{
			return _listData.Count;
		}
		
		/// <summary>
		/// Gets the shuttle count.
		/// </summary>
		/// <returns>The shuttle count.</returns>
		public override int getShuttleCount()
		{
			return 7;
		}
		
		/// <summary>
		/// Gets the shuttle seek jump.
		/// </summary>
		/// <returns>The shuttle seek jump.</returns>
		public override int getShuttleSeekJump()
		{
			return 1;
		}
		
		/// <summary>
		/// Gets the width of the shuttle.
		/// </summary>
		/// <returns>The shuttle width.</returns>
		public override int getShuttleWidth()
		{
			return 200;
		}
		
		/// <summary>
		/// Complete this instance.
		/// </summary>
		public override void Complete()
		{
		}
		
		/// <summary>
		/// Gets the shuttle view.
		/// </summary>
		/// <returns>The shuttle view.</returns>
		/// <param name="goProto">Go proto.</param>
		/// <param name="iShuttleIdx">I shuttle index.</param>
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// The prefab is loaded once into the caller's goProto through ref, and later calls
			// reuse it. Each call returns a new copy named "PowerUpItemList" plus the index, and
			// SetCell uses that name as a path prefix in GameObject.Find.
			if (null == goProto)
			{
				goProto = Resources.Load("prefab/Card/PowerUpItemList") as GameObject;
			}
			
			GameObject goReturn = Instantiate(goProto) as GameObject;
			goReturn.name = "PowerUpItemList" + iShuttleIdx;
			return goReturn;
		}
		
		/// <summary>
		/// Gets the shuttle in.
		/// </summary>
		/// <returns>The shuttle in.</returns>
		/// <param name="spriteParent">Sprite parent.</param>
		/// <param name="iShuttleIdx">I shuttle index.</param>
		/// <param name="iPosition">I position.</param>
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// iPosition indexes _listData directly and must be below getCount.
			SetCell(spriteParent, _listData[iPosition]);
			yield return null;
		}
		
		/// <summary>
		/// Gets the shuttle out.
		/// </summary>
		/// <returns>The shuttle out.</returns>
		/// <param name="spriteParent">Sprite parent.</param>
		/// <param name="iShuttleIdx">I shuttle index.</param>
		/// <param name="iPosition">I position.</param>
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}
		
		/// <summary>
		/// Sets the cell.
		/// </summary>
		/// <param name="spriteCell">Sprite cell.</param>
		/// <param name="stData">St data.</param>
		private void SetCell(exSpriteBase spriteCell, Defines.STItemGroupList stData)
		{
			T3BaseButton tmpBaseButton = spriteCell.GetComponent<T3BaseButton> ();
			if (null != tmpBaseButton)
			{
				// Stores the entry on the row's button so OnTouchUp can recover it when tag 5915
				// is touched.
				tmpBaseButton._obj = stData;
			}

			if (stData != null)
			{
				// Child widgets are located by name path, for example "PowerUpItemList3/ItemIcon".
				// The recorded name ties the entry to the cell that last displayed it.
				stData._strGameObjectName = spriteCell.name;

				AMisc.SetImageByWeb(GameObject.Find(stData._strGameObjectName + "/ItemIcon"), string.Format("item{0}", stData._iResImageID), "item");
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemCount", string.Format("x{0}",stData._iItemCount));
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemName", stData._strItemName);
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontDescription", stData._strDescription);

				// The highlight image is drawn only for the entry whose _bSelect is set. Other
				// rows get the transparent texture.
				if (stData._bSelect)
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
				// A null entry blanks every child widget so a reused cell shows no stale data.
				AMisc.SetImage(spriteCell.name + "/ItemIcon", AMiscGame._texTrans, false);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontItemCount", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontItemName", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontDescription", string.Empty);
				AMisc.SetImage(spriteCell.name + "/Select", AMiscGame._texTrans, false);
			}
		}

		/// <summary>
		/// Sets the cell null.
		/// </summary>
		/// <param name="spriteCell">Sprite cell.</param>
		private void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}
}
