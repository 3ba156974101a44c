/*
 * Shows a shot-count banner at fixed match minutes: two text bars, each showing two numbers, slide
 * in from the sides, hold for about two seconds and slide back out, and then the object hides.
 * Awake caches the child labels and hides the object; SetVisible fills the labels and animates the
 * bars.
 */
using UnityEngine;

public class EvtShootLog : MonoBehaviour
{
	GameObject _goFontL1;
	GameObject _goFontL2;
	GameObject _goFontR1;
	GameObject _goFontR2;
	GameObject _goTextbar01;
	GameObject _goTextbar02;

	/// <summary>
	/// GameObject.Find only returns active objects, so every lookup runs before the object is
	/// deactivated at the end of Awake.
	/// </summary>
	void Awake()
	{
		_goFontL1 = GameObject.Find("textbar01/font1");
		_goFontL2 = GameObject.Find("textbar01/font2");
		_goFontR1 = GameObject.Find("textbar02/font1");
		_goFontR2 = GameObject.Find("textbar02/font2");
		_goTextbar01 = GameObject.Find("textbar01");
		_goTextbar02 = GameObject.Find("textbar02");

		GameObject goGlow1 = GameObject.Find("textbarglow01");
		GameObject goGlow2 = GameObject.Find("textbarglow02");

		_goTextbar01.transform.localPosition	= new Vector3(_goTextbar01.transform.localPosition.x, _goTextbar01.transform.localPosition.y, _goTextbar01.transform.localPosition.z);
		_goTextbar02.transform.localPosition	= new Vector3(_goTextbar02.transform.localPosition.x, _goTextbar02.transform.localPosition.y, _goTextbar02.transform.localPosition.z);		
		goGlow1.transform.localPosition	= new Vector3(goGlow1.transform.localPosition.x, goGlow1.transform.localPosition.y, goGlow1.transform.localPosition.z);
		goGlow2.transform.localPosition	= new Vector3(goGlow2.transform.localPosition.x, goGlow2.transform.localPosition.y, goGlow2.transform.localPosition.z);
		
		gameObject.SetActive(false);
	}

	public void SetVisible(int iMin, int iSec, int iL1, int iL2, int iR1,  int iR2)
	{
		if (gameObject.activeSelf == true)
			return;
		// Accepted only at minutes 10, 30, 55 or 75 while the seconds are 0 to 10, and only when
		// no banner is showing.
		switch (iMin)
		{
    		case 10:
    		case 30:
    		case 55:
    		case 75:
    			if (10 < iSec)	return;
    			break;
    		default:	return;
		}

		gameObject.SetActive(true);
		AMisc.SetTextDynamic(_goFontL1, iL1.ToString());
		AMisc.SetTextDynamic(_goFontL2, iL2.ToString());
		AMisc.SetTextDynamic(_goFontR1, iR1.ToString());
		AMisc.SetTextDynamic(_goFontR2, iR2.ToString());

		AMisc.PlayAni(gameObject);

		iTween.MoveTo(_goTextbar01, iTween.Hash("x", -412f, "time", 0.3f));
		// Only this slide-out carries OnComplete, aimed at this object; the right bar's tween has
		// the same delay and time, so both bars are out when it fires.
		iTween.MoveTo(_goTextbar01, iTween.Hash("x", -670f, "time", 0.3f, "delay", 2f, "oncomplete", "OnComplete", "oncompletetarget", gameObject));
		iTween.MoveTo(_goTextbar02, iTween.Hash("x", 414, "time", 0.3f));
		iTween.MoveTo(_goTextbar02, iTween.Hash("x", 670f, "time", 0.3f, "delay", 2f));
	}

	void OnComplete()
	{
		gameObject.SetActive(false);
	}
}
