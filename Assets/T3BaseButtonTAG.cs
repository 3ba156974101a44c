// Button tags of the squad screen and of the other screens whose tag values live in code.

/// <summary>
/// Button tags of SSquad. T3ButtonManager hands a touch to every registered scene, so the tags
/// written here are numbered in one sequence (from 1, in order of first use across the screens)
/// and stay apart from each other. SQUAD_MOVE_PLAYER is 8702, the field-player tag that
/// SquadMenuStrategy handles; POPUP_CLOSE is 8000, the close tag SMainMenu handles. The formation,
/// strategy, item-use and sub-option groups must stay contiguous, in this order.
/// </summary>
public static class T3BaseButtonTAG
{
	/// <summary>
	/// The values here run from 26 to 113 in declaration order, with 49 free, plus the two high
	/// values 8702 and 8000. No two may be equal, because a switch with two equal case constants
	/// does not compile.
	/// </summary>
	public const int SQUAD_TOUCH_PLAYER_UP = 26;
	public const int SQUAD_POPUP_OK_CONTRACT = 27;
	public const int SQUAD_POPUP_CLOSE = 28;
	public const int SQUAD_TOUCH_PLAYER_DOWN = 29;
	public const int SQUAD_POPUP_OK_RELEASEPLAYER = 30;
	public const int SQUAD_CARD = 31;
	public const int SQUAD_LINEUP = 32;
	public const int SQUAD_POPUP_OK_TEAMTACTIC_POSITION_TEAMCOLOR = 33;
	public const int SQUAD_POPUP_OK_CHANGELINEUP = 34;
	public const int SQUAD_POPUP_OK_CLOSE = 35;
	public const int SQUAD_MOVETOUCH = 36;
	public const int SQUAD_MOVE_REAR = 37;
	public const int SQUAD_MOVE_STAT = 38;
	public const int SQUAD_MOVE_FRONT = 39;
	public const int SQUAD_CARD_TO_MOVE_STAT = 40;
	public const int SQUAD_CARD_TO_MOVE_FRONT = 41;
	public const int SQUAD_CARD_TO_MOVE_REAR = 42;
	public const int SQUAD_SHORTCUT_ROSTER = 43;
	public const int SQUAD_MOVE_PLAYER_COMPARISON = 44;
	public const int SQUAD_MOVE_MEMBER_LIST = 45;
	/// <summary>
	/// These three values, 46 to 48, are also the values of BUTTON_TAG's inclusion, exclusion and
	/// auto members, so changing them changes those members.
	/// </summary>
	public const int SQUAD_TATIC_OPTION_1 = 46;
	public const int SQUAD_TATIC_OPTION_2 = 47;
	public const int SQUAD_TATIC_OPTION_3 = 48;
	public const int SQUAD_MOVE_PLAYER = 8702;
	public const int SQUAD_MOVE_PLAYERRESERVE = 50;
	/// <summary>
	/// The formation group is 51 followed by its twelve options, 52 through 63. Inserting one in
	/// the middle shifts every later value.
	/// </summary>
	public const int SQUAD_BUTTON_FORMATION = 51;
	public const int SQUAD_BUTTON_FORMATION_532 = 52;
	public const int SQUAD_BUTTON_FORMATION_343 = 53;
	public const int SQUAD_BUTTON_FORMATION_3421 = 54;
	public const int SQUAD_BUTTON_FORMATION_352 = 55;
	public const int SQUAD_BUTTON_FORMATION_4312 = 56;
	public const int SQUAD_BUTTON_FORMATION_442D = 57;
	public const int SQUAD_BUTTON_FORMATION_352W = 58;
	public const int SQUAD_BUTTON_FORMATION_4231 = 59;
	public const int SQUAD_BUTTON_FORMATION_41212 = 60;
	public const int SQUAD_BUTTON_FORMATION_433 = 61;
	public const int SQUAD_BUTTON_FORMATION_4321 = 62;
	public const int SQUAD_BUTTON_FORMATION_442 = 63;
	public const int SQUAD_BUTTON_TEAMCOLOR = 64;
	/// <summary>
	/// The strategy group is 65, with attack choices 66 to 71 and defence choices 72 to 77.
	/// </summary>
	public const int SQUAD_BUTTON_STRATEGY = 65;
	public const int SQUAD_BUTTON_STRAETEGY_ATTACK_NORMAL = 66;
	public const int SQUAD_BUTTON_STRAETEGY_ATTACK_RIGHT = 67;
	public const int SQUAD_BUTTON_STRAETEGY_ATTACK_LEFT = 68;
	public const int SQUAD_BUTTON_STRAETEGY_ATTACK_SHOOT = 69;
	public const int SQUAD_BUTTON_STRAETEGY_ATTACK_PASS = 70;
	public const int SQUAD_BUTTON_STRAETEGY_ATTACK_CROSS = 71;
	public const int SQUAD_BUTTON_STRAETEGY_DEFENCE_NORMAL = 72;
	public const int SQUAD_BUTTON_STRAETEGY_DEFENCE_PLUS = 73;
	public const int SQUAD_BUTTON_STRAETEGY_DEFENCE_MINUS = 74;
	public const int SQUAD_BUTTON_STRAETEGY_DEFENCE_LEFT = 75;
	public const int SQUAD_BUTTON_STRAETEGY_DEFENCE_RIGHT = 76;
	public const int SQUAD_BUTTON_STRAETEGY_DEFENCE_OFFSIDE_TRAP = 77;
	/// <summary>
	/// The item group is 78, with its three uses at 79 to 81.
	/// </summary>
	public const int SQUAD_BUTTON_ITEM = 78;
	public const int SQUAD_BUTTON_ITEM_USE_ABMAX = 79;
	public const int SQUAD_BUTTON_ITEM_USE_FULLFITNESS = 80;
	public const int SQUAD_BUTTON_ITEM_USE_OUTEND = 81;
	/// <summary>
	/// The sub-option group is 82, with time 83–88, health 89–93, pos 94–98, posab 99–103, and 104
	/// for none.
	/// </summary>
	public const int SQUAD_BUTTON_SUBOPTION = 82;
	public const int SQUAD_BUTTON_SUBOPTION_TIME_1 = 83;
	public const int SQUAD_BUTTON_SUBOPTION_TIME_2 = 84;
	public const int SQUAD_BUTTON_SUBOPTION_TIME_3 = 85;
	public const int SQUAD_BUTTON_SUBOPTION_TIME_4 = 86;
	public const int SQUAD_BUTTON_SUBOPTION_TIME_5 = 87;
	public const int SQUAD_BUTTON_SUBOPTION_TIME_6 = 88;
	public const int SQUAD_BUTTON_SUBOPTION_HEALTH_1 = 89;
	public const int SQUAD_BUTTON_SUBOPTION_HEALTH_2 = 90;
	public const int SQUAD_BUTTON_SUBOPTION_HEALTH_3 = 91;
	public const int SQUAD_BUTTON_SUBOPTION_HEALTH_4 = 92;
	public const int SQUAD_BUTTON_SUBOPTION_HEALTH_5 = 93;
	public const int SQUAD_BUTTON_SUBOPTION_POS_1 = 94;
	public const int SQUAD_BUTTON_SUBOPTION_POS_2 = 95;
	public const int SQUAD_BUTTON_SUBOPTION_POS_3 = 96;
	public const int SQUAD_BUTTON_SUBOPTION_POS_4 = 97;
	public const int SQUAD_BUTTON_SUBOPTION_POS_5 = 98;
	public const int SQUAD_BUTTON_SUBOPTION_POSAB_1 = 99;
	public const int SQUAD_BUTTON_SUBOPTION_POSAB_2 = 100;
	public const int SQUAD_BUTTON_SUBOPTION_POSAB_3 = 101;
	public const int SQUAD_BUTTON_SUBOPTION_POSAB_4 = 102;
	public const int SQUAD_BUTTON_SUBOPTION_POSAB_5 = 103;
	public const int SQUAD_BUTTON_SUBOPTION_NON = 104;
	public const int SQUAD_BUTTON_AUTO = 105;
	public const int SQUAD_BUTTON_SAVE = 106;
	public const int SQUAD_TEAM_BUTTON_OK = 107;
	public const int SQUAD_TEAM_BUTTON_CANCEL = 108;
	public const int SQUAD_TEAM_BUTTON_CLOSE_RETRY = 109;
	public const int SQUAD_TEAM_BUTTON_CLOSE_OK = 110;
	public const int SQUAD_POPUP_OK = 111;
	public const int SQUAD_POPUP_OK_RETRY = 112;
	public const int SQUAD_DESIGNATION = 113;
	public const int POPUP_CLOSE = 8000;
}

