/*
 * Builds and caches, behind a lazily created singleton, the achievement and home-mission rows for
 * the home screen. It reads table rows through T3Lua and joins them with localized text from
 * StringData. Init runs the achievement, mission and tutorial builders once; Clear resets the flag
 * and drops the cached collections so the next Init rebuilds them. The mission list is built only
 * when SharedData.stTeamInfo has a nonzero game type and level, and the tutorial builder appends
 * into that list, so it must run after MakeMissionSheet.
 */
using UnityEngine;
using System.Collections.Generic;
using Defines;
using FCMM_QUEST = Defines.STFcmmQuest;

public class HomeSheet
{
	/// <summary>
	/// Created on the first Instance access and kept until the process ends; Clear empties its data
	/// but keeps the object.
	/// </summary>
	private static HomeSheet _instance = null;
	/// <summary>
	/// Keyed by achievement ID and filled from StringData.dicMissionMsg; achievement rows whose ID
	/// is not a key here are dropped.
	/// </summary>
	private Dictionary<int, STAchievementStringSheet >	_dicAchievementStringSheet;
	private List<STAchievementSheet >					_listAchievementSheet;
	private List<STMissionSheet >						_listMissionSheet;

	private bool _bInit = false; //초기화 플래그

	/// <summary>
	/// Private so the only instance is the one Instance creates.
	/// </summary>
	private HomeSheet()
	{
	}

	public static HomeSheet Instance {
		get {
			if (_instance == null)
			{
				_instance = new HomeSheet();
			}
			return _instance;
		}
	}

	public void Init()
	{
		// Repeated calls do nothing until Clear sets the flag back to false.
		if (!_bInit)
		{
			_bInit = true;

			MakeAchievementSheet();
			MakeMissionSheet();
			MakeTutorialSheet();
		}
	}

	/// <summary>
	/// After this, dicAchievementStringSheet returns null until Init or listAchievementSheet
	/// rebuilds it.
	/// </summary>
	public void Clear()
	{
		_bInit = false;

		_dicAchievementStringSheet = null;
		_listAchievementSheet = null;
		_listMissionSheet = null;
	}

	/// <summary>
	/// Has no lazy rebuild, unlike the two list properties, so it is null before Init or after
	/// Clear.
	/// </summary>
	public Dictionary<int, STAchievementStringSheet > dicAchievementStringSheet
	{
		get {
			return _dicAchievementStringSheet;
		}
	}

	/// <summary>
	/// Builds the achievement list on first use if Init has not done it yet.
	/// </summary>
	public List<STAchievementSheet > listAchievementSheet
	{
		get {
			if (null == _listAchievementSheet)
			{
				MakeAchievementSheet();
			}
			return _listAchievementSheet;
		}
	}

	/// <summary>
	/// Can still return null after the rebuild attempt, when the team's game type or level is zero.
	/// </summary>
	public List<STMissionSheet > listMissionSheet
	{
		get {
			if (null == _listMissionSheet)
			{
				MakeMissionSheet();
			}
			return _listMissionSheet;
		}
	}

	private void MakeAchievementSheet()
	{
		// Built once; a repeated index from GetIndex would make Add throw an ArgumentException.
		if (null == _dicAchievementStringSheet)
		{
			_dicAchievementStringSheet = new Dictionary<int, STAchievementStringSheet >();

			foreach(var kv in StringData.dicMissionMsg)
			{
				STMissionMsg data = kv.Value;
				STAchievementStringSheet stStringSheet	= new STAchievementStringSheet();
				stStringSheet.iAchievementID			= data.GetIndex();
				stStringSheet.strAchievementTitle		= data.GetMissionName();
				stStringSheet.strAchievementDescription	= data.GetMissionDescription();
				
				_dicAchievementStringSheet.Add(stStringSheet.iAchievementID, stStringSheet);
			}
		}

		if (null == _listAchievementSheet)
		{
			_listAchievementSheet = new List<STAchievementSheet >();

			int iCount = T3Lua.GetInt("Mission_count");
			// The bound is inclusive, so a Mission_count of 3 reads rows 0 through 3, four rows in
			// all.
			for(int iMission = 0; iMission <= iCount; iMission++)
			{
				int iUseType = T3Lua.GetInt("Mission", iMission, (int)Define_Lua.E_FCMMCOLUMN.USE_TYPE);
				// Only rows whose use-type column is 1 become achievements.
				if (1 == iUseType)
				{
					int iAchievementID = T3Lua.GetInt("Mission", iMission, (int)Define_Lua.E_FCMMCOLUMN.QUEST_ID);
					if (_dicAchievementStringSheet.ContainsKey(iAchievementID))
					{
						STAchievementSheet stAchievementSheet	= new STAchievementSheet();
						// The index is one below the table row, so row 1 gets 0 and row 4 gets 3.
						stAchievementSheet.iIndex				= iMission - 1;
						stAchievementSheet.iAchievementID		= iAchievementID;
						stAchievementSheet.stAchievementStringSheet = _dicAchievementStringSheet[iAchievementID];
						stAchievementSheet.iAchievementIcon		= T3Lua.GetInt("Mission", iMission, (int)Define_Lua.E_FCMMCOLUMN.OB_FLASH_INDEX);
						stAchievementSheet.iCategory			= T3Lua.GetInt("Mission", iMission, (int)Define_Lua.E_FCMMCOLUMN.MISSION_CATE);
						stAchievementSheet.iCurrencyType		= T3Lua.GetInt("Mission", iMission, (int)Define_Lua.E_FCMMCOLUMN.REWARD_CURRENCY);
						stAchievementSheet.iCurrencyValue		= T3Lua.GetInt("Mission", iMission, (int)Define_Lua.E_FCMMCOLUMN.REWARD_CONTENTS);
						stAchievementSheet.iItemID				= T3Lua.GetInt("Mission", iMission, (int)Define_Lua.E_FCMMCOLUMN.ITEM_CODE);
						stAchievementSheet.iUseType				= iUseType;

						// Integer division takes the ten-thousands part of the ID: 15003 gives 1
						// (ROOKIELG), 32001 gives 3 (PROLG), and 9999 or 40000 give NONE.
						switch (stAchievementSheet.iAchievementID / 10000)
						{
						case 1:		stAchievementSheet.eGameType = E_GAMESTYPE.ROOKIELG;		break;
						case 2:		stAchievementSheet.eGameType = E_GAMESTYPE.AMALG;		break;
						case 3:		stAchievementSheet.eGameType = E_GAMESTYPE.PROLG;		break;
						default:	stAchievementSheet.eGameType = E_GAMESTYPE.NONE;			break;
						}

						_listAchievementSheet.Add(stAchievementSheet);
					}
				}
			}
		}
	}

