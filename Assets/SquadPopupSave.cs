/*
 * Shows a save popup with the team's previous and next strength as animated circle arcs and
 * counters, plus strategy, substitute and team color texts. MoveIn sets the texts and textures,
 * works out the arc targets and resets the circles and the inner panel to empty. It then starts a
 * timed chain: Init pops the panel open after 0.8 seconds, and Init2 runs 0.2 seconds later. Init2
 * starts the number counters and enables Update, which steps the four arcs toward their targets.
 * When the main counters finish, the "+" bonus counters start. MoveOut shrinks the panel, and
 * MoveOutTweenEnd then moves it off to y 800.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class SquadPopupSave : PopupScene
{
	public GameObject _goPopup;
	public GameObject _goPopup2;
	public GameObject _goBack;
	
	public T3DynamicFont _dfontTitle;
	public T3DynamicFont _dfontDescription;
	
	public T3DynamicFont _dfontStrategyAttack;
	public T3DynamicFont _dfontStrategyDefence;
	
	public T3DynamicFont _dfontTeamColor1;
	public T3DynamicFont _dfontTeamColor2;
	
	public T3DynamicFont _dfontSub1;
	public T3DynamicFont _dfontSub2;

	public T3CircleMesh _circleStrengthCirclePrev;
	public T3CircleMesh _circleStrengthCirclePrevPlus;
	public T3DynamicFont _dfontStrengthPrev;
	public T3DynamicFont _dfontStrengthPrevPlus;
	public T3DynamicFont _dfontStrengthPrevTitle;
	
	public T3CircleMesh _circleStrengthCircleNext;
	public T3CircleMesh _circleStrengthCircleNextPlus;
	public T3DynamicFont _dfontStrengthNext;
	public T3DynamicFont _dfontStrengthNextPlus;
	public T3DynamicFont _dfontStrengthNextTitle;
	
	public T3DynamicFont _dfontStrategyTitle;
	public T3DynamicFont _dfontSubTitle;
	public T3DynamicFont _dfontTeamColorTitle;
	
	public T3DynamicFont _dfontOKFont;
	
	/// <summary>
	/// The dark blue text color shared by the strategy, team color and substitute labels.
	/// </summary>
	private Color _color;
	/// <summary>
	/// The scores as passed in, without the arc clamp. Init2 uses these as the counter targets and
	/// as the bonus passed on when a counter completes.
	/// </summary>
	private float _fScorePrev;
	private float _fScorePrevPlus;
	private float _fScoreNext;
	private float _fScoreNextPlus;
	
	/// <summary>
	/// Set by Init2 and cleared by Update once all four arcs have reached their targets.
	/// </summary>
	private bool _bCircleUpdate;
	
	/// <summary>
	/// Each Start is the arc's current value and each End is its target, both in percent of a full
	/// circle. Update raises Start by 1 per step.
	/// </summary>
	private float _fScorePrevStart;
	private float _fScorePrevEnd;
	private float _fScoreNextStart;
	private float _fScoreNextEnd;
	
	/// <summary>
	/// The same values for the bonus arcs, whose targets include the bonus.
	/// </summary>
	private float _fScorePrevStartPlus;
	private float _fScorePrevEndPlus;
	private float _fScoreNextStartPlus;
	private float _fScoreNextEndPlus;
	
	/// <summary>
	/// Collects frame time so that Update advances the arcs in steps of 0.01 seconds.
	/// </summary>
	private float _fTimeTick;
	
	/// <summary>
	/// Moves the in.
	/// </summary>
	/// <param name='eLineUp'>
	/// E line up.
	/// </param>
	/// <param name='strTitle'>
	/// String title.
	/// </param>
	/// <param name='strDescrition'>
	/// String description.
	/// </param>
	/// <param name='fScorePrev'>
	/// F prev.
	/// </param>
	/// <param name='fScoreNext'>
	/// F next.
	/// </param>
	/// <param name='strStrategyAttack'>
	/// String strategy attack.
	/// </param>
	/// <param name='strStrategyDefence'>
	/// String strategy defence.
	/// </param>
	/// <param name='strTeamColor1'>
	/// String team color1.
	/// </param>
	/// <param name='strTeamColor2'>
	/// String team color2.
	/// </param>
	/// <param name='bSub1'>
	/// If set to <c>true</c> b sub1.
	/// </param>
	/// <param name='bSub2'>
	/// If set to <c>true</c> b sub2.
	/// </param>
	public void MoveIn( Defines.E_LINEUP eLineUp, 
		                string strTitle, 
		                string strDescrition, 
		                float fScorePrev, 
		                float fScoreNext, 
		                float fScorePrevPlus,
		                float fScoreNextPlus,
		                string strStrategyAttack, 
		                string strStrategyDefence, 
		                string strTeamColor1, 
		                string strTeamColor2, 
		                bool bSub1, 
		                bool bSub2)
	{
		_goPopup2.SetActive(true);
		_goBack.SetActive(true);

		_dfontStrengthPrevTitle.SetGameText(484);
		_dfontStrengthNextTitle.SetGameText(484);
		_dfontStrategyTitle.SetGameText(408);
		_dfontSubTitle.SetGameText(410);
		_dfontTeamColorTitle.SetGameText(414);
  		_dfontOKFont.SetGameText(572);
		
		_color = new Color(0.13f, 0.21f, 0.46f);
		
		Texture2D cprev = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_p");
		_circleStrengthCirclePrevPlus.SetImage(cprev);
		_circleStrengthCircleNextPlus.SetImage(cprev);
		
		_dfontTitle.SetTextDynamic(strTitle, Color.white);
		_dfontDescription.SetTextDynamic(strDescrition, Color.red);
		_dfontStrategyAttack.SetTextDynamic(strStrategyAttack, _color);
		_dfontStrategyDefence.SetTextDynamic(strStrategyDefence, _color);
		
		// An empty string means that team color is unset. If only the first is empty, the second
		// color moves into slot 1 and slot 2 gets fallback entry 1. For example, ("", "Red") shows
		// "Red" then the fallback. If both are empty, both slots show the fallback.
		if (strTeamColor1.CompareTo(string.Empty) == 0)
		{
			if (strTeamColor2.CompareTo(string.Empty) == 0)
			{
			   _dfontTeamColor1.SetTextDynamic(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE",1)), _color);
			}
			else
			{
			    _dfontTeamColor1.SetTextDynamic(strTeamColor2, _color);
			}
			
			_dfontTeamColor2.SetTextDynamic(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE",1)), _color);
		}
		else
		{
			_dfontTeamColor1.SetTextDynamic(strTeamColor1, _color);
			
			if (strTeamColor2.CompareTo(string.Empty) == 0)
			{
				_dfontTeamColor2.SetTextDynamic(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE",1)), _color);
			}
			else
			{
				_dfontTeamColor2.SetTextDynamic(strTeamColor2, _color);
			}
		}
		
		// Each substitute flag picks an entry: 2 when false, 3 when true.
		if (!bSub1)
		{
		    _dfontSub1.SetTextDynamic(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE",2)), _color);
		}
		else
		{
			_dfontSub1.SetTextDynamic(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE",3)), _color);
		}
		
		if (!bSub2)
		{
			_dfontSub2.SetTextDynamic(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE",2)), _color);
		}
		else
		{
			_dfontSub2.SetTextDynamic(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE",3)), _color);
		}
		
		// The two lineup branches differ only in the textures they load. Both set white main
		// counters and red bonus counters.
		if (Defines.E_LINEUP.LB == eLineUp)
		{
			Texture2D objmat = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_l");
			Texture2D objmatCircle = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_l");
			
			_circleStrengthCirclePrev.SetImage(objmatCircle);
			_circleStrengthCircleNext.SetImage(objmatCircle);
			_circleStrengthCirclePrevPlus.SetImage(cprev);
			_circleStrengthCircleNextPlus.SetImage(cprev);
			
			_dfontStrengthPrev._Color = new Color(1, 1, 1);
			_dfontStrengthNext._Color = new Color(1, 1, 1);
			_dfontStrengthPrevPlus._Color = new Color(1, 0, 0);
			_dfontStrengthNextPlus._Color = new Color(1, 0, 0);
		}
		else
		{
			Texture2D objmat = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_f");
			Texture2D objmatCircle = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_f");
			
			_circleStrengthCirclePrev.SetImage(objmatCircle);
			_circleStrengthCircleNext.SetImage(objmatCircle);
			_circleStrengthCirclePrevPlus.SetImage(cprev);
			_circleStrengthCircleNextPlus.SetImage(cprev);
			
			_dfontStrengthPrev._Color = new Color(1, 1, 1);
			_dfontStrengthNext._Color = new Color(1, 1, 1);
			_dfontStrengthPrevPlus._Color = new Color(1, 0, 0);
			_dfontStrengthNextPlus._Color = new Color(1, 0, 0);
		}
		
		// The bonus counter starts at "+0" and counts up only after the main counter finishes.
		_dfontStrengthPrevPlus.SetTextDynamic("+0");
		
		// Any score above 80 draws as a full circle (100), while the counter still uses the real
		// value. For example, 85 shows a full arc and counts to 85, but 80 stays 80, which is 288
		// degrees.
		float fScorePrevReal = fScorePrev;
		if (80 < fScorePrev)
		{
			fScorePrev = 100;
		}
		
		_circleStrengthCirclePrev.Create(36, 57, 360);
		_circleStrengthCirclePrevPlus.Create(36, 57, 360);
		
		_dfontStrengthNextPlus.SetTextDynamic("+0");
		
		float fScoreNextReal = fScoreNext;
		if (80 < fScoreNext)
		{
			fScoreNext = 100;
		}
		
		_circleStrengthCircleNext.Create(36, 57, 360);
		_circleStrengthCircleNextPlus.Create(36, 57, 360);
		
		_fScorePrevStart = 0;
		_fScorePrevEnd = fScorePrev;

		_fScoreNextStart = 0;
		_fScoreNextEnd = fScoreNext;
		
		_fScorePrevStartPlus = 0;
		// The bonus arc's target is the clamped score plus the bonus, so it reaches past the main
		// arc by the bonus. For example, 70 with +5 ends at 75.
		_fScorePrevEndPlus = fScorePrev + fScorePrevPlus;
		
		_fScoreNextStartPlus = 0;
		_fScoreNextEndPlus = fScoreNext + fScoreNextPlus;
		
		_fScorePrev = fScorePrevReal;
		_fScorePrevPlus = fScorePrevPlus;
		_fScoreNext = fScoreNextReal;
		_fScoreNextPlus = fScoreNextPlus;
		
		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 30, _goPopup.transform.localPosition.z);
		// The inner panel stays at zero scale until Init pops it open 0.8 seconds later.
		_goPopup2.transform.localScale = new Vector3(0, 0, 1);
		
		// Resetting every arc angle and rotation makes a popup shown again start from empty rather
		// than from the previous result.
		_circleStrengthCirclePrev.SetAngle(0);
		_circleStrengthCirclePrev.transform.localRotation = Quaternion.Euler (Vector3.zero);
		_circleStrengthCircleNext.SetAngle(0);
		_circleStrengthCircleNext.transform.localRotation = Quaternion.Euler (Vector3.zero);
		
		_circleStrengthCirclePrevPlus.SetAngle(0);
		_circleStrengthCirclePrevPlus.transform.localRotation = Quaternion.Euler (Vector3.zero);
		_circleStrengthCircleNextPlus.SetAngle(0);
		_circleStrengthCircleNextPlus.transform.localRotation = Quaternion.Euler (Vector3.zero);
		
		// The Invoke chain sets the order: the popup opens at 0.8 seconds, and the counters and
		// arcs start at about 1.0 second.
		Invoke("Init", 0.8f);
	}

	private void Init()
	{
		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 30, _goPopup.transform.localPosition.z);
		_goPopup2.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		
		iTween.ScaleTo(_goPopup2, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.2f));
		
		Invoke ("Init2", 0.2f);
	}
	
	private void Init2()
	{
		// A counter runs for value / 40 seconds, so a score of 80 takes 2 seconds. When it ends,
		// StrengthPrevPlus or StrengthNextPlus receives the bonus from oncompleteparams.
		iTween.DNumberTo(_dfontStrengthPrev.gameObject, iTween.Hash("value", _fScorePrev, "time", _fScorePrev / 40.0f, "oncompletetarget", gameObject, "oncomplete", "StrengthPrevPlus", "oncompleteparams", _fScorePrevPlus));
		iTween.DNumberTo(_dfontStrengthNext.gameObject, iTween.Hash("value", _fScoreNext, "time", _fScoreNext / 40.0f, "oncompletetarget", gameObject, "oncomplete", "StrengthNextPlus", "oncompleteparams", _fScoreNextPlus));

		// Update does nothing until this flag is set, so the arcs start together with the
		// counters.
		_bCircleUpdate = true;
	}

	private void StrengthPrevPlus(float fScore)
	{
		// Counts the bonus up with a "+" prefix for bonus / 40 seconds; a bonus of 10 takes 0.25
		// seconds.
		iTween.DNumberTo(_dfontStrengthPrevPlus.gameObject, iTween.Hash("value", fScore, "head", "+", "time", fScore / 40.0f));
	}

	private void StrengthNextPlus(float fScore)
	{
		iTween.DNumberTo(_dfontStrengthNextPlus.gameObject, iTween.Hash("value", fScore, "head", "+", "time", fScore / 40.0f));
	}

	public void MoveOut()
	{
		// Shrinks the inner panel to zero in 0.3 seconds, then MoveOutTweenEnd parks the outer
		// panel.
		iTween.ScaleTo(_goPopup2, iTween.Hash("x", 0.0f, "y", 0.0f, "easeType", iTween.EaseType.easeInBack, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "MoveOutTweenEnd"));
	}
		
	public void MoveOutTweenEnd()
	{
		// Moves the outer panel to y 800. The inner panel stays at zero scale until the next
		// MoveIn.
		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 800, _goPopup.transform.localPosition.z);
	}

	public override void Update()
	{
		if (_bCircleUpdate)
		{
			// At most one step happens per frame, because the timer is reduced by only 0.01 each
			// time. At 60 frames per second, the arcs advance about 60 units per second, and the
			// leftover time keeps building up.
			_fTimeTick += Time.deltaTime;
			if (0.01f <= _fTimeTick)
			{
				_fTimeTick -= 0.01f;
				
				// Each arc goes up by 1 and is clamped to its target, so Start ends exactly equal
				// to End.
				_fScorePrevStart += 1;
				if (_fScorePrevEnd < _fScorePrevStart)
				{
					_fScorePrevStart = _fScorePrevEnd;
				}
				
				// An arc's angle is 360 * value / 100, so 50 gives 180 degrees. The transform is
				// reset and then rotated by the same angle as the arc.
				float fValue = 360 * (_fScorePrevStart / 100.0f);
				_circleStrengthCirclePrev.SetAngle(fValue);
				_circleStrengthCirclePrev.transform.localRotation = Quaternion.Euler (Vector3.zero);
				_circleStrengthCirclePrev.transform.Rotate(0, 0, fValue);
				
				_fScoreNextStart += 1;
				if (_fScoreNextEnd < _fScoreNextStart)
				{
					_fScoreNextStart = _fScoreNextEnd;
				}
				
				float fValue2 = 360 * (_fScoreNextStart / 100.0f);
				_circleStrengthCircleNext.SetAngle(fValue2);
				_circleStrengthCircleNext.transform.localRotation = Quaternion.Euler (Vector3.zero);
				_circleStrengthCircleNext.transform.Rotate(0, 0, fValue2);
				
				_fScorePrevStartPlus += 1;
				if (_fScorePrevEndPlus < _fScorePrevStartPlus)
				{
					_fScorePrevStartPlus = _fScorePrevEndPlus;
				}
				
				fValue = 360 * (_fScorePrevStartPlus / 100.0f);
				_circleStrengthCirclePrevPlus.SetAngle(fValue);
				_circleStrengthCirclePrevPlus.transform.localRotation = Quaternion.Euler (Vector3.zero);
				_circleStrengthCirclePrevPlus.transform.Rotate(0, 0, fValue);
				
				_fScoreNextStartPlus += 1;
				if (_fScoreNextEndPlus < _fScoreNextStartPlus)
				{
					_fScoreNextStartPlus = _fScoreNextEndPlus;
				}

				fValue2 = 360 * (_fScoreNextStartPlus / 100.0f);
				_circleStrengthCircleNextPlus.SetAngle(fValue2);
				_circleStrengthCircleNextPlus.transform.localRotation = Quaternion.Euler (Vector3.zero);
				_circleStrengthCircleNextPlus.transform.Rotate(0, 0, fValue2);
				
				// The animation stops only when all four arcs have reached their targets.
				if ((_fScorePrevEnd <= _fScorePrevStart) && (_fScoreNextEnd <= _fScoreNextStart) &&
				    (_fScorePrevEndPlus <= _fScorePrevStartPlus) && (_fScoreNextEndPlus <= _fScoreNextStartPlus))
				{
					_bCircleUpdate = false;
				}
			}
		}
	}
}
