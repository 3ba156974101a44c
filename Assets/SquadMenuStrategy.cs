/*
 * Runs a two-tab tactics popup: tab 0 edits each field player's overlap point on a 5x5 grid, and
 * tab 1 picks one of six attack and six defence strategies. SetData copies the incoming formation
 * into _FmtFormation and builds the delegate lists that MoveOut and ChangeMenu index by tab. So
 * SetData must run before MoveIn, ChangeMenu or InitOverlapping. MoveIn animates the popup in on
 * tab 1, and MoveOut hides the current tab and snaps everything back. Grid choices are written
 * into _FmtFormation as line = index / 5 and seq = index % 5, and InitOverlapping reads them back
 * as seq + line * 5.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// 전술 팝업 창.
public class SquadMenuStrategy : PopupScene
{
	// 루트 오브젝트.
	public GameObject		_goActive		= null;

	// 전술 버튼들.
	public List<T3BaseButton>	_listButtonAttack	= null;
	/// <summary>
	/// Both button lists are indexed by strategy option 0-5, and the loops below address six
	/// entries in each without checking Count.
	/// </summary>
	public List<T3BaseButton>	_listButtonDefence	= null;

	// 공격, 수비 이미지.
	public exSprite		_sprAttack				= null;
	/// <summary>
	/// Large image of the selected option; ChangeAttack and ChangeDefence slide it in and fade it
	/// from transparent.
	/// </summary>
	public exSprite		_sprDefence				= null;

	/// <summary>
	/// Backgrounds are set to x ±465 by MoveIn and back to 0 by MoveOut, without tweening.
	/// </summary>
	public exSprite		_sprAttackBG			= null;
	public exSprite		_sprDefenceBG			= null;

	/// <summary>
	/// Placed at y 30 while the strategy tab is visible and at y 630 when it is hidden.
	/// </summary>
	public exSprite		_sprFieldBG				= null;

	// 메뉴 버튼.
	public List<T3BaseButton>	_listButtonMenu		= null;
	/// <summary>
	/// The button index equals the tab type: 0 is overlap points, 1 is strategy.
	/// </summary>
	public List<T3DynamicFont>	_listFontMenu		= null;

	// 포진 정보(상위)
	public vsmMatchFormation.FmtFormation	_FmtFormation;

	/// <summary>
	/// Rebuilt on every GetAttackString call and read nowhere else.
	/// </summary>
	private string[] astrAttack;														// 공격 이름.
	private string[] astrDefence;														// 수비 이름.

	// 현재 선택된 전술 타입.
	private int _iSquadMenuStrategyType				= 0;								// 팝업 타입.
	/// <summary>
	/// Stays -1 until SetData copies the formation's values.
	/// </summary>
	private int _iAtkSimpleStrategyOption			= -1;								// 공격 포지션.
	private int _iDefSimpleStrategyOption			= -1;								// 수비 포지션.

	// 전술 이름 폰트.
	public List<T3DynamicFont>	_listFontAttack		= null;
	/// <summary>
	/// Labels receive consecutive game-text ids in Init.
	/// </summary>
	public List<T3DynamicFont>	_listFontDefence		= null;

	// 초기화 여부.
	private bool _bInit						= false;

	/// <summary>
	/// Parameterless callbacks used to show or hide one tab.
	/// </summary>
	public delegate void MenuIn();
	public delegate void MenuOut();
	/// <summary>
	/// Index 0 holds the overlap tab and index 1 the strategy tab, matching
	/// _iSquadMenuStrategyType; both lists are created once in SetData.
	/// </summary>
	private List<MenuIn> _listMenuIn		= null;
	private List<MenuOut> _listMenuOut		= null;

	// 붙박이 포인트 타겟 팝업.
	public GameObject _goOverlappingPoint		= null;		// 붙박이 포인트 타겟 팝업 루트
	/// <summary>
	/// Parent of the arrows; y 0 shows it, y -800 moves it off screen.
	/// </summary>
	public GameObject _goOverlappingArrow		= null;		// 붙박이 포인트 타겟 화살표

	/// <summary>
	/// Twenty-five point buttons, index = row * 5 + column, with button tags 7300 + index.
	/// </summary>
	public List<T3BaseButton>	_listOverlappingPoint	= null;		// 붙박이 포인트 리스트.
	/// <summary>
	/// One arrow per field player, in the same order as _listSquadPlayer and the dictionary keys.
	/// </summary>
	public List<exSpriteBorder>	_listOverlappingArrow	= null;		// 붙박이 포인트 화살표 리스트.

	/// <summary>
	/// Filled with the eleven field players by InitOverlapping or ClearOverlapping.
	/// </summary>
	public List<SquadPlayer> _listSquadPlayer		= null;					// 2차 포진 필드 선수.

	/// <summary>
	/// The key is the position in _listSquadPlayer; the value is a grid point 0-24.
	/// </summary>
	public Dictionary<int, int> _dicSquadPlayerOverlappingPoint = null;	// 2차 포진 필드 선수 인덱스, 붙박이 포인트 인덱스.
	/// <summary>
	/// Non-null only while a player is chosen and the point popup is shown.
	/// </summary>
	private SquadPlayer _scrSquadPlayerSelect		= null;						// 2차 포진 선택 선수.

	// 전술 팝업 초기화.
	private void Init()
	{
		// Texts are assigned once, no matter how often MoveIn runs.
		if (!_bInit)
		{
			_bInit = true;

			// 공격,수비 이름 초기화.
			for (int i = 0; i < _listFontAttack.Count; ++i)
				AMiscGame.SetGameText(_listFontAttack[i], i + 325);

			// Ids start at 331; with six attack labels they follow the attack range 325-330
			// directly.
			for (int i = 0; i < _listFontDefence.Count; ++i)
				AMiscGame.SetGameText(_listFontDefence[i], i + 331);

			for (int i = 0; i < _listFontMenu.Count; ++i)
				AMiscGame.SetGameText(_listFontMenu[i], i + 434);
		}
	}

	// 팝업상태를 셋팅한다.
	public void SetData(vsmMatchFormation.FmtFormation FmtFormation)
	{
		// The copy is allocated only on the first call, sized to that call's overlap array. Later
		// calls write into the same array, so their overlap length must not exceed the first one.
		if (_FmtFormation == null)
		{
			_FmtFormation = new vsmMatchFormation.FmtFormation();
			_FmtFormation.overlap = new vsmMatchFormation.FmtOverlapping[FmtFormation.overlap.Length];
		}

		// 서버 전송 데이터 복사
		for (int i = 0; i < FmtFormation.overlap.Length; ++i)
		{
			// Fields are written element by element into the popup's own array rather than
			// replacing it.
			_FmtFormation.overlap[i].ovrLoc.line = FmtFormation.overlap[i].ovrLoc.line;		// 라인
			_FmtFormation.overlap[i].ovrLoc.seq = FmtFormation.overlap[i].ovrLoc.seq;			// 순서
			_FmtFormation.overlap[i].ovrType = FmtFormation.overlap[i].ovrType;				// 붙박이 타입
		}
		_FmtFormation.iAtkSimpleStrategyOption = FmtFormation.iAtkSimpleStrategyOption;
		_FmtFormation.iDefSimpleStrategyOption = FmtFormation.iDefSimpleStrategyOption;

		// Working copies read by DrawAttack, DrawDefence and the getters.
		_iAtkSimpleStrategyOption = _FmtFormation.iAtkSimpleStrategyOption;
		_iDefSimpleStrategyOption = _FmtFormation.iDefSimpleStrategyOption;

		// The add order fixes the tab mapping: OverlappingIn at 0 and StrategyIn at 1. The same
		// holds for the Out list below.
		if (_listMenuIn == null)
		{
			_listMenuIn = new List<MenuIn>();
			_listMenuIn.Add(OverlappingIn);
			_listMenuIn.Add(StrategyIn);
		}

		if (_listMenuOut == null)
		{
			_listMenuOut = new List<MenuOut>();
			_listMenuOut.Add(OverlappingOut);
			_listMenuOut.Add(StrategyOut);
		}
	}

	// 팝업 불러오기.
	public void MoveIn()
	{
		// The root is activated before Init and the tweens so the objects they touch are live.
		_goActive.SetActive(true);

		Init();

		// 버튼 이동.
		float fDelay = 0f;
		// Each row starts 0.1 s after the previous one, so the sixth button pair begins at 0.5 s
		// and ends at 0.9 s.
		for (int i = 0 ; i < 6 ; i++)
		{
			iTween.MoveTo(_listButtonAttack[i].gameObject,
						  iTween.Hash("x", 310f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));

			iTween.MoveTo(_listButtonDefence[i].gameObject,
						  iTween.Hash("x", -315f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));

			fDelay += 0.1f;
		}

		// The backgrounds jump into place; only the buttons and images are tweened.
		_sprFieldBG.transform.localPosition	= new Vector3(_sprFieldBG.transform.localPosition.x,				30f,	_sprFieldBG.transform.localPosition.z);
		_sprAttackBG.transform.localPosition	= new Vector3(465f,			_sprAttackBG.transform.localPosition.y,	_sprAttackBG.transform.localPosition.z);
		_sprDefenceBG.transform.localPosition	= new Vector3(-465f,		_sprDefenceBG.transform.localPosition.y,	_sprDefenceBG.transform.localPosition.z);

		// The popup always opens on the strategy tab, so menu button 1 is the one checked below.
		_iSquadMenuStrategyType = 1;

		// 메뉴버튼
		fDelay = 0.8f;
		// Menu buttons reset to y 0 and rise to 60 with delays of 0.8 s, 0.9 s and so on.
		for (int i = 0 ; i < _listButtonMenu.Count ; ++i)
		{
			if (_iSquadMenuStrategyType == i)
				_listButtonMenu[i].SetChecked(true);
			else
				_listButtonMenu[i].SetChecked(false);

			_listButtonMenu[i].transform.localPosition	= new Vector3(	_listButtonMenu[i].transform.localPosition.x,	0f,	_listButtonMenu[i].transform.localPosition.z);
			iTween.MoveTo(_listButtonMenu[i].gameObject, iTween.Hash("y", 60f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));
			fDelay += 0.1f;
		}

		// 공격,수비 전술.
		ChangeAttack(_iAtkSimpleStrategyOption, 0.2f);
		ChangeDefence(_iDefSimpleStrategyOption, 0.5f);

		// Enables the twelve strategy buttons; its tweens target the same end positions as the two
		// calls above.
		StrategyIn();
	}

	// 팝업 내리기.
	public void MoveOut()
	{
		// Hides whichever tab is open; skipped when SetData has never built the list.
		if (_listMenuOut != null)
			_listMenuOut[_iSquadMenuStrategyType]();

		// 버튼 이동.
		float fDelay = 0f;
		// Buttons return to x 0 with the same stagger as MoveIn.
		for (int i = 0 ; i < 6 ; i++)
		{
			iTween.MoveTo(_listButtonAttack[i].gameObject,
						  iTween.Hash("x", 0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));

			iTween.MoveTo(_listButtonDefence[i].gameObject,
						  iTween.Hash("x", 0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));

			fDelay += 0.1f;
		}

		// Hidden positions are set instantly, not animated.
		_sprFieldBG.transform.localPosition	= new Vector3(_sprFieldBG.transform.localPosition.x,				630f,	_sprFieldBG.transform.localPosition.z);
		_sprAttackBG.transform.localPosition	= new Vector3(0f,			_sprAttackBG.transform.localPosition.y,	_sprAttackBG.transform.localPosition.z);
		_sprDefenceBG.transform.localPosition	= new Vector3(0f,			_sprDefenceBG.transform.localPosition.y,	_sprDefenceBG.transform.localPosition.z);

		// 메뉴버튼
		for (int i = 0 ; i < _listButtonMenu.Count ; ++i)
		{
			// Stops any pending rise from MoveIn so a late tween cannot move the button after the
			// reset to y 0.
			iTween.Stop(_listButtonMenu[i].gameObject);
			_listButtonMenu[i].transform.localPosition	= new Vector3(_listButtonMenu[i].transform.localPosition.x,	0f,	_listButtonMenu[i].transform.localPosition.z);
		}

		// 공격,수비 전술.
		_sprAttack.transform.localPosition	= new Vector3(_sprAttack.transform.localPosition.x,	-420f,	_sprAttack.transform.localPosition.z);
		// Leaves the image transparent and below view, so the next ChangeAttack starts from the
		// hidden state.
		_sprAttack.color			= new Color(_sprAttack.color.r,	_sprAttack.color.g,	_sprAttack.color.b,	0f);

		// Defence image is parked above view at y 470, the opposite side from the attack image.
		_sprDefence.transform.localPosition	= new Vector3(_sprDefence.transform.localPosition.x,	470f,	_sprDefence.transform.localPosition.z);
		_sprDefence.color			= new Color(_sprDefence.color.r,	_sprDefence.color.g,	_sprDefence.color.b,	0f);

		// 붙박이 화살표
		_goOverlappingArrow.transform.localPosition	= new Vector3(_goOverlappingArrow.transform.localPosition.x,	-800f,	_goOverlappingArrow.transform.localPosition.z);
	}

	// 공격 전술 변경.
	public void ChangeAttack(int iAtkSimpleStrategyOption, float fDelay = 0.1f)
	{
		// Updates both the working value and the formation copy; _FmtFormation must already exist
		// from SetData.
		_iAtkSimpleStrategyOption = iAtkSimpleStrategyOption;
		_FmtFormation.iAtkSimpleStrategyOption = _iAtkSimpleStrategyOption;

		// 그리기.
		DrawAttack();

		// 애니메이션.
		_sprAttack.transform.localPosition	= new Vector3(_sprAttack.transform.localPosition.x,	-420f,	_sprAttack.transform.localPosition.z);
		// Slides from y -420 to 170 over 0.4 s after fDelay.
		iTween.MoveTo(_sprAttack.gameObject, iTween.Hash("y", 170f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));

		// Alpha is forced to 0 first so the fade always runs from fully transparent to 1.
		_sprAttack.color			= new Color(_sprAttack.color.r,	_sprAttack.color.g,	_sprAttack.color.b,	0f);
		iTween.FadeTo(_sprAttack.gameObject, iTween.Hash("alpha", 1f,	"delay", fDelay, "time", 0.4f));
	}

	// 수비 전술 변경.
	public void ChangeDefence(int iDefSimpleStrategyOption, float fDelay = 0.1f)
	{
		_iDefSimpleStrategyOption = iDefSimpleStrategyOption;
		// Same bookkeeping as ChangeAttack, for the defence side.
		_FmtFormation.iDefSimpleStrategyOption = _iDefSimpleStrategyOption;

		// 그리기.
		DrawDefence();

		// 애니메이션.
		_sprDefence.transform.localPosition	= new Vector3(_sprDefence.transform.localPosition.x,	470f,	_sprDefence.transform.localPosition.z);
		// Slides from y 470 down to -120, the mirror of the attack image.
		iTween.MoveTo(_sprDefence.gameObject, iTween.Hash("y", -120f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));

		// Unlike the attack image, this fade starts from alpha 0.4 rather than 0.
		_sprDefence.color			= new Color(_sprDefence.color.r,	_sprDefence.color.g,	_sprDefence.color.b, 0.4f);
		iTween.FadeTo(_sprDefence.gameObject, iTween.Hash("alpha", 1f, "delay", fDelay, "time", 0.4f));
	}

	// 전술을 그린다.
	private void DrawAttack()
	{
		// Exactly one button is checked for options 0-5; with -1 none is checked.
		for (int i = 0 ; i < 6 ; ++i)
		{
			if (i == _iAtkSimpleStrategyOption)
				_listButtonAttack[i].SetChecked(true);
			else
				_listButtonAttack[i].SetChecked(false);
		}

		// The two-digit name uses option + 1, so option 0 loads "squad_atk_01_big" and option 5
		// loads "squad_atk_06_big".
		AMisc.SetAtlasImage(_sprAttack, string.Format("squad_atk_{0:00}_big",  _iAtkSimpleStrategyOption + 1));
	}

	private void DrawDefence()
	{
		for (int i = 0 ; i < 6 ; ++i)
		{
			if (i == _iDefSimpleStrategyOption)
				_listButtonDefence[i].SetChecked(true);
			else
				_listButtonDefence[i].SetChecked(false);
		}

		// Option 2, for example, loads "squad_def_03_big".
		AMisc.SetAtlasImage(_sprDefence, string.Format("squad_def_{0:00}_big", _iDefSimpleStrategyOption + 1));
	}

	// 공격 포지션 확인용.
	public int GetAttack()
	{
		// Returns -1 until SetData has run.
		return _iAtkSimpleStrategyOption;
	}

	// 수비 포지션 확인용.
	public int GetDefence()
	{
		return _iDefSimpleStrategyOption;
	}

	// 공격 포지션 이름 가져오기.
	public string GetAttackString()
	{
		// Attack names come from Lua keys 1-6 of SSQUAD_MENUSTRATEGY.
		int i		= 0;
		astrAttack	= new string[6];
		for (i = 0; i < 6 ; i++)
			astrAttack[i]	= StringData.GetStringFromGameText( T3Lua.GetString("SSQUAD_MENUSTRATEGY", i + 1));

		// The current option must be 0-5 for this index.
		return astrAttack[_iAtkSimpleStrategyOption];
	}

	// 수비 포지션 이름 가져오기.
	public string GetDefenceString()
	{
		// Defence names use keys 7-12, directly after the attack keys.
		int i		= 0;
		astrDefence	= new string[6];
		for (i = 0; i < 6 ; i++)
			astrDefence[i]	= StringData.GetStringFromGameText( T3Lua.GetString("SSQUAD_MENUSTRATEGY", i + 7));

		// Same range requirement as the attack lookup.
		return astrDefence[_iDefSimpleStrategyOption];
	}


	/// <summary>
	/// Handles taps on field players, which carry tag 8702. This overload is separate from the
	/// override below.
	/// </summary>
	public void OnTouchUp(T3BaseButton button)
	{
		int iTag	= button.iTag;

		switch (iTag)
		{
		case 8702:			// 필드 선수 선택.
			{
				// The button's _obj must hold the SquadPlayer it belongs to.
				SquadPlayer scrSquadPlayer		= (SquadPlayer)button._obj;
				// Goalkeepers get no overlap point, so their taps are ignored.
				if (scrSquadPlayer._stSquadFieldPlayer._stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
					break;

				// Select state 0 is idle and 4 is selected: tapping an idle player selects it, and
				// tapping a selected one clears the current selection.
				switch (scrSquadPlayer._iSelectType)
				{
				case 0:
					// Every player is reset first so only one stays highlighted.
					for (int i = 0 ; i < _listSquadPlayer.Count ; ++i)
						_listSquadPlayer[i].SelectSquadPlayer(0);

					_scrSquadPlayerSelect = scrSquadPlayer;
					_scrSquadPlayerSelect.SelectSquadPlayer(4);

					// 붙박이 포인트 팝업.
					_goOverlappingPoint.transform.localPosition	= new Vector3(_goOverlappingPoint.transform.localPosition.x,	0f,	_goOverlappingPoint.transform.localPosition.z);

					// The chosen player's arrow is drawn in cyan and the others in yellow.
					OverlappingDraw(new Color(0f, 1f, 1f));
					break;

				case 4:
					_scrSquadPlayerSelect.SelectSquadPlayer(0);
					_scrSquadPlayerSelect = null;
					// -800 moves the point popup off screen.
					_goOverlappingPoint.transform.localPosition	= new Vector3(_goOverlappingPoint.transform.localPosition.x,	-800f,	_goOverlappingPoint.transform.localPosition.z);
					break;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Handles the tab buttons (7200, 7201) and the 25 grid point buttons.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// 버튼 이벤트.
		switch (button.iTag)
		{
		case 7200:	// 붙박이 포인트 메뉴 선택
			// Tapping the tab that is already active does nothing.
			if (_iSquadMenuStrategyType != 0)
				ChangeMenu(0);
			break;

		case 7201:	// 전술 메뉴 선택
			if (_iSquadMenuStrategyType != 1)
				ChangeMenu(1);
			break;

		// Tags 7300-7324 map to grid points 0-24.
		case 7300:		// 붙박이 포인트 버튼.
		case 7301:
		case 7302:
		case 7303:
		case 7304:
		case 7305:
		case 7306:
		case 7307:
		case 7308:
		case 7309:
		case 7310:
		case 7311:
		case 7312:
		case 7313:
		case 7314:
		case 7315:
		case 7316:
		case 7317:
		case 7318:
		case 7319:
		case 7320:
		case 7321:
		case 7322:
		case 7323:
		case 7324:
			// Without a selected player, the tap only closes the popup at the end.
			if (null != _scrSquadPlayerSelect)
			{
				// Index in range: the player keeps its own index.
				if (0 <= _scrSquadPlayerSelect._iIndex &&
					_scrSquadPlayerSelect._iIndex < _FmtFormation.overlap.Length)
				{
					int iPointIndex			= button.iTag - 7300;

					// The dictionary is keyed by the player's list index, while the formation
					// below is indexed by _iTeamFormatIdx.
					_dicSquadPlayerOverlappingPoint[_scrSquadPlayerSelect._iIndex]	= iPointIndex;

					OverlappingDraw(Color.yellow);

					// 설정 데이터에 셋팅.
					_FmtFormation.overlap[_scrSquadPlayerSelect._stSquadFieldPlayer._iTeamFormatIdx].ovrLoc.line	= (vsmMatchFormation.EFmtLocVertical)(iPointIndex / 5);
					_FmtFormation.overlap[_scrSquadPlayerSelect._stSquadFieldPlayer._iTeamFormatIdx].ovrLoc.seq		= (vsmMatchFormation.EFmtLocHorizontal)(iPointIndex % 5);
					_FmtFormation.overlap[_scrSquadPlayerSelect._stSquadFieldPlayer._iTeamFormatIdx].ovrType		= vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeAlways;
				}
				else if (-2 == _scrSquadPlayerSelect._iIndex)		// 원위치
				{
					// At -2 the index is restored from _iIndexOverlab before the same updates as
					// the branch above.
					_scrSquadPlayerSelect._iIndex	= _scrSquadPlayerSelect._iIndexOverlab;

					int iPointIndex					= button.iTag - 7300;

					_dicSquadPlayerOverlappingPoint[_scrSquadPlayerSelect._iIndex]	= iPointIndex;

					OverlappingDraw(Color.yellow);

					// 설정 데이터에 셋팅.
					_FmtFormation.overlap[_scrSquadPlayerSelect._stSquadFieldPlayer._iTeamFormatIdx].ovrLoc.line	= (vsmMatchFormation.EFmtLocVertical)(iPointIndex / 5);
					_FmtFormation.overlap[_scrSquadPlayerSelect._stSquadFieldPlayer._iTeamFormatIdx].ovrLoc.seq		= (vsmMatchFormation.EFmtLocHorizontal)(iPointIndex % 5);
					_FmtFormation.overlap[_scrSquadPlayerSelect._stSquadFieldPlayer._iTeamFormatIdx].ovrType		= vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeAlways;
				}

				// The selection is cleared after either branch, so the next tap starts fresh.
				_scrSquadPlayerSelect.SelectSquadPlayer(0);
				_scrSquadPlayerSelect = null;

				// Tells the squad screen that the formation changed.
				SSquad._this.SquadChange(true);
			}

			// The point popup closes in every case, including when no player was selected.
			_goOverlappingPoint.transform.localPosition	= new Vector3(_goOverlappingPoint.transform.localPosition.x,	-800f,	_goOverlappingPoint.transform.localPosition.z);
			break;
		}
	}

	// 팝업 변경.
	private void ChangeMenu(int iSquadMenuStrategyType)
	{
		// The old tab is hidden before the new one is shown; both lists come from SetData.
		_listButtonMenu[_iSquadMenuStrategyType].SetChecked(false);
		_listMenuOut[_iSquadMenuStrategyType]();

		_iSquadMenuStrategyType = iSquadMenuStrategyType;

		_listButtonMenu[_iSquadMenuStrategyType].SetChecked(true);
		_listMenuIn[_iSquadMenuStrategyType]();
	}

	// 붙박이 포인트 초기화.
	private void InitOverlappingData()
	{
		// Existing containers are cleared rather than replaced.
		if (_listSquadPlayer == null)
			_listSquadPlayer = new List<SquadPlayer>();
		else
			_listSquadPlayer.Clear();

		if (_dicSquadPlayerOverlappingPoint == null)
			_dicSquadPlayerOverlappingPoint = new Dictionary<int, int>();
		else
			_dicSquadPlayerOverlappingPoint.Clear();

		// Resets every point's x by column: x = 180 - 90 * j, so column 0 sits at 180 and column 4
		// at -180. y and z are kept.
		for (int i = 0 ; i < 5 ; ++i)
		{
			for (int j = 0 ; j < 5 ; ++j)
			{
				int iPointIndex	= i * 5 + j;

				_listOverlappingPoint[iPointIndex].transform.localPosition	= new Vector3(180f - 90f * j,
																						  _listOverlappingPoint[iPointIndex].transform.localPosition.y,
																						  _listOverlappingPoint[iPointIndex].transform.localPosition.z);
			}
		}
	}

	// 붙박이 포인트 초기화.
	public void InitOverlapping()
	{
		// Reads the eleven players from SSquad._this's field, which must be populated.
		InitOverlappingData();

		for (int i = 0 ; i < 11 ; ++i)
		{
			// Binds each field object's SquadPlayer to its field data.
			SquadPlayer scrSquadPlayer				= SSquad._this._scrSquadField._listFieldGo[i].GetComponent<SquadPlayer>();
			scrSquadPlayer._stSquadFieldPlayer			= SSquad._this._scrSquadField._listPlayerField[i];
			scrSquadPlayer._stPlayer					= SSquad._this._scrSquadField._listPlayerField[i]._stPlayer;
			scrSquadPlayer._iIndex						= i;
			// Kept so a player whose index became -2 can be restored in the touch handler.
			scrSquadPlayer._iIndexOverlab					= scrSquadPlayer._iIndex;
			scrSquadPlayer._iGroup						= -1;
			scrSquadPlayer.SelectSquadPlayer(0);

			_listSquadPlayer.Add(scrSquadPlayer);

			// The player's own grid point is Y * 5 + X. That point button is then moved to the
			// player's x so they line up.
			int iPointIndex			= _listSquadPlayer[i]._stSquadFieldPlayer._iType2IndexY * 5 +
										_listSquadPlayer[i]._stSquadFieldPlayer._iType2IndexX;

			// Only the upper bound is checked here.
			if (iPointIndex < _listOverlappingPoint.Count)
			{
				_listOverlappingPoint[iPointIndex].gameObject.transform.localPosition	= new Vector3(_listSquadPlayer[i]._stSquadFieldPlayer._iType2X,
																								_listOverlappingPoint[iPointIndex].gameObject.transform.localPosition.y,
																								_listOverlappingPoint[iPointIndex].gameObject.transform.localPosition.z);
			}

			int iTypeIndex			= _listSquadPlayer[i]._stSquadFieldPlayer._iTeamFormatIdx;
			iTypeIndex		= (int)_FmtFormation.overlap[iTypeIndex].ovrLoc.seq + (int)_FmtFormation.overlap[iTypeIndex].ovrLoc.line * 5;

			// Add would throw on a duplicate key, which is why InitOverlappingData clears the
			// dictionary first.
			_dicSquadPlayerOverlappingPoint.Add(i, iTypeIndex);
		}
	}

	// 붙박이 클리어.
	public void ClearOverlapping()
	{
		// Same setup as InitOverlapping, but it keeps each player's earlier _stSquadFieldPlayer,
		// so InitOverlapping must have run before.
		InitOverlappingData();

		for (int i = 0 ; i < 11 ; ++i)
		{
			SquadPlayer scrSquadPlayer				= SSquad._this._scrSquadField._listFieldGo[i].GetComponent<SquadPlayer>();
			scrSquadPlayer._stPlayer					= SSquad._this._scrSquadField._listPlayerField[i]._stPlayer;
			scrSquadPlayer._iIndex						= i;
			scrSquadPlayer._iIndexOverlab					= scrSquadPlayer._iIndex;
			scrSquadPlayer._iGroup						= -1;
			scrSquadPlayer.SelectSquadPlayer(0);

			_listSquadPlayer.Add(scrSquadPlayer);

			int iPointIndex			= _listSquadPlayer[i]._stSquadFieldPlayer._iType2IndexY * 5 +
										_listSquadPlayer[i]._stSquadFieldPlayer._iType2IndexX;

			if (iPointIndex < _listOverlappingPoint.Count)
			{
				_listOverlappingPoint[iPointIndex].gameObject.transform.localPosition	= new Vector3(_listSquadPlayer[i]._stSquadFieldPlayer._iType2X,
																								_listOverlappingPoint[iPointIndex].gameObject.transform.localPosition.y,
																								_listOverlappingPoint[iPointIndex].gameObject.transform.localPosition.z);
			}

			// Maps each player to its own grid point instead of the saved formation point;
			// _FmtFormation itself is not changed.
			_dicSquadPlayerOverlappingPoint.Add(i, iPointIndex);
		}
	}

	// 붙박이 포인트 팝업창 켜기.
	private void OverlappingIn()
	{
		// Brings the arrow layer on screen at y 0.
		_goOverlappingArrow.transform.localPosition	= new Vector3(_goOverlappingArrow.transform.localPosition.x,	0f,	_goOverlappingArrow.transform.localPosition.z);

		OverlappingDraw(Color.yellow);
	}

	// 붙박이 포인트 팝업창 끄기.
	private void OverlappingOut()
	{
		// Leaving the tab drops any selection in progress.
		if (null != _scrSquadPlayerSelect)
		{
			_scrSquadPlayerSelect.SelectSquadPlayer(0);
			_scrSquadPlayerSelect = null;
		}

		_goOverlappingPoint.transform.localPosition	= new Vector3(_goOverlappingPoint.transform.localPosition.x,	-800f,	_goOverlappingPoint.transform.localPosition.z);
		// Both the point popup and the arrows are moved off screen.
		_goOverlappingArrow.transform.localPosition	= new Vector3(_goOverlappingArrow.transform.localPosition.x,	-800f,	_goOverlappingArrow.transform.localPosition.z);
	}

	// 붙박이 포인트 그리기.
	private void OverlappingDraw(Color colorSelectArrow)
	{
		// Filled by OverlappingDistanceAngle through ref and carried across iterations.
		float fDistance	= 0f;
		float fAngle	= 0f;

		// The arrow count drives the loop, so _listSquadPlayer and the dictionary need at least
		// that many entries.
		for (int i = 0 ; i < _listOverlappingArrow.Count ; ++i)
		{
			// Goalkeeper arrows are made fully transparent and skipped.
			if (Defines.E_PLAYER_POS_AB.GK == _listSquadPlayer[i]._stSquadFieldPlayer._stPlayer.eBestPosAbType)
			{
				_listOverlappingArrow[i].color		= new Color(1f, 1f, 1f, 0f);
				_listOverlappingArrow[i].Commit();
				continue;
			}

			int iPointIndex	= _dicSquadPlayerOverlappingPoint[i];

			// Out-of-range points get no arrow.
			if (0 > iPointIndex ||
				iPointIndex	>= _listOverlappingPoint.Count)
			{
				_listOverlappingArrow[i].color		= new Color(1f, 1f, 1f, 0f);
				_listOverlappingArrow[i].Commit();
				continue;
			}

			// A point equal to the player's own position draws nothing.
			if (iPointIndex	== _listSquadPlayer[i]._stSquadFieldPlayer._iType2Index)
			{
				_listOverlappingArrow[i].color		= new Color(1f, 1f, 1f, 0f);
				_listOverlappingArrow[i].Commit();
				continue;
			}

			// The arrow starts 32 units above the player and keeps its own z.
			Vector3 vec3End	= new Vector3(_listSquadPlayer[i].transform.localPosition.x,
					      							_listSquadPlayer[i].transform.localPosition.y + 32f,
													_listOverlappingArrow[i].transform.localPosition.z);
			OverlappingDistanceAngle(vec3End, _listOverlappingPoint[_dicSquadPlayerOverlappingPoint[i]].transform.localPosition, ref fDistance, ref fAngle);

			// 그린다.
			_listOverlappingArrow[i].transform.localPosition	= vec3End;
			// Length is the distance plus 10.
			_listOverlappingArrow[i].height						= fDistance + 10f;
			// Rotation is reset before Rotate so angles do not pile up across redraws.
			_listOverlappingArrow[i].transform.localRotation	= Quaternion.Euler(0f, 0f, 0f);

			// Arrows of 50 units or shorter are hidden.
			if (50f < fDistance)
			{
				_listOverlappingArrow[i].transform.Rotate(0f, 0f, fAngle);

				// The selected player is matched by player id, and its arrow takes the passed
				// colour; the three-argument Color has alpha 1.
				if ((null != _scrSquadPlayerSelect) &&
					(_scrSquadPlayerSelect._stSquadFieldPlayer._stPlayer.ui64PlayerID == _listSquadPlayer[i]._stSquadFieldPlayer._stPlayer.ui64PlayerID))

					_listOverlappingArrow[i].color					= new Color(colorSelectArrow.r, colorSelectArrow.g, colorSelectArrow.b);
				else
					_listOverlappingArrow[i].color					= new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b);
			}
			else
				_listOverlappingArrow[i].color		= new Color(1f, 1f, 1f, 0f);

			// Commit applies the colour and size changes to the sprite.
			_listOverlappingArrow[i].Commit();
		}
	}

	// 피타고라스의 정리(거리, 각도)
	private void OverlappingDistanceAngle(Vector3 point1, Vector3 point2, ref float fHeight, ref float fAngle)
	{
		// Straight-line distance: dx 30 and dy 40 give sqrt(900 + 1600) = 50.
		float fWidth				= point1.x - point2.x;
		fWidth					*= fWidth;

		float fVertical			= point1.y - point2.y;
		fVertical				*= fVertical;

		fHeight						= (float)Math.Sqrt(fWidth + fVertical);

		// Within 0.1 the angle is left unchanged, keeping the value passed in by ref.
		if (0.1f < fHeight)
		{
			fWidth				= point1.x - point2.x;
			// y is negated before Atan2(dx, dy'). A target directly above gives 0°, and a target
			// 40 to the left (dx 40, dy' 0) gives 90°.
			fVertical			= -point1.y - -point2.y;
			double _dAngle		= Math.Atan2(fWidth, fVertical);
			// Converts radians to degrees.
			fAngle				= (float)((_dAngle * 180) / 3.1415926535897931);
		}
	}

	// 전술 창 켜기.
	private void StrategyIn()
	{
		// Makes the twelve strategy buttons touchable.
		for (int i = 0 ; i < 6 ; ++i)
		{
			_listButtonAttack[i].SetCollide(true);
			_listButtonDefence[i].SetCollide(true);
		}

		// 공격,수비 전술.
		iTween.MoveTo(_sprAttack.gameObject, iTween.Hash("y", 170f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		iTween.FadeTo(_sprAttack.gameObject, iTween.Hash("alpha", 1f,	"delay", 0.1f, "time", 0.4f));
		iTween.MoveTo(_sprDefence.gameObject, iTween.Hash("y", -120f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		iTween.FadeTo(_sprDefence.gameObject, iTween.Hash("alpha", 1f,	"delay", 0.1f, "time", 0.4f));

		// Field background placed at y 30 while the tab is shown.
		_sprFieldBG.transform.localPosition	= new Vector3(_sprFieldBG.transform.localPosition.x,				30f,	_sprFieldBG.transform.localPosition.z);
	}

	// 전술 창 끄기.
	private void StrategyOut()
	{
		// Disabled so hidden buttons ignore touches.
		for (int i = 0 ; i < 6 ; ++i)
		{
			_listButtonAttack[i].SetCollide(false);
			_listButtonDefence[i].SetCollide(false);
		}

		// 공격,수비 전술.
		iTween.MoveTo(_sprAttack.gameObject, iTween.Hash("y", -420f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		iTween.FadeTo(_sprAttack.gameObject, iTween.Hash("alpha", 0f,	"delay", 0.1f, "time", 0.4f));
		iTween.MoveTo(_sprDefence.gameObject, iTween.Hash("y", 470f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
		iTween.FadeTo(_sprDefence.gameObject, iTween.Hash("alpha", 0f,	"delay", 0.1f, "time", 0.4f));

		// Field background parked at y 630 while the tab is hidden.
		_sprFieldBG.transform.localPosition	= new Vector3(_sprFieldBG.transform.localPosition.x,				630f,	_sprFieldBG.transform.localPosition.z);
	}
}
