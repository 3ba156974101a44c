/*
 * Declares an empty scene class that adds nothing to BaseScene.
 */
using UnityEngine;

public class PopupScene : BaseScene
{
	public PopupScene()
	{
		
	}
}
