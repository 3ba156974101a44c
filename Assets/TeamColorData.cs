/*
 * Builds the team-color catalog from localized strings and a Lua table, then merges per-team
 * results into display entries. InitTeamColorData must run first. It fills the string map and the
 * sheet list, parsing each row's tab-separated stat bonuses into per-stat values and per-category
 * totals. SeTeamColorResult then pairs each sheet with a result array, counts satisfied conditions
 * and marks two chosen indices as SELECT. The list getters return the stored lists themselves, and
 * the single-item lookups return null when no index matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamColorData
{
	#region STTeamColorData
	/// <summary>
	/// Localized title, description and effect text for one team color; every sheet of that index
	/// points to the same object.
	/// </summary>
	public class STTeamColorStringSheet
	{
		public string _strTitle;
		public string _strDescrition;
		public string _strDescritionEffect;
	}
	
	/// <summary>
	/// Static definition of one team color, read from a visible row of the Lua TeamColor table,
	/// with bonuses kept per stat and summed per category.
	/// </summary>
	public class STTeamColorDataSheet
	{
		public int _iIndex;
		public int _iGroup;
		public int _iConditionCount;
		public int _iLevel;
		public string _strRank;
		public int _iRankSort;
		public string _strScript;
		public string _strEffect;
		
		public Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicEffect;
		public Dictionary<Defines.E_PLAYER_AB_TYPE, int> _dicEffectSub;

		public STTeamColorStringSheet _stTeamColorString;
	}
	
	/// <summary>
	/// Per-team state of a team color: display state, number of satisfied conditions, and the sheet
	/// it came from.
	/// </summary>
	public class STTeamColorData
	{
		public int _iIndex;
		public E_TEAMCOLOR_DATA_TYPE _eType;
		public int _iCondition;
		public STTeamColorDataSheet _stTeamColorDataSheet;
	}
	#endregion
	
	#region Variables
	/// <summary>
	/// String entries keyed by team-color index; a sheet row is kept only if its index appears
	/// here.
	/// </summary>
	private Dictionary<int, STTeamColorStringSheet> _dicTeamColorStringSheet;
	private List<STTeamColorDataSheet> _listTeamColorDataSheet;
	
	/// <summary>
	/// Null until SeTeamColorResult runs; before that the list getter returns null and the indexed
	/// lookup fails.
	/// </summary>
	private List<STTeamColorData> _listTeamColorData;
	#endregion
	
	/// <summary>
	/// The declared order gives DISABLE 0 up to SELECT 3; this class assigns DISABLE, ENABLE and
	/// SELECT but never DUPLICATION.
	/// </summary>
	public enum E_TEAMCOLOR_DATA_TYPE
	{
		DISABLE,
		DUPLICATION,
		ENABLE,
		SELECT
	}
	#region Init
	public void InitTeamColorData()
	{
		_dicTeamColorStringSheet = null;
		// Previous data is dropped rather than merged, so a second call rebuilds from scratch; Add
		// throws if two string entries report the same index.
		_dicTeamColorStringSheet = new Dictionary<int, STTeamColorStringSheet>();
		foreach(var obj in StringData.dicTeamColor)
		{
			Defines.STTeamColor stString = obj.Value;
			
			STTeamColorStringSheet stTeamColorStringSheet = new STTeamColorStringSheet();
			int iIdx = stString.GetIndex();
			stTeamColorStringSheet._strTitle = stString.GetName();
			stTeamColorStringSheet._strDescritionEffect = stString.GetEffect();
			stTeamColorStringSheet._strDescrition = stString.GetDesc();
			
			_dicTeamColorStringSheet.Add(iIdx, stTeamColorStringSheet);
		}
		
		_listTeamColorDataSheet = null;
		_listTeamColorDataSheet = new List<STTeamColorDataSheet>();
		
		// Lua rows run from 1 to TeamColor_count inclusive. The columns read are 0 index, 1 level,
		// 2 visibility flag, 9 effect string, 10 rank, 11 script, 12 group, 13 condition count and
		// 14 rank sort.
		int iCount = T3Lua.GetInt("TeamColor_count");
		for(int i=1;i <= iCount;i++)
		{
			string strScript = T3Lua.GetString("TeamColor", i, 11);
			// Rows are skipped when column 11 has 10 characters or fewer, when the visibility flag
			// is not 1, or when the index has no string entry.
			if(10 < strScript.Length )
			{
				STTeamColorDataSheet stTeamColorDataSheet = new STTeamColorDataSheet();
				stTeamColorDataSheet._strScript = strScript;

				int iVisible = T3Lua.GetInt("TeamColor", i, 2);
				if(iVisible == 1)
				{
					int iIdx = T3Lua.GetInt("TeamColor", i, 0);
					if(_dicTeamColorStringSheet.ContainsKey(iIdx) == true)
					{
						stTeamColorDataSheet._iIndex = iIdx;
						stTeamColorDataSheet._iLevel = T3Lua.GetInt("TeamColor", i, 1);
						stTeamColorDataSheet._iGroup = T3Lua.GetInt("TeamColor", i, 12);
						stTeamColorDataSheet._iConditionCount = T3Lua.GetInt("TeamColor", i, 13);
						stTeamColorDataSheet._strRank = T3Lua.GetString("TeamColor", i, 10);
						stTeamColorDataSheet._iRankSort = T3Lua.GetInt("TeamColor", i, 14);
						stTeamColorDataSheet._strEffect = T3Lua.GetString("TeamColor", i, 9);
						// Token 0 of the tab split is never read, and one token after each group
						// of four is skipped, so tokens 1-4, 6-9, 11-14, 16-19, 21-24 and 26-29
						// feed the six groups. Fewer than 30 tokens throws
						// IndexOutOfRangeException, and a non-numeric token makes int.Parse throw
						// FormatException, which ends the whole load.
						string[] arrEffect = stTeamColorDataSheet._strEffect.Split('\t');

						int iEffectCount = 1;
						stTeamColorDataSheet._dicEffectSub = new Dictionary<Defines.E_PLAYER_AB_TYPE, int>();
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.OFF_SHOOT] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.OFF_PASS] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.OFF_FINISH] = int.Parse(arrEffect[iEffectCount++]);

						// Skips token 5 between groups; the same single step follows each later
						// group.
						iEffectCount++;

						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.TEC_CROSS] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.TEC_HEADING] = int.Parse(arrEffect[iEffectCount++]);

						iEffectCount++;

						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.MEN_DECISION] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP] = int.Parse(arrEffect[iEffectCount++]);

						iEffectCount++;

						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH] = int.Parse(arrEffect[iEffectCount++]);

						iEffectCount++;
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.DEF_MARKING] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION] = int.Parse(arrEffect[iEffectCount++]);

						iEffectCount++;

						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.GK_HANDLING] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.GK_REFLEX] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] = int.Parse(arrEffect[iEffectCount++]);
						stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.GK_GOALKICK] = int.Parse(arrEffect[iEffectCount++]);
						
						// Each category total is the sum of its group's four stats: offense
						// bonuses 1, 2, 0 and 3 give OFF = 6.
						stTeamColorDataSheet._dicEffect = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>();

						stTeamColorDataSheet._dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.OFF_SHOOT] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.OFF_PASS] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.OFF_FINISH];
						stTeamColorDataSheet._dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.TEC_CROSS] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.TEC_HEADING];
						stTeamColorDataSheet._dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.MEN_DECISION] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP];
						stTeamColorDataSheet._dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH];
						stTeamColorDataSheet._dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.DEF_MARKING] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION];
						stTeamColorDataSheet._dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.GK_HANDLING] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.GK_REFLEX] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] + stTeamColorDataSheet._dicEffectSub[Defines.E_PLAYER_AB_TYPE.GK_GOALKICK];

						// The sheet shares the string entry object rather than copying its text.
						stTeamColorDataSheet._stTeamColorString = _dicTeamColorStringSheet[iIdx];

						_listTeamColorDataSheet.Add(stTeamColorDataSheet);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Empties the string map and the sheet list but leaves team results in place;
	/// InitTeamColorData must have run, since both collections start null.
	/// </summary>
	public void ClearTeamColorData()
	{
		_dicTeamColorStringSheet.Clear();
		_listTeamColorDataSheet.Clear();
	}
	#endregion
	
	/// <summary>
	/// Returns the stored list itself, so callers that modify it change the catalog.
	/// </summary>
	public List<STTeamColorDataSheet> GetTeamColorDataSheet()
	{
		return _listTeamColorDataSheet;
	}
	
	/// <summary>
	/// Linear search returning the first sheet with the index, or null.
	/// </summary>
	public STTeamColorDataSheet GetTeamColorDataSheet(int iTeamColorIndex)
	{
		return _listTeamColorDataSheet.Find(delegate(STTeamColorDataSheet element) { return element._iIndex == iTeamColorIndex; } );
	}
	
	#region TeamColor Data
	public List<STTeamColorData> GetTeamColorData()
	{
		return _listTeamColorData;
	}
	
	public STTeamColorData GetTeamColorData(int iTeamColorIndex)
	{
		return _listTeamColorData.Find(delegate(STTeamColorData element) { return element._iIndex == iTeamColorIndex; } );
	}
	
	/// <summary>
	/// Rebuilds team results from scratch in sheet order. Each result array holds the enabled flag
	/// in slot 0 and condition flags after it: {true, true, false, true} gives ENABLE with 2
	/// conditions, and {false, true} gives DISABLE with 1. Sheets whose index has no entry in the
	/// map are left out.
	/// </summary>
	public void SeTeamColorResult(Dictionary<int, bool[]> dicTeamColorResult, int iTeamColor1, int iTeamColor2)
	{
		_listTeamColorData = new List<STTeamColorData>();
		for(int i = 0;i < _listTeamColorDataSheet.Count;i++)
		{
			STTeamColorData stTeamColorData = new STTeamColorData();
			int iIdx = _listTeamColorDataSheet[i]._iIndex;

			if(dicTeamColorResult.ContainsKey(iIdx) == true)
			{
				stTeamColorData._iIndex = iIdx;
				// Each array needs at least slot 0; an empty one throws IndexOutOfRangeException.
				if(dicTeamColorResult[iIdx][0] == true)
				{
					stTeamColorData._eType = E_TEAMCOLOR_DATA_TYPE.ENABLE;

					int iCondition = 0;
					for(int j = 1;j < dicTeamColorResult[iIdx].Length;j++)
					{
						if(dicTeamColorResult[iIdx][j] == true)
						{
							iCondition++;
						}
					}
					stTeamColorData._iCondition = iCondition;
				}
				else
				{
					stTeamColorData._eType = E_TEAMCOLOR_DATA_TYPE.DISABLE;

					int iCondition = 0;
					for(int j = 1;j < dicTeamColorResult[iIdx].Length;j++)
					{
						if(dicTeamColorResult[iIdx][j] == true)
						{
							iCondition++;
						}
					}
					stTeamColorData._iCondition = iCondition;
				}
				stTeamColorData._stTeamColorDataSheet = _listTeamColorDataSheet[i];
				
				_listTeamColorData.Add(stTeamColorData);
			}
		}
		
		// The two chosen indices become SELECT whatever their enabled state and keep their counted
		// conditions. An index with no entry is ignored, and passing the same index twice marks
		// only one entry.
		STTeamColorData stTeamColorData1 = _listTeamColorData.Find(delegate(STTeamColorData element) { return element._iIndex == iTeamColor1; } );
		if(stTeamColorData1 != null)
		{
			stTeamColorData1._eType = E_TEAMCOLOR_DATA_TYPE.SELECT;
		}
		
		STTeamColorData stTeamColorData2 = _listTeamColorData.Find(delegate(STTeamColorData element) { return element._iIndex == iTeamColor2; } );
		if(stTeamColorData2 != null)
		{
			stTeamColorData2._eType = E_TEAMCOLOR_DATA_TYPE.SELECT;
		}
	}
	#endregion
}
