/*
 * Drives one numbered slot of a settings popup. Four button groups pick a time, a health, a
 * position and a position-letter option, and a toggle marks the slot as not in use. Start gives
 * every button a reference back to this item, and InitSquadMenuSubItem fills the labels and
 * applies a saved setting. Each SetXIndex setter stores its choice, rebuilds its text fragment,
 * checks only the matching button and redraws the combined description. All four fragments live in
 * fields, so the description shows the latest choice in each group.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquadMenuSubItem : PopupScene
{
    public GameObject _goSquadMenuSubItem;
    public T3DynamicFont _dfontNotUse;
    public List<T3DynamicFont> _listTitleFont;
    public List<T3DynamicFont> _listTimeFont;
    public T3DynamicFont _dfontTitle;
    public T3BaseButton _btnUse;

    public List<T3BaseButton> _listTime = new List<T3BaseButton>();
    public List<T3BaseButton> _listHealth = new List<T3BaseButton>();
    public List<T3BaseButton> _listPos = new List<T3BaseButton>();
    public List<T3BaseButton> _listPosAB = new List<T3BaseButton>();
    public T3DynamicFont _dfontMent;
    public T3DynamicFont _dfontIndex;

    private int _iSquadMenuSubIndex; // 슬롯 인덱스

    /// <summary>
    /// Mirrors the checked state of _btnUse: true means the button is checked.
    /// </summary>
    public bool _bNotUse; // 사용여부

    /// <summary>
    /// Each index picks one button in its list and one entry in that setter's value table; no
    /// setter checks the range.
    /// </summary>
    public int _iTimeIndex; // 시간대
    public int _iHealthIndex; // 체력
    public int _iPosIndex; // 포지션
    public int _iPosABIndex; // AB포지션

    private string _strTime = string.Empty;
    private string _strHealth = string.Empty;
    /// <summary>
    /// Static, so the five position names are read once and shared by every instance.
    /// </summary>
    private static string[] _strPosName = null;
    private string _strPos = string.Empty;
    private string _strPosAB = string.Empty;

    // Initialization
    public override void Start()
    {
        base.Start();

        // Time
        for (int i = 0; i < _listTime.Count; ++i)
        {
            // Every button in the four groups, and _btnUse below, gets this item stored in its
            // _obj.
            _listTime[i]._obj = this;
        }
        // Health
        for (int i = 0; i < _listHealth.Count; ++i)
        {
            _listHealth[i]._obj = this;
        }
        // Pos
        for (int i = 0; i < _listPos.Count; ++i)
        {
            _listPos[i]._obj = this;
        }
        // Pos AB
        for (int i = 0; i < _listPosAB.Count; ++i)
        {
            _listPosAB[i]._obj = this;
        }

        _btnUse._obj = this;
    }

    /// <summary>
    /// Set.iChangeOption needs at least four entries, read in the order time, health, position,
    /// position letter; _listTitleFont needs at least four elements.
    /// </summary>
    public void InitSquadMenuSubItem(int iSquadMenuSubIndex, vsmMatchFormation.PLAYER_AUTO_CHANGE_SET Set)
    {
        _iSquadMenuSubIndex = iSquadMenuSubIndex;
        // The title is text key 10 followed by the slot number, e.g. slot 3 gives "<text> 3".
        AMisc.SetTextDynamic(_dfontTitle, string.Format("{0} {1}", StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_MENUSUBITEM", 10)), _iSquadMenuSubIndex));
        AMisc.SetTextDynamic(_dfontIndex, _iSquadMenuSubIndex.ToString());
        AMiscGame.SetGameText(_dfontNotUse, 423);
        AMiscGame.SetGameText(_listTitleFont[0], 424);
        AMiscGame.SetGameText(_listTitleFont[1], 431);
        AMiscGame.SetGameText(_listTitleFont[2], 432);
        AMiscGame.SetGameText(_listTitleFont[3], 433);
        for (int i = 0; i < _listTimeFont.Count; ++i)
        {
            // Game text ids run consecutively from 425, so the third entry gets 427.
            AMiscGame.SetGameText(_listTimeFont[i], 425 + i);
        }

        // Only an iChangeSetEnabled of exactly 1 counts as in use; 0 or any other value leaves the
        // not-use button checked.
        if (Set.iChangeSetEnabled == 1)
        {
            _bNotUse = false;
        }
        else
        {
            _bNotUse = true;
        }
        _btnUse.SetChecked(_bNotUse);

        // Each setter redraws the description, so the first three calls show partly stale
        // fragments; the text is complete only after SetPosABIndex runs.
        SetTimeIndex(Set.iChangeOption[0]);
        SetHealthIndex(Set.iChangeOption[1]);
        SetPosIndex(Set.iChangeOption[2]);
        SetPosABIndex(Set.iChangeOption[3]);
    }


    public void SetTimeIndex(int iTimeIndex)
    {
        _iTimeIndex = iTimeIndex;
        // An index outside 0..5 throws IndexOutOfRangeException before any button or label
        // changes; index 3 gives "55" followed by text key 6.
        int[] iTimeValue = new int[] { 10, 20, 30, 55, 65, 75 };
        _strTime = string.Format("{0}{1}", iTimeValue[_iTimeIndex], StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_MENUSUBITEM", 6)));

        for (int i = 0; i < _listTime.Count; ++i)
        {
            if (i == _iTimeIndex)
            {
                _listTime[i].SetChecked(true);
            }
            else
            {
                _listTime[i].SetChecked(false);
            }
        }
        SetDescrition();
    }
    public void SetHealthIndex(int iHealthIndex)
    {
        _iHealthIndex = iHealthIndex;
        int[] iHealthValue = new int[] { 90, 80, 70, 60, 50 };
        // The format puts the label before the number: index 2 gives "<text key 7> 70%"; valid
        // indexes are 0..4.
        _strHealth = string.Format("{1} {0}%", iHealthValue[_iHealthIndex], StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_MENUSUBITEM", 7)));

        for (int i = 0; i < _listHealth.Count; ++i)
        {
            if (i == _iHealthIndex)
            {
                _listHealth[i].SetChecked(true);
            }
            else
            {
                _listHealth[i].SetChecked(false);
            }
        }
        SetDescrition();
    }
    public void SetPosIndex(int iPosIndex)
    {
        // Filled on the first call from text keys 1 to 5, so position index 0 maps to key 1.
        if (_strPosName == null)
        {
            _strPosName = new string[5];
            for (int i = 0; i < 5; ++i)
            {
                _strPosName[i] = StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_MENUSUBITEM", i + 1));
            }
        }
        _iPosIndex = iPosIndex;
        // Indexes outside 0..4 throw here.
        _strPos = _strPosName[_iPosIndex];

        for (int i = 0; i < _listPos.Count; ++i)
        {
            if (i == _iPosIndex)
            {
                _listPos[i].SetChecked(true);
            }
            else
            {
                _listPos[i].SetChecked(false);
            }
        }
        SetDescrition();
    }
    public void SetPosABIndex(int iPosABIndex)
    {
        _iPosABIndex = iPosABIndex;
        // The letter is computed from 'A', so index 0 gives "A" and index 1 gives "B"; no table
        // bounds the index.
        _strPosAB = string.Format("{0} {1}", StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_MENUSUBITEM", 8)), (char)('A' + _iPosABIndex));

        for (int i = 0; i < _listPosAB.Count; ++i)
        {
            if (i == _iPosABIndex)
            {
                _listPosAB[i].SetChecked(true);
            }
            else
            {
                _listPosAB[i].SetChecked(false);
            }
        }
        SetDescrition();
    }

    // 사용여부
    public void SetUse()
    {
        // Flips the flag and the button check together so they stay equal.
        _bNotUse = !_bNotUse;
        _btnUse.SetChecked(_bNotUse);
    }

    private void SetDescrition()
    {
        // Text key 9 serves as a format string whose {0} to {3} receive the time, health, position
        // and position-letter fragments in that order.
        AMisc.SetTextDynamic(_dfontMent, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_MENUSUBITEM", 9)), _strTime, _strHealth, _strPos, _strPosAB));
    }
}
