/*
 * Opens a web view on the address read from the Lua key "URL_CAFE" when the popup starts; closing
 * clears the view, destroys this component and hides the progress indicator, while the success,
 * error and load callbacks do nothing.
 */
using UnityEngine;

public class WebCafe : PopupScene
{
	T3Webview _webLogin;
	
    public override void Start()
	{
		Init();
		_webLogin.Visible(true);
	}
	
	void Init()
	{
		string url = T3Lua.GetString("URL_CAFE");
			
		_webLogin = T3Webview.Instantiate(gameObject);
		_webLogin._delegateSuccess = Success;
		_webLogin._delegateError = Error;
		_webLogin._delegateClose = Close;
		_webLogin._delegateLoadComplete = LoadComplete;
		_webLogin.url = url;
		_webLogin.Load(url);
		
	}
	
	void Success(UniWebViewMessage message)
	{
		
	}

	void Error(string strError)
	{
	}

	void Close()
	{
		if(null != _webLogin)
		{
			_webLogin.Clear();
			_webLogin = null;
		}
		
		Destroy(this);

		AMisc.Progress(false, true);
	}
	
	void LoadComplete(string strUrl)
	{
		
	}
}
