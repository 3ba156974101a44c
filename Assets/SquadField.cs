/*
 * Runs a squad lineup screen with 18 field slots in _listPlayerField and a reserve list shown
 * through EfficedentAdapter in a shuttle list view. The slots are filled by SquadFieldUtil; the
 * starters are the first 11 and are animated with iTween. ChangeLineup starts an animated
 * sequence: the field moves off to x=1000 and the reserve panel to x=-700, then ChangeLineupAction
 * rebuilds the slots. The adapter's next Complete runs ChangeLineupAction2, which brings the field
 * back to x=150 and ends in ChangeLineupEnd. ChangeLineupEnd refreshes the SSquad panels and,
 * after 0.1 s, ChangeLineupEndFieldPlayerMain moves the starters into place. The static _this,
 * _eLineup, _bLineupRefresh and _bSquadFieldPlayerMove are shared across these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class SquadField : PopupScene
{
	/// <summary>
	/// One field or reserve slot. It holds the player data, its formation index, its grid cell
	/// (_iType2IndexX/_iType2IndexY), its scene object, the position it should end at, and
	/// _fDistance, which sets the order of the entry animation.
	/// </summary>
	public class STSquadFieldPlayer
	{
		public Defines.STPlayer _stPlayer;
		/// <summary>
		/// Values below 11 count as starters in every filter here. The adapter sets 100 for
		/// list-only reserve entries.
		/// </summary>
		public int _iTeamFormatIdx;
		public int _iType1Index;
		public int _iType2Index;
		public int _iType2IndexX;
		public int _iType2IndexY;
		public int _iType2X;
		public int _iType2Y;
		public GameObject _go;
		public Vector3 _vecTargetPosition;
		/// <summary>
		/// The starter animation sorts on this in descending order, so the largest distance moves
		/// first.
		/// </summary>
		public float _fDistance;
	}

	/// <summary>
	/// One row of the reserve list view. The right entry is null when the row holds the last of an
	/// odd number of players.
	/// </summary>
	public class STSquadFieldPlayerReserve
	{
		public STSquadFieldPlayer _stFieldPlayerLeft;
		public STSquadFieldPlayer _stFieldPlayerRight;

		public STSquadFieldPlayerReserve(STSquadFieldPlayer stFieldPlayerLeft, STSquadFieldPlayer stFieldPlayerRight)
		{
			_stFieldPlayerLeft	= stFieldPlayerLeft;
			_stFieldPlayerRight	= stFieldPlayerRight;
		}
	}
	/// <summary>
	/// Set in Awake. The nested adapter reaches this screen through it in Complete.
	/// </summary>
	public static SquadField _this;

	public SquadFieldCard		_scrSquadFieldCard;
	public SquadFieldMove		_scrSquadFieldMove;
	public SquadFieldMoveSub	_scrSquadFieldMoveSub;

	public exSprite				_sprMask;
	public T3DynamicFont		_dfontLevel;
	public T3DynamicFont		_dfontMaxLevel;
	public T3DynamicFont		_dfontFormation;

	public MemberSorts				_scrMemberSorts;
	public T3ListViewShuttleVertical	_listView;
	public GameObject				_goScroll;
	public GameObject				_goListSort;

	public T3CircleMesh			_circleCard;

	public exSprite				_sprSquadFieldBG;

	public T3BaseButton			_btnSquadFieldLineup;

	public List<T3BaseButton>	_listMenu;
	public List<T3DynamicFont>	_listMenuFont;
	public T3BaseButton			_btnMenuSave;

	public SquadFieldBottom		_scrSquadFieldBottom;

	public T3BaseButton			_btnBlank1;
	public T3BaseButton			_btnBlank2;
	public T3BaseButton			_btnHelp;

	public T3DynamicFont		_dfontLimit;
	public T3DynamicFont		_dfontTeamColor;
	public T3DynamicFont		_dfontReserve;
	public T3DynamicFont		_dfontLineupChange;
	public T3DynamicFont		_dfontSave;
	public T3DynamicFont		_dfontReserveTitle;

	public GameObject		_goSquadReserve;
	public GameObject		_goSquadField;
	public GameObject		_goSquadFieldPlayer;

	public List<GameObject>	_listFieldGo;
	public List<SquadPlayer>		_listFieldScr;
	/// <summary>
	/// Filled by reference in SquadFieldUtil. Index-based loops here read entries 0 to 17, so the
	/// list must hold at least 18 slots.
	/// </summary>
	public List<STSquadFieldPlayer>	_listPlayerField = new List<STSquadFieldPlayer>();

	private SquadFieldUtil		_scrSquadFieldUtil = new SquadFieldUtil();
	private EfficedentAdapter	_adapter = new EfficedentAdapter();
	/// <summary>
	/// True makes ChangeLineupEndFieldPlayerMain tween the starters. False snaps them to their
	/// targets.
	/// </summary>
	private bool				_bLineupRefresh = true;
	private Defines.E_LINEUP	_eLineup;
	private int					_iSalaryCap;
	public	int					_iTeamColor1;
	public	int					_iTeamColor2;

	public Vector3			_vecScroll;

	private	bool			_bSquadFieldSortList;
	private	bool			_bInitCircleCard;
	private	bool			_bInitSquadField;
	/// <summary>
	/// Set when a lineup change or starter animation begins. Cleared 2 seconds after
	/// ChangeLineupEndFieldPlayerMain runs.
	/// </summary>
	public	bool			_bSquadFieldPlayerMove;

	private GameObject		_goEffectLineup;

	public override void Awake()
	{
		base.Awake();
		_this = this;

		// Menu labels take consecutive text ids: font 0 gets 407, font 1 gets 408, and so on.
		for (int i = 0; i < _listMenuFont.Count; i++)
		{
			AMiscGame.SetGameText(_listMenuFont[i], 407 + i);
		}
		AMiscGame.SetGameText(_dfontLimit,			412);
		AMiscGame.SetGameText(_dfontTeamColor,		414);
		AMiscGame.SetGameText(_dfontReserve,		415);
		AMiscGame.SetGameText(_dfontLineupChange,	437);
		AMiscGame.SetGameText(_dfontSave,			476);
		AMiscGame.SetGameText(_dfontReserveTitle,	393);
	}

	public override void Start()
	{
		base.Start();

		_bSquadFieldSortList	= false;
		_bInitCircleCard		= false;
		_bInitSquadField		= false;
	}

	private void InitSquadField()
	{
		// Parks all 18 slot objects at y=-450. The first 11 get separate depths (slot 0 at z=-100,
		// slot 10 at z=-150); slots 11 to 17 share z=-100.
		for (int i = 0; i < 18; i++)
		{
			if (11 > i)
			{
				_listFieldGo[i].transform.localPosition = new Vector3(0f, -450f, i * -5f - 100f);
			}
			else
			{
				_listFieldGo[i].transform.localPosition = new Vector3(0f, -450f, -100f);
			}
		}
		// Gives the sorter its callbacks: re-sort the list and read the current reserve players.
		_scrMemberSorts.Init(SetList, GetPlayerReserve);
		_listView.SetAdapter(_adapter);
		_adapter.SetScrollView(_listView);
		// Saved so SetList and UpdateList can put the scroll handle back at its start after each
		// rebuild.
		_vecScroll = _goScroll.transform.localPosition;
	}

	public void InitCircleCard()
	{
		// Builds the circle mesh once, and only while the card is active. Later calls do nothing.
		if (!_bInitCircleCard && _scrSquadFieldCard._bSquadFieldCardActive)
		{
			_circleCard.Create(18, 48, 0.0f);
			_bInitCircleCard = true;
		}
	}

	public void InitSortList()
	{
		if (!_bSquadFieldSortList)
		{
			_scrMemberSorts.SetActive();
			_bSquadFieldSortList = true;
		}
	}

	/// <summary>
	/// Re-sorts with the given mode and rebuilds the rows. With 5 rows or fewer the scrollbar gets
	/// zero length and an empty rect; above that it uses a 440-long bar.
	/// </summary>
	public void SetList(int iSort)
	{
		_adapter.SetData(iSort);
		_adapter.notifyDataSetChanged(true);
		_goScroll.transform.localPosition = _vecScroll;
		if (5 >= _adapter.getCount())
		{
			_listView.SetCustomScrollBar(_goScroll, 0f, new Rect(0f, 0f, 0f, 0f));
		}
		else
		{
			_listView.SetCustomScrollBar(_goScroll, 440.0f, new Rect(-550, 172, 50, 406));
		}
	}

	public void UpdateList()
	{
		// InitData resets the sort mode to 1, so the argument-less SetData below always sorts by
		// mode 1, not by the sorter's current choice.
		_adapter.InitData(SharedData.stTeamInfo.listPlayer, _eLineup);
		_adapter.SetData();
		_adapter.notifyDataSetChanged(true);
		_goScroll.transform.localPosition = _vecScroll;
		if (5 >= _adapter.getCount())
		{
			_listView.SetCustomScrollBar(_goScroll, 0f, new Rect(0f, 0f, 0f, 0f));
		}
		else
		{
			_listView.SetCustomScrollBar(_goScroll, 440.0f, new Rect(-550, 172, 50, 406));
		}
	}

	public List<Defines.STPlayer> GetPlayerReserve()
	{
		return _adapter.GetPlayerReserve();
	}

	public void ChangePlayerReserve(Defines.STPlayer dst, Defines.STPlayer src)
	{
		_adapter.ChangePlayerReserve(dst, src);
	}

	/// <summary>
	/// Applies a lineup at once, with no slide. It sets the same resting positions the animated
	/// path ends at (field x=150, reserve x=-365), then places the starters by _bLineupRefresh and
	/// snaps the substitutes.
	/// </summary>
	public void UpdateLineup(Defines.E_LINEUP eLineup, vsmMatchFormation.FmtFormation FmtFormation, List<Defines.STPlayer> listPlayer, bool bLineupRefresh)
	{
		SetSquadField(eLineup, FmtFormation, listPlayer);
		SetSquadFieldLevel(false);
		SetSquadFieldFormation();
		_goSquadField.transform.position		= new Vector3(150f, _goSquadField.transform.position.y, _goSquadField.transform.position.z);
		_goSquadReserve.transform.position		= new Vector3(-365f, _goSquadReserve.transform.position.y, _goSquadReserve.transform.position.z);
		_bLineupRefresh = bLineupRefresh;
		ChangeLineupEndFieldPlayerMain();
		ChangeLineupEndFieldPlayerSub();
	}

	/// <summary>
	/// Only the sign of fTime matters: above 0 the reserve slides for a fixed 0.1 s and
	/// ChangeLineupAction runs from the tween callback. Otherwise the slots are re-parked and the
	/// action runs straight away.
	/// </summary>
	public void ChangeLineup(Defines.E_LINEUP eLineup, vsmMatchFormation.FmtFormation FmtFormation, List<Defines.STPlayer> listPlayer, int iSalaryCap, int iTeamColor1, int iTeamColor2, float fTime)
	{
		_bSquadFieldPlayerMove = true;
		// One-shot callback. The adapter clears it after calling it, so ChangeLineupAction2 runs
		// once for each ChangeLineup.
		_adapter.SetEndMenu(ChangeLineupAction2);
		_eLineup = eLineup;
		_iSalaryCap = iSalaryCap;
		_iTeamColor1 = iTeamColor1;
		_iTeamColor2 = iTeamColor2;

		if (0 < fTime)
		{
			_goSquadField.transform.position = new Vector3(1000f, _goSquadField.transform.position.y, _goSquadField.transform.position.z);
			iTween.MoveTo(_goSquadReserve, iTween.Hash("x", -700f, "easeType", iTween.EaseType.easeOutQuart, "time", 0.1f, "oncompletetarget", gameObject, "oncomplete", "ChangeLineupAction", "oncompleteparams", new object[] { eLineup, FmtFormation, listPlayer }));
		}
		else
		{
			InitSquadField();
			_goSquadField.transform.position = new Vector3(1000f, _goSquadField.transform.position.y, _goSquadField.transform.position.z);
			_goSquadReserve.transform.position = new Vector3(-700f, _goSquadReserve.transform.position.y, _goSquadReserve.transform.position.z);
			ChangeLineupAction(new object[] { eLineup, FmtFormation, listPlayer });
		}

		DestroyImmediate(_goEffectLineup);
	}

	/// <summary>
	/// Receives iTween's oncompleteparams. Unboxing obj[0] through byte works only if E_LINEUP's
	/// underlying type is byte; otherwise the cast throws InvalidCastException.
	/// </summary>
	private void ChangeLineupAction(object[] obj)
	{
		for (int i = 0; i < 18; i++)
		{
			// Stops pending tweens on all 18 slots so that old moves do not run against the
			// positions SetSquadField is about to assign.
			iTween.Stop(_listFieldGo[i]);
		}
		SetSquadField((Defines.E_LINEUP)(byte)obj[0], (vsmMatchFormation.FmtFormation)obj[1], (List<Defines.STPlayer>)obj[2]);
	}

	private void ChangeLineupAction2()
	{
		// The level label shows "0" with no maximum while the field is off-screen. ChangeLineupEnd
		// later writes the real sum.
		SetSquadFieldLevel(true);
		SetSquadFieldFormation();
		_goSquadReserve.transform.position	= new Vector3(-365f, _goSquadReserve.transform.position.y, _goSquadReserve.transform.position.z);
		ChangeLineupEndFieldPlayerSub();
		// The field moves back from x=1000 to 150 after a 0.3 s delay over 0.3 s, and
		// ChangeLineupEnd runs when it arrives.
		iTween.MoveTo(_goSquadField, iTween.Hash("x", 150f, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.3f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "ChangeLineupEnd"));
	}

	private void ChangeLineupEnd()
	{
		if (null != _goEffectLineup)
		{
			DestroyImmediate(_goEffectLineup);
		}

		// League lineups load formation 1 into the strategy menu. Every other lineup loads
		// formation 2.
		if (Defines.E_LINEUP.LEAGUE == _eLineup)
		{
			SSquad._this._scrSquadMenuStrategy.SetData(SharedData.stTeamInfo.stFmtFormation1);
		}
		else
		{
			SSquad._this._scrSquadMenuStrategy.SetData(SharedData.stTeamInfo.stFmtFormation2);
		}
		SSquad._this._scrSquadMenuStrategy.InitOverlapping();
		SSquad._this._scrSquadDesignation.Init(SSquad._this._bSquadDesignationInit);
		SSquad._this._scrSquadTeamColor.SetTeamColor(_listPlayerField, SSquad._this._eLineUp, _iTeamColor1, _iTeamColor2, 0f, false);
		SSquad._this._scrSquadPopupLineup.MoveOutTween();
		SetSquadFieldLevel(false);
		_bLineupRefresh = true;
		// Delayed by 0.1 s so the starters begin moving just after the panels refresh.
		Invoke("ChangeLineupEndFieldPlayerMain", 0.1f);
	}

	private void ChangeLineupEndFieldPlayerMain()
	{
		_bSquadFieldPlayerMove = true;
		float fDelay = 0;
		// Needs at least 11 starters after filtering, because indices 0 to 10 are read below.
		List<STSquadFieldPlayer> listFieldMain = _listPlayerField.Where(row => row._iTeamFormatIdx < 11).ToList();
		listFieldMain.Sort((s1, s2) => s2._fDistance.CompareTo(s1._fDistance));
		for (int i = 0; i < 11; i++)
		{
			iTween.Stop(listFieldMain[i]._go);
		}
		if (_bLineupRefresh)
		{
			for (int j = 0; j < 5; j++)
			{
				// Moves the starters in pairs taken by descending distance. Entries 0 and 1 start
				// at delay 0 and entries 8 and 9 at 0.4 s; even entries take 0.45 s, odd entries
				// 0.5 s. Entry 10 follows alone at 0.5 s.
				iTween.MoveTo(listFieldMain[j * 2]._go, iTween.Hash("x", listFieldMain[j * 2]._vecTargetPosition.x, "y", listFieldMain[j * 2]._vecTargetPosition.y, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.45f));
				iTween.MoveTo(listFieldMain[j * 2 + 1]._go, iTween.Hash("x", listFieldMain[j * 2 + 1]._vecTargetPosition.x, "y", listFieldMain[j * 2 + 1]._vecTargetPosition.y, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time",  0.5f));
				fDelay += 0.1f;
			}
			iTween.MoveTo(listFieldMain[10]._go, iTween.Hash("x", listFieldMain[10]._vecTargetPosition.x, "y", listFieldMain[10]._vecTargetPosition.y, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.5f));
		}
		else
		{
			for (int i = 0; i < listFieldMain.Count; i++)
			{
				// The snap path changes only x and y, so each slot keeps the depth set in
				// InitSquadField.
				listFieldMain[i]._go.transform.localPosition = new Vector3(listFieldMain[i]._vecTargetPosition.x, listFieldMain[i]._vecTargetPosition.y, listFieldMain[i]._go.transform.localPosition.z);
			}
		}
		// Runs in both branches, so the move flag stays set for 2 seconds even when nothing
		// tweens.
		Invoke("ChangeLineupEndFieldPlayerMain2", 2f);
	}

	private void ChangeLineupEndFieldPlayerMain2()
	{
		_bSquadFieldPlayerMove = false;
	}

	private void ChangeLineupEndFieldPlayerSub()
	{
		List<STSquadFieldPlayer> listFieldMain = _listPlayerField.Where(row => row._iTeamFormatIdx < 11).ToList();
		listFieldMain.Sort((s1, s2) => s2._fDistance.CompareTo(s1._fDistance));
		// Goes by list position 11 to 17, not by _iTeamFormatIdx. It snaps the full target vector,
		// z included.
		for (int i = 11; i < 18; i++)
		{
			_listPlayerField[i]._go.transform.localPosition = _listPlayerField[i]._vecTargetPosition;
		}
	}

	/// <summary>
	/// Rebuilds the slot data only, leaving the mask, background and button as they are. The
	/// adapter is seeded from listPlayer instead of the shared roster. A lineup that is neither
	/// LEAGUE nor FREE leaves the slots untouched.
	/// </summary>
	public void ResetSquadFieldPlayer(Defines.E_LINEUP eLineup, vsmMatchFormation.FmtFormation FmtFormation, List<Defines.STPlayer> listPlayer)
	{
		if (Defines.E_LINEUP.LEAGUE == eLineup)
		{
			_scrSquadFieldUtil.SetSquadFieldLeague(ref _listFieldGo, ref _listPlayerField, FmtFormation, listPlayer);
		}
		else if (Defines.E_LINEUP.FREE == eLineup)
		{
			_scrSquadFieldUtil.SetSquadFieldFree(ref _listFieldGo, ref _listPlayerField, FmtFormation, listPlayer);
		}
		_adapter.InitData(listPlayer, eLineup);
		SetList(_scrMemberSorts._iSort);
	}

	/// <summary>
	/// Any lineup other than LEAGUE takes the free-lineup visuals and layout. The reserve list is
	/// always rebuilt from SharedData's full roster.
	/// </summary>
	public void SetSquadField(Defines.E_LINEUP eLineup, vsmMatchFormation.FmtFormation FmtFormation, List<Defines.STPlayer> listPlayer)
	{
		if (Defines.E_LINEUP.LEAGUE == eLineup)
		{
			_sprMask.color = new Color(0.23f, 0.25f, 0.09f);
			_sprMask.Commit();
			AMisc.SetImage(_sprSquadFieldBG, "Images/New/Squad/squad_field_r", false);
			_btnSquadFieldLineup.SetImage("squad_bt_lineupl_n", "squad_bt_lineupl_p", string.Empty);
			_scrSquadFieldUtil.SetSquadFieldLeague(ref _listFieldGo, ref _listPlayerField, FmtFormation, listPlayer);
		}
		else
		{
			_sprMask.color = new Color(0.06f, 0.18f, 0.3f);
			_sprMask.Commit();
			AMisc.SetImage(_sprSquadFieldBG, "Images/New/Squad/squad_field_c", false);
			_btnSquadFieldLineup.SetImage("squad_bt_lineupf_n", "squad_bt_lineupf_p", string.Empty);
			_scrSquadFieldUtil.SetSquadFieldFree(ref _listFieldGo, ref _listPlayerField, FmtFormation, listPlayer);
		}
		_adapter.InitData(SharedData.stTeamInfo.listPlayer, eLineup);
		SetList(_scrMemberSorts._iSort);
	}

	/// <summary>
	/// bInit true shows "0" and a blank maximum. Otherwise it sums iCostLevel over all 18 slots;
	/// for example, a sum of 85 in a league with cap 100 shows "85" and "/100", while free lineups
	/// show text 413.
	/// </summary>
	public void SetSquadFieldLevel(bool bInit = false)
	{
		if (bInit)
		{
			AMisc.SetTextDynamic(_dfontLevel, "0");
			AMisc.SetTextDynamic(_dfontMaxLevel, string.Empty);
		}
		else
		{
			int i_Level = 0;
			for (int i = 0; i < 18; i++)
			{
				i_Level += _listPlayerField[i]._stPlayer.iCostLevel;
			}
			AMisc.SetTextDynamic(_dfontLevel, i_Level.ToString());
			if (Defines.E_LINEUP.LEAGUE == _eLineup)
			{
				AMisc.SetTextDynamic(_dfontMaxLevel, string.Format("/{0}", _iSalaryCap));
			}
			else
			{
				AMiscGame.SetGameText(_dfontMaxLevel, 413);
			}
		}
	}

	/// <summary>
	/// Counts the starters in each grid row _iType2IndexY (0 to 5), then joins the counts from row
	/// 4 down to row 0 and skips empty rows. Counts row4=1, row3=4, row2=4, row1=2 give "1-4-4-2-",
	/// trimmed to "1-4-4-2". Row 5 is counted but never printed.
	/// </summary>
	public void SetSquadFieldFormation()
	{
		int[] i_DF = new int[6] { 0, 0, 0, 0, 0, 0 };
		List<STSquadFieldPlayer> listFieldMain = _listPlayerField.Where(row => 0 <= row._iTeamFormatIdx && row._iTeamFormatIdx < 11).ToList();
		for (int i = 0; i < listFieldMain.Count; i++)
		{
			i_DF[listFieldMain[i]._iType2IndexY]++;
		}
		string str_Value = string.Empty;
		for (int i = 4; i >= 0; i--)
		{
			if (0 < i_DF[i])
			{
				str_Value += string.Format("{0}-", i_DF[i]);
			}
		}
		// Needs at least one printed row. With none, the string is empty and Substring gets length
		// -1, which throws.
		AMisc.SetTextDynamic(_dfontFormation, str_Value.Substring(0, str_Value.Length - 1));
	}

	/// <summary>
	/// Applies a preset through SquadFieldUtil, then always tweens the starters, snaps the
	/// substitutes and rewrites the formation label.
	/// </summary>
	public void SetSquadFieldFormationIndex(int iFormationIndex)
	{
		_scrSquadFieldUtil.SetSquadFieldFormation(ref _listPlayerField, iFormationIndex, _eLineup);
		_bLineupRefresh = true;
		ChangeLineupEndFieldPlayerMain();
		ChangeLineupEndFieldPlayerSub();
		SetSquadFieldFormation();
	}

	public void MoveFieldPlayerDigital()
	{
		for (int i = 0; i < 11; i++)
		{
			// Places the first 11 list entries on a 90 by 96 grid: X=0 gives x=180 and X=4 gives
			// x=-180; Y=0 gives y=240 and Y=2 gives y=48.
			_listPlayerField[i]._go.transform.localPosition = new Vector3(180 - _listPlayerField[i]._iType2IndexX * 90, 240 - _listPlayerField[i]._iType2IndexY * 96, _listPlayerField[i]._go.transform.localPosition.z);
		}
	}

	public void MoveFieldPlayerAnalog()
	{
		// The filter starts above 0, so the entry with _iTeamFormatIdx 0 is not repositioned here.
		List<STSquadFieldPlayer> listFieldMain = _listPlayerField.Where(row => 0 < row._iTeamFormatIdx && row._iTeamFormatIdx < 11).ToList();
		for (int i = 0; i < 5; i++)
		{
			List<STSquadFieldPlayer> row = listFieldMain.Where(column => column._iType2IndexY == i).ToList();
			STSquadFieldPlayer stVanguard = row.Find(element => element._iType2IndexX == 2);
			// Without a player in column 2 the row closes up at 120 spacing: X=0 gives 180, X=1
			// gives 60, X=3 gives -60, X=4 gives -180. With a player in column 2 the spacing is
			// 90, so 0 gives 180, 2 gives 0 and 4 gives -180.
			if (stVanguard == null)
			{
				for (int j = 0; j < row.Count; j++)
				{
					if (row[j]._iType2IndexX < 2)
					{
						row[j]._iType2X = 180 - row[j]._iType2IndexX * 120;
					}
					else
					{
						row[j]._iType2X = 180 - (row[j]._iType2IndexX - 1) * 120;
					}
				}
			}
			else
			{
				for (int j = 0; j < row.Count; j++)
				{
					row[j]._iType2X = 180 - row[j]._iType2IndexX * 90;
				}
			}
		}
		for (int i = 0; i < listFieldMain.Count; i++)
		{
			// Tweens only the slots whose x differs, and only on x. A row with Y=5 keeps its
			// previous _iType2X.
			if (listFieldMain[i]._go.transform.localPosition.x != listFieldMain[i]._iType2X)
			{
				iTween.MoveTo(listFieldMain[i]._go, iTween.Hash("x", listFieldMain[i]._iType2X, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
			}
		}
	}

	/// <summary>
	/// For a starter, a goalkeeper unlocks only goalkeeper reserves and any other player unlocks
	/// only non-goalkeepers; the rest are locked. For a reserve, every visible cell is unlocked.
	/// </summary>
	public void SquadFieldReserveMoveIn(STSquadFieldPlayer stSquadFieldPlayer)
	{
		List<SquadPlayerReserve> listSPR = _adapter.GetListSquadPlayerReserve();
		if (11 > stSquadFieldPlayer._iTeamFormatIdx)
		{
			if (stSquadFieldPlayer._stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
			{
				for (int i = 0; i < listSPR.Count; i++)
				{
					if (null != listSPR[i]._scrSquadPlayerLeft._stSquadFieldPlayer)
					{
						if (Defines.E_PLAYER_POS_AB.GK == listSPR[i]._scrSquadPlayerLeft._stSquadFieldPlayer._stPlayer.eBestPosAbType)
						{
							listSPR[i]._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetClean();
						}
						else
						{
							listSPR[i]._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetLock();
						}
					}
					if (null != listSPR[i]._scrSquadPlayerRight._stSquadFieldPlayer)
					{
						if (Defines.E_PLAYER_POS_AB.GK == listSPR[i]._scrSquadPlayerRight._stSquadFieldPlayer._stPlayer.eBestPosAbType)
						{
							listSPR[i]._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetClean();
						}
						else
						{
							listSPR[i]._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetLock();
						}
					}
				}
			}
			else
			{
				for (int i = 0; i < listSPR.Count; i++)
				{
					if (null != listSPR[i]._scrSquadPlayerLeft._stSquadFieldPlayer)
					{
						if (Defines.E_PLAYER_POS_AB.GK != listSPR[i]._scrSquadPlayerLeft._stSquadFieldPlayer._stPlayer.eBestPosAbType)
						{
							listSPR[i]._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetClean();
						}
						else
						{
							listSPR[i]._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetLock();
						}
					}
					if (null != listSPR[i]._scrSquadPlayerRight._stSquadFieldPlayer)
					{
						if (Defines.E_PLAYER_POS_AB.GK != listSPR[i]._scrSquadPlayerRight._stSquadFieldPlayer._stPlayer.eBestPosAbType)
						{
							listSPR[i]._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetClean();
						}
						else
						{
							listSPR[i]._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetLock();
						}
					}
				}
			}
			// Stores the same rule in the adapter, so cells the list view binds later with SetCell
			// come up locked or unlocked to match.
			_adapter.SetLock(true, stSquadFieldPlayer._stPlayer.eBestPosAbType);
		}
		else
		{
			for (int i = 0; i < listSPR.Count; i++)
			{
				listSPR[i]._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetClean();
				listSPR[i]._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetClean();
			}
			_adapter.SetLock(false, stSquadFieldPlayer._stPlayer.eBestPosAbType);
		}
	}

	public void SquadFieldReserveMoveOut()
	{
		List<SquadPlayerReserve> listSPR = _adapter.GetListSquadPlayerReserve();
		for (int i = 0; i < listSPR.Count; i++)
		{
			listSPR[i]._scrSquadPlayerLeft._scrSquadFieldMoveBtn.SetClean();
			if (null != listSPR[i]._scrSquadPlayerRight._stSquadFieldPlayer)
			{
				listSPR[i]._scrSquadPlayerRight._scrSquadFieldMoveBtn.SetClean();
			}
		}
		// MAX together with the lock flag set to false leaves cells bound later unlocked.
		_adapter.SetLock(false, Defines.E_PLAYER_POS_AB.MAX);
	}

	/// <summary>
	/// Slides the menu out of view (save button to x=650, menus and help to y=-60) and installs the
	/// back action. SquadMenuMoveOut puts back x=475 and y=0 and unchecks every menu.
	/// </summary>
	public void SquadMenuMoveIn(SMainMenu.BackAction delBackAction)
	{
		_btnMenuSave.gameObject.transform.localPosition = new Vector3(650, _btnMenuSave.gameObject.transform.localPosition.y, _btnMenuSave.gameObject.transform.localPosition.z);
		for (int i = 0; i < _listMenu.Count; i++)
		{
			_listMenu[i].gameObject.transform.localPosition = new Vector3(_listMenu[i].gameObject.transform.localPosition.x, -60, _listMenu[i].gameObject.transform.localPosition.z);
		}
		SMainMenu._this.SetBackAction(delBackAction);
		_btnHelp.transform.localPosition = new Vector3(_btnHelp.transform.localPosition.x, -60, _btnHelp.transform.localPosition.z);
	}

	public void SquadMenuMoveOut()
	{
		_btnMenuSave.gameObject.transform.localPosition = new Vector3(475, _btnMenuSave.gameObject.transform.localPosition.y, _btnMenuSave.gameObject.transform.localPosition.z);
		for (int i = 0; i < _listMenu.Count; i++)
		{
			_listMenu[i].gameObject.transform.localPosition = new Vector3(_listMenu[i].gameObject.transform.localPosition.x, 0, _listMenu[i].gameObject.transform.localPosition.z);
			_listMenu[i].SetChecked(false);
		}
		_btnHelp.transform.localPosition = new Vector3(_btnHelp.transform.localPosition.x, 0, _btnHelp.transform.localPosition.z);
	}

	/// <summary>
	/// Uses the same resting positions as SquadMenuMoveOut, but leaves menu check states and the
	/// back action unchanged.
	/// </summary>
	private void OptionIn()
	{
		for (int i = _listMenu.Count - 1; 0 <= i; i--)
		{
			_listMenu[i].gameObject.transform.localPosition = new Vector3(_listMenu[i].gameObject.transform.localPosition.x, 0, _listMenu[i].gameObject.transform.localPosition.z);
		}
		_btnMenuSave.gameObject.transform.localPosition = new Vector3(475, _btnMenuSave.gameObject.transform.localPosition.y, _btnMenuSave.gameObject.transform.localPosition.z);
		_btnHelp.transform.localPosition = new Vector3(_btnHelp.transform.localPosition.x, 0, _btnHelp.transform.localPosition.z);
	}

	/// <summary>
	/// Called from the adapter's Complete after each list rebuild.
	/// </summary>
	public void CompleteList()
	{
		OptionIn();
	}

	/// <summary>
	/// Removes the "(Clone)" suffix Unity adds to instantiated names, and parents the object to
	/// this screen while keeping the prefab's local position. The animation starts 0.2 s later
	/// through EffectCoroutine.
	/// </summary>
	private GameObject EffectPlay(string strPath)
	{
		GameObject goEffect = (GameObject)Instantiate(Resources.Load(strPath));
		goEffect.name = goEffect.name.Replace("(Clone)", string.Empty);
		Vector3 vecPosition = goEffect.transform.localPosition;

		T3BaseObject.SetParent(goEffect, gameObject, vecPosition);
		StartCoroutine(EffectCoroutine(goEffect));
		return goEffect;
	}

	private IEnumerator EffectCoroutine(GameObject go)
	{
		yield return new WaitForSeconds(0.2f);
		AMisc.PlayAni(go);
	}

	/// <summary>
	/// Sets both team colors back to 0.
	/// </summary>
	public void ErrorTeamColor()
	{
		_iTeamColor1 = 0;
		_iTeamColor2 = 0;
	}
}
