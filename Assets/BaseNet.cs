using UnityEngine;
using Debug = Debug2; //추가


/// <summary>
/// Base of the client network layer. Send frames outgoing packets. Every reply handler below is a
/// virtual stub that does nothing and returns true, so a subclass overrides only the replies it
/// handles. Numbered variants and overloads are separate virtual methods, so overriding one leaves
/// the others at this default. Most buffers arrive with a separate length argument, and nothing
/// here ties that length to the array's Length.
/// </summary>
public abstract class BaseNet {
	private BaseScene	_scene;
	/// <summary>
	/// Public and null until something assigns it. Send returns false while it is null or not
	/// connected.
	/// </summary>
	public ClientSocket	_socket = null;
	
	/// <summary>
	/// Guards the scene reference only. SetScene and GetScene take it, so a reader on another
	/// thread waits for a pending assignment.
	/// </summary>
	private	object _lock = new object();
	
	/// <summary>
	/// Sets nothing, so both the socket and the scene start out null.
	/// </summary>
	protected BaseNet()	{						
	}
	
	
	/// <summary>
	/// Returns false and sends nothing when there is no socket or it is not connected. True only
	/// means the frame was handed to the socket, not that the server got or answered it. abyte must
	/// not be null, because its Length is read before anything is pushed. An empty array is allowed
	/// and gives a frame holding only the protocol.
	/// </summary>
	public virtual bool Send(byte byServiceType, ushort shProtocol, byte[] abyte) {
		if (_socket == null)										
			return false;													
		
		if (!_socket.IsConnected())									
			return false;
		
		// The length counts the 2-byte protocol plus the payload, not the header word itself. A
		// 10-byte payload gives dwLen 12.
		int	dwLen	= 2 + abyte.Length;
		// One 32-bit header: service type in the top 8 bits, length in the low 24. Service 40 with
		// dwLen 12 gives 0x2800000C. The length is not masked, so a payload of 16,777,214 bytes or
		// more carries into the service byte. Service values of 128 and above set the int's sign
		// bit but keep the same bit pattern.
		_socket.cOut.Push((byServiceType<<24) | dwLen);				
		// The order is header, protocol, payload. dwLen assumes the protocol takes 2 bytes, so it
		// must keep going through the ushort overload of Push.
		_socket.cOut.Push(shProtocol);									
		_socket.cOut.Push(abyte);										
		
		
		// The three pushes go out together as one buffer.
		_socket.Send(_socket.cOut.ToArray());						
		// cOut is shared by every call. Rewinding it only after ToArray means this frame is taken
		// first, and the next call starts its frame from the beginning.
		_socket.cOut.ResetSeek();										
		
		return true;												
	}
	
	
	
	
	/// <summary>
	/// Uses the same lock as GetScene, so scene writes and reads are serialized.
	/// </summary>
	public virtual void SetScene(BaseScene scene) {
		lock (_lock)		{
			_scene	= scene;
		}
	}				
	
	
	
	/// <summary>
	/// Returns null until SetScene has been called.
	/// </summary>
	public virtual BaseScene GetScene()	{
		lock (_lock)		{
			return	_scene;
		}
	}		
	
	
	
	
	
	
	/// <summary>
	/// Responses the login.
	/// </summary>
	/// <returns>
	/// The login.
	/// </returns>
	/// <param name='_LenToken'>
	/// _ len token.
	/// </param>
	/// <param name='_pLoginToken'>
	/// _p login token.
	/// </param>
	public virtual bool ResponseLogin(int enumResult, int _LenToken, byte[] _pLoginToken)
	{
			return	true;
	}
	
	
	/// <summary>
	/// 로그인서버에서 끊었다는 메시지 
	/// </summary>
	/// <returns>
	/// The noti by login server.
	/// </returns>
	public virtual bool	DropNotiByLoginServer()	{		
		return	true;
	}
	
