// Stand-in for the game's own Android helper plugin (Java class com.jalritix.T3Tools): free memory and audio mode of this machine; URLs are logged, not opened.
using System;
using UnityEngine;

namespace AndroidJava
{
	[AndroidJavaStandIn("com.jalritix.T3Tools")]
	public class T3Tools
	{
		// The ringer mode Android reports when sound is on (AudioManager.RINGER_MODE_NORMAL).
		const int RINGER_MODE_NORMAL = 2;

		string _strGameObject;

		void Init(string strGameObject)
		{
			_strGameObject = strGameObject;
		}

		void goToUrl(string strURL)
		{
			Debug.Log("T3Tools: no browser here to open " + strURL);
		}

		long GetFreeMemory()
		{
			GCMemoryInfo info = GC.GetGCMemoryInfo();
			return info.TotalAvailableMemoryBytes - info.MemoryLoadBytes;
		}

		string GetNameActivity()
		{
			return "com.unity3d.player.UnityPlayerActivity";
		}

		int GetAudioStatus()
		{
			return RINGER_MODE_NORMAL;
		}
	}
}
