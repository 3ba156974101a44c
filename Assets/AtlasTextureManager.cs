/*
 * Persistent singleton that restores missing atlas textures on sprite materials. A sprite or
 * sprite border qualifies only if it uses an atlas and its material has no main texture. It then
 * gets the atlas texture, which is loaded by name from the shared atlas asset bundle once and
 * served from a dictionary cache after that. Loading happens only while b_isReadyToLoad is true;
 * otherwise materials are left untouched. Unload_AllTexture drops the cache and the view list
 * before asking the engine to free unused assets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AtlasTextureManager:MonoSingleton<AtlasTextureManager> 
{
	[HideInInspector]
    public bool b_isReadyToLoad = false;
	
    public bool b_Activate = false;
    /// <summary>
    /// Keyed by atlas name; an entry exists only after a successful load.
    /// </summary>
    public Dictionary<string, Texture2D> dic_AtlasTexture2D = new Dictionary<string, Texture2D>();
	/// <summary>
	/// Holds the same textures as the dictionary, kept as a list for inspection and cleared
	/// together with it.
	/// </summary>
	public List<Texture2D> list_LoadedTexture2D_ForView = new List<Texture2D>();
	
    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    void Start()
    {
	
    }
	 

    public void CheckAndResettingAtlasTexture( exSprite spr )
    {
        // Reading renderer.material gives this renderer its own material instance, so the texture
        // assigned below affects this sprite only.
        Material _TempMaterial = spr.renderer.material;

        if(_TempMaterial == null)
        {
            Debug.LogWarning("Material is null " + spr.name);
            return;
        }

        if(spr.useAtlas == false)
        {
            return;
        }

		    Texture2D _TempTex2D = (Texture2D)_TempMaterial.mainTexture;
			
		    // A texture that is already bound means there is nothing to restore.
		    if(_TempTex2D != null)
		    {
		        return;
		    }

        string atlasName = spr.atlas.name;
        CheckAndLoadAtlasTexture(atlasName);
		
        // If loading was skipped or failed, the name is absent from the dictionary and the
        // material is left as it is.
        if(dic_AtlasTexture2D.ContainsKey(atlasName) == false)
        {
            return;
        }

        _TempMaterial.mainTexture = dic_AtlasTexture2D[atlasName];
    }
	
    public void CheckAndResettingAtlasTexture_InSpriteBorder( exSpriteBorder sprB )
    {
        Material _TempMaterial = sprB.renderer.material;

        if(_TempMaterial == null)
        {
            Debug.LogWarning("Material is null " + sprB.name);
            return;
        }

        if(sprB.useAtlas == false)
        {
            return;
        }

        Texture2D _TempTex2D = (Texture2D)_TempMaterial.mainTexture;

        if(_TempTex2D != null)
        {
            return;
        }

        string atlasName = sprB.atlas.name;
        CheckAndLoadAtlasTexture(atlasName);
		
        if(dic_AtlasTexture2D.ContainsKey(atlasName) == false)
        {
            return;
        }

        _TempMaterial.mainTexture = dic_AtlasTexture2D[atlasName];
		
		Debug.Log(sprB.name + ":SpriteBorder  " + _TempMaterial.mainTexture.ToString() + ":Texture Name <Texture Setting Success>");
    } 	
	
    /// <summary>
    /// Loads into the cache. A failed load adds nothing, so a later call for the same name tries
    /// again.
    /// </summary>
    void CheckAndLoadAtlasTexture( string atlasName )
    {
        if(b_isReadyToLoad == false)
        {
            return;
        }

        if(dic_AtlasTexture2D.ContainsKey(atlasName) == true)
        {
            return;
        }

        Texture2D _loadedTexture2D = (Texture2D)SharedData.wwwAssetAtlas.assetBundle.Load(atlasName);
        if(_loadedTexture2D != null)
        {
            Debug.Log(_loadedTexture2D.name + ":Texture2D Added ");
            dic_AtlasTexture2D.Add(atlasName, _loadedTexture2D);
			
			if(list_LoadedTexture2D_ForView.Contains(_loadedTexture2D) == false)
			{
				list_LoadedTexture2D_ForView.Add(_loadedTexture2D);
			}
			
            return;
        }
    }

	public void Unload_AllTexture()
	{
		dic_AtlasTexture2D.Clear();
		list_LoadedTexture2D_ForView.Clear();

		Resources.UnloadUnusedAssets();
	}
	
    void Update()
    {
    }


}
