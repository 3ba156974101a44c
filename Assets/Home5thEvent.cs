/*
 * Shows a five-mission event popup and lets the player claim each mission's reward.
 * InstantiatePrefab loads and parents the popup, then init must be called with the event state to
 * fill the texts and set each reward button's look and clickability. Every button ends up either
 * white and clickable, or greyed to a 100/255 tint with its BoxCollider off. OnTouchUp sends a
 * claim request for the tapped button and greys it at once. It also destroys the popup when the
 * close button is tapped.
 */
using UnityEngine;

public class Home5thEvent : PopupScene
{
    public T3DynamicFont _dfontProgress;
    public T3DynamicFont _dfontGoldenball;
    public T3DynamicFont _dfontHead;
    public T3DynamicFont _dfontDay;

    public GameObject _goBtnClose;
    /// <summary>
    /// Holds only a default until init replaces it with the caller's event state; OnTouchUp does
    /// not read it.
    /// </summary>
    private Defines.LineEventInfo LineEventinfo = new Defines.LineEventInfo();
    public GameObject[] _goBtnReward = new GameObject[5];
    public T3DynamicFont[] _dfontDesc = new T3DynamicFont[5];
    public GameObject[] _goClear = new GameObject[4];

    /// <summary>
    /// Each InstantiatePrefab call overwrites this with the newest popup object.
    /// </summary>
    static GameObject _goPopup = null;
    public static Home5thEvent InstantiatePrefab(GameObject goParent)
    {
        _goPopup = (GameObject)Object.Instantiate(Resources.Load("Prefab/Home/Home5thEvent"));
        _goPopup.name = "Home5thEvent";
        _goPopup.transform.parent = goParent.transform;
        return _goPopup.GetComponent<Home5thEvent>();
        
    }

    /// <summary>
    /// Reads bClear and bReward at indices 0 to 4, so both arrays need at least five entries.
    /// </summary>
    public void init(Defines.LineEventInfo info)
    {
        LineEventinfo = info;
        AMiscGame.SetGameText(_dfontHead, 10009);
        AMiscGame.SetGameText(_goBtnClose.transform.FindChild("dfont").GetComponent<T3DynamicFont>(), 10006);
        // Blanked first so these texts stay empty unless mission 1 or 2 turns out to be uncleared
        // below.
        AMisc.SetTextDynamic(_dfontProgress, string.Empty);
        AMisc.SetTextDynamic(_dfontGoldenball, string.Empty);

        for (int i = 0;i < 5;i++)
        {
            // Mission descriptions use consecutive text IDs, so index 0 gets 10010 and index 4
            // gets 10014.
            AMiscGame.SetGameText(_dfontDesc[i], 10010 + i);
        }

        for (int i = 0; i < 5; i++)
        {
            AMiscGame.SetGameText(_goBtnReward[i].transform.FindChild("dfont").GetComponent<T3DynamicFont>(), 10015);

            if (LineEventinfo.bClear[i] == true)
            {
                // _goClear has only four slots, so mission 4 never shows a clear marker.
                if (i <= 3)
                {
                    _goClear[i].SetActive(true);
                }

                if (LineEventinfo.bReward[i] == true)
                {
                    // Claimed: a grey tint plus a disabled collider, so the button no longer
                    // receives touches.
                    _goBtnReward[i].GetComponent<exSprite>().color = new Color32(100, 100, 100, 255);

                    _goBtnReward[i].GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    _goBtnReward[i].GetComponent<exSprite>().color = new Color32(255, 255, 255, 255);
                    _goBtnReward[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                if (i <= 3)
                {
                    _goClear[i].SetActive(false);
                }
                             
                // An uncleared mission is always locked, whatever bReward says.
                _goBtnReward[i].GetComponent<exSprite>().color = new Color32(100, 100, 100, 255);
                _goBtnReward[i].GetComponent<BoxCollider>().enabled = false;

                if (i == 1)
                {
                    // With iProgress 3 this shows "3/5", and the button label is blanked.
                    AMisc.SetTextDynamic(_dfontProgress, LineEventinfo.iProgress.ToString() + "/5");
                    AMisc.SetTextDynamic(_goBtnReward[i].transform.FindChild("dfont").GetComponent<T3DynamicFont>(), string.Empty);
                }
                else if (i == 2)
                {
                    // With iGoldenball 120 this shows "120/555", again with a blank button label.
                    AMisc.SetTextDynamic(_dfontGoldenball, LineEventinfo.iGoldenball.ToString() + "/555");
                    AMisc.SetTextDynamic(_goBtnReward[i].transform.FindChild("dfont").GetComponent<T3DynamicFont>(), string.Empty);
                }
            }
        }
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            // Tags 50001 to 50005 map to reward index tag minus 50001. The button is locked right
            // after the request, without waiting for a reply, so a second tap cannot send the
            // request twice.
            case 50001:
                BaseScene._loginNet._kProxyCache.RequestLineEventReward(Defines.E_SERVICE.CACHE, 0);
                _goBtnReward[0].GetComponent<exSprite>().color = new Color32(100, 100, 100, 255);
                _goBtnReward[0].GetComponent<BoxCollider>().enabled = false;
                break;
            case 50002:
                BaseScene._loginNet._kProxyCache.RequestLineEventReward(Defines.E_SERVICE.CACHE, 1);
                _goBtnReward[1].GetComponent<exSprite>().color = new Color32(100, 100, 100, 255);
                _goBtnReward[1].GetComponent<BoxCollider>().enabled = false;
                break;
            case 50003:
                BaseScene._loginNet._kProxyCache.RequestLineEventReward(Defines.E_SERVICE.CACHE, 2);
                _goBtnReward[2].GetComponent<exSprite>().color = new Color32(100, 100, 100, 255);
                _goBtnReward[2].GetComponent<BoxCollider>().enabled = false;
                break;
            case 50004:
                BaseScene._loginNet._kProxyCache.RequestLineEventReward(Defines.E_SERVICE.CACHE, 3);
                _goBtnReward[3].GetComponent<exSprite>().color = new Color32(100, 100, 100, 255);
                _goBtnReward[3].GetComponent<BoxCollider>().enabled = false;
                break;
            case 50005:
                BaseScene._loginNet._kProxyCache.RequestLineEventReward(Defines.E_SERVICE.CACHE, 4);
                _goBtnReward[4].GetComponent<exSprite>().color = new Color32(100, 100, 100, 255);
                _goBtnReward[4].GetComponent<BoxCollider>().enabled = false;
                break;
            case 50006:
                // Closing removes the whole popup; nothing here resets the static _goPopup.
                DestroyImmediate(gameObject);
                break;
        }
    }
}
