/*
 * Moves console packets between a game and its console viewer, through LocalPacketMgr byte lists
 * in LOCAL mode or through an AsyncSocketServer or AsyncSocketClient in REMOTE mode. Outgoing
 * packets are serialized in _SendPacket; in remote mode they are copied into a queue and sent one
 * per Update. Incoming bytes are turned into packets by _DelegateOnReceive and queued, then
 * dispatched to the public delegates from Update. PAUSE packets skip that queue so they can change
 * the volatile pause flags even while Update is blocked in its pause loop. A Start method sets the
 * mode and sockets and should run before Update.
 */
using UnityEngine;
using System;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;

namespace RalneRia
{

public class SConsoleNetwork
{
	//================================================
	AsyncSocketServer _socketServer;
	AsyncSocketClient _socketClient;
	
	/// <summary>
	/// Written by the receive callbacks and drained by Update, so every access is locked.
	/// </summary>
	System.Collections.Generic.List<AbstractPacket> _receivePacketList = new System.Collections.Generic.List<AbstractPacket>();
	/// <summary>
	/// Filled by _SendPacket in remote mode and drained one packet per Update call, under a lock.
	/// </summary>
	System.Collections.Generic.Queue<AbstractPacket> _sendPacketQueue = new System.Collections.Generic.Queue<AbstractPacket>();

	float _lastSendTimeS = 0;

	/// <summary>
	/// These three flags are volatile because a PAUSE packet or a disconnect event can change them
	/// while Update spins in its pause loop reading them.
	/// </summary>
	volatile bool _isPause = false;
	volatile bool _canStep = false;
	volatile bool _errorPause = false;

	SConsoleType _consoleType;
	
	/// <summary>
	/// Set by SendSystemInfo and consumed on the next Update, so the system info packet is built
	/// and sent from Update.
	/// </summary>
	bool _requestSendSystemInfo;
	
	
	//=======================================================================
	public SConsoleNetwork(SConsoleType consoleType_)
	{
		_consoleType = consoleType_;
		// Starts in LOCAL mode, so packets sent before any Start call go to LocalPacketMgr.
		consoleNetworkType = SConsoleNetworkType.LOCAL;
	}

	public uint skipStackFrameCount { get; set; }

	public uint skipStackFrameCountOnUnityDebugLogCallback { get; set; }

	public float profileRefreshIntervalTimeS { get; private set; }

	public SConsoleNetworkType consoleNetworkType { get; private set; }
	
	/// <summary>
	/// Counts SendCommand calls since the last StartHost or StartClient and limits how many
	/// commands are sent.
	/// </summary>
	public int sendCommandCount { get; private set; }

	public System.Action<LogData> delegateOnReceiveLog { get; set; }
    public System.Action<string> delegateOnReceiveSystemMessage { get; set; }
	internal System.Action<string> delegateOnReceiveCommand  { get; set; }
    public System.Action<string> delegateOnReceiveRegistCommand { get; set; }
	public System.Action<SystemInfoData> delegateOnReceiveSystemInfo { get; set; }
	public System.Action<ProfileInfoData> delegateOnReceiveProfileInfo { get; set; }
	public System.Action<NetworkEventType> delegateOnNetwokrEvent { get; set; }
	internal System.Action<LogData> delegateOnSendLog { get; set; }
	
	
	public void StartLocal()
	{
        _requestSendSystemInfo = false;
		// The PLAY_LOCAL event goes through the same handler as socket events, so listeners can
		// react to a local start as they do to a connection.
		_DelegateOnNetworkEvent(NetworkEventType.PLAY_LOCAL);
		consoleNetworkType = SConsoleNetworkType.LOCAL;
	}
	
