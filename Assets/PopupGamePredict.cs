/*
 * Popup that lets the player predict a match as a win, draw or loss and sends the choice to the
 * cache service. PreStart reads the game id, schedule id, game type and preselected result from
 * its parameters. It then fills the texts, highlights the preselected button and scales the popup
 * in. Touching a result button moves the highlight; the OK button sends the request and scales the
 * popup out. While the popup is open, MPGame._this._bOneTouch is false, and it returns to true
 * only when the closing tween completes.
 */
using UnityEngine;
//--------------------------------------------------------------------------------------------------------------
public class PopupGamePredict : PopupScene
{
	public enum E_REQUEST
	{
		MATCH_PREDICT = 1,
	}

	public GameObject _goPopup;
	public T3DynamicFont _fontTitle;
	public T3DynamicFont _fontDesc1;
	public T3DynamicFont _fontDesc2;
	public T3DynamicFont _fontDesc3;
	public T3DynamicFont _fontReward;
	public T3DynamicFont _dfontOK;
	public exSprite _sprReward;
	public T3Button _btnWin;
	public T3Button _btnDraw;
	public T3Button _btnLose;
	public T3SpriteButton _btnOK;

	/// <summary>
	/// Button currently shown as selected, kept so the next choice can switch it off.
	/// </summary>
	T3Button _btnLast;

	int _iGamesId;
	int _iScheduleId;
	int _iGamesType;
	Defines.E_MATCH_RESULT _eSelect;

