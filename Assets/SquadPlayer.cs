/*
 * Renders one player card from either a field-player record or a bare player record, and overlays
 * selection marks on it. SetSquadPlayer and the two-argument SetPlayer run the same steps: choose
 * background and enchant sprites by card grade, load the photo, shorten the name, clip the health
 * bar, then set position, nation and cost-level sprites. A null record hides every part instead.
 * SetSquadPlayer also keeps the field record and the lineup, which SetPosAB and
 * UpdateSquadPlayerHealth read later, so it must run before them. SelectSquadPlayer and SetButton
 * change only the selection overlay and the button afterwards.
 */
using UnityEngine;
using System;

public class SquadPlayer : MonoBehaviour
{
    [HideInInspector]
    public SquadField.STSquadFieldPlayer _stSquadFieldPlayer; /**< 스쿼드 필드에 있는 선수의 정보 */
    [HideInInspector]
    public Defines.STPlayer _stPlayer;
    [HideInInspector]
    public int _iSelectType; // 선수의 현재 선택 타입
    [HideInInspector]
    public int _iIndex; // 선수의 인덱스
    [HideInInspector]
    public int _iIndexOverlab; // 선수의 인덱스(겹치기)
    [HideInInspector]
    public int _iGroup; // 선수의 그룹

    #region Variable
    public T3BaseButton _button;                /**< 클릭 기능 */
    public SquadFieldMoveBtn _scrSquadFieldMoveBtn;   /**< 필드 이동 버튼 */

    //
    public exSprite _sprPlayer;                 /**< 사진 */
    public T3DynamicFont _dfontPlayerName;          /**< 이름 */

    public exSprite _atlas_BG;                  /**< bg */
    public exSprite _atlas_Position;            /**< 현재 포지션 */

    public exSprite _atlas_Nation;              /**< 나라 표시 */
    public exSprite _atlas_PosAB;               /**< 최애포지션 표시 */
    public exSprite _atlas_LineUp;              /**< 팀 표시 */
    public exSprite _atlas_Level;               /**< 코스트 표시 */
    public exSprite _atlas_Health;              /**< 컨디션 표시 */

    public exSprite _atlas_Enchant;             /**< 인챈트 ui */
    public exSprite _atlas_EnchantLevel;        /**< 인챈트 레벨 */

    public exSprite _atlas_Select;              /**< 선수 선택상태 */
    public T3DynamicFont _dfontSelect;              /**< 선수 선택상태 메세지 */

    public exSprite _sprStarPlayer;             /**<  스타플레이어 선수 배경표시 */
    public exSprite _atlas_Allstar;

    #endregion //Variable


    /// <summary>
    /// Persists between calls: SetSquadPlayer overwrites it only when a lineup other than NONE is
    /// passed, so later calls that omit it reuse the earlier one.
    /// </summary>
    private Defines.E_LINEUP _eLineUp = Defines.E_LINEUP.NONE;

