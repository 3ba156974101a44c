/*
 * Fills one ranking row with the team name, a point count tinted by ranking type, the rank number
 * and a localized goal or assist label, then puts a squad player card under the row. The card
 * prefab is loaded once per row and cached, and each Set call creates another card.
 */
using UnityEngine;

public class CellPlayerRank : MonoBehaviour
{
	// 폰트
	public T3DynamicFont _fontTeamName;
	public T3DynamicFont _fontGoal;
	public T3DynamicFont _fontGA;		
	public exSprite _sprNumberRect;
	public T3DynamicFont _fontRank;
	
	private GameObject _goPrefab;

	public enum E_TYPE
	{
		GOAL = 1,
		ASSIST,	// 어시스트
	}

	public void Set( E_TYPE eType, SPlayerRank.STRanker stRanker, int iRank )
	{
		Color colorGoalA;

		switch ( eType )
        {
            case E_TYPE.GOAL: colorGoalA = new Color(218f / 255f, 94f / 255f, 105f / 255f); break; // DA5E69
            case E_TYPE.ASSIST: colorGoalA = new Color(94f / 255f, 137f / 255f, 217f / 255f); break; // 5E89D9
            default: colorGoalA = new Color(94f / 255f, 137f / 255f, 217f / 255f); break; // 5E89D9
        }


		AMisc.SetTextDynamic( _fontTeamName, stRanker.strTeamName );
		AMisc.SetTextDynamic( _fontGoal, stRanker.iPoint.ToString(), colorGoalA );
		AMisc.SetTextDynamic( _fontRank, iRank.ToString() );
		// The label's text id is looked up in the Lua table GOAL_ASSIST by the enum value, so GOAL
		// reads entry 1 and ASSIST entry 2.
		AMisc.SetTextDynamic( _fontGA, StringData.GetStringFromGameText( T3Lua.GetString( "GOAL_ASSIST", ( int )eType ) ) ); 

		if ( null == _goPrefab )
			_goPrefab = (GameObject)Resources.Load( "Prefab/Squad/SquadPlayer" );

		GameObject go = ( GameObject )Instantiate( _goPrefab );
		go.transform.parent = transform;

		// The card name is "g" or "a" plus the rank (assist rank 3 gives "a3"), and SetPlayer
		// receives that name.
		switch ( eType )
		{
			case E_TYPE.GOAL:			go.name = "g" + iRank.ToString();	break;
			case E_TYPE.ASSIST:				go.name = "a" + iRank.ToString();		break;
		}
		go.transform.localPosition = new Vector3( 80f, 0, -0.1f );

		SquadPlayer squadPlayer = go.GetComponent<SquadPlayer>();
		squadPlayer.SetPlayer( go.name, stRanker.stPlayer );
		squadPlayer._button._obj = stRanker;
	}
}
