/*
 * Plays background music and sound effects through AudioSource components added to one singleton
 * GameObject, which Instance finds or creates on demand. Clips come from Resources, or, after
 * SetPrefab(true), from an asset bundle that InstallAssetBundle reads from the persistent data
 * path. Music reuses a single source, while each effect play adds a new source, with the clip and
 * callback cached per name in _dicAudio. Volumes are static, loaded from IniManager in Awake and
 * written back whenever they are set. The enable flags mute sources rather than stopping them.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SoundSystem : MonoBehaviour
{
    private const bool usePlayerPrefs = true;

    #region Standard functions

    public delegate void AudioCallback();

    //Background music
    public string startingMusic = "Sound/";
    public bool loopMusic = true;
    public float musicFadeTime = 0.25f;
    private AudioSource _sourceMusic;
    private static bool _bPrefab = false;

    private static float _fSfxVolume = 1f;
    private static float _fMusicVolume = 1f;    

    /// <summary>
    /// Per-name cache entry; audioSource holds only the most recent source created for that name.
    /// </summary>
    private class STAUDIO
    {
        public AudioSource audioSource = null;
        public AudioClip audioClip = null;
        public AudioCallback dele = null;
    };
    private Dictionary<string, STAUDIO> _dicAudio = new Dictionary<string, STAUDIO>();

    public void Awake()
    {
        _fMusicVolume = IniManager.GetInstance().GetFloat("musicVolume", 1f);
        _fSfxVolume = IniManager.GetInstance().GetFloat("soundVolume", 1f);
    }

    /// <summary>
    /// Setting a volume saves it but does not touch sources that are already playing; the new value
    /// applies from the next Play or PlayBGM_.
    /// </summary>
    public static float soundVolume
    {
        get { return _fSfxVolume; }
        set 
        {
			_fSfxVolume = value;
			IniManager.GetInstance().SetData("soundVolume", _fSfxVolume.ToString());
        }
    }
    public static float musicVolume
    {
        get { return _fMusicVolume; }
        set 
        {
            _fMusicVolume = value;
			IniManager.GetInstance().SetData("musicVolume", _fMusicVolume.ToString());
        }
    }
	
    public static void SetPrefab(bool bPrefab)
    {
        _bPrefab = bPrefab;
    }

    #endregion

    private static bool bEnabledBGM = true;

    private static bool bEnabledFX = true;

    public static bool EnableBGM
    {
        get { return bEnabledBGM; }

        set 
        { 
            bEnabledBGM = value;
            // Going through Instance creates a SoundSystem GameObject if none exists yet.
            Instance.SetEnableBGM(bEnabledBGM);
        }
    }

    public void SetEnableBGM(bool m)
    {
        if (null != _sourceMusic)
        {
            // Unmuting also calls Play again, while muting leaves the track running silently.
            _sourceMusic.mute = !m;
            if (false == _sourceMusic.mute)
            {
                _sourceMusic.Play();
            }
        }
    }

    public static bool EnableFX
    {
        get { return bEnabledFX; }

        set 
        { 
            bEnabledFX = value;
            Instance.SetEnableFX(bEnabledFX);            
        }
    }

    public void SetEnableFX(bool m)
    {
        foreach (KeyValuePair<string, STAUDIO> que in _dicAudio)
        {
            // Only each name's latest source is reached, so earlier sources for the same name keep
            // their mute state. Destroyed sources compare equal to null in Unity and are skipped.
            AudioSource audioSource = que.Value.audioSource;
            if (null != audioSource)
            {
                audioSource.mute = !m;
                if (false == audioSource.mute)
                {
                    audioSource.Play();
                }
            }
        }
    }


    // Update is called once per frame
    public void Update()
    {
    }

    private static WWW _www = null;

    public static void InstallAssetBundle(string strName)
    {
        Instance.StartCoroutine(Instance.InstallAssetBundle_(strName));
    }

    public static void ReleaseAsset()
    {
        if(null == _www)
        {
            return;
        }
        // Unload(true) also destroys objects loaded from the bundle, so clips taken from it stop
        // being usable. Clearing _www lets the next InstallAssetBundle read the file again.
        _www.assetBundle.Unload(true);
        _www = null;
    }

    public IEnumerator InstallAssetBundle_(string strName)
    {
        if(null == _www)
        {
            // The WWW is created only once; later calls reuse the existing one until ReleaseAsset
            // clears it.
            _www = new WWW(@"file:///" + Application.persistentDataPath + "/" + strName);
        }
        while (!_www.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
        Debug.Log(" ASound.PlayBGM()  ");
        ASound.PlayBGM(null);
    }
    public static void PlayBGM(string strName, bool loop = true, AudioCallback callback = null)
    {
        // start the coroutine
        Instance.StartCoroutine(Instance.CheckCoroutine(strName, loop, callback));
    }

    public IEnumerator CheckCoroutine(string strName, bool loop, AudioCallback callback)
    {
        // With no bundle installed there is nothing to wait for.
        while (null != _www && !_www.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
        PlayBGM_(strName, loop, callback);
    }
    public bool PlayBGM_(string strName, bool loop, AudioCallback callback)
    {
        AudioClip clip = null;
        if (_bPrefab)
        {
            // Bundle mode has no isDone check here, because CheckCoroutine has already waited for
            // the load.
            if (null == _www)
            {
                Debug2.Log("assetbundle null");
                return false;
            }
            Debug.Log("strName   " + strName);
            clip = (AudioClip)_www.assetBundle.Load(strName);
        }
        else
        {
            clip = (AudioClip)Resources.Load(strName);
        }
        
        if (clip == null)
        {
            Debug2.Log("Audioclip is null : " + strName);
            return false;
        }

        if (null == _sourceMusic)
        {
            _sourceMusic = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        }
        
        _sourceMusic.clip = clip;
        _sourceMusic.volume = _fMusicVolume;
        _sourceMusic.loop = loop;
        _sourceMusic.rolloffMode = AudioRolloffMode.Logarithmic;
        _sourceMusic.Play();
        // Mute is applied after Play, so with BGM disabled the track still plays silently and can
        // be unmuted later.
        _sourceMusic.mute = !bEnabledBGM;

        if (callback != null)
        {
            // The callback fires once, after one clip length, even when the track loops.
            StartCoroutine(DelayedCallback(_sourceMusic.clip.length, callback));
        }

        return true;
    }


    public static bool Play(string strName, bool loop = false, AudioCallback callback = null, float fVolume = 1)
    {
        return Instance.Play_(strName, loop, callback, fVolume);
    }

    public bool Play_(string strName, bool loop, AudioCallback callback, float fVolume)
    {
		try {
			STAUDIO staudio = null;
			// A cached entry reuses its clip and its callback. The callback argument is only taken
			// on the first Play of a given name.
			if (true == _dicAudio.ContainsKey(strName))
			{
				staudio = _dicAudio[strName];
			}
			else
			{
				staudio = new STAUDIO();
	            if (_bPrefab)
	            {
	                if (null == _www)
	                {
	                    Debug2.Log("assetbundle null");
	                    return false;
	                }
	                if (!_www.isDone)
	                {
	                    Debug2.Log("assetbundle not done");
	                    return false;
	                }
	                staudio.audioClip = (AudioClip)_www.assetBundle.Load(strName);
	            }
	            else
	            {
	                staudio.audioClip = (AudioClip)Resources.Load(strName);
	            }
	            
	            if (null == staudio.audioClip)
	            {
	                return false;
	            }
	
	            staudio.dele = callback;
				_dicAudio.Add (strName, staudio);
			}
			
			// Every call adds a fresh AudioSource, so plays of one name can overlap, and the entry
			// keeps only the newest source.
			staudio.audioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
            staudio.audioSource.clip = staudio.audioClip;
            // Example: fVolume 0.5 with soundVolume 0.8 gives a volume of 0.4.
            staudio.audioSource.volume = fVolume * _fSfxVolume;
            staudio.audioSource.loop = loop;
            staudio.audioSource.rolloffMode = AudioRolloffMode.Logarithmic;
            staudio.audioSource.Play();
            staudio.audioSource.mute = !bEnabledFX;

            if (false == loop)
            {
                // Looping sources are not destroyed here; they are left for Stop to remove.
                Destroy(staudio.audioSource, staudio.audioClip.length);
            }
            if (null != staudio.dele)
            {
                StartCoroutine(DelayedCallback(staudio.audioClip.length, staudio.dele));
            }
        } catch {}
        return true;
    }

    public static void StopBGM()
    {
        Instance.StopBGM2();
    }
    public void StopBGM2()
    {
        // Needs a current music source; with none, this line throws.
        _sourceMusic.Stop();
        // Removes the source after a delay of one clip length. The next PlayBGM_ adds a new one,
        // which that delayed destroy does not reach.
        Destroy(_sourceMusic, _sourceMusic.clip.length);
        _sourceMusic = null;
    }

    public static void Stop(string strName)
    {
        Instance.Stop2(strName);
    }
    public void Stop2(string strName)
    {
        if (true == _dicAudio.ContainsKey(strName))
        {
            STAUDIO staudio = _dicAudio[strName];
            // Clearing dele affects later plays only. A DelayedCallback that is already running
            // holds its own copy of the delegate and still fires.
            staudio.dele = null;

            foreach(AudioSource o in gameObject.GetComponents<AudioSource>())
            {
                // Stops the first source playing the clip loaded for strName.
                if(o.clip == staudio.audioClip)
                {
                    o.Stop();
                    Destroy(o);
                    break;
                }
            }
        }    
    }

    public void PlaySoundWithCallback(AudioClip clip, AudioCallback callback)
    {
        audio.PlayOneShot(clip);
    }

    IEnumerator DelayedCallback(float time, AudioCallback callback)
    {
        // WaitForSeconds uses scaled time, so the wait stretches or pauses with Time.timeScale.
        yield return new WaitForSeconds(time);
        // Echo the callback
        if (callback != null)
        {
            callback();
        }
    }
    /// <summary>
    /// Looks for an existing SoundSystem in the scene first, and creates a GameObject named
    /// SoundSystem only when none is found. The result is cached.
    /// </summary>
    public static SoundSystem Instance
    {
        get 
        {
            if (SingletonInstance == null)
            {
                SingletonInstance = FindObjectOfType(typeof(SoundSystem)) as SoundSystem;

                if (SingletonInstance == null)
                {
                    GameObject singleton = new GameObject();
                    SingletonInstance = singleton.AddComponent(typeof(SoundSystem)) as SoundSystem;
                    singleton.name = "SoundSystem";
                }
            }

            return SingletonInstance;
        }
    }
    private static SoundSystem SingletonInstance;

    public static void Vibrate()
    {
        Handheld.Vibrate();
    }
}
