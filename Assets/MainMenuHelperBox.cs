/*
 * A popup with empty lifecycle hooks; its only work is in Draw, which writes the description text.
 */
using UnityEngine;

public class MainMenuHelperBox : PopupScene
{
	public override void OnDestroy()
	{
	}

	public override void Awake()
	{
	}

	public override void Start()
	{
	}

	public void Draw(int iX, int iY, int iW, int iH, string strDescription)
	{
		// The label is looked up by scene path, so the first match for that path is the one
		// changed.
		AMisc.SetTextDynamic(GameObject.Find("MainMenuHelperBox/dfont"), strDescription);
	}
}
