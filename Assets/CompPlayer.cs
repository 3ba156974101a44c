/*
 * Shows a two-column player comparison popup, one column for each list of PlayerManager entries
 * passed in. InstantiatePrefab loads the three prefabs into static fields on first use and hands
 * its parameters to the new scene. PreStart fills both column headers from the COMPARISON_PLAYER
 * table and starts Init, with parameter 0 as the left list and parameter 1 as the right. Init
 * builds one CellCompPlayer row per listed player and then slides both columns in. The loading
 * indicator runs from the start of each slide until its completion callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class CellCompPlayer : MonoBehaviour 
{
	public exSprite srpPos;
	public T3DynamicFont fontName;
	public T3DynamicFont fontGoal;
	public T3DynamicFont fontAssist;
	public T3DynamicFont fontHealth;
	
	/// <summary>
	/// The position icon path is built from the player's position abbreviation. The name is green
	/// for INOUT.IN, yellow for OUT and white otherwise. Goals and assists show blank for zero,
	/// while health always shows its number.
	/// </summary>
	public void Set(PlayerManager stData)
	{
		StringBuilder strbImg = new StringBuilder();
		strbImg.Append("Images/Match/match_pos_");
		strbImg.Append(stData.stPlayer.GetPosAbName());
		AMisc.SetImage(srpPos, strbImg.ToString(), true);

		Color color;
		switch(stData.eChangeIn)
		{
		case PlayerManager.INOUT.IN:
			color = Color.green;
			break;
		case PlayerManager.INOUT.OUT:
			color = Color.yellow;
			break;
		default:
			color = Color.white;
			break;
		}
		
		AMisc.SetTextDynamic(fontName, stData.stPlayer.GetPlayerName(), color);
		AMisc.SetTextDynamic(fontGoal, GetNumber(stData.iGoal));
		AMisc.SetTextDynamic(fontAssist, GetNumber(stData.iAssist));
		AMisc.SetTextDynamic(fontHealth, stData.iHealth.ToString());
	}
	
	string GetNumber(int iValue)
	{
		// Zero returns an empty string; any other value, negative included, returns its decimal
		// text.
		if (iValue == 0)
			return string.Empty;
		
		return iValue.ToString();
	}
}

public class CompPlayer : PopupScene
{
	static GameObject _goPrefab;
	static GameObject _goCell;
	static GameObject _goCellChangeBG;
	
	public GameObject 	_goLeftBody;
	public T3DynamicFont 	_fontL1Name;
	public T3DynamicFont 	_fontL2Goal;
	public T3DynamicFont 	_fontL3Assist;
	public T3DynamicFont 	_fontL4Health;
	
	public GameObject	_goRightBody;
	public T3DynamicFont 	_fontR1Name;
	public T3DynamicFont 	_fontR2Goal;
	public T3DynamicFont 	_fontR3Assist;
	public T3DynamicFont 	_fontR4Health;
	
	GameObject _goThis;
	
	static public CompPlayer _this = null;
	
	public static void InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		// Prefabs are loaded once and kept in static fields shared by every instance; later calls
		// reuse them.
		if( null == _goPrefab )
		{
			_goPrefab = (GameObject)Resources.Load("Prefab/Match/CompPlayer");
			_goCell = (GameObject)Resources.Load("Prefab/Match/CellCompPlayer");
			_goCellChangeBG = (GameObject)Resources.Load("Prefab/Match/CellCompChangeBG");
		}

		CompPlayer comp = (CompPlayer)SMainMenu._this.AddSubScene( goParent, _goPrefab );
		comp.SetPreStartParams(aParam);
	}
	
	public override void Awake()
	{
		// _this is set before the base Awake runs, so it always refers to the newest instance.
		_this = this;
		base.Awake();
	}
	
	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		
		AMisc.SetTextDynamic(_fontL1Name, 	StringData.GetStringFromGameText(T3Lua.GetString ("COMPARISON_PLAYER", 1)));
		AMisc.SetTextDynamic(_fontL2Goal, 	StringData.GetStringFromGameText(T3Lua.GetString ("COMPARISON_PLAYER", 2)));
		AMisc.SetTextDynamic(_fontL3Assist, StringData.GetStringFromGameText(T3Lua.GetString ("COMPARISON_PLAYER", 3)));
		AMisc.SetTextDynamic(_fontL4Health, StringData.GetStringFromGameText(T3Lua.GetString ("COMPARISON_PLAYER", 4)));
		
		AMisc.SetTextDynamic(_fontR1Name, 	StringData.GetStringFromGameText(T3Lua.GetString ("COMPARISON_PLAYER", 1)));
		AMisc.SetTextDynamic(_fontR2Goal, 	StringData.GetStringFromGameText(T3Lua.GetString ("COMPARISON_PLAYER", 2)));
		AMisc.SetTextDynamic(_fontR3Assist, 	StringData.GetStringFromGameText(T3Lua.GetString ("COMPARISON_PLAYER", 3)));
		AMisc.SetTextDynamic(_fontR4Health, 	StringData.GetStringFromGameText(T3Lua.GetString ("COMPARISON_PLAYER", 4)));
		
		// aoParam must hold two List<PlayerManager> values at indexes 0 and 1; any other type
		// throws InvalidCastException.
		StartCoroutine(Init( (List<PlayerManager>)aoParam[0], (List<PlayerManager>)aoParam[1]) );
	}
	
	IEnumerator Init(List<PlayerManager> listLeft, List<PlayerManager> listRight)
	{
		List<PlayerManager> listSortL = new List<PlayerManager>();
		List<PlayerManager> listSortR = new List<PlayerManager>();
		
		// Players whose iChangeIdx is 10000 are left out, and the rest are ordered by ascending
		// iChangeIdx; List.Sort does not keep the input order of equal values.
		for( int i = 0; i < listLeft.Count; ++i)
			if( listLeft[i].iChangeIdx != 10000 ) listSortL.Add(listLeft[i]);
		
		for( int i = 0; i < listRight.Count; ++i)
			if( listRight[i].iChangeIdx != 10000 ) listSortR.Add(listRight[i]);
			
		listSortL.Sort(delegate(PlayerManager a, PlayerManager b) { return a.iChangeIdx.CompareTo(b.iChangeIdx) ; });
		listSortR.Sort(delegate(PlayerManager a, PlayerManager b) { return a.iChangeIdx.CompareTo(b.iChangeIdx) ; });
		
		for( int i = 0; i < listSortL.Count; ++i)
		{
			GameObject goCell = (GameObject)GameObject.Instantiate(_goCell);
			goCell.name = "cl";
			goCell.transform.parent = _goLeftBody.transform;
			// Rows are 38 units apart, starting 37 below the body, so row 2 sits at y -113. Its
			// change background goes 18 units higher at -(19+38i), here -95, with z -2.0 against
			// the row's -0.1.
			goCell.transform.transform.localPosition = new Vector3(0.0f, -(37+ i*38), -0.1f);
			
			goCell.GetComponent<CellCompPlayer>().Set(listSortL[i]);

			// Only players with a non-null strChangeTime get the background, whose text field is
			// found at its first child's first child.
			if (listSortL[i].strChangeTime != null)
			{
				GameObject goChangeBG = (GameObject)GameObject.Instantiate(_goCellChangeBG);
				goChangeBG.name = "bgl";
				goChangeBG.transform.parent = _goLeftBody.transform;
				goChangeBG.transform.localPosition = new Vector3(0.0f, -(19+ 38*i ), -2.0f);
				T3DynamicFont freeType = goChangeBG.transform.GetChild(0).transform.GetChild(0).GetComponent<T3DynamicFont>();
				AMisc.SetTextDynamic(freeType, listSortL[i].strChangeTime );
			}
		}
		
		for( int i = 0; i < listSortR.Count; ++i)
		{
			GameObject goCell = (GameObject)GameObject.Instantiate(_goCell);
			goCell.name = "cr";
			goCell.transform.parent = _goRightBody.transform;
			goCell.transform.transform.localPosition = new Vector3(0.0f, -(37+ i*38), -0.1f);
			
			goCell.GetComponent<CellCompPlayer>().Set(listSortR[i]);
			
			if (listSortR[i].strChangeTime != null)
			{
				GameObject goChangeBG = (GameObject)GameObject.Instantiate(_goCellChangeBG);
				goChangeBG.name = "bgr";
				goChangeBG.transform.parent = _goRightBody.transform;
				goChangeBG.transform.localPosition = new Vector3(0.0f, -(19+ 38*i ), -2.0f);
				T3DynamicFont freeType = goChangeBG.transform.GetChild(0).transform.GetChild(0).GetComponent<T3DynamicFont>();
				AMisc.SetTextDynamic(freeType, listSortR[i].strChangeTime );
			}
		}

		// The slide-in starts only after all rows exist.
		TweenIn(gameObject.transform.parent.gameObject);
		yield return null;
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int iTag = button.iTag;
		switch( iTag )
		{
		// Button tag 300 returns to the previous scene; other tags do nothing.
		case 300:
			SMainMenu._this.BackScene();
			break;
		}
	}
	
	public override void TweenIn(GameObject goParent)
	{
		T3Loading.SetRun(true);
		
		// Each column is first placed off-screen at ±830 X, keeping Y and Z, then moves to ±270
		// after 0.2 s over 0.4 s. Only the right column's tween calls OnTweenInComplete; both
		// tweens share timing, so the indicator turns off once both have arrived.
		_goLeftBody.transform.localPosition = new Vector3(-830.0f, _goLeftBody.transform.localPosition.y, _goLeftBody.transform.localPosition.z);
		iTween.MoveTo(_goLeftBody, iTween.Hash("x", -270.0f, "islocal", true, 
			"easeType", iTween.EaseType.easeInQuart, "delay", 0.2f, "time", 0.4f) );
		
		_goRightBody.transform.localPosition = new Vector3(830.0f, _goRightBody.transform.localPosition.y, _goRightBody.transform.localPosition.z);
		iTween.MoveTo(_goRightBody, iTween.Hash("x", 270.0f, "islocal", true, 
			"easeType", iTween.EaseType.easeInQuart, "delay", 0.2f, "time", 0.4f, 
			"oncompletetarget", this.gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true) );
	}
	
	public override void TweenOut(GameObject goParent = null, bool bDestroy = true)
	{
		T3Loading.SetRun(true);
		
		iTween.MoveTo(_goLeftBody, iTween.Hash("x", -830.0f, "islocal", true, 
			"easeType", iTween.EaseType.easeOutQuart, "time", 0.4f) );
		// Only the right column's tween reports completion, passing true, which OnTweenOutComplete
		// forwards to the base as bDestroy.
		iTween.MoveTo(_goRightBody, iTween.Hash("x", 830.0f, "islocal", true, 
			"easeType", iTween.EaseType.easeOutQuart, "time", 0.4f, 
			"oncompletetarget", this.gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true) );
	}
	
	public override void OnTweenInComplete(bool bChild)
	{
		T3Loading.SetRun(false);
	}
	
	public override void OnTweenOutComplete(bool bDestroy)
	{
		T3Loading.SetRun(false);
		base.OnTweenOutComplete(bDestroy);
	}
}
