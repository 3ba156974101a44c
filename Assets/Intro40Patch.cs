/*
 * Adds a Patchs component to the intro object and waits for its completion delegate. On completion
 * it flags string loading, initialises in-app billing for the market and removes the delegate. It
 * then picks Google login or normal login from the saved USERTYPE.
 */
using UnityEngine;

public class Intro40Patch 
{
	public Intro40Patch()
	{
		
	}

	public static void Visible()
	{
		Debug2.Log("Intro40Patch");
		Patchs kPatch = SIntro._this.gameObject.AddComponent<Patchs>();
		kPatch.SetDelegate(PatchComplete);
	}

	static void PatchComplete()
	{
		StringData._bProcessLoading = true;
		StringData._bStartLoading = true;
		InappBilling.Instance.Init((LoginNet.E_OS)LoginNet.GetMarket());

		Patchs._this.RemoveDelegate();

		// GetInt returns 0 when USERTYPE has never been saved.
		LoginNet.E_USERTYPE userType = (LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE");
		
		if( userType == LoginNet.E_USERTYPE.GOOGLE )
		{
			SIntro._this.SetState( SIntro.E_STATE.S49_LOGIN_GOOGLE );
		}
		else 
		{
			SIntro._this.SetState(SIntro.E_STATE.S50_LOGIN);
		}
	}
}
