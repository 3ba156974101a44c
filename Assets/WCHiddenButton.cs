/*
 * Hidden-continent button that shows a per-level icon and, while uncleared, a spinning effect and
 * bobbing motion. The cleared state shows the background instead.
 */
using UnityEngine;

using Defines;

public class WCHiddenButton : WCButton
{
	public exSprite			_sprIcon;
	public GameObject		_goEff01;
	public GameObject		_goEff02;
	
	/// <summary>
	/// Indexed by level minus one, so only levels 1 to 3 are valid.
	/// </summary>
	private string[] strIcon = new string[] {"map_nation_hidden_nomal", "map_nation_hidden_hard", "map_nation_hidden_hell"};
	
	public void SetContinent(int level, STWCContinent data)
	{
		_button._obj = data.iContinentID;
		SetIcon(level);
		if (data.bClear) {
			SetComplete();
			iTween.Stop(gameObject);
		} else {
			PlayRotation();
			iTween.MoveBy(gameObject, iTween.Hash("y", -5f, "looptype", iTween.LoopType.pingPong, "islocal", true, "time", 0.6f));
		}
	}
	
	private void SetIcon(int level)
	{
		AMisc.SetImage(_sprIcon, strIcon[level - 1], false);
	}
	
	private void SetComplete()
	{
		_sprBack.gameObject.SetActive(true);
		_goEff01.SetActive(false);
		_goEff02.SetActive(false);
		iTween.Stop(_goEff02);
	}
	
	private void PlayRotation()
	{
		_sprBack.gameObject.SetActive(false);
		_goEff01.SetActive(true);
		_goEff02.SetActive(true);
		// iTween's RotateBy amounts are in full turns, so this spins one turn every 10 seconds,
		// looping.
		iTween.RotateBy(_goEff02, iTween.Hash("z", 1f, "looptype", iTween.LoopType.loop, "time", 10f));
	}
}
