/*
 * Drives one page of the team creation flow. On start it spawns 18 squad player cards above a
 * field; 11 fly into formation slots and 7 to a side column. _iPageSub picks what Visible shows:
 * loading messages, the team creation popup, or the finished card animation. SetPlayer fills the
 * cards and marks selected players with stars that Update blinks. Two front cards can swap places,
 * and buttons step the sub page or ask STeamCreate to create the team.
 */
using UnityEngine;
using System.Collections.Generic;

public class TCP5 : PopupScene 
{
	private GameObject _goP5;
	private int _iPlayerNumber;
	private List<GameObject> _listFieldPlayer;
	private List<Vector3> _listStartPosition;
	private List<Vector3> _listEndPosition;
	private List<exSprite> _listStar;
	private float _fTime;
	private bool _bTweenPrevent;
	/// <summary>
	/// Starts at 4. Tag 7003 sets 2, and tag 8001 lowers it by one (not below 0) before calling
	/// Visible, which has no case for 0.
	/// </summary>
	private int _iPageSub = 4;

	public TCP5() {}

	/// <summary>
	/// Destroys the spawned cards before base cleanup.
	/// </summary>
	public override void OnDestroy()
	{
		ClearCard();
		_listFieldPlayer = null;
		
		base.OnDestroy ();
	}
	
	/// <summary>
	/// The lists must exist before ClearCard and CreateCard, since both iterate _listFieldPlayer.
	/// </summary>
	public override void Start ()
	{
		_goP5 = GameObject.Find("P5");
		_listStartPosition = new List<Vector3>();
		_listEndPosition = new List<Vector3>();
		_listFieldPlayer = new List<GameObject>();
		_listStar = new List<exSprite>();
		_iPlayerNumber = 0;

		ClearCard();
		CreateCard();
	}

	public override void Update ()
	{
		base.Update();

		// Every time more than a second has built up, each star flips texture: any texture other
		// than TCP4._texSel1 becomes _texSel1, and _texSel1 becomes _texSel2.
		_fTime += Time.deltaTime;
		if(1f < _fTime)
		{
			_fTime = 0.0f;
			for(int i = 0; i < _listStar.Count; ++i)
			{
				if(_listStar[i].renderer.material.mainTexture != TCP4._texSel1)
				{
					_listStar[i].renderer.material.mainTexture = TCP4._texSel1;
				}
				else
				{
					_listStar[i].renderer.material.mainTexture = TCP4._texSel2;
				}
			}
		}
	}

	public void Visible()
	{
		switch(_iPageSub)
		{
		case 4: // STeamCreate/PageSub4 - 쿠폰확인을 위해 로딩중입니다.
			_goP5.SetActive(false);
			STeamCreate._this.SetBottomBar(false, false, false);
			PopupGirl.Visible(100006, true);
			break;

		case 3: // STeamCreate/PageSub3 - 완성 카드 보여주기
			PopupGirl.Invisible();
			STeamCreate._this.SetBottomBar(true, true, true);
			PlayAni();

			AMisc.Progress(true, true, -1);

			_goP5.SetActive(true);
			// P5 starts at x 6700 and slides to 5200 over 0.2 s after a 0.2 s delay; iTween then
			// sends OnComplete to _goP5.
			_goP5.transform.localPosition = new Vector3(6700.0f, _goP5.transform.localPosition.y, _goP5.transform.localPosition.z);
			iTween.MoveTo(_goP5, iTween.Hash("x", 5200.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f, "delay", 0.2f, "oncompletetarget", _goP5, "oncomplete", "OnComplete"));
			break;

		case 2: //STeamCreate/PageSub2 - 생성중...
			_goP5.SetActive(false);
			PopupGirl.Visible(100007, true);
			break;

		case 1: // STeamCreate/PageSub1
			_goP5.SetActive(true);
			PopupGirl.Invisible();
			// Hides the popup girl, then opens the team creation popup, whose OK button uses tag
			// 7004.
			PopupGirl.Invisible();
			TeamCreatePopup();
			break;
		}
	}

