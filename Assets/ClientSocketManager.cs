using System.Collections.Generic;

/// <summary>
/// 클라이언트 소켓 관리 매니져
/// </summary>
public class ClientSocketManager
{
    /// <summary>
    /// 클라이언트 소켓 리스트
    /// </summary>
    private static Dictionary<string, ClientSocket>	m_cses = new Dictionary<string, ClientSocket>();
    /// <summary>
    /// Tick of the last status log; used to limit that log to about once every 4 seconds.
    /// </summary>
    private static int bTick = 0;

    /// <summary>
    /// 연결 요청
    /// </summary>
    /// <param name="name">소켓 이름</param>
    /// <param name="ip">서버 IP</param>
    /// <param name="port">서버 PORT</param>
    /// <param name="c">연결시 호출될 함수</param>
    /// <param name="d">접속 끊어짐시 호출될 함수</param>
    /// <param name="r">받은 패킷 처리시 호출될 함수</param>
    /// <returns>접속된 소켓</returns>
    public static ClientSocket Connect(string name, string ip, int port, BaseSock.eIPType ipType, ClientSocket._delegateConnected c, ClientSocket._delegateDisconnected d, ClientSocket._delegateReceive r)
    {
        //////////////////////////////////////////////////////////////////////////
        //	연결 요청
        //	INPUT
        //		name : 소켓 이름
        //		ip : 서버 IP
        //		port : 서버 Port
        //		c : 연결시 호출될 함수
        //		d : 접속 끊어짐시 호출될 함수
        //		r : 받은 패킷 처리시 호출될 함수
        //	OUTPUT
        //		리턴 타입 ClientSocket : 접속된 소켓
        //////////////////////////////////////////////////////////////////////////
        try
        {
            if (m_cses == null)
            {
                m_cses = new Dictionary<string, ClientSocket>();
            }
            ClientSocket cs = new ClientSocket(name);

            if (c != null)
                cs._eventConnected += c;
            if (d != null)
                cs._eventDisconnected += d;
            if (r != null)
                cs._eventReceive += r;
            // The manager's own listener is added last, so it runs after the caller's disconnect
            // handler and then removes the socket from the map.
            cs._eventDisconnected += OnDisconnect;
            // On a failed connect the socket is not registered, and null is returned.
            if (false == cs.Connect(ip, port, ipType))
            {
                return null;
            }
            // An earlier socket with the same name is disconnected, then replaced in the map.
            if (m_cses.ContainsKey(name))
            {
                ClientSocket old = m_cses[name];
                old._eventDisconnected -= OnDisconnect;
                old.Disconnect(0);
                old.OnDisconnect();
                m_cses[name] = cs;
            }
            else
            {
                m_cses.Add(name, cs);
            }
            return cs;
        }
        catch (System.Exception e)
        {
            Debug2.Log(e.ToString());
            if (m_cses.ContainsKey(name))
            {
                m_cses.Remove(name);
            }
            return null;
        }
    }

    /// <summary>
    /// 함수 추가
    /// </summary>
    /// <param name="name">식별이름</param>
    /// <param name="c">연결시 호출될 함수</param>
    /// <param name="d">접속 끊어짐시 호출될 함수</param>
    /// <param name="r">받은 패킷 처리시 호출될 함수</param>
    public static void AddDelegate(string name, ClientSocket._delegateConnected c, ClientSocket._delegateDisconnected d, ClientSocket._delegateReceive r)
    {
        if (m_cses == null || m_cses.Count == 0)
        {
            return;
        }
        //////////////////////////////////////////////////////////////////////////
        //	함수 추가
        //	INPUT
        //		name : 식별이름
        //		c : 연결시 호출될 함수
        //		d : 접속 끊어짐시 호출될 함수
        //		r : 받은 패킷 처리시 호출될 함수
        //////////////////////////////////////////////////////////////////////////
        if (m_cses.ContainsKey(name))
        {
            ClientSocket cs = m_cses[name];
            if (c != null)
            {
                cs._eventConnected += c;
            }
            if (d != null)
            {
                cs._eventDisconnected += d;
            }
            if (r != null)
            {
                cs._eventReceive += r;
            }
        }
    }

    /// <summary>
    /// 함수 해제
    /// </summary>
    /// <param name="name">식별이름</param>
    /// <param name="c">연결시 호출될 함수</param>
    /// <param name="d">접속 끊어짐시 호출될 함수</param>
    /// <param name="r">받은 패킷 처리시 호출될 함수</param>
    public static void RemoveDelegate(string name, ClientSocket._delegateConnected c, ClientSocket._delegateDisconnected d, ClientSocket._delegateReceive r)
    {
        if (m_cses == null || m_cses.Count == 0)
        {
            return;
        }
        //////////////////////////////////////////////////////////////////////////
        //	함수 해제
        //	INPUT
        //		name : 식별이름
        //		c : 연결시 호출될 함수
        //		d : 접속 끊어짐시 호출될 함수
        //		r : 받은 패킷 처리시 호출될 함수
        //////////////////////////////////////////////////////////////////////////
        if (m_cses.ContainsKey(name))
        {
            ClientSocket cs = m_cses[name];
            if (c != null)
            {
                cs._eventConnected -= c;
            }
            if (d != null)
            {
                cs._eventDisconnected -= d;
            }
            if (r != null)
            {
                cs._eventReceive -= r;
            }
        }
    }

