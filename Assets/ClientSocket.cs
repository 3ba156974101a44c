using System;
using System.Collections.Generic;
using System.Net.Sockets;

using UnityEngine;

/// <summary>
/// 클라이언트 소켓 처리 클래스
/// </summary>
public class ClientSocket : BaseSock
{
    #region 변수 정의
    /// <summary>
    /// 이벤트 핸들러 : 소켓 연결 이벤트 발생시
    /// </summary>
    /// <param name="cs">클라이언트 소켓</param>
    public delegate void _delegateConnected(ClientSocket cs);
    /// <summary>
    /// 이벤트 핸들러 : 소켓 연결 끊김 이벤트 발생시
    /// </summary>
    /// <param name="cs">클라이언트 소켓</param>
    public delegate void _delegateDisconnected(ClientSocket cs);
    /// <summary>
    /// 이벤트 핸들러 : 데이터 수신 이벤트 발생시
    /// </summary>
    /// <param name="cs">클라이언트 소켓</param>
    /// <param name="abyData">수신된 데이터</param>
    public delegate void _delegateReceive(ClientSocket cs, byte[] abyData);

    /// <summary>
    /// 수신 이벤트 핸들러
    /// </summary>
    public event _delegateReceive		_eventReceive;
    /// <summary>
    /// 연결 발생시 이벤트 핸들러
    /// </summary>
    public event _delegateConnected		_eventConnected;
    /// <summary>
    /// 연결 끊김 발생시 이벤트 핸들러
    /// </summary>
    public event _delegateDisconnected	_eventDisconnected;

    /// <summary>
    /// 수신 데이터 기본 크기
    /// </summary>
    public const int	MSG_RECVDEFAULT_SIZE	= 400000;

    /// <summary>
    /// 이름
    /// </summary>
    private readonly string m_name;
    /// <summary>이벤트 핸들러 : 수신된 데이터</summary>
    private byte[]		_abyDummyRecvData;
    /// <summary>이벤트 핸들러 : 수신된 데이터 갯수</summary>
    private int			_iDummyRecvDataCount;
    /// <summary>이벤트 핸들러 : 발신할 데이터</summary>
    private byte[]		_abyDummySendData;
    /// <summary>이벤트 핸들러 : 발신할 데이터 갯수</summary>
    private int			_iDummySendDataCount;
    /// <summary>이벤트 핸들러 : 발신한 데이터 갯수</summary>
    private int			_iDummySendedDataCount;
    /// <summary>플래그</summary>
    private bool		_delegateFlag;
    /// <summary>라이브러리 : 전송</summary>
    private COut		_cOut;
    /// <summary>라이브러리 : 수신</summary>
    private CIn			_cIn;
    /// <summary>위임 데이터 : 받기 콜백 함수</summary>
    private AsyncCallback m_delegateReceiveCallback;
    /// <summary>위임 데이터 : 보내기 콜백 함수</summary>
    private AsyncCallback m_delegateSendCallback;
    /// <summary>네트 워크 큐</summary>
    Queue<byte[]> m_recvQueue = new Queue<byte[]>();
    #endregion

    #region 속성 정의
    /// <summary>
    /// 이름
    /// </summary>
    public string name
    {
        get { return m_name; }
    }
    /// <summary>
    /// 패킷 출력
    /// </summary>
    public COut cOut
    {
        get { return _cOut; }
    }

    /// <summary>
    /// 패킷 입력
    /// </summary>
    public CIn cIn
    {
        get { return _cIn; }
    }

    #endregion

    #region 생성자
    /// <summary>
    /// 생성자
    /// </summary>
    public ClientSocket(string name=null)
    {
        //////////////////////////////////////////////////////////////////////////
        //	생성자
        //////////////////////////////////////////////////////////////////////////
        m_name = name;
        // One COut is kept for each socket; SendForPatch resets its position after sending.
        _cIn = new CIn();
        _cOut = new COut();
        // Fixed-size reassembly buffer. Partial packets stay at its start between receives.
        _abyDummyRecvData = new byte[MSG_RECVDEFAULT_SIZE];
        _iDummyRecvDataCount = 0;
        _abyDummySendData = null;
        _iDummySendDataCount = 0;
        _iDummySendedDataCount = 0;
        _delegateFlag = false;
        m_delegateReceiveCallback = new AsyncCallback(ReceiveCallback);
        m_delegateSendCallback = new AsyncCallback(SendCallback);		
    }
    #endregion
    #region 연결 관련

