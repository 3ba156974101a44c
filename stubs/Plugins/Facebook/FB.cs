// Stand-in for the Facebook SDK for Unity (FB.Init and the app events the game logs): no Facebook here, events are only logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public static class FB
	{
		public static readonly AppEventsApi AppEvents = new AppEventsApi();

		// Nothing to connect to: initialisation is done at once.
		public static void Init(Action onInitComplete)
		{
			if (onInitComplete != null)
				onInitComplete();
		}

		public class AppEventsApi
		{
			public void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
			{
				string strParams = string.Empty;
				if (parameters != null)
				{
					foreach (KeyValuePair<string, object> pair in parameters)
						strParams += " " + pair.Key + "=" + pair.Value;
				}
				Debug.Log("Facebook: event " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : string.Empty) + strParams);
			}

			public void LogPurchase(float logPurchase, string currency = null)
			{
				Debug.Log("Facebook: purchase " + logPurchase + " " + currency);
			}
		}
	}

	public static class AppEventName
	{
		public const string CompletedRegistration = "fb_mobile_complete_registration";
		public const string CompletedTutorial = "fb_mobile_tutorial_completion";
	}
}
