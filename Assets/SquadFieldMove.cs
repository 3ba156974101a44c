/*
 * Shows the move overlay for a selected squad player and marks each grid button as locked, cleared
 * or graded. Buttons 0 to 24 form a 5×5 field grid, and button 25 is the goalkeeper slot. Each
 * grade comes from the player's afPosAbValues, read through aiPosAbIndex. Start numbers the
 * buttons and hides the overlay, and MoveOut parks it off screen.
 */
using UnityEngine;
using System.Collections.Generic;
using Defines;
using System.Linq;

public class SquadFieldMove : PopupScene 
{
	// Public
	public GameObject 		_goMove;
	public List<SquadFieldMoveBtn>	_listBtn;
	
	// Local
	bool	_bSquadFieldMoveInit;
	/// <summary>
	/// Maps a button index (row*5+column) to an afPosAbValues index; each row reads wing, centre,
	/// centre, centre, other wing. E.g. button 7 reads afPosAbValues[6].
	/// </summary>
	int[]	aiPosAbIndex =  { 	2	,	0	,	0	,	0	,	1	,
								5	,	3	,	3	,	3	,	4	,
								8	,	6	,	6	,	6	,	7	,
								11	,	9	,	9	,	9	,	10	,
								14	,	12	,	12	,	12	,	13	,
								15
							};//포메이션 순으로 index
	
	#region public override Method..
	public override void Start()
	{
		base.Start();
		
		for( int i=0 ; i<_listBtn.Count ; i++ ) {
			// A button's list position is the grid index that MoveIn matches against _iType2Index.
			_listBtn[i]._iIndex = i;
		}
		
		_goMove.SetActive( false );
		_bSquadFieldMoveInit = false;
	}
	#endregion
	
	#region Public Fuction
	/// <summary>
	/// Moves the in 함수 - 이동 가능한 위치의 등급과 Lock 상태를 표시함 
	/// </summary>
	/// <param name="stSquadFieldPlayer">St squad field player.</param>
	/// <param name="listSquadFieldPlayer">List squad field player.</param>
	public void MoveIn( SquadField.STSquadFieldPlayer stSquadFieldPlayer , List<SquadField.STSquadFieldPlayer> listSquadFieldPlayer )
	{
		if( _bSquadFieldMoveInit == false ){
			_bSquadFieldMoveInit = true;
			
			_goMove.SetActive( true );
		}
		_goMove.transform.localPosition = new Vector3( _goMove.transform.localPosition.x , 30 , _goMove.transform.localPosition.z );
		
		// Keeps only starters (format index 0 to 10); it is read only in the bench-player branch.
		List<SquadField.STSquadFieldPlayer> listTemp = listSquadFieldPlayer.Where( row => row._iTeamFormatIdx >= 0 && row._iTeamFormatIdx < 11 ).ToList();
		if( stSquadFieldPlayer._iTeamFormatIdx < 11 ){
				if( stSquadFieldPlayer._stPlayer.eBestPosAbType == E_PLAYER_POS_AB.GK ){
					for( int i=0 ; i<25 ; i++ ){
						_listBtn[i].SetLock();
					}
					_listBtn[25].SetClean();
				}
				else{
					for( int i=0 ; i<25 ; i++ ){
						_listBtn[i].SetPosAB( stSquadFieldPlayer._stPlayer.afPosAbValues[aiPosAbIndex[i]] );
					}
					_listBtn[25].SetLock();
					
					if( stSquadFieldPlayer._iTeamFormatIdx < 11 ){
						for( int i=0 ; i<25 ; i++ ){
							_listBtn[i]._btn.SetCollide( true );
						}
						
						// Spots already holding a player become unclickable; bench entries carry
						// _iType2Index -1 and are skipped.
						for( int i=0 ; i<listSquadFieldPlayer.Count ; i++ ){
							if( listSquadFieldPlayer[i]._iType2Index >= 0 && listSquadFieldPlayer[i]._iType2Index < 25 ){
								_listBtn[listSquadFieldPlayer[i]._iType2Index]._btn.SetCollide( false );
							}
						}
					}
					else{
						for( int i=0 ; i<25 ; i++ ){
							_listBtn[i]._btn.SetCollide( false );
						}
						
						for( int i=0 ; i<listSquadFieldPlayer.Count ; i++ ){
							if( listSquadFieldPlayer[i]._iType2Index >= 0 && listSquadFieldPlayer[i]._iType2Index < 25 ){
								_listBtn[listSquadFieldPlayer[i]._iType2Index]._btn.SetCollide( true );
							}
						}					
					}
				}
		}
		else{
				if( stSquadFieldPlayer._stPlayer.eBestPosAbType == E_PLAYER_POS_AB.GK ){
					for( int i=0 ; i<25 ; i++ ){
						_listBtn[i].SetLock();
					}
					_listBtn[25].SetClean();
				}
				else{
					// For a bench player, only spots occupied by a starter show a grade; all other
					// spots are locked.
					for( int i=0 ; i<_listBtn.Count ; i++ ) {
						SquadField.STSquadFieldPlayer  stFind;
												
						stFind = listTemp.Find( element => element._iType2Index == i );
						if( null != stFind )
						{
							_listBtn[i].SetPosAB( stSquadFieldPlayer._stPlayer.afPosAbValues[aiPosAbIndex[i]] );
						}
						else
						{
							_listBtn[i].SetLock();
						}
					}
				}
		}
	}
		
	/// <summary>
	/// - 이동 UI를 Y 좌표 800으로 옮겨 화면에서 숨기는 함수
	/// </summary>
	public void MoveOut()
	{
		// Hides by moving the overlay to y 800 instead of deactivating it, so the next MoveIn only
		// needs to reset y to 30.
		_goMove.transform.localPosition = new Vector3( _goMove.transform.localPosition.x , 800 , _goMove.transform.localPosition.z );
	}
	#endregion
}
