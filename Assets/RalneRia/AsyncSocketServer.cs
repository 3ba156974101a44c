/*
 * Runs a TCP listener on every IPv4 interface, accepts clients one callback at a time and relays
 * their bytes. Each accepted socket gets a ClientInfoData with its own buffer, kept in
 * _clientInfoList. A receive loop per client passes copies of the received bytes to
 * delegateOnReceive without saying which client sent them. SendToAllClients sends the same bytes
 * to every client in the list. Accept, receive and send callbacks may run on other threads, so
 * every change to the list happens under a lock on the list itself.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

using UnityEngine;

using Object = UnityEngine.Object;

namespace RalneRia {
	internal class AsyncSocketServer {
		private Socket _socketServer = null;
		/// <summary>
		/// Locked on itself: clients are added in _AcceptCallback, removed in _RemoveClient and
		/// cleared in Shutdown.
		/// </summary>
		private List<ClientInfoData> _clientInfoList = new List<ClientInfoData>();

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


		public int connectPort { get; private set; }
		/// <summary>
		/// Passed to Listen as the backlog, so it limits connections waiting to be accepted, not
		/// the number of clients kept in _clientInfoList.
		/// </summary>
		public int maxConncetCount { get; private set; }

		public AsyncSocketServer() {
			connectPort = 27889;
			maxConncetCount = 10;
		}

		/// <summary>
		/// START_SERVER is raised before Bind, so it fires even when binding fails (for example on
		/// a port already in use), in which case the exception is logged and false is returned.
		/// </summary>
		public bool StartServer( int _connectPort = 27889, int _maxConnection = 10 ) {
			connectPort = _connectPort;
			maxConncetCount = _maxConnection;
			try {
				if( delegateOnSystemLog != null ) {
					delegateOnSystemLog( string.Format( "Start Host" ) );
				}
                if (delegateOnNetworkEvent != null)
                {
                    delegateOnNetworkEvent(NetworkEventType.START_SERVER);
                }

				// Shutdown sets this back to null, so a StartServer after a Shutdown creates a
				// fresh socket.
				if( _socketServer == null ) {
					_socketServer = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
				}
				var endPoint = new IPEndPoint( IPAddress.Any, connectPort );
				_socketServer.Bind( endPoint );
				_socketServer.Listen( maxConncetCount );
				_socketServer.BeginAccept( new AsyncCallback( _AcceptCallback ), _socketServer );
            }
			catch( Exception exception ) {
                UnityEngine.Debug.LogException(exception);
				return false;
			}
            return true;
		}

        /// <summary>
        /// Closes every client under the lock, then the listener. Closing the listener makes the
        /// pending EndAccept throw ObjectDisposedException, which stops the accept loop.
        /// SHOUT_DOWN_SERVER is raised even when no server was running.
        /// </summary>
        public void Shutdown()
        {
			lock( _clientInfoList ) {
				foreach( var clientInfoData in _clientInfoList ) {
					if( clientInfoData.socket != null ) {
						try {
							clientInfoData.socket.Shutdown( SocketShutdown.Both );
						}
						catch( Exception exception ) {
							UnityEngine.Debug.LogException( exception );
						}
						clientInfoData.socket.Close();
					}
				}
				_clientInfoList.Clear();
			}
			if( _socketServer != null ) {
				try {
					if( _socketServer.Connected ) {
						_socketServer.Shutdown( SocketShutdown.Both );
					}
				}
				catch( SocketException exception ) {
					UnityEngine.Debug.LogException( exception );
				}
				_socketServer.Close();
				_socketServer = null;
				
				if( delegateOnSystemLog != null ) {
					delegateOnSystemLog( string.Format( "Shutdown Host" ) );
				}
			}
            _ProcessNetworkEvent(NetworkEventType.SHOUT_DOWN_SERVER);
        }

		public bool IsShutdown() {
			return _socketServer == null;
		}

		private void _AcceptCallback( IAsyncResult _asyncResult ) {
			var serverSocket = (Socket)_asyncResult.AsyncState;
			if( serverSocket != null ) {
				Socket acceptedClient;
				try {
					acceptedClient = serverSocket.EndAccept( _asyncResult );
				}
				catch( ObjectDisposedException ) {
					// The listener was closed by Shutdown; returning without BeginAccept ends the
					// accept loop.
					return;
				}
				if( acceptedClient != null ) {
					ClientInfoData clientInfoData = new ClientInfoData();
					clientInfoData.socket = acceptedClient;
					lock( _clientInfoList ) {
						_clientInfoList.Add( clientInfoData );
					}
					
                    // The client is in the list and the event is raised before its first read is
                    // queued, so a listener can already send to it.
                    _ProcessNetworkEvent( NetworkEventType.COMPLETE_ACCEPT_CLIENT );
					
					acceptedClient.BeginReceive( clientInfoData.byteArray, 0, clientInfoData.byteArray.Length, SocketFlags.None, new AsyncCallback( _ReceiveCallback ), clientInfoData );
					
					if( delegateOnSystemLog != null ) {
						var endPoint = clientInfoData.socket.RemoteEndPoint as IPEndPoint;
						string addressString = string.Empty;
						if( endPoint != null ) {
							addressString = string.Format( "{0}:{1}", endPoint.Address, endPoint.Port );
						}
						delegateOnSystemLog( string.Format( "Accept Client {0}", addressString ) );
					}
				}
				// Queues the next accept, so clients keep being taken one per callback.
				serverSocket.BeginAccept( new AsyncCallback( _AcceptCallback ), _socketServer );
			}
		}

		private void _ReceiveCallback( IAsyncResult _asyncResult ) {
			var clientInfo = _asyncResult.AsyncState as ClientInfoData;
			if( clientInfo != null ) {
				int readSize;
				try {
					readSize = clientInfo.socket.EndReceive( _asyncResult );
				}
				catch( ObjectDisposedException ) {
					return;
				}
				catch( SocketException exception ) {
					UnityEngine.Debug.LogException( exception );
					_RemoveClient( clientInfo );
					return;
				}
				// Zero bytes means the client closed its side; otherwise the bytes are copied
				// because the client's buffer is reused by its next read.
				if( readSize > 0 ) {
					var receivedBytes = new byte[readSize];
					Array.Copy( clientInfo.byteArray, receivedBytes, readSize );
					OnReceive( receivedBytes );
					clientInfo.socket.BeginReceive( clientInfo.byteArray, 0, clientInfo.byteArray.Length, SocketFlags.None, new AsyncCallback( _ReceiveCallback ), clientInfo );
				}
				else {
					_RemoveClient( clientInfo );
				}
			}
		}

		public void OnReceive(byte[] byteArray_) {
			if( delegateOnReceive != null ) {
				delegateOnReceive(byteArray_);
			}
		}

		/// <summary>
		/// Sends the first _size bytes to each client, iterating a copy of the list while holding
		/// the lock. If one BeginSend throws, the catch is reached and the clients after it in the
		/// list get nothing for this call.
		/// </summary>
		public void SendToAllClients( byte[] byteArray_, int _size ) {
			try {
				lock( _clientInfoList ) {
					foreach( var clientInfoData in _clientInfoList.ToArray() ) {
						clientInfoData.socket.BeginSend( byteArray_, 0, _size, SocketFlags.None, new AsyncCallback( _SendCallback ), clientInfoData );
					}
				}
			}
			catch( Exception exception ) {
				UnityEngine.Debug.LogException( exception );
			}		
		}
		private void _SendCallback( IAsyncResult _asyncResult ) {
			var syncInfo = _asyncResult.AsyncState as ClientInfoData;
			if( syncInfo != null ) {
				try {
					int sendedSize = syncInfo.socket.EndSend( _asyncResult );
					// A send reporting zero bytes drops that client; an exception is only logged
					// and the client stays in the list.
					if( sendedSize <= 0 ) {
						_RemoveClient( syncInfo );
					}
				}
				catch( Exception exception ) {
					UnityEngine.Debug.LogException( exception );
				}
			}
		}
		
		/// <summary>
		/// The remote address is read for the log before the socket is closed. The socket is shut
		/// down and closed, taken out of the list, and then DISCONNECT_CLIENT is raised.
		/// </summary>
		private void _RemoveClient( ClientInfoData _clientInfoData ) {
			if( _clientInfoData != null ) {
				if( delegateOnSystemLog != null ) {
					string ipAddress = string.Empty;
					var endPoint = _clientInfoData.socket.RemoteEndPoint as IPEndPoint;
					if( endPoint != null ) {
						ipAddress = string.Format( "{0}:{1}", endPoint.Address, endPoint.Port );
					}
					delegateOnSystemLog( string.Format( "Disconnect Client {0}", ipAddress ) );
				}

				try {
					_clientInfoData.socket.Shutdown( SocketShutdown.Both );
				}
				catch( Exception exception ) {
					UnityEngine.Debug.LogException( exception );
				}
				_clientInfoData.socket.Close();
				lock( _clientInfoList ) {
					_clientInfoList.Remove( _clientInfoData );
				}

                _ProcessNetworkEvent(NetworkEventType.DISCONNECT_CLIENT);
			}
		}
        /// <summary>
        /// Unlike the client, this keeps no state; IsShutdown depends only on whether _socketServer
        /// is null.
        /// </summary>
        private void _ProcessNetworkEvent(NetworkEventType _eventType)
        {
            if (delegateOnNetworkEvent != null)
            {
                delegateOnNetworkEvent(_eventType);
            }
        }
	}
}