    /// <summary>
    /// 소켓 접속 끊어짐
    /// </summary>
    /// <param name="name">식별이름</param>
    public static void Disconnect(string name)
    {
        //////////////////////////////////////////////////////////////////////////
        //	소켓 접속 끊어짐
        //	INPUT
        //		name : 식별이름
        //////////////////////////////////////////////////////////////////////////
        try
        {
            Debug2.Log("remove socket " + name + "  " + m_cses.Count);

            // A name that is not in the map throws KeyNotFoundException, which is caught and
            // logged.
            m_cses[name].Disconnect(23);
            m_cses.Remove(name);
        }
        catch(System.Exception e)
        {
            Debug2.Log("Disconnect3 " + e.ToString());
        }
    }

    /// <summary>
    /// 소켓 처리
    /// </summary>
    public static void Dispatch()
    {
        //////////////////////////////////////////////////////////////////////////
        //	소켓 처리
        //////////////////////////////////////////////////////////////////////////
        if (m_cses == null)
        {
            return;
        }
        if (0 < m_cses.Count)
        {
            // The sockets are copied into an array first, because the dispatch calls below can
            // remove entries from the map, and changing a Dictionary during foreach throws.
            ClientSocket[] arCS = new ClientSocket[m_cses.Count];
            int iIdx = 0;
            foreach (KeyValuePair<string, ClientSocket> item in m_cses)
            {
                arCS[iIdx++] = item.Value;
            }
            for (int i = 0; i < iIdx; ++i)
            {
                // TickCount wraps around about every 24.9 days; the subtraction still gives the
                // elapsed time across the wrap.
                if (System.Environment.TickCount - bTick > 4000)
                {
                    Debug2.Log("------------------Dispatch[" + i + "] : " + arCS[i].STATE + " : " + arCS[i].sendQueueCnt + " : " + arCS[i].IsConnected());
                    bTick = System.Environment.TickCount;
                }
                switch (arCS[i].STATE)
                {
                    #region 접속중
                    case BaseSock.eConnStateType.CONNECTING:
                        {
                            // A socket that is still connecting is only checked for timeout; no
                            // receive is dispatched for it.
                            arCS[i].IsTimeOut();
                            continue;
                        }
                    #endregion
                    #region 처리
                    default:
                        {
                            if (arCS[i].IsConnected())
                            {
                                arCS[i].DispatchReceive();
                                // Called on every pass, but it only does work once a disconnect
                                // has been flagged.
                                arCS[i].DispatchDisconnect();
                            }
                            else
                            {
                                arCS[i].Disconnect(22);
                                arCS[i].DispatchDisconnect();
                            }
                            break;
                        }

                    #endregion
                }// end case
            }// end for
        }//end if
    }

    /// <summary>
    /// 소켓 처리
    /// </summary>
    public static void Check()
    {
        //////////////////////////////////////////////////////////////////////////
        //	소켓 처리
        //////////////////////////////////////////////////////////////////////////
        Dispatch();
    }
    /// <summary>
    /// 소켓 연결 끊김 리스너
    /// </summary>
    /// <param name="cs">클라이언트 소켓</param>
    static void OnDisconnect(ClientSocket cs)
    {
        try
        {
            // The listener is detached first, so removing the socket cannot run this handler again
            // for the same socket.
            cs._eventDisconnected -= OnDisconnect;
            Disconnect(cs.name);
        }
        catch (System.Exception e)
        {
            Debug2.Log("OnDisconnect1 " + e.ToString());
        }
    }

    /// <summary>
    /// 소켓 찾기
    /// </summary>
    /// <param name="name">식별이름</param>
    /// <returns>클라이언트 소켓</returns>
    public static ClientSocket Find(string name)
    {
        try
        {
            // An unknown name makes the indexer throw; that is caught, logged, and null is
            // returned.
            return m_cses[name];
        }
        catch (System.Exception e)
        {
            Debug2.Log(e.ToString());
            return null;
        }
    }

    /// <summary>
    /// 모든 소켓 접속 종료
    /// </summary>
    public static void DisconnectAll()
    {
        //////////////////////////////////////////////////////////////////////////
        //	모든 소켓 접속 종료
        //////////////////////////////////////////////////////////////////////////
        try
        {
            if (m_cses == null)
            {
                return;
            }
            if (0 < m_cses.Count)
            {
                ClientSocket[] arCS = new ClientSocket[m_cses.Count];
                int iIdx = 0;
                foreach (KeyValuePair<string, ClientSocket> item in m_cses)
                {
                    arCS[iIdx++] = item.Value;
                }
                for (int i = 0; i < iIdx; ++i)
                {
                    arCS[i].Disconnect(0);
                    // Called directly because the sockets are removed here, so Dispatch will no
                    // longer deliver their disconnect.
                    arCS[i].OnDisconnect();
                    m_cses.Remove(arCS[i].name);
                }
            }
            // After this, m_cses is null. Connect creates a new map, while AddDelegate,
            // RemoveDelegate, Dispatch and DisconnectAll return early.
            m_cses = null;
        }
        catch (System.Exception e)
        {
            Debug2.Log("DisconnectAll " + e.ToString());
        }
    }
}