	//=======================================================================
	public void StartHost(int _connectPort = SConsoleNetworkUtil.DEFAULT_PORT, int _maxConnection = SConsoleNetworkUtil.DEFAULT_MAX_CONNECTION)
	{
        _requestSendSystemInfo = false;
		
		consoleNetworkType = SConsoleNetworkType.REMOTE;
		
        _socketServer = new AsyncSocketServer();
        // Server callbacks are routed into this object's receive, system log and event handlers,
        // the same handlers the client path uses.
        _socketServer.delegateOnReceive = _DelegateOnReceive;
        _socketServer.delegateOnSystemLog = _DelegateOnSystemLog;
		_socketServer.delegateOnNetworkEvent = _DelegateOnNetworkEvent;
        _socketServer.StartServer(_connectPort, _maxConnection);
				
        // The client is shut down only after the server has started, leaving one socket role
        // active.
        if(null != _socketClient)
        {
            _socketClient.Shutdown();
			_socketClient = null;
        }
		
		sendCommandCount = 0;
	}
	
	public void StartClient(string _ipAdress, int _port = SConsoleNetworkUtil.DEFAULT_PORT)
	{
        _requestSendSystemInfo = false;
		
		consoleNetworkType = SConsoleNetworkType.REMOTE;
		
		// An existing client object is reused, and its callbacks are assigned again before
		// connecting.
		if(null == _socketClient)
            _socketClient = new AsyncSocketClient();
			
        _socketClient.delegateOnReceive = _DelegateOnReceive;
		_socketClient.delegateOnSystemLog = _DelegateOnSystemLog;
		_socketClient.delegateOnNetworkEvent = _DelegateOnNetworkEvent;
        _socketClient.ConnectServer(_ipAdress, _port);
        
        if(null != _socketServer)
        {
            _socketServer.Shutdown();
            _socketServer = null;
        }
		
		sendCommandCount = 0;
	}
	
	public void End()
	{
		if(null != _socketClient)
			_socketClient.Shutdown();
			
		if(null != _socketServer)
			_socketServer.Shutdown();
	}
	
	public bool IsShutdown()
	{
		// When a client exists, its state alone decides the result; with no client and no server
		// the result is true.
		if(null != _socketClient)
			return _socketClient.IsShutdown();
		
		return (null == _socketServer) || _socketServer.IsShutdown();
	}
	
	void _DelegateOnReceive(byte[] _receiveByteArray)
	{
		if(null != _receiveByteArray)
		{
			// The first four bytes of every packet hold its type as an Int32, so the array must be
			// at least four bytes long; the factory then makes the matching packet class, which
			// copies the bytes.
			AbstractPacket.Type packetType = (AbstractPacket.Type)BitConverter.ToInt32(_receiveByteArray, 0);
			
            AbstractPacket packet = PacketFactory.Instance(packetType);
			packet.CopyFrom(_receiveByteArray);
			
			switch(packet.type)
			{
			// PAUSE is handled at once instead of waiting for Update, because Update may be
			// blocked in its pause loop and could not drain the queue to lift the pause.
			case AbstractPacket.Type.PAUSE:
				_ProcessPacket(packet);
				break;
			default:
                lock (_receivePacketList)
                {
                    _receivePacketList.Add(packet);
                }
				break;
			}
		}
	}