    /// <summary>
    /// 다음번 비동기 수신 위임
    /// </summary>
    /// <returns>성공 여부</returns>
    protected virtual bool SetRecvCallBack()
    {
        //////////////////////////////////////////////////////////////////////////
        //	다음번 비동기 수신 위임
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
        try
        {
            // Receives into the free tail of the buffer, after the bytes already held from a
            // partial packet.
            _Sock.BeginReceive(_abyDummyRecvData, _iDummyRecvDataCount
                , MSG_RECVDEFAULT_SIZE - _iDummyRecvDataCount, 0, m_delegateReceiveCallback, this);
            return true;
        }
        catch (System.Exception e)
        {
            // Any failure to start the next receive tears the connection down.
            Disconnect(6);
            Debug2.Log("SetRecvCallBack::" + e.ToString());
        }
        return false;
    }

    /// <summary>
    /// 다음번 비동기 수신 위임 종료
    /// </summary>
    /// <param name="ar">비동기 IO 함수 실행 시 Thread pool 에 넣을때 주는 인자값</param>
    /// <returns>끊어진 소켓 번호</returns>
    protected virtual int ResetRecvCallBack(IAsyncResult ar)
    {
        //////////////////////////////////////////////////////////////////////////
        //	다음번 비동기 수신 위임 종료
        //	INPUT	
        //		ar : 비동기 IO 함수 실행 시 Thread pool 에 넣을때 주는 인자값
        //	OUTPUT
        //		리턴 타입 int : 끊어진 소켓 번호
        //////////////////////////////////////////////////////////////////////////
        try
        {
            // A receive that completes after the state has left CONNECTED is reported as 0 bytes,
            // which the caller treats as a disconnect.
            if (STATE == BaseSock.eConnStateType.CONNECTED)
                return _Sock.EndReceive(ar);
        }
        catch (Exception e)
        {
            Debug2.Log("ResetRecvCallBack ----> " + e.ToString());
        }
        return 0;
    }

    /// <summary>
    /// 비동기 수신 처리
    /// </summary>
    /// <param name="ar">비동기 IO 함수 실행 시 Thread pool 에 넣을때 주는 인자값</param>
    protected virtual void ReceiveCallback(IAsyncResult ar)
    {
        Debug2.Log("ClientSocket.ReceiveCallback");
        int recv = ResetRecvCallBack(ar);
        // Zero bytes means the peer closed the connection, or EndReceive failed or was skipped.
        if (recv == 0)
        {
            Disconnect(7);
            return;
        }
        _iDummyRecvDataCount += recv;

        int index = 0;

        while (0 + sizeof(int) <= this._iDummyRecvDataCount - index)
        {
            // The 4-byte header holds the body size in its low 24 bits; the top byte is masked
            // off. For example, header bytes 10 00 00 05 give msgSize 16.
            int msgSize = BitConverter.ToInt32(this._abyDummyRecvData, index) & 0x00ffffff;//한패킷의 전체 크기.

            // The queued packet includes its 4-byte header, so a body of 16 bytes makes a 20-byte
            // packet.
            int packetSize = msgSize + 0 + sizeof(int);

            if (_iDummyRecvDataCount - index >= packetSize)
            {
                byte[] data = new byte[packetSize];
                Buffer.BlockCopy(_abyDummyRecvData, index, data, 0, packetSize);
                // The queue is filled on the socket's callback thread and emptied on the main
                // loop, so access is locked on both sides.
                lock (_lkCallback)
                {
                    this.m_recvQueue.Enqueue(data);
                }
                index += packetSize;
            }
            else
            {
                // Stops at an incomplete packet; its bytes stay and are completed by the next
                // receive.
                break;
            }
        }

        _iDummyRecvDataCount -= index;

        if (0 < index)
        {
            // Moves the leftover partial packet to the front so the next receive appends to it.
            Buffer.BlockCopy(_abyDummyRecvData, index, _abyDummyRecvData, 0, _iDummyRecvDataCount);
        }
        if (MSG_RECVDEFAULT_SIZE > _iDummyRecvDataCount)
        {
            if (false == SetRecvCallBack()) //다시 데이타를 받기 위해서 호출..
            {
                Disconnect(8);
            }
        }
        else
        {
            // The buffer is full with no complete packet in it, meaning one packet is larger than
            // the buffer. The connection is dropped rather than receiving with zero space.
            Disconnect(9);
        }
        Debug2.Log("ClientSocket.ReceiveCallback end");
    }

