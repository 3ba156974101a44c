/*
 * Left-hand lineup popup; at most one exists at a time, tracked in the static _this set in Awake.
 * TweenIn slides the panel in from x -1300, and OnTweenInComplete builds a list cell for every
 * filtered player. It also builds a field marker for every starter, placed by the formation's line
 * and seq, and clears the one-touch flag on SRegular and SRank when they exist. TweenOut slides
 * the panel back to -1300 and then hands off to the base completion. The close tag goes back a
 * scene, and all other tags fall through to MP2.
 */
using UnityEngine;
using System.Text;

public class MP2L : MP2
{
    public static MP2L _this = null;
    private static GameObject _goPrefab;

    #region MP2-1

    #region static function
    /// <summary>
    /// Returns at once if an instance already exists. The prefab is loaded into a static field on
    /// first use, and its local z is set to -400 before AddSubScene instantiates it. aParam must
    /// follow the eight-slot order that PreStart unpacks.
    /// </summary>
    public static void InstantiatePrefab( GameObject goParent, params object[] aParam )
    {
        if ( null != _this )
        {
            return;
        }

        if( null == _goPrefab )
        {
            _goPrefab = (GameObject)Resources.Load( "Prefab/Match/MP2L" );
        }

        _goPrefab.transform.localPosition = new Vector3( 0.0f, 0.0f, -400.0f );
        MP2L scene = (MP2L)SMainMenu._this.AddSubScene( goParent, _goPrefab );
        scene.SetPreStartParams( aParam );
    }
    #endregion

    #region base
    public override void Awake()
    {
        base.Awake();

        _this = this;
    }

    public override void TweenIn( GameObject goParent )
    {
        // The loading flag stays on until OnTweenInComplete turns it off.
        T3Loading.SetRun( true );

        if ( Defines.E_RESULT.RESULT == _eResult )            
        {
            // In result mode the list is raised 20 units for each player beyond twelve. For
            // example, 15 players give iIdx 3 and y = -100 + 60 = -40, while 12 or fewer give y
            // -100. The field moves to x 220.
            int iIdx = Mathf.Max( 0, _listMatchPlayer.Count - 11 - 1 );
            _goList.transform.localPosition = new Vector3( -350.0f, -100 + ( iIdx * 20 ), _goList.transform.localPosition.z );
            _goField.transform.localPosition = new Vector3( 220.0f, _goField.transform.localPosition.y, _goField.transform.localPosition.z );
        }

        // The panel starts off screen at x -1300 and moves to 0 after a 0.3 s delay over 0.2 s.
        // iTween then sends OnTweenInComplete with true to this object.
        _goLineup.transform.localPosition = new Vector3( -1300.0f, 50.0f, _goLineup.transform.localPosition.z );
        iTween.MoveTo( _goLineup, iTween.Hash( "x", 0, "easeType", iTween.EaseType.linear,
                                                    "delay", 0.3f, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true ) );
    }

