/*
 * Drives a ranking screen: it asks the server for ranking data, shows the player's own standing,
 * fills a recycled vertical list of teams, and sends button touches on to matchmaking, schedule,
 * shop and team-detail flows. Start installs the list adapter and sends request state 1.
 * ResponseLeagueRankingInfo then lets InitRank store the player's row, update the summary labels
 * and the action button, pad the table and hand it to the adapter. For matchmaking,
 * ResponseMatchingResult records the opponent and sends request state 3, and ResponseInven opens
 * the match popup with the stored values. The static _this reference is what other scenes and
 * InstantiatePrefab test to find the live instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SRank : GameScene
{
	/// <summary>
	/// Prefab cached across instances; InstantiatePrefab loads it from Resources only the first
	/// time.
	/// </summary>
	public static GameObject _goPrefab;
	public T3DynamicFont _dfontTeamName;
	public exSprite _sprInfoMainEmblem;
	public T3DynamicFont _dfontInfoMainLeague;
	public RegularRank _scrRegularRank;
	public T3DynamicFont _dfontInfoSub1Point;
	public T3DynamicFont _dfontInfoSub1Win;
	public T3DynamicFont _dfontInfoSub1Draw;
	public T3DynamicFont _dfontInfoSub1Lose;
	public T3DynamicFont _dfontInfoSub1Rate;
	public T3BaseButton _btnInfoSub2Action;
	public T3DynamicFont _dfontSub2ActionFont;
	public HomeTopTicket _scrHomeTopTicket;
	public GameObject _goGroup;
	/// <summary>
	/// Scroll child located lazily by Update on its first frame, then used every frame to place
	/// _goGroup.
	/// </summary>
	private GameObject _goScroll;
	public T3ListViewShuttleVertical _listView;
	/// <summary>
	/// Adapter created in Start; InitRank feeds it the padded rank table.
	/// </summary>
	private SRank.EfficedentAdapter _adapter;
	public T3SpriteButton _btnPlayerRank;
	public T3DynamicFont _dfontPlayerRankFont;
	public T3SpriteButton _btnBest11;
	public T3DynamicFont _dfontBest11Font;
	public List<T3DynamicFont> _listKeyFont;
	public List<T3DynamicFont> _listListBarFont;
	public T3DynamicFont _dfontRankFont;
	/// <summary>
	/// Same list instance passed to InitRank, numbered and padded in place to at least 11 rows.
	/// </summary>
	private List<SRank.STRankTable> _listRankTable;
	/// <summary>
	/// The player's own row, shown in the summary labels and passed on to the match popup.
	/// </summary>
	private SRank.STRankTable _stRankMe;
	/// <summary>
	/// Chooses what the action button (tag 5201) does: 0, 1, 3 and 4 start matchmaking, and 2
	/// enters a scheduled match. It is set by InitRank and by ResponseRkMatching.
	/// </summary>
	private int _iRankType;
	private T3Time _timeMatch;
	/// <summary>
	/// While true, OnTouchUp ignores every button. A team-row tap sets it while the team-info
	/// request is in flight.
	/// </summary>
	public bool _bOneTouch;
	private string _strOtherTeamName;
	private int _iOtherEmblem;
	private int _nOtherRank;
	private int _nOtherPoint;
	/// <summary>
	/// _iGameID and _iScheduleID together identify the entry in SharedData.listSchedule that the
	/// action button and ButtonMatch look up.
	/// </summary>
	private int _iGameID;
	private int _iScheduleID;

	public static SRank _this = null;

	public static SRank InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		// Awake sets _this, so a second call while a ranking scene exists returns null instead of
		// adding a duplicate.
		if (null != SRank._this)
		{
			return null;
		}
		if (SRank._goPrefab == null)
		{
			SRank._goPrefab = Resources.Load("Prefab/Rank/SRank") as GameObject;
		}
		SRank sRank = (SRank)SMainMenu._this.AddSubScene(goParent, SRank._goPrefab, null);
		sRank.SetPreStartParams(aParam);
		return sRank;
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		// The status bar is raised only when this scene's own tween finishes, not a child's.
		if (!bChild)
		{
			SMainMenu._this._scrStatusBar.TweenUp(0.4f);
		}
		SMainMenu._this._scrStatusBar.SetVisibleHelp(true);
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		base.TweenIn(base.gameObject.transform.parent.gameObject);
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		base.TweenOut(goParent, bDestroy);
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}

	public override void Awake()
	{
		base.Awake();
		// Set before anything else so static checks elsewhere see this instance at once.
		SRank._this = this;
		AMiscGame.SetGameText(this._dfontPlayerRankFont, 518);
		AMiscGame.SetGameText(this._dfontBest11Font, 519);
		// The indices require _listKeyFont to hold at least 5 entries and _listListBarFont at
		// least 7.
		AMiscGame.SetGameText(this._listKeyFont[0], 527);
		AMiscGame.SetGameText(this._listKeyFont[1], 505);
		AMiscGame.SetGameText(this._listKeyFont[2], 506);
		AMiscGame.SetGameText(this._listKeyFont[3], 507);
		AMiscGame.SetGameText(this._listKeyFont[4], 528);
		AMiscGame.SetGameText(this._listListBarFont[0], 590);
		AMiscGame.SetGameText(this._listListBarFont[1], 526);
		AMiscGame.SetGameText(this._listListBarFont[2], 527);
		AMiscGame.SetGameText(this._listListBarFont[3], 505);
		AMiscGame.SetGameText(this._listListBarFont[4], 506);
		AMiscGame.SetGameText(this._listListBarFont[5], 507);
		AMiscGame.SetGameText(this._listListBarFont[6], 528);
		AMiscGame.SetGameText(this._dfontRankFont, 529);
	}

	public override void Start()
	{
		base.Start();
		// The adapter must exist before the ranking request, because the response path calls
		// _adapter.SetData.
		this._adapter = new SRank.EfficedentAdapter();
		this._listView.SetAdapter(this._adapter);
		this.RequestLeagueRankingInfo();
		this.BottomMenu(true);
	}

	public override void Update()
	{
		if (null != this._goScroll)
		{
			// The scroll y is clamped to [-228, -15], then shifted by +228, so the group moves
			// between 0 and 213. Example: scroll at -100 gives group y 128; scroll at -300 clamps
			// to -228 and gives 0.
			float num = this._goScroll.transform.localPosition.y;
			if (num <= -228f)
			{
				num = -228f;
			}
			if (num >= -15f)
			{
				num = -15f;
			}
			num += 228f;
			this._goGroup.transform.localPosition = new Vector3(this._goGroup.transform.localPosition.x, num, this._goGroup.transform.localPosition.z);
		}
		else
		{
			// First frame: the scroll is found by hierarchy path and both objects are reset to
			// their start positions, scroll at -228 and group at 0, matching the clamp's lower
			// end.
			this._goScroll = GameObject.Find("SRank/Group/List/Scroll");
			this._goScroll.transform.localPosition = new Vector3(this._goScroll.transform.localPosition.x, -228f, this._goScroll.transform.localPosition.z);
			this._goGroup.transform.localPosition = new Vector3(this._goGroup.transform.localPosition.x, 0f, this._goGroup.transform.localPosition.z);
		}
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Touches are dropped while loading runs or the scene lock is set.
		if (T3Loading.IsRun() || this._bLockTouch)
		{
			return;
		}
		if (this._bOneTouch)
		{
			return;
		}
		switch (button.iTag)
		{
		case 2000:
			// Tag 2000 is a rank row; button._obj holds the row bound by the adapter's SetCell.
			this._bOneTouch = true;
			global::SRank.STRankTable sTRankTable = (global::SRank.STRankTable)button._obj;
			if (sTRankTable == null)
			{
				this._bOneTouch = false;
			}
			else if (sTRankTable._uiUserNumber == 0u || sTRankTable._uiTeamID == 0u)
			{
				this._bOneTouch = false;
			}
			else
			{
				// The lock stays on only when the socket is connected, since Request sends nothing
				// otherwise.
				this._bOneTouch = BaseScene._loginNet._socket.IsConnected();
				this.Request(4, new object[]
				{
					(int)sTRankTable._uiUserNumber,
					(int)sTRankTable._uiTeamID
				});
			}
			break;
		case 2104:
			SMainMenu._this.ChangeScene("SShop", false, false, null);
			SShop.SetType(4);
			break;
		default:
			switch (button.iTag)
			{
			case 5201:
			{
				// Looked up before the switch; only the rank-type 2 branch uses it.
				global::Defines.STSchedule sTSchedule = SharedData.listSchedule.Find((global::Defines.STSchedule element) => element.iScheduleID == this._iScheduleID && element.iGameID == this._iGameID);
				switch (this._iRankType)
				{
				case 0:
				case 1:
				case 3:
				case 4:
					if (!this._btnInfoSub2Action.sprite.useAtlas)
					{
						this._btnInfoSub2Action.SetImage("Images/New/Rank/rank_action_start_n", "Images/New/Rank/rank_action_start_p", string.Empty);
					}
					else
					{
						this._btnInfoSub2Action.gameObject.GetComponent<T3SpriteButton>().SetImage_ForAtlas("rank_action_start_n", "rank_action_start_p", string.Empty, string.Empty);
					}
					AMiscGame.SetGameText(this._dfontSub2ActionFont, 502);
					// Rank types 0, 1, 3 and 4 reset the button to its start look and request
					// matchmaking (request state 2).
					this.RequestRkMatching();
					break;
				case 2:
					// With no tracked schedule, or a result other than READY or PLAY, the tap does
					// nothing.
					if (sTSchedule != null)
					{
						if (sTSchedule.eResult == Defines.E_RESULT.READY)
						{
							SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.READY, sTSchedule);
							SMainMenu._this.ChangeScene("SMatch", false, false, null);
						}
						else if (sTSchedule.eResult == Defines.E_RESULT.PLAY)
						{
							this.ButtonMatch();
						}
					}
					break;
				}
				break;
			}
			default:
				switch (button.iTag)
				{
				// Tag 8000 shows the bottom buttons only when neither sub scene exists. If one
				// exists but is not active, the buttons are lowered instead.
				case 8000:
					if (null != SPlayerRank._this)
					{
						if (!SPlayerRank._this.bActivity)
						{
							this.BottomMenu(false);
						}
					}
					else if (null != SBest11._this)
					{
						if (!SBest11._this.bActivity)
						{
							this.BottomMenu(false);
						}
					}
					else
					{
						this.BottomMenu(true);
					}
					break;
				case 10301:
				{
					// An open team lineup scene is backed out before the player-rank scene is
					// opened on top.
					GameObject goLineup = GameObject.Find("MP2L");
					if (null != goLineup)
					{
						SMainMenu._this.BackScene(true, false);
					}
					AMisc.Progress(true, true, -1);
					SPlayerRank.InstantiatePrefab(base.gameObject, new object[]
					{
						401,
						0
					});
					this.BottomMenu(false);
					break;
				}
				case 10302:
				{
					GameObject goLineup = GameObject.Find("MP2L");
					if (null != goLineup)
					{
						SMainMenu._this.BackScene(true, false);
					}
					AMisc.Progress(true, true, -1);
					// Same flow as tag 10301 but opens the best-eleven scene in free lineup mode.
					SBest11.InstantiatePrefab(base.gameObject, Defines.E_LINEUP.FREE, new object[]
					{
						401,
						0
					});
					this.BottomMenu(false);
					break;
				}
				}
				break;
			}
			break;
		}
	}

	public void BottomMenu(bool bUp)
	{
		// Both buttons are placed at fY at once; fYOther and easetype are computed but never used
		// for a tween. Up puts the buttons at -292 and down at -360.
		float fYOther = -360f;
		float fY = -292f;
		iTween.EaseType easetype = iTween.EaseType.easeInQuart;
		if (!bUp)
		{
			fY = -360f;
			fYOther = -292f;
			easetype = iTween.EaseType.easeOutQuart;
		}
		else if (null != Help._this)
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
		if (null != this._btnBest11)
		{
			this._btnBest11.gameObject.transform.localPosition = new Vector3(this._btnBest11.gameObject.transform.localPosition.x, fY, this._btnBest11.gameObject.transform.localPosition.z);
		}
		if (null != this._btnPlayerRank)
		{
			this._btnPlayerRank.gameObject.transform.localPosition = new Vector3(this._btnPlayerRank.gameObject.transform.localPosition.x, fY, this._btnPlayerRank.gameObject.transform.localPosition.z);
		}
	}

	public void ButtonMatch()
	{
		global::Defines.STSchedule sTSchedule = SharedData.listSchedule.Find((global::Defines.STSchedule element) => element.iScheduleID == this._iScheduleID && element.iGameID == this._iGameID);
		if (sTSchedule != null)
		{
			T3Time t3Time = sTSchedule.time;
			// The later of the scheduled and real start times is used. timeReal replaces time only
			// when it is non-null and larger.
			if (sTSchedule.timeReal != null && sTSchedule.time.TotalSeconds < sTSchedule.timeReal.TotalSeconds)
			{
				t3Time = sTSchedule.timeReal;
			}
			T3Time t3Time2 = new T3Time(SharedData.iServerTimeSec);
			// This is a difference in seconds, where negative means the match time has passed. The
			// -360 threshold is six minutes.
			float num = (float)(t3Time.TotalSeconds - t3Time2.TotalSeconds);
			// Example: a start at server second 1000 checked at 1400 gives -400, so entry is
			// refused; checked at 1300 it gives -300 and the match scene opens.
			if (num < -360f)
			{
				BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_ENTRANCE", new object[0])), 3f);
				// Invoked by name after the toast's 3 seconds, so renaming EndMatchBackRank breaks
				// this call.
				base.Invoke("EndMatchBackRank", 3f);
			}
			else
			{
				SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.PLAY, sTSchedule);
				SMainMenu._this.ChangeScene("SMatch", false, false, null);
			}
		}
		else
		{
			BaseScene.Toast("ERROR - RankMatch Start", 3f);
		}
	}

	public void EndMatchBackRank()
	{
		if (null != RankPopup._this)
		{
			RankPopup._this.Back();
		}
		AMisc.Progress(false, true, -1);
	}

	public void ButtonScehdule()
	{
		BaseScene baseScene = SMainMenu._this.AddSubScene(base.gameObject, "prefab/Schedule/SSchedule", null);
		baseScene.TweenIn(base.gameObject);
		SMainMenu._this._scrStatusBar.TweenDown(0f, 0.3f);
		// Opens the schedule as a sub scene over this one and drops the status bar before setting
		// the schedule sort.
		SSchedule.SetSortType(2, -1);
	}

	private void InitRank(int iRankType, T3Time time, SRank.STRankTable stRankMe, List<SRank.STRankTable> listRankTable)
	{
		this._iRankType = iRankType;
		this._stRankMe = stRankMe;
		AMisc.SetTextDynamic(this._dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SRANK", new object[]
		{
			1
		})), SharedData.stTeamInfo.strTeamName));
		AMisc.SetImageByWeb(this._sprInfoMainEmblem.gameObject, string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");
		AMisc.SetTextDynamic(this._dfontInfoMainLeague, AMiscGame.GetLeagueName(SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel));
		// The own rank is copied into the friendly-ranking league result so other screens read the
		// fresh value, narrowed to short.
		Defines.STLeagueResult sTLeagueResult = SharedData.listLeagueResult.Find((Defines.STLeagueResult element) => element.eGameType == Defines.E_GAMESTYPE.FRIENDLYRANKING);
		if (sTLeagueResult != null)
		{
			sTLeagueResult.sRank = (short)this._stRankMe._iRank;
		}
		this._scrRegularRank.SetRank(this._stRankMe._iRank);
		AMisc.SetTextDynamic(this._dfontInfoSub1Point, this._stRankMe._iPoint.ToString("n0"));
		AMisc.SetTextDynamic(this._dfontInfoSub1Win, this._stRankMe._iWin.ToString());
		AMisc.SetTextDynamic(this._dfontInfoSub1Draw, this._stRankMe._iDraw.ToString());
		AMisc.SetTextDynamic(this._dfontInfoSub1Lose, this._stRankMe._iLose.ToString());
		float fWinRate = 0f;
		// Draws are left out of the win rate. Example: 7 wins, 3 losses and 5 draws give 7*100/10
		// = 70%; 2 wins and 1 loss give 66.666… rounded to 66.7%; no decided games leave 0%.
		float fDecided = (float)(this._stRankMe._iWin + this._stRankMe._iLose);
		if (0f < fDecided)
		{
			fWinRate = (float)Math.Round((double)((float)this._stRankMe._iWin * 100f / fDecided), 1);
		}
		AMisc.SetTextDynamic(this._dfontInfoSub1Rate, string.Format("{0}%", fWinRate));
		switch (this._iRankType)
		{
		case 0:
		case 1:
		case 3:
		case 4:
		{
			global::Defines.E_GAMESTYPE eGameType = SharedData.stTeamInfo.eGameType;
			if (!this._btnInfoSub2Action.sprite.useAtlas)
			{
				this._btnInfoSub2Action.SetImage("Images/New/Rank/rank_action_start_n", "Images/New/Rank/rank_action_start_p", string.Empty);
			}
			else
			{
				this._btnInfoSub2Action.gameObject.GetComponent<T3SpriteButton>().SetImage_ForAtlas("rank_action_start_n", "rank_action_start_p", string.Empty, string.Empty);
			}
			this._btnInfoSub2Action.SetCollide(true);
			AMiscGame.SetGameText(this._dfontSub2ActionFont, 502);
			break;
		}
		case 2:
		{
			// For rank type 2, the first friendly-ranking schedule whose result is not RESULT
			// decides the button. Its ids are kept for the tag 5201 lookup and for ButtonMatch.
			global::Defines.STSchedule stSchedule = SharedData.listSchedule.Find((global::Defines.STSchedule element) => element.eGameType == Defines.E_GAMESTYPE.FRIENDLYRANKING && element.eResult != Defines.E_RESULT.RESULT);
			if (stSchedule != null)
			{
				this._iGameID = stSchedule.iGameID;
				this._iScheduleID = stSchedule.iScheduleID;
			}
			// PLAY shows the start look and READY shows the schedule look. With no such schedule,
			// the button keeps its current look and collision.
			if (stSchedule != null && stSchedule.eResult == Defines.E_RESULT.PLAY)
			{
				if (!this._btnInfoSub2Action.sprite.useAtlas)
				{
					this._btnInfoSub2Action.SetImage("Images/New/Rank/rank_action_start_n", "Images/New/Rank/rank_action_start_p", string.Empty);
				}
				else
				{
					this._btnInfoSub2Action.gameObject.GetComponent<T3SpriteButton>().SetImage_ForAtlas("rank_action_start_n", "rank_action_start_p", string.Empty, string.Empty);
				}
				this._btnInfoSub2Action.SetCollide(true);
				AMiscGame.SetGameText(this._dfontSub2ActionFont, 532);
			}
			else if (stSchedule != null && stSchedule.eResult == Defines.E_RESULT.READY)
			{
				if (!this._btnInfoSub2Action.sprite.useAtlas)
				{
					this._btnInfoSub2Action.SetImage("Images/New/Rank/rank_action_schedule_n", "Images/New/Rank/rank_action_schedule_p", string.Empty);
				}
				else
				{
					this._btnInfoSub2Action.gameObject.GetComponent<T3SpriteButton>().SetImage_ForAtlas("rank_action_schedule_n", "rank_action_schedule_p", string.Empty, string.Empty);
				}
				this._btnInfoSub2Action.SetCollide(true);
				AMiscGame.SetGameText(this._dfontSub2ActionFont, 503);
			}
			break;
		}
		}
		this._listRankTable = listRankTable;
		for (int i = 0; i < this._listRankTable.Count; i++)
		{
			// Rows are numbered from 1 in list order, so the first row gets _iIndex 1.
			this._listRankTable[i]._iIndex = i + 1;
		}
		// The list is padded to 11 rows with empty entries. Example: 4 ranked teams get 7 blanks,
		// and 15 teams get none.
		for (int j = this._listRankTable.Count; j < 11; j++)
		{
			this._listRankTable.Add(new SRank.STRankTable());
		}
		this._adapter.SetData(this._listRankTable);
		this._adapter.notifyDataSetChanged(true);
	}

	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);
		// With no connection the call returns before the progress indicator is shown and before
		// any request is sent.
		if (!BaseScene._loginNet._socket.IsConnected())
		{
			return;
		}
		BaseScene._loginNet.SetScene(this);
		AMisc.Progress(true, true, -1);
		// States 1 to 4 each send one cache-service request, and the matching Response method
		// later hides progress. Any other state hides it straight away.
		switch (this._iRequestState)
		{
		case 1:
			BaseScene._loginNet._kProxyCache.RequestLeagueRankingInfo(Defines.E_SERVICE.CACHE);
			break;
		case 2:
			BaseScene._loginNet._kProxyCache.RequestRkMatching(Defines.E_SERVICE.CACHE);
			break;
		case 3:
			BaseScene._loginNet._kProxyCache.RequestInven(Defines.E_SERVICE.CACHE);
			break;
		case 4:
			// State 4 expects two boxed ints, user number then team id, in the order OnTouchUp
			// passes them.
			BaseScene._loginNet._kProxyCache.RequestOtherTeamInfo2(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
			break;
		default:
			AMisc.Progress(false, true, -1);
			break;
		}
	}

	public void NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		// The schedule's result is flipped to PLAY, which sends the next rank-type 2 action tap
		// through ButtonMatch. An open match popup is told as well.
		global::Defines.STSchedule sTSchedule = SharedData.listSchedule.Find((global::Defines.STSchedule element) => element.iGameID == nGamesId && element.iScheduleID == nScheduleId);
		if (sTSchedule != null)
		{
			sTSchedule.eResult = Defines.E_RESULT.PLAY;
		}
		if (null != RankPopup._this)
		{
			RankPopup._this.OnMatchStartButton();
		}
	}

	public void RequestLeagueRankingInfo()
	{
		this.Request(1, null);
	}

	public void ResponseLeagueRankingInfo(int iRankType, T3Time time, SRank.STRankTable stRankMe, List<SRank.STRankTable> listRankTable)
	{
		this.InitRank(iRankType, time, stRankMe, listRankTable);
		// The tutorial step for this screen is advanced once the ranking data is shown.
		STutorial.IsRunAndNext("rank", 0f, -1);
	}

	public void RequestRkMatching()
	{
		this.Request(2, new object[0]);
	}

	public override void OnApplicationPause(bool bPause)
	{
		base.OnApplicationPause(bPause);
		// On pause or resume, ticket information is requested again and any progress indicator is
		// cleared.
		BaseScene._loginNet._kProxyCache.RequestInvenTicketInfo(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec);
		AMisc.Progress(false, true, -1);
	}

	public void ResponseRkMatching(byte byState, int tTime)
	{
		BaseScene._loginNet._kProxyCache.RequestInvenTicketInfo(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec);
		// The matching state from the server becomes the rank type, which decides what the next
		// action-button tap does.
		this._iRankType = (int)byState;
		this._iRequestState = 0;
		AMisc.Progress(false, true, -1);
	}

	public void ResponseMatchingResult(byte byHomeAway, string strOtherTeamName, int nOtherTeamID, int nOtherUserNum, short iOtherNation, int nOtherPoint, int nOtherRank, int iOtherEmblem, int nGamesType, int nGamesLevel, int nGamesID, int nScheduleID, int nMatchTime, int nOtherTeamType)
	{
		this._timeMatch = new T3Time(nMatchTime);
		this._iScheduleID = nScheduleID;
		this._iGameID = nGamesID;
		// A new match is added as a READY schedule entry when it is not already known. The list is
		// then re-sorted by lTime, earliest first.
		global::Defines.STSchedule sTSchedule = SharedData.listSchedule.Find((global::Defines.STSchedule element) => element.iScheduleID == nScheduleID && element.iGameID == nGamesID);
		if (sTSchedule == null)
		{
			sTSchedule = new Defines.STSchedule();
			sTSchedule.iGameID = nGamesID;
			sTSchedule.iScheduleID = nScheduleID;
			sTSchedule.iEmblem = iOtherEmblem;
			sTSchedule.eGameType = (Defines.E_GAMESTYPE)nGamesType;
			sTSchedule.eHomeAway = (Defines.E_HOMEAWAY)byHomeAway;
			sTSchedule.iGameLevel = nGamesLevel;
			sTSchedule.strTeamName = strOtherTeamName;
			sTSchedule.uiTeamID = (uint)nOtherTeamID;
			sTSchedule.iUserNumber = nOtherUserNum;
			sTSchedule.lTime = (long)nMatchTime;
			sTSchedule.time = new T3Time(nMatchTime);
			sTSchedule.eResult = Defines.E_RESULT.READY;
			sTSchedule.eReward = Defines.E_REWARD_ICON.HIDE;
			sTSchedule.iBJ = nOtherTeamType;
			SharedData.listSchedule.Add(sTSchedule);
			SharedData.listSchedule.Sort((global::Defines.STSchedule a, global::Defines.STSchedule b) => a.lTime.CompareTo(b.lTime));
		}
		// The opponent values are kept for ResponseInven, which runs after the inventory request
		// sent below (state 3).
		this._strOtherTeamName = strOtherTeamName;
		this._iOtherEmblem = iOtherEmblem;
		this._nOtherRank = nOtherRank;
		this._nOtherPoint = nOtherPoint;
		this.Request(3, new object[0]);
	}

	public void ResponseInven()
	{
		// Passes the match time, own row, opponent name, emblem, rank and points, in that order,
		// as stored by ResponseMatchingResult.
		RankPopup.InstantiatePrefab(base.gameObject, new object[]
		{
			this._timeMatch,
			this._stRankMe,
			this._strOtherTeamName,
			this._iOtherEmblem,
			this._nOtherRank,
			this._nOtherPoint
		});
		// The bottom buttons are lowered while the popup is open.
		this.BottomMenu(false);
		STutorial.IsRunAndNext("rank", 0f, -1);
		AMisc.Progress(false, true, -1);
	}

	public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
	{
		// Builds the emblem image name; emblem 12 gives "emb12".
		string strEmblemPath = string.Format("emb{0}", stOtherTeamInfo.iEmblem);
		// Only players whose iTeamFormatIdx2 is below 11 are kept. Each is wrapped as a match
		// player for the lineup scene.
		List<Defines.STPlayer> source = (from row in stOtherTeamInfo.listPlayer
		where row.iTeamFormatIdx2 < 11
		select row).ToList<Defines.STPlayer>();
		List<Defines.STLeagueMatch.STMatchPlayer> list = new List<Defines.STLeagueMatch.STMatchPlayer>();
		for (int i = 0; i < source.Count; i++)
		{
			Defines.STLeagueMatch.STMatchPlayer sTMatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();
			sTMatchPlayer.stPlayer = source[i];
			list.Add(sTMatchPlayer);
		}
		// Opens the lineup scene with the other team's name, emblem, formation and players,
		// flagged as an other-team view.
		MP2L.InstantiatePrefab(base.gameObject, new object[]
		{
			Defines.E_GAMESTYPE.FRIENDLYRANKING,
			Defines.E_RESULT.NONE,
			stOtherTeamInfo.strTeamName,
			strEmblemPath,
			stOtherTeamInfo.stFmtFormation2,
			list,
			false,
			Defines.E_MP_RES.OTHER_TEAMINFO,
			Defines.E_MATCHTYPE.NONE
		});
		AMisc.Progress(false, true, -1);
	}

	/// <summary>
	/// One row of the rank list. The server fills it through the full constructor, and InitRank
	/// pads with the empty one.
	/// </summary>
	public class STRankTable
	{
		public int _iPoint;

		public int _iWin;

		public int _iLose;

		public int _iDraw;

		public int _iRank;

		public uint _uiUserNumber;

		public uint _uiTeamID;

		public string _strTeamName;

		public Defines.E_GAMESTYPE _eGamesType;

		public int _iGamesLevel;

		public int _iNationID;

		public int _iEmblem;

		public int iBJ;

		public float _fRate;

		/// <summary>
		/// 1-based list position set by InitRank.
		/// </summary>
		public int _iIndex;

		public bool _bSelected;

		public GameObject _go;

		public int _iSelectType;

		public STRankTable()
		{
			// An empty name, not null, lets SetCell's name comparison run on padding rows.
			this._strTeamName = string.Empty;
		}

		public STRankTable(int iPoint, int iWin, int iLose, int iDraw, int iRank, uint uiUserNumber, uint uiTeamID, string strTeamName, Defines.E_GAMESTYPE eGamesType, int iGamesLevel, int iNationID, int iEmblem)
		{
			this._iPoint = iPoint;
			this._iWin = iWin;
			this._iLose = iLose;
			this._iDraw = iDraw;
			this._iRank = iRank;
			this._uiUserNumber = uiUserNumber;
			this._uiTeamID = uiTeamID;
			this._strTeamName = strTeamName;
			this._eGamesType = eGamesType;
			this._iGamesLevel = iGamesLevel;
			this._iNationID = iNationID;
			this._iEmblem = iEmblem;
			// Same win-rate rule as InitRank: draws are ignored and the result is rounded to one
			// decimal. Example: 3 wins, 1 loss gives 75.
			float num = (float)(this._iWin + this._iLose);
			if (num == 0f)
			{
				this._fRate = 0f;
			}
			else
			{
				this._fRate = (float)Math.Round((double)((float)this._iWin * 100f / (float)(this._iWin + this._iLose)), 1);
			}
			this._iSelectType = 0;
		}
	}

	/// <summary>
	/// Feeds rank rows to the shuttle list view. A fixed set of 12 cell views is reused as the list
	/// scrolls, and each cell is bound to the row at its current position.
	/// </summary>
	public class EfficedentAdapter : T3BaseShuttleAdapter
	{
		private RankList _scrRankListFirst;

		/// <summary>
		/// Replaced by reference in SetData, so the adapter reads the same list that InitRank pads.
		/// </summary>
		private List<SRank.STRankTable> _listData = new List<SRank.STRankTable>();

		public EfficedentAdapter()
		{
		}

		public EfficedentAdapter(List<SRank.STRankTable> listData)
		{
			this.SetData(listData);
		}

		public void OnDestroy()
		{
			// Clears the list it holds, which after SetData is the scene's own rank table.
			this._listData.Clear();
		}

		public void SetData(List<SRank.STRankTable> listData)
		{
			this._listData = listData;
		}

		public List<SRank.STRankTable> GetData()
		{
			return this._listData;
		}

		public override int getCount()
		{
			return this._listData.Count;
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

		public override void Complete()
		{
			// Hides the progress indicator once the list view reports that it has finished.
			AMisc.Progress(false, true, -1);
		}

		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			if (null == goProto)
			{
				// The prototype is loaded once through the ref parameter and reused for later
				// views.
				goProto = (Resources.Load("prefab/Rank/RankList") as GameObject);
			}
			GameObject goRankList = UnityEngine.Object.Instantiate(goProto) as GameObject;
			// Each cell gets a name from its shuttle index, e.g. index 3 becomes "RankList3".
			goRankList.name = "RankList" + iShuttleIdx;
			return goRankList;
		}

		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// iPosition indexes the data list, so it must be below getCount.
			SRank.STRankTable stData = this._listData[iPosition];
			this.SetCell(spriteParent, stData, iPosition);
			yield return null;
		}

		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			this.SetCellNull(spriteParent);
			yield return null;
		}

		private void SetCell(exSpriteBase spriteCell, SRank.STRankTable stData, int iPosition)
		{
			RankList rankList = spriteCell.GetComponent<RankList>();
			rankList.SetRankList(stData);
			// The row whose team name equals the player's own team is drawn with select type 2;
			// all others use 0.
			if (stData._strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName) == 0)
			{
				rankList.SetSelectType(2);
			}
			else
			{
				rankList.SetSelectType(0);
			}
			// Remembers the first cell ever bound.
			if (null == this._scrRankListFirst)
			{
				this._scrRankListFirst = rankList;
			}
			T3BaseButton component = spriteCell.GetComponent<T3BaseButton>();
			if (null != component)
			{
				// Storing the row on the button lets OnTouchUp (tag 2000) read which team was
				// tapped.
				component._obj = stData;
			}
		}

		private void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}

	/// <summary>
	/// Names the request states 1 to 4 that Request switches on as plain ints.
	/// </summary>
	private enum E_REQUEST_TYPE
	{
		E_REQUEST_LEAGUERANKINGINFO = 1,
		E_REQUEST_RKMATCHING,
		E_REQUEST_RK_INVEN,
		E_REQUEST_OTHER_TEAMINFO
	}
}
