/*
 * Fills one league-table row from a Defines.STLeagueTable record and animates its up/down arrow.
 * SetRegularList picks a background by rank parity, writes the rank, and chooses an up, down or
 * transparent arrow from the row's iUpDown and the player's game type and level. It then fills the
 * team and stat fields, or blanks all of them when the rank is not positive. Update bobs the arrow
 * only while SetRegularList has left _bUpDown true. Each image choice branches on useAtlas: a
 * resource path for a loose sprite, or an atlas name otherwise.
 */
using UnityEngine;

public class RegularList : MonoBehaviour
{
    /// <summary>
    /// Row background that SetRegularList swaps between two images depending on whether the rank is
    /// even or odd.
    /// </summary>
    public exSprite _sprListBG;
    /// <summary>
    /// Highlight overlay, changed only through SetSelectType.
    /// </summary>
    public exSprite _sprSelect;

    public T3DynamicFont _dfontRank;
    public exSprite _sprEmblem;
    /// <summary>
    /// Arrow sprite: Update moves it while _bUpDown is true; otherwise it holds a transparent
    /// image.
    /// </summary>
    public exSprite _sprUpDown;
    public T3DynamicFont _dfontTeamName;
    public T3DynamicFont _dfontGame;
    public T3DynamicFont _dfontWin;
    public T3DynamicFont _dfontDraw;
    public T3DynamicFont _dfontLose;
    public T3DynamicFont _dfontGoal;
    public T3DynamicFont _dfontConc;
    public T3DynamicFont _dfontGD;
    public T3DynamicFont _dfontPTS;

    /// <summary>
    /// Last record given to SetRegularList; SRegular.OnTouchUp reads it back from a tapped row to
    /// find the team to request.
    /// </summary>
    public Defines.STLeagueTable _stLeagueTable;

    bool _bUpDown = false;
    float _fTimeTick;
    /// <summary>
    /// Resting offset for the bob: 2 for an up arrow, -2 for a down arrow, set together with
    /// _bUpDown.
    /// </summary>
    float _fUpDownYFix;

    void Update()
    {
        if (_bUpDown)
        {
            _fTimeTick += Time.deltaTime;
            var fFix = 2.0f;
            // y = fix + 2 + 2·sin(6t), so it ranges from fix to fix+4: an up arrow moves between 2
            // and 6, a down arrow between -2 and 2, with one cycle about every 1.05 s.
            var y = _fUpDownYFix + fFix + (fFix * Mathf.Sin(_fTimeTick * 6.0f));

            _sprUpDown.transform.localPosition = new Vector3(_sprUpDown.transform.localPosition.x, y, _sprUpDown.transform.localPosition.z);
        }
    }

