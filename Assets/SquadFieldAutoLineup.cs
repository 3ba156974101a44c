/*
 * Builds automatic 18-player lineups from clones of the field and reserve players, using slots 0
 * to 17, with 100 meaning a player is not yet placed. Both modes first drop duplicate iOriginID
 * values. They then read the current field arrangement into _stFmtFormation and turn it into
 * _dicTable, which maps each position category to the formation slot indices 0 to 10 it occupies.
 * The league mode writes iTeamFormatIdx1: it puts the cheapest players on bench slots 11 to 17,
 * then spends what is left of the team's salary cap on starting slots one category at a time,
 * aiming at an average cost per open slot. The free mode writes iTeamFormatIdx2, ignores cost, and
 * takes the strongest players per category before filling the free slots. All results are written
 * onto the clones held in _listPlayer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static vsmMatchFormation;
using UnityEngine;
using Defines;
using static SquadField;

public class SquadFieldAutoLineup : MonoBehaviour
{
    /// <summary>
    /// Orders candidates for the slots of the category given at construction. The league mode
    /// re-sorts listPlayerTemp with it before each category, so the candidate lists built in
    /// SetLeagueLineUpPlayer and SetEmptyLineUp inherit this order.
    /// </summary>
    public class sortLineUpPlayer : IComparer<STPlayer>
    {
        /// <summary>
        /// The category whose players are preferred and whose ability sum breaks cost ties.
        /// </summary>
        E_PLAYER_POS_SIMPLE ePosIndex;

        public sortLineUpPlayer(E_PLAYER_POS_SIMPLE PosIndex)
        {
            ePosIndex = PosIndex;
        }

        /// <summary>
        /// Players whose category matches the target position come first. Among two non-matching
        /// categories, the higher enum value comes first. Within one category, higher iCostLevel
        /// comes first, and ties go to the higher position ability sum.
        /// </summary>
        public int Compare(STPlayer a, STPlayer b)
        {
            // Stays 0 when cost and ability sum are both equal, so List.Sort may leave such
            // players in any order.
            int value = 0;

            if (a.GetPosAbCategory() != b.GetPosAbCategory())
            {
                if (a.GetPosAbCategory() == ePosIndex)
                    return -1;
                if (b.GetPosAbCategory() == ePosIndex)
                    return 1;

                if (a.GetPosAbCategory() > b.GetPosAbCategory())
                    return -1;
                else
                    return 1;
            }

            if (a.iCostLevel > b.iCostLevel)
            {
                value = -1;
            }
            else if (a.iCostLevel < b.iCostLevel)
            {
                value = 1;
            }
            else
            {
                if (a.GetPosAbSum(ePosIndex) > b.GetPosAbSum(ePosIndex))
                {
                    value = -1;
                }
                else if (a.GetPosAbSum(ePosIndex) < b.GetPosAbSum(ePosIndex))
                {
                    value = 1;
                }
                
            }

            return value;
        }
    }

    /// <summary>
    /// The field players from the last AutoLineup call; SetFmtFormation reads their slot numbers
    /// and grid positions.
    /// </summary>
    private List<STSquadFieldPlayer> _listPlayerField;
    /// <summary>
    /// Position category to formation slot indices from SetTable. League filling removes each slot
    /// as it is taken, so the lists then hold only open slots, and SetTable must run again before
    /// each lineup.
    /// </summary>
    private Dictionary<E_PLAYER_POS_SIMPLE, List<int>> _dicTable = null;

    [HideInInspector]
    public List<STPlayer> _listPlayer = null;
    [HideInInspector]
    public FmtFormation _stFmtFormation = null;

    public void AutoLineupLeague(List<STSquadFieldPlayer> listPlayerField, List<STPlayer> listPlayerReserve)
    {
        _listPlayerField = listPlayerField;

        if (_listPlayer == null)
        {
            _listPlayer = new List<STPlayer>();
        }
        else
        {
            _listPlayer.Clear();
        }

        for (int i = 0; i < _listPlayerField.Count; i++)
        {
            STPlayer stPlayer = _listPlayerField[i]._stPlayer.Clone();
            _listPlayer.Add(stPlayer);
        }

        for (int i = 0; i < listPlayerReserve.Count; i++)
        {
            STPlayer stPlayer = listPlayerReserve[i].Clone();
            _listPlayer.Add(stPlayer);
        }

        for (int i = 0; i < _listPlayer.Count; i++)
        {
            // 100 marks a player as not yet placed; every filter below tests for it.
            _listPlayer[i].iTeamFormatIdx1 = 100;
        }

        // Sorting puts equal iOriginID values next to each other, so the loop below keeps only the
        // first of each run. Players with license number 100001 or 100002 are always kept, and
        // they reset the run so the next player is kept as well.
        _listPlayer.Sort((a, b) => { return a.iOriginID.CompareTo(b.iOriginID); });
        List<STPlayer> listPlayerTemp = new List<STPlayer>();
        int iOriginIDTemp = 0;

        for (int i = 0; i < _listPlayer.Count; i++)
        {
            if (_listPlayer[i].iLicenseNumber == 100001 || _listPlayer[i].iLicenseNumber == 100002)
            {
                listPlayerTemp.Add(_listPlayer[i]);
                iOriginIDTemp = 0;
            }
            else
            {
                if (iOriginIDTemp != _listPlayer[i].iOriginID)
                {
                    listPlayerTemp.Add(_listPlayer[i]);
                    iOriginIDTemp = _listPlayer[i].iOriginID;
                }
            }
        }

        SetFmtFormation(E_LINEUP.LEAGUE);
        SetTable();

        // Categories come from GetPosAbCategory, so each player lands in at most one of these four
        // lists.
        List<STPlayer> GKPlayers = listPlayerTemp.Where(row => (row).GetPosAbCategory() == E_PLAYER_POS_SIMPLE.GK).ToList();
        List<STPlayer> FWPlayers = listPlayerTemp.Where(row => (row).GetPosAbCategory() == E_PLAYER_POS_SIMPLE.FW).ToList();
        List<STPlayer> MFPlayers = listPlayerTemp.Where(row => (row).GetPosAbCategory() == E_PLAYER_POS_SIMPLE.MF).ToList();
        List<STPlayer> DFPlayers = listPlayerTemp.Where(row => (row).GetPosAbCategory() == E_PLAYER_POS_SIMPLE.DF).ToList();

        // iCostSum is the next bench slot to hand out, starting at 11; iCost totals the cost of
        // the benched players.
        int iCostSum = 11;
        int iCost = 0;

        // Ascending cost, so the cheapest goalkeeper takes bench slot 11, then the two cheapest
        // forwards take 12 and 13, midfielders 14 and 15, and defenders 16 and 17.
        GKPlayers.Sort((a, b) => { return a.iCostLevel.CompareTo(b.iCostLevel); });

        for (int i = 0; i < 1; i++)
        {
            if (GKPlayers.Count > i)
            {
                GKPlayers[i].iTeamFormatIdx1 = iCostSum;
                iCostSum += 1;
                iCost += GKPlayers[i].iCostLevel;
            }
        }

        FWPlayers.Sort((a, b) => { return a.iCostLevel.CompareTo(b.iCostLevel); });

        for (int i = 0; i < 2; i++)
        {
            if (FWPlayers.Count > i)
            {
                FWPlayers[i].iTeamFormatIdx1 = iCostSum;
                iCostSum += 1;
                iCost += FWPlayers[i].iCostLevel;
            }
        }

        MFPlayers.Sort((a, b) => { return a.iCostLevel.CompareTo(b.iCostLevel); });

        for (int i = 0; i < 2; i++)
        {
            if (MFPlayers.Count > i)
            {
                MFPlayers[i].iTeamFormatIdx1 = iCostSum;
                iCostSum += 1;
                iCost += MFPlayers[i].iCostLevel;
            }
        }

        DFPlayers.Sort((a, b) => { return a.iCostLevel.CompareTo(b.iCostLevel); });

        for (int i = 0; i < 2; i++)
        {
            if (DFPlayers.Count > i)
            {
                // Defenders are benched only as a pair: a single defender is skipped, and its
                // slots are left for the top-up below.
                if (DFPlayers.Count < i || DFPlayers.Count < 2)
                    continue;

                DFPlayers[i].iTeamFormatIdx1 = iCostSum;
                iCostSum += 1;
                iCost += DFPlayers[i].iCostLevel;
            }
        }

        // Any bench slot still open goes to the cheapest unplaced players of any category.
        // Example: with one defender, iCostSum ends at 16, so two players take slots 16 and 17.
        if (iCostSum < 18)
        {
            List<STPlayer> PlayersCurrent = listPlayerTemp.Where(row =>
            (row).iTeamFormatIdx1 == 100).ToList();

            PlayersCurrent.Sort((a, b) => { return a.iCostLevel.CompareTo(b.iCostLevel); });

            for (int i = 0; i < 18 - iCostSum; i++)
            {
                PlayersCurrent[i].iTeamFormatIdx1 = i + iCostSum;

                iCost += PlayersCurrent[i].iCostLevel;
            }
        }

        // Budget left for the 11 starters; iNext is the average cost each of them may take.
        // Example: a cap of 100 with a benched cost of 30 gives iRestCost 70 and iNext 70 / 11 =
        // 6.
        int iRestCost = SharedData.stTeamInfo.iSalaryCap - iCost;
        int iRestMax = 11;
        int iNext = iRestCost / iRestMax;
        int iPlayerAdd = 0;
        int iCostAdd = 0;

        // Categories are handled in enum order from FW to GK. After each one, the spent cost and
        // the number of filled slots are taken off, and the average is recomputed for what is
        // left.
        for (E_PLAYER_POS_SIMPLE i = E_PLAYER_POS_SIMPLE.FW; i <= E_PLAYER_POS_SIMPLE.GK; i++)
        {
            listPlayerTemp.Sort(new sortLineUpPlayer(i));

            List<int> list = new List<int>();

            switch (i)
            {
                // Forwards and goalkeepers try costs from iNext + 4 down to iNext - 2, so pricier
                // players go first; with iNext 6 that is 10, 9, 8, 7, 6, 5, 4.
                case E_PLAYER_POS_SIMPLE.FW:
                case E_PLAYER_POS_SIMPLE.GK:
                    {
                        list.Add(iNext + 4);
                        list.Add(iNext + 3);
                        list.Add(iNext + 2);
                        list.Add(iNext + 1);
                        list.Add(iNext);
                        list.Add(iNext - 1);
                        list.Add(iNext - 2);
                    }
                    break;
                // Other categories try the costs nearest the average first, alternating below and
                // above; with iNext 6 that is 6, 5, 7, 4, 8.
                default:
                    {
                        list.Add(iNext);
                        list.Add(iNext - 1);
                        list.Add(iNext + 1);
                        list.Add(iNext - 2);
                        list.Add(iNext + 2);
                    }
                    break;
            }

            iPlayerAdd = 0;
            iCostAdd = 0;

            for (int alc = 0; alc < list.Count; alc++)
            {
                // iPlayerAdd and iCostAdd are passed by ref and grow across the calls for one
                // category, so each call's budget check already counts what earlier calls spent.
                // The return value is not used.
                SetLeagueLineUpPlayer(i, iRestCost, list[alc], listPlayerTemp, ref iPlayerAdd, ref iCostAdd);
            }

            iRestCost = iRestCost - iCostAdd;
            iRestMax = iRestMax - iPlayerAdd;
            // Avoids dividing by zero once all 11 starting slots are taken.
            iNext = (iRestMax <= 0 ? 0 : iRestCost / iRestMax);
        }

        // Second pass: fills starting slots still open after the exact-cost passes with any
        // unplaced player the budget allows.
        for (E_PLAYER_POS_SIMPLE i = E_PLAYER_POS_SIMPLE.FW; i <= E_PLAYER_POS_SIMPLE.GK; i++)
        {
            listPlayerTemp.Sort(new sortLineUpPlayer(i));

            iRestCost = iRestCost - SetEmptyLineUp(iRestCost, i, listPlayerTemp);
        }

        // If any of slots 0 to 17 is still empty, all placements are dropped. The first 18 players
        // of listPlayerTemp, in the order last set by the comparer for GK, then take slots 0 to 17
        // in turn.
        List<STPlayer> PlayersCurrent17 = listPlayerTemp.Where(row =>
            (row).iTeamFormatIdx1 >= 0 && (row).iTeamFormatIdx1 < 18).
            ToList();

        if (PlayersCurrent17.Count < 18)
        {
            for (int alc = 0; alc < listPlayerTemp.Count; alc++)
                listPlayerTemp[alc].iTeamFormatIdx1 = 100;

            for (int alc = 0; alc < 18; alc++)
            {
                listPlayerTemp[alc].iTeamFormatIdx1 = alc;
            }
        }
    }

    /// <summary>
    /// Places unplaced players of category ePos whose cost equals AverCost into that category's
    /// open slots. Slots are taken from the end of the table list, highest index first, and each
    /// taken slot is removed; removing at the current index while counting down leaves lower
    /// indices valid. Candidates keep listPlayer's order, so the ability sum decides among equal
    /// costs. RemainCost is the budget at the start of the category, and iCost is what the category
    /// has spent so far.
    /// </summary>
    private int SetLeagueLineUpPlayer(E_PLAYER_POS_SIMPLE ePos, int RemainCost, int AverCost, List<STPlayer> listPlayer, ref int iPlayerAdd, ref int iCost)
    {
        List<STPlayer> listPlayerZero = listPlayer.Where(
            row => row.GetPosAbCategory() == ePos
            && row.iCostLevel == AverCost
            && row.iTeamFormatIdx1 == 100).
            ToList();

        if (listPlayerZero.Count <= 0)
            return 0;

        if (_dicTable.ContainsKey(ePos) == false)
            return 0;

        int iZeroIdx = 0;

        for (int end = _dicTable[ePos].Count - 1; end >= 0; end--)
        {
            // Once the candidates run out, the remaining slots are passed over.
            if (listPlayerZero.Count <= iZeroIdx)
                continue;

            // Over budget: this slot is skipped. Every candidate here has the same cost, so all
            // later slots are skipped too.
            if ((RemainCost - iCost) < (listPlayerZero[iZeroIdx]).iCostLevel)
                continue;

            listPlayerZero[iZeroIdx].iTeamFormatIdx1 = _dicTable[ePos][end];
            iCost = iCost + listPlayerZero[iZeroIdx].iCostLevel;
            iPlayerAdd = iPlayerAdd + 1;
            iZeroIdx = iZeroIdx + 1;

            _dicTable[ePos].RemoveAt(end);
        }

        return iCost;
    }

    /// <summary>
    /// Fills ePos's open slots with any unplaced player, with no cost target, while the budget
    /// holds. Goalkeeper slots take only goalkeeper-category players; other slots take any
    /// non-goalkeeper, so a midfielder can fill a forward slot. Returns the cost spent, which the
    /// caller takes off its budget.
    /// </summary>
    private int SetEmptyLineUp(int RemainCost, E_PLAYER_POS_SIMPLE ePos, List<STPlayer> listPlayer)
    {
        List<STPlayer> listPlayerEmpty = null;

        if (ePos == E_PLAYER_POS_SIMPLE.GK)
        {
            listPlayerEmpty = listPlayer.Where(row =>
            (row).iTeamFormatIdx1 == 100 && (row).GetPosAbCategory() == E_PLAYER_POS_SIMPLE.GK).
            ToList();
        }
        else
        {
            listPlayerEmpty = listPlayer.Where(row =>
            (row).iTeamFormatIdx1 == 100 && (row).GetPosAbCategory() != E_PLAYER_POS_SIMPLE.GK).
            ToList();

        }
        if (listPlayerEmpty.Count <= 0)
            return 0;

        if (_dicTable.ContainsKey(ePos) == false)
            return 0;

        int iPlayerAdd = 0;
        int iCost = 0;

        for (int end = _dicTable[ePos].Count - 1; end >= 0; end--)
        {
            if (listPlayerEmpty.Count <= iPlayerAdd)
                continue;

            // A candidate over budget is not passed over: the index stays on that player, so every
            // later slot in this call tests the same player and stays empty.
            if ((RemainCost - iCost) < (listPlayerEmpty[iPlayerAdd]).iCostLevel)
                continue;

            listPlayerEmpty[iPlayerAdd].iTeamFormatIdx1 = _dicTable[ePos][end];
            iCost = iCost + listPlayerEmpty[iPlayerAdd].iCostLevel;
            iPlayerAdd = iPlayerAdd + 1;

            _dicTable[ePos].RemoveAt(end);
        }

        return iCost;
    }

    /// <summary>
    /// Picks up to getcount players of the given category. Each pick is the highest iCostLevel,
    /// with ties broken by higher iMaxCostLevel and then by higher position ability sum. It
    /// works on a copy, so the caller's list is not changed, and it returns early if the category
    /// runs out.
    /// </summary>
    public List<STPlayer> doFreeLinupTermsWithPlayer(List<STPlayer> listPlayerOriginal, E_PLAYER_POS_SIMPLE type, int getcount)
    {
        List<STPlayer> listPlayer = new List<STPlayer>();
        List<STPlayer> listPlayerResult = new List<STPlayer>();
        List<STPlayer> listPlayerCurrent = new List<STPlayer>(listPlayerOriginal);

        for (int index = 0; index < getcount; index++)
        {
            // Rebuilt for each pick because the previous pick was removed from listPlayerCurrent.
            listPlayer = listPlayerCurrent.Where(row => type == (row).GetPosAbCategory()).ToList();

            listPlayer.Sort((a, b) => b.iCostLevel.CompareTo(a.iCostLevel));

            if (listPlayer.Count == 0)
            {
                return listPlayerResult;
            }

            var maxCostPlayer = listPlayer[0];

            var itemsWithMaxCost = listPlayer.Where(row => maxCostPlayer.iCostLevel == (row).iCostLevel).ToList();

            List<STPlayer> itemsWithMaxCostMaxPotential = null;
            if (itemsWithMaxCost.Count > 1)
            {
                itemsWithMaxCost.Sort((a, b) => b.iMaxCostLevel.CompareTo(a.iMaxCostLevel));

                var maxPotentialPlayer = itemsWithMaxCost[0];

                itemsWithMaxCostMaxPotential = itemsWithMaxCost.Where(row => maxPotentialPlayer.iMaxCostLevel == (row).iMaxCostLevel).ToList();

                if (itemsWithMaxCostMaxPotential.Count > 1)
                {
                    itemsWithMaxCostMaxPotential.Sort((a, b) => b.GetPosAbSum(type).CompareTo(a.GetPosAbSum(type)));

                    listPlayerResult.Add(itemsWithMaxCostMaxPotential[0]);
                    listPlayerCurrent.Remove(itemsWithMaxCostMaxPotential[0]);
                }
                else
                {
                    listPlayerResult.Add(maxPotentialPlayer);
                    listPlayerCurrent.Remove(maxPotentialPlayer);
                }
            }
            else
            {
                listPlayerResult.Add(maxCostPlayer);
                listPlayerCurrent.Remove(maxCostPlayer);
            }
        }

        return listPlayerResult;
    }

    /// <summary>
    /// Sets iTeamFormatIdx2 by strength rather than by budget. It takes the two best goalkeepers,
    /// then the best defenders, midfielders and forwards up to the number of slots each category
    /// has, then the bench picks. It uses the same cloning, unplaced marker 100 and iOriginID
    /// deduplication as the league mode.
    /// </summary>
    public void AutoLineupFree(List<STSquadFieldPlayer> listPlayerField, List<STPlayer> listPlayerReserve)
    {
        _listPlayerField = listPlayerField;

        if (_listPlayer == null)
        {
            _listPlayer = new List<STPlayer>();
        }
        else
        {
            _listPlayer.Clear();
        }

        for (int i = 0; i < _listPlayerField.Count; i++)
        {
            STPlayer stPlayer = _listPlayerField[i]._stPlayer.Clone();
            _listPlayer.Add(stPlayer);
        }

        for (int i = 0; i < listPlayerReserve.Count; i++)
        {
            STPlayer stPlayer = listPlayerReserve[i].Clone();
            _listPlayer.Add(stPlayer);
        }

        for (int i = 0; i < _listPlayer.Count; i++)
        {
            _listPlayer[i].iTeamFormatIdx2 = 100;
        }

        _listPlayer.Sort((a, b) => { return a.iOriginID.CompareTo(b.iOriginID); });
        List<STPlayer> listPlayerTemp = new List<STPlayer>();
        int iOriginIDTemp = 0;

        for (int i = 0; i < _listPlayer.Count; i++)
        {
            if (_listPlayer[i].iLicenseNumber == 100001 || _listPlayer[i].iLicenseNumber == 100002)
            {
                listPlayerTemp.Add(_listPlayer[i]);
                iOriginIDTemp = 0;
            }
            else
            {
                if (iOriginIDTemp != _listPlayer[i].iOriginID)
                {
                    listPlayerTemp.Add(_listPlayer[i]);
                    iOriginIDTemp = _listPlayer[i].iOriginID;
                }
            }
        }

        SetFmtFormation(E_LINEUP.LEAGUE);
        SetTable();

        // Categories are disjoint, so the four lists never share a player. GKPlayers must hold at
        // least one goalkeeper for the assignment below.
        List<STPlayer> GKPlayers = doFreeLinupTermsWithPlayer(listPlayerTemp, E_PLAYER_POS_SIMPLE.GK, 2);
        List<STPlayer> DFPlayers = doFreeLinupTermsWithPlayer(listPlayerTemp, E_PLAYER_POS_SIMPLE.DF, _dicTable[E_PLAYER_POS_SIMPLE.DF].Count);
        List<STPlayer> MFPlayers = doFreeLinupTermsWithPlayer(listPlayerTemp, E_PLAYER_POS_SIMPLE.MF, _dicTable[E_PLAYER_POS_SIMPLE.MF].Count);
        List<STPlayer> FWPlayers = doFreeLinupTermsWithPlayer(listPlayerTemp, E_PLAYER_POS_SIMPLE.FW, _dicTable[E_PLAYER_POS_SIMPLE.FW].Count);

        // The best goalkeeper starts in slot 0 and the second best, if there is one, takes bench
        // slot 11.
        GKPlayers[0].iTeamFormatIdx2 = 0;
        if (1 < GKPlayers.Count)
            GKPlayers[1].iTeamFormatIdx2 = 11;

        // The best player of each category takes the lowest slot index in that category's table
        // list. If a category has fewer players than slots, the rest stay empty and remain in
        // numbers below.
        for (int i = 0; i < DFPlayers.Count; i++)
            DFPlayers[i].iTeamFormatIdx2 = _dicTable[E_PLAYER_POS_SIMPLE.DF][i];

        for (int i = 0; i < MFPlayers.Count; i++)
            MFPlayers[i].iTeamFormatIdx2 = _dicTable[E_PLAYER_POS_SIMPLE.MF][i];

        for (int i = 0; i < FWPlayers.Count; i++)
            FWPlayers[i].iTeamFormatIdx2 = _dicTable[E_PLAYER_POS_SIMPLE.FW][i];

        // All slots other than the starting goalkeeper's. Slots already taken by the field players
        // and the second goalkeeper are removed next, so what is left is the free slots to fill.
        List<int> numbers = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 };
        // Every placed player, including the starting goalkeeper, whose slot 0 is not in numbers,
        // so removing it has no effect.
        var fail = listPlayerTemp.Where(row => 100 != row.iTeamFormatIdx2).ToList();
        for (int i = 0; i < fail.Count; i++)
            numbers.Remove(fail[i].iTeamFormatIdx2);

        // Bench candidates exclude players whose eBestPosAbType is goalkeeper, a different test
        // from the category used above.
        var listPlayerNotGK = listPlayerTemp.Where(row => (row).iTeamFormatIdx2 == 100 && E_PLAYER_POS_AB.GK != (row).eBestPosAbType).ToList();

        List<STPlayer> ResultPlayers = new List<STPlayer>();
        // Two picks each of forward, defender and midfielder, in that order. All three calls read
        // the same listPlayerNotGK but cannot return the same player twice, because the categories
        // differ.
        ResultPlayers.AddRange(doFreeLinupTermsWithPlayer(listPlayerNotGK, E_PLAYER_POS_SIMPLE.FW, 2));
        ResultPlayers.AddRange(doFreeLinupTermsWithPlayer(listPlayerNotGK, E_PLAYER_POS_SIMPLE.DF, 2));
        ResultPlayers.AddRange(doFreeLinupTermsWithPlayer(listPlayerNotGK, E_PLAYER_POS_SIMPLE.MF, 2));

        foreach (var item in ResultPlayers)
        {
            listPlayerNotGK.Remove(item);
        }

        // If there are too few picks, the costliest remaining non-goalkeepers make up the gap.
        if (ResultPlayers.Count < numbers.Count)
        {
            int count = numbers.Count - ResultPlayers.Count;

            var listResidual = listPlayerNotGK.Where(row => (row).iTeamFormatIdx2 == 100 && E_PLAYER_POS_AB.GK != (row).eBestPosAbType).ToList();
            listResidual.Sort((a, b) => b.iCostLevel.CompareTo(a.iCostLevel));
            listResidual = listResidual.Take(count).ToList();

            ResultPlayers.AddRange(listResidual);
        }
        
        // numbers is ascending, so the picks take slots in pick order. Example: with outfield
        // slots 1 to 10 filled and the second goalkeeper at 11, numbers is 12 to 17, so forwards
        // get 12 and 13, defenders 14 and 15, and midfielders 16 and 17. Picks beyond
        // numbers.Count get no slot.
        for (int i = 0; i < numbers.Count; i++)
            ResultPlayers[i].iTeamFormatIdx2 = numbers[i];
    }

    /// <summary>
    /// Reads the starting arrangement: field players with _iTeamFormatIdx below 11, ordered by that
    /// index, so loc_normal entry i describes the i-th of them. Each player's grid row becomes line
    /// and its column becomes seq.
    /// </summary>
    private void SetFmtFormation(E_LINEUP _eLineup)
    {
        List<STSquadFieldPlayer> PosPlayers = _listPlayerField.Where(row => 11 > row._iTeamFormatIdx).ToList();

        PosPlayers.Sort((a, b) => a._iTeamFormatIdx.CompareTo(b._iTeamFormatIdx));

        if (_stFmtFormation == null)
        {
            _stFmtFormation = new FmtFormation();
            _stFmtFormation.loc_normal = new FmtLocation[11];

            for (int i = 0; i < PosPlayers.Count; i++)
            {
                _stFmtFormation.loc_normal[i] = new FmtLocation();
            }
        }

        for (int i = 0; i < PosPlayers.Count; i++)
        {
            _stFmtFormation.loc_normal[i].line = (EFmtLocVertical)PosPlayers[i]._iType2IndexY;
            _stFmtFormation.loc_normal[i].seq = (EFmtLocHorizontal)PosPlayers[i]._iType2IndexX;
        }
    }

    /// <summary>
    /// Rebuilds _dicTable from the formation rows, storing each loc_normal index under its row's
    /// category. AM rows count as MF and DM rows as DF, and rows of any other value are not
    /// recorded. The lists are cleared and reused, and each is filled in ascending slot order.
    /// </summary>
    private void SetTable()
    {
        if (_dicTable == null)
        {
            _dicTable = new Dictionary<E_PLAYER_POS_SIMPLE, List<int>>();

            _dicTable[E_PLAYER_POS_SIMPLE.FW] = new List<int>();
            _dicTable[E_PLAYER_POS_SIMPLE.MF] = new List<int>();
            _dicTable[E_PLAYER_POS_SIMPLE.DF] = new List<int>();
            _dicTable[E_PLAYER_POS_SIMPLE.GK] = new List<int>();
        }
        else
        {
            _dicTable[E_PLAYER_POS_SIMPLE.FW].Clear();
            _dicTable[E_PLAYER_POS_SIMPLE.MF].Clear();
            _dicTable[E_PLAYER_POS_SIMPLE.DF].Clear();
            _dicTable[E_PLAYER_POS_SIMPLE.GK].Clear();
        }

        for (int i = 0; i < _stFmtFormation.loc_normal.Length; i++)
        {
            switch (_stFmtFormation.loc_normal[i].line)
            {
                case EFmtLocVertical.eFmtLocVerticalFW:
                    _dicTable[E_PLAYER_POS_SIMPLE.FW].Add(i);
                    break;
                case EFmtLocVertical.eFmtLocVerticalAM:
                    _dicTable[E_PLAYER_POS_SIMPLE.MF].Add(i);
                    break;
                case EFmtLocVertical.eFmtLocVerticalMF:
                    _dicTable[E_PLAYER_POS_SIMPLE.MF].Add(i);
                    break;
                case EFmtLocVertical.eFmtLocVerticalDM:
                    _dicTable[E_PLAYER_POS_SIMPLE.DF].Add(i);
                    break;
                case EFmtLocVertical.eFmtLocVerticalDF:
                    _dicTable[E_PLAYER_POS_SIMPLE.DF].Add(i);
                    break;
                case EFmtLocVertical.eFmtLocVerticalGK:
                    _dicTable[E_PLAYER_POS_SIMPLE.GK].Add(i);
                    break;
            }
        }
    }
}
