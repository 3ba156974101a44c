/*
 * Sends an app data link built from game text and the Android and iOS URL strings, only when
 * KakaoLink.IsKakao returns true.
 */
using UnityEngine;

public class HomeFriendsKakao : MonoBehaviour {
	public void Excute()
	{
        if (KakaoLink.IsKakao())
        {
            // The KAKAO_FRIEND entry at index 2 is passed before the entry at index 1.
            KakaoLink.SendAppDataLink(StringData.GetStringFromGameText(T3Lua.GetString("KAKAO_FRIEND", 2)),
                StringData.GetStringFromGameText(T3Lua.GetString("KAKAO_FRIEND", 1)),
                T3Lua.GetString("URL_ANDROID"),
                T3Lua.GetString("URL_IOS"),
               string.Empty);
        }
    }
}
