/*
 * Fallback version of the SDK calls for other platforms. Every member logs the same warning
 * through LogWarning and reports false. Its RequestConnect takes no handler, so there is no
 * callback to run.
 */
using UnityEngine;

public class LineAdsSdkUnknow
{
    public static bool debug {
        get{
            LogWarning();
            return false;
        }
        // Setting debug is ignored and logs nothing, unlike reading it.
        set{
            
        }
    }
    public static void RequestConnect(string securityKey, string appId, string userId)
    {
		
        LogWarning();
    }
    
	public static bool ValidOfferwall(string publisherId){
		LogWarning();
        return false;
    }
	
    public static bool OpenOfferwall(string publisherId, LineAdsSdk.OfferwallOrientation orientation = LineAdsSdk.OfferwallOrientation.Portrait)
    {
        LogWarning();
        return false;
    }

    public static bool RequestInstall()
    {
        LogWarning();
        return false;
    }

    public static bool RequestAction(string action)
    {
        LogWarning();
        return false;
    }

    public static bool DeleteQueue()
    {
        LogWarning();
        return false;
    }

    private static void LogWarning()
    {
        Debug.LogWarning("Line Ads Sdk is not implemtented for this platform. You may want to change target platform in build setting.");
    }
}
