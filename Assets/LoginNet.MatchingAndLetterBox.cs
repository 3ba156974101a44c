/*
 * Decodes server responses and notifications about friends, tactic auto-change options, the letter
 * box, coupons, matching, world tour, schedules, tickets, tutorials and in-app billing, and hands
 * the results to the game. Most handlers point the shared reader _cIn at the received bytes with
 * SetBuffer and then read fields in a fixed order. Each read sequence must therefore match the
 * server layout exactly, because one misplaced read shifts every field after it. Decoded values go
 * into Defines structures, some are merged into SharedData lists and team totals, and the result
 * is forwarded to whichever scene or panel singleton is currently non-null. A handler returns
 * false only when a length argument it checks is zero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using UnityEngine;
using vstMsg;
using static vsmMatchFormation;
using vstService;

/// <summary>
/// Login 관련 처리
/// </summary>
public partial class LoginNet : BaseNet
{
    /// <summary>
    /// 친구추가를 서버에 요청하면은 친구 정보를 받습니다
    /// </summary>
    /// <param name="nLenFriendName">length of 초대하려는 닉네임</param>
    /// <param name="pszFriendName">초대하려는 닉네임</param>
    /// <param name="nLenFriendInfo">닉네임 정보의 길이</param>
    /// <param name="pszFriendInfo">닉네임 정보</param>
    /// <returns></returns>
    public override bool ResponseSearchFriend(int nLenFriendName, byte[] pszFriendName, int nLenFriendInfo, byte[] pszFriendInfo)
    {
        // Points the shared reader at the friend info, so every read below consumes it in order.
        // The result byte comes first, and the friend fields are present only when that result is
        // success.
        _cIn.SetBuffer(pszFriendInfo);
        byte byResult = _cIn.ReadByte(); //  1 : success, 2 : invalid name, 10 not found

        // Stays null for any result other than success, so the friends line receives null when the
        // search found nothing.
        Defines.STFriend stResultFriend = null;
        if (byResult == (byte)vstMsg.E_ACKRESULT.eACK_SUCCESS) // success
        {
            stResultFriend = new Defines.STFriend();
            // Field order follows the payload: two ints, two length-prefixed strings, a short,
            // four ints, a short and a byte.
            stResultFriend._iFriendTeamID = _cIn.ReadInt(); // 팀 아이디
            stResultFriend._iFriendUserNumber = _cIn.ReadInt(); // 유저 번호
            // The inner ReadInt is evaluated before ReadString runs, so each string is read as an
            // int length followed by that many bytes.
            stResultFriend._strFriendLoginID = _cIn.ReadString(_cIn.ReadInt()); // nLenFriendID, 닉네임
            stResultFriend._strFriendTeamName = _cIn.ReadString(_cIn.ReadInt()); // nLenFriendTeamName, 팀 이름
            stResultFriend._sFriendEmblemID = _cIn.ReadShort(); // 팀의 엠블럼 아이디
            stResultFriend._iLastConnectTime = _cIn.ReadInt(); // 마지막 접속 시간
            stResultFriend._iGameType = _cIn.ReadInt(); // 팀의 대회 타입
            stResultFriend._iGamesLevel = _cIn.ReadInt(); // 팀의 대회 레벨
            stResultFriend._sNation = _cIn.ReadShort(); // 팀의 국가 코드
            stResultFriend._byIsFriend = _cIn.ReadByte(); // 1 = 내친구 <1 = 팀이름으로 검색한 결과 < 닉네임으로 검색한 결과
            
            // A login ID such as 'abc@123' splits into platform type 'abc' and platform ID '123'.
            // An ID with no '@' or with more than one gives a different element count, so both
            // platform fields keep their defaults.
            string[] strArray = stResultFriend._strFriendLoginID.Split('@');
            if (strArray != null && strArray.Length == 2)
            {
                stResultFriend._strPlatformType = strArray[0];
                stResultFriend._strPlatformID = strArray[1];
            }
        }
        // Forwarded only while the friends line panel exists; otherwise the decoded result is
        // dropped.
        if (null != HomeFriendsLine._this)
            HomeFriendsLine._this.ResponseSearchFriend(stResultFriend);

        // Closes the progress indicator after every search response, including failures and the
        // case where no panel received it.
        AMisc.Progress(false, true, -1);
        return true;
    }

    /// <summary>
    /// Decodes a count-prefixed list of platform friend records and passes the whole list to the
    /// friends panel in one call.
    /// </summary>
    public override bool ResponseAddPlatformFriend(int nLenResultPlatformFriendInfo, byte[] pszResultPlatformFriendInfo)
    {
        _cIn.SetBuffer(pszResultPlatformFriendInfo);
        List<Defines.STFriend> listFriends = new List<Defines.STFriend>();

        // With a zero length no records are read, and the panel still receives an empty list.
        if (nLenResultPlatformFriendInfo != 0) // success
        {
            // The record count comes before the records. The int index is compared against this
            // unsigned count as a long, so the loop runs exactly that many times.
            uint lSize = _cIn.ReadUint();
            for (int i = 0; i < lSize; ++i)
            {
                // A platform friend record has more fields than a search result: after the shared
                // leading fields it carries type, allow flags, several dates and an invite time,
                // all read in this order.
                Defines.STFriend stResultFriend = new Defines.STFriend();
                stResultFriend._iFriendTeamID = _cIn.ReadInt(); // 팀 아이디
                stResultFriend._iFriendUserNumber = _cIn.ReadInt(); // 유저 번호
                stResultFriend._strFriendLoginID = _cIn.ReadString(_cIn.ReadInt()); // nLenFriendID, 닉네임
                stResultFriend._strFriendTeamName = _cIn.ReadString(_cIn.ReadInt()); // nLenFriendTeamName, 팀 이름
                stResultFriend._sFriendEmblemID = _cIn.ReadShort(); // 팀의 엠블럼 아이디
                stResultFriend._iLastConnectTime = _cIn.ReadInt(); // 마지막 접속 시간
                stResultFriend._byFriendType = _cIn.ReadByte(); // 친구 타입
                stResultFriend._byFriendAllow = _cIn.ReadByte(); // 친구 타입
                stResultFriend._iFriendAllowDate = _cIn.ReadInt(); // 친구 수락 일자
                stResultFriend._iFriendRegDate = _cIn.ReadInt(); // 친구 추가 일자
                stResultFriend._iSocialSendDate = _cIn.ReadInt(); // 친구의 마지막 social 전송일
                stResultFriend._iFriendlyLeagueDate = _cIn.ReadInt(); // 마지막 친선리그 초대
                stResultFriend._byFriendAllowType = _cIn.ReadByte();
                stResultFriend._lInviteTime = _cIn.ReadInt();

                // Applies the same '@' split rule as ResponseSearchFriend, so the platform type
                // and ID are filled only for IDs with exactly one '@'.
                string[] strArray = stResultFriend._strFriendLoginID.Split('@');
                if (strArray != null && strArray.Length == 2)
                {
                    stResultFriend._strPlatformType = strArray[0];
                    stResultFriend._strPlatformID = strArray[1];
                }

                listFriends.Add(stResultFriend);
            }
        }

        byte bHasNext = _cIn.ReadByte(); // 다음 여부 true / false
        // Forwarded only while the friends panel exists.
        if (null != HomeFriendsLinePenel._this)
            HomeFriendsLinePenel._this.ResponseAddPlatformFriend(listFriends);

        return true;
    }

    /// <summary>
    /// The login ID payload is not decoded; the panel is only told that a delete response arrived.
    /// </summary>
    public override bool ResponseDelPlatformFriend(int nLenLoginId, byte[] pchLoginId)
    {
        if (null != HomeFriendsLinePenel._this)
            HomeFriendsLinePenel._this.ResponseDelPlatformFriend();

        return true;
    }

    #region 전술
    /// <summary>
    /// 전술 자동 교체 옵션을 수신받습니다
    /// </summary>
    /// <param name="byLineUp">0 : 출격우선, 1 : 보유우선</param>
    /// <param name="nLenChangeInfo">전체 길이</param>
    /// <param name="pszChangeInfo">자동 교체 옵션 정보</param>
    /// <returns></returns>
    public override bool ResponseTacticAutoChangeOption(byte byLineUp, int nLenChangeInfo, byte[] pszChangeInfo)
    {
        // Layout is one overall enable byte, then for each change set one enable byte followed by
        // four option bytes in the order standard, position, growth, condition.
        _cIn.SetBuffer(pszChangeInfo);
        Defines.STTacticAutoChangeOptions stAutoChange = new Defines.STTacticAutoChangeOptions();
        stAutoChange._iIsAllOptionEnable = _cIn.ReadByte();
        stAutoChange._listChangeSet = new List<PLAYER_AUTO_CHANGE_SET>();
        // The number of sets read equals the numeric value of AUTOCHANGE_OPTION_ENABLE_OFFSET.
        // Changing that enum value changes how many bytes are consumed per response.
        for (int i = 0; i < (int)PLAYER_AUTO_CHANGE_OPTION.AUTOCHANGE_OPTION_ENABLE_OFFSET; i++)
        {
            PLAYER_AUTO_CHANGE_SET stAutoChangeSet = new PLAYER_AUTO_CHANGE_SET();
            stAutoChangeSet.iChangeSetEnabled = _cIn.ReadByte();
            // The array is sized by AUTOCHANGE_OPTION_MAX, and only the four slots below are
            // filled from the payload; any other slots keep 0.
            stAutoChangeSet.iChangeOption = new int[(int)PLAYER_AUTO_CHANGE_OPTION.AUTOCHANGE_OPTION_MAX];
            stAutoChangeSet.iChangeOption[(int)PLAYER_AUTO_CHANGE_OPTION.AUTOCHANGE_OPTION_STANDARD] = _cIn.ReadByte();
            stAutoChangeSet.iChangeOption[(int)PLAYER_AUTO_CHANGE_OPTION.AUTOCHANGE_OPTION_POSITION] = _cIn.ReadByte();
            stAutoChangeSet.iChangeOption[(int)PLAYER_AUTO_CHANGE_OPTION.AUTOCHANGE_OPTION_GROWTH] = _cIn.ReadByte();
            stAutoChangeSet.iChangeOption[(int)PLAYER_AUTO_CHANGE_OPTION.AUTOCHANGE_OPTION_CONDITION] = _cIn.ReadByte();

            stAutoChange._listChangeSet.Add(stAutoChangeSet);
        }

        // The decoded options reach the squad screen only while it exists.
        if (null != SSquad._this)
        {
            SSquad._this.ResponseTacticAutoChangeOption(stAutoChange);
        }
        return true;
    }
    #endregion

    #region 레터박스
    /// <summary>
    /// 레터박스 정보 획득
    /// </summary>
    /// <param name="_LenData"></param>
    /// <param name="_pszData"></param>
    /// <returns></returns>
    public override bool ResponseGetInfoTeamLetterBox(int _LenData, byte[] _pszData)
    {
        // An empty payload still leads to a call to the home screen, with an empty list.
        List<Defines.STMessage> listMessages = new List<Defines.STMessage>();
        if (0 != _LenData)
        {
            _cIn.SetBuffer(_pszData);
            // Message count, followed by that many message records.
            int iSize = _cIn.ReadInt();
            for (int i = 0; i < iSize; i++)
            {
                Defines.STMessage stMessage = new Defines.STMessage();

                stMessage.iIndex = _cIn.ReadInt();
                stMessage.iLetterBoxID = _cIn.ReadInt();
                stMessage.iLetterBoxType = _cIn.ReadShort();

                // The message text is a '_'-separated token string. For example 'x_a_1_b_2' gives
                // the pairs a=1 and b=2. In 'x_a_1_b' the trailing unpaired token b is dropped,
                // and a repeated key keeps its last value because the indexer overwrites it.
                string strMessage = _cIn.ReadString(_cIn.ReadInt());
                string[] strMessages = strMessage.Split('_');
                stMessage.dicLetterBoxMessage = new Dictionary<string, string>();
                // Element 0 of the '_'-split message is skipped. The rest are read as key/value
                // pairs.
                for (int idxMessage = 1; idxMessage + 1 < strMessages.Length; )
                {
                    string strMessageKey = strMessages[idxMessage++];
                    string strMessageValue = strMessages[idxMessage++];
                    stMessage.dicLetterBoxMessage[strMessageKey] = strMessageValue;
                }

                // The attached item ID is an int and its type a short, followed by the fund and
                // diamond point amounts as ints.
                stMessage.iItemID = _cIn.ReadInt();
                stMessage.iItemType = _cIn.ReadShort();

                stMessage.iFPoint = _cIn.ReadInt();
                stMessage.iDPoint = _cIn.ReadInt();

                // Each date is read as an unsigned int and kept both raw and wrapped in a T3Time,
                // so the two forms of registration, use and expiry time stay in step.
                stMessage.lRegDate = _cIn.ReadUint();
                stMessage.timeRegDate = new T3Time(stMessage.lRegDate);

                stMessage.lUseDate = _cIn.ReadUint();
                stMessage.timeUseDate = new T3Time(stMessage.lUseDate);

                stMessage.lExpireDate = _cIn.ReadUint();
                stMessage.timeExpireDate = new T3Time(stMessage.lExpireDate);

                stMessage.byUse = _cIn.ReadByte();

                // Sender team ID and user number come before the length-prefixed sender team name
                // and the emblem short.
                stMessage.iSendTeamID = _cIn.ReadInt();
                stMessage.iSendUserNum = _cIn.ReadInt();

                stMessage.strSendTeamName = _cIn.ReadString(_cIn.ReadInt());

                stMessage.iSendEmblemID = _cIn.ReadShort();

                listMessages.Add(stMessage);
            }
        }
        // The complete list is handed over once, after all records are read.
        if (null != SHome._this)
            SHome._this.ResponseGetInfoTeamLetterBox(listMessages);

        return true;
    }

    /// <summary>
    /// 레터박스에 아이템 수령 요청
    /// </summary>
    /// <param name="_LenData"></param>
    /// <param name="_pszData"></param>
    /// <returns></returns>
    public override bool ResponsePopLetterTeamLetterBox(int _LenData, byte[] _pszData)
    {
        // An empty payload returns false at once, without reading anything or closing the progress
        // indicator.
        if (0 == _LenData)
            return false;

        _cIn.SetBuffer(_pszData);

        // Each result record holds the letter index, result code, item index, fund amount and
        // diamond point amount. An item-info blob follows only when the result is 0 and the item
        // index is positive.
        int iSize = _cIn.ReadInt();
        for (int i = 0; i < iSize; i++)
        {
            int iIndex = _cIn.ReadInt();
            int enumResult = _cIn.ReadInt();

            int iItemIndex = _cIn.ReadInt();
            int iItemAmountFund = _cIn.ReadInt();
            int iItemAmountDPoint = _cIn.ReadInt();
            int iLenItemInfo = 0;
            byte[] pchItemInfo = null;
            // The blob is length-prefixed and present only for a successful pop of an actual item.
            // Reading it in any other case would misalign the next record.
            if (enumResult == 0)
            {
                if (0 < iItemIndex)
                {
                    iLenItemInfo = _cIn.ReadInt();
                    pchItemInfo = _cIn.ReadBytes(iLenItemInfo);
                }
            }
            else
            {
                // Only one error popup is kept. Once _goPopupError is set, later failures in this
                // or later responses create no new popup and do not call SetError again.
                if (null == _goPopupError)
                {
                    _goPopupError = PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK) as PopupError;
                    _goPopupError.SetError(enumResult);
                }
            }

            // Coin / Fund / DPoint / SocialPoint 아이템의 경우 group 버튼으로 일괄 지급하므로 클라측에서 강제 인산
            Defines.STItems stItem = SharedData.listItems.Find(delegate(Defines.STItems element) { return element._iItemID == iItemIndex; });
            // When the item table has this index and its shop kind and item type match one of the
            // four pairs, the item's first parameter is added to the matching team total. For
            // example, an item with shop GOLDEN, type 91 and param1 50 raises iGPoint by 50. An
            // unknown item index changes nothing.
            if (null != stItem)
            {
                if (stItem._iShopIndex == (int)vstService.E_SHOPKIND.GOLDEN && stItem._iItemType == 91)
                {
                    SharedData.stTeamInfo.iGPoint += stItem._iItemParam1;
                }
                if (stItem._iShopIndex == (int)vstService.E_SHOPKIND.FUND && stItem._iItemType == 92)
                {
                    SharedData.stTeamInfo.iFPoint += stItem._iItemParam1;
                }
                if (stItem._iShopIndex == (int)vstService.E_SHOPKIND.DIA && stItem._iItemType == 31)
                {
                    SharedData.stTeamInfo.iDPoint += stItem._iItemParam1;
                }
                if (stItem._iShopIndex == (int)vstService.E_SHOPKIND.PERSPOINTSHOP && stItem._iItemType == 94)
                {
                    SharedData.stTeamInfo.iSocialPoint += stItem._iItemParam1;
                }
            }

            // The home screen is notified once per record, so a response covering several letters
            // produces several calls.
            if (null != SHome._this)
                SHome._this.ResponsePopLetterTeamLetterBox(
                    enumResult, iIndex, iItemIndex, iItemAmountFund, iItemAmountDPoint, iLenItemInfo, pchItemInfo);
        }
        // The progress indicator is closed once, after all records are processed.
        AMisc.Progress(false, true, -1);
        return true;
    }

    /// <summary>
    /// 레터박스에 아이템 수령 요청
    /// </summary>
    /// <param name="_LenData"></param>
    /// <param name="_pszData"></param>
    /// <returns></returns>
    public override bool ResponsePopLetterTeamLetterBox2(int _LenData, byte[] _pszData)
    {
        // Uses the same record layout, the same currency updates and the same home screen handler
        // as ResponsePopLetterTeamLetterBox, including the single shared error popup.
        if (0 == _LenData)
            return false;

        _cIn.SetBuffer(_pszData);

        int iSize = _cIn.ReadInt();
        for (int i = 0; i < iSize; i++)
        {
            int iIndex = _cIn.ReadInt();
            int enumResult = _cIn.ReadInt();

            // The item index, fund and diamond point amounts are read for every record, whatever
            // the result code.
            int iItemIndex = _cIn.ReadInt();
            int iItemAmountFund = _cIn.ReadInt();
            int iItemAmountDPoint = _cIn.ReadInt();
            int iLenItemInfo = 0;
            byte[] pchItemInfo = null;
            // The item blob is read only for result 0 with a positive item index, which keeps the
            // reader aligned for the next record.
            if (enumResult == 0)
            {
                if (0 < iItemIndex)
                {
                    iLenItemInfo = _cIn.ReadInt();
                    pchItemInfo = _cIn.ReadBytes(iLenItemInfo);
                }
            }
            else
            {
                if (null == _goPopupError)
                {
                    _goPopupError = PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK) as PopupError;
                    _goPopupError.SetError(enumResult);
                }
            }

            // Coin / Fund / DPoint / SocialPoint 아이템의 경우 group 버튼으로 일괄 지급하므로 클라측에서 강제 인산
            Defines.STItems stItem = SharedData.listItems.Find(delegate(Defines.STItems element) { return element._iItemID == iItemIndex; });
            // Same four shop kind and item type pairs as in the first pop handler; the first item
            // parameter is added to the matching team total.
            if (null != stItem)
            {
                if (stItem._iShopIndex == (int)vstService.E_SHOPKIND.GOLDEN && stItem._iItemType == 91)
                {
                     SharedData.stTeamInfo.iGPoint += stItem._iItemParam1;
                }
                if (stItem._iShopIndex == (int)vstService.E_SHOPKIND.FUND && stItem._iItemType == 92)
                {
                     SharedData.stTeamInfo.iFPoint += stItem._iItemParam1 ;
                }
                if (stItem._iShopIndex == (int)vstService.E_SHOPKIND.DIA && stItem._iItemType == 31)
                {
                    SharedData.stTeamInfo.iDPoint += stItem._iItemParam1;
                }
                if (stItem._iShopIndex == (int)vstService.E_SHOPKIND.PERSPOINTSHOP && stItem._iItemType == 94)
                {
                    SharedData.stTeamInfo.iSocialPoint += stItem._iItemParam1;
                }
            }
            // One notification per record, passed to the same home screen method that the first
            // pop handler calls.
            if (null != SHome._this)
                SHome._this.ResponsePopLetterTeamLetterBox(
                    enumResult, iIndex, iItemIndex, iItemAmountFund, iItemAmountDPoint, iLenItemInfo, pchItemInfo);
        }
        // The progress indicator is closed once, after the loop.
        AMisc.Progress(false, true, -1);
        return true;
    }
    #endregion

    /// <summary>
    /// 쿠폰 번호 입력 시 응답 메시지
    /// </summary>
    /// <param name="nLenCouponNumber"></param>
    /// <param name="pszCouponNumber"></param>
    /// <param name="nResult"></param> 0 : 1 : 2 : 실패(있을수없음) 3 : 이미종료, 4 : 이미종료, 5 : 사용 했음, 6 : 중복사용
    /// <returns></returns>
    public override bool ResponseCoupon(int nLenCouponNumber, byte[] pszCouponNumber, int nResult)
    {
        string strCoupon = System.Text.Encoding.Default.GetString(pszCouponNumber);

        // Only the result code is passed on, and only while the coupon popup exists.
        if (null != PopupLineCoupon._this)
        {
            PopupLineCoupon._this.ResponseCouponResult(nResult);
        }
        return true;
    }

    /// <summary>
    /// 급등하는 프리미엄리그 매칭 취소
    /// </summary>
    /// <returns></returns>
    public override bool ResponseCancelRkMatching()
    {
        // Only logs; no state changes here.
        Debug2.Log(">>>> ResponseCancelRkMatching >> ");
        return true;
    }

    /// <summary>
    /// 월드투어 팀 로고 받아오기
    /// </summary>
    /// <param name="lResult"></param>
    /// <param name="nLenAiTeamList"></param>
    /// <param name="pszAiTeamList"></param>
    /// <param name="nLenWtInfo"></param>
    /// <param name="pszWtInfo"></param>
    /// <param name="nLenWtDailyInfo"></param>
    /// <param name="pszWtDailyInfo"></param>
    /// <returns></returns>
    public override bool ResponseWtInfo(int lResult,
            int nLenAiTeamList, byte[] pszAiTeamList,
            int nLenWtInfo, byte[] pszWtInfo,
            int nLenWtDailyInfo, byte[] pszWtDailyInfo)
    {
        // All three buffers must be non-empty. If any is empty, a toast is shown, nothing is
        // decoded and false is returned.
        if (nLenAiTeamList == 0 ||
            nLenWtInfo == 0 ||
            nLenWtDailyInfo == 0)
        {
            BaseScene.Toast("WorldTour Server Is Downed", 3.0f);
            return false;
        }

        if (nLenAiTeamList != 0)
        {
            _cIn.SetBuffer(pszAiTeamList);
            // Team count, then one record per team. The emblem, fund and diamond point are read as
            // shorts, the other numbers as ints.
            int size = _cIn.ReadInt();

            List<Defines.STWorldTour> listPages = new List<Defines.STWorldTour>();

            for (int curTeam = 0; curTeam < size; curTeam++)
            {
                Defines.STWorldTour stTeam = new Defines.STWorldTour();
                stTeam._iTeamID = _cIn.ReadInt();
                stTeam._iUserNumber = _cIn.ReadInt();
                stTeam._strTeamName = _cIn.ReadString(_cIn.ReadInt());
                stTeam._iEmblem = _cIn.ReadShort();
                stTeam._iWorldTourLevel = _cIn.ReadInt();
                stTeam._iItemID = _cIn.ReadInt();
                stTeam._iFund = _cIn.ReadShort();
                stTeam._iDPoint = _cIn.ReadShort();
                listPages.Add(stTeam);
            }

            // Per-team world tour values are packed. Each byte of pszWtInfo is expanded by
            // Byte2Ints, and its first eight values go to consecutive teams. For example, 20 teams
            // take three bytes, filling 8, 8 and 4 teams, and the idx check discards the last four
            // values.
            int idx = 0;
            // The loop runs over nLenWtInfo bytes rather than the team count, so surplus bytes or
            // values are ignored by the idx guard, and teams beyond the supplied values keep their
            // default iWtInfo.
            for (int i = 0; i < nLenWtInfo; i++)
            {
                int[] wtInfo = Byte2Ints(pszWtInfo[i]);
                for (int j = 0; j < 8; j++)
                {
                    if (idx < listPages.Count)
                        listPages[idx++].iWtInfo = wtInfo[j];
                }
            }

            // The same packing for the daily values from pszWtDailyInfo, with its own counter
            // starting again at the first team.
            int idx2 = 0;
            for (int i = 0; i < nLenWtDailyInfo; i++)
            {
                int[] dailyInfo = Byte2Ints(pszWtDailyInfo[i]);
                for (int j = 0; j < 8; j++)
                {
                    if (idx2 < listPages.Count)
                        listPages[idx2++].iDailyInfo = dailyInfo[j];
                }
            }

            // The list is delivered only when the active scene is named STour. Any exception from
            // the scene lookup or the handler is swallowed, and true is still returned.
            try
            {
                if (GetScene().name.CompareTo("STour") == 0)
                {
                    ((STour)GetScene()).ResponseWtInfo(listPages);
                }
            }
            catch
            {
            }
        }
        return true;
    }

    /// <summary>
    /// 월드 투어 시뮬레이션(노드 연산) 상대 팀 성공
    /// </summary>
    /// <param name="nTeamId1"></param>
    /// <param name="nTeamId2"></param>
    /// <param name="nWorldTourLevel"></param>
    /// <param name="nGamesId"></param>
    /// <param name="nScheduleId"></param>
    /// <param name="nGamesType"></param>
    /// <param name="nTime"></param>
    /// <returns></returns>
    public override bool ResponseWorldTourMatch(int nTeamId1,
                                                int nTeamId2,
                                                int nWorldTourLevel,
                                                int nGamesId,
                                                int nScheduleId,
                                                int nGamesType,
                                                int nTime)
    {
        // Forwarded only when the active scene is named STour; exceptions are swallowed.
        try
        {
            if (GetScene().name.CompareTo("STour") == 0)
            {
                ((STour)GetScene()).ResponseWorldTourMatch(nTeamId1, nTeamId2, nWorldTourLevel, nGamesId, nScheduleId, nGamesType, nTime);
            }
        }
        catch
        {
        }
        return true;
    }

    /// <summary>
    /// 급등하는 프리미엄리그 매칭
    /// </summary>
    /// <param name="byState"></param>
    /// <param name="tTime"></param>
    /// <returns></returns>
    public override bool ResponseRkMatching(byte byState, int tTime)
    {
        // Matching state and time reach the rank screen only while it exists.
        if (null != SRank._this)
            SRank._this.ResponseRkMatching(byState, tTime);
        return true;
    }

    /// <summary>
    /// 급등하는 프리미엄리그 매칭 상대 팀
    /// </summary>
    /// <param name="nTeamId1"></param>
    /// <param name="nTeamId2"></param>
    /// <param name="nGamesId"></param>
    /// <param name="nScheduleId"></param>
    /// <param name="nGamesType"></param>
    /// <param name="nTime"></param>
    /// <returns></returns>
    public override bool ResponseRkMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
        // Acknowledged without any action.
        return true;
    }

    /// <summary>
    /// 팀 매칭 결과를 받습니다
    /// </summary>
    /// <param name="byHomeAway">홈 어웨이</param>
    /// <param name="nOtherTeamID">상대방의 팀번호</param>
    /// <param name="nLenOtherTeamName">상대방의 팀이름 길이</param>
    /// <param name="pchOtherTeamName">상대방의 팀이름</param>
    /// <param name="nOtherUserNum">상대방의 유저번호</param>
    /// <param name="iOtherNation">상대방의 국가코드</param>
    /// <param name="nOtherPoint">상대방의 승점</param>
    /// <param name="nOtherRank">상대방의 순위</param>
    /// <param name="iEmblem">상대방의 엠블럼</param>
    /// <param name="nGamesType">경기종류(vstGames::E_GAMESTYPE)</param>
    /// <param name="nGamesLevel">경기레벨</param>
    /// <param name="nGamesID">경기 ID</param>
    /// <param name="nScheduleID">대진 ID</param>
    /// <param name="nMatchTime">경기 시간</param>
    /// <param name="nOtherTeamType">상대 팀종류(m_Team::TEAM_TYPE)</param>
    /// <returns></returns>
    public override bool ResponseMatchingResult(
            byte byHomeAway, int nOtherTeamID, int nLenOtherTeamName, byte[] pchOtherTeamName, int nOtherUserNum,
            short iOtherNation, int nOtherPoint, int nOtherRank, short iEmblem,
            int nGamesType, int nGamesLevel, int nGamesID, int nScheduleID, int nMatchTime, 
            int nOtherTeamType)
    {
        // The opponent's team name is decoded as UTF-8 from the whole array.
        string strOtherTeamName = System.Text.Encoding.UTF8.GetString(pchOtherTeamName);

        // Only the two friendly game types are handled; any other type is ignored and still
        // reported as handled.
        switch (nGamesType)
        {
            case (int)Defines.E_GAMESTYPE.FRIENDLYLG: // 리그 친선.
                if (null != SRank._this)
                    SRank._this.ResponseMatchingResult(
                        byHomeAway, strOtherTeamName, nOtherTeamID, nOtherUserNum,
                        iOtherNation, nOtherPoint, nOtherRank, iEmblem,
                        nGamesType, nGamesLevel, nGamesID, nScheduleID, nMatchTime, nOtherTeamType);
                break;

            case (int)Defines.E_GAMESTYPE.FRIENDLY: // 친선.
                // For a friendly game a schedule entry is created only on the home side; an away
                // result adds nothing here.
                if (byHomeAway == (int)vstMsg.E_HOMEAWAY.HOME_TEAM)
                {
                    // Node, round and BJ start at zero, the result is READY and the reward icon is
                    // hidden. NotifyMatchStart later finds this entry by schedule and game ID and
                    // moves it to PLAY, and NotifyLeagueResult moves it to RESULT.
                    Defines.STSchedule stSchedule = new Defines.STSchedule();
                    stSchedule.iGameID = nGamesID;
                    stSchedule.iScheduleID = nScheduleID;
                    stSchedule.lTime = nMatchTime;
                    stSchedule.time = new T3Time(stSchedule.lTime);
                    stSchedule.eGameType = (Defines.E_GAMESTYPE)nGamesType;
                    stSchedule.iGameLevel = nGamesLevel;
                    stSchedule.iGameNode = 0;
                    stSchedule.usRound = 0;
                    stSchedule.eHomeAway = (Defines.E_HOMEAWAY)byHomeAway;
                    stSchedule.strTeamName = strOtherTeamName;
                    stSchedule.uiTeamID = (uint)nOtherTeamID;
                    stSchedule.iBJ = 0;
                    stSchedule.iUserNumber = nOtherUserNum;
                    stSchedule.iEmblem = iEmblem;
                    stSchedule.eResult = Defines.E_RESULT.READY;
                    stSchedule.eReward = Defines.E_REWARD_ICON.HIDE;
                    SharedData.listSchedule.Add(stSchedule);
                    // The list is re-sorted by match time after each insert so it stays in
                    // ascending time order. Entries with equal times may swap places because
                    // List.Sort is not stable.
                    SharedData.listSchedule.Sort(delegate(Defines.STSchedule a, Defines.STSchedule b) { return a.lTime.CompareTo(b.lTime); });
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// 경기 종류가 공지됨
    /// </summary>
    /// <param name="lSize"></param>
    /// <param name="pcBuffers"></param>
    /// <returns></returns>
    public override bool NotifyGamesType(int lSize, byte[] pcBuffers)
    {
        // An empty buffer returns false before anything is requested or shown.
        if (0 == lSize)
            return false;

        _cIn.SetBuffer(pcBuffers);
        Defines.E_GAMESTYPE eGamesType = (Defines.E_GAMESTYPE)_cIn.ReadInt(); // 경기 종류
        // A fresh league schedule is requested from the cache service on every notification,
        // before the toast is shown.
        BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);
        string strCheer = string.Empty;
        // Rookie, amateur and pro leagues use text entry 1 of GAMETYPE_POSTPOSITION; every other
        // type uses entry 2.
        switch ((Defines.E_GAMESTYPE)eGamesType)
        {
            case Defines.E_GAMESTYPE.ROOKIELG:
            case Defines.E_GAMESTYPE.AMALG:
            case Defines.E_GAMESTYPE.PROLG:
                strCheer = StringData.GetStringFromGameText(T3Lua.GetString("GAMETYPE_POSTPOSITION", 1)); // 를 힘차게 시작됩니다
                break;

            default:
                strCheer = StringData.GetStringFromGameText(T3Lua.GetString("GAMETYPE_POSTPOSITION", 2)); // 팀에게 행운을 빕니다.
                break;
        }
        string strGamesTypeName = AMiscGame.GetLeagueName((Defines.E_GAMESTYPE)eGamesType);
        // The toast is the league name followed directly by that suffix, with no separator.
        BaseScene.Toast(string.Format("{0}{1}", strGamesTypeName, strCheer), 3.0f);
        AMisc.Progress(false, true, -1);
        return true;
    }

    /// <summary>
    /// 대회가 곧 시작됨
    /// </summary>
    /// <param name="nTeamId1"></param>
    /// <param name="nTeamId2"></param>
    /// <param name="nGamesId"></param>
    /// <param name="nScheduleId"></param>
    /// <param name="nGamesType"></param>
    /// <param name="nTime"></param>
    /// <returns></returns>
    public override bool NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
        // The schedule entry is matched on both schedule ID and game ID. If none is found, the
        // scenes are still notified below.
        Defines.STSchedule stSchedule = SharedData.listSchedule.Find(delegate(Defines.STSchedule element) { return element.iScheduleID == nScheduleId && element.iGameID == nGamesId; });
        if (null != stSchedule)
        {
            stSchedule.eResult = Defines.E_RESULT.PLAY;
            stSchedule.iGameID = nGamesId;
            stSchedule.iScheduleID = nScheduleId;
            stSchedule.eGameType = (Defines.E_GAMESTYPE)nGamesType;
            stSchedule.timeReal = new T3Time(nTime);
            // uiTeamID stores the opponent, meaning whichever team ID is not the player's own. If
            // neither ID matches the player's team, nTeamId1 is stored.
            if (SharedData.stTeamInfo.iTeamID == nTeamId1)
            {
                stSchedule.uiTeamID = (uint)nTeamId2;
            }
            else
            {
                stSchedule.uiTeamID = (uint)nTeamId1;
            }
        }
        // SMatch is checked on its own. After that, SRank, the STour singleton or SSchedule is
        // notified, whichever comes first in that order. An exception from the scene lookup or a
        // handler is swallowed.
        try
        {
            if (GetScene().name.CompareTo("SMatch") == 0)
            {
                ((SMatch)GetScene()).NotifyMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
            }
            if (GetScene().name.CompareTo("SRank") == 0)
            {
                ((SRank)GetScene()).NotifyMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
            }
            else if (null != STour._this)
            {
                STour._this.NotifyMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
            }
            else if (GetScene().name.CompareTo("SSchedule") == 0)
            {
                ((SSchedule)GetScene()).NotifyMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
            }
        }
        catch
        {
        }
        return true;
    }

    /// <summary>
    /// 랭크 리포트가 공지됨.
    /// </summary>
    /// <param name="lSize"></param>
    /// <param name="pcBuffers"></param>
    /// <returns></returns>
    public override bool NotifyLeagueResult(int lSize, byte[] pcBuffers)
    {
        // The game and schedule IDs are read first. The two goal bytes are read only when a
        // matching schedule entry exists.
        _cIn.SetBuffer(pcBuffers);
        int iGameID = _cIn.ReadInt();
        int iScheduleID = _cIn.ReadInt();

        Defines.STSchedule stSchedule = SharedData.listSchedule.Find(delegate(Defines.STSchedule element) { return element.iScheduleID == iScheduleID && element.iGameID == iGameID; });
        if (null != stSchedule)
        {
            // Goals go into byGoal1 and byGoal2 in payload order. The entry becomes RESULT and its
            // reward icon is shown.
            stSchedule.byGoal1 = _cIn.ReadByte();
            stSchedule.byGoal2 = _cIn.ReadByte();
            stSchedule.eResult = Defines.E_RESULT.RESULT;
            stSchedule.eReward = Defines.E_REWARD_ICON.SHOW;

            // For these league and cup types the players' info is requested again from the cache
            // once the result is recorded.
            switch (stSchedule.eGameType)
            {
                case Defines.E_GAMESTYPE.AMA3LGCUP:
                case Defines.E_GAMESTYPE.AMA2LGCUP:
                case Defines.E_GAMESTYPE.AMA1LGCUP:
                case Defines.E_GAMESTYPE.ROOKIELG:
                case Defines.E_GAMESTYPE.AMALG:
                case Defines.E_GAMESTYPE.PROLG:
                case Defines.E_GAMESTYPE.PROLGCUP:
                    BaseScene._loginNet._kProxyCache.RequestPlayersInfo2(Defines.E_SERVICE.CACHE, 3, 0, 0);
                    break;
            }
        }

        // The schedule screen is told to refresh whether or not a matching entry was found.
        if (null != SSchedule._this)
            SSchedule._this.NotifyLeagueResult();

        return true;
    }

    /// <summary>
    /// 서버에서 티켓 정보를 수신합니다
    /// </summary>
    /// <param name="nCliTime">시간 체크 처리용</param>
    /// <param name="nServerTime">현재 서버 시간</param>
    /// <param name="nSvrLastUpdateTime">서버 시간으로 마지막 업데이트 처리 시간</param>
    /// <param name="nLenInvenTicketInfo">아이템 인벤 티켓 정보 길이</param>
    /// <param name="pchInvenTicketInfo">아이템 인벤 티켓 정보</param>
    /// <returns></returns>
    public override bool ResponseInvenTicketInfo(int nCliTime, int nServerTime, int nSvrLastUpdateTime
                                                , int nLenInvenTicketInfo, byte[] pchInvenTicketInfo)
    {
        // Records the local real time of this sync and the server time, then derives the next
        // ticket update time on an 1800-second cycle.
        SRoot._fTimeLast = Time.realtimeSinceStartup;
        SharedData.PredictedServerTimeInSec = nServerTime;
        // Next update = now + 1800 − ((now − last update) mod 1800), with now taken from
        // SharedData.iServerTimeSec. For example, with now 10000 and last update 9000, 1000 mod
        // 1800 = 1000, so the next update is 10000 + 800 = 10800. When the difference is an exact
        // multiple of 1800, the result is a full 1800 seconds ahead.
        SharedData.iTicketUpdateTimeSec = SharedData.iServerTimeSec + (1800 - ((SharedData.iServerTimeSec - nSvrLastUpdateTime) % 1800));

        // The time fields above are updated even when no ticket data follows.
        if (0 == nLenInvenTicketInfo)
            return false;

        _cIn.SetBuffer(pchInvenTicketInfo);

        // Clear
        List<Defines.STInven> listResult = SharedData.listInven.Where(row => 93 == row.sItemType).ToList(); // 티켓은 클라에서 자체 관리하니까 서버에서 받은 최초 정보는 지운다.
        // Matching rows are collected into a separate list first, so listInven is not changed
        // while it is being enumerated.
        for (int i = 0; i < listResult.Count; ++i)
        {
            SharedData.listInven.Remove(listResult[i]);
        }

        // Set Data
        int iLen = _cIn.ReadShort();
        for (int i = 0; i < iLen; i++)
        {
            Defines.STInven stInven = new Defines.STInven(_cIn.ReadShort(), _cIn.ReadInt(), _cIn.ReadShort(), _cIn.ReadShort(), _cIn.ReadInt(), _cIn.ReadByte(), _cIn.ReadShort(), _cIn.ReadInt(), _cIn.ReadInt(), _cIn.ReadInt(), 0, 0, 0);

            // Parameters 2 to 4 are copied from the item table when the item is known; otherwise
            // the row keeps the values it was constructed with.
            Defines.STItems stItem = SharedData.listItems.Find(delegate(Defines.STItems element) { return element._iItemID == stInven.iItemID; });
            if (null != stItem)
            {
                stInven.iParam2Value = stItem._iItemParam2;
                stInven.iParam3Value = stItem._iItemParam3;
                stInven.iParam4Value = stItem._iItemParam4;
            }

            SharedData.listInven.Add(stInven);
        }

        // Recomputes the ticket count from the rebuilt inventory.
        HomeTopTicket.CalcTicketCount();

        AMisc.Progress(false, true, -1);
        return true;
    }

    /// <summary>
    /// 튜토리얼 보상 수령
    /// </summary>
    /// <param name="nIdx">튜토리얼 인덱스</param>
    /// <param name="nTotalFund">자금</param>
    /// <param name="nTotalDPoint">다이아</param>
    /// <param name="lLenItems">아이템 길이</param>
    /// <param name="pcItemsBuffer">아이템</param>
    /// <returns></returns>
    public override bool ResponseTutorialReward(int nIdx, int nTotalFund, int nTotalDPoint, uint lLenItems, byte[] pcItemsBuffer)
    {
        try
        {
            // Nothing is recorded unless the home screen exists.
            if (null != SHome._this)
            {
                // The reward slot is the index minus 101001, so 101003 marks slot 2. A slot at or
                // beyond the array length is skipped, and any exception in this block is logged
                // rather than passed on.
                int iReceivedIndex = nIdx - 101001; // 처음 시작 튜토리얼
                if (SharedData.abitTutorialReward.Length > iReceivedIndex)
                {
                    SharedData.abitTutorialReward[iReceivedIndex] = true;
                }

                // The missions panel is told about the reward only while it exists.
                if (null != HomeMissions._this)
                {
                    HomeMissions._this.ResponseTutorialReward(nIdx);
                }
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.ToString());
        }
        return true;
    }

    /// <summary>
    /// 인앱 결제 사전 검증
    /// </summary>
    /// <param name="nStoreItemID"></param> 상점의 아이템 번호 (서버에서 찾으려면 Store + AppStore <Primary key> 필요)
    /// <param name="nAppStoreItemID"></param>
    /// <param name="nLenOrderNum"></param>
    /// <param name="pszOrderNum"></param>
    /// <returns></returns>
    public override bool ResponseBillingCheck(int nStoreItemID, int nAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum)
    {
        // Only the first nLenOrderNum bytes are decoded as UTF-8 into the order number.
        string strOrderNumber = System.Text.Encoding.UTF8.GetString(pszOrderNum, 0, nLenOrderNum);
        // Delivered to the first live screen in the order shop, home, card, so at most one of them
        // receives it.
        if (null != SShop._this)
        {
            SShop._this.ResponseBillingCheck(nStoreItemID, nAppStoreItemID, strOrderNumber);
        }
        else if (null != SHome._this)
        {
            SHome._this.ResponseBillingCheck(nStoreItemID, nAppStoreItemID, strOrderNumber);
        }
        else if (null != SCard._this)
        {
            SCard._this.ResponseBillingCheck(nStoreItemID, nAppStoreItemID, strOrderNumber);
        }

        return true;
    }
    
    /// <summary>
    /// 구매 완료 통보 - 인앱 결제 인벤토리간 차이를 최소화 하기 위해 이 시점에 서버에서 개별 소비 요청
    /// </summary>
    /// <returns></returns>
    public override bool ResponseBillingCharge(int nStoreItemID, int nAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt, int nChargeGoldenBall, int nTotalGoldenBall, int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint, int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
    {
        // The progress indicator is closed before any scene work, so it closes even if the scene
        // handling below throws.
        AMisc.Progress(false, true, -1);
                           
        try
        {
            // The charge result goes to the active scene named SHome, SShop or SCard, with the new
            // golden ball total. Exceptions are swallowed.
            if (GetScene().name.CompareTo("SHome") == 0)
            {
                ((SHome)GetScene()).ResponseBillingCharge(nStoreItemID, nTotalGoldenBall);
            }
            else if (GetScene().name.CompareTo("SShop") == 0)
            {
                ((SShop)GetScene()).ResponseBillingCharge(nStoreItemID, nTotalGoldenBall);
            }
            else if (GetScene().name.CompareTo("SCard") == 0)
            {
                ((SCard)GetScene()).ResponseBillingCharge(nStoreItemID, nTotalGoldenBall);
            }
        }
        catch
        {
        }

        // The product is consumed in the app store after the scene update, even when no scene
        // matched or its handler threw.
        InappBilling.Instance.ConsumeProduct(nAppStoreItemID.ToString());
        
        return true;
    }

    /// <summary>
    /// 구매 완료 통보 실패
    /// </summary>
    /// <param name="iStorePrimarykey">store table row PK</param>
    /// <param name="iAppStorePrimarykey">appstore table row PK</param>
    /// <returns></returns>
    public override bool ResponseBillingChargeError(int enumResult, int nStoreItemID, int nAppStoreItemID)
    {
        // Only the four codes grouped together here consume the product. Every other code,
        // including ones not listed, leaves it unconsumed, and the screen is notified in all
        // cases.
        switch (enumResult)
        {
            case (int)vstService.eResult.ALREADY_COMPLETE:
                break;
            case (int)vstService.eResult.CHECK_TRY_START_TIME:
                break;
            case (int)vstService.eResult.DISABLED_CLIENT:
            case (int)vstService.eResult.DID_END_CHARGE:
            case (int)vstService.eResult.FAIL_TAPJOY_REWARD_VALID:
            case (int)vstService.eResult.IVALID_CLIENT_VERISON:
                InappBilling.Instance.ConsumeProduct(nAppStoreItemID.ToString());
                break;
            case (int)vstService.eResult.IVALID_INAPP_BILLING:
                break;
            case (int)vstService.eResult.FAIL_INAPP_BILLING_INPROCESS:
                break;
            case (int)vstService.eResult.FAIL_INAPP_BILLING_KIOSK:
                break;
            // 이런결과는 있을수 없음.
            case (int)vstService.eResult.FAIL_IVALID_INDEX:
                break;
            case (int)vstService.eResult.FAIL:
                break;
        }

        // Same dispatch order as ResponseBillingCheck: shop, then home, then card, at most one.
        if (null != SShop._this)
        {
            SShop._this.ResponseBillingChargeError(nStoreItemID, enumResult);
        }
        else if (null != SHome._this)
        {
            SHome._this.ResponseBillingChargeError(nStoreItemID, enumResult);
        }
        else if (null != SCard._this)
        {
            SCard._this.ResponseBillingChargeError(nStoreItemID, enumResult);
        }

        return true;
    }

    /// <summary>
    /// 튜토리얼 퀘스트 예약 응답
    /// </summary>
    /// <param name="nIdx"></param>
    /// <returns></returns>
    public override bool ResponseReserveTutorialQuest(int nIdx)
    {
        // Forwarded only while the missions panel exists.
        if(null != HomeMissions._this)
        {
            HomeMissions._this.ResponseReserveTutorialQuest(nIdx);
        }
        return true;
    }

    /// <summary>
    /// 튜토리얼 완료 정보
    /// </summary>
    /// <param name="lLen"></param>
    /// <param name="pcBuffers"></param>
    /// <returns></returns>
    public override bool NotifyTutorialQuestCompletionInfo(uint lLen, byte[] pcBuffers)
    {
        // Count is a short, then one int tutorial index per entry. Each index marks that slot of
        // abitTutorial as complete and is logged as a tutorial event.
        _cIn.SetBuffer(pcBuffers);
        int iSize = _cIn.ReadShort();

        for (int i = 0; i < iSize; i++)
        {
            // APP해야하는 TUTORIALCLEAR 테이블 법주의 인덱스. CLIENT DB의 TUTORIALCLEAR의 INDEX 값과 같다. 클라이언트에서 TRUE/FALSE 처리.
            int iTutorialIndex = _cIn.ReadInt();
            SharedData.abitTutorial[iTutorialIndex] = true;
            
            FBPlugin.instance.Log_Tutorial( iTutorialIndex.ToString() );
        }
        return true;
    }

    /// <summary>
    /// guest 계정 생성 응답
    /// </summary>
    /// <param name="enumResult"></param>
    /// <param name="_lenLoginID"></param>
    /// <param name="_pLoginID"></param>
    /// <param name="_LenToken"></param>
    /// <param name="_pLoginToken"></param>
    /// <returns></returns>
    public override bool ResponseRegisterGuest(int enumResult, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
    {
        // Passed straight to the static guest login handler with the raw buffers; nothing is
        // decoded here.
        Intro52LoginGuest.ResponseRegisterGuest(enumResult, _lenLoginID, _pLoginID, _LenToken, _pLoginToken);
        return true;
    }

    /// <summary>
    /// 새 경기 정보가 공지됨.
    /// </summary>
    /// <param name="nGamesType"></param>
    /// <param name="nGamesLevel"></param>
    /// <param name="nLenPrevSeasionInfo"></param>
    /// <param name="pszPrevSeasionInfo"></param>
    /// <returns></returns>
    public override bool NotifyNewRegularLeagueInfo(int nGamesType, int nGamesLevel, int nLenPrevSeasionInfo, byte[] pszPrevSeasionInfo)
    {
        // Reloads the league table, the schedule and the team base info from the cache service,
        // and the letter box count from the message service.
        BaseScene._loginNet._kProxyCache.RequestLeagueTable2(Defines.E_SERVICE.CACHE);
        BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);
        BaseScene._loginNet._kProxyCache.RequestTeamBaseInfo2(Defines.E_SERVICE.CACHE, 0);
        BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
        return true;
    }

    /// <summary>
    /// 출석 카운트 응답
    /// </summary>
    /// <param name="lAttendanceCount"></param>
    /// <returns></returns>
    public override bool NotifyEventAttendanceInfo(int lAttendanceCount)
    {
        UnityEngine.Debug.Log("_iEventAttend = " + lAttendanceCount);
        // The attendance count is stored statically on SRoot.
        SRoot._iEventAttend = lAttendanceCount;
        return true;
    }

    /// <summary>
    /// 자유이적시장 종료으로 인한 골든볼 보상금 지급
    /// </summary>
    /// <param name="nTotalGoldenBall"></param>
    /// <param name="nBonusGoldenBall"></param>
    /// <param name="nFund"></param>
    /// <param name="nDpoint"></param>
    /// <returns></returns>
    public override bool NotifyGoldenBallBonus(int nTotalGoldenBall, int nBonusGoldenBall, int nFund, int nDpoint)
    {
        // Team totals are replaced by the server's totals rather than added to.
        SharedData.stTeamInfo.iGPoint = nTotalGoldenBall;
        SharedData.stTeamInfo.iFPoint = nFund;
        SharedData.stTeamInfo.iDPoint = nDpoint;

        // The main menu status bar is always updated, which needs SMainMenu._this to exist. The
        // home top bar is updated only while the home screen is live and shows three totals
        // without the social point.
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
        if (null != SHome._this)
        {
            SHome._this._scrHomeTopAsset.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint);
        }
        return true;
    }

    /// <summary>
    /// 레터박스 카운트
    /// </summary>
    /// <param name="_Count"></param>
    /// <returns></returns>
    public override bool ResponseLetterBoxCount(int _Count)
    {
        // The count is kept in a static field even when no home screen exists to receive the call.
        SHome._iMessageCount = _Count;
        if (null != SHome._this)
            SHome._this.ResponseLetterBoxCount(_Count);
        return true;
    }

    /// <summary>
    /// 클래식 리그에 대한 순위 변경
    /// </summary>
    /// <param name="lLen"></param>
    /// <param name="pcBuffers"></param>
    /// <returns></returns>
    public override bool NotifyRankInfo(uint lLen, byte[] pcBuffers)
    {
        // An empty buffer returns false before any read.
        if (0 == lLen)
            return false;

        _cIn.SetBuffer(pcBuffers);

        int iGamesID = _cIn.ReadInt();
        // Finds the league result for this game ID or appends a new one, so each game ID has one
        // entry and later notifications overwrite its fields.
        Defines.STLeagueResult stLeagueResult = SharedData.listLeagueResult.Find(delegate(Defines.STLeagueResult element) { return element.iGameID == iGamesID; });
        if (null == stLeagueResult)
        {
            stLeagueResult = new Defines.STLeagueResult();
            SharedData.listLeagueResult.Add(stLeagueResult);
            stLeagueResult.iGameID = iGamesID;
        }

        // Game type and level are ints; the eight standings counters that follow are shorts, read
        // in this order.
        stLeagueResult.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt(); // 경기 종류
        stLeagueResult.iGameLevel = _cIn.ReadInt(); // 경기 레벨
        stLeagueResult.sRank = _cIn.ReadShort(); // 경기 순위
        stLeagueResult.sMatchCount = _cIn.ReadShort(); // 경기 횟수
        stLeagueResult.sWinCount = _cIn.ReadShort(); // 경기 승리 횟수
        stLeagueResult.sLoseCount = _cIn.ReadShort(); // 경기 패배 횟수
        stLeagueResult.sDrawCount = _cIn.ReadShort(); // 경기 무승부 횟수
        stLeagueResult.sGSCount = _cIn.ReadShort(); // 경기 총 득실
        stLeagueResult.sGPCount = _cIn.ReadShort(); // 경기 총 실점
        stLeagueResult.sPoint = _cIn.ReadShort(); // 경기 승점

        if (null != SHome._this)
        {
            // The home screen receives the whole result list, not only the updated entry.
            SHome._this._scrHomeInfo.SetHomeInfoRank(SharedData.listLeagueResult);
        }

        return true;
    }
}
