/*
 * Shows an error popup whose title, body and button tags are picked from an error code, then acts
 * on the tag of whichever button is touched. A caller creates it with InstantiatePrefab and then
 * calls SetError, which reads the string tables and assigns the two button tags through
 * SetButtonTag. OnTouchUp later branches on those tags. It can close the popup, open the shop or
 * switch it to a given type, or start a new login. _iError keeps the code given to SetError until
 * a closing or shop branch resets it to 0.
 */
using UnityEngine;

public class PopupError : T3Popup
{
	private int _iError = 0;
	
	public PopupError()
	{
		
	}
	
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		return T3Popup.InstantiatePrefab(goParent, eType, "PopupError", true, true);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 8181:
		case 999999:
			// With no main menu present, only this popup's own object is destroyed instead of
			// clearing the menu's popups.
			if (null != SMainMenu._this)
			{
				SMainMenu._this.ClearPopup();
			}
			else
			{
				DestroyImmediate(gameObject);
			}
			_iError = 0;
			break;
			
		case 8182:
			SMainMenu._this.ClearPopup();

			// If the shop scene is not loaded yet, the scene change runs first and SetType follows
			// it; if it exists, MoveType switches it in place. The same pattern repeats below with
			// types 2 and 4.
			if(null == SShop._this)
			{
				SMainMenu._this.ChangeScene("SShop", false, false);
				SShop.SetType(1);
			}
			else
			{
				SShop.MoveType(1);
			}
			
			_iError = 0;			
			// A destroyed Unity object compares equal to null, so this check skips
			// DestroyImmediate if the popup object is already gone by this point.
			if (this != null) DestroyImmediate(gameObject);
			break;
			
		case 8183:
			SMainMenu._this.ClearPopup();

			if(null == SShop._this)
			{
				SMainMenu._this.ChangeScene("SShop", false, false);
				SShop.SetType(2);
			}
			else
			{
				SShop.MoveType(2);
			}
			
			_iError = 0;			
			if (this != null) DestroyImmediate(gameObject);						
			break;

		case 8184:
			SMainMenu._this.ClearPopup();

			if(null == SClubInfo._this)
			{
				SMainMenu._this.ChangeScene("SShop", false, false);
				SShop.SetType(9);
			}
			else
			{
				SClubInfo.SetType(1);
			}
			
			_iError = 0;			
			if (this != null) DestroyImmediate(gameObject);									
			break;

		case 8185:
			SMainMenu._this.SaveCurrentScene();		// close popup 다음에 저장하면 안됨
			SMainMenu._this.ClearPopup();

			if(null == SShop._this)
			{
				SMainMenu._this.ChangeScene("SShop", false, false);
				SShop.SetType(4);
			}
			else
			{
				SShop.MoveType(4);
			}
			
			_iError = 0;
			if (this != null) DestroyImmediate(gameObject);						
			break;
			
		case 8201:
			T3LinePlugin.Login();
			DestroyImmediate(gameObject);			
			break;	// 로그인실 재로그인 합니다. 문의드리면 에러코드값입니다.
			
		case 8202:
			DestroyImmediate(gameObject);			
			break;	// 로그인실 재로그인 안함. 문의드리면 에러코드값입니다.
			
		default:
			break;
		}
	}
	
	private void PopupTweenEnd()
	{
		Destroy(gameObject);
	}
	
	public void SetError(int iError)
	{
		_iError = iError;

		string strLink = string.Empty;
		string strMsg = string.Empty;
		// An unknown code still yields text: the title becomes "Error Code [999]" for code 999,
		// and the body falls back to the invalid-request network message. A known code gives "name
		// [code]".
		if (StringData.dicErrorInfo.ContainsKey(iError))
		{
			strLink = string.Format("{0} [{1}]", StringData.dicErrorInfo[iError].GetName(), iError);
			strMsg = StringData.dicErrorInfo[iError].GetDesc();
		}
		else
		{
			strLink = string.Format("Error Code [{0}]", iError);
			strMsg = StringData.dicNetworkMsg[StringDefine.NETWORK_41_INVALID_CONDITION_FOR_REQUEST].GetDesc();
		}
		
		// Each case may replace the body with a popup message, then always sets the text and both
		// tags. The second tag is 8181 in every case.
		switch (iError)
		{
		case 36:
			strMsg = StringData.dicPopupMsg[400004].GetDesc();
			SetText(strLink, strMsg);
			SetButtonTag(8184, 8181);
			break;
			
		case 37:
			strMsg = StringData.dicPopupMsg[400003].GetDesc();
			SetText(strLink, strMsg);
			SetButtonTag(8183, 8181);
			break;

		case 100:
			// Code 100 is tested in order: tutorial running, then the EVENT_REVIEW preference
			// equal to 1. Only when both fail does it show the shop message with tag 8185.
			if(STutorial.IsRun())
			{
				SetText(strLink, strMsg);
				SetButtonTag(8181, 8181);			// 튜토리얼중이면 자원 부족 무시
			}
			else
			{
				if(1 == PlayerPrefs.GetInt("EVENT_REVIEW", 0))
				{
					SetText(strLink, strMsg);
					SetButtonTag(8181, 8181);			// 시네마 (Review) 볼수 있으면 무시		
				}
				else	
				{
					strMsg = StringData.dicPopupMsg[400006].GetDesc();
					SetText(strLink, strMsg);
					SetButtonTag(8185, 8181);			// 튜토리얼이 아니면 상점으로
				}
			}
			break;

		case 135:		// 점유지 트로피 조건 미충족시, 트로피 UI open
			SetText(strLink, strMsg);
			SetButtonTag(8181, 8181);			
			// GameObject.Find looks up by name among active objects, so the status bar tween runs
			// only when an object named "SCup" exists.
			GameObject goCup = GameObject.Find("SCup");
			if(goCup)
			{
				SMainMenu._this._scrStatusBar.TweenUp(0.4f);
			}
			break;

		case 207: 		// DP 부족 [SHome도 처리]
			strMsg = StringData.dicPopupMsg[400005].GetDesc();
			SetText(strLink, strMsg);
			SetButtonTag(8185, 8181);
			break;
			
		case 235:		// FP 부족
			strMsg = StringData.dicPopupMsg[400002].GetDesc();
			SetText(strLink, strMsg);
			SetButtonTag(8182, 8181);
			break;
						
		default:
			SetText(strLink, strMsg);
			SetButtonTag(8181, 8181);
			break;
		}
	}
}
