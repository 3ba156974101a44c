/*
 * Shows a season-off notice whose title and text come from the SEASON_OFF Lua keys, with one
 * active tag, 11301. Touching it returns to the intro through SIntro.GoIntro and then turns on the
 * progress indicator.
 */
using System;
using System.Collections;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class PopupSeasonOff : T3Popup
{
	public PopupSeasonOff()
	{
		
	}
	
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
        string sTitle = StringData.GetStringFromGameText(T3Lua.GetString("SEASON_OFF", 1));
        string sTxt = StringData.GetStringFromGameText(T3Lua.GetString("SEASON_OFF", 2));

        T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupSeasonOff", true, true);

        popup.SetText(sTitle, sTxt);
		popup.SetButtonTag(11301, 0);
		return popup;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
        int iTag = button.iTag;
        if (iTag == 11301)
        {
			SIntro.GoIntro();
			AMisc.Progress(true, true, -1);
        }
	}
}
