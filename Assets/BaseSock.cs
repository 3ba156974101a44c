/*
 * Wraps a TCP client socket that connects asynchronously and sends queued byte packets. Connect
 * creates an IPv4 or IPv6 socket, sets a connect deadline and starts BeginConnect. The completion
 * callback runs on another thread and only marks the state READYCONNECT; a later IsConnected poll
 * promotes it to CONNECTED and calls OnConnected. Send queues a packet, and SendToSVR drains the
 * queue while the socket is connected. _lkCallback guards _Sock and _eState between the callback
 * thread and callers, and the first usable local address is cached in a static field shared by all
 * instances.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine;

public class BaseSock
{
    
    /// <summary>
    /// Set by Disconnect and never cleared in this class, so a derived class decides what to do
    /// with it.
    /// </summary>
    protected bool _bDisconnect = false;
    protected Socket _Sock = null;
    protected string _strIP;
    protected int _iPort;
    /// <summary>
    /// Packets kept here until the socket is connected, then sent in enqueue order by SendToSVR.
    /// </summary>
    protected Queue<byte[]>  _queSend = new Queue<byte[]>();
    protected eConnType _eConnType = eConnType.Cnt;

    public enum eConnStateType
    {
        DISCONNECT,
        CONNECTING,
        CONNECTED,
        READYCONNECT,
    }
    /// <summary>
    /// Moves DISCONNECT to CONNECTING in Connect, to READYCONNECT or DISCONNECT in the connect
    /// callback, and to CONNECTED in IsConnected. It is read and written under _lkCallback.
    /// </summary>
    protected eConnStateType _eState = eConnStateType.DISCONNECT;
    
    /// <summary>
    /// Absolute Environment.TickCount value in milliseconds at which a pending connect counts as
    /// timed out.
    /// </summary>
    protected int _iTimeOut = 0;
    protected object _lkCallback;

    /// <summary>
    /// Static, so the address found by the first lookup is reused by every instance.
    /// </summary>
    private static IPAddress _LocalIPAddress;

    public enum eConnType
    {
        IP = 0,
        DNS = 1,
        Cnt,
    }

    public enum eIPType
    {
        IPv4 = 0,
        IPv6 = 1,
    }

    public BaseSock()
    {
        _lkCallback = new object();
    }

    /// <summary>
    /// Counts packets still waiting in the send queue.
    /// </summary>
    public int sendQueueCnt
    {
        get { return _queSend.Count; }
    }

    public string LocalIP
    {
        get { 
            // Fills the static cache on first use; if no usable address was found, an empty string
            // is returned instead of throwing on null.
            GetLocalIPAddress();
            if (_LocalIPAddress == null)
                return string.Empty;

            Debug2.Log("_LocalIPAddress : " + _LocalIPAddress.ToString());
            return _LocalIPAddress.ToString(); 
        }
    }

    public string IP
    {
        get { return _strIP; }
    }

    public int PORT
    {
        get { return _iPort; }
    }

    public eConnStateType STATE
    {
        get { return _eState; }
    }

    /// <summary>
    /// Takes a snapshot of the socket under the lock. The first poll after the callback set
    /// READYCONNECT switches the state to CONNECTED, so OnConnected fires once per connection.
    /// </summary>
    public bool IsConnected()
    {
        Socket sockCopy = null;
        bool bConnected = false;
        lock (_lkCallback)
        {
            if (_Sock == null)
                return false;

            sockCopy = _Sock;
            if (_eState == eConnStateType.READYCONNECT)
            {
                Debug2.Log("eConnStateType.CONNECTED");
                _eState = eConnStateType.CONNECTED;
                bConnected = true;
            }
        }

        // OnConnected runs on the polling thread, after the lock is released.
        if (bConnected)
            OnConnected();

        // Returns the socket's own Connected flag, which can be false even while the state says
        // CONNECTED.
        return sockCopy.Connected;

    }

    /// <summary>
    /// Sends at once when connected; otherwise the packet waits in the queue for a later SendToSVR
    /// call.
    /// </summary>
    public virtual void Send(byte[] data)
    {
        _queSend.Enqueue(data);
        SendToSVR();
    }

   

    public Socket GetSocket()
    {
        return _Sock;
    }

    /// <summary>
    /// Uses a snapshot of _Sock taken under the lock, so a concurrent OnDisconnect nulling the
    /// field can't cause a null dereference mid-loop.
    /// </summary>
    protected virtual void SendToSVR()
    {
        Socket sockCopy;
        lock (_lkCallback)
        {
            sockCopy = _Sock;
        }

        Debug.Log(".Connected  " + (sockCopy != null && sockCopy.Connected));
        if (sockCopy == null || sockCopy.Connected == false)
        {
            return;
        }

        while (_queSend.Count > 0)
        {
            byte[] data = _queSend.Dequeue();
            // A null packet is dequeued and stops the drain; packets behind it stay queued.
            if (data == null)
                break;

            try
            {
                sockCopy.Send(data);
            }
            catch (SocketException e)
            {
                Debug2.Log(e.ToString());
                // Stops after the first send failure, leaving the remaining packets in the queue.
                Disconnect(1);
                break;
            }
        }
    }

    private const int TIMEOUT_CONNECT = 20000;

    /// <summary>
    /// Returns true once the asynchronous connect has started, not when it has completed; callers
    /// poll IsConnected and IsTimeOut. The ip argument must be a numeric address, since it goes
    /// through IPAddress.Parse.
    /// </summary>
    public virtual bool Connect(string ip, int port, eIPType ipType)
    {
        // Any previous socket is flagged and then closed by OnDisconnect before a new one is made.
        if (_Sock != null)
        {
            Disconnect(2);
            OnDisconnect();
        }

        _strIP = ip;
        _iPort = port;

        Socket sock = null;

        switch (ipType)
        {
            case eIPType.IPv4:
                Debug2.Log("Socket AddressFamily InterNetwork");
                sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                break;

            case eIPType.IPv6:
                Debug2.Log("Socket AddressFamily InterNetworkV6");
                sock = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                break;

            default:
                UnityEngine.Debug.LogError("ipType Error : " + ipType.ToString());
                break;
        }

        IPAddress ethaddr = IPAddress.Parse(_strIP);
        IPEndPoint endpoint = new IPEndPoint(ethaddr, _iPort);


        lock (_lkCallback)
        {
            _Sock = sock;
            _eState = eConnStateType.CONNECTING;
        } 

        try
        {
            // async connect.
            lock (_lkCallback)
            {
                _Sock = sock;
                _eState = eConnStateType.CONNECTING;
            }
            Debug2.Log("sock.BeginConnect");
            sock.BeginConnect(endpoint, new AsyncCallback(ResetConnectCallBack), sock);
            // For example, a TickCount of 5000 here gives a deadline of 25000 ms for IsTimeOut.
            _iTimeOut = System.Environment.TickCount + TIMEOUT_CONNECT;
        }
        catch (SocketException)
        {
            // error case. return fail.
            lock (_lkCallback)
            {
                _eState = eConnStateType.DISCONNECT;
                _Sock = null;
            }
            return false;
        }
        return true; 
    }

    /// <summary>
    /// Only sets the flag and logs the index; the indices used here are 1 for a send failure, 2 for
    /// a reconnect and 4 for a timeout. The socket itself is closed by OnDisconnect.
    /// </summary>
    public virtual void Disconnect(int iIdx = 0)
    {
        _bDisconnect = true;
        UnityEngine.Debug.Log("Disconnect " + iIdx);

        
    }

    public virtual void OnConnected()
    {
        
    }

    /// <summary>
    /// Shuts down, disconnects and closes the socket under the lock, logging a SocketException
    /// instead of rethrowing it.
    /// </summary>
    public virtual void OnDisconnect()
    {
        lock (_lkCallback)
        {
            if (_Sock != null)
            {
                try
                {
                    _eState = eConnStateType.DISCONNECT;
                    _Sock.Shutdown(SocketShutdown.Both);
                    _Sock.Disconnect(true);
                    _Sock.Close();
                }
                catch (SocketException e)
                {
                    Debug2.Log("BaseSock.OnDisconnect exception" + e.ToString());
                }

            }

            // Cleared even if the close steps threw, so a later Connect starts from a null socket.
            _Sock = null;
        }
    }

    public virtual void OnReceive(byte[] abyData)
    {
    }

    /// <summary>
    /// Compares against the deadline set by Connect, and calls Disconnect(4) when it has passed.
    /// </summary>
    public virtual bool IsTimeOut()
    {
        if (System.Environment.TickCount >= _iTimeOut)
        {
            Disconnect(4);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs on a thread-pool thread when BeginConnect completes. It checks s.Connected to pick
    /// READYCONNECT or DISCONNECT, then calls EndConnect; any exception, including a failed connect
    /// rethrown by EndConnect, is only logged.
    /// </summary>
    void ResetConnectCallBack(IAsyncResult ar)
    {
        try
        {
            Socket s = (Socket)ar.AsyncState;
            if (s.Connected)
            {
                s.NoDelay = true;
                lock (_lkCallback)
                {
                    Debug2.Log("ResetConnectCallBack : READYCONNECT");
                    _eState = eConnStateType.READYCONNECT;
                }
            }
            else
            {
                lock (_lkCallback)
                {
                    Debug2.Log("ResetConnectCallBack : DISCONNECT");
                    _eState = eConnStateType.DISCONNECT;
                }

            }
            s.EndConnect(ar);

        }
        catch (System.Exception e)
        {
            Debug2.Log("ResetConnectCallBack exception " + e.ToString());
        }
    }

    /// <summary>
    /// Resolves the host name once and keeps the first IPv4 or IPv6 address in DNS order that is
    /// not the any, loopback or none address; if none qualifies, the cache stays null and the
    /// lookup runs again next time.
    /// </summary>
    public void GetLocalIPAddress()
    {
        if (_LocalIPAddress == null)
        {
            string strHostName = string.Empty;
            strHostName = System.Net.Dns.GetHostName();
            Debug2.Log("strHostName : " + strHostName);
            IPHostEntry oHostEntry = System.Net.Dns.GetHostEntry(strHostName);
            IPAddress[] _ipAddr = oHostEntry.AddressList;

            for (int i = 0; i < _ipAddr.Length; i++)
            {
                Debug2.Log(string.Format("IP Address {0}: {1} ", i, _ipAddr[i].ToString()));

                if (_ipAddr[i].AddressFamily == AddressFamily.InterNetwork)
                {
                    if (IPAddress.Any.Equals(_ipAddr[i]) || IPAddress.Loopback.Equals(_ipAddr[i]) || IPAddress.None.Equals(_ipAddr[i]))
                    {

                    }
                    else
                    {
                        _LocalIPAddress = _ipAddr[i];
                        break;
                    }
                }
                else if (_ipAddr[i].AddressFamily == AddressFamily.InterNetworkV6)
                {
                    if (IPAddress.IPv6Any.Equals(_ipAddr[i]) || IPAddress.IPv6Loopback.Equals(_ipAddr[i]) || IPAddress.IPv6None.Equals(_ipAddr[i]))
                    {

                    }
                    else
                    {
                        _LocalIPAddress = _ipAddr[i];
                        break;
                    }
                }
            } 
        }
    }
}
