/*
 * Test screen for the ad SDK, drawn with Unity's immediate-mode GUI. Each button first calls
 * RequestConnect and makes its own SDK call inside the handler passed to it, so nothing happens
 * until that handler runs. On platforms other than Android the handler is never called. OnGUI can
 * run several times per frame, but a button reports its click in only one of those passes.
 */
using UnityEngine;
using System.Collections;

public class LineAdsSdkSample : MonoBehaviour
{
    public GUISkin skin;

    string _secretKey = "YOUR_SECRET_KEY";
    string _appId = "YOUR_APP_ID";
    string _publisherId = "YOUR_PUBLISHER_ID";
    string _userId = "sampleUser";
	// Use this for initialization
    void Start()
    {
        // Turning debug on at startup also runs the Android setup, so the SDK objects exist before
        // any button is pressed.
        LineAdsSdk.debug = true;
    }

    void OnGUI()
    {
        GUI.skin = skin;
        // Flexible spaces on both sides, both horizontally and vertically, centre the button
        // column on the screen.
        GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height));
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
		// Valid Offerwall
		if (GUILayout.Button("Valid Offerwall"))
        {
            LineAdsSdk.RequestConnect(_secretKey, _appId, _userId, () =>
                {
                    bool valid = LineAdsSdk.OpenOfferwall(_publisherId);
                });
        }
		
        // Offerwall
        if (GUILayout.Button("Open Offerwall"))
        {
            LineAdsSdk.RequestConnect(_secretKey, _appId, _userId, () =>
            {
                bool valid = LineAdsSdk.OpenOfferwall(_publisherId);
            });
        }
        if (GUILayout.Button("Open Offerwall Landscape"))
        {
            LineAdsSdk.RequestConnect(_secretKey, _appId, _userId, () =>
            {
                // Landscape sends both landscape bits, the value 12.
                bool valid = LineAdsSdk.OpenOfferwall(_publisherId, LineAdsSdk.OfferwallOrientation.Landscape);
            });
        }
        if (GUILayout.Button("Open Offerwall LandscapeLeft"))
        {
            LineAdsSdk.RequestConnect(_secretKey, _appId, _userId, () =>
            {
                bool valid = LineAdsSdk.OpenOfferwall(_publisherId, LineAdsSdk.OfferwallOrientation.LandscapeLeft);
            });
        }
        if (GUILayout.Button("Open Offerwall LandscapeRight"))
        {
            LineAdsSdk.RequestConnect(_secretKey, _appId, _userId, () =>
            {
                bool valid = LineAdsSdk.OpenOfferwall(_publisherId, LineAdsSdk.OfferwallOrientation.LandscapeRight);
            });
        }
        
        // Actions
		if (GUILayout.Button("Request Install"))
        {
            LineAdsSdk.RequestConnect(_secretKey, _appId, _userId, () =>
            {
                bool valid = LineAdsSdk.RequestInstall();
            });
        }

        if (GUILayout.Button("Request Action"))
        {
            LineAdsSdk.RequestConnect(_secretKey, _appId, _userId, () =>
            {
                // The action name goes to the Java requestAction call as a plain string.
                bool valid = LineAdsSdk.RequestAction("tutorial");
            });
        }

        if (GUILayout.Button("Delete Queue"))
        {
            LineAdsSdk.RequestConnect(_secretKey, _appId, _userId, () =>
            {
                bool valid = LineAdsSdk.DeleteQueue();
            });
        }
        

        // The End calls close the Begin calls above in reverse order; GUILayout reports errors if
        // they do not pair up.
        GUILayout.EndVertical();
		
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.EndArea();
    }
}
