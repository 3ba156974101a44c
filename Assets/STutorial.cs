/*
 * Runs a scripted, page-by-page tutorial overlay whose steps are read from JSON text assets under
 * Resources/Tutorial. StartTutorial or Calc parses a scene, creates one child object per page
 * under "pages", and SetPage then applies that page's settings: renderer toggle, completion flags,
 * touch tag, guide character with speech balloon, finger pointer, highlighted scene objects and an
 * optional popup. MoveNextPage advances pages after a matching touch, after a configured delay, or
 * when IsRunAndNext is called, and it hands over to another scene through Calc when a page names
 * one. Most state is static, so one tutorial root is shared, and passing the last page destroys it
 * and restores the layers that SetGO changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using SimpleJSON;

public class STutorial : PopupScene
{
	/// <summary>
	/// One scene from a tutorial file: its name (the key in _dicScene, compared by OnTouchUp and
	/// IsRunAndNext), the prefab loaded from Prefab/Tutorial/ for the root object, and its pages.
	/// </summary>
	private class STScene
	{
		public string strName;
		public string strPrefab;
		public STPage stPage;
	}

	/// <summary>
	/// Pairs an object found by path with the layer it had before a page changed it, so
	/// RestoreGOLayers can put that layer back.
	/// </summary>
	private class STGo
	{
		public GameObject go;
		public int iLayerBefore;

		public STGo(GameObject go, int iLayer)
		{
			this.go = go;
			this.iLayerBefore = iLayer;
		}
	}

	/// <summary>
	/// Wraps the JSON array of pages, and each getter indexes the page by iPage before reading one
	/// nested key. Callers treat a null string as an absent key, and the int getters fall back to
	/// 0.
	/// </summary>
	private class STPage
	{
		private JSONNode json;


		public STPage(JSONNode json)
		{
			this.json = json;
		}

		public int PageCount()
		{
			return json.Count;
		}

		public JSONNode GetPage(int iPage)
		{
			return json[iPage];
		}

		public string GetPrefab(int iPage)
		{
			return json[iPage]["prefab"];
		}

		public string GetRendererGO(int iPage)
		{
			return json[iPage]["renderer"]["go"];
		}

		/// <summary>
		/// Only the value 1 enables the renderer; any other number or a missing key disables it.
		/// </summary>
		public bool IsRenderer(int iPage)
		{
			JSONNode use = json[iPage]["renderer"]["enable"];

			if (null != use && use.AsInt == 1) return true;
			return false;
		}

		public bool IsGirl(int iPage)
		{
			JSONNode use = json[iPage]["girl"]["use"];

			if (null != use && use.AsInt == 1) return true;
			return false;
		}

		/// <summary>
		/// Parses "x,y,z", so "10,-200,0" gives (10,-200,0). An empty or absent value gives
		/// Vector3.zero, which SetGirlPosition treats as "keep the current position".
		/// </summary>
		public Vector3 GetGirlPosition(int iPage)
		{
			string strPosiion = json[iPage]["girl"]["pos"];

			if (null != strPosiion && 0 != strPosiion.Length)
			{
				string[] strPos = Regex.Split(strPosiion, ",");

				return new Vector3(float.Parse(strPos[0]), float.Parse(strPos[1]), float.Parse(strPos[2]));
			}

			return Vector3.zero;
		}

		public string GetGirlTween(int iPage)
		{
			string strTween = json[iPage]["girl"]["tween"];

			if (null != strTween && 0 != strTween.Length)
			{
				return strTween;
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns 0, 1 or 2 for SetGirlText's three balloon layouts. SetGirlSide uses the left
		/// texture for 1 and the right texture for any other value.
		/// </summary>
		public int GetBalloonType(int iPage)
		{
			JSONNode json2 = json[iPage]["girl"]["baltype"];

			return json2.AsInt;
		}

		public Vector3 GetBalloonPosition(int iPage)
		{
			string strPosition = json[iPage]["girl"]["bal"];

			if (null != strPosition && 0 != strPosition.Length)
			{
				string[] strPos = Regex.Split(strPosition, ",");

				return new Vector3(float.Parse(strPos[0]), float.Parse(strPos[1]), float.Parse(strPos[2]));
			}

			return Vector3.zero;
		}

		/// <summary>
		/// Returns a key into StringData.dicTutorial; SetPage treats 0 as "no balloon".
		/// </summary>
		public int GetGirlText(int iPage)
		{
			JSONNode idx = json[iPage]["girl"]["t"];

			return (null != idx ? idx.AsInt : 0);
		}

		public bool IsFromGo(int iPage)
		{
			JSONNode use = json[iPage]["fromgo"]["use"];

			if (null != use && use.AsInt == 1) return true;
			return false;
		}

		/// <summary>
		/// Holds "use", "tr" (the path of a live object to follow), and "bpos"/"fpos" offsets that
		/// SetPage adds to that object's position.
		/// </summary>
		public JSONNode GetFromGo(int iPage)
		{
			JSONNode node = json[iPage]["fromgo"];

			return node;
		}

		/// <summary>
		/// Returns a key into StringData.dicPopupMsg; SetPage opens a popup only when it is above
		/// 0.
		/// </summary>
		public int GetPopupText(int iPage)
		{
			JSONNode idx = json[iPage]["popup"]["t"];

			return (null != idx ? idx.AsInt : 0);
		}
		
		public int GetPopupType(int iPage)
		{
			JSONNode type = json[iPage]["popup"]["type"];
			
			return ( null != type ? type.AsInt : 0 );
		}
		
		public int GetPopupOK(int iPage)
		{
			JSONNode ok = json[iPage]["popup"]["ok"];
			
			return ( null != ok ? ok.AsInt : 0 );
		}

		public int GetPopupClose(int iPage)
		{
			JSONNode close = json[iPage]["popup"]["close"];
			
			return ( null != close ? close.AsInt : 0 );
		}

		/// <summary>
		/// Names another scene file. When MoveNextPage lands on a page that has this key, it loads
		/// that scene through Calc instead of showing the page.
		/// </summary>
		public string GetEndNext(int iPage)
		{
			return json[iPage]["end"]["next"];
		}

		/// <summary>
		/// Returns 1 when the page advances by itself after GetNextDelay seconds.
		/// </summary>
		public int GetNext(int iPage)
		{
			JSONNode use = json[iPage]["next"]["use"];

			return (null != use ? use.AsInt : 0);
		}

		public float GetNextDelay(int iPage)
		{
			JSONNode delay = json[iPage]["next"]["delay"];

			return (null != delay ? delay.AsFloat : 0);
		}

		public string GetActClass(int iPage)
		{
			return json[iPage]["act"]["class"];
		}
		
		public string GetActMethod(int iPage)
		{
			return json[iPage]["act"]["method"];
		}
		
		public string GetActParamType(int iPage)
		{
			return json[iPage]["act"]["ptype"];
		}
		
		public string GetActParam(int iPage)
		{
			return json[iPage]["act"]["param"];
		}

		/// <summary>
		/// The value indexes the SharedData tutorial flag arrays set in SetPage.
		/// </summary>
		public JSONNode GetTutorialComplete(int iPage)
		{
			JSONNode node = json[iPage]["complete"];
			
			return node;
		}

		/// <summary>
		/// Returns the array of object entries consumed by SetGO.
		/// </summary>
		public JSONNode GetGO(int iPage)
		{
			JSONNode node = json[iPage]["go"];

			return node;
		}

		public JSONNode GetTouch(int iPage)
		{
			JSONNode node = json[iPage]["touch"];
			
			return node;
		}

		public JSONNode GetFinger(int iPage)
		{
			JSONNode node = json[iPage]["finger"];
			
			return node;
		}
	}



	/// <summary>
	/// Index into _listPage of the page on screen. It briefly equals _listPage.Count when the
	/// tutorial passes its last page.
	/// </summary>
	public int _iPage;

	/// <summary>
	/// Page objects in order P1..Pn, filled by AddPage.
	/// </summary>
	private List<GameObject> _listPage;

	//-------------------------------------------------
	// for Dont destroy
	//-------------------------------------------------

	private static GameObject _goSTutorial;
	public static STutorial _sTutorial;

	/// <summary>
	/// Caches parsed scenes by name across Calc calls, so each file is parsed only while the
	/// requested name is not yet a key.
	/// </summary>
	private static Dictionary<string, STScene> _dicScene = null;
	/// <summary>
	/// The scene whose pages are running; MoveNextPage, OnTouchUp and IsRunAndNext read it.
	/// </summary>
	private static STScene _stScene;

	private static GameObject _goTuGirl;
	private static GameObject _goFinger;

	/// <summary>
	/// The btnTouch child of the root. SetTouch looks it up on first use and retags it for each
	/// page.
	/// </summary>
	private static T3BaseButton _btnTouch;
    private static T3Popup _PopupTutorial;

	private static GameObject _goPages;

	/// <summary>
	/// Objects touched by SetGO, keyed by the path used to find them, kept so that their original
	/// layers can be restored.
	/// </summary>
	private static Dictionary<string, STGo> _dicGO;


	/// <summary>
	/// True while MoveNextPage waits out its delay, so that OnTouchUp ignores touches in that time.
	/// </summary>
	private bool _bPreventTouchForCoroutine;

	/// <summary>
	/// Generation counter. Next increments it, and a MoveNextPage that wakes up with a different
	/// value exits without acting.
	/// </summary>
	private int _iMoveNextSeq;


	//-------------------------------------------------

	private string _stSceneComplete;

	/// <summary>
	/// Sprites that Update fades each frame. SetGO refills this list and _listBlinkR for every
	/// page.
	/// </summary>
	private List<exSpriteBorder> _listBlink;
	
	private List<exSprite> _listBlinkR;

	public static bool _bRun;


	/// <summary>
	/// Tag used when a page has no touch entry; Start sets it to 999997.
	/// </summary>
	private int _iDefaultButtonTag;

	/// <summary>
	/// The tag a touch must carry to advance the tutorial; -1 disables advancing by touch.
	/// </summary>
	private static int _iButtonTag;

	/// <summary>
	/// Loaded in Start from the girl asset bundle and chosen by SetGirlSide.
	/// </summary>
	private static Texture2D _textGirlL;
	private static Texture2D _textGirlR;



	/// <summary>
	/// Needs SharedData.wwwAssetGirl to hold a loaded bundle, because both textures are read from
	/// it.
	/// </summary>
	public override void Start()
	{
		_iPage = 0;

		_iDefaultButtonTag = 999997;

		_listBlink = new List<exSpriteBorder>();

		_listBlinkR = new List<exSprite>();

		_textGirlL = (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("tuto_left");
		_textGirlR = (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("tuto_right");
	}


	/// <summary>
	/// Loads Tutorial/t{id} and uses only the first entry of its "scene" array, without caching it
	/// in _dicScene. Layers from a previous run are restored first. If the asset is missing, the
	/// method returns after that reset and leaves the current root as it is.
	/// </summary>
	public static void StartTutorial(int iAchivementID)
	{
		if (null == _dicGO)
		{
			_dicGO = new Dictionary<string, STGo>();
		}
		else
		{
			foreach (KeyValuePair<string, STGo> kvp in _dicGO)
			{
				kvp.Value.go.layer = kvp.Value.iLayerBefore;
			}

			_dicGO.Clear();
		}

		TextAsset txt = (TextAsset)Resources.Load("Tutorial/t" + iAchivementID);

		if (null == txt)
		{
			return;
		}

		JSONNode node = JSONNode.Parse(txt.text);

		JSONNode array = node["scene"];


		STScene stScene = new STScene();

		JSONNode scene = array[0];

		stScene.strName = scene["name"];

		stScene.strPrefab = scene["prefab"];

		JSONNode page = scene["page"];
		
		stScene.stPage = new STPage(page);

		_stScene = stScene;

		_bRun = true;

		//-------------------------------------------------------------------------------

		if (null == _goSTutorial)
		{	
			_goSTutorial = (GameObject)Instantiate(Resources.Load("Prefab/Tutorial/" + stScene.strPrefab));

			_goSTutorial.name = "STutorial";

			T3BaseObject.SetParent(_goSTutorial, SRoot._this.gameObject, Vector3.zero);

			_sTutorial = _goSTutorial.GetComponent<STutorial>();

			_goPages = GameObject.Find(_goSTutorial.name + "/pages");

			_goTuGirl = GameObject.Find("tugirl");
			
			_goFinger = GameObject.Find("finger");
		}
		else
		{
			// GetChild(0) is taken on each pass because DestroyImmediate removes the child at once
			// and shifts the indices; with 3 children, index 0 is removed three times.
			int iChildCnt = _goPages.transform.childCount;
			
			for (int i = 0 ; i < iChildCnt ; i++)
			{
				Transform child = _goPages.transform.GetChild(0);
				
				DestroyImmediate(child.gameObject);
			}
		}
		
		STutorial sTuto = _goSTutorial.GetComponent<STutorial>();
		
		sTuto._iPage = 0;
		
		if (null != sTuto._listPage)
		{
			sTuto._listPage.Clear();
		}
		
		if (null != _dicGO)
		{
			_dicGO.Clear();
		}

		int iPageCnt = stScene.stPage.PageCount();

		// Creates one object per JSON page, named P1..Pn, and keeps only P1 active. SetGO builds
		// relative paths such as "P3/..." from these names, and Calc finds "P1" by name.
		for (int i = 0 ; i < iPageCnt ; i++)
		{
			STPage sPage = stScene.stPage;

			string goPageName = "P" + (i + 1);
			
			GameObject goPage = null;
			
			// A page without a prefab gets an empty object, so list indexes stay aligned with the
			// JSON pages.
			if (null != sPage.GetPrefab(i))
			{
				goPage = (GameObject)Instantiate(Resources.Load("Prefab/" + sPage.GetPrefab(i)));
			}
			else
			{
				goPage = new GameObject();
			}
			
			T3BaseObject.SetParent(goPage, _goPages, Vector3.zero, Vector3.zero);
			goPage.name = goPageName;
			
			if (i != 0)
			{
				goPage.SetActive(false);
			}

			sTuto.AddPage(goPage);
		}

		// With iPage 1, MoveNextPage hides page 0, sets _iPage to 1-1=0, and then shows and
		// applies page 0 unless that page has end.next.
		sTuto.StartCoroutine(sTuto.MoveNextPage(0, 1));
	}


	/// <summary>
	/// Starts the named scene from Resources/Tutorial/{name} and caches every scene in that file.
	/// It builds pages like StartTutorial but applies page 0 directly through SetPage, without
	/// going through MoveNextPage.
	/// </summary>
	public static void Calc(string strScene)
	{
		if (null == _dicScene)
		{
			_dicScene = new Dictionary<string, STScene>();
		}

		if (null == _dicGO)
		{
			_dicGO = new Dictionary<string, STGo>();
		}
		else
		{
			_dicGO.Clear();
		}

		// A missing file returns here. A loaded file with no scene of the requested name starts
		// nothing, because of the second check below.
		if (false == _dicScene.ContainsKey(strScene))
		{
			string filename = strScene;

			TextAsset txt = (TextAsset)Resources.Load("Tutorial/" + filename);

			if (null == txt)
			{
				return;
			}

			JSONNode node = JSONNode.Parse(txt.text);

			JSONNode array = node["scene"];

			for (int i = 0 ; i < array.Count ; i++)
			{
				STScene stScene = new STScene();

				JSONNode scene = array[i];

				stScene.strName = scene["name"];			

				stScene.strPrefab = scene["prefab"];

				JSONNode page = scene["page"];
				
				stScene.stPage = new STPage(page);

				// Add throws if a scene name is already cached or repeats within the file.
				_dicScene.Add(stScene.strName, stScene);
			}
		}

		if (_dicScene.ContainsKey(strScene))
		{
			_bRun = true;

			_stScene = _dicScene[strScene];

			if (null == _goSTutorial)
			{	
				_goSTutorial = (GameObject)Instantiate(Resources.Load("Prefab/Tutorial/" + _stScene.strPrefab));

				_goSTutorial.name = "STutorial";

				T3BaseObject.SetParent(_goSTutorial, SRoot._this.gameObject, Vector3.zero, Vector3.zero);

				_goPages = GameObject.Find(_goSTutorial.name + "/pages");

				_goTuGirl = GameObject.Find("tugirl");

				_goFinger = GameObject.Find("finger");
			}
			else
			{
				int iChildCnt = _goPages.transform.childCount;

				for (int i = 0 ; i < iChildCnt ; i++)
				{
					Transform child = _goPages.transform.GetChild(0);

					DestroyImmediate(child.gameObject);
				}
			}

			STutorial sTuto = _goSTutorial.GetComponent<STutorial>();

			sTuto._iPage = 0;

			if (null != sTuto._listPage)
			{
				sTuto._listPage.Clear();
			}

			if (null != _dicGO)
			{
				_dicGO.Clear();
			}


			int iPageCnt = _stScene.stPage.PageCount();

			for (int i = 0 ; i < iPageCnt ; i++)
			{
				STPage sPage = _stScene.stPage;

				string goPageName = "P" + (i + 1);

				GameObject goPage = null;

				if (null != sPage.GetPrefab(i))
				{
					goPage = (GameObject)Instantiate(Resources.Load("Prefab/" + sPage.GetPrefab(i)));
				}
				else
				{
					goPage = new GameObject();
				}

				T3BaseObject.SetParent(goPage, _goPages, Vector3.zero, Vector3.zero);
				goPage.name = goPageName;

				if (i != 0)
				{
					goPage.SetActive(false);
				}

				sTuto.AddPage(goPage);
			}

			// P1 is the only page left active, so Find can reach it.
			sTuto.StartCoroutine(SetPage(sTuto, _stScene.stPage, GameObject.Find("P1"), 0));
		}
	}

	/// <summary>
	/// Waits until the end of the frame so that new page objects exist, then applies page iPage in
	/// a fixed order. The page is activated temporarily because GameObject.Find skips inactive
	/// objects, and it gets its earlier active state back at the end. SetGO must run before the
	/// fromgo step, because that step reads _dicGO["STutorial/B"].
	/// </summary>
	private static IEnumerator SetPage(STutorial sTuto, STPage stPage, GameObject goPage, int iPage)
	{
		yield return new WaitForEndOfFrame();


		_goSTutorial.transform.localScale = Vector3.one;

		bool bActive = goPage.activeSelf;

		if (false == bActive)
		{
			goPage.SetActive(true);
		}



		string strVisibleGo = stPage.GetRendererGO(iPage);

		if (null != strVisibleGo)
		{
			GameObject.Find(strVisibleGo).renderer.enabled = stPage.IsRenderer(iPage);
		}


		//-------------------------------------------------
		// 튜토리얼 완료
		//-------------------------------------------------	
		JSONNode nodeComplete = stPage.GetTutorialComplete(iPage);

		// The string cast tests whether the key exists. Its number marks that tutorial as both
		// reserved and done, and then the message count is requested.
		if (null != (string)nodeComplete)
		{			
			SharedData.abitTutorialReserve[nodeComplete.AsInt] = true;
			SharedData.abitTutorial[nodeComplete.AsInt] = true;
			
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
		}
		//------------------------

		//-------------------------------------------------
		// 버튼
		//-------------------------------------------------
		JSONNode nodeTouch = stPage.GetTouch(iPage);
		
		sTuto.SetTouch(nodeTouch);
		//-------------------------------------------------
		

		//-------------------------------------------------
		// 튜토리얼걸
		//-------------------------------------------------
		if (null != _goTuGirl)
		{
			// The girl is shown only when girl.use is 1. Her texture side changes only on pages
			// with text.
			_goTuGirl.SetActive(stPage.IsGirl(iPage));

			if (stPage.IsGirl(iPage))
			{
				// 말풍선 방향
				int iBalloonType = stPage.GetBalloonType(iPage);
				
				int iGirlText = stPage.GetGirlText(iPage);

				if (0 != iGirlText)
				{
					sTuto.SetGirlSide(iBalloonType);
				}

				// 튜토보이 포지션
				sTuto.SetGirlPosition(stPage.GetGirlPosition(iPage));

				// 튜토보이 튜윈
				sTuto.SetGirlTween(stPage.GetGirlTween(iPage));

				// 튜토걸 말풍선
				if (0 != iGirlText)
				{
					string		strTutorialDesc		= string.Empty;

					// A missing text key leaves the description empty, but the balloon is still
					// drawn.
					if( StringData.dicTutorial.ContainsKey( iGirlText ) )
						strTutorialDesc		= StringData.dicTutorial[iGirlText].GetDesc();

					sTuto.SetGirlText(iBalloonType, strTutorialDesc, stPage.GetBalloonPosition(iPage));
				}
			}
		}
		//-------------------------------------------------

		if (null != _goFinger)
		{
			JSONNode node = stPage.GetFinger(iPage);

			// A finger "use" above 0 shows the finger. "pos" and "rot" are "x,y,z" strings, and
			// rot is in Euler degrees, so "0,0,90" turns it 90° about z.
			if (0 < node["use"].AsInt)
			{
				_goFinger.SetActive(true);

				string strPos = node["pos"];
				
				if (null != strPos)
				{
					string[] astrPos = Regex.Split(strPos, ",");
					
					sTuto.SetFingerPosition(new Vector3(float.Parse(astrPos[0]), float.Parse(astrPos[1]), float.Parse(astrPos[2])));
				}

				string strRot = node["rot"];
				
				if (null != strRot)
				{
					string[] astrRot = Regex.Split(strRot, ",");
					
					sTuto.SetFingerRotation(Quaternion.Euler(float.Parse(astrRot[0]), float.Parse(astrRot[1]), float.Parse(astrRot[2])));
				}
			}
			else
			{
				_goFinger.SetActive(false);
			}
		}


		sTuto.SetGO(stPage, iPage);
		
		
		//-------------------------------------------------
		// fetch Position
		//-------------------------------------------------
		if (stPage.IsFromGo(iPage))
		{
			JSONNode node = stPage.GetFromGo(iPage);
			
			if (null != node)
			{
				GameObject goPlayer = GameObject.Find(node["tr"]);


				STutorial.STGo goB = _dicGO["STutorial/B"];
				goB.go.SetActive(true);
				
				string[] astrVal = Regex.Split(node["bpos"], ",");
				
				goB.go.transform.localPosition = new Vector3(goPlayer.transform.localPosition.x + float.Parse(astrVal[0]), goPlayer.transform.localPosition.y + float.Parse(astrVal[1]), goPlayer.transform.localPosition.z);

				goB.go.GetComponent<AutoBox>().SetSize(100, 100);
				
				
				
				astrVal = Regex.Split(node["fpos"], ",");
				
				_goFinger.SetActive(true);

				_goFinger.transform.localPosition = new Vector3(goPlayer.transform.localPosition.x + float.Parse(astrVal[0]), goPlayer.transform.localPosition.y + float.Parse(astrVal[1]), goPlayer.transform.localPosition.z - 50);
			}
		}
		//-------------------------------------------------

		int iPopupIdx = stPage.GetPopupText(iPage);

		// Only keys above 0 open a popup, and dicPopupMsg is indexed directly. The type, ok and
		// close values come from the same page.
		if (0 < iPopupIdx)
		{
			string strHead = StringData.dicPopupMsg[iPopupIdx].GetName();
			string strBody = StringData.dicPopupMsg[iPopupIdx].GetDesc();

			_PopupTutorial = T3Popup.InstantiatePrefab(_goSTutorial, (T3Popup.E_TYPE)stPage.GetPopupType(iPage), "T3Popup", true, true );
			_PopupTutorial.SetText(strHead, strBody);
			_PopupTutorial.SetButtonTag(stPage.GetPopupOK(iPage), stPage.GetPopupClose(iPage));
		}


		goPage.transform.localScale = Vector3.one;
		
		
		// MoveNextPage activates a page before calling this, so that page stays visible.
		goPage.SetActive(bActive);
	}

	/// <summary>
	/// Both lists use the same alpha |sin(t)| of real time, so the blinking continues while
	/// timeScale is 0. The alpha is 1 at t=π/2 and 0 at t=π.
	/// </summary>
	public override void Update()
	{
		base.Update();


		for (int i = 0 ; i < _listBlink.Count ; i++)
		{
			exSpriteBorder exSpr = _listBlink[i];

			float fAlpha = Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup));

			exSpr.color = new Color(1f, 1f, 1f, fAlpha);
			
			exSpr.Commit();
		}

		for (int i = 0 ; i < _listBlinkR.Count ; i++)
		{
			exSprite exSpr = _listBlinkR[i];
			
			float fAlpha = Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup));
			
			exSpr.color = new Color(1f, 1f, 1f, fAlpha);
			
			exSpr.Commit();
		}
	}

	public void AddPage(GameObject goPage)
	{
		if (null == _listPage)
		{
			_listPage = new List<GameObject>();
		}
		
		_listPage.Add(goPage);
	}



	/// <summary>
	/// Advances only when no delayed move is pending and the tag matches a value other than -1. In
	/// the "rank" scene it goes through IsRunAndNext, which bumps the sequence, and does nothing
	/// for tag 4011. Other scenes start MoveNextPage directly without bumping _iMoveNextSeq.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		Debug2.Log("tutorial OnTouchUp  " + button.iTag);

		if (_bPreventTouchForCoroutine)
		{
			return;
		}
		
		if (_iButtonTag == button.iTag && _iButtonTag != -1)
		{
			if (_stScene.strName.CompareTo("rank") == 0)
			{
				if (_iButtonTag != 4011)
				{
					IsRunAndNext("rank");
				}
			}
			else
			{
				StartCoroutine(MoveNextPage(0, -1));
			}
			return;
		}
	}



	/// <summary>
	/// Tests only the root reference, which MoveNextPage clears after the last page.
	/// </summary>
	public static bool IsRun()
	{
		if (null != _goSTutorial)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// An empty strName advances any scene. A given name advances only when it equals the running
	/// scene's name, or when that scene's name is empty.
	/// </summary>
	public static void IsRunAndNext(string strName = "", float fDelay = 0, int iPage = -1)
	{
		if (IsRun())
		{
			if (0 != _stScene.strName.Length)
			{
				if (0 != strName.Length)
				{
					if (0 != strName.CompareTo(_stScene.strName))
					{
						return;
					}
				}
			}

			_goSTutorial.GetComponent<STutorial>().Next(fDelay, iPage);
		}
	}
	
	/// <summary>
	/// Stopping by string affects only coroutines started by name, and MoveNextPage is started with
	/// an IEnumerator. The sequence bump is what cancels a pending move.
	/// </summary>
	private void Next(float fDelay = 0, int iPage = -1)
	{
		StopCoroutine("MoveNextPage");

		_iMoveNextSeq++;
		
		StartCoroutine(MoveNextPage(fDelay, iPage));
	}

	/// <summary>
	/// Skips entries whose object has been destroyed.
	/// </summary>
	private static void RestoreGOLayers()
	{
		foreach (KeyValuePair<string, STGo> kvp in _dicGO)
		{
			if (null != kvp.Value.go)
			{
				kvp.Value.go.layer = kvp.Value.iLayerBefore;
			}
		}
	}

	/// <summary>
	/// An iPage of -1 steps one page forward; any other value is a 1-based page number, so 3 gives
	/// _iPage 2. A coroutine superseded during its wait leaves touches blocked until the newer one
	/// finishes its delay.
	/// </summary>
	private IEnumerator MoveNextPage(float fDelay, int iPage = -1)
	{
		int iSeq = _iMoveNextSeq;

		_bPreventTouchForCoroutine = true;
		
		yield return new WaitForSeconds(fDelay);

		if (iSeq != _iMoveNextSeq)
		{
			yield break;
		}
		
		_bPreventTouchForCoroutine = false;
		
		// Hides the popup from the previous page.
		if (null != _PopupTutorial)
		{
			_PopupTutorial.Invisible(null, string.Empty);
		}

		GameObject goPage = _listPage[_iPage];
		
		goPage.SetActive(false);

		if (-1 == iPage)
		{
			_iPage++;
		}
		else
		{
			_iPage = iPage - 1;
		}

		// Past the last page the static references are cleared, so IsRun returns false once this
		// object is destroyed, and _bRun, so the back key goes back a scene again.
		if (_iPage >= _listPage.Count)
		{
			_listPage.Clear();

			RestoreGOLayers();

			_dicGO.Clear();

			_textGirlL = null;
			_textGirlR = null;
			
			_goSTutorial = null;

			_bRun = false;

			Destroy(gameObject);

        }
		else
		{
			// 시나리오가 넘어감
			string strNextScene = _stScene.stPage.GetEndNext(_iPage);

			// Layers are restored before Calc replaces the pages with the other scene; the page at
			// the new index is never shown.
			if (null != strNextScene)
			{
				_listPage.Clear();
				RestoreGOLayers();
				_dicGO.Clear();
				
				Calc(strNextScene);
			}
			else
			{
				goPage = _listPage[_iPage];
				
				goPage.SetActive(true);
				
				StartCoroutine(SetPage(this, _stScene.stPage, goPage, _iPage));
				
				// The chained coroutine captures the current sequence, so a later Next cancels it.
				if (1 == _stScene.stPage.GetNext(_iPage))
				{
					StartCoroutine(MoveNextPage(_stScene.stPage.GetNextDelay(_iPage), -1));
				}
			}
		}
	}




	/// <summary>
	/// A touch node sets the tag required to advance. Its optional "tr" names a scene button whose
	/// _obj is copied onto btnTouch. A missing or empty node falls back to the default tag.
	/// </summary>
	private void SetTouch(JSONNode nodeTouch)
	{
		if (null == _btnTouch)
		{
			_btnTouch = GameObject.Find(_goSTutorial.name + "/btnTouch").GetComponent<T3BaseButton>();
		}
		
		if (null != nodeTouch && 0 != nodeTouch.Count)
		{
			_iButtonTag = nodeTouch["tag"].AsInt;
			
			_btnTouch.iTag = _iButtonTag;
			
			string go = nodeTouch["tr"];
			
			if (null != go)
			{
				GameObject goFetch = GameObject.Find(go);
				
				if (null != goFetch)
				{
					_btnTouch._obj = goFetch.GetComponent<T3BaseButton>()._obj;
				}
			}
		}
		else
		{
			_btnTouch.iTag = _iDefaultButtonTag;
			
			_iButtonTag = _iDefaultButtonTag;
		}
	}
	
	/// <summary>
	/// Resolves each entry's path: a relative "tr" such as "btn" on page index 2 becomes "P3/btn",
	/// and abspath 1 keeps it as written. An object is cached on first sight, so its original layer
	/// survives later pages.
	/// </summary>
	private void SetGO(STPage stPage, int iPage)
	{
		_listBlink.Clear();
		_listBlinkR.Clear();

		int iGoCnt = stPage.GetGO(iPage).Count;
		
		for (int i = 0 ; i < iGoCnt ; i++)
		{
			JSONNode node = stPage.GetGO(iPage)[i];
			
			string strGo = node["tr"];
			
			if (node["abspath"].AsInt != 1)
			{
				strGo = string.Format("P{0}/{1}", (iPage+1), strGo);
			}
			
			STutorial.STGo goSTGo = null;
			
			if (_dicGO.ContainsKey(strGo))
			{
				goSTGo = _dicGO[strGo];
				
				if (null == goSTGo.go)
				{
					goSTGo.go = GameObject.Find(strGo);
				}
			}
			else
			{
				GameObject go = GameObject.Find(strGo);
				
				if (null != go)
				{
					goSTGo = new STutorial.STGo(go, go.layer);
					
					_dicGO.Add(strGo, goSTGo);
				}
			}
			
			// The original layer is kept in STGo so that it is restored when the map is cleared.
			if (null != node["layer"] && null != goSTGo.go)
			{
				goSTGo.go.layer = node["layer"].AsInt;
			}
			
			// blink needs an exSpriteBorder on the object itself, while blinkR fades the exSprite
			// on its child "BG", which is found by name.
			if (0 < node["blink"].AsInt)
			{
				_listBlink.Add(goSTGo.go.GetComponent<exSpriteBorder>());
			}
			
			if (0 < node["blinkR"].AsInt)
			{
				_listBlinkR.Add(GameObject.Find(goSTGo.go.name + "/BG").GetComponent<exSprite>());
			}
			
			// With use above 0 the entry is placed and sized: activation happens only together
			// with "pos", and a "w,h" size goes to AutoBox, or to exSprite when there is no
			// AutoBox. Otherwise the object is hidden.
			if (0 < node["use"].AsInt)
			{
				string strPosiion = node["pos"];
				
				if (null != strPosiion)
				{
					string[] strPos = Regex.Split(strPosiion, ",");
					
					goSTGo.go.SetActive(true);
					
					float fXX = float.Parse(strPos[0]);
					float fYY = float.Parse(strPos[1]);
					float fZZ = float.Parse(strPos[2]);
					
					goSTGo.go.transform.localPosition = new Vector3(fXX, fYY, fZZ);
				}
				
				string strSize = node["size"];
				
				if (null != strSize)
				{
					string[] strSiz = Regex.Split(strSize, ",");
					
					int iX = int.Parse(strSiz[0]);
					int iY = int.Parse(strSiz[1]);
					
					AutoBox auto = goSTGo.go.GetComponent<AutoBox>();
					
					if (null != auto)
					{
						auto.SetSize(iX, iY);
					}
					else
					{
						exSprite ex = goSTGo.go.GetComponent<exSprite>();
						
						if (null != ex)
						{
							ex.width = iX;
							ex.height = iY;
							ex.Commit();
						}
					}
				}
				
				// "row,col" selects a UI map string: "12,3" reads GetMapStr3 of row 12. A column
				// outside 1..11 sets empty text, and an unknown row leaves the text unchanged.
				string strMap = node["font"];
				
				if (null != strMap)
				{
					string[] strFon = Regex.Split(strMap.Trim(), ",");
					int		 iRow = int.Parse(strFon[0]);
					int		 iCol = int.Parse(strFon[1]);

					BaseAuto cBase = GameObject.Find( strGo ).GetComponent<BaseAuto>();

					string	 strName = "";

					if ( StringData.dicUIMap.ContainsKey(iRow) )
					{
						switch(iCol)
						{
						case 1:		strName = StringData.dicUIMap[iRow].GetMapStr1();	break;
						case 2:		strName = StringData.dicUIMap[iRow].GetMapStr2();	break;
						case 3:		strName = StringData.dicUIMap[iRow].GetMapStr3();	break;
						case 4:		strName = StringData.dicUIMap[iRow].GetMapStr4();	break;
						case 5:		strName = StringData.dicUIMap[iRow].GetMapStr5();	break;
						case 6:		strName = StringData.dicUIMap[iRow].GetMapStr6();	break;
						case 7:		strName = StringData.dicUIMap[iRow].GetMapStr7();	break;
						case 8:		strName = StringData.dicUIMap[iRow].GetMapStr8();	break;
						case 9:		strName = StringData.dicUIMap[iRow].GetMapStr9();	break;
						case 10:	strName = StringData.dicUIMap[iRow].GetMapStr10();	break;
						case 11:	strName = StringData.dicUIMap[iRow].GetMapStr11();	break;
						}

						cBase.SetText( strName );
					}
				}
				else
				{
					//폰트의 배경 비활성화
					GameObject go = GameObject.Find( strGo + "/FontBG" );

					if( go != null )
						go.SetActive( false );
				}
			}
			else
			{
				goSTGo.go.SetActive(false);
			}
		}
	}

	private void SetGirlSide(int iSide)
	{
		GameObject goGirl = GameObject.Find("tugirl");
		
		switch (iSide)
		{
		case 1:
			AMisc.SetImage(goGirl, _textGirlL);
			break;
			
		default:
			AMisc.SetImage(goGirl, _textGirlR);
			break;
		}
	}

	/// <summary>
	/// Zero means "keep the current position", so a page cannot place the girl exactly at the
	/// origin.
	/// </summary>
	private void SetGirlPosition(Vector3 vec3Pos)
	{
		GameObject goGirl = GameObject.Find("tugirl");

		if (Vector3.zero != vec3Pos)
		{
			goGirl.transform.localPosition = new Vector3(vec3Pos.x, vec3Pos.y, vec3Pos.z);
		}
	}
	
	/// <summary>
	/// "up" slides the girl in from y -650 over 0.3 s, "down" moves her to y -650, and any other
	/// string is ignored.
	/// </summary>
	private void SetGirlTween(string strTween)
	{
		if (0 == strTween.Length)
		{
			return;
		}

		GameObject goGirl = GameObject.Find("tugirl");
		
		if (0 == strTween.CompareTo("up"))
		{
			iTween.MoveFrom(goGirl, iTween.Hash("y", -650f, "time", 0.3f));
		}
		else if (0 == strTween.CompareTo("down"))
		{
			iTween.MoveTo(goGirl, iTween.Hash("y", -650f, "time", 0.3f));
		}
	}

	/// <summary>
	/// Zero means "keep the current position", as it does for the girl.
	/// </summary>
	private void SetFingerPosition(Vector3 vec3Pos)
	{
		GameObject goFinger = GameObject.Find("finger");

		if (Vector3.zero != vec3Pos)
		{
			goFinger.transform.localPosition = new Vector3(vec3Pos.x, vec3Pos.y, vec3Pos.z);
		}
	}

	private void SetFingerRotation(Quaternion qua)
	{
		GameObject goFinger = GameObject.Find("finger");

		goFinger.transform.localRotation = qua;
	}

	/// <summary>
	/// The balloon is 66+iWide+text width wide and 86+text height high; type 1 with 300x60 text
	/// gives 556x146. The text x is -(width+iWide*iSide)/2, which is -55 for type 1. With the
	/// balloon at x 100, type 1's offset is 556-(100+55+256)=145, which puts the balloon at 245.
	/// </summary>
	private void SetGirlText(int iBalloonType, string strText, Vector3 vec3BalloonPos)
	{
		//-------------------------------------------------
		// textbg
		//-------------------------------------------------
		GameObject goTextbg = GameObject.Find("tugirl/textbg");
		
		int iSide = 1;
		int iWide = 0;
		int iHigh = 40;

		GameObject goTail = GameObject.Find("tugirl/textbg/tail");
		if (null != goTail)
		{
			// The tail is hidden for every balloon type.
			goTail.SetActive(false);
		}

		switch (iBalloonType)
		{
		case 0:		// E_BALLOON_TYPE.RIGHT_DOWN:
			break;
			
		case 1:		// E_BALLOON_TYPE.LEFT_DOWN:
			iSide = -1;
			iWide = 190;
			break;
			
		case 2:		// E_BALLOON_TYPE.LEFT_UP:
			iWide = 120;
			break;
		}

		T3DynamicFont dynaFont = AMisc.SetTextDynamic("textbg/font", strText);
		exSpriteBorder goBalloon = GameObject.Find("textbg").GetComponent<exSpriteBorder>();
		
		goBalloon.width = 66 + iWide + dynaFont.GetLineWidth();
		goBalloon.height = 46 + iHigh + dynaFont.GetLineHeight();
		
		// 텍스트 우측부터
		dynaFont.transform.localPosition = new Vector3(-((dynaFont.GetLineWidth() + (iWide * iSide)) * 0.5f), dynaFont.GetLineHeight() + iHigh, dynaFont.transform.localPosition.z);
		
		dynaFont.text = strText;
		dynaFont.Commit();

		float xrOffset = 0;

		switch (iBalloonType)
		{
		case 0:		// E_BALLOON_TYPE.RIGHT_DOWN:
			break;
			
		case 1:		// E_BALLOON_TYPE.LEFT_DOWN:
			// Type 2 example with the same 300-wide text: width 486, text x -210, offset
			// -(486+(100-210))=-376, so the balloon sits at -276.
			xrOffset = goBalloon.width - (vec3BalloonPos.x - dynaFont.transform.localPosition.x + ((512 / 2)));
			break;
			
		case 2:		// E_BALLOON_TYPE.LEFT_UP:
			xrOffset = -((goBalloon.width) + (vec3BalloonPos.x + dynaFont.transform.localPosition.x));
			break;
		}
		goTextbg.transform.localPosition = new Vector3(vec3BalloonPos.x + xrOffset, vec3BalloonPos.y, vec3BalloonPos.z);
	}
}
