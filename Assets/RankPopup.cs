/*
 * Shows a match-search popup over the rank screen, filled with the match time, the player's own
 * rank row and the opponent's data. InstantiatePrefab creates or reuses the popup and queues six
 * parameters for PreStart, which stores them and starts TweenIn. TweenIn fills both team panels,
 * greys out both buttons and scales the popup in. Its completion runs a looping search animation
 * for a random 2 to 4.5 seconds, after which MoveInSearchEnd reveals the opponent, shows the match
 * time and enables the schedule button. Closing scales the panels out, then either hands control
 * to SRank.ButtonMatch or closes normally.
 */
using UnityEngine;
using System;

public class RankPopup : T3Popup 
{
	/// <summary>
	/// Set in Awake; while it is non-null, InstantiatePrefab returns null, so only one popup is
	/// opened at a time.
	/// </summary>
	public static RankPopup _this;

	/// <summary>
	/// Loaded from Resources and instantiated once, then reused while the reference stays non-null.
	/// </summary>
	public static GameObject _goPrefab;

	public GameObject _goRankPopup;
	public GameObject _goRankPopupPopup;

	public GameObject _goRankPopupLeft;
	public GameObject _goRankPopupRight;

	public T3BaseButton _btnBack;

	public T3DynamicFont _dfontTitle;

	public T3DynamicFont _dfontTime;

	public T3DynamicFont _dfontLeftTeamName;
	public exSprite _sprLeftEmblem;
	public T3DynamicFont _dfontLeftRank;
	public T3DynamicFont _dfontLeftPoint;

	public T3DynamicFont _dfontRightTeamName;
	public exSprite _sprRightEmblem;
	public T3DynamicFont _dfontRightRank;
	public T3DynamicFont _dfontRightPoint;

	public T3BaseButton _btnMatch;
	public T3BaseButton _btnSchedule;

	public exSprite _sprVS;
	public exSprite _sprSearch;
	public T3DynamicFont _dfontSearch;

	public T3DynamicFont _dfontLeftTeamNameTitle;
	public T3DynamicFont _dfontLeftRankTitle;
	public T3DynamicFont _dfontLeftPointTitle;
	public T3DynamicFont _dfontRightTeamNameTitle;
	public T3DynamicFont _dfontRightRankTitle;
	public T3DynamicFont _dfontRightPointTitle;
	public T3DynamicFont _dfontMatchFont;
	public T3DynamicFont _dfontScheduleFont;
	
	/// <summary>
	/// Grey tint marks disabled buttons and white marks enabled ones; TweenIn, MoveInSearchEnd and
	/// OnMatchStartButton swap between them.
	/// </summary>
	private Color _ColorM = new Color(0.5f,0.5f,0.5f,1f);
	private Color _ColorN = new Color(1f,1f,1f,1f);

	/// <summary>
	/// Holds five texts that are shown in turn while searching; _iSearchIndex points at the next
	/// one to show.
	/// </summary>
	private string[] _strSearch;
	private int _iSearchIndex;
	/// <summary>
	/// True from TweenIn until MoveInSearchEnd, that is, while the search animation runs.
	/// </summary>
	public bool _bSearch = false;

	private T3Time _timeMatch;
	private SRank.STRankTable _stRankTableMine;
	private string _strOtherTeamName;
	private int _iOtherTeamEmblem;
	private int _iOtherRank;
	private int _iOtherPoint;

	private GameObject _goEffectVS;
	/// <summary>
	/// Set when the match button is touched, read in OnTweenOutComplete to choose the close path,
	/// then reset there.
	/// </summary>
	private bool _bMatch = false;

	public static RankPopup InstantiatePrefab(GameObject goParent,params object[] aParam)
	{
		if(null != _this) return null;
		if(null == _goPrefab) _goPrefab = (GameObject)Instantiate (Resources.Load("Prefab/Rank/RankPopup"));
		SetParent (_goPrefab , goParent);

		RankPopup scrPrefab = _goPrefab.GetComponent<RankPopup>();
		// The order of aParam must match the casts in PreStart.
		scrPrefab.SetPreStartParams(aParam);
		scrPrefab._bAbleHardBackButton = true;
		scrPrefab._bAbleBackScene = true;

		// BottomMenu Off
		SRank._this.BottomMenu(false);

		return scrPrefab;
	}

