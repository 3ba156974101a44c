/*
 * Base popup for card menus with two or three tab buttons, each paired with a panel. MoveIn opens
 * it for a player, resets to tab 1, hides the status bar help button and calls the
 * SetItemGroupList hook. After 0.2 seconds MoveIn2 places panel 1 and the tab buttons on screen.
 * ChangeTab checks the chosen button and moves its panel to local x -1025, with the other panels
 * at 0. MoveOut shows the help button again, pushes tabs and panels away and hides the object. The
 * third tab is optional, and the empty virtual hooks are filled in by derived menus.
 */
using System;

using UnityEngine;

using Debug = Debug2;       // Debug2.cs

public class CardMenu : PopupScene
{
    public T3BaseButton _btnTab1;
    public T3BaseButton _btnTab2;
    public T3BaseButton _btnTab3;

    public T3DynamicFont _dfontTab1;
    public T3DynamicFont _dfontTab2;
    public T3DynamicFont _dfontTab3;

    public GameObject _goPenel1;
    public GameObject _goPenel2;
    public GameObject _goPenel3;

    protected Defines.STPlayer _stPlayer;

    /// <summary>
    /// True from MoveIn until MoveOut. MoveOutTweenEnd reads it so that a popup reopened in the
    /// meantime is not hidden.
    /// </summary>
    protected bool _bMoveIn;
    /// <summary>
    /// The active tab, from 1 to 3. Because ChangeTab ignores a request for the current tab, MoveIn
    /// must reset this to match the checked button.
    /// </summary>
    protected int _iSelectType = 1;

    public virtual void MoveIn(Defines.STPlayer stPlayer)
    {
        // Hidden while the menu is open. MoveOut turns it back on.
        SMainMenu._this._scrStatusBar._btnHelp.gameObject.SetActive(false);

        _bMoveIn = true;
        gameObject.SetActive(true);
        
        _stPlayer = stPlayer;

        // The reset comes before SetItemGroupList, so an override sees tab 1 as selected.
        _iSelectType = 1;

        SetItemGroupList();

        _btnTab1.SetChecked(true);
        _btnTab2.SetChecked(false);

        if (null != _btnTab3)
        {
            _btnTab3.SetChecked(false);
        }

        // MoveIn and MoveOut set world positions, while ChangeTab sets local positions. Panel 2 is
        // sent to x 1300 now, and panel 1 is placed later in MoveIn2.
        _goPenel2.transform.position = new Vector3(1300, _goPenel2.transform.position.y, _goPenel2.transform.position.z);
        // The call is made by method name, so renaming MoveIn2 stops the delayed placement without
        // a compile error.
        Invoke("MoveIn2", 0.2f);
    }

    void MoveIn2()
    {
        _goPenel1.transform.position = new Vector3(285, _goPenel1.transform.position.y, _goPenel1.transform.position.z);

        _btnTab1.gameObject.transform.position = new Vector3(-490, _btnTab1.gameObject.transform.position.y, _btnTab1.gameObject.transform.position.z);
        _btnTab2.gameObject.transform.position = new Vector3(-490, _btnTab2.gameObject.transform.position.y, _btnTab2.gameObject.transform.position.z);

        if (null != _btnTab3)
        {
            _btnTab3.gameObject.transform.position = new Vector3(-490, _btnTab3.gameObject.transform.position.y, _btnTab3.gameObject.transform.position.z);
        }
    }

    public virtual void MoveOut()
    {
        SMainMenu._this._scrStatusBar._btnHelp.gameObject.SetActive(true);

        _bMoveIn = false;

        // All three cases move the tab buttons to the same x of -700, whichever tab was selected.
        switch (_iSelectType)
        {
            case 1:
                _btnTab1.gameObject.transform.position = new Vector3(-700, _btnTab1.gameObject.transform.position.y, _btnTab1.gameObject.transform.position.z);
                _btnTab2.gameObject.transform.position = new Vector3(-700, _btnTab2.gameObject.transform.position.y, _btnTab2.gameObject.transform.position.z);
                if (null != _btnTab3)
                {
                    _btnTab3.gameObject.transform.position = new Vector3(-700, _btnTab3.gameObject.transform.position.y, _btnTab3.gameObject.transform.position.z);
                }

                break;
            case 2:
                _btnTab1.gameObject.transform.position = new Vector3(-700, _btnTab1.gameObject.transform.position.y, _btnTab1.gameObject.transform.position.z);
                _btnTab2.gameObject.transform.position = new Vector3(-700, _btnTab2.gameObject.transform.position.y, _btnTab2.gameObject.transform.position.z);
                if (null != _btnTab3)
                {
                    _btnTab3.gameObject.transform.position = new Vector3(-700, _btnTab3.gameObject.transform.position.y, _btnTab3.gameObject.transform.position.z);
                }
                break;
            case 3:
                _btnTab1.gameObject.transform.position = new Vector3(-700, _btnTab1.gameObject.transform.position.y, _btnTab1.gameObject.transform.position.z);
                _btnTab2.gameObject.transform.position = new Vector3(-700, _btnTab2.gameObject.transform.position.y, _btnTab2.gameObject.transform.position.z);
                if (null != _btnTab3)
                {
                    _btnTab3.gameObject.transform.position = new Vector3(-700, _btnTab3.gameObject.transform.position.y, _btnTab3.gameObject.transform.position.z);
                }
                break;
        }

        _goPenel1.gameObject.transform.position = new Vector3(1300, _goPenel1.gameObject.transform.position.y, _goPenel1.gameObject.transform.position.z);
        _goPenel2.gameObject.transform.position = new Vector3(1300, _goPenel2.gameObject.transform.position.y, _goPenel2.gameObject.transform.position.z);
        // Panel 3 is moved only when a third tab button exists.
        if (null != _btnTab3)
        {
            _goPenel3.gameObject.transform.position = new Vector3(1300, _goPenel3.gameObject.transform.position.y, _goPenel3.gameObject.transform.position.z);
        }

        // Called directly rather than after any tween, so the object is deactivated within this
        // same call.
        MoveOutTweenEnd();
    }

