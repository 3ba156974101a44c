/*
 * Plays the game's named sounds by turning a short clip name into a SoundSystem key and passing it
 * on with loop, callback and volume settings. Every key starts with _strPath, which is "sound/"
 * until InstallAssetBundle clears it and switches SoundSystem to loading from the platform bundle,
 * so that call must come before any play call meant to use the bundle. Crowd reactions share
 * _strLastPlay: cheer, jeer, goal and no-goal record the clip they start, and the stop, goal and
 * no-goal methods stop whatever was recorded.
 */
using UnityEngine;

public class ASound
{
	/// <summary>
	/// Key of the crowd clip started most recently; it stays empty until one plays, and StopCheer,
	/// StopJeer, PlayGoal and PlayNoGoal all stop this key.
	/// </summary>
	static string _strLastPlay = string.Empty;
	/// <summary>
	/// Prefix put in front of every clip name; InstallAssetBundle clears it to empty, so later keys
	/// are bare clip names.
	/// </summary>
	static string _strPath = "sound/";
	
	public static void InstallAssetBundle()
	{
		string strPlatform = AMisc.GetPlatformName();
		// For example, a platform name P gives the bundle name "sound.P.unity3d".
		string strAssetBundleName = "sound."+ strPlatform +".unity3d";
		
		// Prefab mode and the empty prefix are set before the bundle is installed, so keys built
		// afterwards use names without the folder prefix.
		SetPrefab(true);
		_strPath = string.Empty;
		SoundSystem.InstallAssetBundle(strAssetBundleName);
		
		// Preferences come back as ints; only 1 turns a channel on, so 0 or any other value turns
		// it off.
		int bEnableBGM = SSetting.GetPrefBGM();
		int bEnableFX = SSetting.GetPrefFX();
		
		SoundSystem.EnableBGM = (1 == bEnableBGM)? true : false;
		SoundSystem.EnableFX = (1 == bEnableFX)? true : false;
	}
	
	public static void	ReleaseAsset()
	{
		SoundSystem.ReleaseAsset();
	}

	public static void	SetPrefab(bool bPrefab)
	{
		SoundSystem.SetPrefab(bPrefab);
	}
	
	// PlayBGM
	public static void PlayBGM(SoundSystem.AudioCallback callback = null)
	{
		// Background music loops on the BGM channel; the match-ready and shout sounds below use
		// the same channel.
		SoundSystem.PlayBGM(_strPath+"bgm", true, callback);
	}
	
	// PlayMatchReady
	public static void PlayMatchReady(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.PlayBGM(_strPath+"MatchReady", true, callback);
	}
	
	// PlayShout
	public static void PlayShout(SoundSystem.AudioCallback callback = null)
	{
		// The shout loops until StopShout stops it by the same key.
		SoundSystem.PlayBGM(_strPath+"m_shout", true, callback);
	}
	
	// StopShout
	public static void StopShout(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Stop(_strPath+"m_shout");
	}

	// PlayCheer
	public static void PlayCheer(SoundSystem.AudioCallback callback = null)
	{
		// Integer Random.Range leaves out the upper bound, so iPlay is 1, 2 or 3. That gives keys
		// such as "sound/m_cheer2" before the bundle is installed, or "m_cheer2" after.
		int iPlay = Random.Range(1, 4);
		_strLastPlay = _strPath +"m_cheer"+ iPlay;
		SoundSystem.Play(_strLastPlay, false, callback, 1.0f);
	}
	
	// StopCheer
	public static void StopCheer(SoundSystem.AudioCallback callback = null)
	{
		// Stops whichever crowd clip was recorded last. That clip may be the jeer, the yell or the
		// m_disap clip rather than a cheer.
		SoundSystem.Stop(_strLastPlay);
	}
	
	// PlayJeer
	public static void PlayJeer(SoundSystem.AudioCallback callback = null)
	{
		_strLastPlay = _strPath+"m_jeer";
		SoundSystem.Play(_strLastPlay, false, callback, 1.0f);
	}
	
	// StopJeer
	public static void StopJeer(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Stop(_strLastPlay);
	}
	
