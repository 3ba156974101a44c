/*
 * Fills a home-screen info panel with two team-strength gauges and the latest league, cup and
 * ranking results, and slides the panel into view. SetHomeInfoStrength splits the given players
 * into two squads by formation index. For each squad it turns the summed ability values into a
 * strength score and draws it as text and a circular gauge, with a second gauge for the bonus from
 * ability extras and team colours. SetHomeInfoRank first writes default texts, then walks the
 * result list and overwrites the fields of the group each entry belongs to. Start hides the
 * disqualified mark, so a rank shown before Start runs gets that mark hidden again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Defines;

public class HomeInfo : MonoBehaviour
{
	public GameObject _goHomeInfo = null;

	// SCREEN_LEAGUE
	public T3CircleMesh _sprLeagueCircle = null;
	/// <summary>
	/// Overlay gauge drawn with the base strength plus the bonus, so its extra arc shows the bonus.
	/// </summary>
	public T3CircleMesh _sprLeagueCirclePlus = null;
	public T3DynamicFont _dfontLeagueStrength = null;
	public T3DynamicFont _dfontLeagueStrengthPlus = null;
	public T3DynamicFont _dfontLeagueName = null;
	public T3DynamicFont _dfontLeagueRank = null;

	// SCREEN_CUP / SCREEN_REFERENCE
	public T3CircleMesh _sprFreeCircle = null;
	public T3CircleMesh _sprFreeCirclePlus = null;
	public T3DynamicFont _dfontFreeStrength = null;
	public T3DynamicFont _dfontFreeStrengthPlus = null;
	public T3DynamicFont _dfontFreeNameCup = null;
	public T3DynamicFont _dfontFreeNameRank = null;
	public T3DynamicFont _dfontFreeRankCup = null;
	public T3DynamicFont _dfontFreeRankRank = null;
	public T3DynamicFont _dfontRegularUpDown = null;
	public exSprite _sprDisqualify = null;

	public T3DynamicFont _dfontLeagueStrengthTitle = null;
	public T3DynamicFont _dfontFreeStrengthTitle = null;

	/// <summary>
	/// Last computed scores, each already divided by 6 and rounded up.
	/// </summary>
	private int _iLeagueStrength = 0;
	private int _iLeagueStrengthPlus = 0;
	private int _iFreeStrength = 0;
	private int _iFreeStrengthPlus = 0;

	/// <summary>
	/// These stay at zero in the shown code and only feed the default texts in SetHomeInfoRank.
	/// </summary>
	private float _fLeagueRank = 0.0f;
	private float _fFreeRankCup = 0.0f;
	private float _fFreeRankRank = 0.0f;

	private void Start()
	{
		AMiscGame.SetGameText(_dfontLeagueStrengthTitle, 484, Color.yellow);
		AMiscGame.SetGameText(_dfontFreeStrengthTitle, 484, Color.cyan);

		// Languages without a case keep the base sprite path.
		string sSpriteName = "Images/Cup/disqualified";
		switch (SharedData.GetCurrLanguage())
		{
			case LanguageType.ENG: sSpriteName = "Images/Cup/disqualified_en"; break;
			case LanguageType.INNI: sSpriteName = "Images/Cup/disqualified_in"; break;
			case LanguageType.JAP: sSpriteName = "Images/Cup/disqualified_jp"; break;
			case LanguageType.THAI: sSpriteName = "Images/Cup/disqualified_ta"; break;
		}
		AMisc.SetImage(_sprDisqualify, sSpriteName, false);
		// Hidden until SetHomeInfoRank finds a cup entry with a negative rank.
		_sprDisqualify.gameObject.SetActive(false);
	}

	/// <summary>
	/// Tweens the panel's local x to -348 with an exponential ease-out, after fDelay seconds over
	/// fTime seconds.
	/// </summary>
	public void MoveIn(float fDelay = 0.1f, float fTime = 0.4f)
	{
		iTween.MoveTo(_goHomeInfo, iTween.Hash("x", -348.0f, "islocal", true, "easeType", iTween.EaseType.easeOutExpo, "delay", fDelay, "time", fTime));
	}

	/// <summary>
	/// The league and free halves run the same steps and differ only in the formation index used to
	/// pick players, the circle texture and the team colours. Each gauge is rebuilt on every call.
	/// </summary>
	public void SetHomeInfoStrength(List<STPlayer> listPlayer)
	{
		Texture2D tCircleLeague = Resources.Load("Images/Squad/squad_popup_score_circle_l") as Texture2D;
		Texture2D tCircleFree = Resources.Load("Images/Squad/squad_popup_score_circle_f") as Texture2D;
		Texture2D tCirclePlus = Resources.Load("Images/Squad/squad_popup_score_circle_p") as Texture2D;

		_iLeagueStrength = 0;
		// Only players whose first formation index is below 18 count toward the league squad.
		List<STPlayer> listPlayerLeague = listPlayer.Where(row => row.iTeamFormatIdx1 < 18).ToList<STPlayer>();
		Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicPlayerLeagueValue = AMiscGame.GetAbilityValue(listPlayerLeague);

		foreach (KeyValuePair<E_PLAYER_AB_TYPE_CATEGORY, int> kPair in dicPlayerLeagueValue)
		{
			_iLeagueStrength += kPair.Value;
		}
		// The summed values are divided by 6 and rounded up: a sum of 431 gives 71.83, shown as
		// 72.
		_iLeagueStrength = (int)System.Math.Ceiling(_iLeagueStrength / 6.0f);

		AMisc.SetTextDynamic(_dfontLeagueStrength, _iLeagueStrength.ToString(), new Color(1.0f, 1.0f, 1.0f));

		// Strength maps onto a full circle at 100: a strength of 75 gives a 270-degree arc. The
		// transform is rotated by the same angle.
		float fLeagueCircleValue = 360.0f * ((float)_iLeagueStrength / 100.0f);
		_sprLeagueCircle.SetImage(tCircleLeague);
		_sprLeagueCircle.Create(36, 57.0f, 360.0f);
		_sprLeagueCircle.SetAngle(fLeagueCircleValue);
		_sprLeagueCircle.transform.rotation = Quaternion.Euler(0.0f, 0.0f, fLeagueCircleValue);

		_iLeagueStrengthPlus = 0;
		Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicPlayerLeagueValuePlus = AMiscGame.GetAbilityValuePlus(listPlayerLeague);
		// The bonus adds the extra ability values and the effect of the two league team colours,
		// then uses the same divide-by-6 rounding.
		Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicTeamLeagueValuePlus = AMiscGame.GetTeamColorEffect(SharedData.stTeamInfo.iTeamColorLeague1, SharedData.stTeamInfo.iTeamColorLeague2);

		foreach (KeyValuePair<E_PLAYER_AB_TYPE_CATEGORY, int> kPair in dicPlayerLeagueValuePlus)
		{
			_iLeagueStrengthPlus += kPair.Value;
		}
		foreach (KeyValuePair<E_PLAYER_AB_TYPE_CATEGORY, int> kPair in dicTeamLeagueValuePlus)
		{
			_iLeagueStrengthPlus += kPair.Value;
		}
		_iLeagueStrengthPlus = (int)System.Math.Ceiling(_iLeagueStrengthPlus / 6.0f);

		AMisc.SetTextDynamic(_dfontLeagueStrengthPlus, string.Format("+{0}", _iLeagueStrengthPlus), new Color(1.0f, 0.0f, 0.0f));

		// Drawn at base plus bonus: strength 60 with bonus 5 gives 65, so a 234-degree arc.
		float fLeagueCirclePlusValue = 360.0f * ((float)(_iLeagueStrength + _iLeagueStrengthPlus) / 100.0f);
		_sprLeagueCirclePlus.SetImage(tCirclePlus);
		_sprLeagueCirclePlus.Create(36, 57.0f, 360.0f);
		_sprLeagueCirclePlus.SetAngle(fLeagueCirclePlusValue);
		_sprLeagueCirclePlus.transform.rotation = Quaternion.Euler(0.0f, 0.0f, fLeagueCirclePlusValue);


		_iFreeStrength = 0;
		// The free squad uses the second formation index with the same below-18 cut.
		List<STPlayer> listPlayerFree = listPlayer.Where(row => row.iTeamFormatIdx2 < 18).ToList<STPlayer>();
		Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicPlayerFreeValue = AMiscGame.GetAbilityValue(listPlayerFree);

		foreach (KeyValuePair<E_PLAYER_AB_TYPE_CATEGORY, int> kPair in dicPlayerFreeValue)
		{
			_iFreeStrength += kPair.Value;
		}
		_iFreeStrength = (int)System.Math.Ceiling(_iFreeStrength / 6.0f);

		AMisc.SetTextDynamic(_dfontFreeStrength, _iFreeStrength.ToString(), new Color(1.0f, 1.0f, 1.0f));

		float fFreeCircleValue = 360.0f * ((float)_iFreeStrength / 100.0f);
		_sprFreeCircle.SetImage(tCircleFree);
		_sprFreeCircle.Create(36, 57.0f, 360.0f);
		_sprFreeCircle.SetAngle(fFreeCircleValue);
		_sprFreeCircle.transform.rotation = Quaternion.Euler(0.0f, 0.0f, fFreeCircleValue);

		_iFreeStrengthPlus = 0;
		Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicPlayerFreeValuePlus = AMiscGame.GetAbilityValuePlus(listPlayerFree);
		Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicTeamFreeValuePlus = AMiscGame.GetTeamColorEffect(SharedData.stTeamInfo.iTeamColorFree1, SharedData.stTeamInfo.iTeamColorFree2);

		foreach (KeyValuePair<E_PLAYER_AB_TYPE_CATEGORY, int> kPair in dicPlayerFreeValuePlus)
		{
			_iFreeStrengthPlus += kPair.Value;
		}
		foreach (KeyValuePair<E_PLAYER_AB_TYPE_CATEGORY, int> kPair in dicTeamFreeValuePlus)
		{
			_iFreeStrengthPlus += kPair.Value;
		}
		_iFreeStrengthPlus = (int)System.Math.Ceiling(_iFreeStrengthPlus / 6.0f);

		AMisc.SetTextDynamic(_dfontFreeStrengthPlus, string.Format("+{0}", _iFreeStrengthPlus), new Color(1.0f, 0.0f, 0.0f));

		float fFreeCirclePlusValue = 360.0f * ((float)(_iFreeStrength + _iFreeStrengthPlus) / 100.0f);
		_sprFreeCirclePlus.SetImage(tCirclePlus);
		_sprFreeCirclePlus.Create(36, 57.0f, 360.0f);
		_sprFreeCirclePlus.SetAngle(fFreeCirclePlusValue);
		_sprFreeCirclePlus.transform.rotation = Quaternion.Euler(0.0f, 0.0f, fFreeCirclePlusValue);
	}

	/// <summary>
	/// The defaults below stay in place for any group that has no matching entry or no positive
	/// rank. When several entries fall in one group, the later one wins.
	/// </summary>
	public void SetHomeInfoRank(List<STLeagueResult> listLeagueResult)
	{
		AMisc.SetTextDynamic(_dfontLeagueName, AMiscGame.GetLeagueName(SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel));
		// The cup and ranking labels come from game text.
		AMisc.SetTextDynamic(_dfontFreeNameCup, _fFreeRankCup.ToString(StringData.GetStringFromGameText(T3Lua.GetString("SHOME_INFO", 1))));
		AMisc.SetTextDynamic(_dfontFreeNameRank, _fFreeRankRank.ToString(StringData.GetStringFromGameText(T3Lua.GetString("SHOME_INFO", 2))));
		AMisc.SetTextDynamic(_dfontLeagueRank, _fLeagueRank.ToString("-"));
		AMisc.SetTextDynamic(_dfontFreeRankCup, _fFreeRankCup.ToString("-"));
		AMisc.SetTextDynamic(_dfontFreeRankRank, _fFreeRankRank.ToString("-"));
		AMisc.SetTextDynamic(_dfontRegularUpDown, _fFreeRankRank.ToString("-"));

		// Entries with a game type not listed in the switch are ignored.
		for (int i = 0; i < listLeagueResult.Count; i++)
		{
			switch (listLeagueResult[i].eGameType)
			{
				case E_GAMESTYPE.ROOKIELG:
				case E_GAMESTYPE.AMALG:
				case E_GAMESTYPE.PROLG:
					{
						if (0 < listLeagueResult[i].sRank)
						{
							AMisc.SetTextDynamic(_dfontLeagueRank, string.Format("{0}{1}", listLeagueResult[i].sRank.ToString("n0"), StringData.GetStringFromGameText(T3Lua.GetString("SHOME_INFO", 3))));

							// The cut-offs assume 20 teams. With 3 up and 3 down teams, ranks 1 to
							// 3 get text 458 in green, ranks 18 to 20 (above 20 minus 3) get text
							// 460 in red, and ranks 4 to 17 get text 459 in yellow.
							int iTemaCnt = 20;
							int iUpTeams = T3Lua.GetInt("REGULAR_UPDOWN", (int)listLeagueResult[i].eGameType, listLeagueResult[i].iGameLevel, 1);
							int iDownTeams = T3Lua.GetInt("REGULAR_UPDOWN", (int)listLeagueResult[i].eGameType, listLeagueResult[i].iGameLevel, 2);

							if (listLeagueResult[i].sRank <= iUpTeams)
								AMiscGame.SetGameText(_dfontRegularUpDown, 458, Color.green);
							else if ((iTemaCnt - iDownTeams) < listLeagueResult[i].sRank)
								AMiscGame.SetGameText(_dfontRegularUpDown, 460, Color.red);
							else
								AMiscGame.SetGameText(_dfontRegularUpDown, 459, Color.yellow);
						}
					}
					break;

				case E_GAMESTYPE.GREENCUP:
				case E_GAMESTYPE.YELLOWCUP:
				case E_GAMESTYPE.REDCUP:
				case E_GAMESTYPE.PURPLECUP:
				case E_GAMESTYPE.AMA3LGCUP:
				case E_GAMESTYPE.AMA2LGCUP:
				case E_GAMESTYPE.AMA1LGCUP:
				case E_GAMESTYPE.V2CUP:
				case E_GAMESTYPE.SUPERCUP:
				case E_GAMESTYPE.PROLGCUP:
				case E_GAMESTYPE.CLUBWORLDCUP:
				case E_GAMESTYPE.FACUP:
					{
						// For cups the rank's sign marks disqualification and its magnitude is the
						// round: -4 passes round 4 to GetRoundName and shows the disqualified
						// mark.
						int iSignRank = Mathf.Abs((int)listLeagueResult[i].sRank);
						int iRank = 0;
						for (int j = 0; j < iSignRank; j++)
						{
							iRank++;
						}
						// Any exception from the round-name lookup is swallowed, leaving the text
						// already set.
						try
						{
							AMisc.SetTextDynamic(_dfontFreeRankCup, SCup.GetRoundName(iRank));
						}
						catch { }
						bool bDisqualify = false;
						if (0 > listLeagueResult[i].sRank) bDisqualify = true;
						_sprDisqualify.gameObject.SetActive(bDisqualify);
					}
					break;

				case E_GAMESTYPE.FRIENDLYRANKING:
				case E_GAMESTYPE.USERFRIENDLY:
				case E_GAMESTYPE.USER:
					{
						// Ranking types show a positive rank with thousands separators and a
						// suffix from game text. Zero or negative ranks leave the default.
						if (0 < listLeagueResult[i].sRank)
						{
							AMisc.SetTextDynamic(_dfontFreeRankRank, string.Format("{0}{1}", listLeagueResult[i].sRank.ToString("n0"), StringData.GetStringFromGameText(T3Lua.GetString("SHOME_INFO", 3))));
						}
					}
					break;
			}
		}
	}
}
