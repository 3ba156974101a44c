/*
 * Holds client-side data for players, teams and match results, and fills the match and record
 * types from a CIn stream. STPlayer stores 24 ability values in six groups of four, and derives
 * category sums, level progress, contract money and release money from them and from T3Lua tables.
 * STTeamInfo owns a list of STPlayer objects. STLeagueMatch and the record classes read their
 * fields one by one, so the order of reads in each Set method must match the stream layout. Player
 * names are looked up in StringData on first use and cached on the player until cleared.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

namespace Defines 
{
    #region STRUCT
    /// <summary>
    /// 선수 정보
    /// </summary>
    [Serializable]
    public class STPlayer
    {
        public ulong ui64PlayerID = 0;                          // 선수 고유 번호   
        /// <summary>
        /// Ability values come in six runs of four consecutive indices: 0-3, 4-7, 8-11, 12-15,
        /// 16-19 and 20-23. These feed category slots 0 to 5 in the GetAbCategory methods and in
        /// GetAbCategoryValue. Every loop here reads exactly 24 entries, so a shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int[] aiAbValues = new int[24];      // 선수 능력치
        
        /// <summary>
        /// GetPosAbSum indexes this array by the int value of E_PLAYER_POS_AB, so each position it
        /// reads must have a value below 16.
        /// </summary>
        public int[] afPosAbValues = new int[16];    			// 포지션별 능력치

        // 수치 확인용 - 옵션선수 적용, 변화 없음 선수일경우 원래 리를 표시
        public int[] aiAbValuesEnchant = new int[24];
        /// <summary>
        /// Both team-colour arrays use the same 24-entry, six-group layout as aiAbValues. Each is
        /// read only by its own GetAbCategory variant below.
        /// </summary>
        public int[] aiAbValuesLeagueTeamColor = new int[24];
        public int[] aiAbValuesFreeTeamColor = new int[24];
        /// <summary>
        /// GetAbCategoryEnchant reads this array as four triples starting at offsets 0, 3, 6 and 9.
        /// In each triple the second entry is an E_PLAYER_AB_TYPE value and the third is a bonus
        /// amount; the first entry is not read in this class.
        /// </summary>
        public int[] aiEvaluation = new int[12];

        static Encoding _encoder;
        
        // 기본 정보
        string strName; 									// 선수 성명
        public string strPlayerShort;                                    // 키워드
        public string strPlayerName;                                     // 예명    
        public int iAge = 0;                                       // 나이
        public int iHeight = 0;                                    // 키
        public int iWeight = 0;                                    // 몸무게        
        public E_NATION ePlayerNationID = 0;                            // 출시국가        
        public int iNationality = 0;                               // 선수 국적         
        public int iHairStyle = 0;                                 // 머리 스타일        
        public int iHairColor = 0;                                 // 머리 색상
        public int iRace = 0;                                      // 유색인종 여부        
        public int iLicenseNumber = 0;                             // 등록 번호        
        /// <summary>
        /// GetContractMoney and GetReleaseMoney use this as a table key, and GetLevelExp overwrites
        /// it, so calling GetLevelExp first can change what those methods return.
        /// </summary>
        public int iCostLevel = 0;                                 // 가격 레벨        
        public int iMaxCostLevel = 0;                              // 최대 가격 레벨        
        public int iExperience = 0;                                // 경험치        
        public int iContractEndTime = 0;                           // 계약 시간        
        public int iResID = 0;                                     // 새로운 선수 컬럼 수        
        /// <summary>
        /// These are the lineup slot numbers for the first and second lineup. The E_LINEUP methods
        /// below read and swap them, using field 1 for FIRST and field 2 for any other lineup
        /// value.
        /// </summary>
        public int iTeamFormatIdx1 = 0;                            // 팀 폼 순위        
        public int iTeamFormatIdx2 = 0;                            // 상대 팀 폼순위        
        public int iOriginID = 0;                                  // 출석 국가 번호        
        public int iSeasonYear = 0;                                // 시즌 년도        
        public int iSeasonWeek = 0;                                // 시즌 주차        
        public int iSeasonID = 0;                                  // 시즌ID        
        public int iHealth = 0;                                    // 부상중이면 0      
        public int iDailyCondition = 0;                            // 선수 컨디션
        /// <summary>
        /// The best position decides the group in GetPosAbCategory, the colour in GetPosAbColor and
        /// which category GetLevelExp skips.
        /// </summary>
        public E_PLAYER_POS_AB eBestPosAbType = 0;			// 포지션

        // 팀별 정보
        public byte byBestPosValue = 0;                             // 최고 포지션 능력치
        public byte byFootType = 0;                                 // FOOT TYPE   
        public byte byPlayingClubID = 0;                            // 출전 클럽 ID
        public int iPlayerGrade = 0;                               // NPC 등급
        
        // 팀 로스터 최적화
        public int iEnchantLevel = 0;                              // 선수 성장도       
        public int iBonusEnchant = 0;                              // 한정판 강화레벨
        public E_CARDGRADE ePlayerCardGrade;                   // 카드등급

        public int iTeamID = 0;
        
		// Client
        public int iIndex = 0;
        public bool bSelected = false;
        public bool bEnableTouch = false;
        public int iSelectType = 0;
        public float fRate;
        public object obj;

        
        /// <summary>
        /// Sums the 24 ability values into six slots, each slot taking four consecutive indices, so
        /// the slot is the index divided by 4. The order of the else-if branches does not matter
        /// because the ranges do not overlap. For example, values 10, 12, 14 and 16 at indices 4 to
        /// 7 give slot 1 = 52. Each call returns a new array, so callers may change it, as
        /// GetAbCategoryAverage does.
        /// </summary>
        public int[] GetAbCategory()
		{
			int[] aiCategory = new int[6];
			
			for(int i=0; i<24; i++)
			{
				if(0 <= i && i <= 3)
				{
					aiCategory[0] += aiAbValues[i];
				}
				else if(12 <= i && i <= 15)
				{
					aiCategory[3] += aiAbValues[i];
				}
				else if(20 <= i && i <= 23)
				{
					aiCategory[5] += aiAbValues[i];
				}
				else if(4 <= i && i <= 7)
				{
					aiCategory[1] += aiAbValues[i];
				}
				else if(16 <= i && i <= 19)
				{
					aiCategory[4] += aiAbValues[i];
				}
				else if(8 <= i && i <= 11)
				{
					aiCategory[2] += aiAbValues[i];
				}
			}
			
			return aiCategory;
		}
        
        /// <summary>
        /// Groups aiAbValuesEnchant into six slots in the same way as GetAbCategory. It then adds
        /// the positive bonuses from aiEvaluation to the slot of their ability type, so these slots
        /// can exceed the plain grouped sums.
        /// </summary>
        public int[] GetAbCategoryEnchant()
        {
            int[] aiCategory = new int[6];

            for (int i = 0; i < 24; i++)
            {
                if (0 <= i && i <= 3)
                {
                    aiCategory[0] += aiAbValuesEnchant[i];
                }
                else if (12 <= i && i <= 15)
                {
                    aiCategory[3] += aiAbValuesEnchant[i];
                }
                else if (20 <= i && i <= 23)
                {
                    aiCategory[5] += aiAbValuesEnchant[i];
                }
                else if (4 <= i && i <= 7)
                {
                    aiCategory[1] += aiAbValuesEnchant[i];
                }
                else if (16 <= i && i <= 19)
                {
                    aiCategory[4] += aiAbValuesEnchant[i];
                }
                else if (8 <= i && i <= 11)
                {
                    aiCategory[2] += aiAbValuesEnchant[i];
                }
            }

            // Walks the four triples of aiEvaluation. For i = 2 the triple starts at index 6, so
            // the type is read from index 7 and the bonus from index 8.
            for (int i = 0; i < 4; i++)
            {
                int iStart = i * 3;
                int type = aiEvaluation[iStart + 1];
                int value = aiEvaluation[iStart + 2];

                // Zero and negative bonuses are skipped, and a type that matches no case adds
                // nothing. For example, type TEC_CROSS with value 3 raises slot 3 by 3.
                if (0 < value)
                {
                    switch ((E_PLAYER_AB_TYPE)type)
                    {
                        // Each ability type adds to the slot of its group: OFF to 0, DEF to 1, PHY
                        // to 2, TEC to 3, MEN to 4 and GK to 5. These slots match the index groups
                        // used in the first loop.
                        case E_PLAYER_AB_TYPE.OFF_SHOOT: aiCategory[0] += value; break;
                        case E_PLAYER_AB_TYPE.OFF_PASS: aiCategory[0] += value; break;
                        case E_PLAYER_AB_TYPE.OFF_OFFTHEBALL: aiCategory[0] += value; break;
                        case E_PLAYER_AB_TYPE.OFF_FINISH: aiCategory[0] += value; break;
                        case E_PLAYER_AB_TYPE.DEF_TACKLE: aiCategory[1] += value; break;
                        case E_PLAYER_AB_TYPE.DEF_POSITIONING: aiCategory[1] += value; break;
                        case E_PLAYER_AB_TYPE.DEF_MARKING: aiCategory[1] += value; break;
                        case E_PLAYER_AB_TYPE.DEF_CONCENTRATION: aiCategory[1] += value; break;
                        case E_PLAYER_AB_TYPE.PHY_VELOCITY: aiCategory[2] += value; break;
                        case E_PLAYER_AB_TYPE.PHY_AGILITY: aiCategory[2] += value; break;
                        case E_PLAYER_AB_TYPE.PHY_STAMINA: aiCategory[2] += value; break;
                        case E_PLAYER_AB_TYPE.PHY_STRENGTH: aiCategory[2] += value; break;
                        case E_PLAYER_AB_TYPE.TEC_DRIBBLE: aiCategory[3] += value; break;
                        case E_PLAYER_AB_TYPE.TEC_HEADING: aiCategory[3] += value; break;
                        case E_PLAYER_AB_TYPE.TEC_TECHNIQUE: aiCategory[3] += value; break;
                        case E_PLAYER_AB_TYPE.TEC_CROSS: aiCategory[3] += value; break;
                        case E_PLAYER_AB_TYPE.MEN_DECISION: aiCategory[4] += value; break;
                        case E_PLAYER_AB_TYPE.MEN_ANTICIPATION: aiCategory[4] += value; break;
                        case E_PLAYER_AB_TYPE.MEN_DETERMINATION: aiCategory[4] += value; break;
                        case E_PLAYER_AB_TYPE.MEN_LEADERSHIP: aiCategory[4] += value; break;
                        case E_PLAYER_AB_TYPE.GK_HANDLING: aiCategory[5] += value; break;
                        case E_PLAYER_AB_TYPE.GK_COMMUNICATION: aiCategory[5] += value; break;
                        case E_PLAYER_AB_TYPE.GK_REFLEX: aiCategory[5] += value; break;
                        case E_PLAYER_AB_TYPE.GK_GOALKICK: aiCategory[5] += value; break;
                    }
                }
            }

            return aiCategory;
        }

        /// <summary>
        /// Uses the same grouping as GetAbCategory but over aiAbValuesLeagueTeamColor. Unlike
        /// GetAbCategoryEnchant, it adds no aiEvaluation bonus.
        /// </summary>
        public int[] GetAbCategoryLeagueTeamColor()
        {
            int[] aiCategory = new int[6];

            for (int i = 0; i < 24; i++)
            {
                if (0 <= i && i <= 3)
                {
                    aiCategory[0] += aiAbValuesLeagueTeamColor[i];
                }
                else if (12 <= i && i <= 15)
                {
                    aiCategory[3] += aiAbValuesLeagueTeamColor[i];
                }
                else if (20 <= i && i <= 23)
                {
                    aiCategory[5] += aiAbValuesLeagueTeamColor[i];
                }
                else if (4 <= i && i <= 7)
                {
                    aiCategory[1] += aiAbValuesLeagueTeamColor[i];
                }
                else if (16 <= i && i <= 19)
                {
                    aiCategory[4] += aiAbValuesLeagueTeamColor[i];
                }
                else if (8 <= i && i <= 11)
                {
                    aiCategory[2] += aiAbValuesLeagueTeamColor[i];
                }
            }

            return aiCategory;
        }

        /// <summary>
        /// Uses the same grouping over aiAbValuesFreeTeamColor, also without evaluation bonuses.
        /// </summary>
        public int[] GetAbCategoryFreeTeamColor()
        {
            int[] aiCategory = new int[6];

            for (int i = 0; i < 24; i++)
            {
                if (0 <= i && i <= 3)
                {
                    aiCategory[0] += aiAbValuesFreeTeamColor[i];
                }
                else if (12 <= i && i <= 15)
                {
                    aiCategory[3] += aiAbValuesFreeTeamColor[i];
                }
                else if (20 <= i && i <= 23)
                {
                    aiCategory[5] += aiAbValuesFreeTeamColor[i];
                }
                else if (4 <= i && i <= 7)
                {
                    aiCategory[1] += aiAbValuesFreeTeamColor[i];
                }
                else if (16 <= i && i <= 19)
                {
                    aiCategory[4] += aiAbValuesFreeTeamColor[i];
                }
                else if (8 <= i && i <= 11)
                {
                    aiCategory[2] += aiAbValuesFreeTeamColor[i];
                }
            }

            return aiCategory;
        }

        /// <summary>
        /// Returns one slot of GetAbCategory without building the whole array. The switch picks the
        /// four-index range of the requested category and the loop adds only those entries; for
        /// example, PHY sums indices 8 to 11. A category with no case returns 0.
        /// </summary>
        public int GetAbCategoryValue(E_PLAYER_AB_TYPE_CATEGORY e_PlayerAbTypeCategory)
        {
            int iValue = 0;

            for (int i = 0; i < 24; i++)
            {
                switch (e_PlayerAbTypeCategory)
                {
                    case E_PLAYER_AB_TYPE_CATEGORY.OFF: if (0 <= i && i <= 3) iValue += aiAbValues[i]; break;
                    case E_PLAYER_AB_TYPE_CATEGORY.TEC: if (12 <= i && i <= 15) iValue += aiAbValues[i]; break;
                    case E_PLAYER_AB_TYPE_CATEGORY.GK: if (20 <= i && i <= 23) iValue += aiAbValues[i]; break;
                    case E_PLAYER_AB_TYPE_CATEGORY.DEF: if (4 <= i && i <= 7) iValue += aiAbValues[i]; break;
                    case E_PLAYER_AB_TYPE_CATEGORY.MEN: if (16 <= i && i <= 19) iValue += aiAbValues[i]; break;
                    case E_PLAYER_AB_TYPE_CATEGORY.PHY: if (8 <= i && i <= 11) iValue += aiAbValues[i]; break;
                }
            }

            return iValue;
        }
        
        /// <summary>
        /// Slots 0-5 become the integer mean of their 4 values, truncated; for example,
        /// 81+80+80+80=321 gives 80.
        /// </summary>
        public int[] GetAbCategoryAverage()
        {
            int[] aiCategory = GetAbCategory();
            
            aiCategory[0] /= 4;
            aiCategory[1] /= 4;
            aiCategory[2] /= 4;
            aiCategory[3] /= 4;
            aiCategory[4] /= 4;
            aiCategory[5] /= 4;
            
            return aiCategory;
        }
        
        /// <summary>
        /// Sums all 24 ability values, which equals the total of the six slots from GetAbCategory.
        /// </summary>
        public int GetAbTotal()
        {
            int iTotal = 0;
            for(int i=0; i<24; i++)
            {
                iTotal += aiAbValues[i];   
            }
            
            return iTotal;
        }
        
        /// <summary>
        /// Lookup table for GetAB with 28 entries. Two entries hold -1, which GetAB returns
        /// unchanged, while an index outside the table makes GetAB return 0.
        /// </summary>
        static readonly int[] aiAbPosIndex = {  2,
                                                0,
                                                0,
                                                0,
                                                1,
                                                5,
                                                3,
                                                3,
                                                3,
                                                4,
                                                8,
                                                6,
                                                6,
                                                6,
                                                7,
                                                11,
                                                9,
                                                9,
                                                9,
                                                10,
                                                14,
                                                12,
                                                12,
                                                12,
                                                13,
                                                -1,
                                                -1,
                                                15};
        
        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the ability, position and evaluation arrays
        /// and obj stay shared with the original. Writing into an array of the clone also changes
        /// the original, so assign new arrays before changing values on a copy.
        /// </summary>
        public STPlayer Clone()     
        {
            STPlayer stPlayer = (STPlayer)MemberwiseClone();

            return stPlayer;
        }

        /// <summary>
        /// Sets the cached name that GetPlayerName returns. An empty string or null makes the next
        /// GetPlayerName call look the name up again by iLicenseNumber.
        /// </summary>
        public void SetPlayerName(string strName)
        {
            this.strName = strName;
        }

        /// <summary>
        /// Returns the cached name, filling it on first use from StringData.dicLicensePlayer by
        /// iLicenseNumber.
        /// </summary>
        public string GetPlayerName()
        {
            try
            {
                // When the license number is not in the dictionary, an empty string is stored. The
                // lookup then repeats on every call until a name is found or SetPlayerName sets
                // one.
                if (strName == null || strName == string.Empty)
                {
                    strName = string.Empty;
                    if (StringData.dicLicensePlayer.ContainsKey(iLicenseNumber))
                    {
                        strName = StringData.dicLicensePlayer[iLicenseNumber].GetName();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from the lookup is only logged. strName then holds the empty string
                // set just before the lookup, and that is what the method returns.
                Debug.Log("ex " + ex);
            }

            return strName;
        }
        
        /// <summary>
        /// Looks up the contract cost in the PlayerContract table. The row key comes from the
        /// enchant level and the seasons played, and the column key from the cost level.
        /// </summary>
        public int GetContractMoney()
        {
            // Counts seasons since the player's season inclusively, capped at 30; team season 12
            // and player season 10 give 3.
            int iSeasonCount            = Mathf.Min(30, (SharedData.stTeamInfo.iSeasonID - iSeasonID) + 1);
            // Each enchant level spans 30 rows, one per season count, so enchant 2 with 3 seasons
            // gives row 63.
            int iEnchantSeasonKey       = (iEnchantLevel * 30) + iSeasonCount;
            // The cost level is offset by 2 to form the column, so cost level 3 reads column 5.
            int iCostLevelKey           = iCostLevel + 2;
            
            // A row key above 210 or a column key above 12 returns 0 without reading the table.
            // Row 210 is enchant 6 with 30 seasons.
            if(210 >= iEnchantSeasonKey && 12 >= iCostLevelKey)
            {
                return T3Lua.GetInt("PlayerContract", iEnchantSeasonKey, iCostLevelKey);
            }
            else
            {
                return 0;
            }
        }
        
        /// <summary>
        /// Scans PlayerRelease rows 1 to PlayerRelease_count in order. It returns column 3 of the
        /// first row whose column 1 equals the enchant level and whose column 2 equals the cost
        /// level. No match, or a count of 0 or less, returns 0.
        /// </summary>
        public int GetReleaseMoney()
        {
            int iCount = T3Lua.GetInt("PlayerRelease_count");
            
            for(int i=0; i<iCount; ++i)
            {
                int iKey = 1 + i;
                
                // These locals share names with the fields, so the this. qualifier on the
                // comparisons is what selects the player's own values.
                int iEnchantLevel = T3Lua.GetInt("PlayerRelease", iKey, 1);
                if(this.iEnchantLevel == iEnchantLevel)
                {
                    int iCostLevel = T3Lua.GetInt("PlayerRelease", iKey, 2);
                    
                    if(this.iCostLevel == iCostLevel)
                    {
                        return T3Lua.GetInt("PlayerRelease", iKey, 3);                        
                    }
                }
            }
            
            // 정상적이지 않은 경우
            return 0;
        }
        
        /// <summary>
        /// iContractEndTime holds an expiry time in seconds. It is compared
        /// against predicted server time and converted to whole days, rounding up.
        /// </summary>
        public int GetLeftContractDays()
        {
            // Holds the remaining seconds as a float, which is negative once the end time has
            // passed.
            float fDay = (iContractEndTime - SharedData.PredictedServerTimeInSec);
            fDay /= 24 * 60 * 60;   // 초를 일로
            
            // The cast truncates toward zero, and one day is added only when a positive remainder
            // is left. So 90000 seconds, about 1.04 days, gives 2, while -36000 seconds, about
            // -0.42 days, gives 0.
            int iDay = (int)fDay;
            if(0 < fDay - iDay)
            {
                ++iDay;
            }
            
            return iDay;
        }

        /// <summary>
        /// Returns an empty string when iNationality is 0 or is not a key of
        /// StringData.dicPlayingNation.
        /// </summary>
        public string GetNationName()
        {
            string strName = string.Empty;

            if (0 != iNationality && StringData.dicPlayingNation.ContainsKey(iNationality))
            {
                strName = StringData.dicPlayingNation[iNationality].GetNation();
            }

            return strName;
        }
        
        public string GetPosAbName()
        {
            // Returns the enum member name, such as "CAM", so renaming an E_PLAYER_POS_AB member
            // changes the text this returns.
            return eBestPosAbType.ToString();
        }
        
        /// <summary>
        /// The default branch returns GK for the GK position and for any position not listed. A new
        /// E_PLAYER_POS_AB member therefore counts as GK unless a case is added here and in
        /// GetPosAbColor.
        /// </summary>
        public E_PLAYER_POS_SIMPLE GetPosAbCategory()   // 대분류
        {
            switch (eBestPosAbType)
            {
                case E_PLAYER_POS_AB.ST:
                case E_PLAYER_POS_AB.LWF:
                case E_PLAYER_POS_AB.RWF:
                    return E_PLAYER_POS_SIMPLE.FW;
                    
                case E_PLAYER_POS_AB.CAM:
                case E_PLAYER_POS_AB.LWM:
                case E_PLAYER_POS_AB.RWM:
                case E_PLAYER_POS_AB.CM:
                case E_PLAYER_POS_AB.LM:
                case E_PLAYER_POS_AB.RM:
                case E_PLAYER_POS_AB.CDM:
                    return E_PLAYER_POS_SIMPLE.MF;
                
                case E_PLAYER_POS_AB.LWB:
                case E_PLAYER_POS_AB.RWB:
                case E_PLAYER_POS_AB.CB:
                case E_PLAYER_POS_AB.LB:
                case E_PLAYER_POS_AB.RB:
                    return E_PLAYER_POS_SIMPLE.DF;
                
                default:
                    return E_PLAYER_POS_SIMPLE.GK;
            }
        }
        
        /// <summary>
        /// Groups positions the same way as GetPosAbCategory. Each component is a 0-255 value
        /// divided by 255, because Unity's Color takes floats from 0 to 1.
        /// </summary>
        public Color GetPosAbColor()
        {
            switch(eBestPosAbType)
            {
                case E_PLAYER_POS_AB.ST:        // 공격수 - 빨강
                case E_PLAYER_POS_AB.LWF:
                case E_PLAYER_POS_AB.RWF:
                    return new Color(231/255.0f, 0/255.0f, 60/255.0f);
                    
                case E_PLAYER_POS_AB.CAM:       // 미드필더  - 초록
                case E_PLAYER_POS_AB.LWM:
                case E_PLAYER_POS_AB.RWM:
                case E_PLAYER_POS_AB.CM:
                case E_PLAYER_POS_AB.LM:
                case E_PLAYER_POS_AB.RM:
                case E_PLAYER_POS_AB.CDM:
                    return new Color(47/255.0f, 127/255.0f, 60/255.0f);
                
                case E_PLAYER_POS_AB.LWB:       // 수비수 - 파랑
                case E_PLAYER_POS_AB.RWB:
                case E_PLAYER_POS_AB.CB:
                case E_PLAYER_POS_AB.LB:
                case E_PLAYER_POS_AB.RB:
                    return new Color(60/255.0f, 94/255.0f, 188/255.0f);
                
                default:                        // 골키퍼 - 주황
                    return new Color(178/255.0f, 125/255.0f, 49/255.0f);
            }
        }
        
        /// <summary>
        /// Swaps only the chosen lineup's slot between this player and stOther. Any value other
        /// than FIRST acts on the second lineup, and the other lineup's slots stay as they were.
        /// </summary>
        public void ChangeTeamFormation(E_LINEUP eLineUp, STPlayer stOther)
        {
            if(eLineUp == E_LINEUP.FIRST)
            {
                int iTemp = iTeamFormatIdx1;
                iTeamFormatIdx1 = stOther.iTeamFormatIdx1;
                stOther.iTeamFormatIdx1 = iTemp;
            }
            else
            {
                int iTemp = iTeamFormatIdx2;
                iTeamFormatIdx2 = stOther.iTeamFormatIdx2;
                stOther.iTeamFormatIdx2 = iTemp;
            }
        }
        
        /// <summary>
        /// Any E_LINEUP other than FIRST reads the second slot, matching ChangeTeamFormation.
        /// </summary>
        public int GetTeamFormationIdx(E_LINEUP eLineUp)
        {
            if(eLineUp == E_LINEUP.FIRST)
            {
                return iTeamFormatIdx1;
            }
            else
            {
                return iTeamFormatIdx2;
            }
        }
        
        /// <summary>
        /// Classifies the chosen lineup's slot. A slot of 10 or less, including negative values, is
        /// STARTING, which gives 11 places for 0 to 10. A slot from 11 to 17 is SUBSTITUTE and 18
        /// or more is RESERVE.
        /// </summary>
        public E_TEAM_FORMATION GetTeamFormationStatus(E_LINEUP eLineUp)
        {
            if(eLineUp == E_LINEUP.FIRST)
            {
                if(iTeamFormatIdx1 <= 10)
                {
                    return E_TEAM_FORMATION.STARTING;
                }
                else if(11 <= iTeamFormatIdx1 && iTeamFormatIdx1 <= 17)
                {
                    return E_TEAM_FORMATION.SUBSTITUTE;
                }
                else
                {
                    return E_TEAM_FORMATION.RESERVE;
                }
            }
            else
            {
                if(iTeamFormatIdx2 <= 10)
                {
                    return E_TEAM_FORMATION.STARTING;
                }
                else if(11 <= iTeamFormatIdx2 && iTeamFormatIdx2 <= 17)
                {
                    return E_TEAM_FORMATION.SUBSTITUTE;
                }
                else
                {
                    return E_TEAM_FORMATION.RESERVE;
                }
            }
        }

        /// <summary>
        /// Returns level progress as a fraction. As a side effect it sets iCostLevel to the level
        /// whose PlayerLevel_idx range holds the player's weighted stat score, clamped to
        /// 1..iMaxCostLevel. This changes the keys that GetContractMoney and GetReleaseMoney use
        /// afterwards.
        /// </summary>
        public float GetLevelExp()
        {
            int iStatValue = 0;
            int[] aiValues = GetAbCategory();
            // Adds the weight of five of the six category sums: goalkeepers skip DEF and all other
            // positions skip GK. The slot index is compared with the category enum cast to int, so
            // those enum values must equal the slot numbers used in GetAbCategory.
            for(int i=0; i<6; ++i)
            {
                if(eBestPosAbType == E_PLAYER_POS_AB.GK)
                {
                    if(i == (int)E_PLAYER_AB_TYPE_CATEGORY.DEF)
                        continue;
                }
                else
                {
                    if(i == (int)E_PLAYER_AB_TYPE_CATEGORY.GK)
                        continue;
                }
                
                iStatValue += GetAbWeight(aiValues[i]);
            }
            
            // 레벨은 1~10
            int iLevel = 1;
            // Takes the first level from 1 to 10 whose row range, from column 1 to column 2
            // inclusive, contains the score. If no row matches, the loop ends with iLevel at 11,
            // which then goes through the clamps below.
            for(iLevel=1; iLevel<=10; ++iLevel)
            {
                int iAbStart = T3Lua.GetInt("PlayerLevel_idx", iLevel, 1);
                int iAbEnd = T3Lua.GetInt("PlayerLevel_idx", iLevel, 2);
                
                if(iAbStart <= iStatValue && iStatValue <= iAbEnd)
                {
                    break;
                }
            }
            
            // Progress is measured against the range of iCostLevel before it is updated, and
            // adding 1 makes the end exclusive. For example, range 40 to 49 and score 43 give (43
            // - 40) / 10 = 0.3.
            int iStart = T3Lua.GetInt("PlayerLevel_idx", iCostLevel, 1);
            int iEnd = T3Lua.GetInt("PlayerLevel_idx", iCostLevel, 2) + 1;
            
            float fExp = iStatValue - iStart;
            fExp /= iEnd - iStart;
            
            // 레벨업
            if(iCostLevel != iLevel)
            {
                iCostLevel = iLevel;
            }
            
            // 만렙
            if(iCostLevel >= iMaxCostLevel)
            {
                // At or above the maximum, the level is pinned to iMaxCostLevel and progress is
                // reported as full. A level below 1 is raised to 1 with zero progress.
                iCostLevel = iMaxCostLevel;
                fExp = 1f;
            }
            // 최저레벨
            else if(iCostLevel < 1)
            {
                iCostLevel = 1;
                fExp = 0f;
            }
            
            return fExp;
        }
        
        /// <summary>
        /// A category sum above 80 contributes no weight. Otherwise the sum is the row key into
        /// PlayerStatWeight_idx and column 1 holds the weight.
        /// </summary>
        int GetAbWeight(int iValue)
        {
            if(80 < iValue)
                return 0;
            
            return T3Lua.GetInt("PlayerStatWeight_idx", iValue, 1);
        }

        //////////////////////////// Static ////////////////////////////
        public static int GetAB(int iPos)
        {
            // Returns the aiAbPosIndex entry for iPos. An index outside 0..27 is logged and gives
            // 0, which is also a value the table holds, so the result alone cannot show an
            // out-of-range call.
            if(0 <= iPos && iPos < aiAbPosIndex.Length)
            {
                return aiAbPosIndex[iPos];
            }
            else
            {
                Debug2.Log("!!!! ERROR !!!! - GetAB : " + iPos);
                
                return 0;
            }
        }

        /// <summary>
        /// Returns the sum of the position values in the group, not their mean.
        /// The counts differ by group: FW has 3, MF 7, DF 5 and GK 1, so results are only
        /// comparable within one group.
        /// </summary>
        public int GetPosAbSum(E_PLAYER_POS_SIMPLE type)
        {
            // A type outside the four groups matches no branch and returns 0.
            int iValue = 0;

            if (type == E_PLAYER_POS_SIMPLE.FW)
            {
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.ST];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.LWF];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.RWF];
            }
            else if (type == E_PLAYER_POS_SIMPLE.MF)
            {
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.CM];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.LM];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.RM];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.CDM];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.CAM];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.LWM];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.RWM];
            }
            else if (type == E_PLAYER_POS_SIMPLE.DF)
            {
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.CB];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.LB];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.RB];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.LWB];
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.RWB];
            }
            else if (type == E_PLAYER_POS_SIMPLE.GK)
            {
                iValue += afPosAbValues[(int)E_PLAYER_POS_AB.GK];
            }

            return iValue;
        }

    }
    #endregion
}

namespace Defines
{
    #region STRUCT
    /// <summary>
    /// Holds team state: season timing, points, formations, statistics and the owned players. Its
    /// one method clears the players' cached names.
    /// </summary>
    [Serializable]
    public class STTeamInfo
    {
        // 시즌 정보
        public int iBeforeWeekCount = 0;                           // 이전 주 게임 개수   
        public int iSeasonYear = 0;                                // 주 년
        public int iSeasonWeek = 0;                                // 주 차
        public int iSeasonID = 0;                                  // 시즌 아이디        
        public int iDayOfSeasonStart = 0;                          // 주 시작시간
        public int iDayOfSeason = 0;                               // 현재 시간
        public int iLastDayOfSeason = 0;                           // 주 종료 시간

        // 팀 정보
        public int iTeamID = 0;                                    // 팀 아이디    1부터 시작        
        public int iUserNumber = 0;                                // 팀을 만들 수 있는 유저 번호
        public string strTeamName;                                    // 팀 명        
        public string strTeamNameChange;                              // 팀 명 변경시 다른 팀 명
        public bool bTeamNameChange = false;                       // 팀 명 변경        
        public E_NATION eNationID;                                  // 지역 코드        
        public int iCityID = 0;                                    // 도시 코드 (마스터리그만 사용)        
        public E_GAMESTYPE eGameType = E_GAMESTYPE.NONE;                               // 0 없는 모드 , 1 미팅 , 2 마스터 리그        
        public int iGameLevel = 0;                                 // 정규 , 주간 , 마스터 > 디비젼 레벨1~2 = 1, 3~4 = 2,
        public int iGameNode = 0;                                  // 토너먼트 모드 전용 - 32강 이면 32가 들어간다.        
        public int iGPoint = 0;                                    // 정규 , 주간 , 마스터 > 팀에서 소유 변수, 팀현황 패킷에서 사용하는 변수 
        public int iFPoint = 0;                                    // 정규 , 주간 , 마스터 > 팀에서 소유 변수, 팀현황 패킷에서 사용하는 변수        
        public int iRealFPonint = 0;                               // 정규 , 주간 , 마스터 > 팀에서 소유 변수, 팀현황 패킷에서 사용하는 변수        
        public int iDPoint = 0;                                    // 정규 , 주간 , 마스터 > 팀에서 소유 변수, 팀현황 패킷에서 사용하는 변수 
        public int iSalaryCap = 0;                                 // 팀 샐러리 캡        
        public int iMaxPlayerCount = 0;                            // 팀 최대 선수 수        
        public int iMaxInvenSlotCount = 0;                         // 팀 최대 인벤 슬롯 수        
        /// <summary>
        /// Each lineup is kept twice, as raw bytes and as a decoded FmtFormation. They are separate
        /// fields, so changing one does not update the other; STLeagueMatchResult.Set shows the
        /// decoding through AMiscGame.FmtDecodeFormation.
        /// </summary>
        public byte[] abyFormation1 = null;                                  // 팀 내부 편성                
        public byte[] abyFormation2 = null;
        public vsmMatchFormation.FmtFormation stFmtFormation1;
        public vsmMatchFormation.FmtFormation stFmtFormation2;
        public int iEmblem = 0;                                    // 팀 엠블렘 번호        
        public int iUniform = 0;                                   // 팀 유니폼 번호        

        // 게임 통계
        public int iSeasonGames = 0;                               // 시즌 팀 게임 수        
        public int iSeasonWins = 0;                                // 시즌 팀 승리 수        
        public int iSeasonDraws = 0;                               // 시즌 팀 무승부 수        
        public int iTotalGames = 0;                                // 전 시즌 팀 게임 수        
        public int iTotalWins = 0;                                 // 전 시즌 팀 승리 수        
        public int iTotalDraws = 0;                               // 전 시즌 팀 무승부 수        

        // 시즌 리그 전적 및 통계
        public int iTeamColorLeague1 = 0;                          // 팀 리그 복장1 (GK - DF - MF - FW)        
        public int iTeamColorLeague2 = 0;                          // 팀 리그 복장2 (GK - DF - MF - FW)  
        public int iTeamColorFree1 = 0;                          // 팀 자유 복장1 (GK - DF - MF - FW)        
        public int iTeamColorFree2 = 0;                          // 팀 자유 복장2 (GK - DF - MF - FW)  

        // 게임 리그 정보
        public int iTeamRank = 0;                                // 팀 순위        
        public int iWin = 0;                                     // 팀 승리 수        
        public int iDraw = 0;                                    // 팀 무승부 수        
        public int iLoss = 0;                                    // 팀 패배 수        
        public int iPoint = 0;                                   // 팀 승점        

        // 소셜
        public int iSocialPoint = 0;                               // 친선전 포인트        
        public int iSocialTeamCount = 0;                           // 친선전 상대 팀 수        
        public int iFamePoint = 0;                                 // 명성 점수        
        public byte byIsFriend = 0;                                // 서로 친구 여부        
        public int iBJ = 0;                                        // MGT 보유치, 소프트증정 커밋으로 서버에서 뽑아옴


        /// <summary>
        /// The team's players; DeletePlayerNameAll walks this list.
        /// </summary>
        public List<STPlayer> listPlayer = new List<STPlayer>();
        
        /// <summary>
        /// Resets each player's cached name to empty, so the next GetPlayerName call on that player
        /// fetches it again from StringData.
        /// </summary>
        public void DeletePlayerNameAll()
        {
            for(int i=0; i<listPlayer.Count; ++i)
            {
                STPlayer stPlayer = listPlayer[i];
                stPlayer.SetPlayerName(string.Empty);
            }
        }
    }
    #endregion

    #region STPositionCount
    public class STPositionCount
    {
        /// <summary>
        /// Sixteen entries, the same size as STPlayer.afPosAbValues.
        /// </summary>
        public int[] iPos = new int[16];
    }
    #endregion

    #region STLeagueMatch
    // 게임 결과 데이터 처리 구조체
    public class STLeagueMatch
    {
        /// <summary>
        /// Results for the two sides. Set and Set2 fill each one from separate parts of the stream.
        /// </summary>
        public STLeagueMatchResult stTeam1 = new STLeagueMatchResult();
        public STLeagueMatchResult stTeam2 = new STLeagueMatchResult();

        public List<STLeagueMatchGoal> listGoal = new List<STLeagueMatchGoal>();
        
        public List<STLeagueMatchExtraGoal> listExtraGoal = new List<STLeagueMatchExtraGoal>();

        // 선수 경기 결과 로스터
        public List<STMatchPlayer> listMatchPlayer1 = new List<STMatchPlayer>();
        public List<STMatchPlayer> listMatchPlayer2 = new List<STMatchPlayer>();
        
        public int iReward1 = 0;
        public int iReward2 = 0;

        /// <summary>
        /// Empties only the goal and extra-goal lists. Team results, player rosters and rewards
        /// keep their values, so a reused instance still holds the previous match's data there
        /// until those fields are assigned again.
        /// </summary>
        public void Clear()
        {
            listGoal.Clear();
            listExtraGoal.Clear();
        }

        public class STLeagueMatchResult
        {
            public int iTeamID = 0;
            public string strTeamName;
            public byte[] abyFormation;
            public vsmMatchFormation.FmtFormation stFmtFormation;
            public byte byGOAL = 0;
            public byte byCONC = 0;
            public short sPOSS = 0;
            public short sPOSSSECTOR0 = 0;
            public short sPOSSSECTOR1 = 0;
            public short sPOSSSECTOR2 = 0;
            public short sPASS = 0;    
            public short sPASSTRY = 0;
            public byte byTACKLE = 0;
            public short sINTERCEPT = 0;
            public byte bySHOOT = 0;
            public byte bySHOOTOT = 0;
            public byte byCORNERKICK = 0;
            public byte byFREEKICK = 0;
            public byte byPENALTYKICK = 0;
            public byte byFOUL = 0;
            public byte byMATCHRESULT = 0;
            public byte byEXTRAGOAL = 0;
            
            public short sTeamColor1 = 0;
            public short sTeamColor2 = 0;

            public int iDpoint = 0;                                    // DPOINT
            public int iFund = 0;                                      // 팀 자금       
            
            public int iUserNumber = 0;                                            // 유저 넘버
            public int iEmblem = 0;                                  // 팀 엠블렘   //tblDetail
            public int iGoalPK = 0;                                  // 내부 패널티킥의 골수            
            
            /// <summary>
            /// Reads the team result in the exact order and widths of the stream: an int, a
            /// length-prefixed string, length-prefixed bytes, then bytes and shorts as declared.
            /// Adding, removing or reordering a read shifts every later field.
            /// </summary>
            public void Set(ref CIn cIn)
            {
                iTeamID = cIn.ReadInt();
                strTeamName = cIn.ReadString(cIn.ReadInt());
                abyFormation = cIn.ReadBytes(cIn.ReadInt());
                // Decodes the formation right after reading its bytes, so both fields describe the
                // same lineup.
                stFmtFormation = AMiscGame.FmtDecodeFormation(abyFormation, false);
                byGOAL= cIn.ReadByte();
                byCONC= cIn.ReadByte();
                sPOSS= cIn.ReadShort();
                sPOSSSECTOR0= cIn.ReadShort();
                sPOSSSECTOR1= cIn.ReadShort();
                sPOSSSECTOR2= cIn.ReadShort();
                sPASS= cIn.ReadShort();    
                sPASSTRY= cIn.ReadShort();
                byTACKLE= cIn.ReadByte();
                sINTERCEPT= cIn.ReadShort();
                bySHOOT= cIn.ReadByte();
                bySHOOTOT= cIn.ReadByte();
                byCORNERKICK= cIn.ReadByte();
                byFREEKICK= cIn.ReadByte();
                byPENALTYKICK= cIn.ReadByte();
                byFOUL= cIn.ReadByte();
                byMATCHRESULT= cIn.ReadByte();
                byEXTRAGOAL= cIn.ReadByte();
            }

            /// <summary>
            /// Reads the two colour values, DPOINT and fund, which Set leaves untouched. The caller
            /// must position the stream at this block before calling.
            /// </summary>
            public void Set2(ref CIn cIn)
            {
                sTeamColor1 = cIn.ReadShort();
                sTeamColor2 = cIn.ReadShort();

                iDpoint = cIn.ReadInt();
                iFund = cIn.ReadInt();                
            }                   
        }

        // 골 패킷용
        public class STLeagueMatchGoal
        {
            public int iTEAMID = 0;         // 팀 ID
            public byte byTIMEMIN = 0;      // 골넣은 시간 분 
            public byte byTIMESEC = 0;      // 골넣은 시간 초
            public ulong uiGoal = 0;		// 골들어간 플레이어	
            public string strGoal;			// 골들어간 플레이어	
            public ulong uiAssistID = 0;	// 어시스트 선수 기본key
            public string strAssist;		// 어시스트 선수 		
            public byte byISOG = 0; 		// 자책골 여부             

            /// <summary>
            /// Reads all fields during construction, so the stream must be positioned at the start
            /// of a goal record.
            /// </summary>
            public STLeagueMatchGoal(ref CIn cIn)
            {
                Set(ref cIn);
            }

            public void Set(ref CIn cIn)
            {                
                iTEAMID = cIn.ReadInt();
                byTIMEMIN = cIn.ReadByte();
                byTIMESEC = cIn.ReadByte();
                uiGoal = cIn.ReadUint64();
                // Strings are length-prefixed: an int count is read first and passed to
                // ReadString.
                strGoal = cIn.ReadString(cIn.ReadInt());
                uiAssistID = cIn.ReadUint64();
                strAssist = cIn.ReadString(cIn.ReadInt());
                byISOG = cIn.ReadByte(); 		// 자책골 여부
            }

            /// <summary>
            /// Replaces the scorer and assist names read from the stream with names from
            /// AMiscGame.GetPlayerName, looked up through the dicPlayer value for each ID. An ID
            /// that is not a key keeps the name read from the stream.
            /// </summary>
            public void SetName(Dictionary<ulong, int> dicPlayer)
            {
                if (dicPlayer.ContainsKey(uiGoal))
                {
                    strGoal = AMiscGame.GetPlayerName(dicPlayer[uiGoal]);
                }

                if (dicPlayer.ContainsKey(uiAssistID))
                {
                    strAssist = AMiscGame.GetPlayerName(dicPlayer[uiAssistID]);
                }
            }
        }

        // 연장 패킷용
        public class STLeagueMatchExtraGoal
        {
            public int iTEAMID = 0;             // 팀 ID
            public byte byKICKNUM = 0;			// 승부차기 N번차
            public ulong uiKICKPLAYERID = 0;	// 승부차기 슛팅하는 선수
            public string strKICKPLAYERNAME;	// 승부차기 슛팅하는 선수
            public byte byISGOAL = 0;			// 승부차기 골여부        

            /// <summary>
            /// Reads all fields during construction, in the order shown in Set.
            /// </summary>
            public STLeagueMatchExtraGoal(ref CIn cIn)
            {
                Set(ref cIn);
            }

            public void Set(ref CIn cIn)
            {
                iTEAMID = cIn.ReadInt();
                byKICKNUM = cIn.ReadByte();
                uiKICKPLAYERID = cIn.ReadUint64();
                strKICKPLAYERNAME = cIn.ReadString(cIn.ReadInt());
                byISGOAL = cIn.ReadByte();
            }

            /// <summary>
            /// Follows the same rule as STLeagueMatchGoal.SetName, for the kicker's name only.
            /// </summary>
            public void SetName(Dictionary<ulong, int> dicPlayer)
            {
                if (dicPlayer.ContainsKey(uiKICKPLAYERID))
                {
                    strKICKPLAYERNAME = AMiscGame.GetPlayerName(dicPlayer[uiKICKPLAYERID]);
                }
            }
        }

        /// <summary>
        /// Holds per-player match statistics. Parser fills only the fields from sGoal to
        /// sCondition; stPlayer, iTeamID, uiPlayerID, byPosition, the injury fields and bMom are
        /// not read by it.
        /// </summary>
        public class STMatchPlayer
        {
            public STPlayer stPlayer;

            public int iTeamID = 0;
            public ulong uiPlayerID = 0;
            public short sGoal = 0;
            public short sConc = 0;
            public short sAssist = 0;
            public short sIntercept = 0;
            public short sTackle = 0;
            public short sPassTry = 0;    
            public short sPass = 0;
            public short sShoot = 0;
            public short sShootOt = 0;
            public float fPoint = 0;
            public short sSubInMin = 0; // 교체 투입 여부
            public short sSubOutMin = 0; // 교체 아웃 여부
            public short sCondition = 0; // 컨디션 상태
            public byte byPosition = 0;
            public short sPlayerInjuryType = 0; // 부상 여부 서버 계산 - 0
            public short sPlayerInjuryLength = 0; // 부상 예상 기간 서버 계산 - 0
            public bool bMom;

            public void Parser(ref CIn cIn)
            {
                sGoal = cIn.ReadShort();
                sConc = cIn.ReadShort();
                sAssist = cIn.ReadShort();
                sIntercept = cIn.ReadShort();
                sTackle = cIn.ReadShort();
                sPassTry = cIn.ReadShort();
                sPass = cIn.ReadShort();
                sShoot = cIn.ReadShort();
                sShootOt = cIn.ReadShort();
                // fPoint is a four-byte float between shorts, so the read widths must match the
                // stream exactly.
                fPoint = cIn.ReadFloat();
                sSubInMin = cIn.ReadShort();
                sSubOutMin = cIn.ReadShort();
                sCondition = cIn.ReadShort();
            }
        }
    }
    #endregion

    #region STOtherLeagueSchedule
    // 다른 팀 리그 스케줄
    public class STOtherLeagueSchedule
    {
        public byte byDay = 0;                             // 진행 날자
        public int iGames = 0;                             // < 리그스케줄 수 > 커밋 으로 서버에서 처리        
        /// <summary>
        /// This list is not created here and stays null until something assigns it.
        /// </summary>
        public List<STSchedule> listSchedule;
    }
    #endregion 

    #region STOtherTotalRecord
    public class STOtherTotalRecord
    {
        public List<STOtherTotalRecordVictory> _listOtherTotalRecordVictory;

        public List<STOtherTotalRecordAccrueRecord> _listOtherTotalRecordAccrueRecord;

        /// <summary>
        /// The constructor creates both lists and Clear empties them, so the same list instances
        /// persist for the object's lifetime.
        /// </summary>
        public STOtherTotalRecord()
        {
            _listOtherTotalRecordVictory = new List<STOtherTotalRecordVictory>();

            _listOtherTotalRecordAccrueRecord = new List<STOtherTotalRecordAccrueRecord>();

        }

        public void Clear()
        {
            _listOtherTotalRecordVictory.Clear();

            _listOtherTotalRecordAccrueRecord.Clear();
        }
    
        public class STOtherTotalRecordVictory
        {
            
            public short sGameType = 0;                                        // 게임 종류(1: 리그, 2:토너먼트, 3:매스터)
            public short sGameLevel = 0;                                       // 게임 레벨(리그, 마스터별 난이도 등급)

            public short sRank1Count = 0;                                      // 1위 횟수
            public short sRank2Count = 0;                                      // 2위 횟수
            /// <summary>
            /// The private parameterless constructor leaves the stream constructor as the only way
            /// for outside code to create one, so each instance starts from a read record.
            /// </summary>
            private STOtherTotalRecordVictory() { }

            public STOtherTotalRecordVictory(ref CIn cIn)
            {
                Set(ref cIn);
            }

            /// <summary>
            /// Reads four shorts in declaration order: game type, level, then the first-place and
            /// second-place counts.
            /// </summary>
            public void Set(ref CIn cIn)
            {
                sGameType = cIn.ReadShort();
                sGameLevel = cIn.ReadShort();

                sRank1Count = cIn.ReadShort();
                sRank2Count = cIn.ReadShort();
            }
        }

        public class STOtherTotalRecordAccrueRecord
        {
            
            public short sGamesType = 0;                                       // 게임 종류(1: 리그, 2:토너먼트, 3:매스터)
            public short sGamesLevel = 0;                                      // 게임 레벨(리그, 마스터별 난이도 등급)
            public short sTotalGames = 0;                                      // 총 경기수
            public short sTotalWins = 0;                                       // 총 승 수
            public short sTotalDraws = 0;                                      // 총 무승부 수
            public short sTotalGoal = 0;                                       // 총 득점
            public short sTotalConc = 0;                                       // 총 실점
            public short sTotalPoint = 0;                                      // 총 승점(수비적중포인트 반영)

            /// <summary>
            /// As with STOtherTotalRecordVictory, outside code can only build this from a stream.
            /// </summary>
            private STOtherTotalRecordAccrueRecord() { }

            public STOtherTotalRecordAccrueRecord(ref CIn cIn)
            {
                Set(ref cIn);
            }

            /// <summary>
            /// Reads eight shorts in declaration order, so the totals are limited to the short
            /// range.
            /// </summary>
            public void Set(ref CIn cIn)
            {
                sGamesType = cIn.ReadShort();
                sGamesLevel = cIn.ReadShort();
                sTotalGames = cIn.ReadShort();
                sTotalWins = cIn.ReadShort();
                sTotalDraws = cIn.ReadShort();
                sTotalGoal = cIn.ReadShort();
                sTotalConc = cIn.ReadShort();
                sTotalPoint = cIn.ReadShort();
            }
        }

    }

    #endregion

    #region STTeamHistory
    public class STTeamHistory
    {
        public short sSeasonYear = 0;                                      // 년
        public short sSeasonWeek = 0;                                      // 주차
        public E_GAMESTYPE eGameType = E_GAMESTYPE.NONE;                                      // 리그 종류
        public int iNationID = 0;                                          // 국가 ID(리그랑 연결)
        public byte byCityID = 0;                                          // 도시 ID(리그랑 연결)
        public int iGameLevel = 0;                                         // 리그 레벨    //tblDetail
        public int iGameNode = 0;	                                       			
        public int iRank = 0;                                              // 등수
        public short sWin = 0;                                             // 승
        public short sDraw = 0;                                            // 무
        public short sLose = 0;                                            // 패
        public float fPoint = 0;                                           // 승점
        public short sGoal = 0;                                            // 득점
        public short sConc = 0;                                            // 실점

        //-----Client 추가변수-----//
        public int iIndex = 0;

        /// <summary>
        /// Outside code must construct this from a stream.
        /// </summary>
        private STTeamHistory() { }

        public STTeamHistory(ref CIn cIn)
        {
            Set(ref cIn);
        }

        public void Set(ref CIn cIn)
        {
            sSeasonYear = cIn.ReadShort();
            sSeasonWeek = cIn.ReadShort();
            // The game type arrives as an int and is cast directly. A number with no matching
            // member still becomes an E_GAMESTYPE value.
            eGameType = (E_GAMESTYPE)cIn.ReadInt();
            iNationID = cIn.ReadInt();
            byCityID = cIn.ReadByte();
            iGameLevel = cIn.ReadInt();
            iGameNode = cIn.ReadInt();	                	
            iRank = cIn.ReadInt();
            sWin = cIn.ReadShort();
            sDraw = cIn.ReadShort();
            sLose = cIn.ReadShort();
            // The points field is a float in the stream, between the loss count and the goal
            // count.
            fPoint = cIn.ReadFloat();
            sGoal = cIn.ReadShort();
            sConc = cIn.ReadShort();
        }
    }

    #endregion
}
