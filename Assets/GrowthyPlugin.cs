using UnityEngine;

/// <summary>
/// Starts the Growthy analytics client once, for the LINE game id, in the phase the LINE plugin
/// reports ("real" and "alpha"; anything else is the sandbox). SRoot stops and restarts it when
/// the app is paused and resumed.
/// </summary>
public class GrowthyPlugin : MonoBehaviour
{
	const string APP_ID = "LGFCMM";

	private static GrowthyPlugin _instance;
	public static GrowthyPlugin instance
	{
		get
		{
			// Unity null check; this also covers a destroyed instance.
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(GrowthyPlugin)) as GrowthyPlugin;
				if (!_instance)
					_instance = new GameObject("GrowthyPlugin").AddComponent<GrowthyPlugin>();
			}
			return _instance;
		}
	}

	public void InitGrowthy()
	{
		if (!Growthy.Growthy.isInitialized())
		{
			Growthy.Growthy.GrowthySDKPhase ePhase = Growthy.Growthy.GrowthySDKPhase.GrowthySDKPhaseSandbox;
			string strPhase = T3LinePlugin.GetPhase();
			if (null != strPhase)
			{
				switch (strPhase.ToLower())
				{
				case "real":	ePhase = Growthy.Growthy.GrowthySDKPhase.GrowthySDKPhaseReal;	break;
				case "alpha":	ePhase = Growthy.Growthy.GrowthySDKPhase.GrowthySDKPhaseAlpha;	break;
				}
			}
			Growthy.Growthy.initialize(APP_ID, ePhase);
		}

		if (!Growthy.Growthy.isStarted())
			Growthy.Growthy.start();
	}
}
