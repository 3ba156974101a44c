/*
 * Wraps the Facebook SDK behind a lazily created singleton. `init` starts the SDK and only logs
 * when it completes. The other methods send app events for registration, tutorial completion and
 * purchases, writing each to the log first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Facebook;

public class FBPlugin : MonoBehaviour
{
	private static FBPlugin _instance;
	public static FBPlugin instance {
		get {
			// Reuses an FBPlugin already in the scene; otherwise it creates a new GameObject that
			// carries one, so the getter never returns null.
			if (!_instance) {
				_instance = FindObjectOfType(typeof(FBPlugin)) as FBPlugin;
				if (!_instance) 
					_instance = new GameObject("FBPlugin").AddComponent<FBPlugin>();
			}
			return _instance;
		}
	}
	
	
	
	public void init() {
		Debug.Log("FB.Init");
		FB.Init(OnInitComplete);
	}
	
	private void OnInitComplete()
	{
		Debug.Log("FB.Init completed");
	}
	
	public void Activate() 
	{
		Debug.Log("FB.Activate");
	}
	
	// 가입한 직후
	public void Log_Registration()
	{
		Debug2.Log("FB_Registration");
		var parameters = new Dictionary<string, object>();
		parameters["fb_registration_method"] = "Registration";
		FB.AppEvents.LogEvent (AppEventName.CompletedRegistration, parameters:parameters);
	}
	
	// 튜토리얼 완료
	public void Log_Tutorial(string id)
	{		
	    Debug2.Log("FB_Tutorial : " + id );		
		var parameters = new Dictionary<string, object>();
		parameters["fb_content_id"] = id;
		parameters["fb_content_id"] = 1;		
		FB.AppEvents.LogEvent (AppEventName.CompletedTutorial, parameters:parameters);		
	}
	
	// 결제 기록
	public void Log_Purchased(string currencyValue, string currencyMark)
	{	
		Debug2.Log(string.Format("Log_Purchased : {0} | {1}", currencyValue, currencyMark ));
		// Int64.Parse throws on empty or non-integer text, so currencyValue must be a whole number
		// such as "1200". A value such as "12.99" fails before LogPurchase is called.
		long value = Int64.Parse(currencyValue);
		FB.AppEvents.LogPurchase(value, currencyMark);
	}
}
