using UnityEngine;

public class HomeHelperGirl : MonoBehaviour
{
	void Start () 
	{
		
	}

	/// <summary>
	/// Picks a random index from 1 to 3, since Range's upper bound is exclusive for ints. It loads
	/// the "man_" texture with that index from the shared asset bundle and puts it on
	/// "Helper/Girl".
	/// </summary>
	public void Play( Defines.E_GAMESTYPE eGameType )
	{
		int dumpRand = UnityEngine.Random.Range( 1, 4 );
		string strHelperGirlImgURL = string.Format( "man_{0}", dumpRand );
		Texture2D texHelperGirlImg = (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load(strHelperGirlImgURL);
		
		GameObject goHelperTarget = GameObject.Find( "Helper/Girl" );
		
		AMisc.SetImage( goHelperTarget, texHelperGirlImg, false, new Vector3() );
	}
}
