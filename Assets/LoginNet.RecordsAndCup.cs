/*
 * Handles server replies about matches, match rewards, records, league schedules, tables and
 * rankings, mission and quest completion, cups and card power-ups. Most handlers that get a byte
 * buffer load it into the shared reader _cIn with SetBuffer. They then read fields strictly in the
 * order the server wrote them, so every read has to stay in step, including optional blocks chosen
 * by a type or result byte, or all later fields shift. Parsed values go into Defines structures
 * and are handed to the open screen, found through a static _this instance or by checking the
 * current scene name before a cast. Several handlers wrap the screen call in an empty catch, and
 * every handler returns true except ResponseLeagueRankingInfo, which returns false for an empty
 * buffer.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class LoginNet : BaseNet {
    /// <summary>
    /// Passes match info to MP1 only when the game id, schedule id and buffer size are all nonzero,
    /// so a reply with any of them at zero updates nothing on that screen. The method returns true
    /// whether or not MP1 exists and whether or not a call inside throws.
    /// </summary>
    public override bool ResponseMatchInfo2(int nGamesId, int nScheduleId, int nGamesType, int lSizeMatchInfo, byte[] pcMatchInfoBuffers, short iUniform1, short iUniform2, byte byPredictedResult, int nTeamType1, int nTeamType2) {
        try {
            if (null != MP1._this) {
                if (0 != nGamesId && 0 != nScheduleId && 0 != lSizeMatchInfo) {
                    MP1._this.ResponseMatchInfo(nGamesId, nScheduleId, lSizeMatchInfo, pcMatchInfoBuffers, iUniform1, iUniform2, byPredictedResult, nTeamType1, nTeamType2);
                }
                // Runs whenever MP1 exists, even when the match data above was skipped for a zero
                // id or size.
                AMisc.Progress(false, true, -1);
            }
		}
		catch {
		}
		
		return true;
	}

    /// <summary>
    /// Builds one item list from two buffers, the items from pcItemsBuffer first and then those
    /// from pcItemsBufferToto. It then passes the list with the fund and DPoint amounts to the
    /// schedule or match screen. Each buffer has the same layout: a one-byte count followed by that
    /// many int item ids. An empty length skips its buffer, so either part or both can add nothing.
    /// </summary>
    public override bool ResponseMatchReward(int nGamesId, int nScheduleId, int nGamesType, byte byRet, int nFund, int nDPoint, int nTotalFund, int nTotalDPoint, uint lLenItems, byte[] pcItemsBuffer, uint lLenItemsToto, byte[] pcItemsBufferToto, int nFundBuff, int nDPointBuff) {
        List<Defines.STItems> listItems = new List<Defines.STItems>();
        if (0 != lLenItems) {
            _cIn.SetBuffer(pcItemsBuffer);
            // The count is a single byte, so one buffer can list at most 255 ids.
            int byNUM = _cIn.ReadByte();
            for (int i = 0; i < byNUM; ++i) {
                int nItemID = _cIn.ReadInt();

                // Each id is matched against SharedData.listItems and the first matching entry is
                // added. An id with no match is dropped, so the list can be shorter than the
                // count. An id sent twice adds the same entry twice.
                Defines.STItems stItem = SharedData.listItems.Find(delegate(Defines.STItems element) {
                    return element._iItemID == nItemID;
                });
                if (null != stItem) {
                    listItems.Add(stItem);
                }
            }
        }
        if (0 != lLenItemsToto) {
            // Replaces the first buffer in the shared reader. This is only safe here because the
            // first loop has already read everything it needs.
            _cIn.SetBuffer(pcItemsBufferToto);

            int byNUM = _cIn.ReadByte();
            for (int i = 0; i < byNUM; ++i) {
                int nItemID = _cIn.ReadInt();

                Defines.STItems stItem = SharedData.listItems.Find(delegate(Defines.STItems element) {
                    return element._iItemID == nItemID;
                });
                if (null != stItem) {
                    listItems.Add(stItem);
                }
            }
        }

        try {
            if (null != SSchedule._this) {
                // SSchedule is tried first. SMatch gets the reward only when no SSchedule instance
                // exists, and if neither exists the parsed items are discarded.
                SSchedule._this.ResponseMatchReward(nGamesId, nScheduleId, byRet, nFund, nDPoint, nTotalFund, nTotalDPoint, listItems, nFundBuff, nDPointBuff);
            } else if (null != SMatch._this) {
                SMatch._this.ResponseMatchReward(nGamesId, nScheduleId, byRet, nFund, nDPoint, nTotalFund, nTotalDPoint, listItems, nFundBuff, nDPointBuff);
            }
        } catch {
        }

		return true;
	}
    /// <summary>
    /// 팀 전술, 포메이션, 팀 컬러 변경 패킷 수신부.
    /// </summary>
    /// <param name="byLineUp"></param>
    /// <returns></returns>
    public override bool ResponseTeamTacticAndPositionAndTeamColor(byte byLineUp) {
        try {
            // Checking the scene name before the cast means the cast only runs on the SSquad
            // scene. Any other scene ignores this reply.
            if (GetScene().name.CompareTo("SSquad") == 0) {
                ((SSquad)GetScene()).ResponseTeamTacticAndPositionAndTeamColor();
            }
		}
		catch {
		}
		
		return true;
	}

    /// <summary>
    /// The buffer holds an int count of rank rows, each with two ints and two shorts. After those
    /// comes an int count of record rows. With an empty buffer both lists stay empty and are still
    /// handed to SRecordInfo, so that screen must accept empty lists.
    /// </summary>
    public override bool ResponseTotalRecordInfo(uint lLen, byte[] pcBuffers) {
        List<Defines.STTotalRecordRank> listTotalRecordRank = new List<Defines.STTotalRecordRank>();
        List<Defines.STTotalRecordInfo> listTotalRecordInfo = new List<Defines.STTotalRecordInfo>();
        if (0 != lLen) {
            _cIn.SetBuffer(pcBuffers);

            int iTotalRecordRankCount = _cIn.ReadInt();
            for (int i = 0; i < iTotalRecordRankCount; ++i) {
                Defines.STTotalRecordRank stTotalRecordRank = new Defines.STTotalRecordRank();
                stTotalRecordRank.iGameType = _cIn.ReadInt();
                stTotalRecordRank.iGameLevel = _cIn.ReadInt();
                stTotalRecordRank.iRank1Count = _cIn.ReadShort();
                stTotalRecordRank.iRank2Count = _cIn.ReadShort();
                listTotalRecordRank.Add(stTotalRecordRank);
            }
            int iTotalRecordInfoCount = _cIn.ReadInt();
            for (int i = 0; i < iTotalRecordInfoCount; ++i) {
                Defines.STTotalRecordInfo stTotalRecordInfo = new Defines.STTotalRecordInfo();
                stTotalRecordInfo.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
                stTotalRecordInfo.iGameLevel = _cIn.ReadInt();
                stTotalRecordInfo.iTotalGames = _cIn.ReadShort();
                stTotalRecordInfo.iTotalWin = _cIn.ReadShort();
                stTotalRecordInfo.iTotalDraw = _cIn.ReadShort();
                // Losses are not sent and are derived from the other counts. For example, 10 games
                // with 6 wins and 1 draw gives 3 losses.
                stTotalRecordInfo.iTotalLose = stTotalRecordInfo.iTotalGames - stTotalRecordInfo.iTotalWin - stTotalRecordInfo.iTotalDraw;
                if (0 != stTotalRecordInfo.iTotalGames) {
                    // The win rate is a whole percentage, truncated by the int cast. For example,
                    // 2 wins in 3 games gives 66.66, stored as 66. With zero games the rate is
                    // forced to 0 rather than divided.
                    stTotalRecordInfo.iTotalRate = (int)(stTotalRecordInfo.iTotalWin * 100.0f / stTotalRecordInfo.iTotalGames);
                } else {
                    stTotalRecordInfo.iTotalRate = 0;
                }
                // The derived loss and rate values consume no bytes, so the next short after draws
                // in the stream is goals, followed by conceded, points and season count.
                stTotalRecordInfo.iTotalGoal = _cIn.ReadShort();
                stTotalRecordInfo.iTotalConc = _cIn.ReadShort();
                stTotalRecordInfo.iTotalPoint = _cIn.ReadShort();
                stTotalRecordInfo.iTotalSeasonCount = _cIn.ReadShort();
                listTotalRecordInfo.Add(stTotalRecordInfo);
            }
        }

        try {
            if (GetScene().name.CompareTo("SRecordInfo") == 0) {
                ((SRecordInfo)GetScene()).ResponseTotalRecordInfo(listTotalRecordRank, listTotalRecordInfo);
            }
        } catch {
        }

        return true;
    }
    #region Game - Relation - Other Start

    /// <summary>
    /// Reads another team's league schedule: a byte day, a ushort game count, then one fixed block
    /// per game. Inside each block the team name is length-prefixed, and a result byte decides
    /// whether score and reward bytes follow. The result reaches the screen only when the current
    /// scene is SScheduleOther.
    /// </summary>
    public override bool ResponseOtherLeagueSchedule2(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers) {
        Defines.STOtherLeagueSchedule stOtherLeagueSchedule = new Defines.STOtherLeagueSchedule();
        // With an empty buffer the struct is passed on without its day, game count or list being
        // filled in here.
        if (0 != lLen) {
            _cIn.SetBuffer(pcBuffers);

            stOtherLeagueSchedule.byDay = _cIn.ReadByte();
            stOtherLeagueSchedule.iGames = _cIn.ReadUshort();
            stOtherLeagueSchedule.listSchedule = new List<Defines.STSchedule>();
            for (int i = 0; i < stOtherLeagueSchedule.iGames; ++i) {
                Defines.STSchedule stSchedule = new Defines.STSchedule();
                stSchedule.iGameID = _cIn.ReadInt();
                stSchedule.iScheduleID = _cIn.ReadInt();
                stSchedule.lTime = _cIn.ReadUint();
                // Keeps both the raw uint time and a T3Time built from it on the same entry.
                stSchedule.time = new T3Time(stSchedule.lTime);

                stSchedule.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
                stSchedule.iGameLevel = _cIn.ReadInt();
                stSchedule.iGameNode = _cIn.ReadInt();
                stSchedule.usRound = _cIn.ReadUshort();

                stSchedule.eHomeAway = (Defines.E_HOMEAWAY)_cIn.ReadByte();

                // The inner ReadInt runs before ReadString, so the int length is taken from the
                // stream first and then that many units of name follow.
                stSchedule.strTeamName = _cIn.ReadString(_cIn.ReadInt());
                stSchedule.uiTeamID = _cIn.ReadUint();
                stSchedule.iBJ = _cIn.ReadInt();
                stSchedule.iUserNumber = _cIn.ReadInt();
                stSchedule.iEmblem = _cIn.ReadShort();

                stSchedule.eResult = (Defines.E_RESULT)_cIn.ReadByte();
                // Only a RESULT entry carries two goal bytes and a reward icon byte. For any other
                // result those bytes are absent, so reading them would shift every field of the
                // following games. Non-result entries get the HIDE icon instead.
                switch (stSchedule.eResult) {
                case Defines.E_RESULT.RESULT: {
                    stSchedule.byGoal1 = _cIn.ReadByte();
                    stSchedule.byGoal2 = _cIn.ReadByte();

                    stSchedule.eReward = (Defines.E_REWARD_ICON)_cIn.ReadByte();
                } break;
                default: {
                    stSchedule.eReward = Defines.E_REWARD_ICON.HIDE;
                } break;
                }

                stOtherLeagueSchedule.listSchedule.Add(stSchedule);
            }
        }

        try {
            if (GetScene().name.CompareTo("SScheduleOther") == 0) {
                ((SScheduleOther)GetScene()).ResponseOtherLeagueSchedule(stOtherLeagueSchedule);
            }
        } catch {
        }

        return true;
    }

    public override bool ResponseOtherLeagueTable(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers) {
        return true;
    }
	
    /// <summary>
    /// Reads league rows, derives draws, goal difference and points for each, sorts the rows with
    /// sortRank and then assigns ranks that are shared on ties.
    /// </summary>
    public override bool ResponseOtherLeagueTable2(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers) {
        List<Defines.STLeagueTable> listLeagueTable= new List<Defines.STLeagueTable>();
        if (0 != lLen) {
            _cIn.SetBuffer(pcBuffers);

            // The row count is an unsigned 16-bit value, so it is never negative.
            ushort b = _cIn.ReadUshort();
            for (int i = 0; i < b; ++i) {
                Defines.STLeagueTable stLeagueTable = new Defines.STLeagueTable();

                stLeagueTable.uiTeamID = _cIn.ReadUint();
                stLeagueTable.iBJ = _cIn.ReadInt();
                stLeagueTable.iUserNumber = _cIn.ReadInt();
                // The name length comes as its own int just before the name text.
                int iTeamNameLength = _cIn.ReadInt();
                stLeagueTable.strTeamName = _cIn.ReadString(iTeamNameLength);
                stLeagueTable.eGamesType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
                stLeagueTable.sGames = _cIn.ReadShort();
                stLeagueTable.sWin = _cIn.ReadShort();
                stLeagueTable.sLose = _cIn.ReadShort();
                stLeagueTable.sGoals = _cIn.ReadShort();
                stLeagueTable.sConc = _cIn.ReadShort();

                // Draws are derived as games minus wins minus losses. For example, 10 games with 6
                // wins and 3 losses gives 1 draw.
                stLeagueTable.sDraw = (byte)(stLeagueTable.sGames - stLeagueTable.sWin - stLeagueTable.sLose);
                // Goal difference is goals scored minus conceded. For example, 15 scored and 9
                // conceded gives 6.
                stLeagueTable.sGD = (short)(stLeagueTable.sGoals - stLeagueTable.sConc);
                // Three points per win and one per draw. For example, 6 wins and 1 draw gives 19
                // points.
                stLeagueTable.sPts = (short)(stLeagueTable.sWin * 3 + stLeagueTable.sDraw * 1);
                listLeagueTable.Add(stLeagueTable);
            }

            // The sort has to come before rank assignment, because the tie check below only
            // compares each row with the row directly before it.
            listLeagueTable.Sort(new LoginNet.sortRank());

            // These hold the previous row's rank and tie-break values for the comparison in the
            // loop.
            int nOldRank = 0;
            int nOldPts = 0;
            int nOldGD = 0;
            int nOldGoals = 0;

            for (int i = 0; i < listLeagueTable.Count; ++i) {
                Defines.STLeagueTable stLeagueTable = listLeagueTable[i];

                // A row that matches the previous row's goal difference, points and goals takes
                // the same rank. Otherwise the rank is its 1-based position, which skips numbers
                // after a tie. For example, two teams tied for 2nd are followed by 4th. The
                // first row has no previous row to match, so it always takes rank 1.
                if (i > 0 && nOldGD == stLeagueTable.sGD && nOldPts == stLeagueTable.sPts && nOldGoals == stLeagueTable.sGoals) {
                    stLeagueTable.iRank = nOldRank;
                } else {
                    stLeagueTable.iRank = (byte)(i + 1);
                }

                // Carries this row's values forward. In a three-way tie the second and third rows
                // both copy the first row's rank, and the next distinct row takes its 1-based
                // position.
                nOldRank = stLeagueTable.iRank;
                nOldGD = stLeagueTable.sGD;
                nOldPts = stLeagueTable.sPts;
                nOldGoals = stLeagueTable.sGoals;
            }
        }
        return true;
    }

    /// <summary>
    /// The buffer holds two int-counted sections, victory entries first and then accrued-record
    /// entries. Each entry is built by its own constructor, which receives _cIn by ref and reads
    /// its fields from the shared reader. So the section order and each constructor's reads must
    /// match the buffer exactly.
    /// </summary>
    public override bool ResponseOtherTotalRecordInfo(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers) {
        Defines.STOtherTotalRecord stOtherTotalRecord = new Defines.STOtherTotalRecord();
        if (0 != lLen) {
            _cIn.SetBuffer(pcBuffers);

            stOtherTotalRecord._listOtherTotalRecordVictory = new List<Defines.STOtherTotalRecord.STOtherTotalRecordVictory>();
            stOtherTotalRecord._listOtherTotalRecordAccrueRecord = new List<Defines.STOtherTotalRecord.STOtherTotalRecordAccrueRecord>();
            int iVictoryCount = _cIn.ReadInt();
            for (int i = 0; i < iVictoryCount; ++i) {
                stOtherTotalRecord._listOtherTotalRecordVictory.Add(new Defines.STOtherTotalRecord.STOtherTotalRecordVictory(ref _cIn));
            }
            int iAccrueCount = _cIn.ReadInt();
            for (int i = 0; i < iAccrueCount; ++i) {
                stOtherTotalRecord._listOtherTotalRecordAccrueRecord.Add(new Defines.STOtherTotalRecord.STOtherTotalRecordAccrueRecord(ref _cIn));
            }
        }
        return true;
    }

    /// <summary>
    /// Reads an int count of history entries, each built by an STTeamHistory constructor from the
    /// shared reader. The list is sorted with sortHistory and handed to SResultInfo. An empty
    /// buffer sends an empty list.
    /// </summary>
    public override bool ResponseOtherTeamHistory(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers) {
        List<Defines.STTeamHistory> listHistory = new List<Defines.STTeamHistory>();

        if (0 != lLen) {
            _cIn.SetBuffer(pcBuffers);

            int iCount = _cIn.ReadInt();
            for (int i = 0; i < iCount; ++i) {
                listHistory.Add(new Defines.STTeamHistory(ref _cIn));
            }

			// Sorting happens only when entries were read, so an empty list goes out as created.
			listHistory.Sort(new sortHistory());
        }

        try {
            if (null != SResultInfo._this) {
                SResultInfo._this.ResponseOtherTeamHistory(listHistory);
            }
        } catch {
        }
        return true;
    }

    public override bool ResponseTeamHistory(uint lLen, byte[] pcBuffers) {
        if (0 != lLen) {
            _cIn.SetBuffer(pcBuffers);
        }
        return true;
    }
    #endregion Game - Relation - Other End
    /// <summary>
    /// 리그 랭킹 전적 응답 패킷.
    /// </summary>
    /// <param name="pcBuffers"></param>
    /// <returns></returns>
    public override bool ResponseLeagueRankingInfo(uint lLen, byte[] pcBuffers) {
        // This is the only handler here that returns false for an empty buffer. In that case SRank
        // receives nothing.
        if (0 == lLen) {
            return false;
        }

        _cIn.SetBuffer(pcBuffers);

        // Stays at T3Time(0) for type 0 and for unknown types. Only types 1 and 2 put a time in
        // the stream.
        T3Time dtTime = new T3Time(0);
        // The type byte chooses the layout of the leading row. Type 0 sends the row alone, types 1
        // and 2 put a uint time before it, and any other value sends no row at all.
        int iByType = _cIn.ReadByte();
        SRank.STRankTable stBefore = null;
        switch (iByType) {
        case 0:
            {
                // 순위
                int iRank = _cIn.ReadInt();
                // 팀 고유번호
                int iTeamID = _cIn.ReadInt();
                // 팀 BJ
                int iTeamBJ = _cIn.ReadInt();
                // 유저 고유번호
                int iUserNum = _cIn.ReadInt();
                // 팀 승점 또는 팀 레이팅
                int iPointOrTransientRating = _cIn.ReadInt();
                // 퍼스트 또는 팀 레이팅
                uint uiFirstOrIntimacyRatio = _cIn.ReadUint();
                // 세컨드 또는 전체 팀 레이팅
                uint uiSecondOrTotalRating = _cIn.ReadUint();
                // 팀명 길이
                int iTeamNameLength = _cIn.ReadInt();
                // 팀명
                string strTeamName = _cIn.ReadString(iTeamNameLength);
                // 경기 타입
                Defines.E_GAMESTYPE eGamesTypeForRank = (Defines.E_GAMESTYPE)_cIn.ReadInt();
                // 경기 레벨
                int iGamesLevelForRank = _cIn.ReadInt();
                // Emblem and BJ arrive as shorts and are widened to int before being stored.
                int iEmblem = (int)_cIn.ReadShort();
                int iBJ = (int)_cIn.ReadShort();

                stBefore = new SRank.STRankTable(iRank, iTeamID, iTeamBJ, iUserNum, iPointOrTransientRating, uiFirstOrIntimacyRatio, uiSecondOrTotalRating, strTeamName, eGamesTypeForRank, iGamesLevelForRank, iEmblem, iBJ);
            } break;

        case 1:
        case 2:
            // Cases 1 and 2 share one layout: the time comes first, then the same row fields as
            // case 0.
            dtTime = new T3Time(_cIn.ReadUint());
            {
                // 순위
                int iRank = _cIn.ReadInt();
                // 팀 고유번호
                int iTeamID = _cIn.ReadInt();
                // 팀 BJ
                int iTeamBJ = _cIn.ReadInt();
                // 유저 고유번호
                int iUserNum = _cIn.ReadInt();
                // 팀 승점 또는 팀 레이팅
                int iPointOrTransientRating = _cIn.ReadInt();
                // 퍼스트 또는 팀 레이팅
                uint uiFirstOrIntimacyRatio = _cIn.ReadUint();
                // 세컨드 또는 전체 팀 레이팅
                uint uiSecondOrTotalRating = _cIn.ReadUint();
                // 팀명 길이
                int iTeamNameLength = _cIn.ReadInt();
                // 팀명
                string strTeamName = _cIn.ReadString(iTeamNameLength);
                // 경기 타입
                Defines.E_GAMESTYPE eGamesTypeForRank = (Defines.E_GAMESTYPE)_cIn.ReadInt();
                // 경기 레벨
                int iGamesLevelForRank = _cIn.ReadInt();
                int iEmblem = (int)_cIn.ReadShort();
                int iBJ = (int)_cIn.ReadShort();

                stBefore = new SRank.STRankTable(iRank, iTeamID, iTeamBJ, iUserNum, iPointOrTransientRating, uiFirstOrIntimacyRatio, uiSecondOrTotalRating, strTeamName, eGamesTypeForRank, iGamesLevelForRank, iEmblem, iBJ);
            } break;

        default:
            // The zero-filled placeholder reads nothing, so for an unknown type the list count is
            // read straight after the type byte. SRank still receives a row object rather than
            // null.
            stBefore = new SRank.STRankTable(0, 0, 0, 0, 0, 0, 0, string.Empty, Defines.E_GAMESTYPE.NONE, 0, 0, 0);
            break;
        }

        // 리그 랭킹 테이블 개수
        int iLeagueRankCount = _cIn.ReadInt();
        List<SRank.STRankTable> listRankTable = new List<SRank.STRankTable>();
        // Each list row uses the same field order as the leading row: eight numeric fields, a
        // length-prefixed name, type, level, and two shorts.
        for (int i = 0; i < iLeagueRankCount; ++i) {
            // 순위
            int iRank = _cIn.ReadInt();
            // 팀 고유번호
            int iTeamID = _cIn.ReadInt();
            // 팀 BJ
            int iTeamBJ = _cIn.ReadInt();
            // 유저 고유번호
            int iUserNum = _cIn.ReadInt();
            // 팀 승점 또는 팀 레이팅
            int iPointOrTransientRating = _cIn.ReadInt();
            // 퍼스트 또는 팀 레이팅
            uint uiFirstOrIntimacyRatio = _cIn.ReadUint();
            // 세컨드 또는 전체 팀 레이팅
            uint uiSecondOrTotalRating = _cIn.ReadUint();
            // 팀명 길이
            int iTeamNameLength = _cIn.ReadInt();
            // 팀명
            string strTeamName = _cIn.ReadString(iTeamNameLength);
            // 경기 타입
            Defines.E_GAMESTYPE eGamesTypeForRank = (Defines.E_GAMESTYPE)_cIn.ReadInt();
            // 경기 레벨
            int iGamesLevelForRank = _cIn.ReadInt();
            int iEmblem = (int)_cIn.ReadShort();
            int iBJ = (int)_cIn.ReadShort();

            listRankTable.Add(new SRank.STRankTable(iRank, iTeamID, iTeamBJ, iUserNum, iPointOrTransientRating, uiFirstOrIntimacyRatio, uiSecondOrTotalRating, strTeamName, eGamesTypeForRank, iGamesLevelForRank, iEmblem, iBJ));
        }

        if (null != SRank._this) {
            // The type byte, time, leading row and list are passed together. Without an SRank
            // instance the parsed data is dropped and the method still returns true.
            SRank._this.ResponseLeagueRankingInfo(iByType, dtTime, stBefore, listRankTable);
        }
        return true;
    }
    public override bool NotifyMissionCompletionInfo(uint lLen, byte[] pcBuffers) {
        // Returns before touching the buffer when the achievement flags have not been allocated,
        // so no flag is set and no screen is refreshed.
        if (null == SharedData.abitAchievement) {
            return true;
        }

        _cIn.SetBuffer(pcBuffers);

        // Reads a short count followed by that many int flag indices.
        int nCount = _cIn.ReadShort();
        for (int i = 0; i < nCount; ++i) {
            int nIdx = _cIn.ReadInt();

            // Out-of-range indices are skipped instead of throwing. For example, with 32 flags,
            // indices -1 and 32 are ignored and index 31 is set.
            if (nIdx >= 0 && nIdx < SharedData.abitAchievement.Length) {
                SharedData.abitAchievement[nIdx] = true;
            }
        }

        // The home badge refresh comes first. The achievements list is rebuilt for the team's
        // current game type only when no SHome instance exists.
        if (null != SHome._this) {
            SHome._this.SetBadge();
        } else if (null != HomeAchievements._this) {
            HomeAchievements._this.InitAchievement(SharedData.stTeamInfo.eGameType);
        }

        return true;
    }
    /// <summary>
    /// Uses the same short-count, int-index layout as the achievement notice but sets mission
    /// flags, and only reads the buffer when lLen is nonzero.
    /// </summary>
    public override bool NotifyQuestCompletionInfo(uint lLen, byte[] pcBuffers) {
        if (null == SharedData.abitMission) {
            return true;
        }

        if (0 != lLen) {
            _cIn.SetBuffer(pcBuffers);

            int nCount = _cIn.ReadShort();
            for (int i = 0; i < nCount; ++i) {
                int nIdx = _cIn.ReadInt();

                if (nIdx >= 0 && nIdx < SharedData.abitMission.Length) {
                    SharedData.abitMission[nIdx] = true;
                }
            }
        }

        // The two refreshes are independent, so if both screens exist both run, even when an empty
        // buffer set no flag.
        if (null != SHome._this) {
            SHome._this.SetBadge();
        }

        if (null != HomeMissions._this) {
            HomeMissions._this.Init();
        }

        return true;
    }
    /// <summary>
    /// Passes the quest index to SHome. Any exception from the screen is swallowed and true is
    /// still returned.
    /// </summary>
    public override bool ResponseReserveQuest(int nIdx) {
        try {
            if (null != SHome._this) {
                SHome._this.ResponseReserveQuest(nIdx);
            }
        } catch {
        }

        return true;
    }
    /// <summary>
    /// Unlike the reserve handler this call has no try/catch, so an exception from SHome reaches
    /// the caller.
    /// </summary>
    public override bool ResponseRewardQuest(int nIdx, int nTotalFund, int nTotalDPoint) {
        if (null != SHome._this) {
            SHome._this.ResponseRewardQuest(nIdx, nTotalFund, nTotalDPoint);
        }

        return true;
    }
    /// <summary>
    /// Same plain hand-off as the quest reward, for a mission index with the new fund and DPoint
    /// totals.
    /// </summary>
    public override bool ResponseRewardMission(int nIdx, int nTotalFund, int nTotalDPoint) {
        if (null != SHome._this) {
            SHome._this.ResponseRewardMission(nIdx, nTotalFund, nTotalDPoint);
        }

        return true;
    }
    /// <summary>
    /// GoldenBall Bonus 받았을 때.
    /// </summary>
    /// <returns></returns>
    public override bool ResponseGoldenBallBonus(int nTotalGoldenBall, int nBonusGoldenBall, int nFund, int nDpoint) {
        // The server sends totals, so these lines replace the stored values rather than adding to
        // them.
        SharedData.stTeamInfo.iGPoint = nTotalGoldenBall;
        SharedData.stTeamInfo.iFPoint = nFund;
        SharedData.stTeamInfo.iDPoint = nDpoint;

        // Refreshes the status bar from the stored team info. The social point is passed as it is,
        // since this reply does not change it.
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

        return true;
    }
    /// <summary>
    /// A request type of 0 selects the shorter registration layout. Any other value selects the
    /// full layout, which adds origin state, day of season, dates, team levels, a group id and a
    /// join flag. Both layouts start with a short count. The combined list is sorted with the
    /// element type's default comparison before SCup gets it.
    /// </summary>
    public override bool ResponseCupInfo(byte byReqType, int nLenCupLeagueInfo, byte[] pcCupLeagueInfo) {
        List<Defines.STCupInfo> listCupInfo = new List<Defines.STCupInfo>();
        if (0 != nLenCupLeagueInfo) {
            _cIn.SetBuffer(pcCupLeagueInfo);

            if (0 == byReqType) {
                int iTotalCount = _cIn.ReadShort();
                for (int i = 0; i < iTotalCount; ++i) {
                    Defines.STCupInfo stCupInfo = new Defines.STCupInfo();

                    // This byte has to be read to keep the stream in step. Every entry of this
                    // layout ends up with REGISTRATION as its real state, set just before it is
                    // added.
                    stCupInfo.eRealState = (Defines.E_CUP_STATE)_cIn.ReadByte();
                    stCupInfo.iLGTOSPECINDEX = _cIn.ReadInt();
                    stCupInfo.iGAMESID = _cIn.ReadInt();
                    stCupInfo.eGAMESTYPE = (Defines.E_GAMESTYPE)_cIn.ReadInt();
                    stCupInfo.iNATIONID = _cIn.ReadInt();
                    stCupInfo.iCITYID = _cIn.ReadInt();
                    // The title is length-prefixed by an int, like the team names elsewhere.
                    int iGamesTitleLength = _cIn.ReadInt();
                    stCupInfo.strGAMESTITLE = _cIn.ReadString(iGamesTitleLength);

                    stCupInfo.iLGTOSPECCOUNT = _cIn.ReadInt();
                    stCupInfo.iSTARTTIME = _cIn.ReadInt();
                    stCupInfo.iFINISHTIME = _cIn.ReadInt();
                    stCupInfo.iMINTEAMCOUNTLIMIT = _cIn.ReadInt();
                    stCupInfo.iMAXTEAMCOUNTLIMIT = _cIn.ReadInt();
                    stCupInfo.iMINTEAMGAMESTYPE = _cIn.ReadInt();
                    stCupInfo.iMAXTEAMGAMESTYPE = _cIn.ReadInt();
                    stCupInfo.iENTRANCEFEE = _cIn.ReadInt();
                    stCupInfo.iJOINEDTEAMCOUNT = _cIn.ReadInt();
                    stCupInfo.iMATCHLOSEFUND = _cIn.ReadInt();
                    stCupInfo.iMATCHDRAWFUND = _cIn.ReadInt();
                    stCupInfo.iMATCHWINFUND = _cIn.ReadInt();
                    // There are three fixed tables of 8 ints each: rank fund, rank DPoint and rank
                    // golden ball. They are written by index, so each array on STCupInfo must
                    // already hold at least 8 slots.
                    for (int j = 0; j < 8; ++j) {
                        stCupInfo.aiRankFund[j] = _cIn.ReadInt();
                    }
                    stCupInfo.iTOPSCOREFUND = _cIn.ReadInt();
                    stCupInfo.iTOPASSISTFUND = _cIn.ReadInt();
                    stCupInfo.iBEST11FUND = _cIn.ReadInt();
                    stCupInfo.iMATCHLOSEDPOINT = _cIn.ReadInt();
                    stCupInfo.iMATCHDRAWDPOINT = _cIn.ReadInt();
                    stCupInfo.iMATCHWINDPOINT = _cIn.ReadInt();
                    for (int j = 0; j < 8; ++j) {
                        stCupInfo.aiRankDPoint[j] = _cIn.ReadInt();
                    }
                    stCupInfo.iTOPSCOREDPOINT = _cIn.ReadInt();
                    stCupInfo.iTOPASSISTDPOINT = _cIn.ReadInt();
                    stCupInfo.iBEST11DPOINT = _cIn.ReadInt();
                    // These are the fame values per match result. The 8-entry table after them
                    // fills aiRankGoldenBall, not a fame array.
                    stCupInfo.iMATCHLOSEFAME = _cIn.ReadInt();
                    stCupInfo.iMATCHDRAWFAME = _cIn.ReadInt();
                    stCupInfo.iMATCHWINFAME = _cIn.ReadInt();
                    for (int j = 0; j < 8; ++j) {
                        stCupInfo.aiRankGoldenBall[j] = _cIn.ReadInt();
                    }
                    stCupInfo.iTOPSCOREFAME = _cIn.ReadInt();
                    stCupInfo.iTOPASSISTFAME = _cIn.ReadInt();
                    stCupInfo.iBEST11FAME = _cIn.ReadInt();

                    stCupInfo.eRealState = Defines.E_CUP_STATE.REGISTRATION;
                    listCupInfo.Add(stCupInfo);
                }
            } else {
                int iTotalCount = _cIn.ReadShort();
                for (int i = 0; i < iTotalCount; ++i) {
                    Defines.STCupInfo stCupInfo = new Defines.STCupInfo();

                    // The full layout sends two state bytes, origin first and then real. Both are
                    // kept, unlike the registration layout.
                    stCupInfo.eOriginState = (Defines.E_CUP_STATE)_cIn.ReadByte();
                    stCupInfo.eRealState = (Defines.E_CUP_STATE)_cIn.ReadByte();
                    stCupInfo.iLGTOSPECINDEX = _cIn.ReadInt();
                    stCupInfo.iJOINEDTEAMCOUNT = _cIn.ReadInt();
                    stCupInfo.iDayOfSeason = _cIn.ReadInt();
                    stCupInfo.iGAMESID = _cIn.ReadInt();
                    stCupInfo.eGAMESTYPE = (Defines.E_GAMESTYPE)_cIn.ReadInt();
                    stCupInfo.iNATIONID = _cIn.ReadInt();
                    stCupInfo.iCITYID = _cIn.ReadInt();
                    int iGamesTitleLength = _cIn.ReadInt();
                    stCupInfo.strGAMESTITLE = _cIn.ReadString(iGamesTitleLength);
                    stCupInfo.iLGTOSPECCOUNT = _cIn.ReadInt();
                    stCupInfo.iSTARTDATE = _cIn.ReadInt();
                    stCupInfo.iENDDATE = _cIn.ReadInt();
                    stCupInfo.iSTARTTIME = _cIn.ReadInt();
                    stCupInfo.iFINISHTIME = _cIn.ReadInt();
                    stCupInfo.iMINTEAMCOUNTLIMIT = _cIn.ReadInt();
                    stCupInfo.iMAXTEAMCOUNTLIMIT = _cIn.ReadInt();
                    stCupInfo.iMINTEAMGAMESTYPE = _cIn.ReadInt();
                    stCupInfo.iMINTEAMGAMESLEVEL = _cIn.ReadInt();
                    stCupInfo.iMAXTEAMGAMESTYPE = _cIn.ReadInt();
                    stCupInfo.iMAXTEAMGAMESLEVEL = _cIn.ReadInt();
                    stCupInfo.iENTRANCEFEE = _cIn.ReadInt();
                    // The group id is a short sitting between the entry fee and the match fund
                    // values, so its width matters for every field after it.
                    stCupInfo.iGAMESIDGROUP = (short)_cIn.ReadShort();
                    stCupInfo.iMATCHLOSEFUND = _cIn.ReadInt();
                    stCupInfo.iMATCHDRAWFUND = _cIn.ReadInt();
                    stCupInfo.iMATCHWINFUND = _cIn.ReadInt();
                    for (int j = 0; j < 8; ++j) {
                        stCupInfo.aiRankFund[j] = _cIn.ReadInt();
                    }
                    stCupInfo.iTOPSCOREFUND = _cIn.ReadInt();
                    stCupInfo.iTOPASSISTFUND = _cIn.ReadInt();
                    stCupInfo.iBEST11FUND = _cIn.ReadInt();
                    stCupInfo.iMATCHLOSEDPOINT = _cIn.ReadInt();
                    stCupInfo.iMATCHDRAWDPOINT = _cIn.ReadInt();
                    stCupInfo.iMATCHWINDPOINT = _cIn.ReadInt();
                    for (int j = 0; j < 8; ++j) {
                        stCupInfo.aiRankDPoint[j] = _cIn.ReadInt();
                    }
                    stCupInfo.iTOPSCOREDPOINT = _cIn.ReadInt();
                    stCupInfo.iTOPASSISTDPOINT = _cIn.ReadInt();
                    stCupInfo.iBEST11DPOINT = _cIn.ReadInt();
                    stCupInfo.iMATCHLOSEFAME = _cIn.ReadInt();
                    stCupInfo.iMATCHDRAWFAME = _cIn.ReadInt();
                    stCupInfo.iMATCHWINFAME = _cIn.ReadInt();
                    for (int j = 0; j < 8; ++j) {
                        stCupInfo.aiRankGoldenBall[j] = _cIn.ReadInt();
                    }
                    stCupInfo.iTOPSCOREFAME = _cIn.ReadInt();
                    stCupInfo.iTOPASSISTFAME = _cIn.ReadInt();
                    stCupInfo.iBEST11FAME = _cIn.ReadInt();

                    // The join flag is the last field, and it exists only in the full layout.
                    stCupInfo.bJoin = _cIn.ReadBool();

                    listCupInfo.Add(stCupInfo);
                }
            }
        }
        // Runs even when the buffer was empty, so SCup still receives an empty list.
        listCupInfo.Sort();
        if (null != SCup._this) {
            SCup._this.ResponseCupInfo(listCupInfo);
        }
        return true;
    }
    public override bool ResponseParticipationInCup(int nGamesId, int nGamesType, int nCurrentTeamCount, int nFee) {
        if (null != SCup._this) {
            SCup._this.ResponseParticipationInCup(nGamesId, nGamesType, nCurrentTeamCount, nFee);
        }
        return true;
    }
    public override bool ResponseCupMatchInfo(byte byReqType, int nLenCupMatchInfo, byte[] pcCupMatchInfo) {
        List<Defines.STCupMatchInfo> listCupMatchInfo = new List<Defines.STCupMatchInfo>();
        if (0 != nLenCupMatchInfo) {
            _cIn.SetBuffer(pcCupMatchInfo);

            // Reads an int count, then two ints and eleven shorts per entry. Each short is widened
            // to int.
            int nTotalCount = _cIn.ReadInt();
            for (int i = 0; i < nTotalCount; ++i) {
                Defines.STCupMatchInfo stCupMatchInfo = new Defines.STCupMatchInfo();

                stCupMatchInfo.iDayOfSeason = _cIn.ReadInt();
                stCupMatchInfo.iGamesID = _cIn.ReadInt();
                stCupMatchInfo.iMatchCount = (int)_cIn.ReadShort();
                stCupMatchInfo.iWinCount = (int)_cIn.ReadShort();
                stCupMatchInfo.iLoseCount = (int)_cIn.ReadShort();
                stCupMatchInfo.iDrawCount = (int)_cIn.ReadShort();
                stCupMatchInfo.iGsCount = (int)_cIn.ReadShort();
                stCupMatchInfo.iGpCount = (int)_cIn.ReadShort();
                stCupMatchInfo.iPkWinCount = (int)_cIn.ReadShort();
                stCupMatchInfo.iPkLoseCount = (int)_cIn.ReadShort();
                stCupMatchInfo.iPkDrawCount = (int)_cIn.ReadShort();
                stCupMatchInfo.iPoint = (int)_cIn.ReadShort();
                stCupMatchInfo.iRank = (int)_cIn.ReadShort();

                listCupMatchInfo.Add(stCupMatchInfo);
            }
        }
        if (null != SCup._this) {
            SCup._this.ResponseCupMatchInfo(listCupMatchInfo);
        }
        return true;
    }
    public override bool ResponseCupRoundInfo(int nGamesId, int nGamesType, int nRound, int nLenCupMatchInfo, byte[] pcCupMatchInfo) {
        return true;
    }
    public override bool ResponseCupRoundInfo2(int nGamesId, int nGamesType, int nRound, int nLenCupMatchInfo, byte[] pcCupMatchInfo) {
        // No length check here: the buffer is always loaded and read.
        _cIn.SetBuffer(pcCupMatchInfo);

        // A short round-type value comes first, then an int schedule count. The round-type value
        // is passed unchanged to the round screen.
        int byRoundTypeSize = _cIn.ReadShort();
        int nScheduleSize = _cIn.ReadInt();

        List<Defines.STCupRoundInfo> listCupRoundInfo = new List<Defines.STCupRoundInfo>();
        for (int i = 0; i < nScheduleSize; ++i) {
            Defines.STCupRoundInfo stCupRoundInfo = new Defines.STCupRoundInfo();

            stCupRoundInfo.iGAMESID = _cIn.ReadInt();
            stCupRoundInfo.iSCHEDULEID = _cIn.ReadInt();
            stCupRoundInfo.iMATCHTIME = _cIn.ReadInt();
            stCupRoundInfo.iGAMESTYPE = _cIn.ReadInt();
            stCupRoundInfo.iGAMESLEVEL = _cIn.ReadInt();
            stCupRoundInfo.iGAMESNODE = _cIn.ReadInt();
            stCupRoundInfo.iROUNDNUM = (int)_cIn.ReadShort();
            // Two sides per match, at index 0 and 1. Each side is a user int, a nation short, a
            // team int, a BJ int, a length-prefixed name and an emblem short.
            for (int j = 0; j < 2; ++j) {
                stCupRoundInfo.aiUSERNUM[j] = _cIn.ReadInt();
                stCupRoundInfo.aiNATIONID[j] = (int)_cIn.ReadShort();
                stCupRoundInfo.aiTEAMID[j] = _cIn.ReadInt();
                stCupRoundInfo.aiBJ[j] = (int)_cIn.ReadInt();
                int iTeamNameSize = _cIn.ReadInt();
                stCupRoundInfo.astrTEAMNAME[j] = _cIn.ReadString(iTeamNameSize);
                stCupRoundInfo.aiEmblem[j] = _cIn.ReadShort();
            }
            stCupRoundInfo.iGAMESTATE = (int)_cIn.ReadByte();
            // A score block follows only for RESULT or PLAY states. Any other state has no more
            // bytes for this entry.
            switch ((Defines.E_RESULT)(byte)stCupRoundInfo.iGAMESTATE) {
            case Defines.E_RESULT.RESULT:
            case Defines.E_RESULT.PLAY: {
                    stCupRoundInfo.iTime = _cIn.ReadInt();
                    stCupRoundInfo.aiGOAL[0] = (int)_cIn.ReadByte();
                    stCupRoundInfo.aiGOAL[1] = (int)_cIn.ReadByte();
                    stCupRoundInfo.aiEXTRAGOAL[0] = (int)_cIn.ReadByte();
                    stCupRoundInfo.aiEXTRAGOAL[1] = (int)_cIn.ReadByte();
                    // The reward flag is true only when the byte equals 1; any other value gives
                    // false.
                    stCupRoundInfo.bReward = 1 == _cIn.ReadByte() ? true : false;

                    // A nonzero extra goal on either side relabels the state as PK. For example,
                    // 1-1 with extra goals 4-3 becomes PK.
                    if (0 != stCupRoundInfo.aiEXTRAGOAL[0] || 0 != stCupRoundInfo.aiEXTRAGOAL[1]) {
                        stCupRoundInfo.iGAMESTATE = (int)Defines.E_RESULT.PK;
                    }
                } break;
            }
            // A team id of 0 on either side marks the match as BYE, even over RESULT or PK. This
            // check runs after all reads, so it does not move the stream position.
            if (0 == stCupRoundInfo.aiTEAMID[0] || 0 == stCupRoundInfo.aiTEAMID[1]) {
                stCupRoundInfo.iGAMESTATE = (int)Defines.E_RESULT.BYE;
            }

            listCupRoundInfo.Add(stCupRoundInfo);
        }

        // SRound takes precedence over SCup. Without either instance the parsed rounds are
        // dropped.
        if (null != SRound._this) {
            SRound._this.ResponseCupRound(byRoundTypeSize, nGamesId, nGamesType, nRound, listCupRoundInfo);
        } else if (null != SCup._this) {
            SCup._this.ResponseCupRound(byRoundTypeSize, nGamesId, nGamesType, nRound, listCupRoundInfo);
        }
        return true;
    }
    /// <summary>
    /// Passes every value, including the raw enchant buffer, to SCard without parsing anything
    /// here.
    /// </summary>
    public override bool ResponsePowerUp(int lLeftFund, int lLeftDPoint,
        long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel, int nLenEnchantInfo, byte[] pcEnchantInfo,
        byte byPlayerCardGrade, byte byMaxCostLevel) {
        if (null != SCard._this) {
            SCard._this.ResponsePowerUp(lLeftFund, lLeftDPoint, i64PlayerID, i64PlayerIDConsumed, byEnchantLevel, nLenEnchantInfo, pcEnchantInfo, byPlayerCardGrade, byMaxCostLevel);
        }
        return true;
    }
    /// <summary>
    /// Same hand-off as ResponsePowerUp, with a result code and a bonus enchant value added.
    /// </summary>
    public override bool ResponsePowerUp2(int nResult, int lLeftFund, int lLeftDPoint,
        long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel, int nLenEnchantInfo, byte[] pcEnchantInfo,
        byte byPlayerCardGrade, byte byMaxCostLevel, int nBonusEnchant) {
        if (null != SCard._this) {
            SCard._this.ResponsePowerUp2(nResult, lLeftFund, lLeftDPoint, i64PlayerID, i64PlayerIDConsumed, byEnchantLevel, nLenEnchantInfo, pcEnchantInfo, byPlayerCardGrade, byMaxCostLevel, nBonusEnchant);
        }
        return true;
    }
    public override bool ResponseBuyItem(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo,
        int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint, int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo,
        int nTotalGoldenBall) {
        Debug2.Log(">>>> LoginNet.ResponseBuyItem (not use) >> " + nStoreItemID);
        return true;
    }
}
