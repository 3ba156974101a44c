/*
 * A REGIST_COMMAND packet carrying one string. Its layout is the same as CommandPacket's, and only
 * its type value tells the two apart.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

using Object = UnityEngine.Object;

namespace RalneRia {
	internal class RegistCommandPacket : AbstractPacket {
		public RegistCommandPacket() {
			command = string.Empty;
		}
		public string command { get; set; }

		public override AbstractPacket.Type type {
			get {
				return AbstractPacket.Type.REGIST_COMMAND;
			}
		}

		protected override void OnWrite() {
			_WriteString( command );
		}
		protected override void OnRead() {
			command = _ReadString();
		}
	}

}
