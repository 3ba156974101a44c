/*
 * Runs the league selection screen, whose buttons scale in from zero and open a sub-scene for each
 * mode: regular league, rank, two cup types and world tour. A static type, set through SetType
 * before the scene starts, makes Start skip the staggered intro and call TweenEnd at once.
 * TweenEnd then opens the matching mode and resets the type to 0. _bLockTouch blocks input while
 * the screen is opening or after a sub-scene has been opened. BackStart replays the intro when the
 * player returns to this screen.
 */
using System;
using UnityEngine;

public class SLeague : GameScene
{
	/// <summary>
	/// Holds the pending auto-open choice: 1 opens the regular league, 2 rank, 3 world tour. Any
	/// other nonzero value still skips the intro but opens nothing.
	/// </summary>
	private static int _iType;

	/// <summary>
	/// Must hold at least five buttons, because SetButton indexes 0 to 4 directly.
	/// </summary>
	public System.Collections.Generic.List<T3BaseButton> _listLeague;

	public System.Collections.Generic.List<T3DynamicFont> _listLeagueLineupFont;

	public System.Collections.Generic.List<T3DynamicFont> _listLeagueTitleFont;

	/// <summary>
	/// When true, the next StartDelay skips hiding the progress indicator; StartDelay then clears
	/// it.
	/// </summary>
	private bool _bPreventProgress;

	public static void SetType(int iType)
	{
		SLeague._iType = iType;
	}

	public override void OnDestroy()
	{
		SMainMenu._this._scrStatusBar.TweenDown(0f, 0.3f);
		base.OnDestroy();
	}

	public override void BackStart()
	{
		base.BackStart();
		SRoot._this.SetBG("bg_tour");
		// Calls SetButton by its name as a string after half a second, so renaming that method
		// would stop the intro from replaying.
		base.Invoke("SetButton", 0.5f);
	}

