/*
 * Shows a two-page item popup in the squad menu. Page 1 lists inventory items grouped by their
 * param2 value in a shuttle list view, and page 2 shows one chosen group with its icon, count and
 * three use buttons. MoveIn activates the popup, runs the one-time Init and saves the menu's
 * current back action, then after a short timer builds the groups and opens page 1. Touching a
 * cell with tag 7111 stores that cell's group and opens page 2. Back actions go from page 2 to
 * page 1, and from page 1 out through the saved back action.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class SquadMenuItem : PopupScene
{
	public GameObject _goActive;
	public GameObject _goSquadMenuItem;
	public GameObject _goSquadMenuItemBGr;
	public GameObject _goSquadMenuItemBGr2;
	/// <summary>
	/// SetItemGroupList rebuilds this list, and the adapter is given this same list object, so
	/// clearing it here also clears the adapter's data until notifyDataSetChanged runs.
	/// </summary>
	private List<Defines.STItemGroupList> _listItemGroupList = new List<Defines.STItemGroupList>();
	/// <summary>
	/// The page now shown: 0 is none, 1 is the list and 2 is the selected item. It starts at 0, so
	/// the first SetPage call has nothing to slide out.
	/// </summary>
	private int _iPage;

	private EfficedentAdapter _adapter = new EfficedentAdapter();
	public T3ListViewShuttleVertical _listView;

	public exSprite _sprTitle;
	public exSprite _sprItemNone;
	public exSprite _sprItemIcon;
	public T3DynamicFont _dfontItemCount;
	
	public List<T3BaseButton> _btnUseItem; 

	/// <summary>
	/// SetPage reads the chosen group, taken from the touched cell's button object, for page 2, and
	/// Response refreshes it.
	/// </summary>
	public Defines.STItemGroupList _stItemGroupListSelect;

	/// <summary>
	/// The back action that was active when the popup opened; BackActionPage1 calls it to leave the
	/// popup.
	/// </summary>
	SMainMenu.BackAction _backactionPrev;

	public T3DynamicFont _dfontUseItemTitle;
	public List<T3DynamicFont> _listUseItemFont;

	/// <summary>
	/// Keeps Init from setting texts and the adapter more than once, even when MoveIn runs many
	/// times.
	/// </summary>
	private bool _bInit;
	

	private void Init()
	{
		if (_bInit)
		{
			return;
		}
		_bInit = true;

		AMiscGame.SetGameText(_dfontUseItemTitle, 409);
		for (int i = 0; i < _listUseItemFont.Count; i ++)
		{
			// The fonts get consecutive text ids, so the third font (i = 2) gets 487.
			AMiscGame.SetGameText(_listUseItemFont[i], 485 + i);
		}
		_listView.SetAdapter(_adapter);
	}

	public void MoveIn()
	{
		_goActive.SetActive(true);

		Init();

		// This is read before SetPage puts this popup's own handlers in place, so the earlier
		// handler can still be called later.
		_backactionPrev = SMainMenu._this.GetBackAction();

		// The tween serves only as a 0.2 s timer, and MoveInTweenEnd runs when it ends.
		iTween.UpdateTime(gameObject, iTween.Hash(
			"time", 0.2f, 
			"oncompletetarget", gameObject, 
			"oncomplete", "MoveInTweenEnd"));
	}

	void MoveInTweenEnd()
	{
		// Snaps the panel and both backgrounds to their shown positions; MoveOutTweenEnd moves
		// them back to the hidden ones.
		_goSquadMenuItem.transform.localPosition = new Vector3(-390f, _goSquadMenuItem.transform.localPosition.y, _goSquadMenuItem.transform.localPosition.z);
		_goSquadMenuItemBGr.transform.localPosition = new Vector3(774, _goSquadMenuItemBGr.transform.localPosition.y, _goSquadMenuItemBGr.transform.localPosition.z);
		_goSquadMenuItemBGr2.transform.localPosition = new Vector3(710, _goSquadMenuItemBGr2.transform.localPosition.y, _goSquadMenuItemBGr2.transform.localPosition.z);

		// The groups are built before SetPage(1), so the list view has data when it slides in.
		SetItemGroupList();
		SetPage(1);
	}

	public void MoveOut()
	{
		// A 0.6 s timer, after which MoveOutTweenEnd moves the panels away. MoveOut changes
		// neither _iPage nor the back action.
		iTween.UpdateTime(gameObject, iTween.Hash(
			"time", 0.6f, 
			"oncompletetarget", gameObject, 
			"oncomplete", "MoveOutTweenEnd"));
	}

	void MoveOutTweenEnd()
	{
		_goSquadMenuItemBGr.transform.localPosition = new Vector3(0, _goSquadMenuItemBGr.transform.localPosition.y, _goSquadMenuItemBGr.transform.localPosition.z);
		_goSquadMenuItemBGr2.transform.localPosition = new Vector3(0, _goSquadMenuItemBGr2.transform.localPosition.y, _goSquadMenuItemBGr2.transform.localPosition.z);
		_goSquadMenuItem.transform.localPosition = new Vector3(-800, _goSquadMenuItem.transform.localPosition.y, _goSquadMenuItem.transform.localPosition.z);
	}

	public void Response()
	{
		// This rebuild makes new group objects, so the selected group is matched again by its
		// param2 value to read the current count.
		SetItemGroupList();
		// The count text is updated only when a group was selected. If that group is gone from the
		// rebuilt list, the old selection is kept and the text shows x0.
		if (_stItemGroupListSelect != null)
		{
			int iParam2Value = _stItemGroupListSelect._iParam2Value;
			Defines.STItemGroupList stItemGroupListNew = _listItemGroupList.Find(element => element._iParam2Value == iParam2Value);
			int iItemCount = 0;
			if (stItemGroupListNew != null)
			{
				_stItemGroupListSelect = stItemGroupListNew;
				iItemCount = stItemGroupListNew._iItemCount;
			}
			AMisc.SetTextDynamic(_dfontItemCount, string.Format("x{0}", iItemCount));
		}
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int iTag = button.iTag;
		// Only tag 7111 is handled, and other buttons are ignored.
		switch (iTag)
		{
		case 7111:
			{
				// SetCell stores each cell's group in button._obj. A null object leaves the page
				// unchanged.
				_stItemGroupListSelect = (Defines.STItemGroupList)button._obj;
				if (_stItemGroupListSelect != null)
				{
					SetPage(2);
				}
			}
			break;
		}
	}

	void SetPage(int iPage)
	{
		// First slides out what the current page shows, then records the new page and slides its
		// parts in. SetPage(0) runs only the slide-out, which is how page 1 is closed.
		switch (_iPage)
		{
		case 1:
			iTween.MoveTo(_listView.gameObject, iTween.Hash("x", -300.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.3f));
			break;

		case 2:
			{
				// Delays grow by 0.1 s, so the icon leaves at 0.1 and the buttons at 0.2, 0.3 and
				// 0.4, one after another.
				float startDelay = 0.1f;

				iTween.MoveTo(_sprItemIcon.gameObject, iTween.Hash("x", -300.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", startDelay, "time", 0.3f));	
				startDelay += 0.1f;

				// The first three entries of _btnUseItem are moved, so the list must hold at least
				// three buttons.
				for (int i = 0; i < 3; i ++)
				{
					iTween.MoveTo(_btnUseItem[i].gameObject, iTween.Hash("x", -300.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", startDelay, "time", 0.4f));
					startDelay += 0.1f;
				}
			}
			break;
		}

		_iPage = iPage;
		switch (_iPage)
		{
		case 1:
			iTween.MoveTo(_sprTitle.gameObject, iTween.Hash("x", 3f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.2f, "time", 0.3f));
			iTween.MoveTo(_listView.gameObject, iTween.Hash("x", 2f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.3f, "time", 0.3f));
			
			// Each page puts its own back handler on the main menu.
			SMainMenu._this.SetBackAction(BackActionPage1);
			break;

		case 2:
			{
				// The icon is requested by name from the resource id, so a resource id of 12
				// requests "item12".
				AMisc.SetImageByWeb(_sprItemIcon.gameObject, string.Format("item{0}", _stItemGroupListSelect._iResImageID), "item");
				AMisc.SetTextDynamic(_dfontItemCount, string.Format("x{0}", _stItemGroupListSelect._iItemCount));

				// Page 2 slides in from 0.2 s, with the icon at 0.2 and the buttons at 0.3, 0.4
				// and 0.5.
				float startDelay = 0.2f;
				iTween.MoveTo(_sprItemIcon.gameObject, iTween.Hash("x", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", startDelay, "time", 0.3f));
				startDelay += 0.1f;
				
				for (int i = 0; i < 3; i ++)
				{
					iTween.MoveTo(_btnUseItem[i].gameObject, iTween.Hash("x", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", startDelay, "time", 0.4f));
					startDelay += 0.1f;
				}

				SMainMenu._this.SetBackAction(BackActionPage2);
			}
			break;
		}
	}

	bool BackActionPage1()
	{
		// Hides page 1 before handing control back to the action saved in MoveIn.
		SetPage(0);

		_backactionPrev();

		return true;
	}

	bool BackActionPage2()
	{
		// Rebuilds the groups first, so counts that changed while page 2 was shown appear in the
		// list again.
		SetItemGroupList();
		SetPage(1);

		return false;
	}


	void SetItemGroupList()
	{
		// Builds one group for each distinct iParam2Value among inventory rows whose sItemType is
		// 21, 22, 24, 27 or 28: above 20 and below 30, but not 23, 25, 26 or 29.
		_listItemGroupList.Clear();

		Dictionary<int, List<Defines.STInven>> dicInven = new Dictionary<int, List<Defines.STInven>>();

		List<Defines.STInven> listInven = SharedData.listInven.Where(row => 20 < row.sItemType && row.sItemType < 30 && row.sItemType != 23 && row.sItemType != 25 && row.sItemType != 26 && 29 != row.sItemType).ToList();
		// Sorting by item type means each param2 bucket holds its rows in rising type order.
		listInven.Sort(delegate(Defines.STInven a, Defines.STInven b) 
		{
			return a.sItemType.CompareTo(b.sItemType);
		} );
		for (int i = 0; i < listInven.Count; i ++)
		{
			if (dicInven.ContainsKey(listInven[i].iParam2Value) == false)
			{
				dicInven[listInven[i].iParam2Value] = new List<Defines.STInven>();
			}
			dicInven[listInven[i].iParam2Value].Add(listInven[i]);
		}

		foreach (KeyValuePair<int, List<Defines.STInven>> dic in dicInven)
		{
			Defines.STItemGroupList stItemGroupList = _listItemGroupList.Find( delegate(Defines.STItemGroupList element) 
			{
				return element._iParam2Value == dic.Key;	
			} );
			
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
			
			
			for (int i = 0; i < dic.Value.Count; i ++)
			{
				// A row whose item id is not in SharedData.listItems is skipped, adding nothing to
				// the count or to _listInven.
				Defines.STItems item = SharedData.listItems.Find( delegate(Defines.STItems element) 
				{
					return element._iItemID == dic.Value[i].iItemID;
				} );
				
				if (item != null)
				{
					// While the group has no image id, its name, image, type and param1 come from
					// the lowest-id item sharing this item's type and param2. If ids 305 and 301
					// both match, item 301 is used.
					if (stItemGroupList._iResImageID == 0)
					{
						List<Defines.STItems> listItems2 = SharedData.listItems.Where(row => row._iItemType == item._iItemType && row._iItemParam2 == item._iItemParam2).ToList();
						if (0 < listItems2.Count)
						{
							listItems2.Sort(delegate(Defines.STItems a, Defines.STItems b) 
							{
								return a._iItemID.CompareTo(b._iItemID);		
							} );
							
							stItemGroupList._strItemName = listItems2[0]._strItemName;
							stItemGroupList._strDescription = listItems2[0]._strItemName;
							stItemGroupList._iResImageID = listItems2[0]._iResImageID;
							stItemGroupList._iItemType = listItems2[0]._iItemType;
							stItemGroupList._iParam1Value = listItems2[0]._iItemParam1;
						}
					}
					
					stItemGroupList._listInven.Add(dic.Value[i]);
					// The count adds up sItemCount over the matched rows, so rows of 3 and 2 show
					// x5.
					stItemGroupList._iItemCount += dic.Value[i].sItemCount;
				}
			}
		}

		// Hands the same list object to the adapter and refreshes the view.
		_adapter.SetData(_listItemGroupList);
		_adapter.notifyDataSetChanged(true); 
	}

	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		private List<Defines.STItemGroupList> _listData = new List<Defines.STItemGroupList>();
		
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
			// Fixed layout values read by the base shuttle list: 8 shuttles, a seek jump of 1 and
			// a width of 200.
			return 8;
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
		
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// The prefab is loaded into the caller's ref slot only while that slot is null. Each
			// shuttle is a new instance named by its index, such as SquadItemList3.
			if (null == goProto)
			{
				goProto = (GameObject)Resources.Load(@"prefab/Squad/SquadItemList");		
			}
			
			GameObject goNew = Instantiate(goProto) as GameObject;
			goNew.name = "SquadItemList" + iShuttleIdx;
			
			return goNew;
		}
		
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{			
			// Binds the group at iPosition to the cell as it comes in, so iPosition must be below
			// getCount.
			SetCell(spriteParent, _listData[iPosition]);
			yield return null;
		}
		
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}

		private void SetCell(exSpriteBase spriteCell, Defines.STItemGroupList stData)
		{
			T3BaseButton _button = spriteCell.GetComponent<T3BaseButton>();
			if (null != _button)
			{
				_button._obj = stData;
			}
			
			if (stData != null)
			{
				// The cell's name is stored on the data and used as a path to its children, such
				// as "SquadItemList3/ItemIcon".
				stData._strGameObjectName = spriteCell.name;

				AMisc.SetImageByWeb(GameObject.Find(stData._strGameObjectName + "/ItemIcon"), string.Format("item{0}", stData._iResImageID), "item");
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemCount", string.Format("x{0}", stData._iItemCount));
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemName", stData._strItemName);
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontDescription", stData._strDescription);
			}
			else
			{
				// With no data, the icon and select images get the transparent texture and the
				// texts are emptied.
				AMisc.SetImage(spriteCell.name + "/ItemIcon",  AMiscGame._texTrans, false, new Vector3());
				AMisc.SetTextDynamic(spriteCell.name + "/dfontItemCount", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontItemName", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontDescription", string.Empty);
				
				AMisc.SetImage(spriteCell.name + "/Select",  AMiscGame._texTrans, false, new Vector3());
			}
		}
		
		private void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}
}
