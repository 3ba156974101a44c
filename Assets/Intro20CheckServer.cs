/*
 * Asks the server whether it is under maintenance before patching. Visible adds this component to
 * the intro object and posts the game key to the check-server URL. Success reads response fields
 * by index. A "1" in field 0 builds a notice from the start and end times in fields 1 and 2 and
 * shows an OK popup. Any other value moves the intro to the patch state. The popup button's tag
 * 3020 makes OnTouchUp quit the application. Error only shows a toast and leaves the state
 * unchanged.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

public class Intro20CheckServer : PopupScene
{
	static SIntro _intro;

	public		Intro20CheckServer()
	{

	}

	public static void Visible( SIntro intro )
	{
		_intro = intro;
		// The added component supplies OnTouchUp, which handles the popup button tagged 3020
		// below.
		_intro.gameObject.AddComponent<Intro20CheckServer>();

		byte byGameKey = (byte)T3Lua.GetInt("GAME_KEY");
		Dictionary<string, string> dicParam = new Dictionary<string, string>();
		dicParam.Add("gameKey", byGameKey.ToString() );

		T3WWW www= new T3WWW( intro, Success, Error );

		string strUrl = T3Lua.GetString("URL_CHECKSERVER");
		www.Post(strUrl, dicParam);

	}

	static void Success( string[] astrParam )
	{
		if ( "1" == astrParam[0] ) 
		{
			string strServerStart = string.Empty;
			string strServerEnd = string.Empty;

			// Message 11 is the format the server time is parsed with; message 12 is the format it
			// is shown in.
			string strFormat = StringData.dicNetworkMsg[11].GetDesc();
			string strFormatFormat = StringData.dicNetworkMsg[12].GetDesc();
			
			// An empty field leaves that time as an empty string in the notice.
			if ( 0 < astrParam[1].Length ) 
			{	
				DateTime dataTime;
				// If parsing fails, dataTime keeps DateTime.MinValue, and that value is what gets
				// formatted.
				DateTime.TryParseExact(astrParam[1], strFormat, null, System.Globalization.DateTimeStyles.None, out dataTime);			
				strServerStart = dataTime.ToString( strFormatFormat, CultureInfo.CurrentCulture );
			}

			if ( 0 < astrParam[2].Length ) 
			{	
				DateTime dataTime;
				DateTime.TryParseExact(astrParam[2], strFormat, null, System.Globalization.DateTimeStyles.None, out dataTime);			
				// The end time's format is message 13 with the display format placed into its {0}.
				strServerEnd = dataTime.ToString(string.Format(StringData.dicNetworkMsg[13].GetDesc(), strFormatFormat ), CultureInfo.CurrentCulture );
			}

			string strServerCheck = StringData.dicNetworkMsg[14].GetDesc();
			// Message 15 receives the start time as {0} and the end time as {1}.
			string strContent = string.Format(StringData.dicNetworkMsg[15].GetDesc(), strServerStart , strServerEnd );
			T3Popup kPopup = T3Popup.InstantiatePrefab(_intro.gameObject, T3Popup.E_TYPE.OK, "T3Popup", true, true);
			kPopup.SetText(strServerCheck, strContent);
			kPopup.SetButtonTag(3020, 3020);
		}
		else
		{
			_intro.SetState( SIntro.E_STATE.S40_PATCH );
		}
	}

	static void Error(string strError) 
	{
		BaseScene.Toast( "Error CheckServer : " + strError, 3f );
		return;
	}

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		if( 3020 == button.iTag )
		{
			Application.Quit();
			return;
		}
	}
}
