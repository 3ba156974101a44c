/*
 * Shows a singleton popup with one tour entry's details (team name, emblem, reward item, fund and
 * point values, start-button label) placed beside that entry's object. InstantiatePrefab builds
 * and parents the popup and hands over the tour record through SetPreStartParams. PreStart stores
 * the record and calls TweenIn, which places the panel and arrow, fills the fields and scales the
 * panel in. Back goes through TweenOut, whose shrink tween ends in OnTweenOutComplete; that parks
 * the popup, blanks fields and clears STour's selected tour.
 */
using UnityEngine;

public class TourPopup : T3Popup
{
	/// <summary>
	/// Set in Awake; while it is non-null, InstantiatePrefab returns null instead of building a
	/// second popup, so callers must handle null.
	/// </summary>
	public static TourPopup _this;
	/// <summary>
	/// Caches the instantiated copy, not the loaded resource, so later calls reparent the same
	/// object.
	/// </summary>
	public static GameObject _goPrefab;

	public GameObject	_goTourPopup;
	public T3DynamicFont _dfontHomeTeamName;
	public exSprite		_sprHomeEmblem;
	public T3DynamicFont _dfontItemName;
	public T3DynamicFont _dfontFP;
	public T3DynamicFont _dfontDP;
	public exSprite _sprGet;

	public exSprite		_sprArrow;
	
	public T3BaseButton _btnPopupBack;

	STour.STTour _stTour;

	public T3BaseButton	_btnStart;
	public T3DynamicFont _dfontStart;
	public T3DynamicFont _dfontReward;
	public T3DynamicFont _dfontReward2;

	public static TourPopup InstantiatePrefab( GameObject goParent, params object [] aParam )
	{
		if( null != _this )
			return null;
		
		if( null == _goPrefab ) _goPrefab = Instantiate( Resources.Load( "Prefab/Tour/TourPopup" ) ) as GameObject;
		SetParent( _goPrefab, goParent );
		TourPopup	_component	= _goPrefab.GetComponent<TourPopup>();
		_component.SetPreStartParams( aParam );
		
		_component._bAbleHardBackButton = true;
		_component._bAbleBackScene		= true;
		return _component;
	}
	
	public override void Awake()
	{
		base.Awake();
		_this = this;
		AMiscGame.SetGameText( _dfontReward, 533 );
		AMiscGame.SetGameText( _dfontReward2, 534 );
		SMainMenu._this.AddPopup( _this );
	}
	
	protected override void PreStart( object [] aoParam )
	{
		base.PreStart( aoParam );
		// aoParam[0] must be an STour.STTour; it is stored before TweenIn because TweenIn reads
		// its _go and _stWorldTour at once.
		_stTour = (STour.STTour)aoParam[0];
		TweenIn( gameObject.transform.parent.gameObject );
	}
	
	public override void Back()
	{
		TweenOut( gameObject.transform.parent.gameObject );
	}
	
	public override void TweenOut( GameObject goParent, bool bDestroy = true )
	{
		// The loading indicator stays on for the 0.2 s shrink to 0.2 scale; OnTweenOutComplete
		// switches it off.
		T3Loading.SetRun( true );
		iTween.ScaleTo( _goTourPopup, iTween.Hash( "x", 0.2f, "y", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeInBack, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true ));
	}
	
	public override void OnTweenOutComplete( bool bDestroy )
	{
		T3Loading.SetRun( false );
		
		// Parks the popup at y=1000 and blanks the text, emblem and item icon so the next TweenIn
		// starts from empty values.
		transform.localPosition = new Vector3( 0f, 1000f, -20f );
		AMisc.SetTextDynamic( _dfontHomeTeamName, string.Empty );
		AMisc.SetImage( _sprHomeEmblem, AMiscGame._texTrans, false );
		AMiscGame.SetItem( "TourPopup/popup/ItemIcon", null, 1f );
		AMisc.SetTextDynamic( _dfontItemName, string.Empty );
		AMisc.SetTextDynamic( _dfontFP, string.Empty );
		AMisc.SetTextDynamic( _dfontDP, string.Empty );

		if( null != STour._this ) STour._this._stTour = null;
		
		base.OnTweenOutComplete( bDestroy );
	}
	
