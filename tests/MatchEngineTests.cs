using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;
using static vsmMatchFormation;
using E = Defines.E_GAMESTYPE;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class MatchEngineTests
{
	// Logged in from the intro, as the game login's reply finds it, and a popup as its prefab holds it.
	static void Connect(ServerSide server)
	{
		Net.Connect(server);
		new GameObject("SIntro").AddComponent<SIntro>();
	}

	static T Popup<T>() where T : Component
	{
		return Scene.Fill(Scene.Part<T>(typeof(T).Name));
	}

	// The girl images' bundle that the patch installs.
	static void GirlBundle(string dir)
	{
		string file = Path.Combine(dir, "girl.zip");
		using (var zip = ZipFile.Open(file, ZipArchiveMode.Create))
			foreach (string name in new[] { "girl_up", "girl_down" })
				using (Stream png = zip.CreateEntry(name + ".png").Open())
					png.WriteByte(0);
		SharedData.wwwAssetGirl = new WWW("file://" + file);
		TestRun.Until(() => SharedData.wwwAssetGirl.isDone);
	}

	static void SeasonResult(COut kOut, E type, int rank, short win, int fp, int dp)
	{
		kOut.Push((short)2024).Push((short)9).Push((int)type).Push(1).Push((byte)2).Push(3).Push(4).Push(rank)
			.Push(win).Push((short)1).Push((short)2).Push(10f).Push((short)5).Push((short)6).Push(fp).Push(dp);
	}
}
