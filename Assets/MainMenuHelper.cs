/*
 * Spawns one MainMenuHelperBox prefab as a child of this popup on Start and keeps it in a list, so
 * OnDestroy can destroy every object it created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuHelper : PopupScene
{
	private List<GameObject> _listGo = new List<GameObject>();

	public override void OnDestroy()
	{
		for (int i = 0; i < this._listGo.Count; i++)
		{
			UnityEngine.Object.Destroy(this._listGo[i]);
		}
	}

	public override void Start()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(string.Format("Prefab/MainMenu/MainMenuHelperBox", new object[0])));
		gameObject.transform.name = "MainMenuHelperBox";
		T3BaseObject.SetParent(gameObject, base.gameObject);
		// Draw uses only the description argument, so the position and size values here have no
		// effect.
		gameObject.GetComponent<MainMenuHelperBox>().Draw(100, 0, 80, 80, string.Empty);
		this._listGo.Add(gameObject);
	}
}
