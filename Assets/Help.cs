/*
 * Single help popup that shows a mode- and language-specific image. InstantiatePrefab refuses a
 * second copy via _this and _bRun, creates the prefab and registers it with the main menu. It then
 * starts a coroutine on SRoot that opens the help asset bundle if it is not already open, and then
 * calls Show. OnDestroy unloads the bundle with its loaded objects, destroys the texture and
 * clears _bRun so the popup can be opened again.
 */
using UnityEngine;
using System;
using System.Collections;

public class Help : T3Popup 
{	
	public	exSprite		_bg;
	
	public static bool		_bRun = false;
	public static Help		_this;
	
    public static void InstantiatePrefab( GameObject goParent )
    {	
		if(null != _this)
			return;
		
		if(_bRun)
			return;
		
		_bRun = true;
		
        Help script = ((GameObject)GameObject.Instantiate(Resources.Load("Prefab/Help/Help"))).GetComponent<Help>();
		
		script._bAbleHardBackButton = true;
		script._bAbleBackScene = true;

		SMainMenu._this.AddPopup(script);
		_this = script;
		
		SRoot._this.StartCoroutine(InstallAssetBundleHelp());
    }
	
	public static IEnumerator InstallAssetBundleHelp()
	{
		if(null == SharedData.wwwAssetHelp)
		{
			string strLang = string.Empty;
			switch(SharedData.GetCurrLanguage())
			{
				case Defines.LanguageType.JAP: strLang = "_JAP"; break;
				case Defines.LanguageType.THAI: strLang = "_THAI"; break;
				case Defines.LanguageType.INNI: strLang = "_INNI"; break;
				default: strLang = "_ENG"; break;
			}
			strLang = string.Format("help{0}", strLang);
			
			SharedData.wwwAssetHelp = new WWW( string.Format("file:///{0}/{1}.{2}.unity3d", Application.persistentDataPath, strLang, AMisc.GetPlatformName()) );
			
			// Also stops waiting if OnDestroy has cleared the shared handle in the meantime.
			while( null != SharedData.wwwAssetHelp && !SharedData.wwwAssetHelp.isDone )
					yield return null;
			
		}

        _this.Show();
		
		yield return null;
	}
	
	public static bool IsRun()
	{
		return _bRun;
	}

	private Texture2D _texHelp;
	public override void OnDestroy()
	{
		_bRun = false;
		
		if(null != SharedData.wwwAssetHelp)
		{
			if(null != SharedData.wwwAssetHelp.assetBundle)
				SharedData.wwwAssetHelp.assetBundle.Unload(true);
			
			SharedData.wwwAssetHelp.Dispose();
			
			SharedData.wwwAssetHelp = null;
		}
		
		Destroy(_texHelp);
		
		Resources.UnloadUnusedAssets();
		
		base.OnDestroy();
	}

	public void Show()
	{
		try
		{
		if(null != SharedData.wwwAssetHelp && null != SharedData.wwwAssetHelp.assetBundle)
		{
			string strName = string.Empty;
			
			// The first open mode screen wins. With SCup open and Japanese selected the texture
			// name is h2_JAP; with no listed screen open it is h6 plus the language suffix.
			if(null != SRegular._this)
				strName = "h1";
			else if(null != SCup._this)
				strName = "h2";
			else if(null != SRank._this)
				strName = "h3";
			else if(null != STour._this)
				strName = "h4";
			else if(null != SSquad._this)
				strName = "h5";
			else if(null != SWChallenge._this)
				strName = "help_wc";
			else
				strName = "h6";
			
			switch(SharedData.GetCurrLanguage())
			{
				case Defines.LanguageType.JAP: strName += "_JAP"; break;
				case Defines.LanguageType.THAI: strName += "_THAI"; break;
				case Defines.LanguageType.INNI: strName += "_INNI"; break;
				default: strName += "_ENG"; break;
			}
		
			_texHelp = (Texture2D)SharedData.wwwAssetHelp.assetBundle.Load(strName);
			if(null != _texHelp)
			{
				AMisc.SetImage(_bg, _texHelp, true);
			}
		}
		}
		catch(Exception)
		{
			// Any failure while loading the image closes the popup.
			Destroy(this.gameObject);
		}
		
		if(null != _bg)
			_bg.gameObject.transform.localScale = Vector3.one;
	}
	
	public override void Back()
	{
		// Destroying here runs OnDestroy, which releases the bundle.
		GameObject.DestroyImmediate(this.gameObject);
	}
}
