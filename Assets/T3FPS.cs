/*
 * Counts calls to Get, and each time the summed frame time reaches one second scaled by
 * Time.timeScale, publishes the count of the interval just ended and starts a new one, so the
 * value shown lags by up to one interval.
 */
using UnityEngine;

public class T3FPS : MonoBehaviour
{
	static float fFps = 0;
	static float fFpsCount;	
	static float fSec;
	static GUIStyle _style;

	public static float Get()
	{		
		fSec += Time.deltaTime;
		if (fSec >= 1.0f * Time.timeScale) {			
			fSec = 0;
			fFps = fFpsCount;
			fFpsCount = 0;
		}
		fFpsCount++;

        if (_style == null)
        {
            _style = new GUIStyle();
            _style.normal.textColor = Color.red;
        }
        return fFps;
	}

    public static void Draw()
    {
        GUI.Label(new Rect(10, 10, 100, 20), Get().ToString(), _style);
    }

    public static GUIStyle GetStyle()
    {
        if (_style == null)
        {
            _style = new GUIStyle();
            _style.normal.textColor = Color.red;
        }
        return _style;
    }
    void OnGUI()
    {
        // Only Repaint events pass, so the count grows once per frame rather than once per GUI
        // event.
        if (Event.current.type != EventType.Repaint) return;
        Draw();
        // Reads the value already counted by Draw, so each frame adds one to the count.
        GUI.Label(new Rect(10, 10, 100, 20), fFps.ToString() + "  ", GetStyle());
    }
}
