/*
 * Shows two team-strength summaries, league and free, each with a strength ring, a bonus ring and
 * a six-axis hex graph with labelled values. MoveIn splits the squad by format index, builds base,
 * bonus and team-colour dictionaries for each side through AMiscGame, then calls SetStrength and
 * SetHexagon, which only read those dictionaries. So MoveIn must run before either of those
 * methods can be called on its own. Strength is the sum of the dictionary values divided by six
 * and rounded up, and ring angles treat 100 as a full circle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ClubInfoInfo3 : MonoBehaviour
{
	public T3CircleMesh			_circleLeague;
	public T3CircleMesh			_circleLeaguePlus;
	public T3DynamicFont		_dfontLeagueStrength;
	public T3DynamicFont		_dfontLeagueStrengthPlus;
	public HexGraph				_hexGraphL;
	public HexGraph				_hexGraphF;
	public T3DynamicFont		_dfontLeagueOFF;
	public T3DynamicFont		_dfontLeagueTEC;
	public T3DynamicFont		_dfontLeagueGK;
	public T3DynamicFont		_dfontLeagueDEF;
	public T3DynamicFont		_dfontLeagueMEN;
	public T3DynamicFont		_dfontLeaguePHY;
	
	public T3CircleMesh			_circleFree;
	public T3CircleMesh			_circleFreePlus;
	public T3DynamicFont		_dfontFreeStrength;
	public T3DynamicFont		_dfontFreeStrengthPlus;
	public T3DynamicFont		_dfontFreeOFF;
	public T3DynamicFont		_dfontFreeTEC;
	public T3DynamicFont		_dfontFreeGK;
	public T3DynamicFont		_dfontFreeDEF;
	public T3DynamicFont		_dfontFreeMEN;
	public T3DynamicFont		_dfontFreePHY;

	public T3DynamicFont		_dfontLeagueFont;
	public T3DynamicFont		_dfontLeagueStrengthFont;
	
	public T3DynamicFont		_dfontFreeFont;
	public T3DynamicFont		_dfontFreeStrengthFont;

	/// <summary>
	/// Per-category values for the league side: base abilities, ability bonuses and team-colour
	/// effects, all filled by MoveIn.
	/// </summary>
	Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicLeagueData;
	Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicLeagueDataPlus;
	Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicLeagueTeamColor;
	
	/// <summary>
	/// The same three dictionaries for the free side.
	/// </summary>
	Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicFreeData;
	Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicFreeDataPlus;
	Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicFreeTeamColor;

	/// <summary>
	/// Rounded-up averages kept from the last SetStrength call.
	/// </summary>
	int					_iLeagueStrength;
	int					_iLeagueStrengthPlus;
	int					_iFreeStrength;
	int					_iFreeStrengthPlus;

	/// <summary>
	/// Ring textures loaded on first use and reused after that.
	/// </summary>
	Texture2D			_texLeague;
	Texture2D			_texFree;
	Texture2D			_texPlus;

	void Awake()
	{
		/*제목 임의 적용*/
		AMiscGame.SetGameText(_dfontLeagueFont, 513);
		AMiscGame.SetGameText(_dfontLeagueStrengthFont, 484, Color.yellow);

		AMiscGame.SetGameText(_dfontFreeFont, 514);
		AMiscGame.SetGameText(_dfontFreeStrengthFont, 484, Color.cyan);
	}
	
	void Start()
	{
		// The graphs stay hidden until SetHexagon gives them values.
		_hexGraphL.gameObject.SetActive(false);
		_hexGraphF.gameObject.SetActive(false);
	}

	public void MoveIn(Defines.STTeamInfo stTeamInfo)
	{
		// Only players whose first format index is below 18 count for the league side; the free
		// side below filters on the second index the same way.
		List<Defines.STPlayer> listLeagueMember = stTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx1 < 18).ToList();
		_dicLeagueData = AMiscGame.GetAbilityValue(listLeagueMember);
		_dicLeagueDataPlus = AMiscGame.GetAbilityValuePlus(listLeagueMember);
		_dicLeagueTeamColor = AMiscGame.GetTeamColorEffect(stTeamInfo.iTeamColorLeague1, stTeamInfo.iTeamColorLeague2);

		List<Defines.STPlayer> listFreeMember = stTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx2 < 18).ToList();
		_dicFreeData = AMiscGame.GetAbilityValue(listFreeMember);
		_dicFreeDataPlus = AMiscGame.GetAbilityValuePlus(listFreeMember);
		_dicFreeTeamColor = AMiscGame.GetTeamColorEffect(stTeamInfo.iTeamColorFree1, stTeamInfo.iTeamColorFree2);

		// Both methods read the dictionaries filled above, so they must run after them.
		SetStrength();
		SetHexagon();
	}
	
	public void SetStrength()
	{
		// Each texture is loaded once per component, and later calls reuse the cached reference.
		if(null == _texLeague)
			_texLeague = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_l");
		if(null == _texFree)
			_texFree = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_f");
		if(null == _texPlus)
			_texPlus = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_p");

		{
			_iLeagueStrength = 0;
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> currentLeagueEffect in _dicLeagueData)
			{
				_iLeagueStrength += currentLeagueEffect.Value;
			}
			// The sum over all categories is divided by six and rounded up; a sum of 385 gives
			// 64.17, so the strength is 65.
			_iLeagueStrength = (int)Math.Ceiling(_iLeagueStrength / 6f);
			AMisc.SetTextDynamic(_dfontLeagueStrength, _iLeagueStrength.ToString(), new Color(1f, 1f, 1f));
			// 100 maps to a full 360 degrees, so 65 gives 234 degrees.
			float fLeagueStrengthAngle = 360 * ((float)_iLeagueStrength / 100f);
			_circleLeague.SetImage(_texLeague);							
			_circleLeague.Create(36, 57, 360);
			_circleLeague.SetAngle(fLeagueStrengthAngle);
			_circleLeague.transform.localRotation = Quaternion.Euler(Vector3.zero);
			// After the reset above, the ring is turned by the same angle as its fill.
			_circleLeague.transform.Rotate(0, 0, fLeagueStrengthAngle);

			_iLeagueStrengthPlus = 0;
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> currentLeagueEffect in _dicLeagueDataPlus)
			{
				_iLeagueStrengthPlus += currentLeagueEffect.Value;
			}
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> currentLeague2Effect in _dicLeagueTeamColor)
			{
				_iLeagueStrengthPlus += currentLeague2Effect.Value;
			}
			// The bonus adds ability bonuses and team-colour effects, then uses the same
			// divide-and-round-up step; a combined 20 gives 3.33, so the bonus is 4.
			_iLeagueStrengthPlus = (int)Math.Ceiling(_iLeagueStrengthPlus / 6f);
			AMisc.SetTextDynamic(_dfontLeagueStrengthPlus, string.Format("+{0}", _iLeagueStrengthPlus), new Color(1f, 0f, 0f));
			// This ring covers base plus bonus, so with 65 and 4 it reaches 69/100 of the circle,
			// about 248 degrees, and extends past the base ring.
			float fLeagueStrengthPlusAngle = 360 * ((float)(_iLeagueStrength + _iLeagueStrengthPlus) / 100f);
			_circleLeaguePlus.SetImage(_texPlus);
			_circleLeaguePlus.Create(36, 57, 360);
			_circleLeaguePlus.SetAngle(fLeagueStrengthPlusAngle);
			// Like the base ring, the bonus ring's rotation is reset before Rotate, so calls do not
			// add to its previous rotation.
			_circleLeaguePlus.transform.localRotation = Quaternion.Euler(Vector3.zero);
			_circleLeaguePlus.transform.Rotate(0, 0, fLeagueStrengthPlusAngle);
		}
		{
			// The free block repeats the league steps using the free dictionaries and the free
			// texture.
			_iFreeStrength = 0;
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> currentFreeEffect in _dicFreeData)
			{
				_iFreeStrength += currentFreeEffect.Value;
			}
			_iFreeStrength = (int)Math.Ceiling(_iFreeStrength / 6f);
			AMisc.SetTextDynamic(_dfontFreeStrength, _iFreeStrength.ToString(), new Color(1f, 1f, 1f));
			float fFreeStrengthAngle = 360 * ((float)_iFreeStrength / 100f);
			_circleFree.SetImage(_texFree);	
			_circleFree.Create(36, 57, 360);
			_circleFree.SetAngle(fFreeStrengthAngle);
			_circleFree.transform.localRotation = Quaternion.Euler(Vector3.zero);
			_circleFree.transform.Rotate(0, 0, fFreeStrengthAngle);

			_iFreeStrengthPlus = 0;
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> currentFreeEffect in _dicFreeDataPlus)
			{
				_iFreeStrengthPlus += currentFreeEffect.Value;
			}
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> currentFree2Effect in _dicFreeTeamColor)
			{
				_iFreeStrengthPlus += currentFree2Effect.Value;
			}
			_iFreeStrengthPlus = (int)Math.Ceiling(_iFreeStrengthPlus / 6f);
			AMisc.SetTextDynamic(_dfontFreeStrengthPlus, string.Format("+{0}", _iFreeStrengthPlus), new Color(1f, 0f, 0f));
			float fFreeStrengthPlusAngle = 360 * ((float)(_iFreeStrength + _iFreeStrengthPlus) / 100f);
			_circleFreePlus.SetImage(_texPlus);
			_circleFreePlus.Create(36, 57, 360);
			_circleFreePlus.SetAngle(fFreeStrengthPlusAngle);
			_circleFreePlus.transform.localRotation = Quaternion.Euler(Vector3.zero);
			_circleFreePlus.transform.Rotate(0, 0, fFreeStrengthPlusAngle);
		}
	}
	
	/// <summary>
	/// Builds the format in two passes: the first pass inserts the game-text description and leaves
	/// literal {0} and {1} slots, and the second pass fills them. A description with a value of 70
	/// and a bonus of 5 gives the yellow description, "70" on the next line, then a red "+5".
	/// </summary>
	void SetHexagonLeague(int iValue, int iValue2, int iKey, ref T3DynamicFont dfont)
	{
		string strFormat;
		if(StringData.dicGameText.ContainsKey(iKey) == true)
			strFormat = string.Format("<c:ffff00ff>{0}{1}</c>{2}", StringData.dicGameText[iKey].GetDesc(), "\n{0}", "<c:ff0000ff>+{1}</c>");
		else
			strFormat = string.Format("{0}{1}{2}", "<c:ffff00ff>{0}</c>", "", "<c:ff0000ff>+{1}</c>");
		
		AMisc.SetTextDynamic(dfont, string.Format(strFormat, iValue, iValue2));
	}
	
	/// <summary>
	/// Same as SetHexagonLeague except the description and value are cyan.
	/// </summary>
	void SetHexagonFree(int iValue, int iValue2, int iKey, ref T3DynamicFont dfont)
	{
		string strFormat;
		if(StringData.dicGameText.ContainsKey(iKey) == true)
			strFormat = string.Format("<c:00ffffff>{0}{1}</c>{2}", StringData.dicGameText[iKey].GetDesc(), "\n{0}", "<c:ff0000ff>+{1}</c>");
		else
			strFormat = string.Format("{0}{1}{2}", "<c:00ffffff>{0}</c>", "", "<c:ff0000ff>+{1}</c>");
		
		AMisc.SetTextDynamic(dfont, string.Format(strFormat, iValue, iValue2));
	}
	
	/// <summary>
	/// Each of the six categories must be a key in all six dictionaries, or the indexers throw.
	/// Labels show the base value and the bonus plus team colour separately, while the graphs
	/// receive the full sum.
	/// </summary>
	public void SetHexagon()
	{
		SetHexagonLeague(_dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF], _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF], 207, ref _dfontLeagueOFF);
		SetHexagonLeague(_dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC], _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC], 208, ref _dfontLeagueTEC);
		SetHexagonLeague(_dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK], _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK], 212, ref _dfontLeagueGK);
		SetHexagonLeague(_dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF], _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF], 211, ref _dfontLeagueDEF);
		SetHexagonLeague(_dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN], _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN], 210, ref _dfontLeagueMEN);
		SetHexagonLeague(_dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY], _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY], 209, ref _dfontLeaguePHY);
		// Graph values are in the order OFF, TEC, GK, DEF, MEN, PHY, each one base plus bonus plus
		// team colour; the text keys above follow the same order.
		int[] aLeagueGraphValue = {_dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] + _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF],_dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] + _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC],_dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] + _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK], _dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] + _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF],_dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] + _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN], _dicLeagueData[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] + _dicLeagueDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] + _dicLeagueTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY]};
		_hexGraphL.gameObject.SetActive(true);
		_hexGraphL.Set(aLeagueGraphValue);
		
		SetHexagonFree(_dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF], _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF], 207, ref _dfontFreeOFF);
		SetHexagonFree(_dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC], _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC], 208, ref _dfontFreeTEC);
		SetHexagonFree(_dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK], _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK], 212, ref _dfontFreeGK);
		SetHexagonFree(_dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF], _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF], 211, ref _dfontFreeDEF);
		SetHexagonFree(_dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN], _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN], 210, ref _dfontFreeMEN);
		SetHexagonFree(_dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY], _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY], 209, ref _dfontFreePHY);
		// The free graph uses the same order and sums as the league graph.
		int[] aFreeGraphValue = {_dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] + _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF], _dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] + _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC], _dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] + _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK],_dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] + _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF],_dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] + _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN], _dicFreeData[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] + _dicFreeDataPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] + _dicFreeTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY]};
		_hexGraphF.gameObject.SetActive(true);
		_hexGraphF.Set(aFreeGraphValue);
	}
}
