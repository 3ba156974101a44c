/*
 * Shows server event pages once per day, one page at a time, then hands over to WebNotice. Start
 * fetches a list of event post keys, and SuccessCount shows the first. Each close or load error
 * goes through Close, which shows the next key until the list runs out. At the end, WebNotice is
 * added to the root object and this component removes itself.
 */
using System.Text;
using UnityEngine;

public class WebEvent : PopupScene
{
	private T3Webview _web;
	private string[]	_astrCount;
	private int			_iSeq;

	public WebEvent() : base()
	{
	}
	
	public override void Start()
	{
		// ! : 하루 한번...
		int	iWebEvent =		PlayerPrefs.GetInt("WEB_EVENT", 0);
		if(0 != iWebEvent)
		{
			T3Time	iOld = new T3Time(iWebEvent);
			T3Time	iNew = new T3Time(SharedData.iServerTimeSec);
			// Only month and day are compared with the stored time.
			if(iOld.Month == iNew.Month &&
				iOld.Day == iNew.Day)
			{	
				_iSeq = 999999;
				Close();
				return;
			}
		}
		
		_iSeq = 0;
		T3WWW	www = new T3WWW(SRoot._this, SuccessCount);
		byte	iGameKey = (byte)T3Lua.GetInt("GAME_KEY");
		www.Get(string.Format("{0}?gameKey={1}&marketNum={2}&userType={3}", 
								T3Lua.GetString("URL_EVENT_COUNT"), iGameKey, 
								LoginNet.GetMarket(),
							PlayerPrefs.GetInt("USERTYPE")
							));
	}
	private void SuccessCount(string[] astrParam)
	{
		_astrCount = astrParam;
		for(int i=0; i<astrParam.Length; i++)
		{
			Debug.Log("event count "+ astrParam[i]);
		}
		
		bool	bAllRead = false;
		// ! : 화면이 없다면 
		if(astrParam.Length == 0)
			bAllRead = true;
		
		// ! : 다보여주었다.(?)
		else if(astrParam.Length == 1 &&
				astrParam[0].CompareTo(string.Empty) == 0)
			bAllRead = true;

		if(bAllRead)
		{
			// ! : attach notice
			SRoot._this.gameObject.AddComponent<WebNotice>();
			if(null != _web)
			{
				_web.Clear();
				_web = null;
			}

			// Destroys only this component, not its game object.
			Destroy(this);

		}
		
		// ! : read
		else
		{
			if(0 < _astrCount.Length && _iSeq < _astrCount.Length)
				ShowWeb(_astrCount[_iSeq++]);
		}
	}
	
	private void ShowWeb(string strPostKey)
	{
		string	strUrl = T3Lua.GetString("URL_EVENT");
		byte	iGameKey = (byte)T3Lua.GetInt("GAME_KEY");
		
		_web = T3Webview.Instantiate(gameObject);
		_web._delegateSuccess = Success;
		_web._delegateError = Error;
		_web._delegateClose = Close;
		_web._delegateLoadComplete = LoadComplete;
		
		_web.url = string.Format("{0}?gameKey={1}&eventPostKey={2}", 
								strUrl, iGameKey, strPostKey);
		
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
		bool	bLoginNotice = false;
		// ! : 없다면...
		if(null == _astrCount)
			bLoginNotice = true;
		
		if(null != _astrCount)
		{
			// 하나씩 떠먹여주자~
			if(0 < _astrCount.Length && _iSeq < _astrCount.Length)
				ShowWeb(_astrCount[_iSeq++]);
			
			// ! : 다떴다!~
			else
			{
				bLoginNotice = true;
			}
				
		}
		
		// ! : 공지사항
		if(bLoginNotice)
		{
			// ! : attach notice
			SRoot._this.gameObject.AddComponent<WebNotice>();
			if(null != _web)
			{
				_web.Clear();
				_web = null;
				
				// The day is recorded only when a page was shown, since _web is set only by
				// ShowWeb.
				PlayerPrefs.SetInt("WEB_EVENT", SharedData.iServerTimeSec);
			}
			
			Destroy(this);
		}
	}
}
