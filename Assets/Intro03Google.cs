/*
 * Instantiates the Google title prefab under the intro object. Update adds frame time to a static
 * timer that Visible resets. Once the timer passes 2.8 seconds it destroys itself and sets the
 * intro to the effect state.
 */
using UnityEngine;
using LitJson;

public class Intro03Google : MonoBehaviour
{
	static float		_fTime;
	
	//----------------------------------------------------------------------------
	public static void Visible( SIntro intro )
	{
		GameObject goImageGoogle = (GameObject)GameObject.Instantiate( Resources.Load("Prefab/Title/Google") );
		
		T3BaseObject.SetParent( goImageGoogle, intro.gameObject );
		
		_fTime = 0f;
	}
	
	//----------------------------------------------------------------------------
	void Update()
	{
		_fTime += Time.deltaTime;
		
		if( 2.8f < _fTime )
		{
			_fTime = 0f;
			
			Destroy( gameObject );
			SIntro._this.SetState( SIntro.E_STATE.S05_EFFECT );
		}
	}
}
