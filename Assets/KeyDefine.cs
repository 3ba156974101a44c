/// <summary>
/// 버튼 ID define 
/// 1 [ GENERAL ]
/// 2000 [ CELL ]
/// 3000 [ FIELD ]
/// </summary>
/// 
using UnityEngine;

/// <summary>
/// Integer button IDs kept as compile-time constants, so they can serve as switch case labels;
/// every value in this class is distinct.
/// </summary>
public static class KeyDefine
{
	public const int HOME = 1;
	public const int COMMON_OK = 3;
	
	public const int MAINMENU_OK = 300;
	
	/// <summary>
	/// L1 to L4 step by 10 from 210, which leaves unused numbers between them.
	/// </summary>
	public const int L1 = 210;
	public const int L2 = 220;
	public const int L3 = 230;
	public const int L4 = 240;
	
	public const int CONFIRM_CARD = 301;
	public const int CONFIRM_SQUAD = 311;
	
	/// <summary>
	/// R1 to R5 run consecutively from 321, after CONFIRM_SQUAD at 311.
	/// </summary>
	public const int R1 = 321;
	public const int R2 = 322;
	public const int R3 = 323;
	public const int R4 = 324;
	public const int R5 = 325;


	
	/// <summary>
	/// BOTTOM1_n equals 410 + n for n from 1 to 8.
	/// </summary>
	public const int BOTTOM1_1 = 411;
	public const int BOTTOM1_2 = 412;
	public const int BOTTOM1_3 = 413;
	public const int BOTTOM1_4 = 414;
	public const int BOTTOM1_5 = 415;
	public const int BOTTOM1_6 = 416;
	public const int BOTTOM1_7 = 417;
	public const int BOTTOM1_8 = 418;
	
	/// <summary>
	/// The card face and rotation IDs sit together at 1001 to 1004.
	/// </summary>
	public const int CARD_FRONT		= 1001;
	public const int CARD_BACK		= 1002;
	
	public const int ROTATION_CARD_RIGHT		= 1003;
	public const int ROTATION_CARD_LEFT			= 1004;
	
	public const int CELL = 2000;
		public const int CELL_CHECK = 2100;
	
	public const int FIELD_FORMATION = 3000;
	public const int FIELD_FIELD_PLAYER = 3001;
	public const int FIELD_CHANGE_LINEUP = 3002;
	public const int FIELD_POINT = 3003;
	
	public const int FIELD_TEAM_OPTION = 3004;
		/// <summary>
		/// UPGRADE_STAT_n is 3020 + n for n from 1 to 5, so UPGRADE_STAT_5 is 3025.
		/// </summary>
		public const int UPGRADE_STAT_1 = 3021;
		public const int UPGRADE_STAT_2 = 3022;
		public const int UPGRADE_STAT_3 = 3023;
		public const int UPGRADE_STAT_4 = 3024;
		public const int UPGRADE_STAT_5 = 3025;
		
		public const int UPGRADE_POS_BTN = 3040;
		/// <summary>
		/// UPGRADE_POS_n is 3040 + n: one past UPGRADE_POS_BTN for n = 1, up to 3056 for n = 16.
		/// </summary>
		public const int UPGRADE_POS_1 = 3041;
		public const int UPGRADE_POS_2 = 3042;
		public const int UPGRADE_POS_3 = 3043;
		public const int UPGRADE_POS_4 = 3044;
		public const int UPGRADE_POS_5 = 3045;
		public const int UPGRADE_POS_6 = 3046;
		public const int UPGRADE_POS_7 = 3047;
		public const int UPGRADE_POS_8 = 3048;
		public const int UPGRADE_POS_9 = 3049;
		public const int UPGRADE_POS_10 = 3050;
		public const int UPGRADE_POS_11 = 3051;
		public const int UPGRADE_POS_12 = 3052;
		public const int UPGRADE_POS_13 = 3053;
		public const int UPGRADE_POS_14 = 3054;
		public const int UPGRADE_POS_15 = 3055;
		public const int UPGRADE_POS_16 = 3056;
		
	public const int FIELD_AUTO_LINEUP = 3071;
	
	public const int FIELD_TEAM_STRATEGY = 3073;
	public const int FIELD_TEAM_COLOR = 3075;
	public const int FIELD_TEAM_STRATEGY_SUB = 3076;
	
		/// <summary>
		/// FIELD_TEAM_STRAREGYn is 3080 + n for n from 1 to 6.
		/// </summary>
		public const int FIELD_TEAM_STRAREGY1 = 3081;
		public const int FIELD_TEAM_STRAREGY2 = 3082;
		public const int FIELD_TEAM_STRAREGY3 = 3083;
		public const int FIELD_TEAM_STRAREGY4 = 3084;
		public const int FIELD_TEAM_STRAREGY5 = 3085;
		public const int FIELD_TEAM_STRAREGY6 = 3086;
		
	public const int MEMBER_SORT = 3100;
		/// <summary>
		/// MEMBER_SORT_n is 3100 + n, so MEMBER_SORT_10 reaches 3110.
		/// </summary>
		public const int MEMBER_SORT_1 = 3101;
		public const int MEMBER_SORT_2 = 3102;
		public const int MEMBER_SORT_3 = 3103;
		public const int MEMBER_SORT_4 = 3104;
		public const int MEMBER_SORT_5 = 3105;
		public const int MEMBER_SORT_6 = 3106;
		public const int MEMBER_SORT_7 = 3107;
		public const int MEMBER_SORT_8 = 3108;
		public const int MEMBER_SORT_9 = 3109;
		public const int MEMBER_SORT_10 = 3110;
		
	/// <summary>
	/// USER_DEFINE is 10000, above every other ID in this class.
	/// </summary>
	public const int USER_DEFINE = 10000;
}
