/*
 * Shows a popup with network message 34; its button returns the game to the intro scene.
 */
using UnityEngine;

public class PopupDropNoti : T3Popup
{

	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupDropNoti", true, true);
		popup.name = "PopupDropNoti";
		popup.SetText(string.Empty, StringData.dicNetworkMsg[34].GetDesc());
		popup.SetButtonTag(11301, 0);
		return popup;
	}

	#region [TELMELIX Static]
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
        // Touches are ignored while T3Loading is running.
        if (T3Loading.IsRun() == true) return;
        
        int iTag = button.iTag;
		switch(iTag)
		{
		case 11301:
				// Shows the progress indicator, starts the return to the intro, then hides this
				// popup.
				AMisc.Progress(true	, true, -1);
				SIntro.GoIntro();
				this.Invisible(null, string.Empty);
				break;
        }
	}
	#endregion
}
