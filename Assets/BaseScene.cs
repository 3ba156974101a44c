using UnityEngine;
using System;
using System.Collections.Generic;

public class BaseScene : T3BaseTouchListener
{
	public static LoginNet _loginNet = null;
    public virtual void OnPreDestroy(GameObject goParent)
	{
		if(null != goParent)
		{
			TweenOut(goParent);
		}
    }
    public virtual void OnDestroy()
    {
		if(_bAppQuit)
		{
			return;
		}
		
		if(null != _goRoot)
		{
			T3ButtonManager scr = _goRoot.GetComponent<SRoot>().GetComponent<T3ButtonManager>();
			scr.RemoveSceneListener(this);
		}
	}
	
	public virtual void OnApplicationQuit()
	{
		_bAppQuit = true;
	}
	
    public virtual void OnBecameInvisible() { }
    public virtual void OnBecameVisible() { }
    public virtual void OnApplicationFocus(bool bPause) { }
    public virtual void OnApplicationPause(bool bPause) { }

    public override void Awake()
    {
		name = name.Replace("(Clone)", string.Empty);
				
		if(null == _goRoot)
			_goRoot = GameObject.Find("SRoot");

		T3ButtonManager scr = _goRoot.GetComponent<T3ButtonManager>();
		scr.AddSceneListener(this);
	}
	
	public virtual void SetPreStartParams( params System.Object[] aParam )
	{
		_aoParam = aParam;
	}
	
	protected virtual void PreStart( System.Object[] aoParam) { }
	
	public override void Start()
	{	
		PreStart( _aoParam );
		
		if((SharedData.dicScenes != null) && SharedData.dicScenes.ContainsKey(this.name))
		{
			int _nViewType = SharedData.dicScenes[this.name];
			_loginNet._kProxyCache.RequestCheckScene(Defines.E_SERVICE.CACHE, _nViewType);
		}
    }
	
	public virtual void BackStart()
	{
		if(_loginNet != null)
		{
			_loginNet.SetScene(this);
		}
		_bLockTouch = false;
	}
	
    public virtual void Update() { }

    public virtual void Request(int iRequestState, params System.Object[] aParam)
    {
        _aParam = aParam;
        _iRequestState = iRequestState;
    }
	
	public void RequestBuyItem( byte _byServiceType_, int nStoreItemID, int nLenUserData, byte[] pchUserData )
	{
		if( !_loginNet._socket.IsConnected() )
		{
			return;
		}
		AMisc.Progress(true, true);
		
		_loginNet._kProxyCache.RequestBuyItem2(_byServiceType_, nStoreItemID, nLenUserData, pchUserData);
	}
	
	public void RequestUseItem( byte _byServiceType_, short iInvenSlotID, int nLenUseInfo, byte[] pchUseInfo )
	{	
		if( !_loginNet._socket.IsConnected() )
		{
			return;
		}
		AMisc.Progress(true, true);
		_loginNet._kProxyCache.RequestUseItem( _byServiceType_, iInvenSlotID, nLenUseInfo, pchUseInfo );
	}
	
	public string GetName()
	{
		return name;	
	}
	
	#region HELPER
	protected const int SCENE_MOVE_POS_X = 1300;
	private static T3Toast _toast;
	
	public const float TWEEN_TIME = 0.2f;
	public const float TWEEN_DELAY = 0.2f;
	
	protected	object[]	_aoParam;
	
	public	static GameObject	_goRoot;
	public	static bool	_bAppQuit = false;
	
	[HideInInspector]
	public	bool	_bLockTouch;
	[HideInInspector]
	public	int		_iRequestState;
	public	object[]	_aParam;
	protected List<System.Object>	_listParam = new List<object>();
	
	public static void Toast( string strTemp, float fSec = 3 )
	{		
		#if(TRIAL_VERSION)
		#else
		Debug2.Log(">>>> Toast >> " + strTemp);
		
		if(null == _toast)
        _toast = GameObject.Find("Toast").GetComponent<T3Toast>();

		_toast.Message( strTemp, fSec );
		_toast.Show();
		#endif
	}
	
	public static void ToastHide()
	{
		if(null == _toast)
        _toast = GameObject.Find("Toast").GetComponent<T3Toast>();

		_toast.Hide();
	}

	public virtual void TweenIn( GameObject goParent)
	{
		goParent.transform.localPosition = new Vector3(goParent.transform.localPosition.x - SCENE_MOVE_POS_X, goParent.transform.localPosition.y, goParent.transform.localPosition.z);
		this.gameObject.transform.localPosition = new Vector3(SCENE_MOVE_POS_X, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
		
		_bLockTouch = true;

		OnTweenInComplete(true);
	}

	public virtual void TweenOut( GameObject goParent, bool bDestroy = true)
	{
		goParent.transform.localPosition = new Vector3(goParent.transform.localPosition.x + SCENE_MOVE_POS_X, goParent.transform.localPosition.y, goParent.transform.localPosition.z);

		iTween.UpdateTime(goParent, iTween.Hash("time", TWEEN_TIME, "delay", TWEEN_DELAY, "oncompletetarget", goParent, "oncomplete", "OnTweenInComplete", "oncompleteparams", false));
		
		OnTweenOutComplete(bDestroy);
	}

	public virtual void OnTweenInComplete( bool bChild )
	{
		_bLockTouch = false;
	}

	public virtual void OnTweenOutComplete( bool bDestroy )
	{
		if(bDestroy)
		{
			GameObject.DestroyImmediate(this.gameObject);
		}
		else
		{
			this.gameObject.SetActive(false);
		}

		_bLockTouch = false;
	}

	#endregion
}
