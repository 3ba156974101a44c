/*
 * Shows a blinking NEW badge, plus a notice that slides in, when a count of new items is set.
 * SetBadge sets the texts and flags, and Update toggles the badge text every half second while it
 * is active. MoveIn slides the notice to x -130. MoveShow then calls iTween with a time of 2 and
 * chains to MoveShowTweenEnd, which slides the notice to x 280 and ends in MoveOut, where it is
 * parked at y 800 and deactivated. Init must run first to record the resting y that MoveIn
 * restores.
 */
using UnityEngine;

public class HomeBadge : MonoBehaviour
{
    public exSprite _sprBadgeBG;
    public T3DynamicFont _dfontBadge;

    public exSprite _sprNotifyBG;
    public T3DynamicFont _dfont0;
    public T3DynamicFont _dfont1;
    public T3DynamicFont _dfont2;
    public T3DynamicFont _dfont3;

    private int _iType;
    private int _iCount;

    /// <summary>
    /// Whether the notice should slide in on MoveIn.
    /// </summary>
    private bool _bNotify = false;
    private bool _bNewUpdate = false;
    /// <summary>
    /// Next active state for the badge text, flipped on each blink.
    /// </summary>
    private bool _bNewUpdateDraw;
    private float _fTimeTick = 0.0f;
    
    /// <summary>
    /// Resting y of the notice, recorded by Init.
    /// </summary>
    private float _fNotifyY = 0.0f;

    public void Init()
    {
        _fNotifyY = _sprNotifyBG.transform.localPosition.y;

        _sprNotifyBG.transform.localPosition = new Vector3 (_sprNotifyBG.transform.localPosition.x, 800, _sprNotifyBG.transform.localPosition.z);
    }

    /// <summary>
    /// Toggles the badge every 0.5 s. Subtracting 0.5 instead of resetting keeps the timing steady
    /// when a frame overshoots: 0.52 leaves 0.02.
    /// </summary>
    void Update()
    {
        if (true == _bNewUpdate)
        {
            _fTimeTick += Time.deltaTime;

            if (0.5f <= _fTimeTick)
            {
                _fTimeTick -= 0.5f;

                _dfontBadge.gameObject.SetActive(_bNewUpdateDraw);

                _bNewUpdateDraw = !_bNewUpdateDraw;
            }
        }
    }

    /// <summary>
    /// Types 2 and 3 read strings from obj[0] and obj[1]. Type 3 also reads a bool from obj[2] that
    /// decides whether the notice slides in, and type 2 always slides it in. Other types leave
    /// _bNotify false. A count of zero or less hides and clears everything.
    /// </summary>
    public void SetBadge(int iType, int iCount, params object[] obj)
    {
        _iType = iType;
        _iCount = iCount;

        if (0 < _iCount)
        {
            _sprBadgeBG.gameObject.SetActive(true);
            AMisc.SetImage(_sprBadgeBG, "Images/Home/home_badge");
            AMisc.SetTextDynamic(_dfontBadge, "NEW");

            _sprNotifyBG.gameObject.SetActive(true);
            _bNotify = false;

            _bNewUpdate = true;
            _bNewUpdateDraw = true;
            _fTimeTick = 0.0f;

            switch (_iType)
            {
            case 2:
                AMisc.SetImage(_sprNotifyBG, "Images/Home/home_achivement_badge_bg");
                AMiscGame.SetGameText(_dfont0, 627);
                AMisc.SetTextDynamic(_dfont1, CutString((string)obj[0]));
                AMisc.SetTextDynamic(_dfont2, string.Empty);
                AMisc.SetTextDynamic(_dfont3, CutString((string)obj[1]));

                _bNotify = true;
                break;
            case 3:
                AMisc.SetImage(_sprNotifyBG, "Images/Home/home_mission_badge_bg");
                AMiscGame.SetGameText(_dfont0, 628);
                AMisc.SetTextDynamic(_dfont1, CutString((string)obj[0]));
                AMisc.SetTextDynamic(_dfont2, string.Empty);
                AMisc.SetTextDynamic(_dfont3, CutString((string)obj[1]));

                _bNotify = (bool)obj[2];
                break;
            }
        }
        else
        {
            _sprBadgeBG.gameObject.SetActive(false);

            _sprNotifyBG.gameObject.SetActive(false);
                        
            AMisc.SetTextDynamic(_dfontBadge, string.Empty);
            _bNotify = false;

            _bNewUpdate = false;
            _bNewUpdateDraw = true;
            _fTimeTick = 0.0f;

            AMisc.SetTextDynamic(_dfont0, string.Empty);
            AMisc.SetTextDynamic(_dfont1, string.Empty);
            AMisc.SetTextDynamic(_dfont2, string.Empty);
            AMisc.SetTextDynamic(_dfont3, string.Empty);
        }

        if (_bNotify == true)
        {
            MoveIn();
        }         
    }

    /// <summary>
    /// Strips tags with ParseTag, then cuts text longer than eight characters to eight plus two
    /// dots, so a 10-character name becomes 8 characters and "..".
    /// </summary>
    private string CutString(string strText)
    {
        System.Collections.Generic.List<T3DynamicFont.STTag> liststTag = new System.Collections.Generic.List<T3DynamicFont.STTag> ();
        string strCutText = T3DynamicFont.ParseTag(strText, ref liststTag);

        if (8 < strCutText.Length)
            return strCutText.Remove(8) + "..";

        return strCutText;
    }

    public void MoveIn()
    {
        if (null != SHome._this)
        {
            // When SHome is moved off x 0, the notice is dismissed instead of shown.
            if (SHome._this.gameObject.transform.localPosition.x != 0)
            {
               MoveOut();
               return;
            }

            if (_bNotify == true)
            {
                _sprNotifyBG.gameObject.SetActive(true);

                _sprNotifyBG.transform.localPosition = new Vector3(_sprNotifyBG.transform.localPosition.x, _fNotifyY, _sprNotifyBG.transform.localPosition.z);

                iTween.MoveTo(_sprNotifyBG.gameObject, iTween.Hash("x", -130, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.01f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "MoveShow"));
            }
        }
    }

    private void MoveShow()
    {
        iTween.UpdateTime(_sprNotifyBG.gameObject, iTween.Hash("time", (float)2, "oncompletetarget", gameObject, "oncomplete", "MoveShowTweenEnd"));
    }

    private void MoveShowTweenEnd()
    {
        iTween.MoveTo(_sprNotifyBG.gameObject, iTween.Hash("x", 280, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.01f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "MoveOut"));
    }

    public void MoveOut()
    {
        _sprNotifyBG.transform.localPosition = new Vector3(_sprNotifyBG.transform.localPosition.x, 800, _sprNotifyBG.transform.localPosition.z);
        _bNotify = false;

        // Stops pending tweens so their completion callbacks do not move the parked notice again.
        iTween.Stop(_sprNotifyBG.gameObject);

        _sprNotifyBG.gameObject.SetActive(false);
    }
}
