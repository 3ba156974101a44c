/*
 * Runs a one-shot shop roulette. A row of item icons scrolls left and wraps around, slows down
 * when stopped, and halts with the prize icon centred. Reward effects and a callback follow.
 * InstantiatePrefab keeps a single instance through the static _this set in Awake. Init stores the
 * item IDs, the prize ID and the remaining time, and then TweenIn builds the icons before it
 * scales the panel in. Update counts down the time label and drives the scroll from the
 * _bRouletteStart and _bRouletteStop flags, which are set by touch input and by tween-in
 * completion. If the prize is not among the items, the roulette is covered and its button is
 * disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopUseItemRoulette : PopupScene
{
	public static GameObject _goPrefab;

	public static ShopUseItemRoulette _this;

	public GameObject _goTween;

	public GameObject _goItems;

	public exSprite _sprBorder;

	public exSprite _sprBG;

	public T3DynamicFont _dfontMessage;

	public Camera _camRoulette;

	public T3SpriteButton _sprTouch;

	public exSprite _sprHide;

	public T3DynamicFont _dfontHide;

	public T3DynamicFont _dfontTime;

	private LoginNet.DelegateRunResponseBuyItems _delRunResponseBuyItems;

	private List<int> _listItemsID;

	private List<Defines.STItems> _listItemRoulette;

	private List<GameObject> _listPackageItem;

	private Texture2D _texRouletteBorder1;

	private Texture2D _texRouletteBorder2;

	private int _iLastCount;

	/// <summary>
	/// Horizontal spacing between neighbouring icons, also used when an icon wraps to the end of
	/// the row.
	/// </summary>
	private float _fItemGap = 205f;

	/// <summary>
	/// Multiplied by _fTimeTick to give the distance moved per frame. It drops to 2 only during the
	/// final approach.
	/// </summary>
	private float _fMoveSpeed = 20f;

	/// <summary>
	/// Rises from 0 to 2 while spinning, then falls back to 0.5 while stopping, and scales each
	/// frame's step.
	/// </summary>
	private float _fTimeTick;

	private float _fImgTick;

	private bool _bRouletteStart;

	private bool _bRouletteStop;

	private bool _bBorderImg1 = true;

	private int _iGetID;

	/// <summary>
	/// Position of the prize icon in both _listItemRoulette and _listPackageItem, or -1 when there
	/// is no prize.
	/// </summary>
	private int _iGetIndex = -1;

	private float _fRemainTime;

	public ShopUseItemRoulette()
	{
	}

	public static ShopUseItemRoulette InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		// Only one roulette can exist at a time, so a second request returns null.
		if (null != ShopUseItemRoulette._this)
		{
			return null;
		}
		if (null == ShopUseItemRoulette._goPrefab)
		{
			ShopUseItemRoulette._goPrefab = (GameObject)Resources.Load("Prefab/Shop/ShopUseItemRoulette");
		}
		return (ShopUseItemRoulette)SMainMenu._this.AddSubScene(goParent, ShopUseItemRoulette._goPrefab, aParam);
	}

	public override void Awake()
	{
		base.Awake();
		ShopUseItemRoulette._this = this;
		this._listItemRoulette = new List<Defines.STItems>();
		this._listItemsID = new List<int>();
		this._listPackageItem = new List<GameObject>();
	}

	public void Init(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<int> listItems, int RemainTime, int iGetID)
	{
		SMainMenu._this._scrStatusBar.Down();
		this._delRunResponseBuyItems = delRunResponseBuyItems;
		this._listItemsID = listItems;
		this._iGetID = iGetID;
		this._fRemainTime = ((float)RemainTime);
		// The last match wins. MakeItemRoulette later recomputes this against the items that are
		// actually found.
		for (int i = 0; i < this._listItemsID.Count; i++)
		{
			if (this._iGetID == this._listItemsID[i])
			{
				this._iGetIndex = i;
			}
		}
		if (this._iGetIndex < 0)
		{
			this.HideRoulette();
		}
		else
		{
			this._sprHide.gameObject.SetActive(false);
		}
		// Without an atlas, both border frames are loaded as textures for Update to swap. With an
		// atlas, they are set by sprite name instead.
		if (!this._sprBorder.useAtlas)
		{
			this._texRouletteBorder1 = (Texture2D)Resources.Load("Images/Shop/shop_roulette_border_1");
			this._texRouletteBorder2 = (Texture2D)Resources.Load("Images/Shop/shop_roulette_border_2");
		}
		else
		{
			this._texRouletteBorder1 = null;
			this._texRouletteBorder2 = null;
		}
		AMisc.SetImage(this._sprBG, (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("bg_shop"), false);
		AMiscGame.SetGameText(this._dfontMessage, 0x17A);
		// TweenIn builds the items, so Update uses the prize index computed by MakeItemRoulette.
		this.TweenIn(base.gameObject.transform.parent.gameObject);
	}

	public override void TweenIn(GameObject goParent)
	{
		this.MakeItemRoulette();
		this.MakeRoulette();
		this._goTween.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		iTween.ScaleTo(this._goTween, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"easeType",
			iTween.EaseType.easeOutBack,
			"time",
			0.2f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"OnTweenInComplete",
			"oncompleteparams",
			true
		}));
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		// Spinning starts by itself once the panel has scaled in, but only when a prize exists.
		if (this._iGetIndex >= 0)
		{
			this._bRouletteStart = true;
		}
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		iTween.ScaleTo(this._goTween, iTween.Hash(new object[]
		{
			"x",
			0f,
			"y",
			0f,
			"easeType",
			iTween.EaseType.easeInBack,
			"time",
			0.2f,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"OnTweenOutComplete",
			"oncompleteparams",
			true
		}));
	}

	public override void OnTweenOutComplete(bool bDestroy)
	{
		SShop._this.BackActionShopPopupBilling();
		SMainMenu._this._scrStatusBar.Up();
		base.OnTweenOutComplete(bDestroy);
	}

	private void MakeItemRoulette()
	{
		this._listItemRoulette.Clear();
		// Reset so that the prize can only be matched among items that exist.
		this._iGetIndex = -1;
		for (int i = 0; i < this._listItemsID.Count; i++)
		{
			// IDs with no entry in SharedData.listItems are skipped, and _iGetIndex is set to the
			// matching position among the icons that are built.
			Defines.STItems sTItems = SharedData.listItems.Find((Defines.STItems element) => element._iItemID == this._listItemsID[i]);
			if (sTItems != null)
			{
				this._listItemRoulette.Add(sTItems);
				if (sTItems._iItemID == this._iGetID)
				{
					this._iGetIndex = this._listItemRoulette.Count - 1;
				}
			}
		}
		if (this._iGetIndex < 0)
		{
			this.HideRoulette();
		}
	}

	private void MakeRoulette()
	{
		for (int i = 0; i < this._listItemRoulette.Count; i++)
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Shop/ShopUseItemRouletteItem"));
			gameObject.name = "ItemRoulette" + i;
			gameObject.transform.parent = this._goItems.transform;
			gameObject.GetComponent<ShopUseItemRouletteItem>().SetItem(this._listItemRoulette[i]);
			float num = (float)i * this._fItemGap;
			// Icons start at x = -616 and step right by 205, so icon 3 starts at x = -1, next to
			// the centre.
			gameObject.transform.localPosition = new Vector3(-616f + num, 0f, 0f);
			this._listPackageItem.Add(gameObject);
		}
		// The rightmost icon is the first one that a wrapped icon is placed after.
		this._iLastCount = this._listPackageItem.Count - 1;
	}

	public override void Update()
	{
		this.UpdateRemainTime();
		if (this._bRouletteStart || this._bRouletteStop)
		{
			this._fImgTick += Time.deltaTime;
			if (this._bRouletteStart)
			{
				this._fTimeTick += Time.deltaTime;
			}
			else
			{
				this._fTimeTick -= Time.deltaTime;
			}
			if (this._bRouletteStart)
			{
				// While spinning, the factor is capped at 2, which gives at most 40 units per
				// frame at the default speed.
				if (this._fTimeTick >= 2f)
				{
					this._fTimeTick = 2f;
				}
			}
			else if (this._bRouletteStop && this._fTimeTick <= 0.5f)
			{
				// While stopping, the factor holds at 0.5 (10 units per frame) until the prize
				// nears x = 0. Within 40 units the speed drops to 2 (1 unit per frame), and within
				// 2 units the spin ends and the reward plays.
				this._fTimeTick = 0.5f;
				Vector3 localPosition = this._listPackageItem[this._iGetIndex].transform.localPosition;
				if (localPosition.x < 40f && localPosition.x > -40f)
				{
					this._fMoveSpeed = 2f;
				}
				if (localPosition.x < 2f && localPosition.x > -2f)
				{
					this._fTimeTick = 0f;
					this._bRouletteStop = false;
					this._bRouletteStart = false;
					this.RewardRouletteItem();
				}
			}
			for (int i = 0; i < this._listPackageItem.Count; i++)
			{
				float num = this._listPackageItem[i].transform.localPosition.x - this._fMoveSpeed * this._fTimeTick;
				if (num < -1000f)
				{
					// An icon past x = -1000 moves one gap to the right of the most recently
					// wrapped icon and becomes the new last one. Icon 0 is handled first each
					// frame, so the icon it follows has not moved yet, and subtracting this
					// frame's step keeps the 205 gap.
					num = this._listPackageItem[this._iLastCount].transform.localPosition.x + this._fItemGap;
					if (i == 0)
					{
						num -= this._fMoveSpeed * this._fTimeTick;
					}
					this._iLastCount = i;
				}
				this._listPackageItem[i].transform.localPosition = new Vector3(num, this._listPackageItem[i].transform.localPosition.y, this._listPackageItem[i].transform.localPosition.z);
				// For every 0.3 s of accumulated time, the border alternates between its two
				// images, using textures or atlas sprites depending on useAtlas.
				if (this._fImgTick >= 0.3f)
				{
					this._fImgTick -= 0.3f;
					if (!this._sprBorder.useAtlas)
					{
						if (this._bBorderImg1)
						{
							AMisc.SetImage(this._sprBorder, this._texRouletteBorder2, false);
						}
						else
						{
							AMisc.SetImage(this._sprBorder, this._texRouletteBorder1, false);
						}
					}
					else if (this._bBorderImg1)
					{
						AMisc.SetAtlasImage(this._sprBorder, "shop_roulette_border_2");
					}
					else
					{
						AMisc.SetAtlasImage(this._sprBorder, "shop_roulette_border_1");
					}
					this._bBorderImg1 = !this._bBorderImg1;
				}
			}
		}
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int iTag = button.iTag;
		if (iTag == 0x1CE9)
		{
			// A press on a still roulette starts it. A press while spinning begins the slowdown
			// and disables the button, so later presses do nothing.
			if (!this._bRouletteStart && !this._bRouletteStop)
			{
				this._fTimeTick = 0f;
				this._bRouletteStart = true;
				this._bRouletteStop = false;
			}
			else if (this._bRouletteStart && !this._bRouletteStop)
			{
				this._bRouletteStart = false;
				this._bRouletteStop = true;
				this._sprTouch.SetEnable(false);
			}
		}
	}

	private void RewardRouletteItem()
	{
		// The prize icon is pulled to z = -5, which places it between the back and middle effects
		// at z = -1 and the front effect at z = -40.
		if (this._iGetIndex >= 0 && this._iGetIndex < this._listPackageItem.Count)
		{
			Vector3 localPosition = this._listPackageItem[this._iGetIndex].transform.localPosition;
			localPosition.z = -5f;
			this._listPackageItem[this._iGetIndex].transform.localPosition = localPosition;
		}
		GameObject goAni = this.EffectPlay("Effect/Prefab/Etc/Gacya_Back", -1f);
		GameObject goAni2 = this.EffectPlay("Effect/Prefab/Etc/Gacya_Front", -40f);
		GameObject goAni3 = this.EffectPlay("Effect/Prefab/Etc/Gacya_Middle", -1f);
		AMisc.PlayAni(goAni);
		AMisc.PlayAni(goAni3);
		AMisc.PlayAni(goAni2);
		base.StartCoroutine(this.EndRouletteEffect());
	}

	private GameObject EffectPlay(string strPath, float fZ)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(strPath));
		// Unity adds a "(Clone)" suffix to instantiated copies, and it is removed here.
		gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
		Vector3 localPosition = gameObject.transform.localPosition;
		localPosition.z = fZ;
		T3BaseObject.SetParent(gameObject, this._goItems, localPosition);
		return gameObject;
	}

	public IEnumerator EndRouletteEffect()
	{
		// After 1.5 s of effects, the roulette is covered and the timer is reset to 86400 s, shown
		// as 24 : 00 : 00. The purchase callback then runs if one was set.
		yield return new WaitForSeconds(1.5f);
		this.HideRoulette();
		this._fRemainTime = 86400f;
		if (this._delRunResponseBuyItems != null)
		{
			this._delRunResponseBuyItems();
		}
		yield break;
	}

	private void HideRoulette()
	{
		this._sprHide.gameObject.SetActive(true);
		AMiscGame.SetGameText(this._dfontHide, 0x17B);
		this._sprTouch.SetEnable(false);
	}

	/// <summary>
	/// Counts down and shows three two-digit fields. For example, 3725 s gives 3725 / 60 = 62 and
	/// 3725 % 60 = 5, then 62 % 60 = 2 and 62 / 60 = 1, shown as "01 : 02 : 05". At zero or below,
	/// all fields show zero.
	/// </summary>
	private void UpdateRemainTime()
	{
		if (this._fRemainTime <= 0f)
		{
			AMisc.SetTextDynamic(this._dfontTime, "00 : 00 : 00");
			return;
		}
		this._fRemainTime -= Time.deltaTime;
		int iTotalSec = (int)this._fRemainTime;
		int iHours = iTotalSec / 60;
		int iSec = iTotalSec % 60;
		int iMin = iHours % 60;
		iHours /= 60;
		int iValue = iHours;
		AMisc.SetTextDynamic(this._dfontTime, string.Format("{0:d2} : {1:d2} : {2:d2}", iValue, iMin, iSec));
	}
}
