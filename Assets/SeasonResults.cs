/*
 * Shows the season results popup with league, cup and ranking sections and animates it into view.
 * InstantiatePrefab creates the prefab once and keeps it in a static field. It passes its
 * parameters to PreStart, which sets fixed labels and calls MoveIn(list, ...). MoveIn fills each
 * section from the matching result entries and parks the popup offscreen. After one second it
 * scales the popup in. On a promotion, PreStart also goes through Request, which opens a timeline
 * popup. That popup's send callback, SendTimeline, posts the stored text with a language code and
 * the access token. Button tag 7777 shrinks the popup and then destroys it.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class SeasonResults : PopupScene
{
	public enum E_REQUEST
	{
		POSTSOMETHINGTOES			= 1,
	}
	/// <summary>
	/// Only one instance is kept; once it is destroyed, Unity's null check treats the field as
	/// null, and the next call creates a new one.
	/// </summary>
	public static GameObject		_goPrefab;

	public GameObject				_goPopup;
	public exSprite					_sprGirl;

	public T3DynamicFont			_dfontSeasonResult;

	public T3BaseButton				_btnBack;

	public T3DynamicFont			_dfontLeaguePrev;
	public T3DynamicFont			_dfontLeaguePrevResult;
	public T3DynamicFont			_dfontLeagueNext;
	public T3DynamicFont			_dfontLeagueNextResult;
	public T3DynamicFont			_dfontLeagueFP;
	public T3DynamicFont			_dfontLeagueDP;
	public exSprite					_sprLeagueFP;
	public exSprite					_sprLeagueDP;
	public exSprite					_sprLeagueArrow;
	public exSprite					_sprLeagueArrowResult;

	public T3DynamicFont			_dfontRankName;
	public T3DynamicFont			_dfontRankRank;
	public T3DynamicFont			_dfontRankResult;
	public T3DynamicFont			_dfontRankFPoint;
	public T3DynamicFont			_dfontRankDPoint;
	public exSprite					_sprRankFP;
	public exSprite					_sprRankDP;

	public T3DynamicFont			_dfontCupName;
	public T3DynamicFont			_dfontCupRank;
	public T3DynamicFont			_dfontCupResult;
	public T3DynamicFont			_dfontCupFPoint;
	public T3DynamicFont			_dfontCupDPoint;
	public exSprite					_sprCupFP;
	public exSprite					_sprCupDP;

	public T3DynamicFont			_dfontBackFont;
	public T3DynamicFont			_dfontLanguage11;
	public T3DynamicFont			_dfontLanguage12;
	public T3DynamicFont			_dfontLanguage21;
	public T3DynamicFont			_dfontLanguage22;
	public T3DynamicFont			_dfontLanguage23;
	public T3DynamicFont			_dfontLanguage31;
	public T3DynamicFont			_dfontLanguage32;

	GameObject						_goEffect;

	int								_iEsType;
	string							_strSendTimeline;

	public static void InstantiatePrefab( GameObject goParent, params object[] aParam )
	{
		if( null == _goPrefab )
		{
			_goPrefab = (GameObject)GameObject.Instantiate( Resources.Load("Prefab/Home/SeasonResults") );
			// The fixed name replaces the "(Clone)" suffix Instantiate adds.
			_goPrefab.name = "SeasonResults";
		}
		SetParent( _goPrefab, goParent );
		SeasonResults kScript = _goPrefab.GetComponent<SeasonResults>();
		// PreStart reads these in order: the results list, game type (int), game level (int) and
		// up/down flag (byte).
		kScript.SetPreStartParams( aParam );
	}
	protected override void PreStart(object[] aoParam)
	{
		base.PreStart (aoParam);

		List<Defines.STSeasonResults>	listSeasonResults;
		int								iGameType;
		int								iGameLevel;
		byte							byUpDown;

		listSeasonResults = (List<Defines.STSeasonResults>)aoParam[0];
		iGameType = (int)aoParam[1];
		iGameLevel = (int)aoParam[2];
		// Unboxing needs an actual boxed byte; a boxed int here throws InvalidCastException, and
		// this line is outside the try block.
		byUpDown = (byte)aoParam[3];
		if( byUpDown == 1 ) //승급
			Request( (int)E_REQUEST.POSTSOMETHINGTOES, 2, AMiscGame.GetGameText(3001) );
		// Any exception while setting labels or filling results destroys the popup rather than
		// showing it half-filled.
		try
		{
			AMiscGame.SetGameText( _dfontLanguage11, 1036 );
			AMiscGame.SetGameText( _dfontLanguage12, 1037 );
			AMiscGame.SetGameText( _dfontLanguage21, 1038 );
			AMiscGame.SetGameText( _dfontLanguage22, 1039 );
			AMiscGame.SetGameText( _dfontLanguage23, 1040 );
			AMiscGame.SetGameText( _dfontLanguage31, 234 );
			AMiscGame.SetGameText( _dfontLanguage32, 235 );
			AMiscGame.SetGameText( _dfontBackFont, 572 );

			MoveIn( listSeasonResults, iGameType, iGameLevel, byUpDown );
		}
		catch
		{
			Destroy( gameObject );
		}
	}
	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request (iRequestState, aParam);
		// Without a live socket it returns before showing the progress indicator, so no timeline
		// popup opens.
		if(false == BaseScene._loginNet._socket.IsConnected())
			return ;
		AMisc.Progress(true, true, -1);
		BaseScene._loginNet.SetScene(this);
		switch ((E_REQUEST)_iRequestState)
		{
		case E_REQUEST.POSTSOMETHINGTOES:
			// Both values are stored on the instance because SendTimeline runs later, as a
			// callback from the timeline popup.
			_iEsType = (int)aParam[0];
			_strSendTimeline = (string)aParam[1];
			PopupTimeline kScript = PopupTimeline.InstantiatePrefab(gameObject, _iEsType);
			kScript.SetSendTimeline(SendTimeline);
			break;
		}
	}
	void SendTimeline()
	{
		UTF8Encoding utf8Encoding = new UTF8Encoding();
		// The text is sent as UTF-8 bytes along with its byte length, which can be more than the
		// character count.
		byte [] byPostBuf = utf8Encoding.GetBytes(_strSendTimeline);

		// Any language not matched below keeps this default code.
		byte byLanguageCode = 23;
		switch( SharedData.GetCurrLanguage() )
		{
		case Defines.LanguageType.ENG:
			byLanguageCode = 10;
			break;
			
		case Defines.LanguageType.JAP:
			byLanguageCode = 22;
			break;
			
		case Defines.LanguageType.THAI:
			byLanguageCode = 36;
			break;
			
		case Defines.LanguageType.INNI:
			byLanguageCode = 20;
			break;
		}

		string strAT = SharedData.stAuthLine.accessToken;
		byte [] byAT = AMisc.StringToByte(strAT);
		BaseScene._loginNet._kProxyCache.RequestPostSomethingToEs(
		                                                          Defines.E_SERVICE.CACHE
		                                                          , _iEsType
																	, byLanguageCode
		                                                          , byAT.Length, byAT
		                                                          , byPostBuf.Length, byPostBuf);
		// Hides the progress indicator that Request showed.
		AMisc.Progress(false, true, -1);
	}
	public void MoveIn( List<Defines.STSeasonResults> listSeasonResults, int iGameType, int iGameLevel, byte byUpDown )
	{
		// Each section is blanked first, so a section with no matching entry in the list stays
		// empty.
		AMisc.SetTextDynamic(_dfontSeasonResult, string.Empty);

		AMisc.SetImage(_sprLeagueFP, "Images/New/Common/home_top_fp", false );
		AMisc.SetImage(_sprLeagueDP, "Images/New/Common/home_top_dp", false );
		AMisc.SetTextDynamic(_dfontLeagueNext, AMiscGame.GetLeagueName((Defines.E_GAMESTYPE)iGameType, iGameLevel) );
		
		AMisc.SetTextDynamic(_dfontCupName, StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 5)) );		//컵대회

		AMisc.SetTextDynamic(_dfontRankName, StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 8)) );		//선발왕 대회

		AMisc.SetTextDynamic(_dfontCupRank, string.Empty);
		AMisc.SetTextDynamic(_dfontCupResult, string.Empty);
		AMisc.SetTextDynamic(_dfontCupFPoint, string.Empty);
		AMisc.SetTextDynamic(_dfontCupDPoint, string.Empty);
		AMisc.SetImage(_sprCupFP, "Images/New/Common/home_top_fp", false );
		AMisc.SetImage(_sprCupDP, "Images/New/Common/home_top_dp", false );

		AMisc.SetTextDynamic(_dfontRankRank, string.Empty);
		AMisc.SetTextDynamic(_dfontRankResult, string.Empty);
		AMisc.SetTextDynamic(_dfontRankFPoint, string.Empty);
		AMisc.SetTextDynamic(_dfontRankDPoint, string.Empty);
		AMisc.SetImage(_sprRankFP, "Images/New/Common/home_top_gb", false );
		AMisc.SetImage(_sprRankDP, AMiscGame._texTrans, false );
		// Each entry fills the section for its game type; if two entries share a section, the
		// later one overwrites the earlier.
		for( int i = 0 ; i < listSeasonResults.Count ; i++ )
		{
			switch(listSeasonResults[i].eGameType)
			{
			//리그
			case Defines.E_GAMESTYPE.ROOKIELG:
			case Defines.E_GAMESTYPE.AMALG:
			case Defines.E_GAMESTYPE.PROLG:
				AMisc.SetTextDynamic(_dfontSeasonResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 1)), listSeasonResults[i].sSeasonYear, listSeasonResults[i].sSeasonWeek));		//n년도 n주차 성적표

				AMisc.SetTextDynamic(_dfontLeaguePrev, AMiscGame.GetLeagueName(listSeasonResults[i].eGameType, listSeasonResults[i].iGameLevel ) );
				AMisc.SetTextDynamic(_dfontLeaguePrevResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 2)), listSeasonResults[i].sWin, listSeasonResults[i].sDraw, listSeasonResults[i].sLose, listSeasonResults[i].iRank ) );

				AMisc.SetTextDynamic(_dfontLeagueFP, listSeasonResults[i].iFPoint.ToString("n0"));
				AMisc.SetTextDynamic(_dfontLeagueDP, listSeasonResults[i].iDPoint.ToString("n0"));
				AMisc.SetImage(_sprLeagueArrow, "Images/SeasonResult/arrow_right", false );
				// Casting to sbyte maps the byte 255 to -1, so 255 gives case 1 (demotion), 0
				// gives case 2 (unchanged) and 1 gives case 3 (promotion); any other value matches
				// no case.
				switch((sbyte)byUpDown+2)
				{
				//강등
				case 1:
					AMisc.SetTextDynamic(_dfontLeagueNextResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 4)) ) );		//강등되었습니다...
					AMisc.SetImage(_sprLeagueArrowResult, "Images/SeasonResult/arrow_down", false );
					AMisc.SetImage(_sprGirl, (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("girl_down"), false);
					_goEffect = EffectPlay("Effect/prefab/2D/rain");
					// Puts the effect at y 340, z -100 inside the popup, overriding the position
					// EffectPlay kept.
					_goEffect.transform.localPosition = new Vector3(0f, 340f, -100f);
					_goEffect.transform.parent = gameObject.transform;
					break;
				//유지
				case 2:
					AMisc.SetTextDynamic(_dfontLeagueNextResult, string.Empty);
					AMisc.SetImage(_sprLeagueArrowResult, AMiscGame._texTrans, false );
					AMisc.SetImage(_sprGirl, (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("girl_up"), false);
					break;
				//승급
				case 3:		
					AMisc.SetTextDynamic(_dfontLeagueNextResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 3)) ) );		//승급하였습니다!!!
					AMisc.SetImage(_sprLeagueArrowResult, "Images/SeasonResult/arrow_up", false );	
					AMisc.SetImage(_sprGirl, (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("girl_up"), false);
					_goEffect = EffectPlay("Effect/prefab/2D/YouWinColorPaper2");
					_goEffect.transform.localPosition = new Vector3(0f, 340f, -100f);
					_goEffect.transform.parent = gameObject.transform;
					break;
				}
				break;
			//컵
			case Defines.E_GAMESTYPE.GREENCUP:
			case Defines.E_GAMESTYPE.YELLOWCUP:
			case Defines.E_GAMESTYPE.REDCUP:
			case Defines.E_GAMESTYPE.PURPLECUP:

			case Defines.E_GAMESTYPE.AMA3LGCUP:
			case Defines.E_GAMESTYPE.AMA2LGCUP:
			case Defines.E_GAMESTYPE.AMA1LGCUP:
			case Defines.E_GAMESTYPE.V2CUP:
			case Defines.E_GAMESTYPE.SUPERCUP:
			case Defines.E_GAMESTYPE.PROLGCUP:
			case Defines.E_GAMESTYPE.CLUBWORLDCUP:
			case Defines.E_GAMESTYPE.FACUP:
				// First and second place use texts 10 and 11; any other rank uses text 6 with the
				// rank number.
				switch(listSeasonResults[i].iRank)
				{
				case 1:
					AMisc.SetTextDynamic(_dfontCupRank, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 10)), listSeasonResults[i].iRank.ToString("n0") ) );	//최강자
					break;
				case 2:
					AMisc.SetTextDynamic(_dfontCupRank, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 11)), listSeasonResults[i].iRank.ToString("n0") ) );	//준우승
					break;
				default:
					AMisc.SetTextDynamic(_dfontCupRank, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 6)), listSeasonResults[i].iRank.ToString("n0") ) );		//y위
					break;
				}
				AMisc.SetTextDynamic(_dfontCupResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 7)), listSeasonResults[i].sWin, listSeasonResults[i].sDraw, listSeasonResults[i].sLose ) );
				AMisc.SetTextDynamic(_dfontCupFPoint, listSeasonResults[i].iFPoint.ToString("n0"));
				AMisc.SetTextDynamic(_dfontCupDPoint, listSeasonResults[i].iDPoint.ToString("n0"));
				break;
			//이달의왕좌
			case Defines.E_GAMESTYPE.FRIENDLYRANKING:
			case Defines.E_GAMESTYPE.USERFRIENDLY:
			case Defines.E_GAMESTYPE.USER:
				AMisc.SetTextDynamic(_dfontRankRank, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 9)), listSeasonResults[i].iRank.ToString("n0")));		//y위
				AMisc.SetTextDynamic(_dfontRankResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 7)), listSeasonResults[i].sWin, listSeasonResults[i].sDraw, listSeasonResults[i].sLose));
				// In this section the first point field shows golden balls, matching the gb icon
				// set above, and the second is left blank.
				AMisc.SetTextDynamic(_dfontRankFPoint, listSeasonResults[i].iGoldenBall.ToString("n0"));
				AMisc.SetTextDynamic(_dfontRankDPoint, string.Empty);
				break;
			}			
		}		
		
		// Parks the popup at y 800 until the delayed call runs.
		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, +800f, _goPopup.transform.localPosition.z);		
		// Invoke finds MoveIn by name and calls the parameterless overload below one second later.
		Invoke("MoveIn", 1.0f);
	}	
	
	//----------------------------------------------------------------------------------
	//in
	void MoveIn() 
	{
		// Brings the popup back to y 0 at 0.8 scale, then grows it to full size over 0.2 seconds
		// with an overshooting ease.
		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 0f, _goPopup.transform.localPosition.z);
		_goPopup.transform.localScale = new Vector3(0.8f,0.8f,1f);
		iTween.ScaleTo( _goPopup, iTween.Hash( "x",1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack, "time", 0.2f, "oncompletetarget", base.gameObject,  "oncomplete", "MoveInTweenEnd") );
	}
	void MoveInTweenEnd() 
	{
	}
	//----------------------------------------------------------------------------------
	//out
	void MoveOut() 
	{
		// Shrinks the popup to zero over 0.2 seconds; MoveOutTweenEnd destroys it when the tween
		// ends.
		iTween.ScaleTo( _goPopup, iTween.Hash( "x",0f, "y", 0f, "easeType", iTween.EaseType.easeInBack, "time", 0.2f, "oncompletetarget", base.gameObject,  "oncomplete", "MoveOutTweenEnd") );
	}	
	void MoveOutTweenEnd() 
	{
		Destroy( gameObject );
	}
	public override void OnTouchUp (T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
		// Tag 7777 closes the popup through the shrink tween rather than destroying it at once.
		case 7777:
			MoveOut();
			break;
		}
	}
	GameObject EffectPlay( string strPath )
	{
		GameObject kEffect = (GameObject)GameObject.Instantiate( Resources.Load(strPath) );
		kEffect.name = kEffect.name.Replace("(Clone)", string.Empty );

		//원래 위치
		Vector3 kPosition =  kEffect.transform.localPosition;
		SetParent( kEffect, gameObject, kPosition );

		// The animation starts 0.2 seconds later; destroying the popup first stops the coroutine
		// along with it.
		StartCoroutine (EffectCoroutine (kEffect));
		return kEffect;
	}
	IEnumerator EffectCoroutine( GameObject go )
	{
		yield return new WaitForSeconds (0.2f);
		AMisc.PlayAni (go);
	}
}
