/*
 * A COMMAND packet carrying one string, written and read through the base class's string helpers.
 * The command starts out empty rather than null.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

using Object = UnityEngine.Object;

namespace RalneRia {
	internal class CommandPacket : AbstractPacket {
		public CommandPacket() {
			command = string.Empty;
		}
		public string command { get; set; }

		public override AbstractPacket.Type type {
			get {
				return AbstractPacket.Type.COMMAND;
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