	// ScUserDB::ResponseError : 로그인하기 직전 사용자 정보를 체크하며 비정상이면 로그인을 통과시키지 않는다.
	public virtual bool NotifyError(int enumResult)
	{
		return true;
	}
	
	
	///** ROOM 로그인 응답 */
	public virtual bool ResponseGameLogin(int lResult, int lTime, byte byAbnormalState, byte byNewSeasionFlag, int nLenPrevSeasionInfo, byte[] pszPrevSeasionInfo)
	{	
		return	true;
	}
	
	
	///** 팀이름 예약신청 응답 */
	public virtual bool ResponseReserveTeamName(int lResult, int nLenTeamName, byte[] pszName, int nLenPlayerPacInfo, byte[] pszPlayerPacInfo)
	{
		return	true;
	}
	
	
	///** 팀 만들기 메뉴 선수조회 (2차가입과정 첫번째) */
	public virtual bool ResponsePreCreateTeam(int lResult, int nLenPlayerPacInfo, byte[] pszPlayerPacInfo)
	{
		return	true;
	}
	
	
	///** 팀 창단 응답 */
	public virtual bool	ResponseCreateTeam(int lResult)
	{
		// Two ResponseCreateTeam overloads exist. This one takes only the result; the other also
		// takes fund and D-point totals. Each must be overridden on its own.
		return	true;
	}
	
	
	///** 게임서버 로직이 아닌 별도 Pixel, Div 팀 창단 응답 */
	public virtual bool ResponseSimpleCreateTeam(int lResult)
	{
		return	true;
	}
	
	
	///** 선수정보 수집요청에 대한 pac형 수집정보 응답 */
	public virtual bool ResponsePlayersInfo(byte byRevisionType, int lRevisionA, int lRevisionB, short uiCnt, int lSize, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 팀기본정보(상태정보,전술정보) 수집에 대한 pac형 수집정보 응답 */
	public virtual bool	ResponseTeamBaseInfo(int lRevision, int lSize, byte[] pcBuffers)
	{
		return	true;
	}	
	
	
	///** 대진표 요청에 대한 pac형 대진표 응답 */
	public virtual bool ResponseLeagueSchedule(uint lLen, byte[] pcBuffers)
	{
		return	true;
	}	
	
	
	
	///**  순위표요청에 대한 pac형 순위표  응답 */
	public virtual bool ResponseLeagueTable(uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 동일리그 계약에 대한 pac형 재계약리스트 응답 */
	public virtual bool	ResponseContract(int lLeftFund, uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 선수 내보내기 응답 */
	public virtual bool	ResponseReleasePlayer(int lDpoint, long i64PlayerID)
	{	
		return	true;
	}
	
	
	///** 선수 스탯 업그레이드 응답 */
	public virtual bool	ResponseUpgradeStat(long i64PlayerID, byte byStat, byte byStatValue, int lDpoint)
	{
		return	true;
	}
	
	
	///** 선수 포지션 업그레이드 응답 */
	public virtual bool	ResponseUpgradePos(long i64PlayerID, byte byPos, float byPosValue, int lDpoint)
	{
		// The position value comes as a float, while ResponseUpgradeStat passes its stat value as
		// a byte.
		return	true;
	}
	
	
	///** 팀전술 변경 응답 */
	public virtual bool	ResponseTeamTactic()
	{
		return	true;
	}
	
	
	///** 개인전술 변경 응답 */
	public virtual bool	ResponsePersonalTactic()
	{
		return	true;
	}
	
	
	///** 선수 포지션 변경 응답 */
	public virtual bool	ResponseChangePosition()
	{
		return	true;
	}
	
	
	///** 동일리그 대전 결과 응답 */
	public virtual bool	ResponseLeagueMatchResult(int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord, uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 대전전 정보 응답 (경기정보+MyTeam정보) */
	public virtual bool ResponseMatchInfo(int nGamesId, int nScheduleId, int nGamesType, int lSizeMatchInfo, byte[] pcMatchInfoBuffers, 
		short iUniform1, short iUniform2,byte byPredictedResult)
	{
		return	true;
	}	
	
	///** 동일리그 대전별 결과 (득점자등) 받음 */
	public virtual bool NotifyLeagueResult(int lSize,byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 실시간 적용 선수스탯 받음 */
	public virtual bool NotifyGamesType(int lSize, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 대전상태 정보 받음  : 0- 경기시작, 1-경기종료, 2-Half종료시작, 3-Half종료, 4-후반시작, 5-연장시작*/
	public virtual bool NotifyMatchStatus(int nGamesId, int nScheduleId, byte byStatus)
	{			
		return	true;
	}
	
	
	///** 동일리그 대전 Ranking 결과 응답 */
	public virtual bool ResponseMatchReward(int nGamesId, int nScheduleId, int nGamesType, byte byRet, int nFund, int nDPoint, int nTotalFund, int nTotalDPoint,
		uint lLenItems, byte[] pcItemsBuffer, uint lLenItemsToto, byte[] pcItemsBufferToto, int nFundBuff, int nDPointBuff)
	{		
		// Carries two item buffers, each with its own unsigned length, plus separate buff amounts
		// for fund and D-point.
		return	true;
	}
	
	
	///** TEAM 랭킹을 통하여 다른팀 정보를 요구시 */
	public virtual bool ResponseOtherTeamInfo(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers)	
	{
		return	true;
	}
	
	
	///** 대전중 개인전술,팀전술,선수포지션,스쿼드 변경응답 */
	public virtual bool ResponseCurrentMatchInfo(int lSizeMatchInfoExt, byte[] pcMatchInfoExtBuffers)
	{
		return	true;
	}
	
	
	///** 팀전술, 선수포지션 팀칼라변경 응답 */
	public virtual bool ResponseTeamTacticAndPositionAndTeamColor(byte byLineUp)
	{
		return	true;
	}
	
	///* 팀 기록 정보 응답 */
	public virtual bool	ResponseTotalRecordInfo(uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///* 다른 팀의 일정표 정보 응답 */		
	public virtual bool	ResponseOtherLeagueSchedule(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers)	
	{
		return	true;
	}
	
	
	///* 다른 팀의 순위표 정보 응답 */		
	public virtual bool	ResponseOtherLeagueTable(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers)	
	{
		return	true;
	}
	
	
	///* 다른 팀의 팀기록 정보 응답 */		
	public virtual bool	ResponseOtherTotalRecordInfo(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///* 팀 히스토리 정보 응답 */	
	public virtual bool	ResponseTeamHistory(uint lLen, byte[] pcBuffers)	
	{
		return	true;
	}
	
	
	///* 다른 팀의 히스토리 정보 응답 */		
	public virtual bool	ResponseOtherTeamHistory(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///* 매칭 응답 */
	public virtual bool	ResponseMatching(byte byState, int tTime)
	{
		return	true;
	}
	
	
	///* 매칭 결과 응답 */
	public virtual bool	ResponseMatchingResult(byte byHomeAway, int nOtherTeamID, int nLenOtherTeamName, byte[] pchOtherTeamName, int nOtherUserNum, 
		short iOtherNation, int nOtherPoint, int nOtherRank, short iEmblem, int nGamesType, int nGamesLevel, int nGamesID, int nScheduleID, int nMatchTime,int nOtherTeamType)
	{
		return	true;
	}
	
	
	///* 주간 경기 결과 랭킹 정보 응답 */			
	public virtual bool	ResponseLeagueRankingInfo(uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///* 일간 미션 완료 보상 정보 푸쉬 */
	public virtual bool	NotifyMissionCompletionInfo(uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///* 업적 완료 보상 정보 푸쉬 */
	public virtual bool	NotifyQuestCompletionInfo(uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///* 업적 예약 응답 */
	public virtual bool	ResponseReserveQuest(int nIdx)
	{
		return	true;
	}
	
	
	///*  업적 보상 응답 */
	public virtual bool	ResponseRewardQuest(int nIdx, int nTotalFund, int nTotalDPoint)
	{
		return	true;
	}
	
	
	///* 일간 미션 보상 응답 */
	public virtual bool	ResponseRewardMission(int nIdx, int nTotalFund, int nTotalDPoint)
	{
		return	true;
	}
	
	
	///* 컵 대회 정보 응답 */
	public virtual bool ResponseCupInfo(byte byReqType, int nLenCupLeagueInfo, byte[] pcCupLeagueInfo)
	{
		return	true;
	}
	
	
	///* 컵 대회 참가 신청 응답 */
	public virtual bool ResponseParticipationInCup(int nGamesId, int nGamesType, int nCurrentTeamCount,int nFee)
	{
		return	true;
	}
	
	
	///* 컵 대회 대진표 응답 */
	public virtual bool ResponseCupMatchInfo(byte byReqType, int nLenCupMatchInfo, byte[] pcCupMatchInfo)
	{
		return	true;
	}
	
	
	///* 컵 대회 라운드 정보 응답 */
	public virtual bool	ResponseCupRoundInfo(int nGamesId, int nGamesType, int nRound, int nLenCupMatchInfo, byte[] pcCupMatchInfo)	
	{
		return	true;
	}
	
	
	///* 걸작 소모 응답 */
	public virtual bool	ResponsePowerUp(int lLeftFund, int lLeftDPoint, long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel, 
		int nLenEnchantInfo, byte[] pcEnchantInfo, byte byPlayerCardGrade, byte byMaxCostLevel)
	{
		return	true;
	}
	
	
	///* 아이템 실시간 정보 응답 */
	public virtual bool	ResponseInven(int nLenInvenInfo, byte[] pchInvenInfo)
	{
		return	true;
	}
	
	
	///* 아이템 구매 응답 */
	public virtual bool	ResponseBuyItem(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo, int nBonusFund, 
		int nTotalFund, int nBonusDPoint, int nTotalDPoint, int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo, int nTotalGoldenBall)
	{
		return	true;
	}
	
	
	///* 아이템 사용 응답 */
	public virtual bool	ResponseUseItem(short iInvenSlotID, int nLenUseInfo, byte[] pchUseInfo)
	{
		return	true;
	}
	
	
	///* 친구 신청 응답 */
	public virtual bool	ResponseAddFriend(int nFriendTeamId)
	{
		return	true;
	}
	
	
	///* 플랫폼 친구 신청 응답 */
	public virtual bool	ResponseAddPlatformFriend(int nLenResultPlatformFriendInfo, byte[] pszResultPlatformFriendInfo)
	{
		return	true;
	}
	
	
	///* 친구 허락 응답 */
	public virtual bool	ResponseAllowFriend(int nFriendTeamId)
	{
		return	true;
	}
	
	
	///* 친구 삭제 응답 */
	public virtual bool	ResponseDelFriend(int nFriendTeamId)
	{
		return	true;
	}
	
	
	///* 친구 리스트 응답 : Friend */
	public virtual bool	ResponseListFriend(int nLenFriendInfo, byte[] pszFriendInfo)
	{
		return	true;
	}
	
	
	///* 친구 리스트 응답 : RFriend */
	public virtual bool	ResponseListRFriend(int nLenRFriendInfo, byte[] pszRFriendInfo)	
	{
		return	true;
	}
	
	
	///* 친구에게 포인트 전송 */
	public virtual bool ResponseSendFriendPoint(int nFriendTeamId)
	{
		return	true;
	}
	
	
	///* 친선전 응답 */
	public virtual bool	ResponseFriendMatch(int nTeamId1, int TeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		return	true;
	}
	
	
	///* 친구 찾기 응답 */
	public virtual bool	ResponseSearchFriend(int nLenFriendName, byte[] pszFriendName, int nLenFriendInfo, byte[] pszFriendInfo)
	{
		return	true;
	}
	
	
	///* 팀 창단 응답 */
	public virtual bool	ResponseCreateTeam(int lResult, int nFund, int nDpoint)
	{
		// Overload of ResponseCreateTeam with fund and D-point. Overriding the single-argument
		// version does not reach this one.
		return	true;
	}
	
	
	///* 팀전술 자동변경 설정 응답 */
	public virtual bool ResponseTacticAutoChangeOption(byte byLineUp, int nLenChangeInfo, byte[] pszChangeInfo)
	{
		return	true;
	}
	
	
	///* 월드투어 정보 응답 */
	public virtual bool ResponseWtInfo(int lResult, int nLenAiTeamList, byte[] pszAiTeamList,int nLenWtInfo, byte[] pszWtInfo,int nLenWtDailyInfo, byte[] pszWtDailyInfo)
	{
		return	true;
	}
	
	
	///* 월드투어(개별) 대전 응답 */
	public virtual bool	ResponseWorldTourMatch(int nTeamId1, int nTeamId2, int nWorldTourLevel, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		return	true;
	}
	
	
	///* 편지함 정보 조회 응답 */
	public virtual bool ResponseGetInfoTeamLetterBox(int _LenData, byte[] _pszData)
	{
		return	true;
	}
	
	
	///* 편지함 선물받기 응답 */
	public virtual bool ResponsePopLetterTeamLetterBox(int _LenData, byte[] _pszData)
	{
		return	true;
	}
	
	
	///* 랭크전 매칭 요청 응답 */
	public virtual bool ResponseRkMatching(byte byState, int tTime)
	{
		return	true;
	}
	
	
	///* 랭크전 매칭 취소 요청 응답 */
	public virtual bool ResponseCancelRkMatching()
	{
		return	true;
	}
	
	
	///* 랭크전 대전 응답 */
	public virtual bool ResponseRkMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		return	true;
	}
	
	
	///* 대전 시간 알림 */
	public virtual bool NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		return	true;
	}
	
	
	///* 사용자계정&인벤 정보 응답 */
	public virtual bool	ResponseInvenTicketInfo(int nCliTime, int nServerTime, int nSvrLastUpdateTime, int nLenInvenTicketInfo, byte[] pchInvenTicketInfo)	
	{
		return	true;
	}
	
	
	///* 튜토리얼 보상 응답 */
	public virtual bool	ResponseTutorialReward(int nIdx, int nTotalFund, int nTotalDPoint, uint lLenItems, byte[] pcItemsBuffer)
	{
		return	true;
	}
	
	
	///* 빌링체크 응답 */
	public virtual bool ResponseBillingCheck(int nStoreItemID,int nAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum)
	{
		// The app store item id arrives here as an int. The _2 billing variants take it as a
		// length and a byte buffer, so an override must match the variant actually called.
		return	true;
	}
	
	
	///* 빌링 정산 응답 */
	public virtual bool ResponseBillingCharge(int nStoreItemID, int nAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, 
		int nLenAcptEncrypt,byte[] pszAcptEncrypt, int nChargeGoldenBall,int nTotalGoldenBall, int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
		int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
	{
		return	true;
	}
	
	
	///* 빌링 정산 응답 */
	public virtual bool ResponseBillingChargeError(int enumResult,int nStoreItemID, int nAppStoreItemID)
	{
		return	true;
	}
	
	
	///* 튜토리얼 업적 예약 응답 */
	public virtual bool	ResponseReserveTutorialQuest(int nIdx)	
	{
		return	true;
	}
	
	
	///* 튜토리얼 업적 보상 정보 푸쉬 */
	public virtual bool	NotifyTutorialQuestCompletionInfo(uint lLen, byte[] pcBuffers)
	{	
		return	true;
	}
	
	
	///* From LoginServer to Client */
	public virtual bool	ResponseRegisterGuest(int enumResult,int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
	{
		return	true;
	}
	
	
	///* 공지사항 정보 갱신 요청에 대한 응답 */
	public virtual bool	ResponseNotice(int nNoticeIndex, int nLenBuff, byte[] pszBuff)
	{
		return	true;
	}	
	
	///* 프리미어리그 리그 정보 갱신 알림 */
	public virtual bool NotifyNewRegularLeagueInfo(int nGamesType, int nGamesLevel, int nLenPrevSeasionInfo, byte[] pszPrevSeasionInfo)
	{		
		return	true;	
	}
	
	///* 출석체크 알림 응답 */
	public virtual bool NotifyEventAttendanceInfo(int lAttendanceCount)
	{
		return	true;	
	}
	
	///* 골드볼 보유량 체크 알림 응답 */
	public virtual bool NotifyGoldenBallBonus(int nTotalGoldenBall, int nBonusGoldenBall, int nFund,int nDpoint)
	{
		return	true;	
	}
	
	///* From LoginServer to Client */
	public virtual bool ResponseGoogleLogin(int enumResult,int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
	{
		return	true;
	}
	
	/// <summary>
	/// 스페셜 우편함에 도착한 선물 갯수에 대한 응답
	/// _PacketTeamLetterBoxCnt 를 받아온다.
	/// </summary>
	public virtual bool ResponseLetterBoxCount(int _Count)
	{
		return true;
	}
	
	
	///* 랭킹  보상 정보 푸쉬 */
	public virtual bool	NotifyRankInfo(uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///* 행사별 업적 완료 보상 정보 푸쉬 */
	public virtual bool	NotifyEventCompletionInfo(uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	///* 키플레이어 포메이션 정보 설정 응답 메시지 */
	public virtual bool ResponseFixKeyPlayer(byte byLineUp, int nLenKeyPlayerFormations, byte[] pchKeyPlayerFormations)	//인게임 적용 되도록 수정
	{
		return	true;
	}
	
	///* 공용 알림 정보 응답 */
	public virtual bool ResponseFrontBoard(int nType, int _LenData, byte[] _pszData)
	{
		return	true;
	}
	
	///* PLU UP 응답 V2 */
	public virtual bool	ResponsePowerUp2(int nResult, int lLeftFund, int lLeftDPoint, long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel, 
		int nLenEnchantInfo, byte[] pcEnchantInfo, byte byPlayerCardGrade, byte byMaxCostLevel, int nBonusEnchant)
	{
		// Adds a leading nResult and a trailing nBonusEnchant to the ResponsePowerUp parameters.
		// The two methods are overridden separately.
		return	true;
	}
	
	///* 리그 BEST11 정보 응답 */
	public virtual bool	ResponseBest11(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo)
	{
		return	true;
	}
	
	///* 리그 개인순위 정보 응답 */
	public virtual bool	ResponsePlayersRank(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo)
	{
		return	true;
	}
	
	///* 리그 개인순위 정보 응답2 */
	public virtual bool	ResponsePlayersRank2(int nGamesType, int nGamesLevel, int nLenStatInfo, byte[] pszStatInfo)
	{
		return	true;
	}
	
	///** 선수정보 수집요청에 대한 pac형 수집정보 응답2	*/
	public virtual bool ResponsePlayersInfo2(byte byRevisionType, int lRevisionA, int lRevisionB, short uiCnt, int lSize, byte[] pcBuffers)
	{
		// Same parameters as ResponsePlayersInfo but a distinct virtual, so a subclass handling
		// both must override both.
		return	true;
	}
	
	
	
	///** 동일리그 대전별 결과 받음2	*/
	public virtual bool ResponseLeagueMatchResult2(int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord, uint lLen, byte[] pcBuffers)
	{
		// Same parameters as ResponseLeagueMatchResult; it is overridden separately.
		return	true;
	}
	
	
	///** TEAM 랭킹을 통하여 다른팀 정보를 요구시 2	*/
	public virtual bool ResponseOtherTeamInfo2(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers)
	{
		// Same parameters as ResponseOtherTeamInfo; it is overridden separately.
		return	true;
	}
	
	
	///** 빌링 정산 응답2	*/
	public virtual bool ResponseBillingCharge2(int nStoreItemID, int nAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum, 
		int nLenAcptNo, byte[] pszAcptNo,int nLenAcptEncrypt, byte[] pszAcptEncrypt, int nChargeGoldenBall, int nTotalGoldenBall,
		int nBonusFund,int nTotalFund, int nBonusDPoint, int nTotalDPoint, int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
	{
		// Same parameter list as ResponseBillingCharge, yet a separate virtual. Overriding one
		// leaves this at the default, which ignores the charge result.
		return	true;
	}
	
	
	///** 빌링 정산 응답2	*/
	public virtual bool ResponseBillingChargeError2(int enumResult, int nStoreItemID, int nAppStoreItemID)
	{
		return	true;
	}
	
	
	///** 아이템 구매 응답2	*/
	public virtual bool ResponseBuyItem2(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo,
		int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
		int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo,
		int nTotalGoldenBall)
	{
		// Identical signature to ResponseBuyItem and to both gacha handlers. Four separate
		// virtuals share the same parameters.
		return	true;
	}
	
	
	///* SimpleToTo 진행 응답 */
	public virtual bool	ResponseSimpleToTo(int nGamesId, int nScheduleId, int nGamesType, byte byPredictedResult)
	{
		return	true;
	}
	
	///* From LoginServer to Client */
	public virtual bool	ResponseAfricaLogin(int enumResult,int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
	{
		return	true;
	}
	
	///** 가챠 돌리기 응답	*/
	public virtual bool ResponseBuyGachaItem(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo,
		int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
		int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo,
		int nTotalGoldenBall)
	{
		return	true;
	}
	
	///* 재화 정보 조회 */
	public virtual bool	ResponseProperty(int nGoldenBall, int nRealGoldenBall, int nFund, int nRealFund, int nDPoint, int nSocialPoint, int nRealDPoint)
	{
		return true;
	}
	
	///** 가챠 돌리기 응답2	*/
	public virtual bool ResponseBuyGachaItem2(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo,
		int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
		int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo,
		int nTotalGoldenBall)
	{
		return	true;
	}
	
	///* 선물하기 응답 */
	public virtual bool	ResponseSendPresendToFriend(int nFriendTeamId)
	{
		return	true;
	}
	
	///* 초대하기 응답 */
	public virtual bool	ResponseInviteToFriend(int nFriendLoginId)
	{
		// Overload taking only an id. The ResponseInviteToFriend overload with login id bytes and
		// a total invite count is a different method.
		return	true;
	}
	
	///* 편지함 선물받기 응답2 V2 */
	public virtual bool ResponsePopLetterTeamLetterBox2(int _LenData, byte[] _pszData)
	{
		return	true;
	}
	
	///* 안드로이드 쿠폰 전용 */
	public virtual bool ResponseCoupon(int nLenCouponNumber, byte[] pszCouponNumber,int nResult)
	{
		return	true;
	}
	
	///* 골드볼 보너스 */
	public virtual bool	ResponseGoldenBallBonus(int nTotalGoldenBall, int nBonusGoldenBall, int nFund,int nDpoint)
	{
		return	true;
	}
	
	///* 초대 정보 조회 */
	public virtual bool	ResponseInviteToFriend(int nLenLoginId, byte[] pchLoginId, int nTotalInviteCount)
	{
		// Overload of ResponseInviteToFriend that also carries nTotalInviteCount. It is overridden
		// apart from the single-id version.
		return	true;
	}
	
	
	
	///* 초대 친구 전체 정보 조회 */
	public virtual bool ResponseListFriend2(int nLenFriendInfo, byte[] pszFriendInfo)
	{
		return	true;
	}
	
	///* 빌링체크_2 응답 */
	public virtual bool ResponseBillingCheck_2(int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum)
	{
		// Unlike ResponseBillingCheck, the app store item id comes as a length plus bytes rather
		// than an int.
		return	true;
	}
	
	///* 빌링 정산_2 응답 */
	public virtual bool ResponseBillingCharge_2(int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum,
		int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt,byte[] pszAcptEncrypt, int nChargeGoldenBall,int nTotalGoldenBall, int nBonusFund, 
		int nTotalFund, int nBonusDPoint, int nTotalDPoint,int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
	{
		return	true;
	}
	
	///* 빌링 정산_2 응답2 */
	public virtual bool ResponseBillingChargeError_2(int enumResult,int nStoreItemID, int nLenAppStoreItemID,  byte[] pszAppStoreItemID)
	{
		return	true;
	}
	
	///* 빌링 정산_2 응답3 */
	public virtual bool ResponseBillingCharge2_2(int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum,
		int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt,byte[] pszAcptEncrypt, int nChargeGoldenBall,int nTotalGoldenBall, 
		int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint, int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
	{
		return	true;
	}
	
	///* 빌링 정산_2 응답4 */
	public virtual bool ResponseBillingChargeError2_2(int enumResult, int nStoreItemID, int nLenAppStoreItemID,  byte[] pszAppStoreItemID)
	{
		return	true;
	}
	
	///* 플랫폼 친구삭제 응답 */
	public virtual bool	ResponseDelPlatformFriend(int nLenLoginId, byte[] pchLoginId)	
	{
		return	true;
	}
	
	///** 팀기본정보(상태정보,전술정보) 수집에 대한 응답2	*/
	public virtual bool ResponseTeamBaseInfo2(int lRevision, int lSize, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 대진표 요청에 대한 pac형 대진표 응답2	*/
	public virtual bool ResponseLeagueSchedule2(uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 순위표요청에 대한 pac형 순위표  응답 */
	public virtual bool ResponseLeagueTable2(uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 다른 팀의 일정표 정보 응답2 */
	public virtual bool ResponseOtherLeagueSchedule2(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 대전전 정보 응답 (경기정보+MyTeam정보)	2*/
	public virtual bool ResponseMatchInfo2(int nGamesId, int nScheduleId, int nGamesType, int lSizeMatchInfo, byte[] pcMatchInfoBuffers, 
		short iUniform1, short iUniform2,byte byPredictedResult, int nTeamType1, int nTeamType2)
	{
		// Adds the two team types to the ResponseMatchInfo parameters. Both methods are overridden
		// separately.
		return	true;
	}
	
	
	///** 다른 팀의 순위표 정보 응답2 */
	public virtual bool ResponseOtherLeagueTable2(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers)
	{
		return	true;
	}
	
	
	///** 컵 대회 라운드 정보 응답2 */
	public virtual bool ResponseCupRoundInfo2(int nGamesId, int nGamesType, int nRound, int nLenCupMatchInfo, byte[] pcCupMatchInfo)
	{
		return	true;
	}
	
	///** 프로모션 정보 응답 */
	public virtual bool NotifyPromotionInfo(int nLenBuff, byte[] pszBuff)
	{
		return	true;
	}
	
	///** 강제종료 */
	public virtual bool NotifyAppQuit(int nLenBuff, byte[] pszBuff)
	{
		// The default only returns true, so the app keeps running unless a subclass overrides
		// this.
		return	true;
	}
	
	///** 월드투어 경기 스킵 응답 */
	public virtual bool	ResponseSkipWtMatch(int nGamesId, int nScheduleId)
	{
		return	true;
	}
	
	///** 동일리그 경기 스킵 응답 */
	public virtual bool	ResponseSkipMatch(int nGamesId, int nScheduleId)
	{
		return	true;
	}
	
	///* 팀네임 변경 응답 */
	public virtual bool	ResponseUpdateTeamName(int lResult, uint lLen, byte[] pcBuffers)			//last에 추가
	{
		// The buffer length is unsigned here, while lResult is a signed int.
		return	true;
	}
	
	///** 선수육성미션 정보 응답 */
	public virtual bool	ResponseListMissionPreceed(uint lLen, byte[] pcBuffers)					//last에 추가
	{
		return	true;
	}
	
	///** 리그 TOP기록 정보 응답 */
	public virtual bool	ResponseCupSeasonTopRecord(uint lLen, byte[] pcBuffers)					//last에 추가
	{
		return	true;
	}
	
	///** 메뉴 표시관련 정보 응답 */
	public virtual bool	NotifyMenuDisplayInfo(int nLenBuff, byte[] pszBuff)						//last에 추가
	{
		return	true;
	}
	
	///** 선수 평점 정보 응답 */
	public virtual bool	ResponsePlayerEvaluation(long i64PlayerID, int nTotalGoldenBall, int nTotalFund, int nTotalDPoint, int nLenBuff, byte[] pszBuff)						//last에 추가
	{
		return	true;
	}
	
	///** 선수 평가 확인 응답 */
	public virtual bool	ResponsePlayerEvaluationCheck(long i64PlayerID, int nLenBuff, byte[] pszBuff, int nTotalGoldenBall, int nTotalFund, int nTotalDPoint)					//last에 추가
	{
		return	true;
	}
	
	///** 일일 랭킹전 정량평가(순위표) 응답 */
	public virtual bool	ResponseDailyRankInfo(int nLenRankLeagueInfo, byte[] pcRankLeagueInfo)					//last에 추가
	{
		return	true;
	}
	
	///** 일일 랭킹전 정량평가(대전) 응답 */
	public virtual bool	ResponseDailyRkMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)					//last에 추가
	{
		return	true;
	}
	
	///* 랭킹전 순위표정보 응답3 */
	public virtual bool	ResponseLeagueDailyRankingInfo(uint lLen, byte[] pcBuffers)					//last에 추가
	{
		return	true;
	}
	
	///* 랭킹전 TOP기록 응답3 */
	public virtual bool	ResponseRankingSeasonTopRecord(uint lLen, byte[] pcBuffers)					//last에 추가
	{
		return	true;
	}
	
	///* 일일 랭킹전 순위표정보 결과 입니다.  */
	public virtual bool	NotifyDailyRankingResult(int lLenResultInfo, byte[] pcResultInfo)					//last에 추가
	{
		return	true;
	}
	
	///* 리그 BEST11 정보 응답 2 */
	public virtual bool	ResponseBest11_2(int nGamesType, int nParam, int nLenStatInfo, byte[] pszStatInfo)					//last에 추가
	{
		return	true;
	}
	
	///* 선수성장 이벤트 정보 응답 */
	public virtual bool	ResponseEventInfo(uint lLen, byte[] pcBuffers)					//last에 추가
	{
		return	true;
	}
	
	
	///* 이적시장 등록선수 소유팀 완전체 점수 정보 푸쉬 */
	public virtual bool	NotifyPlayersAbCondition(uint lLen, byte[] pcBuffers)					//last에 추가
	{
		return	true;
	}
	
	///* 선수 카드 교환 */
	public virtual bool ResponseTrade(int lSize, byte[] pcBuffers)
	{
		return	true;
	}
	
	///* 월드클래스 정보 응답 */
	public virtual bool	ResponseWcTeamInfo(int lResult, int nNation, int nLenAiTeamList, byte[] pszAiTeamList, int nLenWcInfo, byte[] pszWcInfo)					//last에 추가
	{
		return	true;
	}
	
	
	///* 월드클래스 대전 응답 */
	public virtual bool	ResponseWcMatch(int nTeamId1, int nTeamId2, int nChallengeIndex, int nChallengeContinent, int nChallengeNation, int nChallengeLevel,
		int nGamesId, int nScheduleId, int nGamesType, int nTime)					//last에 추가
	{
		return	true;
	}
	
	///* 월드클래스 대륙 정보 응답 */
	public virtual bool	ResponseWcContinentInfo(int lResult, int nContinent, int nLenNationList, byte[] pszNationList, int nLenWcInfo, byte[] pszWcInfo)					//last에 추가
	{
		return	true;
	}
	
	///* 월드클래스 대륙별 단계 정보 응답 */
	public virtual bool	ResponseWcLevelInfo(int lResult, int nLenContinentList, byte[] pszContinentList, int nLenWcInfo, byte[] pszWcInfo)					//last에 추가
	{
		return	true;
	}
	
	///* 월드투어 프리시즌 시즌1/2 구분 응답 */
	public virtual bool ResponseWtPreceedInfo(int lResult, int nGamesType, int nMaxTeamCount, int nCurIndex, int nNextIndex)		//last에 추가
	{
		return	true;
	}
	
	///* 팀명변경 구매 응답 */
	public virtual bool	ResponseBuyChangeTeamName(int lResult)					//last에 추가
	{
		return	true;
	}
	
	///* 팀명변경 사용 응답 */
	public virtual bool ResponseUseChangeTeamName(int lResult, uint lLen, byte[] pcBuffers)					//last에 추가
	{
		return	true;
	}
	
	///* 라인 이벤트 정보 응답 */
	public virtual bool	ResponseLineEventInfo(int nResult, int nLenValueList, byte[] pszValueList, int nLenLineEventClear,
		byte[] pszLineEventClear, int nLenLineEventReward, byte[] pszLineEventReward)					//last에 추가
	{
		return	true;
	}
	
}
