/*
 * Public static entry point for the ad SDK: an orientation enum, a debug switch, and the connect,
 * offerwall, install, action and queue calls. Each one forwards straight to LineAdsSdkAndroid,
 * which checks the platform and returns false on platforms other than Android.
 */
using UnityEngine;
using System;

public class LineAdsSdk
{

	/* 
	 * Enum
	 */
	public enum OfferwallOrientation
	{
		/// <summary>
		/// The values are single bits so they can be combined: Landscape is LandscapeLeft |
		/// LandscapeRight, 4 | 8 = 12.
		/// </summary>
		Portrait                = 1 << 0,
		PortraitUpsideDown      = 1 << 1,
		LandscapeLeft           = 1 << 2,
		LandscapeRight          = 1 << 3,
		Landscape               = LandscapeLeft | LandscapeRight,
	}
	
	
	/* 
	 * Properties
	 */
	public static bool debug {
        get{return LineAdsSdkAndroid.debug;}
        set{ LineAdsSdkAndroid.debug = value;}
    }
	
    /* 
	 * Methods
	 */
    public static void RequestConnect(string securityKey, string appId, string userId, Action handler)
    {
        LineAdsSdkAndroid.RequestConnect(securityKey, appId, userId, handler);
    }
	
    public static bool ValidOfferwall(string publisherId){
        return LineAdsSdkAndroid.ValidOfferwall(publisherId);
    }
	
    public static bool OpenOfferwall(string publisherId, OfferwallOrientation orientation = OfferwallOrientation.Portrait)
    {
        return LineAdsSdkAndroid.OpenOfferwall(publisherId, orientation);
    }
	
    public static bool RequestInstall()
    {
        return LineAdsSdkAndroid.RequestInstall();
    }
	
    public static bool RequestAction(string action)
    {
        return LineAdsSdkAndroid.RequestAction(action);
    }

    public static bool DeleteQueue()
    {
        return LineAdsSdkAndroid.DeleteQueue();
    }
}
