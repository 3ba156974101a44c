/*
 * Shows a queue of promotion images, one popup at a time. Each InstantiatePrefab call removes the
 * first queued Defines.STLineEvent and, unless the daily PlayerPrefs key EVENT_LINE_IMAGE matches
 * today, builds the EventLineImage prefab with that event as its pre-start parameter. PreStart
 * fetches the image either from a file under persistentDataPath/png or through the shared
 * WebCacheManager, which Update pumps every frame. Confirm, reached from the close button or
 * TweenOut, records the daily choice once the queue is empty, calls InstantiatePrefab for the next
 * event and destroys the current popup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using WebCache;

public class EventLineImage : PopupScene
{
	/// <summary>
	/// Each entry is consumed by one InstantiatePrefab call.
	/// </summary>
	public static List<Defines.STLineEvent> _listLineEvent = new List<Defines.STLineEvent>();

	public GameObject _goFrame;

	public exSprite _sprAdv;

	private static bool _bPeriodOnce;

	private static DateTime _dateStart;

	private static DateTime _dateEnd;

	public T3DynamicFont _dfontOKFont;

	public T3DynamicFont _fontToday;

	public T3SpriteButton _btnToday;

	/// <summary>
	/// Static, so the choice carries across popups in the queue; Confirm writes the PlayerPrefs key
	/// from it.
	/// </summary>
	public static bool _bTodayShow;

	private Defines.STLineEvent _stEvent;

	/// <summary>
	/// Shared by all instances; InstantiatePrefab creates it before any early return, so Update on
	/// a popup made there finds it set.
	/// </summary>
	public static WebCacheManager _WebCacheManager;

	public EventLineImage() : base()
	{
	}

	public static void InstantiatePrefab(GameObject goParent)
	{
		if (EventLineImage._WebCacheManager == null)
		{
			EventLineImage._WebCacheManager = new WebCacheManager();
		}
		if (STutorial.IsRun())
		{
			return;
		}
		// Index 0 of the tutorial bits must be set when the array exists; a null array does not
		// block.
		if (SharedData.abitTutorial != null && !SharedData.abitTutorial[0])
		{
			return;
		}
		if (STutorial.IsRun())
		{
			return;
		}
		if (EventLineImage._listLineEvent.Count == 0)
		{
			return;
		}
		Defines.STLineEvent sTLineEvent = null;
		int count = EventLineImage._listLineEvent.Count;
		int num = 0;
		while (num < count)
		{
			// Only the first queued event is taken.
			sTLineEvent = EventLineImage._listLineEvent[0];
			num++;
			break;
		}
		// The event is removed before the daily check, so on a suppressed day it is dropped
		// without being shown.
		EventLineImage._listLineEvent.Remove(sTLineEvent);
		int @int = PlayerPrefs.GetInt("EVENT_LINE_IMAGE", 0);
		if (@int != 0)
		{
			T3Time t3Time = new T3Time(@int);
			T3Time t3Time2 = new T3Time(SharedData.iServerTimeSec);
			if (t3Time.Month == t3Time2.Month && t3Time.Day == t3Time2.Day)
			{
				return;
			}
			// A stored time from another day is cleared.
			PlayerPrefs.SetInt("EVENT_LINE_IMAGE", 0);
		}
		GameObject gameObject = (GameObject)Resources.Load("Prefab/Event/EventLineImage");
		BaseScene component = ((GameObject)UnityEngine.Object.Instantiate(gameObject)).GetComponent<BaseScene>();
		// The event reaches PreStart as aoParam[0].
		component.SetPreStartParams(new object[]
		{
			sTLineEvent
		});
		T3BaseObject.SetParent(component.gameObject, goParent);
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		this._stEvent = (Defines.STLineEvent)aoParam[0];
		AMiscGame.SetGameText(this._dfontOKFont, 572);
		// The ad sprite only takes touches when there is a URL for tag 9996 to open.
		if (this._stEvent.strPromotionUrl.Length == 0)
		{
			this._sprAdv.GetComponent<T3Button>().SetCollide(false);
		}
		else
		{
			this._sprAdv.GetComponent<T3Button>().SetCollide(true);
		}
		// The progress indicator with id 1001 stays on until the image load or the download
		// callback turns it off.
		AMisc.Progress(true, true, 1001);
		if (StringData.dicGameText.ContainsKey(2000))
		{
			AMisc.SetTextDynamic(this._fontToday, StringData.dicGameText[2000].GetDesc());
		}
		this.SetImageByWeb(this._stEvent);
		if (EventLineImage._bTodayShow)
		{
			// The _n image marks _bTodayShow true and the _p image false; tag 10050 keeps the same
			// pairing.
			this._btnToday.SetImage("Images/Squad/squad_bt_sub_use_n", "Images/Squad/squad_bt_sub_use_n", string.Empty, string.Empty);
		}
		else
		{
			this._btnToday.SetImage("Images/Squad/squad_bt_sub_use_p", "Images/Squad/squad_bt_sub_use_p", string.Empty, string.Empty);
		}
	}

	public override void TweenIn(GameObject goParent)
	{
		base.TweenIn(goParent);
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		// Closing always goes through Confirm, which destroys the object immediately.
		this.Confirm();
	}

	public override void Update()
	{
		base.Update();
		EventLineImage._WebCacheManager.Update(this);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 9996:
			if (this._stEvent != null && this._stEvent.strPromotionUrl.Length != 0)
			{
				T3Tools.goToURL(this._stEvent.strPromotionUrl);
			}
			break;
		case 9999:
			this.Confirm();
			break;
		case 10050:
			EventLineImage._bTodayShow = !EventLineImage._bTodayShow;
			exSprite component = this._btnToday.GetComponent<exSprite>();
			if (!component.useAtlas)
			{
				if (EventLineImage._bTodayShow)
				{
					this._btnToday.SetImage("Images/Squad/squad_bt_sub_use_n", "Images/Squad/squad_bt_sub_use_n", string.Empty, string.Empty);
				}
				else
				{
					this._btnToday.SetImage("Images/Squad/squad_bt_sub_use_p", "Images/Squad/squad_bt_sub_use_p", string.Empty, string.Empty);
				}
			}
			else if (EventLineImage._bTodayShow)
			{
				this._btnToday.SetImage_ForAtlas("squad_bt_sub_use_n", "squad_bt_sub_use_n", string.Empty, string.Empty);
			}
			else
			{
				this._btnToday.SetImage_ForAtlas("squad_bt_sub_use_p", "squad_bt_sub_use_p", string.Empty, string.Empty);
			}
			break;
		}
	}

	private void Confirm()
	{
		// Only the last popup of the queue writes the key: _bTodayShow true clears it, false
		// stores the server time so later calls skip the same day.
		if (EventLineImage._listLineEvent.Count == 0)
		{
			if (EventLineImage._bTodayShow)
			{
				PlayerPrefs.SetInt("EVENT_LINE_IMAGE", 0);
			}
			else
			{
				PlayerPrefs.SetInt("EVENT_LINE_IMAGE", SharedData.iServerTimeSec);
			}
		}
		// Shows the next queued event, if any, before this one is destroyed.
		EventLineImage.InstantiatePrefab(SRoot._this.gameObject);
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}

	public void SetImageByWeb(Defines.STLineEvent stData)
	{
		// The image path is appended to a CDN base: the one from the auth data, or the Lua URL_CDN
		// value when iUseLineCDN is 0.
		string strUrlPath = SharedData.stAuthLine.CDNSERVER_HTTP + "/" + this._stEvent.strPromotionImgUrl;
		if (SharedData.stAuthLine.iUseLineCDN == 0)
		{
			strUrlPath = T3Lua.GetString("URL_CDN") + "/" + this._stEvent.strPromotionImgUrl;
		}
		// Example: "promo/ev/a.png" has its last slash at 8, giving "a.png"; with no slash, -1 + 1
		// keeps the whole string.
		int iSlash = this._stEvent.strPromotionImgUrl.LastIndexOf("/");
		string filename = this._stEvent.strPromotionImgUrl.Substring(iSlash + 1);
		string strDir = Application.persistentDataPath + "/png";
		UnityEngine.Debug.Log("strUrlPath  " + strUrlPath);
		string strPath = strDir + "/" + filename;
		// A file already written by an earlier download is loaded from disk without a request.
		if (File.Exists(strPath))
		{
			new ObjectManager.ObjectBase(null).AsyncLoadTexture(this._sprAdv.gameObject, strPath, TextureFormat.ARGB4444, new ObjectManager.AsyncObjectCall(this.AsyncImageLoaded));
		}
		else
		{
			EventLineImage._WebCacheManager.AddWebCache(strDir, strUrlPath, filename, new WebCache._delegateProcess(this.delegateProcess), this._sprAdv.gameObject);
		}
	}

	public bool delegateProcess(WebCacheBase cacheBase)
	{
		AMisc.Progress(false, true, 1001);
		// Returns false while the download or the file write is unfinished; no image is applied
		// then.
		if (!cacheBase.isDone || !cacheBase.IsbWriteComplete)
		{
			return false;
		}
		string error = cacheBase.error;
		if (error != null)
		{
			AMisc.Progress(false, true, -1);
			Resources.UnloadUnusedAssets();
			return false;
		}
		GameObject gameObject = null;
		// The user objects are the sprite GameObjects given to AddWebCache; each gets the written
		// file loaded into it.
		for (int i = 0; i < cacheBase.GetUserObjects().Length; i++)
		{
			gameObject = (GameObject)cacheBase.GetUserObjects()[i];
			if (null != gameObject)
			{
				string filename = Application.persistentDataPath + "/png/" + cacheBase.filename;
				if (File.Exists(filename))
				{
					new ObjectManager.ObjectBase(null).AsyncLoadTexture(gameObject, filename, TextureFormat.ARGB4444, new ObjectManager.AsyncObjectCall(this.AsyncImageLoaded));
				}
			}
		}
		Resources.UnloadUnusedAssets();
		return true;
	}

	public void AsyncImageLoaded(GameObject go, object resourceObject)
	{
		AMisc.Progress(false, true, 1001);
		AMisc.SetImage(go, (Texture2D)resourceObject, true, default(Vector3));
	}
}