    public override void OnTweenInComplete( bool bChild )
    {
        T3Loading.SetRun( false );

        AMisc.SetImage( gameObject.name + "/Lineup/Filed/sprAttack", _texTrans );
        AMisc.SetImage( gameObject.name + "/Lineup/Filed/sprDefence", _texTrans );

        // 줄별 라인 관련
        bool[] abThird = new bool[6];
        // Marks each formation line that holds a player with seq 2. loc_normal needs at least 11
        // entries, and line values must be below 6 to fit abThird.
        for( int i = 0; i < 11; i++ )
        {
            int idx = ( int )_stFmt.loc_normal[i].line;
            int seq = ( int )_stFmt.loc_normal[i].seq;
            if( 2 == seq ) abThird[idx] = true;
        }

        GameObject goList = GameObject.Find( name + "/Lineup/Player" );
        GameObject goFiled = GameObject.Find( name + "/Lineup/Filed" );
        for( int i = 0; i < _listMatchPlayer.Count; i++ )
        {
            Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = _listMatchPlayer[i];

            Defines.STPlayer stPlayer = stMatchPlayer.stPlayer;
            // Uses the same index choice as PreStart's filter, so values below 11 mean the player
            // is on the field.
            int iFormIdx = stPlayer.iTeamFormatIdx1;
            if ( true == _bUserTeamIdx2 )
            {
                iFormIdx = stPlayer.iTeamFormatIdx2;
            }

            // The list cell is named "pl" plus i and the field marker "pf" plus i. The marker name
            // is later used to find its "/Select" child.
            StringBuilder name = new StringBuilder( "pl" );
            name.Append( i );

            StringBuilder name2 = new StringBuilder( "pf" );
            name2.Append( i );

            GameObject go;
            if( Defines.E_RESULT.RESULT == _eResult )
            {
                go = ( GameObject )Instantiate( _goPrefabCellLineupResult );
            }
            else
            {
                go = ( GameObject )Instantiate( _goPrefabCellLineup );
            }

            go.name = name.ToString();
            // Rows are 32 units apart from y 170: index 0 sits at 170 and index 5 at 10.
            SetParent( go, goList, new Vector3( 0.0f, 170.0f - ( 32 * i ), 0.0f ) );

            // In result mode every cell gets the player and the match record. Otherwise only
            // starters' cells get data, and substitutes' cells stay unset.
            if( Defines.E_RESULT.RESULT == _eResult )
            {
                go.GetComponent<CellLineup>().Set( stPlayer, stMatchPlayer );

                if( true == stMatchPlayer.bMom )
                {
                    _goMom.SetActive( true );
                    // The single MOM image is flipped and moved under the cell each time a MOM
                    // player is found.
                    _goMom.GetComponent<exSprite>().HFlip();
                    SetParent( _goMom, go, new Vector3( -20.0f, 0.0f, -0.01f ) );
                }
            }
            else if( 11 > iFormIdx )
            {
                go.GetComponent<CellLineup>().Set( stPlayer, null );
            }

            if( 11 > iFormIdx )
            {
                GameObject goPlayer = ( GameObject )Instantiate( _goPrefabFieldPlayer );
                goPlayer.name = name2.ToString();

                int iLine = ( int )_stFmt.loc_normal[iFormIdx].line;
                int iSeq = ( int )_stFmt.loc_normal[iFormIdx].seq;
                if( false == abThird[iLine] )
                {
                    if( 1 == iSeq ) _vec3Temp.Set( ReverseX( 80 ), 191 - ( 76 * iLine ), -0.2f );
                    else if( 3 == iSeq ) _vec3Temp.Set( ReverseX( -80 ), 191 - ( 76 * iLine ), -0.2f );
                    else _vec3Temp.Set( ReverseX( 200 - ( 100 * iSeq ) ), 191 - ( 76 * iLine ), -0.2f );
                }
                else
                {
                    _vec3Temp.Set( ReverseX( 200 - ( 100 * iSeq ) ), 191 - ( 76 * iLine ), -0.2f );
                }

                // Markers are scaled to 0.85 at z -0.2 under the field.
                SetParent( goPlayer, goFiled, _vec3Temp, new Vector3( 0.85f, 0.85f, 1.0f ) );
                SquadPlayer sp = goPlayer.GetComponent<SquadPlayer>();
                sp.SetPlayer( goPlayer.name, stPlayer );
                // This STPlayer is what MP2.OnTouchUp casts back when the marker is tapped.
                sp._button._obj = stPlayer;

                if( null != stMatchPlayer && true == stMatchPlayer.bMom ) AMisc.SetVisible( goPlayer.name + "/Select", true );
            }
        }

        if( null != SRegular._this ) SRegular._this._bOneTouch = false;
        if( null != SRank._this ) SRank._this._bOneTouch = false;        
    }

    /// <summary>
    /// Unpacks an array ordered index, first point, second point, x shift. Each element must be
    /// boxed as that exact type.
    /// </summary>
    void OverlappingDrawTween( object[] obj )
    {
        OverlappingDraw( ( int )obj[0], ( Vector3 )obj[1], ( Vector3 )obj[2], ( float )obj[3] );
    }    

    /// <summary>
    /// The panel slides back to x -1300 over 0.2 s, and OnTweenOutComplete follows. If an MPGame
    /// exists, its buttons are set up at the start of the slide.
    /// </summary>
    public override void TweenOut( GameObject goParent, bool bDestroy = true )
    {
        T3Loading.SetRun( true );

        iTween.MoveTo( _goLineup, iTween.Hash( "x", -1300, "easeType", iTween.EaseType.easeOutQuart,
                                                    "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true ) );

        if ( null != MPGame._this )
        {
            MPGame._this.ButtonSettingIn();
        }
    }

    /// <summary>
    /// The bottom menu is lowered here in every case before the base completion runs with the
    /// destroy flag.
    /// </summary>
    public override void OnTweenOutComplete( bool bDestroy )
    {
        T3Loading.SetRun( false );

        SMainMenu._this.BottomMenuDown();

        base.OnTweenOutComplete( bDestroy );
    }

    public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
    {
        switch ( button.iTag )
        {
            // The close button goes back one scene through the main menu instead of tweening out
            // directly.
            case (int)Defines.E_UI_TAG.MP2_LINEUP_CLOSE:
                SMainMenu._this.BackScene();
                break;

            default:
                base.OnTouchUp( button, iTouchIdx, vec2Hit );
                break;
        }
    }
    #endregion

    #endregion
}
