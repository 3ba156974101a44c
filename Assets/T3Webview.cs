using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// In-game web page on its own child object of the screen that opens it. Load fetches url (GET),
/// LoadPost sends the form text (POST); a fetched page reports LoadComplete with its url, a failed
/// one Error with the error text. A page talks to the game by messages ("path?key=value&..."), which
/// the native view hands to OnReceivedMessage and which reach Success as a UniWebViewMessage. While
/// shown, the device back key closes the page through Close, unless closeButtonEnable is off.
/// Clear removes the page and its callbacks.
/// </summary>
public class T3Webview : MonoBehaviour
{
	public delegate void DelegateSuccess(UniWebViewMessage message);
	public delegate void DelegateError(string strError);
	public delegate void DelegateClose();
	public delegate void DelegateLoadComplete(string strUrl);

	public DelegateSuccess		_delegateSuccess;
	public DelegateError		_delegateError;
	public DelegateClose		_delegateClose;
	public DelegateLoadComplete	_delegateLoadComplete;

	public string	url;
	public bool		closeButtonEnable = true;

	bool _bVisible;

	public static T3Webview Instantiate(GameObject goParent)
	{
		GameObject go = new GameObject("T3Webview");
		T3BaseObject.SetParent(go, goParent);
		return go.AddComponent<T3Webview>();
	}

	void Update()
	{
		if (_bVisible && closeButtonEnable && Input.GetKeyDown(KeyCode.Escape) && null != _delegateClose)
			_delegateClose();
	}

	public void Load()
	{
		Load(url);
	}

	public void Load(string strUrl)
	{
		url = strUrl;
		StartCoroutine(Request(new WWW(strUrl)));
	}

	public void LoadPost(string strUrl, string strPostData)
	{
		url = strUrl;
		StartCoroutine(Request(new WWW(strUrl, Encoding.UTF8.GetBytes(strPostData))));
	}

	IEnumerator Request(WWW www)
	{
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			if (null != _delegateError)
				_delegateError(www.error);
		}
		else if (null != _delegateLoadComplete)
		{
			_delegateLoadComplete(url);
		}
	}

	public void OnReceivedMessage(string strRawMessage)
	{
		if (null != _delegateSuccess)
			_delegateSuccess(new UniWebViewMessage(strRawMessage));
	}

	public void Visible(bool bVisible)
	{
		_bVisible = bVisible;
	}

	public void Clear()
	{
		_delegateSuccess = null;
		_delegateError = null;
		_delegateClose = null;
		_delegateLoadComplete = null;
		Destroy(gameObject);
	}
}