    //--- stSquadFieldPlayer 값을 각각의 변수로 설정한후 값 표시
    public void SetSquadPlayer(string strParentName, SquadField.STSquadFieldPlayer stSquadFieldPlayer, Defines.E_LINEUP eLineUp = Defines.E_LINEUP.NONE)
    {
        // Stored even when null, replacing any earlier record.
        _stSquadFieldPlayer = stSquadFieldPlayer;

        if (eLineUp != Defines.E_LINEUP.NONE)
            _eLineUp = eLineUp;

        // Set before the null check, so an empty slot's button still refers back to this card,
        // though its collision is turned off below.
        _button._obj = this;

        if ( _stSquadFieldPlayer != null )
        {
            _button.SetCollide( true );

            // Rare and star-player rare share one look; all-star cards get their own background
            // plus an enchant box; every other grade falls to default.
            switch (stSquadFieldPlayer._stPlayer.ePlayerCardGrade)
            {
                case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
                case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
                    {
                        SetBGRare();
                        SetEnchantRare();
                    }
                    break;

                case Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER:
                    {
                        SetBGAllStar();

                        //인챈트 레벨을 표시해준다.
                        if (0 < stSquadFieldPlayer._stPlayer.iEnchantLevel)
                        {
                            // A level of zero or less calls the parameterless overload instead,
                            // which shows the rare level sprite and hides the all-star box.
                            SetEnchantAllStar(stSquadFieldPlayer._stPlayer.iEnchantLevel);
                        }
                        else
                        {
                            SetEnchantAllStar();
                        }
                    }
                    break;
                default:
                    {
                        // An attribute of 1 for the license number selects the remake background
                        // ahead of the formation-based choice.
                        if (AMiscGame.GetAttribute(stSquadFieldPlayer._stPlayer.iLicenseNumber) == 1)
                            // 프리미엄
                            SetBGRemake();
                        else
                        {
                            // Formation indexes below 11 get the normal background; 11 and above,
                            // including 100, get the sub background.
                            if (stSquadFieldPlayer._iTeamFormatIdx < 11)
                                SetBG();
                            else
                                SetBGSub();
                        }

                        // Some cards have no all-star sprite assigned, hence the null check.
                        if (_atlas_Allstar != null)
                            _atlas_Allstar.gameObject.SetActive(false);

                        if (0 < stSquadFieldPlayer._stPlayer.iEnchantLevel)
                            SetEnchant(stSquadFieldPlayer._stPlayer.iEnchantLevel);
                        else
                        {
                            _atlas_Enchant.gameObject.SetActive(false);
                            _atlas_EnchantLevel.gameObject.SetActive(false);
                        }
                    }
                    break;
            }

            _sprPlayer.gameObject.SetActive(true);
            // The photo key is "rs" plus the resource id, e.g. id 1234 gives "rs1234".
            AMisc.SetPhotoByWeb(_sprPlayer, string.Format("rs{0}", stSquadFieldPlayer._stPlayer.iResID.ToString()));

            string strPlayerName = stSquadFieldPlayer._stPlayer.GetPlayerName();
            // Names longer than six characters become their first four plus "..", so an
            // eight-letter name turns into six characters; names of up to six stay whole.
            if (6 < strPlayerName.Length)
            {
                strPlayerName = string.Format("{0}{1}", strPlayerName.Substring(0, 4), "..");
            }
            _dfontPlayerName.gameObject.SetActive(true);
            AMisc.SetTextDynamic(_dfontPlayerName, strPlayerName);

            if (_eLineUp == Defines.E_LINEUP.CENTERLINE)
            {
                // Only the CENTERLINE lineup uses real health: the clip x is health × 0.8, so 50
                // health gives 40 and 100 gives 80; other lineups always draw the fixed 80.
                float fCliplevel = (_stSquadFieldPlayer._stPlayer.iHealth * 0.8f);
                AMisc.SetClip(_atlas_Health, new Vector2(fCliplevel, 5f), new Vector2(100f, 100f));
            }
            else
                AMisc.SetClip(_atlas_Health, new Vector2(80, 5f), new Vector2(100f, 100f));

            SetPosition(stSquadFieldPlayer._stPlayer.GetPosAbName());

            // These two license numbers never show a nation flag.
            if (stSquadFieldPlayer._stPlayer.iLicenseNumber == 100001 || stSquadFieldPlayer._stPlayer.iLicenseNumber == 100002)
            {
                _atlas_Nation.gameObject.SetActive(false);
            }
            else
            {
                SetNation((int)stSquadFieldPlayer._stPlayer.ePlayerNationID);
            }

            int iLevel = stSquadFieldPlayer._stPlayer.iCostLevel;
            // Cost level is capped at the maximum, so level 7 with a maximum of 5 shows the level
            // 5 sprite.
            if (iLevel > stSquadFieldPlayer._stPlayer.iMaxCostLevel)
                iLevel = stSquadFieldPlayer._stPlayer.iMaxCostLevel;
            SetLevel(iLevel);

            // A fresh fill clears any selection overlay left from an earlier call.
            _atlas_Select.gameObject.SetActive(false);
            AMisc.SetTextDynamic(_dfontSelect, string.Empty);

            // The letter-grade badge is drawn only for formation indexes below 11.
            if (stSquadFieldPlayer._iTeamFormatIdx < 11)
                SetPosAB();
            else
                _atlas_PosAB.gameObject.SetActive(false);

            // 후보선수이면
            if (stSquadFieldPlayer._iTeamFormatIdx == 100)
            {
                // For formation index 100 the badge appears only when the other lineup's index
                // (iTeamFormatIdx2 under CENTERLINE, iTeamFormatIdx1 under FREE) differs from 100;
                // CENTERLINE shows the lineup_sf sprite, FREE the lineup_sl one.
                if (_eLineUp == Defines.E_LINEUP.CENTERLINE && stSquadFieldPlayer._stPlayer.iTeamFormatIdx2 != 100)
                    SetLineUpFree();
                else if (_eLineUp == Defines.E_LINEUP.FREE && stSquadFieldPlayer._stPlayer.iTeamFormatIdx1 != 100)
                    SetLineUpLeague();
                else
                    _atlas_LineUp.gameObject.SetActive(false);
            }
            else
                _atlas_LineUp.gameObject.SetActive(false);
        }
        else
        {
            // Hides every visual part and disables clicks, leaving the card as an empty slot.
            _button.SetCollide(false);

            _sprPlayer.gameObject.SetActive(false);
            _dfontPlayerName.gameObject.SetActive(false);
            _dfontSelect.gameObject.SetActive(false);
            _atlas_BG.gameObject.SetActive(false);
            _atlas_Position.gameObject.SetActive(false);
            _atlas_Nation.gameObject.SetActive(false);
            _atlas_PosAB.gameObject.SetActive(false);
            _atlas_LineUp.gameObject.SetActive(false);
            _atlas_Level.gameObject.SetActive(false);
            _atlas_Health.gameObject.SetActive(false);
            _atlas_Enchant.gameObject.SetActive(false);
            _atlas_EnchantLevel.gameObject.SetActive(false);
            _atlas_Select.gameObject.SetActive(false);

            if (_atlas_Allstar != null)
                _atlas_Allstar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Records the player and gives it a back-reference to this card without touching any visuals.
    /// </summary>
    public void SetPlayer(Defines.STPlayer stPlayer)
    {
        _stPlayer = stPlayer;

        if (_stPlayer != null)
            _stPlayer.obj = this;
    }
    /// <summary>
    /// Same steps as SetSquadPlayer without a field record: there is no sub background, health is
    /// always clipped from the real value, and the letter-grade, lineup and selection parts are
    /// always hidden. It leaves _stSquadFieldPlayer as it was, so SetPosAB and
    /// UpdateSquadPlayerHealth still read whatever SetSquadPlayer stored last.
    /// </summary>
    public void SetPlayer(string strParentName, Defines.STPlayer stPlayer)
    {
        _stPlayer = stPlayer;

        if (_stPlayer != null)
            _stPlayer.obj = this;

        _button._obj = this;

        if (_stPlayer != null)
        {
            _button.SetCollide(true);

            switch (_stPlayer.ePlayerCardGrade)
            {
                case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
                case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
                    {
                        SetBGRare();
                        SetEnchantRare();
                    }
                    break;

                case Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER:
                    {
                        SetBGAllStar();

                        //인챈트 레벨을 표시해준다.
                        if (0 < stPlayer.iEnchantLevel)
                        {
                            SetEnchantAllStar(stPlayer.iEnchantLevel);
                        }
                        else
                        {
                            SetEnchantAllStar();
                        }
                    }
                    break;

                default:
                    {
                        if (AMiscGame.GetAttribute(_stPlayer.iLicenseNumber) == 1)
                            // 프리미엄
                            SetBGRemake();
                        else
                            SetBG();

                        if (_atlas_Allstar != null)
                            _atlas_Allstar.gameObject.SetActive(false);

                        if (0 < _stPlayer.iEnchantLevel)
                            SetEnchant(_stPlayer.iEnchantLevel);
                        else
                        {
                            _atlas_Enchant.gameObject.SetActive(false);
                            _atlas_EnchantLevel.gameObject.SetActive(false);
                        }
                    }
                    break;
            }

            _sprPlayer.gameObject.SetActive(true);
            AMisc.SetPhotoByWeb(_sprPlayer.gameObject, string.Format("rs{0}", _stPlayer.iResID.ToString()));

            string strPlayerName = _stPlayer.GetPlayerName();
            if (6 < strPlayerName.Length)
            {
                strPlayerName = string.Format("{0}{1}", strPlayerName.Substring(0, 4), "..");
            }
            _dfontPlayerName.gameObject.SetActive(true);
            AMisc.SetTextDynamic(_dfontPlayerName, strPlayerName);

            // 컨디션
            float fCliplevel = (_stPlayer.iHealth * 0.8f);
            AMisc.SetClip(_atlas_Health, new Vector2(fCliplevel, 5f), new Vector2(100f, 100f));

            SetPosition(_stPlayer.GetPosAbName());
            if (_stPlayer.iLicenseNumber == 100001 || _stPlayer.iLicenseNumber == 100002)
                // 커스텀 CPU
                _atlas_Nation.gameObject.SetActive(false);
            else
                SetNation((int)_stPlayer.ePlayerNationID);

            int iLevel = _stPlayer.iCostLevel;
            if (iLevel > _stPlayer.iMaxCostLevel)
                iLevel = _stPlayer.iMaxCostLevel;
            SetLevel(iLevel);

            _atlas_Select.gameObject.SetActive(false);
            _dfontSelect.gameObject.SetActive(false);
            _atlas_PosAB.gameObject.SetActive(false);
            _atlas_LineUp.gameObject.SetActive(false);
        }
        else
        {
            // Unlike SetSquadPlayer's empty branch, this one leaves the button's collision as it
            // was.
            _sprPlayer.gameObject.SetActive(false);
            _dfontPlayerName.gameObject.SetActive(false);
            _dfontSelect.gameObject.SetActive(false);
            _atlas_BG.gameObject.SetActive(false);
            _atlas_Position.gameObject.SetActive(false);
            _atlas_Nation.gameObject.SetActive(false);
            _atlas_PosAB.gameObject.SetActive(false);
            _atlas_LineUp.gameObject.SetActive(false);
            _atlas_Level.gameObject.SetActive(false);
            _atlas_Health.gameObject.SetActive(false);
            _atlas_Enchant.gameObject.SetActive(false);
            _atlas_EnchantLevel.gameObject.SetActive(false);
            _atlas_Select.gameObject.SetActive(false);

            if (_atlas_Allstar != null)
                _atlas_Allstar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the stored field record, so SetSquadPlayer must have stored a non-null one. The value
    /// at _iType1Index maps to a letter: 90 and up a, 70–89 b, 50–69 c, 30–49 d, below 30 e; e.g.
    /// 75 shows atlas_posab_b.
    /// </summary>
    public void SetPosAB()
    {
        int iPosAB = _stSquadFieldPlayer._stPlayer.afPosAbValues[_stSquadFieldPlayer._iType1Index];
        if (90 <= iPosAB)
            SetPosAB("a");
        else if (70 <= iPosAB)
            SetPosAB("b");
        else if (50 <= iPosAB)
            SetPosAB("c");
        else if (30 <= iPosAB)
            SetPosAB("d");
        else
            SetPosAB("e");
    }

    //--- 선수 선택 상태로 표시
    //      1 : 선택 ( 진한 파랑 표시 )
    //      2 : 노란~활성화 상태
    //      3 : 뒷배경 파랑 표시
    //      4 : 선수 교체(우선)
    //      0 : 그 외( 원래대로 복구 )
    public void SelectSquadPlayer(int iSelectType)
    {
        _iSelectType = iSelectType;

        switch (iSelectType)
        {
            case 1:
                {
                    _atlas_Select.gameObject.SetActive(true);
                    // The number in each sprite name matches the select type, e.g. type 3 draws
                    // atlas_squadplayer_select3.
                    _atlas_Select.SetSprite(_atlas_Select.atlas, _atlas_Select.atlas.GetIndexByName("atlas_squadplayer_select1"), false);
                    _dfontSelect.gameObject.SetActive(true);
                    AMiscGame.SetGameText(_dfontSelect, 439); // 선수선택
                }
                break;
            case 2:
                {
                    _atlas_Select.gameObject.SetActive(true);
                    _atlas_Select.SetSprite(_atlas_Select.atlas, _atlas_Select.atlas.GetIndexByName("atlas_squadplayer_select2"), false);
                    _dfontSelect.gameObject.SetActive(false);
                }
                break;
            case 3:
                {
                    _atlas_Select.gameObject.SetActive(true);
                    _atlas_Select.SetSprite(_atlas_Select.atlas, _atlas_Select.atlas.GetIndexByName("atlas_squadplayer_select3"), false);
                    _dfontSelect.gameObject.SetActive(true);
                    AMiscGame.SetGameText(_dfontSelect, 440);
                }
                break;

            case 4:
                {
                    _atlas_Select.gameObject.SetActive(true);
                    _atlas_Select.SetSprite(_atlas_Select.atlas, _atlas_Select.atlas.GetIndexByName("atlas_squadplayer_select4"), false);
                    _dfontSelect.gameObject.SetActive(true);
                    AMiscGame.SetGameText(_dfontSelect, 441); // 선수교체(우선)
                }
                break;

            // Any value other than 1 to 4 hides the overlay and empties its text.
            default:
                {
                    _atlas_Select.gameObject.SetActive(false);
                    _dfontSelect.gameObject.SetActive(false);
                    AMisc.SetTextDynamic(_dfontSelect, string.Empty);
                }
                break;
        }
    }

    // 경기 진행후 체력 업데이트
    public void UpdateSquadPlayerHealth(int iAbConditionPrev)
    {
        // Recomputes the clip from the stored field record's current health with the same × 0.8
        // scale as the CENTERLINE path, whatever the lineup.
        float fCliplevel = (_stSquadFieldPlayer._stPlayer.iHealth * 0.8f);
        AMisc.SetClip(_atlas_Health, new Vector2(fCliplevel, 5f), new Vector2(100f, 100f));
    }

    //--- 버튼 태그를 설정해준다
    public void SetButton(int iTag)
    {
        // Activates and enables the button before tagging it, so it responds even on a card whose
        // empty-slot fill turned collision off.
        _button.gameObject.SetActive( true );
        _button.SetCollide(true);
        _button.iTag = iTag;
    }

    // Set Atlas 처리
    private void SetBG()
    {
        // Each background setter does nothing when _atlas_BG is unassigned.
        if (null != _atlas_BG)
        {
            _atlas_BG.gameObject.SetActive(true);
            _atlas_BG.SetSprite(_atlas_BG.atlas, _atlas_BG.atlas.GetIndexByName("atlas_squadplayer_bg"), false);
        }
    }

    private void SetBGRemake()
    {
        if (null != _atlas_BG)
        {
            _atlas_BG.gameObject.SetActive(true);
            _atlas_BG.SetSprite(_atlas_BG.atlas, _atlas_BG.atlas.GetIndexByName("atlas_remake_player_bg"), false);
        }
    }

    private void SetBGSub()
    {
        if (null != _atlas_BG)
        {
            _atlas_BG.gameObject.SetActive(true);
            _atlas_BG.SetSprite(_atlas_BG.atlas, _atlas_BG.atlas.GetIndexByName("atlas_squadplayer_bg_sub"), false);
        }
    }

    private void SetBGRare()
    {
        if (null != _atlas_BG)
        {
            _atlas_BG.gameObject.SetActive(true);
            _atlas_BG.SetSprite(_atlas_BG.atlas, _atlas_BG.atlas.GetIndexByName("atlas_squadplayer_bg_rare"), false);
        }
    }

    private void SetBGAllStar()
    {
        if (null != _atlas_BG)
        {
            _atlas_BG.gameObject.SetActive(true);
            _atlas_BG.SetSprite(_atlas_BG.atlas, _atlas_BG.atlas.GetIndexByName("atlas_squadplayer_bg_AllStar"), false);
        }
    }

    private void SetLevel(int iLevel)
    {
        _atlas_Level.gameObject.SetActive(true);
        // Composed sprite names are lowercased before lookup, so level 5 looks up atlas_level_5.
        _atlas_Level.SetSprite(_atlas_Level.atlas, _atlas_Level.atlas.GetIndexByName(string.Format("atlas_level_{0}", iLevel).ToLower()), false);
    }

    private void SetEnchantRare()
    {
        _atlas_Enchant.gameObject.SetActive(true);
        _atlas_Enchant.SetSprite(_atlas_Enchant.atlas, _atlas_Enchant.atlas.GetIndexByName("atlas_enchant_bg"), false);
        _atlas_EnchantLevel.gameObject.SetActive(true);
        _atlas_EnchantLevel.SetSprite(_atlas_EnchantLevel.atlas, _atlas_EnchantLevel.atlas.GetIndexByName("atlas_enchant_rare"), false);
        // As in SetSquadPlayer and SetPlayer, a card may have no _atlas_Allstar assigned.
        if (_atlas_Allstar != null)
            _atlas_Allstar.gameObject.SetActive(false);
    }

    /// <summary>
    /// The optional level picks between two looks. With a value it shows atlas_enchant_{n} and the
    /// matching Squad_player_allstarbox{n}, e.g. 3 gives atlas_enchant_3 and
    /// Squad_player_allstarbox3. Without one it shows the rare level sprite and hides the box.
    /// </summary>
    private void SetEnchantAllStar(int? iEnchant = null)
    {
        _atlas_Enchant.gameObject.SetActive(true);
        _atlas_Enchant.SetSprite(_atlas_Enchant.atlas, _atlas_Enchant.atlas.GetIndexByName("atlas_enchant_AllStar_bg"), false);
        _atlas_EnchantLevel.gameObject.SetActive(true);
        if (iEnchant != null)
        {
            _atlas_EnchantLevel.SetSprite(_atlas_EnchantLevel.atlas, _atlas_EnchantLevel.atlas.GetIndexByName(string.Format("atlas_enchant_{0}", iEnchant).ToLower()), false);

            _atlas_Allstar.gameObject.SetActive(true);
            _atlas_Allstar.SetSprite(_atlas_Allstar.atlas, _atlas_Allstar.atlas.GetIndexByName(string.Format("Squad_player_allstarbox{0}", iEnchant)), false);
        }
        else
        {
            _atlas_EnchantLevel.SetSprite(_atlas_EnchantLevel.atlas, _atlas_EnchantLevel.atlas.GetIndexByName("atlas_enchant_rare"), false);
            _atlas_Allstar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Used for enchant levels above zero on grades that fall to default; level 2 shows
    /// atlas_enchant_2 over the common enchant background.
    /// </summary>
    private void SetEnchant(int iEnchant)
    {
        _atlas_Enchant.gameObject.SetActive(true);
        _atlas_Enchant.SetSprite(_atlas_Enchant.atlas, _atlas_Enchant.atlas.GetIndexByName("atlas_enchant_bg"), false);
        _atlas_EnchantLevel.gameObject.SetActive(true);
        _atlas_EnchantLevel.SetSprite(_atlas_EnchantLevel.atlas, _atlas_EnchantLevel.atlas.GetIndexByName(string.Format("atlas_enchant_{0}", iEnchant).ToLower()), false);
    }

    //Set Position
    private void SetPosition(string strtPosition)
    {
        // Lowercasing lets mixed-case position names match, e.g. "CB" becomes atlas_position_cb.
        _atlas_Position.gameObject.SetActive(true);
        _atlas_Position.SetSprite(_atlas_Position.atlas, _atlas_Position.atlas.GetIndexByName(string.Format("atlas_position_{0}", strtPosition).ToLower()), false);
    }

    //Set Nation
    private void SetNation(int iPlayerNationID)
    {
        // Checks both the atlas and the lookup result: a missing atlas or a name that is not found
        // (negative index) hides the flag instead of drawing it.
        if (null != _atlas_Nation.atlas)
        {
            _atlas_Nation.gameObject.SetActive(true);
            int iNationIndex = _atlas_Nation.atlas.GetIndexByName(string.Format("atlas_nation_s{0}", iPlayerNationID).ToLower());
            if (0 <= iNationIndex)
            {
                _atlas_Nation.SetSprite(_atlas_Nation.atlas, iNationIndex, false);
            }
            else
            {
                _atlas_Nation.gameObject.SetActive(false);
            }
        }
        else
        {
            _atlas_Nation.gameObject.SetActive(false);
        }
    }

    private void SetPosAB(string strtPosAbName)
    {
        _atlas_PosAB.gameObject.SetActive(true);
        // Receives one of the letters a to e from the parameterless SetPosAB.
        _atlas_PosAB.SetSprite(_atlas_PosAB.atlas, _atlas_PosAB.atlas.GetIndexByName(string.Format("atlas_posab_{0}", strtPosAbName).ToLower()), false);
    }

    /// <summary>
    /// Called from SetSquadPlayer for formation index 100 under the FREE lineup.
    /// </summary>
    private void SetLineUpLeague()
    {
        _atlas_LineUp.gameObject.SetActive(true);
        _atlas_LineUp.SetSprite(_atlas_LineUp.atlas, _atlas_LineUp.atlas.GetIndexByName("atlas_lineup_sl"), false);
    }

    /// <summary>
    /// Called from SetSquadPlayer for formation index 100 under the CENTERLINE lineup.
    /// </summary>
    private void SetLineUpFree()
    {
        _atlas_LineUp.gameObject.SetActive(true);
        _atlas_LineUp.SetSprite(_atlas_LineUp.atlas, _atlas_LineUp.atlas.GetIndexByName("atlas_lineup_sf"), false);
    }
	/// <summary>
	/// Names only the values 0 to 2; types 3 and 4 have no constant here.
	/// </summary>
	public static class SELECT_SQUAD_PLAYER { public const int UNSELECT = 0, SELECT = 1, PLAYER_SELECT = 2; }	// cases of SelectSquadPlayer: 1 shows the select text, 2 the plain mark
}
