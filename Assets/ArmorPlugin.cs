using System;
using UnityEngine;
using ArmorSdk.Unity;

/// <summary>
/// Receives parsed anti-tamper events and shows a popup for the handled types; modified file,
/// modified variable, emulator and other types are only logged.
/// </summary>
public class AirCallbackListener : ArmorSdk.Unity.Api.IAirCallbackListener
{
    public void OnCallback(ArmorSdk.Unity.Api.EAirCallbackType type, string info)
    {
		UnityEngine.Debug.LogWarning("AirArmorCallback - "+type+" : "+info);
        switch (type)
        {
		// Failed calls, debuggers and suspicious tools get the OK-only cheating popup; rooting and
		// repackaging get the rooting popup with OK and close.
		case ArmorSdk.Unity.Api.EAirCallbackType.AIR_CALLBACK_FAILED_CALLING: {
			// Reading ArmorPlugin.instance here creates an ArmorPlugin object if none exists, so
			// the popup always has a parent.
			PopupCheating.InstantiatePrefab(ArmorPlugin.instance.gameObject, T3Popup.E_TYPE.OK);
		}
            break;

	   case ArmorSdk.Unity.Api.EAirCallbackType.AIR_CALLBACK_REPACKAGED_SUSPICIOUS_APP:
	   {
		   PopupRooting.InstantiatePrefab(ArmorPlugin.instance.gameObject ,T3Popup.E_TYPE.OK_CLOSE);
	   }
		   break;
	   case ArmorSdk.Unity.Api.EAirCallbackType.AIR_CALLBACK_DETECTED_DEBUGGER:
	   {

		   PopupCheating.InstantiatePrefab(ArmorPlugin.instance.gameObject ,T3Popup.E_TYPE.OK);
	   }
		   break;
	   case ArmorSdk.Unity.Api.EAirCallbackType.AIR_CALLBACK_DETECTED_ROOTING:
	   {
		   UnityEngine.Debug.LogWarning("Detected Rooting!");
		   PopupRooting.InstantiatePrefab(ArmorPlugin.instance.gameObject ,T3Popup.E_TYPE.OK_CLOSE);
	   }
		   break;
	   case ArmorSdk.Unity.Api.EAirCallbackType.AIR_CALLBACK_DETECTED_SUSPICIOUS_TOOL:
	   {
		  
		   PopupCheating.InstantiatePrefab(ArmorPlugin.instance.gameObject, T3Popup.E_TYPE.OK);
	   }
		   break;
        }
    }
}

public class ArmorPlugin : UnityEngine.MonoBehaviour
{

    static ArmorPlugin _instance;

    public static ArmorPlugin instance
    {

        get
        {
                
            // Looks for an existing component in the scene before creating one, so only one new
            // object is made per missing instance.
            if(_instance == null)
            {
                _instance = FindObjectOfType(typeof(ArmorPlugin)) as ArmorPlugin;
                if(_instance == null)
                {
                    _instance = new GameObject("ArmorPlugin").AddComponent<ArmorPlugin>();
                }
            
            }
            return _instance;
        }
    }

    public void InitGame()
    {
        // Must run before the other calls: it registers the listener, and a second call returns 0
        // without replacing it.
        ArmorSdk.Unity.Api.AirInitialize(new AirCallbackListener(), 1);
        ArmorSdk.Unity.Api.AirSetPhase(ArmorSdk.Unity.Api.EAirPhase.AIR_PHASE_RELEASE);
    
        ArmorSdk.Unity.Api.AirSetUserId(SharedData.stAuthLine.mid);

        String version = ArmorSdk.Unity.Api.AirSdkVersion();
        UnityEngine.Debug.LogWarning("AirArmor SDK Version : " + version);

        // Starts the check after the phase and user id are set, so reports are made in release
        // phase for this player.
        ArmorSdk.Unity.Api.AirCheck(1, 0);




    }
}
