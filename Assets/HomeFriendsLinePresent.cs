/*
 * Holds the item icon, count and name widgets for one friend present row.
 */
using UnityEngine;

public class HomeFriendsLinePresent : MonoBehaviour 
{
	public exSprite			_sprItemIcon;
	public T3DynamicFont	_dfontFriendCount;
	public T3DynamicFont	_dfontItemName;
    
	public void SetPresent( Defines.STFriendPresent stFriendPresent )
	{
	}
}
