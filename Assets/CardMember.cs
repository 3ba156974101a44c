/*
 * Fills one player row of a card list from a Defines.STPlayer: name, index, nation flag, selected
 * background, position, potential and level sprites, enchant badge, two team markers and coloured
 * remaining contract days. SetCardMember does all of this in one pass, and SetSelect later swaps
 * only the background. Most sprites are chosen by building an atlas entry name from a player
 * field.
 */
using System;

using UnityEngine;

using Debug = Debug2;		// Debug2.cs

public class CardMember : MonoBehaviour
{
    public T3DynamicFont _dfontName;
    public T3DynamicFont _dfontDay;
	public exSprite _sprLevelNumber;
	public exSprite _sprPotenNumber;
    public exSprite _sprNation;
	public GameObject _goTop1;		      // 계약만료 보유 x
    public T3DynamicFont _dfontCnt;      // 카드번호
	public GameObject _goTop2;		      // 계약만료 보유
	public GameObject _goTop3;            // 강화bg
	public exSprite _sprEnchant;
	public GameObject _goTop4;            // 팀1
	public GameObject _goTop5;            // 팀2
    public exSprite _sprTop2;              // 포지션 이름
    public exSprite _sprBG;                // 배경

    /// <summary>
    /// Kept by SetCardMember. Within this class it is read only for bSelected.
    /// </summary>
    private Defines.STPlayer _stPlayer;

    /// <summary>
    /// Uses the same two background names as SetCardMember, so a later selection change matches
    /// what the row was first drawn with.
    /// </summary>
    public void SetSelect(bool bSelect)
    {
        if (bSelect)
        {
            _sprBG.SetSprite(_sprBG.atlas, _sprBG.atlas.GetIndexByName("atlas_manage_bg_p"));
        }
        else
        {
            _sprBG.SetSprite(_sprBG.atlas, _sprBG.atlas.GetIndexByName("atlas_manage_bg_n"));
        }
    }
	
