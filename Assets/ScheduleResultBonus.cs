/*
 * Plays the post-match bonus popup: it scales in, then counts four numbers (two point totals and
 * their buff amounts) up from zero on a shared 0.05 second tick, while listing reward items. The
 * status bar is shown lowered by the part of each total not yet counted, so it rises with the
 * counters; it is restored to the stored totals when the popup leaves. PreStart must receive the
 * eight parameters InstantiatePrefab passes, in that order. A flag on ScheduleResult stays raised
 * from TweenIn until TweenOut completes, and a draw or loss then asks ScheduleResult to show its
 * advice.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScheduleResultBonus : PopupScene
{
    public GameObject _goPopup;
    
    public GameObject _goFP;
    public exSprite _sprFPIcon;
    public List<exSprite> _listFPNumber;
    public exSprite _sprFPDot;
    
    public GameObject _goFPBuff;
    public exSprite _sprFPBuffIcon;
    public List<exSprite> _listFPBuffNumber;
    public exSprite _sprFPBuffDot;
    
    public GameObject _goDP;
    public exSprite _sprDPIcon;
    public List<exSprite> _listDPNumber;
    public exSprite _sprDPDot;
    
    public GameObject _goDPBuff;
    public exSprite _sprDPBuffIcon;
    public List<exSprite> _listDPBuffNumber;
    public exSprite _sprDPBuffDot;
    
    public List<ScheduleResultBonusItem> _listItemIcon;
    
    public T3DynamicFont _dfontButtonFont;
    public exSprite _sprGirl;
    
    /// <summary>
    /// Time accumulated toward the next count step, shared by all four counters.
    /// </summary>
    private float _fTimeTick;
    private int _iFP;
    private int _iDP;
    private int _iFPMax;
    private int _iDPMax;
    /// <summary>
    /// Step added per tick: the target divided by 17, but at least 1.
    /// </summary>
    private int _iFPPlus;
    private int _iDPPlus;
    private bool _bFPNumberUp;
    private bool _bDPNumberUp;
    /// <summary>
    /// Set for each counter's first tick, when its icon image is applied and its ones digit forced
    /// to 0.
    /// </summary>
    private bool _bFPNumberIcon;
    private bool _bDPNumberIcon;
    private List<Defines.STItems> _listItems;
    
    private int _iFPBuff;
    private int _iDPBuff;
    private int _iFPBuffMax;
    private int _iDPBuffMax;
    private int _iFPBuffPlus;
    private int _iDPBuffPlus;
    private bool _bFPBuffNumberUp;
    private bool _bDPBuffNumberUp;
    private bool _bFPBuffNumberIcon;
    private bool _bDPBuffNumberIcon;
    
    /// <summary>
    /// Read from the eighth parameter; after the tween out it decides whether advice is shown.
    /// </summary>
    private Defines.E_MATCH_RESULT _eMatchResult;
    
    //----------
    public static void InstantiatePrefab(GameObject goParent, int iFP, int iDP, int iFPTotal, int iDPTotal, List<Defines.STItems> listItems, int iFundBuff, int iDPointBuff, Defines.E_MATCH_RESULT eResult)
    {
        BaseScene scene = SMainMenu._this.AddSubScene(goParent, "Prefab/Schedule/ScheduleResultBonus", iFP, iDP, iFPTotal, iDPTotal, listItems, iFundBuff, iDPointBuff, eResult);
        scene.TweenIn(goParent);
    }
    
    //----------
    public override void Awake()
    {
        base.Awake();
        
        AMiscGame.SetGameText(_dfontButtonFont, 572);
    }    
    
    //----------
    public override void TweenIn(GameObject goParent)
    {
        _goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 10.0f, _goPopup.transform.localPosition.z);
        _goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1.0f);
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1.0f, "y", 1.0f,
                                "easeType", iTween.EaseType.easeOutBack, 
                                "time", 0.5f,               
                                "oncompletetarget", this.gameObject,
                                "oncomplete", "OnTweenInComplete",
                                "oncompleteparams", true ));
        _bLockTouch = true;
        // Raised here and cleared in OnTweenOutComplete.
        ScheduleResult._this._bResultBonusActivety = true;
    }            
    
    //----------
    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);
        
        // Counting starts only once the popup is fully scaled in; before this, Update does nothing
        // because PreStart left all four flags false.
        _bFPNumberUp = true; 
        _bFPBuffNumberUp = true;
        _bDPNumberUp = true;
        _bDPBuffNumberUp = true;
        
        _bFPNumberIcon = true; 
        _bFPBuffNumberIcon = true;
        _bDPNumberIcon = true;
        _bDPBuffNumberIcon = true;
        
        // Starts the tick full so the first step happens on the next Update.
        _fTimeTick = 0.05f; // 20 IPS
        
        // Each value is the stored total minus what is left to count; a stored iFPoint of 500 with
        // _iFPMax 100 and _iFP 0 shows 400.
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint-(_iFPMax-_iFP), SharedData.stTeamInfo.iDPoint-(_iDPMax-_iDP), SharedData.stTeamInfo.iSocialPoint);
    }
    
    //----------
    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 0.2f, "y", 0.2f,
                                "easeType", iTween.EaseType.easeInBack, 
                                "time", 0.2f,               
                                "oncompletetarget", this.gameObject,
                                "oncomplete", "OnTweenOutComplete",
                                "oncompleteparams", bDestroy ));
    }
    
    //----------
    public override void OnTweenOutComplete(bool bDestroy)
    {
        // Clearing the flag and restoring the full totals happen before the base handler runs.
        ScheduleResult._this._bResultBonusActivety = false;
        
        SMainMenu._this._scrStatusBar.TweenDown(0.0f, 0.3f);
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
        
        base.OnTweenOutComplete(bDestroy);
        
        // Only DRAW and LOSE lead to the advice popup; other results end here.
        switch (_eMatchResult)
        {
            case Defines.E_MATCH_RESULT.DRAW:
            case Defines.E_MATCH_RESULT.LOSE:
                if (ScheduleResult._this != null)
                {
                    ScheduleResult._this.ShowAdvice();
                }
                break;
        }
    }
    
    //----------
    protected override void PreStart(object[] aoParam)
    {
        // Any other parameter count skips base.PreStart, zeroes every counter and leaves all item
        // slots empty.
        if (8 == aoParam.Length)
        {
            base.PreStart(aoParam);
            
            _iFP = 0;
            _iDP = 0;
            _iFPMax = (int)aoParam[0];
            _iDPMax = (int)aoParam[1];
            // A target of 100 gives a step of 5, so 20 ticks or one second; a target of 10 gives
            // 0, raised to 1, so 10 ticks.
            _iFPPlus = _iFPMax / 17;
            if (_iFPPlus <= 0) { _iFPPlus = 1; }
            _iDPPlus = _iDPMax / 17;
            if (_iDPPlus <= 0) { _iDPPlus = 1; }
            
            _bFPNumberUp = false;
            _bDPNumberUp = false;
            
            _listItems = (List<Defines.STItems>)aoParam[4];
            
            _eMatchResult = (Defines.E_MATCH_RESULT)((int)aoParam[7]);
            
            // Item slots are filled in order, and leftover slots get null so they show no item.
            int i = 0;            
            for (; i < _listItems.Count; i++)
            {
                _listItemIcon[i].SetItem(_listItems[i]);
            }       
            for (; i < _listItemIcon.Count; i++)
            {
                _listItemIcon[i].SetItem(null);
            }
            
            _bFPBuffNumberUp = false;
            _bDPBuffNumberUp = false;
            
            _iFPBuff = 0;
            _iDPBuff = 0;
            _iFPBuffMax = (int)aoParam[5];
            _iDPBuffMax = (int)aoParam[6];
            _iFPBuffPlus = _iFPBuffMax / 17;
            if (_iFPBuffPlus <= 0) { _iFPBuffPlus = 1; }
            _iDPBuffPlus = _iDPBuffMax / 17;
            if (_iDPBuffPlus <= 0) { _iDPBuffPlus = 1; }
        }
        else
        {
            _iFP = 0;
            _iDP = 0;
            _iFPMax = 0;
            _iDPMax = 0;
            _iFPPlus = 1;
            _iDPPlus = 1;
            
            _bFPNumberUp = false;
            _bDPNumberUp = false;
            
            _listItems = null;
            
            for (int i = 0; i < _listItemIcon.Count; i++)
            {
                _listItemIcon[i].SetItem(null);
            }
            
            _bFPBuffNumberUp = false;
            _bDPBuffNumberUp = false;
            
            _iFPBuff = 0;
            _iDPBuff = 0;
            _iFPBuffMax = 0;
            _iDPBuffMax = 0;
            _iFPBuffPlus = 1;
            _iDPBuffPlus = 1;
        }
        
		_sprGirl.gameObject.SetActive(false);
    }

    //----------
    public override void Update()
    {
        if (_bFPNumberUp || _bDPNumberUp || _bFPBuffNumberUp || _bDPBuffNumberUp)
        {
            // Subtracting the interval instead of zeroing keeps leftover time, but at most one
            // step runs per frame.
            _fTimeTick += Time.deltaTime;
            if (_fTimeTick >= 0.05f)
            {
                _fTimeTick -= 0.05f;
                
                if (_bFPNumberUp)
                {
                    if (_iFP < _iFPMax)
                    {
                        _iFP += _iFPPlus;
                    }
                    // The last step's overshoot is clamped: a target of 101 with step 5 goes to
                    // 100, then 105, which is clamped to 101.
                    if (_iFP >= _iFPMax)
                    {
                        // 끝
                        _iFP = _iFPMax;
                        _bFPNumberUp = false;
                    }
                    // Each counter is laid out around its own x: -410, -280, -70 and 60.
                    Number(_iFP, -410, _goFP, _sprFPIcon, _listFPNumber, _sprFPDot);
                    
                    if (_bFPNumberIcon)
                    {
                        // Runs after Number, so on the first tick the ones digit shows 0 whatever
                        // Number wrote. A zero target, for which Number leaves no digits, still
                        // shows "0".
                        AMisc.SetImage(_sprFPIcon, "Images/Home/home_top_fpb");
                        AMisc.SetAtlasImage(_listFPNumber[0], string.Format("atlas_level_{0}", 0));
                        _listFPNumber[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        _bFPNumberIcon = false;
                    }
                }
                if (_bFPBuffNumberUp)
                {
                    if (_iFPBuff < _iFPBuffMax)
                    {
                        _iFPBuff += _iFPBuffPlus;
                    }
                    if (_iFPBuff >= _iFPBuffMax)
                    {
                        // 끝
                        _iFPBuff = _iFPBuffMax;
                        _bFPBuffNumberUp = false;
                    }
                    Number(_iFPBuff, -280, _goFPBuff, _sprFPBuffIcon, _listFPBuffNumber, _sprFPBuffDot);
                    
                    if (_bFPBuffNumberIcon)
                    {
                        AMisc.SetImage(_sprFPBuffIcon, "Images/Home/home_top_fpb");
                        AMisc.SetAtlasImage(_listFPBuffNumber[0], string.Format("atlas_level_{0}", 0));
                        _listFPBuffNumber[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        _bFPBuffNumberIcon = false;
                    }
                }
                
                if (_bDPNumberUp)
                {
                    if (_iDP < _iDPMax)
                    {
                       _iDP += _iDPPlus;
                    }
                    if (_iDP >= _iDPMax)
                    {
                        // 끝
                        _iDP = _iDPMax;
                        _bDPNumberUp = false;
                    }
                    Number(_iDP, -70, _goDP, _sprDPIcon, _listDPNumber, _sprDPDot);
                    if (_bDPNumberIcon)
                    {
                        AMisc.SetImage(_sprDPIcon, "Images/Home/home_top_dpb");
                        AMisc.SetAtlasImage(_listDPNumber[0], string.Format("atlas_level_{0}", 0));
                        _listDPNumber[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        _bDPNumberIcon = false;
                    }
                }
                if (_bDPBuffNumberUp)
                {
                    if (_iDPBuff < _iDPBuffMax)
                    {
                       _iDPBuff += _iDPBuffPlus;
                    }
                    if (_iDPBuff >= _iDPBuffMax)
                    {
                        // 끝
                        _iDPBuff = _iDPBuffMax;
                        _bDPBuffNumberUp = false;
                    }
                    Number(_iDPBuff, 60, _goDPBuff, _sprDPBuffIcon, _listDPBuffNumber, _sprDPBuffDot);
                    if (_bDPBuffNumberIcon)
                    {
                        AMisc.SetImage(_sprDPBuffIcon, "Images/Home/home_top_dpb");
                        AMisc.SetAtlasImage(_listDPBuffNumber[0], string.Format("atlas_level_{0}", 0));
                        _listDPBuffNumber[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        _bDPBuffNumberIcon = false;
                    }
                }
                
                // Redrawn once per tick for all counters; only the two non-buff counters feed the
                // status bar.
                SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint-(_iFPMax-_iFP), SharedData.stTeamInfo.iDPoint-(_iDPMax-_iDP), SharedData.stTeamInfo.iSocialPoint);
            }
        }
    }
    
    //----------
    void Number(int iNumber, int iBasePositionX, GameObject _goNumber, exSprite _sprNumberIcon, List<exSprite> listNumber, exSprite NumberDot)
    {
        // A value of 1000 or more shows the dot sprite; below that it is scaled to near zero, the
        // same way unused sprites are hidden here.
        if (1000 <= iNumber)
        {
            AMisc.SetAtlasImage(NumberDot, "atlas_level_dot");
            NumberDot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        else
        {
            NumberDot.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
        }
        
        int i = 0;
        // Writes digits least significant first, from index 0 upward; at most seven are written
        // before the loop stops.
        while(0 < iNumber)
        {
            AMisc.SetAtlasImage(listNumber[i], string.Format("atlas_level_{0}", iNumber%10));
            listNumber[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            iNumber /= 10;
            ++i;
            if (6 < i) { break; }
        }
        // The icon moves to the x of the highest digit written, and the group is shifted left by
        // half that x from iBasePositionX. For example, 1234 writes 4, 3, 2 and 1 to indices 0 to
        // 3 and places the icon at index 3.
        int iIdx = i - 1;
        if (0 >= iIdx) { iIdx = 0; }
        _sprNumberIcon.transform.localPosition = new Vector3(listNumber[iIdx].transform.localPosition.x, _sprNumberIcon.transform.localPosition.y, _sprNumberIcon.transform.localPosition.z);
        _goNumber.transform.localPosition = new Vector3(iBasePositionX - _sprNumberIcon.transform.localPosition.x/2, _goNumber.transform.localPosition.y, _goNumber.transform.localPosition.z);
        // Entries from the first unused index up to 5 are hidden; zero writes no digits, so all
        // six are hidden.
        for (; i < 6; i++)
        {
            listNumber[i].transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
        }
    }
}

public class ScheduleResultBonusItem : MonoBehaviour
{
    public void SetItem(Defines.STItems stItem)
    {
        // The icon is looked up by a path built from this object's name and shown at scale 0.85;
        // empty slots pass null.
        AMiscGame.SetItem(string.Format("Item/{0}/ItemIcon", this.gameObject.name), stItem, 0.85f);
    }
}
