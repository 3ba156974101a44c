/*
 * A full-screen shop advertisement shown at most once per day during a configured window.
 * InstantiatePrefab checks the daily PlayerPrefs key EVENT_SHOP, then IsEventPeriod, stores the
 * server time and adds the EventShop prefab as a sub-scene under SRoot before tweening it in. The
 * background slides down from y 900 to 0 and later out to -900, after which the object is
 * destroyed.
 */
using System;
using System.Globalization;
using UnityEngine;

public class EventShop : PopupScene
{
	public exSprite _bg;

	private static bool _bPeriodOnce;

	private static DateTime _dateStart;

	private static DateTime _dateEnd;

	public T3DynamicFont _dfontOKFont;

	public EventShop() : base()
	{
	}

	public static void InstantiatePrefab()
	{
		int @int = PlayerPrefs.GetInt("EVENT_SHOP", 0);
		if (@int != 0)
		{
			T3Time t3Time = new T3Time(@int);
			T3Time t3Time2 = new T3Time(SharedData.iServerTimeSec);
			if (t3Time.Month == t3Time2.Month && t3Time.Day == t3Time2.Day)
			{
				return;
			}
		}
		if (!EventShop.IsEventPeriod())
		{
			return;
		}
		// Written as soon as the popup opens, so it stays suppressed for the rest of the day
		// whatever the player does.
		PlayerPrefs.SetInt("EVENT_SHOP", SharedData.iServerTimeSec);
		BaseScene baseScene = SMainMenu._this.AddSubScene(SRoot._this.gameObject, "Prefab/Event/EventShop", null);
		baseScene.TweenIn(SRoot._this.gameObject);
	}

	public static bool IsEventPeriod()
	{
		if (!EventShop._bPeriodOnce)
		{
			EventShop._bPeriodOnce = true;
			// The Lua values pass through the game text table before they are parsed.
			string stringFromGameText = StringData.GetStringFromGameText(T3Lua.GetString("EVENT_SHOP", 1));
			string stringFromGameText2 = StringData.GetStringFromGameText(T3Lua.GetString("EVENT_SHOP", 2));
			string format = "yyyy.MM.dd HH:mm:ss";
			// A failed parse leaves DateTime.MinValue, and the result is cached for the run.
			DateTime.TryParseExact(stringFromGameText, format, null, DateTimeStyles.None, out EventShop._dateStart);
			DateTime.TryParseExact(stringFromGameText2, format, null, DateTimeStyles.None, out EventShop._dateEnd);
		}
		DateTime dateTime = DateTime.Now.ToLocalTime();
		if (EventShop._dateStart.Ticks <= dateTime.Ticks && dateTime.Ticks <= EventShop._dateEnd.Ticks)
		{
			return true;
		}
		return false;
	}

	public override void Start()
	{
		base.Start();
		AMiscGame.SetGameText(this._dfontOKFont, 572);
	}

	public override void TweenIn(GameObject goParent)
	{
		this._bg.transform.localPosition = new Vector3(this._bg.transform.localPosition.x, 900f, this._bg.transform.localPosition.z);
		iTween.MoveTo(this._bg.gameObject, iTween.Hash(new object[]
		{
			"y",
			0,
			"islocal",
			true,
			"easeType",
			iTween.EaseType.easeOutQuart,
			"time",
			0.6f,
			"delay",
			0.2f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"OnTweenInComplete",
			"oncompleteparams",
			false
		}));
		// Touches are locked while the panel slides in.
		this._bLockTouch = true;
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		iTween.MoveTo(this._bg.gameObject, iTween.Hash(new object[]
		{
			"y",
			-900,
			"islocal",
			true,
			"easeType",
			iTween.EaseType.easeOutQuart,
			"time",
			0.6f,
			"delay",
			0.2f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"OnTweenOutComplete",
			"oncompleteparams",
			bDestroy
		}));
	}

	public override void OnTweenOutComplete(bool bDestroy)
	{
		// The object is destroyed whatever bDestroy holds.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		// The event asset bundle must already be loaded in SharedData.
		Texture2D texture2D = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("shop_ad");
		AMisc.SetImage(this._bg, texture2D, false);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int iTag = button.iTag;
		if (iTag == 9999)
		{
			this.TweenOut(null, true);
		}
	}
}
