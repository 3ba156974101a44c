/*
 * Static front end for the remote console: a Start method creates an SConsoleNetwork of type
 * APPLICATION, wires its delegates to the static handlers and starts local, host or client mode.
 * StartHost and StartClient also make sure a persistent GameObject with
 * RalneRiaRemoteConsoleComponent exists, whose Update calls SRemoteConsole.Update, which sends
 * profile data and pumps the network. Log calls and Unity's log callback feed SendLog,
 * SendException or HandleLogCallback, and every call does nothing while no Start method has run.
 * Registered commands are remembered and sent again each time a connection or local start
 * completes.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Collections.Generic;

namespace RalneRia
{
public static class SRemoteConsole
{		
////////////////////////////////////////////////////////////////////////////////
//RalneRiaRemoteConsole
	
    private static SConsoleNetwork _consoleNetwork = null;

	/// <summary>
	/// Skips SendLog and the Log wrapper frames, so the trace starts at the caller of Log.
	/// </summary>
	private const int DEFAULT_SKIP_STACK_FRAME_COUNT = 2;
	private const int DEFAULT_SKIP_STACK_FRAME_COUNT_ON_CALLBACK = 5;
	
	//for get profile
	private static int _frameCount = 0; 	
	private static float _accumulateTimeS = 0;	
    private static float _lastSendProfileTimeS { get; set; }
	
	/// <summary>
	/// Commands registered so far, sent again after each connect, accept or local start.
	/// </summary>
	private static List<string> _commandList = new List<string>();

    //for singleton
    private static GameObject _remoteConsoleGameObject = null;
	
////////////////////////////////////////////////////////////////////////////////
//Start
	public static SConsoleNetworkType consoleNetworkType = SConsoleNetworkType.LOCAL;
	
	public static void StartLocal()
    {
		consoleNetworkType = SConsoleNetworkType.LOCAL;
		
		// StartLocal skips the GameObject step, so Update is driven only by an existing component
		// or by the caller.
		_consoleNetwork = new SConsoleNetwork(SConsoleType.APPLICATION);
		_consoleNetwork.delegateOnReceiveSystemMessage = _DelegateOnReceiveSystemMessage;
		_consoleNetwork.delegateOnReceiveCommand = _DelegateOnReceiveCommand;
		_consoleNetwork.delegateOnNetwokrEvent = _DelegateOnNetworkEvent;
		_consoleNetwork.delegateOnSendLog = _DelegateOnSendLog;
		_consoleNetwork.StartLocal();
	}
	
	public static void StartHost(int connectPort_ = SConsoleNetworkUtil.DEFAULT_PORT)
	{
		_CheckRalneRiaRemoteConsoleGameObject();
		
		consoleNetworkType = SConsoleNetworkType.REMOTE;
		
		_consoleNetwork = new SConsoleNetwork(SConsoleType.APPLICATION);
		_consoleNetwork.delegateOnReceiveSystemMessage = _DelegateOnReceiveSystemMessage;
		_consoleNetwork.delegateOnReceiveCommand = _DelegateOnReceiveCommand;
		_consoleNetwork.delegateOnNetwokrEvent = _DelegateOnNetworkEvent;
		_consoleNetwork.delegateOnSendLog = _DelegateOnSendLog;
		// Each Start creates a new SConsoleNetwork and replaces the previous reference without
		// shutting it down.
		_consoleNetwork.StartHost(connectPort_);
	}
	
	public static void StartClient(string hostIP_, int connectPort_ = SConsoleNetworkUtil.DEFAULT_PORT)
	{
		_CheckRalneRiaRemoteConsoleGameObject();
		
		consoleNetworkType = SConsoleNetworkType.REMOTE;
		
		_consoleNetwork = new SConsoleNetwork(SConsoleType.APPLICATION);
		_consoleNetwork.delegateOnReceiveSystemMessage = _DelegateOnReceiveSystemMessage;
		_consoleNetwork.delegateOnReceiveCommand = _DelegateOnReceiveCommand;
		_consoleNetwork.delegateOnNetwokrEvent = _DelegateOnNetworkEvent;
		_consoleNetwork.delegateOnSendLog = _DelegateOnSendLog;
		_consoleNetwork.StartClient(hostIP_, connectPort_);	
	}
////////////////////////////////////////////////////////////////////////////////
	static void _CheckRalneRiaRemoteConsoleGameObject()
	{
		// An existing component in the scene is reused before a new GameObject is created, and the
		// object is kept across scene loads.
		if(null == _remoteConsoleGameObject)
		{
			RalneRiaRemoteConsoleComponent component = GameObject.FindObjectOfType(typeof(RalneRiaRemoteConsoleComponent)) as RalneRiaRemoteConsoleComponent;
			if(null != component)
				_remoteConsoleGameObject = component.gameObject;
			
			if(null == _remoteConsoleGameObject)//=== create gameobject ===
			{
				_remoteConsoleGameObject = new GameObject("RalneRiaRemoteConsole");
				_remoteConsoleGameObject.AddComponent<RalneRiaRemoteConsoleComponent>();
			}
			GameObject.DontDestroyOnLoad(_remoteConsoleGameObject);
		}
	}
	
////////////////////////////////////////////////////////////////////////////////
//Log callback	
	public static void RegisterUnityDebugLogCallback()
    {	
		Application.RegisterLogCallback(_DelegateLogCallback);
    }
	
	public static void RegisterUnityDebugLogCallbackThreaded()
    {
		Application.RegisterLogCallbackThreaded(_DelegateLogCallback);
    }
	
	/// <summary>
	/// Commands are sent and recorded only after a Start method; before that the command is lost.
	/// </summary>
	public static void RegistCommand(string command_)
	{
		if (_consoleNetwork != null)
		{
			_consoleNetwork.SendRegistCommand(command_);
			_commandList.Add(command_);
		}
	}
	
	public static void SkipStackFrameCount(int skipFrameCount_)
	{
		if (_consoleNetwork != null)
		{
            // The int is cast to uint, so a negative value becomes a very large skip count.
            _consoleNetwork.skipStackFrameCount = (uint)skipFrameCount_;
		}
	}
	
	public static void SkipStackFrameCountOnUnityDebugLogCallback(int skipFrameCount_)
	{
		if (_consoleNetwork != null)
		{
			_consoleNetwork.skipStackFrameCountOnUnityDebugLogCallback = (uint)skipFrameCount_;
		}	
	}
	
	
	static void _DelegateLogCallback(string condition_, string stackTrace_, LogType type_)
    {
        // Until a Start method has run, Unity log messages are ignored.
        if (_consoleNetwork == null){return;}

		int SKIP_STACK_FRAME_COUNT_ON_CALLBACK = 5;
		
	   	_consoleNetwork.HandleLogCallback(type_, condition_, stackTrace_, SKIP_STACK_FRAME_COUNT_ON_CALLBACK);
    }
////////////////////////////////////////////////////////////////////////////////
	
	public static System.Action<string> delegateOnReceiveSystemMessage { get; set; }
	public static System.Action<string> delegateOnReceiveCommand { get; set; }
	public static System.Action<LogData> delegateOnSendLog { get; set; }
	
	public static void Shutdown()
	{
		if (_consoleNetwork != null)
		{
			_consoleNetwork.End();
		}
	}

    //same as UnityEngine.Debug.Log
    public static void Log(string logMessage_)
	{
        if (_consoleNetwork != null)
		{
			_consoleNetwork.SendLog(LogType.Log, logMessage_,
                DEFAULT_SKIP_STACK_FRAME_COUNT, null);
		}
	}

	public static void LogWarning(string logMessage_)
	{
        if (_consoleNetwork != null)
		{
			_consoleNetwork.SendLog(LogType.Warning, logMessage_,
                DEFAULT_SKIP_STACK_FRAME_COUNT, null);
		}
	}

	public static void LogError(string logMessage_)
	{
        if (_consoleNetwork != null)
	    {
			_consoleNetwork.SendLog(LogType.Error, logMessage_,
                DEFAULT_SKIP_STACK_FRAME_COUNT, null);
		}
	}

	public static void LogException(Exception exception_)
	{       
        if (_consoleNetwork != null)
	    {
	    	_consoleNetwork.SendException(exception_, DEFAULT_SKIP_STACK_FRAME_COUNT, null);
		}
	}

	public static void Log(string logMessage_, UnityEngine.Object context_)
	{
        if (_consoleNetwork != null)
		{
			_consoleNetwork.SendLog(LogType.Log, logMessage_, 
                DEFAULT_SKIP_STACK_FRAME_COUNT,context_);
		}
	}

	public static void LogWarning(string logMessage_, UnityEngine.Object context_)
	{
        if (_consoleNetwork != null)
		{
			_consoleNetwork.SendLog(LogType.Warning, logMessage_, 
                DEFAULT_SKIP_STACK_FRAME_COUNT,context_);
		}
	}

	public static void LogError(string logMessage_, UnityEngine.Object context_)
	{
        if (_consoleNetwork != null)
	    {
			_consoleNetwork.SendLog(LogType.Error, logMessage_, 
                DEFAULT_SKIP_STACK_FRAME_COUNT,context_);
		}
	}

	public static void LogException(Exception exception_, UnityEngine.Object context_)
	{
        if (_consoleNetwork != null)
	    {
	    	_consoleNetwork.SendException(exception_, DEFAULT_SKIP_STACK_FRAME_COUNT,context_);
		}
	}

    public static void Update()
    {
		try
		{
			if (_consoleNetwork != null)
			{			
				// Adds Time.timeScale / Time.deltaTime per frame; at deltaTime 0.02 and timeScale
				// 1 each frame adds 50, so three frames give 150 / 3 = 50.
				if (Time.deltaTime > 0)
				{
					_accumulateTimeS += Time.timeScale / Time.deltaTime; 
					_frameCount++;
				}

				//send profile
                float duration = _consoleNetwork.profileRefreshIntervalTimeS;
				
                // The interval used is the fixed SVersionUtil value of 10 seconds.
                duration = SVersionUtil.PROFILE_REFRESH_INTERVAL_TIME_S;
				
				// With _lastSendProfileTimeS starting at 0, the first profile is sent once more
				// than 10 seconds of real time have passed, then at most once every 10 seconds.
				if(_lastSendProfileTimeS + duration < Time.realtimeSinceStartup)
				{
					_lastSendProfileTimeS = Time.realtimeSinceStartup;
				
	                ProfileInfoData profileInfo = new ProfileInfoData();
                    profileInfo.framePerSecond = (_accumulateTimeS / _frameCount);
	                profileInfo.usedHeapSize = Profiler.usedHeapSize;
	                _consoleNetwork.SendProfileInfo(profileInfo);
				}
				
				_consoleNetwork.Update();
	        }
        }
		catch (Exception e)
        {
            // Any exception is reported through Unity's log rather than passed into the
            // component's Update.
            UnityEngine.Debug.LogException(e);
        }
    }


    static void _DelegateOnReceiveSystemMessage(string stateDescription_)
    {
        if (null != delegateOnReceiveSystemMessage)
        {
            delegateOnReceiveSystemMessage(stateDescription_);
        }
    }	

	static void _DelegateOnReceiveCommand(string command_)
    {
        if (null != delegateOnReceiveCommand)
        {
            delegateOnReceiveCommand(command_);
        }
    }
	
	static void _DelegateOnNetworkEvent(NetworkEventType eventType_)
	{
		// On a completed connection or local start, a system info packet is scheduled and every
		// remembered command is registered again, so a newly joined viewer gets the full list.
		if(eventType_ == NetworkEventType.COMPLETE_ACCEPT_CLIENT ||
			eventType_ == NetworkEventType.COMPLETE_CONNECT_SERVER || 
			eventType_ == NetworkEventType.PLAY_LOCAL)
		{
			if (_consoleNetwork != null)
			{
				_consoleNetwork.SendSystemInfo();
				
				foreach(string command in _commandList)
				{
					_consoleNetwork.SendRegistCommand(command);
				}
			}
		}
	}

    static void _DelegateOnSendLog(LogData logData_)
    {
        if (null != delegateOnSendLog)
        {
            delegateOnSendLog(logData_);
        }
    }
	
	public static bool IsShotDown()
	{
		// With no network created yet the console counts as shut down.
		if(null == _consoleNetwork)
			return true;
		
		return _consoleNetwork.IsShutdown();
		
	}
}
} //end namespace

//MonoBehaviour
internal class RalneRiaRemoteConsoleComponent : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Drives the static console once per frame.
	/// </summary>
	void Update ()
    {	
		RalneRia.SRemoteConsole.Update();
	}
	
	void OnApplicationQuit()
	{
		//destroy when quit
		GameObject.Destroy(this.gameObject);
	}
}
