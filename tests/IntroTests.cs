using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using State = SIntro.E_STATE;

public class IntroTests
{
	[Fact]
	public void IntroGoesFromTheLogoThroughLineLoginAndTheEffectToThePatch()
	{
		using var server = new ServerSide();
		Game.Start(server);
		TestRun.Frames(1);
		Assert.Equal(State.S03_LOGO, SIntro._eState);
		// The logo shows for a second, then the LINE login answers on the next frame.
		TestRun.Frames(25);
		Assert.Equal(State.S03_LOGO, SIntro._eState);
		TestRun.Until(() => SIntro._eState == State.S05_EFFECTTING);
		Assert.NotNull(GameObject.Find("IntroLineApi"));
		Assert.NotNull(GameObject.Find("SIntro/IntroEnglishF"));
		// The patch comes 3 s after the effect began.
		TestRun.Frames(85);
		Assert.Equal(State.S05_EFFECTTING, SIntro._eState);
		TestRun.Frames(10);
		Assert.Equal(State.S40_PATCH, SIntro._eState);
		// Entering the state it is in does nothing: one patch.
		SIntro._this.SetState(State.S40_PATCH);
		Assert.Single(SIntro._this.GetComponents<Patchs>());
	}

	[Fact]
	public void TheIntrosLineLoginFillsTheAuthDataAndAnAnswerWithoutATokenIsAskedAgainLater()
	{
		using var server = new ServerSide();
		Game.Start(server);
		TestRun.Until(() => SIntro._eState == State.S05_EFFECTTING);
		var auth = SharedData.stAuthLine;
		Assert.Equal(("local", AndroidJava.LinePlugin.AccessToken, "127.0.0.1", server.Port, "http://127.0.0.1:8080", 1, Defines.E_AUTH_TYPE.LINE, true),
			(auth.mid, auth.accessToken, auth.GAMESERVER_ADDRESS, auth.GAMESERVER_PORT, auth.CDNSERVER_HTTP, auth.iUseLineCDN, auth.eAuthType, auth.bAuthIsLine));

		// An answer without a token, as the plugin gives for a failed login: the data stays, and 3 s later the login
		// is asked again.
		string first = auth.accessToken;
		AndroidJavaStandIn.UnitySendMessage("IntroLineApi", "OnLineLogin", "mid=other&port=1");
		TestRun.Frames(1);
		Assert.Equal(("local", first), (SharedData.stAuthLine.mid, SharedData.stAuthLine.accessToken));
		TestRun.Frames(95);
		Assert.NotEqual(first, SharedData.stAuthLine.accessToken);
		Assert.Equal(AndroidJava.LinePlugin.AccessToken, SharedData.stAuthLine.accessToken);
	}

	// The patch service has no ushort message id: its message type and result byte (1: done) stand there.
	static ushort Patch(byte type)
	{
		return (ushort)(type | 1 << 8);
	}

	const byte PATCH_SERVICE = 70;

	// The intro from the start up to its patch, whose socket is connected to this server.
	static string StartPatch(ServerSide server)
	{
		string dir = Game.Start(server);
		TestRun.Until(() => SIntro._eState == State.S40_PATCH);
		return dir;
	}

	[Fact]
	public void PatchFetchesTheListedFileIntoPersistentDataThenGoesToLogin()
	{
		using var server = new ServerSide();
		string dir = StartPatch(server);
		string bundle = Path.Combine(dir, "served.zip");
		using (var zip = ZipFile.Open(bundle, ZipArchiveMode.Create))
			zip.CreateEntry("a1.txt");

		// The version check: this version, one file, no full download.
		string app = T3Lua.GetString("APP_VERSION_A");
		Game.AnswerVersion(server, 1);
		// The game asks for the file list (type 4); the game type's first byte stands where the ushort id is read.
		var detail = TestRun.WhileFramesRun(() =>
		{
			var frame = server.Read();
			while ((frame.protocol & 0xff) != 4)
				frame = server.Read();
			return frame;
		});
		detail.fields.Pop(out byte type1).Pop(out byte type2).Pop(out byte type3).Pop(out string os).Pop(out int fileVersion).Pop(out string appVersion);
		Assert.Equal((PATCH_SERVICE, T3Lua.GetInt("PATCH_GAME_TYPE"), "113\0", 0, app + "\0"), (detail.service, detail.protocol >> 8 | type1 << 8 | type2 << 16 | type3 << 24, os, fileVersion, appVersion));

		string url = new Uri(bundle).AbsoluteUri;
		server.Send(PATCH_SERVICE, Patch(4), o => o.Push(1).Push(7).AddString(url).AddString("lua1.android.unity3d").Push(0).Push(0, new byte[0]).Push((byte)2));
		TestRun.Until(() => SIntro._eState == State.S50_LOGIN);
		Assert.Equal(File.ReadAllBytes(bundle), File.ReadAllBytes(Path.Combine(dir, "lua1.android.unity3d")));
		Assert.Equal(7, IniManager.Instance.GetInt("FileVersion", 0));
	}

	[Fact]
	public void PatchVersionCheckGoesOnWithNothingToFetchStopsForANewerAppAndQuitsForAFullDownload()
	{
		ServerSide Answer(string version, byte full, int files)
		{
			var server = new ServerSide();
			StartPatch(server);
			TestRun.WhileFramesRun(server.Read);
			server.Send(PATCH_SERVICE, Patch(5), o => o.Push(0).Push(0).Push(full).Push(files).Push(0).AddString(version));
			return server;
		}

		using (Answer(T3Lua.GetString("APP_VERSION_A"), 0, 0))
			TestRun.Until(() => SIntro._eState == State.S50_LOGIN);
		// A newer app: the new-version popup opens and the intro stays.
		using (Answer("99.0.0", 0, 0))
			TestRun.Until(() => UnityEngine.Object.FindObjectOfType(typeof(PopupHaveNewVersion)) != null);
		Assert.Equal(State.S40_PATCH, SIntro._eState);
		using (Answer("0.0.1", 1, 3))
			TestRun.Until(() => FrameLoop.QuitRequested);
	}
}
