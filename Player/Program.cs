using System;
using System.Globalization;
using UnityEngine;

// Does Unity's part for the first scene, SIntro: the root objects the code finds by name (and the
// main camera it finds as Camera.main) before any screen is built, then the frame loop for the
// given number of seconds. persistentDataPath is $UNITY_PERSISTENT_DATA_PATH, else ./PersistentData.
static class Program
{
	static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30f;

		// The cameras come first: in a scene every object exists before any Awake runs.
		var goMainCamera = new GameObject("Main Camera");
		goMainCamera.tag = "MainCamera";
		goMainCamera.AddComponent<Camera>();
		new GameObject("Popup Camera").AddComponent<Camera>();
		var goRoot = new GameObject("SRoot");
		goRoot.AddComponent<T3ButtonManager>();
		goRoot.AddComponent<SRoot>();
		new GameObject("SIntro").AddComponent<SIntroLine>();

		// Frames are paced to the real clock, as a device does, so that replies over the network
		// arrive within the frames that wait for them.
		const float frame = 1f / 30f;
		var clock = System.Diagnostics.Stopwatch.StartNew();
		for (int i = 1; clock.Elapsed.TotalSeconds < seconds && !FrameLoop.QuitRequested; i++)
		{
			FrameLoop.Step(frame);
			int wait = (int)(i * frame * 1000 - clock.ElapsedMilliseconds);
			if (wait > 0)
				System.Threading.Thread.Sleep(wait);
		}
		FrameLoop.Quit();
		return 0;
	}
}
