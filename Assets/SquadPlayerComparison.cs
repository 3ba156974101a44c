/*
 * Shows a popup that compares two squad players' ability values side by side. MoveIn loads the
 * localized category labels once through Init, activates the panel and slides it in. It then fills
 * in the row labels and the bars. ComparisonBar draws each side's value against the other player's
 * value. Whether player 1 is a goalkeeper decides which category fills the fifth row. MoveOut
 * slides the panel back up and asks iTween to call MoveOutTweenEnd on this object when it
 * finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class SquadPlayerComparison : PopupScene
{
	public GameObject _goSquadPlayerComparison;
	
	public T3DynamicFont _dfontComparisonTitle;
	
	public List<T3DynamicFont> _listCategory;
	
	public T3DynamicFont _dfontPlayer1Name;
	public List<exSprite> _listPlayer1Bar;
	public List<exSprite> _listPlayer1BarEx;
	public List<T3DynamicFont> _listPlayer1Stat;
	
	public T3DynamicFont _dfontPlayer2Name;
	public List<exSprite> _listPlayer2Bar;
	public List<exSprite> _listPlayer2BarEx;
	public List<T3DynamicFont> _listPlayer2Stat;

	private SquadPlayer _scrSquadPlayer1;
	private SquadPlayer _scrSquadPlayer2;

	/// <summary>
	/// Six localized category labels, loaded once by Init; null means they have not been loaded
	/// yet.
	/// </summary>
	private string[] _strCategory;

	// Use this for initialization
	private void Init()
	{
		// The null check makes the label loading and the title setup happen only on the first
		// MoveIn for this instance.
		if (_strCategory == null)
		{
			_strCategory = new string[6];
			
			for (int i = 0; i < 6; i++)
			{
				// Array slot i is read from the "CARD_FRONT" entry numbered i + 1, so slots 0..5
				// use entries 1..6.
				_strCategory[i] = StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT",i + 1));
			}
			
			if (null != _dfontComparisonTitle)
			{
				_dfontComparisonTitle.SetGameText(1005);
			}
		}
	}

	/// <summary>
	/// Moves the in.
	/// </summary>
	/// <param name='scrSquadPlayer1'>
	/// Scr squad player1.
	/// </param>
	/// <param name='scrSquadPlayer2'>
	/// Scr squad player2.
	/// </param>
	public void MoveIn(SquadPlayer scrSquadPlayer1, SquadPlayer scrSquadPlayer2)
	{
		// Init must run before ComparisonCategory, which reads _strCategory.
		Init();
		
		_goSquadPlayerComparison.SetActive(true);
		
		// Both players are stored before ComparisonCategory and Comparison run, because those
		// methods read them from these fields.
		_scrSquadPlayer1 = scrSquadPlayer1;
		_scrSquadPlayer2 = scrSquadPlayer2;

		// Slides the panel to local y 193 in 0.3 seconds.
		iTween.MoveTo(_goSquadPlayerComparison, iTween.Hash("y", 193f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.3f));
		
		ComparisonCategory();
		Comparison();
	}

	/// <summary>
	/// Moves the out.
	/// </summary>
	public void MoveOut()
	{
		iTween.MoveTo(_goSquadPlayerComparison, iTween.Hash("y", 450f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "MoveOutTweenEnd"));		
	}

	/// <summary>
	/// Comparisons the category.
	/// </summary>
	private void ComparisonCategory()
	{
		// Rows 0..3 always show labels 0..3; only the fifth row depends on position.
		for (int i = 0; i < 4; i++)
		{
			_listCategory[i].SetTextDynamic(_strCategory[i]);
		}
		
		// Only player 1's best position is checked. A goalkeeper gets label 5 in the fifth row,
		// and any other position gets label 4.
		if (_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
		{
			_listCategory[4].SetTextDynamic(_strCategory[4]);
		}
		else
		{
			_listCategory[4].SetTextDynamic(_strCategory[5]);
		}
	}

	/// <summary>
	/// Comparisons this instance.
	/// </summary>
	private void Comparison()
	{
		_dfontPlayer1Name.SetTextDynamic(_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.GetPlayerName());
		// Rows 0..3 take ability indices 0, 3, 2 and 4 in that order, so row 1 shows ability 3 and
		// row 3 shows ability 4.
		int[] iAbCategory1 = _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.GetAbCategory();
		_dfontPlayer2Name.SetTextDynamic(_scrSquadPlayer2._stSquadFieldPlayer._stPlayer.GetPlayerName());
		int[] iAbCategory2 = _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.GetAbCategory();

		ComparisonBar(iAbCategory1[0], iAbCategory2[0], _listPlayer1Bar[0], _listPlayer1BarEx[0], _listPlayer1Stat[0]);
		ComparisonBar(iAbCategory1[3], iAbCategory2[3], _listPlayer1Bar[1], _listPlayer1BarEx[1], _listPlayer1Stat[1]);
		ComparisonBar(iAbCategory1[2], iAbCategory2[2], _listPlayer1Bar[2], _listPlayer1BarEx[2], _listPlayer1Stat[2]);
		ComparisonBar(iAbCategory1[4], iAbCategory2[4], _listPlayer1Bar[3], _listPlayer1BarEx[3], _listPlayer1Stat[3]);
		
		// Player 2's rows pass the two values in swapped order, so each side compares its own
		// value with the other player's.
		ComparisonBar(iAbCategory2[0], iAbCategory1[0], _listPlayer2Bar[0], _listPlayer2BarEx[0], _listPlayer2Stat[0]);
		ComparisonBar(iAbCategory2[3], iAbCategory1[3], _listPlayer2Bar[1], _listPlayer2BarEx[1], _listPlayer2Stat[1]);
		ComparisonBar(iAbCategory2[2], iAbCategory1[2], _listPlayer2Bar[2], _listPlayer2BarEx[2], _listPlayer2Stat[2]);
		ComparisonBar(iAbCategory2[4], iAbCategory1[4], _listPlayer2Bar[3], _listPlayer2BarEx[3], _listPlayer2Stat[3]);
		
		// The fifth row shows ability 1, or ability 5 when player 1 is a goalkeeper. This matches
		// the label chosen in ComparisonCategory.
		if (_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
		{
			ComparisonBar(iAbCategory1[1], iAbCategory2[1], _listPlayer1Bar[4], _listPlayer1BarEx[4], _listPlayer1Stat[4]);
			ComparisonBar(iAbCategory2[1], iAbCategory1[1], _listPlayer2Bar[4], _listPlayer2BarEx[4], _listPlayer2Stat[4]);
		}
		else
		{
			ComparisonBar(iAbCategory1[5], iAbCategory2[5], _listPlayer1Bar[4], _listPlayer1BarEx[4], _listPlayer1Stat[4]);
			ComparisonBar(iAbCategory2[5], iAbCategory1[5], _listPlayer2Bar[4], _listPlayer2BarEx[4], _listPlayer2Stat[4]);
		}
	}

	/// <summary>
	/// Comparisons the bar.
	/// </summary>
	/// <param name='iValue1'>
	/// I value.
	/// </param>
	/// <param name='iValue2'>
	/// I value2.
	/// </param>
	/// <param name='sprBar'>
	/// Spr bar.
	/// </param>
	/// <param name='sprBarEx'>
	/// Spr bar ex.
	/// </param>
	/// <param name='dfont'>
	/// Dfont.
	/// </param>
	private void ComparisonBar(int iValue1, int iValue2, exSprite sprBar, exSprite sprBarEx, T3DynamicFont dfont)
	{
		// The lower side gets black text, its main bar clipped to its own value, and an empty
		// extra bar. The higher or equal side gets red text, its main bar at the opponent's value,
		// and the extra bar at its own value, so the extra bar shows the lead. Equal values take
		// the red branch with both bars the same width.
		if (iValue1 < iValue2)
		{
			dfont._Color = Color.black;
			dfont.Commit();
			// The clip's x is value * 100 / 80: a value of 60 gives 75, a value of 80 gives 100,
			// and values above 80 go past 100.
			sprBar.SetClip(new Vector2(68, 14), new Vector2(iValue1 * 100f / 80f, 100));
			sprBarEx.SetClip(new Vector2(68, 14), new Vector2(0, 100));
			dfont.SetTextDynamic(iValue1.ToString());
		}
		else
		{
			dfont._Color = Color.red;
			dfont.Commit();
			sprBar.SetClip(new Vector2(68, 14), new Vector2(iValue2 * 100f / 80f, 100));
			sprBarEx.SetClip(new Vector2(68, 14), new Vector2(iValue1 * 100f / 80f, 100));
			dfont.SetTextDynamic(iValue1.ToString());
		}
	}
}