	void _ProcessPacket(AbstractPacket packet_)
	{
		if(null != packet_)
		{
			// Read decodes the copied bytes into the packet's fields before the switch uses them.
			packet_.Read();

			switch(packet_.type)
			{
			case AbstractPacket.Type.LOG: 
				{
					LogPacket logPacket = packet_ as LogPacket;
					
					if(null != logPacket)
					{
						if(null != delegateOnReceiveLog)
							delegateOnReceiveLog(logPacket.data);
					}
				}
				break;
            case AbstractPacket.Type.SYSTEM_LOG:
                {
                    SystemLogPacket systemMessagePacket = packet_ as SystemLogPacket;
                    
                    if (null != systemMessagePacket)
                    {
                        if (null != delegateOnReceiveSystemMessage)
                            delegateOnReceiveSystemMessage(systemMessagePacket.stateDescription);
                    }
                }
                break;
			case AbstractPacket.Type.COMMAND:
				{
					CommandPacket commandPacket = packet_ as CommandPacket;
					
					if(null != delegateOnReceiveCommand)
						delegateOnReceiveCommand(commandPacket.command);
				}
                break;
            case AbstractPacket.Type.REGIST_COMMAND:
                {
                    RegistCommandPacket registCommandPacket = packet_ as RegistCommandPacket;

                    if (null != delegateOnReceiveRegistCommand)
                        delegateOnReceiveRegistCommand(registCommandPacket.command);
                }

                break;
			// Requests carry no system data (OnRead skips the fields), so only replies reach
			// delegateOnReceiveSystemInfo.
			case AbstractPacket.Type.SYSTEM_INFO:
				{
					SystemInfoPacket systemInfoPacket = packet_ as SystemInfoPacket;
					
					if(systemInfoPacket.isRequest == true)
						return;
						
					if(null != systemInfoPacket)
					{
						if(null != delegateOnReceiveSystemInfo)
							delegateOnReceiveSystemInfo(systemInfoPacket.data);
					}
				}
				break;
			case AbstractPacket.Type.PROFILE_INFO:
				{
					ProfileInfoPacket profileInfoPacket = packet_ as ProfileInfoPacket;
					
					if(null != profileInfoPacket)
					{
						if(null != delegateOnReceiveProfileInfo)
							delegateOnReceiveProfileInfo(profileInfoPacket.data);
					}
				}
				break;
			case AbstractPacket.Type.PREFERENCES:
				{
					PreferencesPacket preferencesPacket = packet_ as PreferencesPacket;
					
					if(null != preferencesPacket)
					{
						// A PREFERENCES packet replaces the refresh interval and both stack skip
						// counts, which later SendLog and HandleLogCallback calls add to their own
						// skip values.
						profileRefreshIntervalTimeS = preferencesPacket.data.profileRefreshIntervalTimeS;
						skipStackFrameCount = preferencesPacket.data.skipStackFrameCount;
						skipStackFrameCountOnUnityDebugLogCallback = preferencesPacket.data.skipStackFrameCountOnUnityDebugLogCallback;
					}	
				}
				break;
			case AbstractPacket.Type.PAUSE:
				{
					PausePacket profileInfoPacket = packet_ as PausePacket;
					
					if(null != profileInfoPacket)
					{
						// All three flags come from the remote side; errorPause decides whether
						// later error logs pause the game in _SendLogPacket.
						_isPause = profileInfoPacket.data.isPause;
						_canStep = profileInfoPacket.data.canStep;
						_errorPause = profileInfoPacket.data.errorPause;
					}		
				}
				break;
			default:
				break;
			}
		}
	}
	
	//==============================================================
	public void SendException(Exception exception_, int skipFrameCount_, UnityEngine.Object context_)
	{
		LogPacket logPacket = new LogPacket();
		
		logPacket.data.logType = LogType.Error;
		logPacket.data.logContent = exception_.Message;
		logPacket.data.timeS = Time.realtimeSinceStartup;
		logPacket.data.frameCount = Time.frameCount;
		
		if(null != context_)
		{
			logPacket.data.objectName = context_.name;
			logPacket.data.objectInstanceID = context_.GetInstanceID();
		}
		
		// The trace is built from the exception itself, so it lists the frames where the exception
		// passed, not the caller of SendException.
		StackTrace st =  new StackTrace(exception_, true);
		_BuildStackTrace(st, ref logPacket.data);
			
		_SendLogPacket(logPacket);
	}

	public void SendLog(LogType logType_, string logMessage_, int skipFrameCount_, UnityEngine.Object context_)
	{
		LogPacket logPacket = new LogPacket();
		
		logPacket.data.logType = logType_;
		logPacket.data.logContent = logMessage_;
		logPacket.data.timeS = Time.realtimeSinceStartup;
		logPacket.data.frameCount = Time.frameCount;
		// The caller's skip count is raised by the configurable skipStackFrameCount, so a
		// PREFERENCES packet can hide more wrapper frames.
		skipFrameCount_ += (int)skipStackFrameCount;
		
		if(null != context_)
		{
			logPacket.data.objectName = context_.name;
			logPacket.data.objectInstanceID = context_.GetInstanceID();
		}
		
		StackTrace st =  new StackTrace(skipFrameCount_, true);
		_BuildStackTrace(st, ref logPacket.data);
		
		_SendLogPacket(logPacket);
	}
	
