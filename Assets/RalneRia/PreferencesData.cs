/*
 * Settings: a profile refresh interval in seconds and two unsigned stack-frame skip counts, all
 * starting at zero.
 */
using UnityEngine;

namespace RalneRia {
	public class PreferencesData {
		public PreferencesData() {
			profileRefreshIntervalTimeS = 0f;
			skipStackFrameCount = 0u;
			skipStackFrameCountOnUnityDebugLogCallback = 0u;
		}
		
		public float profileRefreshIntervalTimeS {
			get;
			set;
		}
		public uint skipStackFrameCount {
			get;
			set;
		}
		public uint skipStackFrameCountOnUnityDebugLogCallback {
			get;
			set;
		}		
	}
}
