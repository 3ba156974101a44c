using UnityEngine;

/// <summary>
/// Short message shown over every screen (the "Toast" object under SRoot). The object itself stays
/// active so it can be found by name; showing and hiding switch its children on and off. Message
/// sets the text and how long the next Show lasts.
/// </summary>
public class T3Toast : MonoBehaviour
{
	T3DynamicFont _dfont;
	float _fSec = 3f;
	float _fHideTime;
	bool _bShow;

	void Awake()
	{
		_dfont = GetComponentInChildren<T3DynamicFont>();
		Hide();
	}

	void Update()
	{
		if (_bShow && Time.time >= _fHideTime)
			Hide();
	}

	public void Message(string strText, float fSec)
	{
		_fSec = fSec;
		if (null != _dfont)
			AMisc.SetTextDynamic(_dfont, strText);
	}

	public void Show()
	{
		SetChildren(true);
		_bShow = true;
		_fHideTime = Time.time + _fSec;
	}

	public void Hide()
	{
		SetChildren(false);
		_bShow = false;
	}

	void SetChildren(bool bActive)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(bActive);
		}
	}
}
