using UnityEngine;
using System.Collections.Generic;
using Defines;
using System.Linq;

/// <summary>
/// Lays out starters on a 5 by 5 grid plus a goalkeeper row, and bench players on a side grid.
/// aiLineCenter is shared state rebuilt by each entry point.
/// </summary>
public class SquadFieldUtil 
{
	// Local
	int[]	aiLineCenter = new int[6];
	
	// ★ 5*5 그리드 위치별 포지션 적합도 Index (마지막 줄은 GK) ★ 
	int[,]	aiPosAbIndex = new int[,]{{ 2  , 0  , 0  , 0  , 1 }, //사이드 윙 배치 AWL AMCL PMCL AMCR AWR
									  { 5  , 3  , 3  , 3  , 4 }, //사이드 윙 배치 - FWL FMCL FMCL FMCR FWR
									  { 8  , 6  , 6  , 6  , 7 }, //중앙 로우 배치 - LHL DMC LMC RMC RHL
									  { 11 , 9  , 9  , 9  , 10}, //사이드 백 배치 - RWBL DMCL DMC DMCR RWBR
									  { 14 , 12 , 12 , 12 , 13}, //사이드 백 배치 - LBL DCL DC DCR RBR 
									  { -1 , 15 , 15 , 15 , -1}, //사이드 백 배치 - -- GK --
								     };

	
	
	#region Public Function..
	/// <summary>
	/// Sets the squad field league 함수 - SquadScene의 UI 정보에 SquadField에 포메이션 정보가 명시된 위치값을 선수가 올바르게 표기.
	/// </summary>
	/// <param name="listFieldGo">List field go.</param>
	/// <param name="listPlayerField">List player field.</param>
	/// <param name="FmtFormation">Fmt formation.</param>
	/// <param name="listPlayer">List player.</param>
	public void SetSquadFieldLeague( ref List<GameObject> listFieldGo , ref List<SquadField.STSquadFieldPlayer> listPlayerField , vsmMatchFormation.FmtFormation FmtFormation , List<STPlayer> listPlayer )
	{
		// Clears the centre flags left over from the previous formation.
		for( int i=0 ; i<6 ; i++ ) { 
			aiLineCenter[i] = 0;
		}
		
		for( int i=0 ; i<11 ; i++ ) {
			// ★ 센터 배치가 있는 라인 표시 ★
			if( FmtFormation.loc_normal[i].seq == vsmMatchFormation.EFmtLocHorizontal.eFmtLocCenterCenter ) {
				// A row with a centre-centre player uses five evenly spaced columns; other rows
				// spread four columns wider.
				aiLineCenter[(int)FmtFormation.loc_normal[i].line] = 1;
			}
		}
		
		listPlayerField.Clear();
		
		// 선발 선수 셋팅
		List<STPlayer> 	listTempPlayer = listPlayer.Where( row => row.iTeamFormatIdx1 >= 0 && row.iTeamFormatIdx1 < 11 ).ToList();
		// Sorted so the starters are in formation order and each matches listFieldGo[i].
		listTempPlayer.Sort( (a , b) => a.iTeamFormatIdx1.CompareTo(b.iTeamFormatIdx1) );
		
		for( int i=0 ; i<listTempPlayer.Count ; i++ ) {
			// This assumes listFieldGo has at least 18 objects: 11 starters and then 7 bench
			// players.
			listPlayerField.Add ( CreatePlayerStarting( listTempPlayer[i] , listTempPlayer[i].iTeamFormatIdx1 , FmtFormation , i , listFieldGo[i] , E_LINEUP.LEAGUE ));
		}
		
		// 후보 선수 셋팅
		List<STPlayer> 	listTempPlayerSub = listPlayer.Where( row => row.iTeamFormatIdx1 >= 11 && row.iTeamFormatIdx1 < 18 ).ToList();
		for( int i=0 ; i<listTempPlayerSub.Count ; i++ ) {
			// Only seven bench players are created, since the bench game objects start at offset
			// 11.
			if( i < 7 ) { 
				listPlayerField.Add ( CreatePlayerSub( listTempPlayerSub[i] , listTempPlayerSub[i].iTeamFormatIdx1 , i , listFieldGo[i+11] , E_LINEUP.LEAGUE ));
			}
		}
	}
	
