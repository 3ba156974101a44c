/*
 * Shows a foul banner for one player: the background is picked from the foul type, then the banner
 * slides up from y -400 to -200, waits, slides back and hides itself. Start hides it, and a call
 * made while it is still showing is ignored.
 */
using UnityEngine;

public class EvtFoul : MonoBehaviour 
{
	public exSprite _bg;
	public exSprite _uniform;
	public T3DynamicFont _font;

	void Awake()
	{

	}

	// Use this for initialization
	void Start () 
	{
		gameObject.SetActive( false );
	}

	public void SetVisible( MPGame.E_FOUL_TYPE eType, PlayerManager stMPlayer, Texture2D texUniform )
	{
		// The active flag doubles as a busy flag, so a second foul during the animation is dropped
		// rather than queued.
		if( true == gameObject.activeSelf )
		{
			return;
		}

		gameObject.SetActive( true );

		AMisc.SetImage( _uniform, texUniform );

		switch( eType )
		{
		case MPGame.E_FOUL_TYPE.YELLOW:
			AMisc.SetImage( _bg, "Images/Match/foul_yellow" );
			break;
		case MPGame.E_FOUL_TYPE.RED:
			AMisc.SetImage( _bg, "Images/Match/foul_red" );
			break;
		// Plain fouls and offsides share one background. A type not listed keeps the previous
		// background.
		case MPGame.E_FOUL_TYPE.FOUL :
		case MPGame.E_FOUL_TYPE.OFFSIDE :
			AMisc.SetImage( _bg, "Images/Match/foul" );
			break;
		}

		AMisc.SetTextDynamic( _font, stMPlayer.stPlayer.GetPlayerName() );

		gameObject.transform.localPosition = new Vector3( gameObject.transform.localPosition.x, -400, gameObject.transform.localPosition.z );
		iTween.MoveTo( gameObject, iTween.Hash(
			"y", -200,
			"time", 0.3f ) );
		// The 1.5 second delay holds the banner on screen after the 0.3 second slide-in, and
		// OnComplete then deactivates it.
		iTween.MoveTo( gameObject, iTween.Hash(
			"y", -400,
			"time", 0.3f,
			"delay", 1.5f,
			"oncompletetarget", gameObject,
			"oncomplete", "OnComplete" ) );
	}

	private void OnComplete()
	{
		gameObject.SetActive( false );
	}
}
