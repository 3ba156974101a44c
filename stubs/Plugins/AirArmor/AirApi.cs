// Stand-in for the AIR Armor anti-tamper SDK (Java classes com.linecorp.air.sdk.Api and UnityApi): checks nothing and reports that the check is done with nothing found.
using UnityEngine;

namespace AndroidJava
{
	[AndroidJavaStandIn("com.linecorp.air.sdk.Api")]
	public class AirApi
	{
		// The name of the GameObject the SDK's Unity side hosts its callbacks on.
		const string CALLBACK_OBJECT = "ArmorApi";

		// The callback type for "check done" (AIR_CALLBACK_DONE).
		const int CALLBACK_DONE = -1;

		static string _strUserId;

		static int AirSetUserId(string id)
		{
			_strUserId = id;
			return 0;
		}

		static string AirSdkVersion()
		{
			return "0 (stand-in)";
		}

		static int AirCheck(int id, int reserved)
		{
			AndroidJavaStandIn.UnitySendMessage(CALLBACK_OBJECT, "CallbackProxy", CALLBACK_DONE + ":");
			return 0;
		}

		static int AirBackground()
		{
			return 0;
		}

		static int AirForeground()
		{
			return 0;
		}

		static int AirActive()
		{
			return 0;
		}

		static int AirInactive()
		{
			return 0;
		}
	}

	[AndroidJavaStandIn("com.linecorp.air.sdk.UnityApi")]
	public class AirUnityApi
	{
		static int _iPhase;

		static int InitializeFromUnity(int reserved)
		{
			return 0;
		}

		static int AirSetPhase(int phase)
		{
			_iPhase = phase;
			return 0;
		}
	}
}
