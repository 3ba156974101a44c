/*
 * Holds one log entry: Unity log type, message, stack trace, time, frame count and the source
 * object's name and instance id. A new entry is of Log type with empty strings and zeros.
 */
using UnityEngine;

namespace RalneRia {
	public class LogData {
		public LogData() {
			logType = LogType.Log;
			logContent = string.Empty;
			logStackTrace = string.Empty;
			timeS = 0.0f;
			frameCount = 0;
			objectName = string.Empty;
			objectInstanceID = 0;
		}

		public LogType logType {
			get;
			set;
		}
		public string logContent {
			get;
			set;
		}
		public string logStackTrace {
			get;
			set;
		}
		public float timeS {
			get;
			set;
		}
		public int frameCount {
			get;
			set;
		}
		public int objectInstanceID {
			get;
			set;
		}
		public string objectName {
			get;
			set;
		}
	}
}
