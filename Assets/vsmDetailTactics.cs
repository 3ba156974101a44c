/*
 * Holds the shared constants and enums that describe a formation's detailed tactics: field widths
 * for packing a formation, the slot order of the tactic, key-player, set-piece and
 * auto-substitution option arrays, and the values each slot may take. The class has no methods or
 * state; FmtFormation and the auto-change classes elsewhere in the document size their arrays from
 * these counts. Each enum member's ordinal is an array index or a stored int, so inserting,
 * removing or reordering a member shifts every later value.
 */
using UnityEngine;

//! 상세 전술 관련 login 서버 <-> client 패킷 정의.
public class vsmDetailTactics
{
#region define

	/// <summary>
	/// Used as the first dimension of every per-player array in FmtFormation (loc_normal, overlap,
	/// the personal option grids), so valid starter indices are 0 through 10.
	/// </summary>
	public const int FMT_MAX_NUM_STARTING = 11;
	/// <summary>
	/// Eleven starters plus the seven substitutes of FMT_MAX_NUM_SUBST give this 18.
	/// </summary>
	public const int FMT_MAX_NUM_PLAYER = 18;
	
	// 포메이션 인코딩을 위한 변수.
	public const int FMT_ENC_EFmtLocVertical = 3;
	/// <summary>
	/// If these widths are bits, as the 3-bit comment on the attack/defence line states for its
	/// neighbour, 3 bits hold codes 0..7, enough for the vertical enum's six lines (0..5) and the
	/// horizontal enum's five columns (0..4).
	/// </summary>
	public const int FMT_ENC_EFmtLocHorizontal = 3;
	/// <summary>
	/// The overlap type has three values (0..2), and 2 bits hold 0..3.
	/// </summary>
	public const int FMT_ENC_EFmtOverlapType = 2;
	/// <summary>
	/// Two bits reach only 0..3, while EFmtAttDefLine has six values (0..5).
	/// </summary>
	public const int FMT_ENC_EFmtAttDefLineV1 = 2;	// 0~3 : attLine을 인코딩 하기 위해 사용되었었다.격자 밖으로 전진 선언 O/ 격자 없이 X, ver2부터 미사용. attLine에서 처리 
	/// <summary>
	/// Three bits hold 0..7, which covers all six EFmtAttDefLine values.
	/// </summary>
	public const int FMT_ENC_EFmtAttDefLine = 3;	// EFmtAttDefLine를 3 bit로 표현하도록 수정. ver2부터 사용.
	/// <summary>
	/// A value kept in hundredths needs 101 codes (0 through 100); 7 bits hold 0..127, so for
	/// example 0.37 fits as 37.
	/// </summary>
	public const int FMT_ENC_VirticalDist = 7;	// float value를 0.00 ~ 1를 100개로 나누어 표현
	/// <summary>
	/// Same 7-bit width as the vertical distance, so any other 0..1 value kept in hundredths shares
	/// its range.
	/// </summary>
	public const int FMT_ENC_HundredFloat = 7;	// headTacticPipeLine		defLine

	// 상세 전술 인코딩을 위한 변수.
	public const int FMT_ENC_DetailTacticOption = 4;
	public const int FMT_ENC_INT		 = 4;

	// 키플레이어 및 자동 교체를 위한 변수.
	public const int FMT_ENC_KeyPlayerIndex = 32;
	/// <summary>
	/// AutoChangeSet has two values, Disabled 0 and Enabled 1.
	/// </summary>
	public const int FMT_ENC_AutoChangeEnabled	 = 2;
	/// <summary>
	/// Equals eAutoChangeOption_total, which is also the length of each
	/// PLAYER_AUTO_CHANGE_SET.iChangeOption array.
	/// </summary>
	public const int FMT_ENC_AutoChangeOption	 = 6;

	/// <summary>
	/// Six is the vertical width (3) plus the horizontal width (3), one FmtLocation packed as line
	/// then column.
	/// </summary>
	public const int FMT_ENC_FmtLocation	 = 6;
	/// <summary>
	/// Eight is the overlap type width (2) plus one packed location (6), matching the two members
	/// of FmtOverlapping.
	/// </summary>
	public const int FMT_ENC_FmtOverlapping = 8;

