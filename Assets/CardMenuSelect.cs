/*
 * Runs the player-release selection screen: it lists reserve players in rows of five under a
 * reserve title, lets the user mark players for release, shows a blinking count and money total,
 * and sends release requests one player at a time. MoveIn builds the list through the nested
 * adapter, which groups SharedData.stTeamInfo.listPlayer into STCardMenuSelect rows that
 * CardMenuSelectList draws. OnTouchUp keeps each player's iSelectType and _listPlayerSelect in
 * step. Response sends the next queued release or, when none are left, rebuilds the list. MoveOut
 * resyncs the SCard player list if any release was sent.
 */
using static Debug2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardMenuSelect : CardMenu
{
	/// <summary>
	/// Set in Awake; the adapter's Complete reaches this instance through it.
	/// </summary>
	public static CardMenuSelect _this;	
	public exSprite _sprPlayerCount;
	public T3DynamicFont _dfontPlayerCount;
	public exSprite _sprDP;
	public T3DynamicFont _dfontDP;
    public T3ListViewShuttleVertical _listView;
	public T3DynamicFont _dfontSelectNull;
	public T3DynamicFont _dfontSelectRelease;

	/// <summary>
	/// One list row: _iType picks the template CardMenuSelectList draws, and _listPlayer holds up
	/// to five players for a list row or null for a title row.
	/// </summary>
	public class STCardMenuSelect
	{
		public int _iType = 0;
		public List<Defines.STPlayer> _listPlayer = null;
		public string _strGameObjectName = "";

		public STCardMenuSelect( int iType, List<Defines.STPlayer> listPlayer )
		{
			_iType = iType;
			_listPlayer = listPlayer;
			_strGameObjectName = "";
		}
	}

	/// <summary>
	/// Set once a release request is sent, so MoveOut knows the SCard list must be refreshed and
	/// the shown player may no longer exist.
	/// </summary>
	bool _bRelease = false;	

	/// <summary>
	/// Blink state for the count and money boxes: Update blinks only while _bBoxUpdate is true,
	/// _bBoxShow is the visibility applied next, and _fTimeTick accumulates frame time.
	/// </summary>
	bool _bBoxUpdate = false;
	bool _bBoxShow = false;
	float _fTimeTick = 0f;

	/// <summary>
	/// Rear card bottom objects found in MoveIn, kept so MoveOut can move them back to the origin.
	/// </summary>
	GameObject go1;
	GameObject go2;

	EfficedentAdapter _adapter = new EfficedentAdapter();
	/// <summary>
	/// Players marked for release, in tap order; releases are sent starting from index 0.
	/// </summary>
	public List<Defines.STPlayer> _listPlayerSelect = new List<Defines.STPlayer>();

	public override void Awake()
	{
		base.Awake();		

		_this = this;
	}

	public override void MoveIn( Defines.STPlayer stPlayer )
	{
		SMainMenu._this._scrStatusBar.SetVisibleHelp( false );

		_bMoveIn = true;
		this.gameObject.SetActive( true );

		_stPlayer = stPlayer;

		_listPlayerSelect.Clear();

		_bRelease = false;

		// InitData must come before SetItemGroupList, which sorts and groups through the adapter;
		// the sort control gets SetList and GetList so a sort change rebuilds this list.
		_adapter.InitData( SharedData.stTeamInfo.listPlayer );
		SCard._this._scrMemberSorts.Init( SetList, GetList );
        _listView.SetAdapter( _adapter );
        _adapter.SetScrollView( _listView );
		SetItemGroupList();

		_btnTab1.gameObject.transform.localPosition = new Vector3( _btnTab1.gameObject.transform.localPosition.x, -355f, _btnTab1.gameObject.transform.localPosition.z );		

        // Slides the list panel in half a second later; MoveOut puts it back at x 1300.
        Invoke("MoveInList", 0.5f);

		AMiscGame.SetGameText( _dfontSelectNull, GAMESTRINGDATA.STR_MEMBER_TRADE_MONEY );
		AMiscGame.SetGameText( _dfontSelectRelease, GAMESTRINGDATA.STR_MEMBER_RELEASE_DIALOG_CONTENTS );

		GameObject goCardRear1 = SCard._this._goCard1.GetComponent<CardPlayerRotation>()._goCardRear;
		GameObject goCardRear2 = SCard._this._goCard2.GetComponent<CardPlayerRotation>()._goCardRear;
		goCardRear1.SetActive( true );
		goCardRear2.SetActive( true );

		// The bottom parts of both card rears move to x 1000 while this menu is open; a missing
		// object is skipped here and in MoveOut.
		go1 = GameObject.Find("SCard/Card/1/PlayerRear/Bottom");
		if (null != go1)
		{
			go1.transform.localPosition = new Vector3(1000, 0, 0);
		}

		go2 = GameObject.Find("SCard/Card/2/PlayerRear/Bottom");
		if (null != go2)
		{
			go2.transform.localPosition = new Vector3(1000, 0, 0);
		}
	}

    void MoveInList()
    {
        _goPenel1.transform.localPosition	= new Vector3( -190f, _goPenel1.transform.localPosition.y, _goPenel1.transform.localPosition.z );
    }

	public override void MoveOut()
	{
		SMainMenu._this._scrStatusBar.SetVisibleHelp( true );

		_bMoveIn = false;

		// A release may have removed the shown player, so it is looked up again by ID. If it is
		// gone, SCard selects the first team player, reloads its adapter with its current sort and
		// scrolls to that player; otherwise it just scrolls to the same player.
		if( _bRelease )
		{
			_stPlayer = SharedData.stTeamInfo.listPlayer.Find( element => element.ui64PlayerID == _stPlayer.ui64PlayerID );

			if( null == _stPlayer )
			{
				SCard._this._stSelectPlayer = SharedData.stTeamInfo.listPlayer[0];
				SCard._this.SelectPlayer( SCard._this._stSelectPlayer );
				SCard._this._adapter.InitData( SharedData.stTeamInfo.listPlayer );
                SCard._this._bSortInit = true;
                SCard._this.SetList( SCard._this._scrMemberSorts._iSort );
				SCard._this._adapter.MoveToCell( SCard._this._stSelectPlayer.ui64PlayerID );
			}
			else
			{
				SCard._this._adapter.MoveToCell( _stPlayer.ui64PlayerID );
			}
		}

		_btnTab1.gameObject.transform.localPosition = new Vector3( _btnTab1.gameObject.transform.localPosition.x, -355f, _btnTab1.gameObject.transform.localPosition.z );

		_goPenel1.transform.localPosition = new Vector3( 1300f, _goPenel1.transform.localPosition.y, _goPenel1.transform.localPosition.z );

		SCard._this._scrCardPlayerRotation._goCardRear.SetActive( true );
		if (null != go1)
		{
			go1.transform.localPosition = new Vector3(0, 0, 0);
		}
		
		if (null != go2)
		{
			go2.transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// Toggles the boxes every half second: at 0.5 s they are set to _bBoxShow (true first), then
	/// the flag flips, so they hide at 1.0 s and show again at 1.5 s. Subtracting 0.5 instead of
	/// zeroing keeps leftover time, so a tick of 0.52 carries 0.02 into the next period.
	/// </summary>
	public override void Update()
	{
		if( true == _bBoxUpdate )
		{
			_fTimeTick += Time.deltaTime;

			if( 0.5f <= _fTimeTick )
			{
				_fTimeTick -= 0.5f;

				_sprPlayerCount.gameObject.SetActive( _bBoxShow );
				_sprDP.gameObject.SetActive( _bBoxShow );

				_bBoxShow = !_bBoxShow;
			}		
		}
	}

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag )
		{
		case (int)OBJECTTAG.TAG_SQUADPLAYER:
			{
				SquadPlayer squadPlayer = (SquadPlayer)button._obj;
				
				if( null != squadPlayer )
				{
					switch( squadPlayer._stPlayer.iSelectType )
					{
					case 0:		// SQUADPLAYER_TYPE_NONE
					case 2:		// SQUADPLAYER_TYPE_SELECT
						{
							// Clears the SELECT mark from every player in every row, so at most
							// one player holds it; players marked RELEASE keep their mark.
							List<STCardMenuSelect> listData = _adapter.GetData();

							for( int i = 0; i < listData.Count; ++i )
							{
								if( null != listData[i]._listPlayer )
								{
									for( int j = 0; j < listData[i]._listPlayer.Count; ++j )
									{
										if( 2 == listData[i]._listPlayer[j].iSelectType )
										{
											listData[i]._listPlayer[j].iSelectType = 0;
											
											SquadPlayer item = (SquadPlayer)listData[i]._listPlayer[j].obj;
											
											if( null != item )
											{
												item.SelectSquadPlayer( 0 );
											}
										}
									}
								}
							}
							
							
							// Only players whose two formation indices are both 100 can be marked
							// for release; SetData lists this group under the reserve title. Any
							// other player just becomes the selected player, and a toast is shown.
							if( 100 == squadPlayer._stPlayer.iTeamFormatIdx1 && 100 == squadPlayer._stPlayer.iTeamFormatIdx2  )//가능
							{
								squadPlayer._stPlayer.iSelectType = 4;//SQUADPLAYER_TYPE_RELEASE
								squadPlayer.SelectSquadPlayer( 4 );
								
								_listPlayerSelect.Add( squadPlayer._stPlayer );
								
								if( 0 < _listPlayerSelect.Count )
								{
									_btnTab1.transform.localPosition	= new Vector3( _btnTab1.transform.localPosition.x, -290f, _btnTab1.transform.localPosition.z );

									// The tick restarts only when blinking was off, so a running
									// blink keeps its phase.
									if( false == _bBoxUpdate )
									{
										_fTimeTick = 0f;
									}
									
									_bBoxUpdate 			= true;
									_bBoxShow				= true;
									
									// The count shows as a negative and the money as a positive
									// total: two players with release money 1500 and 2500 give
									// "-2" and "+4,000", since n0 adds group separators for the
									// current culture.
									AMisc.SetTextDynamic( _dfontPlayerCount, string.Format("-{0}", _listPlayerSelect.Count.ToString("n0")) );
									
									int releaseMoney = 0;
									
									for( int i = 0; i < _listPlayerSelect.Count; i++ )
									{																		
										releaseMoney += _listPlayerSelect[i].GetReleaseMoney();
									}
									
									AMisc.SetTextDynamic( _dfontDP, string.Format("+{0}", releaseMoney.ToString("n0")) );
								}
								else
								{
									_bBoxUpdate = false;
									_bBoxShow = false;
									
									AMisc.SetTextDynamic( _dfontPlayerCount, "0" );
									AMisc.SetTextDynamic( _dfontDP, "0" );
								}
							}
							else//불가능
							{
								squadPlayer._stPlayer.iSelectType = 2;//SQUADPLAYER_TYPE_SELECT
								squadPlayer.SelectSquadPlayer( 2 );
								
								BaseScene.Toast( StringData.GetStringFromGameText( T3Lua.GetString( "SCARD", 7 ) ), 3f );
							}
							
							// Whichever branch ran, the tapped player becomes SCard's shown
							// player.
							SCard._this.SelectPlayer( squadPlayer._stPlayer );
						}
						break;
					// Tapping a marked player unmarks it. When the list empties, the button
					// returns to y -355 and the boxes stop blinking and read 0; otherwise the
					// totals are recomputed from the remaining players.
					case 4:		//SQUADPLAYER_TYPE_RELEASE
						{
							squadPlayer._stPlayer.iSelectType = 0;//SQUADPLAYER_TYPE_NONE
							squadPlayer.SelectSquadPlayer( 0 );
							
							_listPlayerSelect.Remove( squadPlayer._stPlayer );
							
							if( 0 >= _listPlayerSelect.Count )
							{
								_btnTab1.transform.localPosition	= new Vector3( _btnTab1.transform.localPosition.x, -355f, _btnTab1.transform.localPosition.z );
								_bBoxUpdate = false;
								_bBoxShow = false;
									
								AMisc.SetTextDynamic( _dfontPlayerCount, "0" );
								AMisc.SetTextDynamic( _dfontDP, "0" );
							}
							else
							{								
								if (false == _bBoxUpdate)
								{
									_fTimeTick = 0f;
								}
								
								_bBoxUpdate 			= true;
								_bBoxShow				= true;
								
								AMisc.SetTextDynamic( _dfontPlayerCount, string.Format("-{0}", _listPlayerSelect.Count.ToString("n0")) );
								
								int releaseMoney = 0;
								
								for( int i = 0; i < _listPlayerSelect.Count; i++ )
								{																		
									releaseMoney += _listPlayerSelect[i].GetReleaseMoney();
								}
								
								AMisc.SetTextDynamic( _dfontDP, string.Format("+{0}", releaseMoney.ToString("n0")) );
							}
						}
						break;
					}
				}
			}
			break;
		case (int)OBJECTTAG.TAG_BUTTON_RELEASE://OnTouch_Release:
			{
				// Sends only the first marked player; Response sends the rest one by one, and
				// _bRelease makes MoveOut refresh SCard afterwards.
				if( 0 < _listPlayerSelect.Count )
				{
					_bRelease = true;
					
					Defines.STPlayer stPlayer = _listPlayerSelect[0];
					_listPlayerSelect.Remove( stPlayer );
                    SCard._this.E_REQUEST_RELEASEPLAYERS((long)stPlayer.ui64PlayerID);
				}
			}
			break;
		case (int)OBJECTTAG.TAG_BUTTON_SETLINEUP://OnTouch_Cancel:
			{
				// Cancels all marks: SetItemGroupList rewrites every player's iSelectType, so only
				// the shown player, looked up again by ID, stays selected.
				if( 0 < _listPlayerSelect.Count )
				{
					_listPlayerSelect.Clear();
					_stPlayer = SharedData.stTeamInfo.listPlayer.Find( element => element.ui64PlayerID == _stPlayer.ui64PlayerID );
					
					if( null == _stPlayer )
					{
						_stPlayer = SharedData.stTeamInfo.listPlayer[0];
					}
					
					SCard._this.SelectPlayer( _stPlayer );
					SetItemGroupList();
					
					_btnTab1.transform.localPosition	= new Vector3( _btnTab1.transform.localPosition.x, -355f, _btnTab1.transform.localPosition.z );
					_bBoxUpdate = false;
					_bBoxShow = false;
					
					AMisc.SetTextDynamic( _dfontPlayerCount, "0" );
					AMisc.SetTextDynamic( _dfontDP, "0" );
				}
			}
			break;
        case (int)OBJECTTAG.TAG_RETURN_BACK://Select List 닫기
            {
                // Resets only the button and the boxes; _listPlayerSelect and the players' marks
                // are left unchanged.
                _btnTab1.gameObject.transform.localPosition = new Vector3(_btnTab1.gameObject.transform.localPosition.x, -355f, _btnTab1.gameObject.transform.localPosition.z);
                _bBoxUpdate = false;
                _bBoxShow = false;

                AMisc.SetTextDynamic(_dfontPlayerCount, "0");
                AMisc.SetTextDynamic(_dfontDP, "0");
            }
            break;
		}
	}


	/// <summary>
	/// Each call sends the next queued release, so a batch of N players takes N calls. Once the
	/// queue is empty, it restores the shown player, rebuilds the list, resets the button and boxes
	/// and turns the progress display off.
	/// </summary>
	public override void Response()
	{
		if( 0 < _listPlayerSelect.Count )
		{						
			Defines.STPlayer stPlayer = _listPlayerSelect[0];
			_listPlayerSelect.Remove( stPlayer );
			
            SCard._this.E_REQUEST_RELEASEPLAYERS((long)stPlayer.ui64PlayerID);
		}
		else
		{
			_stPlayer = SharedData.stTeamInfo.listPlayer.Find( element => element.ui64PlayerID == _stPlayer.ui64PlayerID );

			if( null == _stPlayer )
			{
				_stPlayer = SharedData.stTeamInfo.listPlayer[0];
			}

			SCard._this.SelectPlayer( _stPlayer );
			SetItemGroupList();

			_btnTab1.transform.localPosition	= new Vector3( _btnTab1.transform.localPosition.x, -355f, _btnTab1.transform.localPosition.z );
			_bBoxUpdate = false;
			_bBoxShow = false;
			
			AMisc.SetTextDynamic( _dfontPlayerCount, "0" );
			AMisc.SetTextDynamic( _dfontDP, "0" );

            AMisc.Progress(false, true, -1);
		}
	}

	/// <summary>
	/// Team list last set by SetItemGroupList, handed to the sort control through GetList.
	/// </summary>
	List<Defines.STPlayer> _listPlayer;

    /// <summary>
    /// Feeds the shuttle list view: SetData builds the row list, getCount and getShuttleIn read it
    /// by position, and Complete hands control back to the menu.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        private List<STCardMenuSelect> _listCardMenuSelect = new List<STCardMenuSelect>();
		private int _iSort;
		private PlayerListSort _scrPlayerListSort;
		private List<Defines.STPlayer> _listPlayer;

		public void OnDestroy()
		{
			_listCardMenuSelect.Clear();
		}

		/// <summary>
		/// Keeps a reference to the given list and resets the sort to 1; the PlayerListSort is
		/// created only once per adapter.
		/// </summary>
		public void InitData( List<Defines.STPlayer> listPlayer )
		{
			_iSort = 1;
			_listPlayer = listPlayer;

			if (null == _scrPlayerListSort)
			{
				_scrPlayerListSort = new PlayerListSort();
			}
		}

		/// <summary>
		/// -1 keeps the last sort. With 12 reserve players the rows are 5, 5 and 2, so the list is
		/// the reserve title, three list rows and the lineup title, 5 entries in all; with no
		/// reserve players only the two titles remain.
		/// </summary>
		public void SetData(int iSort = -1)
		{
			if (-1 != iSort)
				_iSort = iSort;

			// Sorting by ref may replace _listPlayer, so the reserve filter reads the sorted
			// order.
			_scrPlayerListSort.Sort(ref _listPlayer, _iSort);
			
			_listCardMenuSelect.Clear();

			// 대기중인 선수
			var reserveList	= _listPlayer.Where( row => 100 == row.iTeamFormatIdx1 && 100 == row.iTeamFormatIdx2 ).ToList();
			int reserveCount	= reserveList.Count();

			_listCardMenuSelect.Add( new STCardMenuSelect((int)CARDMENUSELECTTYPE.TITLETEMPLATE1, null ) ); //타이틀ReserveTitle

			int iCount = 0;

			while( iCount < reserveCount )
			{
				List<Defines.STPlayer> listPlayer = new List<Defines.STPlayer>();

				int iSize = reserveCount - iCount;

				if( 5 < iSize )
				{
					iSize = 5;
				}

				for( int i = 0 ; i < iSize ; ++i )
				{
					listPlayer.Add( reserveList[iCount++] );
				}

				_listCardMenuSelect.Add( new STCardMenuSelect((int)CARDMENUSELECTTYPE.LISTTEMPLATE, listPlayer ) );
			}

			// 라인업
			_listCardMenuSelect.Add( new STCardMenuSelect((int)CARDMENUSELECTTYPE.TITLETEMPLATE2, null ) ); //타이틀Lineup
		}

		public List<STCardMenuSelect> GetData()
		{
			return _listCardMenuSelect;
		}

        public override int getCount()
        {
            return _listCardMenuSelect.Count;
        }

        public override int getShuttleCount()
        {
            return 8;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 200;
        }

		public override void Complete()
		{
            CardMenuSelect._this.CompleteAdapter(_listCardMenuSelect);
		}
        
        /// <summary>
        /// The prefab is loaded only when goProto is null and is written back through ref, so later
        /// calls reuse it; each call returns a new instance named with the shuttle index.
        /// </summary>
        public override GameObject getShuttleView( ref GameObject goProto, int iShuttleIdx )
        {
            if( null == goProto )
            { 
                goProto = Resources.Load("prefab/Card/CardMenuSelectList") as GameObject;
            }

            GameObject go = (GameObject)Instantiate( goProto ) as GameObject;
            go.name = "CardMenuSelectList" + iShuttleIdx;
			
            return go;
        }

        /// <summary>
        /// Fills the row view with the entry at iPosition, which must be below getCount.
        /// </summary>
        public override IEnumerator getShuttleIn( exSprite spriteParent, int iShuttleIdx, int iPosition )
        {
            SetCell( spriteParent, _listCardMenuSelect[iPosition] );
            yield return null;
        }

        public override IEnumerator getShuttleOut( exSprite spriteParent, int iShuttleIdx, int iPosition )
        {
            yield return null;
        }

        private void SetCell( exSpriteBase spriteCell, STCardMenuSelect stData )
        {
            CardMenuSelectList list = spriteCell.GetComponent<CardMenuSelectList>();
            list.SetCardMenuSelect( spriteCell.name, stData );
        }

        private void SetCellNull( exSpriteBase spriteCell )
        {

        }
    }

	/// <summary>
	/// Marks the current _stPlayer as SELECT and every other team player as NONE, dropping any
	/// RELEASE marks, then rebuilds the list with sort 1.
	/// </summary>
	public override void SetItemGroupList()
	{
		_listPlayer = SharedData.stTeamInfo.listPlayer;

		for (int i = 0; i < _listPlayer.Count; ++i)
		{
			if( true == (_listPlayer[i].ui64PlayerID == _stPlayer.ui64PlayerID))
			{
				_listPlayer[i].iSelectType = (byte)2;//SQUADPLAYER_TYPE_SELECT
			}
			else
			{
				_listPlayer[i].iSelectType = (byte)0;//SQUADPLAYER_TYPE_NONE
			}
		}

		SetList (1);
	}

    /// <summary>
    /// Called here and by the sort control. With 5 or fewer rows the scroll bar is set with 0; more
    /// rows use the 440 and fixed-rect form.
    /// </summary>
    public void SetList( int iSort )
    {
		_adapter.SetData ( iSort );
		_adapter.notifyDataSetChanged ( true );

        SCard._this._goScroll.transform.localPosition = SCard._this._vecScroll;

		if (_adapter.getCount () <= 5)
        {
            _listView.SetCustomScrollBar( SCard._this._goScroll, 0f );
        }
        else
        {
            _listView.SetCustomScrollBar( SCard._this._goScroll, 440, new Rect( -550 , 172, 50, 406 ) );
        }
    }

    public List<Defines.STPlayer> GetList()
	{
		return _listPlayer;
	}

	/// <summary>
	/// Called by the adapter's Complete once the list is filled; turns the progress display off.
	/// </summary>
	public void CompleteAdapter( List<STCardMenuSelect> listData )
	{
		AMisc.Progress( false, true, -1 );
	}
}
