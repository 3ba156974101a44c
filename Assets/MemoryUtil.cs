/*
 * Unloads unused Unity assets, then forces a generation-0 collection and waits for finalizers.
 */
using UnityEngine;

public static class MemoryUtil 
{
	public static void GC()
	{		
		Resources.UnloadUnusedAssets();
		System.GC.Collect(0,System.GCCollectionMode.Forced);			
		System.GC.WaitForPendingFinalizers();
	}
}
