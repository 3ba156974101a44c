/*
 * Lazily created single instance holding two in-memory queues of raw packet byte arrays, one for
 * application packets and one for editor packets. Adding to and clearing the application list lock
 * that list; the editor methods take no lock.
 */
using System.Collections.Generic;
using RalneRia;

namespace RalneRia {
	internal class LocalPacketMgr {
		private static LocalPacketMgr _instance = null;

		private List<byte[]> _applicationByteArrayList = new List<byte[]>();
		private List<byte[]> _editorByteArrayList = new List<byte[]>();

		/// <summary>
		/// Returns the live list, not a copy, so a caller reading it while packets are added must
		/// take the same lock on it.
		/// </summary>
		public List<byte[]> applicationByteArrayList {
			get {
				return _applicationByteArrayList;
			}
		}
		public List<byte[]> editorByteArrayList {
			get {
				return _editorByteArrayList;
			}
		}

		public static LocalPacketMgr Instance {
			get {
				if( _instance != null ) {
					return _instance;
				}
				return _instance = new LocalPacketMgr();
			}
		}

		public void AddApplicationPacket( byte[] packetByteArray_ ) {
			lock( _applicationByteArrayList ) {
				_applicationByteArrayList.Add( packetByteArray_ );
			}
		}
		public void ClearApplicationPacket() {
			lock( _applicationByteArrayList ) {
				_applicationByteArrayList.Clear();
			}
		}


		public void AddEditorPacket( byte[] packetByteArray_ ) {
			_editorByteArrayList.Add( packetByteArray_ );
		}
		public void ClearEditorPacket() {
			_editorByteArrayList.Clear();
		}

		public int testNumber = 0;
	}
}
