/*
 * Shows a daily-attendance popup. InstantiatePrefab adds it as a sub scene with the day count,
 * PreStart reads that count and hands it to Init to build the board, and ScaleStart animates the
 * stamp for the newest day. The popup slides from y 900 down to 0 on entry and from its position
 * to y -900 on exit. Init loads art matching the language, clones one dark cell and one stamp
 * sprite into a grid seven columns wide, and keeps the last stamp in _goStamp. ScaleStart reads
 * that stamp when Invoke calls it 1.2 seconds later.
 */
using UnityEngine;

public class EventAttend : PopupScene
{
    /// <summary>
    /// Fourteen grid cells, two rows of seven, created in PreStart just before Init fills them.
    /// </summary>
    private GameObject[] _goDark = null;
    /// <summary>
    /// After Init's loop this holds the stamp of the last attended day; it stays null when the day
    /// count is 0.
    /// </summary>
    private GameObject _goStamp = null;

    public static void InstantiatePrefab(GameObject goParent, int iDay)
    {
		// PreStart later casts aoParam[0] to int and uses it as the day count.
		BaseScene baseScene = SMainMenu._this.AddSubScene(goParent, "Prefab/Event/EventAttend", iDay);
        baseScene.gameObject.transform.parent = goParent.transform;
        baseScene.TweenIn(SRoot._this.gameObject);
    }

    public override void TweenIn(GameObject goParent)
    {
        // Entry places the popup 900 units above its parent before moving it to local y 0 over 0.6
        // s, after a 0.2 s delay.
        base.gameObject.transform.localPosition = new Vector3(
                                            base.gameObject.transform.localPosition.x,
                                            900.0f,
                                            base.gameObject.transform.localPosition.z);

        iTween.MoveTo(base.gameObject, iTween.Hash("y", 0,
                                                           "islocal", true,
                                                           "easeType", iTween.EaseType.easeOutQuart,
                                                           "time", 0.6f,
                                                           "delay", 0.2f));

        // Touch input is locked from the moment the entry tween starts.
        _bLockTouch = true;
    }
    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);
    }

    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        // Exit mirrors entry, moving to y -900, and calls OnTweenOutComplete with bDestroy when
        // the tween ends.
        iTween.MoveTo(base.gameObject, iTween.Hash("y", -900,
                                                           "islocal", true,
                                                           "easeType", iTween.EaseType.easeOutQuart,
                                                           "time", 0.6f,
                                                           "delay", 0.2f,
                                                           "oncompletetarget", base.gameObject,
                                                           "oncomplete", "OnTweenOutComplete",
                                                           "oncompleteparams", bDestroy));
    }

    public override void OnTweenOutComplete(bool bDestroy)
    {
        base.OnTweenOutComplete(bDestroy);
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);

        // The array must exist before Init runs, because Init indexes it at once; its size of 14
        // caps the day count.
        _goDark = new GameObject[14];

        // aoParam[0] must be a boxed int, or this cast throws.
        int iDay = (int)aoParam[0];

        Init(iDay);
    }

    void Init(int iDay)
    {
        Texture2D texture = null;
        // Only four languages pick a background; for any other, texture stays null and the
        // existing image is left as it is.
        switch (SharedData.GetCurrLanguage())
        {
            case Defines.LanguageType.ENG:
                {
                    texture = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("attend_eng");
                }
                break;

            case Defines.LanguageType.INNI:
                {
                    texture = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("attend_inni");
                }
                break;

            case Defines.LanguageType.JAP:
                {
                    texture = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("attend_jap");
                }
                break;

            case Defines.LanguageType.THAI:
                {
                    texture = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("attend_thai");
                }
                break;
        }

        if (null != texture)
        {
            AMisc.SetImage("EventAttend", texture);
        }

        Texture2D textureStamp = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("stamp");
        // The returned sprite is the template that Init clones once for each attended day.
        exSprite sprite = AMisc.SetImage("EventAttend/stamp1", textureStamp);

        Texture2D textureOK = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("btn_ok");
        AMisc.SetImage("EventAttend/btnOK", textureOK);

        T3DynamicFont font = GameObject.Find("EventAttend/btnOK/dfont").GetComponent<T3DynamicFont>();
        // The OK button label uses game text 572.
        AMiscGame.SetGameText(font, 572);

        // The scene's "dark1" object is reused as cell 1, and 13 clones follow. All are renamed
        // dark1 to dark14, parented to the popup and hidden.
        GameObject goDark = GameObject.Find("dark1");
        for (int i = 0; i < 14; i++)
        {
            if (0 == i)
            {
                _goDark[i] = goDark;
            }
            else
            {
                _goDark[i] = (GameObject)GameObject.Instantiate(goDark);
            }
            _goDark[i].name = "dark" + (i + 1);
            _goDark[i].transform.parent = base.gameObject.transform;
            _goDark[i].SetActive(false);
        }

        // Day i sits at column i%7 and row i/7, spaced 151 and 205 units apart. For i = 8 that is
        // column 1, row 1, so the stamp goes to (-299, -155) and the dark cell to (-305, -154).
        // iDay must not exceed 14.
        for (int i = 0; i < iDay; i++)
        {
            int iWidthSize = 151 * (i % 7);
            int iHeightSize = 205 * (i / 7);

            // Day 1 moves the original sprite; later days clone it, so _goStamp ends on the newest
            // copy.
            if (0 == i)
            {
                _goStamp = sprite.gameObject;
            }
            else
            {
                _goStamp = (GameObject)GameObject.Instantiate(sprite.gameObject);
            }
            _goStamp.name = "stamp" + (i + 1);
            _goStamp.transform.parent = base.gameObject.transform;
            _goStamp.transform.localPosition = new Vector3(-450 + iWidthSize, 50 - iHeightSize, -0.2f);
            _goDark[i].SetActive(true);
            _goDark[i].transform.localPosition = new Vector3(-456 + iWidthSize, 51 - iHeightSize, -0.1f);
        }

        // 스탬프 등장.
        if (null != _goStamp)
        {
            // The newest stamp and its dark cell are hidden so that the stamp can appear 1.2 s
            // later. With iDay 0, _goStamp is null and this block is skipped.
            _goStamp.SetActive(false);
            _goDark[iDay - 1].SetActive(false);
            Invoke("ScaleStart", 1.2f);
        }
    }

    /// <summary>
    /// The stamp appears rotated 270 degrees at 2.5 times its size. It then turns back to 0 over
    /// 0.2 s and shrinks to 1 over 0.3 s with an overshooting ease, which gives a stamping effect.
    /// </summary>
    void ScaleStart()
    {
        _goStamp.SetActive(true);
        _goStamp.transform.localRotation = Quaternion.Euler(0, 0, 270);
        _goStamp.transform.localScale = new Vector3(2.5f, 2.5f, 1.0f);
        iTween.RotateTo(_goStamp, iTween.Hash("z", 0.0f,
                                              "islocal", true,
                                              "time", 0.2f));

        iTween.ScaleTo(_goStamp, iTween.Hash("x", 1.0f,
                                             "y", 1.0f,
                                             "easeType", iTween.EaseType.easeInOutBack,
                                             "islocal", true,
                                             "time", 0.3f));
    }
}