	/// <summary>
	/// Free 라인업 기준으로 SquadField에 포메이션 정보가 명시된 위치값을 선수가 올바르게 표기.
	/// </summary>
	/// <param name="listFieldGo">List field go.</param>
	/// <param name="listPlayerField">List player field.</param>
	/// <param name="FmtFormation">Fmt formation.</param>
	/// <param name="listPlayer">List player.</param>
	public void SetSquadFieldFree( ref List<GameObject> listFieldGo , ref List<SquadField.STSquadFieldPlayer> listPlayerField , vsmMatchFormation.FmtFormation FmtFormation , List<STPlayer> listPlayer )
	{
		for( int i=0 ; i<6 ; i++ ) { 
			aiLineCenter[i] = 0;
		}
		
		for( int i=0 ; i<11 ; i++ ) {
			// 센터 배치가 있는 라인 표시 
			if( FmtFormation.loc_normal[i].seq == vsmMatchFormation.EFmtLocHorizontal.eFmtLocCenterCenter ) {
				aiLineCenter[(int)FmtFormation.loc_normal[i].line] = 1;
			}
		}
		
		listPlayerField.Clear();
		
		// 선발 선수 셋팅
		List<STPlayer> 	listTempPlayer = listPlayer.Where( row => row.iTeamFormatIdx2 >= 0 && row.iTeamFormatIdx2 < 11 ).ToList();
		listTempPlayer.Sort( (a , b) => a.iTeamFormatIdx2.CompareTo(b.iTeamFormatIdx2) );
		
		for( int i=0 ; i<listTempPlayer.Count ; i++ ) {
			listPlayerField.Add ( CreatePlayerStarting( listTempPlayer[i] , listTempPlayer[i].iTeamFormatIdx2 , FmtFormation , i , listFieldGo[i] , E_LINEUP.FREE ));
		}
		
		// 후보 선수 셋팅
		List<STPlayer> 	listTempPlayerSub = listPlayer.Where( row => row.iTeamFormatIdx2 >= 11 && row.iTeamFormatIdx2 < 18 ).ToList();
		for( int i=0 ; i<listTempPlayerSub.Count ; i++ ) {
			if( i < 7 ) { 
				listPlayerField.Add ( CreatePlayerSub( listTempPlayerSub[i] , listTempPlayerSub[i].iTeamFormatIdx2 , i , listFieldGo[i+11] , E_LINEUP.FREE ));
			}
		}
	}
	
