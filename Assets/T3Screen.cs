using UnityEngine;

/// <summary>
/// Screen size in the units the screens are laid out in. The 2D cameras map one unit to one pixel
/// (a scroll view's default width is Screen.width), so this is the engine's screen size.
/// </summary>
public class T3Screen
{
	public static float width
	{
		get { return Screen.width; }
	}
}
