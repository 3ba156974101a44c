/*
 * Creates one persistent T3Push object and asks the native plugin to register for push messages.
 * It then polls every 0.1 seconds until the plugin reports a non-empty device ID, and calls the
 * stored callback once.
 */
using UnityEngine;
using System.Collections;

public class T3PushMessage : MonoBehaviour 
{
	public delegate void _onRegister();	
	static _onRegister _delegateOnRegister = null;
	static T3PushMessage _this = null;
	static AndroidJavaObject _plugin = null;
 
	
	static public void Init()
	{
		Debug2.Log(">>>> T3PushMessage.Init >> ");
		if(GameObject.Find( "T3Push" ) != null)
		{
			return;
		}
		GameObject go = new GameObject();
		go.name = "T3Push";
		_this = go.AddComponent<T3PushMessage>();
		DontDestroyOnLoad(go);		
	}
	
	static public void	Register(_onRegister delegateOnRegister)
	{
		_delegateOnRegister = delegateOnRegister;
		// Relies on Init having created the component first.
		_this.Register();		
	}
	
	public void	Register()
	{
		Debug.Log("**********************push");
		T3LinePlugin.PushRegister();
		StartCoroutine(WaitingRegister());
	}
	
	IEnumerator WaitingRegister()
	{
		while (GetID() == null) {
			yield return new WaitForSeconds(0.1f);
		}
		
		if(_delegateOnRegister != null)
			_delegateOnRegister();	
		// Cleared so the callback runs once per registration.
		_delegateOnRegister = null;			
	}
	
	static public void UnRegister()
	{
		T3LinePlugin.PushUnRegister();
	}
	
	static public string GetID()
	{			
		string strId = T3LinePlugin.GetDeviceID();
		// An empty ID means registration has not finished and is reported as null.
		if(strId.Length > 0)
			return strId;
		
		return null;
	}
}
