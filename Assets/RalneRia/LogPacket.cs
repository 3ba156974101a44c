/*
 * A LOG packet wrapping one LogData. The constructor resets the data to Log type with empty
 * strings and zeros.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

using Object = UnityEngine.Object;

namespace RalneRia {
	internal class LogPacket : AbstractPacket {
		public LogData data;

		public LogPacket() {
			data = new LogData();
			data.logType = LogType.Log;
			data.logContent = string.Empty;
			data.logStackTrace = string.Empty;
			data.frameCount = 0;
			data.timeS = 0.0f;
			data.objectInstanceID = 0;
		}

		public override AbstractPacket.Type type {
			get {
				return AbstractPacket.Type.LOG;
			}
		}

		/// <summary>
		/// The order of these fields is the wire format: type as an int, content, stack trace,
		/// frame count, time, instance id, then name. OnRead must read them in exactly this order,
		/// or every later field is misread.
		/// </summary>
		protected override void OnWrite() {
			_WriteInt32( (int)data.logType );
			_WriteString( data.logContent );
			_WriteString( data.logStackTrace );

			_WriteInt32( data.frameCount );
			_WriteFloat( data.timeS );

			_WriteInt32( data.objectInstanceID );
			_WriteString( data.objectName );
		}
		protected override void OnRead() {
			data.logType = (LogType)_ReadInt32();
			data.logContent = _ReadString();
			data.logStackTrace = _ReadString();

			data.frameCount = _ReadInt32();
			data.timeS = _ReadFloat();

			data.objectInstanceID = _ReadInt32();
			data.objectName = _ReadString();
		}
	}

}
