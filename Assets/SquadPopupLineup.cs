/*
 * Shows a short notice for the chosen lineup type. LB gets its own image, title and a description
 * formatted with the team salary cap; every other value gets the second image and texts. MoveIn
 * activates the panel and snaps it into place. MoveOutTween waits 1.7 seconds and then slides it
 * to x 540. MoveOut parks it and deactivates it.
 */
using UnityEngine;

/// <summary>
/// Squad popup lineup.
/// </summary>
public class SquadPopupLineup : MonoBehaviour
{
	public GameObject _goSquadPopupLineup;
	public exSprite _sprLineup;
	public T3DynamicFont _dfontTitle;
	public T3DynamicFont _dfontDescription;
	
	public void MoveIn(Defines.E_LINEUP eLineup)
	{
		_goSquadPopupLineup.SetActive(true);

		if (Defines.E_LINEUP.LB == eLineup)
		{
		   _sprLineup.SetImage("Images/New/Squad/squad_lineup_lb", false);
		   _dfontTitle.SetTextDynamic(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPLINEUP",1)));
		   // The LB description is a format string filled with SharedData's team salary cap.
		   _dfontDescription.SetTextDynamic(string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPLINEUP",2)), SharedData.stTeamInfo.iSalaryCap));
		}
		else
		{
		   _sprLineup.SetImage("Images/New/Squad/squad_lineup_fb", false);
		   _dfontTitle.SetTextDynamic(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPLINEUP",3)));
		   // This description is passed to string.Format with no arguments, so it is used as
		   // written.
		   _dfontDescription.SetTextDynamic(string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPLINEUP",4))));
		}

		// Stopping any running tween first means a slide-out started earlier cannot move the panel
		// away after this MoveIn places it at (240, 160).
		iTween.Stop(_goSquadPopupLineup);
		_goSquadPopupLineup.transform.localPosition = new Vector3(240, 160, _goSquadPopupLineup.transform.localPosition.z);
	}

	/// <summary>
	/// Moves the out tween.
	/// </summary>
	public void MoveOutTween()
	{
		// Waits 1.7 seconds, slides to local x 540 in 0.3 seconds, then calls MoveOut on this
		// object.
		iTween.MoveTo(_goSquadPopupLineup, iTween.Hash("x", 540f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 1.7f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "MoveOut"));
	}

	/// <summary>
	/// Moves the out.
	/// </summary>
	public void MoveOut()
	{
		// Parks the panel at (540, 460) before it is deactivated.
		_goSquadPopupLineup.transform.localPosition = new Vector3(540, 460, _goSquadPopupLineup.transform.localPosition.z);
		
		_goSquadPopupLineup.SetActive(false);
	}
}
