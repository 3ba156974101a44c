/*
 * A PREFERENCES packet carrying one PreferencesData.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

using Object = UnityEngine.Object;

namespace RalneRia {
	internal class PreferencesPacket : AbstractPacket {
		public PreferencesData data;
		
		public PreferencesPacket() {
			data = new PreferencesData();
		}

		public override AbstractPacket.Type type {
			get {
				return AbstractPacket.Type.PREFERENCES;
			}
		}

		/// <summary>
		/// Wire order is one float followed by two unsigned 32-bit values. OnRead must keep this
		/// same order, or the skip counts are swapped or misread.
		/// </summary>
		protected override void OnWrite() {
			_WriteFloat	( data.profileRefreshIntervalTimeS );
			_WriteUInt32( data.skipStackFrameCount );
			_WriteUInt32( data.skipStackFrameCountOnUnityDebugLogCallback );
		}
		protected override void OnRead() {
			data.profileRefreshIntervalTimeS		= _ReadFloat();
			data.skipStackFrameCount 				= _ReadUInt32();
			data.skipStackFrameCountOnUnityDebugLogCallback = _ReadUInt32();
		}

	}
}