	/// <summary>
	/// ★ [SquadScene UI] ★ 선발 선수를 포메이션 위치에 배치하고 위치별 적합도 Index를 산출한다. 
	/// </summary>
	/// <param name="stPlayer">St player.</param>
	/// <param name="iTeamFormatIdx">I team format index.</param>
	/// <param name="FmtFormation">Fmt formation.</param>
	/// <param name="iIndex">I index.</param>
	/// <param name="go">Go.</param>
	/// <param name="_eLineUp">E line up.</param>
	private SquadField.STSquadFieldPlayer CreatePlayerStarting( STPlayer stPlayer ,
                                                                int iTeamFormatIdx ,
	                                                            vsmMatchFormation.FmtFormation FmtFormation ,
	                                                            int iIndex , GameObject go , E_LINEUP _eLineUp )
	{
		SquadField.STSquadFieldPlayer stSquadFieldPlayer = new SquadField.STSquadFieldPlayer();

		stSquadFieldPlayer._stPlayer  		 = stPlayer;										// 로스터의 선수 데이터
		stSquadFieldPlayer._iTeamFormatIdx 	 = iTeamFormatIdx;									// 0부터 시작 0~10	- SquadField에 올릴 선수 idx
		// seq is the column (0 to 4) and line is the row. For column 3 in row 4, the index is
		// 4*5+3 = 23.
		stSquadFieldPlayer._iType2IndexX 	 = (int)FmtFormation.loc_normal[stSquadFieldPlayer._iTeamFormatIdx].seq;
		stSquadFieldPlayer._iType2IndexY 	 = (int)FmtFormation.loc_normal[stSquadFieldPlayer._iTeamFormatIdx].line;
		
		// ★ 0~24까지. 5*5 그리드에서의 위치 Index   
		stSquadFieldPlayer._iType2Index 	 = stSquadFieldPlayer._iType2IndexY * 5 + stSquadFieldPlayer._iType2IndexX;		
		
		// 센터 배치가 있는 라인이면 90 간격, 아니면 120 간격
		if( aiLineCenter[stSquadFieldPlayer._iType2IndexY] == 1 ) {
			// A centre row puts columns 0 to 4 at x 180, 90, 0, -90 and -180.
			stSquadFieldPlayer._iType2X = 180 - stSquadFieldPlayer._iType2IndexX * 90;
		}
		else {
			if( stSquadFieldPlayer._iType2IndexX < 2 ) {
				stSquadFieldPlayer._iType2X = 180 - stSquadFieldPlayer._iType2IndexX * 120;
			}
			else {
				// Without a centre player, column 2 is skipped, giving x 180, 60, -60 and -180.
				// Column 2 would give 60 and overlap column 1.
				stSquadFieldPlayer._iType2X = 180 - (stSquadFieldPlayer._iType2IndexX -1) * 120;
			}
		}
		// Rows step down 96 units from y 240, so row 5 (the goalkeeper row) sits at -240.
		stSquadFieldPlayer._iType2Y = 240 - stSquadFieldPlayer._iType2IndexY * 96;		
		
		stSquadFieldPlayer._iType1Index = GetPosAbIndex( stSquadFieldPlayer._iType2IndexX , stSquadFieldPlayer._iType2IndexY );
		
		stSquadFieldPlayer._go = go;
		SquadPlayer temp = stSquadFieldPlayer._go.GetComponent<SquadPlayer>();
		temp.SetSquadPlayer( "Player/SquadPlayer" , stSquadFieldPlayer , _eLineUp );
	
		// Players start below the pitch at y -450, each 10 units nearer in z so later cards draw
		// on top. _fDistance feeds the slide-in toward the target.
		stSquadFieldPlayer._go.transform.localPosition = new Vector3( 0 , -450 , -10 * iIndex - 50 );
		stSquadFieldPlayer._vecTargetPosition = new Vector3( stSquadFieldPlayer._iType2X , stSquadFieldPlayer._iType2Y , stSquadFieldPlayer._go.transform.localPosition.z );
		stSquadFieldPlayer._fDistance = Vector3.Distance ( stSquadFieldPlayer._go.transform.localPosition , stSquadFieldPlayer._vecTargetPosition );
		
		return stSquadFieldPlayer;
	}
		
