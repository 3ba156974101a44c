// Stand-in for the KakaoTalk link SDK (KakaoLink): KakaoTalk is never installed here, so nothing is sent.
using UnityEngine;

public static class KakaoLink
{
	public static void Init()
	{
	}

	public static bool IsKakao()
	{
		return false;
	}

	public static void SendAppDataLink(string strMessage, string strAppName, string strAndroidUrl, string strIosUrl, string strExecuteUrl)
	{
		Debug.Log("KakaoLink: no KakaoTalk to send to: " + strMessage);
	}
}
