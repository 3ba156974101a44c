// Enums of the home screen, the card select list and the tactic auto-change options.

/// <summary>
/// Row types of the card select list: the same numbers InTrade builds its rows with (11 title,
/// 12 players, 21 lineup title).
/// </summary>
public enum CARDMENUSELECTTYPE
{
	TITLETEMPLATE1 = 11,
	LISTTEMPLATE = 12,
	TITLETEMPLATE2 = 21,
	LISTTEMPLATE2 = 22,
}

/// <summary>
/// Slots of an auto-change set as the server sends them: four option bytes in this order, three
/// sets (the 16-byte layout RequestTacticAutoChangeOption sends), options array of six
/// (vsmDetailTactics.AutoChangeOption.eAutoChangeOption_total).
/// </summary>
public enum PLAYER_AUTO_CHANGE_OPTION
{
	AUTOCHANGE_OPTION_STANDARD = 0,
	AUTOCHANGE_OPTION_POSITION = 1,
	AUTOCHANGE_OPTION_GROWTH = 2,
	AUTOCHANGE_OPTION_CONDITION = 3,
	AUTOCHANGE_OPTION_ENABLE_OFFSET = 3,
	AUTOCHANGE_OPTION_MAX = 6,
}

/// <summary>
/// Ability types of the card evaluation sheet, in the sheet's row order.
/// </summary>
public enum E_ABILITYTYPE_EVALUATION
{
	ATTCOMMON,
	ATTMIDDLE,
	ATTSIDE,
	ATTPOST,
	SUPPLYMIDDLE,
	SUPPLYSIDE,
	SUPPLYPOST,
	SUPPLYCOMMON,
	GOALKEEPER,
	LEADER,
	ENDURANCE,
	FORM,
	SPECIALABILITY,
	GK_PART,
	GK_POSITION,
	COMMON,
	SIDE,
	MIDDLE,
	POST,
	AVERAGEGOAL,
	AVERAGEGOALLOST,
	AVERAGEALLGOAL,
	LEAGUEPOINT,
	MANAGERPOWER,
}

/// <summary>
/// Shop list to open from home; 0 opens the shop's tab screen.
/// </summary>
public enum E_BILLING_TYPE
{
	PRODUCT,
	MANAGER,
	GIRL,
	CARD,
	ITEM,
}

/// <summary>
/// Home badges in button order (friend 311, message 312, achievement 313, mission 314); HomeBadge
/// shows the achievement notice for 2 and the mission notice for 3.
/// </summary>
public enum E_HOMEBADGE
{
	MESSAGE = 1,
	ACHIEVE = 2,
	MISSION = 3,
}

/// <summary>
/// Mission days with a special meaning, as HomeMissions reads them: 0 tutorial, 8 main.
/// </summary>
public enum E_HOMEQUEST_TYPE
{
	TUTORIAL = 0,
	MAIN = 8,
}

/// <summary>
/// Home requests of the missions screen; the number in each name is the SHome request.
/// </summary>
public enum eHOME_REQUEST
{
	_3_QUEST_TRY = (int)SHome.E_REQUEST.RESERVEQUEST,
	_4_QUEST_REWARD = (int)SHome.E_REQUEST.REWARDQUEST,
	_61_TUTORIAL_MISSION_ACCEPT = (int)SHome.E_REQUEST.TUTORIAL,
	_62_TUTORIAL_MISSION_REWARD = (int)SHome.E_REQUEST.TUTORIAL_REWARD,
}

public enum TEAM_TOPMENU_TYPE
{
	DAY_ALL,
}
