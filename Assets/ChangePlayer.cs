/*
 * Shows a player-change card that slides up into a grid of such cards, stays about 2.5 seconds,
 * then slides back down and destroys itself. A static list holds every card still on screen, and
 * each new card re-lays out all of them in Start. The chain runs Start, then OnCompleteIn, then
 * OnCompleteOut, each started from the previous tween's completion callback.
 */
using UnityEngine;
using System.Collections.Generic;

using DynamicData;


public class ChangePlayer : MonoBehaviour
{
	public T3DynamicFont _fontIn;
	public T3DynamicFont _fontOut;
	public exSprite _emblem;

	/// <summary>
	/// Shared by all cards. Created on first use, pruned of destroyed objects in Start, and each
	/// card removes itself in OnCompleteOut.
	/// </summary>
	public static List<GameObject> _listGO;
	
	public static ChangePlayer InstantiatePrefab( GameObject goParent, Texture2D textUniform, string strIn, string strOut )
	{
		// Returns the component of the new instance after filling both name texts and the uniform
		// emblem. Layout and animation wait for Start.
		GameObject go = (GameObject)Instantiate( Resources.Load( "Prefab/Match/ChangePlayer" ) );
		go.name = "cp";
		go.transform.parent = goParent.transform;
		ChangePlayer changePlayer = go.GetComponent<ChangePlayer>();
		AMisc.SetTextDynamic( changePlayer._fontIn, strIn );
		AMisc.SetTextDynamic( changePlayer._fontOut, strOut );
		
		AMisc.SetImage( changePlayer._emblem, textUniform, true );
		return go.GetComponent<ChangePlayer>();
	}
	
	// Use this for initialization
	private void Start ()
	{
		if( _listGO == null )
		{
			_listGO = new List<GameObject>();
		}
		transform.localPosition = new Vector3( 0.0f, -400.0f, 0.0f );
		
		//  Card Layout
		int[,] arr = { { 0, 0, 0 }, { -150, 150, 0 }, { -310, 0, 310 } };
		
		// Destroyed cards compare equal to null in Unity, so pruning them first keeps the count,
		// and so the layout, limited to live cards.
		_listGO.RemoveAll( g => g == null );
		_listGO.Add( gameObject );
		for( int i = 0 ; i < _listGO.Count; ++ i )
		{
			int iCol = i % 3;
			int iRow = i / 3;
			
			// Each row of arr gives the x positions for a row holding 1, 2 or 3 cards. With 5
			// cards, row 0 is full and uses -310, 0, 310. Row 1 holds min(5-3,3)=2 cards and uses
			// -150, 150.
			if( 3 >= _listGO.Count )
			{
				iCol = arr[_listGO.Count - 1, iCol];
			}
			else if( iRow == 0 )
			{
				iCol = arr[2, iCol];
			}
			else
			{
				iCol = arr[Mathf.Min( _listGO.Count - 3 * iRow, 3 ) - 1, iCol];
			}
			
			GameObject go = _listGO[i];
			
			// Controller Target으로 움직이기 때문에 iTween stop 해줘야 함
			iTween.Stop( go );
			// Every card is snapped back to this card's height (z minus 90) before tweening, so
			// older cards replay the rise to their new slot.
			go.transform.localPosition = new Vector3(iCol, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z - 90.0f);
			
			// Rows stack upward 100 units apart, so row 0 ends at -215 and row 1 at -115.
			int y = -215 + ( 100 * iRow );
			iTween.MoveTo( go, iTween.Hash(
					"y", y,
					"delay", 0.1f,
					"time", 0.3f,
					"oncompletetarget", go,
					"oncomplete", "OnCompleteIn" ) );
		}
	}
	
	private void OnCompleteIn()
	{
		iTween.MoveTo( gameObject, iTween.Hash(	"y", -400.0f,
		                                       	"delay", 2.5f,
		                                       	"time", 0.3f,
		                                       	"oncompletetarget", gameObject,
		                                       	"oncomplete", "OnCompleteOut" ) );
	}
	
	private void OnCompleteOut()
	{
		_listGO.Remove( gameObject );
		Destroy( gameObject );
	}
}
