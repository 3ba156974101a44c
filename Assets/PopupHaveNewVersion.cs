/*
 * Shows a new-version notice whose title and message come from the network message table, with
 * both buttons tagged 3112. Touching either button calls AMiscGame.GotoStore.
 */
using System.Collections;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class PopupHaveNewVersion : T3Popup
{
	public PopupHaveNewVersion()
	{
		
	}
	
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
        T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupHaveNewVersion", true, true);
        string sPopupTitle = StringData.dicNetworkMsg[StringDefine.NETWORK_21_HAVE_NEW_VERSION_POPUP_TITLE].GetDesc();
        string sPopupTxt = StringData.dicNetworkMsg[StringDefine.NETWORK_22_HAVE_NEW_VERSION_POPUP_MSG].GetDesc();

        popup.SetText(sPopupTitle, sPopupTxt);
		popup.SetButtonTag(3112, 3112);
		return popup;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
        int iTag = button.iTag;
        if (iTag == 3112)
        {
            AMiscGame.GotoStore();
        }
	}
}
