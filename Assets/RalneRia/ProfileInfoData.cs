/*
 * Holds a frame rate and a used heap size, both starting at zero.
 */
using UnityEngine;

namespace RalneRia {
	public class ProfileInfoData {
		public ProfileInfoData() {
			framePerSecond = 0f;
			usedHeapSize = 0u;
		}

		public float framePerSecond {
			get;
			set;
		}
		public uint usedHeapSize {
			get;
			set;
		}
	}
}
