using System;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// A new run of the engine stand-in for each test: no objects, a fresh persistentDataPath (so
/// PlayerPrefs and downloaded files start empty), and frames stepped as the Player steps them.
/// </summary>
public static class TestRun
{
	public static string Start()
	{
		FrameLoop.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "fm-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		FrameLoop.PersistentDataPath = dir;
		return dir;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			FrameLoop.Step();
	}

	/// <summary>Steps frames, waiting a little between them for the network, until done() holds.</summary>
	public static void Until(Func<bool> done, int maxFrames = 300)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
		{
			FrameLoop.Step();
			Thread.Sleep(10);
		}
		if (!done())
			throw new TimeoutException("the game did not get there in " + maxFrames + " frames");
	}
}
