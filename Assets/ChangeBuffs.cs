/*
 * Shows the team's buff items (inventory entries of item type 32) in a vertically scrolling list
 * and lets the player apply one. InitBuffItemList puts running buffs first and unused ones after.
 * It groups them into rows of up to five and hands the rows to EfficedentAdapter, which draws each
 * slot through the static _this.SetCell. Tapping an unused buff opens ChangeBuffsPopup, whose
 * confirm action either asks to replace the running buff of the same kind or goes straight to
 * Action2, which sends the use-item request. ResponseUseItemBuff updates SharedData.listInven,
 * rebuilds the list and opens the result popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System.Linq;

public class ChangeBuffs : GameScene
{
	/// <summary>
	/// The live scene instance. InstantiatePrefab refuses to create a second one while it is set,
	/// and adapter cells call back through it.
	/// </summary>
	public static ChangeBuffs _this = null;	

	/// <summary>
	/// Loaded from Resources on first use and kept for later instantiations.
	/// </summary>
	public static GameObject _goPrefab = null;	
	
	public T3DynamicFont _dfontTeamName;		// 팀명 TEXT

	public T3ListViewShuttleVertical _listView = null;				// Cell 을 위치시킬 FrameView 

	public EfficedentAdapter 		_adapter = null;			// T3BaseShuttleAdapter 를 상속받은 Adapter

	public GameObject _goBack = null;
	public T3DynamicFont _dfontItemNone;

	private enum E_REQUEST_TYPE
	{
		E_REQUEST_USEITEM = 1,
	};
	/// <summary>
	/// E_LIST marks an owned, unused buff that can be tapped. E_USE marks a running buff, shown
	/// with its remaining days.
	/// </summary>
	public enum E_BUFF_TYPE	{	E_LIST,	E_USE,	};
	/// <summary>
	/// Pairs an inventory entry with its item definition. _strGameObjectName is filled with the
	/// cell path when the buff is drawn.
	/// </summary>
	public class STBuff
	{
		public E_BUFF_TYPE	_eBuffType;

		public Defines.STItems 	_stItem;
		public Defines.STInven	_stInven;

		public string			_strGameObjectName;
		public STBuff( E_BUFF_TYPE eBuffType,Defines.STItems stItem, Defines.STInven stInven)	{
			_eBuffType = eBuffType;	_stItem = stItem;	_stInven = stInven;	_strGameObjectName = "";
		}
	}

	/// <summary>
	/// _stBuffUse is the buff picked for use. _stBuffUseFP and _stBuffUseDP hold the running buffs
	/// whose _iItemParam1 is 1 or 2; InitBuffItemList rebuilds them, and they decide whether using
	/// a buff replaces one.
	/// </summary>
	STBuff						_stBuffUse=null, _stBuffUseFP=null, _stBuffUseDP=null;
	SMainMenu.BackAction		_BackAction;
	ChangeBuffsPopup			_popup = null;
	Defines.STItems				_stItemPopup = null;
	/// <summary>
	/// Each inner list is one list-view row of one to five buffs.
	/// </summary>
	List<List<STBuff>>			_listBuffs = new List<List<STBuff>> ();

	/// <summary>
	/// Feeds the rows of _listData to the shuttle list view, which cycles a fixed set of cell
	/// objects while scrolling.
	/// </summary>
	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		private List<List<STBuff>>		_listData;

		public void OnDestroy()
		{
			_listData.Clear ();
		}

		public void SetData( List<List<STBuff>> listData ) 
		{ 
			_listData = listData;
		}
		public List<List<STBuff>> GetData() { return _listData; }

		public override void Complete()
		{
		}

		public override int getCount()
		{	
			// One entry per row, not per buff.
			return _listData.Count;
		}
		/// <summary>
		/// Four cell objects, each 300 wide, are reused across all rows.
		/// </summary>
		public override int getShuttleCount()	{	return 4;	}
		public override int getShuttleSeekJump() { return 1; }
		public override int getShuttleWidth() {	return 300;	}
		
		public override GameObject getShuttleView( ref GameObject goProto, int iShuttleIdx) 
		{ 
			// goProto is passed by reference, so the prefab is loaded on the first call and reused
			// on later calls.
			if (null == goProto)
				goProto = (GameObject)Resources.Load("prefab/ClubInfo/ChangeBuff");
				
			GameObject goInstantiate = Instantiate(goProto) as GameObject;
			goInstantiate.name = "cicb"+iShuttleIdx;
			return goInstantiate;
		}

		public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition) 		
		{
			SetCell( spriteParent, _listData[iPosition], iShuttleIdx);
			yield return null;
		}
		public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition) 		
		{
			SetCellNull( spriteParent );
			yield return null;
		}

		/// <summary>
		/// Fills the cell's Buff1 to Buff5 slots in order and passes null to every slot past the
		/// row's length, so a reused cell keeps no leftovers. For example, a row of 2 draws Buff1
		/// and Buff2 and blanks Buff3 to Buff5.
		/// </summary>
		private void SetCell(exSpriteBase spriteCell, List<STBuff> listData,int iShuttleIdx)
		{
			string strParent = spriteCell.name;		

			int iBuffIdx = 1;				
			for( int i = 0; i < listData.Count; i++)
				ChangeBuffs._this.SetCell (strParent+"/Buff"+(iBuffIdx++), listData[i]);
			for( ; iBuffIdx <= 5; iBuffIdx++)
				ChangeBuffs._this.SetCell (strParent+"/Buff"+(iBuffIdx), null);
		}

		private void SetCellNull(exSpriteBase spriteCell)
		{
		}
	};
	

	override public void Awake()
	{
		base.Awake();
		_this = this;
	}
	
	private static bool _bTween = true;
	
	/// <summary>
	/// Returns null while an instance exists. _bTween is reset to true here, so SetTween has to be
	/// called after this and before Start to skip the tween-in.
	/// </summary>
	public static ChangeBuffs InstantiatePrefab( GameObject goParent,params object[] aParam) 
	{
		if( _this != null)
			return null;
		
		if (null == _goPrefab)
			_goPrefab = (GameObject)Resources.Load("Prefab/ClubInfo/ChangeBuffs");

		ChangeBuffs clubInfo = (ChangeBuffs)SMainMenu._this.AddSubScene( goParent, _goPrefab, null);
		clubInfo.SetPreStartParams (aParam);
		
		_bTween = true;
		
		return clubInfo;
	}

	public void SetTween( bool bTween)
	{
		_bTween = bTween;
	}
	
	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		
		if( _bTween)
			TweenIn(gameObject.transform.parent.gameObject);
	}
	
	/// <summary>
	/// The list is first built here, once the scene's tween-in ends, and the progress indicator is
	/// then hidden.
	/// </summary>
	public override void OnTweenInComplete( bool bChild)
	{
		InitBuffItemList();

		AMisc.Progress( false, true);
	}
	
	override public void Start()
	{
		// The adapter comes first: base.Start runs PreStart, whose tween-in fills the list through it.
		_adapter = new EfficedentAdapter();
		_listView.SetAdapter(_adapter);

		base.Start();
		
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}

	override public void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag)
		{
		// Tag of a buff cell's button, whose _obj is the STBuff attached in SetCell. Only E_LIST
		// buffs react, because E_USE buttons have collision turned off.
		case 5912:
			STBuff stBuff = button._obj as STBuff;
			if( stBuff != null)
			{
				switch( stBuff._eBuffType)
				{
				case E_BUFF_TYPE.E_LIST:
					_stBuffUse = stBuff;
					// The item definition is looked up again in SharedData.listItems by ID. If
					// none matches, no popup opens.
					_stItemPopup = SharedData.listItems.Find(element => element._iItemID == _stBuffUse._stItem._iItemID );
					if (_stItemPopup != null)
					{
						_popup = ChangeBuffsPopup.InstantiatePrefab(gameObject,_stItemPopup,1);

						// If a running buff of the same kind (param 1 or 2) exists, confirming
						// goes through Action1 to ask about replacing it. Otherwise confirming
						// uses the buff directly through Action2.
						if( _stItemPopup._iItemParam1 == 1 && _stBuffUseFP != null) // "FP_ADD"
							_popup.SetAction(Action1);
						else
						if( _stItemPopup._iItemParam1 == 2 && _stBuffUseDP != null)// "DP_ADD"
							_popup.SetAction(Action1);
						else
							_popup.SetAction(Action2);
					}
					break;
				}
			}
		
			break;
		// The action is cleared first, so the popup closes without running it, because the popup
		// calls its action after its tween-out.
		case 5552:	// Btn Cancel	
			if( null != _popup)
			{
				_popup.SetAction(null);
				_popup.Back();	
			}
			break;
		// OK only closes the popup; the stored action runs when the closing tween finishes.
		case 5561:	// Btn OK
			if( null != _popup)
				_popup.Back();	
			break;
		}
	}
	/// <summary>
	/// Opens the type 2 (replace) popup for the same item, whose confirm then runs Action2.
	/// </summary>
	public void Action1()
	{
		_popup = ChangeBuffsPopup.InstantiatePrefab(gameObject,_stItemPopup,2);
		_popup.SetAction(Action2);// "BUFF_REPLACE_POPUP_TITLE"
	}
	public void Action2()
	{
		if( _stBuffUse != null)
		{
			// The 4-byte payload holds the inventory slot of the running buff to replace, or -1
			// when no buff of that kind is running. Request receives the used buff's slot together
			// with this payload.
			COut kOut = new COut(4);
			if( _stBuffUse._stItem._iItemParam1 == 1 && _stBuffUseFP != null)	kOut.AddInt(_stBuffUseFP._stInven.sInvenSlotID);
			else
			if( _stBuffUse._stItem._iItemParam1 == 2 && _stBuffUseDP != null)	kOut.AddInt(_stBuffUseDP._stInven.sInvenSlotID);
			else
				kOut.AddInt(-1);
			
			Request( (int)E_REQUEST_TYPE.E_REQUEST_USEITEM, _stBuffUse._stInven.sInvenSlotID, kOut.Length, kOut.ToArray());
		
			// Cleared so that a later call without a new pick sends nothing.
			_stBuffUse = null;
		}
		if( null != ChangeBuffsPopup._this)	ChangeBuffsPopup._this.Back();
		
		SMainMenu._this.ClearPopup();
	}

	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);
		
		// Without a connection the request is dropped before the progress indicator is shown.
		if( BaseScene._loginNet._socket.IsConnected() == false)
			return;
		
		AMisc.Progress( true, true);
		
		BaseScene._loginNet.SetScene( this);
		
		switch( _iRequestState)
		{
		case (int)E_REQUEST_TYPE.E_REQUEST_USEITEM:	// 아이템 사용
			// aParam is read in the order Action2 passes it: slot ID, payload length, payload
			// bytes.
			BaseScene._loginNet._kProxyCache.RequestUseItem(Defines.E_SERVICE.CACHE, (short)aParam[0], (int)aParam[1], (byte[])aParam[2]);
			break;
		}
		_iRequestState = 0;
	}

	/// <summary>
	/// Removes the inventory entry at sInvenSlotIDPrev and marks the entry at sInvenSlotIDNext as
	/// in use, with its new start and end times. It then rebuilds the list and opens the type 3
	/// result popup. A slot ID that matches no entry is skipped.
	/// </summary>
	public void ResponseUseItemBuff(short sInvenSlotIDPrev,short sInvenSlotIDNext, int iItemUseStartDate,int iItemUseEndDate)
	{
		Defines.STInven stInven = SharedData.listInven.Find(element => element.sInvenSlotID == sInvenSlotIDPrev );
		if (stInven != null)
			SharedData.listInven.Remove(stInven);

		stInven = SharedData.listInven.Find(element => element.sInvenSlotID == sInvenSlotIDNext );
		if (stInven != null)
		{
			stInven.byIsuse = 1;
			stInven.iItemUseStartDate 	= iItemUseStartDate;
			stInven.iItemUseEndDate 	= iItemUseEndDate;
		}

		InitBuffItemList();

		AMisc.Progress( false, true);
		
		_popup = ChangeBuffsPopup.InstantiatePrefab(gameObject,_stItemPopup,3);
	}
	/// <summary>
	/// Rebuilds _listBuffs from SharedData and refreshes the view. It runs after the tween-in and
	/// after each use response.
	/// </summary>
	public void InitBuffItemList()
	{
		AMisc.SetTextDynamic (_dfontTeamName, string.Format( StringData.GetStringFromGameText(T3Lua.GetString ("SCLUBINFO", 1)),SharedData.stTeamInfo.strTeamName));

		// 버프아이템
		List< Defines.STInven > listBuff = (from row in SharedData.listInven where 32 == row.sItemType select row).ToList();
		// Buffs with byIsuse 1 count as running only while their end time is after the server
		// time; expired ones appear in neither list.
		List< Defines.STInven > listUse = new List< Defines.STInven >();	{
			List< Defines.STInven > listTemp = (from row in listBuff where 1 == row.byIsuse select row).ToList();
			for( int i = 0; i < listTemp.Count; i++)
				if( 0 < listTemp[i].iItemUseEndDate - SharedData.iServerTimeSec)
					listUse.Add(listTemp[i]);
		}
		List< Defines.STInven > listList = new List< Defines.STInven >();	{
			List< Defines.STInven > listTemp = (from row in listBuff where 0 == row.byIsuse select row).ToList();
			for( int i = 0; i < listTemp.Count; i++)
				listList.Add( listTemp[i] );
		}

		// Reset so that a buff which has expired or been replaced no longer counts as running.
		_stBuffUseFP = null;	_stBuffUseDP = null;

		List< STBuff > listSTBuff = new List<STBuff>();
		for( int i = 0; i < listUse.Count; i++)
		{
			Defines.STItems stItem = SharedData.listItems.Find(element => element._iItemID == listUse[i].iItemID );
			if( stItem != null)
			{
				STBuff stBuff = new STBuff( E_BUFF_TYPE.E_USE, stItem, listUse[i]);
				listSTBuff.Add(stBuff);	
			
				if( stBuff._stItem._iItemParam1 == 1)	// "FP_ADD"
				{
					_stBuffUseFP = stBuff;
					SharedData.iBuffFP 				= _stBuffUseFP._stItem._iResImageID;
					// Remaining days round up: with 90000 seconds left, 89999 / 86400 + 1 = 2;
					// with exactly 86400 left, 0 + 1 = 1. The result is capped at the buff's full
					// length, _iItemParam3 seconds converted to days.
					SharedData.iBuffFPLeftDay 		= (_stBuffUseFP._stInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / (24 * 60 * 60) +1;
					SharedData.iBuffFPLeftDayMax 	= _stBuffUseFP._stItem._iItemParam3 / (24 * 60 * 60);
					if( SharedData.iBuffFPLeftDayMax < SharedData.iBuffFPLeftDay)	SharedData.iBuffFPLeftDay = SharedData.iBuffFPLeftDayMax;
				}
				// The same bookkeeping as above, for the DP kind.
				if( stBuff._stItem._iItemParam1 == 2)	// "DP_ADD"
				{
					_stBuffUseDP = stBuff;
					SharedData.iBuffDP 				= _stBuffUseDP._stItem._iResImageID;
					SharedData.iBuffDPLeftDay 		= (_stBuffUseDP._stInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / (24 * 60 * 60) +1;
					SharedData.iBuffDPLeftDayMax 	= _stBuffUseDP._stItem._iItemParam3 / (24 * 60 * 60);
					if( SharedData.iBuffDPLeftDayMax < SharedData.iBuffDPLeftDay)	SharedData.iBuffDPLeftDay = SharedData.iBuffDPLeftDayMax;
				}
			}
		}
		// Unused buffs come after the running ones, so running buffs lead the first row.
		for( int i = 0; i < listList.Count; i++)
		{
			Defines.STItems stItem = SharedData.listItems.Find(element => element._iItemID == listList[i].iItemID );
			if( stItem != null)
			{
				STBuff stBuff = new STBuff( E_BUFF_TYPE.E_LIST, stItem, listList[i]);
				listSTBuff.Add(stBuff);	
			}
		}

		_listBuffs.Clear();

		int iListIdx = 0;
		// Splits the buffs into rows of five, with the last row taking the rest. For example, 7
		// buffs become rows of 5 and 2, and 10 become 5 and 5.
		while( iListIdx < listSTBuff.Count)
		{
			int iCount = listSTBuff.Count - iListIdx;

			switch( iCount)
			{
			case 1:	// 1 is 1
				_listBuffs.Add ( new List<STBuff>{ listSTBuff[iListIdx++] } );
				break;
			case 2:	// > 1 is 2
				_listBuffs.Add ( new List<STBuff>{ listSTBuff[iListIdx++],
												   listSTBuff[iListIdx++] } );
				break;
			case 3:	// > 2 is 3
				_listBuffs.Add ( new List<STBuff>{ listSTBuff[iListIdx++],
												   listSTBuff[iListIdx++],
												   listSTBuff[iListIdx++] } );
				break;
			case 4:	// > 3 is 4
				_listBuffs.Add ( new List<STBuff>{ listSTBuff[iListIdx++],
												   listSTBuff[iListIdx++],
												   listSTBuff[iListIdx++],
												   listSTBuff[iListIdx++] } );
				break;
			default:// > 4 is 5
				_listBuffs.Add ( new List<STBuff>{ listSTBuff[iListIdx++],
												   listSTBuff[iListIdx++],
												   listSTBuff[iListIdx++],
												   listSTBuff[iListIdx++],
												   listSTBuff[iListIdx++]} );
				break;
			}
		}

		// RefreshList
		_adapter.SetData( _listBuffs );
		_adapter.notifyDataSetChanged( true );

		// With no rows, game text 267 is shown in place of the list.
		if( 0 < _listBuffs.Count)
			AMisc.SetTextDynamic(_dfontItemNone, "");
		else
			AMiscGame.SetGameText( _dfontItemNone, 267);
	}

	/// <summary>
	/// Draws one buff slot, found by its scene path, or blanks it when stBuff is null. The button
	/// keeps the STBuff in _obj for OnTouchUp.
	/// </summary>
	public void SetCell( string strName, STBuff stBuff)
	{
		T3BaseButton t3BaseButton = GameObject.Find(strName + "/btnAction").GetComponent<T3BaseButton>();

		GameObject goImageBuff	= GameObject.Find (strName + "/Buff");

		GameObject goLeftDayBG		= GameObject.Find (strName + "/Buff/circleLeftDay");

		if ( null != stBuff)
		{
			stBuff._strGameObjectName = strName;

			t3BaseButton._obj = stBuff;

			// image buff
			AMisc.SetImageByWeb(goImageBuff, string.Format("item{0}c",stBuff._stItem._iResImageID),"item");

			switch( stBuff._eBuffType)
			{
			case E_BUFF_TYPE.E_LIST:
				GameObject goListBG = GameObject.Find (strName + "/BG");
				exSprite spriteListBG = goListBG.GetComponent<exSprite>();
				// Atlas sprites take a sprite name; other sprites take a texture path.
				if ( !spriteListBG.useAtlas)
					AMisc.SetImage( strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg1");
				else
					AMisc.SetAtlasImage(spriteListBG, "clubinfo_shop_bg1");

				// dfont name
				AMisc.SetTextDynamic( strName + "/Buff/dfontName", stBuff._stItem._strItemName);

				// dfont action
				string strAction1 = "";
				if (StringData.dicGameText.ContainsKey(391))
					strAction1 = StringData.dicGameText[391].GetDesc();
				
				AMisc.SetTextDynamic( strName + "/btnAction/dfontAction", strAction1, Color.black);
				
				// button action
				if ( !t3BaseButton.sprite.useAtlas)
					t3BaseButton.SetImage( "Images/Shop/shop_use_n", "Images/Shop/shop_use_p", "");
				else
				{
					T3SpriteButton 	kSpriteCell = t3BaseButton.gameObject.GetComponent<T3SpriteButton>();
					kSpriteCell.SetImage_ForAtlas("shop_use_n", "shop_use_p", "", "");
				}
				
				t3BaseButton.SetCollide(true);

				// Left Day
				AMisc.SetTextDynamic( strName + "/Buff/circleLeftDay/dfontDay", "");
				// For unused buffs the left-day circle is turned 180 degrees about Y; E_USE turns
				// it back to zero.
				goLeftDayBG.transform.localRotation = Quaternion.Euler( 0.0f, 180.0f, 0.0f );
				break;
			case E_BUFF_TYPE.E_USE:
				GameObject goUseBG 	= GameObject.Find (strName + "/BG");
				exSprite spriteUseBG = goUseBG.GetComponent<exSprite>();
				if ( !spriteUseBG.useAtlas)
					AMisc.SetImage( strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg2");
				else
					AMisc.SetAtlasImage(spriteUseBG, "clubinfo_shop_bg2");

				// dfont name
				AMisc.SetTextDynamic( strName + "/Buff/dfontName", stBuff._stItem._strItemName);

				// dfont action
				string strAction2 = "";
				if (StringData.dicGameText.ContainsKey(622))
					strAction2 = StringData.dicGameText[622].GetDesc();

				AMisc.SetTextDynamic( strName + "/btnAction/dfontAction", strAction2, Color.white);
				
				// button action
				if ( !t3BaseButton.sprite.useAtlas)
					t3BaseButton.SetImage( "Images/Shop/shop_inuse", "Images/Shop/shop_inuse", "");
				else
				{
					T3SpriteButton 	kSpriteCell = t3BaseButton.gameObject.GetComponent<T3SpriteButton>();
					kSpriteCell.SetImage_ForAtlas("shop_inuse", "shop_inuse", "", "");
				}
				
				t3BaseButton.SetCollide(false);

				// Left Day
				int iLeftDay = (stBuff._stInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / (24 * 60 * 60) +1;
				int iLeftDayMax = stBuff._stItem._iItemParam3 / (24 * 60 * 60);
				AMisc.SetTextDynamic( strName + "/Buff/circleLeftDay/dfontDay", iLeftDay.ToString(), Color.yellow);
				// The arc shows the remaining share of the full length. For example, 12 of 30 days
				// gives 360 / 30 * 12 = 144 degrees.
				float fAngle = (360f / iLeftDayMax) * iLeftDay;
					
				goLeftDayBG.transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
				T3CircleMesh circleMesh = goLeftDayBG.GetComponent<T3CircleMesh>();
				circleMesh.Create(18, 22f, 0);
				circleMesh.SetColor(Color.yellow);
				circleMesh.SetAngle( fAngle);
	
				break;
			}
		}
		else
		{
			// An empty slot gets transparent images, no text and no collision.
			AMisc.SetImage( strName + "/BG", AMiscGame._texTrans);
			AMisc.SetImage( goImageBuff, AMiscGame._texTrans);
			
			AMisc.SetTextDynamic( strName + "/Buff/dfontName", "");
			AMisc.SetTextDynamic( strName + "/btnAction/dfontAction", "");
			
			t3BaseButton.SetImage( "Images/Common/transparence", "", "");
			t3BaseButton.SetCollide(false);
			
			AMisc.SetTextDynamic( strName + "/Buff/circleLeftDay/dfontDay", "");
			goLeftDayBG.transform.localRotation = Quaternion.Euler( 0.0f, 180.0f, 0.0f );
		}
	}
}