	public const int FMT_ENC_TOTAL_LEN		= 3363;
	public const int FMT_ENC_FMT_LEN 		= 66;

#endregion

#region Public Enum
/// <summary>
/// Each ordinal indexes FmtFormation.iKeyPlayerUniqueIndex; counting from Captain at 0,
/// eKeyPlayerKickerKind_Total comes to 23, which is that array's length. The reserved members keep
/// Total at 23 and later indices fixed.
/// </summary>
public enum KeyPlayer{
	eKeyPlayerKind_Captain					= 0,
	eKeyPlayerKind_PlayerMaker,
	eKeyPlayerKickerKind_Targeter,
	eKeyPlayerKickerKind_PenaltyKicker,
	eKeyPlayerKickerKind_FreeKickerL,
	eKeyPlayerKickerKind_FreeKickerR,
	eKeyPlayerKickerKind_CornerKickerL,
	eKeyPlayerKickerKind_CornerKickerR,				// = 7
	eKeyPlayerKickerKind_ThrowerL,
	eKeyPlayerKickerKind_ThrowerR,
	eKeyPlayerKickerKind_PenaltyKicker2,
	eKeyPlayerKickerKind_PenaltyKicker3,
	eKeyPlayerKickerKind_PenaltyKicker4,
	eKeyPlayerKickerKind_PenaltyKicker5,
	eKeyPlayerKickerKind_PenaltyKicker6,
	eKeyPlayerKickerKind_PenaltyKicker7,
	eKeyPlayerKickerKind_PenaltyKicker8,
	eKeyPlayerKickerKind_PenaltyKicker9,
	eKeyPlayerKickerKind_Reserved1,
	eKeyPlayerKickerKind_Reserved2,
	eKeyPlayerKickerKind_Reserved3,
	eKeyPlayerKickerKind_Reserved4,
	eKeyPlayerKickerKind_Reserved5,
	eKeyPlayerKickerKind_Total
}
public enum KeyPlayerIndex{
	/// <summary>
	/// Equals 11, one past the last starter index 10, so it can never collide with a real starter
	/// slot.
	/// </summary>
	eKeyPlayerIndex_None = FMT_MAX_NUM_STARTING	// null selected.
}
/// <summary>
/// Ordinals index iDetailStrategyOption and the second dimension of iDetailStrategyOptionPersonal.
/// Counting gives PressDefence at 20 and eStrategyOptionMax at 40, so the personal grid is 11 by
/// 40; the dummy members hold places so that the defensive group keeps starting at 20.
/// </summary>
public enum StrategyOption{
	eStrategyOption_PassType = 0,
	eStrategyOption_PassDirection,
	eStrategyOption_CrossFrom,
	eStrategyOption_CrossTarget,
	eStrategyOption_TargeterPassType,
	eStrategyOption_MidShoot,
	eStrategyOption_Dribble,
	eStrategyOption_ThroughPass,
	eStrategyOption_Overlapping,
	eStrategyOption_Cross,
	eStrategyOption_WidePlay,
	eStrategyOption_OffensiveLineDepth,
	eStrategyOption_OffensiveTempo,
	eStrategyOption_OffensiveWidth,
	eStrategyOption_Dummy6,
	eStrategyOption_Dummy7,
	eStrategyOption_Dummy8,
	eStrategyOption_Dummy9,
	eStrategyOption_Dummy10,
	eStrategyOption_Dummy11,
	eStrategyOption_PressDefence,
	eStrategyOption_LocalOrMantoManDefence,
	eStrategyOption_DefenceLine,
	eStrategyOption_Tackle,
	eStrategyOption_TacklePower,
	eStrategyOption_FormationWidth,
	eStrategyOption_PlayTempo,
	eStrategyOption_OffsideTrap,
	eStrategyOption_CounterAttack,
	eStrategyOption_Dummy12,
	eStrategyOption_Dummy13,
	eStrategyOption_Dummy14,
	eStrategyOption_Dummy15,
	eStrategyOption_Dummy16,
	eStrategyOption_Dummy17,
	eStrategyOption_Dummy18,
	eStrategyOption_Dummy19,
	eStrategyOption_Dummy20,
	eStrategyOption_Dummy21,
	eStrategyOption_Dummy22,
	eStrategyOptionMax
}
/// <summary>
/// These value enums are stored as plain ints in the option arrays; a freshly allocated int array
/// is all zeros, so every untouched slot reads as the FollowTeam member.
/// </summary>
public enum Strategy_PassType {
	eStrategy_PassType_FollowTeam = 0,
	eStrategy_PassType_Short,
	eStrategy_PassType_Normal,
	eStrategy_PassType_Long,
	eStrategy_PassType_Direct,
	eStrategy_PassType_Mix,
	eStrategy_PassType_Total,
}
public enum Strategy_AttackDirection{
	eStrategy_AttackDirection_FollowTeam = 0,
	eStrategy_AttackDirection_Left,			// 공격 방향 좌.
	eStrategy_AttackDirection_Right,		// 공격 방향 우.
	eStrategy_AttackDirection_Center,		// 공격 방향 센터.
	eStrategy_AttackDirection_Side,			// 공격 방향 사이드.
	eStrategy_AttackDirection_Mix,			// 공격 방향 혼합.
	eStrategy_AttackDirection_Total,
}
public enum Strategy_CrossFrom{
	eStrategy_CrossFrom_FollowTeam = 0,
	eStrategy_CrossFrom_Side,
	eStrategy_CrossFrom_Far,
	eStrategy_CrossFrom_Mix,
	eStrategy_CrossFrom_Total,
}
public enum Strategy_CrossTarget{
	eStrategy_CrossTarget_FollowTeam = 0,
	eStrategy_CrossTarget_CloseGoalPost,
	eStrategy_CrossTarget_ParGoalPost,
	eStrategy_CrossTarget_CenterPenalty,
	eStrategy_CrossTarget_Mix,
	eStrategy_CrossTarget_Total,
}
public enum Strategy_TargeterPassType{
	eStrategy_TargeterPassType_FollowTeam = 0,
	eStrategy_TargeterPassType_Head,
	eStrategy_TargeterPassType_Foot,
	eStrategy_TargeterPassType_Close,
	eStrategy_TargeterPassType_Mix,
	eStrategy_TargeterPassType_Total,
}
/// <summary>
/// Dribble, ThroughPass, Overlapping and Tackle below use the same four codes 0..3 in the same
/// order, so a stored int means the same frequency across those options.
/// </summary>
public enum Strategy_Common{
	eStrategy_Common_FollowTeam = 0,
	eStrategy_Common_Always,		// (확률) 항상.
	eStrategy_Common_Often,			// (확률) 자주.
	eStrategy_Common_AlmostNot,		// (확률) 거의 안 함.
	eStrategy_Common_Total,
}
/// <summary>
/// Explicit values keep the codes equal to Strategy_Common's 1..3 even though the middle member is
/// Chance rather than Often.
/// </summary>
public enum Strategy_MidShoot{
	eStrategy_MidShoot_FollowTeam = 0,
		eStrategy_MidShoot_Always = 1,		//!< 슈팅.
		eStrategy_MidShoot_Chance = 2,		//!< 기회가 되면으로 변경.
		eStrategy_MidShoot_AlmostNot = 3,	//!< 거의안함
	eStrategy_MidShoot_Total,
}
public enum Strategy_Dribble{
	eStrategy_Dribble_FollowTeam = 0,
	eStrategy_Dribble_Always,
	eStrategy_Dribble_Often,
	eStrategy_Dribble_AlmostNot,
	eStrategy_Dribble_Total,
}
	
public enum Strategy_ThroughPass{
	eStrategy_ThroughPass_FollowTeam = 0,
	eStrategy_ThroughPass_Always,
	eStrategy_ThroughPass_Often,
	eStrategy_ThroughPass_AlmostNot,
	eStrategy_ThroughPass_Total,
}
public enum Strategy_Overlapping{
	eStrategy_Overlapping_FollowTeam = 0,
	eStrategy_Overlapping_Always,
	eStrategy_Overlapping_Often,
	eStrategy_Overlapping_AlmostNot,
	eStrategy_Overlapping_Total,
}
/// <summary>
/// Unlike its neighbours this enum has no FollowTeam member, so a zeroed slot reads as
/// CenterToSide.
/// </summary>
public enum Strategy_WidePlay{
	eStrategy_WidePlay_CenterToSide		= 0,
	eStrategy_WidePlay_SideToCenter		= 1,
	eStrategy_WidePlay_SideOnly			= 2,
	eStrategy_WidePlay_Basic			= 3,
	eStrategy_WidePlay_Mix				= 4,
	eStrategy_WidePlay_Total			= 5,
}
/// <summary>
/// Codes 2..5 map in order to 40, 60, 80 and 100, with Penalty at 1 below them; Total is 6.
/// </summary>
public enum StrategyOption_PressDefence{
	eStrategyOption_PressDefence_FollowTeam		= 0,
	eStrategyOption_PressDefence_Penalty		= 1,
	eStrategyOption_PressDefence_40				= 2,
	eStrategyOption_PressDefence_60				= 3,
	eStrategyOption_PressDefence_80				= 4,
	eStrategyOption_PressDefence_100			= 5,
	eStrategyOption_PressDefence_Total	,
};
	
public enum Strategy_Tackle{
	eStrategy_Tackle_FollowTeam = 0,
	eStrategy_Tackle_Always,
	eStrategy_Tackle_Often,
	eStrategy_Tackle_AlmostNot,
	eStrategy_Tackle_Total,
}
public enum Strategy_TacklePower{
	eStrategy_TacklePower_FollowTeam = 0,
	eStrategy_TacklePower_Powerful,
	eStrategy_TacklePower_Normal,
	eStrategy_TacklePower_Weak,
	eStrategy_TacklePower_Total,
}
public enum Strategy_OffsideTrap{
	eStrategy_OffsideTrap_FollowTeam = 0,
	eStrategy_OffsideTrap_Use,
	eStrategy_OffsideTrap_NotUse,
	eStrategy_OffsideTrap_Total,
}

public enum Strategy_CounterAttack{
	eStrategy_CounterAttack_FollowTeam = 0,
	eStrategy_CounterAttack_Use,
	eStrategy_CounterAttack_NotUse,
	eStrategy_CounterAttack_Total,
}

public enum StrategyOption_LocalOrMantoManDefence{
	eStrategyOption_LocalOrMantoManDefence_FollowTeam		= 0,
	eStrategyOption_LocalOrMantoManDefence_Local			= 1,
	eStrategyOption_LocalOrMantoManDefence_ManToMan			= 2,
	eStrategyOption_LocalOrMantoManDefence_Total	,
};

/// <summary>
/// Codes 1..5 run from most defensive to most offensive, so a larger code means a higher line.
/// </summary>
public enum Strategy_DefenceLine {
	eStrategy_DefenceLine_FollowTeam		= 0,
	eStrategy_DefenceLine_MostDefencive		= 1,
	eStrategy_DefenceLine_Defencive			= 2,
	eStrategy_DefenceLine_Normal			= 3,
	eStrategy_DefenceLine_Offencive			= 4,
	eStrategy_DefenceLine_MostOffencive		= 5,
	eStrategy_DefenceLine_Total,
}
	
/// <summary>
/// The order runs from widest at 1 to narrowest at 5, the reverse of how the code grows.
/// </summary>
public enum Strategy_FormationWidth{
	eStrategy_FormationWidth_FollowTeam		= 0,
	eStrategy_FormationWidth_VeryWide		= 1,	//!< 매우 넓게
	eStrategy_FormationWidth_Wide			= 2,	//!< 넓게
	eStrategy_FormationWidth_Normal			= 3,	//!< 보통
	eStrategy_FormationWidth_Narrow			= 4,	//!< 조금 좁게
	eStrategy_FormationWidth_VeryNarrow		= 5,	//!< 매우 좁게
	eStrategy_FormationWidth_Total,
}
public enum Strategy_PlayTempo{
	eStrategy_PlayTempo_FollowTeam		= 0,
	eStrategy_PlayTempo_Fast			= 1,
	eStrategy_PlayTempo_Slow			= 2,
	eStrategy_PlayTempo_Normal			= 3,
	eStrategy_PlayTempo_Total,
}
/// <summary>
/// Ordinals index iDetailTeamSetPieceOption, whose length is Total, 6; the members come in
/// left/right pairs, and slot 0 of a fresh array reads as the first member of the matching value
/// enum.
/// </summary>
public enum TeamSetPiece{
	eTeamSetPiece_FreeKickL 		= 0,
	eTeamSetPiece_FreeKickR,
	eTeamSetPiece_CornerKickL,
	eTeamSetPiece_CornerKickR,
	eTeamSetPiece_ThrowInKickL,
	eTeamSetPiece_ThrowInKickR,
	eTeamSetPiece_Total,
}
	
public enum TeamSetPiece_FreeKick{
	eTeamSetPiece_FreeKick_ShortPass		= 0,
	eTeamSetPiece_FreeKick_LongPass,
	eTeamSetPiece_FreeKick_CloseGoalPost,
	eTeamSetPiece_FreeKick_FarGoalPost,
	eTeamSetPiece_FreeKick_Center,
	eTeamSetPiece_FreeKick_HeadingTarget,
	eTeamSetPiece_FreeKick_Mix,
	eTeamSetPiece_FreeKick_Total,
}

public enum TeamSetPiece_CornerKick{
	eTeamSetPiece_CornerKick_ShortPass		= 0,
	eTeamSetPiece_CornerKick_CloseGoalPost,
	eTeamSetPiece_CornerKick_FarGoalPost,
	eTeamSetPiece_CornerKick_Penalty,
	eTeamSetPiece_CornerKick_GoalArea,
	eTeamSetPiece_CornerKick_Mix,
	eTeamSetPiece_CornerKick_Total,
}

public enum TeamSetPiece_ThrowIn{
	eTeamSetPiece_ThrowIn_Short		= 0,
	eTeamSetPiece_ThrowIn_Long,
	eTeamSetPiece_ThrowIn_Fast,
	eTeamSetPiece_ThrowIn_Mix,
	eTeamSetPiece_ThrowIn_Total,
}

/// <summary>
/// Total, 6, is the second dimension of iDetailPersonalSetPieceOption, giving each of the 11
/// starters one slot per attacking or defending set piece.
/// </summary>
public enum PersonalSetPiece {
	ePersonalSetPiece_FreeKickAtk					= 0,
	ePersonalSetPiece_FreeKickDef,
	ePersonalSetPiece_CornerKickAtk,
	ePersonalSetPiece_CornerKickDef,
	ePersonalSetPiece_ThrowInKickAtk,
	ePersonalSetPiece_ThrowInKickDef,	
	ePersonalSetPiece_Total,
}

public enum PersonalSetPiece_FreeKickAtk {
	ePersonalSetPiece_FreeKickAtk_Defence			= 0,
	ePersonalSetPiece_FreeKickAtk_ReadyAttack		= 1,
	ePersonalSetPiece_FreeKickAtk_FakeWall			= 2,
	ePersonalSetPiece_FreeKickAtk_DisturbGK			= 3,
	ePersonalSetPiece_FreeKickAtk_BehindKicker		= 4,
	ePersonalSetPiece_FreeKickAtk_Total,
}

public enum PersonalSetPiece_FreeKickDef {
	ePersonalSetPiece_FreeKickDef_Mark				= 0,
	ePersonalSetPiece_FreeKickDef_HalfLine			= 1,
	ePersonalSetPiece_FreeKickDef_Wall				= 2,
	ePersonalSetPiece_FreeKickDef_CloseGoalPost		= 3,
	ePersonalSetPiece_FreeKickDef_FarGoalPost		= 4,
	ePersonalSetPiece_FreeKickDef_InPenaltyBox		= 5,
	ePersonalSetPiece_FreeKickDef_Total,
}

public enum PersonalSetPiece_CornerKickAtk {
	ePersonalSetPiece_CornerKickAtk_Defence				= 0,
	ePersonalSetPiece_CornerKickAtk_ReadyAttack			= 1,
	ePersonalSetPiece_CornerKickAtk_DisturbGK			= 2,
	ePersonalSetPiece_CornerKickAtk_BehindKicker		= 3,
	ePersonalSetPiece_CornerKickAtk_ClosePost			= 4,
	ePersonalSetPiece_CornerKickAtk_FarPost				= 5,
	ePersonalSetPiece_CornerKickAtk_LooseBall			= 6,
	ePersonalSetPiece_CornerKickAtk_Penalty				= 7,
	ePersonalSetPiece_CornerKickAtk_Total,
}


public enum PersonalSetPiece_CornerKickDef {
	ePersonalSetPiece_CornerKickDef_Mark				= 0,
	ePersonalSetPiece_CornerKickDef_HalfLine			= 1,
	ePersonalSetPiece_CornerKickDef_CloseGoalPost		= 2,
	ePersonalSetPiece_CornerKickDef_FarGoalPost			= 3,
	ePersonalSetPiece_CornerKickDef_CloseKicker			= 4,
	ePersonalSetPiece_CornerKickDef_Penalty				= 5,
	ePersonalSetPiece_CornerKickDef_Total,
}

public enum PersonalSetPiece_ThrowInAtk {
	ePersonalSetPiece_ThrowInAtk_NearThrower			= 0,
	ePersonalSetPiece_ThrowInAtk_ReadyAttack			= 1,
	ePersonalSetPiece_ThrowInAtk_Defence				= 2,
	/// <summary>
	/// This count member, 3, closes the attacking throw-in values 0..2.
	/// </summary>
	ePersonalSetPiece_ThrowIn_Total,	
}

public enum PersonalSetPiece_ThrowInDef {
	ePersonalSetPiece_ThrowInDef_NearThrower			= 0,
	ePersonalSetPiece_ThrowInDef_Defence				= 1,
	ePersonalSetPiece_ThrowInDef_MarkPlayer				= 2,
	ePersonalSetPiece_ThrowInDef_Total,
}

public enum SSAtkOption {
	eStrategySimpleAtkOption_AllAttack		= 0,
	eStrategySimpleAtkOption_CenterPress	= 1,
	eStrategySimpleAtkOption_Normal			= 2,
	eStrategySimpleAtkOption_AllPress		= 3,
	eStrategySimpleAtkOption_Technical		= 4,
	eStrategySimpleAtkOption_Total,
}
/// <summary>
/// The values run 0..4, and there is no count member to size an array or bound a loop by.
/// </summary>
public enum SSAtkOption2{
	eStrategySimpleAtkOption_All			= 0,
	eStrategySimpleAtkOption_Side			= 1,
	eStrategySimpleAtkOption_Center			= 2,
	eStrategySimpleAtkOption_Air			= 3,
	eStrategySimpleAtkOption_Control		= 4,
}

public enum SSDefOption {
	eStrategySimpleDefOption_LockDefence	= 0,
	eStrategySimpleDefOption_AllDefence		= 1,
	eStrategySimpleDefOption_Normal			= 2,
	eStrategySimpleDefOption_Counter		= 3,
	eStrategySimpleDefOption_PressDef		= 4,
	eStrategySimpleDefOption_Total,
}
/// <summary>
/// The values run 0..4, and there is no count member to size an array or bound a loop by.
/// </summary>
public enum SSDefOption2{
	eStrategySimpleDefOption_All			= 0,
	eStrategySimpleDefOption_Press			= 1,
	eStrategySimpleDefOption_Local			= 2,
	eStrategySimpleDefOption_ManToMan		= 3,
	eStrategySimpleDefOption_DoubleTeam		= 4,
}

