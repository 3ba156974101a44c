/*
 * Base popup for a match lineup screen, extended by MP2L and MP2R. PreStart unpacks eight
 * positional parameters and keeps only the viewed team's starters and the substitutes who came on.
 * It sorts them, loads the prefabs and picks field and header images by game type, then calls
 * TweenIn. The subclasses later build list cells and field markers from _listMatchPlayer and
 * _stFmt. OnTouchUp rotates the player card and opens or closes its detail view. The overlapping
 * helpers place and turn arrow sprites between two points, and ReverseX mirrors x offsets when the
 * lineup is flipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class MP2 : PopupScene
{
    // prefabs
    protected GameObject                                _goPrefabCellLineup;            // 라인업 셀
    protected GameObject                                _goPrefabCellLineupResult;      // 라인업 & 결과 셀
    protected GameObject                                _goPrefabFieldPlayer;           // 라인업 선수

    // component
    public GameObject                                   _goLineup;
    public GameObject                                   _goMom;         // mom이미지

    public GameObject                                   _goField;       // Field
    public GameObject                                   _goList;        // 오른쪽 리스트 셀이 있는 곳

    public GameObject                                   _goCard;        // 선수 카드
    public GameObject                                   _goCardFrame;   // 선수 카드 프레임
    public CardPlayerRotation                           _scrCardPlayerRotation;

    // variable    
    protected bool                                      _bUserTeamIdx2;
    /// <summary>
    /// Set once in PreStart. League types (ROOKIELG, AMALG, PROLG) also switch the field image, the
    /// card colours and the lineup kind used by the card view.
    /// </summary>
    protected Defines.E_GAMESTYPE                       _eGameType;
    protected Defines.E_RESULT                          _eResult;
    protected Defines.E_MP_RES                          _eMPRes;
    protected string                                    _strTeamName;
    protected string                                    _strEmblem;
    protected vsmMatchFormation.FmtFormation            _stFmt;
    /// <summary>
    /// Built and sorted in PreStart. Subclasses read its Count to place the list in result mode and
    /// create one cell per entry, in this order.
    /// </summary>
    protected List<Defines.STLeagueMatch.STMatchPlayer> _listMatchPlayer = null;
    /// <summary>
    /// Indexed directly by OverlappingDraw, so it must hold an element at every index a caller
    /// passes.
    /// </summary>
    public List<exSpriteBorder>                         _listOverlappingArrow = null;

    /// <summary>
    /// Static, so all instances share it. PreStart assigns it only while the instance's cell prefab
    /// field is still null, and subclasses paint the attack and defence sprites with it.
    /// </summary>
    public static Texture2D                             _texTrans;
    private bool                                        _bCardFront;
    /// <summary>
    /// When true, ReverseX negates every x offset, so field markers mirror left to right.
    /// </summary>
    private bool                                        _bReverseLineUp;

    #region Base
    /// <summary>
    /// Slot order of aoParam: [0] game type, [1] result, [2] team name, [3] emblem, [4] formation,
    /// [5] player list, [6] reverse flag, [7] MP result.
    /// </summary>
    protected override void PreStart( object[] aoParam )
    {
        base.PreStart( aoParam );

        // A boxed value must be unboxed as its exact stored type before it can be converted to an
        // enum. So slot 0 must hold an int, and slots 1 and 7 must hold bytes, or the cast throws.
        _eGameType = ( Defines.E_GAMESTYPE )( int )aoParam[0];           // 리그 타입
        _eResult = ( Defines.E_RESULT )( byte )aoParam[1];              // 경기 결과       
        _strTeamName = ( string )aoParam[2];                               // 팀 이름
        _strEmblem = ( string )aoParam[3];                                  // 팀 엠블럼
        _stFmt = ( vsmMatchFormation.FmtFormation )aoParam[4];          // 포메이션

        List<Defines.STLeagueMatch.STMatchPlayer> listMatchPlayer = ( List<Defines.STLeagueMatch.STMatchPlayer> )aoParam[5];     // 경기에 참여한 선수 정보
        _bReverseLineUp = ( bool )aoParam[6];

        _eMPRes = ( Defines.E_MP_RES )( byte )aoParam[7];

        _bCardFront = true;

        _goCardFrame.SetActive( false );
        _goMom.SetActive( false );

        // League types read formation index 1 and all other types read index 2. OnTweenInComplete
        // uses the same flag, so the filter and the layout always agree.
        switch( _eGameType )
        {
            case Defines.E_GAMESTYPE.ROOKIELG :
            case Defines.E_GAMESTYPE.AMALG :
            case Defines.E_GAMESTYPE.PROLG :
                _bUserTeamIdx2 = false;
                break;

            default :
                _bUserTeamIdx2 = true;
                break;
        }





        _listMatchPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();
        // Keeps players with a formation index below 11 (the starters), plus those with index 11
        // to 16 whose sSubInMin is non-zero. For example, index 13 with sSubInMin 0 is dropped,
        // and index 17 or above is always dropped.
        for( int i = 0; i < listMatchPlayer.Count; i++ )
        {
            Defines.STLeagueMatch.STMatchPlayer stMmatchPlayer = listMatchPlayer[i];

            if( false == _bUserTeamIdx2 )
            {
                if( 11 > stMmatchPlayer.stPlayer.iTeamFormatIdx1 )
                {
                    _listMatchPlayer.Add( stMmatchPlayer );
                }
                else if( 17 > stMmatchPlayer.stPlayer.iTeamFormatIdx1 && 0 != stMmatchPlayer.sSubInMin )
                {
                    _listMatchPlayer.Add( stMmatchPlayer );
                }
            }
            else
            {
                if( 11 > stMmatchPlayer.stPlayer.iTeamFormatIdx2 )
                {
                    _listMatchPlayer.Add( stMmatchPlayer );
                }
                else if( 17 > stMmatchPlayer.stPlayer.iTeamFormatIdx2 && 0 != stMmatchPlayer.sSubInMin )
                {
                    _listMatchPlayer.Add( stMmatchPlayer );
                }
            }
        }

        // Starters, with sSubInMin 0, come first; see sortPosAndSub for how ties are ordered.
        _listMatchPlayer.Sort( new sortPosAndSub() );


        // The check uses an instance field, so each new popup loads the three prefabs again. The
        // shared transparent texture is assigned again at the same time.
        if( null == _goPrefabCellLineup )
        {
            _texTrans = ( Texture2D )Resources.Load( "Images/New/Common/transparence" );

            _goPrefabCellLineup = ( GameObject )Resources.Load( "Prefab/Match/CellLineup" );
            _goPrefabCellLineupResult = ( GameObject )Resources.Load( "Prefab/Match/CellLineupResult" );
            _goPrefabFieldPlayer = ( GameObject )Resources.Load( "Prefab/Squad/SquadPlayer" );
        }

        // Both paths are built from this GameObject's name, so the scene hierarchy must contain
        // these exact child paths under an object with that name.
        AMisc.SetTextDynamic( gameObject.name + "/Lineup/Top/Info/dfontName", _strTeamName );
        AMisc.SetImageByWeb( GameObject.Find( gameObject.name + "/Lineup/Top/Info/Emblem" ), _strEmblem, "emblem" );

        exSprite exSpr;

        // Each image is set in one of two ways: by texture path when the sprite has no atlas, or
        // by atlas sprite name when it does. League types get the green field; all other types get
        // the blue field and the "card_clsub" header.
        switch ( _eGameType)
        {
            case Defines.E_GAMESTYPE.ROOKIELG :
            case Defines.E_GAMESTYPE.AMALG :
            case Defines.E_GAMESTYPE.PROLG :
                exSpr = GameObject.Find( gameObject.name + "/Lineup/Filed" ).GetComponent<exSprite>();
                if( false == exSpr.useAtlas )
                {
                    AMisc.SetImage( gameObject.name + "/Lineup/Filed", "Images/League/best11/field_green" );
                }
                else
                {
                    AMisc.SetAtlasImage( exSpr, "field_green" );
                }

                exSpr = GameObject.Find( gameObject.name + "/Lineup/Top/Info/sprLineup" ).GetComponent<exSprite>();
                if( false == exSpr.useAtlas )
                {
                    AMisc.SetImage( gameObject.name + "/Lineup/Top/Info/sprLineup", "Images/New/Common/card_rl" );
                }
                else
                {
                    AMisc.SetAtlasImage( exSpr, "card_cl" );
                }
                break;

            default :
                exSpr = GameObject.Find( gameObject.name + "/Lineup/Filed" ).GetComponent<exSprite>();
                if( false == exSpr.useAtlas )
                {
                    AMisc.SetImage( gameObject.name + "/Lineup/Filed", "Images/League/best11/field_blue" );
                }
                else
                {
                    AMisc.SetAtlasImage( exSpr, "field_blue" );
                }

                exSpr = GameObject.Find( gameObject.name + "/Lineup/Top/Info/sprLineup" ).GetComponent<exSprite>();
                if( false == exSpr.useAtlas )
                {
                    AMisc.SetImage( gameObject.name + "/Lineup/Top/Info/sprLineup", "Images/New/Common/card_clsub" );
                }
                else
                {
                    AMisc.SetAtlasImage( exSpr, "card_clsub" );
                }
                break;
        }

        // Subclasses override TweenIn to slide the lineup panel in, so the parent object passed
        // here may be unused there.
        TweenIn( gameObject.transform.parent.gameObject );
    }

    public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
    {
        // The tags come from the card's rotate buttons, from the dimmed backdrop that closes the
        // detail view, and from the field markers whose button carries an STPlayer.
        switch( button.iTag )
        {
            case (int)Defines.E_UI_TAG.C_LR: _scrCardPlayerRotation.Rotation( false ); break;
            case (int)Defines.E_UI_TAG.C_RR: _scrCardPlayerRotation.Rotation( true ); break;

            // 카드 상세보기
            case (int)Defines.E_UI_TAG.C_DIMONCARD:
                {
                    // The -280 shift undoes the +280 applied when the card opens, and Init resets
                    // the card before the frame is hidden.
                    _scrCardPlayerRotation.MoveY( -280.0f );
                    _scrCardPlayerRotation.Init();
                    _goCardFrame.SetActive( false );
                }
                break;

            case (int)Defines.E_UI_TAG.C_CARD:
            case (int)Defines.E_UI_TAG.C_CARDNOMR:
                {
                    _goCardFrame.SetActive( true );
                    _scrCardPlayerRotation.MoveY( 280.0f );

                    T3CircleMesh cm = null;
                    // A circle mesh is built only when the viewed team's name equals the user's
                    // own team name. Otherwise cm stays null and SetPlayer receives null.
                    if( 0 == _strTeamName.CompareTo( SharedData.stTeamInfo.strTeamName ) )
                    {
                        GameObject go = _scrCardPlayerRotation._goCardRearCircle;
                        if( null != go )
                        {
                            go.SetActive( true );

                            cm = go.GetComponent<T3CircleMesh>();
                            cm.Create( 18, 48.0f, 0.0f );
                        }
                    }

                    // The subclasses' OnTweenInComplete puts the STPlayer into _obj. Any other
                    // object type here throws on the cast.
                    Defines.STPlayer stPlayer = ( Defines.STPlayer )button._obj;
                    Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dic = null;

                    int[] aiArray = null;
                    switch( _eGameType )
                    {
                        case Defines.E_GAMESTYPE.ROOKIELG :
                        case Defines.E_GAMESTYPE.AMALG :
                        case Defines.E_GAMESTYPE.PROLG :
                            aiArray = stPlayer.GetAbCategoryLeagueTeamColor();
                            break;

                        default :
                            aiArray = stPlayer.GetAbCategoryFreeTeamColor();
                            break;
                    }

                    // The array is mapped by fixed slots: 0 OFF, 1 DEF, 2 PHY, 3 TEC, 4 MEN, 5 GK,
                    // so it needs at least six entries. A null array leaves dic null.
                    if( null != aiArray )
                    {
                        dic = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>();
                        dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = aiArray[0];
                        dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = aiArray[3];
                        dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = aiArray[4];
                        dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = aiArray[2];
                        dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = aiArray[1];
                        dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = aiArray[5];
                    }

                    Defines.E_LINEUP eLineUp = Defines.E_LINEUP.NONE;

                    switch( _eGameType )
                    {
                        case Defines.E_GAMESTYPE.ROOKIELG :
                        case Defines.E_GAMESTYPE.AMALG :
                        case Defines.E_GAMESTYPE.PROLG :
                            eLineUp = Defines.E_LINEUP.LEAGUE;
                            break;

                        default :
                            eLineUp = Defines.E_LINEUP.FREE;
                            break;
                    }

                    _scrCardPlayerRotation.SetPlayer( stPlayer, "Cards/Card", false, dic, cm, eLineUp );
                    // Invoke looks the method up by name, so renaming MoveInCard breaks this
                    // without a compile error. The 0.2 s delay lets the frame and the shifted card
                    // appear first.
                    Invoke( "MoveInCard", 0.2f );
                }
                break;
        }
    }

    void MoveInCard()
    {
        // Tweens the card's y back to 0 over 0.1 s, bringing it in after the +280 shift.
        _scrCardPlayerRotation.TweenY( 0.0f, 0.1f );
    }

    /// <summary>
    /// Both points are shifted by fFixX in x and down by 70 in y, keeping the first point's z. If
    /// they are more than 20 units apart, the arrow starts at point1, stretches to the distance,
    /// turns by the angle and is drawn half-transparent yellow. Otherwise it is made fully
    /// transparent. Commit is called in both cases so the sprite change takes effect.
    /// </summary>
    protected void OverlappingDraw( int iIndex, Vector3 vecPoint, Vector3 vecPoint2, float fFixX )
    {
        float fHeight = 0.0f;
        float fAngle = 0.0f;

        Vector3 point1 = new Vector3( vecPoint.x + fFixX, vecPoint.y - 70.0f, vecPoint.z );
        Vector3 point2 = new Vector3( vecPoint2.x + fFixX, vecPoint2.y - 70.0f, vecPoint.z );


        OverlappingDistanceAngle( point1, point2, ref fHeight, ref fAngle );

        if( 20.0f < fHeight )
        {
            _listOverlappingArrow[iIndex].transform.localPosition = point1;
            _listOverlappingArrow[iIndex].height = fHeight;

            _listOverlappingArrow[iIndex].transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
            _listOverlappingArrow[iIndex].transform.Rotate( 0.0f, 0.0f, fAngle );

            _listOverlappingArrow[iIndex].color = new Color( Color.yellow.r, Color.yellow.g, Color.yellow.b, 0.5f );
        }
        else
        {
            _listOverlappingArrow[iIndex].color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
        }

        _listOverlappingArrow[iIndex].Commit();
    }

    /// <summary>
    /// fHeight is the distance between the points in the xy plane. The angle, in degrees, is the
    /// direction from point1 to point2, measured from straight up with positive values turning
    /// left. For example, point2 100 above point1 gives atan2(0, 100) = 0, and 100 to the right
    /// gives atan2(-100, 0) = -90. At 0.1 or less, fAngle keeps the caller's value.
    /// </summary>
    protected void OverlappingDistanceAngle( Vector3 point1, Vector3 point2, ref float fHeight, ref float fAngle )
    {
        float w = point1.x - point2.x;
        w *= w;

        float h = point1.y - point2.y;
        h *= h;

        fHeight = ( float )System.Math.Sqrt( w + h );

        if( 0.1f < fHeight )
        {
            w = point1.x - point2.x;
            h = -point1.y - -point2.y;

            double dAngele = System.Math.Atan2( w, h );
            fAngle = ( float )( dAngele * 180.0 / System.Math.PI );
        }
    }

    /// <summary>
    /// For example, ReverseX(80) returns -80 when the lineup is reversed and 80 otherwise.
    /// </summary>
    protected int ReverseX( int iX )
    {
        if( true == _bReverseLineUp )
        {
            return -iX;
        }
        else
        {
            return iX;
        }
    }
    #endregion    

    #region inner class
    /// <summary>
    /// The entry-minute difference weighs 100 and the position difference only 10, so minutes
    /// always decide first. For example, minutes 0 against 60 gives -100 plus or minus 10, which is
    /// still negative. At equal minutes the player with the higher eBestPosAbType byte comes first.
    /// Equal keys give 0, and List.Sort does not keep their input order.
    /// </summary>
    public class sortPosAndSub : IComparer<Defines.STLeagueMatch.STMatchPlayer>
    {
        public int Compare( Defines.STLeagueMatch.STMatchPlayer a, Defines.STLeagueMatch.STMatchPlayer b )
        {
            int result = 0;
            if( a.sSubInMin < b.sSubInMin ) result = -100;
            else if( a.sSubInMin > b.sSubInMin ) result = 100;

            if ( (byte)a.stPlayer.eBestPosAbType < (byte)b.stPlayer.eBestPosAbType ) result += 10;
            else if ( (byte)a.stPlayer.eBestPosAbType > (byte)b.stPlayer.eBestPosAbType ) result += -10;

            return result;
        }
    }
    #endregion
}
