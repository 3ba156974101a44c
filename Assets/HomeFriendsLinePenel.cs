/*
 * Builds and shows the friend lists for the LINE friends panel, then carries out invite, match and
 * ticket actions on a chosen friend. When the player is logged in through LINE, Awake starts a
 * chain of asynchronous calls: own profile, pages of LINE friends, pages of LINE game friends, the
 * server friend list, then the server add and delete requests. The chain ends in
 * ResponseDelPlatformFriend, which clears _bMakeFriendLineListLock so the tabs can be used. All
 * friends live in SharedData._listFriendLine and are split into two tabs by _eFriendLineType. A
 * row button stores the target in _stFriendLineAction, and the confirm button sends the request
 * whose response stamps the time and refreshes the tab.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HomeFriendsLinePenel : PopupScene
{
	/// <summary>
	/// E_LINE_FRIEND marks the tab that lists game friends and E_LINE_FRIEND_INVITE the tab that
	/// lists LINE friends who can be invited, as SetLineGameFriend and SetLineFriend set them.
	/// </summary>
	public enum E_LINE_FRIEND_TYPE		{ E_LINE_FRIEND_NONE, E_LINE_FRIEND, E_LINE_FRIEND_INVITE };
	public enum E_LINE_POPUP_TYPE		{ E_LINE_POPUP_NONE, E_LINE_POPUP_INVITE, E_LINE_POPUP_MATCH, E_LINE_POPUP_TICKET, E_LINE_POPUP_TICKET_SEND };

	/// <summary>
	/// Set in Awake, so the most recently awakened panel is the one reached through this field.
	/// </summary>
	public static HomeFriendsLinePenel	_this = null;

	public T3BaseButton					_btnFriend;
	public T3DynamicFont				_dfontFriendFont;
	public T3BaseButton					_btnFriendInvite;
	public T3DynamicFont				_dfontFriendInviteFont;
	public T3DynamicFont				_dfontNoneFriend;

	public HomeFriendsLineReward		_scrHomeFriendsLineReward;
	public HomeFriendsLinePopup			_scrHomeFriendsLinePopup;
	public List<GameObject>				_listLineRewardGet;

	E_LINE_FRIEND_TYPE					_eLineFriend;
	E_LINE_POPUP_TYPE					_eLinePopup;
	/// <summary>
	/// Holds references to entries of SharedData._listFriendLine, so changes made through
	/// ResponseListFriend2 show up in the shared list too.
	/// </summary>
	List<Defines.STFriend>				_listGameFriend;
	/// <summary>
	/// Server platform IDs of type-1 friends that have no entry in the LINE list; filled in
	/// ResponseListFriend2 and sent in the delete request.
	/// </summary>
	List<string>						_listLineFriendDel = new List<string>();

	/// <summary>
	/// Paging cursors for the LINE friend and game friend requests; both start at 1 and grow by
	/// each page's display count.
	/// </summary>
	int									_iFriendCur;
	int									_iGameFriendCur;
	Defines.STFriend					_stFriendLineMyProfile;
	Defines.STFriend					_stFriendLineAction;
	/// <summary>
	/// True from the start of the sync chain until ResponseDelPlatformFriend, and while true both
	/// tab setters do nothing.
	/// </summary>
	bool								_bMakeFriendLineListLock;

	public override void Awake()
	{
		base.Awake();

		_this = this;

		_listGameFriend = new List<Defines.STFriend>();

		_scrHomeFriendsLinePopup.gameObject.SetActive( false );

		for( int i = 0; i < _listLineRewardGet.Count; i++ ) _listLineRewardGet[i].SetActive( false );

		// Only a LINE login fetches real friends; any other login gets the two guest rows.
		if( Defines.E_AUTH_TYPE.LINE == SharedData.stAuthLine.eAuthType ) MakeFriendLineList();
		else MakeFriendLineGuest();

	}

	public override void Start()
	{
		base.Start();

		AMiscGame.SetGameText( _dfontFriendFont, 452 );
		AMiscGame.SetGameText( _dfontFriendInviteFont, 633 );

		// Called with true before each request and with false when the chain or an action response
		// completes.
		AMisc.Progress( true, true, -1 );

		_eLinePopup = E_LINE_POPUP_TYPE.E_LINE_POPUP_NONE;
		_scrHomeFriendsLinePopup.gameObject.SetActive( false );

	}

	void MakeFriendLineList()
	{
		_iFriendCur = 1;
		_iGameFriendCur = 1;
		_bMakeFriendLineListLock = true;

		RequestLineMyProfile();

		// A list kept from an earlier opening skips the LINE paging and goes straight to the
		// server friend list.
		if( null == SharedData._listFriendLine )
		{
			SharedData._listFriendLine = new List<Defines.STFriend>();
			SharedData._listFriendLine.Clear();

			// Asks for the first page starting at index 1 with a page size of 49;
			// ResponseLineFriend requests the rest.
			RequestLineFriend( _iFriendCur, 49 );
		}
		else
		{
			RequestListFriend2();
		}
	}

	/// <summary>
	/// Two guest rows, one of each line type, give each tab exactly one row; touching a row while
	/// not logged in through LINE calls LeadLogin. The lock is never set on this path, so the tabs
	/// work at once.
	/// </summary>
	void MakeFriendLineGuest()
	{
		if( null == SharedData._listFriendLine )
		{
			SharedData._listFriendLine = new List<Defines.STFriend>();
		}
		SharedData._listFriendLine.Clear();

		Defines.STFriend stFriend1 = new Defines.STFriend();
		stFriend1._eFriendLineType = Defines.E_FRIEND_LINE_TYPE.E_FRIEND_LINE_FRIEND;
		stFriend1._bGuest = true;
		stFriend1._lLastConnectTime = 0;
		SharedData._listFriendLine.Add( stFriend1 );

		Defines.STFriend stFriend2 = new Defines.STFriend();
		stFriend2._eFriendLineType = Defines.E_FRIEND_LINE_TYPE.E_FRIEND_LINE_GAMEFRIEND;
		stFriend2._bGuest = true;
		stFriend2._lLastConnectTime = 1;
		SharedData._listFriendLine.Add( stFriend2 );
	}

	/// <summary>
	/// Label text is set only when the list is empty; otherwise the empty string clears it. iType 0
	/// puts the label at x -260, beside the reward panel of the invite tab, and 1 centres it. Any
	/// other value leaves the position as it was.
	/// </summary>
	public void SetNoneFriend( int iCount, int iType )
	{
		string strFontData = string.Empty;
		if( 0 == iCount )
		{
			int iTextKey = 645;
			if( true == StringData.dicGameText.ContainsKey( iTextKey ) )
			{
				strFontData = StringData.dicGameText[iTextKey].GetDesc();
			}
			else
			{
				strFontData = "empty for test";
			}
		}
		switch( iType )
		{
		case 0:
			_dfontNoneFriend.transform.localPosition = new Vector3( -260.0f, 0.0f, 0.0f );
			break;
		case 1:
			_dfontNoneFriend.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
			break;
		}

		AMisc.SetTextDynamic( _dfontNoneFriend, strFontData );

	}

	public void SetLineGameFriend( bool bTouch )
	{
		if( false == _bMakeFriendLineListLock )
		{
			// A touch on the tab that is already shown is ignored, while a call with bTouch false
			// always rebuilds the list.
			if(	false == bTouch || ( true == bTouch && E_LINE_FRIEND_TYPE.E_LINE_FRIEND != _eLineFriend ) )
			{
				_eLineFriend = E_LINE_FRIEND_TYPE.E_LINE_FRIEND;

				_scrHomeFriendsLineReward.SetActive( false );
				_btnFriend.SetChecked( true );
				_btnFriendInvite.SetChecked( false );

				// Game-friend rows are those that ResponseLineGameFriend retyped to
				// E_FRIEND_LINE_GAMEFRIEND.
				List<Defines.STFriend> stFriendLine = SharedData._listFriendLine.Where( row => Defines.E_FRIEND_LINE_TYPE.E_FRIEND_LINE_GAMEFRIEND == row._eFriendLineType ).ToList();

				HomeFriendsLine._this._adapter.SetDataLine( stFriendLine, _eLineFriend );
				HomeFriendsLine._this._adapter.notifyDataSetChanged( true );

				SetNoneFriend( stFriendLine.Count, 1 );
			}
		}
	}

	/// <summary>
	/// bRefresh is passed to the adapter, and ResponseInviteToFriend passes false when it redraws
	/// after an invite.
	/// </summary>
	public void SetLineFriend( bool bTouch = false, bool bRefresh = true )
	{
		if( false == _bMakeFriendLineListLock )
		{
			if(	false == bTouch || ( true == bTouch && E_LINE_FRIEND_TYPE.E_LINE_FRIEND_INVITE != _eLineFriend ) )
			{
				_eLineFriend = E_LINE_FRIEND_TYPE.E_LINE_FRIEND_INVITE;

				_scrHomeFriendsLineReward.SetActive( true );
				_btnFriend.SetChecked( false );
				_btnFriendInvite.SetChecked( true );

				// Shows LINE friends who are not game friends, together with the reward panel.
				List<Defines.STFriend> stFriendLine = SharedData._listFriendLine.Where( row => Defines.E_FRIEND_LINE_TYPE.E_FRIEND_LINE_FRIEND == row._eFriendLineType ).ToList();

				HomeFriendsLine._this._adapter.SetDataLine( stFriendLine, _eLineFriend );
				HomeFriendsLine._this._adapter.notifyDataSetChanged( bRefresh );

				SetNoneFriend( stFriendLine.Count, 0 );
			}
		}
	}

	void RequestLineMyProfile()
	{
		T3LinePlugin.GetMyProfile();
	}

	/// <summary>
	/// A null profile clears the stored one, and the invite and ticket messages then carry an empty
	/// owner name.
	/// </summary>
	public void ResponseLineMyProfile( Defines.STLineFriend stLineFriend = null )
	{
		if( null != stLineFriend )
		{
			_stFriendLineMyProfile = new Defines.STFriend();
			_stFriendLineMyProfile._strMid = stLineFriend.strMid;
			_stFriendLineMyProfile._strDisplayName = stLineFriend.strDisplayName;
			_stFriendLineMyProfile._strFriendTeamName = _stFriendLineMyProfile._strDisplayName;
			_stFriendLineMyProfile._strPictureUrl = stLineFriend.strPictureUrl;
			if( null != _stFriendLineMyProfile._strPictureUrl )
			{
				string[]	strValue;
				strValue = _stFriendLineMyProfile._strPictureUrl.Split( '/' );
				if( null != strValue && 4 == strValue.Length )
				{
					_stFriendLineMyProfile._strPictureUrl_url = string.Format( "{0}//{1}", strValue[0], strValue[2] );
					_stFriendLineMyProfile._strPictureUrl_file = strValue[3];
				}
			}
		}
		else _stFriendLineMyProfile = null;
	}

	public void RequestLineFriend( int iStart, int iEnd )
	{
		T3LinePlugin.GetMyFriends( iStart, iEnd );

		AMisc.Progress( true, true, -1 );
	}

	/// <summary>
	/// Each page is appended to the shared list as an invitable friend. The cursor decides what
	/// comes next: starting at 1 with 49 shown and a total of 120, the cursor moves to 50, then 99,
	/// then 148. At 148 it is past the total, so the game-friend paging starts.
	/// </summary>
	public void ResponseLineFriend( List<Defines.STLineFriend> listLineFriend = null, int iDisplay = -1, int iTotal = -1 )
	{
		if( null != listLineFriend )
		{
			for( int i = 0, iCount = listLineFriend.Count; i < iCount; i++ )
			{
				// Entries without a display name are dropped.
				if( null != listLineFriend[i].strDisplayName )
				{
					Defines.STFriend stFriend = new Defines.STFriend();

					stFriend._strMid = listLineFriend[i].strMid;
					stFriend._strDisplayName = listLineFriend[i].strDisplayName;
					stFriend._strFriendTeamName = stFriend._strDisplayName;
					stFriend._strPictureUrl = listLineFriend[i].strPictureUrl;
					if( null != stFriend._strPictureUrl )
					{
						string[]	strValue;
						strValue = stFriend._strPictureUrl.Split( '/' );
						if( null != strValue && 4 == strValue.Length )
						{
							stFriend._strPictureUrl_url = string.Format( "{0}//{1}", strValue[0], strValue[2] );
							stFriend._strPictureUrl_file = strValue[3];
						}
					}
					stFriend._eFriendLineType = Defines.E_FRIEND_LINE_TYPE.E_FRIEND_LINE_FRIEND;
					stFriend._bGuest = false;

					stFriend._lInviteTime = 0;
					stFriend._lMatchTime = 0;
					stFriend._lRewardTime = 0;
					stFriend._byFriendType = 1;
					stFriend._byFriendAllow = 0;

					SharedData._listFriendLine.Add( stFriend );
				}
				else
				{
				}
			}

			_iFriendCur += iDisplay;
			if( iTotal > _iFriendCur )
			{ // request add
				int iStart = _iFriendCur;
				int iEnd = 49;
				RequestLineFriend( iStart, iEnd );
			}
			else
			{
				RequestLineGameFriend( _iGameFriendCur, 49 );
			}
		}
	}

	public void RequestLineGameFriend( int iStart, int iEnd )
	{
		T3LinePlugin.GetMyGameFriends( iStart, iEnd );

		AMisc.Progress( true, true, -1 );
	}

	/// <summary>
	/// Game friends are not added as new rows. They only retype rows already in the shared list
	/// whose mid matches, and those rows are also gathered into _listGameFriend.
	/// </summary>
	public void ResponseLineGameFriend( List<Defines.STLineFriend> listGameFriend = null, int iDisplay = -1, int iTotal = -1 )
	{
		if( null != listGameFriend )
		{
			int iCount = listGameFriend.Count;
			for( int i = 0; i < iCount; i++ )
			{
				Defines.STFriend stFind = SharedData._listFriendLine.Find( delegate( Defines.STFriend element ) {
					return ( 0 == element._strMid.CompareTo( listGameFriend[i].strMid ) );
				});
				
				if( null != stFind )
				{
					stFind._eFriendLineType = Defines.E_FRIEND_LINE_TYPE.E_FRIEND_LINE_GAMEFRIEND;
					_listGameFriend.Add( stFind );
				}
			}

			// Same paging as the friend list, but later pages ask for 50 entries; when the total
			// is reached the server friend list is requested.
			_iGameFriendCur += iDisplay;
			if( iTotal > _iGameFriendCur )
			{ // request add
				int iStart = _iGameFriendCur;
				int iEnd = 50;
				if( iStart == iDisplay ) iStart += 1; // start index value is adjustment
				RequestLineGameFriend( iStart, iEnd );
			}
			else
			{
				RequestListFriend2();
			}
		}
	}

	public void RequestListFriend2()
	{
		SHome._this.Request( (int)Defines.E_PROTOCOL.CL_GET_FRIEND, new object[0] );

		AMisc.Progress( true, true, -1 );
	}

	/// <summary>
	/// Merges the server list into the LINE lists and starts the add request. The server rows are
	/// keyed by _strPlatformID, which is matched against the LINE _strMid.
	/// </summary>
	public void ResponseListFriend2( List<Defines.STFriend> listFriend, int iSendMessageCount )
	{
		LineReward( false, iSendMessageCount );

		List<string> listGameFriendAdd = new List<string>();
		// Game friends found on the server receive the server's times, allow flag and team data.
		for( int i = 0; i < _listGameFriend.Count; i++ )
		{
			Defines.STFriend stFind = listFriend.Find( delegate( Defines.STFriend element ) {
				return ( 0 == element._strPlatformID.CompareTo( _listGameFriend[i]._strMid ) );
			});
			if( null != stFind )
			{
				_listGameFriend[i]._lInviteTime = stFind._lInviteTime;
				_listGameFriend[i]._lMatchTime = stFind._iFriendlyLeagueDate;
				_listGameFriend[i]._lRewardTime = stFind._iSocialSendDate;
				_listGameFriend[i]._lLastConnectTime = stFind._iLastConnectTime;
				_listGameFriend[i]._byFriendAllow = stFind._byFriendAllow;
				_listGameFriend[i]._strFriendTeamName = stFind._strFriendTeamName;
				_listGameFriend[i]._sFriendEmblemID = stFind._sFriendEmblemID;
				_listGameFriend[i]._iFriendTeamID = stFind._iFriendTeamID;
				_listGameFriend[i]._iFriendUserNumber = stFind._iFriendUserNumber;
			}
		}
		// Game friends whose allow flag is still 0 after the merge are sent to the server to be
		// added.
		for( int i = 0; i < _listGameFriend.Count; i++ )
		{
			if( 0 == _listGameFriend[i]._byFriendAllow )
			{
				listGameFriendAdd.Add( _listGameFriend[i]._strMid );
			}
		}

		_listLineFriendDel.Clear();

		List<Defines.STFriend> stFriendLine = SharedData._listFriendLine;
		// Every LINE row, invitable or not, gets the server's invite, match, reward and
		// last-connect times.
		for( int i = 0; i < stFriendLine.Count; i++ )
		{
			Defines.STFriend stFind = listFriend.Find( delegate( Defines.STFriend element ) {
				return ( 0 == element._strPlatformID.CompareTo( stFriendLine[i]._strMid ) );
			});
			if( null != stFind )
			{
				stFriendLine[i]._lInviteTime = stFind._lInviteTime;
				stFriendLine[i]._lMatchTime = stFind._iFriendlyLeagueDate;
				stFriendLine[i]._lRewardTime = stFind._iSocialSendDate;
				stFriendLine[i]._lLastConnectTime = stFind._iLastConnectTime;
			}
		}
		// Server friends of type 1 with no matching LINE row are queued for deletion.
		for( int i = 0; i < listFriend.Count; i++ )
		{
			Defines.STFriend stFind = stFriendLine.Find( delegate( Defines.STFriend element ) {
				return ( 0 == element._strMid.CompareTo( listFriend[i]._strPlatformID ) );
			});
			if( null != stFind ) continue;
			
			if( 1 == listFriend[i]._byFriendType )
			{
				_listLineFriendDel.Add( listFriend[i]._strPlatformID );
			}
		}

		// Payload is the count followed by one length-prefixed byte array per mid; two mids give
		// int 2, len, bytes, len, bytes.
		COut cOut = new COut();
		cOut.AddInt( listGameFriendAdd.Count );
		for( int i = 0; i < listGameFriendAdd.Count; i++ )
		{
			byte[] bMID = AMisc.StringToByte( listGameFriendAdd[i] );
			cOut.AddInt( bMID.Length );
			cOut.AddBytes( bMID );
		}
		SHome._this.Request( (int)Defines.E_PROTOCOL.CL_ADD_FRIEND, new object[] { cOut.Length, cOut.ToArray() } );
	}

	/// <summary>
	/// Copies the returned server times onto the matching LINE rows and drops any returned ID from
	/// the deletion queue. It then sends the delete request with the same count-and-length-prefixed
	/// layout.
	/// </summary>
	public void ResponseAddPlatformFriend( List<Defines.STFriend> listFriend )
	{
		for( int i = 0; i < listFriend.Count; i++ )
		{
			Defines.STFriend stFind = SharedData._listFriendLine.Find( delegate( Defines.STFriend element ) {
				return ( 0 == element._strMid.CompareTo( listFriend[i]._strPlatformID ) );
			});
			if( null != stFind )
			{
				stFind._lInviteTime = listFriend[i]._lInviteTime;
				stFind._lMatchTime = listFriend[i]._iFriendlyLeagueDate;
				stFind._lRewardTime = listFriend[i]._iSocialSendDate;
				stFind._lLastConnectTime = listFriend[i]._iLastConnectTime;
				string strFind = _listLineFriendDel.Find( delegate( string element ) {
					return ( 0 == element.CompareTo( listFriend[i]._strPlatformID ) );
				});
				if( null != strFind ) _listLineFriendDel.Remove( strFind );
			}
		}

		COut cOut = new COut();
		cOut.AddInt( _listLineFriendDel.Count );
		for( int i = 0; i < _listLineFriendDel.Count; i++ )
		{
			byte[] bMID = AMisc.StringToByte( _listLineFriendDel[i] );
			cOut.AddInt( bMID.Length );
			cOut.AddBytes( bMID );
		}
		SHome._this.Request( (int)Defines.E_PROTOCOL.CL_DEL_FRIEND, new object[] { cOut.Length, cOut.ToArray() } );
	}

	/// <summary>
	/// The reward count label is set from text 630 with the count filled in, and markers are lit in
	/// tiers. For example, 12 lights 3 markers, 49 or more lights 6, and below 3 lights none. The
	/// loop is bounded by the marker list, so a shorter list shows fewer markers.
	/// </summary>
	public void LineReward( bool bInit, int iRewardGetCount )
	{
		if( true == bInit )
		{
			AMisc.SetTextDynamic( HomeFriendsLineReward._this._dfontLineRewardCount, string.Format( AMiscGame.GetGameText( 630 ), 0 ) );

			for( int i = 0; i < _listLineRewardGet.Count; i++ ) _listLineRewardGet[i].SetActive( false );
		}
		else
		{
			AMisc.SetTextDynamic( HomeFriendsLineReward._this._dfontLineRewardCount, string.Format( AMiscGame.GetGameText( 630 ), iRewardGetCount ) );

			int iCount = 0;
			if( 49 <= iRewardGetCount ) iCount = 6;
			else if( 30 <= iRewardGetCount ) iCount = 5;
			else if( 20 <= iRewardGetCount ) iCount = 4;
			else if( 10 <= iRewardGetCount ) iCount = 3;
			else if( 5 <= iRewardGetCount ) iCount = 2;
			else if( 3 <= iRewardGetCount ) iCount = 1;
			for( int i = 0; i < _listLineRewardGet.Count; i++ )
			{
				if( i < iCount )
				{
					_listLineRewardGet[i].SetActive( true );
				}
				else
				{
					_listLineRewardGet[i].SetActive( false );
				}
			}
		}
	}

	/// <summary>
	/// Last step of the sync chain: unlocks the tabs and opens the invite tab.
	/// </summary>
	public void ResponseDelPlatformFriend()
	{
		AMisc.Progress( false, true, -1 );
		_bMakeFriendLineListLock = false;
		SetLineFriend( false, true );
	}

	/// <summary>
	/// The template is picked by message kind ("invite" or anything else) and by current language,
	/// with English as the default. strValue holds comma-separated key,value pairs for each
	/// non-empty part. For example, title T and owner O give "title,T,owner,O".
	/// </summary>
	void LineSendMessage( string strType, string strFriendMid, string strTitle, string strOwner, string strItem )
	{
		string strToSrlNoNoRifRam = "YOUR_LINE_SERIAL_NO";
		string strToChannel = "YOUR_LINE_CHANNEL_ID";
		string strToTemplate = string.Empty;

		if( 0 == strType.CompareTo( "invite" ) )
		{
			switch( SharedData.GetCurrLanguage() )
			{
			case Defines.LanguageType.JAP:
				strToTemplate = "tp_lgfcmm_jp";
				break;
			case Defines.LanguageType.THAI:
				strToTemplate = "tp_lgfcmm_thai";
				break;
			case Defines.LanguageType.INNI:
				strToTemplate = "tp_lgfcmm_idn";
				break;
			default:
				strToTemplate = "tp_lgfcmm_eng";
				break;
			}
		}
		else
		{
			switch( SharedData.GetCurrLanguage() )
			{
			case Defines.LanguageType.JAP:
				strToTemplate = "tp_lgfcmm_pt_jp";
				break;
			case Defines.LanguageType.THAI:
				strToTemplate = "tp_lgfcmm_pt_thai";
				break;
			case Defines.LanguageType.INNI:
				strToTemplate = "tp_lgfcmm_pt_idn";
				break;
			default:
				strToTemplate = "tp_lgfcmm_pt_eng";
				break;
			}
		}

		string	strValue = string.Empty;
		if( 0 < strTitle .Length ) strValue += "title," + strTitle;
		if( 0 < strOwner .Length ) strValue += ",owner," + strOwner;
		if( 0 < strItem .Length ) strValue += ",item," + strItem;
		
		T3LinePlugin.SendMessage( strToSrlNoNoRifRam, strToChannel, strToTemplate, strFriendMid, strValue );
	}

	/// <summary>
	/// Sends the server invite for the row chosen in OnTouchUp; the LINE message is sent only after
	/// ResponseInviteToFriend.
	/// </summary>
	void SetLineMessage()
	{
		byte[] bMID = AMisc.StringToByte( _stFriendLineAction._strMid );
		SHome._this.Request( (int)Defines.E_PROTOCOL.CL_INVITE_TO_FRIEND, new object[] { bMID.Length, bMID } );

		AMisc.Progress( true, true, -1 );
	}

	/// <summary>
	/// Stamps the invite time with server time, sends the LINE invite message with the player's
	/// name as owner, updates the reward markers and redraws the invite tab.
	/// </summary>
	public void ResponseInviteToFriend( int iTotalInviteCount )
	{
		if( null == _stFriendLineAction )
		{
			BaseScene.Toast( "_stFriendLineAction is null", 3.0f );
			return;
		}

		if( null != HomeFriendsLineReward._this )
			AMisc.SetTextDynamic( HomeFriendsLineReward._this._dfontLineRewardCount, string.Format( AMiscGame.GetGameText( 630 ), iTotalInviteCount ) );

		Defines.STFriend stFind = SharedData._listFriendLine.Find( delegate( Defines.STFriend element ) {
			return ( 0 == element._strMid.CompareTo( _stFriendLineAction._strMid ) );
		});
		if( null != stFind )
		{
			stFind._lInviteTime = SharedData.iServerTimeSec;
			string strText = string.Empty;
			if( true == StringData.dicGameText.ContainsKey( 1303 ) )
			{
				strText = StringData.dicGameText[1303].GetDesc();
			}
			string strOwner = ( null != _stFriendLineMyProfile && null != _stFriendLineMyProfile._strDisplayName ) ? _stFriendLineMyProfile._strDisplayName : string.Empty;
			LineSendMessage( "invite", stFind._strMid, strText, strOwner, string.Empty );
		}
		LineReward( false, iTotalInviteCount );
		AMisc.Progress( false, true, -1 );
		SetLineFriend( false, false );
	}

	/// <summary>
	/// Sets _bFriendMatchLine on the friends list before asking the server for a friendly league
	/// match with the chosen friend.
	/// </summary>
	void SetLineMatch()
	{
		HomeFriendsLine._this._bFriendMatchLine = true;

		byte[] bMID = AMisc.StringToByte( _stFriendLineAction._strMid );
		SHome._this.Request( (int)Defines.E_PROTOCOL.CL_FRIENDLY_LEAGUE, new object[] { bMID.Length, bMID } );

		AMisc.Progress( true, true, -1 );
	}

	/// <summary>
	/// Stamps the match time on the chosen friend and redraws the game-friend tab; the match
	/// parameters are not used here.
	/// </summary>
	public void ResponseFriendMatch2( int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime )
	{
		BaseScene.Toast( StringData.GetStringFromGameText( T3Lua.GetString( "FRIENDGAME" ) ), 3.0f );
		if( 0 < SharedData._listFriendLine.Count && null != _stFriendLineAction )
		{
			Defines.STFriend stFind = SharedData._listFriendLine.Find( delegate( Defines.STFriend element ) {
				return ( 0 == element._strMid.CompareTo( _stFriendLineAction._strMid ) );
			});
			if( null != stFind )
			{
				stFind._lMatchTime = SharedData.iServerTimeSec;
			}
		}
		AMisc.Progress( false, true, -1 );
		SetLineGameFriend( false );
	}

	void SetLineReward()
	{
		byte[] bMID = AMisc.StringToByte( _stFriendLineAction._strMid );
		SHome._this.Request( (int)Defines.E_PROTOCOL.CL_SOCIAL_SERVE, new object[] { bMID.Length, bMID } );

		AMisc.Progress( true, true, -1 );
	}

	/// <summary>
	/// Stamps the reward time, sends the LINE ticket message naming item 93001, redraws the
	/// game-friend tab and opens the ticket-sent popup without a close button.
	/// </summary>
	public void ResponseSendPresentToFriend()
	{
		if( null == _stFriendLineAction )
		{
			BaseScene.Toast( "_stFriendLineAction is null", 3.0f );
			return;
		}

		Defines.STFriend stFind = SharedData._listFriendLine.Find( delegate( Defines.STFriend element ) {
			return ( 0 == element._strMid.CompareTo( _stFriendLineAction._strMid ) );
		});
		if( null != stFind )
		{
			stFind._lRewardTime = SharedData.iServerTimeSec;
			string strText = string.Empty;
			if( true == StringData.dicGameText.ContainsKey( 1303 ) )
			{
				strText = StringData.dicGameText[1303].GetDesc();
			}
			string strOwner = ( null != _stFriendLineMyProfile && null != _stFriendLineMyProfile._strDisplayName ) ? _stFriendLineMyProfile._strDisplayName : string.Empty;
			string strItem = string.Empty;
			if( true == StringData.dicItemInfo.ContainsKey( 93001 ) )
			{
				strItem = StringData.dicItemInfo[93001].GetDesc();
			}
			LineSendMessage( "ticket", stFind._strMid, strText, strOwner, strItem );
		}
		AMisc.Progress( false, true, -1 );
		SetLineGameFriend( false );

		OpenLinePopup( E_LINE_POPUP_TYPE.E_LINE_POPUP_TICKET_SEND, AMiscGame.GetGameText( 644 ), false );
	}

	/// <summary>
	/// Tags 6801 and 6802 switch tabs, and 6811 to 6813 open the invite, match and ticket popups
	/// for a row. 6821 cancels, and 6822 confirms the popup that is open. Row buttons carry their
	/// STFriend in _obj, and without a LINE login they call LeadLogin instead.
	/// </summary>
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch(	button.iTag )
		{
		case 6801:
			SetLineGameFriend( true );
			break;
		case 6802:
			SetLineFriend( true, true );
			break;
		case 6811:
			if( Defines.E_AUTH_TYPE.LINE == SharedData.stAuthLine.eAuthType )
			{
				Defines.STFriend stFriendLine = (Defines.STFriend)button._obj;
				if( null != stFriendLine )
				{
					HomeFriendsLine._this._stFriendSelect = stFriendLine;
					// The selected row is matched by platform ID to copy server fields.
					Defines.STFriend stFriendTemp = SharedData._listFriendLine.Find( delegate( Defines.STFriend element ) {
						return ( 0 == element._strMid.CompareTo( stFriendLine._strMid ) );
					});
					if( null != stFriendTemp )
					{
						HomeFriendsLine._this._stFriendSelect._strFriendTeamName = stFriendTemp._strFriendTeamName;
					}

					_stFriendLineAction = stFriendLine;
					// The popup text is game text 641 formatted with the friend's display name;
					// confirming it calls SetLineMessage through tag 6822.
					OpenLinePopup( E_LINE_POPUP_TYPE.E_LINE_POPUP_INVITE, string.Format( AMiscGame.GetGameText( 641 ), stFriendLine._strDisplayName ) );
				}
				else
				{
				}
			}
			else
			{
				T3LinePlugin.LeadLogin();
			}
			break;
		case 6812:
			if( Defines.E_AUTH_TYPE.LINE == SharedData.stAuthLine.eAuthType )
			{
				Defines.STFriend stFriendLine = (Defines.STFriend)button._obj;
				HomeFriendsLine._this._stFriendSelect = stFriendLine;
				Defines.STFriend stFriendTemp = SharedData._listFriendLine.Find( delegate( Defines.STFriend element ) {
					return ( 0 == element._strMid.CompareTo( stFriendLine._strMid ) );
				});
				if( null != stFriendTemp )
				{
					// Match requests need the friend's user number and team ID, so these are
					// copied from the shared row onto the selection.
					HomeFriendsLine._this._stFriendSelect._iFriendUserNumber = stFriendTemp._iFriendUserNumber;
					HomeFriendsLine._this._stFriendSelect._iFriendTeamID = stFriendTemp._iFriendTeamID;
				}
				if( null != stFriendLine )
				{
					_stFriendLineAction = stFriendLine;
					OpenLinePopup( E_LINE_POPUP_TYPE.E_LINE_POPUP_MATCH, string.Format( AMiscGame.GetGameText( 642 ), stFriendLine._strDisplayName ), false );
				}
			}
			else
			{
				T3LinePlugin.LeadLogin();
			}
			break;
		case 6813:
			if( Defines.E_AUTH_TYPE.LINE == SharedData.stAuthLine.eAuthType )
			{
				Defines.STFriend stFriendLine = (Defines.STFriend)button._obj;
				HomeFriendsLine._this._stFriendSelect = stFriendLine;
				Defines.STFriend stFriendTemp = SharedData._listFriendLine.Find( delegate( Defines.STFriend element ) {
					return ( 0 == element._strMid.CompareTo( stFriendLine._strMid ) );
				});
				if( null != stFriendTemp )
				{
					HomeFriendsLine._this._stFriendSelect._strFriendTeamName = stFriendTemp._strFriendTeamName;
				}
				if( null != stFriendLine )
				{
					_stFriendLineAction = stFriendLine;
					OpenLinePopup( E_LINE_POPUP_TYPE.E_LINE_POPUP_TICKET, string.Format( AMiscGame.GetGameText( 643 ), stFriendLine._strDisplayName ), false );
				}
			}
			else
			{
				T3LinePlugin.LeadLogin();
			}
			break;
		case 6821:
			CloseLinePopup();
			break;
		case 6822:
			// The request uses _stFriendLineAction. The popup then closes, which resets
			// _eLinePopup, so a second confirm sends nothing. The ticket-sent popup type has no
			// case and simply closes.
			switch( _eLinePopup )
			{
			case E_LINE_POPUP_TYPE.E_LINE_POPUP_INVITE:
				SetLineMessage();
				break;
			case E_LINE_POPUP_TYPE.E_LINE_POPUP_MATCH:
				SetLineMatch();
				break;
			case E_LINE_POPUP_TYPE.E_LINE_POPUP_TICKET:
				SetLineReward();
				break;
			}
			CloseLinePopup();
			break;
		}
	}

	/// <summary>
	/// The popup object is activated before Enable runs its open tween; _eLinePopup records which
	/// action the confirm button will run.
	/// </summary>
	void OpenLinePopup( E_LINE_POPUP_TYPE eLinePopup, string strDescription = ".", bool bEnableCloseButton = true )
	{
		_eLinePopup = eLinePopup;

		_scrHomeFriendsLinePopup.gameObject.SetActive( true );
		_scrHomeFriendsLinePopup.Enable( true, strDescription, bEnableCloseButton );
	}

	/// <summary>
	/// Only starts the close tween; the popup deactivates itself when the tween ends.
	/// </summary>
	void CloseLinePopup()
	{
		_scrHomeFriendsLinePopup.Enable( false );

		_eLinePopup = E_LINE_POPUP_TYPE.E_LINE_POPUP_NONE;
	}
}
