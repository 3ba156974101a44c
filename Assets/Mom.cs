/*
 * Spawns a player card from a left or right prefab and fills its photo, cost level, position, flag
 * and name from a player record. InstantiatePrefab stores the record in a static field that the
 * new card's Start reads, so the record is set before Start runs.
 */
using UnityEngine;

public class Mom : MonoBehaviour
{
	public exSprite _sprPhoto;
	public exSprite _sprPos;
	public exSprite _sprPoten;
	public exSprite _sprFlag;
	public T3DynamicFont _fontName;
	public static GameObject _goPrefabL;
	public static GameObject _goPrefabR;
	public static Defines.STPlayer _stPlayer;

	public static void InstantiatePrefab( GameObject goParent, params object[] aParam )
	{
		bool bIsLeft;

		// Both prefabs load on the first call and stay cached in static fields.
		if(null == _goPrefabL)
		{
			_goPrefabL = Resources.Load( "Prefab/Schedule/MomL" ) as GameObject;
			_goPrefabR = Resources.Load( "Prefab/Schedule/MomR" ) as GameObject;
		}

		// aParam holds a bool side flag, then a Defines.STPlayer.
		bIsLeft = (bool)aParam[ 0 ];
		_stPlayer = (Defines.STPlayer)aParam [ 1 ];
		if(bIsLeft)
		{
			GameObject goFront = Instantiate( _goPrefabL ) as GameObject;
			T3BaseObject.SetParent( goFront, goParent, new Vector3( -460, 210, -10 ) );
		}
		else
		{
			GameObject goFront = Instantiate( _goPrefabR ) as GameObject;
			T3BaseObject.SetParent( goFront, goParent, new Vector3( 460, 210, -10 ) );
		}
	}

	// Use this for initialization
	void Start ()
	{
		Set(_stPlayer);
	}
	public void Set(Defines.STPlayer stPlayer)
	{
		AMisc.SetPhotoByWeb(_sprPhoto, "rs" + stPlayer.iResID);
		AMisc.SetImage(_sprPoten, string.Format("atlas_level_{0:0}",stPlayer.iCostLevel));
		AMisc.SetImage(_sprPos, "atlas_position_list_" + stPlayer.GetPosAbName().ToLower());

		if (stPlayer.iLicenseNumber == 100001
            || stPlayer.iLicenseNumber == 100002)
		{
			_sprFlag.gameObject.SetActive(false);
		}
		else
		{
			int iIndex = _sprFlag.atlas.GetIndexByName("atlas_nation_s" + (int)stPlayer.ePlayerNationID);
			// A negative index means the atlas lacks this nation's sprite, so the flag is hidden.
			if(0 <= iIndex)
				AMisc.SetImage(_sprFlag, "atlas_nation_s" + (int)stPlayer.ePlayerNationID);
			else
			{
				_sprFlag.gameObject.SetActive(false);
			}
		}

		AMisc.SetTextDynamic(_fontName, stPlayer.GetPlayerName());
	}
}
