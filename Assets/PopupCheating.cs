/*
 * Shows a popup with an empty title and game texts 4001 and 4004; pressing the button tagged 12000
 * quits the application.
 */
using UnityEngine;

public class PopupCheating : T3Popup {
	
	public static T3Popup InstantiatePrefab( GameObject goParent, E_TYPE eType)
	{
		string szTitle = string.Empty;
		string szDesc = AMiscGame.GetGameText(4001);
		string szButton = AMiscGame.GetGameText(4004);
	    T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupCheating", false, false);
		popup.SetText(szTitle, szDesc);
		popup.SetButtonText(szButton);
		// Only tag 12000 is handled in OnTouchUp, so a button tagged 12001 does nothing.
		popup.SetButtonTag(12000, 12001);
		return popup;
	}
	
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
        int iTag = button.iTag;
		switch(iTag)
		{
		case 12000:
			Application.Quit();
			break;
        }
    }



}