	public override void TweenIn( GameObject goParent )
	{
		transform.localPosition = new Vector3( 0f, 0f, transform.localPosition.z );
		
		// Clamps the panel's x to the range -300..310, e.g. an entry at x=-420 gives -300 and one
		// at x=400 gives 310.
		float	fX	= _stTour._go.transform.localPosition.x;
		if( fX < -300f ) fX = -300f;
		if( 310f < fX ) fX = 310f;
		
		// The panel sits 160 below the entry unless that is under -140, then it moves 280 up, e.g.
		// entry y=0 gives -160, which becomes 120; entry y=50 gives -110 and stays.
		float	fY	= _stTour._go.transform.localPosition.y - 160;
		if( fY < -140 ) fY += 280;

		// On tutorial step 1 the panel goes to a fixed (200, 100) and the arrow is hidden.
		if( 1 == _stTour._iStep && STutorial.IsRun() ) {
			fX = 200f;
			fY = 100f;
			_sprArrow.gameObject.SetActive( false );
		}
		else
			_sprArrow.gameObject.SetActive( true );
		

		_goTourPopup.transform.localPosition = new Vector3( fX, fY, -20f );
		
		AMisc.SetTextDynamic( _dfontHomeTeamName, _stTour._stWorldTour._strTeamName );
		AMisc.SetImageByWeb( _sprHomeEmblem.gameObject, string.Format( "emb{0}", _stTour._stWorldTour._iEmblem ), "emblem" );
		// When no item matches the id, the icon is cleared and the raw id is shown as the name.
		Defines.STItems	stItems	= SharedData.listItems.Find( (Defines.STItems element) => element._iItemID == _stTour._stWorldTour._iItemID );
		if( null != stItems ) {
			AMiscGame.SetItem( "TourPopup/popup/ItemIcon", stItems, 0.7f);
			AMisc.SetTextDynamic( _dfontItemName, stItems._strItemName );	
		} else {
			AMiscGame.SetItem( "TourPopup/popup/ItemIcon", null, 1f );
			AMisc.SetTextDynamic( _dfontItemName, _stTour._stWorldTour._iItemID.ToString() );	
		}
		
		// An iWtInfo of 1 shows the completed stamp; any other value shows the transparent
		// texture.
		if( 1 == _stTour._stWorldTour.iWtInfo )
			AMisc.SetImage( _sprGet, "Images/Home/home_box_complete", false );
		else
			AMisc.SetImage( _sprGet, AMiscGame._texTrans, false );
		
		// "n0" gives whole numbers with group separators, e.g. 12500 becomes "12,500" in cultures
		// that use commas.
		AMisc.SetTextDynamic( _dfontFP, _stTour._stWorldTour._iFund.ToString("n0") );
		AMisc.SetTextDynamic( _dfontDP, _stTour._stWorldTour._iDPoint.ToString("n0") );
		
		// PLAY, COMPLETE_PLAY, READY and COMPLETE_OPEN do not call SetEnable, so the button keeps
		// whatever enabled state it already had.
		switch( _stTour._eTourType ) {
			case STour.E_TOUR_TYPE.E_TOUR_NONE:
			case STour.E_TOUR_TYPE.E_TOUR_CLOSE:
				_btnStart.SetEnable( false );
				AMiscGame.SetGameText( _dfontStart, 616 );
			break;
			case STour.E_TOUR_TYPE.E_TOUR_OPEN:
				_btnStart.SetEnable( true );
				AMiscGame.SetGameText( _dfontStart, 531 );
			break;
			case STour.E_TOUR_TYPE.E_TOUR_PLAY:
			case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_PLAY:
				_btnStart.SetImage( "Images/Schedule/schedule_lang_type_play_n", "Images/Schedule/schedule_lang_type_play_p", string.Empty );
				AMiscGame.SetGameText( _dfontStart, 532 );
			break;
			case STour.E_TOUR_TYPE.E_TOUR_READY:
				_btnStart.SetImage( "Images/Schedule/schedule_lang_type_ready_n", "Images/Schedule/schedule_lang_type_ready_p", string.Empty );
				AMiscGame.SetGameText( _dfontStart, 618 );
			break;
			case STour.E_TOUR_TYPE.E_TOUR_COMPLETE:
				_btnStart.SetEnable( false );
				AMiscGame.SetGameText( _dfontStart, 615 );
			break;
			
			case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_OPEN:
				AMiscGame.SetGameText( _dfontStart, 1524 );
			break;
		}
		
		// The arrow's world x is the entry's world x minus 10; an entry above local y 50 gets the
		// arrow at local y 134 with upward sprites, otherwise at -116 with downward ones.
		fX	= _stTour._go.transform.position.x - 10;
		if( 50 < _stTour._go.transform.localPosition.y ) 
		{
			_sprArrow.gameObject.transform.localPosition = new Vector3( _sprArrow.gameObject.transform.localPosition.x, 134, _sprArrow.gameObject.transform.localPosition.z );
			_sprArrow.gameObject.transform.position		 = new Vector3( fX, _sprArrow.gameObject.transform.position.y, _sprArrow.gameObject.transform.position.z );

			// Local x is read after the world x is set; past 47 the second sprite variant is used
			// and the arrow shifts 20 more in world x.
			if( 47 < _sprArrow.gameObject.transform.localPosition.x ) {
				if(false == _sprArrow.useAtlas)
					AMisc.SetImage( _sprArrow, "Images/Tour/tour_arrow_u2", false );
				else 
					AMisc.SetAtlasImage( _sprArrow, "tour_arrow_u2" );
				_sprArrow.gameObject.transform.position		 = new Vector3( _sprArrow.gameObject.transform.position.x + 20, _sprArrow.gameObject.transform.position.y, _sprArrow.gameObject.transform.position.z );
			}
			else {
				if(false == _sprArrow.useAtlas)
					AMisc.SetImage( _sprArrow, "Images/Tour/tour_arrow_u1", false );
				else
					AMisc.SetAtlasImage( _sprArrow, "tour_arrow_u1" );
			}
		}
		else {
			_sprArrow.gameObject.transform.localPosition = new Vector3( _sprArrow.gameObject.transform.localPosition.x, -116, _sprArrow.gameObject.transform.localPosition.z );
			_sprArrow.gameObject.transform.position		 = new Vector3( fX, _sprArrow.gameObject.transform.position.y, _sprArrow.gameObject.transform.position.z );

			if( 47 < _sprArrow.gameObject.transform.localPosition.x ) {
				if(false == _sprArrow.useAtlas) 
					AMisc.SetImage( _sprArrow, "Images/Tour/tour_arrow_b2", false );
				else
					AMisc.SetAtlasImage( _sprArrow, "tour_arrow_b2" );
				_sprArrow.gameObject.transform.position		 = new Vector3( _sprArrow.gameObject.transform.position.x + 20, _sprArrow.gameObject.transform.position.y, _sprArrow.gameObject.transform.position.z );
			}
			else {
				if(false == _sprArrow.useAtlas)
					AMisc.SetImage( _sprArrow, "Images/Tour/tour_arrow_b1", false );
				else
					AMisc.SetAtlasImage( _sprArrow, "tour_arrow_b1" );
			}
		}
		// The panel starts at 0.8 scale and eases back to 1 with a slight overshoot over 0.2 s.
		_goTourPopup.transform.localScale = new Vector3(0.8f,0.8f,1);
		iTween.ScaleTo( _goTourPopup, iTween.Hash( "x", 1f, "y", 1f, "islocal", true, "easeType", iTween.EaseType.easeOutBack, "time", 0.2f, "oncompletetarget", gameObject ));

	}
}
