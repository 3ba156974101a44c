// Stand-in for the Android side of the Unity player (Java classes com.unity3d.player.UnityPlayer and android.os.StatFs): the current activity object and the free space of a folder.
using System;
using System.IO;
using UnityEngine;

namespace AndroidJava
{
	[AndroidJavaStandIn("com.unity3d.player.UnityPlayer")]
	public class UnityPlayer
	{
		public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();
	}

	[AndroidJavaStandIn("com.unity3d.player.UnityPlayerActivity")]
	public class UnityPlayerActivity
	{
	}

	[AndroidJavaStandIn("android.os.StatFs")]
	public class StatFs
	{
		const int BLOCK_SIZE = 4096;

		readonly long _lAvailableBytes;

		public StatFs(string strPath)
		{
			_lAvailableBytes = new DriveInfo(Path.GetFullPath(strPath)).AvailableFreeSpace;
		}

		int getBlockSize()
		{
			return BLOCK_SIZE;
		}

		int getAvailableBlocks()
		{
			return (int)Math.Min(_lAvailableBytes / BLOCK_SIZE, int.MaxValue);
		}
	}
}
