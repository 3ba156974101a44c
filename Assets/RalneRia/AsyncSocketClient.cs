/*
 * Connects to a TCP server over IPv4 without blocking and passes every received chunk of bytes to
 * a callback. ConnectServer starts the connect. _ConnectCallback finishes it, starts the first
 * read, stores the socket in _socketClient and raises COMPLETE_CONNECT_SERVER. _ReceiveCallback
 * copies each chunk, hands it on and queues the next read, until a zero-byte read or an error
 * calls Shutdown. SendToServer works only once the socket is stored. _connectState changes only
 * through _ProcessNetworkEvent and backs IsShutdown. The connect, receive and send callbacks may
 * run on threads other than the caller's.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace RalneRia {
	internal class AsyncSocketClient {
		/// <summary>
		/// Set only after a connect has finished and its first read has started; null before that
		/// and after Shutdown, and while it is null SendToServer does nothing.
		/// </summary>
		private Socket _socketClient = null;
        /// <summary>
        /// Starts as END, so IsShutdown reports true until a connect completes.
        /// </summary>
        private NetworkStateType _connectState = NetworkStateType.END;

		public int connectPort { get; private set; }
		public string serverIPAddress { get; private set; }

		public Action<byte[]> delegateOnReceive {
			get;
			set;
		}
		public Action<string> delegateOnSystemLog {
			get;
			set;
		}
        public Action<NetworkEventType> delegateOnNetworkEvent {
            get;
            set;
        }

		/// <summary>
		/// Carries the socket and its 4096-byte receive buffer from BeginConnect into every receive
		/// callback; one instance serves the whole connection.
		/// </summary>
		private class SyncState {
			public SyncState() {
				socket = null;
				bufferByteArray = new byte[4096];
			}
			public Socket socket { get; set; }
			public byte[] bufferByteArray { get; set; }
		}

		public AsyncSocketClient() {
			connectPort = 27889;
		}

		/// <summary>
		/// Returning true only means the attempt was started; success is reported later by
		/// COMPLETE_CONNECT_SERVER. An unparsable address makes IPAddress.Parse throw, so the catch
		/// logs it, Shutdown raises DISCONNECT_SERVER after START_CONNECT_SERVER, and false is
		/// returned.
		/// </summary>
		public bool ConnectServer( string ipAdress_, int port_ = 27889 ) {
			serverIPAddress = ipAdress_;
			connectPort = port_;
			try {
                _ProcessNetworkEvent(NetworkEventType.START_CONNECT_SERVER);
				_SystemLog( string.Format( "CONNECT_START : {0}:{1}", serverIPAddress, connectPort ) );
				var socket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
				var endPoint = new IPEndPoint( IPAddress.Parse( serverIPAddress ), connectPort );
				var state = new SyncState();
				state.socket = socket;
				socket.BeginConnect( endPoint, _ConnectCallback, state );
			}
			catch( Exception exception ) {
				_SystemLog( string.Format( "CONNECT_EXCEPTION \n {0}", exception.ToString() ) );
				_SystemLog( "Please Check IP or Port or Firewall" );
				Shutdown();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Can be called repeatedly: with no stored socket it only raises DISCONNECT_SERVER again,
		/// which also sets _connectState to END.
		/// </summary>
		public void Shutdown() {
			if( _socketClient != null ) {
				try {
					// An exception here is only logged, so that Close still runs and the field is
					// still cleared.
					_socketClient.Shutdown( SocketShutdown.Both );
				}
				catch( Exception exception ) {
					UnityEngine.Debug.LogException( exception );
				}
				_socketClient.Close();
				_socketClient = null;
				_SystemLog( string.Format( "DISCONNECT" ) );
			}
            _ProcessNetworkEvent(NetworkEventType.DISCONNECT_SERVER);
		}

		private void _ConnectCallback( IAsyncResult asyncResult_ ) {
			var state = asyncResult_.AsyncState as SyncState;
			if( state != null && state.socket != null ) {
                try
                {
                    // EndConnect throws if the connect failed. The first read is queued before the
                    // socket is stored, so a failure at either step ends in Shutdown without
                    // COMPLETE_CONNECT_SERVER being raised.
                    state.socket.EndConnect(asyncResult_);
                    state.socket.BeginReceive(state.bufferByteArray, 0, state.bufferByteArray.Length, SocketFlags.None, _ReceiveCallback, state);
                }
                catch (System.Exception exception)
                {
                    _SystemLog(string.Format("CONNECT_EXCEPTION \n {0}", exception.ToString()));
                    Shutdown();
                    return;
                }
				// From here on SendToServer can send, and the event below sets _connectState to
				// START.
				_socketClient = state.socket;
                _ProcessNetworkEvent(NetworkEventType.COMPLETE_CONNECT_SERVER);
				// The remote address is only looked up and formatted when someone is listening for
				// log lines.
				if( delegateOnSystemLog != null ) {
					var endPoint = _socketClient.RemoteEndPoint as IPEndPoint;
					string ipAddress = string.Empty;
					if( endPoint != null ) {
						ipAddress = string.Format( "{0}:{1}", endPoint.Address, endPoint.Port );
					}
					_SystemLog( string.Format( "CONNECT_COMPLETE : {0}", ipAddress ) );
				}
			}
			else {
				// Reached when the async state is not a SyncState holding a socket.
				_SystemLog( string.Format( "Connected Socket is NULL. Please Retry Connect Server : {0}:{1}", serverIPAddress, connectPort ) );
				Shutdown();
			}
		}

		private void _ReceiveCallback( IAsyncResult asyncResult_ ) {
			var state = asyncResult_.AsyncState as SyncState;
			if( state != null ) {
				int readSize;
				try {
					readSize = state.socket.EndReceive( asyncResult_ );
				}
				catch( Exception exception ) {
					_SystemLog( string.Format( "RECEIVE_EXCEPTION \n {0}", exception.ToString() ) );
					Shutdown();
					return;
				}
				// Zero bytes means the server closed the connection. Receivers get their own copy
				// of just the bytes read, since the buffer is reused by the next read.
				if( readSize > 0 ) {
					var received = new byte[readSize];
					Array.Copy( state.bufferByteArray, received, readSize );
					OnReceive( received );
                    // The next read is queued only after delegateOnReceive returns, so a slow
                    // handler holds back further reads on this connection.
                    state.socket.BeginReceive(state.bufferByteArray, 0, state.bufferByteArray.Length, SocketFlags.None, _ReceiveCallback, state);
				}
				else {
					Shutdown();
				}
			}
		}

		/// <summary>
		/// Sends the first size_ bytes of byteArray_, and does nothing when not connected. The
		/// socket is passed as state, so _SendCallback ends the send on that same socket even if
		/// Shutdown has already cleared _socketClient.
		/// </summary>
		public void SendToServer( byte[] byteArray_, int size_) {
			try {
				if( _socketClient != null ) {
					_socketClient.BeginSend( byteArray_, 0, size_, SocketFlags.None, new AsyncCallback( _SendCallback ), _socketClient );
				}
			}
			catch( Exception exception ) {
				UnityEngine.Debug.LogException( exception );
			}
		}
		// Send이후의 호출될 콜백함수
		private void _SendCallback( IAsyncResult asyncResult_ ) {
			var socket = (asyncResult_.AsyncState as Socket);
			if( socket != null ) {
				try {
					int sendedSize = socket.EndSend( asyncResult_ );
					// A send that reports zero bytes is treated as a lost connection.
					if( sendedSize <= 0 ) {
						Shutdown();
					}
				}
				catch( Exception exception ) {
					UnityEngine.Debug.LogException( exception );
				}
			}
		}

		public void OnReceive(byte[] byteArray_) {
			if( delegateOnReceive != null ) {
				delegateOnReceive( byteArray_ );
			}
		}
		
		/// <summary>
		/// True from construction until COMPLETE_CONNECT_SERVER, and again after any Shutdown.
		/// </summary>
		public bool IsShutdown() {
			return NetworkStateType.END == _connectState;
		}
		
		/// <summary>
		/// Every line sent to delegateOnSystemLog gets the "[System]" prefix.
		/// </summary>
		private void _SystemLog( string log_ ) {
			if( delegateOnSystemLog != null ) {
				delegateOnSystemLog( "[System]" + log_ );
			}
		}

        /// <summary>
        /// The state is updated before listeners are told, so a listener calling IsShutdown already
        /// sees the new state. START_CONNECT_SERVER leaves the state as it is.
        /// </summary>
        private void _ProcessNetworkEvent(NetworkEventType _eventType)
        {
            switch (_eventType)
            {
                case NetworkEventType.COMPLETE_CONNECT_SERVER:
                    _connectState = NetworkStateType.START;
                    break;
                case NetworkEventType.DISCONNECT_SERVER:
                    _connectState = NetworkStateType.END;
                    break;
            }

            if (delegateOnNetworkEvent != null)
            {
                delegateOnNetworkEvent(_eventType);
            }
        }
	}
}