    /// <summary>
    /// 데이터 수신 처리
    /// </summary>
    public virtual void DispatchReceive()
    {
        while (true)
        {
            // Count is read outside the lock. This relies on this loop being the only reader, so
            // the queue can only grow between the check and the Dequeue.
            if (0 >= m_recvQueue.Count)
                break;

            byte[] data = null;
            lock(_lkCallback)
            {
                data = m_recvQueue.Dequeue();
            }

            if (data == null)
                break;
            // Handlers run on the calling thread, outside the lock, so they may take their time
            // without holding up the receive callback.
            this.OnReceive(data);
        }
    }

    /// <summary>
    /// 접속 끊김 처리
    /// </summary>
    public virtual void DispatchDisconnect()
    {
        // OnDisconnect returns at once unless a disconnect was flagged, so calling this every
        // frame is cheap.
        this.OnDisconnect();
    }
    #endregion


    #region NetworkSend

    /// <summary>
    /// 비동기 수신위임 여부
    /// </summary>
    /// <param name="ar">비동기 IO 함수 실행 시 Thread pool 에 넣을때 주는 인자값</param>
    /// <returns>받은 데이터 길이</returns>
    protected virtual int ResetSendCallBack(IAsyncResult ar)
    {
        //////////////////////////////////////////////////////////////////////////
        //	비동기 수신위임 여부
        //	INPUT	
        //		ar : 비동기 IO 함수 실행 시 Thread pool 에 넣을때 주는 인자값
        //	OUTPUT
        //		리턴 타입 int : 받은 데이터 길이
        //////////////////////////////////////////////////////////////////////////
        return _Sock.EndReceive(ar);
    }

    /// <summary>
    /// 비동기 전송 콜백 함수
    /// </summary>
    /// <param name="ar">비동기 IO 함수 실행 시 Thread pool 에 넣을때 주는 인자값</param>
    protected virtual void SendCallback(IAsyncResult ar)
    {
        // Shares the lock with SendToSVR, so only one send is in flight and the send buffer fields
        // are never changed by two threads at once.
        lock (_lkCallback)
        {
            Debug2.Log("ClientSocket.SendCallback");
            //////////////////////////////////////////////////////////////////////////
            //	비동기 전송 콜백 함수
            //	INPUT	
            //		ar : 비동기 IO 함수 실행 시 Thread pool 에 넣을때 주는 인자값
            //////////////////////////////////////////////////////////////////////////
            int sended = 0;

            try
            {
                sended = _Sock.EndSend(ar);
            }
            catch (System.Exception e)
            {
                Debug2.Log("1.SendCallback::" + e.ToString());
                Disconnect(11); //exit3
                _delegateFlag = false;
                return; // exit2
            }

            // A partial send carries on from the offset it reached within the same buffer before
            // the next queued packet is taken.
            if (sended < (_iDummySendDataCount - _iDummySendedDataCount))
            {
                _iDummySendedDataCount += sended;
                try
                {
                    _Sock.BeginSend(_abyDummySendData, _iDummySendedDataCount, _iDummySendDataCount - _iDummySendedDataCount, 0, m_delegateSendCallback, this);
                }
                catch (System.Exception e)
                {
                    Disconnect(12); //exit3
                    Debug2.Log("1.SendCallback::" + e.ToString());
                    _delegateFlag = false;
                    return; //exit2
                }
            }
            else
            {
                // When the queue is empty, the in-flight flag is cleared so that the next
                // SendToSVR starts a new send.
                if (0 >= _queSend.Count)
                {
                    _abyDummySendData = null;
                    _iDummySendDataCount = 0;
                    _iDummySendedDataCount = 0;
                    _delegateFlag = false;
                    return;
                }
                byte[] by = _queSend.Dequeue();
                if (by == null)
                {
                    _abyDummySendData = null;
                    _iDummySendDataCount = 0;
                    _iDummySendedDataCount = 0;

                    _delegateFlag = false;
                    return;
                }
                _abyDummySendData = by;
                _iDummySendDataCount = by.Length;
                _iDummySendedDataCount = 0;
                try
                {
                    _Sock.BeginSend(_abyDummySendData, _iDummySendedDataCount, _iDummySendDataCount, 0, m_delegateSendCallback, this);
                }
                catch (System.Exception e)
                {
                    Disconnect(13); //exit3
                    Debug2.Log("1.SendCallback::" + e.ToString());
                    _delegateFlag = false;
                }
            }
        }
    }
    /// <summary>
    /// 보내기 함수
    /// </summary>
    protected override void SendToSVR()
    {
        lock (_lkCallback)
        {
            // A send is already in flight; its callback will drain the queue.
            if (_delegateFlag)
                return; //exit1

            // A buffer left over from an interrupted send is resent from its saved offset rather
            // than replaced.
            if (_abyDummySendData == null)
            {
                if (0 >= _queSend.Count)
                    return; //exit1
                byte[] by = _queSend.Dequeue();
                if (by == null)
                    return; //exit1

                _abyDummySendData = by;
                _iDummySendDataCount = by.Length;
                _iDummySendedDataCount = 0;
            }

            try
            {
                if (null != _Sock)
                {
                    UnityEngine.Debug.Log("_Sock.Connected  " + _Sock.Connected);
                    // When the socket is not connected the data stays staged and _delegateFlag
                    // stays false, so a later call tries again.
                    if (_Sock.Connected)
                    {
                        // The flag is set before BeginSend, because the callback can run on
                        // another thread before BeginSend returns.
                        _delegateFlag = true;
                        _Sock.BeginSend(_abyDummySendData, _iDummySendedDataCount, _iDummySendDataCount - _iDummySendedDataCount, 0, m_delegateSendCallback, this);
                    }
                }
            }
            catch (System.Exception e)
            {
                Disconnect(14); //exit2
                Debug2.Log("SendToSVR::" + e.ToString());
                _delegateFlag = false;
                return; //exit1
            }
        }
    }

