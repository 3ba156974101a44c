using UnityEngine;

using rxForm = vsmDetailTactics;

public class vsmMatchFormation
{
	#region define
	/// <summary>
	/// Seven substitutes plus FMT_MAX_NUM_STARTING gives FMT_MAX_NUM_PLAYER, 18.
	/// </summary>
	public const int FMT_MAX_NUM_SUBST = 7;		// 최대 대기자 수
	public const int FMT_MAX_FORMATION_NAME = 30;

	public const int LOCATION_DEFINE_5_BY_5	= 1;

	#endregion

	#region formation
	
	#region Enum define
	/// <summary>
	/// Order runs from attack to goal; the position index is worked out as line times 3, so
	/// reordering this enum shifts every FMT_POS_IDX.
	/// </summary>
	public enum EFmtLocVertical{
		eFmtLocVerticalFW = 0,
		eFmtLocVerticalAM,
		eFmtLocVerticalMF,
		eFmtLocVerticalDM,
		eFmtLocVerticalDF,
		eFmtLocVerticalGK,
		eFmtLocVerticalMax	
	}
	/// <summary>
	/// The center, left, right order matches the layout within each row of FMT_POS_IDX.
	/// </summary>
	public enum EFmtPosHorizontal{
		eFmtHorizonCenter = 0,
		eFmtHorizonLeft,
		eFmtHorizonRight,
		eFmtHorizonMax	
	}
	/// <summary>
	/// Five lanes, but only the outer two map to a side; the three center lanes all become Center.
	/// </summary>
	public enum EFmtLocHorizontal{
		eFmtLocLeft = 0,
		eFmtLocCenterLeft,
		eFmtLocCenterCenter,
		eFmtLocCenterRight,
		eFmtLocRight,
		eFmtLocHorizontalMax	
	}
	
	public enum EFmtOverlapType{
		eFmtOvrTypeNone = 0,
		eFmtOvrTypeSideDependant,
		eFmtOvrTypeAlways,
		eFmtOvrMax
	}

	#region Attack/Defence Enum.
	public enum EFmtAttDefLine{
		eFmtAttDef_OverFW = 0,
		eFmtAttDef_underFW,
		eFmtAttDef_underAM,
		eFmtAttDef_underMF,
		eFmtAttDef_underDM,
		eFmtAttDef_underDF,
		eFmtAttDef_max
	}
	#endregion
	
	/// <summary>
	/// Rows of three for each EFmtLocVertical line, matching FMT_PLAYER_GET_IDX_POSABIL; GK is 15,
	/// and eFmtLocVerticalMax would give 18, which lies outside this enum.
	/// </summary>
	public enum FMT_POS_IDX
	{
	FMT_POS_FC = 0,
	FMT_POS_FL,
	FMT_POS_FR,
	FMT_POS_AMC,
	FMT_POS_AML,
	FMT_POS_AMR,
	FMT_POS_MC,
	FMT_POS_ML,
	FMT_POS_MR,
	FMT_POS_DMC,
	FMT_POS_DML,
	FMT_POS_DMR,
	FMT_POS_DC,
	FMT_POS_DL,
	FMT_POS_DR,
	FMT_POS_GK		
	}
	#endregion


	#region TYPE Definition.
	#region Tactic Location Information.
	[System.Serializable]
	public class FmtLocation{
		public EFmtLocVertical line;
		public EFmtLocHorizontal seq;
		};
	
	[System.Serializable]
	public class  FmtOverlapping
	{
		public EFmtOverlapType ovrType;
		/// <summary>
		/// Created with the object so that ovrLoc is never null after construction; the array
		/// elements that hold these objects still start out null.
		/// </summary>
		public FmtLocation ovrLoc = new FmtLocation();
		}
	
	#endregion

	#region EXT. Player Auto Change Information.
	/** \brief 플레이어 자동 교체 옵션. */
	[System.Serializable]
	public class PLAYER_AUTO_CHANGE_SET{
		public int		iChangeSetEnabled;								///< 자동 교체 활성화  옵션 : vsmDetailTactics.AutoChangeSet
		/// <summary>
		/// One entry per AutoChangeOption condition. GetHashCode on an int enum returns its numeric
		/// value.
		/// </summary>
		public int[]	iChangeOption = new int[vsmDetailTactics.AutoChangeOption.eAutoChangeOption_total.GetHashCode()];			///< 자동 교체 조건   옵션 : vsmDetailTactics.AutoChangeOption
	}
	/** \brief 플레이어 자동 교체 정보. */
	[System.Serializable]
	public class PLAYER_AUTO_CHANGE{
		public int iIsAllOptionEnable;
		/// <summary>
		/// Only the array is allocated here; its elements start out null until they are filled.
		/// </summary>
		public PLAYER_AUTO_CHANGE_SET[] astAutoChangeSet = new PLAYER_AUTO_CHANGE_SET[vsmDetailTactics.Auto.eAutoChangeSet.GetHashCode()];
	}
	#endregion

