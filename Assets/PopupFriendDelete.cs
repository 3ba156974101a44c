/*
 * Confirmation popup for removing a friend. The factory places it in front and sets its text and
 * button tag, and the confirm button calls HomeFriendsLine.DeleteFriend, then hides the popup.
 */
using UnityEngine;

public class PopupFriendDelete : T3Popup 
{
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		T3Popup popup = InstantiatePrefab(goParent, eType, "PopupFriendDelete", true, true);
		popup.transform.localPosition = new Vector3(popup.transform.localPosition.x, popup.transform.localPosition.y, -400); 	// Search 화면보다 앞에 있어야 한다.
		popup.name = "PopupFriendDelete";
		popup.SetText(string.Empty, StringData.GetStringFromGameText( T3Lua.GetString("FRIEND_DELETE") ));
		popup.SetButtonTag((int)T3Button.E_TAG.FRIEND_DELETE, 8000);
		return popup;
	}

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		// Touches are ignored while the loading screen is running.
		if (T3Loading.IsRun())
		{
			return;
		}
		
		switch (button.iTag)
		{
		case (int)T3Button.E_TAG.FRIEND_DELETE: //친구를 삭제합니다
			// The popup still hides when no HomeFriendsLine instance exists.
			if (null != HomeFriendsLine._this)
				HomeFriendsLine._this.DeleteFriend();
			Invisible();
			break;
		}
	}
}
