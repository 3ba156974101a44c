/*
 * Shows a title and description popup. MoveIn puts the panel at local y 0, scales the inner panel
 * from 0.8 up to full size and sets the texts. MoveOut shrinks the inner panel to zero. On
 * completion, MoveOutTweenEnd moves the panel to y 800 and releases SSquad's touch lock.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class SquadPopup : PopupScene
{
	public GameObject _goPopup;
	public GameObject _goPopup2;
	
	public T3DynamicFont _dfontTitle;
	public T3DynamicFont _dfontDescription;
	public T3DynamicFont _dfontButtonFont;

	/// <summary>
	/// Moves the in.
	/// </summary>
	/// <param name='strTitle'>
	/// String title.
	/// </param>
	/// <param name='strDescription'>
	/// String description.
	/// </param>
	public void MoveIn( string strTitle, string strDescription )
	{
		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 0, _goPopup.transform.localPosition.z);
		// Starting at 0.8 scale gives the easeOutBack tween a short pop up to full size.
		_goPopup2.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		
		iTween.ScaleTo(_goPopup2, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.2f));
		
		_dfontTitle.SetTextDynamic( strTitle );
		_dfontDescription.SetTextDynamic( strDescription );
		_dfontButtonFont.SetGameText( 572 );
	}

	public void MoveOut()
	{
		iTween.ScaleTo(_goPopup2, iTween.Hash("x", 0.0f, "y", 0.0f, "easeType", iTween.EaseType.easeInBack, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "MoveOutTweenEnd"));
	}
	
	public void MoveOutTweenEnd()
	{
		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 800, _goPopup.transform.localPosition.z);
		
		// The touch lock is cleared only here, after the shrink tween finishes, not when MoveOut
		// starts.
		SSquad._this._bTouchLock = false;
	}
}