	#region public structure
	[System.Serializable]
	public class FmtFormation
	{
		public string strName;							// Formation Name.
		
		// 포메이션에서 사용되는 데이타
		public EFmtAttDefLine		attLine;
		public EFmtAttDefLine		defLine;
		/// <summary>
		/// Array slots start out null; each FmtLocation must be assigned before
		/// FmtLocationToPositinIdx reads it.
		/// </summary>
		public FmtLocation[]	loc_normal = new FmtLocation[rxForm.FMT_MAX_NUM_STARTING];   // player 11 = KICKER
		public FmtOverlapping[]	overlap = new FmtOverlapping[ rxForm.FMT_MAX_NUM_STARTING ];
		public float			overlapLine;	// 오버래핑 허용되는 위치 = 1 * 00.0%~100.00%.
		public float			defLineAttRate;	// 공격 라인 비율 = 0 ~ 00.0%.
		public float			widthRate;		// 포메이션 넓이 = 3.7 ~  4.1  : 0.05 step.
		
		// 포메이션 전술 옵션.
		public int iAtkSimpleStrategyOption;
		public int iDefSimpleStrategyOption;

		// 상세 전술 옵션.
		public int[]			iDetailStrategyOption = new int[ rxForm.StrategyOption.eStrategyOptionMax.GetHashCode() ];		// 전체 공통 설정시 사용되는 변수. 선수 별 적용하지 않는다.
		/// <summary>
		/// Rows are starter indexes 0 to 10; columns follow StrategyOption.
		/// </summary>
		public int[,]			iDetailStrategyOptionPersonal = new int[ rxForm.FMT_MAX_NUM_STARTING, rxForm.StrategyOption.eStrategyOptionMax.GetHashCode() ];	// 선수 별로 선택된 옵션.
		public int[]			iDetailTeamSetPieceOption = new int[ rxForm.TeamSetPiece.eTeamSetPiece_Total.GetHashCode() ];
		public int[,]			iDetailPersonalSetPieceOption = new int[ rxForm.FMT_MAX_NUM_STARTING, rxForm.PersonalSetPiece.ePersonalSetPiece_Total.GetHashCode() ];

		// KEY Player 정보.
		public ulong[]			iKeyPlayerUniqueIndex = new ulong[ rxForm.KeyPlayer.eKeyPlayerKickerKind_Total.GetHashCode() ];
		
		// AUTO_CHANGE OPTION.
		public PLAYER_AUTO_CHANGE	stAutoChange = new PLAYER_AUTO_CHANGE();
	}

	#region Helper function
	public const int FMT_PLAYER_MAX_NUM_POSABIL		= 16; //!< 최대 포메이션 지정 위치 수. ( _FMT_POS_IDX 최대 값을 설정.)
	//! member list 를 소팅하기 위한 키 값을 만드는 함수.
	//! 입력 : 수직, 수평의 ENUM 값을 입력 
	//! 출력 : 소팅을 위해 정해진 Key 값. 이 값들로 정렬 후 player member list에서 선수를 찾는다.
	public static int	FMT_PLAYER_GET_IDX_POSABIL( EFmtLocVertical locVertical, EFmtPosHorizontal posHorizontal )
	{ 
		// For example, DM (3) with Right (2) gives 3*3+2 = 11, which is FMT_POS_DMR.
		return ( ((int)locVertical)*3 + (int)posHorizontal);   
	}
	//! 포메이션 포지션 값을 FMT_POSI_IDX값(각 선수 위치 정보)으로 변환.
	public static FMT_POS_IDX FmtLocationToPositinIdx(FmtLocation pLoc){
		// A null pLoc throws here. A seq outside the named values falls back to FMT_POS_FC.
		switch(pLoc.seq){
			case EFmtLocHorizontal.eFmtLocLeft:
				return (FMT_POS_IDX)FMT_PLAYER_GET_IDX_POSABIL( pLoc.line, EFmtPosHorizontal.eFmtHorizonLeft );
			case EFmtLocHorizontal.eFmtLocCenterLeft: 
			case EFmtLocHorizontal.eFmtLocCenterCenter:
			case EFmtLocHorizontal.eFmtLocCenterRight:
				return (FMT_POS_IDX)FMT_PLAYER_GET_IDX_POSABIL( pLoc.line, EFmtPosHorizontal.eFmtHorizonCenter );
			case EFmtLocHorizontal.eFmtLocRight:
				return (FMT_POS_IDX)FMT_PLAYER_GET_IDX_POSABIL( pLoc.line, EFmtPosHorizontal.eFmtHorizonRight );
			default:
				return FMT_POS_IDX.FMT_POS_FC;
		}
	}
	#endregion
	#endregion
	
	#endregion

	#endregion
}
