/*
 * Animates a confirm popup in and out. Enable opens it by setting the text and close-button
 * visibility and scaling it from 0.8 to full size, or closes it by scaling it to zero. The tween
 * callback deactivates the object once closing ends. Calls that repeat the current state are
 * ignored.
 */
using UnityEngine;

public class HomeFriendsLinePopup : PopupScene
{
	public GameObject			_goBack;
	public GameObject			_goPopup;
	public T3DynamicFont		_dfontDescription;
	public T3DynamicFont		_dfontButtonFont;
	public T3BaseButton			_btnClose;

	bool						_bEnable;

	public override void Awake()
	{
		AMiscGame.SetGameText( _dfontButtonFont, 572 );
	}

	public void Enable( bool bEnable, string strDescription = ".", bool bEnableCloseButton = true )
	{
		if( _bEnable != bEnable )
		{
			_bEnable = bEnable;
			if( true == _bEnable )
			{
				AMisc.SetTextDynamic( _dfontDescription, strDescription );
				_btnClose.gameObject.SetActive( bEnableCloseButton );
				// Opening starts at 0.8 scale because a previous close left the popup at zero.
				_goPopup.transform.localScale = new Vector3( 0.8f, 0.8f, 1.0f );
				iTween.ScaleTo( _goPopup, iTween.Hash(	"x", 1.0f, "y", 1.0f, "islocal", true, "easeType", iTween.EaseType.easeOutBack,
														"delay", 0.1f, "time", 0.3f, "oncompletetarget", this.gameObject, "oncomplete","EnableTweenEnd" ) );
			}
			else
			{
				iTween.ScaleTo( _goPopup, iTween.Hash(	"x", 0.0f, "y", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeInBack, 
														"delay", 0.1f, "time", 0.3f, "oncompletetarget", this.gameObject, "oncomplete","EnableTweenEnd" ) );
			}
		}
	}

	/// <summary>
	/// Called by iTween through "oncomplete"; only a finished close hides the object.
	/// </summary>
	void EnableTweenEnd()
	{
		if( true == _bEnable )
		{
		}
		else
		{
			this.gameObject.SetActive( false );
		}
	}
}
