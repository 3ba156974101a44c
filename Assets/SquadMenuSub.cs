/*
 * Slides two sub-menu items in from opposite sides to x -270 and 270, and back out to ±1000, each
 * over 0.4 s after a 0.1 s delay.
 */
using UnityEngine;

// 서브 메뉴 창.
public class SquadMenuSub : PopupScene
{
	/// <summary>
	/// Both items must be assigned, because MoveIn and MoveOut tween their _goSquadMenuSubItem
	/// objects directly.
	/// </summary>
	public SquadMenuSubItem _scrSquadMenuSub1	= null;
	public SquadMenuSubItem _scrSquadMenuSub2	= null;

	// 창열기.
	public void MoveIn()
	{
		iTween.MoveTo(_scrSquadMenuSub1._goSquadMenuSubItem,
					  iTween.Hash("x", -270f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));

		iTween.MoveTo(_scrSquadMenuSub2._goSquadMenuSubItem,
					  iTween.Hash("x", 270f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
	}

	// 창닫기.
	public void MoveOut()
	{
		iTween.MoveTo(_scrSquadMenuSub1._goSquadMenuSubItem,
					  iTween.Hash("x", -1000f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));

		iTween.MoveTo(_scrSquadMenuSub2._goSquadMenuSubItem,
					  iTween.Hash("x", 1000f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
	}
}
