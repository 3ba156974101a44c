/*
 * A PROFILE_INFO packet carrying one ProfileInfoData.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

using Object = UnityEngine.Object;

namespace RalneRia {
	internal class ProfileInfoPacket : AbstractPacket {

		public ProfileInfoPacket() {
			data = new ProfileInfoData();
			data.framePerSecond = 0f;
			data.usedHeapSize = 0;
		}
		public ProfileInfoData data { get; set; }

		public override AbstractPacket.Type type {
			get {
				return AbstractPacket.Type.PROFILE_INFO;
			}
		}

		/// <summary>
		/// Written as a float followed by an unsigned 32-bit value, and read back in the same order
		/// by OnRead.
		/// </summary>
		protected override void OnWrite() {
			_WriteFloat( data.framePerSecond );
			_WriteUInt32( data.usedHeapSize );
		}
		protected override void OnRead() {
			data.framePerSecond = _ReadFloat();
			data.usedHeapSize = _ReadUInt32();
		}
	}

}
