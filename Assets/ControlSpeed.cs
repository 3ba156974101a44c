/*
 * Shows a match speed multiplier from 1X to 5X with a down and an up button, and passes each
 * change to the AI manager as the multiplier times MPGame.DEFAULT_GAME_SPEED. Start sets speed 1
 * first. Each later touch steps the value by one, clamps it, then refreshes the buttons and the
 * label.
 */
using UnityEngine;
//-------------------------------------------------------------------------------------------------------
public class ControlSpeed : PopupScene
{
	public T3DynamicFont _font;
	public T3SpriteButton _goRewind;
	public T3SpriteButton _goFast;

	int _iSpeed;

	//---------------------------------------------------------------------------------------------------
	public static void InstantiatePrefab( GameObject goParent )
	{
		// Loads and instantiates the prefab, then parents it under goParent; the instance is not
		// returned to the caller.
		GameObject goInstance = (GameObject)Instantiate( Resources.Load( "Prefab/Match/ControlSpeed" ) );
		goInstance.transform.parent = goParent.transform;
	}
	//-----------------------------------------------------------------------------------------------------------
	public override void Start()
	{
		base.Start();


	 	_iSpeed = 1;
		SetSpeed( _iSpeed );
	}
	//---------------------------------------------------------------------------------------------------
	void SetSpeed( int iSpeed )
	{
		switch( iSpeed )
		{
		case 1 : 
			_goRewind.SetEnable(false);

			break;
		case 5 : 
			_goFast.SetEnable(false);
			break;

		default:
			{
				_goRewind.SetEnable(true);
				_goFast.SetEnable(true);
			}
			break;
		}

		AMisc.SetTextDynamic( _font, iSpeed+ "X" );
	}
	//-----------------------------------------------------------------------------------------------------------
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag )
		{
		case 311:
			{
				// Decrements the field first and then clamps, so at 1 the value stays 1 and
				// pressing down again changes nothing; the up case works the same way against 5.
				_iSpeed = Mathf.Clamp( _iSpeed-=1, 1, 5 );
				SetSpeed( _iSpeed );
				MPGame._this._aiManager.ChangeSpeed( _iSpeed * MPGame.DEFAULT_GAME_SPEED );
			}
			break;
		case 312:
			{
				_iSpeed = Mathf.Clamp( _iSpeed+=1, 1, 5 );
				SetSpeed( _iSpeed );
				MPGame._this._aiManager.ChangeSpeed( _iSpeed * MPGame.DEFAULT_GAME_SPEED );
			}
			break;
		}
	}
}
