/*
 * Runs once on Awake. It collects every exSprite and exSpriteBorder under this object, including
 * inactive ones, and passes each to the atlas manager to restore its texture. If the manager is
 * inactive the component removes itself; if the manager is not ready to load, nothing happens and
 * b_OnceActivate stays false.
 */
using UnityEngine;

public class AutoAtlasResetter : MonoBehaviour {

    #region ATLAS_TEXTURE
    Transform trans_Root;
	
	[HideInInspector]
	public bool b_OnceActivate = false;
    void Awake()
    {
		
        b_OnceActivate = false;
        AutoResetting();
    }

    void AutoResetting()
    {
        if(MonoSingleton<AtlasTextureManager>.Instance.b_Activate == false)
        {
            // Removes only this component; the GameObject stays.
            Destroy(this);
            return;
        }

        if(MonoSingleton<AtlasTextureManager>.Instance.b_isReadyToLoad == false)
        {
            return;
        }

        trans_Root = transform;

        exSprite[] _Tempspr = trans_Root.GetComponentsInChildren<exSprite>(true);

        foreach(exSprite spr in _Tempspr)
        {
            MonoSingleton<AtlasTextureManager>.Instance.CheckAndResettingAtlasTexture(spr);
        }

        exSpriteBorder[] _TempsprB = trans_Root.GetComponentsInChildren<exSpriteBorder>(true);

        foreach(exSpriteBorder sprB in _TempsprB)
        {
            MonoSingleton<AtlasTextureManager>.Instance.CheckAndResettingAtlasTexture_InSpriteBorder(sprB);
        }

		b_OnceActivate = true;
	
    }

    #endregion

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
