using System.IO;
using System.IO.Compression;
using System.Linq;
using DynamicData;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	static readonly (string name, float seconds)[] Clips = { ("bgm", 60f), ("m_cheer1", 3f), ("m_cheer2", 3f), ("m_cheer3", 3f), ("m_yell", 2f),
		("Ball_Dribble", 0.5f), ("Grade1to5Card", 1f), ("Grade6Card", 1f), ("Rain", 4f) };

	// The sound bundle the patch leaves in persistentDataPath: a zip whose entries are the clips (8 kHz 8-bit mono WAVs).
	static void SoundBundle(string dir)
	{
		using var zip = ZipFile.Open(Path.Combine(dir, "sound." + AMisc.GetPlatformName() + ".unity3d"), ZipArchiveMode.Create);
		foreach (var (name, seconds) in Clips)
		{
			int size = (int)(8000 * seconds);
			var wav = new BinaryWriter(zip.CreateEntry(name + ".wav").Open());
			wav.Write("RIFF"u8); wav.Write(36 + size); wav.Write("WAVEfmt "u8); wav.Write(16); wav.Write((short)1); wav.Write((short)1);
			wav.Write(8000); wav.Write(8000); wav.Write((short)1); wav.Write((short)8); wav.Write("data"u8); wav.Write(size); wav.Write(new byte[size]);
			wav.Dispose();
		}
	}

	// The sound start as SRoot does it once the patch is in: the bundle, then the saved BGM/FX settings.
	static SoundSystem StartSound()
	{
		SoundBundle(Application.persistentDataPath);
		ASound.InstallAssetBundle();
		TestRun.Until(() => SoundSystem.Instance.GetComponent<AudioSource>() != null);
		return SoundSystem.Instance;
	}

	static AudioSource[] Playing(SoundSystem sound, string clip)
	{
		return sound.GetComponents<AudioSource>().Where(s => s.clip.name == clip && s.isPlaying).ToArray();
	}

	static void Press(BaseScene scene, int iTag)
	{
		scene.OnTouchUp(Scene.Button(iTag), 0, Vector2.zero);
	}

	[Fact]
	public void SoundBundlePlaysTheMusicAndEachCallItsClip()
	{
		TestRun.Start();
		PlayerPrefs.SetInt("FX", 0);
		SoundSystem sound = StartSound();

		AudioSource music = Playing(sound, "bgm").Single();
		Assert.Equal((true, false), (music.loop, music.mute));

		ASound.PlayCheer();
		TestRun.Frames(1);
		AudioSource cheer = sound.GetComponents<AudioSource>().Single(s => s.clip.name.StartsWith("m_cheer"));
		Assert.Equal((false, true), (cheer.loop, cheer.mute));
		// A goal stops the crowd's cheer for the yell.
		ASound.PlayGoal();
		TestRun.Frames(1);
		Assert.True(cheer == null);
		AudioSource yell = Playing(sound, "m_yell").Single();
		// A one-shot is removed once its clip has played.
		TestRun.Frames(70);
		Assert.True(yell == null);
		Assert.Same(music, Playing(sound, "bgm").Single());
	}

	[Fact]
	public void SettingTogglesAreSavedAndAppliedAndTheLanguageIsKeptForTheNextStart()
	{
		TestRun.Start();
		StringData.Init();
		Assert.False(StringData._bShowLanguagePopup);
		Scene.Root();
		SoundSystem sound = StartSound();
		AudioSource music = Playing(sound, "bgm").Single();
		ASound.PlayRain();

		var setting = Scene.Wake<SSetting>("SSetting", s =>
		{
			Scene.Fill(s);
			s._listLanguageButton = Enumerable.Range(0, 4).Select(i => Scene.Button(0)).ToList();
		});

		Press(setting, 20001);
		Press(setting, 20003);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("BGM", 1), PlayerPrefs.GetInt("FX", 1)));
		Assert.True(music.mute);
		Assert.True(Playing(sound, "Rain").Single().mute);
		Press(setting, 20001);
		Assert.Equal(1, PlayerPrefs.GetInt("BGM", 1));
		Assert.Equal((false, true), (music.mute, music.isPlaying));

		Press(setting, 20023);
		Press(setting, 20022);
		Assert.Equal((Defines.LanguageType.JAP, (int)Defines.LanguageType.JAP), (SharedData.GetCurrLanguage(), PlayerPrefs.GetInt("LANGUAGE", -1)));
		StringData.Init();
		Assert.False(StringData._bShowLanguagePopup);
	}

	[Fact]
	public void SavIniIsWrittenWhenMissingAndTheNextRunReadsItBack()
	{
		string dir = TestRun.Start();
		IniManager ini = IniManager.Instance;
		Assert.True(File.Exists(Path.Combine(dir, "sav.ini")));
		Assert.Equal(3, ini.GetInt("FileVersion", 3));

		ini.SetInt("FileVersion", 12);
		ini.SetBool("Tuto", true);
		ini.SetString("name", "a=b");
		TestRun.Start(dir);
		ini = IniManager.Instance;
		Assert.Equal((12, true, "a=b", 7), (ini.GetInt("fileversion", 0), ini.GetBool("TUTO", false), ini.GetString("name", null), ini.GetInt("none", 7)));
	}

	[Fact]
	public void SavedVolumesAreAppliedToTheMusicAndToEachEffect()
	{
		string dir = TestRun.Start();
		SoundSystem.soundVolume = 0.5f;
		SoundSystem.musicVolume = 0.25f;
		TestRun.Start(dir);
		SoundSystem sound = StartSound();
		Assert.Equal(0.25f, Playing(sound, "bgm").Single().volume);
		ASound.PlayDribbleKick(0.5f);
		Assert.Equal(0.25f, Playing(sound, "Ball_Dribble").Single().volume);
	}

	[Fact]
	public void GradeCardSoundsAndLoopingSoundsFollowTheirRules()
	{
		TestRun.Start();
		SoundSystem sound = StartSound();
		foreach (var (grade, clip) in new[] { (5, "Grade1to5Card"), (6, "Grade6Card"), (9, "Grade6Card"), (10, "Grade1to5Card") })
		{
			ASound.PlayGradeCard(grade);
			Assert.Single(Playing(sound, clip));
			TestRun.Frames(40);
		}
		ASound.PlayRain();
		TestRun.Frames(200);
		Assert.True(Playing(sound, "Rain").Single().loop);
		ASound.StopRain();
		TestRun.Frames(1);
		Assert.DoesNotContain(sound.GetComponents<AudioSource>(), s => s.clip.name == "Rain");
	}
}
