/*
 * Runs a scrolling notification ticker. AddNoti queues messages in a static list, Update calls
 * Show, which scrolls one message at a time on one of three text objects in turn, and CheckShow
 * hides the bar once the queue is empty and no tween is running. Permanent messages are queued
 * again after each pass, so they repeat, and adding one replaces the earlier permanent one.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeSystemBar : MonoBehaviour
{
	/// <summary>
	/// Set in Start so other code can reach the bar.
	/// </summary>
	public static HomeSystemBar _this = null;
	private T3DynamicFont _fontCur;
	public T3DynamicFont _font1;
	public T3DynamicFont _font2;
	public T3DynamicFont _font3;
	
	private class STMessage
	{
		public Defines.ENUM_MESSENGERTYPE	eType;
		public string						strNoti;
	}
	/// <summary>
	/// Static, so queued messages outlive this component; it is created in Start, so AddNoti needs
	/// a Start to have run first.
	/// </summary>
	private static List<STMessage> _list = null;
	
	private bool _bScroll = false;

	void Start()
	{
		_this = this;

		if (null == _list)
		{
			_list = new List<STMessage>();
		}
		
		_fontCur = _font1;
		// Places the first text object at x 1000, to the right of where scrolls begin.
		_fontCur.transform.localPosition = new Vector3(1000, _fontCur.transform.localPosition.y, _fontCur.transform.localPosition.z);
		
		CheckShow();
	}
	
	void Update()
	{
		Show();
	}
	
	public void AddNoti(Defines.ENUM_MESSENGERTYPE eType, string strNoti)
	{
		gameObject.SetActive(true);
		
		// Removes the first queued permanent message, which keeps a single permanent message
		// cycling.
		if (eType == Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT)
		{
			for(int i = 0; i < _list.Count; i++)
			{
				if (_list[i].eType == Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT)
				{
					_list.RemoveAt(i);
					break;
				}
			}
		}
		
		STMessage stMessage = new STMessage();
		stMessage.eType = eType;
		if (eType == Defines.ENUM_MESSENGERTYPE.ENUM_GETCARD)
		{
			stMessage.strNoti = strNoti;
		}
		else
		{
			// Text other than card messages is read as underscore-separated key/value pairs after
			// a leading token: "h_a_x_b_y" gives {a: x, b: y}, and an unpaired last token is
			// ignored.
			string[] txts = strNoti.Split(new char[] {'_'});
			Dictionary<string, string> _dicData = new Dictionary<string, string>();
			int idx = 1;
			while(idx + 1 < txts.Length)
			{
				string strKey = txts[idx++];
				string param = txts[idx++];
				
				_dicData[strKey] = param;
			}
			
			// Picks the text key by current language, using COMMENT23 by default; if the key is
			// absent the message is still queued, but with empty text.
			string key = ((int)Defines.MessengerKey.COMMENT23).ToString();
			switch (SharedData.GetCurrLanguage())
			{
			case Defines.LanguageType.JAP:	key = ((int)Defines.MessengerKey.COMMENT22).ToString();	break;
			case Defines.LanguageType.ENG:	key = ((int)Defines.MessengerKey.COMMENT10).ToString();	break;
			case Defines.LanguageType.THAI:	key = ((int)Defines.MessengerKey.COMMENT36).ToString();	break;
			case Defines.LanguageType.INNI:	key = ((int)Defines.MessengerKey.COMMENT20).ToString();	break;
			}
			stMessage.strNoti = string.Empty;
			if (_dicData.ContainsKey(key))
				stMessage.strNoti = _dicData[key];
		}
		_list.Add(stMessage);
		
		CheckShow();
	}
	
	public void RemoveNoti()
	{
		for(int i = 0; i < _list.Count; i++)
		{
			if (_list[i].eType == Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT)
			{
				_list.RemoveAt(i);
				break;
			}
		}
	}

	private void Show()
	{
		if (_bScroll)
		{
			// A scroll is done once its right edge passes x 0 (width plus x below 0). The next
			// message then uses the next text object, 1 to 2 to 3 to 1, while the old one may
			// still be tweening.
			float fPosX = _fontCur.GetLineWidth() + _fontCur.transform.localPosition.x;
			if( 0.0f > fPosX )
			{
				if (_font1 == _fontCur)			_fontCur = _font2;
				else if (_font2 == _fontCur) 	_fontCur = _font3;
				else if (_font3 == _fontCur) 	_fontCur = _font1;
				
				_bScroll = false;
			}
			else
			{
				// Waits while the current scroll is still on screen, so two messages never share
				// one text object.
				return;
			}
		}
		
		if (0 < _list.Count)
		{
			_bScroll = true;
			
			STMessage stMessage = _list[0];
			_list.RemoveAt(0);
			
			// Starts at x 450 and tweens to minus (450 plus width) at speed 180. A width of 300
			// gives a target of -750 and a distance of 1200, about 6.7 seconds.
			_fontCur.gameObject.transform.localPosition = new Vector3(450.0f, _fontCur.gameObject.transform.localPosition.y, _fontCur.gameObject.transform.localPosition.z);
			AMisc.SetTextDynamic(_fontCur, stMessage.strNoti);
			
			float lineWidth = _fontCur.GetLineWidth();
			iTween.MoveTo(_fontCur.gameObject, iTween.Hash (
				"x", - (450.0f + lineWidth),
				"islocal", true,
				"speed", 180,
				"oncompletetarget", gameObject,
				"oncomplete", "OnTweenOutComplete"
			));
			
			switch (stMessage.eType)
			{
			// A permanent message goes back to the end of the queue, so it shows again after the
			// others.
			case Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT: 	_list.Add(stMessage); break;
			}
		}
	}

	private void OnTweenOutComplete()
	{
		CheckShow();
	}

	private void CheckShow()
	{
		// With nothing queued but a tween still running, the check is repeated after 2 seconds so
		// the bar is not hidden mid-scroll.
		if (_list.Count == 0)
		{
			if (iTween.IsPlaying(_font1.gameObject) || iTween.IsPlaying(_font2.gameObject) || iTween.IsPlaying(_font3.gameObject))
			{
				Invoke ("CheckShow", 2.0f);
				return;
			}
				
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}
}
