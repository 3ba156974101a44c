/*
 * Shows one newly obtained player card with a timed reveal. Init draws the first player on the
 * card front, shrinks the card to zero, hides the status bar and adds that player to the shared
 * team list. iTween timers then chain Play1 (after 0.2 s, first effect) into Play2 (after 2.7 s,
 * second effect and card scale-up). A touch either skips ahead to Play2 or closes the popup
 * through MoveOut.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopUseItemPlayerCardGiant : PopupScene
{
	private enum E_SCENE_TYPE
	{
		E_SCENE_READY = 0x64,
		E_SCENE_PLAY1,
		E_SCENE_PLAY2,
		E_SCENE_PLAY3,
		E_SCENE_PLAY4
	}

	public delegate void RequestReleasePlayer(long ui64PlayerID);

	public GameObject _goBG;

	private GameObject _goEffect1;

	private GameObject _goEffect2;

	public Camera _cameraCard;

	public Camera _cameraCardBack;

	public GameObject _goCard;

	private ShopUseItemPlayerCardGiant.RequestReleasePlayer _delRequestReleasePlayer;

	/// <summary>
	/// OnTouchUp reads this stage to choose between skipping ahead and closing.
	/// </summary>
	private ShopUseItemPlayerCardGiant.E_SCENE_TYPE _eSceneType = ShopUseItemPlayerCardGiant.E_SCENE_TYPE.E_SCENE_READY;

	private InTrade _scrInTrade;

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 0x1E5A:
			// During the wait or the first effect, a touch skips ahead. Tweens on this object are
			// stopped first so that a pending timed callback does not also advance the sequence.
			if (this._eSceneType == ShopUseItemPlayerCardGiant.E_SCENE_TYPE.E_SCENE_READY || this._eSceneType == ShopUseItemPlayerCardGiant.E_SCENE_TYPE.E_SCENE_PLAY1)
			{
				iTween.Stop(base.gameObject);
				this.Play2();
			}
			else
			{
				this.MoveOut();
			}
			break;
		case 0x1F40:
			this.MoveOut();
			break;
		}
	}

	/// <summary>
	/// Returns false in every case. The status bar slides back up over 0.4 s, then the effects that
	/// exist are destroyed, followed by the popup itself.
	/// </summary>
	public bool MoveOut()
	{
		SMainMenu._this._scrStatusBar.TweenUp(0.4f);
		if (null != this._goEffect1)
		{
			UnityEngine.Object.Destroy(this._goEffect1);
		}
		if (null != this._goEffect2)
		{
			UnityEngine.Object.Destroy(this._goEffect2);
		}
		UnityEngine.Object.Destroy(base.gameObject);
		// Only the overload that takes an InTrade sets this, so trade objects are reactivated only
		// for that path.
		if (this._scrInTrade)
		{
			this._scrInTrade.SetTradeObjectActive(true);
		}
		return false;
	}

	/// <summary>
	/// listPlayer needs at least one entry, because only its first player is shown and added.
	/// </summary>
	public void Init(GameObject goParent, LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<Defines.STPlayer> listPlayer, int iUseItemReopenMaxCount, bool bShop)
	{
		T3BaseObject.SetParent(base.gameObject, goParent, base.gameObject.transform.localPosition, Vector3.one);
		this._eSceneType = ShopUseItemPlayerCardGiant.E_SCENE_TYPE.E_SCENE_READY;
		SMainMenu._this._scrStatusBar.TweenDown(0f, 0f);
		AMiscGame.SetCardFront("ShopUseItemPlayerCardGiant/CardGiant/PlayerFront", listPlayer[0], false, false, null);
		// Zero x and y scale keep the card hidden until Play2 scales it to 1.
		this._goCard.transform.localScale = new Vector3(0f, 0f, 1f);
		iTween.UpdateTime(base.gameObject, iTween.Hash(new object[]
		{
			"time",
			0.2f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"Play1"
		}));
		// The player joins the shared team list at once, before any animation has finished.
		SharedData.stTeamInfo.listPlayer.Add(listPlayer[0]);
	}

	/// <summary>
	/// Runs the same sequence as the other Init and also remembers the trade screen that MoveOut
	/// reactivates.
	/// </summary>
	public void Init(GameObject goParent, List<Defines.STPlayer> listPlayer, InTrade scrinTrade)
	{
		T3BaseObject.SetParent(base.gameObject, goParent, base.gameObject.transform.localPosition, Vector3.one);
		this._eSceneType = ShopUseItemPlayerCardGiant.E_SCENE_TYPE.E_SCENE_READY;
		SMainMenu._this._scrStatusBar.TweenDown(0f, 0f);
		AMiscGame.SetCardFront("ShopUseItemPlayerCardGiant/CardGiant/PlayerFront", listPlayer[0], false, false, null);
		this._goCard.transform.localScale = new Vector3(0f, 0f, 1f);
		iTween.UpdateTime(base.gameObject, iTween.Hash(new object[]
		{
			"time",
			0.2f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"Play1"
		}));
		SharedData.stTeamInfo.listPlayer.Add(listPlayer[0]);
		this._scrInTrade = scrinTrade;
	}

	public void SetRequestReleasePlayer(ShopUseItemPlayerCardGiant.RequestReleasePlayer delRequestReleasePlayer)
	{
		this._delRequestReleasePlayer = delRequestReleasePlayer;
	}

	private void Play1()
	{
		this._eSceneType = ShopUseItemPlayerCardGiant.E_SCENE_TYPE.E_SCENE_PLAY1;
		// Spawns the first effect as a child of the popup, and 2.7 s later the timer calls Play2.
		this._goEffect1 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/Gacya{0}", "0602")));
		this._goEffect1.transform.name = "Gacya0602";
		this._goEffect1.transform.parent = base.gameObject.transform;
		iTween.UpdateTime(base.gameObject, iTween.Hash(new object[]
		{
			"time",
			2.7f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"Play2"
		}));
	}

	private void Play2()
	{
		this._eSceneType = ShopUseItemPlayerCardGiant.E_SCENE_TYPE.E_SCENE_PLAY2;
		// The first effect is removed before the second one is spawned on the CardBack layer.
		UnityEngine.Object.Destroy(this._goEffect1);
		this._goEffect2 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/Gacha{0}_1", "0602")));
		this._goEffect2.transform.name = "Gacha0602_1";
		this._goEffect2.layer = LayerMask.NameToLayer("CardBack");
		this._goEffect2.transform.parent = base.gameObject.transform;
		// The card grows from 0 to full size over 0.5 s with easeOutBack, which overshoots a
		// little before it settles.
		iTween.ScaleTo(this._goCard, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"easeType",
			iTween.EaseType.easeOutBack,
			"time",
			0.5f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"Play4"
		}));
	}

	private void Play3()
	{
		this._eSceneType = ShopUseItemPlayerCardGiant.E_SCENE_TYPE.E_SCENE_PLAY3;
		UnityEngine.Object.Destroy(this._goEffect2);
	}

	private void Play4()
	{
	}
}