	public void HandleLogCallback( LogType logType_, string logMessage_, string callbackStack_, int skipFrameCount_)
	{
		LogPacket logPacket = new LogPacket();
		
		// Assert and Exception are both reported as Error, so the viewer sees a single error level
		// for them.
		logPacket.data.logType = logType_ == LogType.Assert || logType_ == LogType.Exception ? LogType.Error : logType_;		
		logPacket.data.logContent = logMessage_;
		logPacket.data.timeS = Time.realtimeSinceStartup;
		logPacket.data.frameCount = Time.frameCount;
		
		if(logType_ == LogType.Exception)
		{	
			// For exceptions Unity's own stack text is used, only with blank lines removed, since
			// a trace built here would show the logging path instead of the throw site.
			logPacket.data.logStackTrace = _ReplaceStackBySkipFrameCount(callbackStack_, 0);
		}
		else
		{
			// Other log types build a trace from the current call, skipping the given frames plus
			// skipStackFrameCountOnUnityDebugLogCallback.
			skipFrameCount_ +=  (int)skipStackFrameCountOnUnityDebugLogCallback;
			StackTrace st = new StackTrace(skipFrameCount_, true);
			_BuildStackTrace(st, ref logPacket.data);
		}
		
		_SendLogPacket(logPacket);
	}
	
	void _SendLogPacket(LogPacket logPacket_)
	{
		_SendPacket(logPacket_);
		
		// In a remote player build an error log sets _isPause when error pause is on, and the next
		// Update then blocks until the viewer resumes or steps.
		if(consoleNetworkType == SConsoleNetworkType.REMOTE)
		{
			if(!Application.isEditor)
			{
				if(logPacket_.data.logType == LogType.Error || logPacket_.data.logType == LogType.Exception)
				{
					if(_errorPause == true)
					{
						_isPause = true;
					}
				}
			}
		}
		
		// delegateOnSendLog gets every sent log in every mode, after the packet has been queued or
		// handed to LocalPacketMgr.
		if(null != delegateOnSendLog)
			delegateOnSendLog(logPacket_.data);
	}
	
	/// <summary>
	/// Builds one line per frame as "Type:Method(ParamType, ParamType) (at path:line)", skipping
	/// frames with no method or declaring type; a path such as "C:/Proj/Assets/Game/Foo.cs" is cut
	/// to "Assets/Game/Foo.cs".
	/// </summary>
	void _BuildStackTrace(StackTrace stackTrack_, ref LogData logData_)
	{
		StringBuilder temp = new StringBuilder();
		
		for (int i=0; i<stackTrack_.FrameCount; i++)
		{
	        StackFrame sf = stackTrack_.GetFrame(i);
	
	        MethodBase method = sf.GetMethod();
	        if (null != method)
	        {
				if (null != method.ReflectedType)
				{
					temp.Append(method.ReflectedType.Name);
					temp.Append(':');
					temp.Append(method.Name);
					temp.Append('(');	
								
					ParameterInfo[] parameters = method.GetParameters();
					for (int j = 0; j < parameters.Length; j ++)
					{
						if (j != 0)
						{
							temp.Append(", ");
						}
						temp.Append(parameters[j].ParameterType.Name);
					}
					
					temp.Append(") (at ");	
						
					string strFileName = sf.GetFileName();
					// With no file name the line shows "(at :0)" or just the line number, since
					// the ':' and number are always appended.
					if(!string.IsNullOrEmpty(strFileName)) 
					{
						if(strFileName.Contains("Assets"))
						{
							temp.Append(strFileName.Substring(strFileName.IndexOf("Assets")));
						}
                        else
                        {
                            temp.Append(strFileName);
                        }
					}
					
					temp.Append(':');
					temp.Append(sf.GetFileLineNumber());
					
					temp.Append(')');	
					temp.Append('\n');
				}
				
				
	        }
	    }
        						
		logData_.logStackTrace = temp.ToString();
	}
	
