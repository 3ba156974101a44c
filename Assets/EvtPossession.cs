/*
 * Pops up a possession bar at set match minutes, splitting 100% between the two sides by the blue
 * share, then shrinks and hides itself after about 3 seconds.
 */
using UnityEngine;

public class EvtPossession : MonoBehaviour
{	
	GameObject _goFontLeft;
	GameObject _goFontRight;

	// Use this for initialization
	void Start()
	{
		_goFontLeft	= GameObject.Find("fontPossLeft");
		_goFontRight	= GameObject.Find("fontPossRight");
		gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return gameObject.activeSelf;
	}
	public void SetVisible(int iMin, int iSec, float fBluePoss)
	{
		if (gameObject.activeSelf == true)
			return;

		// Shows only at minutes 22, 44, 67 or 88 with seconds 0 to 10; the active check blocks
		// repeat calls within that window.
		switch (iMin)
		{
    		case 22:
    		case 44:
    		case 67:
    		case 88:
    			if (10 < iSec)	return;
    			break;
    		default:	return;
		}

		gameObject.SetActive(true);

		// fBluePoss is a 0..1 share: 0.625 gives gauge 600 of 960, left 62% (truncated) and right
		// 38%.
		AMisc.SetGauge("evtPossession/left", (int)(960f * fBluePoss));
		int iLeft		= (int)(fBluePoss * 100f);
		int iRight	= 100 - iLeft;
		AMisc.SetTextDynamic(_goFontLeft, iLeft + "%");
		AMisc.SetTextDynamic(_goFontRight, iRight + "%");

		transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.125f, "y", 1f, "time", 0.3f));
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.3f, "delay", 3f, "oncomplete", "OnComplete"));
	}

	void OnComplete()
	{
		gameObject.SetActive(false);
	}
}
