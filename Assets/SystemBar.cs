/*
 * Drops a notification bar down from y 380 to 271, and it returns on its own after 15 seconds.
 * AddNoti parses the message, picks the text for the current language, shows it and starts the
 * tween. Touching the bar's button slides it out early and hides it. Start registers the static
 * _this and hides the bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemBar : PopupScene 
{
	public static SystemBar _this;
	public T3DynamicFont _font;

	// Use this for initialization
	public override void Start () 
	{
		_this = this;
		base.Start();

		gameObject.SetActive( false );
	}

	public override void Update ()
	{
		base.Update();
	}

	public override void OnTouchDown(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int tag = button.iTag;
		switch( tag )
		{
		case  74421 :
			// Stops pending tweens, including the delayed return, before sliding out.
			if( iTween.IsPlaying( gameObject ) )
			{
				iTween.Stop( gameObject );
			}
			MoveOut();
			break;
		}
	}

	public void AddNoti( string strNoti )
	{
		// The string is split on '_'; element 0 is skipped and the rest are taken as key/value
		// pairs.
		string[] strNotis = strNoti.Split( new char[] { '_' } );

		Dictionary<string, string> dicTemp = new Dictionary<string, string>();
		// Example: "n_a_1_b_2_c" gives a→1 and b→2. The trailing "c" has no value and is dropped,
		// and a repeated key keeps its last value.
		for( int i = 1; i + 1 < strNotis.Length ;)
		{
			string key = strNotis[i++];
			string value = strNotis[i++];
			dicTemp[ key ] = value;
		}

		// Used when the current language is not one of the four cases below.
		string strLang = "KO_KR";
		switch( SharedData.GetCurrLanguage() )
		{
		case Defines.LanguageType.JAP :
			strLang = "JP_JP";
			break;
		case Defines.LanguageType.ENG :
			strLang = "EN_US";
			break;
		case Defines.LanguageType.THAI :
			strLang = "TH_TH";
			break;
		case Defines.LanguageType.INNI :
			strLang = "MS_MY";
			break;
		}

		string strNotify = "";
		// With no text for the language, the bar still appears, only empty.
		if( dicTemp.ContainsKey( strLang ) )
		{
			strNotify = dicTemp[strLang];
		}

		AMisc.SetTextDynamic( _font, strNotify );
		gameObject.SetActive( true );
		MoveIn();
	}

	public void MoveIn()
	{
		transform.localPosition = new Vector3( transform.localPosition.x, 380f, transform.localPosition.z );
		// Stopping clears a running show, so a new notification restarts the 15-second hold.
		iTween.Stop( gameObject );
		iTween.MoveTo( gameObject, iTween.Hash(	"y", 271f,
												"islocal", true,
												"easeType", iTween.EaseType.easeOutQuart,
												"time", 0.3f));

		iTween.MoveTo( gameObject, iTween.Hash(	"y", 380f,
												"islocal", true,
												"easeType", iTween.EaseType.easeOutQuart,
												"delay", 15f,
												"time", 0.3f));
	}

	public void MoveOut()
	{
		// Only this exit tween deactivates the bar on completion.
		iTween.MoveTo (gameObject, iTween.Hash(
				"y", 380f,
				"islocal", true,
				"easeType", iTween.EaseType.easeOutQuart,
				"time", 0.3f,
				"oncompletetarget", gameObject,
				"oncomplete", "OnTweenOutComplete"));
	}

	private void OnTweenOutComplete()
	{
		gameObject.SetActive( false );
	}
}