	private void MakeMissionSheet()
	{
		// Runs only while the list is null and the team has a nonzero game type and level;
		// otherwise the list stays null.
		if (0 != (int)SharedData.stTeamInfo.eGameType && 0 != SharedData.stTeamInfo.iGameLevel && null == _listMissionSheet)
		{
			_listMissionSheet = new List<STMissionSheet >();

			int iCount = T3Lua.GetInt("Quest_count");
			for(int i = 0; i < iCount; i++)
			{
				// Table rows are read 1-based while iIndex keeps the 0-based loop counter, so
				// skipped rows leave gaps in iIndex.
				int iMission = i + 1;

				int iUseType = T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.USE_TYPE);
                if (1 != iUseType)
               {
                   continue;
               }
               
               	E_GAMESTYPE eGameType       = (E_GAMESTYPE)T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.GAME_TYPE);
                int iGameLevel              = T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.GAME_LEVEL);
                // A row is kept when it matches the team's game type and level, or when it is an
                // ALLGAME row with level 9999, which every team gets.
                if (!(eGameType == SharedData.stTeamInfo.eGameType && iGameLevel == SharedData.stTeamInfo.iGameLevel ) 
					&& !(eGameType == E_GAMESTYPE.ALLGAME && iGameLevel == 9999))
                {
                    continue;
                }
               
               
                STMissionSheet stMissionSheet               = new STMissionSheet();
                stMissionSheet.iIndex                       = i;
				stMissionSheet.iMissionID					= T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.QUEST_ID);
				stMissionSheet.iMissionDay					= T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.QUEST_DAY);
				stMissionSheet.iMissionLevel				= T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.QUEST_LEVEL);
				stMissionSheet.iMissionLevelStep			= T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.QUEST_STEP);
				stMissionSheet.eGameType					= eGameType;
				stMissionSheet.iGameLevel					= iGameLevel;
				// The title template is the HOMEMISSION text picked by mission level, with the day
				// as {0} and the step as {1}.
				stMissionSheet.strTitle					    = string.Format( StringData.GetStringFromGameText( T3Lua.GetString("HOMEMISSION", stMissionSheet.iMissionLevel) ), stMissionSheet.iMissionDay, stMissionSheet.iMissionLevelStep );
				// strDesc is set only when both the quest entry and its message ID exist.
				if(StringData.dicFcmmQuest.ContainsKey(stMissionSheet.iMissionID))
				{
					FCMM_QUEST e = StringData.dicFcmmQuest[stMissionSheet.iMissionID];
					int iStringId = e.GetQuestMsgId();
					if(StringData.dicQuestString.ContainsKey(iStringId))
					{
						stMissionSheet.strDesc = StringData.dicQuestString[iStringId].GetQuestMsg();
					}
				}

				// The value is cut to a byte before the enum cast, so only its low eight bits
				// count.
				stMissionSheet.eRewardType					= (E_QUEST_REWARD)(byte)T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.QUEST_REWARD_TYPE);
				stMissionSheet.iReward						= T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.QUEST_REWARD_KEY);
				
				// The reward template is the QUEST_REWARD text picked by reward type.
				string sTemplete = StringData.GetStringFromGameText( T3Lua.GetString("QUEST_REWARD", (int)(byte)stMissionSheet.eRewardType) );
				switch (stMissionSheet.eRewardType)
				{
				case E_QUEST_REWARD.FUND:
				case E_QUEST_REWARD.POINT:
					stMissionSheet.strDesc2 = string.Format(sTemplete, stMissionSheet.iReward);
					break;
				// For letter boxes, iReward is replaced by the random-ID column. That ID is looked
				// up first in item info, with the description placed in the template, and then in
				// quest strings, whose text is used without the template. Reward types not listed
				// here leave strDesc2 unset.
				case E_QUEST_REWARD.LETTER_BOX_GROUP_ID:
					stMissionSheet.iReward = T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.QUEST_REWARD_RANDOM_ID);
					if(StringData.dicItemInfo.ContainsKey(stMissionSheet.iReward))
					{
						stMissionSheet.strDesc2 = string.Format( sTemplete, StringData.dicItemInfo[stMissionSheet.iReward].GetDesc() );
					}
					else if(StringData.dicQuestString.ContainsKey(stMissionSheet.iReward))
					{
						stMissionSheet.strDesc2 = StringData.dicQuestString[stMissionSheet.iReward].GetQuestMsg();
					}
					break;
				}

				stMissionSheet.iIconType					= T3Lua.GetInt("Quest", iMission, (int)Define_Lua.E_QUEST_COLUMN.QUEST_ICON_TYPE);
				
				_listMissionSheet.Add(stMissionSheet);
			}
		}
	}

	/// <summary>
	/// Appends tutorial quests to the mission list, and does nothing if that list was not built. It
	/// reads columns by raw index, and every row gets ROOKIELG level 1 with day and level 0.
	/// </summary>
	void MakeTutorialSheet()
	{
		if(null != _listMissionSheet)
		{
			int iCount = T3Lua.GetInt("Tutorial_Quest_count");
			for(int i=0;i<iCount;i++)
			{
				int iMission = i + 1;
				// Column 7 holds the row's mission type; only QUEST rows are added.
				int iUseType = T3Lua.GetInt("Tutorial_Quest", iMission, 7);
				if(iUseType == (int)HomeMissions.E_MISSION_TYPE.QUEST)
				{
					STMissionSheet stMissionSheet               = new STMissionSheet();
					// The index counts tutorial rows from 0, so it can repeat values already used
					// by mission rows.
					stMissionSheet.iIndex                       = i;
					stMissionSheet.iMissionID                   = T3Lua.GetInt("Tutorial_Quest", iMission, 0);
					stMissionSheet.iMissionDay                  = 0;
					stMissionSheet.iMissionLevel                = 0;
					stMissionSheet.iMissionLevelStep            = T3Lua.GetInt("Tutorial_Quest", iMission, 1);
					stMissionSheet.eGameType                    = E_GAMESTYPE.ROOKIELG;
					stMissionSheet.iGameLevel                   = 1;

					if(StringData.dicFcmmQuest.ContainsKey(stMissionSheet.iMissionID))
					{
						FCMM_QUEST e = StringData.dicFcmmQuest[stMissionSheet.iMissionID];
						int iStringId = e.GetQuestMsgId();
						if(StringData.dicQuestString.ContainsKey(iStringId))
						{
							stMissionSheet.strDesc = StringData.dicQuestString[iStringId].GetQuestMsg();
						}
					}

					// The HOMEMISSION text at index 0 is formatted with no arguments.
					stMissionSheet.strTitle						= string.Format( StringData.GetStringFromGameText( T3Lua.GetString("HOMEMISSION", 0) ) );
					stMissionSheet.eRewardType					= (E_QUEST_REWARD)(byte)T3Lua.GetInt("Tutorial_Quest", iMission, 5);
					stMissionSheet.iReward						= T3Lua.GetInt("Tutorial_Quest", iMission, 6);

					string sTemplete = StringData.GetStringFromGameText( T3Lua.GetString("QUEST_REWARD", (int)(byte)stMissionSheet.eRewardType) );
					switch (stMissionSheet.eRewardType)
					{
					case E_QUEST_REWARD.FUND:
					case E_QUEST_REWARD.POINT:
						stMissionSheet.strDesc2 = string.Format(sTemplete, stMissionSheet.iReward);
						break;
					// Unlike MakeMissionSheet, this uses column 6 as the item ID directly and has
					// no quest-string fallback.
					case E_QUEST_REWARD.LETTER_BOX_GROUP_ID:
						if(StringData.dicItemInfo.ContainsKey(stMissionSheet.iReward))
						{
							stMissionSheet.strDesc2 = string.Format( sTemplete, StringData.dicItemInfo[stMissionSheet.iReward].GetDesc() );
						}
						break;
					}

					_listMissionSheet.Add(stMissionSheet);
				}
			}
		}
	}
}