    public void SetRegularList(Defines.STLeagueTable stLeagueTable)
    {
        _stLeagueTable = stLeagueTable;
        // Resetting the phase and the height lets a recycled cell start its arrow from the same
        // place; y 3 holds until Update moves it.
        _fTimeTick = 0.0f;
        _sprUpDown.transform.localPosition = new Vector3(_sprUpDown.transform.localPosition.x, 3, _sprUpDown.transform.localPosition.z);

        // Even ranks get bg1 and odd ranks bg2, e.g. rank 4 → bg1 and rank 5 → bg2, giving
        // alternating stripes.
        if (!_sprListBG.useAtlas)
        {
            if ((_stLeagueTable.iRank % 2) == 0)
            {
                AMisc.SetImage(_sprListBG, "Images/Regular/regular_list_bg1");
            }
            else
            {
                AMisc.SetImage(_sprListBG, "Images/Regular/regular_list_bg2");
            }
        }
        else
        {
            if ((_stLeagueTable.iRank % 2) == 0)
            {
                AMisc.SetAtlasImage(_sprListBG, "regular_list_bg1");
            }
            else
            {
                AMisc.SetAtlasImage(_sprListBG, "regular_list_bg2");
            }
        }
        
        // A rank of zero or below counts as an empty row; the else branch clears every field.
        if (0 < _stLeagueTable.iRank)
        {
            // Rank 100 shows a dash and no arrow instead of the number.
            if (100 == _stLeagueTable.iRank)
            {
                AMisc.SetTextDynamic(_dfontRank, "-");
                if (!_sprUpDown.useAtlas)
                {
                    AMisc.SetImage(_sprUpDown, AMiscGame._texTrans);
                }
                else
                {
                    AMisc.SetAtlasImage(_sprUpDown, "regular_trans");
                }
                _bUpDown = false;
            }
            else
            {
                AMisc.SetTextDynamic(_dfontRank, _stLeagueTable.iRank.ToString());
                // The sign of iUpDown picks the arrow: positive means up, negative means down, and
                // zero means none.
                if (0 < _stLeagueTable.iUpDown)
                {
                    // The up arrow is suppressed for PROLG at game level 1.
                    if ((SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.PROLG) && (1 == SharedData.stTeamInfo.iGameLevel))
                    {
                        if (!_sprUpDown.useAtlas)
                        {
                            AMisc.SetImage(_sprUpDown, AMiscGame._texTrans);
                        }
                        else
                        {
                            AMisc.SetAtlasImage(_sprUpDown, "regular_trans");
                        }
                        _bUpDown = false;
                    }
                    else
                    {
                        if (!_sprUpDown.useAtlas)
                        {
                            AMisc.SetImage(_sprUpDown, "Images/Regular/regular_list_up");
                        }
                        else
                        {
                            AMisc.SetAtlasImage(_sprUpDown, "regular_list_up");
                        }
                        _bUpDown = true;
                        _fUpDownYFix = 2.0f;
                    }
                }
                else if (0 > _stLeagueTable.iUpDown)
                {
                    // The down arrow is suppressed for ROOKIELG.
                    if (SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.ROOKIELG)
                    {
                        if (!_sprUpDown.useAtlas)
                        {
                            AMisc.SetImage(_sprUpDown, AMiscGame._texTrans);
                        }
                        else
                        {
                            AMisc.SetAtlasImage(_sprUpDown, "regular_trans");
                        }
                        _bUpDown = false;
                    }
                    else
                    {
                        if (!_sprUpDown.useAtlas)
                        {
                            AMisc.SetImage(_sprUpDown, "Images/Regular/regular_list_down");
                        }
                        else
                        {
                            AMisc.SetAtlasImage(_sprUpDown, "regular_list_down");
                        }
                        _bUpDown = true;
                        _fUpDownYFix = -2.0f;
                    }
                }
                else
                {
                    if (!_sprUpDown.useAtlas)
                    {
                        AMisc.SetImage(_sprUpDown, AMiscGame._texTrans);
                    }
                    else
                    {
                        AMisc.SetAtlasImage(_sprUpDown, "regular_trans");
                    }
                    _bUpDown = false;
                }
            }
            

            // The emblem is fetched by a name built from its number, e.g. iEmblem 7 → "emb7".
            AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}", _stLeagueTable.iEmblem), "emblem");
            AMisc.SetTextDynamic(_dfontTeamName, _stLeagueTable.strTeamName);
            AMisc.SetTextDynamic(_dfontGame, _stLeagueTable.sGames.ToString());
            AMisc.SetTextDynamic(_dfontWin, _stLeagueTable.sWin.ToString());
            AMisc.SetTextDynamic(_dfontDraw, _stLeagueTable.sDraw.ToString());
            AMisc.SetTextDynamic(_dfontLose, _stLeagueTable.sLose.ToString());
            AMisc.SetTextDynamic(_dfontGoal, _stLeagueTable.sGoals.ToString());
            AMisc.SetTextDynamic(_dfontConc, _stLeagueTable.sConc.ToString());
            AMisc.SetTextDynamic(_dfontGD, _stLeagueTable.sGD.ToString());
            AMisc.SetTextDynamic(_dfontPTS, _stLeagueTable.sPts.ToString());
            
        }
        else
        {
            // Empty row: the texts are blanked and the images made transparent. The emblem uses
            // SetImage with the transparent texture whatever its useAtlas setting.
            AMisc.SetTextDynamic(_dfontRank, string.Empty);
            AMisc.SetImage(_sprEmblem, AMiscGame._texTrans);

            if (!_sprUpDown.useAtlas)
            {
                AMisc.SetImage(_sprUpDown, AMiscGame._texTrans);
            }
            else
            {
                AMisc.SetAtlasImage(_sprUpDown, "regular_trans");
            }
            // Clearing the flag stops Update from moving the arrow.
            _bUpDown = false;

            AMisc.SetTextDynamic(_dfontTeamName, string.Empty);
            AMisc.SetTextDynamic(_dfontGame, string.Empty);
            AMisc.SetTextDynamic(_dfontWin, string.Empty);
            AMisc.SetTextDynamic(_dfontDraw, string.Empty);
            AMisc.SetTextDynamic(_dfontLose, string.Empty);
            AMisc.SetTextDynamic(_dfontGoal, string.Empty);
            AMisc.SetTextDynamic(_dfontConc, string.Empty);
            AMisc.SetTextDynamic(_dfontGD, string.Empty);
            AMisc.SetTextDynamic(_dfontPTS, string.Empty);
        }
        
    }

    /// <summary>
    /// 1 and 2 choose the two highlight images, and any other value makes the overlay transparent.
    /// SRegular's adapter passes 2 for the player's own team and 0 for the others.
    /// </summary>
    public void SetSelectType(int iSelectType)
    {
        switch (iSelectType)
        {
            case 1:
                if (!_sprSelect.useAtlas)
                {
                    AMisc.SetImage(_sprSelect, "Images/Regular/regular_list_select1");
                }
                else
                {
                    AMisc.SetAtlasImage(_sprSelect, "regular_list_select1");
                }
                break;
            case 2:
                if (!_sprSelect.useAtlas)
                {
                    AMisc.SetImage(_sprSelect, "Images/Regular/regular_list_select2");
                }
                else
                {
                    AMisc.SetAtlasImage(_sprSelect, "regular_list_select2");
                }
                break;
            default:
                if (!_sprSelect.useAtlas)
                {
                    AMisc.SetImage(_sprSelect, AMiscGame._texTrans);
                }
                else
                {
                    AMisc.SetAtlasImage(_sprSelect, "regular_trans");
                }
                break;
        }
    }


}
