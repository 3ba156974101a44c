/*
 * Runs a timed event shop screen for a single item. InstantiatePrefab opens it only outside the
 * tutorial, at least three hours after the last opening of the same type, and only if no purchase
 * has been recorded. PreStart then loads the background, finds the item and tweens in. The buy
 * button routes a billing request to whichever of the shop, home or card scenes exists. The close
 * button asks for confirmation through a popup whose buttons either destroy this screen or tween
 * it back in.
 */
using System.Linq;
using System.Text;
using UnityEngine;

public class EventShop2 : EventShop
{
	const int _iItemID = 91046;
	const int _DelayHour = 3;
	/// <summary>
	/// Stays null when the item list has no entry for the item ID; buying then shows a generic
	/// message instead.
	/// </summary>
	private Defines.STItems _stItem = null;

	private T3Popup _popup = null;

	public T3DynamicFont _dfontBuyFont;

	public EventShop2() { }

	static public void InstantiatePrefab(int iType)
	{
		if(STutorial.IsRun())
			return;

		string key = string.Empty;
		switch(iType)
		{
		case 1: key = "EVENT_SHOP2"; break;
		case 2: key = "EVENT_SHOP2_FAIL"; break;
		}
		
		// 몇 시간 간격
		int iOpen = PlayerPrefs.GetInt(key, 0);
		if(0 != iOpen)
		{
			T3Time tOpen = new T3Time(iOpen);
			T3Time tNow = new T3Time(SharedData.iServerTimeSec);
			// Whole hours are truncated: a screen opened 2 h 59 min ago gives 2, which is under 3,
			// so it stays closed.
			int iDifHour = (int)(tNow.GetDate(true) - tOpen.GetDate(true)).TotalHours;
			if(iDifHour < _DelayHour)
				return;
		}

		int iBought = PlayerPrefs.GetInt("BOUGHT_EVENT_SHOP2", 0);
		if(0 != iBought)
			return;

		// The opening time is stored before the screen is added, which starts the next three-hour
		// interval.
		PlayerPrefs.SetInt(key, SharedData.iServerTimeSec);
		SMainMenu._this.AddSubScene(SRoot._this.gameObject, "Prefab/Event/EventShop2", null);
	}

	public override void Awake() 
	{
		base.Awake();

		AMiscGame.SetGameText(_dfontBuyFont, 54);
		AMiscGame.SetGameText(_dfontOKFont, 572);
	}
	
	protected override void PreStart(System.Object[] aoParam)
	{
		base.PreStart(aoParam);

		Texture2D texBG	= SharedData.wwwAssetEvent.assetBundle.Load("event_perfect") as Texture2D;
		AMisc.SetImage(_bg, texBG, false);
		
		var _toggleArray = from row in SharedData.listItems
							where (row._iItemID == _iItemID)
							select row;

		var	list = _toggleArray.ToList();
		// Only the first matching row is used.
		if(list.Count > 0)
			_stItem	= list[0];

		TweenIn(gameObject.transform.parent.gameObject);
	}
	
	public override void OnTweenOutComplete(bool bDestroy)
	{
		if(bDestroy)
			Destroy(gameObject);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
		case 7801: 
			Destroy(_popup.gameObject); 
			SMainMenu._this.ClearPopup();
			TweenIn(null);
			break;

		case 7802: 
			Destroy(_popup.gameObject); 
			SMainMenu._this.ClearPopup();
			OnTweenOutComplete(true);
			break;

		case 7803: 
			Destroy(_popup.gameObject); 
			SMainMenu._this.ClearPopup();
			break;
			
		case 9999: // ! : popup confirm
			// Tweens out without destroying, so 7801 can bring the screen back with TweenIn.
			TweenOut(null, false);
			_popup = T3Popup.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true, true);
			_popup.transform.localPosition = new Vector3(_popup.transform.localPosition.x, _popup.transform.localPosition.y, -100);
			_popup.SetText(string.Empty, StringData.dicPopupMsg[400001].GetDesc());
			_popup.SetButtonTag(7802, 7801);
			break;
			
		case 9998: // ! : buy
			if(_stItem == null)
			{
				ShowPopupMessage(string.Empty, string.Empty);
				return;
			}

			// Only the first non-null scene is used, in the order shop, home, card. The shop
			// request also passes the item's currency value.
			if(null != SShop._this)
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					// On Android the code depends on the market: 29 for ANDROID, 31 for the other
					// listed value, and no request for any other market. Other platforms send 30.
					LoginNet.E_OS eMarket =	(LoginNet.E_OS)LoginNet.GetMarket();

					switch(eMarket) { 
					case LoginNet.E_OS.ANDROID:	
						SShop._this.RequestBillingCheck(_stItem._iItemID, 29, _stItem._strCurrencyValue);
						break;

					case LoginNet.E_OS.NAVER:
						SShop._this.RequestBillingCheck(_stItem._iItemID, 31, _stItem._strCurrencyValue);
						break;
					}	
				}
				else 
				{
					SShop._this.RequestBillingCheck(_stItem._iItemID, 30, _stItem._strCurrencyValue);
					return;
				}
			}
			else if(null != SHome._this)
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					LoginNet.E_OS eMarket =	(LoginNet.E_OS)LoginNet.GetMarket();
					
					switch(eMarket) { 
					case LoginNet.E_OS.ANDROID:	
						SHome._this.RequestBillingCheck(_stItem._iItemID, 29);
						break;

					case LoginNet.E_OS.NAVER:
						SHome._this.RequestBillingCheck(_stItem._iItemID, 31);
						break;
					}	
				}
				else 
				{
					SHome._this.RequestBillingCheck(_stItem._iItemID, 30);
				}
			}
			else if(null != SCard._this)
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					LoginNet.E_OS eMarket =	(LoginNet.E_OS)LoginNet.GetMarket();
					
					switch(eMarket) { 
					case LoginNet.E_OS.ANDROID:	
						SCard._this.RequestBillingCheck(_stItem._iItemID, 29);
						break;

					case LoginNet.E_OS.NAVER:
						SCard._this.RequestBillingCheck(_stItem._iItemID, 31);
						break;
					}	
				}
				else 
				{
					SCard._this.RequestBillingCheck(_stItem._iItemID, 30);
				}
			}
			break;
		}
	}
	
	public void ShowPopupMessage(string strTitle, string strMessage)
	{
		_popup = T3Popup.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK, "T3Popup", true, true);
		_popup.transform.localPosition = new Vector3(_popup.transform.localPosition.x, _popup.transform.localPosition.y, -100);

		if(_stItem != null)
		{
			// Title and message act as format strings, with the item name and description filling
			// {0}.
			_popup.SetText(string.Format(strTitle, _stItem._strItemName), string.Format(strMessage, _stItem._strItemDescription));
		}
		else
		{
			_popup.SetText(T3Lua.GetString("SSHOP_POPUP", 3), StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 4)));
		}
		
		_popup.SetButtonTag(7803, 7803);
	}
	
}
