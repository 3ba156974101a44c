/*
 * Shows the achievements of one game type as a paged grid of cells, a completion summary bar and a
 * detail panel for the selected row. Awake asks the cache proxy for per-mission progress;
 * ResponseListMissionPreceed stores that list and calls InitAchievement. InitAchievement builds
 * rows from HomeSheet, takes each row's flags from SharedData's achievement and reward bit arrays,
 * merges in the progress counts and splits the rows into pages of seven for EfficedentAdapter. The
 * adapter binds pages to cells through SetCell, which records each row's cell path, and its
 * Complete callback runs SelectAchievement to fill the panel. A claim goes out through SHome, and
 * ResponseRewardMission marks the held row as rewarded.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class HomeAchievements : PopupScene
{
    /// <summary>
    /// One achievement row. iIndex indexes SharedData's bit arrays, bProgress and bReward copy
    /// those bits, strCellName is the path of the cell's Select child set by SetCell, and the two
    /// counts come from the server progress list.
    /// </summary>
    public class STAchievementData
    {
		public int iIndex;
        public int iAchievementID;
        public Defines.STAchievementSheet stAchievementSheet;
        public bool bProgress;
        public bool bReward;
        public string strCellName;
		public int icurPreceed;
		public int igoalPreceed;
	}

	/// <summary>
	/// Progress entry from the server list, matched to rows by achievement ID in InitAchievement.
	/// </summary>
	public class STMissionPreceed
	{
		public int _iAchievementID;
		public int _icurPreceed;
		public int _igoalPreceed;
	}

	/// <summary>
	/// Rows for the current game type, recreated on every InitAchievement call.
	/// </summary>
	private List<STAchievementData> _listAchievementData;
    /// <summary>
    /// Row shown in the detail panel; null when the current type has no rows.
    /// </summary>
    private STAchievementData _stAchievementDataSelect;
    /// <summary>
    /// Set by the claim button and cleared by ResponseRewardMission once it has been applied.
    /// </summary>
    private STAchievementData _stAchievementDataClaim;

    /// <summary>
    /// Rows split into pages of up to seven, one page per list-view entry; the adapter holds this
    /// same list object.
    /// </summary>
    private List<List<STAchievementData>> _listAchievementDataSet;

	/// <summary>
	/// Last progress list received; null until ResponseListMissionPreceed runs, in which case every
	/// row keeps 0/0 counts.
	/// </summary>
	private List<STMissionPreceed> _listMissPreceed;
	
    /// <summary>
    /// The live instance; InstantiatePrefab refuses to make a second one while it is set, and the
    /// adapter calls back through it.
    /// </summary>
    public static HomeAchievements _this;
    public static GameObject _goPrefab;

    public T3DynamicFont _dfontTopTeamName;
    public exSprite _sprTopPerBar;

    public exSprite _sprEachBar;
    public T3DynamicFont _dfontEachPer;
    public T3DynamicFont _dfontTopPer;

    public T3BaseButton[] _btnBottomGroup;
    
    public T3DynamicFont _dfontTitle;
    public T3DynamicFont _dfontDescription;

    public T3DynamicFont _dfontActionFont;
    public exSprite _sprRewardType;
    public T3DynamicFont _dfontRewardValue;
    public T3BaseButton _btnAction;
    public exSprite _sprComplete;

    public GameObject _goAchievement;
    public T3DynamicFont _dfontNotification;

    public HomeAchievementRewardPopup _scrRewardPopup;

    public T3ListViewShuttleVertical _listView;
    private HomeAchievements.EfficedentAdapter _adapter;

    /// <summary>
    /// Returns null if an instance already exists; otherwise loads the prefab on first use, adds it
    /// as a sub-scene under goParent through the main menu, and hands aParam to PreStart.
    /// </summary>
    public static HomeAchievements InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        if (null != _this) return null;

        if (null == _goPrefab)
            _goPrefab = (GameObject)Resources.Load("Prefab/Home/HomeAchievements");

        HomeAchievements scr = (HomeAchievements)SMainMenu._this.AddSubScene(goParent, _goPrefab, null);
        scr.SetPreStartParams(aParam);

        return scr;
    }

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);

		// Tweens in on the parent object; TweenIn shows the progress indicator, which
		// OnTweenInComplete hides again.
		TweenIn(gameObject.transform.parent.gameObject);
	}

    /// <summary>
    /// Labels the tabs with consecutive game-text IDs, so three tabs get 185, 186 and 187, then
    /// clears every check and checks the tab for the given type; a type other than the three leaves
    /// no tab checked.
    /// </summary>
    private void InitBottomButton(Defines.E_GAMESTYPE type)
    {        
        int iIndex = 185;

        foreach (T3BaseButton b in _btnBottomGroup)
        {
            AMiscGame.SetGameText(b.GetComponentInChildren<T3DynamicFont>(), iIndex++);
            b.SetChecked(false);            
        }

        if (type == Defines.E_GAMESTYPE.AMALG) _btnBottomGroup[0].SetChecked(true);
        else if (type == Defines.E_GAMESTYPE.PROLG) _btnBottomGroup[1].SetChecked(true);
        else if (type == Defines.E_GAMESTYPE.ROOKIELG) _btnBottomGroup[2].SetChecked(true);
    }

	/// <summary>
	/// Registers the instance, attaches the adapter to the list view and requests progress; the
	/// list stays empty until the response drives the first InitAchievement.
	/// </summary>
	public override void Awake()
	{
		base.Awake();

        _this = this;

        _adapter = new EfficedentAdapter();
        _listView.SetAdapter(_adapter);

		ddListMissionPreceedRequest();
	}

    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);

        AMisc.Progress(false, true);
        SMainMenu._this._scrStatusBar.TweenUp();
    }

	public override void TweenIn(GameObject goParent)
	{
        base.TweenIn(goParent);

		if (SHome._this != null)
			SHome._this.ClickHomeOption();

        SMainMenu._this._scrStatusBar.SetVisibleHelp (false);
		AMisc.Progress(true, true);
    }
    
    /// <summary>
    /// Returns SHome to its home view before the base tween-out runs, which destroys this object by
    /// default.
    /// </summary>
    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        if (null != SHome._this)
            SHome._this.BackHome();
        
        base.TweenOut(goParent, bDestroy);
    }

	private void ddListMissionPreceedRequest()
	{
        _loginNet._kProxyCache.RequestListMissionPreceed(Defines.E_SERVICE.CACHE);
	}

    /// <summary>
    /// Rebuilds all state for one game type and runs again on every tab press; each list is
    /// recreated, so no rows carry over from the previous type.
    /// </summary>
    public void InitAchievement(Defines.E_GAMESTYPE type)
    {
        InitBottomButton(type);

        AMisc.SetTextDynamic(_dfontTopTeamName, SharedData.stTeamInfo.strTeamName + StringData.GetStringFromGameText(T3Lua.GetString("SHOME_ACHIEVEMENT", 1)));
		
		_listAchievementData = new List<STAchievementData> ();
				
		// Keeps the matching sheet rows in sheet order; ToList never returns null, so a type with
		// no rows gives an empty list.
		List<Defines.STAchievementSheet> iListAchievement = HomeSheet.Instance.listAchievementSheet.Where ((Defines.STAchievementSheet row) => { return type == row.eGameType; }).ToList ();
        if (iListAchievement != null)
        {
            for (int i = 0; i < iListAchievement.Count; i++)
            {
                STAchievementData Data = new STAchievementData ();

                Data.iIndex = iListAchievement [i].iIndex;
                Data.iAchievementID = iListAchievement [i].iAchievementID;
                Data.stAchievementSheet = iListAchievement [i];

                // The bit arrays are indexed by the sheet's iIndex, not by the row's position in
                // this list.
                Data.bProgress = SharedData.abitAchievement [Data.iIndex];
                Data.bReward = SharedData.abitAchievementReward [Data.iIndex];

				_listAchievementData.Add (Data);
            }
        }
		
		// Copies progress counts by achievement ID. Rows without an entry keep 0/0, and when an ID
		// repeats in the server list the last entry wins.
		if (_listMissPreceed != null) 
		{
			foreach (STMissionPreceed pstMissPreceed in _listMissPreceed) 
			{
			    foreach (STAchievementData stData in _listAchievementData)
			    {
					if(pstMissPreceed._iAchievementID == stData.iAchievementID)
					{
						stData.icurPreceed = pstMissPreceed._icurPreceed;
						stData.igoalPreceed = pstMissPreceed._igoalPreceed;
					}
				}
			}
		}

        // Integer percentage of completed rows, truncated: 5 of 7 gives 500 / 7 = 71. An empty
        // list keeps 0, so the division is skipped.
        int iTotal = _listAchievementData.Count ();
        int iOpenTotal = _listAchievementData.Where (s => s.bProgress == true).Count ();
        int iPer = 0;
	    
        if (iTotal != 0) iPer = (iOpenTotal * 100) / iTotal;
	    
		AMisc.SetClip (_sprTopPerBar, new Vector2 (278, 33), new Vector2 (iPer, 100));
		AMisc.SetTextDynamic (_dfontTopPer, string.Format("{0} of {1} ({2}%)",iOpenTotal, iTotal, iPer));

        // The initial selection is the first completed but unclaimed row, or else the first row.
        if (0 < _listAchievementData.Count)
        {   
            _stAchievementDataSelect = _listAchievementData.First();
            for (int i = 0; i < _listAchievementData.Count; ++i)
            {
                if (SharedData.abitAchievement[_listAchievementData[i].iIndex] == true && SharedData.abitAchievementReward[_listAchievementData[i].iIndex] == false)
                {
                    _stAchievementDataSelect = _listAchievementData[i];
                    break;
                }
            }

            _goAchievement.transform.localPosition = new Vector3(_goAchievement.transform.localPosition.x, -160, _goAchievement.transform.localPosition.z);
            AMisc.SetTextDynamic(_dfontNotification, string.Empty);
        }
        else
        {
            _stAchievementDataSelect = null;

            // With no rows the panel moves to y -500 instead of -160 and a notice text is shown.
            _goAchievement.transform.localPosition = new Vector3(_goAchievement.transform.localPosition.x, -500, _goAchievement.transform.localPosition.z);
            AMisc.SetTextDynamic(_dfontNotification, StringData.GetStringFromGameText(T3Lua.GetString("SHOME_ACHIEVEMENT", 2)));
        }

        _listAchievementDataSet = new List<List<STAchievementData>>();

        // Splits the rows into pages of at most seven, matching the seven buttons per cell in the
        // adapter; 16 rows give pages of 7, 7 and 2.
        int iIndex = 0;
        while(iIndex < _listAchievementData.Count)
        {
            List<STAchievementData> listData = new List<STAchievementData>();
            
            int iRemain = _listAchievementData.Count - iIndex;

            if (7 <= iRemain) iRemain = 7;

            for(int i=0; i<iRemain; i++)
                listData.Add(_listAchievementData[iIndex++]);

            _listAchievementDataSet.Add(listData);
        }

        // The list view rebinds its cells from the new pages; SelectAchievement runs from the
        // adapter's Complete callback, not here.
        _adapter.SetData(_listAchievementDataSet);
        _adapter.notifyDataSetChanged();
    }

    /// <summary>
    /// Fills the detail panel from the selected row and does nothing when it is null. Currency
    /// types 0 and 1 show the amount with thousands separators, and type 2 shows the matching
    /// item's name or a blank. Any other type leaves the reward icon and value as they were. The
    /// action button is disabled while in progress, enabled when claimable and disabled once
    /// claimed.
    /// </summary>
    private void SelectAchievement()
    {   
        if (null != _stAchievementDataSelect)
        {
            AMisc.SetTextDynamic(_dfontTitle, _stAchievementDataSelect.stAchievementSheet.stAchievementStringSheet.strAchievementTitle);
            AMisc.SetTextDynamic(_dfontDescription, _stAchievementDataSelect.stAchievementSheet.stAchievementStringSheet.strAchievementDescription);

            switch (_stAchievementDataSelect.stAchievementSheet.iCurrencyType)
            {
            case 0:
                AMisc.SetAtlasImage(_sprRewardType, "atlas_top_fp");
                AMisc.SetTextDynamic(_dfontRewardValue, _stAchievementDataSelect.stAchievementSheet.iCurrencyValue.ToString("n0"));
                break;
            case 1:
                AMisc.SetAtlasImage(_sprRewardType, "atlas_top_dp");
                AMisc.SetTextDynamic(_dfontRewardValue, _stAchievementDataSelect.stAchievementSheet.iCurrencyValue.ToString("n0"));
                break;
            case 2:
                AMisc.SetAtlasImage(_sprRewardType, "atlas_top_msg");

                Defines.STItems stItem = SharedData.listItems.Find(element => element._iItemID == _stAchievementDataSelect.stAchievementSheet.iItemID);
                if (null != stItem) AMisc.SetTextDynamic(_dfontRewardValue, stItem._strItemName);
                else AMisc.SetTextDynamic(_dfontRewardValue, string.Empty);
                break;
            }

            if (_stAchievementDataSelect.bProgress == false)
            {
               AMisc.SetImage(_sprComplete, AMiscGame._texTrans, false);

               _btnAction.SetImage("home_progress_n", "home_progress_n");
               _btnAction.SetCollide(false);

               AMisc.SetTextDynamic(_dfontActionFont, AMiscGame.GetGameText(560), Color.gray);
            }
            else if (_stAchievementDataSelect.bReward == false)
            {
               _btnAction.SetImage("home_reward_n", "home_reward_p");
               _btnAction.SetCollide(true);

               AMisc.SetTextDynamic(_dfontActionFont, AMiscGame.GetGameText(463), Color.black);
            }
            else
            {
               _btnAction.SetImage("home_complete_n", "home_complete_n");
               _btnAction.SetCollide(false);

               AMisc.SetTextDynamic(_dfontActionFont, AMiscGame.GetGameText(464), Color.gray);
            }

            // Shows the selection highlight found by path; skipped when the row's cell is not
            // found in the scene.
            GameObject goCell = GameObject.Find(_stAchievementDataSelect.strCellName);
            if (null != goCell)
            {
                GameObject.Find(_stAchievementDataSelect.strCellName).transform.localScale = new Vector3(1, 1, 1);
                AMisc.SetImage(goCell, "home_box_select", false);
            }
			// progress bar
			int igoalPreceed = _stAchievementDataSelect.igoalPreceed;
			// A completed row shows its goal as the count, and an unfinished row shows its current
			// count capped at the goal. Current 3 of goal 4 gives 3 / 4 (75%); a completed row
			// with goal 4 gives 4 / 4 (100%).
			int ihasPreceed = _stAchievementDataSelect.igoalPreceed;
			if(_stAchievementDataSelect.bProgress == false)
				ihasPreceed = _stAchievementDataSelect.icurPreceed;
			if (ihasPreceed > igoalPreceed)
				ihasPreceed = igoalPreceed;
			
			int iPer = 0;
			// A zero count gives 0% without dividing.
			if (ihasPreceed != 0) 
				iPer = ihasPreceed * 100 / igoalPreceed;
			AMisc.SetClip (_sprEachBar, new Vector2 (279, 33), new Vector2 (iPer, 100));
			AMisc.SetTextDynamic (_dfontEachPer, string.Format("{0} / {1} ({2}%)",ihasPreceed, igoalPreceed, iPer));
        }
    }

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
        switch(button.iTag)
        {
        case 331:
			// Hides the old selection highlight before switching; skipped when the old row has not
			// been bound to a cell.
			GameObject goSelectOld = null != _stAchievementDataSelect.strCellName ? GameObject.Find (_stAchievementDataSelect.strCellName) : null;
			if (null != goSelectOld) goSelectOld.transform.localScale = new Vector3 (0, 0, 0);

            // The tapped cell's row, which SetCell stored on the button.
            _stAchievementDataSelect = (STAchievementData)button._obj;
            SelectAchievement();
            break;
        // Holds the selected row for the response and disables the button so the claim is not sent
        // twice. It also clears that cell's NEW badge at once by turning the Select path into the
        // Badge paths.
        case 332:
            _stAchievementDataClaim = _stAchievementDataSelect;
            SHome._this.Request(2, _stAchievementDataSelect.iIndex, _stAchievementDataSelect.iAchievementID);

            button.SetCollide(false);

            string strBadgeItemName = _stAchievementDataSelect.strCellName.Replace("/Select", "/Badge");
            AMisc.SetImage(GameObject.Find(strBadgeItemName), AMiscGame._texTrans, false);

            string strBadgeTextName = _stAchievementDataSelect.strCellName.Replace("/Select", "/Badge/dfont");
            AMisc.SetTextDynamic(GameObject.Find(strBadgeTextName), string.Empty);
            break;
        // Each tab tag rebuilds the list for its game type.
        case 77241:
            InitAchievement(Defines.E_GAMESTYPE.AMALG);
            break;
        case 77242:
            InitAchievement(Defines.E_GAMESTYPE.PROLG);
            break;
        case 77243:
            InitAchievement(Defines.E_GAMESTYPE.ROOKIELG);
            break;
        }
	}

	/// <summary>
	/// Stores the progress list, then opens the game type of the first sheet row, across all types
	/// and in sheet order, that is completed but unclaimed; if there is none, it opens the team's
	/// own game type.
	/// </summary>
	public void ResponseListMissionPreceed(List<STMissionPreceed> list)
	{
        AMisc.Progress(false, true);

		_listMissPreceed = list;

        for (int i = 0; i < HomeSheet.Instance.listAchievementSheet.Count; ++i)
        {
            if (SharedData.abitAchievement[HomeSheet.Instance.listAchievementSheet[i].iIndex] == true && SharedData.abitAchievementReward[HomeSheet.Instance.listAchievementSheet[i].iIndex] == false)
            {
                InitAchievement(HomeSheet.Instance.listAchievementSheet[i].eGameType);
                return;
            }
        }

        InitAchievement(SharedData.stTeamInfo.eGameType);
	}

    /// <summary>
    /// The claim is applied to the row that was selected when the claim was requested.
    /// </summary>
    public void ResponseRewardMission(int iIndex, int nTotalFund, int nTotalDPoint)
    {
        if (null != _stAchievementDataClaim)
        {
            _stAchievementDataClaim.bReward = true;
            // Writes the row's flags back into SharedData so later InitAchievement calls see it as
            // claimed; SelectAchievement then puts the button into its claimed state.
            SharedData.abitAchievement[_stAchievementDataClaim.iIndex] = _stAchievementDataClaim.bProgress;
            SharedData.abitAchievementReward[_stAchievementDataClaim.iIndex] = _stAchievementDataClaim.bReward;

            SelectAchievement();

            _scrRewardPopup.SetReward(_stAchievementDataClaim.stAchievementSheet);
            _stAchievementDataClaim = null;
            // Moving the popup to y 0 shows the reward.
            _scrRewardPopup.transform.localPosition = new Vector3 (_scrRewardPopup.transform.localPosition.x, 0, _scrRewardPopup.transform.localPosition.z);
        }

        // The server totals replace the local point values, even when no claim is pending.
        SharedData.stTeamInfo.iFPoint = nTotalFund;
        SharedData.stTeamInfo.iDPoint = nTotalDPoint;
    }

    /// <summary>
    /// Feeds pages to the shuttle list view: each page is one entry, and the overrides report 7
    /// shuttles, a seek jump of 1 and a width of 130.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        private List<List<STAchievementData>> _listData;

        public void OnDestroy()
        {
            // _listData is the same object that HomeAchievements holds, so clearing it also
            // empties _listAchievementDataSet.
            _listData.Clear();
        }

        public void SetData(List<List<STAchievementData>> listData)
        {
            _listData = listData;
        }

        public List<List<STAchievementData>> GetData()
        {
            return _listData;
        }

        /// <summary>
        /// Requires SetData to have run first.
        /// </summary>
        public override int getCount()
        {
            return _listData.Count;
        }

        public override int getShuttleCount() { return 7; }
        public override int getShuttleSeekJump() { return 1; }
        public override int getShuttleWidth() { return 130; }

        /// <summary>
        /// Loads the cell prefab into goProto on first use and names each clone homeachievement
        /// plus its shuttle index.
        /// </summary>
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
                goProto = (GameObject)Resources.Load("prefab/Home/HomeAchievement");

            GameObject goCell = Instantiate(goProto) as GameObject;
            goCell.name = "homeachievement" + iShuttleIdx;

            return goCell;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
            yield return null;
        }

        /// <summary>
        /// SetCellNull is empty, so an outgoing cell keeps its old content until it is bound again.
        /// </summary>
        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCellNull(spriteParent);
            yield return null;
        }

        public override void Complete()
        {
            // Runs after binding, so the highlight lookup finds the newly recorded cell paths.
            HomeAchievements._this.SelectAchievement();
        }

        /// <summary>
        /// Buttons under the cell are named btnAchievement1 to btnAchievement7; a page of 3 fills 1
        /// to 3 and hides 4 to 7.
        /// </summary>
        private void SetCell(exSpriteBase spriteCell, List<STAchievementData> listData, int iShuttleIdx)
        {
            string strName = spriteCell.name;
            int idx = 1;
            for (int j = 0; j < listData.Count; ++j)
            {
                HomeAchievements._this.SetCell(string.Format("{0}/btnAchievement{1}", strName, idx++), listData[j]);
            }

            for (; idx <= 7; idx++)
            {
                HomeAchievements._this.SetCell(string.Format("{0}/btnAchievement{1}", strName, idx), null);
            }
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {
        }
    }

    /// <summary>
    /// Binds one button by scene path, or hides and disables it when the row is null. An unfinished
    /// row hides its complete mark and badge. A completed, unclaimed row shows both, with NEW on
    /// the badge. A claimed row shows the complete mark and hides the badge. Every path looked up
    /// here must exist.
    /// </summary>
    public void SetCell(string strName, STAchievementData stAchievementData)
    {
        T3BaseButton scrButton = GameObject.Find(strName).GetComponent<T3BaseButton>();

        if (null != stAchievementData)
        {
            stAchievementData.strCellName = string.Format("{0}/Select", strName);
            scrButton._obj = stAchievementData;
            scrButton.SetCollide(true);

            scrButton.SetImage("home_box_nor", "home_box_pre");
            scrButton.transform.localScale = new Vector3(1, 1, 1);

            // Hides by shrinking to 0.0001 rather than deactivating, because GameObject.Find only
            // returns active objects and later lookups by path would fail.
            GameObject.Find(string.Format("{0}/Select", strName)).transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);

            if (stAchievementData.bProgress == false)
            {
                AMisc.SetImageByWeb(GameObject.Find(strName + "/Icon"), string.Format("ach{0}_n", stAchievementData.stAchievementSheet.iAchievementIcon), "achievement");
                GameObject.Find(strName + "/Complete").transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
                GameObject.Find(strName + "/Badge").transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            }
            else
            {
                AMisc.SetImageByWeb(GameObject.Find(strName + "/Icon"), string.Format("ach{0}_n", stAchievementData.stAchievementSheet.iAchievementIcon), "achievement");

                if (stAchievementData.bReward == false)
                {
                    AMisc.SetImage(GameObject.Find(strName + "/Complete"), "home_box_complete", false);

                    AMisc.SetImage(GameObject.Find(strName + "/Badge"), "home_badge", false);
                    GameObject.Find(strName + "/Badge").transform.localScale = new Vector3(1, 1, 1);
                    AMisc.SetTextDynamic(GameObject.Find(strName + "/Badge/dfont"), "NEW");
                }
                else
                {
                    AMisc.SetImage(GameObject.Find(strName + "/Complete"), "home_box_complete", false);
                    GameObject.Find(strName + "/Badge").transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
                    AMisc.SetTextDynamic(GameObject.Find(strName + "/Badge/dfont"), string.Empty);
                }
            }
        }
        else
        {
            scrButton.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            scrButton.SetCollide (false);
        }
    }
}