	/// <summary>
	/// Creates the player sub. - SquadField에 배치된 후보 선수의 위치값을 산출하기.
	/// </summary>
	/// <returns>The player sub.</returns>
	/// <param name="stPlayer">St player.</param>
	/// <param name="iTeamFormatIdx">I team format index.</param>
	/// <param name="iIndex">I index.</param>
	/// <param name="go">Go.</param>
	/// <param name="_eLineUp">E line up.</param>
	private SquadField.STSquadFieldPlayer CreatePlayerSub( STPlayer stPlayer , int iTeamFormatIdx , int iIndex , GameObject go , E_LINEUP _eLineUp )
	{
		SquadField.STSquadFieldPlayer stSquadFieldPlayer = new SquadField.STSquadFieldPlayer();

		stSquadFieldPlayer._stPlayer  		 = stPlayer;										// 로스터의 선수 데이터
		stSquadFieldPlayer._iTeamFormatIdx 	 = iTeamFormatIdx;									// 후보 선수 idx 11~17
		
		// 11번은 고정 위치, 12~17번은 3열 그리드
		if( iTeamFormatIdx == 11 ) {
			// Bench number 11 takes column 2, row 2 of the side grid. Numbers 12 to 17 fill a
			// 3-wide grid, e.g. 16 goes to column 1, row 1.
			stSquadFieldPlayer._iType2IndexX = 2;
			stSquadFieldPlayer._iType2IndexY = 2;
		}
		else {
			int iTemp = iTeamFormatIdx-12;
			stSquadFieldPlayer._iType2IndexX = iTemp % 3;
			stSquadFieldPlayer._iType2IndexY = iTemp / 3;
		}
		// -1 marks the player as not on the field grid; the move overlays rely on this value.
		stSquadFieldPlayer._iType2Index = -1;
		
		// ★ SquadField에 로스터 후보 선수에 위치값 설정하기 ★ 
		stSquadFieldPlayer._iType2X = 295 + stSquadFieldPlayer._iType2IndexX * 93;
		stSquadFieldPlayer._iType2Y = -50 - stSquadFieldPlayer._iType2IndexY * 95;
		
		stSquadFieldPlayer._iType1Index = iIndex;
		
		stSquadFieldPlayer._go = go;
		SquadPlayer temp = stSquadFieldPlayer._go.GetComponent<SquadPlayer>();
		temp.SetSquadPlayer( "Player/SquadPlayer" , stSquadFieldPlayer , _eLineUp );
		
		stSquadFieldPlayer._vecTargetPosition = new Vector3( stSquadFieldPlayer._iType2X , stSquadFieldPlayer._iType2Y , stSquadFieldPlayer._go.transform.localPosition.z );
		// Bench players are not animated in, so their distance is 0.
		stSquadFieldPlayer._fDistance = 0;
		
		return stSquadFieldPlayer;
	}
		
