/*
 * Highlights which squad players meet a team-color condition by moving each player object along z
 * and toggling a selection sprite placed over it. SetCondition and ClearCondition record which
 * formation slots were touched. MoveOut hides every selection sprite and sets the z of those
 * slots' players to -100.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquadTeamColorPlayer : MonoBehaviour
{
	public SquadTeamColorPlayer _scrSquadTeamColorPlayer;

	/// <summary>
	/// Selection sprites are indexed by formation slot, so there must be one for every
	/// _iTeamFormatIdx in the player list.
	/// </summary>
	public List<exSprite> _listSelect;

	private List<SquadField.STSquadFieldPlayer> _listSquadFieldPlayer;

	private bool[] _listCondition;

	/// <summary>
	/// Keyed by formation slot; MoveOut reads only the keys, not the saved positions.
	/// </summary>
	private Dictionary<int, Vector3> _dicPrevPosition;

	public void MoveIn()
	{

	}

	public void MoveOut()
	{
		for (int i = 0; i < _listSelect.Count; i++)
		{
			_listSelect[i].enabled = false;
			_listSelect[i].Commit();
		}

		if (_dicPrevPosition != null)
		{
			for (int i = 0; i < _listSquadFieldPlayer.Count; i++)
			{
				if (_dicPrevPosition.ContainsKey(_listSquadFieldPlayer[i]._iTeamFormatIdx) == true)
				{
					_listSquadFieldPlayer[i]._go.transform.localPosition = new Vector3(_listSquadFieldPlayer[i]._go.transform.localPosition.x, _listSquadFieldPlayer[i]._go.transform.localPosition.y, -100f);
				}
			}
			// Setting this to null makes a repeated MoveOut skip the z reset until the next
			// SetCondition or ClearCondition.
			_dicPrevPosition = null;
		}
	}

	public void SetCondition(List<SquadField.STSquadFieldPlayer> listSquadFieldPlayer, bool[] listCondition)
	{
		_listSquadFieldPlayer = listSquadFieldPlayer;
		_listCondition = listCondition;

		_dicPrevPosition = new Dictionary<int, Vector3>();
		for (int i = 0; i < _listSquadFieldPlayer.Count; i++)
		{
			// For duplicate slots, the first recorded position is kept.
			if (_dicPrevPosition.ContainsKey(_listSquadFieldPlayer[i]._iTeamFormatIdx) == false)
			{
				_dicPrevPosition.Add(_listSquadFieldPlayer[i]._iTeamFormatIdx, _listSquadFieldPlayer[i]._go.transform.localPosition);
			}
		}

		for (int i = 0; i < _listSquadFieldPlayer.Count; i++)
		{ 
			// Condition flags are offset by one: slot 3 reads listCondition[4], so element 0 is
			// never read here and the array must reach one past the highest slot.
			if (_listCondition[_listSquadFieldPlayer[i]._iTeamFormatIdx + 1] == true)
			{
				// Met players go to z -600 with their sprite shown; the rest go to z 100 with it
				// hidden.
				_listSquadFieldPlayer[i]._go.transform.localPosition = new Vector3(_listSquadFieldPlayer[i]._go.transform.localPosition.x, _listSquadFieldPlayer[i]._go.transform.localPosition.y, -600f);
				_listSelect[_listSquadFieldPlayer[i]._iTeamFormatIdx].enabled = true;
			}
			else
			{
				_listSquadFieldPlayer[i]._go.transform.localPosition = new Vector3(_listSquadFieldPlayer[i]._go.transform.localPosition.x, _listSquadFieldPlayer[i]._go.transform.localPosition.y, 100f);
				_listSelect[_listSquadFieldPlayer[i]._iTeamFormatIdx].enabled = false;
			}
			_listSelect[_listSquadFieldPlayer[i]._iTeamFormatIdx].Commit();
			// The sprite is moved to the player's world position after the z change, so it also
			// takes the new depth.
			_listSelect[_listSquadFieldPlayer[i]._iTeamFormatIdx].gameObject.transform.position = _listSquadFieldPlayer[i]._go.transform.position;
		}
	}

	public void ClearCondition(List<SquadField.STSquadFieldPlayer> listSquadFieldPlayer)
	{
		_listSquadFieldPlayer = listSquadFieldPlayer;
		_listCondition = null;

		_dicPrevPosition = new Dictionary<int, Vector3>();
		for (int i = 0; i < _listSquadFieldPlayer.Count; i++)
		{
			// Indexer assignment keeps the last position for a duplicated slot, unlike
			// SetCondition.
			_dicPrevPosition[_listSquadFieldPlayer[i]._iTeamFormatIdx] = _listSquadFieldPlayer[i]._go.transform.localPosition;
		}

		for (int i = 0; i < _listSquadFieldPlayer.Count; i++)
		{ 
			_listSquadFieldPlayer[i]._go.transform.localPosition = new Vector3(_listSquadFieldPlayer[i]._go.transform.localPosition.x, _listSquadFieldPlayer[i]._go.transform.localPosition.y, 100f);
			_listSelect[_listSquadFieldPlayer[i]._iTeamFormatIdx].enabled = false;
			_listSelect[_listSquadFieldPlayer[i]._iTeamFormatIdx].Commit();
			_listSelect[_listSquadFieldPlayer[i]._iTeamFormatIdx].gameObject.transform.position = _listSquadFieldPlayer[i]._go.transform.position;
		}
	}
}
