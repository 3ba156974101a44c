/*
 * Drives a popup where the eleven field players of the current lineup are assigned to designation
 * slots, either by tapping or automatically. Init, and later SquadPlayerSelectMoveEnd, rebuild the
 * field-player list from SSquad's field, and Init also fills each slot from the lineup's stored
 * key-player indices. Taps arrive at OnTouchUp, which routes to doSelectSquad to pick a field
 * player and to doSelectDesignation to place it in a slot, select a slot or clear one. The two
 * selection fields and the touch lock are the state these methods share. The auto button reruns
 * every assignment through those same two calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Defines;
using E_TOP_TAP = Defines.E_LINEUP;

public class SquadDesignation : PopupScene
{
	//..Sprite
	public exSprite			_sprBG;						// 배경

	//..Class
	public List<SquadPlayer>		_listSquadDesignation;					// 지정코치에서 표현되는 플레이어 리스트
	/// <summary>
	/// _iIndex -2 and _iGroup -1 on these entries keep them apart from slots, which carry their
	/// list index and a group from _aiGroup. MoveOut empties this list, and Init and
	/// SquadPlayerSelectMoveEnd rebuild it.
	/// </summary>
	private List<SquadPlayer>		_listSquadPlayer;						// 스쿼드에서 표현되는 플레이어 리스트

	public List<T3DynamicFont>	_listTitle;								// 타이틀

	/// <summary>
	/// A selected field player is checked before this one in doSelectDesignation, and a field tap
	/// in OnTouchUp clears this one first.
	/// </summary>
	private SquadPlayer _scrSquadDesignationSelect					= null;	// 선택된 지정코치 오브젝트
	private SquadPlayer _scrSquadPlayerSelect						= null;	// 선택된 선수 오브젝트

	/// <summary>
	/// Gates OnTouchUp. Init and SetEnable set it, and MoveOut clears it.
	/// </summary>
	private bool					_bSquadDesignationEnable		= false;

	// 플레이어 선택시 이동할때 터치 잠금
	private bool					_bTouchLock		= false;

	//..Objects
	public T3BaseButton		_btnAutoDesignation;		// 자동지정 버튼

	public GameObject _goPlayer;				// 플레이어
	public GameObject _goTitle;				// 타이틀
	public GameObject _goButtonBlank;

	// 그룹 변경은 여기
	private int[] _aiGroup = new int[] { 1, 3, 2, 7, 4, 4, 5, 5, 6, 6, 7, 7, 7, 7 };

	// ////////////////////////////////////////////////////////////////////////////////////////

	public void Init(bool bGameObjectActive)
	{
		// Only the visuals depend on the flag. Rebuilding the player list and filling the slots
		// run either way.
		if( bGameObjectActive )
		{
			_sprBG.gameObject.SetActive(true);
			_goPlayer.SetActive( true );
			_goTitle.SetActive( true );
			_btnAutoDesignation.gameObject.SetActive(true);
			_goButtonBlank.SetActive( true );

			// LanguageData
			for( int i=0 ; i<_listTitle.Count ; i++ )
				AMiscGame.SetGameText(_listTitle[i], (416+i));
			
			AMiscGame.SetGameText(_btnAutoDesignation.GetComponentInChildren<T3DynamicFont>(),1509);

			// The background image is chosen by which lineup tab SSquad shows.
			if( SSquad._this._eLineUp == E_TOP_TAP.LINEUP1 )
			{
				AMisc.SetImage( _sprBG, "Images/New/Squad/squad_designation_l" );
			}
			else
			{
				AMisc.SetImage( _sprBG, "Images/New/Squad/squad_designation_f" );
			}
		}

		// The list object is reused, so holders of the reference keep seeing current contents.
		if( null == _listSquadPlayer ) _listSquadPlayer = new List<SquadPlayer>();
		else _listSquadPlayer.Clear();

		// The entries are SSquad's own field SquadPlayer objects, not copies, so the _stPlayer,
		// _iIndex and _iGroup written here change those field objects too. At least 11 entries
		// must exist in both field lists.
		for( int i=0; i<11 ; i++)
		{
			SquadPlayer squadPlayer = SSquad._this._scrSquadField._listFieldScr[i];
			squadPlayer._stPlayer = SSquad._this._scrSquadField._listPlayerField[i]._stPlayer;
			squadPlayer._iIndex = -2;
			squadPlayer._iGroup = -1;
			if( bGameObjectActive ) squadPlayer.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );

			_listSquadPlayer.Add( squadPlayer );
		}

		for( int i=0 ; i<_listSquadDesignation.Count ; i++ )
		{
			SquadPlayer scrSquadPlayer = null;

			// 1번 라인업과 2번 라인업을 따로 확인해야 한다. 값은 라인업에 있는 키플레이어 인덱스 값
			if( SSquad._this._eLineUp == E_TOP_TAP.LINEUP1 )
			{
				// Slot i takes the first field player whose format index for the active lineup
				// equals that lineup's iKeyPlayerUniqueIndex[i]. With no match the slot is left
				// empty.
				scrSquadPlayer = _listSquadPlayer.Find( element => (ulong)element._stPlayer.iTeamFormatIdx1 == SharedData.stTeamInfo.stFmtFormation1.iKeyPlayerUniqueIndex[i] );
			}
			else
			{
				scrSquadPlayer = _listSquadPlayer.Find( element => (ulong)element._stPlayer.iTeamFormatIdx2 == SharedData.stTeamInfo.stFmtFormation2.iKeyPlayerUniqueIndex[i] );
			}

			// With visuals on, the SetPlayer overload that takes a path is used and the slot is
			// unselected. Otherwise only the player data is set.
			if( bGameObjectActive )
			{
				if (null == scrSquadPlayer)
				{
					_listSquadDesignation[i].SetPlayer("SquadDesignation/Player", null);
				}
				else
				{
					// scrSquadPlayer._stPlayer이 널일 경우 체크
					if (scrSquadPlayer._stPlayer == null)
					{
						_listSquadDesignation[i].SetPlayer("SquadDesignation/Player", null);
					}
					else
					{
						_listSquadDesignation[i].SetPlayer("SquadDesignation/Player", scrSquadPlayer._stPlayer);
					}
				}

				_listSquadDesignation[i].SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
			}
			else
			{
				if (null == scrSquadPlayer)
				{
					_listSquadDesignation[i].SetPlayer(null);
				}
				else
				{
					// scrSquadPlayer._stPlayer이 널일 경우 체크
					if (scrSquadPlayer._stPlayer == null)
					{
						_listSquadDesignation[i].SetPlayer(null);
					}
					else
					{
						_listSquadDesignation[i].SetPlayer(scrSquadPlayer._stPlayer);
					}
				}
			}

			_listSquadDesignation[i]._iIndex = i;
			// Slot 0 gets group 1, slot 1 group 3, slot 2 group 2, slots 4–5 group 4, slots 6–7
			// group 5, slots 8–9 group 6, and slots 3 and 10–13 group 7. The slot count must not
			// exceed the 14 entries of _aiGroup.
			_listSquadDesignation[i]._iGroup = _aiGroup[i];
			if( bGameObjectActive )
				_listSquadDesignation[i].SetButton( (int)BUTTON_TAG.BUTTON_INCLUSION );
		}

		// This also compacts group 7 and rebuilds _listSquadPlayer once more.
		if( bGameObjectActive ) SquadPlayerSelectMoveEnd();

		_bSquadDesignationEnable = true;
		_bTouchLock = false;
	}

	/// <summary>
	/// Reactivates the popup. SquadPlayerSelectMoveEnd clears selection, compacts group 7 and
	/// refills _listSquadPlayer, which MoveOut emptied. Then every slot is unselected and the auto
	/// button slides in.
	/// </summary>
	public void SetEnable()
	{
		// 한번 해줌
		SquadPlayerSelectMoveEnd();

		_bSquadDesignationEnable = true;
		_bTouchLock = false;

		for( int i=0 ; i<_listSquadDesignation.Count ; i++ )
			_listSquadDesignation[i].SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );

		MoveAutoBtn(true);
	}

	public void MoveOut()
	{
		// Field players are unselected before the list is cleared, because after Clear the popup
		// has no reference left to reset them through.
		MoveAutoBtn(false);

		for( int i=0 ; i<_listSquadPlayer.Count ; i++ )
			_listSquadPlayer[i].SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );

		_listSquadPlayer.Clear();

		_bSquadDesignationEnable	=	false;
	}

	void MoveAutoBtn(bool visible)
	{
		// Hidden means local y -350, reached in 0.4 s. Shown means -292, reached after a 0.8 s
		// delay, also in 0.4 s, both with easeOutQuart.
		if( !visible )
			iTween.MoveTo( _btnAutoDesignation.gameObject , iTween.Hash( "y" , -350f , "islocal",true , "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f) );
		else
			iTween.MoveTo( _btnAutoDesignation.gameObject , iTween.Hash( "y" , -292f, "islocal",true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.8f, "time", 0.4f ) );
	}


	// ////////////////////////////////////////////////////////////////////////////////////////

	public void OnTouchUp(T3BaseButton button)
	{
		// Taps are dropped while the popup is disabled or while a slot tween holds _bTouchLock.
		if( !_bSquadDesignationEnable || _bTouchLock ) return;

		switch( button.iTag )
		{
			case (int)BUTTON_TAG.BUTTON_SQUAD_SELECT:
				// A field tap drops any selected slot first, so doSelectDesignation then sees only
				// the field selection.
				if( null != _scrSquadDesignationSelect )
				{
					_scrSquadDesignationSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
					_scrSquadDesignationSelect = null;
				}
				doSelectSquad( (SquadPlayer)button._obj );
				break;

			case (int)BUTTON_TAG.BUTTON_INCLUSION:
				doSelectDesignation( (SquadPlayer)button._obj );
				break;
				
			// Exclusion taps are accepted and ignored.
			case (int)BUTTON_TAG.BUTTON_DESIGNATION_EXCLUSION:
				break;
				
			case (int)BUTTON_TAG.BUTTON_DESIGNATION_AUTO:
				doAutoDesignation();
				break;
		}
	}
	
	/// <summary>
	/// Toggles on the tapped player's current state. UNSELECT makes it the single selected field
	/// player and marks every slot SELECT as a drop target. PLAYER_SELECT clears it and unmarks the
	/// slots. Any other state changes nothing and leaves _scrSquadPlayerSelect as it was.
	/// </summary>
	private void doSelectSquad( SquadPlayer player )
	{
		SquadPlayer pickPlayer	=	player;

		switch( (int)pickPlayer._iSelectType )
		{
			case (int)SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT:
				for( int i=0 ; i<_listSquadPlayer.Count ; i++ ) _listSquadPlayer[i].SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );

				_scrSquadPlayerSelect = pickPlayer;
				_scrSquadPlayerSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.PLAYER_SELECT );

				for( int i=0 ; i<_listSquadDesignation.Count ; i++ ) _listSquadDesignation[i].SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.SELECT );
				break;

			case (int)SquadPlayer.SELECT_SQUAD_PLAYER.PLAYER_SELECT:
				if( null != _scrSquadPlayerSelect )
				{
					_scrSquadPlayerSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
					_scrSquadPlayerSelect = null;

					for( int i=0 ; i<_listSquadDesignation.Count ; i++ ) _listSquadDesignation[i].SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
				}
				break;
		}
	}


	/// <summary>
	/// Works by current selection. A selected field player is placed into the tapped slot. A
	/// selected slot tapped again is cleared. With nothing selected, a filled slot becomes
	/// selected.
	/// </summary>
	private void doSelectDesignation( SquadPlayer player )
	{
		SquadPlayer pickDesignation	= player;

		// 스쿼드 쪽 캐릭터가 선택된 상태
		if( null != _scrSquadPlayerSelect )
		{
			// runCase 0 places the player. Case 1 rejects a player already in group 7. Case 2
			// rejects a goalkeeper for groups 2 to 6. The two checks cover separate groups, so at
			// most one applies.
			int runCase = 0;

			// 그룹 7(페널티킥)에는 같은 선수를 중복해서 넣을 수 없다
			if( 7 == pickDesignation._iGroup )
			{
				//..그룹 7의 캐릭터 리스트 얻음
				List<SquadPlayer> listSubPlayer	= _listSquadDesignation.Where( row => row._iGroup == 7 && null != row._stPlayer ).ToList();
				// 선택된 캐릭터가 이미 들어가 있는지
				for(int i=0 ; i<listSubPlayer.Count ; i++ ) if( listSubPlayer[i]._stPlayer.ui64PlayerID == _scrSquadPlayerSelect._stPlayer.ui64PlayerID ) { runCase=1; break;}
			}

			// 그룹 2~6 지정 코치에는 골키퍼인 선수는 배치 할수 없다
			if( 2 <= pickDesignation._iGroup && pickDesignation._iGroup <= 6 )
			{
				if( _scrSquadPlayerSelect._stPlayer.eBestPosAbType == E_PLAYER_POS_AB.GK ) runCase=2;
			}

			switch( runCase )
			{
				default:
					// Any player already in the slot is replaced. Outside group 7 the same player
					// may fill several slots.
					pickDesignation.SetPlayer( "", _scrSquadPlayerSelect._stPlayer );

					// The slot jumps to the field player's position, keeping its own z, and tweens
					// back to its stored x and y over 0.3 s, so the player appears to fly into it.
					Vector3 backupPosition	= pickDesignation.transform.position;
					Vector3 startPosition	= _scrSquadPlayerSelect.transform.position;
					pickDesignation.transform.position = new Vector3( startPosition.x , startPosition.y , backupPosition.z );

					// When the tween completes, SquadPlayerSelectMoveEnd clears
					// _scrSquadPlayerSelect and the lock. Until then this field player remains the
					// current selection.
					iTween.MoveTo( pickDesignation.gameObject , iTween.Hash( "x" , backupPosition.x , "y", backupPosition.y , "easeType", iTween.EaseType.easeOutQuart, "time", 0.3f, "oncompletetarget",this.gameObject, "oncomplete", "SquadPlayerSelectMoveEnd" ) );

					_scrSquadPlayerSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.SELECT );
					// Blocks OnTouchUp until the tween's oncomplete fires.
					_bTouchLock	=	true;
					break;

				case 1:
					_scrSquadPlayerSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
					_scrSquadPlayerSelect = null;
					// The rejection messages are SSQUAD text entries 25 and 26, shown for 3
					// seconds.
					BaseScene.Toast( StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 25)), 3.0f );
					break;

				case 2:
					_scrSquadPlayerSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
					_scrSquadPlayerSelect = null;
					BaseScene.Toast( StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD", 26)), 3.0f );
					break;
			}

			// Drop-target highlighting is removed whatever the outcome.
			for( int i=0 ; i<_listSquadDesignation.Count ; i++ )
				_listSquadDesignation[i].SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
		}
		// 지정 코치가 선택된 상태
		else if( null != _scrSquadDesignationSelect )
		{
			// 같은것을 현재 터치함 : 지정 코치에 들어간것 취소
			if( _scrSquadDesignationSelect._iIndex == pickDesignation._iIndex )
			{
				// Select 풀어줌
				_scrSquadDesignationSelect.SetPlayer( "", null );
				// Tapping the selected slot again empties it and restores its inclusion button.
				// SquadPlayerSelectMoveEnd then pulls later group-7 entries forward.
				_scrSquadDesignationSelect.SetButton( (int)BUTTON_TAG.BUTTON_INCLUSION );
				_scrSquadDesignationSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
				_scrSquadDesignationSelect = null;

				// 원래 자리로
				SquadPlayerSelectMoveEnd();
			}
			// 다른 스쿼드를 터치 함
			else
			{
				// Tapping a different slot only cancels the selection. It does not select the new
				// slot in the same tap.
				SquadPlayerUnselect();
			}
		}
		// 아무것도 선택되지 않음
		else
		{
			// An empty slot cannot be selected.
			if( null != pickDesignation._stPlayer )
			{
				_scrSquadDesignationSelect = pickDesignation;
				_scrSquadDesignationSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.SELECT );
			}
		}

		// Runs on every call, including taps that changed nothing.
		SSquad._this.SquadChange(true);
	}

	// ////////////////////////////////////////////////////////////////////////////////////////

	// 포지션으로 이동
	private void SquadPlayerSelectMoveEnd()
	{
		// 지정 코치 사이드에 이동된 것이 선택된 플레이어가 있다면 선택 풀어 줌
		if( null != _scrSquadPlayerSelect )
		{
			// This method is the slot tween's oncomplete target, and it also runs after Init,
			// SetEnable and a slot clear.
			_scrSquadPlayerSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
			_scrSquadPlayerSelect	=	null;
		}

		// 터치 잠금 풀어줌
		_bTouchLock		=	false;


		// 그룹 7에 들어간 선수들을 앞쪽 자리부터 채운다
		List<SquadPlayer> listDesignationFilter	=	 _listSquadDesignation.Where( row => row._iGroup == 7 && null != row._stPlayer).ToList();

		// 그룹 7에 들어간 선수들			
		if( listDesignationFilter.Count < 5 )
		{
			// Group-7 slots are packed in list order. With slots 3, 10, 11, 12 and 13 where only 3
			// and 12 are filled, the two players are written to 3 and 10, and 11–13 are emptied.
			// With all five filled, nothing moves.
			List<SquadPlayer> listPositionFilter	=	 _listSquadDesignation.Where( row => 7 == row._iGroup ).ToList();
			int nJ = 0;

			for( ; nJ<listDesignationFilter.Count ; nJ++ )
			{
				// Overwriting front to back is safe. The nJ-th filled slot never sits before
				// position nJ, so each player is read before its slot can be overwritten.
				listPositionFilter[nJ].SetPlayer( "", listDesignationFilter[nJ]._stPlayer );
			}

			for( ; nJ<listPositionFilter.Count ; nJ++ )
			{
				listPositionFilter[nJ].SetPlayer( "", null );
				listPositionFilter[nJ].SetButton( (int)BUTTON_TAG.BUTTON_INCLUSION );
			}
		}

		// Rebuilt from the field because MoveOut may have emptied the list and field players may
		// have changed.
		_listSquadPlayer.Clear();

		for( int i=0; i<11 ; i++)
		{
			SquadPlayer squadPlayer = SSquad._this._scrSquadField._listFieldScr[i];
			squadPlayer._stPlayer = SSquad._this._scrSquadField._listPlayerField[i]._stPlayer;
			squadPlayer._iIndex = -2;
			squadPlayer._iGroup = -1;

			_listSquadPlayer.Add( squadPlayer );
		}
	}

	/// <summary>
	/// Unlike SquadPlayerUnselect, this also empties every slot, using the SetPlayer overload
	/// without a path.
	/// </summary>
	public void SquadPlayerSelectInit()
	{
		_bTouchLock = false;

		// 선택된 것있으면 해제
		if( null != _scrSquadDesignationSelect )
		{
			_scrSquadDesignationSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
			_scrSquadDesignationSelect = null;
		}
		if( null != _scrSquadPlayerSelect )
		{
			_scrSquadPlayerSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
			_scrSquadPlayerSelect = null;
		}

		for( int i=0; i<_listSquadDesignation.Count ; i++ )
		{
			_listSquadDesignation[i].SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
			_listSquadDesignation[i].SetPlayer("", null);
		}
	}

	// 선택되어 있는 것 있나 확인하여 밖으로 보낸다 (외부에 의한)
	public void SquadPlayerUnselect()
	{
		// Slot contents stay. Only the selections and the lock are reset, so taps get through even
		// if a slot tween is still running.
		_bTouchLock = false;

		// 선택된 것있으면 해제
		if( null != _scrSquadDesignationSelect )
		{
			_scrSquadDesignationSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
			_scrSquadDesignationSelect = null;
		}
		if( null != _scrSquadPlayerSelect )
		{
			_scrSquadPlayerSelect.SelectSquadPlayer( SquadPlayer.SELECT_SQUAD_PLAYER.UNSELECT );
			_scrSquadPlayerSelect = null;
		}
	}



	// 어떤 알고리즘이 있겠지만 그냥 가장 능력이 좋은 애가 캡틴이야
	private void doAutoCatptain()
	{
		// Sorts a copy ascending by aiAbValues[19], so the last entry holds the highest value. The
		// list must not be empty.
		List<SquadPlayer> sortplayes	=	_listSquadPlayer.ToList();
		sortplayes.Sort(delegate( SquadPlayer a , SquadPlayer b ) {
			return a._stPlayer.aiAbValues[19].CompareTo( b._stPlayer.aiAbValues[19] );
		});
		
		// Collects every player tied at that top value. List.Sort is not stable, so the order
		// among ties is not the input order.
		List<SquadPlayer> findPlayerSquad	=	sortplayes.Where( row => row._stPlayer.aiAbValues[19] == sortplayes[sortplayes.Count-1]._stPlayer.aiAbValues[19] ).ToList();

		SquadPlayer modeSquad	=	findPlayerSquad[0];
		if( 1 < findPlayerSquad.Count )
		{
			// Among tied players, a goalkeeper wins. If several are goalkeepers, the last one
			// iterated wins.
			foreach( SquadPlayer player in findPlayerSquad ) if( E_PLAYER_POS_AB.GK == player._stPlayer.eBestPosAbType ) modeSquad = player;
		}

		// Slot 0 is group 1, where goalkeepers are allowed.
		doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[0] );
	}

	private void doSelectSquadOfDesignation( SquadPlayer squad , SquadPlayer designation )
	{
		// Reuses the tap path, so automatic picks follow the same rules as taps: no duplicates in
		// group 7 and no goalkeeper in groups 2 to 6. Each pick also runs the slot tween and
		// SquadChange.
		doSelectSquad( squad );
		doSelectDesignation( designation );
	}
	
	private void doAutoTargeter()
	{
		// Candidates are tried in tiers by _iType2Index: 1–3 first, then 0 or 5, then 7–9.
		List<SquadPlayer> findPlayerSquad	=	_listSquadPlayer.Where( row => 1 <= row._stSquadFieldPlayer._iType2Index && row._stSquadFieldPlayer._iType2Index <= 3 ).ToList();
		// 좌/우측 에 있는 선수중 가장 능력치 높은 수
		if( 0 < findPlayerSquad.Count )
		{	
			// Ascending sort by aiAbValues[0]+[3], so the last entry wins. For example, a player
			// with 60+70=130 beats one with 80+40=120.
			findPlayerSquad.Sort(delegate( SquadPlayer a , SquadPlayer b ) {
				return (a._stPlayer.aiAbValues[0] + a._stPlayer.aiAbValues[3]).CompareTo( b._stPlayer.aiAbValues[0] + b._stPlayer.aiAbValues[3] );
				});
			
			SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
			// Slot 2 is group 2, so a goalkeeper chosen here is rejected with a toast and the slot
			// stays empty.
			doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[2] );
		}
		else
		{
			// 가운데에 있는 선수중 가장 능력치 높은 수
			findPlayerSquad	=	_listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 0 || row._stSquadFieldPlayer._iType2Index == 5 ).ToList();
			if( 0 < findPlayerSquad.Count )
			{
				findPlayerSquad.Sort(delegate( SquadPlayer a , SquadPlayer b ) {
					return (a._stPlayer.aiAbValues[0] + a._stPlayer.aiAbValues[3]).CompareTo( b._stPlayer.aiAbValues[0] + b._stPlayer.aiAbValues[3] );
					});
				
				SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
				doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[2] );			
			}
			else
			{
				// 포워드에 있는 가장 좋은 선수로
				findPlayerSquad	=	_listSquadPlayer.Where( row => 7 <= row._stSquadFieldPlayer._iType2Index &&row._stSquadFieldPlayer._iType2Index <= 9 ).ToList();
				// When no tier matches, slot 2 stays empty.
				if( 0 < findPlayerSquad.Count )
				{
					findPlayerSquad.Sort(delegate( SquadPlayer a , SquadPlayer b ) {
						return (a._stPlayer.aiAbValues[0] + a._stPlayer.aiAbValues[3]).CompareTo( b._stPlayer.aiAbValues[0] + b._stPlayer.aiAbValues[3] );
						});
					
					SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
					doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[2] );	
				}
			}
		}
	}

	private void doAutoPlayMaker()
	{
		// 미드 필더에 있는 선수중 가장 좋은 선수로
		List<SquadPlayer> findPlayerSquad	=	_listSquadPlayer.Where( row => ( 6 <= row._stSquadFieldPlayer._iType2Index && row._stSquadFieldPlayer._iType2Index <= 8 ) || ( 11 <= row._stSquadFieldPlayer._iType2Index && row._stSquadFieldPlayer._iType2Index <= 13 ) || ( 16 <= row._stSquadFieldPlayer._iType2Index && row._stSquadFieldPlayer._iType2Index <= 18 ) ).ToList();
		// First tier is _iType2Index 6–8, 11–13 and 16–18. The player with the highest
		// aiAbValues[1]+[12] goes to slot 1, which is group 3.
		if( 0 < findPlayerSquad.Count )
		{
			findPlayerSquad.Sort(delegate( SquadPlayer a , SquadPlayer b ) {
				return (a._stPlayer.aiAbValues[1] + a._stPlayer.aiAbValues[12]).CompareTo( b._stPlayer.aiAbValues[1] + b._stPlayer.aiAbValues[12] );
				});
			
			SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
			doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[1] );
		}
		else
		{
			// 없으면 나머지 선수중 가장 좋은 선수
			findPlayerSquad	=	_listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 5  || row._stSquadFieldPlayer._iType2Index == 10  || row._stSquadFieldPlayer._iType2Index == 15  || row._stSquadFieldPlayer._iType2Index <= 9 || 14 <= row._stSquadFieldPlayer._iType2Index || row._stSquadFieldPlayer._iType2Index <= 19 ).ToList();
			if( 0 < findPlayerSquad.Count )
			{
				findPlayerSquad.Sort(delegate( SquadPlayer a , SquadPlayer b ) {
					return (a._stPlayer.aiAbValues[1] + a._stPlayer.aiAbValues[12]).CompareTo( b._stPlayer.aiAbValues[1] + b._stPlayer.aiAbValues[12] );
					});
				
				SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
				doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[1] );				
			}
		}
	}

	private void doAutoFreeKicker()
	{
		// 전선수중 능력치 조합이 제일 좋은 선수 - 골키퍼 제외
		List<SquadPlayer> findPlayerSquad	=	_listSquadPlayer.ToList();
		// Stays null when every player is a goalkeeper, which skips both free-kick slots.
		SquadPlayer modePlayer	=	null;
		if( 0 < findPlayerSquad.Count )
		{
			findPlayerSquad.Sort(delegate( SquadPlayer a , SquadPlayer b ) {
				return (a._stPlayer.aiAbValues[0] + a._stPlayer.aiAbValues[3]).CompareTo( b._stPlayer.aiAbValues[0] + b._stPlayer.aiAbValues[3] );
				});

			// Reversing turns the ascending aiAbValues[0]+[3] order into descending, so the first
			// non-goalkeeper found is the best one.
			findPlayerSquad.Reverse();

			foreach( SquadPlayer player in findPlayerSquad ) { if( E_PLAYER_POS_AB.GK != player._stPlayer.eBestPosAbType ) { modePlayer = player; break; } }
		}

		if( null == modePlayer ) return;
				
		// The same player fills both group-4 slots, 4 and 5.
		doSelectSquadOfDesignation( modePlayer, _listSquadDesignation[4] );
		doSelectSquadOfDesignation( modePlayer, _listSquadDesignation[5] );
	}

	private void doAutoThrowerL()
	{
		// Tries _iType2Index 24, then 19, 14 and 9. The last match in list order goes to slot 8,
		// without comparing abilities. If none match, the slot stays empty.
		List<SquadPlayer> findPlayerSquad	=	_listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 24 ).ToList();
		if( 0 < findPlayerSquad.Count )
		{
			SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
			doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[8] );
		}
		else
		{
			findPlayerSquad	=	_listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 19 ).ToList();
			if( 0 < findPlayerSquad.Count )
			{
				SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
				doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[8] );
			}
			else
			{
				findPlayerSquad	=	_listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 14 ).ToList();
				if( 0 < findPlayerSquad.Count )
				{
					SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
					doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[8] );
				}
				else
				{
					findPlayerSquad	=	_listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 9 ).ToList();
					if( 0 < findPlayerSquad.Count )
					{
						SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
						doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[8] );
					}
				}
			}
		}
	}

	private void doPenaltyKicker()
	{
		// The five highest by aiAbValues[0]+[3] go to slot 3 and slots 10–13, all group 7. At
		// least five players must be present.
		List<SquadPlayer> findPlayerSquad	=	_listSquadPlayer.ToList();
		if( 0 < findPlayerSquad.Count )
		{
			findPlayerSquad.Sort(delegate( SquadPlayer a , SquadPlayer b )
			{
				return (a._stPlayer.aiAbValues[0] + a._stPlayer.aiAbValues[3]).CompareTo( b._stPlayer.aiAbValues[0] + b._stPlayer.aiAbValues[3] );
			});

			findPlayerSquad.Reverse();

			for( int i=0, n=5 ; i<n ; i++ )
			{
				// Index 0 maps to slot 3, and i=1..4 map to 9+i, that is slots 10 to 13. Being
				// five distinct players, they pass the group-7 duplicate check. Goalkeepers are
				// allowed.
				if( 0 == i ) doSelectSquadOfDesignation( findPlayerSquad[i], _listSquadDesignation[3] );
				else doSelectSquadOfDesignation( findPlayerSquad[i], _listSquadDesignation[9 + i] );
			}
		}
	}

	private void doAutoThrowerR()
	{
		// Mirror of the left thrower: _iType2Index 20, then 15, 10 and 5, with the last match
		// going to slot 9.
		List<SquadPlayer> findPlayerSquad	=	_listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 20 ).ToList();
		if( 0 < findPlayerSquad.Count )
		{
			SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
			doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[9] );
		}
		else
		{
			findPlayerSquad	=	_listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 15 ).ToList();
			if( 0 < findPlayerSquad.Count )
			{
				SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
				doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[9] );
			}
			else
			{
				findPlayerSquad	=	_listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 10 ).ToList();
				if( 0 < findPlayerSquad.Count )
				{
					SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
					doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[9] );
				}
				else
				{
					findPlayerSquad	=	_listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 5 ).ToList();
					if( 0 < findPlayerSquad.Count )
					{
						SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
						doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[9] );
					}
				}
			}
		}
	}

	private void doAutoCornerKicker()
	{
		// 코너킥은 공격선수중 능력치가 가장 좋은 선수
		List<SquadPlayer> findPlayerSquad	=	_listSquadPlayer.Where( row => 5 <= row._stSquadFieldPlayer._iType2Index && row._stSquadFieldPlayer._iType2Index <= 19 ).ToList();
		if( 0 < findPlayerSquad.Count )
		{
			// Ranks by aiAbValues[15] alone, taking the highest from _iType2Index 5–19.
			findPlayerSquad.Sort(delegate( SquadPlayer a , SquadPlayer b ) {
				return a._stPlayer.aiAbValues[15].CompareTo( b._stPlayer.aiAbValues[15] );
			});

			SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
			// One player fills both group-5 slots, 6 and 7. A goalkeeper is rejected there with a
			// toast.
			doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[6] );
			doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[7] );
		}
		else
		{
			// Fallback is _iType2Index 0–4. If this is also empty, slots 6 and 7 stay empty.
			findPlayerSquad	=	_listSquadPlayer.Where( row => 0 <= row._stSquadFieldPlayer._iType2Index && row._stSquadFieldPlayer._iType2Index <= 4 ).ToList();
			if( 0 < findPlayerSquad.Count )
			{
				findPlayerSquad.Sort(delegate( SquadPlayer a , SquadPlayer b ) {
					return a._stPlayer.aiAbValues[15].CompareTo( b._stPlayer.aiAbValues[15] );
				});

				SquadPlayer modeSquad	=	findPlayerSquad[findPlayerSquad.Count-1];
				doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[6] );
				doSelectSquadOfDesignation( modeSquad, _listSquadDesignation[7] );
			}
		}
	}

	/// <summary>
	/// Clears selections, empties and re-tags every slot, then refills them role by role.
	/// </summary>
	private void doAutoDesignation()
	{
		SquadPlayerUnselect();

		//..개별 선수 지우기 - 새로하기
		for( int i=0, n=_listSquadDesignation.Count ; i<n ; i++ )
		{
			_listSquadDesignation[i].SetPlayer("SquadDesignation/Player", null);
			_listSquadDesignation[i]._iIndex	=	i;
			// Index and group are reassigned so each slot matches _aiGroup even if it was never
			// set up by Init.
			_listSquadDesignation[i]._iGroup	=	_aiGroup[i];
			_listSquadDesignation[i].SetButton( (int)BUTTON_TAG.BUTTON_INCLUSION );
		}

		// Each pick starts its own 0.3 s tween and sets _bTouchLock. The first tween to finish
		// calls SquadPlayerSelectMoveEnd, which unlocks taps.
		doAutoCatptain();		 		//..캡틴 - 최고로 높은 선수
		doAutoTargeter();				//..타겟맨 - 좌/우에 있는 선수, 아니라면 가운데에 있는 선수, 아니라면 포워드 선수들
		doAutoPlayMaker();			//..플레이메이커 - 미드 필드 선수, 아니라면 나머지 선수들
		doAutoCornerKicker();			//..코너킥  - 공격 선수들, 아니라면 수비 선수들
		doAutoFreeKicker();			//..프리킥 - 능력치 조합 제일 좋은수 (골키퍼 제외)
		doAutoThrowerL();				//..왼쪽 쓰로우인 - 포지션 순서대로 찾은 선수
		doAutoThrowerR();				//..오른쪽 쓰로우인 - 포지션 순서대로 찾은 선수
		doPenaltyKicker();				//..페널티킥 - 능력치 조합 상위 5명
	}
}
