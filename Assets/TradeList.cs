/*
 * Fills a four-tier player list from SharedData.stTradeData when the scene starts, and opens a
 * rotatable card view when a player is touched. Each tier pairs a data entry, a squad-player list
 * and a placeholder label in reverse order. Data index 3 feeds _listSquadPlayer9 under TradeList1,
 * down to index 0, which feeds _listSquadPlayer6 under TradeList4. Update keeps the status bar up
 * or down every frame from _StatusBarState, which STrade sets when it switches pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// just scene
/// </summary>
public class TradeList : PopupScene
{
    #region static member
    public static TradeList _this;
    #endregion

    #region serialize field
    public T3DynamicFont _dfontTradeStart; //트레이드의 시작 부분.

	public T3DynamicFont _dfontPlayerList; //선수 리스트의 글씨
    
	public GameObject _TradeList;//트레이드 선수 리스트 출력 개체
	public GameObject _goCard; 
	public GameObject _goCardFrame;
	public CardPlayerRotation _scrCardPlayerRotation;
	public List<Defines.STTradeData.PlayerList> _stPlayerlist; //리스트 테이블 자료형을 가져옴.

    public List<SquadPlayer>          _listSquadPlayer6; //나선수 중개개체
    public List<SquadPlayer>          _listSquadPlayer7; //나선수 중개개체
    public List<SquadPlayer>          _listSquadPlayer8; //나선수 중개개체
    public List<SquadPlayer>          _listSquadPlayer9; //나선수 중개개체
    public List<T3DynamicFont>        _listNotPlayer;

    public bool _StatusBarState = false;
	#endregion

	#region override method
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    // start
    public override void Start()
    {
        base.Start();

		// The card frame starts hidden and is shown only by a player touch (tag 8703).
		_goCardFrame.SetActive(false);

		// Four tiers are read below, so this list needs indices 0 to 3.
		_stPlayerlist = SharedData.stTradeData._playerlist; //리스트 테이블 자료형을 가져옴.
        //텍스트 설정

        AMiscGame.SetGameText(_dfontPlayerList, 6004); //텍스트

		AMiscGame.SetGameText(_dfontTradeStart, 6005); //텍스트

        // Placeholder labels take consecutive game texts starting at 6009, so four labels use 6009
        // to 6012, and all of them start hidden.
        for (int iIdx = 0; iIdx < _listNotPlayer.Count(); ++iIdx)
        {
            AMiscGame.SetGameText(_listNotPlayer[iIdx], 6009 + iIdx);   //대체 선수의 갯수만큼 꺼내서 사용
            _listNotPlayer[iIdx].gameObject.SetActive(false);            //활성화 하지 않는다.
        }



        //리스트 테이블 자료형에 들어있는 값만큼 반복문을 돌림.
        string strObjectName_ = this.gameObject.name;

        // For a tier whose iSelectMode is NOT_USE, every slot is hidden and its placeholder shown;
        // otherwise each slot gets a player and its selection type. A tier with no players leaves
        // its placeholder hidden. Each squad list needs at least as many entries as its tier has
        // players.
        for (int iIndex = 0; iIndex < _stPlayerlist[3].stPlayerlist.Count(); iIndex++)
        {
            // The path is rebuilt on each pass from this object's name, so every player in a
            // tier gets the same list path.
            strObjectName_ = this.gameObject.name + "/TradeList1/List";
            if (_stPlayerlist[3].iSelectMode != (int)Defines.E_MODE.NOT_USE)
            {
                _listSquadPlayer9[iIndex].SetPlayer(strObjectName_, _stPlayerlist[3].stPlayerlist[iIndex]);
                _listSquadPlayer9[iIndex].SelectSquadPlayer(_stPlayerlist[3].stPlayerlist[iIndex].iSelectType);
                _listSquadPlayer9[iIndex].gameObject.SetActive(true);
                _listNotPlayer[3].gameObject.SetActive(false);
            }
            else
            {
                _listSquadPlayer9[iIndex].gameObject.SetActive(false);
                _listNotPlayer[3].gameObject.SetActive(true);
                
            }
        }
        for (int iIndex = 0; iIndex < _stPlayerlist[2].stPlayerlist.Count(); iIndex++)
        {
            strObjectName_ = this.gameObject.name + "/TradeList2/List";
            if (_stPlayerlist[2].iSelectMode != (int)Defines.E_MODE.NOT_USE)
            {
                _listSquadPlayer8[iIndex].SetPlayer(strObjectName_, _stPlayerlist[2].stPlayerlist[iIndex]);
                _listSquadPlayer8[iIndex].SelectSquadPlayer(_stPlayerlist[2].stPlayerlist[iIndex].iSelectType);
                _listSquadPlayer8[iIndex].gameObject.SetActive(true);
                _listNotPlayer[2].gameObject.SetActive(false);
            }
            else
            {
                _listSquadPlayer8[iIndex].gameObject.SetActive(false);
                _listNotPlayer[2].gameObject.SetActive(true);
                
            }
        }
        for (int iIndex = 0; iIndex < _stPlayerlist[1].stPlayerlist.Count(); iIndex++)
        {
            strObjectName_ = this.gameObject.name + "/TradeList3/List";
            if (_stPlayerlist[1].iSelectMode != (int)Defines.E_MODE.NOT_USE)
            {
                _listSquadPlayer7[iIndex].SetPlayer(strObjectName_, _stPlayerlist[1].stPlayerlist[iIndex]);
                _listSquadPlayer7[iIndex].SelectSquadPlayer(_stPlayerlist[1].stPlayerlist[iIndex].iSelectType);
                _listSquadPlayer7[iIndex].gameObject.SetActive(true);
                _listNotPlayer[1].gameObject.SetActive(false);
            }
            else
            {
                _listSquadPlayer7[iIndex].gameObject.SetActive(false);
                _listNotPlayer[1].gameObject.SetActive(true);
                
            }
        }
        for (int iIndex = 0; iIndex < _stPlayerlist[0].stPlayerlist.Count(); iIndex++)
        {
            strObjectName_ = this.gameObject.name + "/TradeList4/List";
            if (_stPlayerlist[0].iSelectMode != (int)Defines.E_MODE.NOT_USE)
            {
                _listSquadPlayer6[iIndex].SetPlayer(strObjectName_, _stPlayerlist[0].stPlayerlist[iIndex]);
                _listSquadPlayer6[iIndex].SelectSquadPlayer(_stPlayerlist[0].stPlayerlist[iIndex].iSelectType);
                _listSquadPlayer6[iIndex].gameObject.SetActive(true);
                _listNotPlayer[0].gameObject.SetActive(false);
            }
            else
            {
                _listSquadPlayer6[iIndex].gameObject.SetActive(false);
                _listNotPlayer[0].gameObject.SetActive(true);
                
            }
        }
        
        // Calls Progress with false as the first argument, the opposite of the call STrade makes
        // before creating InTrade.
        AMisc.Progress(false, true, -1); //miscgame.cs에 있는 함수를 사용하여 미리 호출
        
	}

	// update
	public override void Update()
	{
		/* false : bar down
		 * true : bar up
		 */
		if(_StatusBarState == false)
		{
			// Down or Up is called again every frame, not only when the flag changes.
			SMainMenu._this._scrStatusBar.Down();
		}
		else if (_StatusBarState == true)
		{
			SMainMenu._this._scrStatusBar.Up();
		}
	}

	// awake
	public override void Awake()
	{
		base.Awake();

		// Published so STrade can set _StatusBarState through TradeList._this.
		_this = this;
	}

	// touch up
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
            case 8703://선수
			_goCardFrame.SetActive(true);
                // The button's _obj must hold a SquadPlayer. Its player is put on the card with
                // line-up CENTER, MoveInCard runs 0.2 seconds later, and CardBackAction is
                // registered as the back action.
                SquadPlayer t3bbutton = (SquadPlayer)button._obj;
			_scrCardPlayerRotation.SetPlayer(t3bbutton._stPlayer, "Cards/Card", false,null,null, Defines.E_LINEUP.CENTER);
			Invoke("MoveInCard", 0.2f);
                SMainMenu._this.SetBackAction(CardBackAction);

                break;
            case 8706: //rotation_right
                _scrCardPlayerRotation.Rotation(false);
                break;
            case 8707: //rotation_left
			_scrCardPlayerRotation.Rotation(true);
                break;
		}
	}
	#endregion

	#region private method
	/// <summary>
	/// Invoked by name, so renaming this method breaks the delayed call in OnTouchUp.
	/// </summary>
	void MoveInCard()
	{
		_scrCardPlayerRotation.TweenY(0.0f, 0.1f);
	}
    /// <summary>
    /// Back handler: moves the card to y -280, resets the rotation view and hides the frame, then
    /// returns true to the caller registered through SetBackAction.
    /// </summary>
    bool CardBackAction()
    {
    	_scrCardPlayerRotation.MoveY(-280);
		_scrCardPlayerRotation.Init();
        _goCardFrame.SetActive(false);
        return true;
    }
	#endregion

	#region public method
	#endregion
}
