/*
 * A PAUSE packet carrying a PauseData as three booleans: isPause, canStep and errorPause, written
 * and read in that order. A fresh packet therefore says paused until OnRead overwrites it.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

using Object = UnityEngine.Object;

namespace RalneRia {
	internal class PausePacket : AbstractPacket {
		public PauseData data;

		public PausePacket() {
			data = new PauseData();
		}

		public override AbstractPacket.Type type {
			get {
				return AbstractPacket.Type.PAUSE;
			}
		}

		protected override void OnWrite() {
			_WriteBool( data.isPause );
			_WriteBool( data.canStep );
			_WriteBool( data.errorPause );
		}
		protected override void OnRead() {
			data.isPause = _ReadBool();
			data.canStep = _ReadBool();
			data.errorPause = _ReadBool();
		}
	}
}