	/// <summary>
	/// SquadField에 포메이션에 따른 선수 변화 - 선택한 포메이션 정보에 따라서 선발 선수의 위치 정보를 다시 계산하는 행위.
	/// </summary>
	/// <param name="listPlayerField">List player field.</param>
	/// <param name="iFormationIndex">I formation index.</param>
	/// <param name="_eLineUp">E line up.</param>
	public void SetSquadFieldFormation( ref List<SquadField.STSquadFieldPlayer> listPlayerField , int iFormationIndex , E_LINEUP _eLineUp )
	{		
		// aiFormation : 포메이션별 11명 선수의 위치 (값 / 5 = 라인, 값 % 5 = 좌우 위치)
		byte[,] aiFormation = new byte[,]{{	27	,	20	,	21	,	23	,	24	,	10	,	11	,	13	,	14	,	1	,	3	},
										  {	27	,	20	,	21	,	23	,	24	,	10	,	12	,	14	,	0	,	2	,	4	},
										  {	27	,	20	,	21	,	23	,	24	,	10	,	11	,	12	,	13	,	14	,	2	},
										  {	27	,	20	,	22	,	24	,	10	,	11	,	13	,	14	,	0	,	2	,	4	},
										  {	27	,	21	,	22	,	23	,	10	,	11	,	12	,	13	,	14	,	1	,	3	},
										  {	27	,	21	,	22	,	23	,	17	,	10	,	11	,	12	,	13	,	14	,	2	},
										  {	27	,	20	,	21	,	22	,	23	,	24	,	10	,	12	,	14	,	1	,	3	},
										  {	27	,	20	,	21	,	22	,	23	,	24	,	10	,	11	,	13	,	14	,	2	},
										  {	27	,	20	,	21	,	23	,	24	,	11	,	13	,	5	,	9	,	1	,	3	},
										  {	27	,	21	,	22	,	23	,	11	,	12	,	13	,	0	,	1	,	3	,	4	},
										  {	27	,	21	,	23	,	10	,	11	,	13	,	14	,	0	,	1	,	3	,	4	},
										  {	27	,	21	,	23	,	10	,	11	,	12	,	13	,	14	,	1	,	2	,	3	}
										 };
		
		for( int i=0 ; i<6 ; i++ ) { 
			aiLineCenter[i] = 0;
		}
		
		for( int i=0 ; i<11 ; i++ ) {
			// 센터 배치가 있는 라인 표시
			if( aiFormation[iFormationIndex, i] % 5 == 2 ) {
				aiLineCenter[aiFormation[iFormationIndex, i] / 5] = 1;
			}
		}
		
		// This assumes all 11 starters are present; with fewer, listTemp[i] throws.
		List<SquadField.STSquadFieldPlayer> listTemp = listPlayerField.Where( row => row._iTeamFormatIdx >= 0 && row._iTeamFormatIdx < 11 ).ToList();
		
		for( int i=0 ; i<11 ; i++ ) {
			// 선발 라인업 배치 설정
				int iTemp = listTemp[i]._iTeamFormatIdx;
				
				listTemp[i]._iType2IndexX = aiFormation[iFormationIndex, iTemp] % 5;
				listTemp[i]._iType2IndexY = aiFormation[iFormationIndex, iTemp] / 5;
				listTemp[i]._iType2Index = listTemp[i]._iType2IndexY * 5 + listTemp[i]._iType2IndexX;
				
				// 새롭게 구성된 위치값에 _goSquadPlayer 선수가 적용됨
				if( aiLineCenter[listTemp[i]._iType2IndexY] == 1 ) {
					listTemp[i]._iType2X = 180 - listTemp[i]._iType2IndexX * 90;
				}
				else {
					if( listTemp[i]._iType2IndexX < 2 ) {
						listTemp[i]._iType2X = 180 - listTemp[i]._iType2IndexX * 120;
					}
					else {
						listTemp[i]._iType2X = 180 - (listTemp[i]._iType2IndexX -1) * 120;
					}
				}
				listTemp[i]._iType2Y = 240 - listTemp[i]._iType2IndexY * 96;
				
				listTemp[i]._iType1Index = GetPosAbIndex( listTemp[i]._iType2IndexX , listTemp[i]._iType2IndexY );
				
				listTemp[i]._go.GetComponent<SquadPlayer>().SetSquadPlayer( "Player/SquadPlayer" , listTemp[i] , _eLineUp );
				
				// Every starter is reset below the pitch so the new formation animates in from the
				// bottom.
				listTemp[i]._go.transform.localPosition = new Vector3( 0 , -450 , -10 * i - 50 );
				listTemp[i]._vecTargetPosition = new Vector3( listTemp[i]._iType2X , listTemp[i]._iType2Y , listTemp[i]._go.transform.localPosition.z );
				listTemp[i]._fDistance = Vector3.Distance ( listTemp[i]._go.transform.localPosition , listTemp[i]._vecTargetPosition );
		}
	}
	
	/// <summary>
	/// 그리드의 행열 위치로 포지션 적합도 Index를 가져오기
	/// </summary>
	/// <returns>The position AB index.</returns>
	/// <param name="iX">I x.</param>
	/// <param name="iY">I y.</param>
	private int GetPosAbIndex( int iX , int iY ) 
	{	
		// Row 5 has -1 at both ends, so a goalkeeper-row column of 0 or 4 returns -1.
		return aiPosAbIndex[iY, iX];
	}
	
	private string GetPosAbName( int iPosAbIndex ) 
	{	
		// Relies on E_PLAYER_POS_AB values matching the suitability indices.
		return ((E_PLAYER_POS_AB)(byte)iPosAbIndex).ToString();
	}
	#endregion
}