	//! ver1.0 tactics detail option value.
	public enum Auto {
		/// <summary>
		/// Sizes PLAYER_AUTO_CHANGE.astAutoChangeSet, so that array holds six references, each null
		/// until assigned.
		/// </summary>
		eAutoChangeSet = 6,		//!< 교체 선수 대상 선정.
	}
	/// <summary>
	/// Disabled is 0, so a new PLAYER_AUTO_CHANGE_SET, whose iChangeSetEnabled starts at 0, reads
	/// as disabled.
	/// </summary>
	public enum AutoChangeSet {
		eAutoChangeSet_Disabled	= 0,	//!< 교체 기능 비활성화.
		eAutoChangeSet_Enabled	= 1,	//!< 교체 기능 활성화.
		eAutoChangeSet_Total, 
	}
	/// <summary>
	/// Ordinals index iChangeOption, whose length is the total of 6, including the two reserved
	/// slots at 4 and 5; each slot presumably holds a value from the matching enum below.
	/// </summary>
	public enum AutoChangeOption	// ver2.0
	{
		eAutoChangeOption_TIME				= 0,	//!< 교체 조건 - 시간.
		eAutoChangeOption_HP					= 1,	//!< 교체 조건 - head point.
		eAutoChangeOption_POSITION		= 2,	//!< 교체 조건 - 포지션별.
		eAutoChangeOption_POSITION_ABILITY		= 3,	//!< 교체 조건 - 포지션 능력별.
		eAutoChangeOption_5_reserved			= 4,		//!< 교체 조건5 (예약됨)
		eAutoChangeOption_6_reserved			= 5,		//!< 교체 조건6 (예약됨)
		eAutoChangeOption_total					= 6,
	}
	/// <summary>
	/// Codes 0..2 are the first half and 3..5 the second, each rising in ten-minute steps, so code
	/// 4 means 20 minutes into the second half.
	/// </summary>
	public enum AutoChangeOption_TIME	// ver2.0
	{
		eAutoChangeOption_TIME_1stHalf10Min			= 0,	//!< 전반 10분
		eAutoChangeOption_TIME_1stHalf20Min			= 1,	//!< 전반 20분
		eAutoChangeOption_TIME_1stHalf30Min			= 2,	//!< 전반 30분
		eAutoChangeOption_TIME_2ndHalf10Min			= 3,	//!< 후반 10분
		eAutoChangeOption_TIME_2ndHalf20Min			= 4,	//!< 후반 20분
		eAutoChangeOption_TIME_2ndHalf30Min			= 5,	//!< 후반 30분
		eAutoChangeOption_TIME_Total					= 6,
	}
	/// <summary>
	/// The threshold falls as the code rises: percent = 90 − 10 × code, so code 2 gives 70% and
	/// code 4 gives 50%.
	/// </summary>
	public enum AutoChangeOption_HP	// ver2.0
	{
		eAutoChangeOption_HP_90				= 0,	//!< HP 90%
		eAutoChangeOption_HP_80				= 1,	//!< HP 80%
		eAutoChangeOption_HP_70				= 2,	//!< HP 70%
		eAutoChangeOption_HP_60				= 3,	//!< HP 60%
		eAutoChangeOption_HP_50				= 4,	//!< HP 50%
		eAutoChangeOption_HP_Total					= 5,
	}
	/// <summary>
	/// ALL is 0, so a zeroed slot covers every position group.
	/// </summary>
	public enum AutoChangeOption_POSITION	// ver2.0
	{
		eAutoChangeOption_POSITION_ALL				= 0,	//!< 전체
		eAutoChangeOption_POSITION_FW				= 1,	//!< 전방 공격수
		eAutoChangeOption_POSITION_MF				= 2,	//!< 중앙 미드필더
		eAutoChangeOption_POSITION_DF				= 3,	//!< 후방 수비수
		eAutoChangeOption_POSITION_GK				= 4,	//!< 골키퍼
		eAutoChangeOption_POSITION_Total					= 5,
	}
	public enum AutoChangeOption_POSITION_ABILITY	// ver2.0
	{
		eAutoChangeOption_POSITION_ABILITY_A		= 0,	//!< A 능력치
		eAutoChangeOption_POSITION_ABILITY_B		= 1,	//!< B 능력치
		eAutoChangeOption_POSITION_ABILITY_C		= 2,	//!< C 능력치
		eAutoChangeOption_POSITION_ABILITY_D		= 3,	//!< D 능력치
		eAutoChangeOption_POSITION_ABILITY_E		= 4,	//!< E 능력치
		eAutoChangeOption_POSITION_ABILITY_Total			= 5,
	}

#endregion

}
