/*
 * Shows a guest account warning whose title and body come from Lua string keys mapped through the
 * game text table. Both buttons carry tag 1123. Touching either one makes the guest login screen
 * visible on the intro scene and stores GUEST_FIRST as 1 in PlayerPrefs. Start labels the OK
 * button after the base setup has run.
 */
using System.Collections;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

//[일회성팝업] 게스트 계정 생성시 해당 팝업 생성(최초 1회만)
public class PopupGuestWarning : T3Popup
{
	public T3DynamicFont _dfontCommit;

	public PopupGuestWarning()
	{
		
	}
	
    public override void Start()
    {
        base.Start();
        // UI 폰트 초기화 
        _dfontCommit = GameObject.Find("bg/btnOK/dfont").GetComponent<T3DynamicFont>();
        AMiscGame.SetGameText(_dfontCommit, StringDefine.GAMETEXT_572_SAVE_TEXT);
    }

    //팝업 생성 
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupGuestWarning", true, true);
		popup.SetButtonTag(1123, 1123);
        string sPopupTitle = StringData.GetStringFromGameText(T3Lua.GetString("GUEST_WARNING", 1));
        string sPopupTxt = StringData.GetStringFromGameText(T3Lua.GetString("GUEST_WARNING", 2));

        popup.SetText(sPopupTitle, sPopupTxt);
        return popup;
	}

    //터치 
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
        int iTag = button.iTag;
        if (iTag == 1123) 
        {
            Intro52LoginGuest.Visible(SIntro._this);
            PlayerPrefs.SetInt("GUEST_FIRST", 1);
        } 
	}
   
}
