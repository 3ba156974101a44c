/*
 * Shows a character picture with an advice text in a bordered box that slides up from below.
 * InstantiatePrefab passes the text as the only scene parameter. PreStart sets the picture and
 * text, sizes the box to the text and starts TweenIn. TweenIn locks touch and slides the popup
 * from y -1200 to -35; TweenOut slides it back and hands bDestroy to the completion handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScheduleResultAdvice : PopupScene
{
	public GameObject _goAdvice;
	public T3DynamicFont _dfontAdvice;
	public exSprite _sprGirl;
	
	public static ScheduleResultAdvice _this;
	
	private Defines.STLeagueMatch _stMatch;
	private Defines.E_GAMESTYPE _eGameType;
	private List<Defines.STLeagueMatch.STMatchPlayer> _listMyPlayer;
	
//----------
	public static void InstantiatePrefab(GameObject goParent, string strAdvice)
	{
		BaseScene scene = SMainMenu._this.AddSubScene(goParent, "Prefab/Schedule/ScheduleResultAdvice", strAdvice);
		scene.gameObject.transform.localPosition = new Vector3(0.0f, -1200.0f, -100.0f);
	}
	
	
	//----------
	public override void Awake()
	{
		base.Awake();
		
		_this = this;
	}
	
	//----------
	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		
		// The picture comes from an asset bundle held in SharedData, so that bundle must already
		// be loaded when this popup opens.
		AMisc.SetImage(_sprGirl, (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("man_2"));
		
		_dfontAdvice.text = (string)aoParam[0];
		_dfontAdvice.Commit();
		
		// GameObject.Find searches the whole scene by name and returns the first active object
		// called "sprBox".
		exSpriteBorder sprBox = GameObject.Find("sprBox").GetComponent<exSpriteBorder>();
		// Pads the text by 70 horizontally and 100 vertically, so a 300 by 40 text gives a 370 by
		// 140 box.
		sprBox.width = 70 + _dfontAdvice.GetLineWidth();
		sprBox.height = 100 + _dfontAdvice.GetLineHeight();
		_dfontAdvice.transform.localPosition = new Vector3(30.0f, 0.0f, _dfontAdvice.transform.localPosition.z);
		
		TweenIn(this.gameObject.transform.parent.gameObject);
	}

//----------
	public override void TweenIn(GameObject goParent)
	{
		// Starts off screen each time so that the slide always begins from the same point; touch
		// stays locked until the tween's completion handler runs.
		this.gameObject.transform.localPosition = new Vector3(0.0f, -1200.0f, -100.0f);
		iTween.MoveTo(this.gameObject, iTween.Hash("y", -35,
								"islocal", true,
								"easeType", iTween.EaseType.easeInQuart, 
								"time", 0.3f,
								"delay", 0.2f,
								"oncompletetarget", this.gameObject,
								"oncomplete", "OnTweenInComplete",
								"oncompleteparams", true ));
		_bLockTouch = true;
	}
	
	//----------
	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("y", -1200,
								"islocal", true,
								"easeType", iTween.EaseType.easeOutQuart, 
								"time", 0.6f,
								"delay", 0.2f,
								"oncompletetarget", this.gameObject,
								"oncomplete", "OnTweenOutComplete",
								"oncompleteparams", bDestroy ));
	}
}