/// <summary>
/// Tags SquadDesignation handles: the buttons SSquad forwards to it.
/// </summary>
public enum BUTTON_TAG
{
	/// <summary>
	/// Each member takes the value of the constant it names: 8702, 46, 47 and 48. Casting any other
	/// received int to BUTTON_TAG gives an unnamed value.
	/// </summary>
	BUTTON_SQUAD_SELECT = T3BaseButtonTAG.SQUAD_MOVE_PLAYER,
	BUTTON_INCLUSION = T3BaseButtonTAG.SQUAD_TATIC_OPTION_1,
	BUTTON_DESIGNATION_EXCLUSION = T3BaseButtonTAG.SQUAD_TATIC_OPTION_2,
	BUTTON_DESIGNATION_AUTO = T3BaseButtonTAG.SQUAD_TATIC_OPTION_3,
}

public enum OBJECTTAG
{
	/// <summary>
	/// Values follow by implicit increment, so the members are 1, 2, 3 and 4, and reordering them
	/// swaps their numbers.
	/// </summary>
	TAG_SQUADPLAYER = 1,
	TAG_BUTTON_RELEASE,
	TAG_BUTTON_SETLINEUP,
	TAG_RETURN_BACK,
}

public enum E_BUTTON_TAG
{
	/// <summary>
	/// The members are 17 to 21. A sixth member would get 22, the value of
	/// TAG_STATUSBAR_BACK_BUTTON.
	/// </summary>
	CELL_PLAYER = 17,
	CELL_PLAYER_POPUP,
	SHOP_CARD_BACK,
	SHOP_CARD_FRONT,
	SHOP_CARD_CLOSE,
}

public enum TAG_NUMBER
{
	/// <summary>
	/// The members are 22 to 25, ending just before 26, where T3BaseButtonTAG begins. A new member
	/// added at the end would get 26, the same as SQUAD_TOUCH_PLAYER_UP.
	/// </summary>
	TAG_STATUSBAR_BACK_BUTTON = 22,
	TAG_STATUSBAR_INFO_BUTTON,
	TAG_STATUSBAR_HELP_BUTTON,
	TAG_REGULAR_LIST,
}
