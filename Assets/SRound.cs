/*
 * Shows a cup's knockout bracket for one round, with the matches, round labels, reward amounts and
 * round tabs, plus buttons that open player-ranking and best-eleven overlays. PreStart stores the
 * parameter array and starts the tween-in. OnTweenInComplete then reads the rest of the array and
 * calls ResponseCupRound, which fills a shared match list, feeds it to the nested adapter and
 * redraws the side panels. The adapter draws two matches per recycled row cell and marks the
 * player's own team with a pulsing border. The border is parked back under the scene through the
 * static _this.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SRound : GameScene
{
	private enum E_CupResult
	{
		DRAW = 0,	/// 무승부		
		TOP,		/// 1팀 승
		BOTTOM,		/// 2팀 승
	}

	/// <summary>
	/// Set in Awake. The nested adapter uses it to re-parent the highlight borders back under this
	/// scene object.
	/// </summary>
	public static SRound _this;
    private Defines.STCupInfo _stCup;
	/// <summary>
	/// The same list object is handed to the adapter by reference, so clearing it here also empties
	/// what the adapter draws.
	/// </summary>
	private List<Defines.STCupRoundInfo> _listRound;
	private EfficedentAdapter _adapter;

	private bool _bInRound;
	
	public Defines.STLeagueMatch _stLeagueMatch;

	/// <summary>
	/// The selected round index: 1 is the final, 2 the semi-finals, and so on up to 8. It picks the
	/// checked tab and indexes the reward arrays as index - 1.
	/// </summary>
	private int _iRoundLast;
	private int _iGameType;
	/// <summary>
	/// The currently checked round tab. It stays null until the first ResponseCupRound, and tab
	/// presses are ignored until then.
	/// </summary>
	private T3BaseButton _buttonRound;

	// CupInfo
	public List<T3DynamicFont> _listRankFont;
	public T3DynamicFont _dfontReward;

	// 플레이어 랭킹
	public T3SpriteButton _btnPlayerRank;
	public T3DynamicFont _dfontPlayerRankFont;

	// Best 11
	public T3SpriteButton _btnBest11;
	public T3DynamicFont _dfontBest11Font;

	/// <summary>
	/// Maps a round index to the child name of its tab under SRound/L, so 1 is "final", 3 is "8r"
	/// and 8 is "256r". Index 0 keeps indexes equal to round numbers, and the tab loop never reads
	/// it.
	/// </summary>
	static string[] ROUND_NAME = { string.Empty, "final", "4r", "8r", "16r", "32r", "64r", "128r", "256r" };

	static Color _colorWhite = Color.white;
	/// <summary>
	/// The yellow marks the winning side's score in a finished match.
	/// </summary>
	static Color _colorYellow = new Color( 255f / 255f, 246f / 255f, 0f / 255f );

	//--------------------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------------
	public override void Awake() 
	{
		base.Awake();

		_this = this;

		// The rank labels get consecutive game text ids starting at 177, so the third label gets
		// 179.
		for ( int i = 0; i < _listRankFont.Count; i++ )
		{
			AMiscGame.SetGameText( _listRankFont[i], 177 + i );
		}
		AMiscGame.SetGameText( _dfontReward, 463 );

		SetDisqualified_Image_InAwake();
	}

    /// <summary>
    /// Picks the language-specific disqualification image and falls back to the English file for
    /// any language not listed. It loads a loose texture or an atlas frame depending on how the
    /// sprite is set up.
    /// </summary>
    void SetDisqualified_Image_InAwake()
    {
        string filePath = "Images/Cup/disqualified/";
        string fileName = "disqualified_en";

        switch (SharedData.GetCurrLanguage())
        {
            case Defines.LanguageType.ENG: fileName = "disqualified_en"; break;
            case Defines.LanguageType.INNI: fileName = "disqualified_in"; break;
            case Defines.LanguageType.JAP: fileName = "disqualified_jp"; break;
            case Defines.LanguageType.THAI: fileName = "disqualified_ta"; break;
        }

        GameObject obj = GameObject.Find("Bottom/disqual");
        exSprite spr = obj.GetComponent<exSprite>();

        if (false == spr.useAtlas)
            AMisc.SetImage(obj, filePath + fileName);
        else
            AMisc.SetAtlasImage(spr, fileName);
    }

    public override void Start()
    {
        base.Start();

		AMiscGame.SetGameText( _dfontPlayerRankFont, 518 );
		AMiscGame.SetGameText( _dfontBest11Font, 519 );
    }

    //--------------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------------
	override protected void PreStart(params object[] aoParam)
	{
		// A null array returns before anything is stored and before the tween-in starts.
		if ( null == aoParam )
	        return;

		_aoParam = aoParam;

        // Slot 0 holds the cup info. The remaining slots are read in OnTweenInComplete.
        _stCup = (Defines.STCupInfo)_aoParam[0];

		TweenIn( transform.parent.gameObject );
	}

	//--------------------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------------
	override public void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		// Setup runs only on the completion call where bChild is true.
		if (false == bChild)
			return;

		// Only FA cups raise the bottom ranking buttons at this point. Every other cup type lowers
		// them.
		switch (SCup._eCupType)
		{
			case Defines.E_CUP_TYPE.FA: BottomMenu(true); break;
			case Defines.E_CUP_TYPE.SYSTEM: BottomMenu(false); break;		// 플레이어 랭킹 & Best 11 만, sharedata 에 스쿼드를 가지고 있지 않기 때문..
			default: BottomMenu(false); break;

		}

		// The first round shown is the cup's start index. Slots 1 to 5 hold the games id, game
		// type, disqualification flag, round and the round's match list.
		_iRoundLast = _stCup.iLGTOSPECINDEX;
		int iGamesId = (int)_aoParam[1];
		_iGameType = (int)_aoParam[2];
		int iDisqualifiedRound = (int)_aoParam[3];		// -1: 네트워크 요청으로 응답 받았을경우, 그 외: 탈락라운드 플래그 ( 이미 다 받아 놨지만 준다. )
		int iRound = (int)_aoParam[4];

		ResponseCupRound(iDisqualifiedRound, iGamesId, _iGameType, iRound, (List<Defines.STCupRoundInfo>)_aoParam[5]);
	}

    //--------------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------------
	public override void Update() 
	{
		base.Update();

		if ( _adapter != null )
			_adapter.Update();
	}

    //--------------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------------
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
			case 11011:
			case 11012:
			case 11013:
			case 11014:
			case 11015:
			case 11016:
			case 11017:
			case 11018:
				// Tags 11011 to 11018 are the eight round tabs, and tag minus 11010 gives the
				// round index (11011 is the final, 11018 is index 8). A new request goes out only
				// when a different round is chosen.
				if ( _buttonRound != null )
				{
					_buttonRound.SetChecked( false );
					_buttonRound = button;
					_buttonRound.SetChecked( true );

					int iIdx = button.iTag - 11010;

					if ( _iRoundLast != iIdx )
					{
						_iRoundLast = iIdx;
                        BaseScene._loginNet._kProxyCache.RequestCupRoundInfo2(Defines.E_SERVICE.CACHE, _stCup.iGAMESID, (int)_stCup.eGAMESTYPE, iIdx);
					}
				}
				break;

			// Emblem buttons that SetCell tags for home and away teams. Touches on them are
			// consumed with no action.
			case 11002:
			case 11003:
				break;

			case 10301: // 플레이어 랭킹 
                // Opens the player ranking overlay with a progress indicator for this cup's type
                // and id, then lowers the bottom buttons.
                if (_stCup != null)
                {
                    AMisc.Progress(true, true);
                    SPlayerRank.InstantiatePrefab(gameObject, new object[] { (int)_stCup.eGAMESTYPE, _stCup.iGAMESID });
                    BottomMenu(false);
				}
				break;

			case 10302: // Best 11 Rank
                // Opens the best-eleven overlay for this cup the same way and lowers the bottom
                // buttons.
                if ( _stCup != null )
				{
					AMisc.Progress( true, true );

                    SBest11.InstantiatePrefab(gameObject, Defines.E_LINEUP.FREE, new object[] { (int)_stCup.eGAMESTYPE, _stCup.iGAMESID });
                    BottomMenu(false);
				}
				break;

            case 8000:
                // Tag 8000 raises the bottom buttons again.
                BottomMenu(true);
                break;
        }
    }

	//--------------------------------------------------------------------------------------------------
	/// <summary>
	/// Responses the cup round.
	/// </summary>
	/// <param name="iGamesId">I games identifier.</param>
	/// <param name="iGamesType">I games type.</param>
	/// <param name="iRound">I round.</param>
	/// <param name="listRound">List round.</param>
	//--------------------------------------------------------------------------------------------------
	public void ResponseCupRound( int iDisqualifiedRound/* 탈락라운드 플래그 */, int iGamesId, int iGamesType, int iRound, List<Defines.STCupRoundInfo> listRound )
	{
		// The list is kept by reference and later handed to the adapter. Clearing it below
		// therefore empties the bracket list as well.
		_listRound = listRound;

		// The adapter is created and bound to this scene's R/List view only on the first response.
		// Later responses reuse it.
		if ( _adapter == null )
		{
			_adapter = new EfficedentAdapter();

			T3ListViewShuttleVertical lvRound = GameObject.Find( name + "/R/List" ).GetComponent<T3ListViewShuttleVertical>();
			lvRound.SetAdapter( _adapter );
			_adapter.SetScrollView( lvRound );
		}

        // For the final, a finished match (regular result, unearned win or shootout) opens the
        // CupFinal view with the first match, its result and the game type. The list is then
        // cleared so the bracket shows no rows. A final in any other state stays in the list. For
        // any other round, a CupFinal left from earlier is destroyed.
        if (iRound == 1)
        {
            Defines.STCupRoundInfo stRound = _listRound[0];
            switch ((Defines.E_RESULT)(byte)stRound.iGAMESTATE)
            {
                case Defines.E_RESULT.RESULT: case Defines.E_RESULT.UNEARNEDWIN: case Defines.E_RESULT.RESULT_EXTRA:
                    {
                        GameObject goCupFinal = (GameObject)Instantiate((GameObject)Resources.Load("Prefab/Cup/CupFinal"));
                        T3BaseObject.SetParent(goCupFinal, gameObject);
                        goCupFinal.GetComponent<CupFinal>().SetPreStartParams(new object[] { listRound[0], (Defines.E_RESULT)(byte)stRound.iGAMESTATE, _iGameType });
                        _listRound.Clear();
                        break;
                    }
            }
        }
        else
        {
            GameObject goCupFinal = GameObject.Find("CupFinal");
            if (goCupFinal != null)
            {
                DestroyImmediate(goCupFinal);
            }
        }

		// SetData moves both highlight borders back under the scene and disables them. The notify
		// that follows rebuilds the cells, and SetCell turns a border on again wherever the
		// player's team appears.
		_adapter.SetData( ref _listRound );
        _adapter.notifyDataSetChanged( true );

         // A negative flag shows the disqualification marker and labels the round with that
         // flag's value. Otherwise the marker is hidden and the label shows the selected round.
         if ( 0 > iDisqualifiedRound )
		{
           AMisc.SetVisible( "disqual", true );
           AMisc.SetTextDynamic( "SRound/R/Bottom/fontR1", SCup.GetRoundName( iDisqualifiedRound ) );
		}
		else
		{
           AMisc.SetVisible( "disqual", false );
           AMisc.SetTextDynamic( "SRound/R/Bottom/fontR1", SCup.GetRoundName( _iRoundLast ) );
		}

		int fund = 0;	// 우승단체금
		int dp = 0;		// D포인트
		int goldenball = 0;		// 골든볼
		int starIfYouAreAce = 0;		// 별(Ace)

		// Reward arrays are indexed by round - 1, so round 1 reads element 0 and round 8 reads
		// element 7. A round above 8 leaves every reward at 0.
		if ( _iRoundLast <= 8 )
		{
			fund = _stCup.aiRankFund[_iRoundLast - 1];
			dp = _stCup.aiRankDPoint[_iRoundLast - 1];
			goldenball = _stCup.aiRankGoldenBall[_iRoundLast - 1];
		}

		// A positive golden-ball count replaces the fund amount in the same label and shows its
		// icon. Otherwise the fund amount is shown.
		if ( goldenball > 0 )
		{
           AMisc.SetVisible( "imgGoldenBall", true );
            AMisc.SetTextDynamic("img2FP/font", goldenball.ToString());
		}
        else
		{
           AMisc.SetVisible( "imgGoldenBall", false ); 
            AMisc.SetTextDynamic("img2FP/font", fund.ToString());
		}

        AMisc.SetTextDynamic("img3DP/font", dp.ToString());
        // starIfYouAreAce stays 0 here, so this label always reads 0.
        AMisc.SetTextDynamic("img4RP/font", starIfYouAreAce.ToString());

		// Tabs 1 to 8 are enabled only inside the range from the cup's start index to
		// iLGTOSPECCOUNT. For example, a start of 1 and a count of 4 enables "final" through
		// "16r". The tab matching the selected round is checked and remembered as _buttonRound.
		int iRoundStart = _stCup.iLGTOSPECINDEX;

		for ( int i = 1; i < 9; i++ )
		{
			string strRoundName = string.Format( "SRound/L/{0}", ROUND_NAME[(int)i] );

			T3SpriteButton spriteButton = GameObject.Find( strRoundName + "/btn" ).GetComponent<T3SpriteButton>();

			if ( iRoundStart <= i && i <= _stCup.iLGTOSPECCOUNT )
			{
				spriteButton.SetEnable( true );

				if ( i == _iRoundLast )
				{
					_buttonRound = spriteButton;
					spriteButton.SetChecked( true );
				}
			}
			else
			{
				spriteButton.SetEnable( false );
			}
		}
	}

	/// <summary>
	/// Moves both bottom buttons straight to y = -292 when raised or y = -360 when lowered. Raising
	/// is refused while Help is open together with the best-eleven or player-ranking overlay.
	/// </summary>
	public void BottomMenu( bool bUp )
	{
		float fHide = -360f;
		float fShow = -292f;
		iTween.EaseType eEaseType = iTween.EaseType.easeInQuart;

		if ( bUp == false )
		{
			fShow = -360f;
			fHide = -292f;
			eEaseType = iTween.EaseType.easeOutQuart;
		}
		else if ( Help._this != null )
		{
			if ( SBest11._this != null )
				return;

			if ( SPlayerRank._this != null )
				return;
		}

		if ( _btnBest11 != null )
		{
			_btnBest11.gameObject.transform.localPosition = new Vector3( _btnBest11.gameObject.transform.localPosition.x, fShow, _btnBest11.gameObject.transform.localPosition.z );
		}

		if ( _btnPlayerRank != null )
		{
			_btnPlayerRank.gameObject.transform.localPosition = new Vector3( _btnPlayerRank.gameObject.transform.localPosition.x, fShow, _btnPlayerRank.gameObject.transform.localPosition.z );
		}
	}

    /// <summary>
    /// Feeds the match list to the vertical shuttle view with two matches per row, using seven
    /// recycled cells. The constructor finds MyBorderL and MyBorderR by name, so both must exist
    /// when the adapter is created.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        private List<Defines.STCupRoundInfo> _listData;
        private Texture2D _texTrans;
        private exSprite _exMyBorderL;
        private exSprite _exMyBorderR;
        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public EfficedentAdapter()
        {
            _texTrans = Resources.Load("Images/New/Common/transparence") as Texture2D;
            _exMyBorderL = GameObject.Find("MyBorderL").GetComponent<exSprite>();
            _exMyBorderR = GameObject.Find("MyBorderR").GetComponent<exSprite>();
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public void OnDestroy()
        {
            // This clears the scene's own list, because the adapter holds the same object.
            _listData.Clear();
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public void Update()
        {
            // 자신의 구단 표시 Update
             exSprite spr = null;
             // Only one border pulses at a time, and the left one wins if both are enabled.
             if (_exMyBorderL && _exMyBorderL.enabled)
             {
                 spr = _exMyBorderL;
             }
             else if (_exMyBorderR && _exMyBorderR.enabled)
             {
                 spr = _exMyBorderR;
             }

             if (spr)
             {
                 // The factor is |sin t| and runs from 0 to 1. Red stays at 255, green moves from
                 // 120 to 253 and blue from 0 to 82, so at the peak the colour is (255, 253, 82).
                 float fLerpTime = Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup));
                 float colorTempA = 133 * fLerpTime;
                 float colorTempB = 82 * fLerpTime;
                 spr.color = new Color(255 / 255f, (colorTempA + 120) / 255f, colorTempB / 255f);
                 spr.Commit();
             }
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public void SetData(ref List<Defines.STCupRoundInfo> listData)
        {
            _listData = listData;

            // Both borders are parked under the scene and disabled, so no border stays attached to
            // a cell from the previous data.
            T3BaseObject.SetParent(_exMyBorderL.gameObject, SRound._this.gameObject);
            _exMyBorderL.enabled = false;

            T3BaseObject.SetParent(_exMyBorderR.gameObject, SRound._this.gameObject);
            _exMyBorderR.enabled = false;
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public override int getCount()
        {
            // The row count is matches / 2 rounded up: 5 matches give 2 + 1 = 3 rows, and 4
            // matches give 2.
            return (_listData.Count / 2) + (_listData.Count % 2 == 0 ? 0 : 1);
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public override int getShuttleCount()
        {
            return 7;
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public override int getShuttleSeekJump()
        {
            return 1;
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public override int getShuttleWidth()
        {
            return 125;
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public override void Complete()
        {
			AMisc.Progress( false, true );
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
                goProto = (GameObject)Resources.Load("prefab/Cup/CellRound");

            GameObject go = ((GameObject)Instantiate(goProto));
            go.name = "Cell" + iShuttleIdx;

            return go;
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Row p shows match 2p on its L half and match 2p + 1 on its R half.
            Defines.STCupRoundInfo stDataL = _listData[iPosition * 2];
            SetCell(spriteParent.name, "L", stDataL);

            int iR = iPosition * 2 + 1;
            if (iR < _listData.Count)
            {
                // A recycled cell may have had its R half hidden as an odd last row.
                spriteParent.transform.Find("R").gameObject.SetActive(true);
                Defines.STCupRoundInfo stDataR = _listData[iR];
                SetCell(spriteParent.name, "R", stDataR);
            }
            else
            {
                // With an odd match count the last row hides its R half.
                spriteParent.transform.Find("R").gameObject.SetActive(false);
            }

            yield return null;
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // When a row leaves view, the border that SetCell enabled for the player's own match
            // in that row is turned off.
            Defines.STCupRoundInfo stDataL = _listData[iPosition * 2];
            if ( stDataL.aiTEAMID[(int)Defines.E_HomeAway.HOME] == SharedData.stTeamInfo.iTeamID || 
				 stDataL.aiTEAMID[(int)Defines.E_HomeAway.AWAY] == SharedData.stTeamInfo.iTeamID )
            {
                _exMyBorderL.enabled = false;
            }

            int iR = iPosition * 2 + 1;
            if (iR < _listData.Count)
            {
                Defines.STCupRoundInfo stDataR = _listData[iR];
                if ( stDataR.aiTEAMID[(int)Defines.E_HomeAway.HOME] == SharedData.stTeamInfo.iTeamID || 
					 stDataR.aiTEAMID[(int)Defines.E_HomeAway.AWAY] == SharedData.stTeamInfo.iTeamID )
                {
                    _exMyBorderR.enabled = false;
                }
            }

            yield return null;
        }

        //--------------------------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------------------------
        private void SetCell(string strCell, string strHor, Defines.STCupRoundInfo stData)
        {
            // strCell is the row cell's name and strHor is "L" or "R". Every child is found by a
            // path built from both.
            bool leftTeam = false;
            if (strHor.CompareTo("L") == 0)
            {
                leftTeam = true;
            }
            string strTeamL = string.Format("{0}/{1}/TeamL", strCell, strHor);
            string strTeamR = string.Format("{0}/{1}/TeamR", strCell, strHor);
            GameObject goTeamL = GameObject.Find(strTeamL);
            GameObject goTeamR = GameObject.Find(strTeamR);

			GameObject goCell = GameObject.Find( string.Format( "{0}/{1}", strCell, strHor ) );
			bool bGameEnd = false;
			bool bPK = false;
            bool bUnearned = false;

            // Only RESULT and RESULT_EXTRA count as finished and show scores, and only
            // RESULT_EXTRA shows the shootout. An unearned win shows the unearned badge with game
            // text 1035 instead. NONE, PLAY and READY show neither.
            switch ((Defines.E_RESULT)(byte)stData.iGAMESTATE)
            {
                case Defines.E_RESULT.NONE: break;			// 기본상태.
                case Defines.E_RESULT.PLAY: break;			// 경기 중.
                case Defines.E_RESULT.READY: break;			// 경기 시작을 기다릴 때.
                case Defines.E_RESULT.RESULT: bGameEnd = true; break;	// 정규시간 종료
                case Defines.E_RESULT.UNEARNEDWIN: bUnearned=true; break;		// 부전승
                case Defines.E_RESULT.RESULT_EXTRA: bGameEnd = true; bPK = true; break;	// 승부차기 종료.
            }

            // 부전승
            string strUnearnedName = string.Format("{0}/{1}/unearned", strCell, strHor);
            AMisc.SetEnable(strUnearnedName, bUnearned);
            string strUnearnedNameFont = string.Format("{0}/{1}/unearned/dfont", strCell, strHor);
            if (bUnearned)
                AMisc.SetTextDynamic(strUnearnedNameFont, AMiscGame.GetGameText(1035));
            else
                AMisc.SetTextDynamic(strUnearnedNameFont, string.Empty);


            string name = string.Empty;
            // A team id of 0 marks an empty slot. It gets a blank name, a transparent emblem and
            // button tag 0, which OnTouchUp has no case for.
            if (stData.aiTEAMID[(int)Defines.E_HomeAway.HOME] != 0)
                name = stData.astrTEAMNAME[(int)Defines.E_HomeAway.HOME];
            AMisc.SetTextDynamic(strTeamL + "/font", name);

            name = string.Empty;
            if (stData.aiTEAMID[(int)Defines.E_HomeAway.AWAY] != 0)
                name = stData.astrTEAMNAME[(int)Defines.E_HomeAway.AWAY];
            AMisc.SetTextDynamic(strTeamR + "/font", name);

            GameObject goEmb = GameObject.Find(strTeamL + "/emb");
            T3BaseButton button = goEmb.GetComponent<T3BaseButton>();
            // A real home team gets tag 11002 with the match as its payload, and its emblem is
            // loaded from the web by the name "emb" plus the emblem id.
            if (stData.aiTEAMID[(int)Defines.E_HomeAway.HOME] != 0)
            {
                button.iTag = 11002;
                button._obj = stData;
                AMisc.SetImageByWeb(goEmb, "emb" + stData.aiEmblem[(int)Defines.E_HomeAway.HOME], "emblem");
            }
            else
			{
                button.iTag = 0;
                button._obj = null;
				AMisc.SetImage( goEmb, _texTrans );
			}

            goEmb = GameObject.Find(strTeamR + "/emb");
            button = goEmb.GetComponent<T3BaseButton>();
            if (stData.aiTEAMID[(int)Defines.E_HomeAway.AWAY] != 0)
            {
                button.iTag = 11003;
                button._obj = stData;
                AMisc.SetImageByWeb(goEmb, "emb" + stData.aiEmblem[(int)Defines.E_HomeAway.AWAY], "emblem");
            }
            else
			{
                button.iTag = 0;
                button._obj = null;
				AMisc.SetImage( goEmb, _texTrans );
			}

			if ( bGameEnd == true )
			{
				Color colorL = _colorWhite;
				Color colorR = _colorWhite;

				// The higher score turns yellow. In a draw both scores stay white.
				if ( stData.aiGOAL[(int)Defines.E_HomeAway.HOME] > stData.aiGOAL[(int)Defines.E_HomeAway.AWAY] )
				{
					colorL = _colorYellow;
				}
				else if ( stData.aiGOAL[(int)Defines.E_HomeAway.HOME] < stData.aiGOAL[(int)Defines.E_HomeAway.AWAY] )
				{
					colorR = _colorYellow;
				}

				AMisc.SetTextDynamic( strTeamL + "/fontScore", stData.aiGOAL[(int)Defines.E_HomeAway.HOME].ToString(), colorL );
				AMisc.SetTextDynamic( strTeamR + "/fontScore", stData.aiGOAL[(int)Defines.E_HomeAway.AWAY].ToString(), colorR );
			}
			else
			{
				AMisc.SetTextDynamic( strTeamL + "/fontScore", string.Empty );
				AMisc.SetTextDynamic( strTeamR + "/fontScore", string.Empty );
			}

			GameObject goPK = AMisc.GetChild( goCell, "PK" );

			// PK 설정
			if ( bPK == true )
			{
				goPK.SetActive( true );

				GameObject go1 = AMisc.GetChild( goPK, "font1" );
				GameObject go2 = AMisc.GetChild( goPK, "font2" );

				AMisc.SetTextDynamic( go1, stData.aiEXTRAGOAL[(int)Defines.E_HomeAway.HOME].ToString() );
				AMisc.SetTextDynamic( go2, stData.aiEXTRAGOAL[(int)Defines.E_HomeAway.AWAY].ToString() );
			}
			else
			{
				goPK.SetActive( false );
				AMisc.SetTextDynamic( strTeamL + "/fontExScore", string.Empty );
				AMisc.SetTextDynamic( strTeamR + "/fontExScore", string.Empty );
			}

            GameObject goBorder = GameObject.Find(strCell + "/" + strHor);
            exSprite spr = goBorder.GetComponent<exSprite>();
            // When either team is the player's, that half's border is moved under its team node
            // with a fixed offset and turned on, and the half gets the "_me" background. The L
            // half uses the namebg images and the R half uses namebgR. Other halves get the "_nor"
            // background.
            if ( stData.aiTEAMID[(int)Defines.E_HomeAway.HOME] == SharedData.stTeamInfo.iTeamID ||
			     stData.aiTEAMID[(int)Defines.E_HomeAway.AWAY] == SharedData.stTeamInfo.iTeamID )
            {
                if (leftTeam)
                {
                    _exMyBorderL.enabled = true;

                    T3BaseObject.SetParent(_exMyBorderL.gameObject, goTeamL, new Vector3(-1f, 1f, -1f));

                    if (false == spr.useAtlas)
                        AMisc.SetImage(strCell + "/" + strHor, "Images/Cup/namebg_me");
                    else
                        AMisc.SetAtlasImage(spr, "namebg_me");
                }
                else
                {
                    _exMyBorderR.enabled = true;

                    T3BaseObject.SetParent(_exMyBorderR.gameObject, goTeamR, new Vector3(-1f, 1f, -1f));

                    if (false == spr.useAtlas)
                        AMisc.SetImage(strCell + "/" + strHor, "Images/Cup/namebgR_me");
                    else
                        AMisc.SetAtlasImage(spr, "namebgR_me");
                }
            }
            else if (leftTeam)
            {
                if (false == spr.useAtlas)
                    AMisc.SetImage(strCell + "/" + strHor, "Images/Cup/namebg_nor");
                else
                    AMisc.SetAtlasImage(spr, "namebg_nor");
            }
            else
			{
				if (false == spr.useAtlas)
                    AMisc.SetImage(strCell + "/" + strHor, "Images/Cup/namebgR_nor");
                else
                    AMisc.SetAtlasImage(spr, "namebgR_nor");
            }
        }
    }
}
