/*
 * Shows the home screen's friend popup: four friend tabs are filtered from one cached list, and a
 * fifth tab shows a panel in _goLine. Row actions go out as SHome._this.Request calls, and results
 * come back through the public Response* methods, which rebuild the visible list. Each rebuild
 * filters by _eFriendListType, sorts by last connect time, pads to five rows with empty STFriend
 * placeholders and passes the list to the nested EfficedentAdapter. The adapter fills cells by
 * GameObject.Find path and stores each row on its two action buttons, so OnTouchUp gets the row
 * back through button._obj. The static _this holds the single live instance; InstantiatePrefab
 * refuses a second one, and the adapter reads state back through it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HomeFriendsLine : PopupScene
{
    /// <summary>
    /// The live instance, set in Awake. The adapter and InstantiatePrefab depend on it being
    /// non-null while the popup exists.
    /// </summary>
    public static HomeFriendsLine	_this;
    /// <summary>
    /// Prefab loaded from Resources on first use and kept for later instantiations.
    /// </summary>
    public static GameObject		_goPrefab;
	
	public T3ListViewShuttleVertical		_listView;
	
	public EfficedentAdapter		_adapter;
	
	/// <summary>
	/// Buttons that slide up with staggered delays in OnTweenInComplete and are snapped back down
	/// in TweenOut.
	/// </summary>
	public List<T3BaseButton>		_listBottomOption;

	public exSprite					_sprCount;    
	public T3DynamicFont			_dfontCountFont;	
	public T3DynamicFont			_dfontCount;
	public T3DynamicFont			_dfontCountMax;
	/// <summary>
	/// Tab group: entries 0 to 3 are the four friend tabs and entry 4 is the panel tab, as assigned
	/// in PreStart. Entry 0's label also carries the friend count.
	/// </summary>
	public T3GroupCheck				_grpCheck;

	/// <summary>
	/// Assigned when the search button (6017) is pressed. ResponseAddFriend branches on whether it
	/// is set, and ResponseSearchFriend writes results into it.
	/// </summary>
	private PopupFSearch			_popupFSearch;

    /// <summary>
    /// Per-friend-team-ID value that SetCell shows in fontGiveMatch for LISTFRIEND rows. Awake
    /// creates it empty.
    /// </summary>
    public Dictionary<uint, uint>   _dicLast24h;

	// 스페셜
	public T3DynamicFont			_dfontSPoint;
	public T3DynamicFont			_dfontSCount;
	public T3DynamicFont			_dfontSText;
	
	public T3DynamicFont			_dfontSearchFriend;
	
	/// <summary>
	/// Cached friend rows for all tabs; each tab shows a filtered copy made with ToList, so the
	/// padding placeholders never enter this list.
	/// </summary>
	public List<Defines.STFriend> _listFriend;
	/// <summary>
	/// Recommended rows. The adapter holds this same list object, so the placeholders added to it
	/// persist until the next ResponseListRFriend strips them.
	/// </summary>
	private List<Defines.STFriend> _listFriendRecommand;
	
	/// <summary>
	/// Row targeted by the action buttons; FriendSelect keeps its _bSelect flag in step.
	/// </summary>
	public Defines.STFriend _stFriendSelect;
	
	/// <summary>
	/// Current tab. It picks the filter in ResponseListFriend, the button behaviour in OnTouchUp
	/// and the cell layout in SetCell.
	/// </summary>
	protected			SHome.E_REQUEST	_eFriendListType;

	/// <summary>
	/// Counter shown on the LISTFRIEND tab out of a fixed 10. It is replaced when a caller passes
	/// iTopCount other than -1, and ResponseDelFriend increments it once per deletion.
	/// </summary>
	private int			_iAbleDel;
	
	/// <summary>
	/// Largest remaining-hour value across listed friends, recomputed by
	/// EfficedentAdapter.SetDataFcmm on each LISTFRIEND bind.
	/// </summary>
	public int	_iTypeMatch;

    public GameObject _goLine;
    public HomeFriendsLinePenel _scrLine;

    /// <summary>
    /// Mirrors _goLine's active state: true wherever the panel is shown, false wherever it is
    /// hidden.
    /// </summary>
    public bool         _bHomeFriendLinePenelActive;
    
    /// <summary>
    /// False until the first ResponseListFriend or ResponseListRFriend call. That first call only
    /// sets the flag and does not touch the adapter; every later call pushes data. The two methods
    /// share the flag.
    /// </summary>
    private bool _bFirstSkip;

    /// <summary>
    /// Chooses the path in ResponseFriendMatch: true forwards the result to the panel, false
    /// handles it here. The match button (6021) sets it to false before requesting.
    /// </summary>
    public bool _bFriendMatchLine;

    public override void Awake()
    {
        // base.Awake runs first, then _this is published before any other setup can reach it.
        base.Awake();
        _this = this;

        _dicLast24h = new Dictionary<uint, uint>();

        // The adapter must be created and attached before any Response method runs, because they
        // call _adapter directly.
        _adapter = new EfficedentAdapter();
		
        _listView.SetAdapter(_adapter);

		_listFriend = new List<Defines.STFriend>();
		
		AMiscGame.SetGameText(_dfontSearchFriend, 488);

		_goLine.SetActive(true);
        _bHomeFriendLinePenelActive = true;
    }

    /// <summary>
    /// Creates the popup under goParent with the given start parameters and turns on the progress
    /// indicator, which CompleteList later turns off. It returns null without creating anything
    /// while an instance is still registered in _this.
    /// </summary>
    public static HomeFriendsLine InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        if (null != _this)
        {
            return null;
        }

        if (_goPrefab == null)
        {
            _goPrefab = (GameObject)Resources.Load("Prefab/Home/HomeFriendsLine");
        }

        HomeFriendsLine acPopup = (HomeFriendsLine)SMainMenu._this.AddSubScene(goParent, _goPrefab);

        acPopup.SetPreStartParams(aParam);
        
        AMisc.Progress(true, true);

        return acPopup;
    }

    public override void TweenIn(GameObject goParent)
    {
        base.TweenIn(goParent);
    }

    /// <summary>
    /// Once the slide-in finishes, this switches to the panel tab, even though PreStart requested
    /// the LISTFRIEND list. It then animates the bottom buttons, refreshes the social point text
    /// and opens PopupLineFirstLogin.
    /// </summary>
    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);
		
		// Checks tab 4 only if it is not already checked, so the group's check state is not set
		// twice.
		if(false == _grpCheck._list[4]._bChecked)
		{
	        _grpCheck.SetCheck(_grpCheck._list[4]);
		}
		
		_eFriendListType = SHome.E_REQUEST.LISTFRIEND_LINE;
        _goLine.SetActive(true);
        _bHomeFriendLinePenelActive = true;

        if (SHome._this)
        {
            SHome._this.ClickHomeOption();
        }

		// Each button moves to local y = -2 over 0.4 s, and each starts 0.1 s later than the one
		// before. With three buttons, the delays are 0.1, 0.2 and 0.3 s.
		float fDelay = 0.1f;
		for(int i = 0 ; i < _listBottomOption.Count ; ++i)
		{
			iTween.MoveTo(_listBottomOption[i].gameObject, iTween.Hash("y", -2f, "islocal", true, "easeType", iTween.EaseType.easeOutExpo, "delay", fDelay, "time", 0.4f));
		
			fDelay += 0.1f;
		}

		// 버튼 우측 메뉴 정보
        AMisc.SetTextDynamic(_dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")));
        _scrLine.SetLineFriend();
        ResponseLine();

        PopupLineFirstLogin.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK);
    }

    /// <summary>
    /// Snaps the bottom buttons to y = -65 at once so the next slide-in starts from below. It then
    /// returns SHome to its home state before the base tween-out, which destroys the object by
    /// default.
    /// </summary>
    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
		// 버튼 우측 메뉴를 일단 내려
		for(int i = 0 ; i < _listBottomOption.Count ; ++i)
		{
			_listBottomOption[i].gameObject.transform.localPosition = new Vector3(_listBottomOption[i].gameObject.transform.localPosition.x, -65f, _listBottomOption[i].gameObject.transform.localPosition.z);
		}
		
		// 버튼 우측 메뉴 정보
        AMisc.SetTextDynamic(_dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")));
		
        if (null != SHome._this)
        {
            SHome._this.BackHome();
        }

        base.TweenOut(goParent, bDestroy);
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);
		
		// Tab i is bound to LISTFRIEND + i, so the four request values must follow LISTFRIEND in
		// the enum in the same order as the tabs. Each label comes from FRIEND_TAB entries 1 to 4.
		for(int i = 0 ; i < 4 ; ++i)
		{
			_grpCheck._list[i]._obj = SHome.E_REQUEST.LISTFRIEND + i;
			
			T3DynamicFont d = _grpCheck._list[i].transform.GetChild(0).GetComponent<T3DynamicFont>();
			AMisc.SetTextDynamic(d, StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TAB", i + 1)));
		}
		
		// 리스트 메뉴를 추가했음으로 
		_grpCheck._list[4]._obj = SHome.E_REQUEST.LISTFRIEND_LINE;
		
		// Starts on LISTFRIEND and asks SHome for that list. PreStart runs inside
		// InstantiatePrefab, so _this is already set by then.
		_eFriendListType = SHome.E_REQUEST.LISTFRIEND;
        
		SHome._this.Request((int)_eFriendListType);
		
		// 버튼 우측 메뉴 정보
        AMisc.SetTextDynamic(_dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")));

		// Tweens in under this object's own parent, so the popup must already be parented at this
		// point.
		TweenIn(this.gameObject.transform.parent.gameObject);
    }
        
    /// <summary>
    /// Requests deletion of the selected row's team. It does nothing when there is no selection.
    /// </summary>
    public void DeleteFriend()
    {
		if(null != _stFriendSelect)
		{
			SHome._this.Request((int)SHome.E_REQUEST.FRIEND_DELETE, _stFriendSelect._iFriendTeamID);
		}
    }

    /// <summary>
    /// Routes taps by button tag. Tab buttons switch _eFriendListType, row buttons (6021, 6022,
    /// 6100) first select the row stored on the button, and the search button opens the search
    /// popup.
    /// </summary>
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{

		switch (button.iTag)
		{
		// These tabs send no request. They refilter the cached _listFriend under the new type and
		// reset the scroll position first.
		case 6001:
		case 6002:
		case 6003:
			AMisc.Progress(true, true);

			_grpCheck.SetCheck(button);
			_eFriendListType = (SHome.E_REQUEST)button._obj;
            _goLine.SetActive(false);
            _bHomeFriendLinePenelActive = false;

			_adapter.GetScrollView().InitPos();
			
			// listdata를 보여주는 기능이다. 해당 타입별 list 정보가 필요 하면 hightlight 우측 옵션 메뉴에선 변화가 일어나면 안된다.
			if (button.iTag == 6001)
			{
				ResponseListFriend(_listFriend, -1);
			}
			else
			{
				ResponseListFriend(_listFriend, -1);
			}
			
			break;
		// Only a real tab change sends a request; tapping the already active tab does nothing.
		case 6004: // 친구추가
			{
				if (_eFriendListType != (SHome.E_REQUEST)button._obj)
				{
					_grpCheck.SetCheck(button);
					_eFriendListType = (SHome.E_REQUEST)button._obj;
					_goLine.SetActive(false);
                    _bHomeFriendLinePenelActive = false;

					SHome._this.Request((int)_eFriendListType);
				}
			}
			break;
        // Shows the panel and refreshes its friends when switching to the panel tab.
        case 6006:	// 라인추가
			{
				if (_eFriendListType != (SHome.E_REQUEST)button._obj)
				{
					_grpCheck.SetCheck(button);
					_eFriendListType = (SHome.E_REQUEST)button._obj;
                    _goLine.SetActive(true);
                    _bHomeFriendLinePenelActive = true;
                    _scrLine.SetLineFriend();
                    ResponseLine();
				}
			}
			break;
		case 6017:	// 서치
			_popupFSearch = (PopupFSearch)PopupFSearch.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
			_popupFSearch.Init(1, null);
			break;
		// First action button in a row. Placeholder rows carry a null _obj, so FriendSelect clears
		// the selection and nothing is requested.
		case 6021:

            switch (_eFriendListType)
            {
            case SHome.E_REQUEST.LISTFRIEND:		
                FriendSelect((Defines.STFriend)button._obj); // rowdata를 가져와서
                if (null != _stFriendSelect)
                {
                    // A user-friendly home game that is READY or PLAYING blocks a new match
                    // request and shows a toast instead.
                    Defines.STSchedule _stSchedule = SharedData.listSchedule.Find(element => element.eGameType == Defines.E_GAMESTYPE.USERFRIENDLY && (element.eResult == Defines.E_RESULT.READY || element.eResult == Defines.E_RESULT.PLAY) && element.eHomeAway == Defines.E_HOMEAWAY.HOME);

                    if (null != _stSchedule)
                    {
                        BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("SHOME_FRIEND", 1)), 3f);
                    }
                    else
                    {
						// Cleared so that the FRIEND_MATCH result is handled by this class's own
						// branch in ResponseFriendMatch.
						_bFriendMatchLine = false;
                        SHome._this.Request((int)SHome.E_REQUEST.FRIEND_MATCH, _stFriendSelect._iFriendTeamID);				
                    }
                }
                break;
            case SHome.E_REQUEST.LISTFRIEND_ACCEPT:
                FriendSelect((Defines.STFriend)button._obj); // rowdata를 가져와서
                if (null != _stFriendSelect)
                {
                    SHome._this.Request((int)SHome.E_REQUEST.FRIEND_ALLOW, _stFriendSelect._iFriendTeamID);
                }
                break;
            }
			break;
		// Second action button. Friend and accept rows ask for confirmation through
		// PopupFriendDelete; request rows delete straight away and recommended rows send
		// FRIEND_REJECT.
		case 6022: // 삭제

            switch (_eFriendListType)
            {
            case SHome.E_REQUEST.LISTFRIEND:
                {
					FriendSelect((Defines.STFriend)button._obj); // rowdata를 가져와서
                    PopupFriendDelete.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
                }
                break;
            case SHome.E_REQUEST.LISTFRIEND_ACCEPT:
                FriendSelect((Defines.STFriend)button._obj); // rowdata를 가져와서
                PopupFriendDelete.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
                break;
            case SHome.E_REQUEST.LISTFRIEND_REQUEST:
                FriendSelect((Defines.STFriend)button._obj); // rowdata를 가져와서
                
                if (null != _stFriendSelect)
                {
                    SHome._this.Request((int)SHome.E_REQUEST.FRIEND_DELETE, _stFriendSelect._iFriendTeamID);
                }
                break;
            case SHome.E_REQUEST.LISTFRIEND_RECOMMAND:
                FriendSelect((Defines.STFriend)button._obj); // rowdata를 가져와서
                if (null != _stFriendSelect)
                {
                    SHome._this.Request((int)SHome.E_REQUEST.FRIEND_REJECT, _stFriendSelect._iFriendTeamID);
                }
                break;
            }


            
            break;
		case 6100:	// 우측 psp... login time 이런 정보...
			FriendSelect((Defines.STFriend)button._obj); // rowdata를 가져와서

			if (null != _stFriendSelect)
			{
				
			}
			break;
		}
	}
	
	/// <summary>
	/// Moves the _bSelect flag from the old row to the new one and stores the new row. Passing null
	/// leaves no row selected.
	/// </summary>
	private void FriendSelect(Defines.STFriend stFriend)
	{
		if (null != _stFriendSelect)
		{
			_stFriendSelect._bSelect = false;
		}

		if (null != stFriend)
		{
			stFriend._bSelect = true;
		}

		_stFriendSelect = stFriend;
	}

	/// <summary>
	/// Rebuilds the visible list for the current tab. iTopCount = -1 keeps the current _iAbleDel.
	/// Only the LISTFRIEND and LISTFRIEND_LINE cases replace _listFriend with the argument; the
	/// other tabs filter the existing cache.
	/// </summary>
	public void ResponseListFriend(List<Defines.STFriend> listFriend, int iTopCount = -1)
	{
		AMisc.SetTextDynamic(_dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")));
		AMiscGame.SetGameText(_dfontSText, 127);
		
		List<Defines.STFriend> listDataFriend = null;
		
		switch (_eFriendListType)
		{
		case SHome.E_REQUEST.LISTFRIEND:
        case SHome.E_REQUEST.LISTFRIEND_LINE:
            _listFriend = listFriend;
            // A confirmed friend has _byFriendAllow == 1 and _byFriendType == 9. The tab 0 label
            // and _dfontSCount show this count against iSocialTeamCount.
            listDataFriend = _listFriend.Where(row => row._byFriendAllow == 1 && row._byFriendType == 9).ToList();
			
			if(-1 != iTopCount)
			{
				_iAbleDel = iTopCount;
			}
			
			_sprCount.gameObject.SetActive(true);
			AMisc.SetImage(_sprCount, "Images/Friends/top_today", true);
			AMiscGame.SetGameText(_dfontCountFont, 489);
			AMisc.SetTextDynamic(_dfontCount, string.Format("{0}", _iAbleDel));
			AMisc.SetTextDynamic(_dfontCountMax, string.Format("{0}", 10));

			T3DynamicFont t = _this._grpCheck._list[0].transform.GetChild(0).GetComponent<T3DynamicFont>();
			AMisc.SetTextDynamic(t, string.Format("{0}\n<c:ffff00ff>{1}</c>/{2}", StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TAB", 1)), listDataFriend.Count, SharedData.stTeamInfo.iSocialTeamCount));
			
			AMisc.SetTextDynamic(_dfontSCount, string.Format("{0}/{1}", listDataFriend.Count, SharedData.stTeamInfo.iSocialTeamCount));
			break;
		case SHome.E_REQUEST.LISTFRIEND_ACCEPT:
			// Incoming rows: not yet allowed, allow type 1 and a real team ID. The counter widgets
			// are hidden for this tab.
			listDataFriend = _listFriend.Where(row => row._byFriendAllow == 0 && row._byFriendAllowType == 1 && 0 != row._iFriendTeamID).ToList();
			
			_sprCount.gameObject.SetActive(false);
			AMisc.SetTextDynamic(_dfontCountFont, string.Empty);
			AMisc.SetTextDynamic(_dfontCount, string.Empty);
			AMisc.SetTextDynamic(_dfontCountMax, string.Empty);
			break;
		case SHome.E_REQUEST.LISTFRIEND_REQUEST:
		case SHome.E_REQUEST.LISTFRIEND_RECOMMAND:
			// Two passes, keeping type-9 rows that are not allowed and have allow type 0. The
			// counter shows that count against a fixed 30.
			listDataFriend = _listFriend.Where(row => row._byFriendType == 9).ToList();
			listDataFriend = listDataFriend.Where(row => row._byFriendAllow == 0 && 0 == row._byFriendAllowType).ToList();
			
			_sprCount.gameObject.SetActive(true);
			AMisc.SetImage(_sprCount, "Images/Friends/top_max", true);
			AMiscGame.SetGameText(_dfontCountFont, 490);
			
			int iCount = listDataFriend.Count;
			
			AMisc.SetTextDynamic(_dfontCount, string.Format("{0}", iCount));
			AMisc.SetTextDynamic(_dfontCountMax, string.Format("{0}", 30));
			break;
		}
		
		if (0 < listDataFriend.Count)
		{
			// Sorts newest connection first by comparing s2 with s1. Times 100, 300 and 200 end up
			// ordered 300, 200, 100. The first row becomes the selection and the flags of all
			// other rows are cleared.
			listDataFriend.Sort(delegate(Defines.STFriend s1, Defines.STFriend s2) { return s2._iLastConnectTime.CompareTo(s1._iLastConnectTime); });
			
			_stFriendSelect = listDataFriend[0];
			for (int i = 1 ; i < listDataFriend.Count ; ++i)
			{
				listDataFriend[i]._bSelect = false;
			}
		}
		else
		{
			_stFriendSelect = null;
		}
		
		// Pads the list to at least five rows with empty STFriend objects, whose team ID 0 makes
		// SetCell draw blank cells. Two rows get three placeholders; with five or more rows iNull
		// is zero or negative and nothing is added.
		int iNull = 5 - listDataFriend.Count;

		for (int i = 0 ; i < iNull ; ++i)
		{
			listDataFriend.Add(new Defines.STFriend());
		}
		
		if (_bFirstSkip == true)
		{
			_adapter.SetDataFcmm(listDataFriend, _eFriendListType);
			_adapter.notifyDataSetChanged();
		}
		else
		{
			_bFirstSkip = true;
		}
	}
	
	/// <summary>
	/// Shows the recommended list. On the first call the argument is kept as given. Later calls
	/// first strip team-ID-0 rows, which removes the placeholders this method added to the shared
	/// list last time.
	/// </summary>
	public void ResponseListRFriend(List<Defines.STFriend> listFriend)
	{
		if(null == _listFriendRecommand)
		{
			_listFriendRecommand = listFriend;
		}
		else
		{
			for(int i = 0 ; i < listFriend.Count ; i++)
			{
			 	if(listFriend[i]._iFriendTeamID == 0)
				{
					// The index is decremented after RemoveAt so the element that shifted into
					// slot i is checked as well.
					listFriend.RemoveAt(i);
					--i;
				}
			}
			
			_listFriendRecommand = listFriend;
		}
		
		if (0 < _listFriendRecommand.Count)
		{
			_listFriendRecommand.Sort(delegate(Defines.STFriend s1, Defines.STFriend s2) { return s2._iLastConnectTime.CompareTo(s1._iLastConnectTime); });
		}
		
		_sprCount.gameObject.SetActive(true);
		AMisc.SetImage(_sprCount, "Images/Friends/top_max", true);
		AMiscGame.SetGameText(_dfontCountFont, 490);

		// The counter counts pending rows in _listFriend, not in the recommended list, and
		// compares them with the fixed 30.
		int iCheck = _listFriend.Where(row => row._byFriendAllow == 0 && 0 == row._byFriendAllowType).ToList().Count;
		
		AMisc.SetTextDynamic(_dfontCount, string.Format("{0}", iCheck));
		AMisc.SetTextDynamic(_dfontCountMax, string.Format("{0}", 30));
		
		if (0 < _listFriendRecommand.Count)
		{
			
			for (int i = 1 ; i < _listFriendRecommand.Count ; ++i)
			{
				_listFriendRecommand[i]._bSelect = false;
			}
		}
		else
		{
			_stFriendSelect = null;
		}

		int iNull = 5 - _listFriendRecommand.Count;

		for (int i = 0 ; i < iNull ; ++i)
		{
			_listFriendRecommand.Add(new Defines.STFriend());
		}

		if (_bFirstSkip == true)
		{
			_adapter.SetDataFcmm(_listFriendRecommand, _eFriendListType);
			_adapter.notifyDataSetChanged();
		}
		else
		{
			_bFirstSkip = true;
		}
    }

    /// <summary>
    /// Handles a friend match result. For the panel path, all arguments are forwarded unchanged.
    /// Otherwise it stores nTime as the friendly league date of the row whose team ID equals
    /// nTeamId2, then re-renders, so SetCell greys that row's buttons while its timer runs.
    /// </summary>
    public void ResponseFriendMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
        if (_bFriendMatchLine == true)
        {
            if (null != HomeFriendsLinePenel._this)
            {
                HomeFriendsLinePenel._this.ResponseFriendMatch2(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
            }
        }
        else
        {
            BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("FRIENDGAME")), 3f);

            Defines.STFriend stFriend = _listFriend.Find(element => element._iFriendTeamID == nTeamId2);
            
            if(null != stFriend)
            {
                stFriend._iFriendlyLeagueDate = nTime;
            }

            ResponseListFriend(_listFriend, -1);
        }
    }

	/// <summary>
	/// Removes the deleted team from the cache and updates the counter for the current tab. It then
	/// re-renders with _iAbleDel, so the incremented value is kept rather than reset.
	/// </summary>
	public void ResponseDelFriend(int nFriendTeamId)
	{
		Defines.STFriend stInDelete = _listFriend.Find(element => element._iFriendTeamID == nFriendTeamId);

		if (null != stInDelete)
		{
			_listFriend.Remove(stInDelete);
			
			switch (_eFriendListType)
			{
			case SHome.E_REQUEST.LISTFRIEND: // 친구 리스트
				// Pre-increment shows the new value: with _iAbleDel at 3, the counter reads 4 and
				// the field keeps 4.
				AMisc.SetTextDynamic(_dfontCount, string.Format("{0}", ++_iAbleDel));
				AMisc.SetTextDynamic(_dfontCountMax, string.Empty);
				break;
			case SHome.E_REQUEST.LISTFRIEND_REQUEST: // 신청 리스트
				int iCount = _listFriend.Where(row => row._byFriendAllow == 0 && 0 == row._byFriendAllowType).ToList().Count;
				
				AMisc.SetTextDynamic(_dfontCount, string.Format("{0}", iCount));
				AMisc.SetTextDynamic(_dfontCountMax, string.Empty);
				break;
			}
		}

		ResponseListFriend(_listFriend, _iAbleDel);
	}

	/// <summary>
	/// Adds a friend from one of two sources. While _popupFSearch is unset, the row moves from the
	/// recommended list into _listFriend as type 9. Otherwise the search popup's row is added and
	/// the popup is hidden.
	/// </summary>
	public void ResponseAddFriend(int nFriendTeamId)
	{	
		if (null == _popupFSearch)
		{
			Defines.STFriend stAdd = _listFriendRecommand.Find(element => element._iFriendTeamID == nFriendTeamId);
			if (null != stAdd)
			{
				// Type 9 is the value the friend-tab filters require, so the moved row shows up
				// under those tabs.
				stAdd._byFriendType = 9;

				_listFriend.Add(stAdd);
				_listFriendRecommand.Remove(stAdd);

				int iCount = _listFriend.Where(row => row._byFriendAllow == 0 && 0 == row._byFriendAllowType).ToList().Count;

				AMisc.SetTextDynamic(_dfontCount, string.Format("{0}", iCount));
				AMisc.SetTextDynamic(_dfontCountMax, string.Empty);
			}

			ResponseListRFriend(_listFriendRecommand);
		}
		else 
		{
			_popupFSearch._stFriend._byFriendType = 9;

			_listFriend.Add(_popupFSearch._stFriend);
			ResponseListFriend(_listFriend);

			_popupFSearch.Invisible(null, string.Empty);
		}
	}
		
	/// <summary>
	/// Marks the team as allowed, refreshes the tab 0 label and re-renders. This count takes every
	/// row with _byFriendAllow == 1 and ignores _byFriendType.
	/// </summary>
	public void ResponseAllowFriend(int nFriendTeamId)
	{
		Defines.STFriend stAllow = _listFriend.Find(element => element._iFriendTeamID == nFriendTeamId);

		if (null != stAllow)
		{
			stAllow._byFriendAllow = 1;
		}

		int iCount = _listFriend.Where(row => 1 == row._byFriendAllow).ToList().Count;
		
		T3DynamicFont t = _this._grpCheck._list[0].transform.GetChild(0).GetComponent<T3DynamicFont>();
		AMisc.SetTextDynamic(t, string.Format("{0}\n<c:ffff00ff>{1}</c>/{2}", StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TAB", 1)), iCount, SharedData.stTeamInfo.iSocialTeamCount));

		ResponseListFriend(_listFriend);
	}

	public void ResponseSendFriendPoint(int nFriendTeamId)
	{
	}

    /// <summary>
    /// Passes a search result to the search popup. _byIsFriend values 0, 1 and 2 map to Init modes
    /// 2, 3 and 5, and a null result maps to mode 4. Any other value leaves the popup unchanged.
    /// </summary>
    public void ResponseSearchFriend(Defines.STFriend stFriend)
    {
        if (null != stFriend)
        {
            switch (stFriend._byIsFriend)
            {
            case 0:
                _popupFSearch.Init(2, stFriend);
                break;
            case 1:
                _popupFSearch.Init(3, stFriend);
                break;
            case 2:
                _popupFSearch.Init(5, stFriend);
                break;
            }
        }
        else
        {
            _popupFSearch.Init(4, null);
        }
    }

    public void ResponseLine()
    {

    }

    /// <summary>
    /// Called through the adapter's Complete; turns off the progress indicator that
    /// InstantiatePrefab turned on.
    /// </summary>
    public void CompleteList()
    {
        AMisc.Progress(false, true);
    }
    
	/// <summary>
	/// Shuttle adapter that holds the rows to display and fills pooled cells. _bLine selects
	/// between the panel layout ("Line") and the friend layout ("Fcmm") inside each cell.
	/// </summary>
	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		private List<Defines.STFriend>		_listData;
		
		private SHome.E_REQUEST				_eRequestType;
        private HomeFriendsLinePenel.E_LINE_FRIEND_TYPE   _eLineFriendType;

        private bool _bLine;

		public EfficedentAdapter()
		{
		}
		
		/// <summary>
		/// Clears the list it holds. That list is the caller's own object, such as
		/// _listFriendRecommand, so the caller's rows are cleared too.
		/// </summary>
		public void OnDestroy()
		{
			_listData.Clear();
		}
		
		/// <summary>
		/// Stores the list reference, not a copy, and switches to the friend layout. For LISTFRIEND
		/// it also records in _this._iTypeMatch the largest hour value left before each real
		/// friend's match timer ends.
		/// </summary>
		public void SetDataFcmm(List<Defines.STFriend> listData, SHome.E_REQUEST eRequestType)
		{
			_listData = listData;
			
			_eRequestType = eRequestType;

            _bLine = false;

			HomeFriendsLine._this._iTypeMatch = 0;
			if (_eRequestType == SHome.E_REQUEST.LISTFRIEND)
			{
				for (int i = 0 ; i < listData.Count ; ++i)
				{
					int h = 0, m = 0;

					if (0 != listData[i]._iFriendTeamID)
					{
						// Time left is friendly league date + 64800 s (18 × 3600) − server time. A
						// date 3600 s before now leaves 61200 s. Only the hour part is compared,
						// and placeholder rows with team ID 0 are skipped.
						AMisc.GetTimeValue(listData[i]._iFriendlyLeagueDate + (18 * 3600) - SharedData.iServerTimeSec, ref h, ref m);
						
						if (HomeFriendsLine._this._iTypeMatch < h)
						{
							HomeFriendsLine._this._iTypeMatch = h;
						}
					}
				}
			}
		}

        /// <summary>
        /// Binds rows for the panel layout with the given line friend type; it does not touch
        /// _iTypeMatch.
        /// </summary>
        public void SetDataLine(List<Defines.STFriend> listData, HomeFriendsLinePenel.E_LINE_FRIEND_TYPE eLineFriendType)
        {
            _listData = listData;

            _eLineFriendType = eLineFriendType;

            _bLine = true;
        }

		public List<Defines.STFriend> GetData()
		{
			return _listData;
		}
		
		
		////////////////////////////
		public override void Complete()
		{
            HomeFriendsLine._this.CompleteList();
		}
		
		/// <summary>
		/// Includes placeholder rows, so the list always reports at least five entries after a
		/// Response rebuild.
		/// </summary>
		public override int getCount()
		{
			return _listData.Count;
		}
		
		/// <summary>
		/// 15 cell objects are pooled and reused as the list scrolls.
		/// </summary>
		public override int getShuttleCount() 
		{
			return 15;
		}
		
		public override int getShuttleSeekJump() 
		{
			return 1;
		}
		
		/// <summary>
		/// Loads the cell prototype once into the caller's reference and clones it. Each clone is
		/// named "homefriend" plus its pool index.
		/// </summary>
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			if (null == goProto)
			{
				goProto = (GameObject)Resources.Load("prefab/Home/HomeFriend");
			}
			
			GameObject goProtoCell = (GameObject)GameObject.Instantiate(goProto);

			goProtoCell.name = "homefriend" + iShuttleIdx;

			return goProtoCell;
		}
		
		public override int getShuttleWidth()
		{
			return 200;
		}
		
		/// <summary>
		/// Binds the row at iPosition to the cell. The index must be below getCount.
		/// </summary>
		public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			SetCell(spriteParent, _listData[iPosition], iShuttleIdx);	
			
			yield return null;
		}
		
		public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			SetCellNull(spriteParent);
			
			yield return null;
		}
		
		/// <summary>
		/// Finds parts by hierarchy path built from the parent sprite's name, such as
		/// "&lt;name&gt;/Fcmm/btnAction1", so that name must resolve to a single object and the
		/// children must exist. The "Line" and "Fcmm" objects are found in their respective
		/// branches without a null check.
		/// </summary>
		private void SetCell(exSpriteBase spriteCell, Defines.STFriend stData, int iShuttleIdx)
		{
            if (_bLine == true)
            {
                GameObject goFcmm = GameObject.Find(spriteCell.name + "/Fcmm");

                if (null != goFcmm)
                {
                    goFcmm.SetActive(false);
                }

                // Panel layout: hides the friend layout and lets HomeFriendsLineList fill the row
                // for the current line friend type.
                string strTemp = spriteCell.name + "/Line";
                GameObject goLine = GameObject.Find(strTemp);

                goLine.SetActive(true);
                HomeFriendsLineList hLine = goLine.GetComponent<HomeFriendsLineList>();

                switch (_eLineFriendType)
                {
                    case HomeFriendsLinePenel.E_LINE_FRIEND_TYPE.E_LINE_FRIEND:
                        hLine.SetLineFriend(stData);
                        break;
                    case HomeFriendsLinePenel.E_LINE_FRIEND_TYPE.E_LINE_FRIEND_INVITE:
                        hLine.SetLineFriendInvite(stData);
                        break;
                }
            }
            else
            {
                GameObject goLine = GameObject.Find(spriteCell.name + "/Line");

                if (null != goLine)
                {
                    goLine.SetActive(false);
                }

                string strTemp = spriteCell.name + "/Fcmm";
                GameObject goFcmm = GameObject.Find(strTemp);

                goFcmm.SetActive(true);

                T3DynamicFont dfontAction1 = GameObject.Find(strTemp + "/btnAction1/dfont").GetComponent<T3DynamicFont>();
                T3DynamicFont dfontAction2 = GameObject.Find(strTemp + "/btnAction2/dfont").GetComponent<T3DynamicFont>();

                // Team ID 0 marks a padding placeholder, which goes to the blank branch at the
                // end.
                if (stData._iFriendTeamID != 0)
                {
                    if (null != stData)
                    {
                        // Stores the cell path on the row and the row on both buttons, so
                        // OnTouchUp receives this row through button._obj.
                        stData._strCellName = strTemp;

                        T3BaseButton btn1 = GameObject.Find(strTemp + "/btnAction1").GetComponent<T3BaseButton>();
                        btn1._obj = stData;

                        T3BaseButton btn2 = GameObject.Find(strTemp + "/btnAction2").GetComponent<T3BaseButton>();
                        btn2._obj = stData;

                        GameObject goEmblem = GameObject.Find(strTemp + "/Emblem");
                        if (null != goEmblem)
                        {
                            AMisc.SetImageByWeb(goEmblem, string.Format("emb{0}", stData._sFriendEmblemID), "emblem");
                        }

                        AMisc.SetTextDynamic(string.Format("{0}/dfontName", strTemp), string.Format("{0}", stData._strFriendTeamName));
                        AMisc.SetTextDynamic(string.Format("{0}/dfontDescription", strTemp), string.Format("{0}", AMiscGame.GetLeagueName((Defines.E_GAMESTYPE)stData._iGameType, stData._iGamesLevel)));

                        int iHourR = 0, iMinR = 0;
                        string strMatchTime = string.Empty;

                        // iHourR drives both the match time text and, for LISTFRIEND, whether the
                        // buttons are enabled. The text appears only while the hour part is above
                        // zero.
                        AMisc.GetTimeValue(stData._iFriendlyLeagueDate + (18 * 3600) - SharedData.iServerTimeSec, ref iHourR, ref iMinR);

                        if (0 < iHourR)
                        {
                            strMatchTime = string.Format("{0}{1}{2}", StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TIME", 1)), iMinR, StringData.GetStringFromGameText(T3Lua.GetString("TIME_AFTER", iHourR)));
                        }

                        AMisc.SetTextDynamic(string.Format("{0}/fontMatchTime", strTemp), strMatchTime);

                        // 오늘/지난/미만 접속
                        int iHourB = 0, iMinB = 0;
                        string strLastLogin;
                        // Elapsed time since last connection = server time − _iLastConnectTime,
                        // shown with the FRIEND_TIME 2 and TIME_BEFORE texts.
                        AMisc.GetTimeValue(SharedData.iServerTimeSec - stData._iLastConnectTime, ref iHourB, ref iMinB);
                        strLastLogin = string.Format("{0}{1}{2}", StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TIME", 2)), iMinB, StringData.GetStringFromGameText(T3Lua.GetString("TIME_BEFORE", iHourB)));

                        AMisc.SetTextDynamic(string.Format("{0}/fontLastLogin", strTemp), string.Format("{0}", strLastLogin));

                        string strGiveMatch = string.Empty;

                        switch (_eRequestType)
                        {
                            case SHome.E_REQUEST.LISTFRIEND: // 친구 리스트
                                if (HomeFriendsLine._this._dicLast24h.ContainsKey((uint)stData._iFriendTeamID))
                                {
                                    strGiveMatch = HomeFriendsLine._this._dicLast24h[(uint)stData._iFriendTeamID].ToString();
                                }

                                btn1.SetImage("Images/Friends/btn_type2_n", "Images/Friends/btn_type2_p", "Images/Friends/btn_type0_n");
                                btn2.SetImage("Images/Friends/btn_type1_n", "Images/Friends/btn_type1_p", "Images/Friends/btn_type0_n");

                                // Both buttons work only when no full hour of the match timer is
                                // left. For example, 7200 s remaining gives a nonzero hour part,
                                // so the buttons are disabled and their labels turn gray.
                                if (0 == iHourR)
                                {
                                    btn1.SetEnable(true);
                                    btn2.SetEnable(true);

                                    AMisc.SetTextDynamic(dfontAction1, AMiscGame.GetGameText(491), Color.black);
                                    AMisc.SetTextDynamic(dfontAction2, AMiscGame.GetGameText(492), Color.black);
                                }
                                else
                                {
                                    btn1.SetEnable(false);
                                    btn2.SetEnable(false);

                                    AMisc.SetTextDynamic(dfontAction1, AMiscGame.GetGameText(491), Color.gray);
                                    AMisc.SetTextDynamic(dfontAction2, AMiscGame.GetGameText(492), Color.gray);
                                }

                                break;

                            // Accept rows enable both buttons, matching the FRIEND_ALLOW and
                            // delete-popup branches in OnTouchUp.
                            case SHome.E_REQUEST.LISTFRIEND_ACCEPT: // 수락 리스트
                                btn1.SetImage("Images/Friends/btn_type2_n", "Images/Friends/btn_type2_p", string.Empty);
                                btn1.SetEnable(true);
                                btn1.SetCollide(true);

                                AMiscGame.SetGameText(dfontAction1, 493);

                                btn2.SetImage("Images/Friends/btn_type1_n", "Images/Friends/btn_type1_p", "Images/Friends/btn_type0_n");
                                btn2.SetEnable(true);
                                btn2.SetCollide(true);
                                AMiscGame.SetGameText(dfontAction2, 492);
                                break;

                            // Request and recommended rows have only the second button. OnTouchUp
                            // sends FRIEND_DELETE or FRIEND_REJECT from it.
                            case SHome.E_REQUEST.LISTFRIEND_REQUEST: // 신청 리스트
                                btn1.SetEnable(false);
                                btn1.SetCollide(false);

                                AMisc.SetTextDynamic(dfontAction1, string.Empty);

                                btn2.SetImage("Images/Friends/btn_type1_n", "Images/Friends/btn_type1_p", "Images/Friends/btn_type0_n");
                                btn2.SetEnable(true);
                                btn2.SetCollide(true);

                                AMiscGame.SetGameText(dfontAction2, 492);
                                break;

                            case SHome.E_REQUEST.LISTFRIEND_RECOMMAND: // 추천 리스트
                                btn1.SetEnable(false);
                                btn1.SetCollide(false);

                                AMisc.SetTextDynamic(dfontAction1, string.Empty);

                                btn2.SetImage("Images/Friends/btn_type2_n", "Images/Friends/btn_type2_p", "Images/Friends/btn_type0_n");
                                btn2.SetEnable(true);
                                btn2.SetCollide(true);
                                AMiscGame.SetGameText(dfontAction2, 494);
                                break;
                        }
                        AMisc.SetTextDynamic(string.Format("{0}/fontGiveMatch", strTemp), strGiveMatch);
                    }
                    else
                    {
                        AMisc.SetImage(strTemp + "/Emblem", AMiscGame._texTrans, false);

                        AMisc.SetTextDynamic(string.Format("{0}/dfontName", strTemp), string.Empty);
                        AMisc.SetTextDynamic(string.Format("{0}/dfontDescription", strTemp), string.Empty);
                        AMisc.SetImage(string.Format("{0}/giveMatch", strTemp), AMiscGame._texTrans, true);

                        // Clearing _obj on both buttons makes taps on blank cells pass null to
                        // FriendSelect, so no request is sent.
                        for (int i = 1; i <= 2; ++i)
                        {
                            T3BaseButton btn = GameObject.Find(strTemp + "/btnAction" + i).GetComponent<T3BaseButton>();
                            btn._obj = null;
                            btn.SetEnable(false);
                            btn.SetCollide(false);
                        }

                        AMisc.SetTextDynamic(dfontAction1, string.Empty);
                        AMisc.SetTextDynamic(dfontAction2, string.Empty);
                    }
                }
                else
                {
                    // Placeholder cell: clears the emblem and texts and disables both buttons so
                    // the padded rows stay inert.
                    AMisc.SetImage(strTemp + "/Emblem", AMiscGame._texTrans, false);

                    AMisc.SetTextDynamic(string.Format("{0}/dfontName", strTemp), string.Empty);
                    AMisc.SetTextDynamic(string.Format("{0}/dfontDescription", strTemp), string.Empty);

                    for (int i = 1; i <= 2; ++i)
                    {
                        T3BaseButton btn = GameObject.Find(strTemp + "/btnAction" + i).GetComponent<T3BaseButton>();
                        btn._obj = null;
                        btn.SetEnable(false);
                        btn.SetCollide(false);
                    }

                    AMisc.SetTextDynamic(dfontAction1, string.Empty);
                    AMisc.SetTextDynamic(dfontAction2, string.Empty);
                }
            }
		}
		
		private void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}
}
