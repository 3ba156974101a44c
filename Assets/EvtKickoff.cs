/*
 * Plays the kickoff animation, then after three seconds sets _bEndAni and hides the object.
 */
using UnityEngine;

public class EvtKickoff : MonoBehaviour 
{
	public bool _bEndAni;

	public void Play()
	{
		_bEndAni = false;
		AMisc.PlayAni( gameObject );
		Invoke( "EndEffect", 3 );
	}
	
	private void EndEffect()
	{
		_bEndAni = true;
		gameObject.SetActive( false );
	}	
}