    #endregion
    #region 접속에 대한 처리
    /// <summary>
    /// 연결 발생시 호출 되는 함수
    /// </summary>
    public override void OnConnected()
    {
        //////////////////////////////////////////////////////////////////////////
        //	연결 발생시 호출 되는 함수
        //////////////////////////////////////////////////////////////////////////
        _Sock.ReceiveBufferSize = MSG_RECVDEFAULT_SIZE; //SetRecvCallBack 보다 먼저 설정해야한다.
        // The receive buffer size has to be set before the first receive is started.
        SetRecvCallBack();
        if (_eventConnected != null)
        {
            _eventConnected(this);
        }
    }

    /// <summary>
    /// 연결 끊김 발생시 호출 되는 함수
    /// </summary>
    public override void OnDisconnect()
    {
        // Runs only once per disconnect: the flag is cleared before the listeners are called, so a
        // listener that calls back in does nothing.
        if (!_bDisconnect)
        {
            return;
        }
        _bDisconnect = false;
        base.OnDisconnect(); //BaseSock연결소켓 삭제

        if (_eventDisconnected != null)
        {
            _eventDisconnected(this);
        }
    }

    /// <summary>
    /// 패킷 수신시 발생하는 이벤트
    /// </summary>
    /// <param name="abyData">패킷</param>
    public override void OnReceive(byte[] abyData)
    {
        //////////////////////////////////////////////////////////////////////////
        //	패킷 수신시 발생하는 이벤트
        //	INPUT	
        //		abyData : 수신한 패킷
        //////////////////////////////////////////////////////////////////////////
        if (_eventReceive != null)
        {
            _eventReceive(this, abyData);
        }
    }
    
    /// <summary>
    /// Nagle Set 처리
    /// </summary>
    /// <param name="bNagle">설정</param>
    public void SetNagle(bool bNagle)
    {
        //////////////////////////////////////////////////////////////////////////
        //	Nagle Set 처리
        //	INPUT
        //		bNagle : 설정
        //////////////////////////////////////////////////////////////////////////
        _Sock.NoDelay	= !bNagle;
    }
    #endregion

    public bool SendForPatch(byte[] data)
    {
        if (0 == data.Length)
            return false;

        // A 3-byte header is placed in front of the data. Only the first byte is set, to
        // data.Length - 1 cut to a byte, so for example 5 bytes of data give a header of 04 00 00.
        byte[] SendByte = new byte[data.Length+3];
        Buffer.BlockCopy(data, 0, SendByte, 3, data.Length);
        SendByte[0] = (byte)( (data.Length-1));
        this.Send(SendByte);

        this._cOut.ResetSeek();
        return true;
    }

    /// <summary>
    /// 연결 타임 아웃
    /// </summary>
    /// <returns></returns>
    public override bool IsTimeOut()
    {
        // The base result is ignored and OnDisconnect is always called, which does something only
        // if a disconnect has been flagged. The return value is always false.
        base.IsTimeOut();
        this.OnDisconnect();
        return false;
    }
}
