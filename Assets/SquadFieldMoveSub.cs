using UnityEngine;
using System.Collections.Generic;
using Defines;
using System.Linq;

/// <summary>
/// Bench overlay of seven slots; it shows which bench players the selected player may swap with.
/// </summary>
public class SquadFieldMoveSub : PopupScene 
{	
	// Public
	public GameObject 				_goMove;
	public List<SquadFieldMoveBtn>	_listBtnSub;
	
	// Local
	bool	_bSquadFieldMoveSubInit;
		
	#region public override Method..
	public override void Start()
	{
		base.Start();
		
		for( int i=0 ; i<_listBtnSub.Count ; i++ ) {
			// Bench buttons are marked -1 so click handling can tell them apart from field slots.
			_listBtnSub[i]._iIndex = -1;
		}
		
		_goMove.SetActive( false );
		_bSquadFieldMoveSubInit = false;
	}
	#endregion
	
	#region Public Fuction
	/// <summary>
	/// Moves the in 함수 - _goMove를 Y좌표 30로 이동하고 후보 선수 위치의 선택 가능 여부를 표시한다.
	/// </summary>
	/// <param name="stSquadFieldPlayer">St squad field player.</param>
	/// <param name="listSquadFieldPlayer">List squad field player.</param>
	public void MoveIn( SquadField.STSquadFieldPlayer stSquadFieldPlayer , List<SquadField.STSquadFieldPlayer> listSquadFieldPlayer )
	{
		if( _bSquadFieldMoveSubInit == false ){
			_bSquadFieldMoveSubInit = true;
			
			_goMove.SetActive( true );
		}
		_goMove.transform.localPosition = new Vector3( _goMove.transform.localPosition.x , 30 , _goMove.transform.localPosition.z );

		// Bench players are those at format index 11 to 17; there may be fewer than seven.
		List<SquadField.STSquadFieldPlayer> listTemp = listSquadFieldPlayer.Where( row => row._iTeamFormatIdx >= 11 && row._iTeamFormatIdx < 18 ).ToList();
		if( stSquadFieldPlayer._iTeamFormatIdx < 11 ){
			if( stSquadFieldPlayer._stPlayer.eBestPosAbType == E_PLAYER_POS_AB.GK ){
				// A goalkeeper may only swap with bench goalkeepers, and an outfield player only
				// with bench outfielders.
				for( int i=0 ; i<listTemp.Count ; i++ ){
					if( listTemp[i]._stPlayer.eBestPosAbType == E_PLAYER_POS_AB.GK ){
						// The slot is chosen by the player's bench number, 11 to 17 giving 0 to 6,
						// not by list order.
						_listBtnSub[listTemp[i]._iTeamFormatIdx - 11].SetPosAB( -1 );
					}
					else{
						_listBtnSub[listTemp[i]._iTeamFormatIdx - 11].SetLock();
					}
				}
			}
			else{
				for( int i=0 ; i<listTemp.Count ; i++ ){
					if( listTemp[i]._stPlayer.eBestPosAbType != E_PLAYER_POS_AB.GK ){
						_listBtnSub[listTemp[i]._iTeamFormatIdx - 11].SetPosAB( -1 );
					}
					else{
						_listBtnSub[listTemp[i]._iTeamFormatIdx - 11].SetLock();
					}
				}
			}
		}
		else{
			// Bench-to-bench moves are always allowed.
			for( int i=0 ; i<listTemp.Count ; i++ ){
				_listBtnSub[listTemp[i]._iTeamFormatIdx - 11].SetPosAB( -1 );
			}
		}
	}
	
	/// <summary>
	/// Moves the out 함수 - 선수 데이터 라벨이 Y좌표 800로 사라지게 하는 함수.
	/// </summary>
	public void MoveOut()
	{
		_goMove.transform.localPosition = new Vector3( _goMove.transform.localPosition.x , 800 , _goMove.transform.localPosition.z );
	}
	#endregion
}
