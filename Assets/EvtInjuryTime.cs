/*
 * Shows an added-time banner such as "+03 Min" for iMin 3. It slides to local y 160, holds three
 * seconds, moves to y 220 and hides. Start finds the text object by path and hides the banner, and
 * calls made while it is showing are ignored.
 */
using UnityEngine;

public class EvtInjuryTime : MonoBehaviour 
{
	private GameObject _goFont;

	// Use this for initialization
	void Start () 
	{
		// Looked up by full path, so the banner object must be named evtInjuryTime with a child
		// named font.
		_goFont		= GameObject.Find( "evtInjuryTime/font" );

		gameObject.SetActive( false );
	}
	
	public void SetVisible( int iMin )
	{
		if( true == gameObject.activeSelf )
		{
			return;
		}

		gameObject.SetActive( true );

		AMisc.SetTextDynamic( _goFont,  string.Format( "+{0:00} Min", iMin ) );
		iTween.MoveTo( gameObject, iTween.Hash(	"y", 160,
		                                        "z", 10,
												"islocal", true,
												"easeType", iTween.EaseType.easeOutQuad,
												"time", 0.2f ) );
		iTween.MoveTo( gameObject, iTween.Hash(	"y", 220,
		                                        "z", 10,
												"islocal", true,
												"easeType", iTween.EaseType.easeOutQuad,
												"delay", 3.0f,
												"time", 0.2f,
												"oncomplete", "OnComplete" ) );
	}

	private void OnComplete()
	{
		gameObject.SetActive( false );
	}
}
