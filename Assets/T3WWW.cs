using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One HTTP request run as a coroutine on its owner. The reply text is trimmed and split on '|'
/// into the fields handed to the success callback; an empty reply gives one empty field. A failed
/// request goes to the error callback, or is only logged when there is none.
/// </summary>
public class T3WWW
{
	MonoBehaviour _owner;
	Action<string[]> _delegateSuccess;
	Action<string> _delegateError;

	public T3WWW(MonoBehaviour owner, Action<string[]> delegateSuccess, Action<string> delegateError = null)
	{
		_owner = owner;
		_delegateSuccess = delegateSuccess;
		_delegateError = delegateError;
	}

	public void Get(string strUrl)
	{
		_owner.StartCoroutine(Run(new WWW(strUrl)));
	}

	public void Post(string strUrl, Dictionary<string, string> dicParam)
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> pair in dicParam)
		{
			form.AddField(pair.Key, pair.Value);
		}
		_owner.StartCoroutine(Run(new WWW(strUrl, form)));
	}

	IEnumerator Run(WWW www)
	{
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("T3WWW " + www.url + " : " + www.error);
			if (null != _delegateError)
				_delegateError(www.error);
			yield break;
		}

		_delegateSuccess(www.text.Trim().Split('|'));
	}
}
