/*
 * Popups that ask the player for a review. EventReview1 appears outside the tutorial unless
 * PlayerPrefs EVENT_REVIEW is 1, with texts chosen by iState; its confirm button sends two server
 * requests, sets that key to 1 and opens the store, so it is not shown again. EventReview2 offers
 * the same confirm action but stays open. It tracks application pause and resume with _iLoseApp
 * and closes itself on an Update after the app returns, once a login connection is present.
 */
using System;
using System.Globalization;
using UnityEngine;

public class EventReview1 : T3Popup
{
	private GameObject _goBar;

	private T3DynamicFont _fontBar;

	private static DateTime _dateStart;

	private static DateTime _dateEnd;

	private static bool _bOnce = false;

	public EventReview1() : base()
	{
	}

	/// <summary>
	/// Reads the window for event index 1000011 once; a failed parse leaves DateTime.MinValue, and
	/// both bounds are inclusive.
	/// </summary>
	public static bool IsEventPeriod()
	{
		if (!EventReview1._bOnce)
		{
			EventReview1._bOnce = true;
			string @string = T3Lua.GetString("Event_idx", 1000011, 1);
			string string2 = T3Lua.GetString("Event_idx", 1000011, 2);
			string format = "yyyy.MM.dd HH:mm:ss";
			DateTime.TryParseExact(@string, format, null, DateTimeStyles.None, out EventReview1._dateStart);
			DateTime.TryParseExact(string2, format, null, DateTimeStyles.None, out EventReview1._dateEnd);
		}
		DateTime dateTime = DateTime.Now.ToLocalTime();
		if (EventReview1._dateStart.Ticks <= dateTime.Ticks && dateTime.Ticks <= EventReview1._dateEnd.Ticks)
		{
			return true;
		}
		return false;
	}

	public static T3Popup InstantiatePrefab(GameObject goParent, T3Popup.E_TYPE eType, int iState = 1)
	{
		if (STutorial.IsRun())
		{
			return null;
		}
		int @int = PlayerPrefs.GetInt("EVENT_REVIEW", 0);
		// 1 is written by either class's confirm button and suppresses the popup from then on.
		if (@int == 1)
		{
			return null;
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Event/EventNormal"));
		gameObject.name = "EventRewview1";
		T3BaseObject.SetParent(gameObject, goParent, gameObject.transform.localPosition, Vector3.one);
		EventReview1 eventReview = (EventReview1)gameObject.AddComponent("EventReview1");
		SMainMenu._this.AddPopup(eventReview);
		eventReview.InitFind();
		// The find path uses the name assigned above, so both must stay in step.
		eventReview._goBar = GameObject.Find(gameObject.name + "/bg/bar");
		eventReview._goBar.SetActive(false);
		eventReview.SetType(eType);
		eventReview.SetButtonTag(1123, 1124);
		string strHead = string.Empty;
		string strBody = string.Empty;
		// iState 1 uses message 300001 and 3 uses 300004; any other value leaves head and body
		// empty.
		switch (iState)
		{
		case 1:
			strHead = StringData.dicPopupMsg[300001].GetName();
			strBody = StringData.dicPopupMsg[300001].GetDesc();
			break;
		case 3:
			strHead = StringData.dicPopupMsg[300004].GetName();
			strBody = StringData.dicPopupMsg[300004].GetDesc();
			break;
		}
		eventReview.SetText(strHead, strBody);
		iTween.ScaleTo(eventReview._goBG, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"easeType",
			iTween.EaseType.easeInOutQuart,
			"time",
			0.3f
		}));
		return eventReview;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 1123:
			// The requests go out before the key is written and the store opens.
			BaseScene._loginNet._kProxyCache.RequestCheckScene(Defines.E_SERVICE.CACHE, 10060);
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
			PlayerPrefs.SetInt("EVENT_REVIEW", 1);
			AMiscGame.GotoStore();
			this.Invisible(null, string.Empty);
			break;
		case 1124:
			this.Invisible(null, string.Empty);
			AMisc.Progress(false, true, -1);
			break;
		}
	}

	private void OnTweenComplete()
	{
		// Opens EventReview2 under the same parent before this popup completes.
		EventReview2.InstantiatePrefab(base.transform.parent.gameObject, T3Popup.E_TYPE.OK_CLOSE);
		base.OnComplete();
	}
}
public class EventReview2 : T3Popup
{
	private GameObject _goBar;

	private T3DynamicFont _fontBar;

	/// <summary>
	/// 0 at start, 1 after a pause, 2 after the following resume, 3 once the close has started.
	/// </summary>
	private int _iLoseApp;

	public EventReview2() : base()
	{
	}

	public static T3Popup InstantiatePrefab(GameObject goParent, T3Popup.E_TYPE eType)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Event/EventNormal"));
		gameObject.name = "EventReview2";
		T3BaseObject.SetParent(gameObject, goParent, gameObject.transform.localPosition, Vector3.one);
		EventReview2 eventReview = (EventReview2)gameObject.AddComponent("EventReview2");
		SMainMenu._this.AddPopup(eventReview);
		eventReview.InitFind();
		eventReview._goBar = GameObject.Find(gameObject.name + "/bg/bar");
		eventReview._fontBar = eventReview._goBar.transform.GetChild(0).GetComponent<T3DynamicFont>();
		eventReview.SetType(eType);
		eventReview.SetButtonTag(1123, 1124);
		string name = StringData.dicPopupMsg[300002].GetName();
		string desc = StringData.dicPopupMsg[300002].GetDesc();
		string desc2 = StringData.dicPopupMsg[300003].GetDesc();
		eventReview.SetText(name, desc, desc2);
		iTween.ScaleTo(eventReview._goBG, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"easeType",
			iTween.EaseType.easeInOutQuart,
			"time",
			0.3f
		}));
		return eventReview;
	}

	public void SetText(string strHead, string strBody, string strBar)
	{
		base.SetText(strHead, strBody);
		AMisc.SetTextDynamic(this._fontBar, strBar);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		// The popup stays open here; it closes only after the app is paused and then resumed.
		case 1123:
			BaseScene._loginNet._kProxyCache.RequestCheckScene(Defines.E_SERVICE.CACHE, 10060);
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
			PlayerPrefs.SetInt("EVENT_REVIEW", 1);
			AMiscGame.GotoStore();
			break;
		case 1124:
			this.Invisible(null, string.Empty);
			break;
		}
	}

	public override void OnApplicationPause(bool bPause)
	{
		if (bPause)
		{
			this._iLoseApp = 1;
		}
		else if (this._iLoseApp == 1)
		{
			this._iLoseApp = 2;
		}
	}

	public override void Update()
	{
		if (this._iLoseApp == 2)
		{
			// Waits in state 2 until the login connection exists, then closes once with
			// OnTweenComplete as the callback.
			if (BaseScene._loginNet == null)
			{
				return;
			}
			this._iLoseApp = 3;
			base.Invisible(base.gameObject, "OnTweenComplete");
		}
	}

	private void OnTweenComplete()
	{
		base.OnComplete();
	}
}
