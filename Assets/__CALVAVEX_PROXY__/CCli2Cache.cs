/*
 * Builds client requests in one reusable COut buffer and passes each to a BaseNet for sending,
 * tagged with a caller-supplied service type byte and a ushort function id. Every public request
 * method follows the same steps. It rewinds the buffer with ResetSeek, pushes its arguments in a
 * fixed order, and checks IsValid. Only when that check passes does it hand ToArray() and the id
 * to Send. The static fields map request names to those ids. The buffer is one instance field
 * shared by all methods, so a request must finish serializing before another one starts.
 */
namespace __CALVAVEX_PROXY__ {

/// <summary>
/// One instance wraps one BaseNet. Each request method returns false if the buffer reports invalid
/// after its pushes; otherwise it returns whatever Send returns, so a true result only reflects
/// what Send reported.
/// </summary>
public class CCli2Cache
{

	/// <summary>
	/// Transport that every request method calls Send on. It is set only by the constructor and
	/// never checked for null, so a null here surfaces as a NullReferenceException on the first
	/// request that passes its IsValid check.
	/// </summary>
	private BaseNet _kIf = null;
	/// <summary>
	/// Single serialization buffer reused by every request. ResetSeek at the start of each method
	/// rewinds it, so the previous request's contents are written over rather than appended to.
	/// </summary>
	private COut _kOut = new COut();
	
	/// <summary>
	/// Stores the transport as given, with no validation. The buffer is created by the field
	/// initializer before this body runs.
	/// </summary>
	public CCli2Cache( BaseNet kNet )
	{
		_kIf = kNet;
	}
	

