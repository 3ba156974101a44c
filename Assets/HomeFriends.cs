/*
 * Runs a friends popup scene: it asks the home scene (SHome) for a friend list, takes the replies
 * through its public Response methods, filters the cached list by the active tab and hands the
 * result to a nested shuttle adapter that fills recycled list cells. Tab and cell buttons arrive
 * in OnTouchUp by tag, and their actions go back to SHome as requests. The matching Response
 * method then edits _listFriend or _listFriendRecommand in place and rebuilds the view. Only one
 * instance is created while the static _this is set, and the adapter reaches the scene through it.
 * The loading indicator is hidden once both the tween-in and the adapter's Complete have raised
 * _iLoadDoneCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HomeFriends : PopupScene
{
	/// <summary>
	/// Set in Awake; InstantiatePrefab refuses to build a second scene while it is non-null, and
	/// the nested adapter reads and writes scene state through it.
	/// </summary>
	public static HomeFriends _this = null;

	/// <summary>
	/// Kept after the first Resources.Load, so later openings reuse the loaded prefab instead of
	/// loading it again.
	/// </summary>
	public static GameObject _goPrefab = null;

	//==============================================================
	public T3ListViewShuttleVertical	_listView;
	/// <summary>
	/// Created in Awake and bound to _listView; it holds the list currently shown and the tab type
	/// that list was built for.
	/// </summary>
	public HomeFriends.EfficedentAdapter _adapter;

	public List<T3BaseButton> _listBottomOption;

	public exSprite					_sprCount;					//상단 남은 친구요청
	/// <summary>
	/// Label, current count and maximum of the top counter; ResponseListFriend fills them per tab,
	/// for example _iAbleDel against 10 on the friend tab and the pending count against 30 on the
	/// request tabs, and blanks them on the accept tab.
	/// </summary>
	public T3DynamicFont			_dfontCountFont;
	public T3DynamicFont			_dfontCount;
	public T3DynamicFont			_dfontCountMax;

	/// <summary>
	/// Tab group; PreStart stores a request type in the _obj of each of its first five entries, and
	/// entry 0's label also carries the friend count.
	/// </summary>
	public T3GroupCheck				_grpCheck;

	/// <summary>
	/// Non-null once the search popup has been opened; ResponseAddFriend uses it to tell an add
	/// from search apart from an add from recommendations.
	/// </summary>
	PopupFSearch 					_popupFSearch;

	/// <summary>
	/// Keyed by friend team id cast to uint; SetCell shows the stored value in the cell on the
	/// friend tab.
	/// </summary>
	public Dictionary<uint, uint>	_dicLast24h;				//지난 24시간 동안에 보낸 매치

	//==============================================================
	public T3DynamicFont			_dfontSPoint;
	public T3DynamicFont			_dfontSCount;
	public T3DynamicFont			_dfontSText;

	public T3DynamicFont			_dfontSearchFriend;

	//==============================================================
	public int						_iLoadDoneCount;

	//==============================================================
	List<Defines.STFriend>			_listFriend;				//받은 리스트
	/// <summary>
	/// Null until the first ResponseListRFriend; ResponseAddFriend moves entries from here into
	/// _listFriend.
	/// </summary>
	List<Defines.STFriend>			_listFriendRecommand;

	/// <summary>
	/// Friend highlighted in the list; FriendSelect keeps its _bSelect flag in step, and the
	/// request branches in OnTouchUp send its team id.
	/// </summary>
	public Defines.STFriend			_stFriendSelect;

	/// <summary>
	/// Drives both the filter in ResponseListFriend and which action each cell button performs in
	/// OnTouchUp.
	/// </summary>
	protected SHome.E_REQUEST		_eFriendListType;			//어떤 리스트인지
	/// <summary>
	/// Count shown on the friend tab's counter; it is only overwritten when a caller passes an
	/// iTopCount other than -1, and ResponseDelFriend raises it by one per removal.
	/// </summary>
	int								_iAbleDel;

	
	//==============================================================
	public int _iTypeMatch;

	/// <summary>
	/// Returns null without creating anything while another instance is alive; otherwise loads the
	/// prefab once, adds it as a sub scene under goParent through SMainMenu and hands aParam to
	/// SetPreStartParams.
	/// </summary>
	public static HomeFriends InstantiatePrefab( GameObject goParent, params object[] aParam )
	{
		if( null != _this )
			return null;

		if( _goPrefab == null )
			_goPrefab = (GameObject)Resources.Load("Prefab/Home/HomeFriends");

		HomeFriends script = (HomeFriends)SMainMenu._this.AddSubScene( goParent, _goPrefab );
		script.SetPreStartParams( aParam );

		return script;
	}

	/// <summary>
	/// Registers the static instance and creates the dictionary, the adapter and the friend list
	/// that the response methods later write into.
	/// </summary>
	public override void Awake()
	{
		base.Awake();

		_this = this;

		_dicLast24h = new Dictionary<uint, uint>();

		_adapter = new EfficedentAdapter();
		_listView.SetAdapter( _adapter );

		_listFriend = new List<Defines.STFriend>();


		AMiscGame.SetGameText( _dfontSearchFriend, 488 );
	}

	public override void TweenIn( GameObject goParent )
	{
		base.TweenIn( goParent );


		// The home scene is only told about the open option when one exists, so the popup can open
		// without it.
		if( SHome._this )
		{
			SHome._this.ClickHomeOption();
		}
	}

	/// <summary>
	/// Slides each bottom button to local y -2 with delays of 0.1, 0.2, 0.3 s and so on, refreshes
	/// the social point text, selects the first tab if needed and counts as one of the two loads
	/// the indicator waits for.
	/// </summary>
	public override void OnTweenInComplete( bool bChild )
	{
		base.OnTweenInComplete( bChild );

		float fDelay = 0.1f;
		for( int i = 0; i < _listBottomOption.Count; i++ )
		{
			iTween.MoveTo( _listBottomOption[i].gameObject, iTween.Hash("y", -2f, "islocal", true, "easeType", iTween.EaseType.easeOutExpo, "delay", fDelay, "time", 0.4f) );

			fDelay += 0.1f;
		}

		AMisc.SetTextDynamic( _dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")) );

		// This only changes the check state; the list itself was already requested in PreStart.
		if( false == _grpCheck._list[0]._bChecked )
			_grpCheck.SetCheck( _grpCheck._list[0] );

		_iLoadDoneCount ++;
		if( 2 <= _iLoadDoneCount )
			AMisc.Progress( false, true, -1 );
	}

	/// <summary>
	/// Puts the bottom buttons back at local y -65 before the base tween, so the next slide in
	/// OnTweenInComplete starts again from below.
	/// </summary>
	public override void TweenOut( GameObject goParent, bool bDestroy = true )
	{
		for( int i = 0; i < _listBottomOption.Count; i++ )
		{
			_listBottomOption[i].gameObject.transform.localPosition = new Vector3( _listBottomOption[i].gameObject.transform.localPosition.x, -65f, _listBottomOption[i].gameObject.transform.localPosition.z );
		}

		AMisc.SetTextDynamic( _dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")) );

		// BackHome runs only when the home scene still exists.
		if( null != SHome._this )
			SHome._this.BackHome();

		base.TweenOut( goParent, bDestroy );
	}

	/// <summary>
	/// Labels the five tabs, makes the friend list the active tab, requests it and then starts the
	/// tween-in; SHome._this must exist here, since unlike in TweenIn it is used without a check.
	/// </summary>
	protected override void PreStart( object[] aoParam )
	{
		base.PreStart( aoParam );


		for( int i = 0; i < 5; i++ )
		{
			// Each tab button stores its request type as LISTFRIEND + index, so the five tabs
			// map to the five request values starting at LISTFRIEND.
			_grpCheck._list[i]._obj = SHome.E_REQUEST.LISTFRIEND + i;

			// Tab labels come from text key FRIEND_TAB with indices 1 to 5, that is i + 1.
			T3DynamicFont dfontText = ((T3DynamicFont)_grpCheck._list[i].transform.GetChild(0).GetComponent<T3DynamicFont>());
			AMisc.SetTextDynamic( dfontText, StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TAB", i + 1)) );
		}


		_eFriendListType = SHome.E_REQUEST.LISTFRIEND;
		SHome._this.Request( (int)_eFriendListType, new object[]{} );
		

		AMisc.SetTextDynamic(_dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")));


		TweenIn(transform.parent.gameObject);
	}

	public void DeleteFriend( )
	{
		if( null != _stFriendSelect )
		{
			SHome._this.Request( (int)SHome.E_REQUEST.FRIEND_DEL, new object[]{_stFriendSelect._iFriendTeamID} );
		}
	}

	/// <summary>
	/// Routes presses by iTag: tab tags 6001 to 6004 switch _eFriendListType, while cell tags 6021,
	/// 6022, 6024 and 6100 read the friend from the button's _obj, which SetCell sets to the friend
	/// shown in that cell, and pick a request by the active tab.
	/// </summary>
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag )
		{
		case 6001://친구
		case 6002://수신
		case 6003://추천
			{
				// For tags 6001 to 6003 the list is rebuilt from the cached _listFriend with no
				// new request; the indicator shown here is hidden again when CompleteList runs,
				// since _iLoadDoneCount is already at least 2 after the first load.
				AMisc.Progress( true, true, -1 );

				_grpCheck.SetCheck( button );

				// The tab's _obj holds the request type set in PreStart, so this picks the filter
				// ResponseListFriend applies.
				_eFriendListType  = (SHome.E_REQUEST)button._obj;
				// Resets the scroll position so the new tab's rows are not shown at the previous
				// tab's offset.
				_adapter.GetScrollView().InitPos();
				if( 6001 == button.iTag )
					ResponseListFriend( _listFriend );
				else
					ResponseListFriend( _listFriend );
			}
			break;

		case 6004:
			{
				// Unlike the other tabs, this one asks SHome for fresh data, and only when it is
				// not already the active tab.
				if( _eFriendListType != (SHome.E_REQUEST)button._obj )
				{
					_grpCheck.SetCheck( button );

					_eFriendListType = (SHome.E_REQUEST)button._obj;
					SHome._this.Request( (int)_eFriendListType, new object[]{} );
				}
			}
			break;

		case 6005:
			{
			}
			break;

		case 6017://친구 검색
			{
				// Opens the search popup at its SEARCH step; ResponseSearchFriend and
				// ResponseAddFriend later work on the popup kept in _popupFSearch.
				_popupFSearch = (PopupFSearch)PopupFSearch.InstantiatePrefab( gameObject, T3Popup.E_TYPE.OK_CLOSE );				
				_popupFSearch.Init( (int)PopupFSearch.E_Step.SEARCH, null );
			}
			break;

		case 6021://LineUp, 친구요청하기, 수락하기
			{
				// On the friend tab this asks for a friendly match and on the accept tab it
				// accepts the request; on other tabs the button does nothing here.
				switch( _eFriendListType )
				{
				case SHome.E_REQUEST.LISTFRIEND://친구 목록
					{
						FriendSelect( (Defines.STFriend)(button._obj) );
						if( null != _stFriendSelect )
						{
							// The match request goes out only when the schedule holds no
							// user-friendly home game that is ready or playing; otherwise the
							// SHOME_FRIEND index 1 toast is shown instead.
							Defines.STSchedule stSchedule = SharedData.listSchedule.Find( (Defines.STSchedule element) => { return element.eGameType == Defines.E_GAMESTYPE.USERFRIENDLY && (element.eResult == Defines.E_RESULT.READY || element.eResult == Defines.E_RESULT.PLAY) && Defines.E_HOMEAWAY.HOME == element.eHomeAway; } );
							if( null == stSchedule )
							{
								SHome._this.Request( (int)SHome.E_REQUEST.FRIEND_MATCH, new object[]{_stFriendSelect._iFriendTeamID} );
							}
							else
							{
								BaseScene.Toast( StringData.GetStringFromGameText(T3Lua.GetString("SHOME_FRIEND", 1)), 3f );
							}
						}
					}
					break;

				case SHome.E_REQUEST.LISTFRIEND_ACCEPT://수신 목록
					{
						FriendSelect( (Defines.STFriend)(button._obj) );
						if( null != _stFriendSelect )
						{
							SHome._this.Request( (int)SHome.E_REQUEST.FRIEND_ALLOW, new object[]{_stFriendSelect._iFriendTeamID} );
						}
					}
					break;
				}
			}
			break;

		case 6022://ID 확인, 친구삭제, 친구 거절, 추천 친구 거절
			{
				// On the friend and accept tabs the friend is selected and a confirmation popup
				// opens; on the request and recommend tabs FRIEND_DEL or FRIEND_REQDEL is sent at
				// once.
				switch( _eFriendListType )
				{
				case SHome.E_REQUEST.LISTFRIEND://친구 목록
					{
						FriendSelect( (Defines.STFriend)(button._obj) );
						PopupFriendDelete.InstantiatePrefab( gameObject, T3Popup.E_TYPE.OK_CLOSE );
					}
					break;

				case SHome.E_REQUEST.LISTFRIEND_ACCEPT://수신 목록
					{
						FriendSelect( (Defines.STFriend)(button._obj) );
						PopupFriendDelete.InstantiatePrefab( gameObject, T3Popup.E_TYPE.OK_CLOSE );
					}
					break;

				case SHome.E_REQUEST.LISTFRIEND_REQUEST:
					{
						FriendSelect( (Defines.STFriend)(button._obj) );
						if( null != _stFriendSelect )
						{
							SHome._this.Request( (int)SHome.E_REQUEST.FRIEND_DEL, new object[]{_stFriendSelect._iFriendTeamID} );
						}
					}
					break;

				case SHome.E_REQUEST.LISTFRIEND_RECOMMAND:
					{
						FriendSelect( (Defines.STFriend)(button._obj) );
						if( null != _stFriendSelect )
						{
							SHome._this.Request( (int)SHome.E_REQUEST.FRIEND_REQDEL, new object[]{_stFriendSelect._iFriendTeamID} );
						}
					}
					break;
				}
			}
			break;

		case 6024://친구 요청하기
			{
				FriendSelect( (Defines.STFriend)(button._obj) );
				if( null != _stFriendSelect )
				{
					// FRIEND_REQ carries both the friend's user number and team id, in that order.
					SHome._this.Request( (int)SHome.E_REQUEST.FRIEND_REQ, new object[]{_stFriendSelect._iFriendUserNumber, _stFriendSelect._iFriendTeamID} );
				}
			}
			break;


		//==============================================================
		case 6100://구단 정보
			{
				// Tag 6100 only changes the selection.
				FriendSelect( (Defines.STFriend)(button._obj) );

				if( null != _stFriendSelect )
				{
				}
			}
			break;
		}
	}

	/// <summary>
	/// Builds the popup inputs from another team's data: the emblem file name, the players whose
	/// second formation index is below 11 (each wrapped as a match player) and the second
	/// formation, then opens MP2L with them and hides the progress indicator.
	/// </summary>
	public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
	{
		//엠블렘
		string strEmblemFilename = string.Format( "emb{0}", stOtherTeamInfo.iEmblem );

		//선수 정보를 출전 등록 데이터 Type로 변경
		List<Defines.STPlayer> _listPlayer = (from row in stOtherTeamInfo.listPlayer where row.iTeamFormatIdx2 < 11 select row).ToList();
		// The parameter array passed below is positional, so its order must match what MP2L reads
		// from it.
		List<Defines.STLeagueMatch.STMatchPlayer>  listMatchPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();
		// Each chosen player is wrapped in a new STMatchPlayer with only stPlayer set.
		for( int i = 0 ; i < _listPlayer.Count ; i ++ )
		{
			Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();
			stMatchPlayer.stPlayer = _listPlayer[i];
			listMatchPlayer.Add( stMatchPlayer );
		}

		//팝업을 Open 해 준다.
		MP2L.InstantiatePrefab( gameObject, new object[]{
			Defines.E_GAMESTYPE.FRIENDLYRANKING					//경기타입
			,Defines.E_RESULT.NONE								//현재진행 상태
			,stOtherTeamInfo.strTeamName						//팀명
			,strEmblemFilename									//팀 엠블렘
			,stOtherTeamInfo.stFmtFormation2					//팀에 선수 포메이션 정보
			,listMatchPlayer									//선수목록
			,false												//포지션 변경 가능
			,Defines.E_MP_RES.OTHER_TEAMINFO						//Invisible 시 호출명
			,Defines.E_MATCHTYPE.NONE
			} );

		AMisc.Progress( false, true, -1 );
	}

	/// <summary>
	/// Clears the flag on the previous selection before setting the new one, so a selection made
	/// here leaves one flagged friend; passing null just clears the selection.
	/// </summary>
	void FriendSelect(Defines.STFriend stFriend)
	{
		if( null != _stFriendSelect )
			_stFriendSelect._bSelect = false;

		if( null != stFriend )
			stFriend._bSelect = true;

		_stFriendSelect = stFriend;
	}

	/// <summary>
	/// Rebuilds the visible list for the active tab: only the friend tab replaces the cache with
	/// listFriend, while the other tabs filter the cached _listFriend instead of the argument; the
	/// result is sorted by last connect time, newest first, padded to five rows and passed to the
	/// adapter.
	/// </summary>
	public void ResponseListFriend( List<Defines.STFriend> listFriend, int iTopCount = -1 )
	{
		AMisc.SetTextDynamic(_dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")));
		AMiscGame.SetGameText( _dfontSText, 127 );

		List<Defines.STFriend> listData = null;
		switch( _eFriendListType )
		{
		case SHome.E_REQUEST.LISTFRIEND://친구 목록
			{
				_listFriend = listFriend;
				// Friends have _byFriendAllow 1; pending entries have 0, and _byFriendAllowType
				// splits them between the accept tab (1) and the request and recommend tabs (0).
				listData = (from row in _listFriend where 1 == row._byFriendAllow select row).ToList();

				// The default of -1 keeps the current _iAbleDel.
				if( -1 != iTopCount )
				{
					_iAbleDel = iTopCount;
				}
				//남은 건수
				_sprCount.gameObject.SetActive( true );
				AMisc.SetImage( _sprCount, "Images/Friends/top_today", true );
				AMiscGame.SetGameText( _dfontCountFont, 489 );
				AMisc.SetTextDynamic( _dfontCount, string.Format("{0}", _iAbleDel) );
				AMisc.SetTextDynamic( _dfontCountMax, string.Format("{0}", 10) );

                //groupcheck 수치 바꾸기
                T3DynamicFont dfontText = ((T3DynamicFont)_this._grpCheck._list[0].transform.GetChild(0).GetComponent<T3DynamicFont>());
                // The tab label gets the friend count over iSocialTeamCount on a second line, the
                // count inside a colour tag; 7 friends with a capacity of 20 show "7/20" under the
                // tab name.
                AMisc.SetTextDynamic(dfontText, string.Format("{0}\n<c:ffff00ff>{1}</c>/{2}", StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TAB", 1)), listData.Count, SharedData.stTeamInfo.iSocialTeamCount));

                AMisc.SetTextDynamic(_dfontSCount, string.Format("{0}/{1}", listData.Count, SharedData.stTeamInfo.iSocialTeamCount));
            }
			break;

		case SHome.E_REQUEST.LISTFRIEND_ACCEPT://수신 목록
			{
				listData = (from row in _listFriend where 0 == row._byFriendAllow && 1 == row._byFriendAllowType select row).ToList();

				//남은 건수
				_sprCount.gameObject.SetActive( false );
				AMisc.SetTextDynamic( _dfontCountFont, string.Empty );
				AMisc.SetTextDynamic( _dfontCount, string.Empty );
				AMisc.SetTextDynamic( _dfontCountMax, string.Empty );
			}
			break;

		case SHome.E_REQUEST.LISTFRIEND_REQUEST://요청 목록
		case SHome.E_REQUEST.LISTFRIEND_RECOMMAND://추천 목록
			{
				listData = (from row in _listFriend where 0 == row._byFriendAllow && 0 == row._byFriendAllowType select row).ToList();

				//남은 건수
				_sprCount.gameObject.SetActive( true );
				AMisc.SetImage( _sprCount, "Images/Friends/top_max", true );
				AMiscGame.SetGameText( _dfontCountFont, 490 );
				int iCount = listData.Count;
				AMisc.SetTextDynamic( _dfontCount, string.Format("{0}", iCount) );
				AMisc.SetTextDynamic( _dfontCountMax, string.Format("{0}", 30) );
			}
			break;
		}


		if( 0 < listData.Count )
		{
			//정렬 로그인 시간
			listData.Sort( (s1, s2) => s2._iLastConnectTime.CompareTo(s1._iLastConnectTime) );

			// The first, most recently connected entry becomes _stFriendSelect and every later
			// entry loses _bSelect; the first entry's own flag is left as it was.
			_stFriendSelect = listData[0];
			for( int i = 1; i < listData.Count; i++ )
				listData[i]._bSelect = false;
		}
		else
		{
			_stFriendSelect = null;
		}

		// With 2 real entries iNullCount is 3, giving five rows; with five or more it is zero or
		// negative and nothing is added. The added entries are new default friends, and SetCell
		// draws any row whose team id is 0 as empty.
		int iNullCount = 5 - listData.Count;
		for( int i = 0; i < iNullCount; i++ )
		{
			listData.Add( new Defines.STFriend() );
		}

		// SetData also recomputes _iTypeMatch from this list before the view is redrawn.
		_adapter.SetData( listData, _eFriendListType );
		_adapter.notifyDataSetChanged( false );

	}

	/// <summary>
	/// The first call keeps listFriend as given; later calls first remove entries with team id 0,
	/// such as the padding rows this method appends, before sorting, updating the counter, padding
	/// to five rows and showing the list under the current _eFriendListType.
	/// </summary>
	public  void ResponseListRFriend(List<Defines.STFriend> listFriend)
	{
		if(null == _listFriendRecommand)
		{
			_listFriendRecommand = listFriend;
		}
		else
		{
			for( int i = 0; i < listFriend.Count; i++ )
			{
				if( 0 == listFriend[i]._iFriendTeamID )
				{
					listFriend.RemoveAt( i );
					// Stepping i back keeps the index on the element that slid into the removed
					// slot.
					i--;
				}
			}

			_listFriendRecommand = listFriend;
		}

		if( 0 < _listFriendRecommand.Count )
		{
			//정렬 로그인 시간
			_listFriendRecommand.Sort( (s1, s2) => s2._iLastConnectTime.CompareTo(s1._iLastConnectTime) );
		}


		//남은 건수
		_sprCount.gameObject.SetActive( true );
		AMisc.SetImage( _sprCount, "Images/Friends/top_max", true );
		AMiscGame.SetGameText( _dfontCountFont, 490 );
		// The counter shows pending entries of allow type 0 from _listFriend against 30, not the
		// number of recommendations.
		int iCount = _listFriend.Where( row => row._byFriendAllow == 0 && 0 == row._byFriendAllowType ).Count();
		AMisc.SetTextDynamic( _dfontCount, string.Format("{0}", iCount) );
		AMisc.SetTextDynamic( _dfontCountMax, string.Format("{0}", 30) );

		if( 0 < _listFriendRecommand.Count )
		{
			// Unlike ResponseListFriend, _stFriendSelect is left unchanged when recommendations
			// exist; only the flags of entries after the first are cleared.
			for( int i = 1; i < _listFriendRecommand.Count; i++ )
				_listFriendRecommand[i]._bSelect = false;
		}
		else
		{
			_stFriendSelect = null;
		}

		int iNullCount = 5 - _listFriendRecommand.Count;
		for( int i = 0; i < iNullCount; i++ )
		{
			_listFriendRecommand.Add( new Defines.STFriend() );
		}

		_adapter.SetData( _listFriendRecommand, _eFriendListType );
		_adapter.notifyDataSetChanged( false );
	}

	/// <summary>
	/// Shows the FRIENDGAME toast, stores nTime as the friendly match date on the friend whose team
	/// id equals nTeamId2, then redraws so that friend's cell can show its waiting time.
	/// </summary>
	public void ResponseFriendMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		BaseScene.Toast( StringData.GetStringFromGameText(T3Lua.GetString("FRIENDGAME")), 3f );//"친구에게 경기요청을 하였습니다."

		Defines.STFriend stFriend = _listFriend.Find( (Defines.STFriend element) => { return element._iFriendTeamID == nTeamId2; } );
		if( null != stFriend)
		{
			stFriend._iFriendlyLeagueDate = nTime;
		}

		ResponseListFriend( _listFriend );
	}

	/// <summary>
	/// Removes the friend with that team id from the cache, adjusts the counter for the friend or
	/// request tab, then redraws; passing _iAbleDel as iTopCount writes the raised value back to
	/// itself.
	/// </summary>
	public void ResponseDelFriend(int nFriendTeamId)
	{
		Defines.STFriend stFriend = _listFriend.Find( (Defines.STFriend element) => { return element._iFriendTeamID == nFriendTeamId; } );
		if( null != stFriend)
		{
			_listFriend.Remove( stFriend );

			switch( _eFriendListType )
			{
			case SHome.E_REQUEST.LISTFRIEND://친구 목록
				AMisc.SetTextDynamic( _dfontCount, string.Format("{0}", ++_iAbleDel) );
				AMisc.SetTextDynamic( _dfontCountMax, string.Empty );
				break;

			case SHome.E_REQUEST.LISTFRIEND_REQUEST://요청 목록
				int iCount = _listFriend.Where( row => row._byFriendAllow == 0 && 0 == row._byFriendAllowType ).Count();
				AMisc.SetTextDynamic( _dfontCount, string.Format("{0}", iCount) );
				AMisc.SetTextDynamic( _dfontCountMax, string.Empty );
				break;
			}
		}

		ResponseListFriend( _listFriend, _iAbleDel );
	}

	/// <summary>
	/// With no search popup opened, the friend is moved from recommendations into _listFriend and
	/// the recommendation view is redrawn; otherwise the friend held by the popup is added, the
	/// list is redrawn and the popup is closed.
	/// </summary>
	public void ResponseAddFriend(int nFriendTeamId)
	{
		if( null == _popupFSearch )
		{
			Defines.STFriend stFriend = _listFriendRecommand.Find( (Defines.STFriend element) => { return element._iFriendTeamID == nFriendTeamId; } );
			if( null != stFriend )
			{
				_listFriend.Add( stFriend );
				_listFriendRecommand.Remove( stFriend );

				int iCount = _listFriend.Where( row => row._byFriendAllow == 0 && 0 == row._byFriendAllowType ).Count();
				AMisc.SetTextDynamic( _dfontCount, string.Format("{0}", iCount) );
				AMisc.SetTextDynamic( _dfontCountMax, string.Empty );
			}

			ResponseListRFriend( _listFriendRecommand );
		}
		else
		{
			_listFriend.Add( _popupFSearch._stFriend );
			ResponseListFriend( _listFriend );

			_popupFSearch.Invisible( null, string.Empty );
		}
	}

	/// <summary>
	/// Marks the friend as accepted (_byFriendAllow 1), recounts accepted friends for tab 0's label
	/// in the same format as ResponseListFriend, then redraws the active tab.
	/// </summary>
	public void ResponseAllowFriend(int nFriendTeamId)
	{
		Defines.STFriend stFriend = _listFriend.Find( (Defines.STFriend element) => { return element._iFriendTeamID == nFriendTeamId; } );
		if( null != stFriend)
		{
			stFriend._byFriendAllow = 1;
		}

		//▼친구 목록이 미개방에서 개방으로 바뀌었을 때 Tab에 표시되는 숫자 바뀌도록
		//groupcheck 수치 바꾸기
		int iCount = _listFriend.Where( row => 1 == row._byFriendAllow ).Count();
		T3DynamicFont dfontText = ((T3DynamicFont)_this._grpCheck._list[0].transform.GetChild(0).GetComponent<T3DynamicFont>());
		AMisc.SetTextDynamic(dfontText, string.Format("{0}\n<c:ffff00ff>{1}</c>/{2}", StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TAB", 1)), iCount, SharedData.stTeamInfo.iSocialTeamCount));

		ResponseListFriend( _listFriend );
	}

	public void ResponseSendFriendPoint(int nFriendTeamId)
	{
	}

	/// <summary>
	/// Moves the search popup to a step picked by _byIsFriend: 0 add, 1 already a friend, 2 self; a
	/// null result goes to NONE and any other value changes nothing. _popupFSearch must already be
	/// set, as tag 6017 does.
	/// </summary>
	public void ResponseSearchFriend( Defines.STFriend stFriend )
	{
		if( null != stFriend )
		{
			if( stFriend._byIsFriend == 0 )//친구 추가 페이지
			{
				_popupFSearch.Init( (int)PopupFSearch.E_Step.ADD, stFriend );
			}
			else if ( stFriend._byIsFriend ==1 )//이미 친구
			{
				_popupFSearch.Init( (int)PopupFSearch.E_Step.ISFRIEND, stFriend );
			}
			else if ( stFriend._byIsFriend == 2 )
			{
				_popupFSearch.Init( (int)PopupFSearch.E_Step.ISSELF, stFriend );
			}
		}
		else
		{
			_popupFSearch.Init( (int)PopupFSearch.E_Step.NONE, null );
		}
	}

	/// <summary>
	/// Called from the adapter's Complete; it is the second of the two raises the progress
	/// indicator waits for.
	/// </summary>
	public void CompleteList()
	{
		_iLoadDoneCount ++;
		if( 2 <= _iLoadDoneCount )
			AMisc.Progress( false, true, -1 );
	}

	//////////////////////////////////////////////////////////////////////////////////

	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		/// <summary>
		/// Holds the caller's list itself, not a copy, so the scene's later edits to that list show
		/// up here.
		/// </summary>
		List<Defines.STFriend>		_listData;
		SHome.E_REQUEST				_eRequestType;

		public EfficedentAdapter()
		{
		}

		public void OnDestroy()
		{
			_listData.Clear();
		}

		public void SetData(List<Defines.STFriend> listData, SHome.E_REQUEST eRequestType)
		{
			_listData = listData;
			_eRequestType = eRequestType;

			// Resets _iTypeMatch, then on the friend tab raises it to the largest iDay that
			// GetTimeValue gives for any real friend's time left until 64800 s (18 hours) after
			// its friendly match date; a date equal to the server time gives 64800 s left.
			HomeFriends._this._iTypeMatch = 0;
			if( SHome.E_REQUEST.LISTFRIEND == _eRequestType )
			{
				for( int i=0 ; i<listData.Count ; ++i )
				{
					int iDay = 0;
					int iTime = 0;
					if( 0 != listData[i]._iFriendTeamID )
					{
						//친선경기 요청하기
						AMisc.GetTimeValue( (listData[i]._iFriendlyLeagueDate+(60 * 60 * 18))-SharedData.iServerTimeSec, ref iDay, ref iTime );
						if( HomeFriends._this._iTypeMatch < iDay )
							HomeFriends._this._iTypeMatch = iDay;
					}
				}
			}
		}

		public List<Defines.STFriend> GetData()
		{
			return _listData;
		}

		public override void Complete()
		{
			HomeFriends._this.CompleteList();
		}

		/// <summary>
		/// Counts the padding rows too, so after either Response method it is at least five.
		/// </summary>
		public override int getCount()
		{
			return _listData.Count;
		}

		/// <summary>
		/// Fixed layout values read by the base shuttle adapter: a count of 8, a seek jump of 1 and
		/// a width of 200.
		/// </summary>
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

		/// <summary>
		/// Loads the cell prefab once into goProto through the ref and clones it per shuttle index,
		/// naming each clone "homefriend" plus the index.
		/// </summary>
		public override GameObject getShuttleView( ref GameObject goProto, int iShuttleIdx )
		{
			if( null == goProto )
				goProto = (GameObject)Resources.Load("prefab/Home/HomeFriend");

			GameObject goV = Instantiate(goProto) as GameObject;
			goV.name = "homefriend" + iShuttleIdx;

			return goV;
		}

		public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// iPosition indexes _listData, so it must stay below getCount.
			SetCell( spriteParent, _listData[iPosition], iShuttleIdx );

			yield return null;
		}

		public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// SetCellNull is empty, so a cell leaving view keeps its last content until SetCell
			// fills it again.
			SetCellNull( spriteParent );

			yield return null;
		}


		/// <summary>
		/// Finds the cell's children by path under the sprite's name and hides its Line child. A
		/// row with team id 0 becomes an empty cell with all three buttons disabled and their _obj
		/// cleared. A real row gets its buttons bound to stData, then emblem, name, league title,
		/// match wait, last login and per-tab button images and labels.
		/// </summary>
		void SetCell(exSpriteBase spriteCell, Defines.STFriend stData, int iShuttleIdx)
		{
			GameObject goLine = UnityEngine.GameObject.Find( spriteCell.name + "/Line" );
			if( null != goLine ){ goLine.SetActive( false ); }

			string strNameCell = spriteCell.name + "/Fcmm";
			GameObject goCell = UnityEngine.GameObject.Find( strNameCell );
			goCell.SetActive( true );
			T3DynamicFont dfontButton1 = UnityEngine.GameObject.Find( strNameCell + "/btnAction1/dfont" ).GetComponent<T3DynamicFont>();
			T3DynamicFont dfontButton2 = UnityEngine.GameObject.Find( strNameCell + "/btnAction2/dfont" ).GetComponent<T3DynamicFont>();

			// Team id 0 marks a padding row.
			if( 0 != stData._iFriendTeamID )
			{
				if( null != stData )
				{
					stData._strCellName = strNameCell;


					T3BaseButton btnAction1 = UnityEngine.GameObject.Find( strNameCell + "/btnAction1" ).GetComponent<T3BaseButton>();
					// Each button carries the friend, so OnTouchUp can pass it to FriendSelect
					// whichever button is pressed.
					btnAction1._obj = stData;
					T3BaseButton btnAction2 = UnityEngine.GameObject.Find( strNameCell + "/btnAction2" ).GetComponent<T3BaseButton>();
					btnAction2._obj = stData;
					T3BaseButton btnAction3 = UnityEngine.GameObject.Find( strNameCell + "/btnLineUp" ).GetComponent<T3BaseButton>();
					btnAction3._obj = stData;

					AMisc.SetImageByWeb( UnityEngine.GameObject.Find( strNameCell + "/Emblem" ), string.Format("emb{0}", stData._sFriendEmblemID), "emblem" );//--엠블렘
					AMisc.SetTextDynamic( string.Format("{0}/dfontName", strNameCell), string.Format("{0}", stData._strDisplayName) );//--닉네임
					AMisc.SetTextDynamic( string.Format("{0}/dfontDescription", strNameCell), string.Format("{0}", AMiscGame.GetLeagueName((Defines.E_GAMESTYPE)stData._iGameType, stData._iGamesLevel)) );//--칭호

					//MatchTime
					int iDay = 0;
					int iTime = 0;
					string strMatchTime = string.Empty;
					//친선경기 요청하기
					AMisc.GetTimeValue( (stData._iFriendlyLeagueDate+(60 * 60 * 18))-SharedData.iServerTimeSec, ref iDay, ref iTime );
					if( 0 < iDay )
					{
						strMatchTime = string.Format("{0}{1}{2}",  StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TIME",1)), iTime, StringData.GetStringFromGameText(T3Lua.GetString("TIME_AFTER",iDay)) );
					}
					AMisc.SetTextDynamic( string.Format("{0}/fontMatchTime", strNameCell), strMatchTime );//--친선 경기 신청 대기 시간


					//Last Login
					int iDayLogin = 0;
					int iTimeLogin = 0;
					// Time since the friend's last connection, turned into the day and time values
					// for the last login text.
					AMisc.GetTimeValue( SharedData.iServerTimeSec-stData._iLastConnectTime, ref iDayLogin, ref iTimeLogin );
                    string strLastLogin = string.Format("{0}{1}{2}", StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TIME", 2)), iTimeLogin, StringData.GetStringFromGameText(T3Lua.GetString("TIME_BEFORE", iDayLogin)));

                    AMisc.SetTextDynamic( string.Format("{0}/fontLastLogin", strNameCell), string.Format("{0}", strLastLogin) );//--마지막 접속날짜

					//친선경기 실시간 신청 숫자 컨트롤하기
					string strGiveMatch = string.Empty;
					switch( _eRequestType )
					{
					case SHome.E_REQUEST.LISTFRIEND://친구 목록
						{
							// The number appears only for friends present in _dicLast24h; for all
							// others the text stays empty.
							if( HomeFriends._this._dicLast24h.ContainsKey( (uint)stData._iFriendTeamID ) )
								strGiveMatch = HomeFriends._this._dicLast24h[ (uint)stData._iFriendTeamID ].ToString();

							btnAction1.SetImage( "Images/Friends/btn_type2_n", "Images/Friends/btn_type2_p", "Images/Friends/btn_type0_n" );
							btnAction2.SetImage( "Images/Friends/btn_type1_n", "Images/Friends/btn_type1_p", "Images/Friends/btn_type0_n" );

							// Both buttons are enabled with black labels only when no match wait
							// remains; otherwise they are disabled with grey labels.
							if( 0 == iDay )
							{
								btnAction1.SetEnable( true );
								btnAction2.SetEnable( true );

								AMisc.SetTextDynamic( dfontButton1, AMiscGame.GetGameText(491), Color.black );
								AMisc.SetTextDynamic( dfontButton2, AMiscGame.GetGameText(492), Color.black );
							}
							else
							{
								btnAction1.SetEnable( false );
								btnAction2.SetEnable( false );

								AMisc.SetTextDynamic( dfontButton1, AMiscGame.GetGameText(491), Color.gray );
								AMisc.SetTextDynamic( dfontButton2, AMiscGame.GetGameText(492), Color.gray );
							}
						}
						break;

					case SHome.E_REQUEST.LISTFRIEND_ACCEPT://수신 목록
						{
							btnAction1.SetImage( "Images/Friends/btn_type2_n", "Images/Friends/btn_type2_p", string.Empty );
							btnAction1.SetEnable( true );
							btnAction1.SetCollide( true );
							AMiscGame.SetGameText( dfontButton1, 493 );

							btnAction2.SetImage( "Images/Friends/btn_type1_n", "Images/Friends/btn_type1_p", "Images/Friends/btn_type0_n" );
							btnAction2.SetEnable( true );
							btnAction2.SetCollide( true );
							AMiscGame.SetGameText( dfontButton2, 492 );
						}
						break;

					case SHome.E_REQUEST.LISTFRIEND_REQUEST://친구 요청
						{
							// On the request tab button 1 is disabled, made non-colliding and
							// blanked, leaving only button 2 (label 492) active.
							btnAction1.SetEnable( false );
							btnAction1.SetCollide( false );
							AMisc.SetTextDynamic( dfontButton1, string.Empty );

							btnAction2.SetImage( "Images/Friends/btn_type1_n", "Images/Friends/btn_type1_p", "Images/Friends/btn_type0_n" );
							btnAction2.SetEnable( true );
							btnAction2.SetCollide( true );
							AMiscGame.SetGameText( dfontButton2, 492 );
						}
						break;

					case SHome.E_REQUEST.LISTFRIEND_RECOMMAND:
						{
							// On the recommend tab button 1 is disabled and blanked in the same
							// way, and button 2 takes label 494.
							btnAction1.SetEnable( false );
							btnAction1.SetCollide( false );
							AMisc.SetTextDynamic( dfontButton1, string.Empty );

							btnAction2.SetImage( "Images/Friends/btn_type2_n", "Images/Friends/btn_type2_p", "Images/Friends/btn_type0_n" );
							btnAction2.SetEnable( true );
							btnAction2.SetCollide( true );
							AMiscGame.SetGameText( dfontButton2, 494 );
						}
						break;
					}

					// Written for every tab, but only friend-tab rows found in _dicLast24h get a
					// value.
					AMisc.SetTextDynamic( string.Format("{0}/fontGiveMatch", strNameCell), strGiveMatch );//--친선경기 실시간 신청 숫자

				}
				else
				{
					AMisc.SetImage( strNameCell + "/Emblem", AMiscGame._texTrans, false );//--엠블렘
					AMisc.SetTextDynamic( string.Format("{0}/dfontName", strNameCell), string.Empty );//--닉네임
					AMisc.SetTextDynamic( string.Format("{0}/dfontDescription", strNameCell), string.Empty );//--칭호
					AMisc.SetImage( string.Format("{0}/giveMatch",strNameCell), AMiscGame._texTrans, true );

					for( int i=1 ; i<=2 ; ++i )
					{
						T3BaseButton btnAction = UnityEngine.GameObject.Find( strNameCell + "/btnAction"+i ).GetComponent<T3BaseButton>();
						btnAction._obj = null;
						btnAction.SetEnable( false );
						btnAction.SetCollide( false );
					}
					AMisc.SetTextDynamic( dfontButton1, string.Empty );
					AMisc.SetTextDynamic( dfontButton2, string.Empty );

				}
			}
			else
			{
				// The empty-cell path also clears and disables btnLineUp, so a padding row holds
				// no stale friend on any of its three buttons.
				AMisc.SetImage( strNameCell + "/Emblem", AMiscGame._texTrans, false );//--엠블렘
				AMisc.SetTextDynamic( string.Format("{0}/dfontName", strNameCell), string.Empty );//--닉네임
				AMisc.SetTextDynamic( string.Format("{0}/dfontDescription", strNameCell), string.Empty );//--칭호

				for( int i=1 ; i<=2 ; ++i )
				{
					T3BaseButton btnAction = UnityEngine.GameObject.Find( strNameCell + "/btnAction"+i ).GetComponent<T3BaseButton>();
					btnAction._obj = null;
					btnAction.SetEnable( false );
					btnAction.SetCollide( false );
				}
				AMisc.SetTextDynamic( dfontButton1, string.Empty );
				AMisc.SetTextDynamic( dfontButton2, string.Empty );

				T3BaseButton btnActionLineUP = UnityEngine.GameObject.Find( strNameCell + "/btnLineUp" ).GetComponent<T3BaseButton>();
				btnActionLineUP._obj = null;
				btnActionLineUP.SetEnable( false );
				btnActionLineUP.SetCollide( false );
			}
		}

		void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}
};
