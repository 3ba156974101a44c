using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;

// Does Unity's part for the first scene, SIntro: the root objects the code finds by name (and the
// main camera it finds as Camera.main) before any screen is built, as placeholders, then the frame
// loop for the given number of seconds. persistentDataPath is $UNITY_PERSISTENT_DATA_PATH, else
// ./PersistentData. It stands in for the device's screen and touch with the lines of standard input:
// "<path> [<tag>]" taps the object GameObject.Find(path) gives (its T3BaseButton taking the tag
// first), "screen" prints the texts shown, "back" presses the device's back key for one frame, "pause" and
// "resume" send the app to the background and back; while the on-screen keyboard is open, a line is typed on it.
public static class Program
{
	static readonly ConcurrentQueue<string> s_lines = new ConcurrentQueue<string>();

	static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30f;
		FirstScene();

		var input = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				s_lines.Enqueue(line.Trim());
		}) { IsBackground = true };
		input.Start();

		// Frames are paced to the real clock, as a device does, so that replies over the network
		// arrive within the frames that wait for them.
		const float frame = 1f / 30f;
		var clock = System.Diagnostics.Stopwatch.StartNew();
		GameObject tapped = null;
		for (int i = 1; clock.Elapsed.TotalSeconds < seconds && !FrameLoop.QuitRequested; i++)
		{
			// A tap ends on the frame after it began.
			if ((object)tapped != null)
			{
				Input.Tap(tapped, TouchPhase.Ended);
				tapped = null;
			}
			else if (s_lines.TryDequeue(out string line) && line.Length > 0)
				tapped = Take(line);
			FrameLoop.Step(frame);
			int wait = (int)(i * frame * 1000 - clock.ElapsedMilliseconds);
			if (wait > 0)
				Thread.Sleep(wait);
		}
		FrameLoop.Quit();
		return 0;
	}

	// The first scene's objects; in a scene every object exists before any Awake runs, the cameras' first. The code
	// loading the scene again (back to the intro) makes them again.
	public static void FirstScene()
	{
		FrameLoop.SceneLayout("SIntro", FirstScene);
		var goMainCamera = FrameLoop.SceneObject("Main Camera");
		var goPopupCamera = FrameLoop.SceneObject("Popup Camera");
		var goRoot = FrameLoop.SceneObject("SRoot");
		var goIntro = FrameLoop.SceneObject("SIntro");
		goMainCamera.tag = "MainCamera";
		goMainCamera.AddComponent<Camera>();
		goPopupCamera.AddComponent<Camera>();
		goRoot.AddComponent<T3ButtonManager>();
		goRoot.AddComponent<SRoot>();
		goIntro.AddComponent<SIntroLine>();
	}

	// "screen", "back", "pause", "resume", a line typed on the open keyboard, or a tap on "<path> [<tag>]": gives the
	// object whose touch has begun.
	public static GameObject Take(string line)
	{
		if (line == "screen")
		{
			foreach (string shown in Screen())
				Console.WriteLine("[screen] " + shown);
			return null;
		}
		if (line == "back")
		{
			Console.WriteLine("[key] back");
			Input.PressKey(KeyCode.Escape);
			return null;
		}
		if (line == "pause" || line == "resume")
		{
			Console.WriteLine("[app] " + line);
			FrameLoop.Pause(line == "pause");
			return null;
		}
		// With the on-screen keyboard open, a line is what the user types on it.
		TouchScreenKeyboard keyboard = TouchScreenKeyboard.lastOpened;
		if (keyboard != null && keyboard.active)
		{
			Console.WriteLine("[keyboard] " + line);
			keyboard.Submit(line);
			return null;
		}
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject go = GameObject.Find(words[0]);
		if (go == null)
		{
			Console.WriteLine("[touch] no active object " + words[0]);
			return null;
		}
		if (words.Length > 1)
			go.GetComponent<T3BaseButton>().iTag = int.Parse(words[1], CultureInfo.InvariantCulture);
		Console.WriteLine("[touch] " + PathOf(go.transform));
		Input.Tap(go, TouchPhase.Began);
		return go;
	}

	// The texts the live text components show, each after its object's path.
	public static List<string> Screen()
	{
		var shown = new List<string>();
		foreach (Component c in UnityEngine.Object.FindObjectsOfType(typeof(Component)))
		{
			string text = c is T3DynamicFont font ? font.text : c is exSpriteFont sprite ? sprite.text : null;
			if (!string.IsNullOrEmpty(text))
				shown.Add(PathOf(c.transform) + ": " + text);
		}
		return shown;
	}

	static string PathOf(Transform t)
	{
		return (object)t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
