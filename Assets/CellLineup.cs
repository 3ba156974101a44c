/*
 * Fills one lineup row from a player record: a position icon picked from the player's best
 * position, the player's name, and, when the goal label is wired, the match points and the goal
 * and assist counts.
 */
using UnityEngine;
using System.Text;

public class CellLineup : MonoBehaviour
{
	public T3DynamicFont _fontPoint;
	public exSprite _sprPos;
	public T3DynamicFont _fontName;
	public T3DynamicFont _fontGoal;
	public T3DynamicFont _fontAssist;

	public void Set(Defines.STPlayer stPlayer, Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = null)
	{
		if (null != _sprPos)
		{
			StringBuilder sb = new StringBuilder("Images/Match/match_pos_");
			sb.Append(stPlayer.eBestPosAbType.ToString().ToLower());
			AMisc.SetImage(_sprPos, sb.ToString(), false);
		}
		if (null != _fontName)
		{
			AMisc.SetTextDynamic(_fontName, stPlayer.GetPlayerName());
		}
		// This branch reads stMatchPlayer, so callers that wire _fontGoal must pass one; the point
		// label is filled here too. A zero count hides the label's parent, so 0 goals and 2
		// assists shows only "x2".
		if (null != _fontGoal)
		{
			float	fPoint = stMatchPlayer.fPoint;
			int iGoal = stMatchPlayer.sGoal;
			int iAssist = stMatchPlayer.sAssist;
			AMisc.SetTextDynamic(_fontPoint, string.Format("P{0:0.0}", fPoint));

			if (0 == iGoal)
				_fontGoal.transform.parent.transform.gameObject.SetActive(false);
			else
				AMisc.SetTextDynamic(_fontGoal, string.Format("x{0}", iGoal));

			if (0 == iAssist)
				_fontAssist.transform.parent.transform.gameObject.SetActive(false);
			else
				AMisc.SetTextDynamic(_fontAssist, string.Format("x{0}", iAssist));
		}
	}
}