	/// <summary>
	/// Function ids by request name, starting at 100 and rising by one per request. Most methods
	/// pass the same number as a literal, so editing a field here changes only the methods that
	/// read the field.
	/// </summary>
	public static ushort __ENUM_FUNCTION_TYPE_RequestGameLogin__ = 100;
	public static ushort __ENUM_FUNCTION_TYPE_RequestReserveTeamName__ = 101;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPreCreateTeam__ = 102;
	public static ushort __ENUM_FUNCTION_TYPE_RequestCreateTeam__ = 103;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPlayersInfo__ = 104;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTeamBaseInfo__ = 105;
	public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueSchedule__ = 106;
	public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueTable__ = 107;
	public static ushort __ENUM_FUNCTION_TYPE_RequestContract__ = 108;
	public static ushort __ENUM_FUNCTION_TYPE_RequestReleasePlayer__ = 109;
	public static ushort __ENUM_FUNCTION_TYPE_RequestUpgradeStat__ = 110;
	public static ushort __ENUM_FUNCTION_TYPE_RequestUpgradePos__ = 111;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTeamTactic__ = 112;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPersonalTactic__ = 113;
	public static ushort __ENUM_FUNCTION_TYPE_RequestChangePosition__ = 114;
	public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueMatchResult__ = 115;
	public static ushort __ENUM_FUNCTION_TYPE_RequestMatchInfo__ = 116;
	public static ushort __ENUM_FUNCTION_TYPE_RequestMatchReward__ = 117;
	/// <summary>
	/// Ping shares this numbering with the data requests; it is the id sent by the Ping method,
	/// which carries no arguments.
	/// </summary>
	public static ushort __ENUM_FUNCTION_TYPE_Ping__ = 118;
	public static ushort __ENUM_FUNCTION_TYPE_RequestOtherTeamInfo__ = 119;
	public static ushort __ENUM_FUNCTION_TYPE_RequestCurrentMatchInfo__ = 120;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTeamTacticAndPositionAndTeamColor__ = 121;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTotalRecordInfo__ = 122;
	public static ushort __ENUM_FUNCTION_TYPE_RequestOtherLeagueSchedule__ = 123;
	public static ushort __ENUM_FUNCTION_TYPE_RequestOtherLeagueTable__ = 124;
	public static ushort __ENUM_FUNCTION_TYPE_RequestOtherTotalRecordInfo__ = 125;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTeamHistory__ = 126;
	public static ushort __ENUM_FUNCTION_TYPE_RequestOtherTeamHistory__ = 127;
	public static ushort __ENUM_FUNCTION_TYPE_RequestRkMatching__ = 128;
	public static ushort __ENUM_FUNCTION_TYPE_RequestCancelRkMatching__ = 129;
	public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueRankingInfo__ = 130;
	public static ushort __ENUM_FUNCTION_TYPE_RequestInven__ = 131;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBuyItem__ = 132;
	public static ushort __ENUM_FUNCTION_TYPE_RequestUseItem__ = 133;
	public static ushort __ENUM_FUNCTION_TYPE_RequestReserveQuest__ = 134;
	public static ushort __ENUM_FUNCTION_TYPE_RequestRewardQuest__ = 135;
	public static ushort __ENUM_FUNCTION_TYPE_RequestRewardMission__ = 136;
	public static ushort __ENUM_FUNCTION_TYPE_RequestCupInfo__ = 137;
	public static ushort __ENUM_FUNCTION_TYPE_RequestParticipationInCup__ = 138;
	public static ushort __ENUM_FUNCTION_TYPE_RequestCupMatchInfo__ = 139;
	public static ushort __ENUM_FUNCTION_TYPE_RequestCupRoundInfo__ = 140;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPowerUp__ = 141;
	public static ushort __ENUM_FUNCTION_TYPE_RequestSimpleCreateTeam__ = 142;
	public static ushort __ENUM_FUNCTION_TYPE_RequestAddFriend__ = 143;
	public static ushort __ENUM_FUNCTION_TYPE_RequestAddPlatformFriend__ = 144;
	public static ushort __ENUM_FUNCTION_TYPE_RequestAllowFriend__ = 145;
	public static ushort __ENUM_FUNCTION_TYPE_RequestDelFriend__ = 146;
	public static ushort __ENUM_FUNCTION_TYPE_RequestListFriend__ = 147;
	public static ushort __ENUM_FUNCTION_TYPE_RequestListRFriend__ = 148;
	public static ushort __ENUM_FUNCTION_TYPE_RequestSendFriendPoint__ = 149;
	public static ushort __ENUM_FUNCTION_TYPE_RequestFriendMatch__ = 150;
	public static ushort __ENUM_FUNCTION_TYPE_RequestSearchFriend__ = 151;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTacticAutoChangeOption__ = 152;
	public static ushort __ENUM_FUNCTION_TYPE_RequestWtInfo__ = 153;
	public static ushort __ENUM_FUNCTION_TYPE_RequestWtMatching__ = 154;
	public static ushort __ENUM_FUNCTION_TYPE_RequestInvenTicketInfo__ = 155;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTutorialReward__ = 156;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBillingCheck__ = 157;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBillingCharge__ = 158;
	public static ushort __ENUM_FUNCTION_TYPE_RequestReserveTutorialQuest__ = 159;
	public static ushort __ENUM_FUNCTION_TYPE_RequestCheckScene__ = 160;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBillingItems__ = 161;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPushTokenInfo__ = 162;
	public static ushort __ENUM_FUNCTION_TYPE_RequestFixKeyPlayer__ = 163;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTeamTacticAndPositionAndTeamColorAndKeyPlayer__ = 164;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTeamTacticAndPositionAndTeamColorAndKeyPlayerOverlap__ = 165;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPowerUp2__ = 166;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBest11__ = 167;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPlayersRank__ = 168;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPlayersRank2__ = 169;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPlayersInfo2__ = 170;
	public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueMatchResult2__ = 171;
	public static ushort __ENUM_FUNCTION_TYPE_RequestOtherTeamInfo2__ = 172;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBillingCharge2__ = 173;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBuyItem2__ = 174;
	public static ushort __ENUM_FUNCTION_TYPE_RequestSimpleToTo__ = 175;
	public static ushort __ENUM_FUNCTION_TYPE_RequestProperty__ = 176;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBuyGachaItem__ = 177;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBuyGachaItem2__ = 178;
	public static ushort __ENUM_FUNCTION_TYPE_RequestSendPresentToFriend__ = 179;
	public static ushort __ENUM_FUNCTION_TYPE_RequestInviteToFriend__ = 180;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBillingInfo__ = 181;
	public static ushort __ENUM_FUNCTION_TYPE_RequestListFriend2__ = 182;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBillingCheck_2__ = 183;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBillingCharge_2__ = 184;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBillingCharge2_2__ = 185;
	public static ushort __ENUM_FUNCTION_TYPE_RequestDelPlatformFriend__ = 186;
	public static ushort __ENUM_FUNCTION_TYPE_RequestFriendMatch2__ = 187;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTeamBaseInfo2__ = 188;
	public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__ = 189;
	public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueTable2__ = 190;
	public static ushort __ENUM_FUNCTION_TYPE_RequestMatchInfo2__ = 191;
	public static ushort __ENUM_FUNCTION_TYPE_RequestOtherLeagueSchedule2__ = 192;
	public static ushort __ENUM_FUNCTION_TYPE_RequestOtherLeagueTable2__ = 193;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPreCreateTeam2__ = 194;
	public static ushort __ENUM_FUNCTION_TYPE_RequestCupRoundInfo2__ = 195;
	public static ushort __ENUM_FUNCTION_TYPE_CheckAuthorization__ = 196;
	public static ushort __ENUM_FUNCTION_TYPE_RequestSkipWtMatch__ = 197;
	/// <summary>
	/// Last id of the first run, 100 through 198; the next field starts a second run at 301, so 199
	/// to 300 are not used by this class.
	/// </summary>
	public static ushort __ENUM_FUNCTION_TYPE_RequestListMissionPreceed__ = 198;
	/// <summary>
	/// Second run of ids, 301 through 319, for the later requests. Ids 316 and 317 are the only
	/// ones read from these fields by their methods.
	/// </summary>
	public static ushort __ENUM_FUNCTION_TYPE_RequestCupSeasonTopRecord__ = 301;
	public static ushort __ENUM_FUNCTION_TYPE_RequestPostSomethingToEs__ = 302;
	public static ushort __ENUM_FUNCTION_TYPE_RequestDailyRankInfo__ = 303;
	public static ushort __ENUM_FUNCTION_TYPE_RequestDailyRkMatching__ = 304;
	public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueDailyRankingInfo__ = 305;
	public static ushort __ENUM_FUNCTION_TYPE_RequestRankingSeasonTopRecord__ = 306;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBest11_2__ = 307;
	public static ushort __ENUM_FUNCTION_TYPE_RequestEventInfo__ = 308;
	public static ushort __ENUM_FUNCTION_TYPE_RequestSkipMatch__ = 309;
	public static ushort __ENUM_FUNCTION_TYPE_RequestTrade__ = 310;
	public static ushort __ENUM_FUNCTION_TYPE_RequestWcTeamInfo__ = 311;
	public static ushort __ENUM_FUNCTION_TYPE_RequestWcMatching__ = 312;
	public static ushort __ENUM_FUNCTION_TYPE_RequestWcContinentInfo__ = 313;
	public static ushort __ENUM_FUNCTION_TYPE_RequestWcLevelInfo__ = 314;
	public static ushort __ENUM_FUNCTION_TYPE_RequestWtPreceedInfo__ = 315;
	public static ushort __ENUM_FUNCTION_TYPE_RequestBuyChangeTeamName__ = 316;
	public static ushort __ENUM_FUNCTION_TYPE_RequestUseChangeTeamName__ = 317;
	public static ushort __ENUM_FUNCTION_TYPE_RequestLineEventInfo__ = 318;
	public static ushort __ENUM_FUNCTION_TYPE_RequestLineEventReward__ = 319;

