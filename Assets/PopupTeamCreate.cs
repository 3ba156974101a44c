/*
 * Shows a notice whose title and text come from the TEAMNAME_OVER Lua keys, with both buttons
 * tagged 9991. Touching either button destroys the popup object at once with DestroyImmediate,
 * rather than at the end of the frame as Destroy would.
 */
using System.Collections;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class PopupTeamCreate : T3Popup
{
	public PopupTeamCreate()
	{
		
	}
	
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
        string sTitle = StringData.GetStringFromGameText(T3Lua.GetString("TEAMNAME_OVER", 1));
        string sTxt = StringData.GetStringFromGameText(T3Lua.GetString("TEAMNAME_OVER", 2));

        T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupTeamCreate", true, true);

        popup.SetText(sTitle, sTxt);
		popup.SetButtonTag(9991, 9991);
		return popup;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
        int iTag = button.iTag;
        if (iTag == 9991)
        {
			DestroyImmediate(gameObject);
        }
	}
}
