/*
 * Shows a team's result history: a summary panel for the first record and a scrolling list of all
 * records. Awake fills the fixed column headers from game text, and Start builds the list adapter
 * and the two record lists. Once the child tween-in completes, the scene requests the history from
 * the cache service. ResponseOtherTeamHistory fills the summary, then Sort selects and pads the
 * rows and hands them to the nested adapter. The adapter creates the row views and fills each one
 * as it scrolls in, while Update ties the group's height to the scroll bar every frame.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Defines;
using System.Linq;

public class SResultInfo : GameScene
{
    #region field
    /// <summary>
    /// Set in Awake; the adapter's Complete calls back through it.
    /// </summary>
    public static SResultInfo _this;

    public T3DynamicFont _dfontTeamName;
    public exSprite _sprEmblem;

    public T3DynamicFont _dfontKeyBWin;
    public T3DynamicFont _dfontKeyBDraw;
    public T3DynamicFont _dfontKeyBLose;
    public T3DynamicFont _dfontKeyBGF;
    public T3DynamicFont _dfontKeyBGA;
    public T3DynamicFont _dfontKeyBGD;
    public T3DynamicFont _dfontKeyBPTS;
    public T3DynamicFont _dfontTSeason;
    public T3DynamicFont _dfontTLeague;
    public T3DynamicFont _dfontTDate;
    public T3DynamicFont _dfontBWin;
    public T3DynamicFont _dfontBDraw;
    public T3DynamicFont _dfontBLose;
    public T3DynamicFont _dfontBGF;
    public T3DynamicFont _dfontBGA;
    public T3DynamicFont _dfontBGD;
    public T3DynamicFont _dfontBPTS;
    public RegularRank _scrRegularRank;
    public T3DynamicFont _dfontLeague;

    /// <summary>
    /// Header labels for the list. Awake indexes entries 0 to 9, so the list needs at least ten
    /// entries.
    /// </summary>
    public List<T3DynamicFont> _listListBarFont;
    public T3DynamicFont _dfontRank;
    public T3DynamicFont _dfontRankFont;
    public GameObject _goGroup;
    /// <summary>
    /// Found by path on the first Update and followed every frame after that.
    /// </summary>
    GameObject _goScroll;

    public T3ListViewShuttleVertical _listView;

    private EfficedentAdapter _adapter;
    /// <summary>
    /// Holds the response as received; Sort reads from it.
    /// </summary>
    List<STTeamHistory> _listOtherTeamHistory;
    /// <summary>
    /// Filtered and padded rows. The adapter receives this same list, so Sort clears and refills
    /// what the adapter shows.
    /// </summary>
    List<STTeamHistory> _listOtherTeamHistoryTemp;

    #endregion

    #region constructor
    #endregion

    #region MonoMethod

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Awake()
    {
        base.Awake();
        _this = this;
       

        //키열 텍스트 셋팅
        AMiscGame.SetGameText(_dfontKeyBWin, 505);
        AMiscGame.SetGameText(_dfontKeyBDraw, 506);
        AMiscGame.SetGameText(_dfontKeyBLose, 507);
        AMiscGame.SetGameText(_dfontKeyBGF, 522);
        AMiscGame.SetGameText(_dfontKeyBGA, 523);
        AMiscGame.SetGameText(_dfontKeyBGD, 524);
        AMiscGame.SetGameText(_dfontKeyBPTS, 525);
        AMiscGame.SetGameText(_dfontRank, 520);
        AMiscGame.SetGameText(_dfontRankFont, 607);


        //위에 
        AMiscGame.SetGameText(_listListBarFont[0], 549);
        AMiscGame.SetGameText(_listListBarFont[1], 550);
        AMiscGame.SetGameText(_listListBarFont[2], 590);
        AMiscGame.SetGameText(_listListBarFont[3], 505);
        AMiscGame.SetGameText(_listListBarFont[4], 506);
        AMiscGame.SetGameText(_listListBarFont[5], 507);
        AMiscGame.SetGameText(_listListBarFont[6], 522);
        AMiscGame.SetGameText(_listListBarFont[7], 523);
        AMiscGame.SetGameText(_listListBarFont[8], 524);
        AMiscGame.SetGameText(_listListBarFont[9], 525);
    }

    public override void Start()
    {
        base.Start();
        
        SRoot._this.SetBG("bg_shop");

        // The adapter and both lists are created here, so a history response must arrive after
        // Start.
        _adapter = new EfficedentAdapter();

        _listView.SetAdapter(_adapter);

        _listOtherTeamHistory = new List<STTeamHistory>();
        _listOtherTeamHistoryTemp = new List<STTeamHistory>();
    }


    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);

        // The request is sent only when bChild is true.
        if (!bChild)
            return;

        // Passes the user number and team id as boxed ints; Request unboxes them in this order.
        Request((int)E_REQUEST_TYPE.E_REQUEST_OTHERTEAMHISTORY, SharedData.iUserNumber, SharedData.iTeamID);
    }

    public override void Update()
    {
        if (null != _goScroll)
        {
            // Clamps the bar y to the range -228 to -15 and shifts it by 228, so the group y runs
            // from 0 to 213. A bar at -100 puts the group at 128.
            float fBarY = _goScroll.transform.localPosition.y;


            if (-228 > fBarY)
                fBarY = -228;

            if (-15 < fBarY)
                fBarY = -15;



            float fY = fBarY + 228;

            _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, fY, _goGroup.transform.localPosition.z);
        }
        else
        {
            // First frame: finds the scroll bar and resets it to the bottom of its range, with the
            // group at zero.
            _goScroll = GameObject.Find("SResultInfo/Group/List/Scroll");

            _goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, -228, _goScroll.transform.localPosition.z);

            _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0, _goGroup.transform.localPosition.z);
        }
    }
    #endregion

    #region CallbackMethod

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {

    }

    #endregion

    #region NetMethod
    public override void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);

        //네트워크 연결 확인.
        if (false == BaseScene._loginNet._socket.IsConnected())
            return;

        //로딩 c원형 생성.
        AMisc.Progress(true, true);


        //로그인 네트워크에 씬 설정.
        BaseScene._loginNet.SetScene(this);


        // The switch reads the _iRequestState field, not the parameter. An unknown request type
        // hides the progress indicator it just showed. The history request leaves the indicator up
        // until the response.
        switch (_iRequestState)
        {
            //상대 정보 히스토리
            case (int)E_REQUEST_TYPE.E_REQUEST_OTHERTEAMHISTORY:
                // Both params must be boxed ints, or the casts throw.
                BaseScene._loginNet._kProxyCache.RequestOtherTeamHistory(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
                break;

            default:
                AMisc.Progress(false, true);
                break;
        }
    }

    public void ResponseOtherTeamHistory(List<STTeamHistory> listOtherTeamHistory)
    {

        // Team name and emblem come from SharedData, not from the response.
        AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SRESULTINFO", 1)), SharedData.strTeamName));
        AMisc.SetImageByWeb(_sprEmblem.gameObject, SharedData.strEmblem, "emblem");
        
       
        // Keeps the response list by reference for Sort.
        _listOtherTeamHistory = listOtherTeamHistory;

        

        int iCount = _listOtherTeamHistory.Count();

        // With an empty list the summary keeps its previous text, and Sort still runs and pads the
        // rows.
        if (0 < iCount)
        {
            STTeamHistory stTeamHistory = listOtherTeamHistory[0];

            // Season shows digits 2 and 3 of the year plus the week, so year 2015 week 7 gives
            // 15-7 SEASON. A year with fewer than four digits makes Substring throw.
            AMisc.SetTextDynamic(_dfontTSeason, string.Format("{0}-{1} SEASON", stTeamHistory.sSeasonYear.ToString().Substring(2, 2), stTeamHistory.sSeasonWeek));

	        AMisc.SetTextDynamic(_dfontTLeague, AMiscGame.GetLeagueName(stTeamHistory.eGameType, stTeamHistory.iGameLevel));

            T3Time now = new T3Time(SharedData.iServerTimeSec);
            // The date is the current server time, not a time from the record.
            AMisc.SetTextDynamic(_dfontTDate, now.GetDate(true).ToString("yyyy/M/d H:mm"));

            AMisc.SetTextDynamic(_dfontBWin, stTeamHistory.sWin.ToString());
            AMisc.SetTextDynamic(_dfontBDraw, stTeamHistory.sDraw.ToString());
            AMisc.SetTextDynamic(_dfontBLose, stTeamHistory.sLose.ToString());
            AMisc.SetTextDynamic(_dfontBGF, stTeamHistory.sGoal.ToString());
            AMisc.SetTextDynamic(_dfontBGA, stTeamHistory.sConc.ToString());
            // Goal difference is goals minus conceded, so 12 and 5 give 7.
            AMisc.SetTextDynamic(_dfontBGD, (stTeamHistory.sGoal - stTeamHistory.sConc).ToString());

            string PTS = "-";

            // Points show only for the three league types; all other types show a dash.
            switch (stTeamHistory.eGameType)
            {
                case E_GAMESTYPE.ROOKIELG:
                case E_GAMESTYPE.AMALG:
                case E_GAMESTYPE.PROLG:
                    PTS = stTeamHistory.fPoint.ToString();
                    break;
            }
            
            AMisc.SetTextDynamic(_dfontBPTS, PTS);
            

            Debug.Log("stTeamHistory.sGoal. " + stTeamHistory.sGoal);
            _scrRegularRank.SetRank(stTeamHistory.iRank);
           
            AMisc.SetTextDynamic(_dfontLeague, AMiscGame.GetLeagueName(stTeamHistory.eGameType, stTeamHistory.iGameLevel));
            
        }

        Sort(listOtherTeamHistory);

        // Hides the progress indicator shown by Request once the rows are handed to the adapter.
        AMisc.Progress(false, true, -1);
    }


    
    
    /// <summary>
    /// Type 1, the default, keeps all rows; types 2 to 6 keep only the matching game types. It
    /// resets the group to the top and rebuilds the shared row list. It then numbers the rows and
    /// pads them to twelve before notifying the adapter.
    /// </summary>
    private void Sort(System.Collections.Generic.List<STTeamHistory> listOtherTeamHistory, int iSortType = 1)
    {
        _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0, _goGroup.transform.localPosition.z);

        _listOtherTeamHistoryTemp.Clear();
        
        switch (iSortType)
        {
            case 2:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory.Where(row => row.eGameType == E_GAMESTYPE.PROLG || row.eGameType == E_GAMESTYPE.AMALG || row.eGameType == E_GAMESTYPE.ROOKIELG).ToList<STTeamHistory>());
                break;

            case 3:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory.Where(row => row.eGameType == E_GAMESTYPE.FRIENDLYRANKING).ToList<STTeamHistory>());
                break;

            case 4:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory.Where(row => row.eGameType == E_GAMESTYPE.PROLGCUP || row.eGameType == E_GAMESTYPE.FACUP).ToList<STTeamHistory>());
                break;

            case 5:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory.Where(row => row.eGameType == E_GAMESTYPE.USERFRIENDLY).ToList<STTeamHistory>());
                break;

            case 6:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory.Where(row => row.eGameType == E_GAMESTYPE.WORLDTOUR).ToList<STTeamHistory>());
                break;

            default:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory);
                break;
                
        }

        // Numbers rows by display position. The records are shared with the response list, so
        // their iIndex changes there too, and SetCell uses it to alternate backgrounds.
        for (int i = 0; i < _listOtherTeamHistoryTemp.Count; i++)
        {
            _listOtherTeamHistoryTemp[i].iIndex = i;
        }

        // Pads with null rows up to twelve, so five records give seven empty rows; twelve or more
        // records add none.
        for (int i = _listOtherTeamHistoryTemp.Count; i < 12; i++)
        {
            _listOtherTeamHistoryTemp.Add(null);
        }

        _adapter.SetData(_listOtherTeamHistoryTemp);
        _adapter.notifyDataSetChanged(true);

    }

    public void AdapterComplete()
    {
    }


    #endregion

    #region GetMethod

    #endregion

    #region SetMethod
    #endregion
    #region PrivateMethod
    #endregion
    #region enum
    private enum E_REQUEST_TYPE
    {
        E_REQUEST_OTHERTEAMHISTORY = 1,
    }
    #endregion

    /// <summary>
    /// Adapter for the shuttle list view. It creates row views from one prefab and fills each row
    /// from the data list as it scrolls in.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        private List<STTeamHistory> _listData = new List<STTeamHistory>();
        /// <summary>
        /// Buttons of every row view created since the last SetData.
        /// </summary>
        private List<T3BaseButton> _listButton = new List<T3BaseButton>();
        public EfficedentAdapter()
        {
        }

        #region InitializeMethod
        #endregion

        #region MonoMethod
        #endregion

        #region PulicMethod

        public void OnDestroy()
        {
            _listData.Clear();
        }

        public void SetData(List<STTeamHistory> listData)
        {
            // Keeps the caller's list itself, not a copy, and forgets the buttons collected so
            // far.
            _listData = listData;
            _listButton.Clear();
        }

        public List<STTeamHistory> GetData()
        {
            return _listData;
        }
        public List<T3BaseButton> GetButton()
        {
            return _listButton;
        }
        
        #endregion

        #region PrivateMethod
        #endregion
        #region GetMethod

        public override int getCount()
        {
            // Includes null padding rows, so after Sort the count is at least twelve.
            return _listData.Count;
        }

        /// <summary>
        /// Fixed values that the base list view reads.
        /// </summary>
        public override int getShuttleCount()
        {
            return 15;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 200;
        }
        #endregion

        #region SetMethod

        public override void Complete()
        {
            // Lets the scene react, then hides the progress indicator.
            SResultInfo._this.AdapterComplete();
            AMisc.Progress(false);
        }

        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            // Loads the prototype only when the ref is null, so later calls reuse it. Each view is
            // named RI plus its shuttle index, such as RI3, and its button is recorded.
            if (null == goProto)
                goProto = (GameObject)Resources.Load("prefab/ResultInfo/ResultInfo");

            GameObject goRoot = Instantiate(goProto) as GameObject; ;
            goRoot.name = "RI" + iShuttleIdx;
            _listButton.Add(goRoot.GetComponent<T3BaseButton>());
            return goRoot;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // iPosition indexes the data list directly, so it must be below getCount.
            SetCell(spriteParent, _listData[iPosition]);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            yield return null;
        }

        #endregion

        #region InformationMethod

        #endregion

        #region NotifyMethod

        #endregion

        #region PrivateMethod
        private void SetCell(exSpriteBase spriteCell, STTeamHistory stData)
        {
            T3BaseButton btnRoot = spriteCell.GetComponent<T3BaseButton>();
            if (null != btnRoot)
            {
                // Stores the record on the row button; padding rows store null.
                btnRoot._obj = stData;
            }
            // The cell name is the path prefix for its child labels.
            string name = spriteCell.name;
            if (null != stData)
            {

                AMisc.SetTextDynamic(name + "/dfontSeason", string.Format("{0}-{1}", stData.sSeasonYear.ToString().Substring(2, 2), stData.sSeasonWeek));

                AMiscGame.SetLeagueName(name + "/dfontLeague", stData.eGameType, stData.iGameLevel);

                


                // The n0 format adds group separators, so rank 1234 shows as 1,234 in cultures
                // using commas.
                AMisc.SetTextDynamic(name + "/dfontRank", stData.iRank.ToString("n0"));

                AMisc.SetTextDynamic(name + "/dfontWin", stData.sWin.ToString());
                AMisc.SetTextDynamic(name + "/dfontDraw", stData.sDraw.ToString());
                AMisc.SetTextDynamic(name + "/dfontLose", stData.sLose.ToString());
                AMisc.SetTextDynamic(name + "/dfontGF", stData.sGoal.ToString());
                AMisc.SetTextDynamic(name + "/dfontGA", stData.sConc.ToString());
                AMisc.SetTextDynamic(name + "/dfontGD", (stData.sGoal - stData.sConc).ToString());


                string PTS = "-";

                switch (stData.eGameType)
                {
                    case E_GAMESTYPE.ROOKIELG:
                    case E_GAMESTYPE.AMALG:
                    case E_GAMESTYPE.PROLG:
                        PTS = stData.fPoint.ToString();
                        break;
                    
                }

                AMisc.SetTextDynamic(name + "/dfontPTS", PTS);
                


                exSprite exSpriteRoot = spriteCell.GetComponent<exSprite>();

                // Even display positions get the first background and odd ones the second, from a
                // plain image or from the atlas depending on how the sprite is set up.
                if (false == exSpriteRoot.useAtlas)
                {
                    if (stData.iIndex % 2 == 0)
                    {
                        AMisc.SetImage(name, "Images/ResultInfo/resultinfo_listbg1");
                    }
                    else
                    {
                        AMisc.SetImage(name, "Images/ResultInfo/resultinfo_listbg2");
                    }
                }
                else
                {
                    if (stData.iIndex % 2 == 0)
                    {
                        AMisc.SetAtlasImage(exSpriteRoot, "resultinfo_listbg1");
                    }
                    else
                    {
                        AMisc.SetAtlasImage(exSpriteRoot, "resultinfo_listbg2");
                    }
                }
            }
            else
            {
                exSprite exSpriteRoot = spriteCell.GetComponent<exSprite>();

                if (false == exSpriteRoot.useAtlas)
                {
                    AMisc.SetImage(name, "Images/ResultInfo/resultinfo_listbg1");
                }
                else
                {
                    AMisc.SetAtlasImage(exSpriteRoot, "resultinfo_listbg1");
                }

                // Padding rows show the first background at quarter opacity.
                exSpriteRoot.color = new Color(1,1,1,0.25f);
                exSpriteRoot.Commit();



            }
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {

        }

        #endregion
    }


}
