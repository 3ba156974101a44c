/*
 * EventRank1 shows a ranking pop-up during its configured period, unless the player hid it earlier
 * on the same month and day. Its InstantiatePrefab checks the tutorial, then IsEventPeriod, then
 * the EVENT_RANK stamp, and only then builds the pop-up. OnTouchUp writes or clears that stamp,
 * and the next InstantiatePrefab call reads it. EventRank2 is a follow-up notice whose text is
 * picked by iState, and its confirm button asks for the mailbox count.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Ranking announcement, built the same way as EventFriend1, with its own prefs key and event
/// index.
/// </summary>
public class EventRank1 : T3Popup
{
	private T3BaseButton _btnToday;

	private static DateTime _dateStart;

	private static DateTime _dateEnd;

	private static bool _bOnce = false;

	public EventRank1() : base()
	{
	}

	public static bool IsEventPeriod()
	{
		// _bOnce is set before parsing, so a failed parse is never retried and the cached bounds
		// last for the whole process.
		if (!EventRank1._bOnce)
		{
			EventRank1._bOnce = true;
			string @string = T3Lua.GetString("Event_idx", 1000006, 1);
			string string2 = T3Lua.GetString("Event_idx", 1000006, 2);
			string format = "yyyy.MM.dd HH:mm:ss";
			// If parsing fails, the value is DateTime.MinValue. A failed end date makes the period
			// check always false.
			DateTime.TryParseExact(@string, format, null, DateTimeStyles.None, out EventRank1._dateStart);
			DateTime.TryParseExact(string2, format, null, DateTimeStyles.None, out EventRank1._dateEnd);
		}
		DateTime dateTime = DateTime.Now.ToLocalTime();
		// Both bounds are inclusive and are checked against the device's local clock, while the
		// hide stamp uses server time.
		if (EventRank1._dateStart.Ticks <= dateTime.Ticks && dateTime.Ticks <= EventRank1._dateEnd.Ticks)
		{
			return true;
		}
		return false;
	}

	public static T3Popup InstantiatePrefab(GameObject goParent, T3Popup.E_TYPE eType, int iState = 1)
	{
		// Every early exit returns null, so callers must handle a missing pop-up.
		if (STutorial.IsRun())
		{
			return null;
		}
		if (!EventRank1.IsEventPeriod())
		{
			return null;
		}
		// This holds the server time of the "hide today" choice. Only month and day are compared
		// with the current server time.
		int @int = PlayerPrefs.GetInt("EVENT_RANK", 0);
		if (@int != 0)
		{
			T3Time t3Time = new T3Time(@int);
			T3Time t3Time2 = new T3Time(SharedData.iServerTimeSec);
			if (t3Time.Month == t3Time2.Month && t3Time.Day == t3Time2.Day)
			{
				return null;
			}
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Event/EventRank"));
		// The name must be set here because the Find path for the checkbox below is built from
		// this name.
		gameObject.name = "EventRank1";
		T3BaseObject.SetParent(gameObject, goParent, gameObject.transform.localPosition, Vector3.one);
		EventRank1 eventRank = (EventRank1)gameObject.AddComponent("EventRank1");
		SMainMenu._this.AddPopup(eventRank);
		eventRank.InitFind();
		Texture2D texture2D = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("event_ranking");
		AMisc.SetImage(eventRank._icon, texture2D, false);
		eventRank._btnToday = GameObject.Find(eventRank.name + "/bg/btnToday").GetComponent<T3BaseButton>();
		// Checked by default, so confirming hides the pop-up until the next calendar day.
		eventRank._btnToday.SetChecked(true);
		eventRank.SetType(eType);
		eventRank.SetButtonTag(1123, 1124);
		// Giving the checkbox tag 1125 sends its touches to the toggle case in OnTouchUp.
		eventRank._btnToday.iTag = 1125;
		string name = StringData.dicPopupMsg[300010].GetName();
		string desc = StringData.dicPopupMsg[300010].GetDesc();
		eventRank.SetText(name, desc);
		// This grows _goBG to unit scale over 0.3 s.
		iTween.ScaleTo(eventRank._goBG, iTween.Hash(new object[]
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
		return eventRank;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 1123:
			if (this._btnToday.IsChecked)
			{
				PlayerPrefs.SetInt("EVENT_RANK", SharedData.iServerTimeSec);
			}
			else
			{
				// An unchecked confirm clears the stamp, so the pop-up shows again on the next
				// call.
				PlayerPrefs.SetInt("EVENT_RANK", 0);
			}
			this.Invisible(null, string.Empty);
			break;
		// Close writes nothing, so any earlier stamp stays as it was.
		case 1124:
			this.Invisible(null, string.Empty);
			break;
		case 1125:
			// The toggle only flips the checkbox. Nothing is saved until confirm.
			this._btnToday.SetChecked(!this._btnToday.IsChecked);
			break;
		}
	}
}
/// <summary>
/// Follow-up ranking notice. The message key is 300011 + iState, e.g. the default 0 gives 300011.
/// </summary>
public class EventRank2 : T3Popup
{
	private GameObject _goBar;

	private T3DynamicFont _fontBar;

	public EventRank2() : base()
	{
	}

	public static T3Popup InstantiatePrefab(GameObject goParent, T3Popup.E_TYPE eType = T3Popup.E_TYPE.OK, int iState = 0)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Event/EventNormal"));
		gameObject.name = "EventRank2";
		T3BaseObject.SetParent(gameObject, goParent, gameObject.transform.localPosition, Vector3.one);
		EventRank2 eventRank = (EventRank2)gameObject.AddComponent(gameObject.name);
		SMainMenu._this.AddPopup(eventRank);
		eventRank.InitFind();
		eventRank._goBar = GameObject.Find(gameObject.name + "/bg/bar");
		// The bar is hidden, but SetText still fills its font.
		eventRank._goBar.SetActive(false);
		eventRank._fontBar = eventRank._goBar.transform.GetChild(0).GetComponent<T3DynamicFont>();
		Texture2D texture2D = (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("girl_give");
		AMisc.SetImage(eventRank._icon, texture2D, false);
		eventRank.SetType(eType);
		eventRank.SetButtonTag(1123, 1124);
		// For example, iState 2 gives key 300013.
		int iMsgKey = 300011 + iState;
		string name = StringData.dicPopupMsg[iMsgKey].GetName();
		string desc = StringData.dicPopupMsg[iMsgKey].GetDesc();
		// The bar text uses the same key 300009 as EventFriend2.
		string desc2 = StringData.dicPopupMsg[300009].GetDesc();
		eventRank.SetText(name, desc, desc2);
		iTween.ScaleTo(eventRank._goBG, iTween.Hash(new object[]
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
		return eventRank;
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
		// Confirm asks for the mailbox count before closing.
		case 1123:
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
			base.Invisible(null, string.Empty);
			break;
		// Unlike EventFriend2, close does not clear the progress indicator.
		case 1124:
			base.Invisible(null, string.Empty);
			break;
		}
	}
}
