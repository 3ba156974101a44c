/*
 * Builds a reward notice for a mission. The reward amount with an FP or DP label, or an item name,
 * is formatted into a popup message template. For Korean, the "을/를" particle is then resolved from
 * the last character. Touching the single button hides the popup, requests the letter box count
 * and calls STutorial.IsRunAndNext.
 */
using System;
using System.Collections;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;
using LitJson;

public class PopupReward : T3Popup
{
	public PopupReward()
	{
		
	}
	
	// 리워드 팝업 만들기(${팝업에서 표시되어야 하는 아이템 이름} + ' 을/를 획득하였습니다.’) (예) “10만 FP 를 획득하였습니다.” “매직카드 상자 를 획득하였습니다.” 
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType, HomeMissions.STMission stMission)
	{				
		string sRewardMsg = string.Empty;
		string sFormat = StringData.dicPopupMsg[StringDefine.POPUP_MSG_KEY_200001].GetDesc();
		
		switch (stMission._stMissionSheet.eRewardType)					// Item Quest 는 Client 에서 정의
		{
		case Defines.E_QUEST_REWARD.FUND:
			// The amount and label are joined with no separator, so a reward of 100000 with label
			// "FP" inserts "100000FP" at {0}.
			sRewardMsg = string.Format(sFormat, stMission._stMissionSheet.iReward + T3Lua.GetString("FP"));
			break;
			
		case Defines.E_QUEST_REWARD.POINT:
			sRewardMsg = string.Format(sFormat, stMission._stMissionSheet.iReward + T3Lua.GetString("DP"));
			break;

		case Defines.E_QUEST_REWARD.LETTER_BOX_GROUP_ID:		// 선수획득이 LetterBox 테이블을 아직 타지 않는다.
			string sKey = string.Empty;
			if(StringData.dicItemInfo.ContainsKey(stMission._stMissionSheet.iReward))
			{
				sKey = StringData.dicItemInfo[stMission._stMissionSheet.iReward].GetDesc();
			}
			// An item ID missing from the item table inserts an empty name. Reward types not
			// handled here leave the message empty, which also skips the particle check.
			sRewardMsg = string.Format(sFormat, sKey);
			break;
		}
				
		// 한국어가 아닌경우 종성 체크 패스
		if(SharedData.GetCurrLanguage() == Defines.LanguageType.KOR && 0 < sRewardMsg.Length)
		{	
			// The check uses the last character of the whole formatted message, not the last
			// character of the reward name.
			bool bJongSung = AMisc.IsHaveJongSung(sRewardMsg.ToCharArray()[sRewardMsg.ToCharArray().Length - 1]);
			if(bJongSung == true)
			{
				sRewardMsg = sRewardMsg.Replace("을/를", "을");
			}
			else
			{
				sRewardMsg = sRewardMsg.Replace("을/를", "를");
			}
		}
	
		T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupReward", true, true);
		// The title is the name field of the same popup message entry whose description served as
		// the format.
		popup.SetText(StringData.dicPopupMsg[StringDefine.POPUP_MSG_KEY_200001].GetName(), sRewardMsg);	// "알림"
		popup.SetButtonTag(11401, 0);
		return popup;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
        int iTag = button.iTag;
        if (iTag == 11401)
        {	
			Invisible();
			
			// 아이템 개수 요청			
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);

			STutorial.IsRunAndNext(string.Empty, 0f, -1);
		}
	}
}
