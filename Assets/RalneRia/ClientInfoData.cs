/*
 * Holds one accepted client's socket, its own 4096-byte receive buffer, and an id taken from a
 * static counter that goes back to zero once it reaches int.MaxValue.
 */
using System.Net.Sockets;

namespace RalneRia {
	internal class ClientInfoData {
		private static int _instanceCount = 0;

		public int clinetID { get; private set; }
		public Socket socket { get; set; }
		public byte[] byteArray { get; private set; }

		public ClientInfoData() {
			byteArray = new byte[4096];
			clinetID = _instanceCount++;
			if( _instanceCount >= int.MaxValue ) {
				_instanceCount = 0;
			}
		}

	}
}
