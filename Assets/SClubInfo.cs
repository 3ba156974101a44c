/*
 * Holds two components. ClubInfoInfo4 lays out eight league slots, highlights the team's current
 * league and blinks its label. SClubInfo is the club-info scene: it fills its panels from
 * SharedData, routes button taps, and drives server calls for team-name change, buying and using
 * items, and adding friends. Start shows the panels, recounts name tickets and runs InitClubInfo,
 * which ends in ClubInfoInfo4.MoveIn. The name change moves through popup states kept in
 * _iChangeTeamNameType, passing from OnTouchUp to ChangeTeamName, RequestChangeTeamName and
 * ResponseChangeTeamName. Buy and use requests store a callback that their response runs once and
 * then clears.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ClubInfoInfo4 : MonoBehaviour
{
    /// <summary>
    /// These three lists run parallel by slot index and match the _dicLeague keys 0 to 7. MoveIn
    /// indexes _listLeaguePosition and _dicLeague for each entry of _listLeaguePositionName, so
    /// both need at least as many entries.
    /// </summary>
    public List<T3DynamicFont> _listLeaguePositionName = null;
    public List<exSprite> _listLeaguePosition = null;
    public List<exSprite> _listLeaguePositionBar = null;

    private Dictionary<int, STLeague> _dicLeague = null;

    /// <summary>
    /// The slot of the team's current league. If no slot matches in MoveIn, it keeps its earlier
    /// value, 0 at first, and that slot blinks.
    /// </summary>
    private int _iPIndex = 0;
    /// <summary>
    /// Grey (144, 150, 162 out of 255) marks the other leagues; _colorP is cyan and marks the
    /// current one.
    /// </summary>
    private Color _colorN = new Color(144.0f / 255.0f, 150.0f / 255.0f, 162.0f / 255.0f);
    private Color _colorP = new Color(0.0f, 255.0f / 255.0f, 251.0f / 255.0f);
    private bool _bColorP = true;
    private float _fTimeTick = 0.0f;

    // Update is called once per frame
    void Update()
    {
        // Every 0.5 s the current label switches between the two colours. Subtracting 0.5 instead
        // of zeroing the timer keeps the rhythm even when a frame runs past the mark.
        _fTimeTick += Time.deltaTime;

        if (0.5f <= _fTimeTick)
        {
            _fTimeTick -= 0.5f;
            // MoveIn already paints the label with _colorP, so the first tick changes nothing. The
            // label first turns grey at 1.0 s and then flips every 0.5 s.
            if (true == _bColorP)
            {
                _listLeaguePositionName[_iPIndex]._Color = _colorP;
            }
            else
            {
                _listLeaguePositionName[_iPIndex]._Color = _colorN;
            }

            _listLeaguePositionName[_iPIndex].Commit();

            _bColorP = !_bColorP;
        }
    }

    public void MoveIn(Defines.E_GAMESTYPE eGameType, int iGameLevel)
    {
        // The table is rebuilt on each call. Slots 0 to 3 are PROLG levels 1 to 4, slots 4 to 6
        // are AMALG levels 1 to 3, and slot 7 is ROOKIELG level 1. For example, AMALG level 2 maps
        // to slot 5.
        _dicLeague = new Dictionary<int, STLeague>();
        _dicLeague.Add(0, new STLeague(Defines.E_GAMESTYPE.PROLG, 1));
        _dicLeague.Add(1, new STLeague(Defines.E_GAMESTYPE.PROLG, 2));
        _dicLeague.Add(2, new STLeague(Defines.E_GAMESTYPE.PROLG, 3));
        _dicLeague.Add(3, new STLeague(Defines.E_GAMESTYPE.PROLG, 4));
        _dicLeague.Add(4, new STLeague(Defines.E_GAMESTYPE.AMALG, 1));
        _dicLeague.Add(5, new STLeague(Defines.E_GAMESTYPE.AMALG, 2));
        _dicLeague.Add(6, new STLeague(Defines.E_GAMESTYPE.AMALG, 3));
        _dicLeague.Add(7, new STLeague(Defines.E_GAMESTYPE.ROOKIELG, 1));

        bool bAtlas = false;

        // The first slot alone decides between atlas and texture mode, so all slots are treated as
        // using the same mode.
        if (null != _listLeaguePosition[0] && true == _listLeaguePosition[0].useAtlas)
        {
            bAtlas = true;
        }

        // In texture mode, two textures are loaded once and assigned to each slot's material.
        if (false == bAtlas)
        {
            // Resource를 이용하여 이미지 출력.
            Texture2D textureN = (Texture2D)Resources.Load("Images/ClubInfo/clubinfo_league1_n");
            Texture2D textureP = (Texture2D)Resources.Load("Images/ClubInfo/clubinfo_league1_p");

            for (int i = 0; i < _listLeaguePositionName.Count; i++)
            {
                // Each type and level pair appears only once in the table, so at most one slot
                // gets the highlight.
                if (eGameType == _dicLeague[i]._eGameType && iGameLevel == _dicLeague[i]._iGameLevel)
                {
                    AMisc.SetTextDynamic(_listLeaguePositionName[i], AMiscGame.GetLeagueName(_dicLeague[i]._eGameType, _dicLeague[i]._iGameLevel), _colorP);
                    _listLeaguePosition[i].renderer.material.mainTexture = textureP;
                    _iPIndex = i;
                }
                else
                {
                    AMisc.SetTextDynamic(_listLeaguePositionName[i], AMiscGame.GetLeagueName(_dicLeague[i]._eGameType, _dicLeague[i]._iGameLevel), _colorN);
                    _listLeaguePosition[i].renderer.material.mainTexture = textureN;
                }

                _listLeaguePosition[i].Commit();
            }
        }
        else
        {
            string strN = "clubinfo_league1_n";
            string strP = "clubinfo_league1_p";

            for (int i = 0; i < _listLeaguePositionName.Count; i++)
            {
                if (eGameType == _dicLeague[i]._eGameType && iGameLevel == _dicLeague[i]._iGameLevel)
                {
                    AMisc.SetTextDynamic(_listLeaguePositionName[i], AMiscGame.GetLeagueName(_dicLeague[i]._eGameType, _dicLeague[i]._iGameLevel), _colorP);
                    AMisc.SetAtlasImage(_listLeaguePosition[i], strP);
                    _iPIndex = i;
                }
                else
                {
                    AMisc.SetTextDynamic(_listLeaguePositionName[i], AMiscGame.GetLeagueName(_dicLeague[i]._eGameType, _dicLeague[i]._iGameLevel), _colorN);
                    AMisc.SetAtlasImage(_listLeaguePosition[i], strN);
                }
                _listLeaguePosition[i].Commit();
            }
        }

        // Resets the blink so the cycle restarts from the highlight colour.
        _bColorP = true;
        _fTimeTick = 0.0f;

        for (int i = 0; i < _listLeaguePositionBar.Count; i++)
        {
            // Bars at or after the current slot go to x 59 and earlier bars to x 100. With
            // _iPIndex 5, bars 0 to 4 sit at 100 and bars 5 onward at 59.
            if (i >= _iPIndex)
            {
                _listLeaguePositionBar[i].gameObject.transform.localPosition = new Vector3(59.0f,
                                                                                           _listLeaguePositionBar[i].gameObject.transform.localPosition.y,
                                                                                           _listLeaguePositionBar[i].gameObject.transform.localPosition.z);
            }
            else
            {
                _listLeaguePositionBar[i].gameObject.transform.localPosition = new Vector3(100.0f,
                                                                                           _listLeaguePositionBar[i].gameObject.transform.localPosition.y,
                                                                                           _listLeaguePositionBar[i].gameObject.transform.localPosition.z);
            }
        }

        // Slots slide to local x 0, each starting 0.1 s after the one before it, beginning at 0.4
        // s; the eighth slot starts at 1.1 s.
        float fDelay = 0.4f;
        for (int i = 0; i < _listLeaguePosition.Count; i++)
        {
            iTween.MoveTo(_listLeaguePosition[i].gameObject,
                          iTween.Hash("x", 0.0f,
                                      "islocal", true,
                                      "easeType", iTween.EaseType.easeOutExpo,
                                      "delay", fDelay,
                                      "time", 0.4f));
            fDelay += 0.1f;
        }
    }

    /// <summary>
    /// A league is a game type paired with a level; MoveIn compares both fields to find the team's
    /// slot.
    /// </summary>
    public class STLeague
    {
        public Defines.E_GAMESTYPE _eGameType = Defines.E_GAMESTYPE.NONE;
        public int _iGameLevel = 0;

        public STLeague(Defines.E_GAMESTYPE eGameType, int iGameLevel)
        {
            _eGameType = eGameType;
            _iGameLevel = iGameLevel;
        }
    }
}

public class SClubInfo : GameScene
{
    private enum E_REQUEST_TYPE : int
    {
        SEARCHFRIEND = 0
    }

    /// <summary>
    /// Awake sets this, so it points to the most recently awoken instance.
    /// </summary>
    public static SClubInfo _this = null;

    public T3DynamicFont _dfontTeamName = null;
    public ClubInfoInfo1 _scrClubInfoInfo1 = null;
    public ClubInfoInfo2 _scrClubInfoInfo2 = null;
    public ClubInfoInfo3 _scrClubInfoInfo3 = null;
    public ClubInfoInfo4 _scrClubInfoInfo4 = null;
    public ClubInfoAsset _scrClubInfoAsset = null;
    public List<T3BaseButton> _listBottomOption = null;
    public List<T3DynamicFont> _listBottomOptionFont = null;

    /// <summary>
    /// Static, so it can be set through SetType before the scene exists. Start opens emblem change
    /// for 1 and uniform change for 2, then resets it to 0.
    /// </summary>
    private static int _iType = 0;
    /// <summary>
    /// Read by Request state 0 and by ResponseUseItemEmblemUniform; when null, state 0 only clears
    /// the progress indicator.
    /// </summary>
    private Defines.STTeamInfo _stTeamInfo = null;

    public string _strChangeTeamName = string.Empty;
    /// <summary>
    /// The total count over all inventory rows of item type 35. _stInvenChangeTeamName is the first
    /// such row, and its slot id is the one sent to the server.
    /// </summary>
    public int _iInvenChangeTeamNameCount = 0;
    private Defines.STInven _stInvenChangeTeamName = null;
    private PopupError _goPopupError = null;
    private ChangeTeamNamePopup _popupChangeTeamName = null;
    /// <summary>
    /// The name-change popup state: 1 asks to confirm, 2 takes input, 3 means no ticket, and 4
    /// reports completion.
    /// </summary>
    private int _iChangeTeamNameType = 0;

    public delegate void DelResponseBuyItemEmblemUniform(int nStoreItemID, Defines.STInven stInven);

    public delegate void DelResponseUseItemEmblemUniform(short sInvenSlotIDPrev, short sInvenSlotIDNext);

    /// <summary>
    /// One-shot callbacks; the matching response runs each one and then sets it to null.
    /// </summary>
    private DelResponseBuyItemEmblemUniform _delResponseBuyItemEmblemUniform;
    private DelResponseUseItemEmblemUniform _delResponseUseItemEmblemUniform;

    public static void SetType(int iType)
    {
        _iType = iType;
    }

    #region SceneFunc

    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);

        // Clears the progress indicator that button handlers turn on before opening sub scenes.
        AMisc.Progress(false, true);
    }

    public override void OnTweenOutComplete(bool bDestroy)
    {
        base.OnTweenOutComplete(bDestroy);

        AMisc.Progress(false, true);
    }

    #endregion SceneFunc

    public override void Awake()
    {
        base.Awake();

        _this = this;

        // The bottom option labels use game texts 548 and 547.
        AMiscGame.SetGameText(_listBottomOptionFont[0], 548);
        AMiscGame.SetGameText(_listBottomOptionFont[1], 547);
    }

    public override void Start()
    {
        base.Start();

        SRoot._this.SetBG("bg_login");
        // StartDelay clears the progress indicator 0.3 s later, including the one shown just
        // below.
        Invoke("StartDelay", 0.3f);

        // A nonzero type moves this scene to x -1300 and opens the emblem or uniform screen at
        // once, with SetTween(false). Resetting the type to 0 means the next visit shows the
        // normal view.
        if (0 != _iType)
        {
            AMisc.Progress(true, true);
            SMainMenu._this._scrStatusBar.Up();

            gameObject.transform.localPosition = new Vector3(
                                                     -1300.0f,
                                                     gameObject.transform.localPosition.y,
                                                     gameObject.transform.localPosition.z);

            switch (_iType)
            {
                case 1:
                    {
					    ChangeEmblems change = ChangeEmblems.InstantiatePrefab(gameObject);
                        change.SetTween(false);
                    }
                    break;

                case 2:
                    {
					    ChangeUniforms change = ChangeUniforms.InstantiatePrefab(gameObject);
                        change.SetTween(false);
                    }
                    break;
            }

            _iType = 0;
        }
        else
        {
            SMainMenu._this._scrStatusBar.Down();
        }

        CountChangeTeamName();
        InitClubInfo();
    }

    // 팀명 변경 갯수를 세자.
    void CountChangeTeamName()
    {
        _iInvenChangeTeamNameCount = 0;

        // Sums the counts of all ticket rows; rows holding 2 and 1 give 3. Find returns the first
        // matching row, or null when there is none.
        List<Defines.STInven> list = SharedData.listInven.Where((row) => 35 == row.sItemType).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            _iInvenChangeTeamNameCount += list[i].sItemCount;
        }

        _stInvenChangeTeamName = SharedData.listInven.Find((element) => 35 == element.sItemType);
    }

    public void RequestChangeTeamName()
    {
        // Without a ticket row, nothing is sent and no message is shown.
        if (null != _stInvenChangeTeamName)
        {
            // The name must be 3 to 10 UTF-16 characters long; otherwise game text 101 appears as
            // a toast for 3 s.
            if (string.Empty == _strChangeTeamName || string.Empty == _strChangeTeamName || 3 > _strChangeTeamName.Length || 10 < _strChangeTeamName.Length)
            {
                string strMessage = AMiscGame.GetGameText(101);
                BaseScene.Toast(strMessage, 3.0f);
            }
            else
            {
                // The payload is the UTF-8 byte length followed by the bytes. "Tigers" gives 6 and
                // then 6 bytes, while a four-syllable Hangul name gives 12, since each syllable
                // takes 3 bytes.
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                byte[] aUniCodeName = encoding.GetBytes(_strChangeTeamName);

                COut cOut = new COut();
                cOut.AddInt(aUniCodeName.Length);
                cOut.AddBytes(aUniCodeName);

                // Calls the four-argument overload, using the ticket's inventory slot.
                RequestUseItem(Defines.E_SERVICE.CACHE, _stInvenChangeTeamName.sInvenSlotID, cOut.Length, cOut.ToArray());
            }
        }
    }

    public void ResponseChangeTeamName(short sInvenSlotID, short sInvenSlotCount, string strTeamName)
    {
        // A null name means failure, and SetError then receives the slot id.
        if (null != strTeamName)
        {
            // The new name goes into strTeamNameChange while strTeamName is left as it is. The
            // panel is then given both names and the recounted ticket total.
            SharedData.stTeamInfo.strTeamNameChange = strTeamName;
            SharedData.stTeamInfo.bTeamNameChange = true;

            CountChangeTeamName();
            _scrClubInfoInfo1.SetTeamName(SharedData.stTeamInfo.strTeamName, _iInvenChangeTeamNameCount, strTeamName);

            // State 4 shows the completion popup with no action attached.
            _iChangeTeamNameType = 4;
            _popupChangeTeamName = ChangeTeamNamePopup.InstantiatePrefab(gameObject, _iChangeTeamNameType);
        }
        else
        {
            _goPopupError = (PopupError)PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
            _goPopupError.transform.name = "ResponseChangeTeamNameError";

            _goPopupError.SetError(sInvenSlotID);
        }

        // The progress indicator is cleared on both the success and the error path.
        AMisc.Progress(false, true);
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);
    }

    void StartDelay()
    {
        AMisc.Progress(false, true);
    }

    #region ETC

    public override void BackStart()
    {
        // Redraws the asset counts, emblem and uniform from SharedData.stTeamInfo, so changes made
        // in the meantime appear.
        _scrClubInfoAsset.SetAsset(SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
        _scrClubInfoInfo1.SetEmblem(SharedData.stTeamInfo);
        _scrClubInfoInfo2.SetUniform(SharedData.stTeamInfo);
    }

    #endregion ETC

    #region Touch Press

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        // Taps are ignored while loading runs or while touch is locked.
        if (T3Loading.IsRun() || true == _bLockTouch)
        {
            return;
        }

        switch (button.iTag)
		{

#region 하단 버튼
            case 5501: // E_BOTTOM_BUTTON_TYPE.HELP
                {
                    ASound.PlaySelectButton();
                }
                break;

#endregion 하단 버튼

#region 상단 버튼
            #region 에셋
            case 5511: // E_TOP_BUTTON_TYPE.FPOINT
                {
					// Copies the team name, the emblem name ("emb" plus the emblem number, such as
					// emb7), the user number and the team id into SharedData before adding the sub
					// scene. Case 5512 does the same.
					SharedData.strTeamName = SharedData.stTeamInfo.strTeamName;
				    SharedData.strEmblem = string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
				    SharedData.iUserNumber = SharedData.stTeamInfo.iUserNumber;
				    SharedData.iTeamID = SharedData.stTeamInfo.iTeamID;

				    BaseScene baseScene = SMainMenu._this.AddSubScene(gameObject, "prefab/ResultInfo/SResultInfo");
				    baseScene.TweenIn(gameObject);
				    AMisc.Progress(true, true);
                }
			    break;
            #endregion 에셋

            #region 전적
			case 5512: // E_TOP_BUTTON_TYPE.RECORD
				{
					SharedData.strTeamName = SharedData.stTeamInfo.strTeamName;
					SharedData.strEmblem = string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
				    SharedData.iUserNumber = SharedData.stTeamInfo.iUserNumber;
				    SharedData.iTeamID = SharedData.stTeamInfo.iTeamID;

				    BaseScene baseScene = SMainMenu._this.AddSubScene(gameObject, "prefab/RecordInfo/SRecordInfo");
				    baseScene.TweenIn(gameObject);
				    AMisc.Progress(true, true);
				}
			    break;
            #endregion 전적

            case 5513: // E_TOP_BUTTON_TYPE.REFRESH
                {
                    // Request state 0 takes the add-friend path.
                    Request(0);
                }
                break;

            #endregion 상단 버튼

            #region 오른쪽 버튼
            // 문장 변경.
            case 5911: // E_RIGHT_BUTTON_TYPE.SENTENCE
				{
                    // Buttons 5911 and 5921 raise the status bar, show progress, and open the
                    // emblem and uniform screens.
                    AMisc.Progress(true, true);
                    SMainMenu._this._scrStatusBar.Up();

					ChangeEmblems.InstantiatePrefab(gameObject);
				}
			    break;

            // 유니폼 변경.
            case 5921: // E_RIGHT_BUTTON_TYPE.EMBLEM
				{
				    AMisc.Progress(true, true);
                    SMainMenu._this._scrStatusBar.Up();

					ChangeUniforms.InstantiatePrefab(gameObject);
				}
			    break;

			case 5901: // E_RIGHT_BUTTON_TYPE.LEVELRANK
						{
				    SMainMenu._this.ChangeScene("SCard", false, false);
				}
			break;

			// Both point types open the same buff screen.
			case 5902: // E_RIGHT_BUTTON_TYPE.FPOINT
			case 5903: // E_RIGHT_BUTTON_TYPE.DPOINT
				{
				    AMisc.Progress(true, true);
                    SMainMenu._this._scrStatusBar.Up();

                    ChangeBuffs.InstantiatePrefab(gameObject);
				}
			    break;
            #endregion 오른쪽 버튼

            #region 팀명 변경
			case 5904: // E_RIGHT_BUTTON_TYPE.TEAMNAME
				{
			        // With tickets, popup state 1 opens with ChangeTeamName as its action; without
			        // them, the state 3 notice opens.
			        if (0 < _iInvenChangeTeamNameCount)
			        {
				        _iChangeTeamNameType = 1;
				        _popupChangeTeamName = ChangeTeamNamePopup.InstantiatePrefab(gameObject, _iChangeTeamNameType);
                        _popupChangeTeamName.SetAction(ChangeTeamName);
			        }
			        else
			        {
				        _iChangeTeamNameType = 3;
				        _popupChangeTeamName = ChangeTeamNamePopup.InstantiatePrefab(gameObject, _iChangeTeamNameType);
			        }
				}
			    break;

			case 5931: // E_CHANGE_BUTTON_TYPE.YES
				{
			        // YES detaches the popup's action before closing it, while NO only closes it.
			        // State 0 falls through both switches without effect.
			        switch(_iChangeTeamNameType)
			        {
                        case 1: //ChangeName:
						case 2: //NameChangeInputPopup:
						case 3: //NoItem:
                        case 4: //WarnigComplete:
				            _popupChangeTeamName.SetAction(null);
                            _popupChangeTeamName.Back();
					        break;
			        }
				}
			    break;

			case 5932: // E_CHANGE_BUTTON_TYPE.NO
				{
			        switch(_iChangeTeamNameType)
			        {
                        case 1: //ChangeName:
						case 2: //NameChangeInputPopup:
						case 3: //NoItem:
                        case 4: //WarnigComplete:
					        _popupChangeTeamName.Back();
					        break;
			        }
				}
			    break;
            #endregion 팀명 변경
        }
    }
    #endregion Touch Press

    /// <summary>
    /// From state 1, opens the input popup in state 2 with RequestChangeTeamName as its action, but
    /// only if a ticket row exists.
    /// </summary>
    void ChangeTeamName()
    {
        int iType = _iChangeTeamNameType;
        switch (iType)
        {
            case 1: // ChangeName
                {
                    // 보유 팀명 변경권이 있다.
                    if (null != _stInvenChangeTeamName)
                    {
                        _iChangeTeamNameType = 2;
                        _popupChangeTeamName = ChangeTeamNamePopup.InstantiatePrefab(gameObject, _iChangeTeamNameType);
                        _popupChangeTeamName.SetAction(RequestChangeTeamName);
                    }
                }
                break;
        }
    }

    #region 클럽 정보
    void InitClubInfo()
    {
        for (int i = 0; i < SharedData.listInven.Count; i++)
        {
            Defines.STInven stInven = SharedData.listInven[i];

            Defines.STItems stItems = SharedData.listItems.Find((element) => element._iItemID == stInven.iItemID);

            // Only in-use items of type 32 count. A param1 of 1 sets the FP buff and 2 sets the DP
            // buff; if several items match, the last one wins.
            if (null != stItems && 32 == stItems._iItemType && 1 == stInven.byIsuse)
            {
                if (1 == stInven.iParam1Value)       // AbilityTable.Attack = 1,
                {
                    SharedData.iBuffFP = stItems._iResImageID;
                    // (remaining seconds - 1) / 86400 + 1 rounds up to whole days. 90000 s gives 2
                    // days and 86400 s gives 1. The result is capped at the item's full length,
                    // _iItemParam3 / 86400.
                    SharedData.iBuffFPLeftDay = ((stInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / (24 * 60 * 60)) + 1;// +1은 소숫점 올림.
                    SharedData.iBuffFPLeftDayMax = stItems._iItemParam3 / (24 * 60 * 60);
                    if (SharedData.iBuffFPLeftDayMax < SharedData.iBuffFPLeftDay)
                    {
                        SharedData.iBuffFPLeftDay = SharedData.iBuffFPLeftDayMax;
                    }
                }
                else if (2 == stInven.iParam1Value) // AbilityTable.Defence = 2,
                {
                    SharedData.iBuffDP = stItems._iResImageID;
                    SharedData.iBuffDPLeftDay = ((stInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / (24 * 60 * 60)) + 1;// +1은 소숫점 올림.
                    SharedData.iBuffDPLeftDayMax = stItems._iItemParam3 / (24 * 60 * 60);
                    if (SharedData.iBuffDPLeftDayMax < SharedData.iBuffDPLeftDay)
                    {
                        SharedData.iBuffDPLeftDay = SharedData.iBuffDPLeftDayMax;
                    }
                }
            }
        }

        // The title comes from Lua string 1 of SCLUBINFO, formatted with the team name.
        AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO", 1)), SharedData.stTeamInfo.strTeamName));

        _scrClubInfoAsset.SetAsset(SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

        _scrClubInfoInfo1.MoveIn(SharedData.stTeamInfo, SharedData.listLeagueResult);
        _scrClubInfoInfo2.MoveIn(SharedData.stTeamInfo);
        _scrClubInfoInfo3.MoveIn(SharedData.stTeamInfo);
        _scrClubInfoInfo4.MoveIn(SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel);

        // The bottom buttons slide to y -2, staggered by 0.1 s, starting at 0.5 s.
        float fDelay = 0.5f;
        for (int i = 0; i < _listBottomOption.Count; i++)
        {
            iTween.MoveTo(_listBottomOption[i].gameObject,
                          iTween.Hash("y", (float)-2.0f,
                                      "islocal", true,
                                      "easeType", iTween.EaseType.easeOutExpo,
                                      "delay", fDelay,
                                      "time", 0.5f));
            fDelay += 0.1f;
        }
    }
    #endregion 클럽 정보

    #region 네트워크
    public override void Request(int iRequestState, params object[] aParam)
    {
        // _iRequestState and _aoParam are read after the base call.
        base.Request(iRequestState, aParam);

        // When not connected, it returns without showing progress or resetting the state.
        if (false == BaseScene._loginNet._socket.IsConnected())
        {
            return;
        }

        AMisc.Progress(true, true);

        BaseScene._loginNet.SetScene(this);

        switch (_iRequestState)
        {
            case 3:
                {
                    // State 3 expects a boxed team id and a boxed league manager id, in that
                    // order.
                    int iTeamID = (int)_aoParam[0];
                    int iLeagueMgrID = (int)_aoParam[1];

                    BaseScene._loginNet._kProxyCache.RequestOtherTeamInfo2(Defines.E_SERVICE.CACHE, iTeamID, iLeagueMgrID); // SearchFriend
                }
                break;

            case 0:
                {
                    if (null != _stTeamInfo)
                    {
                        // 별명과 _stTeamInfo.strTeamName이 틀려야만 한다.
                        if (0 != _stTeamInfo.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName))
                        {
                            BaseScene._loginNet._kProxyCache.RequestAddFriend(Defines.E_SERVICE.CACHE, _stTeamInfo.iTeamID);
                        }
                        else
                        {
                            AMisc.Progress(false, true);
                        }
                    }
                    else
                    {
                        AMisc.Progress(false, true);
                    }
                }
                break;

            default:
                {
                    AMisc.Progress(false, true);
                }
                break;

        }

        // The state is reset to 0 after every connected call.
        _iRequestState = 0;
    }

    public void ResponseOtherTeamInfo(Defines.STTeamInfo stTeamInfo)
    {
        // Both responses only clear the progress indicator.
        AMisc.Progress(false, true);
    }

    public void ResponseAddFriend(int nFriendTeamId)
    {
        AMisc.Progress(false, true);
    }

    public void RequestBuyItem(int iItemID, DelResponseBuyItemEmblemUniform delResponseEmblemUniform)
    {
        _delResponseBuyItemEmblemUniform = delResponseEmblemUniform;

        // Stores the callback and sends a 4-byte payload holding 0.
        COut cOut = new COut(sizeof(int));
        cOut.AddInt(0);

        RequestBuyItem(Defines.E_SERVICE.CACHE, iItemID, cOut.Length, cOut.ToArray());
    }

    public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<object> listParam)
    {
        // listParam[0] is a boxed int naming the response type; for emblem and uniform purchases,
        // [1] is the item id and [2] the new inventory row.
        Defines.E_ITEM_RESPONSE_TYPE eType = (Defines.E_ITEM_RESPONSE_TYPE)(int)listParam[0];

        switch (eType)
        {
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMEMBLEMUNIFORM:
                {
                    ResponseBuyItemEmblemUniform(delRunResponseBuyItems, (int)listParam[1], (Defines.STInven)listParam[2]);
                }
                break;
        }

        AMisc.Progress(false, true);
    }

    public void ResponseBuyItemEmblemUniform(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int iItemID, Defines.STInven stInven)
    {
        if (null != _delResponseBuyItemEmblemUniform)
        {
            // Running the callback and then clearing it keeps a later response from triggering it
            // again.
            _delResponseBuyItemEmblemUniform(iItemID, stInven);
            _delResponseBuyItemEmblemUniform = null;
        }

        AMisc.Progress(false, true);
    }

    public void RequestUseItem(int iInvenSlotIDPrev, int iInvenSlotIDNext, DelResponseUseItemEmblemUniform delResponseUseItemEmblemUniform)
    {
        _delResponseUseItemEmblemUniform = delResponseUseItemEmblemUniform;

        // The payload is the next slot id as an int, and the previous slot id is narrowed to short
        // as the item slot.
        COut cOut = new COut(sizeof(int));
        cOut.AddInt((int)iInvenSlotIDNext);

        RequestUseItem(Defines.E_SERVICE.CACHE, (short)iInvenSlotIDPrev, cOut.ToArray().Length, cOut.ToArray());
    }

    public void ResponseUseItemEmblemUniform(short sInvenSlotIDPrev, short sInvenSlotIDNext)
    {
        if (null != _delResponseUseItemEmblemUniform)
        {
            _delResponseUseItemEmblemUniform(sInvenSlotIDPrev, sInvenSlotIDNext);
            _delResponseUseItemEmblemUniform = null;
        }

        // Calls ResponseOtherTeamInfo, which clears progress again.
        ResponseOtherTeamInfo(_stTeamInfo);

        AMisc.Progress(false, true);
    }
    #endregion 네트워크
}
