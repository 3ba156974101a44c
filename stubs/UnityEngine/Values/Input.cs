// Part of the stand-in for the Unity engine: Input, the touches and keys of the current frame, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Touch[] _touches = new Touch[0];
		static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

		// With multi-touch off only the first finger is reported, as in Unity.
		public static bool multiTouchEnabled { get; set; } = true;

		public static int touchCount
		{
			get { return multiTouchEnabled || _touches.Length < 1 ? _touches.Length : 1; }
		}

		public static Touch GetTouch(int index)
		{
			return _touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return _keysDown.Contains(key);
		}

		// Host side: the touches of the next frame; they last until the end of that frame.
		public static void SetTouches(params Touch[] touches)
		{
			_touches = touches ?? new Touch[0];
		}

		// The object a host's tap is on: the frame's ray casts hit its collider ahead of any other.
		internal static GameObject s_tapped;

		// Host side: one finger in the middle of the screen, on that object, for the next frame; a placeholder gets the collider it lacks.
		public static void Tap(GameObject target, TouchPhase phase)
		{
			if (target.GetComponents<Collider>().Length == 0)
				target.GetComponent<BoxCollider>();
			s_tapped = target;
			SetTouches(new Touch { position = new Vector2(Screen.width / 2f, Screen.height / 2f), phase = phase });
		}

		// Host side: a key pressed down in the next frame.
		public static void PressKey(KeyCode key)
		{
			_keysDown.Add(key);
		}

		// Called by the frame loop at the end of each frame.
		public static void EndFrame()
		{
			_touches = new Touch[0];
			s_tapped = null;
			_keysDown.Clear();
		}
	}
}
