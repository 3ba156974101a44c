/*
 * Acts as the persistent root scene. It initialises shared data and plugins, and runs a per-frame
 * loop that advances a client-side server clock, pings the cache service and finishes staged asset
 * loading. It also handles the login, reconnect and quit flow. Network callbacks arrive as
 * OnConnected, then ResponseLogin, then ResponseGameLogin, and OnDisconnected either reconnects
 * through Connect or shows a reconnect popup. Images are resolved from the persistent png folder,
 * an object pool or a web download: the delegate methods finish downloads and AsyncImageLoaded
 * applies the texture.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class SRoot : GameScene
{
	/// <summary>
	/// Pending attendance event id. Once it is positive and no tutorial is running, Update opens
	/// the attendance popup with it and resets it to 0.
	/// </summary>
	public static int	_iEventAttend	= 0;

	protected exSprite _sprBG;
	
	
	UnityEngine.Camera _cameraPopup;
	/// <summary>
	/// Together with _iQuit, this holds the Escape double-press state: _iQuit 1 means a first press
	/// armed quitting until this real time.
	/// </summary>
	float _fTimeQuit	= 0.0f;
	int _iQuit	= 0;
	
	/// <summary>
	/// Assigned in Awake. The static SendMessage and other scenes reach the instance through it, so
	/// it is null until Awake has run.
	/// </summary>
	public static SRoot _this;
	
	public static int _iLoginCount;
	/// <summary>
	/// Shared downloader that Update pumps every frame with this scene as its argument.
	/// </summary>
	public static WebCache.WebCacheManager _WebCacheManager	= new WebCache.WebCacheManager();
	public static ObjectManager.ObjectPool _objectPoolEmblem	= new ObjectManager.ObjectPool(1);
	public static ObjectManager.ObjectPool _objectPoolPhoto	= new ObjectManager.ObjectPool(1);
	PopupError _pError	= null;
	ViewportScale _ViewportScaleBase	= null;
	ViewportScale _ViewportScaleBG	= null;
	ViewportScale _ViewportScaleFore	= null;
	ViewportScale _ViewportScalePopup	= null;
	/// <summary>
	/// Real time from which Update counts whole elapsed seconds before adding them to
	/// SharedData.iServerTimeSec.
	/// </summary>
	public static float _fTimeLast	= 0.0f;

	/// <summary>
	/// Counts one-second clock steps in Update. At 90 it triggers a cache ping and a day-rollover
	/// check, then resets.
	/// </summary>
	int iKeepAlive;
	/// <summary>
	/// Day of month seen at the last rollover check. A value of 0 means not yet set, which
	/// suppresses the season-day increment until ResponseGameLogin fills it.
	/// </summary>
	int _iLastDay;
	/// <summary>
	/// Delayed messages queued by the static SendMessage and delivered by UpdateSendMessage.
	/// </summary>
	List<STMSG> _listMsg	= new List<STMSG>();
	public List<T3BaseTouchListener> _listener	= new List<T3BaseTouchListener>();
	
	public override void OnApplicationQuit()
	{
		// Sockets are closed first, before the camera, sound, Lua, script and billing resources
		// are released.
		ClientSocketManager.DisconnectAll(); 
		
		//touch manager camera ¸®½ºÆ®¿¡¼­ »èÁ¦
		GetComponent<T3ButtonManager>().RemoveCamera(_cameraPopup);
		
		ASound.ReleaseAsset();

		T3Lua.Instance.Release();
		
		CalvavexVMInterface.TeamColorScript.Instance.Release();
		
		InappBilling.Instance.Release();
		
		base.OnApplicationQuit();
	}
	
	long _lPauseTick	= 0;
	bool _bLoseApp	= false;
	int _iPauseServerTime	= 0;
	
	public override void OnApplicationPause(bool bPause) 
	{
		if( bPause )
		{
			// While _bLoseApp is true, Update stops advancing the server clock.
			_bLoseApp	= true;
			
			if( SharedData.iServerTimeSec != 0 )
			{
				_lPauseTick	= DateTime.Now.Ticks;
				_iPauseServerTime	= SharedData.iServerTimeSec;
			}

			if( Growthy.Growthy.isStarted() )
			{
				Growthy.Growthy.stop();
			}
		}
		else
		{
			if( _bLoseApp )
			{
				_bLoseApp	= false;
				if( SharedData.iServerTimeSec != 0 )
				{
					// Resetting the anchor to now means the time spent in the background is never
					// added to iServerTimeSec; counting resumes from the moment of return.
					_fTimeLast = Time.realtimeSinceStartup;
				}

				if( Growthy.Growthy.isInitialized() && !Growthy.Growthy.isStarted() )
				{
					Growthy.Growthy.start();
				}

				// Login is restarted only if a login was in progress and the plugin's activity
				// name contains the given string.
				if( T3LinePlugin.IsProcessLogin() )
				{
					// ÀÌÀü¿¡ ·Î±×ÀÎµÇ¾î ºÒ·¯¿À´Â°Å ½ÇÆÐÇÑ °æ¿ì ÀüÃ¼ ·Î±×¾Æ¿î
					if(T3LinePlugin.GetNameActivity().Contains("com.linecorp.LGFCMM.AndroidPlugin"))
					{
						T3LinePlugin.Login();
					}
				}

				Debug.Log("***CheckAuthorization***");

				//¿ÀÆä ÀüÈ¯½Ã Ä³½Ã ¿¬°á Ã¼Å©
				BaseScene._loginNet._kProxyCache.CheckAuthorization(Defines.E_SERVICE.CACHE);
			}
		}
		
	}

	// º¯È¯µÈ screenÀ» ±â¹Ý ¹üÀ§ÀÇ ratio ¼öÄ¡¸¦ ¾ò¾î¿Â´Ù.
	private IEnumerator FixScreen()
	{
		// Requires an object named "Round Camera". Init runs immediately and TypeB runs only after
		// the frame has finished rendering.
		ViewportScale _ViewportScale	= GameObject.Find("Round Camera").GetComponent<ViewportScale>();
		_ViewportScale.Init();
		yield return new WaitForEndOfFrame();
		_ViewportScale.TypeB();
	}

	public override void Awake()
	{
		base.Awake();
		_this = this;

		// SharedData and StringData must be initialised before the Init coroutine starts, because
		// Init reads StringData.dicNetworkMsg.
		SharedData.Init();
		StringData.Init();
		
		StartCoroutine( Init() );
	}
	
	public override void Start()
	{
		base.Start();
		AMiscGame.Init();

		// growthy plugin ÃÊ±âÈ­ ¹× start
		FBPlugin.instance.init();
		GrowthyPlugin.instance.InitGrowthy();
	}

	// gcd: Ã÷°øÁ¦¼ö LCD: ÃÖ´ë °øÅë¹è¼ö
	int GCD(int num1, int num2)
	{
		int result = 0;

		int min = num1<num2 ? num1 : num2;
		int max = num1>=num2 ? num1 : num2;
		
		for(result = 1; result<max*min; result++)
		{
			if(result % min == 0 && result % max == 0)
				break;
			
		}
		
		return result;
	}

	int LCM(int num1, int num2)
	{
		int result = 0;

		int min = num1<num2 ? num1 : num2;
		int max = num1>=num2 ? num1 : num2;

		for(result = min; result>1; result--)
		{
			if(max % result == 0 && min % result ==0)
				break;
		}

		return result;

	}
	
	private IEnumerator Init()
	{
		Application.targetFrameRate = 40; 
		
		Input.multiTouchEnabled = false;
		
		iTween.Init( gameObject );

		// The Lua install runs before the StringData install data is cleared and reloaded.
		T3Lua.Instance.Install();	
		
		StringData.ClearInstall();
		StringData.LoadInstall();

		// Create the cameraPopup
		_cameraPopup = GameObject.Find("Popup Camera").GetComponent<UnityEngine.Camera>();
		// Registers the popup camera with the button manager so touches on popups are handled;
		// OnApplicationQuit removes it again.
		GetComponent<T3ButtonManager>().AddCamera(_cameraPopup);

		// A root that is already set is kept, and the lookup by name happens only when none
		// exists.
		if( null == BaseScene._goRoot )
		{
			BaseScene._goRoot = GameObject.Find("SRoot");
		}

		
		
		// Toast
		GameObject goPrefab      = (GameObject)Resources.Load("Prefab/Toasts/Toast");
		GameObject goToast       = (GameObject)Instantiate(goPrefab);
		// The toast is parented under this object at a fixed offset.
		T3BaseObject.SetParent( goToast, gameObject, new Vector3(0,-160,-980) );
		goToast.name             = "Toast";
		
		DefaultPhoto();
		
		// Network messages are looked up with ContainsKey, so a table without entry 1 just skips
		// the patch text.
		if( StringData.dicNetworkMsg.ContainsKey( 1 ) )
		{
			AMisc.SetTextDynamic("Patch/font", StringData.dicNetworkMsg[1].GetDesc());
		}

		yield return null;
	}
	
	public override void Update()
	{
		base.Update();

		UpdateSendMessage();

		if(SharedData.iServerTimeSec != 0 && !_bLoseApp)
		{
			// Worked example: 2.3 s elapsed adds 2 to the server time and sets the anchor to now
			// minus 0.3, so the fraction carries into the next step instead of being lost.
			float fTimeSec = Time.realtimeSinceStartup - _fTimeLast;
			if( 1 <= fTimeSec )
			{
				iKeepAlive++;
				SharedData.iServerTimeSec += (int)Mathf.Floor( fTimeSec );
				_fTimeLast = Time.realtimeSinceStartup - ( fTimeSec - ((int)Mathf.Floor( fTimeSec )) );
				// A network error popup is shown only while _pError is null, which prevents
				// stacking popups.
				if( !_bLoseApp && !AMisc.GetIsNetworkAvailable() && _pError == null )
				{
					// ³×Æ®¿öÅ©°¡ Â¥¸£´Â ÇöÀç
					_pError = (PopupError)PopupError.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK);
					_pError.SetError(10001);
				}
			}
			
			
		}
		
		int iKeepTime	= 90;
		if( iKeepAlive == iKeepTime)
		{
			iKeepAlive	= 0;
			
			if( BaseScene._loginNet._kProxyCache != null )
			{
				BaseScene._loginNet._kProxyCache.Ping( Defines.E_SERVICE.CACHE );
			}
			
			T3Time cTime = new T3Time(SharedData.iServerTimeSec);
			int iToday = cTime.GetDate(true).Day;
			// Example: with _iLastDay 14 and today 15, iDayOfSeason is incremented and _iLastDay
			// becomes 15.
			if( _iLastDay != iToday && _iLastDay != 0 )
			{
				SharedData.stTeamInfo.iDayOfSeason++;
				_iLastDay	= iToday;
			}
		}

		if( 0 < _iEventAttend && false == STutorial.IsRun() )
		{
			EventAttend.InstantiatePrefab(BaseScene._goRoot, _iEventAttend);
			_iEventAttend	= 0;
		}
		
		UpdateKey();
		
		_WebCacheManager.Update(this);
		
		
		ClientSocketManager.Check();

		//StringData
		if(StringData._bProcessLoading)
		{
			if(StringData._bStartLoading)
			{
					// The completion flag and index are reset before LoadEach, so a completion
					// left from an earlier run cannot end this one.
					StringData._bCompleteLoading	= false;
					StringData._iCurrLoading	= 0;
					StringData.LoadEach(StringData._iCurrLoading);
					// ¿Àµðµµ asset ·Îµù
					ASound.InstallAssetBundle();
					AMiscGame.InstallAssetBundle();
					AMiscGame._iCompleteAsyncLoad	= 0;
					
					StringData._bStartLoading	= false;
					
					if( StringData.dicNetworkMsg.ContainsKey( 301 ) )
					{
						AMisc.SetTextDynamic("Patch/font", StringData.dicNetworkMsg[301].GetDesc());
					}

					// Both coroutines return at once when their bundle file is absent.
					StartCoroutine(DeleteAssetBundle());

					StartCoroutine(JsonTestAssetBundle());
			}

			if( StringData._bCompleteLoading )
			{
				
				AMiscGame._iCompleteAsyncLoad	= 0;
				
				// External Lua is loaded only after the staged loading completes, just before the
				// patch text is cleared and the process flag is dropped.
				T3Lua.Instance.LoadLuaFromExternal();	
				
				AMisc.SetTextDynamic("Patch/font", "");
				StringData._bProcessLoading	= false;

				for(int i = 0, n = T3Lua.GetInt("Item_count"); i < n ; ++i)
				{
					if(T3Lua.GetInt("Item",i,0) == 91064)
					{
						Debug2.Log("SRoot Update _iSellType: " + T3Lua.GetInt("Item",i,4) + " inappphuchis: " + T3Lua.GetString("Item",i,13) + " bLoadItem: " + T3Lua.Instance._bLoadItem );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Delivers at most one due message per frame. RemoveAt followed by break avoids skipping the
	/// entry that shifts into index i, so two messages due in the same frame go out on consecutive
	/// frames.
	/// </summary>
	private void UpdateSendMessage()
	{
		for( int i = 0;i < _listMsg.Count;i++ )
		{
			STMSG	stMsg	= _listMsg[i];
			if( stMsg.fTime <= Time.realtimeSinceStartup )
			{
				try
				{
					// A target that was not found when the message was queued is dropped silently,
					// and an exception thrown by the receiver is logged; either way the entry is
					// still removed.
					if( null != stMsg.gameobject )
					{
						stMsg.gameobject.SendMessage( stMsg.strFunction, stMsg.objValue );
					}
				}
				catch(Exception ex)
				{
					Debug2.Log(ex);
				}
				
				_listMsg.RemoveAt(i);
				break;
			}
		}
	}
	
	/// <summary>
	/// Reads the file list "del.txt" from an optional platform-specific bundle and deletes each
	/// listed file under the persistent data path.
	/// </summary>
	public IEnumerator DeleteAssetBundle()
	{
		string strFileDelete	= string.Format("{0}/delete.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName());
		if(File.Exists(strFileDelete))
		{
			WWW wwwAsset = new WWW(string.Format("file:///{0}", strFileDelete));
			// Polls each frame until the local file load completes.
			while (!wwwAsset.isDone)
			{
				yield return new WaitForEndOfFrame();
			}

			TextAsset text = (TextAsset)wwwAsset.assetBundle.Load("del.txt");
			var ms = new MemoryStream(text.bytes); 
			var sr = new StreamReader(ms); 

			string strFileName = sr.ReadLine();
			while( strFileName != null)
			{
				// Each line is concatenated to the persistent path without adding a separator.
				string strFile	= Application.persistentDataPath + strFileName;
				// Files resolving outside the persistent folder are left alone, as are files that
				// do not exist.
				if(IsInsidePersistentPath(strFile) && File.Exists(strFile))
				{
					File.Delete(strFile);
					Debug2.Log(">>>> delete file >> " + strFileName);
				}
				strFileName = sr.ReadLine();
			}
			
			sr.Close();
			// The reader is closed before the bundle is unloaded; Unload(true) also frees the
			// loaded text asset.
			wwwAsset.assetBundle.Unload(true);
		}
	}

	private static bool IsInsidePersistentPath(string strFile)
	{
		try
		{
			// A trailing separator is appended so that a base such as "/data/app/" does not also
			// match "/data/app2/x".
			string strBase	= Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(strFile).StartsWith(strBase, StringComparison.Ordinal);
		}
		catch(Exception)
		{
			// Any path that cannot be resolved counts as outside, so the file is kept.
			return false;
		}
	}

	/// <summary>
	/// Loads an optional JSON bundle and logs its two messages only when the "jsontester" field's
	/// string form equals "True".
	/// </summary>
	public IEnumerator JsonTestAssetBundle()
	{
		string strFileTest	= string.Format("{0}/jsontest.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName());
		if(File.Exists(strFileTest))
		{
			WWW wwwAsset = new WWW(string.Format("file:///{0}", strFileTest));
			while (!wwwAsset.isDone)
			{
				yield return new WaitForEndOfFrame();
			}

			TextAsset text = (TextAsset)wwwAsset.assetBundle.Load("jsontest.txt");
			JsonData jsonPlayer  = JsonMapper.ToObject(text.text);

			string  strJsonTest = jsonPlayer["jsontester"].ToString();
			if(strJsonTest.Equals("True"))
			{
				Debug2.Log(">>>> " + jsonPlayer["message"] + " >> " + jsonPlayer["test"]["message"]);
			}

			wwwAsset.assetBundle.Unload(true);
		}
	}
	
	/// <summary>
	/// One delayed message: its due real time, the resolved target object, the method name and a
	/// single argument.
	/// </summary>
	public class STMSG
	{
		public float fTime;
		public GameObject gameobject;
		public string	strFunction;
		public object	objValue;
	}
	
	/// <summary>
	/// fTimeMS is in milliseconds, so 1500 schedules delivery 1.5 s later. The target is resolved
	/// by name now, not at delivery time. This needs _this, so it must not be called before Awake.
	/// </summary>
	static public void SendMessage( float fTimeMS, string strGO, string strFunction, object obj )
	{
		STMSG	stMsg	= new STMSG();
		
		stMsg.fTime	= Time.realtimeSinceStartup + ( fTimeMS * 0.001f );
		stMsg.gameobject = GameObject.Find( strGO );
		stMsg.objValue	= obj;
		stMsg.strFunction	= strFunction;
		
		_this._listMsg.Add( stMsg );
	}
	
	void UpdateKey()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// ÀÔÀåÀÌ Àß¸ø°¡´ÔÀ¸·Î½á À§¿¡¼­ Ã³¸® ¾Ê°í staticÀÌ ¾Æ´Ñ ÇÑ¸ñ Âü Ã¼Å©ÇÏ´Â ÄÚµå·Î ¼öÁ¤(¿¹¿Ü Ã³¸®)
			if( false == STutorial._bRun && null != SMainMenu._this && SMainMenu._this.BackScene(true, true) )
			{
				return;
			}

			// First press shows a toast and arms a 3 s window. A second press inside that window
			// quits the app. A press after the window only disarms, so a further press is needed
			// to re-arm.
			switch( _iQuit )
			{
					case 0:
						
						if( StringData.dicNetworkMsg.ContainsKey( 101 ) )
						{
							Toast(StringData.dicNetworkMsg[101].GetDesc(), 3.0f);
						}
						_fTimeQuit	= Time.realtimeSinceStartup + 3.0f;
						_iQuit	= 1;
						
						break;
						
					case 1:
						
 						if( _fTimeQuit <= Time.realtimeSinceStartup )
						{
							_iQuit	= 0;
						}
						else
						{
							Application.Quit();
						}
						
						break;
			}
		}
	}

	public void OnConnected(int iType)
	{
		SIntro._this.SetText(StringData.dicNetworkMsg[5].GetDesc());

		// PlayerPrefs.GetInt returns 0 when the key is missing; guest accounts read their own ID
		// and token keys, and every other type uses the shared ones.
		LoginNet.E_USERTYPE		_eUserType	= (LoginNet.E_USERTYPE) PlayerPrefs.GetInt("USERTYPE");
		string					_strUserID	= "";
		string					_strToken	= "";

		switch(_eUserType)
		{
			default: _strUserID		= PlayerPrefs.GetString("ID","");
					 _strToken		= PlayerPrefs.GetString("TOKEN","");
				     break;
				
			case LoginNet.E_USERTYPE.GUEST: _strUserID			= PlayerPrefs.GetString("ID_GUEST","");
					                        _strToken		= PlayerPrefs.GetString("TOKEN_GUEST", "");
					                        break;
		}
		
		Debug2.Log( string.Format(">>>> OnConnected >> {0}, {1}, {2}", _eUserType, LoginNet.GetMarket(), _strUserID) );
		
		_eUserType	= LoginNet.E_USERTYPE.LINE;
	
		byte[] _StrUserIDBuffer = AMisc.StringToByte(_strUserID);
		
		byte[] _StrToken = AMisc.StringToByte(_strToken);
		
		byte _byMarket = LoginNet.GetMarket();
		
		// The emblem key sent is the byte form of an empty string.
		byte[] strEmblemKey	= AMisc.StringToByte(string.Empty);
		
		BaseScene._loginNet._kProxy.RequestLoginEx(Defines.E_SERVICE.LOGIN, _StrUserIDBuffer.Length, _StrUserIDBuffer, _StrToken.Length, _StrToken, strEmblemKey.Length, strEmblemKey, (byte)_eUserType, _byMarket, 0);
	}
	
	public void OnDisconnected()
	{
		// Returns early while the app is quitting, so no toast or reconnect is attempted.
		if( BaseScene._bAppQuit )
		{
			// Àá±ñ °ÔÀÓÀ» ³¡³»±â À§ÇØ ÇØµû ½ÇÇàÇÒ ¶§´Â ³Ñ¾î°£´Ù.
			return;
		}
		
		string strSceneName	= BaseScene._loginNet.GetScene().name;
		if( null == strSceneName )
		{
			return;
		}
		
		// On the intro scene, a disconnect shows a toast and hides the progress indicator.
		// Elsewhere it schedules either a reconnect or a popup.
		if( null != SIntro._this )
		{
			Toast(StringData.dicNetworkMsg[33].GetDesc(), 3.0f);
			// ¿¬°á¾ÈµÇ¸é ÀÎÆ®·Î·Î !!
			AMisc.Progress(false, true);
		}
		else
		{
			// Repeats the day-rollover check from Update.
			T3Time cTime = new T3Time(SharedData.iServerTimeSec);
			int iToday = cTime.GetDate(true).Day;
			if( _iLastDay != iToday && _iLastDay != 0 )
			{
				SharedData.stTeamInfo.iDayOfSeason++;
				_iLastDay	= iToday;
			}
			
			// The compulsory-reconnect flag is one-shot: it is cleared, then Connect runs after 1
			// s. Invoke calls by name, so renaming Connect or ShowPopupReconnect breaks these
			// calls.
			if(T3Loading._this._bCompulsionReconnect)
			{
				T3Loading._this._bCompulsionReconnect	= false;
				Invoke("Connect", 1.0f);
			}
			else
			{
				Invoke("ShowPopupReconnect", 1.0f);
			}
		}
	}

	public void Connect()
	{
		string		_ip		= SharedData.stAuthLine.GAMESERVER_ADDRESS;
		int			_port	= SharedData.stAuthLine.GAMESERVER_PORT;

		string[] strIp		= _ip.Split('.');
		// Only an address that splits into four parts is compared. Two specific addresses set the
		// label to REAL or ALPHA, and any other address leaves strLoginServer unchanged.
		if( 4 == strIp.Length )
		{
			
			if( 0 == strIp[0].CompareTo( "203" ) &&
				0 == strIp[1].CompareTo( "0" ) &&
				0 == strIp[2].CompareTo( "113" ) &&
				0 == strIp[3].CompareTo( "10" ) )
			{
				SharedData.strLoginServer	= "REAL";
			}
			else if( 0 == strIp[0].CompareTo( "203" ) &&
					0 == strIp[1].CompareTo( "0" ) &&
					0 == strIp[2].CompareTo( "113" ) &&
					0 == strIp[3].CompareTo( "20" ) )
			{
				SharedData.strLoginServer	= "ALPHA";
			}
		}
		
		BaseSock.eIPType	eType	= BaseSock.eIPType.IPv4;
		// GetHostIP may rewrite both the address and the IP type through ref before the socket is
		// opened.
		AMisc.GetHostIP(ref _ip, ref eType);
		
		// The new socket's connect, disconnect and receive callbacks all route to
		// BaseScene._loginNet.
		BaseScene._loginNet._socket = ClientSocketManager.Connect(SIntro.strSocket, _ip, _port ,eType, new ClientSocket._delegateConnected(BaseScene._loginNet.OnConnected),
			new ClientSocket._delegateDisconnected(BaseScene._loginNet.OnDisconnected),
				new ClientSocket._delegateReceive(BaseScene._loginNet.OnReceive));
		
		AMisc.Progress(false, true);
		
		
	}

	void ShowPopupReconnect()
	{
		AMisc.Progress(false, true);
		// The popup is created only if no reconnect popup and no error popup are present.
		if( null == GameObject.Find("PopupReconnect") && null == _pError )
		{
			PopupReconnect.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK);
		}
	}
	
	public void ResponseLogin(int lResult, int _LenToken, byte[] _pLoginToken)
	{
		UnityEngine.Debug.Log("Call ResponseLogin....");

		// While the team-creation scene exists, the response only closes the reconnect popup and
		// nothing else is processed.
		if (null != STeamCreate._this)
		{
			PopupReconnect.Close();
			return;
		}

		if (lResult == 0)
		{
			// On result 0, game login is requested from the cache service and Lua data is
			// installed. Push settings are then applied with OnRegister as the callback.
			BaseScene._loginNet._kProxyCache.RequestGameLogin( Defines.E_SERVICE.CACHE );

			AMiscGame.InstallSceneLua();
			AMiscGame.InstallUniformList();
			AMiscGame.InstallAdviceLua();

			int iPush	= SSetting.GetPrefPush();
			
			SSetting.SetPush(iPush, OnRegister);
			
			Debug2.Log(">>>> SSetting.SetPush >> " + iPush);
			
		}
		else
		{
			AMisc.Progress(false, true);
			if ( null != SIntro._this )
			{
				ClientSocketManager.DisconnectAll(); 
				Toast(StringData.GetStringFromGameText( T3Lua.GetString("AUTH_FAIL") ), 3.0f);
				SIntro._this.SetState(SIntro.E_STATE.S50_LOGIN);
				
				// For results 22, 23 and 24 the plugin session is also logged out, after the
				// return to the login state.
				if(lResult == 22 || lResult == 23 || lResult == 24)
				{
					T3LinePlugin.Logout(SharedData.stAuthLine.bAuthIsLine);
				}
			}
			else
			{
				// Off the intro scene, any failure returns to the intro.
				SIntro.GoIntro();
			}
		}

	}

	public static void OnRegister()
	{
		{
			// Sends the push ID together with Application.systemLanguage cast to a byte.
			byte[] _byId	= AMisc.StringToByte(T3PushMessage.GetID());
			BaseScene._loginNet._kProxyCache.RequestPushTokenInfo( Defines.E_SERVICE.CACHE, _byId.Length, _byId, (byte)Application.systemLanguage);
			Debug2.Log(">>>> OnRegister.PushToken >> " +T3PushMessage.GetID());

		}
	}

	public void GoHome()
	{
				// Loads SHome, then builds the main menu from its prefab under the root object and
				// initialises it.
				AMisc.LoadLevelChange("SHome", false);

				GameObject goSMainMenu	= (GameObject)Instantiate( (GameObject)Resources.Load("Prefab/SMainMenu") );
				goSMainMenu.name = "SMainMenu";
				
				_vec3Temp	= new Vector3(0, 0, -800);
				T3BaseObject.SetParent(goSMainMenu, BaseScene._goRoot, _vec3Temp);
				
				SMainMenu script = goSMainMenu.GetComponent<SMainMenu>();
				script.Init();
	}
	public void ResponseGameLogin(int lResult, int lTime, byte byAbnormalState, List<Defines.STSeasonResults> listSeasonResults, int iGameType, int iGameLevel, byte byUpDown)
	{
		// The server time and clock anchor are reset together, and _iLastDay is seeded, so
		// Update's clock and rollover checks start from the server's time.
		SharedData.PredictedServerTimeInSec	= lTime;
		_fTimeLast	= Time.realtimeSinceStartup;
		_iLastDay	= new T3Time(SharedData.iServerTimeSec).GetDate(true).Day;
		
		StartCoroutine(CalvavexVMInterface.TeamColorScript.LoadTeamColorScript());

		// Abnormal reuse states open the dormant-reward popup. A normal state opens season results
		// only when the list is non-empty, and other values show nothing.
		switch( byAbnormalState )
		{
		    case (byte)Defines.E_REUSE_STATE.RECENT_WITHDRAWAL:
			case (byte)Defines.E_REUSE_STATE.REUSE_SUSPENSION:
			case (byte)Defines.E_REUSE_STATE.REUSE_WAITING_REL:
				DormantReward.InstantiatePrefab(gameObject, new System.Object[] { byAbnormalState });
				break;
				
			case (byte)Defines.E_REUSE_STATE.NORMAL:
				if( 0 < listSeasonResults.Count )
				{
					SeasonResults.InstantiatePrefab(gameObject, new System.Object[] { listSeasonResults, iGameType, iGameLevel, byUpDown });
				}
				break;
		}
		
		if( null != SIntro._this )
		{
			// On the intro scene, 0 goes home, NULL_CHARACTERINFO goes to team creation, and any
			// other result shows a toast with the code.
			if( 0 == lResult )
			{
				GoHome();
			}
			else if( (int)Defines.E_LoginResult.NULL_CHARACTERINFO == lResult )
			{
				AMisc.LoadLevelChange( "STeamCreate", false );
			}
			else
			{
				Toast("GameLogin Error " + lResult, 3.0f);
			}
		}
		else
		{
			AMisc.Progress(false, true);
			
			// À¯Àú¿¡°Ô ÇÒ´çµÈ BillingÁ¤º¸¸¦ ¿äÃ»ÇÑ´Ù.
			if( 0 != SharedData.stAuthLine.currency.Length )
			{
				SHome.RequestBillingInfo(SharedData.stAuthLine.location, SharedData.stAuthLine.currency);
			}	
			
			// After a reconnect, the current scene's pending request is replayed with its stored
			// state and parameters.
			BaseScene._loginNet.GetScene().Request( BaseScene._loginNet.GetScene()._iRequestState, BaseScene._loginNet.GetScene()._aParam );

			BaseScene._loginNet._kProxyCache.RequestPlayersInfo2( Defines.E_SERVICE.CACHE, (byte)0x03, 0, 0);
			// 0x00 ¸®½ºÆ®, 0x01 »ó¼¼ Á¤º¸ ¿äÃ», 0x02 ¼±¼ö ¸®½ºÆ® ¿äÃ», 0x03 ¸®½ºÆ® »ó¼¼Á¤º¸ µ¿½Ã ¿äÃ».
					
			BaseScene._loginNet._kProxyCache.RequestTeamBaseInfo2( Defines.E_SERVICE.CACHE, (byte)0x00);
			// 0x00 = team base info, 0x01 team humans info, 0x02 team base info, humans info ¸ðµÎ ¿äÃ».
			
			BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2( Defines.E_SERVICE.CACHE );
			BaseScene._loginNet._kProxyCache.RequestInvenTicketInfo(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec );

		}

		// Event info is requested on both the intro path and the reconnect path.
		BaseScene._loginNet._kProxyCache.RequestEventInfo(Defines.E_SERVICE.CACHE);
		
	}
	
	/// <summary>
	/// Completion callback for SetImageByWeb downloads. It returns false while unfinished or on
	/// error, otherwise loads the cached png into every non-null user object.
	/// </summary>
	public bool delegateProcess( WebCache.WebCacheBase cacheBase )
	{
		if( cacheBase.isDone == false )
		{
			return false;
		}
		
		string strError	= cacheBase.error;
		
		if(strError != null)
		{
			AMisc.Progress(false, true);
			Resources.UnloadUnusedAssets();
			return false;
		}
		
		GameObject go	= null;
		for( int i = 0;i < cacheBase.GetUserObjects().Length;i++ )
		{
			go	= (GameObject)cacheBase.GetUserObjects()[i];
			if( null == go )
			{
				continue;
			}

			string strCache	= Application.persistentDataPath + "/png/" + cacheBase.filename;
			if( File.Exists(strCache) )
			{
				ObjectManager.ObjectBase _ObjectManager = new ObjectManager.ObjectBase(null);
				_ObjectManager.AsyncLoadTexture( go, strCache, TextureFormat.ARGB4444, AsyncImageLoaded );
			}
			else
			{
				
			}
		}

		Resources.UnloadUnusedAssets();
		return true;
	}
	
	void DefaultPhoto()
	{
		_texPhotoB	= (Texture2D)Resources.Load("Images/New/Common/default_b");
		_texPhotoS	= (Texture2D)Resources.Load("Images/New/Common/default_s");
	}
	
	Texture2D _texPhotoB;
	Texture2D _texPhotoS;
	
	public bool delegatePhoto( WebCache.WebCacheBase cacheBase )
	{
		if( cacheBase.isDone == false )
		{
			Resources.UnloadUnusedAssets();
			return false;
		}
		
		GameObject go	= null;
		string strError	= cacheBase.error;
	
		if( strError != null )
		{
			for( int i = 0;i < cacheBase.GetUserObjects().Length;i++ )
			{
				go	= (GameObject)cacheBase.GetUserObjects()[i];
				if( null == go )
				{
					continue;
				}
				
				exSprite script = go.GetComponent<exSprite>();
				// When the file name's second character is 'b' the big default texture is applied;
				// otherwise the small one is.
				if(cacheBase.filename.ToCharArray()[1].CompareTo('b') == 0)
				{
					script.renderer.material.mainTexture = _texPhotoB;
				}
				else
				{
					script.renderer.material.mainTexture = _texPhotoS;
				}
				script.Commit();
			}
			
			Resources.UnloadUnusedAssets();
			return false;
		}
		
		// On success each non-null user object is loaded through the photo pool from the png
		// folder.
		for( int i = 0;i < cacheBase.GetUserObjects().Length;i++ )
			{
				go	= (GameObject)cacheBase.GetUserObjects()[i];
				if( null == go )
				{
					continue;
				}

				_objectPoolPhoto.AsyncLoadTexture(go, Application.persistentDataPath + "/png/", cacheBase.filename, TextureFormat.ARGB4444, AsyncImageLoaded);
			}

		Resources.UnloadUnusedAssets();
		return true;
	}
	
	/// <summary>
	/// Same flow as delegatePhoto, but on error the target images are left unchanged rather than
	/// set to a default.
	/// </summary>
	public bool delegateEmblem( WebCache.WebCacheBase cacheBase )
	{
		if( cacheBase.isDone == false )
		{
			Resources.UnloadUnusedAssets();
			return false;
		}
		
		GameObject go	= null;
		string strError	= cacheBase.error;

		if( strError != null )
		{
			Resources.UnloadUnusedAssets();
			return false;
		}
		
		for( int i = 0;i < cacheBase.GetUserObjects().Length;i++ )
		{
			go	= (GameObject)cacheBase.GetUserObjects()[i];
			if( null == go )
			{
				continue;
			}
			
			_objectPoolEmblem.AsyncLoadTexture(go, Application.persistentDataPath + "/png/", cacheBase.filename, TextureFormat.ARGB4444, AsyncImageLoaded);
		}

		Resources.UnloadUnusedAssets();
		return true;
	}

		
	
	public void AsyncImageLoaded(GameObject go, object resourceObject)
	{
		// Applies the loaded texture to the object, then frees unused assets.
		AMisc.SetImage( go, (Texture2D)resourceObject, false);
		Resources.UnloadUnusedAssets();
	}

	public void SetImageByWeb(GameObject go, string strPath, string strFileName, string strUrl)
	{
		if( null == go )
		{
			return;
		}
		
		// A png already in the persistent cache loads directly; otherwise it is downloaded and
		// delegateProcess loads it afterwards.
		string strCache	= Application.persistentDataPath + "/png/" + strFileName;
		if( File.Exists(strCache) )
		{
			ObjectManager.ObjectBase _ObjectManager = new ObjectManager.ObjectBase(null);
			_ObjectManager.AsyncLoadTexture( go, strCache, TextureFormat.ARGB4444, AsyncImageLoaded );
		}
		else
		{
			_WebCacheManager.AddWebCache( strPath, strUrl, strFileName, delegateProcess, go );
			
		}
	}
	
	public void SetImageByWebPool(GameObject go, string strPath, string strFileName, string strUrl)
	{
		if( null == go )
		{
			return;
		}
		// Checks the emblem pool key first, then the disk cache, and only then downloads with
		// delegateEmblem as the callback.
		if( _objectPoolEmblem.IsKey(strFileName) )
		{
			_objectPoolEmblem.AsyncLoadTexture( go, Application.persistentDataPath + "/png/", strFileName, TextureFormat.ARGB4444, AsyncImageLoaded );
		}
		else
		{
			string strCache	= Application.persistentDataPath + "/png/" + strFileName;
			if( File.Exists(strCache) )
			{
				_objectPoolEmblem.AsyncLoadTexture( go, Application.persistentDataPath + "/png/", strFileName, TextureFormat.ARGB4444, AsyncImageLoaded );
			}
			else
			{
				_WebCacheManager.AddWebCache( strPath, strUrl, strFileName, delegateEmblem, go );
				
			}
		}
	}
	
	public void SetPhotoByWeb(string strPath, string strFileName, string strUrl, GameObject go)
	{
		bool bDefault	= false;
		// The name needs at least four characters. For example, "xb0.png" has '0' and '.' at
		// positions 2 and 3, so the big default image is used and nothing is loaded or downloaded.
		if(strFileName.ToCharArray()[2] == '0' && strFileName.ToCharArray()[3] == '.')
			bDefault	= true;
		
		if(bDefault == true)
		{
			string path = null;
			if(strFileName.ToCharArray()[1].CompareTo('b') == 0)
				path	= "default_b";
			else
				path	= "default_s";
			AMisc.SetImage( go, "Images/New/Common/" + path, false );
			return;
		}
		
		string strCache	= Application.persistentDataPath + "/png/" + strFileName;
		if( File.Exists(strCache) )
		{
			_objectPoolPhoto.AsyncLoadTexture( go, Application.persistentDataPath + "/png/", strFileName, TextureFormat.ARGB4444, AsyncImageLoaded );
		}
		else
		{
			_WebCacheManager.AddWebCache( strPath, strUrl, strFileName, delegatePhoto, go );
		}
	}
	
	public void SetIntroBG( string strName )
	{
		// All three background setters share this lazy lookup of "SRoot/BG".
		if( null == _sprBG )
		{
			_sprBG	= GameObject.Find("SRoot/BG").GetComponent<exSprite>();
		}
		AMisc.SetImage(_sprBG, strName, false);
	}
	
	public void SetBG( string strName )
	{
		if( null == _sprBG )
		{
			_sprBG	= GameObject.Find("SRoot/BG").GetComponent<exSprite>();
		}
		// The texture comes from SharedData.wwwAssetGirl's bundle, so that bundle must already be
		// loaded.
		AMisc.SetImage(_sprBG, (Texture2D) SharedData.wwwAssetGirl.assetBundle.Load(strName), false );
	}
	
	public void SetBGTrans()
	{
		if( null == _sprBG )
		{
			_sprBG	= GameObject.Find("SRoot/BG").GetComponent<exSprite>();
		}
		AMisc.SetImage(_sprBG, "Images/Common/transparency", false);
	}
	
	public void SetVisibleBG( bool bVisible )
	{
		// _sprBG must already have been found by one of the setters, because this method does not
		// look it up.
		_sprBG.gameObject.SetActive( bVisible );
	}
	
	public void ResponseMsg(string str)
	{
		
	}
	
	public void DidReceiveMemoryWarning(string msg)
	{
		Debug2.Log("DidReceiveMemoryWarning");
		// A memory warning only logs and runs a collection.
		MemoryUtil.GC();
	}
	
}
