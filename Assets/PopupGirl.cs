/*
 * Slides a tutorial popup up from below the screen, with a message looked up by index, a portrait
 * from a loaded asset bundle and a pointing finger, and slides it back down on request. Scene
 * objects are found by name once and cached in static fields, so Visible must run before
 * Invisible.
 */
using UnityEngine;

public class PopupGirl : MonoBehaviour
{
	#region Variables
	private static GameObject	_goThis
		, _goBtnArrR
		, _goDark;
	#endregion

	public static void Visible(int iFontIdx
		, bool bVisibleButton = true)
	{
		// The first call parks the popup at y = -600, the same off-screen spot Invisible tweens
		// back to.
		if (null == _goThis)
		{
			_goThis = GameObject.Find ("PopupGirl");
			_goThis.transform.localPosition = new Vector3 (_goThis.transform.localPosition.x
				, -600f
				, _goThis.transform.localPosition.z);
		}

		// Stopping any running tween first keeps an unfinished hide from overriding this show.
		iTween.Stop (_goThis);
		if (null == _goBtnArrR)
		{
			_goBtnArrR = GameObject.Find ("btnArrR");
			_goDark = GameObject.Find ("PopupGirl/dark");
		}
		_goBtnArrR.SetActive (bVisibleButton);
		_goDark.SetActive (bVisibleButton);

		// An index absent from the tutorial table leaves the balloon empty.
		string strContentMessage = string.Empty;
		if (StringData.dicTutorial.ContainsKey (iFontIdx))
		{
			strContentMessage = StringData.dicTutorial [iFontIdx].GetDesc ();
		}

		AMisc.SetTextDynamic ("PopupGirl/balloon/font", strContentMessage);

		// Indices 100001, 100002, 100006 and 100007 load girl_01; every other index loads girl_02.
		int iFileIndex = 2;
		switch (iFontIdx)
		{
		case 100001:
		case 100002:
		case 100006:
		case 100007:
			{
				iFileIndex = 1;
			}
			break;
		}
		Texture2D texGirl = (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("girl_0"+iFileIndex);
		AMisc.SetImage(GameObject.Find("PopupGirl/girl"), texGirl, false);

		STeamCreate._this.SetFinger (true
			, _goThis.gameObject
			, new Vector3(350f, -200f, -10f)
			, Quaternion.Euler(0f, 0f, 0f));

		iTween.MoveTo (_goThis, iTween.Hash ("y", 0f
			, "islocal", true
			, "easeType", iTween.EaseType.easeOutQuart
			, "time", 0.4f
			, "delay", 0.20f
			, "oncompletetarget", _goThis.gameObject
			, "oncomplete", "OnCompleteUp"));
	}

	public static void Invisible()
	{
		_goBtnArrR.SetActive (false);
		_goDark.SetActive (false);

		iTween.MoveTo (_goThis, iTween.Hash ("y", -600f
			, "islocal", true
			, "easeType", iTween.EaseType.easeOutQuart
			, "time", 0.4f
			, "delay", 0.20f));
	}

	void OnCompleteUp()
	{
	}
}