	// PlayGoal
	public static void PlayGoal(SoundSystem.AudioCallback callback = null)
	{
		// The previous crowd clip is stopped before the yell starts, so the two reactions do not
		// overlap.
		SoundSystem.Stop(_strLastPlay);
		_strLastPlay = _strPath+"m_yell";
		SoundSystem.Play(_strLastPlay, false, callback, 1.0f);
	}
	
	// PlayNoGoal
	public static void PlayNoGoal(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Stop(_strLastPlay);
		_strLastPlay = _strPath+"m_disap";
		SoundSystem.Play(_strLastPlay, false, callback, 1.0f);
	}
	
	// PlayShootHead
	public static void PlayShootHead(SoundSystem.AudioCallback callback = null)
	{
		// The ball, firework, whistle and menu effects below are one-shot clips at full volume and
		// leave _strLastPlay unchanged.
		SoundSystem.Play(_strPath+"Ball_Heading", false, callback, 1.0f);
	}

	// PlayShootKick
	public static void PlayShootKick(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"Ball_Shoot", false, callback, 1.0f);
	}

	// PlayDribbleKick
	public static void PlayDribbleKick(float fVolume = 1.0f, SoundSystem.AudioCallback callback = null)
	{
		// The dribble is the only effect whose volume the caller chooses.
		SoundSystem.Play(_strPath+"Ball_Dribble", false, callback, fVolume);
	}
	
	// PlayPassKick
	public static void PlayPassKick(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"Ball_Pass", false, callback, 1.0f);
	}
	
	// PlayRain
	public static void PlayRain(SoundSystem.AudioCallback callback = null)
	{
		// Rain and wind loop until their Stop methods stop them by the same key.
		SoundSystem.Play(_strPath+"Rain", true, callback, 1.0f);
	}
	
	// StopRain
	public static void StopRain(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Stop(_strPath+"Rain");
	}
	
	// PlayWind
	public static void PlayWind(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"Wind", true, callback, 1.0f);
	}
	
	// StopWind
	public static void StopWind(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Stop(_strPath+"Wind");
	}
	
	// PlayFireWork1
	public static void PlayFireWork1(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"Firework_1", false, callback, 1.0f);
	}

	// PlayFireWork2
	public static void PlayFireWork2(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"Firework_2", false, callback, 1.0f);
	}

	// PlayFireWork3
	public static void PlayFireWork3(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"Firework_3", false, callback, 1.0f);
	}
	
	// PlayWhistleLong
	public static void PlayWhistleLong(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"whistle_once_long", false, callback, 1.0f);
	}
	
	// PlayWhistleShort
	public static void PlayWhistleShort(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"whistle_once_short", false, callback, 1.0f);
	}
	
	// PlayWhistleThree
	public static void PlayWhistleThree(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"whistle_threetimes", false, callback, 1.0f);
	}
	
	// PlayWhistleTwice
	public static void PlayWhistleTwice(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"whistle_twice", false, callback, 1.0f);
	}
	
	// PlaySelectButton
	public static void PlaySelectButton(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"SelectButton", false, callback, 1.0f);
	}
	
	// PlayGradeCard
	public static void PlayGradeCard(int iIndex)
	{
		string strGradeCard = _strPath;
		// Indexes 6 to 9 inclusive use Grade6Card, and any other value, including 0, negatives and
		// 10 or more, uses Grade1to5Card. For example, 7 picks Grade6Card and 10 picks
		// Grade1to5Card.
		if(6 <= iIndex && iIndex <= 9)
		{
			strGradeCard = _strPath+"Grade6Card";
		}else{
			strGradeCard = _strPath+"Grade1to5Card";
		}
		// Grade-card sounds take no callback.
		SoundSystem.Play(strGradeCard, false, null, 1.0f);
	}
	
	// PlayCardLevelup
	public static void PlayCardLevelup(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"CardLevelup", false, callback, 1.0f);
	}
	
	// PlayMaxCard
	public static void PlayMaxCard(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"MaxCard_", false, callback, 1.0f);
	}
	
	public static void PlayAirplane(SoundSystem.AudioCallback callback = null)
	{
		SoundSystem.Play(_strPath+"Airplane", false, callback, 1.0f);
	}
}