    public virtual void MoveOutTweenEnd()
    {
        // Skips hiding when MoveIn has reopened the menu since the last MoveOut.
        if (true == _bMoveIn)
        {
            return;
        }

        gameObject.SetActive(false);
    }
	
	/// <summary>
	/// Nothing happens when the tab is already selected. For example, going from tab 1 to
	/// ChangeTab(2) checks button 2, puts panel 2 at local x -1025 and puts panels 1 and 3 at 0.
	/// </summary>
	protected void ChangeTab(int iSelectType)
	{
		if (_iSelectType != iSelectType)
		{
			_iSelectType = iSelectType;

			switch (_iSelectType)
			{
				case 1:
					_btnTab1.SetChecked(true);
					_btnTab2.SetChecked(false);
					if (null != _btnTab3)
					{
						_btnTab3.SetChecked(false);
					}
					_goPenel1.transform.localPosition = new Vector3(-1025, _goPenel1.transform.localPosition.y, _goPenel1.transform.localPosition.z);
					_goPenel2.transform.localPosition = new Vector3(0, _goPenel2.transform.localPosition.y, _goPenel2.transform.localPosition.z);
					if(null != _goPenel3)
						_goPenel3.transform.localPosition = new Vector3(0, _goPenel3.transform.localPosition.y, _goPenel3.transform.localPosition.z);
					break;

				case 2:
					_btnTab1.SetChecked(false);
					_btnTab2.SetChecked(true);
                    if (null != _btnTab3)
                    {
                        _btnTab3.SetChecked(false);
                    }
					_goPenel1.transform.localPosition = new Vector3(0, _goPenel1.transform.localPosition.y, _goPenel1.transform.localPosition.z);
					_goPenel2.transform.localPosition = new Vector3(-1025, _goPenel2.transform.localPosition.y, _goPenel2.transform.localPosition.z);
					if(null != _goPenel3)
						_goPenel3.transform.localPosition = new Vector3(0, _goPenel3.transform.localPosition.y, _goPenel3.transform.localPosition.z);
					break;

                case 3:
                    _btnTab1.SetChecked(false);
                    _btnTab2.SetChecked(false);
                    if (null != _btnTab3)
					{
						_btnTab3.SetChecked(true);
					}

                    _goPenel1.transform.localPosition = new Vector3(0, _goPenel1.transform.localPosition.y, _goPenel1.transform.localPosition.z);
                    _goPenel2.transform.localPosition = new Vector3(0, _goPenel2.transform.localPosition.y, _goPenel2.transform.localPosition.z);
                    if (null != _goPenel3)
						_goPenel3.transform.localPosition = new Vector3(-1025, _goPenel3.transform.localPosition.y, _goPenel3.transform.localPosition.z);
					break;
            }
		}
	}

	/// <summary>
	/// Empty hook that MoveIn calls after resetting to tab 1. A derived menu fills its lists here.
	/// </summary>
	public virtual void SetItemGroupList()
	{

	}

	/// <summary>
	/// Empty hook that no method of this class calls, left for derived menus to override.
	/// </summary>
	public virtual void SetTranscendenceItemGroupList()
	{

	}

	/// <summary>
	/// Response, Error, Action and End are also empty and not called here. Derived menus supply
	/// their behaviour.
	/// </summary>
	public virtual void Response()
	{

	}

	public virtual void Error(int iError)
	{

	}

	public virtual void Action()
	{

	}

	public virtual void End(bool bBackAction)
	{

	}
}
