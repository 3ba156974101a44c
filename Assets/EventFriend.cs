/*
 * Two popups for a friend event. EventFriend1.InstantiatePrefab shows its popup only outside the
 * tutorial, inside a date window read once from Lua config, and when the PlayerPrefs key
 * EVENT_FRIEND does not hold a time on today's month and day. Its OnTouchUp then writes that key
 * from a today checkbox. EventFriend2 is built unconditionally from the EventNormal prefab with a
 * message chosen by iState, and its confirm button requests the letter box count before hiding.
 * Both register with SMainMenu._this and scale their background in with iTween.
 */
using System;
using System.Globalization;
using UnityEngine;

public class EventFriend1 : T3Popup
{
	private T3BaseButton _btnToday;

	private static DateTime _dateStart;

	private static DateTime _dateEnd;

	/// <summary>
	/// Set before parsing, so the window is read from config at most once per run and a failed
	/// parse is not retried.
	/// </summary>
	private static bool _bOnce = false;

	public EventFriend1() : base()
	{
	}

	public static bool IsEventPeriod()
	{
		if (!EventFriend1._bOnce)
		{
			EventFriend1._bOnce = true;
			string @string = T3Lua.GetString("Event_idx", 1000002, 1);
			string string2 = T3Lua.GetString("Event_idx", 1000002, 2);
			string format = "yyyy.MM.dd HH:mm:ss";
			// On a failed parse TryParseExact leaves DateTime.MinValue; an unparsable end date
			// therefore makes every later call return false.
			DateTime.TryParseExact(@string, format, null, DateTimeStyles.None, out EventFriend1._dateStart);
			DateTime.TryParseExact(string2, format, null, DateTimeStyles.None, out EventFriend1._dateEnd);
		}
		DateTime dateTime = DateTime.Now.ToLocalTime();
		// Both bounds are inclusive and are compared in ticks against local time.
		if (EventFriend1._dateStart.Ticks <= dateTime.Ticks && dateTime.Ticks <= EventFriend1._dateEnd.Ticks)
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
		if (!EventFriend1.IsEventPeriod())
		{
			return null;
		}
		// Zero means no suppression; any other value is a server time in seconds saved by
		// OnTouchUp.
		int @int = PlayerPrefs.GetInt("EVENT_FRIEND", 0);
		if (@int != 0)
		{
			T3Time t3Time = new T3Time(@int);
			T3Time t3Time2 = new T3Time(SharedData.iServerTimeSec);
			// A saved time on the same month and day as the current server time hides the popup.
			if (t3Time.Month == t3Time2.Month && t3Time.Day == t3Time2.Day)
			{
				return null;
			}
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Event/EventRank"));
		gameObject.name = "EventFriend1";
		T3BaseObject.SetParent(gameObject, goParent, gameObject.transform.localPosition, Vector3.one);
		EventFriend1 eventFriend = (EventFriend1)gameObject.AddComponent("EventFriend1");
		SMainMenu._this.AddPopup(eventFriend);
		eventFriend.InitFind();
		Texture2D texture2D = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("event_friend");
		AMisc.SetImage(eventFriend._icon, texture2D, false);
		// The path relies on the object name set above, since a component's name is its
		// GameObject's name.
		eventFriend._btnToday = GameObject.Find(eventFriend.name + "/bg/btnToday").GetComponent<T3BaseButton>();
		// The today box starts checked, so confirming without touching it suppresses the popup for
		// the rest of the day.
		eventFriend._btnToday.SetChecked(true);
		eventFriend.SetType(eType);
		eventFriend.SetButtonTag(1123, 1124);
		eventFriend._btnToday.iTag = 1125;
		string name = StringData.dicPopupMsg[300005].GetName();
		string desc = StringData.dicPopupMsg[300005].GetDesc();
		eventFriend.SetText(name, desc);
		iTween.ScaleTo(eventFriend._goBG, iTween.Hash(new object[]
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
		return eventFriend;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 1123:
			// Checked stores the current server time, which InstantiatePrefab reads back as today;
			// unchecked clears the key. Tag 1124 closes without changing it.
			if (this._btnToday.IsChecked)
			{
				PlayerPrefs.SetInt("EVENT_FRIEND", SharedData.iServerTimeSec);
			}
			else
			{
				PlayerPrefs.SetInt("EVENT_FRIEND", 0);
			}
			this.Invisible(null, string.Empty);
			break;
		case 1124:
			this.Invisible(null, string.Empty);
			break;
		case 1125:
			// Only flips the box; nothing is saved until the confirm tag 1123 is pressed.
			this._btnToday.SetChecked(!this._btnToday.IsChecked);
			break;
		}
	}
}
public class EventFriend2 : T3Popup
{
	private GameObject _goBar;

	private T3DynamicFont _fontBar;

	public EventFriend2() : base()
	{
	}

	public static T3Popup InstantiatePrefab(GameObject goParent, T3Popup.E_TYPE eType = T3Popup.E_TYPE.OK, int iState = 0)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Event/EventNormal"));
		gameObject.name = "EventFriend2";
		T3BaseObject.SetParent(gameObject, goParent, gameObject.transform.localPosition, Vector3.one);
		EventFriend2 eventFriend = (EventFriend2)gameObject.AddComponent(gameObject.name);
		SMainMenu._this.AddPopup(eventFriend);
		eventFriend.InitFind();
		eventFriend._goBar = GameObject.Find(gameObject.name + "/bg/bar");
		eventFriend._goBar.SetActive(false);
		eventFriend._fontBar = eventFriend._goBar.transform.GetChild(0).GetComponent<T3DynamicFont>();
		Texture2D texture2D = (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("girl_give");
		AMisc.SetImage(eventFriend._icon, texture2D, false);
		eventFriend.SetType(eType);
		eventFriend.SetButtonTag(1123, 1124);
		// The message key is offset by iState: the default 0 gives 300006, and 2 gives 300008.
		int iMsgKey = 300006 + iState;
		string name = StringData.dicPopupMsg[iMsgKey].GetName();
		string desc = StringData.dicPopupMsg[iMsgKey].GetDesc();
		string desc2 = StringData.dicPopupMsg[300009].GetDesc();
		eventFriend.SetText(name, desc, desc2);
		iTween.ScaleTo(eventFriend._goBG, iTween.Hash(new object[]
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
		return eventFriend;
	}

	/// <summary>
	/// Adds a third text for the bar label; _fontBar must already be found, which InstantiatePrefab
	/// does before calling this.
	/// </summary>
	public void SetText(string strHead, string strBody, string strBar)
	{
		base.SetText(strHead, strBody);
		AMisc.SetTextDynamic(this._fontBar, strBar);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 1123:
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
			base.Invisible(null, string.Empty);
			break;
		case 1124:
			base.Invisible(null, string.Empty);
			AMisc.Progress(false, true, -1);
			break;
		}
	}

	protected override void OnComplete()
	{
		base.OnComplete();
	}
}
