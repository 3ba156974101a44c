using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;
using DynamicData;
using Cache = __CALVAVEX_PROXY__.CCli2Cache;
using CacheReply = __CALVAVEX_STUB__.CCache2Cli;

public class SettingsTests
{
	// The sound bundle's clips as the patch would serve them (8 kHz 8-bit mono WAVs): the music, its whistle, the
	// buttons' click.
	static void SoundClips(string bundle, ZipArchive zip)
	{
		if (bundle != "sound")
			return;
		foreach (var (name, seconds) in new[] { ("bgm", 60f), ("whistle_twice", 1f), ("SelectButton", 1f) })
		{
			int size = (int)(8000 * seconds);
			using var wav = new BinaryWriter(zip.CreateEntry(name + ".wav").Open());
			wav.Write("RIFF"u8); wav.Write(36 + size); wav.Write("WAVEfmt "u8); wav.Write(16); wav.Write((short)1); wav.Write((short)1);
			wav.Write(8000); wav.Write(8000); wav.Write((short)1); wav.Write((short)8); wav.Write("data"u8); wav.Write(size); wav.Write(new byte[size]);
		}
	}

	static AudioSource[] Playing(string clip)
	{
		return SoundSystem.Instance.GetComponents<AudioSource>().Where(s => s.clip != null && s.clip.name == clip && s.isPlaying).ToArray();
	}

	// The settings screen from the home's bottom menu.
	static SSetting Settings(ServerSide server)
	{
		Game.Tap("SMainMenu/btnSetting 8607");
		TestRun.Until(() => SSetting._this != null && SSetting._this.gameObject.activeInHierarchy && !T3Loading.IsRun());
		return SSetting._this;
	}

	[Fact]
	public void TheTogglesAreSavedAndAppliedToTheMusicTheClicksAndPushAndTheNextStartKeepsThem()
	{
		using var server = new ServerSide();
		Game.Home(server, entries: SoundClips);
		string dir = FrameLoop.PersistentDataPath;
		// The music the patch's sound bundle holds plays from the intro on; a tap clicks.
		AudioSource music = Playing("bgm").Single();
		Assert.Equal((true, false), (music.loop, music.mute));
		Settings(server);
		Assert.Single(Playing("SelectButton"));
		Assert.NotEmpty(T3PushMessage.GetID());

		Game.Tap("SSetting/_btn11BGM 20001");
		Game.Tap("SSetting/_btn13FX 20003");
		Game.Tap("SSetting/_btn12Push 20002");
		Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("BGM", 1), PlayerPrefs.GetInt("FX", 1), PlayerPrefs.GetInt("PUSH", 1)));
		Assert.True(music.mute);
		Assert.True(Playing("SelectButton").Last().mute);
		Assert.Null(T3PushMessage.GetID());
		Game.Tap("SSetting/_btn11BGM 20001");
		Assert.Equal((1, false, true), (PlayerPrefs.GetInt("BGM", 1), music.mute, music.isPlaying));

		// A new start on this device: the music plays as set, the clicks stay muted, and the login registers no push.
		using var again = new ServerSide();
		Game.Start(again, dir);
		Game.ToLogin(again);
		Game.LogIn(again);
		Assert.Equal((false, true), (Playing("bgm").Single().mute, SoundSystem.EnableFX == false));
		Assert.Null(T3PushMessage.GetID());
	}

	[Fact]
	public void TheLanguagePickedIsAppliedOnlyOnConfirmationAndKeptForTheNextStart()
	{
		using var server = new ServerSide();
		Game.Home(server);
		string dir = FrameLoop.PersistentDataPath;
		SSetting setting = Settings(server);
		// The support entry is shown for Japanese only.
		Assert.False(setting._listOption[5].activeSelf);

		// Picked but closed: nothing changes.
		Game.Tap("SSetting/btnLanguage 20013");
		Game.Tap("SSetting/_listLanguageButton0 20023");
		Game.Tap("SSetting/btnLanguageClose 20021");
		Assert.Equal(Defines.LanguageType.ENG, SharedData.GetCurrLanguage());

		Game.Tap("SSetting/btnLanguage 20013");
		Game.Tap("SSetting/_listLanguageButton0 20023");
		Game.Tap("SSetting/btnLanguageOK 20022");
		TestRun.Frames(20);
		Assert.Equal((Defines.LanguageType.JAP, (int)Defines.LanguageType.JAP), (SharedData.GetCurrLanguage(), PlayerPrefs.GetInt("LANGUAGE", -1)));
		Assert.True(setting._listOption[5].activeSelf);
		// The home is made again in the new language when it is next shown.
		Assert.False(SHome._bInitHome);

		// The next start asks no language: it starts in the one chosen.
		using var again = new ServerSide();
		Game.Start(again, dir);
		Game.ToLogin(again);
		Assert.Equal((false, Defines.LanguageType.JAP), (StringData._bShowLanguagePopup, SharedData.GetCurrLanguage()));
	}

	[Fact]
	public void ThePatchedFileVersionIsKeptInSavIniAndTheNextStartChecksFromIt()
	{
		using var server = new ServerSide();
		string dir = Game.Start(server);
		Game.ToLogin(server, true);
		int saved = IniManager.Instance.GetInt("FileVersion", 0);
		Assert.True(File.Exists(Path.Combine(dir, "sav.ini")));
		Assert.NotEqual(0, saved);

		// The next start's version check carries the version the patch left.
		Game.Start(server, dir);
		// Its message type and the game type's first byte make the frame's id here; then the rest of the game type, the OS.
		var (_, _, check) = TestRun.WhileFramesRun(server.Read);
		check.Pop(3, out byte[] _).Pop(out int _, out byte[] _).Pop(out int fileVersion);
		Assert.Equal(saved, fileVersion);
	}

	[Fact]
	public void PurchaseInfoShowsEachCurrencyBoughtAndGivenAsTheServerCountsThemAndClosesOnItsOK()
	{
		using var server = new ServerSide();
		Game.Home(server);
		SSetting setting = Settings(server);
		Game.Tap("SSetting/btnBuyInfo 20014");
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestProperty__));
		// Golden balls 5 (2 bought), fund 1,200 (none bought), points 90 and social points 4 (7 points bought).
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseProperty__, o => o.Push(5).Push(2).Push(1200).Push(0).Push(90).Push(4).Push(7));
		var screen = ShownTexts.With("SSetting/_listBuyInfoValue11");
		Assert.Equal(new[] { "Bought", "2", "Given", "5", "Bought", "0", "Given", "1,200", "Bought", "7", "Given", "90" },
			Enumerable.Range(0, 12).Select(i => screen.At("SRoot/SSetting/_listBuyInfoValue" + i)));
		Assert.True(setting._goBuyInfoPopup.activeSelf);

		Game.Tap("SSetting/btnBuyInfoOK 20031");
		TestRun.Until(() => !setting._goBuyInfoPopup.activeSelf);
	}

	[Fact]
	public void LINEsLogoutTakesTheGameBackToTheIntroWhoseLoginStartsAgain()
	{
		using var server = new ServerSide();
		Game.Home(server);
		Settings(server);
		string token = AndroidJava.LinePlugin.AccessToken;
		Game.Tap("SSetting/btnLogout 20015");
		// Back at the intro: its patch check, then its login screen with a new LINE login.
		Game.ToLogin(server);
		Assert.NotEqual(token, AndroidJava.LinePlugin.AccessToken);
		Game.LogIn(server);
	}
}
