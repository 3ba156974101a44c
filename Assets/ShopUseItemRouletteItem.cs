/*
 * Shows one roulette entry by loading the web icon named from the item's image resource ID onto
 * its sprite.
 */
using UnityEngine;

public class ShopUseItemRouletteItem : MonoBehaviour
{
	public exSprite _sprItemIcon;

	public ShopUseItemRouletteItem()
	{
	}

	public void SetItem(Defines.STItems stItems)
	{
		AMisc.SetImageByWeb(this._sprItemIcon.gameObject, string.Format("item{0}", stItems._iResImageID), "item");
	}
}
