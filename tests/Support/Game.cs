using System;
using DynamicData;
using UnityEngine;

/// <summary>
/// The program from its start as the Player runs it: the first scene's objects, the frames, and taps
/// through Input.touches and the game's T3ButtonManager; the LINE login names the test's server side.
/// </summary>
public static class Game
{
	const byte PATCH_SERVICE = 70;

	/// <summary>A new run whose LINE login gives the server side's port, started as the Player starts it.</summary>
	public static string Start(ServerSide server, string dir = null)
	{
		dir = TestRun.Start(dir);
		Environment.SetEnvironmentVariable("LINE_GAMESERVER_PORT", server.Port.ToString());
		Program.FirstScene();
		return dir;
	}

	/// <summary>A tap as the Player takes the line "path [tag]": the touch begins on one frame and ends on the next.</summary>
	public static void Tap(string line)
	{
		GameObject go = Program.Take(line);
		TestRun.Frames(1);
		Input.Tap(go, TouchPhase.Ended);
		TestRun.Frames(1);
	}

	/// <summary>
	/// The intro up to its login screen, its string tables loaded: the server side answers the patch's version check with this
	/// version, the given number of files, and a full download or not.
	/// </summary>
	public static void ToLogin(ServerSide server, int files = 0)
	{
		var check = TestRun.WhileFramesRun(server.Read);
		server.Send(PATCH_SERVICE, (ushort)(5 | 1 << 8), o => o.Push(0).Push(0).Push((byte)0).Push(files).Push(0).AddString(T3Lua.GetString("APP_VERSION_A")));
		if (files == 0)
			TestRun.Until(() => SIntro._eState == SIntro.E_STATE.S50_LOGIN && StringData._bCompleteLoading && !StringData._bProcessLoading);
	}
}
