/*
 * Feeds the fusion list view with rows of up to two players. getShuttleView loads the cell prefab
 * only while the caller's prototype reference is null and writes it back through the ref
 * parameter, so later cells reuse it, and it records each cell it creates. getShuttleIn fills the
 * cell for a data position through SetCell. SetCell finds the cell's child buttons "l" and "r" by
 * the cell's name, attaches each player of the row to its button, and hands the row to the cell's
 * CardMenuPowerupList script, which it also stores on the row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CardMenuFusion
{
	public class EfficedentAdapter : T3BaseShuttleAdapter 
	{
    	private List<STCardMenuFusion>	_listData	= new List<STCardMenuFusion>();
		private List<GameObject>		_listGo		= new List<GameObject>();
		
		public void OnDestroy()
		{
			_listData.Clear();
		}
		
		public void SetData( List<STCardMenuFusion> listData )
		{
			// Keeps the caller's list itself, not a copy, so later rebuilds of that list show up
			// here; the recorded cells are forgotten.
			_listData	= listData;
			_listGo.Clear();
		}
		
		public List<STCardMenuFusion> GetData()
		{
			return _listData;
		}
		
		public List<GameObject> GetGo()
		{
			return _listGo;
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
			return 150;
		}
		
		public override GameObject getShuttleView( ref GameObject goProto, int iShuttleIdx )
		{
			if (null == goProto)
			{
				goProto	= (GameObject)Resources.Load("prefab/Card/CardMenuPowerupList");
			}
			
			GameObject spriteCell = Instantiate(goProto) as GameObject;
			spriteCell.name	= "CMS" + iShuttleIdx;
			
			_listGo.Add(spriteCell);
			
			return spriteCell;
		}
		
		public override IEnumerator getShuttleIn( exSprite spriteParent, int iShuttleIdx, int iPosition )
		{
			SetCell( spriteParent, _listData[iPosition] );

			yield return null;
		}
		
		public override IEnumerator getShuttleOut( exSprite spriteParent, int iShuttleIdx, int iPosition )
		{
			yield return null;
		}
		
		void SetCell( exSpriteBase spriteCell, STCardMenuFusion stData )
		{
			string			strLeft	= string.Format("{0}/l", spriteCell.name);
			T3BaseButton	btnLeft	= GameObject.Find(strLeft).GetComponent<T3BaseButton>();
			
			if ( null != btnLeft )
			{
				btnLeft._obj	= stData._stPlayerLeft;
			}
			
			string			strRight	= string.Format("{0}/r", spriteCell.name);
			T3BaseButton	btnRight	= GameObject.Find(strRight).GetComponent<T3BaseButton>();
			if ( null != btnRight )
			{
				btnRight._obj	= stData._stPlayerRight;
			}
			
			CardMenuPowerupList	scrCardMenuPowerupList	= spriteCell.GetComponent<CardMenuPowerupList>();
			stData._scrCardMenuPowerupList				= scrCardMenuPowerupList;
			
			stData._scrCardMenuPowerupList.SetCardMenuPowerupList( stData );
		}
		
		void SetCellNull( exSpriteBase spriteCell )
		{
			
		}
	}
}
