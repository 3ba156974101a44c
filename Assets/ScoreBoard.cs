/*
 * Match scoreboard showing the league title, both teams' emblems and names, the scores, the clock
 * and added time. SetDefault fills the fixed parts once. SetScore, SetTime and SetAddTime each
 * update a single field as the match runs.
 */
using UnityEngine;
//-----------------------------------------------------------------------------
public class ScoreBoard : MonoBehaviour
{
	public T3DynamicFont	_fontGameType;
	public T3Button			_btnEmblemL;
	public T3Button			_btnEmblemR;
	public T3DynamicFont	_fontEmblemL;
	public T3DynamicFont	_fontEmblemR;
	public T3DynamicFont	_fontScoreL;
	public T3DynamicFont	_fontScoreR;
	public T3DynamicFont	_fontTeamNameL;
	public T3DynamicFont	_fontTeamNameR;
	public T3DynamicFont	_fontTime;
	public T3DynamicFont	_fontAddTime;

	//-----------------------------------------------------------------------------
	void Start()
	{
		// The added-time label stays hidden until SetAddTime shows it.
		_fontAddTime.gameObject.SetActive( false );
	}
	//-----------------------------------------------------------------------------
	public void SetDefault( SMatch.MatchInfo stMatchInfo, int iEmblemL, int iEmblemR, string strTeamNameL, string strTeamNameR )
	{
		string strRound = string.Empty;
		// Only these two game types get a round suffix, so round 3 appends 3R to the league name;
		// other types show the name alone.
		switch( stMatchInfo.eGamesType )
		{
		case Defines.E_GAMESTYPE.AMALG:																// 합명리그 경기
		case Defines.E_GAMESTYPE.PROLG:																// 프로경기
			strRound = string.Format("{0}R", stMatchInfo.iRound);
			break;
		}

		AMisc.SetTextDynamic( _fontGameType, AMiscGame.GetLeagueName(stMatchInfo.eGamesType, stMatchInfo.iGamesLevel) + strRound );

		AMisc.SetTextDynamic( _fontTeamNameL, strTeamNameL );
		AMisc.SetTextDynamic( _fontTeamNameR, strTeamNameR );

		// Emblem images are fetched from the web under emb plus the emblem id, such as emb12.
		AMisc.SetImageByWeb( _btnEmblemL.gameObject, "emb"+iEmblemL, "emblem" );
		AMisc.SetImageByWeb( _btnEmblemR.gameObject, "emb"+iEmblemR, "emblem" );

		string strEmblem = StringData.GetStringFromGameText(T3Lua.GetString("UI_MATCH", 3)); // 엠블럽
		AMisc.SetTextDynamic( _fontEmblemL, strEmblem );
		AMisc.SetTextDynamic( _fontEmblemR, strEmblem );
	}
	//-----------------------------------------------------------------------------
	public void SetScore( int iScoreL, int iScoreR )
	{
		AMisc.SetTextDynamic( _fontScoreL, iScoreL.ToString() );
		AMisc.SetTextDynamic( _fontScoreR, iScoreR.ToString() );
	}
	//-----------------------------------------------------------------------------
	public void SetTime( int iMin, int iSec )
	{
		// Both fields are padded to two digits, so 5 and 7 give 05:07.
		AMisc.SetTextDynamic( _fontTime, string.Format( "{0:00}:{1:00}", iMin, iSec ) );
	}
	//-----------------------------------------------------------------------------
	public void SetAddTime( bool bActive, int iMin )
	{
		// The text is set even when bActive is false, so iMin 2 gives +2 whether or not the label
		// is shown.
		AMisc.SetTextDynamic( _fontAddTime, "+"+iMin );
		_fontAddTime.gameObject.SetActive( bActive );
	}
}
