/*
 * Right-hand lineup popup built the same way as MP2L, with mirrored placement. It enters from x
 * 1300, and in result mode puts the list at x 270 and the field at -220. Field markers sit at z
 * -10, and TweenOut moves to SCENE_MOVE_POS_X. The bottom menu is lowered only when an MPGame
 * exists, and SRegular and SRank flags are left unchanged.
 */
using UnityEngine;
using System.Text;

public class MP2R : MP2
{
    public static MP2R _this = null;
    private static GameObject _goPrefab;

    #region static function

    /// <summary>
    /// Does nothing while an instance is registered in _this. Otherwise it loads the MP2R prefab
    /// once, sets its z to -400 and passes aParam in PreStart's eight-slot order.
    /// </summary>
    public static void InstantiatePrefab( GameObject goParent, params object[] aParam )
    {
        if ( null != _this )
        {
            return;
        }

        if( null == _goPrefab )
        {
            _goPrefab = (GameObject)Resources.Load( "Prefab/Match/MP2R" );
        }

        _goPrefab.transform.localPosition = new Vector3( 0.0f, 0.0f, -400.0f );

        MP2R scene = (MP2R)SMainMenu._this.AddSubScene( goParent, _goPrefab );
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
            // Each player beyond twelve raises the list by 20 units. For example, 14 players give
            // iIdx 2 and y -60.
            int iIdx = Mathf.Max( 0, _listMatchPlayer.Count - 11 - 1 );
            _goList.transform.localPosition = new Vector3( 270.0f, -100 + ( iIdx * 20 ), _goList.transform.localPosition.z );
            _goField.transform.localPosition = new Vector3( -220.0f, _goField.transform.localPosition.y, _goField.transform.localPosition.z );
        }

        // The panel starts at x 1300 and moves to 0 after a 0.3 s delay over 0.2 s, then calls
        // OnTweenInComplete with true.
        _goLineup.transform.localPosition = new Vector3( 1300.0f, 50.0f, _goLineup.transform.localPosition.z );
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
        // Marks lines with a seq 2 player. loc_normal needs at least 11 entries and line values
        // below 6.
        for ( int i = 0; i < 11; i++ )
        {
            int idx = ( int )_stFmt.loc_normal[i].line;
            int seq = ( int )_stFmt.loc_normal[i].seq;
            if ( 2 == seq ) abThird[idx] = true;
        }

        GameObject goList = GameObject.Find( name + "/Lineup/Player" );
        GameObject goFiled = GameObject.Find( name + "/Lineup/Filed" );

        for ( int i = 0; i < _listMatchPlayer.Count; i++ )
        {
            Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = _listMatchPlayer[i];

            Defines.STPlayer stPlayer = stMatchPlayer.stPlayer;
            // The same index choice as PreStart's filter, so values below 11 mean a starter.
            int iFormIdx = stPlayer.iTeamFormatIdx1;
            if ( true == _bUserTeamIdx2 )
            {
                iFormIdx = stPlayer.iTeamFormatIdx2;
            }

            // The names "pl" plus i and "pf" plus i identify the cell and the marker; the marker
            // name is used to find "/Select".
            StringBuilder name = new StringBuilder( "pl" );
            name.Append( i );

            StringBuilder name2 = new StringBuilder( "pf" );
            name2.Append( i );

            GameObject go;
            if ( Defines.E_RESULT.RESULT == _eResult )
            {
                go = ( GameObject )Instantiate( _goPrefabCellLineupResult );
            }
            else
            {
                go = ( GameObject )Instantiate( _goPrefabCellLineup );
            }

            go.name = name.ToString();
            // Rows step 32 units down from y 170.
            SetParent( go, goList, new Vector3( 0.0f, 170.0f - ( 32 * i ), 0.0f ) );


            // Result mode fills every cell. Otherwise only starters' cells are filled.
            if ( Defines.E_RESULT.RESULT == _eResult )
            {
                go.GetComponent<CellLineup>().Set( stPlayer, stMatchPlayer );

                if ( true == stMatchPlayer.bMom )
                {
                    _goMom.SetActive( true );
                    // The one MOM image is flipped and moved under each MOM player's cell.
                    _goMom.GetComponent<exSprite>().HFlip();
                    SetParent( _goMom, go, new Vector3( -20.0f, 0.0f, -0.01f ) );
                }
            }
            else if( 11 > iFormIdx )
            {
                go.GetComponent<CellLineup>().Set( stPlayer, null );
            }

            if ( 11 > iFormIdx )
            {
                GameObject goPlayer = ( GameObject )Instantiate( _goPrefabFieldPlayer );
                goPlayer.name = name2.ToString();

                int iLine = ( int )_stFmt.loc_normal[iFormIdx].line;
                int iSeq = ( int )_stFmt.loc_normal[iFormIdx].seq;
                if ( false == abThird[iLine] )
                {
                    if ( 1 == iSeq ) _vec3Temp.Set( ReverseX( 80 ), 191 - ( 76 * iLine ), -10.0f );
                    else if ( 3 == iSeq ) _vec3Temp.Set( ReverseX( -80 ), 191 - ( 76 * iLine ), -10.0f );
                    else _vec3Temp.Set( ReverseX( 200 - ( 100 * iSeq ) ), 191 - ( 76 * iLine ), -10.0f );
                }
                else
                {
                    _vec3Temp.Set( ReverseX( 200 - ( 100 * iSeq ) ), 191 - ( 76 * iLine ), -10.0f );
                }

                // Markers are scaled to 0.85 under the field.
                SetParent( goPlayer, goFiled, _vec3Temp, new Vector3( 0.85f, 0.85f, 1.0f ) );
                SquadPlayer sp = goPlayer.GetComponent<SquadPlayer>();
                sp.SetPlayer( goPlayer.name, stPlayer );
                // Stores the player on the button for MP2.OnTouchUp to cast back.
                sp._button._obj = stPlayer;

                if( null != stMatchPlayer && true == stMatchPlayer.bMom ) AMisc.SetVisible( goPlayer.name + "/Select", true );
            }
        }
    }

    /// <summary>
    /// Expects index, point, point, x shift, each boxed as that exact type.
    /// </summary>
    void OverlappingDrawTween( object[] obj )
    {
        OverlappingDraw( ( int )obj[0], ( Vector3 )obj[1], ( Vector3 )obj[2], ( float )obj[3] );
    }

    public override void TweenOut( GameObject goParent, bool bDestroy = true )
    {
        T3Loading.SetRun( true );

        // Slides out to SCENE_MOVE_POS_X over 0.2 s before OnTweenOutComplete runs.
        iTween.MoveTo( _goLineup, iTween.Hash( "x", SCENE_MOVE_POS_X, "easeType", iTween.EaseType.easeOutQuart,
                                                    "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true ) );

        if ( null != MPGame._this )
        {
            MPGame._this.ButtonSettingIn();
        }
    }

    public override void OnTweenOutComplete( bool bDestroy )
    {
        T3Loading.SetRun( false );

        // The bottom menu is lowered only while an MPGame instance exists.
        if ( null != MPGame._this )
        {
            SMainMenu._this.BottomMenuDown();
        }

        base.OnTweenOutComplete( bDestroy );
    }

    public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
    {
        switch ( button.iTag )
        {
            // The close tag goes back a scene; every other tag is handled by MP2.
            case (int)Defines.E_UI_TAG.MP2_LINEUP_CLOSE:
                SMainMenu._this.BackScene();
                break;

            default:
                base.OnTouchUp( button, iTouchIdx, vec2Hit );
                break;
        }
    }
    #endregion
}