	private void SetButton()
	{
		this._bLockTouch = false;
		float fDelay = 0.1f;
		float fDelayStep = 0.1f;
		float fTime = 0.7f;
		// Sets all five buttons to zero scale and cancels any leftover tweens before the new
		// tweens start.
		for (int i = 0; i < 5; i++)
		{
			this._listLeague[i].gameObject.SetActive(true);
			this._listLeague[i].gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
			iTween.Stop(this._listLeague[i].gameObject);
		}
		int iButton = 0;
		// Staggers the tweens so buttons 0 to 4 start at 0.1, 0.2, 0.3, 0.4 and 0.5 s, each taking
		// 0.7 s.
		while (iButton < 5)
		{
			iTween.ScaleTo(this._listLeague[iButton].gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"z",
				1f,
				"easeType",
				iTween.EaseType.easeOutQuart,
				"delay",
				fDelay,
				"time",
				fTime
			}));
			iButton++;
			fDelay += fDelayStep;
		}
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
		SMainMenu._this._scrStatusBar.TweenUp(0.4f);
		this.StartDelay();
	}

	public override void Start()
	{
		base.Start();
		SRoot._this.SetBG("bg_tour");
		AMiscGame.SetGameText(this._listLeagueTitleFont[0], 496);
		AMiscGame.SetGameText(this._listLeagueLineupFont[0], 513);
		AMiscGame.SetGameText(this._listLeagueTitleFont[1], 497);
		AMiscGame.SetGameText(this._listLeagueLineupFont[1], 514);
		AMiscGame.SetGameText(this._listLeagueTitleFont[2], 515);
		AMiscGame.SetGameText(this._listLeagueLineupFont[2], 514);
		AMiscGame.SetGameText(this._listLeagueTitleFont[3], 500);
		AMiscGame.SetGameText(this._listLeagueLineupFont[3], 514);
		AMiscGame.SetGameText(this._listLeagueTitleFont[4], 516);
		AMiscGame.SetGameText(this._listLeagueLineupFont[4], 514);
		this._bLockTouch = false;
		float fDelay = 0.1f;
		float fDelayStep = 0.1f;
		float fTime = 0.7f;
		// With a pending type, the buttons get zero-length tweens after a 1 s delay, and TweenEnd
		// is called directly instead of waiting for a tween to finish.
		if (SLeague._iType != 0)
		{
			this._bLockTouch = true;
			fDelay = 0f;
			fDelayStep = 0f;
			fTime = 0f;
			for (int i = 0; i < this._listLeague.Count; i++)
			{
				this._listLeague[i].gameObject.SetActive(true);
				this._listLeague[i].gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
				fDelay += fDelayStep;
			}
			fDelay = 1f;
			fDelayStep = 0f;
			fTime = 0f;
			for (int j = 0; j < this._listLeague.Count; j++)
			{
				iTween.ScaleTo(this._listLeague[j].gameObject, iTween.Hash(new object[]
				{
					"x",
					1f,
					"y",
					1f,
					"z",
					1f,
					"easeType",
					iTween.EaseType.easeOutQuart,
					"delay",
					fDelay,
					"time",
					fTime
				}));
				fDelay += fDelayStep;
			}
			this.TweenEnd();
		}
		else
		{
			int k;
			// All buttons but the last scale in with a stagger; the loop leaves k at the last
			// index.
			for (k = 0; k < this._listLeague.Count - 1; k++)
			{
				this._listLeague[k].gameObject.SetActive(true);
				this._listLeague[k].gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
				iTween.ScaleTo(this._listLeague[k].gameObject, iTween.Hash(new object[]
				{
					"x",
					1f,
					"y",
					1f,
					"z",
					1f,
					"easeType",
					iTween.EaseType.easeOutQuart,
					"delay",
					fDelay,
					"time",
					fTime
				}));
				fDelay += fDelayStep;
			}
			this._listLeague[k].gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
			// Only the last button, which starts latest, gets the completion callback, so TweenEnd
			// runs once the whole intro has finished.
			iTween.ScaleTo(this._listLeague[k].gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"z",
				1f,
				"easeType",
				iTween.EaseType.easeOutQuart,
				"delay",
				fDelay,
				"time",
				fTime,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"TweenEnd"
			}));
		}
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
		SMainMenu._this._scrStatusBar.TweenUp(0.4f);
		this.StartDelay();
	}

	private void StartDelay()
	{
		// Start calls TweenEnd before this method, so when ButtonRegular has just run, the
		// progress indicator it showed is left on screen.
		if (!this._bPreventProgress)
		{
			AMisc.Progress(false, true, -1);
		}
		this._bPreventProgress = false;
		if ((SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.ROOKIELG && !SharedData.abitTutorial[0]) || STutorial.IsRun())
		{
			return;
		}
	}

	private void TweenEnd()
	{
		// Opens the mode stored by SetType, then clears the type and unlocks touch.
		switch (SLeague._iType)
		{
		case 1:
			this.ButtonRegular();
			break;
		case 2:
			this.ButtonRank();
			break;
		case 3:
			this.ButtonWorldTour();
			break;
		}
		SLeague._iType = 0;
		this._bLockTouch = false;
	}

	private void ButtonRegular()
	{
		this._bLockTouch = true;
		for (int i = 0; i < this._listLeague.Count; i++)
		{
			this._listLeague[i].gameObject.SetActive(false);
		}
		// Keeps the progress indicator showing while the sub-scene loads, because StartDelay skips
		// hiding it once.
		this._bPreventProgress = true;
		AMisc.Progress(true, true, -1);
		// Adds the regular league as a sub-scene under this object and plays its entry tween from
		// here.
		BaseScene baseScene = SMainMenu._this.AddSubScene(base.gameObject, "prefab/Regular/SRegular", null);
		baseScene.TweenIn(base.gameObject);
	}

	private void ButtonRank()
	{
		this._bLockTouch = true;
		for (int i = 0; i < this._listLeague.Count; i++)
		{
			this._listLeague[i].gameObject.SetActive(false);
		}
		AMisc.Progress(true, true, -1);
		SRank.InstantiatePrefab(base.gameObject, new object[0]);
	}

	private void ButtonWorldTour()
	{
		this._bLockTouch = true;
		for (int i = 0; i < this._listLeague.Count; i++)
		{
			this._listLeague[i].gameObject.SetActive(false);
		}
		AMisc.Progress(true, true, -1);
		STour.InstantiatePrefab(base.gameObject, new object[0]);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Touches are ignored while loading is in progress or while the screen is locked.
		if (T3Loading.IsRun() || this._bLockTouch)
		{
			return;
		}
		// Button tags map as follows: 5601 regular, 5602 rank, 5603 system cup, 5604 FA cup, 5605
		// world tour.
		switch (button.iTag)
		{
		case 5601:
		{
			this.ButtonRegular();
			break;
		}
		case 5602:
		{
			this.ButtonRank();
			break;
		}
		case 5603:
		{
			this._bLockTouch = true;
			for (int i = 0; i < this._listLeague.Count; i++)
			{
				this._listLeague[i].gameObject.SetActive(false);
			}
			// The cup kind is the only argument passed to the SCup sub-scene; 5604 repeats this
			// path with FA.
			object[] array = new object[1];
			array[0] = Defines.E_CUP_TYPE.SYSTEM;
			AMisc.Progress(true, true, -1);
			BaseScene baseScene = SMainMenu._this.AddSubScene(base.gameObject, "prefab/Cup/SCup", array);
			baseScene.TweenIn(base.gameObject);
			break;
		}
		case 5604:
		{
			this._bLockTouch = true;
			for (int j = 0; j < this._listLeague.Count; j++)
			{
				this._listLeague[j].gameObject.SetActive(false);
			}
			object[] array2 = new object[1];
			array2[0] = Defines.E_CUP_TYPE.FA;
			AMisc.Progress(true, true, -1);
			BaseScene baseScene2 = SMainMenu._this.AddSubScene(base.gameObject, "prefab/Cup/SCup", array2);
			baseScene2.TweenIn(base.gameObject);
			break;
		}
		case 5605:
		{
			this.ButtonWorldTour();
			break;
		}
		}
	}
	/// <summary>
	/// These values match cases 1 and 2 in TweenEnd, which call ButtonRegular and ButtonRank.
	/// </summary>
	public enum E_TYPE { PLAYER = 1, RANK = 2 }	// SetType: 1 opens the league table, 2 the ranking
}