	/// <summary>
	/// Sends a login request with an empty body. The buffer is only rewound and validated, then its
	/// contents after the rewind go out under id 100.
	/// </summary>
	public bool RequestGameLogin( byte _byServiceType_ )
	{
		// Rewinding first is required in every method: without it the bytes of the previous
		// request would stay ahead of this one's arguments.
		_kOut.ResetSeek();
				
		// With nothing pushed, this check decides on the rewound buffer alone; if it fails,
		// nothing is sent and the caller gets false.
		if( false == _kOut.IsValid() ) return false;
		
		
		// Service type and id travel as separate Send arguments, not inside the pushed body.
		return _kIf.Send( _byServiceType_, 100, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Sends a team name to reserve as a length together with a byte array. The two are pushed as
	/// one pair; whether the length is checked against the array is decided inside COut.
	/// </summary>
	public bool RequestReserveTeamName( byte _byServiceType_, int nLenTeamName, byte[] pszName )
	{
		_kOut.ResetSeek();
				
		// Push returns an object that accepts further Push calls and IsValid, which lets later
		// methods chain several fields in one expression.
		if( false == _kOut.Push( nLenTeamName, pszName ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 101, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes two int selections and then a short nation value. The receiver reads them back in
	/// exactly this order, so reordering these pushes changes what arrives on the other side.
	/// </summary>
	public bool RequestPreCreateTeam( byte _byServiceType_, int lSelPlayer1, int lSelPlayer2, short iSelEtcPlayerNation )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( lSelPlayer1 ).Push( lSelPlayer2 ).Push( iSelEtcPlayerNation ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 102, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Body-less request under id 103; compare the variants at ids 142 and 194, which carry
	/// selection data.
	/// </summary>
	public bool RequestCreateTeam( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 103, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Sends one byte of revision type followed by two int revision values. The same three fields,
	/// in the same order, are sent under id 170 by RequestPlayersInfo2.
	/// </summary>
	public bool RequestPlayersInfo( byte _byServiceType_, byte byRevisionType, int lRevisionA, int lRevisionB )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byRevisionType ).Push( lRevisionA ).Push( lRevisionB ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 104, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Sends one int revision. RequestTeamBaseInfo2 sends an identical body under id 188, so the id
	/// alone tells the two requests apart.
	/// </summary>
	public bool RequestTeamBaseInfo( byte _byServiceType_, int lRevision )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( lRevision ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 105, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Empty-body requests such as this one differ from each other only by the id passed to Send.
	/// </summary>
	public bool RequestLeagueSchedule( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 106, _kOut.ToArray() );
	}
	
	public bool RequestLeagueTable( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 107, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes an opaque byte array with its int length. The layout of the array is not defined
	/// here; this method only forwards it.
	/// </summary>
	public bool RequestContract( byte _byServiceType_, int lLen, byte[] pcBuffers )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( lLen, pcBuffers ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 108, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Player ids are 64-bit longs here and in the upgrade and power-up requests. Narrowing one to
	/// int would change the pushed field type.
	/// </summary>
	public bool RequestReleasePlayer( byte _byServiceType_, long i64PlayerID )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( i64PlayerID ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 109, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes the player id first, then a single stat byte. The byte's meaning is not interpreted
	/// here.
	/// </summary>
	public bool RequestUpgradeStat( byte _byServiceType_, long i64PlayerID, byte byStat )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( i64PlayerID ).Push( byStat ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 110, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Same shape as RequestUpgradeStat, a long followed by a byte, but sent under id 111.
	/// </summary>
	public bool RequestUpgradePos( byte _byServiceType_, long i64PlayerID, byte byPos )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( i64PlayerID ).Push( byPos ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 111, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Three bytes in order: line-up, attack index, defense index.
	/// RequestTeamTacticAndPositionAndTeamColor begins with these same three pushes.
	/// </summary>
	public bool RequestTeamTactic( byte _byServiceType_, byte byLineUp, byte byAttIdx, byte byDefIdx )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byLineUp ).Push( byAttIdx ).Push( byDefIdx ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 112, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Two length-and-buffer pairs, attack first and then defense. Here the lengths are bytes, not
	/// ints, so the pushed length field is byte-typed.
	/// </summary>
	public bool RequestPersonalTactic( byte _byServiceType_, byte byLenAtt, byte[] pcAttBuffers, byte byLenDef, byte[] pcDefBuffers )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byLenAtt, pcAttBuffers ).Push( byLenDef, pcDefBuffers ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 113, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes one line-up byte, then two int-length buffers: positions first, then locations.
	/// </summary>
	public bool RequestChangePosition( byte _byServiceType_, byte byLineUp, int lSize, byte[] pcBuffers, int lLocSize, byte[] pcLocBuffers )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byLineUp ).Push( lSize, pcBuffers ).Push( lLocSize, pcLocBuffers ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 114, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Four ints in the order games id, schedule id, games type, previous season record.
	/// RequestLeagueMatchResult2 sends the same body under id 171.
	/// </summary>
	public bool RequestLeagueMatchResult( byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nScheduleId ).Push( nGamesType ).Push( nPrevSeasonRecord ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 115, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Three ints identifying a match. The same body is sent under ids 117, 191 and 309, so the id
	/// decides what the receiver does with it.
	/// </summary>
	public bool RequestMatchInfo( byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nScheduleId ).Push( nGamesType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 116, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Same three-int body as RequestMatchInfo; only the id 117 differs.
	/// </summary>
	public bool RequestMatchReward( byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nScheduleId ).Push( nGamesType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 117, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Empty-body request under id 118. It returns false without sending if the rewound buffer
	/// reports invalid.
	/// </summary>
	public bool Ping( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 118, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes a user number and a team id as two ints. The same pair is sent by the other-team
	/// requests at ids 125, 127 and 172.
	/// </summary>
	public bool RequestOtherTeamInfo( byte _byServiceType_, int nUserNum, int nTeamID )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nUserNum ).Push( nTeamID ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 119, _kOut.ToArray() );
	}
	
	public bool RequestCurrentMatchInfo( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 120, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Combined request that sends, in order, the tactic bytes of RequestTeamTactic and the two
	/// position buffers of RequestChangePosition. Two short team colors follow them. The later ids
	/// 164 and 165 add further buffers after these fields.
	/// </summary>
	public bool RequestTeamTacticAndPositionAndTeamColor( byte _byServiceType_, byte byLineUp, byte byAttIdx, byte byDefIdx, int lSize, byte[] pcBuffers, int lLocSize, byte[] pcLocBuffers, short iTeamColor1, short iTeamColor2 )
	{
		_kOut.ResetSeek();
				
		// One chained expression: if any push leaves the buffer invalid, IsValid returns false and
		// nothing is sent.
		if( false == _kOut.Push( byLineUp ).Push( byAttIdx ).Push( byDefIdx ).Push( lSize, pcBuffers ).Push( lLocSize, pcLocBuffers ).Push( iTeamColor1 ).Push( iTeamColor2 ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 121, _kOut.ToArray() );
	}
	
	public bool RequestTotalRecordInfo( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 122, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes user number, team id, a short nation and an int games type. The short sits between
	/// ints, so pushing it as an int would change the body layout.
	/// </summary>
	public bool RequestOtherLeagueSchedule( byte _byServiceType_, int nUserNum, int nTeamID, short iNation, int nGamesType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nUserNum ).Push( nTeamID ).Push( iNation ).Push( nGamesType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 123, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Same body and field order as RequestOtherLeagueSchedule, sent under id 124.
	/// </summary>
	public bool RequestOtherLeagueTable( byte _byServiceType_, int nUserNum, int nTeamID, short iNation, int nGamesType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nUserNum ).Push( nTeamID ).Push( iNation ).Push( nGamesType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 124, _kOut.ToArray() );
	}
	
	/// <summary>
	/// User number then team id, under id 125.
	/// </summary>
	public bool RequestOtherTotalRecordInfo( byte _byServiceType_, int nUserNum, int nTeamID )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nUserNum ).Push( nTeamID ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 125, _kOut.ToArray() );
	}
	
	public bool RequestTeamHistory( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 126, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Same two-int body as RequestOtherTotalRecordInfo, under id 127.
	/// </summary>
	public bool RequestOtherTeamHistory( byte _byServiceType_, int nUserNum, int nTeamID )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nUserNum ).Push( nTeamID ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 127, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Starts a request with no body under id 128; id 129 is sent by RequestCancelRkMatching, which
	/// also has no body.
	/// </summary>
	public bool RequestRkMatching( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 128, _kOut.ToArray() );
	}
	
	public bool RequestCancelRkMatching( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 129, _kOut.ToArray() );
	}
	
	public bool RequestLeagueRankingInfo( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 130, _kOut.ToArray() );
	}
	
	public bool RequestInven( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 131, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Sends one store item id. RequestBuyItem2 sends the same id first and then appends a user
	/// data buffer.
	/// </summary>
	public bool RequestBuyItem( byte _byServiceType_, int nStoreItemID )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nStoreItemID ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 132, _kOut.ToArray() );
	}
	
	/// <summary>
	/// The short slot id is pushed before the use-info buffer; the buffer's contents are passed
	/// through unchanged by this method.
	/// </summary>
	public bool RequestUseItem( byte _byServiceType_, short iInvenSlotID, int nLenUseInfo, byte[] pchUseInfo )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( iInvenSlotID ).Push( nLenUseInfo, pchUseInfo ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 133, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Two ints: index, then achievement id. The same body goes out under ids 134, 135 and 136.
	/// </summary>
	public bool RequestReserveQuest( byte _byServiceType_, int nIdx, int nAchivementId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nIdx ).Push( nAchivementId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 134, _kOut.ToArray() );
	}
	
	public bool RequestRewardQuest( byte _byServiceType_, int nIdx, int nAchivementId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nIdx ).Push( nAchivementId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 135, _kOut.ToArray() );
	}
	
	public bool RequestRewardMission( byte _byServiceType_, int nIdx, int nAchivementId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nIdx ).Push( nAchivementId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 136, _kOut.ToArray() );
	}
	
	/// <summary>
	/// A single request-type byte; RequestCupMatchInfo sends the same one-byte body under id 139.
	/// </summary>
	public bool RequestCupInfo( byte _byServiceType_, byte byReqType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byReqType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 137, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Games id then games type, two ints, under id 138.
	/// </summary>
	public bool RequestParticipationInCup( byte _byServiceType_, int nGamesId, int nGamesType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nGamesType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 138, _kOut.ToArray() );
	}
	
	public bool RequestCupMatchInfo( byte _byServiceType_, byte byReqType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byReqType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 139, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Three ints: games id, games type, round. RequestCupRoundInfo2 sends the same body under id
	/// 195.
	/// </summary>
	public bool RequestCupRoundInfo( byte _byServiceType_, int nGamesId, int nGamesType, int nRound )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nGamesType ).Push( nRound ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 140, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Two player ids as longs, the kept player first and the consumed one second. RequestPowerUp2
	/// sends the same body under id 166.
	/// </summary>
	public bool RequestPowerUp( byte _byServiceType_, long i64PlayerID, long i64PlayerIDConsumed )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( i64PlayerID ).Push( i64PlayerIDConsumed ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 141, _kOut.ToArray() );
	}
	
	/// <summary>
	/// One-step team creation. It pushes nation (short), city (byte), the name as length plus
	/// bytes, two int selections and a short nation.
	/// </summary>
	public bool RequestSimpleCreateTeam( byte _byServiceType_, short iNation, byte byCity, int nLenTeamName, byte[] pszName, int lSelPlayer1, int lSelPlayer2, short iSelNation )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( iNation ).Push( byCity ).Push( nLenTeamName, pszName ).Push( lSelPlayer1 ).Push( lSelPlayer2 ).Push( iSelNation ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 142, _kOut.ToArray() );
	}
	
	/// <summary>
	/// One int friend team id. The same one-field body is sent under ids 145, 146, 149 and 150.
	/// </summary>
	public bool RequestAddFriend( byte _byServiceType_, int nFriendTeamId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nFriendTeamId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 143, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Platform friend data is forwarded as an int length and a byte buffer;
	/// RequestDelPlatformFriend sends the same shape under id 186.
	/// </summary>
	public bool RequestAddPlatformFriend( byte _byServiceType_, int nLenPlatformFriendInfo, byte[] pszPlatformFriendInfo )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenPlatformFriendInfo, pszPlatformFriendInfo ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 144, _kOut.ToArray() );
	}
	
	public bool RequestAllowFriend( byte _byServiceType_, int nFriendTeamId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nFriendTeamId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 145, _kOut.ToArray() );
	}
	
	public bool RequestDelFriend( byte _byServiceType_, int nFriendTeamId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nFriendTeamId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 146, _kOut.ToArray() );
	}
	
	public bool RequestListFriend( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 147, _kOut.ToArray() );
	}
	
	public bool RequestListRFriend( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 148, _kOut.ToArray() );
	}
	
	public bool RequestSendFriendPoint( byte _byServiceType_, int nFriendTeamId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nFriendTeamId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 149, _kOut.ToArray() );
	}
	
	public bool RequestFriendMatch( byte _byServiceType_, int nFriendTeamId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nFriendTeamId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 150, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Friend name as an int length and bytes, under id 151.
	/// </summary>
	public bool RequestSearchFriend( byte _byServiceType_, int nLenFriendName, byte[] pszFriendName )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenFriendName, pszFriendName ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 151, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes the line-up byte before the change-info buffer.
	/// </summary>
	public bool RequestTacticAutoChangeOption( byte _byServiceType_, byte byLineUp, int nLenChangeInfo, byte[] pszChangeInfo )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byLineUp ).Push( nLenChangeInfo, pszChangeInfo ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 152, _kOut.ToArray() );
	}
	
	public bool RequestWtInfo( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 153, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Sends one int level, under id 154.
	/// </summary>
	public bool RequestWtMatching( byte _byServiceType_, int nWtLevel )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nWtLevel ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 154, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes the caller-supplied int time. Nothing here reads a clock, so the caller decides what
	/// value goes out.
	/// </summary>
	public bool RequestInvenTicketInfo( byte _byServiceType_, int nCliTime )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nCliTime ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 155, _kOut.ToArray() );
	}
	
	public bool RequestTutorialReward( byte _byServiceType_, int nAchivementId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nAchivementId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 156, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes the store item id as an int, then an app store byte. RequestBillingCheck_2 extends
	/// this body with currency and price buffers.
	/// </summary>
	public bool RequestBillingCheck( byte _byServiceType_, int nStoreItemID, byte byAppStore )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nStoreItemID ).Push( byAppStore ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 157, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes the item id and store byte, then three length-and-buffer pairs in the order order
	/// number, acceptance number, acceptance encrypt. RequestBillingCharge2 sends the same body
	/// under id 173.
	/// </summary>
	public bool RequestBillingCharge( byte _byServiceType_, int nAppStoreItemID, byte byAppStore, int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nAppStoreItemID ).Push( byAppStore ).Push( nLenOrderNum, pszOrderNum ).Push( nLenAcptNo, pszAcptNo ).Push( nLenAcptEncrypt, pszAcptEncrypt ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 158, _kOut.ToArray() );
	}
	
	public bool RequestReserveTutorialQuest( byte _byServiceType_, int nAchivementId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nAchivementId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 159, _kOut.ToArray() );
	}
	
