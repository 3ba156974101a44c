/*
 * Pause flags; a new instance starts paused, with stepping and error pause off.
 */
using UnityEngine;

namespace RalneRia {
	public class PauseData {
		public PauseData() {
			isPause = true;
			canStep = false;
			errorPause = false;
		}
		
		public bool isPause {
			get;
			set;
		}
		public bool canStep {
			get;
			set;
		}
		public bool errorPause {
			get;
			set;
		}
	}
}
