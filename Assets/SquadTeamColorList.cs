/*
 * Draws one team-color entry in a list. The entry's state drives the checkbox, overlay and title
 * colors, the counter compares met conditions with the required count, and the rank letter picks
 * badge colors. SetData stores the entry and redraws; UpdateData can be called again after the
 * entry changes.
 */
using UnityEngine;

public class SquadTeamColorList : PopupScene
{
	public T3BaseButton _btnTeamColor;
	public exSprite _sprDisable;
	public T3DynamicFont _dfontTitle;
	public T3DynamicFont _dfontDescription;
	public T3DynamicFont _dfontEffect;
	public T3DynamicFont _dfontCondition;
	public T3DynamicFont _dfontConditionSheet;
	public exSprite _sprRank;
	public T3DynamicFont _dfontRank;

	/// <summary>
	/// Entry shown by this row; UpdateData does nothing while it is null.
	/// </summary>
	public TeamColorData.STTeamColorData _stTeamColorData;

	/// <summary>
	/// Stores the entry and redraws at once, so callers need not call UpdateData themselves.
	/// </summary>
	public void SetData(TeamColorData.STTeamColorData stTeamColorData)
	{
		_stTeamColorData = stTeamColorData;
		UpdateData();
	}

	public void UpdateData()
	{
		if (_stTeamColorData != null)
		{
			// DISABLE shows a half-black overlay and DUPLICATION a quarter-red one with a red
			// title; ENABLE hides the overlay; SELECT also hides it, checks the button and draws
			// the title white.
			switch(_stTeamColorData._eType)
			{
			case TeamColorData.E_TEAMCOLOR_DATA_TYPE.DISABLE: 
				_btnTeamColor.SetChecked(false);
				_sprDisable.color = new Color(0f, 0f, 0f, 0.5f);
				_sprDisable.enabled = true;
				_sprDisable.Commit();
				AMisc.SetTextDynamic(_dfontTitle, _stTeamColorData._stTeamColorDataSheet._stTeamColorString._strTitle, new Color(0.05f, 0.27f, 0.5f));
				break;
			case TeamColorData.E_TEAMCOLOR_DATA_TYPE.ENABLE: 
				_btnTeamColor.SetChecked(false);
				_sprDisable.color = new Color(0f, 0f, 0f, 0.5f);
				_sprDisable.enabled = false;
				_sprDisable.Commit();
				AMisc.SetTextDynamic(_dfontTitle, _stTeamColorData._stTeamColorDataSheet._stTeamColorString._strTitle, new Color(0.05f, 0.27f, 0.5f));
				break;
			case TeamColorData.E_TEAMCOLOR_DATA_TYPE.SELECT: 
				_btnTeamColor.SetChecked(true);
				_sprDisable.color = new Color(0f, 0f, 0f, 0.5f);
				_sprDisable.enabled = false;
				_sprDisable.Commit();
				AMisc.SetTextDynamic(_dfontTitle, _stTeamColorData._stTeamColorDataSheet._stTeamColorString._strTitle, Color.white);
				break;
			case TeamColorData.E_TEAMCOLOR_DATA_TYPE.DUPLICATION: 
				_btnTeamColor.SetChecked(false);
				_sprDisable.color = new Color(1f, 0f, 0f, 0.25f);
				_sprDisable.enabled = true;
				_sprDisable.Commit();
				AMisc.SetTextDynamic(_dfontTitle, _stTeamColorData._stTeamColorDataSheet._stTeamColorString._strTitle, new Color(1f, 0f, 0f));
				break;
			}

			// Description and effect text are set for every state, using the font's default color.
			AMisc.SetTextDynamic(_dfontDescription, _stTeamColorData._stTeamColorDataSheet._stTeamColorString._strDescrition);
			AMisc.SetTextDynamic(_dfontEffect, _stTeamColorData._stTeamColorDataSheet._stTeamColorString._strDescritionEffect);

			// The condition counts as met when required <= met. With a sheet count of 3, three met
			// gives "3" tagged ffff00ff then a white "/3"; two met gives "2" tagged ff0000ff then
			// "/3".
			if (_stTeamColorData._stTeamColorDataSheet._iConditionCount <= _stTeamColorData._iCondition)
			{
				AMisc.SetTextDynamic(_dfontCondition, string.Format("<c:ffff00ff>{0}</c>", _stTeamColorData._iCondition));
				AMisc.SetTextDynamic(_dfontConditionSheet, string.Format("<c:ffffffff>/{0}</c>", _stTeamColorData._stTeamColorDataSheet._iConditionCount));
			}
			else
			{
				AMisc.SetTextDynamic(_dfontCondition, string.Format("<c:ff0000ff>{0}</c>", _stTeamColorData._iCondition));
				AMisc.SetTextDynamic(_dfontConditionSheet, string.Format("<c:ffffffff>/{0}</c>", _stTeamColorData._stTeamColorDataSheet._iConditionCount));
			}

			// Ranks S through F each set the letter and badge color; B alone uses black text on
			// yellow. Any other rank string matches no case and keeps the previous text and color,
			// though the sprite is still committed.
			switch(_stTeamColorData._stTeamColorDataSheet._strRank)
			{
			case "S":
				{
					AMisc.SetTextDynamic(_dfontRank, _stTeamColorData._stTeamColorDataSheet._strRank, Color.white);
					_sprRank.color = Color.red;
				}
				break;
			case "A":
				{
					AMisc.SetTextDynamic(_dfontRank, _stTeamColorData._stTeamColorDataSheet._strRank, Color.white);
					_sprRank.color = new Color(1f, 0.75f, 0f);
				}
				break;
			case "B":
				{
					AMisc.SetTextDynamic(_dfontRank, _stTeamColorData._stTeamColorDataSheet._strRank, Color.black);
					_sprRank.color = Color.yellow;
				}
				break;
			case "C":
				{
					AMisc.SetTextDynamic(_dfontRank, _stTeamColorData._stTeamColorDataSheet._strRank, Color.white);
					_sprRank.color = Color.green;
				}
				break;
			case "D":
				{
					AMisc.SetTextDynamic(_dfontRank, _stTeamColorData._stTeamColorDataSheet._strRank, Color.white);
					_sprRank.color = Color.blue;
				}
				break;
			case "E":
				{
					AMisc.SetTextDynamic(_dfontRank, _stTeamColorData._stTeamColorDataSheet._strRank, Color.white);
					_sprRank.color = new Color(0f, 0.125f, 0.375f);
				}
				break;
			case "F":
				{
					AMisc.SetTextDynamic(_dfontRank, _stTeamColorData._stTeamColorDataSheet._strRank, Color.white);
					_sprRank.color = new Color(0.5f, 0.125f, 0.625f);
				}
				break;
			}

			_sprRank.Commit();
		}
	}
}
