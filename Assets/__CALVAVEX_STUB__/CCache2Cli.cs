/*
 * Decodes messages from the cache server on the client. SetStubInfo hands a received byte buffer
 * to one shared CIn reader. StubDispatch then reads a leading ushort message ID, looks it up in a
 * handler table that the constructor builds once, and runs the handler it finds. Each handler pops
 * a fixed sequence of typed fields from that same reader and passes them, in the same order, to
 * the BaseNet method of the same name supplied at construction. The table copies the static ID
 * values when it is built, so the ID fields and the table must agree at that moment. Callers get
 * back 1 for a handled message or a negative code that names the stage that rejected it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace __CALVAVEX_STUB__
{
	/// <summary>
	/// One instance owns exactly one reader and one handler table. Each SetStubInfo call followed
	/// by a StubDispatch call works on whatever buffer was set last, so messages for one instance
	/// are decoded one after another.
	/// </summary>
	public class CCache2Cli
	{
		/// <summary>
		/// Message IDs start at 200 and run without gaps to 299. Each value becomes a key in the
		/// handler table, so two fields holding the same number would make Dictionary.Add throw in
		/// the constructor. The fields are static and not const, so changing one at run time
		/// affects only instances built afterwards, because InitFunction copies the value into the
		/// table when it runs.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_NotifyError__ = 200;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseGameLogin__ = 201;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseReserveTeamName__ = 202;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePreCreateTeam__ = 203;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCreateTeam__ = 204;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayersInfo__ = 205;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo__ = 206;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueSchedule__ = 207;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueTable__ = 208;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseContract__ = 209;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseReleasePlayer__ = 210;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseUpgradeStat__ = 211;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseUpgradePos__ = 212;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTeamTactic__ = 213;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePersonalTactic__ = 214;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseChangePosition__ = 215;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult__ = 216;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseMatchInfo__ = 217;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyLeagueResult__ = 218;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyGamesType__ = 219;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyNewRegularLeagueInfo__ = 220;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyMatchStatus__ = 221;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseMatchReward__ = 222;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherTeamInfo__ = 223;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCurrentMatchInfo__ = 224;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTeamTacticAndPositionAndTeamColor__ = 225;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTotalRecordInfo__ = 226;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherLeagueSchedule__ = 227;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherLeagueTable__ = 228;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherTotalRecordInfo__ = 229;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTeamHistory__ = 230;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherTeamHistory__ = 231;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRkMatching__ = 232;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCancelRkMatching__ = 233;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseMatchingResult__ = 234;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueRankingInfo__ = 235;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseInven__ = 236;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBuyItem__ = 237;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseUseItem__ = 238;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyMissionCompletionInfo__ = 239;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyQuestCompletionInfo__ = 240;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseReserveQuest__ = 241;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRewardQuest__ = 242;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRewardMission__ = 243;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCupInfo__ = 244;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseParticipationInCup__ = 245;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCupMatchInfo__ = 246;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCupRoundInfo__ = 247;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePowerUp__ = 248;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSimpleCreateTeam__ = 249;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseAddFriend__ = 250;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseAddPlatformFriend__ = 251;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseAllowFriend__ = 252;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseDelFriend__ = 253;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseListFriend__ = 254;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseListRFriend__ = 255;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSendFriendPoint__ = 256;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseFriendMatch__ = 257;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSearchFriend__ = 258;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTacticAutoChangeOption__ = 259;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWtInfo__ = 260;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWorldTourMatch__ = 261;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRkMatch__ = 262;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyMatchStart__ = 263;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseInvenTicketInfo__ = 264;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTutorialReward__ = 265;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCheck__ = 266;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCharge__ = 267;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseReserveTutorialQuest__ = 268;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyTutorialQuestCompletionInfo__ = 269;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseNotice__ = 270;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingChargeError__ = 271;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyEventAttendanceInfo__ = 272;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyGoldenBallBonus__ = 273;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyRankInfo__ = 274;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyEventCompletionInfo__ = 275;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseFixKeyPlayer__ = 276;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePowerUp2__ = 277;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBest11__ = 278;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayersRank__ = 279;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayersRank2__ = 280;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayersInfo2__ = 281;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult2__ = 282;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherTeamInfo2__ = 283;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCharge2__ = 284;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingChargeError2__ = 285;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBuyItem2__ = 286;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSimpleToTo__ = 287;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseProperty__ = 288;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBuyGachaItem__ = 289;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBuyGachaItem2__ = 290;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSendPresendToFriend__ = 291;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseInviteToFriend__ = 292;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseListFriend2__ = 293;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCheck_2__ = 294;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCharge_2__ = 295;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingChargeError_2__ = 296;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCharge2_2__ = 297;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingChargeError2_2__ = 298;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseDelPlatformFriend__ = 299;
		/// <summary>
		/// The numbering jumps from 299 to 351. An incoming ID from 300 to 350 is still below
		/// __END__, so it passes the range test, but it has no table entry and StubDispatch returns
		/// -4 for it.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo2__ = 351;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueSchedule2__ = 352;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueTable2__ = 353;
		/// <summary>
		/// 354 is skipped, so a message carrying that ID is rejected with -4 rather than -3.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_ResponseMatchInfo2__ = 355;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherLeagueSchedule2__ = 356;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherLeagueTable2__ = 357;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCupRoundInfo2__ = 358;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyPromotionInfo__ = 359;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyAppQuit__ = 360;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSkipWtMatch__ = 361;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseListMissionPreceed__ = 362;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseUpdateTeamName__ = 363;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCupSeasonTopRecord__ = 364;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyMenuDisplayInfo__ = 365;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayerEvaluation__ = 366;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayerEvaluationCheck__ = 367;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseDailyRankInfo__ = 368;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseDailyRkMatch__ = 369;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueDailyRankingInfo__ = 370;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRankingSeasonTopRecord__ = 371;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyDailyRankingResult__ = 372;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBest11_2__ = 373;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseEventInfo__ = 374;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSkipMatch__ = 375;
		/// <summary>
		/// IDs 376 through 381 have no field and no handler, so each of them also dispatches to -4.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_NotifyPlayersAbCondition__ = 382;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTrade__ = 383;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWcTeamInfo__ = 384;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWcMatch__ = 385;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWcContinentInfo__ = 386;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWcLevelInfo__ = 387;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWtPreceedInfo__ = 388;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBuyChangeTeamName__ = 389;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseUseChangeTeamName__ = 390;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLineEventInfo__ = 391;
		/// <summary>
		/// This is an upper bound, not a message. StubDispatch rejects any ID of 392 or more with
		/// -3 before it looks in the table. A new message whose ID is 392 or higher needs this
		/// value raised, or its handler is never reached even after it is registered.
		/// </summary>
		public static ushort __END__ = 392;

		/// <summary>
		/// Receives every decoded message. Each handler ends by calling the BaseNet method with the
		/// same name and returns that method's bool unchanged, so BaseNet decides whether a
		/// well-formed message counts as handled.
		/// </summary>
		private BaseNet _kIf;
		/// <summary>
		/// Holds the ID read by the most recent StubDispatch. Pop writes it through an out
		/// argument, so it changes even when the range or table check that follows rejects the
		/// message.
		/// </summary>
		private ushort _ushProtocol;
		/// <summary>
		/// Maps a message ID to its handler. The keys are uint and the IDs are ushort, and both Add
		/// and ContainsKey widen the ushort the same way, so the lookups match the registrations.
		/// </summary>
		private Dictionary<uint, Func<CIn, bool>> _dicFunction = new Dictionary<uint, Func<CIn, bool>>();
		/// <summary>
		/// A single reader shared by every dispatch. SetStubInfo gives it new bytes, and
		/// StubDispatch passes this same object to the chosen handler, so the handler reads on from
		/// the point right after the ID.
		/// </summary>
		private CIn _kIn = new CIn();

		/// <summary>
		/// Lets the caller see which ID the latest dispatch read. This separates a -4 caused by ID
		/// 300 from a -4 caused by ID 354, since the return code alone is the same for both.
		/// </summary>
		public ushort Protocol
		{
			get
			{
				return _ushProtocol;
			}
		}

		//Cache서버 타입 지정해서 생성.
		public CCache2Cli(BaseNet kNet)
		{
			// Stored before InitFunction runs. Building the table only takes method groups, and
			// the handlers use this reference only later, when a message is dispatched.
			_kIf = kNet;

			// The table is built exactly once per instance. A second call to InitFunction on the
			// same object would throw, because Dictionary.Add rejects a key that is already
			// present.
			InitFunction(); //함수 맵핑 초기화
		}

		//===================================================
		///<summary>
		/// @Desc  StubDispatch
		///</summary>
		///<returns>int type</returns>
		//===================================================
		public int StubDispatch()
		{
			// The ID is the first field of every message and is read as a ushort. If the reader
			// cannot supply it, -2 is returned before any range or table check.
			if (!_kIn.Pop(out _ushProtocol).IsValid()) return -2; //프로토콜 ID 파싱 에러.

			// Only an upper bound is checked. ID 392 gives -3, while an ID below 200, such as 5,
			// passes this test and is then rejected by the table check with -4.
			if (_ushProtocol >= CCache2Cli.__END__) return -3; //프로토콜 ID 범위 확인.
			// An ID inside the range but missing from the table, such as 300 or 354, returns -4.
			// The handler is not run, so the rest of the buffer is never read.
			if (!(_dicFunction.ContainsKey(_ushProtocol)))
				return -4; //프로토콜 핸들러 존재 확인.

			// The handler gets the same reader, positioned after the ID. Both a failed decode
			// inside the handler and a false returned by BaseNet come back as false, so both map
			// to -1. For example, a ResponseCreateTeam buffer too short for its three ints makes
			// the chain invalid, the handler returns false, and the result is -1.
			return (_dicFunction[_ushProtocol](_kIn)) ? 1 : -1; //프로토콜 핸들러 실행.
		}

		//Recv버퍼 지정.
		public void SetStubInfo(Byte[] abRcvBuff)
		{
			// This is the only place the reader is given bytes. Call it before StubDispatch for
			// each received message, because dispatch reads from whatever buffer was set most
			// recently.
			_kIn.SetBuffer(abRcvBuff);
		}

		/// <summary>
		/// Every handler below follows one pattern. It declares locals, pops them in wire order
		/// through one chained call, tests IsValid once at the end, and then forwards all values to
		/// BaseNet. Because validity is checked only after the whole chain, BaseNet receives either
		/// every field or is not called at all.
		/// </summary>
		public bool NotifyError(CIn kIn)
		{
			int nError;
			// A single int is the whole payload. If it cannot be read, the handler returns false
			// and StubDispatch reports -1.
			if (!kIn.Pop(out nError).IsValid()) return false;
			return _kIf.NotifyError(nError);
		}

		public bool ResponseGameLogin(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			byte bGuide;
			byte bGuide2;
			int nEmblemIndex;
			Byte[] abyServer_ip = null;
			// Two single bytes sit between the ints, so their declared type sets how the buffer is
			// split. Popping them as int would shift every later field. The last Pop fills
			// nEmblemIndex and the server address bytes together through the overload that takes a
			// number and an array.
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out bGuide).Pop(out bGuide2).Pop(out nEmblemIndex, out abyServer_ip).IsValid()) return false;
			return _kIf.ResponseGameLogin(nResult, nTeamIndex, bGuide, bGuide2, nEmblemIndex, abyServer_ip);
		}

		public bool ResponseReserveTeamName(CIn kIn)
		{
			int nResult;
			int nCurrentCoin;
			Byte[] abyBadName = null;
			int nSuggCount;
			Byte[] abySugg = null;
			// Two number-and-array pairs follow the result. The coin value is paired with the
			// rejected-name bytes, and the suggestion count is paired with the suggestion bytes.
			// BaseNet receives each number and array as separate arguments and must interpret the
			// arrays itself.
			if (!kIn.Pop(out nResult).Pop(out nCurrentCoin, out abyBadName).Pop(out nSuggCount, out abySugg).IsValid()) return false;
			return _kIf.ResponseReserveTeamName(nResult, nCurrentCoin, abyBadName, nSuggCount, abySugg);
		}

		public bool ResponsePreCreateTeam(CIn kIn)
		{
			int nResult;
			int nSettable;
			Byte[] abyTeamName = null;
			// The settable value and the team name bytes are read as one pair, so they are filled
			// together or the chain fails as a whole.
			if (!kIn.Pop(out nResult).Pop(out nSettable, out abyTeamName).IsValid()) return false;
			return _kIf.ResponsePreCreateTeam(nResult, nSettable, abyTeamName);
		}

		public bool ResponseCreateTeam(CIn kIn)
		{
			int nResult;
			int nTeamIdx;
			int nCurrentCoin;
			// Three plain ints and no arrays. The order result, team index, current coin must
			// match the sender's, because nothing in the data tells the ints apart.
			if (!kIn.Pop(out nResult).Pop(out nTeamIdx).Pop(out nCurrentCoin).IsValid()) return false;
			return _kIf.ResponseCreateTeam(nResult, nTeamIdx, nCurrentCoin);
		}

		public bool ResponsePlayersInfo(CIn kIn)
		{
			byte bEsperRank;
			int nNationality;
			int nReferee;
			short sCoach;
			int did;
			Byte[] adata = null;
			// Mixed widths: a byte, two ints, a short, then the did and adata pair. These types
			// fix how the buffer is split. Declaring sCoach as int instead of short would misread
			// did and the array that follows.
			if (!kIn.Pop(out bEsperRank).Pop(out nNationality).Pop(out nReferee).Pop(out sCoach).Pop(out did, out adata).IsValid()) return false;
			return _kIf.ResponsePlayersInfo(bEsperRank, nNationality, nReferee, sCoach, did, adata);
		}

		public bool ResponseTeamBaseInfo(CIn kIn)
		{
			int nResult;
			int nTeamLen;
			Byte[] abData = null;
			// The result comes first, followed by the team length paired with the team bytes.
			// ResponseTeamBaseInfo2 decodes this same sequence.
			if (!kIn.Pop(out nResult).Pop(out nTeamLen, out abData).IsValid()) return false;
			return _kIf.ResponseTeamBaseInfo(nResult, nTeamLen, abData);
		}

		public bool ResponseLeagueSchedule(CIn kIn)
		{
			uint dwDataLen;
			Byte[] abData = null;
			// Here the number half of the pair is a uint, not an int. The Pop overload is chosen
			// by that declared type, so it must match what the sender wrote.
			if (!kIn.Pop(out dwDataLen, out abData).IsValid()) return false;
			return _kIf.ResponseLeagueSchedule(dwDataLen, abData);
		}

		public bool ResponseLeagueTable(CIn kIn)
		{
			uint dwDataLen;
			Byte[] abData = null;
			// Same layout as ResponseLeagueSchedule. Only the BaseNet target differs, and the 2
			// variants of both repeat it again.
			if (!kIn.Pop(out dwDataLen, out abData).IsValid()) return false;
			return _kIf.ResponseLeagueTable(dwDataLen, abData);
		}

		public bool ResponseContract(CIn kIn)
		{
			int nResult;
			uint dwPlayerLen;
			Byte[] abPlayerInfo = null;
			// An int result, followed by a uint paired with the player info bytes.
			if (!kIn.Pop(out nResult).Pop(out dwPlayerLen, out abPlayerInfo).IsValid()) return false;
			return _kIf.ResponseContract(nResult, dwPlayerLen, abPlayerInfo);
		}

		public bool ResponseReleasePlayer(CIn kIn)
		{
			int nResult;
			long nReward;
			// The reward is a long, unlike the int results in most other messages, so its declared
			// type sets a different field width in the buffer.
			if (!kIn.Pop(out nResult).Pop(out nReward).IsValid()) return false;
			return _kIf.ResponseReleasePlayer(nResult, nReward);
		}

		public bool ResponseUpgradeStat(CIn kIn)
		{
			long nCostAmount;
			byte bStatScale;
			byte bStatId;
			int nStatValue;
			// A long cost is followed by two bytes and an int. Reordering bStatScale and bStatId
			// would swap their values without any failure, because both are bytes and both pops
			// would still succeed.
			if (!kIn.Pop(out nCostAmount).Pop(out bStatScale).Pop(out bStatId).Pop(out nStatValue).IsValid()) return false;
			return _kIf.ResponseUpgradeStat(nCostAmount, bStatScale, bStatId, nStatValue);
		}

		public bool ResponseUpgradePos(CIn kIn)
		{
			long nCostAmount;
			byte bPosition;
			float fValue;
			int nRank;
			// fValue is the only float popped in this file. It lies between a byte and an int, so
			// its type decides where nRank begins.
			if (!kIn.Pop(out nCostAmount).Pop(out bPosition).Pop(out fValue).Pop(out nRank).IsValid()) return false;
			return _kIf.ResponseUpgradePos(nCostAmount, bPosition, fValue, nRank);
		}

		public bool ResponseTeamTactic(CIn kIn)
		{
			// Nothing is read from the reader: the ID alone makes up this message, and any bytes
			// after it stay unread. The handler's result is whatever BaseNet returns.
			return _kIf.ResponseTeamTactic();
		}

		public bool ResponsePersonalTactic(CIn kIn)
		{
			// Like ResponseTeamTactic, the ID is the whole message and the reader is not touched.
			return _kIf.ResponsePersonalTactic();
		}

		public bool ResponseChangePosition(CIn kIn)
		{
			// Another message with no payload. BaseNet is called with no arguments, and its bool
			// becomes the dispatch result.
			return _kIf.ResponseChangePosition();
		}

		public bool ResponseLeagueMatchResult(CIn kIn)
		{
			int nTeamIndex;
			int nOtherTeamIndex;
			int nScore;
			int nOtherScore;
			uint dwDataSize;
			Byte[] abData = null;
			// Four ints (the two team indexes and the two scores), then the data size paired with
			// the data bytes. ResponseLeagueMatchResult2 uses this exact order.
			if (!kIn.Pop(out nTeamIndex).Pop(out nOtherTeamIndex).Pop(out nScore).Pop(out nOtherScore).Pop(out dwDataSize, out abData).IsValid()) return false;
			return _kIf.ResponseLeagueMatchResult(nTeamIndex, nOtherTeamIndex, nScore, nOtherScore, dwDataSize, abData);
		}

		public bool ResponseMatchInfo(CIn kIn)
		{
			int nPlayerId0;
			int nPlayerId1;
			int nWinPlayerId;
			int nLen;
			Byte[] abData = null;
			short sScore0;
			short sScore1;
			byte bEndType;
			// The number-and-array pair sits in the middle rather than at the end. Two shorts and
			// a byte are read after the array, so the sender must place the scores and end type
			// after the variable-length part.
			if (!kIn.Pop(out nPlayerId0).Pop(out nPlayerId1).Pop(out nWinPlayerId).Pop(out nLen, out abData).Pop(out sScore0).Pop(out sScore1).Pop(out bEndType).IsValid()) return false;
			return _kIf.ResponseMatchInfo(nPlayerId0, nPlayerId1, nWinPlayerId, nLen, abData, sScore0, sScore1, bEndType);
		}

		public bool NotifyLeagueResult(CIn kIn)
		{
			int nCompletionCount;
			Byte[] abData = null;
			// The whole payload is one pair: the completion count together with its bytes.
			if (!kIn.Pop(out nCompletionCount, out abData).IsValid()) return false;
			return _kIf.NotifyLeagueResult(nCompletionCount, abData);
		}

		public bool NotifyGamesType(CIn kIn)
		{
			int nCupType;
			Byte[] abData = null;
			// The cup type and its data bytes come as one pair. The array is passed on undecoded.
			if (!kIn.Pop(out nCupType, out abData).IsValid()) return false;
			return _kIf.NotifyGamesType(nCupType, abData);
		}

		public bool NotifyNewRegularLeagueInfo(CIn kIn)
		{
			int nCompleteCount;
			int nCode;
			int nRewardsLen;
			Byte[] abRewards = null;
			// Two ints, then the rewards length paired with the reward bytes.
			if (!kIn.Pop(out nCompleteCount).Pop(out nCode).Pop(out nRewardsLen, out abRewards).IsValid()) return false;
			return _kIf.NotifyNewRegularLeagueInfo(nCompleteCount, nCode, nRewardsLen, abRewards);
		}

		public bool NotifyMatchStatus(CIn kIn)
		{
			int nMatchId;
			int nTeamIndex;
			byte bStatus;
			// Two ints followed by a single status byte at the end.
			if (!kIn.Pop(out nMatchId).Pop(out nTeamIndex).Pop(out bStatus).IsValid()) return false;
			return _kIf.NotifyMatchStatus(nMatchId, nTeamIndex, bStatus);
		}

		public bool ResponseMatchReward(CIn kIn)
		{
			int nGameType;
			int nMatchId;
			int nPlayerId;
			byte bWdl;
			int nXpAmount;
			int nXpBonus;
			int nCoinAmount;
			int nCoinBonus;
			uint dwClientSize;
			Byte[] abClientData = null;
			uint dwListSize;
			Byte[] abListData = null;
			int nCurrentCoin;
			int nCurrentXp;
			// Fourteen values in one chain. There are eight scalars (including the single bWdl
			// byte), two uint-and-array pairs for the client data and the list, and then two more
			// ints for current coin and XP. BaseNet gets them in that same order.
			if (!kIn.Pop(out nGameType).Pop(out nMatchId).Pop(out nPlayerId).Pop(out bWdl).Pop(out nXpAmount).Pop(out nXpBonus).Pop(out nCoinAmount).Pop(out nCoinBonus).Pop(out dwClientSize, out abClientData).Pop(out dwListSize, out abListData).Pop(out nCurrentCoin).Pop(out nCurrentXp).IsValid()) return false;
			return _kIf.ResponseMatchReward(nGameType, nMatchId, nPlayerId, bWdl, nXpAmount, nXpBonus, nCoinAmount, nCoinBonus, dwClientSize, abClientData, dwListSize, abListData,
				nCurrentCoin, nCurrentXp);
		}

		public bool ResponseOtherTeamInfo(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			uint dwDataSize;
			Byte[] abData = null;
			// Result and team index, then a uint size paired with the data bytes.
			// ResponseOtherTeamInfo2 reads the same sequence.
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out dwDataSize, out abData).IsValid()) return false;
			return _kIf.ResponseOtherTeamInfo(nResult, nTeamIndex, dwDataSize, abData);
		}

		public bool ResponseCurrentMatchInfo(CIn kIn)
		{
			int nChannelId;
			Byte[] abyGraphicData = null;
			// The channel id and the graphic bytes are read together as the only pair.
			if (!kIn.Pop(out nChannelId, out abyGraphicData).IsValid()) return false;
			return _kIf.ResponseCurrentMatchInfo(nChannelId, abyGraphicData);
		}

		public bool ResponseTeamTacticAndPositionAndTeamColor(CIn kIn)
		{
			byte bAttackIndex;
			// The payload is one byte, bAttackIndex, and nothing else is read.
			if (!kIn.Pop(out bAttackIndex).IsValid()) return false;
			return _kIf.ResponseTeamTacticAndPositionAndTeamColor(bAttackIndex);
		}

		public bool ResponseTotalRecordInfo(CIn kIn)
		{
			uint dwDataSize;
			Byte[] abyData = null;
			// A uint paired with bytes, passed straight to BaseNet.
			if (!kIn.Pop(out dwDataSize, out abyData).IsValid()) return false;
			return _kIf.ResponseTotalRecordInfo(dwDataSize, abyData);
		}

		public bool ResponseOtherLeagueSchedule(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			short sLeagueKind;
			int nSeason;
			uint dwDataSize;
			Byte[] abData = null;
			// The league kind is a short between two ints, so its width decides where nSeason
			// starts. ResponseOtherLeagueTable and both of their 2 variants share this layout.
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out sLeagueKind).Pop(out nSeason).Pop(out dwDataSize, out abData).IsValid()) return false;
			return _kIf.ResponseOtherLeagueSchedule(nResult, nTeamIndex, sLeagueKind, nSeason, dwDataSize, abData);
		}

		public bool ResponseOtherLeagueTable(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			short sLeagueKind;
			int nSeason;
			uint dwDataSize;
			Byte[] abData = null;
			// Same field order and types as ResponseOtherLeagueSchedule. Only the BaseNet method
			// differs.
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out sLeagueKind).Pop(out nSeason).Pop(out dwDataSize, out abData).IsValid()) return false;
			return _kIf.ResponseOtherLeagueTable(nResult, nTeamIndex, sLeagueKind, nSeason, dwDataSize, abData);
		}

		public bool ResponseOtherTotalRecordInfo(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			uint dwDataSize;
			Byte[] abyData = null;
			// Result and team index, then the uint size paired with the record bytes.
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out dwDataSize, out abyData).IsValid()) return false;
			return _kIf.ResponseOtherTotalRecordInfo(nResult, nTeamIndex, dwDataSize, abyData);
		}

		public bool ResponseTeamHistory(CIn kIn)
		{
			uint dwListSize;
			Byte[] abData = null;
			// The list size is paired with the history bytes, and that pair is the whole payload.
			if (!kIn.Pop(out dwListSize, out abData).IsValid()) return false;
			return _kIf.ResponseTeamHistory(dwListSize, abData);
		}

		public bool ResponseOtherTeamHistory(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			uint dwListSize;
			Byte[] abData = null;
			// Same as ResponseTeamHistory, with a result and a team index in front.
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out dwListSize, out abData).IsValid()) return false;
			return _kIf.ResponseOtherTeamHistory(nResult, nTeamIndex, dwListSize, abData);
		}

		public bool ResponseRkMatching(CIn kIn)
		{
			byte bResult;
			int nCurrentCoin;
			// The result here is a byte, not an int, followed by the current coin as an int.
			if (!kIn.Pop(out bResult).Pop(out nCurrentCoin).IsValid()) return false;
			return _kIf.ResponseRkMatching(bResult, nCurrentCoin);
		}

		public bool ResponseCancelRkMatching(CIn kIn)
		{
			// No fields are read. The ID alone tells BaseNet that matching was cancelled.
			return _kIf.ResponseCancelRkMatching();
		}

		public bool ResponseMatchingResult(CIn kIn)
		{
			byte bStat;
			int nMatchId;
			int nMatchKey;
			Byte[] abyGraphic = null;
			int nColor_type;
			short sLineup_RkBonus;
			int nOppTeam;
			int nOppTeamOverall;
			short sOppLineup_RkBonus;
			int nMatchType;
			int nPointMy;
			int nPointYour;
			int nOverall;
			int nLineupBonus;
			int nNconstrainedPower;
			// Fifteen values in one chain that continues on the next line; IsValid still covers
			// the whole sequence once. The match key is read together with the graphic bytes as
			// the third item, and eleven scalars follow it, two of them shorts.
			if (!kIn.Pop(out bStat).Pop(out nMatchId).Pop(out nMatchKey, out abyGraphic).Pop(out nColor_type).Pop(out sLineup_RkBonus).Pop(out nOppTeam).Pop(out nOppTeamOverall).Pop(out sOppLineup_RkBonus)
				.Pop(out nMatchType).Pop(out nPointMy).Pop(out nPointYour).Pop(out nOverall).Pop(out nLineupBonus).Pop(out nNconstrainedPower).IsValid()) return false;

			// The argument order mirrors the pop order exactly. Inserting a field means changing
			// the pop chain and this call in step with each other.
			return _kIf.ResponseMatchingResult(bStat, nMatchId, nMatchKey, abyGraphic, nColor_type, sLineup_RkBonus, nOppTeam, nOppTeamOverall, sOppLineup_RkBonus, nMatchType, nPointMy,
				nPointYour, nOverall, nLineupBonus, nNconstrainedPower);
		}

		public bool ResponseLeagueRankingInfo(CIn kIn)
		{
			uint dwListSize;
			Byte[] abData = null;
			// The list size paired with the ranking bytes is the whole payload.
			if (!kIn.Pop(out dwListSize, out abData).IsValid()) return false;
			return _kIf.ResponseLeagueRankingInfo(dwListSize, abData);
		}

		public bool ResponseInven(CIn kIn)
		{
			int nResult;
			Byte[] abyInav = null;
			// The result and the inventory bytes come as a single pair.
			if (!kIn.Pop(out nResult, out abyInav).IsValid()) return false;
			return _kIf.ResponseInven(nResult, abyInav);
		}

		public bool ResponseBuyItem(CIn kIn)
		{
			int nResult;
			int nEtype;
			Byte[] abData = null;
			int nRate;
			int nValue;
			int nCurrentCoin;
			int nCurrentFCash;
			int nItemId;
			int nTokenLen;
			Byte[] abyToken = null;
			int nToken;
			// Two pairs appear here: nEtype with abData near the start, and nTokenLen with
			// abyToken near the end, followed by a trailing nToken. ResponseBuyItem2,
			// ResponseBuyGachaItem and ResponseBuyGachaItem2 decode this identical sequence.
			if (!kIn.Pop(out nResult).Pop(out nEtype, out abData).Pop(out nRate).Pop(out nValue).Pop(out nCurrentCoin).Pop(out nCurrentFCash).Pop(out nItemId).Pop(out nTokenLen, out abyToken).Pop(out nToken)
				.IsValid()) return false;
			return _kIf.ResponseBuyItem(nResult, nEtype, abData, nRate, nValue, nCurrentCoin, nCurrentFCash, nItemId, nTokenLen, abyToken, nToken);
		}

		public bool ResponseUseItem(CIn kIn)
		{
			short nResult;
			int nCurrentCoin;
			Byte[] abyInav = null;
			// The result is a short here, not an int, so it takes a different width than the
			// result in ResponseBuyItem. The current coin is then paired with the inventory bytes.
			if (!kIn.Pop(out nResult).Pop(out nCurrentCoin, out abyInav).IsValid()) return false;
			return _kIf.ResponseUseItem(nResult, nCurrentCoin, abyInav);
		}

		public bool NotifyMissionCompletionInfo(CIn kIn)
		{
			uint dwListSize;
			Byte[] abyData = null;
			// A uint list size paired with the mission data. NotifyQuestCompletionInfo has the
			// same shape.
			if (!kIn.Pop(out dwListSize, out abyData).IsValid()) return false;
			return _kIf.NotifyMissionCompletionInfo(dwListSize, abyData);
		}

		public bool NotifyQuestCompletionInfo(CIn kIn)
		{
			uint dwListSize;
			Byte[] abyData = null;
			// Same shape as NotifyMissionCompletionInfo, forwarded to a different BaseNet method.
			if (!kIn.Pop(out dwListSize, out abyData).IsValid()) return false;
			return _kIf.NotifyQuestCompletionInfo(dwListSize, abyData);
		}

		public bool ResponseReserveQuest(CIn kIn)
		{
			int nResata;
			// One int, passed on as the only argument.
			if (!kIn.Pop(out nResata).IsValid()) return false;
			return _kIf.ResponseReserveQuest(nResata);
		}

		public bool ResponseRewardQuest(CIn kIn)
		{
			int nReservedCount;
			int nNewQuestId01;
			int nNewQuestId02;
			// Three ints in the same order as ResponseRewardMission, which reuses these variable
			// names as well.
			if (!kIn.Pop(out nReservedCount).Pop(out nNewQuestId01).Pop(out nNewQuestId02).IsValid()) return false;
			return _kIf.ResponseRewardQuest(nReservedCount, nNewQuestId01, nNewQuestId02);
		}

		public bool ResponseRewardMission(CIn kIn)
		{
			int nReservedCount;
			int nNewQuestId01;
			int nNewQuestId02;
			// Decodes exactly like ResponseRewardQuest, but routes to the mission method.
			if (!kIn.Pop(out nReservedCount).Pop(out nNewQuestId01).Pop(out nNewQuestId02).IsValid()) return false;
			return _kIf.ResponseRewardMission(nReservedCount, nNewQuestId01, nNewQuestId02);
		}

		public bool ResponseCupInfo(CIn kIn)
		{
			byte bType;
			int nEntryFee;
			Byte[] abyLeagueItemList = null;
			// A type byte first, then the entry fee paired with the item list bytes.
			if (!kIn.Pop(out bType).Pop(out nEntryFee, out abyLeagueItemList).IsValid()) return false;
			return _kIf.ResponseCupInfo(bType, nEntryFee, abyLeagueItemList);
		}

		public bool ResponseParticipationInCup(CIn kIn)
		{
			int nResult;
			int nCurrentCoin;
			int nEntryFee;
			int nLeagueItemId;
			// Four ints and no arrays, read in the order result, current coin, entry fee, item id.
			if (!kIn.Pop(out nResult).Pop(out nCurrentCoin).Pop(out nEntryFee).Pop(out nLeagueItemId).IsValid()) return false;
			return _kIf.ResponseParticipationInCup(nResult, nCurrentCoin, nEntryFee, nLeagueItemId);
		}

		public bool ResponseCupMatchInfo(CIn kIn)
		{
			byte bTotalCheckCount;
			int nCupRank;
			Byte[] abyCupMatchInfo = null;
			// A single byte count, then the cup rank paired with the match info bytes.
			if (!kIn.Pop(out bTotalCheckCount).Pop(out nCupRank, out abyCupMatchInfo).IsValid()) return false;
			return _kIf.ResponseCupMatchInfo(bTotalCheckCount, nCupRank, abyCupMatchInfo);
		}

		public bool ResponseCupRoundInfo(CIn kIn)
		{
			int nCurrentRound;
			int nTeamIndex;
			int nResult;
			int nDataLen;
			Byte[] abyCupRoundInfo = null;
			// Three ints, then the data length paired with the round info bytes.
			if (!kIn.Pop(out nCurrentRound).Pop(out nTeamIndex).Pop(out nResult).Pop(out nDataLen, out abyCupRoundInfo).IsValid()) return false;
			return _kIf.ResponseCupRoundInfo(nCurrentRound, nTeamIndex, nResult, nDataLen, abyCupRoundInfo);
		}

		public bool ResponsePowerUp(CIn kIn)
		{
			int TeamPower;
			int TeamRankPower;
			long Cash;
			long Coin;
			byte nRet;
			int SuggestIndex;
			Byte[] TeamPlayer = null;
			byte upgrade;
			byte complete;
			// Two longs, for cash and coin, sit between the int powers and a byte result. The
			// SuggestIndex pair is followed by two more bytes, upgrade and complete.
			// ResponsePowerUp2 adds TeamExtraPower after TeamRankPower and appends nExtraValue at
			// the end.
			if (!kIn.Pop(out TeamPower).Pop(out TeamRankPower).Pop(out Cash).Pop(out Coin).Pop(out nRet).Pop(out SuggestIndex, out TeamPlayer).Pop(out upgrade).Pop(out complete).IsValid())
				return false;
			return _kIf.ResponsePowerUp(TeamPower, TeamRankPower, Cash, Coin, nRet, SuggestIndex, TeamPlayer, upgrade, complete);
		}

		public bool ResponseSimpleCreateTeam(CIn kIn)
		{
			int nResult;
			// Only a result int. The friend responses that follow mostly share this one-int form.
			if (!kIn.Pop(out nResult).IsValid()) return false;
			return _kIf.ResponseSimpleCreateTeam(nResult);
		}

		public bool ResponseAddFriend(CIn kIn)
		{
			int nResult;
			if (!kIn.Pop(out nResult).IsValid()) return false;
			// One int result, as in ResponseSimpleCreateTeam.
			return _kIf.ResponseAddFriend(nResult);
		}

		public bool ResponseAddPlatformFriend(CIn kIn)
		{
			int nResult;
			Byte[] platformID = null;
			// The result and the platform ID bytes are one pair.
			if (!kIn.Pop(out nResult, out platformID).IsValid()) return false;
			return _kIf.ResponseAddPlatformFriend(nResult, platformID);
		}

		public bool ResponseAllowFriend(CIn kIn)
		{
			int nResult;
			if (!kIn.Pop(out nResult).IsValid()) return false;
			// Result only.
			return _kIf.ResponseAllowFriend(nResult);
		}

		public bool ResponseDelFriend(CIn kIn)
		{
			int nResult;
			if (!kIn.Pop(out nResult).IsValid()) return false;
			// Result only, forwarded to the delete method.
			return _kIf.ResponseDelFriend(nResult);
		}

		public bool ResponseListFriend(CIn kIn)
		{
			int nResult;
			Byte[] abyFriendInfo = null;
			if (!kIn.Pop(out nResult, out abyFriendInfo).IsValid()) return false;
			// The result and the friend info bytes are read as one pair. ResponseListRFriend has
			// the same layout.
			return _kIf.ResponseListFriend(nResult, abyFriendInfo);
		}

		public bool ResponseListRFriend(CIn kIn)
		{
			int nResult;
			Byte[] abyFriendInfo = null;
			if (!kIn.Pop(out nResult, out abyFriendInfo).IsValid()) return false;
			// Same layout as ResponseListFriend.
			return _kIf.ResponseListRFriend(nResult, abyFriendInfo);
		}

		public bool ResponseSendFriendPoint(CIn kIn)
		{
			int nResult;
			if (!kIn.Pop(out nResult).IsValid()) return false;
			// Result only.
			return _kIf.ResponseSendFriendPoint(nResult);
		}

		public bool ResponseFriendMatch(CIn kIn)
		{
			int nGameType;
			int nMatchId;
			int nPlayerId0;
			int nPlayerId1;
			int nWinId;
			int nFP;
			// Six ints with no arrays. nWinId holds one of the player ids only if the sender puts
			// it there; the code does not check that.
			if (!kIn.Pop(out nGameType).Pop(out nMatchId).Pop(out nPlayerId0).Pop(out nPlayerId1).Pop(out nWinId).Pop(out nFP).IsValid()) return false;
			return _kIf.ResponseFriendMatch(nGameType, nMatchId, nPlayerId0, nPlayerId1, nWinId, nFP);
		}

		public bool ResponseSearchFriend(CIn kIn)
		{
			int nTotalListCount;
			Byte[] abyList = null;
			int nListCount;
			Byte[] abyDr001List = null;
			// Two pairs back to back with no scalar between them, each count directly followed by
			// its list bytes.
			if (!kIn.Pop(out nTotalListCount, out abyList).Pop(out nListCount, out abyDr001List).IsValid()) return false;
			return _kIf.ResponseSearchFriend(nTotalListCount, abyList, nListCount, abyDr001List);
		}

		public bool ResponseTacticAutoChangeOption(CIn kIn)
		{
			byte success;
			int nChannelId;
			Byte[] auto_info = null;
			// A byte success flag, then the channel id paired with the auto info bytes.
			if (!kIn.Pop(out success).Pop(out nChannelId, out auto_info).IsValid()) return false;
			return _kIf.ResponseTacticAutoChangeOption(success, nChannelId, auto_info);
		}

		public bool ResponseWtInfo(CIn kIn)
		{
			int nResult;
			int nGroupMatchLen;
			Byte[] tGroupMatchData = null;
			int nEliminateMatchLen;
			Byte[] tEliminateMatchData = null;
			int nMatchListLen;
			Byte[] munLastMatchList = null;
			// Three pairs after the result. Each pair's number is passed to BaseNet next to its
			// array, so BaseNet receives seven arguments.
			if (!kIn.Pop(out nResult).Pop(out nGroupMatchLen, out tGroupMatchData).Pop(out nEliminateMatchLen, out tEliminateMatchData).Pop(out nMatchListLen, out munLastMatchList).IsValid()) return false;
			return _kIf.ResponseWtInfo(nResult, nGroupMatchLen, tGroupMatchData, nEliminateMatchLen, tEliminateMatchData, nMatchListLen, munLastMatchList);
		}

		public bool ResponseWorldTourMatch(CIn kIn)
		{
			int nGameType;
			int nMatchId0;
			int nKey;
			int nRank0;
			int nPoint0;
			int nOppRank;
			int nErrorCode;
			// The same six ints as ResponseRkMatch, plus a trailing error code, so the two
			// messages cannot share a handler.
			if (!kIn.Pop(out nGameType).Pop(out nMatchId0).Pop(out nKey).Pop(out nRank0).Pop(out nPoint0).Pop(out nOppRank).Pop(out nErrorCode).IsValid()) return false;
			return _kIf.ResponseWorldTourMatch(nGameType, nMatchId0, nKey, nRank0, nPoint0, nOppRank, nErrorCode);
		}

		public bool ResponseRkMatch(CIn kIn)
		{
			int nGameType;
			int nMatchId0;
			int nKey;
			int nRank0;
			int nPoint0;
			int nOppRank;
			// Six ints. ResponseDailyRkMatch reads exactly this sequence.
			if (!kIn.Pop(out nGameType).Pop(out nMatchId0).Pop(out nKey).Pop(out nRank0).Pop(out nPoint0).Pop(out nOppRank).IsValid()) return false;
			return _kIf.ResponseRkMatch(nGameType, nMatchId0, nKey, nRank0, nPoint0, nOppRank);
		}

		public bool NotifyMatchStart(CIn kIn)
		{
			int nGameType;
			int nMatchId;
			int nKey;
			int nOppTeamIndex;
			int nBattleType;
			int nOppTeamPower;
			// Six ints describing the match start, with no arrays.
			if (!kIn.Pop(out nGameType).Pop(out nMatchId).Pop(out nKey).Pop(out nOppTeamIndex).Pop(out nBattleType).Pop(out nOppTeamPower).IsValid()) return false;
			return _kIf.NotifyMatchStart(nGameType, nMatchId, nKey, nOppTeamIndex, nBattleType, nOppTeamPower);
		}

		public bool ResponseInvenTicketInfo(CIn kIn)
		{
			int nResult;
			int nMatchId;
			int nKey;
			int nDataLen;
			Byte[] data = null;
			// Three ints, then the data length paired with the ticket data.
			if (!kIn.Pop(out nResult).Pop(out nMatchId).Pop(out nKey).Pop(out nDataLen, out data).IsValid()) return false;
			return _kIf.ResponseInvenTicketInfo(nResult, nMatchId, nKey, nDataLen, data);
		}

		public bool ResponseTutorialReward(CIn kIn)
		{
			int nSubmit;
			int nResult;
			int nCurrentMarks;
			uint dwExtensionLen;
			Byte[] abyExtension = null;
			// Three ints, then a uint extension length paired with its bytes.
			if (!kIn.Pop(out nSubmit).Pop(out nResult).Pop(out nCurrentMarks).Pop(out dwExtensionLen, out abyExtension).IsValid()) return false;
			return _kIf.ResponseTutorialReward(nSubmit, nResult, nCurrentMarks, dwExtensionLen, abyExtension);
		}

		public bool ResponseBillingCheck(CIn kIn)
		{
			int nResult;
			int nOldBalance;
			int nNewBalance;
			Byte[] abyExtension = null;
			// The new balance and the extension bytes form one pair. The old balance stands alone
			// before it.
			if (!kIn.Pop(out nResult).Pop(out nOldBalance).Pop(out nNewBalance, out abyExtension).IsValid()) return false;
			return _kIf.ResponseBillingCheck(nResult, nOldBalance, nNewBalance, abyExtension);
		}

		public bool ResponseBillingCharge(CIn kIn)
		{
			int nResult;
			int nOldBalance;
			int nNewBalance;
			Byte[] abyExtension = null;
			int nProductID;
			Byte[] abyAssetInfo = null;
			int nItemID;
			Byte[] abyItemInfo = null;
			int nItemquantity;
			int nCurrentCoin;
			int nCurrentFCash;
			int nCurrentMp;
			int nWonPoint;
			int nWonCash;
			int nChargeCash;
			int nIsFree;
			Byte[] abyToken = null;
			// Seventeen values in one chain, including four pairs: new balance with extension,
			// product id with asset info, item id with item info, and nIsFree with the token.
			// ResponseBillingCharge2 decodes the identical sequence.
			if (!kIn.Pop(out nResult).Pop(out nOldBalance).Pop(out nNewBalance, out abyExtension).Pop(out nProductID, out abyAssetInfo).Pop(out nItemID, out abyItemInfo).Pop(out nItemquantity).Pop(out nCurrentCoin)
				.Pop(out nCurrentFCash).Pop(out nCurrentMp).Pop(out nWonPoint).Pop(out nWonCash).Pop(out nChargeCash).Pop(out nIsFree, out abyToken).IsValid()) return false;

			// Arguments are passed in pop order, with each array right after the number it was
			// paired with.
			return _kIf.ResponseBillingCharge(nResult, nOldBalance, nNewBalance, abyExtension, nProductID, abyAssetInfo, nItemID, abyItemInfo, nItemquantity,
				nCurrentCoin, nCurrentFCash, nCurrentMp, nWonPoint, nWonCash, nChargeCash, nIsFree, abyToken);
		}

		public bool ResponseReserveTutorialQuest(CIn kIn)
		{
			int nResult;
			// Result only.
			if (!kIn.Pop(out nResult).IsValid()) return false;
			return _kIf.ResponseReserveTutorialQuest(nResult);
		}

		public bool NotifyTutorialQuestCompletionInfo(CIn kIn)
		{
			uint dwListSize;
			Byte[] abyData = null;
			// A uint list size paired with the data, as in the other completion notices.
			if (!kIn.Pop(out dwListSize, out abyData).IsValid()) return false;
			return _kIf.NotifyTutorialQuestCompletionInfo(dwListSize, abyData);
		}

		public bool ResponseNotice(CIn kIn)
		{
			int nResult;
			int nRecivedLen;
			Byte[] abyNoticeInfo = null;
			// The result, then the received length paired with the notice bytes.
			if (!kIn.Pop(out nResult).Pop(out nRecivedLen, out abyNoticeInfo).IsValid()) return false;
			return _kIf.ResponseNotice(nResult, nRecivedLen, abyNoticeInfo);
		}

		public bool ResponseBillingChargeError(CIn kIn)
		{
			int nResult;
			int nProductID;
			int nPrice;
			// Three plain ints. ResponseBillingChargeError2 matches this, while the _2 variants
			// pair the price with a token array.
			if (!kIn.Pop(out nResult).Pop(out nProductID).Pop(out nPrice).IsValid()) return false;
			return _kIf.ResponseBillingChargeError(nResult, nProductID, nPrice);
		}

		public bool NotifyEventAttendanceInfo(CIn kIn)
		{
			int nEventID;
			if (!kIn.Pop(out nEventID).IsValid()) return false;
			// The event id is the whole payload.
			return _kIf.NotifyEventAttendanceInfo(nEventID);
		}

		public bool NotifyGoldenBallBonus(CIn kIn)
		{
			int nGameType;
			int nMatchId;
			int nPlayerId;
			int nRetKind;
			// Four ints and no arrays.
			if (!kIn.Pop(out nGameType).Pop(out nMatchId).Pop(out nPlayerId).Pop(out nRetKind).IsValid()) return false;
			return _kIf.NotifyGoldenBallBonus(nGameType, nMatchId, nPlayerId, nRetKind);
		}

		public bool NotifyRankInfo(CIn kIn)
		{
			uint dwListSize;
			Byte[] abyData = null;
			// A uint size paired with the rank bytes.
			if (!kIn.Pop(out dwListSize, out abyData).IsValid()) return false;
			return _kIf.NotifyRankInfo(dwListSize, abyData);
		}

		public bool NotifyEventCompletionInfo(CIn kIn)
		{
			uint dwListSize;
			Byte[] abyData = null;
			// Same shape as NotifyRankInfo.
			if (!kIn.Pop(out dwListSize, out abyData).IsValid()) return false;
			return _kIf.NotifyEventCompletionInfo(dwListSize, abyData);
		}

		public bool ResponseFixKeyPlayer(CIn kIn)
		{
			byte bRet;
			int nCurrentCoin;
			Byte[] abyData = null;
			// A byte result first, then the current coin paired with the data bytes.
			if (!kIn.Pop(out bRet).Pop(out nCurrentCoin, out abyData).IsValid()) return false;
			return _kIf.ResponseFixKeyPlayer(bRet, nCurrentCoin, abyData);
		}

		public bool ResponsePowerUp2(CIn kIn)
		{
			int TeamPower;
			int TeamRankPower;
			int TeamExtraPower;
			long Cash;
			long Coin;
			byte nRet;
			int SuggestIndex;
			Byte[] TeamPlayer = null;
			byte upgrade;
			byte complete;
			int nExtraValue;
			// Eleven values: ResponsePowerUp's layout with TeamExtraPower inserted third and
			// nExtraValue appended after the two trailing bytes. Forgetting either insertion would
			// misread every field after it.
			if (!kIn.Pop(out TeamPower).Pop(out TeamRankPower).Pop(out TeamExtraPower).Pop(out Cash).Pop(out Coin).Pop(out nRet).Pop(out SuggestIndex, out TeamPlayer).Pop(out upgrade).Pop(out complete).Pop(out nExtraValue).IsValid())
				return false;
			return _kIf.ResponsePowerUp2(TeamPower, TeamRankPower, TeamExtraPower, Cash, Coin, nRet, SuggestIndex, TeamPlayer, upgrade, complete, nExtraValue);
		}

		public bool ResponseBest11(CIn kIn)
		{
			int nResult;
			int nBest11Len;
			int nStyleLen;
			Byte[] abyData = null;
			// nBest11Len is read on its own. nStyleLen is the number half of the pair with the
			// data bytes. Both reach BaseNet, which must split abyData using them.
			if (!kIn.Pop(out nResult).Pop(out nBest11Len).Pop(out nStyleLen, out abyData).IsValid()) return false;
			return _kIf.ResponseBest11(nResult, nBest11Len, nStyleLen, abyData);
		}

		public bool ResponsePlayersRank(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			int nDataLen;
			Byte[] pData = null;
			// Result and team index, then the data length paired with the rank data.
			// ResponsePlayersRank2 is identical apart from its target.
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out nDataLen, out pData).IsValid()) return false;
			return _kIf.ResponsePlayersRank(nResult, nTeamIndex, nDataLen, pData);
		}

		public bool ResponsePlayersRank2(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			int nDataLen;
			Byte[] pData = null;
			// Same layout as ResponsePlayersRank.
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out nDataLen, out pData).IsValid()) return false;
			return _kIf.ResponsePlayersRank2(nResult, nTeamIndex, nDataLen, pData);
		}

		public bool ResponsePlayersInfo2(CIn kIn)
		{
			byte bEsperRank;
			int nNationality;
			int nReferee;
			short sCoach;
			int did;
			Byte[] adata = null;
			// Same field order and types as ResponsePlayersInfo.
			if (!kIn.Pop(out bEsperRank).Pop(out nNationality).Pop(out nReferee).Pop(out sCoach).Pop(out did, out adata).IsValid()) return false;
			return _kIf.ResponsePlayersInfo2(bEsperRank, nNationality, nReferee, sCoach, did, adata);
		}

		public bool ResponseLeagueMatchResult2(CIn kIn)
		{
			int nTeamIndex;
			int nOtherTeamIndex;
			int nScore;
			int nOtherScore;
			uint dwDataSize;
			Byte[] abData = null;
			// Identical decode to ResponseLeagueMatchResult.
			if (!kIn.Pop(out nTeamIndex).Pop(out nOtherTeamIndex).Pop(out nScore).Pop(out nOtherScore).Pop(out dwDataSize, out abData).IsValid()) return false;
			return _kIf.ResponseLeagueMatchResult2(nTeamIndex, nOtherTeamIndex, nScore, nOtherScore, dwDataSize, abData);
		}

		public bool ResponseOtherTeamInfo2(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			uint dwDataSize;
			Byte[] abData = null;
			// Identical decode to ResponseOtherTeamInfo.
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out dwDataSize, out abData).IsValid()) return false;
			return _kIf.ResponseOtherTeamInfo2(nResult, nTeamIndex, dwDataSize, abData);
		}

		public bool ResponseBillingCharge2(CIn kIn)
		{
			int nResult;
			int nOldBalance;
			int nNewBalance;
			Byte[] abyExtension = null;
			int nProductID;
			Byte[] abyAssetInfo = null;
			int nItemID;
			Byte[] abyItemInfo = null;
			int nItemquantity;
			int nCurrentCoin;
			int nCurrentFCash;
			int nCurrentMp;
			int nWonPoint;
			int nWonCash;
			int nChargeCash;
			int nIsFree;
			Byte[] abyToken = null;
			// The same seventeen-value chain as ResponseBillingCharge.
			if (!kIn.Pop(out nResult).Pop(out nOldBalance).Pop(out nNewBalance, out abyExtension).Pop(out nProductID, out abyAssetInfo).Pop(out nItemID, out abyItemInfo).Pop(out nItemquantity).Pop(out nCurrentCoin)
				.Pop(out nCurrentFCash).Pop(out nCurrentMp).Pop(out nWonPoint).Pop(out nWonCash).Pop(out nChargeCash).Pop(out nIsFree, out abyToken).IsValid()) return false;

			return _kIf.ResponseBillingCharge2(nResult, nOldBalance, nNewBalance, abyExtension, nProductID, abyAssetInfo, nItemID, abyItemInfo, nItemquantity,
				nCurrentCoin, nCurrentFCash, nCurrentMp, nWonPoint, nWonCash, nChargeCash, nIsFree, abyToken);
		}

		public bool ResponseBillingChargeError2(CIn kIn)
		{
			int nResult;
			int nProductID;
			int nPrice;
			// Three ints, as in ResponseBillingChargeError.
			if (!kIn.Pop(out nResult).Pop(out nProductID).Pop(out nPrice).IsValid()) return false;
			return _kIf.ResponseBillingChargeError2(nResult, nProductID, nPrice);
		}

		public bool ResponseBuyItem2(CIn kIn)
		{
			int nResult;
			int nEtype;
			Byte[] abData = null;
			int nRate;
			int nValue;
			int nCurrentCoin;
			int nCurrentFCash;
			int nItemId;
			int nTokenLen;
			Byte[] abyToken = null;
			int nToken;
			// Same sequence as ResponseBuyItem, including the trailing nToken after the token
			// pair.
			if (!kIn.Pop(out nResult).Pop(out nEtype, out abData).Pop(out nRate).Pop(out nValue).Pop(out nCurrentCoin).Pop(out nCurrentFCash).Pop(out nItemId).Pop(out nTokenLen, out abyToken).Pop(out nToken)
				.IsValid()) return false;
			return _kIf.ResponseBuyItem2(nResult, nEtype, abData, nRate, nValue, nCurrentCoin, nCurrentFCash, nItemId, nTokenLen, abyToken, nToken);
		}

		public bool ResponseSimpleToTo(CIn kIn)
		{
			int nResult;
			int nId;
			int nType;
			byte bStatus;
			// Three ints and a trailing status byte.
			if (!kIn.Pop(out nResult).Pop(out nId).Pop(out nType).Pop(out bStatus).IsValid()) return false;
			return _kIf.ResponseSimpleToTo(nResult, nId, nType, bStatus);
		}

		public bool ResponseProperty(CIn kIn)
		{
			int nCoin;
			int nFCash;
			int nLevel;
			int nXp;
			int nFP;
			int nMP;
			int nInvenEquip;
			// Seven ints with no arrays. Only their position tells them apart, so the order coin,
			// FCash, level, XP, FP, MP, nInvenEquip must match the sender.
			if (!kIn.Pop(out nCoin).Pop(out nFCash).Pop(out nLevel).Pop(out nXp).Pop(out nFP).Pop(out nMP).Pop(out nInvenEquip).IsValid()) return false;
			return _kIf.ResponseProperty(nCoin, nFCash, nLevel, nXp, nFP, nMP, nInvenEquip);
		}

		public bool ResponseBuyGachaItem(CIn kIn)
		{
			int nResult;
			int nEtype;
			Byte[] abData = null;
			int nRate;
			int nValue;
			int nCurrentCoin;
			int nCurrentFCash;
			int nItemId;
			int nTokenLen;
			Byte[] abyToken = null;
			int nToken;
			// Same sequence as ResponseBuyItem.
			if (!kIn.Pop(out nResult).Pop(out nEtype, out abData).Pop(out nRate).Pop(out nValue).Pop(out nCurrentCoin).Pop(out nCurrentFCash).Pop(out nItemId).Pop(out nTokenLen, out abyToken).Pop(out nToken)
				.IsValid()) return false;
			return _kIf.ResponseBuyGachaItem(nResult, nEtype, abData, nRate, nValue, nCurrentCoin, nCurrentFCash, nItemId, nTokenLen, abyToken, nToken);
		}

		public bool ResponseBuyGachaItem2(CIn kIn)
		{
			int nResult;
			int nEtype;
			Byte[] abData = null;
			int nRate;
			int nValue;
			int nCurrentCoin;
			int nCurrentFCash;
			int nItemId;
			int nTokenLen;
			Byte[] abyToken = null;
			int nToken;
			// Same sequence as ResponseBuyItem, routed to the second gacha method.
			if (!kIn.Pop(out nResult).Pop(out nEtype, out abData).Pop(out nRate).Pop(out nValue).Pop(out nCurrentCoin).Pop(out nCurrentFCash).Pop(out nItemId).Pop(out nTokenLen, out abyToken).Pop(out nToken)
				.IsValid()) return false;
			return _kIf.ResponseBuyGachaItem2(nResult, nEtype, abData, nRate, nValue, nCurrentCoin, nCurrentFCash, nItemId, nTokenLen, abyToken, nToken);
		}

		public bool ResponseSendPresendToFriend(CIn kIn)
		{
			int nResult;
			// Result only.
			if (!kIn.Pop(out nResult).IsValid()) return false;
			return _kIf.ResponseSendPresendToFriend(nResult);
		}

		public bool ResponseInviteToFriend(CIn kIn)
		{
			int nResult;
			Byte[] platformIDs = null;
			int nInvitationCounts;
			// Here the pair comes first, the result with the platform IDs, and a plain int count
			// follows it.
			if (!kIn.Pop(out nResult, out platformIDs).Pop(out nInvitationCounts).IsValid()) return false;
			return _kIf.ResponseInviteToFriend(nResult, platformIDs, nInvitationCounts);
		}

		public bool ResponseListFriend2(CIn kIn)
		{
			int nResult;
			Byte[] abyFriendInfoMap = null;
			// The result paired with the friend info bytes is the whole payload.
			if (!kIn.Pop(out nResult, out abyFriendInfoMap).IsValid()) return false;
			return _kIf.ResponseListFriend2(nResult, abyFriendInfoMap);
		}

		public bool ResponseBillingCheck_2(CIn kIn)
		{
			int nResult;
			int nOldBalance;
			Byte[] nOldBalance_Pointcash_Free = null;
			int nNewBalance;
			Byte[] nNewBalance_Pointcash_Free = null;
			// Unlike ResponseBillingCheck, each balance is paired with its own byte array, so the
			// old balance no longer stands alone and no extension array is read.
			if (!kIn.Pop(out nResult).Pop(out nOldBalance, out nOldBalance_Pointcash_Free).Pop(out nNewBalance, out nNewBalance_Pointcash_Free).IsValid()) return false;
			return _kIf.ResponseBillingCheck_2(nResult, nOldBalance, nOldBalance_Pointcash_Free, nNewBalance, nNewBalance_Pointcash_Free);
		}

		public bool ResponseBillingCharge_2(CIn kIn)
		{
			int nResult;
			int nOldBalance;
			Byte[] nOldBalance_Pointcash_Free = null;
			int nNewBalance;
			Byte[] nNewBalance_Pointcash_Free = null;
			int nProductID;
			Byte[] abyAssetInfo = null;
			int nItemID;
			Byte[] abyItemInfo = null;
			int nItemquantity;
			int nCurrentCoin;
			int nCurrentFCash;
			int nCurrentMp;
			int nWonPoint;
			int nWonCash;
			int nChargeCash;
			int nIsFree;
			Byte[] abyToken = null;
			// Like ResponseBillingCharge, except that both balances are paired with arrays and the
			// extension array is gone. That gives five pairs and eighteen values in total.
			if (!kIn.Pop(out nResult).Pop(out nOldBalance, out nOldBalance_Pointcash_Free).Pop(out nNewBalance, out nNewBalance_Pointcash_Free).Pop(out nProductID, out abyAssetInfo).Pop(out nItemID, out abyItemInfo)
				.Pop(out nItemquantity).Pop(out nCurrentCoin).Pop(out nCurrentFCash).Pop(out nCurrentMp).Pop(out nWonPoint).Pop(out nWonCash).Pop(out nChargeCash).Pop(out nIsFree, out abyToken)
				.IsValid()) return false;

			// BaseNet receives the balances and their arrays in alternating order, then the rest
			// as popped.
			return _kIf.ResponseBillingCharge_2(nResult, nOldBalance, nOldBalance_Pointcash_Free, nNewBalance, nNewBalance_Pointcash_Free, nProductID, abyAssetInfo, nItemID, abyItemInfo, nItemquantity,
				nCurrentCoin, nCurrentFCash, nCurrentMp, nWonPoint, nWonCash, nChargeCash, nIsFree, abyToken);
		}

		public bool ResponseBillingChargeError_2(CIn kIn)
		{
			int nResult;
			int nProductID;
			int nPrice;
			Byte[] abyChargeToken = null;
			// The price is paired with a charge token array, which is the one change from
			// ResponseBillingChargeError.
			if (!kIn.Pop(out nResult).Pop(out nProductID).Pop(out nPrice, out abyChargeToken).IsValid()) return false;
			return _kIf.ResponseBillingChargeError_2(nResult, nProductID, nPrice, abyChargeToken);
		}

		public bool ResponseBillingCharge2_2(CIn kIn)
		{
			int nResult;
			int nOldBalance;
			Byte[] nOldBalance_Pointcash_Free = null;
			int nNewBalance;
			Byte[] nNewBalance_Pointcash_Free = null;
			int nProductID;
			Byte[] abyAssetInfo = null;
			int nItemID;
			Byte[] abyItemInfo = null;
			int nItemquantity;
			int nCurrentCoin;
			int nCurrentFCash;
			int nCurrentMp;
			int nWonPoint;
			int nWonCash;
			int nChargeCash;
			int nIsFree;
			Byte[] abyToken = null;
			// The same eighteen-value chain as ResponseBillingCharge_2.
			if (!kIn.Pop(out nResult).Pop(out nOldBalance, out nOldBalance_Pointcash_Free).Pop(out nNewBalance, out nNewBalance_Pointcash_Free).Pop(out nProductID, out abyAssetInfo).Pop(out nItemID, out abyItemInfo)
				.Pop(out nItemquantity).Pop(out nCurrentCoin).Pop(out nCurrentFCash).Pop(out nCurrentMp).Pop(out nWonPoint).Pop(out nWonCash).Pop(out nChargeCash).Pop(out nIsFree, out abyToken)
				.IsValid()) return false;

			return _kIf.ResponseBillingCharge2_2(nResult, nOldBalance, nOldBalance_Pointcash_Free, nNewBalance, nNewBalance_Pointcash_Free, nProductID, abyAssetInfo, nItemID, abyItemInfo, nItemquantity,
				nCurrentCoin, nCurrentFCash, nCurrentMp, nWonPoint, nWonCash, nChargeCash, nIsFree, abyToken);
		}

		public bool ResponseBillingChargeError2_2(CIn kIn)
		{
			int nResult;
			int nProductID;
			int nPrice;
			Byte[] abyChargeToken = null;
			// Same layout as ResponseBillingChargeError_2.
			if (!kIn.Pop(out nResult).Pop(out nProductID).Pop(out nPrice, out abyChargeToken).IsValid()) return false;
			return _kIf.ResponseBillingChargeError2_2(nResult, nProductID, nPrice, abyChargeToken);
		}

		public bool ResponseDelPlatformFriend(CIn kIn)
		{
			int nResult;
			Byte[] platformID = null;
			// Result paired with platform ID bytes, as in ResponseAddPlatformFriend.
			if (!kIn.Pop(out nResult, out platformID).IsValid()) return false;
			return _kIf.ResponseDelPlatformFriend(nResult, platformID);
		}

		public bool ResponseTeamBaseInfo2(CIn kIn)
		{
			int nResult;
			int nTeamLen;
			Byte[] abData = null;
			if (!kIn.Pop(out nResult).Pop(out nTeamLen, out abData).IsValid()) return false;
			// Same decode as ResponseTeamBaseInfo.
			return _kIf.ResponseTeamBaseInfo2(nResult, nTeamLen, abData);
		}

		public bool ResponseLeagueSchedule2(CIn kIn)
		{
			uint dwDataLen;
			Byte[] abData = null;
			if (!kIn.Pop(out dwDataLen, out abData).IsValid()) return false;
			// Same decode as ResponseLeagueSchedule.
			return _kIf.ResponseLeagueSchedule2(dwDataLen, abData);
		}

		public bool ResponseLeagueTable2(CIn kIn)
		{
			uint dwDataLen;
			Byte[] abData = null;
			if (!kIn.Pop(out dwDataLen, out abData).IsValid()) return false;
			// Same decode as ResponseLeagueTable.
			return _kIf.ResponseLeagueTable2(dwDataLen, abData);
		}

		public bool ResponseMatchInfo2(CIn kIn)
		{
			int nPlayerId0;
			int nPlayerId1;
			int nWinPlayerId;
			int nMatchInfoDataLen;
			Byte[] abData = null;
			short sScore0;
			short sScore1;
			byte bEndType;
			int nGameType;
			int nOrder;
			// Extends ResponseMatchInfo by two trailing ints, nGameType and nOrder. Everything
			// before them is read in the same order, with the pair still in the middle.
			if (!kIn.Pop(out nPlayerId0).Pop(out nPlayerId1).Pop(out nWinPlayerId).Pop(out nMatchInfoDataLen, out abData).Pop(out sScore0).Pop(out sScore1).Pop(out bEndType).Pop(out nGameType).Pop(out nOrder)
				.IsValid()) return false;
			return _kIf.ResponseMatchInfo2(nPlayerId0, nPlayerId1, nWinPlayerId, nMatchInfoDataLen, abData, sScore0, sScore1, bEndType, nGameType, nOrder);
		}

		public bool ResponseOtherLeagueSchedule2(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			short sLeagueKind;
			int nSeason;
			uint dwDataSize;
			Byte[] abData = null;
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out sLeagueKind).Pop(out nSeason).Pop(out dwDataSize, out abData).IsValid()) return false;
			// Same layout as ResponseOtherLeagueSchedule, including the short league kind.
			return _kIf.ResponseOtherLeagueSchedule2(nResult, nTeamIndex, sLeagueKind, nSeason, dwDataSize, abData);
		}

		public bool ResponseOtherLeagueTable2(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			short sLeagueKind;
			int nSeason;
			uint dwDataSize;
			Byte[] abData = null;
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out sLeagueKind).Pop(out nSeason).Pop(out dwDataSize, out abData).IsValid()) return false;
			// Same layout as ResponseOtherLeagueTable.
			return _kIf.ResponseOtherLeagueTable2(nResult, nTeamIndex, sLeagueKind, nSeason, dwDataSize, abData);
		}

		public bool ResponseCupRoundInfo2(CIn kIn)
		{
			int nChampionTeamIndex;
			int nChampionTeamOwnerId;
			int nChampionTeamOwnerType;
			int nDataLen;
			Byte[] abyCupRoundInfo2 = null;
			// Three ints about the champion team, then the data length paired with the round info
			// bytes.
			if (!kIn.Pop(out nChampionTeamIndex).Pop(out nChampionTeamOwnerId).Pop(out nChampionTeamOwnerType).Pop(out nDataLen, out abyCupRoundInfo2).IsValid()) return false;
			return _kIf.ResponseCupRoundInfo2(nChampionTeamIndex, nChampionTeamOwnerId, nChampionTeamOwnerType, nDataLen, abyCupRoundInfo2);
		}

		public bool NotifyPromotionInfo(CIn kIn)
		{
			int nMatchIndex;
			Byte[] strUrl = null;
			// The match index and the URL bytes come as one pair. The bytes are forwarded
			// undecoded.
			if (!kIn.Pop(out nMatchIndex, out strUrl).IsValid()) return false;
			return _kIf.NotifyPromotionInfo(nMatchIndex, strUrl);
		}

		public bool NotifyAppQuit(CIn kIn)
		{
			int nMsgId;
			Byte[] strMsg = null;
			// The message id is paired with the message bytes. BaseNet decides what to do with
			// them.
			if (!kIn.Pop(out nMsgId, out strMsg).IsValid()) return false;
			return _kIf.NotifyAppQuit(nMsgId, strMsg);
		}

		public bool ResponseSkipWtMatch(CIn kIn)
		{
			int nResult;
			int nCurrentCoin;
			if (!kIn.Pop(out nResult).Pop(out nCurrentCoin).IsValid()) return false;
			// Two ints. ResponseSkipMatch reads the same pair of values.
			return _kIf.ResponseSkipWtMatch(nResult, nCurrentCoin);
		}

		public bool ResponseListMissionPreceed(CIn kIn)
		{
			uint dwListSize;
			Byte[] abyData = null;
			if (!kIn.Pop(out dwListSize, out abyData).IsValid()) return false;
			// A uint list size paired with the data.
			return _kIf.ResponseListMissionPreceed(dwListSize, abyData);
		}

		public bool ResponseUpdateTeamName(CIn kIn)
		{
			int nResult;
			uint dwListSize;
			Byte[] abData = null;
			if (!kIn.Pop(out nResult).Pop(out dwListSize, out abData).IsValid()) return false;
			// Result, then a uint paired with bytes. ResponseUseChangeTeamName reads this same
			// order.
			return _kIf.ResponseUpdateTeamName(nResult, dwListSize, abData);
		}

		public bool ResponseCupSeasonTopRecord(CIn kIn)
		{
			uint dwListSize;
			Byte[] abData = null;
			if (!kIn.Pop(out dwListSize, out abData).IsValid()) return false;
			// A uint size paired with the record bytes.
			return _kIf.ResponseCupSeasonTopRecord(dwListSize, abData);
		}

		public bool NotifyMenuDisplayInfo(CIn kIn)
		{
			int nRetKind;
			Byte[] abData = null;
			if (!kIn.Pop(out nRetKind, out abData).IsValid()) return false;
			// The kind value and the display data are one pair.
			return _kIf.NotifyMenuDisplayInfo(nRetKind, abData);
		}

		public bool ResponsePlayerEvaluation(CIn kIn)
		{
			long lPlayerUid;
			int nTotalCount;
			int nPlayerRankGrade;
			int nReqRank;
			int nPlayerRankGradeListCount;
			Byte[] abPlayerRankGradeList = null;
			// The player uid is a long. Three ints follow it, and the list count is paired with
			// its bytes at the end.
			if (!kIn.Pop(out lPlayerUid).Pop(out nTotalCount).Pop(out nPlayerRankGrade).Pop(out nReqRank).Pop(out nPlayerRankGradeListCount, out abPlayerRankGradeList).IsValid()) return false;
			return _kIf.ResponsePlayerEvaluation(lPlayerUid, nTotalCount, nPlayerRankGrade, nReqRank, nPlayerRankGradeListCount, abPlayerRankGradeList);
		}

		public bool ResponsePlayerEvaluationCheck(CIn kIn)
		{
			long lPlayerUid;
			int nIsCheck;
			Byte[] abPlayerRankGradeList = null;
			int nPlayerRankGrade;
			int nPlayerRankDate;
			int nPlayerRankGradeCount;
			if (!kIn.Pop(out lPlayerUid).Pop(out nIsCheck, out abPlayerRankGradeList).Pop(out nPlayerRankGrade).Pop(out nPlayerRankDate).Pop(out nPlayerRankGradeCount).IsValid()) return false;
			// The check value is paired with the rank grade list bytes as the second item, and
			// three ints follow the array.
			return _kIf.ResponsePlayerEvaluationCheck(lPlayerUid, nIsCheck, abPlayerRankGradeList, nPlayerRankGrade, nPlayerRankDate, nPlayerRankGradeCount);
		}

		public bool ResponseDailyRankInfo(CIn kIn)
		{
			int nCoin;
			Byte[] data = null;
			if (!kIn.Pop(out nCoin, out data).IsValid()) return false;
			// The coin value and the data bytes form the only pair.
			return _kIf.ResponseDailyRankInfo(nCoin, data);
		}

		public bool ResponseDailyRkMatch(CIn kIn)
		{
			int nGameType;
			int nMatchId0;
			int nKey;
			int nRank0;
			int nPoint0;
			int nOppRank;
			if (!kIn.Pop(out nGameType).Pop(out nMatchId0).Pop(out nKey).Pop(out nRank0).Pop(out nPoint0).Pop(out nOppRank).IsValid()) return false;
			// Same six ints as ResponseRkMatch.
			return _kIf.ResponseDailyRkMatch(nGameType, nMatchId0, nKey, nRank0, nPoint0, nOppRank);
		}

		public bool ResponseLeagueDailyRankingInfo(CIn kIn)
		{
			uint dataSize;
			Byte[] data = null;
			if (!kIn.Pop(out dataSize, out data).IsValid()) return false;
			// A uint size paired with the ranking data.
			return _kIf.ResponseLeagueDailyRankingInfo(dataSize, data);
		}

		public bool ResponseRankingSeasonTopRecord(CIn kIn)
		{
			uint dataSize;
			Byte[] data = null;
			if (!kIn.Pop(out dataSize, out data).IsValid()) return false;
			// Same shape as ResponseLeagueDailyRankingInfo.
			return _kIf.ResponseRankingSeasonTopRecord(dataSize, data);
		}

		public bool NotifyDailyRankingResult(CIn kIn)
		{
			int nCompletionCount;
			Byte[] abData = null;
			if (!kIn.Pop(out nCompletionCount, out abData).IsValid()) return false;
			// Same shape as NotifyLeagueResult.
			return _kIf.NotifyDailyRankingResult(nCompletionCount, abData);
		}

		public bool ResponseBest11_2(CIn kIn)
		{
			int nResult;
			int nBest11Len;
			int nStyleLen;
			Byte[] abyData = null;
			if (!kIn.Pop(out nResult).Pop(out nBest11Len).Pop(out nStyleLen, out abyData).IsValid()) return false;
			// Same decode as ResponseBest11.
			return _kIf.ResponseBest11_2(nResult, nBest11Len, nStyleLen, abyData);
		}

		public bool ResponseEventInfo(CIn kIn)
		{
			uint dwListSize;
			Byte[] abyData = null;
			if (!kIn.Pop(out dwListSize, out abyData).IsValid()) return false;
			// A uint list size paired with the event bytes.
			return _kIf.ResponseEventInfo(dwListSize, abyData);
		}

		public bool ResponseSkipMatch(CIn kIn)
		{
			int nResult;
			int nCurrentCoin;
			if (!kIn.Pop(out nResult).Pop(out nCurrentCoin).IsValid()) return false;
			// Two ints, as in ResponseSkipWtMatch.
			return _kIf.ResponseSkipMatch(nResult, nCurrentCoin);
		}

		public bool NotifyPlayersAbCondition(CIn kIn)
		{
			uint dwListSize;
			Byte[] abyData = null;
			if (!kIn.Pop(out dwListSize, out abyData).IsValid()) return false;
			// A uint list size paired with the condition data.
			return _kIf.NotifyPlayersAbCondition(dwListSize, abyData);
		}

		public bool ResponseTrade(CIn kIn)
		{
			int nResult;
			Byte[] abTrend = null;
			if (!kIn.Pop(out nResult, out abTrend).IsValid()) return false;
			// The result and the trend bytes form one pair.
			return _kIf.ResponseTrade(nResult, abTrend);
		}

		public bool ResponseWcTeamInfo(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			int nRkGrade;
			Byte[] abyDslData = null;
			int nWtDslDataLen;
			Byte[] abyWtDslData = null;
			// Two ints, then two pairs: nRkGrade with the first data bytes, and the second length
			// with the second data bytes.
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out nRkGrade, out abyDslData).Pop(out nWtDslDataLen, out abyWtDslData).IsValid()) return false;
			return _kIf.ResponseWcTeamInfo(nResult, nTeamIndex, nRkGrade, abyDslData, nWtDslDataLen, abyWtDslData);
		}

		public bool ResponseWcMatch(CIn kIn)
		{
			int nGameType;
			int nMatchId;
			int nMatchIndex;
			int nScore;
			int nOpScore;
			int nPlayerTeamPower;
			int nOpPlayerTeamPower;
			int nWinTeamIndex;
			int nPlayerTeamIndex;
			int nOpPlayerTeamIndex;
			// Ten ints and no arrays, read across two lines. Each score and power for the player
			// side comes before the matching opponent value.
			if (!kIn.Pop(out nGameType).Pop(out nMatchId).Pop(out nMatchIndex).Pop(out nScore).Pop(out nOpScore).Pop(out nPlayerTeamPower).Pop(out nOpPlayerTeamPower).Pop(out nWinTeamIndex)
				.Pop(out nPlayerTeamIndex).Pop(out nOpPlayerTeamIndex).IsValid()) return false;

			return _kIf.ResponseWcMatch(nGameType, nMatchId, nMatchIndex, nScore, nOpScore, nPlayerTeamPower, nOpPlayerTeamPower, nWinTeamIndex, nPlayerTeamIndex, nOpPlayerTeamIndex);
		}

		public bool ResponseWcContinentInfo(CIn kIn)
		{
			int nResult;
			int nTeamIndex;
			int nWtLen;
			Byte[] abyDslData = null;
			int nPreceedsLen;
			Byte[] abyDslData2 = null;
			if (!kIn.Pop(out nResult).Pop(out nTeamIndex).Pop(out nWtLen, out abyDslData).Pop(out nPreceedsLen, out abyDslData2).IsValid()) return false;
			// Two ints, then two pairs, each passed to BaseNet as separate arguments.
			return _kIf.ResponseWcContinentInfo(nResult, nTeamIndex, nWtLen, abyDslData, nPreceedsLen, abyDslData2);
		}

		public bool ResponseWcLevelInfo(CIn kIn)
		{
			int nResult;
			int nWtDslDataLen;
			Byte[] abyWtDslData = null;
			int nPreceedsLen;
			Byte[] abyDslData = null;
			if (!kIn.Pop(out nResult).Pop(out nWtDslDataLen, out abyWtDslData).Pop(out nPreceedsLen, out abyDslData).IsValid()) return false;
			// The result, then two pairs with no scalar between them.
			return _kIf.ResponseWcLevelInfo(nResult, nWtDslDataLen, abyWtDslData, nPreceedsLen, abyDslData);
		}

		public bool ResponseWtPreceedInfo(CIn kIn)
		{
			int nResult;
			int nCount;
			int nKey;
			int nGroupId;
			int nContinent;
			if (!kIn.Pop(out nResult).Pop(out nCount).Pop(out nKey).Pop(out nGroupId).Pop(out nContinent).IsValid()) return false;
			// Five ints and no arrays.
			return _kIf.ResponseWtPreceedInfo(nResult, nCount, nKey, nGroupId, nContinent);
		}

		public bool ResponseBuyChangeTeamName(CIn kIn)
		{
			int nResult;
			if (!kIn.Pop(out nResult).IsValid()) return false;
			// Result only.
			return _kIf.ResponseBuyChangeTeamName(nResult);
		}

		public bool ResponseUseChangeTeamName(CIn kIn)
		{
			int nResult;
			uint dwListSize;
			Byte[] abyData = null;
			if (!kIn.Pop(out nResult).Pop(out dwListSize, out abyData).IsValid()) return false;
			// Same decode as ResponseUpdateTeamName.
			return _kIf.ResponseUseChangeTeamName(nResult, dwListSize, abyData);
		}

		public bool ResponseLineEventInfo(CIn kIn)
		{
			int nResult;
			int nCurEventDataLen;
			Byte[] abyCurEventData = null;
			int nNextEventDataLen;
			Byte[] abyNextEventData = null;
			int nRewardDataLen;
			Byte[] abyRewardData = null;
			if (!kIn.Pop(out nResult).Pop(out nCurEventDataLen, out abyCurEventData).Pop(out nNextEventDataLen, out abyNextEventData).Pop(out nRewardDataLen, out abyRewardData).IsValid()) return false;
			// Three pairs after the result, one each for the current event, the next event and the
			// reward data.
			return _kIf.ResponseLineEventInfo(nResult, nCurEventDataLen, abyCurEventData, nNextEventDataLen, abyNextEventData, nRewardDataLen, abyRewardData);
		}

		private void InitFunction()
		{
			// Each line binds one ID field to its handler through a method-group conversion to
			// Func<CIn, bool>, and the ushort widens to the uint key. The entries follow the order
			// of the field declarations, one per declared ID. A handler that is written but not
			// added here can never run: StubDispatch returns -4 for its ID.
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyError__, NotifyError);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseGameLogin__, ResponseGameLogin);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseReserveTeamName__, ResponseReserveTeamName);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePreCreateTeam__, ResponsePreCreateTeam);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCreateTeam__, ResponseCreateTeam);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayersInfo__, ResponsePlayersInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo__, ResponseTeamBaseInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueSchedule__, ResponseLeagueSchedule);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueTable__, ResponseLeagueTable);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseContract__, ResponseContract);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseReleasePlayer__, ResponseReleasePlayer);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseUpgradeStat__, ResponseUpgradeStat);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseUpgradePos__, ResponseUpgradePos);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTeamTactic__, ResponseTeamTactic);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePersonalTactic__, ResponsePersonalTactic);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseChangePosition__, ResponseChangePosition);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult__, ResponseLeagueMatchResult);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseMatchInfo__, ResponseMatchInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyLeagueResult__, NotifyLeagueResult);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyGamesType__, NotifyGamesType);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyNewRegularLeagueInfo__, NotifyNewRegularLeagueInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyMatchStatus__, NotifyMatchStatus);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseMatchReward__, ResponseMatchReward);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherTeamInfo__, ResponseOtherTeamInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCurrentMatchInfo__, ResponseCurrentMatchInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTeamTacticAndPositionAndTeamColor__, ResponseTeamTacticAndPositionAndTeamColor);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTotalRecordInfo__, ResponseTotalRecordInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherLeagueSchedule__, ResponseOtherLeagueSchedule);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherLeagueTable__, ResponseOtherLeagueTable);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherTotalRecordInfo__, ResponseOtherTotalRecordInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTeamHistory__, ResponseTeamHistory);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherTeamHistory__, ResponseOtherTeamHistory);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRkMatching__, ResponseRkMatching);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCancelRkMatching__, ResponseCancelRkMatching);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseMatchingResult__, ResponseMatchingResult);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueRankingInfo__, ResponseLeagueRankingInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseInven__, ResponseInven);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBuyItem__, ResponseBuyItem);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseUseItem__, ResponseUseItem);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyMissionCompletionInfo__, NotifyMissionCompletionInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyQuestCompletionInfo__, NotifyQuestCompletionInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseReserveQuest__, ResponseReserveQuest);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRewardQuest__, ResponseRewardQuest);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRewardMission__, ResponseRewardMission);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCupInfo__, ResponseCupInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseParticipationInCup__, ResponseParticipationInCup);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCupMatchInfo__, ResponseCupMatchInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCupRoundInfo__, ResponseCupRoundInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePowerUp__, ResponsePowerUp);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSimpleCreateTeam__, ResponseSimpleCreateTeam);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseAddFriend__, ResponseAddFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseAddPlatformFriend__, ResponseAddPlatformFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseAllowFriend__, ResponseAllowFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseDelFriend__, ResponseDelFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseListFriend__, ResponseListFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseListRFriend__, ResponseListRFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSendFriendPoint__, ResponseSendFriendPoint);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseFriendMatch__, ResponseFriendMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSearchFriend__, ResponseSearchFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTacticAutoChangeOption__, ResponseTacticAutoChangeOption);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWtInfo__, ResponseWtInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWorldTourMatch__, ResponseWorldTourMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRkMatch__, ResponseRkMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyMatchStart__, NotifyMatchStart);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseInvenTicketInfo__, ResponseInvenTicketInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTutorialReward__, ResponseTutorialReward);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCheck__, ResponseBillingCheck);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCharge__, ResponseBillingCharge);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseReserveTutorialQuest__, ResponseReserveTutorialQuest);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyTutorialQuestCompletionInfo__, NotifyTutorialQuestCompletionInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseNotice__, ResponseNotice);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingChargeError__, ResponseBillingChargeError);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyEventAttendanceInfo__, NotifyEventAttendanceInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyGoldenBallBonus__, NotifyGoldenBallBonus);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyRankInfo__, NotifyRankInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyEventCompletionInfo__, NotifyEventCompletionInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseFixKeyPlayer__, ResponseFixKeyPlayer);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePowerUp2__, ResponsePowerUp2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBest11__, ResponseBest11);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayersRank__, ResponsePlayersRank);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayersRank2__, ResponsePlayersRank2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayersInfo2__, ResponsePlayersInfo2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult2__, ResponseLeagueMatchResult2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherTeamInfo2__, ResponseOtherTeamInfo2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCharge2__, ResponseBillingCharge2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingChargeError2__, ResponseBillingChargeError2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBuyItem2__, ResponseBuyItem2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSimpleToTo__, ResponseSimpleToTo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseProperty__, ResponseProperty);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBuyGachaItem__, ResponseBuyGachaItem);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBuyGachaItem2__, ResponseBuyGachaItem2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSendPresendToFriend__, ResponseSendPresendToFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseInviteToFriend__, ResponseInviteToFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseListFriend2__, ResponseListFriend2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCheck_2__, ResponseBillingCheck_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCharge_2__, ResponseBillingCharge_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingChargeError_2__, ResponseBillingChargeError_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCharge2_2__, ResponseBillingCharge2_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingChargeError2_2__, ResponseBillingChargeError2_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseDelPlatformFriend__, ResponseDelPlatformFriend);
			// The second numbering block starts here at 351. Its values come from the fields, so
			// the gap from 300 to 350 simply has no keys.
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo2__, ResponseTeamBaseInfo2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueSchedule2__, ResponseLeagueSchedule2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueTable2__, ResponseLeagueTable2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseMatchInfo2__, ResponseMatchInfo2);
			// 354 has no field, so the registrations go straight from 353 to 355.
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherLeagueSchedule2__, ResponseOtherLeagueSchedule2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherLeagueTable2__, ResponseOtherLeagueTable2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCupRoundInfo2__, ResponseCupRoundInfo2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyPromotionInfo__, NotifyPromotionInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyAppQuit__, NotifyAppQuit);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSkipWtMatch__, ResponseSkipWtMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseListMissionPreceed__, ResponseListMissionPreceed);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseUpdateTeamName__, ResponseUpdateTeamName);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCupSeasonTopRecord__, ResponseCupSeasonTopRecord);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyMenuDisplayInfo__, NotifyMenuDisplayInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayerEvaluation__, ResponsePlayerEvaluation);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayerEvaluationCheck__, ResponsePlayerEvaluationCheck);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseDailyRankInfo__, ResponseDailyRankInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseDailyRkMatch__, ResponseDailyRkMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueDailyRankingInfo__, ResponseLeagueDailyRankingInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRankingSeasonTopRecord__, ResponseRankingSeasonTopRecord);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyDailyRankingResult__, NotifyDailyRankingResult);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBest11_2__, ResponseBest11_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseEventInfo__, ResponseEventInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSkipMatch__, ResponseSkipMatch);
			// Registrations resume at 382, after the unassigned IDs 376 to 381.
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyPlayersAbCondition__, NotifyPlayersAbCondition);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTrade__, ResponseTrade);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWcTeamInfo__, ResponseWcTeamInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWcMatch__, ResponseWcMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWcContinentInfo__, ResponseWcContinentInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWcLevelInfo__, ResponseWcLevelInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWtPreceedInfo__, ResponseWtPreceedInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBuyChangeTeamName__, ResponseBuyChangeTeamName);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseUseChangeTeamName__, ResponseUseChangeTeamName);
			// Last registration, for ID 391. The next value, 392, is __END__, which has no handler
			// and is refused by the range check before any lookup.
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLineEventInfo__, ResponseLineEventInfo);
		}
	}
}