	public void SetCardMember(Defines.STPlayer stPlayer)
    {
        _stPlayer = stPlayer;

        // A null player leaves every widget showing whatever the previous call set.
        if(null != _stPlayer)
        {
			AMisc.SetTextDynamic(_dfontName, stPlayer.GetPlayerName());
			AMisc.SetTextDynamic(_dfontCnt, stPlayer.iIndex.ToString());

			// The same two license numbers also skip the contract countdown further down and show
			// a grey "0".
			if (stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
			{
				// 용병 : 국가번호 없음
				_sprNation.gameObject.SetActive(false);
			}
			else
			{
				int iNation = (int)stPlayer.ePlayerNationID;

				// Only the listed nation IDs have a flag entry. For example, ID 9 loads
				// "atlas_nation_b9", while ID 7 hides the flag.
				switch (iNation)
				{
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
					case 9:
					case 10:
					case 11:
					case 1001:
					case 1002:
						_sprNation.gameObject.SetActive(true);
						_sprNation.SetSprite(_sprNation.atlas, _sprNation.atlas.GetIndexByName(string.Format("atlas_nation_b{0}", iNation)));
						break;
					default:
						_sprNation.gameObject.SetActive(false);
						break;
				}

			}

			if (_stPlayer.bSelected)
            {
                _sprBG.SetSprite(_sprBG.atlas, _sprBG.atlas.GetIndexByName("atlas_manage_bg_p"));
            }
            else
            {
                _sprBG.SetSprite(_sprBG.atlas, _sprBG.atlas.GetIndexByName("atlas_manage_bg_n"));
            }

            // The whole built name is lowercased, so the case returned by GetPosAbName does not
            // matter.
            _sprTop2.SetSprite(_sprTop2.atlas, _sprTop2.atlas.GetIndexByName(string.Format("atlas_position_list_{0}", stPlayer.GetPosAbName()).ToLower()));
			_sprPotenNumber.SetSprite(_sprPotenNumber.atlas, _sprPotenNumber.atlas.GetIndexByName(string.Format("atlas_poten_{0}", stPlayer.iMaxCostLevel)));

			// The shown level is clamped to the potential. For example, cost level 7 with max 5
			// loads "atlas_level_5".
			int iCostLevel = stPlayer.iCostLevel;
			if (iCostLevel > stPlayer.iMaxCostLevel)
			{
				iCostLevel = stPlayer.iMaxCostLevel;
			}

			_sprLevelNumber.SetSprite(_sprLevelNumber.atlas, _sprLevelNumber.atlas.GetIndexByName(string.Format("atlas_level_{0}", iCostLevel)));

            // 상위 강화bg start
            _goTop4.SetActive(true);
			_goTop5.SetActive(true);

			// The grade decides the enchant badge. When the badge is shown, the team markers sit
			// at x -107 and -80. When it is hidden, they move 23 units left to -130 and -103 to
			// fill the gap.
			switch (stPlayer.ePlayerCardGrade)
			{
				case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:		// 별카드 추가 (기존 루틴 유지)
					{
						_goTop3.SetActive(true);
						AMisc.SetAtlasImage((exSprite)_goTop3.GetComponent("exSprite"), "atlas_enchant_bg2");		// 2015-05-01 : 기존 루틴 유지
						_sprEnchant.SetSprite(_sprEnchant.atlas, _sprEnchant.atlas.GetIndexByName("atlas_enchant_rare"));

                        _goTop4.transform.localPosition = new Vector3(-107, _goTop4.transform.localPosition.y, _goTop4.transform.localPosition.z);
                        _goTop5.transform.localPosition = new Vector3(-80, _goTop5.transform.localPosition.y, _goTop5.transform.localPosition.z);
                    }
					break;
				case Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER:							// 2023-09-13 : 올스타 강화표시 추가
					{
						_goTop3.SetActive(true);
						AMisc.SetAtlasImage((exSprite)_goTop3.GetComponent("exSprite"), "atlas_enchant_AllStar_bg2");		
						// An all-star card with enchant level 0 falls back to the rare badge
						// instead of a numbered one.
						if(0 < stPlayer.iEnchantLevel)
							_sprEnchant.SetSprite(_sprEnchant.atlas, _sprEnchant.atlas.GetIndexByName(string.Format("atlas_enchant_{0}", stPlayer.iEnchantLevel)));
						else
							_sprEnchant.SetSprite(_sprEnchant.atlas, _sprEnchant.atlas.GetIndexByName("atlas_enchant_rare"));

                        _goTop4.transform.localPosition = new Vector3(-107, _goTop4.transform.localPosition.y, _goTop4.transform.localPosition.z);
                        _goTop5.transform.localPosition = new Vector3(-80, _goTop5.transform.localPosition.y, _goTop5.transform.localPosition.z);
                    }
					break;
				default:
					{
						if (0 < stPlayer.iEnchantLevel)
						{
							_goTop3.SetActive(true);
							AMisc.SetAtlasImage((exSprite)_goTop3.GetComponent("exSprite"), "atlas_enchant_bg2");
							_sprEnchant.SetSprite(_sprEnchant.atlas, _sprEnchant.atlas.GetIndexByName(string.Format("atlas_enchant_{0}", stPlayer.iEnchantLevel)));

							_goTop4.transform.localPosition = new Vector3(-107, _goTop4.transform.localPosition.y, _goTop4.transform.localPosition.z);
							_goTop5.transform.localPosition = new Vector3(-80, _goTop5.transform.localPosition.y, _goTop5.transform.localPosition.z);
						}
						else
						{
							_goTop3.SetActive(false);

							_goTop4.transform.localPosition = new Vector3(-130, _goTop4.transform.localPosition.y, _goTop4.transform.localPosition.z);
							_goTop5.transform.localPosition = new Vector3(-103, _goTop5.transform.localPosition.y, _goTop5.transform.localPosition.z);
						}
					}
					break;
			}

			#region 팀강화 표시 수정 (160224)

			// A format index of 18 or less counts as being placed in that team. Anything higher
			// hides that team's marker.
			if (stPlayer.iTeamFormatIdx1 <= 18)
			{
				if (stPlayer.iTeamFormatIdx2 <= 18)
				{
						// 1팀 표시 o
						// 2팀 표시 o
				}
				else
				{
						// 1팀 표시 o
						// 2팀 표시 x

						// 1팀 표시칸이 중앙에서부터 표시되어야 한다
						_goTop5.SetActive(false);
				}
			}
			else
			{
				if (stPlayer.iTeamFormatIdx2 <= 18)
				{
						// 1팀 표시 x
						// 2팀 표시 o

						// 2팀 표시칸이 1팀 표시칸 위치에
						_goTop5.transform.localPosition = _goTop4.transform.localPosition;
						_goTop4.SetActive(false);
				}
				else
				{
						_goTop4.SetActive(false);
						_goTop5.SetActive(false);
				}
			}

			#endregion

			if (stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
			{
				// 계약만료일 없음
				AMisc.SetTextDynamic(_dfontDay, "0", Color.gray);
			}
			else
			{
				// Colours by days left: above 20 is green, 11 to 20 is yellow and 1 to 10 is red.
				// For example, 15 shows yellow. Zero or negative days show a grey "0".
				int iLeftContractDays = stPlayer.GetLeftContractDays();

				if (0 < iLeftContractDays)
				{
					if(20 < iLeftContractDays)
						AMisc.SetTextDynamic(_dfontDay, iLeftContractDays.ToString(), Color.green);
					else if(10 < iLeftContractDays)
						AMisc.SetTextDynamic(_dfontDay, iLeftContractDays.ToString(), Color.yellow);
					else
						AMisc.SetTextDynamic(_dfontDay, iLeftContractDays.ToString(), Color.red);
				}
				else
				{
					// 계약해지 또는 현역선수 은퇴
					AMisc.SetTextDynamic(_dfontDay, "0", Color.gray);
				}
			}
		}
    }
}
