/*
 * Shows a one-time notice to users signed in through LINE. InstantiatePrefab checks and sets a
 * PlayerPrefs flag, then starts the Show coroutine on SRoot, which waits for the
 * PREPARE_TO_RANKING tutorial bit before building the popup.
 */
using UnityEngine;
using System.Collections;

public class PopupLineFirstLogin : T3Popup 
{
	public static void InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		bool bPrefebLoad = false;

		if(SharedData.stAuthLine.eAuthType == Defines.E_AUTH_TYPE.LINE)
		{
			// The flag is written as "1" before the popup appears, so quitting while Show is still
			// waiting means the popup never shows.
			string sIsFirst = PlayerPrefs.GetString("LINE_FIRST_LOGIN", "0");
			if(sIsFirst.CompareTo("0") == 0)
			{
				PlayerPrefs.SetString("LINE_FIRST_LOGIN", "1");
				bPrefebLoad = true;
			}
		}

		if(!bPrefebLoad)
			return;

		SRoot._this.StartCoroutine(Show(goParent, eType));
	}

	private static IEnumerator Show(GameObject goParent, E_TYPE eType)
	{
		// Polls every half second, with no time limit, until the tutorial bit array exists and
		// PREPARE_TO_RANKING is set.
		while(true)
		{
			if(null != SharedData.abitTutorial)
			{
				if(SharedData.abitTutorial[(int)Defines.Tutorial.PREPARE_TO_RANKING])
					break;
				else
					yield return new WaitForSeconds(0.5f);
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
			}
		}

		// The popup is skipped if either the popup text or the button label is missing.
		bool bShow = true;
		string strTitle = string.Empty;
		string strDesc = string.Empty;
		string strButton = string.Empty;

		int iKey = (int)Defines.MessengerKey.COMMENT501;
		if(StringData.dicPopupMsg.ContainsKey(iKey))
		{
			strTitle = StringData.dicPopupMsg[iKey].GetName();
			strDesc = StringData.dicPopupMsg[iKey].GetDesc();
		}
		else
		{
			bShow = false;
		}

		iKey = (int)Defines.MessengerKey.COMMENT47;
		if(StringData.dicNetworkMsg.ContainsKey(iKey))
		{
			strButton = StringData.dicNetworkMsg[iKey].GetDesc();
		}
		else
		{
			bShow = false;
		}

		if(bShow)
		{
			T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupLineFirstLogin", true, true);
			popup.name = "PopupLineFirstLogin";
			popup.SetText(strTitle, strDesc);
			popup.SetButtonText(strButton);
			popup.SetButtonTag((int)T3Button.E_TAG.LINE_FIRST_LOGIN);
		}

		yield return null;
	}

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		if (T3Loading.IsRun())
		{
			return;
		}
		
		switch (button.iTag)
		{
		case (int)T3Button.E_TAG.LINE_FIRST_LOGIN:
			Invisible();
			break;
		}
	}
}