	/// <summary>
	/// Splits on both '\n' and '\r', drops the first skipFrameCount_ lines and any empty entries,
	/// and ends each kept line with a newline; with a skip of 0 it only removes blank lines. If
	/// there are no more lines than the skip count, the input is returned unchanged.
	/// </summary>
	string _ReplaceStackBySkipFrameCount(string stack_, int skipFrameCount_)
	{		
		stack_.TrimEnd('\n', '\r');
		string[] stackArray = stack_.Split('\n', '\r');

		if( stackArray.Length > skipFrameCount_)
		{
			StringBuilder temp = new StringBuilder();
			for(int i = skipFrameCount_; i < stackArray.Length; i++)
			{
				if(!string.IsNullOrEmpty(stackArray[i]))
				{
					temp.AppendLine(stackArray[i]);
				}
			}
			
			return temp.ToString();
		}
		else
		{
			return stack_;
		}
	}
	

	public void SendCommand(string command_)
	{
		// The counter is raised before the check, so with SEND_COMMAND_MAX of 3 the first two
		// commands are sent and the third and later are dropped until the next StartHost or
		// StartClient.
		sendCommandCount++;
		if(sendCommandCount >= SVersionUtil.SEND_COMMAND_MAX)
			return;
		
		_SendPacket(new CommandPacket(){command = command_});
	}

    public void SendRegistCommand(string command_)
    {
        _SendPacket(new RegistCommandPacket() { command = command_ });
    }
	
	void _SendPacket(AbstractPacket packet_)
	{
		if(null != packet_)
		{
			// Write serializes into _byteArrayBuffer, which both the local and the socket paths
			// use.
			packet_.Write();
			//LocalNetwork
			if(consoleNetworkType == SConsoleNetworkType.LOCAL)
			{
				// The application side writes to the application list and the editor side writes
				// to the editor list; each reads the other's list in Update.
				switch(_consoleType)
				{
				case SConsoleType.APPLICATION:
					LocalPacketMgr.Instance.AddApplicationPacket(packet_._byteArrayBuffer);
					break;
				case SConsoleType.EDITOR:
					LocalPacketMgr.Instance.AddEditorPacket(packet_._byteArrayBuffer);
					break;
				default:
					break;
				}
			}
			else//SocketNetwork
			{
				// The remote path queues a fresh copy rebuilt from the written bytes, so later
				// changes to the caller's packet object do not alter what is sent; the copy is
				// written again when it leaves the queue.
				AbstractPacket sendPacket = PacketFactory.Instance(packet_.type);
				sendPacket.CopyFrom(packet_._byteArrayBuffer);
				sendPacket.Read();
				
				lock(_sendPacketQueue)
				{
					_sendPacketQueue.Enqueue(sendPacket);
				}
			}
		}
	}
	
	void _UpdateCheckSendQueue()
	{
		// Only one packet leaves the queue per call, so a burst of N packets takes N Update calls
		// to send.
		if(_sendPacketQueue.Count > 0)
		{
			AbstractPacket packet = null;
			lock(_sendPacketQueue)
			{
				packet = _sendPacketQueue.Dequeue();
			}
			
			if(null != packet)
			{
				_lastSendTimeS = Time.realtimeSinceStartup;
				
				packet.Write();
				
				// With a server every connected client gets the packet; otherwise it goes to the
				// server, and with neither it is dropped.
				if(null != _socketServer)
					_socketServer.SendToAllClients(packet._byteArrayBuffer, packet.packetSize);
				else if(null != _socketClient)
					_socketClient.SendToServer(packet._byteArrayBuffer, packet.packetSize);
			}
		}	
	}
	
