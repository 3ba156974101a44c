/*
 * Builds the Popup_Choco prefab once, registers it with the main menu, and reuses it to show
 * either a count message or an install message, scaling its background in each time. Any button
 * press closes it.
 */
using UnityEngine;

public class PopupChoco : T3Popup
{
	public static PopupChoco _this;
	public static GameObject _goPrefab;

	private GameObject		_goParent;

	public static void InstantiatePrefab()
	{
		// A second call does nothing while the first instance still exists.
		if(null != _goPrefab) return;

		_goPrefab			= (GameObject)Instantiate(Resources.Load("Prefab/Popup/Popup_Choco"));
		_goPrefab.name		= "Popup_Choco";
		
		PopupChoco popup = _goPrefab.GetComponent<PopupChoco>() as PopupChoco;
		if(null != popup) 
		{
			popup._bAbleHardBackButton = true;
			popup.InitFind();
			popup.SetType(E_TYPE.OK_CLOSE);
			
			if(null != SMainMenu._this)
				SMainMenu._this.AddPopup(popup);
		}
	}

	public override void Awake()
	{
        base.Awake();
		_this = this;
	}
	
	public void GetChocoPopup(int iCount)
	{
		string szTitle = StringData.GetStringFromGameText("1200");
		string szDesc = StringData.GetStringFromGameText("1201");
		
		// The game text with key "1201" is used as a format string, and iCount fills its {0} slot.
		SetText(szTitle, string.Format(szDesc, iCount));
		MoveIn();
	}
	
	public void InstallChoco()
	{
		// Does nothing when message 400007 is missing.
		if (!StringData.dicPopupMsg.ContainsKey( 400007 ) )
		{
			return;
		}
		string szTitle = StringData.dicPopupMsg[ 400007 ].GetName();
		string szDesc = StringData.dicPopupMsg[ 400007 ].GetDesc();
		
		SetText(szTitle, szDesc);
		MoveIn();
	}
	
	private void MoveIn()
	{
		Debug.Log("PoupChoco MoveIn");
        iTween.ScaleTo(_goBG, iTween.Hash("x", 1.0f, "y", 1.0f,
										"easeType", iTween.EaseType.easeInOutQuart,
										"time", 0.3f));
	}
	
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
        int iTag = button.iTag;
		
		// The button tag is ignored; every press goes back through the main menu, or through Back
		// when no main menu exists.
		if(null != SMainMenu._this)	SMainMenu._this.BackScene(true, false);
		else Back();
	}
}
