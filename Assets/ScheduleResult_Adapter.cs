/*
 * Feeds one team's goal rows to a shuttle list view. The view asks for the row count and for eight
 * reusable row objects, and each time a row comes into view getShuttleIn fills it from the entry
 * at that position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ScheduleResult
{
	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		/// <summary>
		/// Set by SetData and read by getCount and getShuttleIn, so SetData must run before the
		/// view asks for rows.
		/// </summary>
		List<STGoalPlayer> _listData;
		string _strName;

		public EfficedentAdapter()
		{
		}

		public void SetName(string strName)
		{
			_strName = strName;
		}

		public void SetData(List<STGoalPlayer> listData)
		{
			_listData = listData;
		}

		public List<STGoalPlayer> GetData()
		{
			return _listData;
		}
		
		public override int getCount()
		{
			return _listData.Count;
		}

		public override int getShuttleCount()
		{
			return 8;
		}


		public override int getShuttleSeekJump()
		{
			return 1;
		}

		public override int getShuttleWidth()
		{
			return 90;
		}

		public override void Complete()
		{
		}
		
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			if (null == goProto)
			{
				goProto = (GameObject)Resources.Load("prefab/Schedule/ScheduleResultGoalPlayer");
			}
			
			GameObject go = Instantiate(goProto) as GameObject;
			// Rows are named from the side name and shuttle index, e.g. "Left" and 2 give
			// "LeftLine2", so SetName should be called before rows are built.
			go.name = string.Format("{0}Line{1}", _strName, iShuttleIdx);
			
			return go;
		}
		
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			STGoalPlayer stData = _listData[iPosition];
			
			SetCell(spriteParent, stData);
			
			yield return null;
		}
		
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}



		/// <summary>
		/// Label paths start at the cell's own name, so each lookup resolves inside that one row.
		/// </summary>
		void SetCell(
			exSpriteBase spriteCell,
			STGoalPlayer stData
			)
		{
			AMisc.SetTextDynamic(string.Format("{0}/Goal/sprTimeBox/fontTime", spriteCell.name), stData._strTime);
			AMisc.SetTextDynamic(string.Format("{0}/Goal/fontName", spriteCell.name), stData._strGoal);
			AMisc.SetTextDynamic(string.Format("{0}/Assist/fontName", spriteCell.name), stData._strAssist);
		}
	}
}
