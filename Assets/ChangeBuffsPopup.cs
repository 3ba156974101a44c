/*
 * A confirmation popup for using a buff item, with texts chosen by popup type: use (1), replace
 * (2) and used (3). InstantiatePrefab stores the item and type in static fields and reuses one
 * instance, which PreStart fills through Init and then scales in. Closing scales it out, and once
 * that finishes it runs the action set by SetAction, so confirm logic runs only after the popup is
 * gone.
 */
using UnityEngine;

public class ChangeBuffsPopup : T3Popup
{
	public delegate void Action();
	
	public static ChangeBuffsPopup _this = null;
		
	public static GameObject _goPrefab 	= null;
	
	public GameObject 		_goPopup 	= null;	// current popup

	public T3DynamicFont	_dfontTitle;
	public T3DynamicFont	_dfontDescription;
	public T3DynamicFont	_dfontOK;
	public T3DynamicFont	_dfontCancel;

	/// <summary>
	/// Static so that InstantiatePrefab can hand them to PreStart, which reads them when the popup
	/// starts.
	/// </summary>
	static Defines.STItems _stItems;
	static int _iPopupType;
	
	/// <summary>
	/// Runs after the closing tween; when null, closing has no further effect.
	/// </summary>
	Action	_action;

	public void SetAction( Action action)	
	{ 
		_action = action;
	}
	/// <summary>
	/// Returns null while a popup is open. aParam[0] must be the int popup type.
	/// </summary>
	public static ChangeBuffsPopup InstantiatePrefab( GameObject goParent, Defines.STItems stItem, params object[] aParam) 
	{
		if( _this != null)
			return null;
		
		if( _goPrefab == null)
		{
			// The prefab is instantiated and held in _goPrefab, so the same instance is reused and
			// reparented on every later call. The open popups are cleared first: the new one adds
			// itself to them in its Awake.
			SMainMenu._this.ClearPopup();

			_goPrefab = (GameObject)Instantiate(Resources.Load( "Prefab/ClubInfo/ChangeBuffsPopup" ));	
		}
		if(_goPrefab == null)
			return null;
		
		T3BaseObject.SetParent( _goPrefab, goParent);

		_stItems = stItem;
		_iPopupType = (int)aParam[0];
		
		ChangeBuffsPopup obj = _goPrefab.GetComponent<ChangeBuffsPopup>();
		
		obj.SetPreStartParams (aParam);
		
		return obj;
	}

	/// <summary>
	/// Adds itself to SMainMenu's popups as soon as it exists.
	/// </summary>
	override public void Awake()
	{
		base.Awake();
		_this = this;
		SMainMenu._this.AddPopup( _this);
	}

	protected override void PreStart( object[] aoParam)
	{
		base.PreStart(aoParam);

		Init( _stItems, _iPopupType);

		AMiscGame.SetGameText( _dfontOK, 572);
		AMiscGame.SetGameText( _dfontCancel, 654);

		TweenIn(gameObject.transform.parent.gameObject);
	}
	public void Init( Defines.STItems stItem, int iPopupType)
	{
		AMisc.SetTextDynamic( _dfontTitle, string.Format("{0} {1}",stItem._strItemName, AMiscGame.GetGameText(351)));	// "TXT_USE"

		switch( iPopupType)
		{
		case 1:	// BUFF_USE_POPUP_MSG1
			string[] strLifeTime = AMiscGame.GetGameText(55).Split(' ');	// "FEATURES_ITEM_LIFETIMESHORT"
			// Type 1 shows the description in red, then game text 351 and the second
			// space-separated word of game text 55.
			AMisc.SetTextDynamic( _dfontDescription, string.Format("<c:ff0000ff>{0}</c>\n{1} {2}", stItem._strItemDescription, AMiscGame.GetGameText(351), strLifeTime[1]));	// "TXT_USE"
			break;
		case 2:	// BUFF_REPLACE_POPUP_MSG1
			string strBuffReplaceMsg = AMiscGame.GetGameText(1043);
			AMisc.SetTextDynamic( _dfontDescription, string.Format( strBuffReplaceMsg, stItem._strItemName));
			break;
		case 3:	// BUFF_USE_OK_POPUP_MSG1
			string strBuffUseOKMsg = AMiscGame.GetGameText(1044);
			AMisc.SetTextDynamic( _dfontDescription, string.Format( strBuffUseOKMsg, stItem._strItemName));
			break;
		}

		AMiscGame.SetItem( "ChangeBuffsPopup/Popup/ItemIcon", stItem, 1f);
	}
	
    public override void TweenIn( GameObject goParent)
	{
		// Grows from 80% to full size over 0.5 seconds, with an overshoot.
		_goPopup.transform.localScale = new Vector3( 0.8f, 0.8f, 1.0f);
		iTween.ScaleTo(	_goPopup, iTween.Hash(	"x",1f,
												"y",1f,
												"easeType", iTween.EaseType.easeOutBack, 
												"time", 0.5f));
	}
	
	public override void Back()
	{
		TweenOut( gameObject.transform.parent.gameObject);
	}
	
	/// <summary>
	/// bDestroy is ignored here: after the 0.2 second shrink, OnTweenOutComplete always receives
	/// true.
	/// </summary>
	public override void TweenOut( GameObject goParent, bool bDestroy = true)
	{
		iTween.ScaleTo(	_goPopup, iTween.Hash(	"x", 0f,
												"y", 0f,
												"easeType", iTween.EaseType.easeInBack, 
												"time", 0.2f,
												"oncompletetarget", gameObject,
												"oncomplete", "OnTweenOutComplete",
												"oncompleteparams", true));
	}
	
	public override void OnTweenOutComplete( bool bDestroy)
	{
		base.OnTweenOutComplete(bDestroy);
		
		// The action runs after the base completion handling.
		if(_action != null)
			_action();
	}
}
