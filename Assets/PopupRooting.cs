/*
 * Shows a popup with an empty title, a body text and two labelled buttons, all taken from the game
 * text table, with both factory flags set to false. Tag 12000 destroys the popup immediately, and
 * tag 12001 quits the application.
 */
using System.Collections;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class PopupRooting : T3Popup
{
	public PopupRooting()
	{
		
	}
	
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		string sPopupTitle = string.Empty;
		string sPopupMsg = AMiscGame.GetGameText(StringDefine.GAMETEXT_4000_ROOTING_POPUP_BODY);
		string sBtnText0 = AMiscGame.GetGameText(StringDefine.GAMETEXT_4002_DEV_LINE_POPUP_BTN);
		string sBtnText1 = AMiscGame.GetGameText(StringDefine.GAMETEXT_4003_END_GAME_POPUP_BTN);
			
		T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupRooting", false, false);
		popup.SetText(sPopupTitle, sPopupMsg);
		popup.SetButtonText(sBtnText0, sBtnText1);
		popup.SetButtonTag(12000, 12001);
		return popup;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 12000:
			DestroyImmediate(gameObject);
			break;
			
		case 12001:
			// Application.Quit is ignored when running in the Unity editor.
			Application.Quit();
			break;
		}
	}
}