	public override void Awake () 
	{
		base.Awake();
		_this = this;

		AMisc.SetImage(_goBG,(Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("bg_rank"),false,default(Vector3));
		AMiscGame.SetGameText(_dfontLeftTeamNameTitle,526);//팀명
		AMiscGame.SetGameText(_dfontLeftRankTitle,590);
		AMiscGame.SetGameText(_dfontLeftPointTitle,527);
		AMiscGame.SetGameText(_dfontRightTeamNameTitle,526);
		AMiscGame.SetGameText(_dfontRightRankTitle,590);
		AMiscGame.SetGameText(_dfontRightPointTitle,527);
		AMiscGame.SetGameText(_dfontMatchFont,502);
		AMiscGame.SetGameText(_dfontScheduleFont,445);

		AMiscGame.SetGameText(_dfontTitle,531);//매치

		SMainMenu._this.AddPopup(_this);
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		
		// Expects exactly this order: T3Time, own STRankTable, opponent name, emblem, rank, point.
		// The last three must be boxed ints, or the unboxing casts throw.
		_timeMatch = (T3Time)aoParam[0];
		_stRankTableMine = (SRank.STRankTable)aoParam[1];
		_strOtherTeamName = (string)aoParam[2];
		_iOtherTeamEmblem = (int)aoParam[3];
		_iOtherRank = (int)aoParam[4];
		_iOtherPoint = (int)aoParam[5];

		TweenIn(transform.parent.gameObject);
	}

	public override void TweenIn(GameObject goParent)
	{
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
		_strSearch = new string[5];
		for (int i = 0; i < _strSearch.Length; ++i)
		{
			_strSearch[i] = StringData.GetStringFromGameText(T3Lua.GetString("SRANK_POPUP_SEARCH" , i+1));
		}

		_sprRightEmblem.transform.localPosition = new Vector3(0,_sprRightEmblem.transform.localPosition.y,_sprRightEmblem.transform.localPosition.z);

		// With no own rank row, the left rank and point texts are left unchanged.
		if(null != _stRankTableMine)
		{
			// A rank of zero or less counts as unranked and shows "-". Otherwise "n0" adds digit
			// grouping, so 12345 shows as "12,345" in an English culture.
			if(0 < _stRankTableMine._iRank)
			{
				AMisc.SetTextDynamic(_dfontLeftRank,_stRankTableMine._iRank.ToString("n0"));
				AMisc.SetTextDynamic(_dfontLeftPoint,_stRankTableMine._iPoint.ToString("n0"));
			}
			else
			{
				AMisc.SetTextDynamic(_dfontLeftRank,"-");
				AMisc.SetTextDynamic(_dfontLeftPoint,"-");
			}
		}

		// This placeholder stays until MoveInSearchEnd writes the real time.
		AMisc.SetTextDynamic(_dfontTime,"--:--:--");
		AMisc.SetTextDynamic(_dfontLeftTeamName, SharedData.stTeamInfo.strTeamName);
		// The emblem image name is "emb" plus the number, so emblem 7 loads "emb7".
		AMisc.SetImageByWeb(_sprLeftEmblem.gameObject,"emb" + SharedData.stTeamInfo.iEmblem,"emblem");
		AMisc.SetTextDynamic(_dfontRightTeamName, _strOtherTeamName);
		AMisc.SetImageByWeb(_sprRightEmblem.gameObject,"emb" + _iOtherTeamEmblem,"emblem");

		if(0 < _iOtherRank)
		{
			AMisc.SetTextDynamic(_dfontRightRank,_iOtherRank.ToString("n0"));
			AMisc.SetTextDynamic(_dfontRightPoint,_iOtherPoint.ToString("n0"));
		}
		else
		{
			AMisc.SetTextDynamic(_dfontRightRank,"-");
			AMisc.SetTextDynamic(_dfontRightPoint,"-");
		}

		_btnBack.transform.localPosition = new Vector3(_btnBack.gameObject.transform.localPosition.x , 0 , _btnBack.gameObject.transform.localPosition.z);
		_goRankPopup.transform.localPosition = new Vector3(_goRankPopup.transform.localPosition.x,0,_goRankPopup.transform.localPosition.z);
		// The popup starts at 0.8 scale and, after a 0.1 s delay, grows to 1 over 0.4 s with an
		// overshoot, then calls OnTweenInComplete(true).
		_goRankPopupPopup.transform.localScale = new Vector3(0.8f,0.8f,1);
		iTween.ScaleTo (_goRankPopupPopup, iTween.Hash ("x", 1f, "y", 1f, "islocal", true, "easeType", iTween.EaseType.easeOutBack, "delay", 0.1f, "time", 0.4f,
		                                                "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true));
		
		// Both buttons stay untouchable during the search: the schedule button until
		// MoveInSearchEnd, and the match button until OnMatchStartButton.
		_btnMatch.SetCollide(false);
		_btnMatch.sprite.color = _ColorM;
		_btnMatch.sprite.Commit ();

		_btnSchedule.SetCollide(false);
		_btnSchedule.sprite.color = _ColorM;
		_btnSchedule.sprite.Commit ();

		_bSearch = true;

		_sprVS.gameObject.transform.localPosition = new Vector3(0,+60,0);
	}

	public override void OnTweenInComplete(bool bChild)
	{
		AMisc.Progress(false, true);

		iTween.MoveTo(_goRankPopupLeft,iTween.Hash("islocal", true, "x", -240,"easeType", iTween.EaseType.easeOutQuart, "time", 0.2f));
		// The right panel is parked at x 800, out of view, until the opponent is revealed. The
		// search text and icon sit at +240, where that panel later lands.
		_goRankPopupRight.transform.localPosition = new Vector3(800,_goRankPopupRight.transform.localPosition.y,_goRankPopupRight.transform.localPosition.z);
		_dfontSearch.transform.localPosition = new Vector3(+240,_dfontSearch.transform.localPosition.y,_dfontSearch.transform.localPosition.z);
		_sprSearch.transform.localPosition = new Vector3(+240,_sprSearch.transform.localPosition.y,_sprSearch.transform.localPosition.z);
		_sprSearch.transform.rotation = Quaternion.Euler(0,0,0);
		_iSearchIndex = 0;
		// MoveInSearch1 and MoveInSearch2 start each other on completion, so the icon swings
		// between 0 and 180 degrees every 0.5 s and the text changes on each half-turn.
		MoveInSearch1();
		// UpdateTime serves only as a timer. The int Random.Range(4,10) returns 4 to 9, so the
		// search lasts 2.0 to 4.5 s.
		iTween.UpdateTime(gameObject, iTween.Hash("islocal", true, "time", 0.5f*UnityEngine.Random.Range(4,10), 
		                                          "oncompletetarget", gameObject, "oncomplete", "MoveInSearchEnd"));
		base.OnTweenInComplete(bChild);
	}

	private void MoveInSearch1()
	{
		iTween.RotateTo(_sprSearch.gameObject,iTween.Hash("z", 180f , 
		                                                  "islocal", true, "easeType", iTween.EaseType.linear, "time", 0.5f,
		                                                  "oncompletetarget",gameObject, "oncomplete", "MoveInSearch2"));
		MoveInSearchFont();
	}

	private void MoveInSearch2()
	{
		iTween.RotateTo(_sprSearch.gameObject,iTween.Hash("z", 0f, 
		                                                  "islocal", true, "easeType", iTween.EaseType.linear, "time", 0.5f,
		                                                  "oncompletetarget",gameObject, "oncomplete", "MoveInSearch1"));
		MoveInSearchFont();
	}

	private void MoveInSearchFont()
	{
		_dfontSearch.text = _strSearch[_iSearchIndex];
		_dfontSearch.Commit();
		// The index wraps after the last text, giving 0,1,2,3,4,0 and so on.
		++_iSearchIndex;
		if(_iSearchIndex >= _strSearch.Length)
			_iSearchIndex = 0;
	}

	private void EffectEnd()
	{
		// Runs when the 2.8 s timer started in MoveInSearchEnd ends; it removes the VS effect and
		// resets the VS sprite.
		_sprVS.gameObject.transform.localPosition = new Vector3(0,+60,0);
		Destroy(_goEffectVS);
		_goEffectVS = null;
	}

	private void MoveInSearchEnd()
	{
		// The effect is parented to the popup at the same local spot as the VS sprite, (0, 60).
		_goEffectVS = (GameObject)Instantiate (Resources.Load ("Effect/Prefab/Etc/C_VS"));
		_goEffectVS.transform.name = "EffectVS";
		_goEffectVS.transform.parent = gameObject.transform;
		_goEffectVS.transform.localPosition = new Vector3(0,+60,0);
		iTween.UpdateTime(gameObject, iTween.Hash("time", 2.8f, "islocal", true,
		                                          "oncompletetarget", gameObject, "oncomplete", "EffectEnd"));

		if(null != _timeMatch)
		{
			// When _timeMatch is null, the "--:--:--" placeholder remains; otherwise the time is
			// shown in 24-hour form.
			DateTime dtMatchDate = _timeMatch.GetDate(true);
			string strTime = dtMatchDate.ToString("HH:mm:ss");
			AMisc.SetTextDynamic(_dfontTime, strTime);
		}

		// Only the schedule button is enabled here; the match button waits for OnMatchStartButton.
		_btnSchedule.SetCollide(true);
		_btnSchedule.sprite.color = _ColorN;
		_btnSchedule.sprite.Commit ();

		_bSearch = false;

		// Stopping the rotation means its oncomplete never fires, which ends the MoveInSearch1/2
		// chain before the text and icon are moved off to x 800.
		iTween.Stop (_sprSearch.gameObject);
		_dfontSearch.transform.localPosition = new Vector3(800,_dfontSearch.transform.localPosition.y,_dfontSearch.transform.localPosition.z);
		_sprSearch.transform.localPosition = new Vector3(800,_sprSearch.transform.localPosition.y,_sprSearch.transform.localPosition.z);

		// The right panel slides from 800 to 240, mirroring the left panel at -240.
		iTween.MoveTo(_goRankPopupRight,iTween.Hash("x", 240 , "islocal", true,"easeType", iTween.EaseType.easeOutQuart, "time", 0.2f));
	}

	public void OnMatchStartButton()
	{
		_btnMatch.SetCollide(true);
		_btnMatch.sprite.color = _ColorN;
		_btnMatch.sprite.Commit ();
	}

	public override void Back () 
	{
		TweenOut(gameObject.transform.parent.gameObject);
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		// All three panels shrink to zero over 0.2 s; only the centre popup's tween calls
		// OnTweenOutComplete.
		_sprSearch.transform.localPosition = new Vector3(800,_sprSearch.transform.localPosition.y,_sprSearch.transform.localPosition.z);
		iTween.ScaleTo (_goRankPopupLeft, iTween.Hash("x",0f,"y",0f,"islocal", true, "easeType", iTween.EaseType.easeInBack, "time",0.2f));
		iTween.ScaleTo (_goRankPopupRight, iTween.Hash("x",0f,"y",0f,"islocal", true, "easeType", iTween.EaseType.easeInBack, "time",0.2f));
		iTween.ScaleTo (_goRankPopupPopup, iTween.Hash("x",0f,"y",0f,"islocal", true, "easeType", iTween.EaseType.easeInBack, "time",0.2f, 
		                                               "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams",true));
	}

	public override void OnTweenOutComplete(bool bDestroy)
	{
		if(null != SRank._this)
		{
			// With a chosen match, SRank.ButtonMatch runs instead of base.OnTweenOutComplete. If
			// SRank._this is null, neither runs, but the help flag is still restored.
			if(_bMatch)
				SRank._this.ButtonMatch();
			else
				base.OnTweenOutComplete(bDestroy);
		}

		SMainMenu._this._scrStatusBar.SetVisibleHelp(true);
		// BottomMenu On
		if(null != SRank._this)
			SRank._this.BottomMenu(true);

		_bMatch = false;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) 
	{
		// Touches are ignored while loading runs or while _bLockTouch is set.
		if(T3Loading.IsRun()) return;
		if(_bLockTouch) return;

		switch(button.iTag)
		{
		case 4011://매치 시작
			// During the tutorial, the match button acts only once enabled, and touching it
			// advances the "rank" tutorial step.
			if(STutorial.IsRun() && _btnMatch.IsCollide == false) return;
			if(STutorial.IsRun()) STutorial.IsRunAndNext("rank", 0, 11);

			// Set before BackScene so that OnTweenOutComplete, when the popup closes, hands over
			// to SRank.ButtonMatch.
			_bMatch = true;
			SMainMenu._this.BackScene();
			AMisc.Progress(true, true);
			break;
		case 4012://시즌 일정
			// The scene stack and popups are cleared before switching to SSchedule, and its sort
			// type is set after the change.
			SMainMenu._this.ClearAllSubScene();
			SMainMenu._this.ClearLastScene();
			SMainMenu._this.ClearPopup();
			SMainMenu._this.ChangeScene("SSchedule",false,false,null);
			SMainMenu._this._scrStatusBar.TweenDown(0,0.3f);
			AMisc.Progress(true, true);
			SSchedule.SetSortType(2);
			break;
		}
	}
}
