/*
 * Runs the regular-league scene: the standings list, the player's own summary, and the next
 * fixture. Start creates the list adapter and requests the league table. ResponseLeagueTable then
 * calls InitRegular to mark up/down rows, pad the list and feed the view, and InitInfo to fill the
 * summary panels. Tapping a row requests that team's info, and ResponseOtherTeamInfo opens an MP2L
 * lineup with it. Update ties the header group's height to the list's scroll position. The
 * status-bar buttons open the player-rank or best-11 scenes and slide the bottom buttons.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class SRegular : GameScene
{
    /// <summary>
    /// Set in Awake so other scenes can reach the current instance.
    /// </summary>
    public static SRegular _this;

    public T3DynamicFont _dfontTeamName;
    public exSprite _sprInfoMainEmblem;
    public T3DynamicFont _dfontInfoMainLeague;
    public RegularRank _scrRegularRank;
    public T3DynamicFont _dfontRegularRankFont;

    public T3DynamicFont _dfontInfoSub1GameFont;
    public T3DynamicFont _dfontInfoSub1WinFont;
    public T3DynamicFont _dfontInfoSub1DrawFont;
    public T3DynamicFont _dfontInfoSub1LoseFont;
    public T3DynamicFont _dfontInfoSub1GoalFont;
    public T3DynamicFont _dfontInfoSub1ConcFont;
    public T3DynamicFont _dfontInfoSub1GDFont;
    public T3DynamicFont _dfontInfoSub1PTSFont;

    public T3DynamicFont _dfontInfoSub1Game;
    public T3DynamicFont _dfontInfoSub1Win;
    public T3DynamicFont _dfontInfoSub1Draw;
    public T3DynamicFont _dfontInfoSub1Lose;
    public T3DynamicFont _dfontInfoSub1Goal;
    public T3DynamicFont _dfontInfoSub1Conc;
    public T3DynamicFont _dfontInfoSub1GD;
    public T3DynamicFont _dfontInfoSub1PTS;

    public exSprite _sprInfoSub2Emblem;
    public T3DynamicFont _dfontInfoSub2TeamName;
    public T3DynamicFont _dfontInfoSub2Date;


    public GameObject _goGroup;
    public T3SpriteButton _btnPlayerRank;
    public T3DynamicFont _dfontPlayerRankFont;
    public T3SpriteButton _btnBest11;
    public T3DynamicFont _dfontBest11Font;


    /// <summary>
    /// Column header labels, filled by index in Awake; the list needs at least ten entries.
    /// </summary>
    public List<T3DynamicFont> _listListBarFont;

    /// <summary>
    /// Found by path on the first Update and cached afterwards.
    /// </summary>
    GameObject _goScroll;
    public T3ListViewShuttleVertical _listView;
    EfficedentAdapter _adapter;

    /// <summary>
    /// Set by InitRegular to the same list object as SharedData.listLeagueTable, so changes here
    /// also change the shared list.
    /// </summary>
    List<Defines.STLeagueTable> _listLeagueTable;

    /// <summary>
    /// Set when a row's team request is sent, so a second tap cannot send another; MP2L clears it
    /// once its lineup is shown.
    /// </summary>
    public bool _bOneTouch = false;

    /// <summary>
    /// Values passed to Request; the switch in Request reads them back.
    /// </summary>
    enum E_REQUEST_TYPE
    {
        E_REQUEST_LEAGUETABLE = 1,
        E_REQUEST_OTHER_TEAMINFO = 2,
    };
 
	public override void OnTweenInComplete (bool bChild)
	{		
		base.OnTweenInComplete (bChild);
	}
	
	public override void TweenOut (GameObject goParent, bool bDestroy = true)
	{
		base.TweenOut (goParent, bDestroy);
        // The help icon is hidden as the scene leaves; Start shows it.
        SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}
	
	public override void Awake ()
	{		
		base.Awake ();

        _this = this;

        AMiscGame.SetGameText(_dfontPlayerRankFont, 518);
        AMiscGame.SetGameText(_dfontBest11Font, 519);
        AMiscGame.SetGameText(_dfontRegularRankFont, 529);

        AMiscGame.SetGameText(_listListBarFont[0], 590);
        AMiscGame.SetGameText(_listListBarFont[1], 526);
        AMiscGame.SetGameText(_listListBarFont[2], 521);
        AMiscGame.SetGameText(_listListBarFont[3], 505);
        AMiscGame.SetGameText(_listListBarFont[4], 506);
        AMiscGame.SetGameText(_listListBarFont[5], 507);
        AMiscGame.SetGameText(_listListBarFont[6], 522);
        AMiscGame.SetGameText(_listListBarFont[7], 523);
        AMiscGame.SetGameText(_listListBarFont[8], 524);
        AMiscGame.SetGameText(_listListBarFont[9], 525);

        AMiscGame.SetGameText(_dfontInfoSub1GameFont, 512);
        AMiscGame.SetGameText(_dfontInfoSub1WinFont, 505);
        AMiscGame.SetGameText(_dfontInfoSub1DrawFont, 506);
        AMiscGame.SetGameText(_dfontInfoSub1LoseFont, 507);
        AMiscGame.SetGameText(_dfontInfoSub1GoalFont, 522);
        AMiscGame.SetGameText(_dfontInfoSub1ConcFont, 523);
        AMiscGame.SetGameText(_dfontInfoSub1GDFont, 524);
        AMiscGame.SetGameText(_dfontInfoSub1PTSFont, 525);
    }

	public override void Start ()
	{		       
		base.Start ();
		
		_adapter = new EfficedentAdapter();
		_listView.SetAdapter(_adapter);

        // Progress shown by Request is hidden by the adapter's Complete, or by Request itself for
        // an unknown state.
        Request((int)E_REQUEST_TYPE.E_REQUEST_LEAGUETABLE);
        BottomMenu(true);
        SMainMenu._this._scrStatusBar.SetVisibleHelp(true);
	}
	
	public override void Update ()
    {
        // After the first frame, the scroll y is clamped to [-228, -15] and shifted by 228. The
        // group therefore follows between 0 and 213; e.g. a scroll y of -100 puts the group at
        // 128.
        if (null != _goScroll)
        {
            float fY = _goScroll.transform.localPosition.y;

            if (-228f > fY)
            {
                fY = -228f;
            }

            if (-15f < fY)
            {
                fY = -15f;
            }
            fY += 228f;

            _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, fY, _goGroup.transform.localPosition.z);
        }
        else
        {
            // First frame: the scroll is placed at its bottom limit, -228, and the group at 0 so
            // the two start matching.
            _goScroll = GameObject.Find("SRegular/Group/List/Scroll");

            _goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, -228f, _goScroll.transform.localPosition.z);
            _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0, _goGroup.transform.localPosition.z);
        }
    }
	
	public override void OnTouchUp (T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{		   
		if(_bLockTouch)
		{
			return;
		}

        // Blocks every button while a team-info request is pending.
        if (_bOneTouch)
        {
            return;
        }

		switch(button.iTag)
		{
            // The back-button tag opens the player-rank scene. If an MP2L object exists, BackScene
            // is called first.
            case (int)TAG_NUMBER.TAG_STATUSBAR_BACK_BUTTON:
                {
                    GameObject goMP2L = GameObject.Find("MP2L");
                    if (null != goMP2L)
                    {
                        SMainMenu._this.BackScene();
                    }

                    AMisc.Progress(true);

                    SPlayerRank.InstantiatePrefab(this.gameObject, (int)SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel);
                    BottomMenu(false);
                }
                break;
            case (int)TAG_NUMBER.TAG_STATUSBAR_INFO_BUTTON:
                {
                    GameObject goMP2L = GameObject.Find("MP2L");
                    if (null != goMP2L)
                    {
                        SMainMenu._this.BackScene();
                    }

                    AMisc.Progress(true);

                    SBest11.InstantiatePrefab(this.gameObject, Defines.E_LINEUP.LEAGUE, (int)SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel);
                    BottomMenu(false);
                }
                break;
			case (int) TAG_NUMBER.TAG_STATUSBAR_HELP_BUTTON:
				{
                    // The buttons are lowered when a player-rank or best-11 scene exists but its
                    // bActivity is false, and raised only when neither exists.
                    if (null != SPlayerRank._this)
                    {
                        if (false == SPlayerRank._this.bActivity)
                        {
                            BottomMenu(false);
                        }
                    }
                    else if (null != SBest11._this)
                    {
                        if (false == SBest11._this.bActivity)
                        {
                            BottomMenu(false);
                        }
                    }
                    else
                    {
                        BottomMenu(true);
                    }
                }				
				break;
            case (int)TAG_NUMBER.TAG_REGULAR_LIST:
                {
                    // _obj is the RegularList component that the adapter's SetCell stores on each
                    // row's button.
                    Defines.STLeagueTable stLeagueTable = ((RegularList)button._obj)._stLeagueTable;
                    if (null != stLeagueTable)
                    {
                        int iUserNumber = stLeagueTable.iUserNumber;
                        int iTeamID = (int)stLeagueTable.uiTeamID;

						// Only rows with both a user number and a team ID send a request; empty
						// rows do neither.
						if(0 != iUserNumber && 0 != iTeamID)
						{
	                        // The flag becomes true only when connected. When disconnected,
	                        // Request returns at once, so no lock is left set.
	                        _bOneTouch = _loginNet._socket.IsConnected();
	                        Request((int)E_REQUEST_TYPE.E_REQUEST_OTHER_TEAMINFO, iUserNumber, iTeamID);
						}
                    }
                }
                break;
		}	
	}

    /// <summary>
    /// bUp puts the best-11 and player-rank buttons at y -292, and false puts them at -360. The
    /// move is an immediate jump to the target.
    /// </summary>
    public void BottomMenu(bool bUp)
    {
        float fYStart = -360f;
        float fYTarget = -292f;

        iTween.EaseType eTweenType = iTween.EaseType.easeInQuart;

        if (false == bUp)
        {
            fYStart = -292f;
            fYTarget = -360f;

            eTweenType = iTween.EaseType.easeOutQuart;
        }
        else
        {
            // Raising is skipped while a Help instance exists together with a best-11 or
            // player-rank scene.
            if (null != Help._this)
            {
                if (null != SBest11._this)
                {
                    return;
                }

                if (null != SPlayerRank._this)
                {
                    return;
                }
            }
        }

        if (null != _btnBest11)
        {
            _btnBest11.gameObject.transform.localPosition = new Vector3(_btnBest11.gameObject.transform.localPosition.x, fYTarget, _btnBest11.gameObject.transform.localPosition.z);
        }

        if (null != _btnPlayerRank)
        {
            _btnPlayerRank.gameObject.transform.localPosition = new Vector3(_btnPlayerRank.gameObject.transform.localPosition.x, fYTarget, _btnPlayerRank.gameObject.transform.localPosition.z);
        }
    }

    void InitRegular()
    {
        // The last argument selects which count is read: 1 for how many top ranks go up, 2 for how
        // many bottom ranks go down.
        int iRookieUpDown = T3Lua.GetInt("REGULAR_UPDOWN", (int)SharedData.stTeamInfo.eGameType, (int)SharedData.stTeamInfo.iGameLevel, 1);
        int iRookieDown = T3Lua.GetInt("REGULAR_UPDOWN", (int)SharedData.stTeamInfo.eGameType, (int)SharedData.stTeamInfo.iGameLevel, 2);
        
        _listLeagueTable = SharedData.listLeagueTable;

        // With 10 teams, 2 up and 3 down: ranks 1–2 are UP, ranks above 10−3=7 (8–10) are DOWN,
        // and the rest are IGNORE. The UP test runs first, so it wins any overlap.
        for (int iIndex = 0; iIndex < _listLeagueTable.Count; iIndex++)
        {
            if (_listLeagueTable[iIndex].iRank <= iRookieUpDown)
            {
                _listLeagueTable[iIndex].iUpDown = (int)Defines.E_LEAGUE_UPDOWN_TYPE.UP;
            }
            else if (_listLeagueTable.Count - iRookieDown < _listLeagueTable[iIndex].iRank)
            {
                _listLeagueTable[iIndex].iUpDown = (int)Defines.E_LEAGUE_UPDOWN_TYPE.DOWN;
            }
            else
            {
                _listLeagueTable[iIndex].iUpDown = (int)Defines.E_LEAGUE_UPDOWN_TYPE.IGNORE;
            }
        }

        // Blank records pad the shared list to at least 11 rows; a longer list is left as is.
        for (int iIndex = _listLeagueTable.Count; iIndex < 11; iIndex++ )
        {
            _listLeagueTable.Add(new Defines.STLeagueTable());
        }

        _adapter.SetData(_listLeagueTable);
        _adapter.notifyDataSetChanged(true);
    }

    void InitInfo()
    {
        AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SREGULAR", 1)), SharedData.stTeamInfo.strTeamName));

        AMisc.SetImageByWeb(_sprInfoMainEmblem.gameObject, string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");
        AMisc.SetTextDynamic(_dfontInfoMainLeague, AMiscGame.GetLeagueName(SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel));

        if (null != _listLeagueTable)
        {
            // The player's own row is found by team name. With no match, the rank falls back to
            // the label-only display.
            Defines.STLeagueTable slt = _listLeagueTable.Find(element => 0 == element.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName));

            if (null != slt)
            {
                // Rank 100 is passed as 0, so RegularRank shows only its label.
                if (100 == slt.iRank)
                {
                    _scrRegularRank.SetRank(0);
                }
                else
                {
                    _scrRegularRank.SetRank(slt.iRank);
                }
                
                
                AMisc.SetTextDynamic(_dfontInfoSub1Game, slt.sGames.ToString());
                AMisc.SetTextDynamic(_dfontInfoSub1Win, slt.sWin.ToString());
                AMisc.SetTextDynamic(_dfontInfoSub1Draw, slt.sDraw.ToString());
                AMisc.SetTextDynamic(_dfontInfoSub1Lose, slt.sLose.ToString());
                AMisc.SetTextDynamic(_dfontInfoSub1Goal, slt.sGoals.ToString());
                AMisc.SetTextDynamic(_dfontInfoSub1Conc, slt.sConc.ToString());
                AMisc.SetTextDynamic(_dfontInfoSub1GD, slt.sGD.ToString());
                AMisc.SetTextDynamic(_dfontInfoSub1PTS, slt.sPts.ToString());
            }
            else
            {
                _scrRegularRank.SetRank(0);
            }
            
        }
        else
        {
            _scrRegularRank.SetRank(0);
        }


        Defines.STSchedule schedule = null;
        // Only the three league game types are kept from the shared schedule.
        List<Defines.STSchedule> listSchedule = SharedData.listSchedule.Where(row => row.eGameType == Defines.E_GAMESTYPE.ROOKIELG || row.eGameType == Defines.E_GAMESTYPE.AMALG || Defines.E_GAMESTYPE.PROLG == row.eGameType).ToList();

        if (0 < listSchedule.Count())
        {
            // Priority: the last READY or PLAY fixture, then the first with a nonzero game and
            // schedule ID and eResult 0, then the first RESULT. With none of these, the panel is
            // left unchanged.
            for (int iIndex = listSchedule.Count - 1; 0 <= iIndex; --iIndex)
            {
                if (listSchedule[iIndex].eResult == Defines.E_RESULT.READY || listSchedule[iIndex].eResult == Defines.E_RESULT.PLAY)
                {
                    schedule = listSchedule[iIndex];
                    break;
                }
            }

            if (null == schedule)
            {
                for (int iIndex = 0; iIndex < listSchedule.Count(); ++iIndex)
                {
                    if (listSchedule[iIndex].iGameID != 0 && listSchedule[iIndex].iScheduleID != 0 && listSchedule[iIndex].eResult == 0)
                    {
                        schedule = listSchedule[iIndex];
                        break;
                    }
                }
            }

            if (null == schedule)
            {
                for (int iIndex = 0; iIndex < listSchedule.Count(); ++iIndex)
                {
                    if (listSchedule[iIndex].eResult == Defines.E_RESULT.RESULT)
                    {
                        schedule = listSchedule[iIndex];
                        break;
                    }
                }
            }
        }

        if (null != schedule)
        {
            AMisc.SetImageByWeb(_sprInfoSub2Emblem.gameObject, string.Format("emb{0}", schedule.iEmblem), "emblem");
            AMisc.SetTextDynamic(_dfontInfoSub2TeamName, schedule.strTeamName);
            // Month/day plus zero-padded time, e.g. 5 March 9:07 → "3/5 09:07".
            AMisc.SetTextDynamic(_dfontInfoSub2Date, string.Format("{0}/{1} {2:00}:{3:00}", schedule.time.Month, schedule.time.Day, schedule.time.Hour, schedule.time.Minute));
        }
    }

    /// <summary>
    /// The switch reads _iRequestState rather than iRequestState. For team info, aParam must hold
    /// the user number and team ID as boxed ints, in that order.
    /// </summary>
    public override void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);

        // Returns before progress is shown, so no spinner is left waiting on a reply when
        // disconnected.
        if (false == _loginNet._socket.IsConnected())
        {
            return;
        }

        _loginNet.SetScene(this);

        AMisc.Progress(true);

        switch (_iRequestState)
        {
            case (int)E_REQUEST_TYPE.E_REQUEST_LEAGUETABLE:
                _loginNet._kProxyCache.RequestLeagueTable2(Defines.E_SERVICE.CACHE);
                break;
            case (int)E_REQUEST_TYPE.E_REQUEST_OTHER_TEAMINFO:
                _loginNet._kProxyCache.RequestOtherTeamInfo2(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
                break;
            default:
                AMisc.Progress(false);
                break;
        }
    }

    public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
    {
        string strTeamName = stOtherTeamInfo.strTeamName;
        string strTeamEmblem = string.Format("emb{0}", stOtherTeamInfo.iEmblem);
        
        // Keeps players whose iTeamFormatIdx1 is below 11 and wraps each in an STMatchPlayer for
        // MP2L.
        List<Defines.STPlayer> listPlayer = stOtherTeamInfo.listPlayer.Where(row => row.iTeamFormatIdx1 < 11).ToList();
        List<Defines.STLeagueMatch.STMatchPlayer> listPlayerMatchPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();

        for (int iIndex = 0; iIndex < listPlayer.Count; iIndex++)
        {
            Defines.STLeagueMatch.STMatchPlayer st = new Defines.STLeagueMatch.STMatchPlayer();
            st.stPlayer = listPlayer[iIndex];
            listPlayerMatchPlayer.Add(st);
        }

        // ROOKIELG is passed as the game type whatever the other team's league is.
        MP2L.InstantiatePrefab(this.gameObject, Defines.E_GAMESTYPE.ROOKIELG, Defines.E_RESULT.NONE, strTeamName, strTeamEmblem, stOtherTeamInfo.stFmtFormation1, listPlayerMatchPlayer, false, Defines.E_MP_RES.OTHER_TEAMINFO, Defines.E_MATCHTYPE.NONE);
        AMisc.Progress(false);
    }

    /// <summary>
    /// InitRegular must run first because InitInfo reads the _listLeagueTable it sets.
    /// </summary>
    public void ResponseLeagueTable()
    {
        InitRegular();
        InitInfo();
    }

    /// <summary>
    /// Feeds the recycling list view: 12 cell objects, each 200 wide, are reused as rows scroll,
    /// and each data row is written into whichever cell comes into view.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        private List<Defines.STLeagueTable> _listData = new List<Defines.STLeagueTable>();
        public Defines.STPositionCount _stPostionCount = new Defines.STPositionCount();

        public EfficedentAdapter()
        {
        }

        public EfficedentAdapter(List<Defines.STLeagueTable> listData)
        {
            SetData(listData);
        }

        /// <summary>
        /// SetData keeps the caller's list, so this also empties that list: in this scene,
        /// SharedData.listLeagueTable.
        /// </summary>
        public void OnDestroy()
        {
            _listData.Clear();
        }

        public void SetData(List<Defines.STLeagueTable> listData)
        {
            // Stores the reference, not a copy, so later changes to the list show on the next
            // redraw.
            _listData = listData;
        }

        public Defines.STPositionCount GetPositionCountInfo()
        {
            return _stPostionCount;
        }

        public List<Defines.STLeagueTable> GetData()
        {
            return _listData;
        }

		/// <summary>
		/// Hides the progress indicator that Request showed.
		/// </summary>
		public override void Complete ()
		{
            AMisc.Progress(false);
		}
		
        public override int getCount()
        {
            return _listData.Count;
        }
        
        public override int getShuttleCount()
        {       
			return 12;
        }
		
		public override int getShuttleSeekJump()
		{
			return 1;
		}
        
        public override int getShuttleWidth()
        {
            return 200;
        }
        
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            // The prefab is loaded once into the caller's ref slot, and later calls reuse it.
            if (null == goProto)
            {
                goProto = (GameObject)Resources.Load("prefab/Regular/RegularList");
            }
            
            GameObject goCell = Instantiate(goProto) as GameObject;
            goCell.name = "RegularList" + iShuttleIdx;
            
            return goCell;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
        	// iPosition must be below getCount; the padded list keeps at least 11 rows.
        	Defines.STLeagueTable stData = _listData[iPosition];
            SetCell(spriteParent, stData, iPosition);
            yield return null;
        }
        
        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCellNull(spriteParent);
            yield return null;
        }
        
        private void SetCell(exSpriteBase spriteCell, Defines.STLeagueTable stData, int iPosition)
        {
            RegularList comp = spriteCell.GetComponent<RegularList>();
            comp.SetRegularList(stData);

            // The player's own team is highlighted with type 2, and every other row gets the
            // transparent overlay.
            if (0 == stData.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName))
            {
                comp.SetSelectType(2);
            }
            else
            {
                comp.SetSelectType(0);
            }

            T3BaseButton btn = spriteCell.GetComponent<T3BaseButton>();

            if (null != btn)
            {
                // Lets SRegular.OnTouchUp recover the row's record from the tapped button.
                btn._obj = comp;
            }
        }
        
        /// <summary>
        /// Does nothing, so a cell keeps its old content until getShuttleIn refills it.
        /// </summary>
        private void SetCellNull(exSpriteBase spriteCell)
        {
        }
    }
}
