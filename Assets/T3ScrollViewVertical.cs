/*
 * Vertical scroll view that moves a content object by the vertical drag delta each frame, clamps
 * it between the view's own y and a top limit derived from the total content height, and mirrors
 * the offset onto an optional scroll bar sprite. Touch handlers record deltas and flags; Update
 * consumes them. On release a fast enough drag starts a one second cosine-eased inertia. Touches
 * outside the view rectangle drag a custom scroll bar instead. SetScrollHeight or SetToalHeight
 * must give the content height before scrolling does anything.
 */
using UnityEngine;

public class T3ScrollViewVertical : T3BaseScrollView {
	/// <summary>
	/// Built by SetCustomScrollBar: x and y hold the left and top edges, while width and height
	/// hold the right and bottom edges, not sizes.
	/// </summary>
	Rect	_rectScrollBar;

	/// <summary>
	/// Total content height; while it is below the view height, Update does not scroll.
	/// </summary>
	protected float	_fScrollHeightSum;
	protected float	_fLastDeltaY;

	public T3ScrollViewVertical()
	{
	}

	public override void Awake()
	{
		base.Awake ();
	}

	public override void Start()
	{
		base.Start ();
		AddListener ();
	}

	/// <summary>
	/// Stops drag and inertia and snaps the content back to the view's own y, the top of its range.
	/// </summary>
	public override void MoveDefaultPosition()
	{
		_bScroll = false;
		_bInertiaScroll = false;
		_goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, base.transform.localPosition.y, _goScroll.transform.localPosition.z);
		if( null != _spriteScrolBar )
		{
			_spriteScrolBar.transform.localPosition = _vec3ScrollBarDefault;
		}
	}

	/// <summary>
	/// A scroll lock discards any pending inertia.
	/// </summary>
	public override void Update()
	{
		base.Update ();

		if( _bScrollLock )
		{
			_fDeltaY = 0.0f;
			return;
		}

		float fSaveY = 0.0f;
		if( true == _bInertiaScroll )
		{
			_fDT += Time.deltaTime;

			float fLimitTime = 1.0f;
			if( fLimitTime < _fDT ) {			
				_fDeltaY = 0.0f;
				_fDT = 0.0f;
				_bInertiaScroll = false;
				return;
			}

			// Inertia decays as cosine over one second: with _fDeltaY 20, at 0.5 s each frame
			// moves 20 * 0.707, about 14.1, reaching 0 at 1 s.
			fSaveY = _fDeltaY * Mathf.Cos( (Mathf.PI / 2.0f) * _fDT / fLimitTime );
		}

		if( _bScroll || _bInertiaScroll )
		{
			if( height > _fScrollHeightSum ) {
				return;
			}

			float	fDelta = 0.0f;

			if( true == _bInertiaScroll )
				fDelta = fSaveY;
			else {
				// A drag delta is applied once and then cleared, so a frame without a new move
				// event does not move the content.
				fDelta = _vec2Delta.y;
				_vec2Delta = Vector2.zero;
			}


			_fLastDeltaY = fDelta;
			if( 0.0f != fDelta )
			{
				_goScroll.transform.Translate( 0.0f, fDelta, 0.0f );

				float fY = 0.0f;
				if( null != _spriteScrolBar )
				{
					if( 0.0f != _fScrollHeightSum )
					{
						// Maps content travel to bar travel: bar track 200, bar 40, content 500,
						// view 200 gives 160 / 300, about 0.53. Equal content and view heights
						// divide by zero, which is caught below.
						_fRaitoBar = ( _fScrollBarHeight - _spriteScrolBar.height) / ( _fScrollHeightSum - height);
						if(float.IsInfinity(_fRaitoBar))
						{
							_fRaitoBar = 0.0f;
						}
					}
					fY = _goScroll.transform.localPosition.y - this.transform.localPosition.y;
					_spriteScrolBar.gameObject.transform.localPosition = new Vector3( _spriteScrolBar.gameObject.transform.localPosition.x, _vec3ScrollBarDefault.y + -fY * _fRaitoBar, _spriteScrolBar.gameObject.transform.localPosition.z );
				}

				// Upper limit: content 500, view 200, own y 0 gives 300, the farthest the content
				// can be pushed up.
				float fGoHeight = _fScrollHeightSum - (height - base.transform.localPosition.y);
				// Below the start position: pin the content at the top and reset the bar.
				if( _goScroll.transform.localPosition.y < base.transform.localPosition.y )			//아래로 내려가면
				{
					_goScroll.transform.localPosition = new Vector3( _goScroll.transform.localPosition.x, base.transform.localPosition.y, _goScroll.transform.localPosition.z );
					if( true == _bScrollBar )
					{
						_spriteScrolBar.transform.localPosition = new Vector3( _spriteScrolBar.transform.localPosition.x, _vec3ScrollBarDefault.y, _spriteScrolBar.transform.localPosition.z );
					}
				}
				else if( _goScroll.transform.localPosition.y > fGoHeight )					//위로 올라가면
				{
					_goScroll.transform.localPosition = new Vector3( _goScroll.transform.localPosition.x, fGoHeight, _goScroll.transform.localPosition.z );
					if( true == _bScrollBar )
					{
						fY = _goScroll.transform.localPosition.y - this.transform.localPosition.y;
						_spriteScrolBar.gameObject.transform.localPosition = new Vector3( _spriteScrolBar.gameObject.transform.localPosition.x, _vec3ScrollBarDefault.y + -fY * _fRaitoBar, _spriteScrolBar.gameObject.transform.localPosition.z );
					}
				}
			}
		}
	}

	/// <summary>
	/// Recomputes the bar ratio and places the bar from the current content offset, for callers
	/// that move the content directly.
	/// </summary>
	public void MoveScrollBar()
	{
		if( null == _spriteScrolBar )
			return;

		if( 0.0f != _fScrollHeightSum )
		{
			_fRaitoBar = ( _fScrollBarHeight - _spriteScrolBar.height) / ( _fScrollHeightSum - height);
			if(float.IsInfinity(_fRaitoBar))
			{
				_fRaitoBar = 0.0f;
			}
		}
		float fY = _goScroll.transform.localPosition.y - this.transform.localPosition.y;
		_spriteScrolBar.gameObject.transform.localPosition = new Vector3( _spriteScrolBar.gameObject.transform.localPosition.x, _vec3ScrollBarDefault.y + -fY * _fRaitoBar, _spriteScrolBar.gameObject.transform.localPosition.z );
	}

	/// <summary>
	/// Sets the content height, returns the content to the top, and enables the bar only when the
	/// content is taller than the view.
	/// </summary>
	public void SetScrollHeight( float fHeight )
	{
		_fScrollHeightSum = fHeight;
		_goScroll.transform.localPosition = new Vector3( _goScroll.transform.localPosition.x, this.gameObject.transform.localPosition.y, _goScroll.transform.localPosition.z );
		if( null != _spriteScrolBar )
		{
			if( _fScrollHeightSum > height )
			{
				_spriteScrolBar.enabled = true;
				_spriteScrolBar.transform.localPosition = _vec3ScrollBarDefault;
			} else
			{
				_spriteScrolBar.enabled = false;
			}
		}
	}

	/// <summary>
	/// An empty name loads a default prefab. The bar is anchored mid-right, placed at the right
	/// edge of the content area and at z -1, and its track spans the full view height.
	/// </summary>
	public void SetScrollBar( string strScrollBarName = "" )
	{
		if( 0 == strScrollBarName.Length ) {
			strScrollBarName = "Prefab/sprEmpty";
		}

		_bScrollBar = true;

		GameObject go = ( GameObject )Instantiate( Resources.Load( strScrollBarName ) );
		_spriteScrolBar = go.GetComponent<exSprite>( );
		go.name = "ScrollBar";

		_spriteScrolBar.anchor = exPlane.Anchor.MidRight;

		Transform transParent = _goScroll.transform.parent.transform;
		_vec3Temp = new Vector3(_goScroll.transform.localPosition.x + ( width - _spriteScrolBar.width ) * 0.5f, go.transform.localPosition.y + transParent.localPosition.y + ( height - _spriteScrolBar.height ) * 0.5f, -1 );
		SetParent( go, transParent.gameObject, _vec3Temp );

		_fScrollBarHeight = height;
		_vec3ScrollBarDefault = go.transform.localPosition;
	}

	/// <summary>
	/// A null goBar removes the current bar: it destroys its object and unregisters it from the
	/// root's button manager. Otherwise the given object becomes the bar and is registered so it
	/// receives touches.
	/// </summary>
	public void SetCustomScrollBar( GameObject goBar = null, float fScrollHeight = 0, Rect rectInTouch = new Rect() )
	{
		if( null != goBar )
		{
			_bScrollBar = true;
			_bCustomScrollBar = true;
			_spriteScrolBar = goBar.GetComponent<exSprite>();
		
			_fScrollBarHeight = fScrollHeight;
			_rectScrollBar = new Rect( rectInTouch.x, rectInTouch.y, rectInTouch.x + rectInTouch.width, rectInTouch.y - rectInTouch.height );
			_vec3ScrollBarDefault = _spriteScrolBar.transform.localPosition;

			if( null != _goRoot )
			{
				T3ButtonManager com = ( ( SRoot )_goRoot.GetComponent<SRoot>() ).GetComponent<T3ButtonManager>();
				com.AddButtonListener( goBar.GetComponent<T3BaseButton>() );
			}
		}
		else
		{
			_bScrollBar = false;
			_bCustomScrollBar = false;
			if( null != _spriteScrolBar )
			{
				Destroy(_spriteScrolBar.gameObject);

				if( null != _goRoot )
				{
					T3ButtonManager com = ( ( SRoot )_goRoot.GetComponent<SRoot>() ).GetComponent<T3ButtonManager>();
					if( null != _spriteScrolBar )
					{
						com.RemoveButtonListener ( _spriteScrolBar.GetComponent<T3BaseButton>() );
					}
				}
			}
		}

	}

	/// <summary>
	/// Shows or hides the bar by activating its GameObject; it needs a bar set beforehand.
	/// </summary>
	public void SetToalHeight( float fHeight )
	{
		_fScrollHeightSum = fHeight;

		if( _fScrollHeightSum < height ) {		//스크롤 할 필요 없에짐 - 숨기자
			_spriteScrolBar.gameObject.SetActive( false );
		} else {
			_spriteScrolBar.gameObject.SetActive( true );
		}

	}

	/// <summary>
	/// Dragging the bar only applies within its horizontal span. The y is clamped between top and
	/// bottom, and the ratio runs from 0 at the top to 1 at the bottom; with top 100 and bottom
	/// -100, y 0 gives 0.5.
	/// </summary>
	private void MoveScrollBar( Vector2 vec2Hit )
	{
		if( false == _bScrollBar ) {
			return;
		}

		if( _rectScrollBar.x < vec2Hit.x && _rectScrollBar.width > vec2Hit.x )
		{
			float fClampY = Mathf.Clamp( vec2Hit.y, _rectScrollBar.height, _rectScrollBar.y );
			_spriteScrolBar.transform.position = new Vector3( _spriteScrolBar.transform.position.x, fClampY, _spriteScrolBar.transform.position.z );
			_fScrollBarRatio = (fClampY - _rectScrollBar.y ) / ( _rectScrollBar.height - _rectScrollBar.y );
			_bScrollBarMoving = true;
		}

	}

	public override void OnTouchDownInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera )
	{
		float fLeft, fRight, fTop, fBottom;
		Vector2 vec2Pos = ( Vector2 )base.transform.position;
		// The hit rectangle depends on the anchor: CENTER centers it on the position, TOP centers
		// it horizontally with its top at the position, and anything else puts the top-left corner
		// at the position.
		if( T3BaseScrollView.eANCHOR.CENTER == _eAnchor ) {
			fLeft = vec2Pos.x - width/2.0f;
			fRight = vec2Pos.x + width/2.0f;
			fTop = vec2Pos.y + height/2.0f;
			fBottom = vec2Pos.y - height/2.0f;
		} else if( T3BaseScrollView.eANCHOR.TOP == _eAnchor ) {
			fLeft = vec2Pos.x - width/2.0f;
			fRight = vec2Pos.x + width/2.0f;
			fTop = vec2Pos.y;
			fBottom = vec2Pos.y - height;
		} else {
			fLeft = vec2Pos.x;
			fRight = vec2Pos.x + width ;
			fTop = vec2Pos.y;
			fBottom = vec2Pos.y - height;
		}
	
		if( vec2Hit.x >= fLeft && vec2Hit.x <= fRight && vec2Hit.y <= fTop && vec2Hit.y >= fBottom  )
		{
			_bInSide = true;
		}
		else
		{
			// A press outside the view is treated as a press on the custom scroll bar.
			_bInSide = false;
			MoveScrollBar( vec2Hit );
			return;
		}

		// A press inside resets all drag and inertia state, so a new touch stops any running
		// inertia.
		_fDT = 0.0f;
		_fDeltaY = 0.0f;
		_vec2Touch = vec2Hit;
		_vec2TouchLast = _vec2Touch;
		_vec2Delta = Vector2.zero;
		_vec2DeltaInertia = _vec2Delta;
		
		_bScroll = false;
		_bInertiaScroll = false;
		_flastTime = Time.time + TIME_JUDGE_SCROLL;
	}

	public override void OnTouchUpInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera )
	{
		if( false == _bInSide ) {
			return;
		}

		if( _bScroll ) {	//관성 문제 해결

			_vec2Delta = vec2Hit - _vec2TouchLast;
			_vec2TouchLast = vec2Hit;

			_fLastDeltaY = _vec2DeltaInertia.y;

			// Only a last move delta above 5 units starts inertia, scaled by SCROLL_SENSITIVITY;
			// slower releases just stop.
			if( 5.0f < Mathf.Abs(_vec2DeltaInertia.y) )
			{
				_fDeltaY = _vec2DeltaInertia.y * SCROLL_SENSITIVITY;
				_bInertiaScroll = true;
			}
		}

		_bScroll = false;
	}

	public override void OnTouchMoveInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera )
	{
		if( false == _bInSide ) {
			MoveScrollBar( vec2Hit );
			return;
		}

		// With _bOnScroll off, moves inside the view are ignored.
		if( false == _bOnScroll )
		{
			return;
		}

		if( false == _bScroll ) {
			// Any change from the press point, even a tiny one, turns the touch into a scroll.
			if( (_vec2Touch.x != vec2Hit.x )
				|| ( _vec2Touch.y != vec2Hit.y ) )
			{
				_bScroll = true;
			}
		}

		if( true == _bScroll )
		{
			_vec2Delta = vec2Hit - _vec2TouchLast;
			// Kept apart from _vec2Delta, which Update clears, so the release handler still sees
			// the last drag speed.
			_vec2DeltaInertia = new Vector2( _vec2Delta.x,_vec2Delta.y );
			_vec2TouchLast = vec2Hit;
		}		
	}

}