	private void TeamCreatePopup()
	{
		string strTitle = StringData.dicPopupMsg[101001].GetName();
		string strDesc = StringData.dicPopupMsg[101001].GetDesc();
		
		T3Popup popup = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, "T3Popup", true, true);
		popup.SetText(strTitle, strDesc);
		popup.SetButtonTag(7004, 7004);
		
		// Points the finger at the popup at a fixed offset.
		STeamCreate._this.SetFinger(true, popup.gameObject, new Vector3(60.0f, -120.0f, -10.0f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
	}

	private void OnComplete()
	{
		AMisc.Progress(false, true, -1);

		PlayAni();
	}

	/// <summary>
	/// Needs all 18 cards from CreateCard. Formation cards start 0.05 s apart (index 10 at 1.0 s)
	/// and side cards 0.08 s apart (index 17 at 0.98 s), each moving for 0.5 s.
	/// </summary>
	public void PlayAni()
	{
		for(int i = 0; i < 11; ++i)
		{
			_listFieldPlayer[i].SetActive(true);
			iTween.MoveTo(_listFieldPlayer[i], iTween.Hash("x", _listEndPosition[i].x, "y", _listEndPosition[i].y, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.5f + (i * 0.05f), "time", 0.5f));
		}
		for(int i = 11; i < 18; ++i)
		{
			_listFieldPlayer[i].SetActive(true);
			iTween.MoveTo(_listFieldPlayer[i], iTween.Hash("x", _listEndPosition[i].x, "y", _listEndPosition[i].y, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.5f + ((i - 11) * 0.08f), "time", 0.5f));
		}
	}

	/// <summary>
	/// Destroys the card objects, but the start and end position lists are kept.
	/// </summary>
	private void ClearCard()
	{
		for(int i = 0; i < _listFieldPlayer.Count; ++i)
		{
			Destroy(_listFieldPlayer[i]);
		}

		_listFieldPlayer.Clear();
	}

	private void CreateCard()
	{
		// Reused cards are only moved back to y 500, each one 10 units further forward in z.
		if(0 != _listFieldPlayer.Count)
		{
			for(int i = 0; i < _listFieldPlayer.Count; ++i)
			{
				_listFieldPlayer[i].transform.localPosition = new Vector3(0.0f, 500.0f, i * -10.0f - 10.0f);
			}
		}
		else
		{
			GameObject goParent = GameObject.Find("STeamCreate/Pages/P5/Field");
			// The first 11 rows are formation slots and the last 7 are the side column, as the
			// inline comments mark.
			float[,] pos = new float[18,2] { {0.0f, -174.0f}, {-190.0f, -53.0f}, {-64.0f, -53.0f}, {64.0f, -53.0f}, {190.0f, -53.0f}, {-190.0f, 62.0f}, {-64.0f, 62.0f}, {64.0f, 62.0f}, {190.0f, 62.0f}, {-70.0f, 180.0f}, {70.0f, 180.0f},		// rein, def
				{430.0f, -174.0f}, {340.0f, -53.0f}, {430.0f, -53.0f}, {340.0f, 62.0f}, {430.0f, 62.0f}, {340.0f, 180.0f}, {430.0f, 180.0f} };												// player

			Object objPlayer = Resources.Load("Prefab/Squad/SquadPlayer");
			for(int i = 0; i < 18; ++i)
			{
				GameObject goPlayer = (GameObject)Instantiate(objPlayer);
				goPlayer.name = "P5Player" + _iPlayerNumber;
				// Every card starts at (0, 500), with z stepping 0.1 per card so the cards stack
				// in order.
				T3BaseObject.SetParent(goPlayer, goParent, new Vector3(0.0f, 500.0f, -10.0f + (i * -0.1f)));
				_listStartPosition.Add(goPlayer.transform.localPosition);
				_listEndPosition.Add(new Vector3(pos[i, 0], pos[i, 1], 0.0f));
				
				_iPlayerNumber += 1;
				// Name numbers wrap from 99 back to 0.
				if(100 <= _iPlayerNumber)
				{
					_iPlayerNumber = 0;
				}
				
				_listFieldPlayer.Add(goPlayer);
			}
		}
	}

	/// <summary>
	/// Each player's iTeamFormatIdx1 picks its card. Players whose license number appears in
	/// listPlayer6Select get a visible star that joins the blinking list.
	/// </summary>
	public void SetPlayer(string strName, List<Defines.STPlayer> listPlayer6Select, List<Defines.STPlayer> listPlayer)
	{
		for(int i = 0; i < listPlayer.Count; ++i)
		{
			int team = listPlayer[i].iTeamFormatIdx1;
			SquadPlayer sp = _listFieldPlayer[team].GetComponent<SquadPlayer>();
			sp.SetPlayer(_listFieldPlayer[team].name, listPlayer[i]);

			Defines.STPlayer stPlayer = listPlayer6Select.Find( delegate(Defines.STPlayer element) { return element.iLicenseNumber == listPlayer[i].iLicenseNumber; } );

			if(null != stPlayer)
			{
				sp._sprStarPlayer.gameObject.SetActive(true);
				exSprite star = sp._sprStarPlayer;
				_listStar.Add(star);
			}
			else
			{
				sp._sprStarPlayer.gameObject.SetActive(false);
			}

			_listFieldPlayer[i].transform.localPosition = _listStartPosition[i];
		}

		AMisc.SetTextDynamic(name + "/bar/fontTeam", strName);
		// The nation label and emblem come from STeamCreate's selected player pack.
		AMisc.SetTextDynamic(name + "/bar/font", StringData.dicPlayingNation[(int)STeamCreate._this._stPlayerPackSelect._sNation].GetNation());
        AMisc.SetImageByWeb(GameObject.Find(name + "/bar/emblem"), "emb" + STeamCreate._this._stPlayerPackSelect._sEmblem, "emblem");

		// The first two players of listPlayer6Select are shown as Card0 and Card1, so that list
		// needs at least two entries.
		for(int i = 0; i < 2; ++i)
		{
			string strCard = string.Format("P5/Card{0}", i);
			AMiscGame.SetCardFront(strCard, listPlayer6Select[i], false, false);
			AMiscGame.SetCardFrontSelect(strCard, false, false);
			AMiscGame.SetCardFrontEnableTouch(strCard, true);
		}
	}

	private void OnCompleteEnd()
	{
		_bTweenPrevent = false;
	}

    //**************************************************************************************************
    // Touch
    //**************************************************************************************************
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if(T3Loading.IsRun())
		{
			return;
		}
	
		if(STeamCreate._this._iPage != 5)
		{
			return;
		}
	
		switch(button.iTag)
		{
		case 1001:
			// Blocks a second swap until OnCompleteEnd clears the flag after the second card's
			// move.
			if(_bTweenPrevent)
			{
				return;
			}
			_bTweenPrevent = true;

			GameObject goFirst = GameObject.Find("P5/Card0");
			GameObject goSecond = GameObject.Find("P5/Card1");
			// World positions are captured first, so each card moves to the other's old position
			// over 0.2 s.
			Vector3 vec3Card1Pos = goFirst.transform.position;
			Vector3 vec3Card2Pos = goSecond.transform.position;

			iTween.MoveTo(goFirst, iTween.Hash("x", vec3Card2Pos.x, "y", vec3Card2Pos.y, "z", vec3Card2Pos.z, "easeType", iTween.EaseType.easeInOutCubic, "time", 0.2f));
			iTween.MoveTo(goSecond, iTween.Hash("x", vec3Card1Pos.x, "y", vec3Card1Pos.y, "z", vec3Card1Pos.z, "easeType", iTween.EaseType.easeInOutCubic, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteEnd"));
			break;

		case 7003:
			AMisc.Progress(true, true, -1);
			_iPageSub = 2;
			STeamCreate._this.RequestPage5();
			// The button is disabled so the page 5 request is sent once.
			button.SetEnable(false);
			break;

		case 7004:
			// Tag 7004 comes from the OK button of TeamCreatePopup.
			STeamCreate._this.TeamCreateComplete();
			break;

		case 8001:
			_iPageSub = Mathf.Max(0, _iPageSub -= 1);
			Visible();
			break;
		}
	}
}
