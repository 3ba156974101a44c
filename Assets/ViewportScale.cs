/*
 * Letterboxes or pillarboxes the camera so its visible area keeps the _width:_height ratio. TypeB
 * runs in Awake with the screen size captured there. It runs again when the app resumes from a
 * pause, using those same stored sizes.
 */
using UnityEngine;

public class ViewportScale : MonoBehaviour
{
	static float	_scaleheight	= 0;

	// Perspective 기준 화면 비율 
	public float 	_width 			= 3;
	public float 	_height 		= 2;
	
	bool			_bLoseApp		= false;
	float			_fScreenWidh	= 0;
	float			_fScreenHeight	= 0;


	void OnApplicationPause(bool bPause)
	{
		if(bPause)
		{
			_bLoseApp = true;
		}
		else
		{
			if (_bLoseApp)
			{
				_bLoseApp = false;
				TypeB();
			}
		}
	}

	// Use this for initialization
	void Awake()
	{
		_fScreenWidh	= Screen.width;
		_fScreenHeight	= Screen.height;
		
		TypeB();
	}

	public static float Scaleheight
	{
		get { return _scaleheight; }
	}
	
	public void Init()
	{
		Camera camera	= GetComponent<Camera>();
		Rect rect 		= camera.rect;
		rect.width 		= 1;
		rect.height 	= 1;
		rect.x 			= 0;
		rect.y 			= 0;
		camera.rect 	= rect;
	}

	public void TypeB()
	{
		float fAspectRatio = _fScreenWidh / _fScreenHeight; 
		float fDefaultAspectRatio = _width / _height;  

		// A value below 1 means the screen is narrower than the target, so bars go top and bottom.
		// For example, a 4:3 screen against 3:2 gives 0.889: a rect of height 0.889 starting at y
		// 0.056.
		float scaleheight = fAspectRatio/fDefaultAspectRatio;

		Camera camera	= GetComponent<Camera>();
		if (scaleheight < 1.0f)
		{
			Rect rect 		= camera.rect;
			rect.width 		= 1;
			rect.height 	= scaleheight;
			rect.x 			= 0;
			rect.y 			= (1 - scaleheight) / 2;
			camera.rect 	= rect;
		}
		else
		{
			float scalewidth = 1.0f / scaleheight;
			Rect rect 		= camera.rect;
			rect.width 		= scalewidth;
			rect.height 	= 1;
			rect.x 			= (1 - scalewidth) / 2;
			rect.y 			= 0;
			camera.rect 	= rect;
		}
	}
}
