/*
 * At start, asks the attached camera for a depth texture unless a depth mode is already set.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
	void Start()
	{
		Set();
	}
	
	private void Set()
	{
		if(camera.depthTextureMode == DepthTextureMode.None)
		{
			camera.depthTextureMode = DepthTextureMode.Depth;
		}
	}
}
