/*
 * Fills a match header bar from one match record: a league label, then a left and a right team
 * slot, each with an emblem, a name, a score and a home marker. Set uses the record's home/away
 * flag to place the user's own team, read from SharedData: on the left when the record says HOME,
 * otherwise on the right, with the opponent from the record on the other side.
 */
using UnityEngine;

public class MP1Top : MonoBehaviour
{
    public T3DynamicFont    _fontGameType;

    public exSprite         _sprEmblemL;
    public T3DynamicFont    _fontTeamNameL;
    public T3DynamicFont    _fontScoreL;
    public exSprite         _sprHomeL;

    public exSprite         _sprEmblemR;
    public T3DynamicFont    _fontTeamNameR;
    public T3DynamicFont    _fontScoreR;
    public exSprite         _sprHomeR;

    public void Set( SMatch.MatchInfo stMatchInfo )
    {
        string strGamesType = string.Empty;

        // Only AMALG and PROLG add a round suffix: for example iRound 3 gives "3R" after the
        // league name. Every other type adds nothing.
        switch( stMatchInfo.eGamesType )
        {
            case Defines.E_GAMESTYPE.AMALG :
            case Defines.E_GAMESTYPE.PROLG :
                strGamesType = stMatchInfo.iRound + "R";
                break;
        }

        AMisc.SetTextDynamic( _fontGameType, AMiscGame.GetLeagueName( stMatchInfo.eGamesType, stMatchInfo.iGamesLevel ) + strGamesType );

        string teamNameL = string.Empty;
        string teamNameR = string.Empty;
        string eml = string.Empty;
        string emR = string.Empty;

        if( Defines.E_HOMEAWAY.HOME == stMatchInfo.eHomeAway )
        {
            teamNameL = SharedData.stTeamInfo.strTeamName;
            teamNameR = stMatchInfo.strTeamName;
            // Emblem keys are "emb" followed by the emblem number, so iEmblem 12 gives "emb12".
            // The key is passed to SetImageByWeb with the "emb" category.
            eml = string.Format( "emb{0}", SharedData.stTeamInfo.iEmblem );
            emR = string.Format( "emb{0}", stMatchInfo.iEmblem );
        }
        else
        {
            teamNameL = stMatchInfo.strTeamName;
            teamNameR = SharedData.stTeamInfo.strTeamName;
            eml = string.Format( "emb{0}", stMatchInfo.iEmblem );
            emR = string.Format( "emb{0}", SharedData.stTeamInfo.iEmblem );
        }

        AMisc.SetImageByWeb( _sprEmblemL.gameObject, eml, "emb" );
        AMisc.SetTextDynamic( _fontTeamNameL, teamNameL );
        // Both scores start at "0" whichever side the user's team ends up on.
        AMisc.SetTextDynamic( _fontScoreL, "0" );
        // In both branches the home marker is shown on the left slot and hidden on the right.
        AMisc.SetVisibleEx( _sprHomeL, true );

        AMisc.SetImageByWeb( _sprEmblemR.gameObject, emR, "emb" );
        AMisc.SetTextDynamic( _fontTeamNameR, teamNameR );
        AMisc.SetTextDynamic( _fontScoreR, "0" );
        AMisc.SetVisibleEx( _sprHomeR, false );
    }
}
