/*
 * Handles a set of server responses for LoginNet. Each override either passes its arguments to a
 * screen singleton that is alive, or parses a byte buffer with the shared reader _cIn and hands
 * the result on. Parsing handlers call _cIn.SetBuffer first and must then read fields in exactly
 * the order the stream holds them, because every read moves the shared cursor; one read too many
 * or too few shifts every later field. Parsed data goes into SharedData or into a new struct given
 * to the open scene, which is found by null checks on singletons or by comparing GetScene().name.
 * Nearly all handlers return true; a few return false on an empty buffer or an unknown card.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Text;

using __CALVAVEX_PROXY__;

using System;

public partial class LoginNet : BaseNet
{
    /// <summary>
    /// Reads a short count and then that many int codes, and opens one OK popup per recognised code
    /// under the SRoot object. Codes 1 to 3 open EventFriend2 and codes 4 to 6 open EventRank2,
    /// each with a zero-based index; for example, code 5 gives EventRank2 index 5 - 4 = 1. Code 9
    /// opens EventReview1 with a fixed index of 3, and any other code is skipped without a popup.
    /// </summary>
    public override bool NotifyEventCompletionInfo(uint lLen, byte[] pcBuffers)
    {
        // An empty buffer returns false before the reader is touched, so the reader keeps its
        // previous buffer.
        if (lLen == 0) return false;

        _cIn.SetBuffer(pcBuffers);

        int nSize = _cIn.ReadShort();
        for (int i = 0; i < nSize; i++)
        {
            int player = _cIn.ReadInt();
            switch (player)
            {
                case 1: // ���� ����
                case 2:
                case 3:
                    EventFriend2.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK, player - 1);
                    break;
                case 4: // ���� ��ŷ
                case 5:
                case 6:
                    EventRank2.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK, player - 4);
                    break;
                case 9:
                    EventReview1.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK, 3);
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// Forwards the line-up and the raw key-player formation bytes unparsed to SSquad, and only
    /// when that screen exists.
    /// </summary>
    public override bool ResponseFixKeyPlayer(byte byLineUp, int nLenKeyPlayerFormations, byte[] pchKeyPlayerFormations)
    {
        if (null != SSquad._this)
        {
            SSquad._this.ResponseFixKeyPlayer(byLineUp, nLenKeyPlayerFormations, pchKeyPlayerFormations);
        }
        return true;
    }

    /// <summary>
    /// Builds a system-bar notice from nType. Every read happens inside the try, so any exception,
    /// such as a short buffer or a missing HomeSystemBar in the remove case, ends the method with
    /// true and adds no notice.
    /// </summary>
    public override bool ResponseFrontBoard(int nType, int _LenData, byte[] _pszData)
    {
        try
        {
            _cIn.SetBuffer(_pszData);

            switch ((Defines.ENUM_MESSENGERTYPE)nType)
            {
                case Defines.ENUM_MESSENGERTYPE.ENUM_GETCARD:
                    {
                        string strNoticeFirstText = string.Empty;
                        // The length read here sizes the team-name string read on the next line.
                        int nLenLoginID = _cIn.ReadInt();
                        string strTeamName = _cIn.ReadString(nLenLoginID);
                        string strCardText = string.Empty;
                        // At most 20 cards are read even if the stream declares more. Any cards
                        // after those 20 stay unread, which is harmless because nothing after the
                        // loop reads from this buffer.
                        int Count = Mathf.Min(20, _cIn.ReadInt());
                        for (int i = 0; i < Count; i++)
                        {
                            int nLicenceNum = _cIn.ReadInt();
                            // The format string depends on this one-byte cost: 8 selects text
                            // variant 2 of NOTI_GET_CARD, and any other value selects variant 3.
                            // Both variants are filled with the cost and the player name.
                            int nCost = _cIn.ReadByte();

                            if (StringData.dicLicensePlayer.ContainsKey(nLicenceNum))
                            {
                                string playerName = StringData.dicLicensePlayer[nLicenceNum].GetName();

                                strCardText += string.Format(StringData.GetStringFromGameText(
                                    T3Lua.GetString("NOTI_GET_CARD", nCost == 8 ? 2 : 3)),
                                    nCost, playerName);

                                // A comma goes after every card except the last index, so three
                                // known cards give "A, B, C".
                                if ((Count - 1) != i)
                                {
                                    strCardText += ", ";
                                }
                            }
                            else
                            {
                                // A licence number missing from dicLicensePlayer drops the whole
                                // notice and returns false, even if earlier cards were already
                                // formatted.
                                return false;
                            }
                        }
                        if (SharedData.GetCurrLanguage() == Defines.LanguageType.KOR)
                        {
                            // For Korean, the last character of the card text decides which of two
                            // particle suffixes is appended. If the card list is empty, the index
                            // is -1 and the exception is caught below, so the method returns true
                            // with no notice.
                            bool bJongSung = AMisc.IsHaveJongSung(strCardText.ToCharArray()[strCardText.ToCharArray().Length - 1]);
                            if (bJongSung) strCardText += "�� ";
                            else strCardText += "��";
                        }
                        // Variant 1 of NOTI_GET_CARD is the outer sentence, filled with the team
                        // name and the joined card text.
                        strNoticeFirstText = string.Format(StringData.GetStringFromGameText(
                            T3Lua.GetString("NOTI_GET_CARD", 1)), strTeamName, strCardText);

                        if (null != HomeSystemBar._this)
                        {
                            HomeSystemBar._this.AddNoti((Defines.ENUM_MESSENGERTYPE)nType, strNoticeFirstText);
                        }
                    }
                    break;

                case Defines.ENUM_MESSENGERTYPE.ENUM_ONE_TIME:
                case Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT:
                    {
                        // One-time and permanent notices share this layout, an int length and then
                        // the string. The original nType is passed on so HomeSystemBar can tell
                        // the two kinds apart.
                        int nReceivedMsgLen = _cIn.ReadInt();
                        string pstrReceivedMsg = _cIn.ReadString(nReceivedMsgLen);

                        if (null != HomeSystemBar._this)
                        {
                            HomeSystemBar._this.AddNoti((Defines.ENUM_MESSENGERTYPE)nType, pstrReceivedMsg);
                        }
                    }
                    break;

                case Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT_REMOVE:
                    // Carries no payload, so the buffer is set but never read in this case.
                    HomeSystemBar._this.RemoveNoti();
                    break;

                // ��߱޽����� ���Ӿ����� ����
                case Defines.ENUM_MESSENGERTYPE.ENUM_URGENTMESSAGE:
                    {
                        // Urgent messages use the same length-prefixed string as the notices above
                        // but go to SystemBar instead of HomeSystemBar.
                        int nReceivedMsgLen = _cIn.ReadInt();
                        string pstrReceivedMsg = _cIn.ReadString(nReceivedMsgLen);

                        if (null != SystemBar._this)
                        {
                            SystemBar._this.AddNoti(pstrReceivedMsg);
                        }
                    }
                    break;
            }
        }
        catch
        {
            // �ǸŽ��·ν� ��ſ����� �޼�������
            return true;
        }
        return true;
    }

    /// <summary>
    /// Passes the raw stat bytes on to SBest11 for parsing, and only when that screen is open.
    /// </summary>
    public override bool ResponseBest11(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo)
    {
        if (null != SBest11._this)
        {
            SBest11._this.ResponseBest11(nGamesId, nGamesType, nLenStatInfo, pszStatInfo);
        }

        return true;
    }

    /// <summary>
    /// Same forwarding as ResponseBest11, but to the screen's ResponseBest11_2.
    /// </summary>
    public override bool ResponseBest11_2(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo)
    {
        if (null != SBest11._this)
        {
            SBest11._this.ResponseBest11_2(nGamesId, nGamesType, nLenStatInfo, pszStatInfo);
        }

        return true;
    }

    /// <summary>
    /// Passes the raw ranking bytes on to SPlayerRank when it is open.
    /// </summary>
    public override bool ResponsePlayersRank(int nGamesType, int nGamesLevel, int nLenStatInfo, byte[] pszStatInfo)
    {
        if (null != SPlayerRank._this)
        {
            SPlayerRank._this.ResponsePlayersRank(nGamesType, nGamesLevel, nLenStatInfo, pszStatInfo);
        }

        return true;
    }

    /// <summary>
    /// Forwards to the same SPlayerRank.ResponsePlayersRank method as ResponsePlayersRank, with the
    /// same arguments.
    /// </summary>
    public override bool ResponsePlayersRank2(int nGamesType, int nGamesLevel, int nLenStatInfo, byte[] pszStatInfo)
    {
        if (null != SPlayerRank._this)
        {
            SPlayerRank._this.ResponsePlayersRank(nGamesType, nGamesLevel, nLenStatInfo, pszStatInfo);
        }

        return true;
    }

    /// <summary>
    /// Replaces the shared team player list with uiCnt players built by AMiscGame.CreatePlayer,
    /// which reads each player from _cIn. A zero or negative count leaves the list empty.
    /// </summary>
    public override bool ResponsePlayersInfo(byte byRevisionType, int lRevisionA, int lRevisionB, short uiCnt, int lSize, byte[] pcBuffers)
    {
        _cIn.SetBuffer(pcBuffers);

        SharedData.stTeamInfo.listPlayer.Clear();
        for (int i = 0; i < uiCnt; ++i)
        {
            Defines.STPlayer stPlayer = AMiscGame.CreatePlayer(ref _cIn);
            SharedData.stTeamInfo.listPlayer.Add(stPlayer);
        }
        // Both revision numbers are saved in PlayerPrefs so they persist across sessions. They are
        // written before the screens are notified and even if a screen then throws.
        PlayerPrefs.SetInt("RevA", lRevisionA);
        PlayerPrefs.SetInt("RevB", lRevisionB);

        try
        {
            // Home has priority: the shop is told only when SHome is absent. SShop is tested
            // through Unity's object-to-bool conversion, which is also false for a destroyed
            // object.
            if (null != SHome._this)
                SHome._this.ResponsePlayersInfo();
            else if (SShop._this)
                SShop._this.ResponsePlayersInfo();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
        return true;
    }

    /// <summary>
    /// Same parse and notification as ResponsePlayersInfo, for the second protocol variant.
    /// </summary>
    public override bool ResponsePlayersInfo2(byte byRevisionType, int lRevisionA, int lRevisionB, short uiCnt, int lSize, byte[] pcBuffers)
    {
        _cIn.SetBuffer(pcBuffers);

        SharedData.stTeamInfo.listPlayer.Clear();
        for (int i = 0; i < uiCnt; ++i)
        {
            Defines.STPlayer stPlayer = AMiscGame.CreatePlayer(ref _cIn);
            SharedData.stTeamInfo.listPlayer.Add(stPlayer);
        }
        PlayerPrefs.SetInt("RevA", lRevisionA);
        PlayerPrefs.SetInt("RevB", lRevisionB);

        try
        {
            if (null != SHome._this)
                SHome._this.ResponsePlayersInfo();
            else if (SShop._this)
                SShop._this.ResponsePlayersInfo();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
        return true;
    }

    /// <summary>
    /// Accepts the result and does nothing with it.
    /// </summary>
    public override bool ResponseLeagueMatchResult2(int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord, uint lLen, byte[] pcBuffers)
    {
        return true;
    }

    /// <summary>
    /// Parses a full league match report into an STLeagueMatch and hands it to the match or
    /// schedule scene. An empty buffer shows an error toast for 3 seconds and returns false.
    /// </summary>
    public override bool ResponseLeagueMatchResult(int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord, uint lLen, byte[] pcBuffers)
    {
        if (lLen == 0)
        {
            BaseScene.Toast("ERROR : ResponseLeagueMatchResult Length = " + lLen, 3.0f);
            return false;
        }

        _cIn.SetBuffer(pcBuffers);

        Defines.STLeagueMatch stLeagueMatch = new Defines.STLeagueMatch();

        // Both teams' first blocks come before both second blocks, so the Set and Set2 calls must
        // keep this interleaved order.
        stLeagueMatch.stTeam1.Set(ref _cIn);
        stLeagueMatch.stTeam2.Set(ref _cIn);
        stLeagueMatch.stTeam1.Set2(ref _cIn);
        stLeagueMatch.stTeam2.Set2(ref _cIn);
        
        // ��Ÿ��
        {
            // The goal-event count is a single byte, so at most 255 events.
            int iCnt = _cIn.ReadByte();
            for (int i = 0; i < iCnt; ++i)
            {
                Defines.STLeagueMatch.STLeagueMatchGoal stGoal = new Defines.STLeagueMatch.STLeagueMatchGoal(ref _cIn);
                stLeagueMatch.listGoal.Add(stGoal);
            }
        }

        // PK
        {
            int iCnt = _cIn.ReadByte();
            for (int i = 0; i < iCnt; ++i)
            {
                Defines.STLeagueMatch.STLeagueMatchExtraGoal stGoal = new Defines.STLeagueMatch.STLeagueMatchExtraGoal(ref _cIn);
                stLeagueMatch.listExtraGoal.Add(stGoal);

                // A shot counts for team 1 only when its team ID matches team 1; any other ID is
                // counted for team 2. For example, shots scored 1,0,1 by team 1 and 1 by team 2
                // give iGoalPK 2 and 1.
                if (stLeagueMatch.listExtraGoal[i].byISGOAL == 1)
                {
                    if (stLeagueMatch.stTeam1.iTeamID == stLeagueMatch.listExtraGoal[i].iTEAMID)
                        stLeagueMatch.stTeam1.iGoalPK++;
                    else
                        stLeagueMatch.stTeam2.iGoalPK++;
                }
            }
        }

        // ��� ������
        {
            // Maps each player ID to a licence number so that goal and shoot-out entries can look
            // up scorer names after all players are read.
            Dictionary<ulong, int> dicPlayerLicence = new Dictionary<ulong, int>();
            Defines.STLeagueMatch.STMatchPlayer stMOM1 = null;
            Defines.STLeagueMatch.STMatchPlayer stMOM2 = null;

            // The player count is one byte and covers both teams together; each player is sorted
            // into a team list by team ID further down.
            int nPlayerCnt = _cIn.ReadByte();
            for (int i = 0; i < nPlayerCnt; ++i)
            {
                Defines.STPlayer stPlayer = new Defines.STPlayer();

                stPlayer.iTeamID = _cIn.ReadInt();
                stPlayer.iLicenseNumber = _cIn.ReadInt();
                stPlayer.ui64PlayerID = _cIn.ReadUint64();
                stPlayer.iTeamFormatIdx1 = (short)_cIn.ReadShort();
                // Both formation indexes get the single short read from the stream.
                stPlayer.iTeamFormatIdx2 = stPlayer.iTeamFormatIdx1;
                stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)_cIn.ReadByte();
                stPlayer.iCostLevel = _cIn.ReadByte();
                stPlayer.iMaxCostLevel = _cIn.ReadByte();
                stPlayer.iAge = (int)_cIn.ReadByte();
                stPlayer.iHeight = (int)_cIn.ReadByte();
                stPlayer.iWeight = _cIn.ReadByte();
                stPlayer.ePlayerNationID = (Defines.E_NATION)_cIn.ReadShort();
                stPlayer.byPlayingClubID = _cIn.ReadByte();
                stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)_cIn.ReadByte();
                stPlayer.iNationality = (int)_cIn.ReadShort();
                stPlayer.iResID = _cIn.ReadInt();

                // Dictionary.Add throws on a repeated player ID. This is outside any try, so a
                // duplicate ends the whole handler with an exception.
                dicPlayerLicence.Add(stPlayer.ui64PlayerID, stPlayer.iLicenseNumber);

                int[] aiEnchantValue1 = new int[24];
                int[] aiEnchantValue2 = new int[24];

                // The order of these three stat blocks is part of the format: base stats, then
                // position values, then enchant stats.
                AMiscGame.SetPlayerStat(stPlayer.eBestPosAbType, ref stPlayer.aiAbValues, ref _cIn);
                AMiscGame.SetPlayerPosition(ref stPlayer.afPosAbValues, ref _cIn);
                AMiscGame.SetPlayerStat(stPlayer.eBestPosAbType, ref stPlayer.aiAbValuesEnchant, ref _cIn);
                // I8 V2 û��: ����ġ ���� ī��Ʈ
                {
                    // The level comes from the first four enchant slots, before the two extra
                    // blocks below are added in. Worked numbers: a sum of 8 gives level 8 - 6 = 2,
                    // and a sum of 5 stays 5.
                    int nEnchantLevel = stPlayer.aiAbValuesEnchant[0] + stPlayer.aiAbValuesEnchant[1] 
                                            + stPlayer.aiAbValuesEnchant[2] + stPlayer.aiAbValuesEnchant[3];
                    stPlayer.iEnchantLevel = nEnchantLevel >= 6 ? nEnchantLevel - 6 : nEnchantLevel;
                }

                // Two 20-byte blocks are read only to move the cursor past them; their contents
                // are not used.
                byte[] dummy = _cIn.ReadBytes(20);
                byte[] dummy2 = _cIn.ReadBytes(20);

                AMiscGame.SetPlayerStat(stPlayer.eBestPosAbType, ref aiEnchantValue1, ref _cIn);
                AMiscGame.SetPlayerStat(stPlayer.eBestPosAbType, ref aiEnchantValue2, ref _cIn);
                // Each of the 24 enchant slots also gets the values of both extra stat blocks. For
                // example, 2 + 1 + 0 gives 3.
                for (int j = 0; j < 24; ++j)
                {
                    stPlayer.aiAbValuesEnchant[j] += aiEnchantValue1[j] + aiEnchantValue2[j];
                }

                int tmp_cnt = _cIn.ReadInt();
                // Every evaluation byte is read so the cursor stays aligned, but only as many as
                // aiEvaluation can hold are stored; the rest are dropped.
                for (int num = 0; num < tmp_cnt; ++num)
                {
                    int nEvaluation = (int)_cIn.ReadByte();
                    if (num < stPlayer.aiEvaluation.Length)
                    {
                        stPlayer.aiEvaluation[num] = nEvaluation;
                    }
                }

                Defines.STLeagueMatch.STMatchPlayer stMpPlayer = new Defines.STLeagueMatch.STMatchPlayer();
                // The per-match part of the record follows the player data, so Parser must run
                // after all the player fields above.
                stMpPlayer.Parser(ref _cIn);
                stMpPlayer.stPlayer = stPlayer;
                stMpPlayer.iTeamID = stPlayer.iTeamID;
                stMpPlayer.uiPlayerID = stPlayer.ui64PlayerID;

                // The player's health is set from the match condition value.
                stPlayer.iHealth = stMpPlayer.sCondition;

                if (stLeagueMatch.stTeam1.iTeamID == stMpPlayer.iTeamID)
                {
                    // ���� ����
                    if (stMOM1 == null)
                    {
                        stMOM1 = stMpPlayer;
                    }
                    // Because of <=, a later player with the same point total replaces the current
                    // pick, so ties go to the last player read.
                    if (stMOM1.fPoint <= stMpPlayer.fPoint) 
                        stMOM1 = stMpPlayer;

                    stLeagueMatch.listMatchPlayer1.Add(stMpPlayer);
                }
                else
                {
                    if (stMOM2 == null)
                    {
                        stMOM2 = stMpPlayer;
                    }
                    if (stMOM2.fPoint <= stMpPlayer.fPoint)
                        stMOM2 = stMpPlayer;

                    stLeagueMatch.listMatchPlayer2.Add(stMpPlayer);
                }
            }

            // MOM ����
            if ((stMOM1 != null) && (stMOM2 != null))
            {
                // Only one man of the match is flagged, and only when both teams have players. The
                // winning team's best player gets it; on a draw the higher point total wins. With
                // equal points in a draw, team 2's player gets it.
                if (stLeagueMatch.stTeam1.byGOAL > stLeagueMatch.stTeam2.byGOAL)
                    stMOM1.bMom = true;
                else if (stLeagueMatch.stTeam1.byGOAL < stLeagueMatch.stTeam2.byGOAL)
                    stMOM2.bMom = true;
                else
                {
                    if (stMOM1.fPoint > stMOM2.fPoint)
                        stMOM1.bMom = true;
                    else
                        stMOM2.bMom = true;

                }
            }

            {
                // ������ ��̶�..
                for (int i = 0; i < stLeagueMatch.listGoal.Count; ++i)
                {
                    // ����̸� �ٿ�����!
                    stLeagueMatch.listGoal[i].SetName(dicPlayerLicence);
                }

                // Names can be set only now, because scorers may appear in the stream after their
                // goal entries, and so the licence map must be complete first.
                for (int i = 0; i < stLeagueMatch.listExtraGoal.Count; ++i)
                {
                    stLeagueMatch.listExtraGoal[i].SetName(dicPlayerLicence);
                }
            }
        }

        // These fields follow the player block in fixed order: two reward bytes, two user numbers,
        // two emblem shorts.
        stLeagueMatch.iReward1 = (int)_cIn.ReadByte();   // Reward1
        stLeagueMatch.iReward2 = (int)_cIn.ReadByte();  // Reward2
        stLeagueMatch.stTeam1.iUserNumber = _cIn.ReadInt(); // iUID1
        stLeagueMatch.stTeam2.iUserNumber = _cIn.ReadInt();    // iUID2
        stLeagueMatch.stTeam1.iEmblem = (int)_cIn.ReadShort();   // iEmblem1
        stLeagueMatch.stTeam2.iEmblem = (int)_cIn.ReadShort();   // iEmblem2
        // The two trailing ints are read only to consume them; their values are not used.
        _cIn.ReadInt() ; // compensation
        _cIn.ReadInt() ; // EPL compensation

        // The result's schedule entry is looked up in the shared list by game ID and schedule ID.
        Defines.STSchedule stSchedule = SharedData.listSchedule.Find(delegate(Defines.STSchedule element) 
        {
            return (element.iGameID == nGamesId && element.iScheduleID == nScheduleId);
        });
        if (null == stSchedule)
        {
            // If no entry matches, the league schedule is requested again from the cache service.
            // The result is still handed on below without waiting for it.
            BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);
        }

        try
        {
            // The match report goes to whichever scene is active, chosen by name. An MPGame scene
            // reaches it through the SMatch singleton, and only if that exists. Exceptions from
            // the scenes are swallowed and the method returns true.
            if ("SSchedule".CompareTo(GetScene().name) == 0)
            {
                ((SSchedule)GetScene()).ResponseLeagueMatchResult(nGamesId, nScheduleId, 
                    stLeagueMatch);
            }
            else if ("SMatch".CompareTo(GetScene().name) == 0)
            {
                ((SMatch)GetScene()).ResponseLeagueMatchResult(stLeagueMatch);
            }
            else if ("MPGame".CompareTo(GetScene().name) == 0)
            {
                if (null != SMatch._this)
                    SMatch._this.ResponseLeagueMatchResult(stLeagueMatch);
            }
        }
        catch 
        {
            // Ŭ���̾�Ʈ�� �����
            return true;
        }
        

        return true;
    }

    /// <summary>
    /// Parses another team's profile and players and gives the STTeamInfo to the active scene. With
    /// an empty buffer, a default STTeamInfo is still sent, so scenes must cope with empty fields.
    /// </summary>
    public override bool ResponseOtherTeamInfo(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers)
    {
        Defines.STTeamInfo stTeamInfo = new Defines.STTeamInfo();
        if (0 != lLen)
        {
            _cIn.SetBuffer(pcBuffers);

            stTeamInfo.iTeamID = _cIn.ReadInt();
            stTeamInfo.iUserNumber = _cIn.ReadInt();
            // The name is read as an int length and then that many characters.
            stTeamInfo.strTeamName = _cIn.ReadString(_cIn.ReadInt());
            stTeamInfo.eNationID = (Defines.E_NATION)_cIn.ReadShort();
            stTeamInfo.iCityID = (int)_cIn.ReadByte();
            stTeamInfo.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
            stTeamInfo.iGameLevel = _cIn.ReadInt();
            stTeamInfo.iGameNode = _cIn.ReadInt();
            stTeamInfo.iFPoint = _cIn.ReadInt();
            stTeamInfo.iRealFPonint = _cIn.ReadInt();
            stTeamInfo.iSalaryCap = _cIn.ReadInt();
            stTeamInfo.iDPoint = _cIn.ReadInt();
            stTeamInfo.iMaxPlayerCount = _cIn.ReadShort();
            stTeamInfo.iMaxInvenSlotCount = _cIn.ReadInt();
            stTeamInfo.iBJ = _cIn.ReadInt();
            // Each formation is read as a byte array with an int length prefix and then decoded;
            // the raw bytes are kept as well.
            stTeamInfo.abyFormation1 = _cIn.ReadBytes(_cIn.ReadInt());
            stTeamInfo.abyFormation2 = _cIn.ReadBytes(_cIn.ReadInt());
            stTeamInfo.stFmtFormation1 = AMiscGame.FmtDecodeFormation(stTeamInfo.abyFormation1, false);
            stTeamInfo.stFmtFormation2 = AMiscGame.FmtDecodeFormation(stTeamInfo.abyFormation2, false);
            stTeamInfo.iUniform = _cIn.ReadShort();
            stTeamInfo.iEmblem = _cIn.ReadShort();
            stTeamInfo.iTeamColorLeague1 = (int)_cIn.ReadShort();
            stTeamInfo.iTeamColorLeague2 = (int)_cIn.ReadShort();
            stTeamInfo.iTeamColorFree1 = (int)_cIn.ReadShort();
            stTeamInfo.iTeamColorFree2 = (int)_cIn.ReadShort();

            stTeamInfo.listPlayer = new List<Defines.STPlayer>();
            // The player count here is one byte, so this response carries at most 255 players.
            int nCnt = _cIn.ReadByte();
            for (int i = 0; i < nCnt; ++i)
            {
                stTeamInfo.listPlayer.Add(AMiscGame.CreatePlayer(ref _cIn));
            }

            stTeamInfo.byIsFriend = _cIn.ReadByte();

            // The start offsets 0 to 20, step 4, split a 24-slot array into six groups of four.
            int[] aiArray = new int[] { 0, 4, 8, 12, 16, 20 };
            int[] aiTeamColor1 = new int[24];
            int[] aiTeamColor2 = new int[24];
            // Four passes read 96 bytes in total. Each colour array gets a base value and then an
            // added bonus per slot: for example, bytes 3 and then 2 leave 5 in that slot. Array 1
            // is filled completely before array 2.
            for (int i = 0; i < aiArray.Length; ++i)
            {
                ResponseMatchInfoSetTeamColor1(aiArray[i], ref aiTeamColor1, ref _cIn);
            }
            for (int i = 0; i < aiArray.Length; ++i)
            {
                ResponseMatchInfoSetTeamColor2(aiArray[i], ref aiTeamColor1, ref _cIn);
            }
            for (int i = 0; i < aiArray.Length; ++i)
            {
                ResponseMatchInfoSetTeamColor1(aiArray[i], ref aiTeamColor2, ref _cIn);
            }
            for (int i = 0; i < aiArray.Length; ++i)
            {
                ResponseMatchInfoSetTeamColor2(aiArray[i], ref aiTeamColor2, ref _cIn);
            }

            // After both arrays are built, every player gets copies of the same two arrays in
            // groups of four.
            for (int i = 0; i < stTeamInfo.listPlayer.Count; ++i)
            {
                Defines.STPlayer stPlayer = stTeamInfo.listPlayer[i];
                for (int j = 0; j < aiArray.Length; ++j)
                {
                    ResponseMatchInfoSetAbValueTeamColor(aiArray[j], ref stPlayer, ref aiTeamColor1, ref aiTeamColor2, ref _cIn);
                }
            }
        }

        try
        {
            if ("SClubInfo".CompareTo(GetScene().name) == 0)
            {
                ((SClubInfo)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
            }
            else if ("SMatch".CompareTo(GetScene().name) == 0)
            {
                ((SMatch)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
            }
            else if ("SHome".CompareTo(GetScene().name) == 0)
            {
                ((SHome)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
            }
            else if ("SRank".CompareTo(GetScene().name) == 0)
            {
                ((SRank)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
            }
            else if ("SRegular".CompareTo(GetScene().name) == 0)
            {
                ((SRegular)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
            }
        }
        catch 
        {
            // Ŭ���̾�Ʈ�� �����
            return true;
        }

        return true;
    }

    /// <summary>
    /// Parses the same layout and sends it to the same scenes as ResponseOtherTeamInfo, for the
    /// second protocol variant.
    /// </summary>
    public override bool ResponseOtherTeamInfo2(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers)
    {
        Defines.STTeamInfo stTeamInfo = new Defines.STTeamInfo();
        if (0 != lLen)
        {
            _cIn.SetBuffer(pcBuffers);

            stTeamInfo.iTeamID = _cIn.ReadInt();
            stTeamInfo.iUserNumber = _cIn.ReadInt();
            stTeamInfo.strTeamName = _cIn.ReadString(_cIn.ReadInt());
            stTeamInfo.eNationID = (Defines.E_NATION)_cIn.ReadShort();
            stTeamInfo.iCityID = (int)_cIn.ReadByte();
            stTeamInfo.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
            stTeamInfo.iGameLevel = _cIn.ReadInt();
            stTeamInfo.iGameNode = _cIn.ReadInt();
            stTeamInfo.iFPoint = _cIn.ReadInt();
            stTeamInfo.iRealFPonint = _cIn.ReadInt();
            stTeamInfo.iSalaryCap = _cIn.ReadInt();
            stTeamInfo.iDPoint = _cIn.ReadInt();
            stTeamInfo.iMaxPlayerCount = _cIn.ReadShort();
            stTeamInfo.iMaxInvenSlotCount = _cIn.ReadInt();
            stTeamInfo.iBJ = _cIn.ReadInt();
            stTeamInfo.abyFormation1 = _cIn.ReadBytes(_cIn.ReadInt());
            stTeamInfo.abyFormation2 = _cIn.ReadBytes(_cIn.ReadInt());
            stTeamInfo.stFmtFormation1 = AMiscGame.FmtDecodeFormation(stTeamInfo.abyFormation1, false);
            stTeamInfo.stFmtFormation2 = AMiscGame.FmtDecodeFormation(stTeamInfo.abyFormation2, false);
            stTeamInfo.iUniform = _cIn.ReadShort();
            stTeamInfo.iEmblem = _cIn.ReadShort();
            stTeamInfo.iTeamColorLeague1 = (int)_cIn.ReadShort();
            stTeamInfo.iTeamColorLeague2 = (int)_cIn.ReadShort();
            stTeamInfo.iTeamColorFree1 = (int)_cIn.ReadShort();
            stTeamInfo.iTeamColorFree2 = (int)_cIn.ReadShort();

            stTeamInfo.listPlayer = new List<Defines.STPlayer>();
            int nCnt = _cIn.ReadByte();
            for (int i = 0; i < nCnt; ++i)
            {
                stTeamInfo.listPlayer.Add(AMiscGame.CreatePlayer(ref _cIn));
            }

            stTeamInfo.byIsFriend = _cIn.ReadByte();

            // Uses the same six groups of four over 24 slots, with base bytes first and then added
            // bytes, as in ResponseOtherTeamInfo.
            int[] aiArray = new int[] { 0, 4, 8, 12, 16, 20 };
            int[] aiTeamColor1 = new int[24];
            int[] aiTeamColor2 = new int[24];
            for (int i = 0; i < aiArray.Length; ++i)
            {
                ResponseMatchInfoSetTeamColor1(aiArray[i], ref aiTeamColor1, ref _cIn);
            }
            for (int i = 0; i < aiArray.Length; ++i)
            {
                ResponseMatchInfoSetTeamColor2(aiArray[i], ref aiTeamColor1, ref _cIn);
            }
            for (int i = 0; i < aiArray.Length; ++i)
            {
                ResponseMatchInfoSetTeamColor1(aiArray[i], ref aiTeamColor2, ref _cIn);
            }
            for (int i = 0; i < aiArray.Length; ++i)
            {
                ResponseMatchInfoSetTeamColor2(aiArray[i], ref aiTeamColor2, ref _cIn);
            }

            for (int i = 0; i < stTeamInfo.listPlayer.Count; ++i)
            {
                Defines.STPlayer stPlayer = stTeamInfo.listPlayer[i];
                for (int j = 0; j < aiArray.Length; ++j)
                {
                    ResponseMatchInfoSetAbValueTeamColor(aiArray[j], ref stPlayer, ref aiTeamColor1, ref aiTeamColor2, ref _cIn);
                }
            }
        }

        try
        {
            if ("SClubInfo".CompareTo(GetScene().name) == 0)
            {
                ((SClubInfo)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
            }
            else if ("SMatch".CompareTo(GetScene().name) == 0)
            {
                ((SMatch)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
            }
            else if ("SHome".CompareTo(GetScene().name) == 0)
            {
                ((SHome)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
            }
            else if ("SRank".CompareTo(GetScene().name) == 0)
            {
                ((SRank)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
            }
            else if ("SRegular".CompareTo(GetScene().name) == 0)
            {
                ((SRegular)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
            }
        }
        catch
        {
            // Ŭ���̾�Ʈ�� �����
            return true;
        }

        return true;
    }

    /// <summary>
    /// Assigns four consecutive bytes from cIn to aiTeamColor starting at iIndex, overwriting the
    /// old values. With a 24-slot array, iIndex must be 20 or less.
    /// </summary>
    private void ResponseMatchInfoSetTeamColor1(int iIndex, ref int[] aiTeamColor, ref CIn cIn)
    {
        int nLoopCount = 0;
        while (nLoopCount < 4)
        {
            aiTeamColor[iIndex] = (int)cIn.ReadByte();
            nLoopCount++;
            iIndex++;
        }
    }

    /// <summary>
    /// Adds four consecutive bytes to the values already in the slots, so it must run after
    /// ResponseMatchInfoSetTeamColor1 for the same group.
    /// </summary>
    private void ResponseMatchInfoSetTeamColor2(int iIndex, ref int[] aiTeamColor, ref CIn cIn)
    {
        int nLoopCount = 0;
        while (nLoopCount < 4)
        {
            aiTeamColor[iIndex] += (int)cIn.ReadByte();
            nLoopCount++;
            iIndex++;
        }
    }

    /// <summary>
    /// Copies one group of four slots from the league and free colour arrays into the player's
    /// matching arrays. It reads nothing from cIn, so it does not move the cursor.
    /// </summary>
    private void ResponseMatchInfoSetAbValueTeamColor(int iIndex, ref Defines.STPlayer stPlayer, ref int[] aiLeagueTeamColor, ref int[] aiFreeTeamColor, ref CIn cIn)
    {
        int nLoopCount = 0;
        while (nLoopCount < 4)
        {
            stPlayer.aiAbValuesLeagueTeamColor[iIndex] = aiLeagueTeamColor[iIndex];
            stPlayer.aiAbValuesFreeTeamColor[iIndex] = aiFreeTeamColor[iIndex];

            nLoopCount++;
            iIndex++;
        }
    }

    /// <summary>
    /// Accepts the charge result and does nothing with it.
    /// </summary>
    public override bool ResponseBillingCharge2(int nStoreItemID, int nAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt, int nChargeGoldenBall, int nTotalGoldenBall, int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint, int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
    {
        return true;
    }

    /// <summary>
    /// Accepts the error and does nothing with it.
    /// </summary>
    public override bool ResponseBillingChargeError2(int enumResult, int nStoreItemID, int nAppStoreItemID)
    {
        return true;
    }

    /// <summary>
    /// Forwards the prediction to MPGame when it exists, then calls AMisc.Progress(false, true, -1)
    /// whether or not the forward happened.
    /// </summary>
    public override bool ResponseSimpleToTo(int nGamesId, int nScheduleId, int nGamesType, byte byPredictedResult)
    {
        if(null != MPGame._this)
        {
            MPGame._this.ResponseSimpleToTo(nGamesId, nScheduleId, nGamesType, byPredictedResult);
        }
        AMisc.Progress(false, true, -1);
        return true;

    }

    /// <summary>
    /// Passes the currency totals to SSetting, and only while that screen is open.
    /// </summary>
    public override bool ResponseProperty(int nGoldenBall, int nRealGoldenBall, int nFund, int nRealFund, int nDPoint, int nSocialPoint, int nRealDPoint)
    {
        if (null != SSetting._this)
        {
            SSetting._this.ResponseProperty(nGoldenBall, nRealGoldenBall, nFund, nRealFund, nDPoint, nSocialPoint, nRealDPoint);
        }

        return true;
    }

    /// <summary>
    /// Forwards the login result straight to Intro51LoginWeb, without checking for a live instance.
    /// </summary>
    public override bool ResponseAfricaLogin(int enumResult, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
    {
        Intro51LoginWeb.ResponseAfricaLogin(enumResult, _lenLoginID, _pLoginID, _LenToken, _pLoginToken);
        return true;
    }

    /// <summary>
    /// The friend team ID is not passed on; the panel is only told that the present was sent.
    /// </summary>
    public override bool ResponseSendPresendToFriend(int nFriendTeamId)
    {
        if( null != HomeFriendsLinePenel._this)
        {
            HomeFriendsLinePenel._this.ResponseSendPresentToFriend();
        }
        return true;
    }

    /// <summary>
    /// This overload tells the panel 0 as the invite total.
    /// </summary>
    public override bool ResponseInviteToFriend(int nFriendLoginId)
    {
        if( null != HomeFriendsLinePenel._this)
        {
            HomeFriendsLinePenel._this.ResponseInviteToFriend(0);
        }
        return true;
    }

    /// <summary>
    /// This overload passes the server's invite total to the panel. The panel is tested with
    /// Unity's bool conversion rather than a null compare.
    /// </summary>
    public override bool ResponseInviteToFriend(int nLenLoginId, byte[] pchLoginId, int nTotalInviteCount)
    {
        if (HomeFriendsLinePenel._this)
        {
            HomeFriendsLinePenel._this.ResponseInviteToFriend(nTotalInviteCount);
        }
        return true;
    }

    /// <summary>
    /// Parses the friend list and the total invite count for HomeFriendsLinePenel. A zero length
    /// returns false without reading.
    /// </summary>
    public override bool ResponseListFriend2(int nLenFriendInfo, byte[] pszFriendInfo)
    {
        if (nLenFriendInfo == 0)
            return false;

        _cIn.SetBuffer(pszFriendInfo);

        List<Defines.STFriend> listFriend = new List<Defines.STFriend>();

        // The count is read as an unsigned int and cast to int. A value above int.MaxValue turns
        // negative and the loop reads no friends.
        int iCount = (int)_cIn.ReadUint();
        for (int i = 0; i < iCount; i++)
        {
            Defines.STFriend stFriend = new Defines.STFriend();
            stFriend._iFriendTeamID = _cIn.ReadInt();
            stFriend._iFriendUserNumber = _cIn.ReadInt();
            stFriend._strFriendLoginID = _cIn.ReadString(_cIn.ReadInt());
            stFriend._strFriendTeamName = _cIn.ReadString(_cIn.ReadInt());
            stFriend._sFriendEmblemID = _cIn.ReadShort();
            stFriend._iLastConnectTime = _cIn.ReadInt();
            stFriend._byFriendType = _cIn.ReadByte();
            stFriend._byFriendAllow = _cIn.ReadByte();
            stFriend._iFriendAllowDate = _cIn.ReadInt();
            stFriend._iFriendRegDate = _cIn.ReadInt();
            stFriend._iSocialSendDate = _cIn.ReadInt();
            stFriend._iFriendlyLeagueDate = _cIn.ReadInt();
            stFriend._byFriendAllowType = _cIn.ReadByte();          // ģ��ģ������Ÿ��
            stFriend._lInviteTime = _cIn.ReadInt();           // ģ��ģ���ʴ�����

            string[] strStart = { stFriend._strFriendLoginID };
            // A login ID with exactly one '@' is split into a platform type and a platform ID, so
            // "x@y" gives "x" and "y". IDs with no '@' or with several leave both fields unset.
            string[] s1 = strStart[0].Split('@');
            if (s1 != null && s1.Length == 2)
            {
                stFriend._strPlatformType = s1[0];
                stFriend._strPlatformID = s1[1];
            }

            listFriend.Add(stFriend);
        }

        // One byte between the list and the invite count is read only to move past it.
        _cIn.ReadByte();        // �ؿ��̻�

        int iTotalInviteCount = _cIn.ReadInt();

        if (HomeFriendsLinePenel._this)
        {
            HomeFriendsLinePenel._this.ResponseListFriend2(listFriend, iTotalInviteCount);
        }



        return true;
    }

    /// <summary>
    /// Reads an int count and then an achievement ID, current progress and goal progress for each
    /// entry. There is no empty-buffer check, unlike the other list handlers.
    /// </summary>
    public override bool ResponseListMissionPreceed(uint lLen, byte[] pcBuffers)
    {
        _cIn.SetBuffer(pcBuffers);

        int iCount = _cIn.ReadInt();

        List<HomeAchievements.STMissionPreceed> listMissionPreceed = new List<HomeAchievements.STMissionPreceed>();

        for (int i = 0; i < iCount; i++)
        {
            HomeAchievements.STMissionPreceed stItem = new HomeAchievements.STMissionPreceed();
            stItem._iAchievementID = _cIn.ReadInt();
            stItem._icurPreceed = _cIn.ReadInt();
            stItem._igoalPreceed = _cIn.ReadInt();

            listMissionPreceed.Add(stItem);
        }

        if (HomeAchievements._this != null)
        {
            HomeAchievements._this.ResponseListMissionPreceed(listMissionPreceed);
        }

        return true;
    }

        

    public override bool ResponseBillingCheck_2(int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum)
    {
        // Both IDs are decoded as UTF-8 using only the stated lengths, so any bytes beyond them in
        // the arrays are ignored.
        string strAppStoreItemID = System.Text.Encoding.UTF8.GetString(pszAppStoreItemID, 0, nLenAppStoreItemID);
        string strOrderID = System.Text.Encoding.UTF8.GetString(pszOrderNum, 0, nLenOrderNum);

        // The store item's currency value comes from the shared item list, matched by store item
        // ID.
        Defines.STItems stItem = SharedData.listItems.Find(delegate(Defines.STItems element) 
        {
            return (element._iItemID == nStoreItemID);
        });

        // Any non-zero LINE_BILLING_DEBUG value from Lua turns on debug mode for the purchase.
        bool bDebug = T3Lua.GetInt("LINE_BILLING_DEBUG") != 0 ? true : false;

        // strCPID �� 8�ڸ� �����ִ�. CPID-> "itemID+������ȣ" �̸� 4+9 = 13��. 15�ڸ��� "A+CPID" �ϸ� ����
        string strCPID = "FCMM_GG";
        Debug2.Log(">>>> T3LinePlugin.InAppPurchase >> Time.fixedTime:" + Time.fixedTime.ToString()
                + ", strStoreItemID:" + strAppStoreItemID
                + ", _iCurrencyValue:" + stItem._strCurrencyValue
                + ", strOrderID:" + strOrderID
                + ", strCPID:" + strCPID
                + ", currency:" + SharedData.stAuthLine.currency
                + ", location:" + SharedData.stAuthLine.location
                + ", bDebug:" + bDebug);

        // Time.fixedTime as a string is the first argument to the purchase call, next to the item,
        // price, order, CPID and the LINE auth currency and location.
        T3LinePlugin.InAppPurchase(Time.fixedTime.ToString(), strAppStoreItemID, stItem._strCurrencyValue, strOrderID, strCPID, SharedData.stAuthLine.currency, SharedData.stAuthLine.location, bDebug);

        // The item and order IDs are saved in the shared receipt after the purchase call has been
        // made.
        SharedData.stReceipt.AppStoreItemID = strAppStoreItemID;
        SharedData.stReceipt.OrderNum = strOrderID;

        return true;
    }

    /// <summary>
    /// Passes the new golden-ball total to the shop, ignoring any exception it throws, and then
    /// calls AMisc.Progress(false, true, -1) in every case.
    /// </summary>
    public override bool ResponseBillingCharge_2(int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt, int nChargeGoldenBall, int nTotalGoldenBall, int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint, int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
    {
        try
        {
            if (null != SShop._this)
                SShop._this.ResponseBillingCharge(nStoreItemID, nTotalGoldenBall);
        }
        catch
        {
        }

        AMisc.Progress(false, true, -1);

        return true;
    }
}
