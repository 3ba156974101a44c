// Part of the stand-in for the Unity engine: Handheld, TouchScreenKeyboard and LayerMask of a device with no vibrator, keyboard or project layers.
namespace UnityEngine
{
	public class Handheld
	{
		// No vibrator here.
		public static void Vibrate()
		{
		}
	}

	// The on-screen keyboard: Open shows it; the host types through Submit on the one last opened.
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard lastOpened { get; private set; }

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; private set; }

		TouchScreenKeyboard(string text)
		{
			this.text = text;
			active = true;
		}

		public static TouchScreenKeyboard Open(string text)
		{
			return Open(text, TouchScreenKeyboardType.Default);
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			lastOpened = new TouchScreenKeyboard(text ?? string.Empty);
			return lastOpened;
		}

		// Host side: the user types text and presses done.
		public void Submit(string text)
		{
			this.text = text;
			done = true;
			active = false;
		}
	}

	public struct LayerMask
	{
		// Unity's built-in layers; any other name is unknown here (-1).
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				default: return -1;
			}
		}
	}
}
