/*
 * Opens a notice web view unless one was already shown on the same month and day, then removes
 * this component when it closes or fails.
 */
using System.Text;
using UnityEngine;

public class WebNotice : PopupScene
{
	private T3Webview _web;

	public WebNotice() : base()
	{
	}

	public override void Start()
	{
		// ! : 하루 한번...
		int	iWebEvent =		PlayerPrefs.GetInt("WEB_NOTICE", 0);
		if(0 != iWebEvent)
		{
			T3Time	iOld = new T3Time(iWebEvent);
			T3Time	iNew = new T3Time(SharedData.iServerTimeSec);
			if(iOld.Month == iNew.Month &&
				iOld.Day == iNew.Day)
			{	
				Close();
				return;
			}
		}
		
		string	strUrl = T3Lua.GetString("URL_NOTICE");
		byte	iGameKey = (byte)T3Lua.GetInt("GAME_KEY");	
		
		// The view's close and error callbacks both lead to Close.
		_web = T3Webview.Instantiate(gameObject);
		_web._delegateSuccess = Success;
		_web._delegateError = Error;
		_web._delegateClose = Close;
		_web._delegateLoadComplete = LoadComplete;
		
		_web.url = string.Format("{0}?gameKey={1}&marketNum={2}&userType={3}", 
								strUrl, iGameKey, LoginNet.GetMarket(), PlayerPrefs.GetInt("USERTYPE"));
		
		_web.Load();
		_web.Visible(true);
	}

	private void Success(UniWebViewMessage message)
	{
		Debug.Log("success");
	}
	
	private void Error(string strError)
	{
		Close();
	}
	
	private void LoadComplete(string strUrl)
	{
	}

	private void Close()
	{
		if(null != _web)
		{
			_web.Clear();
			_web = null;
			
			// The time is stored only if a view was opened, so the same-day skip does not refresh
			// it.
			PlayerPrefs.SetInt("WEB_NOTICE", SharedData.iServerTimeSec);
		}
		
		Destroy(this);
	}

}
