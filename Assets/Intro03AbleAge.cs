/*
 * Instantiates the AbleAge title prefab under the intro object and sets its logo image. Update
 * adds frame time to a static timer that Visible resets. Past 2.8 seconds it destroys the object
 * and moves the intro to the effect state.
 */
using UnityEngine;
using LitJson;

public class Intro03AbleAge : MonoBehaviour
{
	static float		_fTime;
	
	//----------------------------------------------------------------------------
	public static void Visible( SIntro intro )
	{
		GameObject goImageAble = (GameObject)GameObject.Instantiate( Resources.Load("Prefab/Title/AbleAge") );
		
		T3BaseObject.SetParent( goImageAble, intro.gameObject);
		
		_fTime = 0f;
		
		AMisc.SetImage( goImageAble, "Images/intro/logo2", false );
	}
	
	//----------------------------------------------------------------------------
	void Update()
	{
		_fTime += Time.deltaTime;
		
		if( 2.8f < _fTime )
		{
			_fTime = 0f;
			
			Destroy( this.gameObject );
			SIntro._this.SetState( SIntro.E_STATE.S05_EFFECT );
		}
	}
}
