/*
 * Shows the next-match panel on the home screen. SetNextMatch picks one schedule entry and fills
 * in its emblem, team name, league name and time, then slides the panel in with iTween. When no
 * entry qualifies, it shows a placeholder text instead, and the panel still slides in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Defines;


public class HomeNextMatch : MonoBehaviour
{
	public GameObject		_goHomeNextMatch;

	public exSprite			_sprEmblem;
	public T3DynamicFont	_dfontTeamName;
	public T3DynamicFont	_dfontLeague;
	public T3DynamicFont	_dfontSeason;

	public exSprite			_sprNextMatch;
	public T3DynamicFont	_dfontNextMatch;

	public STSchedule		_stSchedule;

	// Use this for initialization
	void Start ()
	{
		if(StringData.dicGameText.ContainsKey(901))
		{
			Defines.STGameText st = StringData.dicGameText[901];
			AMisc.SetTextDynamic(_dfontNextMatch, st.GetDesc());
		}
	}

	/// <summary>
	/// Eases the panel to local x -348 after fDelay, taking fTime seconds.
	/// </summary>
	public void MoveIn(float fDelay, float fTime)
	{
		iTween.MoveTo(_goHomeNextMatch, iTween.Hash("x", -348f, "islocal", true, "easeType", iTween.EaseType.easeOutExpo, "delay", fDelay, "time", fTime));
	}

	public void SetNextMatch(List<STSchedule> listSchedule, float fDelay = 0.2f, float fTime = 0.4f)
	{
		// Cleared first so an empty list, or one with no match, leads to the placeholder branch.
		_stSchedule = null;
		int iCount = listSchedule.Count();
		if(0 < iCount)
		{
			// First choice is the last entry, scanning backward, whose result is READY or PLAY.
			for(int i=listSchedule.Count-1; 0<=i; --i)
			{
				if(listSchedule[i].eResult == E_RESULT.READY || listSchedule[i].eResult == E_RESULT.PLAY)
				{
					_stSchedule = listSchedule[i];
					break;
				}
			}

			if(null == _stSchedule)
			{
				// Fallback is the first entry from the front with nonzero game and schedule IDs
				// and a result of 0.
				for(int i=0; i<listSchedule.Count; ++i)
				{
					if( listSchedule[i].iGameID != 0	&&
					   listSchedule[i].iScheduleID != 0	&&
					   listSchedule[i].eResult == 0)
					{
						_stSchedule = listSchedule[i];
						break;
					}
				}
			}
		}

		if(null != _stSchedule)
		{
			AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}", _stSchedule.iEmblem), "emblem");
			// The team name sits at x -50 next to an emblem, and at -110 in the placeholder, where
			// the emblem is blank.
			_dfontTeamName.transform.localPosition = new Vector3(-50f, _dfontTeamName.transform.localPosition.y, _dfontTeamName.transform.localPosition.z);
			AMisc.SetTextDynamic(_dfontTeamName, _stSchedule.strTeamName);
			AMisc.SetTextDynamic(_dfontLeague, AMiscGame.GetLeagueName(_stSchedule.eGameType, _stSchedule.iGameLevel));
			// Shows the match time as month/day and hours:minutes, 24-hour.
			AMisc.SetTextDynamic(_dfontSeason, _stSchedule.time.GetDate(true).ToString("MM/dd HH:mm"));

			MoveIn(fDelay, fTime);
		}
		else
		{
			AMisc.SetImage(_sprEmblem, AMiscGame._texTrans, false);
			_dfontTeamName.transform.localPosition = new Vector3(-110f, _dfontTeamName.transform.localPosition.y, _dfontTeamName.transform.localPosition.z);
			AMisc.SetTextDynamic(_dfontTeamName, StringData.GetStringFromGameText(T3Lua.GetString("SHOME", 1)));
			AMisc.SetTextDynamic(_dfontLeague, string.Empty);
			AMisc.SetTextDynamic(_dfontSeason, string.Empty);

			MoveIn(fDelay, fTime);
		}
	}
}
