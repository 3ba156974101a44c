// Stand-in for the LINE Ads SDK's Android object (Java class com.linecorp.ads.sdk.android.LineAdsSdk): no ad server here; the offerwall opens with no offers.
using UnityEngine;

namespace AndroidJava
{
	[AndroidJavaStandIn("com.linecorp.ads.sdk.android.LineAdsSdk")]
	public class LineAdsSdk
	{
		public bool debug;

		// Nothing to connect to: the connection is done at once and its handler runs.
		void requestConnect(object activity, string securityKey, string appId, string userId, AndroidJavaRunnable handler)
		{
			if (debug)
				Debug.Log("LineAdsSdk: connected locally for " + userId);
			handler();
		}

		bool validOfferwall(string publisherId)
		{
			return true;
		}

		bool openOfferwall(string publisherId, int orientation)
		{
			Debug.Log("LineAdsSdk: offerwall " + publisherId + " opened (orientation " + orientation + "), no offers");
			return true;
		}

		bool requestInstall()
		{
			return false;
		}

		bool requestAction(string action)
		{
			return false;
		}

		bool deleteQueue()
		{
			return false;
		}
	}
}