	//--------------------------------------------------------------------------------------------------------------
	public static void InstantiatePrefab( GameObject goParent, int iGamesId, int iScheduleId, int iGamesType, int iSelect )
	{
		// The four values reach PreStart in this order as aoParam[0] to aoParam[3].
		SMainMenu._this.AddSubScene( goParent, "Prefab/Match/GamePredict", iGamesId, iScheduleId, iGamesType, iSelect );
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void TweenIn( GameObject goParent )
	{
		// Locks touch on this popup; the 0.03 s scale tween then calls OnTweenInComplete on this
		// object when it finishes.
		_bLockTouch = true;

		MPGame._this._bOneTouch = false;
		_goPopup.transform.localScale = new Vector3( 0.0f, 0.0f, 1.0f );
		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeInQuart, "time", 0.03f, "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true ) );

	}
	//----------------------------------------------------------------------------------------
	public override void OnTweenInComplete( bool bChild )
	{
		base.OnTweenInComplete(bChild);
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void TweenOut( GameObject goParent, bool bDestroy=true )
	{
		iTween.ScaleTo( _goPopup, iTween.Hash( "x", 0.0f, "y", 0.0f, "easeType", iTween.EaseType.easeOutQuart, "time", 0.03f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true ) );
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void OnTweenOutComplete( bool bDestroy )
	{
		MPGame._this._bOneTouch = true;
		base.OnTweenOutComplete( bDestroy );
	}
	//--------------------------------------------------------------------------------------------------------------
	protected override void PreStart( object[] aoParam )
	{
		base.PreStart( aoParam );

		_iGamesId = (int)aoParam[0];
		_iScheduleId = (int)aoParam[1];
		_iGamesType = (int)aoParam[2];
		// The int is cast to the enum by its numeric value.
		_eSelect = (Defines.E_MATCH_RESULT)(int)aoParam[3];

		// 메세지 
		AMiscGame.SetGameText( _fontTitle, 1024 );		// 경기 결과를 예상해보세요!
		AMiscGame.SetGameText( _fontDesc1, 1025 );		// 적중시
		AMiscGame.SetGameText( _fontDesc2, 1026 );		// 1DIA+20GP
		// Centres the reward line on the first description: x is half of desc1's width minus half
		// of desc2's width, so widths of 200 and 80 give x 60.
		int iDesc2X = (int)( _fontDesc1.GetLineWidth() *0.5f )-(int)( _fontDesc2.GetLineWidth() *0.5f );
		_fontDesc2.transform.localPosition = new Vector3( iDesc2X, _fontDesc2.transform.localPosition.y, _fontDesc2.transform.localPosition.z );
		AMiscGame.SetGameText( _fontDesc3, 1027 );		// 보상받기

		AMiscGame.SetGameText( _dfontOK, 572 );		// 확인

		// The reward icon uses a plain image or an atlas entry, depending on how the sprite is set
		// up.
		if( _sprReward.useAtlas == false)	AMisc.SetImage( _sprReward, "Images/Home/home_top_sp", false );
		else	AMisc.SetAtlasImage( _sprReward, "atlas_top_sp" );
		AMisc.SetTextDynamic( _fontReward, T3Lua.GetString("GAMEPREDICT_REWARD"));

		// 버튼 승/무/패
		if( StringData.dicGameText.ContainsKey( 1028 ) )	_btnWin.SetText( "font", StringData.dicGameText[1028].GetDesc() );
		if( StringData.dicGameText.ContainsKey( 1029 ) )	_btnDraw.SetText( "font", StringData.dicGameText[1029].GetDesc() );
		if( StringData.dicGameText.ContainsKey( 1030 ) )	_btnLose.SetText( "font", StringData.dicGameText[1030].GetDesc() );

		Debug.Log("_eSelect ************  " + _eSelect );

		switch( _eSelect )
		{
		// NONE means no earlier prediction, so WIN is preselected and also stored in _eSelect,
		// which is what OK would then send.
		case Defines.E_MATCH_RESULT.NONE:
		case Defines.E_MATCH_RESULT.WIN :
			_eSelect = Defines.E_MATCH_RESULT.WIN;
		// btn on
			SetOnOff( ref _btnWin, true );
			_btnLast = _btnWin;
			break;
		case Defines.E_MATCH_RESULT.DRAW :
			SetOnOff( ref _btnDraw, true );
			_btnLast = _btnDraw;
			break;
		case Defines.E_MATCH_RESULT.LOSE :
			SetOnOff( ref _btnLose, true );
			_btnLast = _btnLose;
			break;
		}
		TweenIn( gameObject.transform.parent.gameObject );
	}
	//--------------------------------------------------------------------------------------------------------------
	void SetOnOff( ref T3Button button, bool bOn )
	{
		// The down image marks the selected button and the up image an unselected one.
		if( bOn )
		{
			button.SetImage( "Images/Match/predict/btn_down", string.Empty, string.Empty );
		}
		else
		{
			button.SetImage( "Images/Match/predict/btn_up", string.Empty, string.Empty );
		}
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void Request( int iRequestState, params object[] aParam )
	{
		base.Request( iRequestState, aParam );

		// When offline, nothing is sent and no progress indicator is shown, though base.Request
		// has already run.
		if( false == BaseScene._loginNet._socket.IsConnected() )
		{
			return;
		}

		// Shows the progress indicator before sending; this method does not hide it.
		AMisc.Progress( true, true, -1 );

		E_REQUEST eRequest = (E_REQUEST)iRequestState;
		switch(eRequest)
		{

		// aParam must hold the game id, schedule id and game type as int and the choice as a byte,
		// matching the unboxing casts.
		case E_REQUEST.MATCH_PREDICT :
			{
				// 경기결과예측 저장
				BaseScene._loginNet._kProxyCache.RequestSimpleToTo( Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (int)aParam[2], (byte)aParam[3] );
			}
			break;
		}
	}
	//--------------------------------------------------------------------------------------------------------------
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		// Touches are ignored while loading runs.
		if( T3Loading.IsRun() )
		{
			return;
		}

		switch( button.iTag )
		{
		case 7991 :
			// Sends the current selection and closes at once, without waiting for a reply.
			Request( (int)E_REQUEST.MATCH_PREDICT, _iGamesId, _iScheduleId, _iGamesType, (byte)_eSelect );
			TweenOut( null );
			break;
		case 7992 :
			// Each result button unhighlights the last one, becomes _btnLast and is highlighted;
			// touching the already selected button ends with it still highlighted.
			SetOnOff( ref _btnLast, false );
			_btnLast = (T3Button)button;
			SetOnOff( ref _btnLast, true );
			_eSelect = Defines.E_MATCH_RESULT.WIN;
			break;
		case 7993 :
			SetOnOff( ref _btnLast, false );
			_btnLast = (T3Button)button;
			SetOnOff( ref _btnLast, true );
			_eSelect = Defines.E_MATCH_RESULT.DRAW;
			break;
		case 7994 :
			SetOnOff( ref _btnLast, false );
			_btnLast = (T3Button)button;
			SetOnOff( ref _btnLast, true );
			_eSelect = Defines.E_MATCH_RESULT.LOSE;
			break;
		}
	}
}