	/// <summary>
	/// Runs in order: send a pending system info, send one queued packet, block while paused, pull
	/// local packets sent by the other side, then dispatch all queued received packets.
	/// </summary>
	public void Update()
	{
        _UpdateCheckSendSystemInfo();
		_UpdateCheckSendQueue();
		
		if(_isPause == true)
		{
			if(consoleNetworkType == SConsoleNetworkType.REMOTE)
			{				
				if(!Application.isEditor)
				{				
					// Blocks the calling thread, sleeping 1 ms per loop, until a PAUSE packet or a
					// disconnect clears _isPause or a step request sets _canStep; a step lets one
					// Update through and clears _canStep.
					while(_isPause == true)
					{
						if(_canStep == true)
						{
							_canStep = false;
							break;
						}
						System.Threading.Thread.Sleep(1);
					}
				}
			}
		}
		
		switch(_consoleType)
		{
		case SConsoleType.APPLICATION:
		
			// Local bytes go through _DelegateOnReceive like socket bytes, so they are parsed and
			// queued the same way before the dispatch below.
			foreach(byte[] data in LocalPacketMgr.Instance.editorByteArrayList)
			{
				_DelegateOnReceive(data);
			}
			
			LocalPacketMgr.Instance.ClearEditorPacket();
			
			break;
		case SConsoleType.EDITOR:
		
			lock(LocalPacketMgr.Instance.applicationByteArrayList)
			{
				foreach(byte[] data in LocalPacketMgr.Instance.applicationByteArrayList)
				{
					_DelegateOnReceive(data);
				}
			}
			
			LocalPacketMgr.Instance.ClearApplicationPacket();
			
			break;
		}
		
		// Delegates run while the receive list is locked, so a receive callback on another thread
		// waits until dispatch ends.
		lock(_receivePacketList)
		{
			foreach(AbstractPacket p in _receivePacketList)
			{
				_ProcessPacket(p);
			}
			
			_receivePacketList.Clear();
		}
	}	
	
    public void SendSystemInfo()
    {
        //send packet on Update
        _requestSendSystemInfo = true;
    }

    void _UpdateCheckSendSystemInfo()
    {
        if (_requestSendSystemInfo)
        {
            SystemInfoPacket packet = new SystemInfoPacket();
            // isRequest false marks a reply, so OnWrite includes all device fields.
            packet.isRequest = false;
            packet.data.operatingSystem = UnityEngine.SystemInfo.operatingSystem;
            packet.data.deviceModel = UnityEngine.SystemInfo.deviceModel;
            packet.data.systemMemorySize = UnityEngine.SystemInfo.systemMemorySize;
            packet.data.processorCount = UnityEngine.SystemInfo.processorCount;
            packet.data.graphicsDeviceName = UnityEngine.SystemInfo.graphicsDeviceName;
            packet.data.graphicsMemorySize = UnityEngine.SystemInfo.graphicsMemorySize;
            packet.data.maxTextureSize = UnityEngine.SystemInfo.maxTextureSize;
            packet.data.isDevelopmentBuild = UnityEngine.Debug.isDebugBuild;

            _SendPacket(packet);
            _requestSendSystemInfo = false;
        }
    }

	public void SendProfileInfo(ProfileInfoData profileData_)
	{
		ProfileInfoPacket packet = new ProfileInfoPacket();
		packet.data = profileData_;
		_SendPacket(packet);
	}
	
	public void SendPreference(PreferencesData preferencesData_)
	{
		PreferencesPacket packet = new PreferencesPacket();
		packet.data = preferencesData_;
		_SendPacket(packet);
	}
	
	public void SendPause(PauseData pauseData_)
	{
		// Pause packets are sent only in remote mode; in local mode the call does nothing.
		if(consoleNetworkType == SConsoleNetworkType.REMOTE)
		{
			PausePacket packet = new PausePacket();
			packet.data = pauseData_;
			_SendPacket(packet);
		}
	}
	
	void _DelegateOnSystemLog(string _state)
	{
		//info package to local packet for editor receive packet
		SystemLogPacket log = new SystemLogPacket();
		log.stateDescription = _state;
		log.Write();
		_DelegateOnReceive(log._byteArrayBuffer);
	}
	
	void _DelegateOnNetworkEvent(NetworkEventType _eventType)
	{
		// A disconnect clears the pause so a blocked Update loop is released when the viewer goes
		// away.
		if(_eventType == NetworkEventType.DISCONNECT_CLIENT || _eventType == NetworkEventType.DISCONNECT_SERVER)
		{
			_isPause = false;
		}
		
		if(null != delegateOnNetwokrEvent)
			delegateOnNetwokrEvent(_eventType);
	}
}
} //end namespace