	public bool RequestCheckScene( byte _byServiceType_, int nSceneNumber )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nSceneNumber ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 160, _kOut.ToArray() );
	}
	
	public bool RequestBillingItems( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 161, _kOut.ToArray() );
	}
	
	/// <summary>
	/// The device token buffer is pushed before the locale byte, the reverse of
	/// RequestPostSomethingToEs, which pushes its locale byte before its token.
	/// </summary>
	public bool RequestPushTokenInfo( byte _byServiceType_, int nLenDeviceToken, byte[] pchDeviceToken, byte byLocale )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenDeviceToken, pchDeviceToken ).Push( byLocale ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 162, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Line-up byte followed by the key player formations buffer. The same buffer also appears at
	/// the end of the ids 164 and 165 bodies.
	/// </summary>
	public bool RequestFixKeyPlayer( byte _byServiceType_, byte byLineUp, int nLenKeyPlayerFormations, byte[] pchKeyPlayerFormations )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byLineUp ).Push( nLenKeyPlayerFormations, pchKeyPlayerFormations ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 163, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Body of id 121 with the key player formations buffer appended after the two team colors.
	/// </summary>
	public bool RequestTeamTacticAndPositionAndTeamColorAndKeyPlayer( byte _byServiceType_, byte byLineUp, byte byAttIdx, byte byDefIdx, int lSize, byte[] pcBuffers, int lLocSize, byte[] pcLocBuffers, short iTeamColor1, short iTeamColor2, int nLenKeyPlayerFormations, byte[] pchKeyPlayerFormations )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byLineUp ).Push( byAttIdx ).Push( byDefIdx ).Push( lSize, pcBuffers ).Push( lLocSize, pcLocBuffers ).Push( iTeamColor1 ).Push( iTeamColor2 ).Push( nLenKeyPlayerFormations, pchKeyPlayerFormations ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 164, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Body of id 164 with one more length-and-buffer pair appended. It pushes nine fields in
	/// total, four of them buffer pairs.
	/// </summary>
	public bool RequestTeamTacticAndPositionAndTeamColorAndKeyPlayerOverlap( byte _byServiceType_, byte byLineUp, byte byAttIdx, byte byDefIdx, int lSize, byte[] pcBuffers, int lLocSize, byte[] pcLocBuffers, short iTeamColor1, short iTeamColor2, int nLenKeyPlayerFormations, byte[] pchKeyPlayerFormations, int nLenOverlap, byte[] pchOverlap )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byLineUp ).Push( byAttIdx ).Push( byDefIdx ).Push( lSize, pcBuffers ).Push( lLocSize, pcLocBuffers ).Push( iTeamColor1 ).Push( iTeamColor2 ).Push( nLenKeyPlayerFormations, pchKeyPlayerFormations ).Push( nLenOverlap, pchOverlap ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 165, _kOut.ToArray() );
	}
	
	public bool RequestPowerUp2( byte _byServiceType_, long i64PlayerID, long i64PlayerIDConsumed )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( i64PlayerID ).Push( i64PlayerIDConsumed ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 166, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Games type then an int parameter. RequestPlayersRank and RequestBest11_2 send the same shape
	/// under ids 168 and 307.
	/// </summary>
	public bool RequestBest11( byte _byServiceType_, int nGamesType, int nParam )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesType ).Push( nParam ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 167, _kOut.ToArray() );
	}
	
	public bool RequestPlayersRank( byte _byServiceType_, int nGamesType, int nParam )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesType ).Push( nParam ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 168, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Games type then games level; same layout as RequestPlayersRank, different id.
	/// </summary>
	public bool RequestPlayersRank2( byte _byServiceType_, int nGamesType, int nGamesLevel )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesType ).Push( nGamesLevel ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 169, _kOut.ToArray() );
	}
	
	public bool RequestPlayersInfo2( byte _byServiceType_, byte byRevisionType, int lRevisionA, int lRevisionB )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( byRevisionType ).Push( lRevisionA ).Push( lRevisionB ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 170, _kOut.ToArray() );
	}
	
	public bool RequestLeagueMatchResult2( byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nScheduleId ).Push( nGamesType ).Push( nPrevSeasonRecord ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 171, _kOut.ToArray() );
	}
	
	public bool RequestOtherTeamInfo2( byte _byServiceType_, int nUserNum, int nTeamID )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nUserNum ).Push( nTeamID ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 172, _kOut.ToArray() );
	}
	
	public bool RequestBillingCharge2( byte _byServiceType_, int nAppStoreItemID, byte byAppStore, int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nAppStoreItemID ).Push( byAppStore ).Push( nLenOrderNum, pszOrderNum ).Push( nLenAcptNo, pszAcptNo ).Push( nLenAcptEncrypt, pszAcptEncrypt ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 173, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Store item id followed by a user data buffer; a caller with no user data still has to supply
	/// the length and the array.
	/// </summary>
	public bool RequestBuyItem2( byte _byServiceType_, int nStoreItemID, int nLenUserData, byte[] pchUserData )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nStoreItemID ).Push( nLenUserData, pchUserData ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 174, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Match identifiers as three ints, then a one-byte predicted result, sent under id 175.
	/// </summary>
	public bool RequestSimpleToTo( byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType, byte byPredictedResult )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nScheduleId ).Push( nGamesType ).Push( byPredictedResult ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 175, _kOut.ToArray() );
	}
	
	public bool RequestProperty( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 176, _kOut.ToArray() );
	}
	
	public bool RequestBuyGachaItem( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 177, _kOut.ToArray() );
	}
	
	public bool RequestBuyGachaItem2( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 178, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Login id as an int length and bytes. RequestInviteToFriend and RequestFriendMatch2 send the
	/// same shape under ids 180 and 187.
	/// </summary>
	public bool RequestSendPresentToFriend( byte _byServiceType_, int nLenLoginId, byte[] pchLoginId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenLoginId, pchLoginId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 179, _kOut.ToArray() );
	}
	
	public bool RequestInviteToFriend( byte _byServiceType_, int nLenLoginId, byte[] pchLoginId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenLoginId, pchLoginId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 180, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Three buffer pairs in order: IP, location, user data.
	/// </summary>
	public bool RequestBillingInfo( byte _byServiceType_, int nLenIP, byte[] pchIP, int nLenLocation, byte[] pchLocation, int nLenUserData, byte[] pchUserData )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenIP, pchIP ).Push( nLenLocation, pchLocation ).Push( nLenUserData, pchUserData ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 181, _kOut.ToArray() );
	}
	
	public bool RequestListFriend2( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 182, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Starts like RequestBillingCheck and then adds currency and price buffers. The price travels
	/// as bytes rather than a number.
	/// </summary>
	public bool RequestBillingCheck_2( byte _byServiceType_, int nStoreItemID, byte byAppStore, int nLenCurrency, byte[] pchCurrency, int nLenPrice, byte[] pchPrice )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nStoreItemID ).Push( byAppStore ).Push( nLenCurrency, pchCurrency ).Push( nLenPrice, pchPrice ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 183, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Unlike RequestBillingCharge, the app store item id is sent as a length-and-bytes pair
	/// instead of an int; the rest of the body matches.
	/// </summary>
	public bool RequestBillingCharge_2( byte _byServiceType_, int nLenAppStoreItemID, byte[] pszAppStoreItemID, byte byAppStore, int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenAppStoreItemID, pszAppStoreItemID ).Push( byAppStore ).Push( nLenOrderNum, pszOrderNum ).Push( nLenAcptNo, pszAcptNo ).Push( nLenAcptEncrypt, pszAcptEncrypt ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 184, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Same body as RequestBillingCharge_2, sent under id 185.
	/// </summary>
	public bool RequestBillingCharge2_2( byte _byServiceType_, int nLenAppStoreItemID, byte[] pszAppStoreItemID, byte byAppStore, int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenAppStoreItemID, pszAppStoreItemID ).Push( byAppStore ).Push( nLenOrderNum, pszOrderNum ).Push( nLenAcptNo, pszAcptNo ).Push( nLenAcptEncrypt, pszAcptEncrypt ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 185, _kOut.ToArray() );
	}
	
	public bool RequestDelPlatformFriend( byte _byServiceType_, int nLenPlatformFriendInfo, byte[] pszPlatformFriendInfo )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenPlatformFriendInfo, pszPlatformFriendInfo ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 186, _kOut.ToArray() );
	}
	
	public bool RequestFriendMatch2( byte _byServiceType_, int nLenLoginId, byte[] pchLoginId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenLoginId, pchLoginId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 187, _kOut.ToArray() );
	}
	
	public bool RequestTeamBaseInfo2( byte _byServiceType_, int lRevision )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( lRevision ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 188, _kOut.ToArray() );
	}
	
	public bool RequestLeagueSchedule2( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 189, _kOut.ToArray() );
	}
	
	public bool RequestLeagueTable2( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 190, _kOut.ToArray() );
	}
	
	public bool RequestMatchInfo2( byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nScheduleId ).Push( nGamesType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 191, _kOut.ToArray() );
	}
	
	public bool RequestOtherLeagueSchedule2( byte _byServiceType_, int nUserNum, int nTeamID, short iNation, int nGamesType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nUserNum ).Push( nTeamID ).Push( iNation ).Push( nGamesType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 192, _kOut.ToArray() );
	}
	
	public bool RequestOtherLeagueTable2( byte _byServiceType_, int nUserNum, int nTeamID, short iNation, int nGamesType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nUserNum ).Push( nTeamID ).Push( iNation ).Push( nGamesType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 193, _kOut.ToArray() );
	}
	
	/// <summary>
	/// RequestPreCreateTeam's three fields followed by an int team type.
	/// </summary>
	public bool RequestPreCreateTeam2( byte _byServiceType_, int lSelPlayer1, int lSelPlayer2, short iSelEtcPlayerNation, int nTeamType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( lSelPlayer1 ).Push( lSelPlayer2 ).Push( iSelEtcPlayerNation ).Push( nTeamType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 194, _kOut.ToArray() );
	}
	
	public bool RequestCupRoundInfo2( byte _byServiceType_, int nGamesId, int nGamesType, int nRound )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nGamesType ).Push( nRound ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 195, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Body-less request under id 196.
	/// </summary>
	public bool CheckAuthorization( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 196, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Games id and schedule id only, with no games type, unlike RequestSkipMatch at id 309.
	/// </summary>
	public bool RequestSkipWtMatch( byte _byServiceType_, int nGamesId, int nScheduleId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nScheduleId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 197, _kOut.ToArray() );
	}
	
	public bool RequestListMissionPreceed( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 198, _kOut.ToArray() );
	}
	
	/// <summary>
	/// First method of the 301 to 319 range, with an empty body.
	/// </summary>
	public bool RequestCupSeasonTopRecord( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 301, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes an int type and a locale byte, then an access token buffer and a data buffer, each as
	/// length plus bytes.
	/// </summary>
	public bool RequestPostSomethingToEs( byte _byServiceType_, int nEsType, byte byLocale, int nLenAccessToken, byte[] pchAccessToken, int lLenBuffers, byte[] pcBuffers )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nEsType ).Push( byLocale ).Push( nLenAccessToken, pchAccessToken ).Push( lLenBuffers, pcBuffers ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 302, _kOut.ToArray() );
	}
	
	public bool RequestDailyRankInfo( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 303, _kOut.ToArray() );
	}
	
	/// <summary>
	/// One int games id under id 304; RequestLeagueDailyRankingInfo sends the same body under id
	/// 305.
	/// </summary>
	public bool RequestDailyRkMatching( byte _byServiceType_, int nGamesId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 304, _kOut.ToArray() );
	}
	
	public bool RequestLeagueDailyRankingInfo( byte _byServiceType_, int nGamesId )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 305, _kOut.ToArray() );
	}
	
	public bool RequestRankingSeasonTopRecord( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 306, _kOut.ToArray() );
	}
	
	public bool RequestBest11_2( byte _byServiceType_, int nGamesType, int nParam )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesType ).Push( nParam ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 307, _kOut.ToArray() );
	}
	
	public bool RequestEventInfo( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 308, _kOut.ToArray() );
	}
	
	public bool RequestSkipMatch( byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesId ).Push( nScheduleId ).Push( nGamesType ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 309, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Forwards one opaque buffer with its int size, under id 310.
	/// </summary>
	public bool RequestTrade( byte _byServiceType_, int lSize, byte[] pcBuffers )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( lSize, pcBuffers ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 310, _kOut.ToArray() );
	}
	
	/// <summary>
	/// One int continent value under id 311.
	/// </summary>
	public bool RequestWcTeamInfo( byte _byServiceType_, int nContinent )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nContinent ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 311, _kOut.ToArray() );
	}
	
	public bool RequestWcMatching( byte _byServiceType_, int nWorldChallengeIndex )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nWorldChallengeIndex ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 312, _kOut.ToArray() );
	}
	
	public bool RequestWcContinentInfo( byte _byServiceType_, int nLevel )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLevel ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 313, _kOut.ToArray() );
	}
	
	public bool RequestWcLevelInfo( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 314, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Games type pushed before team id, the reverse of the user number and team id order used by
	/// the other-team requests.
	/// </summary>
	public bool RequestWtPreceedInfo( byte _byServiceType_, int nGamesType, int nTeamID )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nGamesType ).Push( nTeamID ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 315, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Pushes a stored id, the new name as length plus bytes, then a user data buffer.
	/// </summary>
	public bool RequestBuyChangeTeamName( byte _byServiceType_, int nStoredID, int nLenTeamName, byte[] pszName, int nLenUserData, byte[] pchUserData )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nStoredID ).Push( nLenTeamName, pszName ).Push( nLenUserData, pchUserData ).IsValid() ) return false;
		
		
		// The id comes from the static field rather than a literal, so reassigning that public
		// field changes what this method sends.
		return _kIf.Send( _byServiceType_, __ENUM_FUNCTION_TYPE_RequestBuyChangeTeamName__, _kOut.ToArray() );
	}
	
	/// <summary>
	/// The name pair alone, sent under the id held by the
	/// __ENUM_FUNCTION_TYPE_RequestUseChangeTeamName__ field.
	/// </summary>
	public bool RequestUseChangeTeamName( byte _byServiceType_, int nLenTeamName, byte[] pszName )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nLenTeamName, pszName ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, __ENUM_FUNCTION_TYPE_RequestUseChangeTeamName__, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Body-less request under id 318.
	/// </summary>
	public bool RequestLineEventInfo( byte _byServiceType_ )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 318, _kOut.ToArray() );
	}
	
	/// <summary>
	/// Sends one int reward number under id 319, the highest id in this class.
	/// </summary>
	public bool RequestLineEventReward( byte _byServiceType_, int nRewardNumber )
	{
		_kOut.ResetSeek();
				
		if( false == _kOut.Push( nRewardNumber ).IsValid() ) return false;
		
		
		return _kIf.Send( _byServiceType_, 319, _kOut.ToArray() );
	}
	}
	
}
