/*
 * Scales this object on Start by one of two stored X/Y factor pairs, chosen by ZoomIn. The pairs
 * are static, so Set changes them for every instance but only affects objects whose Start runs
 * afterward.
 */
using UnityEngine;

public class AdjustResolution : MonoBehaviour 
{
	private static float fZoomInWidth = 1f;
	private static float fZoomInHeight = 1f;
	
	private static float fZoomOutWidth = 1f;
	private static float fZoomOutHeight = 1f;
	
	public bool ZoomIn = false;
	
	/// <summary>
	/// For 1.5, zoom-in becomes (1, 1.5) and zoom-out (0.67, 1); for 0.8, zoom-in becomes (1.25, 1)
	/// and zoom-out (1, 0.8).
	/// </summary>
	public static void Set( float fGameScaleWidth )
	{
		if( fGameScaleWidth > 1f )
		{
			fZoomInWidth = 1f;
			fZoomInHeight = fGameScaleWidth;
			
			fZoomOutWidth = 1f / fGameScaleWidth;
			fZoomOutHeight = 1f;
		}
		else
		{
			fZoomInWidth = 1f / fGameScaleWidth;
			fZoomInHeight = 1f;
			
			fZoomOutWidth = 1f;
			fZoomOutHeight = fGameScaleWidth;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		if( ZoomIn )
		{
			gameObject.transform.localScale = new Vector3( fZoomInWidth, fZoomInHeight, 1f );
		}
		else
		{
			gameObject.transform.localScale = new Vector3( fZoomOutWidth, fZoomOutHeight, 1f );
		}
	}
}
