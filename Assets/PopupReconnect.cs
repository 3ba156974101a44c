/*
 * Shows a reconnect popup with one active tag, 11302. Touching it opens a new login socket to the
 * game server address held in SharedData and sends a match scene back to home. It then shows a
 * progress indicator and hides the popup. The static _this remembers the touched instance so that
 * Close can later hide both the indicator and this popup.
 */
using System;
using System.Collections;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class PopupReconnect : T3Popup
{
	public static PopupReconnect _this;
	
	public PopupReconnect()
	{
		
	}
	
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
        T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupReconnect", false, true);
        popup.name = "PopupReconnect";
        popup.SetText(StringData.dicNetworkMsg[StringDefine.NETWORK_31_RECONNECT_POPUP_TITLE].GetDesc(), StringData.dicNetworkMsg[StringDefine.NETWORK_32_RECONNECT_POPUP_MSG].GetDesc());
		popup.SetButtonTag(11302, 0);
		// Places the popup 20 units further toward negative z than where the factory put it.
		popup.transform.localPosition = new Vector3(popup.transform.localPosition.x, popup.transform.localPosition.y, popup.transform.localPosition.z - 20f);
		return popup;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 11302:
			_this = this;
			
			string address = SharedData.stAuthLine.GAMESERVER_ADDRESS;
			int port = SharedData.stAuthLine.GAMESERVER_PORT;
			Debug2.Log(">>>> PopupReconnect >> add:" + address + ", port" + port);
			
			BaseSock.eIPType IPType = BaseSock.eIPType.IPv4;
			// GetHostIP receives the address and IP type by ref, starting from IPv4, and may
			// replace both before connecting.
			AMisc.GetHostIP(ref address, ref IPType);
			
			// 소켓 생성
			SIntro.strSocket = "login" + SRoot._iLoginCount++;
			// The socket name built just above is unique per attempt: with _iLoginCount at 3 it
			// becomes "login3" and the counter moves to 4. All three callbacks belong to the
			// shared login network object.
			BaseScene._loginNet._socket = ClientSocketManager.Connect(SIntro.strSocket, address, port, IPType,
				BaseScene._loginNet.OnConnected, 
				BaseScene._loginNet.OnDisconnected,
				BaseScene._loginNet.OnReceive);
			
			if(null != SMainMenu._this)
			{
				// PackageList가 SMatch면 SHome으로 가야함
				SMainMenu.STScene stScene = SMainMenu._this._listScene.Find(row => row.name == "SMatch");
				// Find returns no entry when no scene in the list is named "SMatch", so the change
				// to SHome happens only when one is listed.
				if(null != stScene && stScene.name == "SMatch")
				{
					AMisc.LoadLevelChange("SHome", false, false);
				}
			}
			
			AMisc.Progress(true, true, -1);
			Invisible();
			break;
		}
	}

	public static void Close()
	{
		AMisc.Progress(false, true, -1);

		// The progress indicator is always turned off, but the popup is hidden only if a 11302
		// touch has set _this.
		if (null != _this)
		{
			_this.Invisible();
		}
	}
}
