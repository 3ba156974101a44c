/*
 * Bridges the static ad SDK calls to a Java SDK object through Unity's JNI helpers. Every public
 * member first checks for Android; on other platforms, getters and calls return false or do
 * nothing. On Android, each member calls Setup, which builds the Java objects once and caches them
 * in shared static fields, and then invokes the Java method of the matching name.
 */
using UnityEngine;
using System;

public class LineAdsSdkAndroid
{
    /* 
	 * Fields
	 */
    private static bool _setup = false;
    private static AndroidJavaObject _sdk = null;
    private static AndroidJavaClass _unityPlayerClass = null;
    private static AndroidJavaObject _unityCurrentActivity = null;
	
	
	
	 /* 
	 * Methods
	 */
    private static void Setup()
    {
        // The _setup flag means the Java objects are built only on the first call; later calls
        // reuse the cached references.
        if (!_setup)
        {
            _sdk = new AndroidJavaObject("com.linecorp.ads.sdk.android.LineAdsSdk");
            _unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // The activity is kept because requestConnect takes it as its first argument.
            _unityCurrentActivity = _unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
            _setup = true;

            Debug.Log("SDK..." + _sdk);
            Debug.Log("unityPlayerClass..." + _unityPlayerClass);
            Debug.Log("_unityCurrentActivity..." + _unityCurrentActivity);
        }
    }
    /* 
	 * Properties
	 */
    public static bool debug {
        get{
            if(Application.platform == RuntimePlatform.Android){
                Setup();        
                return _sdk.Get<bool>("debug");
            }else{
                return false; 
            }
        }
        set{
            if(Application.platform == RuntimePlatform.Android){
                Setup();        
                _sdk.Set<bool>("debug", value);
            }
        }
    }
	
	/* 
	 * Methods
	 */
    public static void RequestConnect(string securityKey, string appId, string userId, Action handler)
    {
        if(Application.platform == RuntimePlatform.Android){
            // Debug logging is switched on for every connect. That setter runs Setup itself, so
            // the next line finds setup already done.
            debug = true;
            Setup();
            // Wrapping handler in an AndroidJavaRunnable lets the Java side run the C# handler; on
            // other platforms the handler is never invoked.
            _sdk.Call("requestConnect", _unityCurrentActivity, securityKey, appId, userId, new AndroidJavaRunnable(handler.Invoke));
        }
    }
	
     public static bool ValidOfferwall(string publisherId){
        if(Application.platform == RuntimePlatform.Android){
            Setup();      
            return _sdk.Call<bool>("validOfferwall", publisherId);
        }else{
            return false; 
        }
    }
	
    public static bool OpenOfferwall(string publisherId, LineAdsSdk.OfferwallOrientation orientation = LineAdsSdk.OfferwallOrientation.Portrait){
        if(Application.platform == RuntimePlatform.Android){
            Setup();        
            // The orientation flags travel as a plain int, so Landscape arrives as 12.
            return _sdk.Call<bool>("openOfferwall", publisherId, (int)orientation);
        }else{
            return false; 
        }
    }
	
    public static bool RequestInstall()
    {
        if(Application.platform == RuntimePlatform.Android){
            Setup();        
            return _sdk.Call<bool>("requestInstall");
        }else{
            return false; 
        }
    }
	
    public static bool RequestAction(string action)
    {
        if(Application.platform == RuntimePlatform.Android){
            Setup();      
            return _sdk.Call<bool>("requestAction", action);
        }else{
            return false; 
        }
    }

    public static bool DeleteQueue()
    {
        if(Application.platform == RuntimePlatform.Android){
            Setup();        
            return _sdk.Call<bool>("deleteQueue");
        }else{
            return false; 
        }
    }
}
