/*
 * Horizontal-only scroll view with an optional scrollbar. Touch handling follows the two-axis view
 * but tracks only x, and moves are not gated by _bOnScroll. Update applies the drag or eased
 * inertia step to the "Scroll" content, moves the scrollbar in proportion and clamps the content
 * between a left and a right limit. SetScrollBar builds a bar from a prefab, while
 * SetCustomScrollBar takes an existing object and registers its button with T3ButtonManager.
 */
using UnityEngine;

public class T3ScrollViewHorizon : T3BaseScrollView
{
	public float _fScrollWidthSum;
	
	public T3ScrollViewHorizon()
	{
	}

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();
		AddListener();
	}

	public override void Update()
	{
		base.Update();
		
		float fInertiaX = 0.0f;
		
		if( _bInertiaScroll )
		{
			_fDT += Time.deltaTime;

			float fTime = 1.0f;

			// Once inertia has run for fTime, drag and inertia state is cleared and _flastTime is
			// moved TIME_JUDGE_SCROLL ahead.
			if( _fDT > fTime )
			{
				_fDT = 0.0f;

				_fDeltaX = 0.0f;
				
				_vec2Delta = Vector2.zero;
				_vec2DeltaInertia = _vec2Delta;

				_bScroll = false;
				_bInertiaScroll = false;
				_flastTime = Time.time + TIME_JUDGE_SCROLL;
				return;
			}
			
			// Uses the same quarter-cosine easing as the two-axis view: the step falls from
			// _fDeltaX to zero over one second.
			fInertiaX = _fDeltaX * Mathf.Cos( 1.5707964f * _fDT / fTime );

		}	
		
		if( _bScroll ||
			_bInertiaScroll )
		{
			// Content narrower than the view does not scroll.
			if( width > _fScrollWidthSum )
			{
				return;
			}
			
			float fDeltaX = 0.0f;
			if( _bInertiaScroll )
			{
				fDeltaX = fInertiaX;
			}
			else
			{
				fDeltaX = _vec2Delta.x;
				_vec2Delta = Vector2.zero;
			}

			
			if( 0.0f != fDeltaX )
			{
				_goScroll.transform.Translate( fDeltaX, 0.0f, 0.0f );

				float fPos = 0.0f;
				float fScrollBarPosX = 0.0f;
				if( null != _spriteScrolBar )
				{
					fScrollBarPosX = _vec3ScrollBarDefault.x;

					if( 0.0f != _fScrollWidthSum )
					{
						// Bar travel per unit of content travel: a 600 track, a 100-wide bar,
						// 1000-wide content and a 600-wide view give 500 / 400 = 1.25.
						_fRaitoBar = ( _fScrollBarWidth - _spriteScrolBar.width ) / ( _fScrollWidthSum - width );
					}
					
					// The bar moves opposite to the content: content 200 left of the view (fPos =
					// -200) puts the bar 250 right of its default position at that ratio.
					fPos			= _goScroll.transform.position.x - base.transform.position.x;
					_vec3Temp.Set( fScrollBarPosX + ( -fPos * _fRaitoBar ), _spriteScrolBar.gameObject.transform.position.y, _spriteScrolBar.gameObject.transform.position.z );
					_spriteScrolBar.gameObject.transform.position = _vec3Temp;
				}
				
				// Right limit for the content's local x. Content 1000 wide and a view 600 wide at
				// x = 0 give -400, and the left limit below is the view's x, so local x stays
				// within -400 to 0.
				float fLimistWidth		= -_fScrollWidthSum + ( width - base.transform.position.x );

				_fTotalDeltaX = _goScroll.transform.localPosition.x;

				if( _fTotalDeltaX < fLimistWidth )
				{
					// 맨 오른쪽
					_fTotalDeltaX = fLimistWidth;
					_vec3Temp.Set( _fTotalDeltaX, _goScroll.transform.localPosition.y, _goScroll.transform.localPosition.z );
					_goScroll.transform.localPosition = _vec3Temp;

					// At the right end the bar's local x is set to the stored default x.
					if( _bScrollBar )
					{
						_vec3Temp.Set( fScrollBarPosX, _spriteScrolBar.transform.localPosition.y, _spriteScrolBar.transform.localPosition.z );
						_spriteScrolBar.transform.localPosition = _vec3Temp;
					}
				}
				else if( _fTotalDeltaX > base.transform.position.x )
				{
					// 맨 왼쪽
					_fTotalDeltaX = base.transform.position.x;
					_vec3Temp.Set( _fTotalDeltaX, _goScroll.transform.localPosition.y, _goScroll.transform.localPosition.z );
					_goScroll.transform.localPosition = _vec3Temp;

					if( _bScrollBar )
					{
						fPos = _goScroll.transform.localPosition.x - base.transform.position.x;
						_vec3Temp.Set( fScrollBarPosX + ( -fPos * _fRaitoBar ), _spriteScrolBar.gameObject.transform.localPosition.y, _spriteScrolBar.gameObject.transform.localPosition.z );
						_spriteScrolBar.gameObject.transform.localPosition = _vec3Temp;
					}
				}
			}
		}
	}

	public void SetScrollBar( string strScrollBarName = "" )
	{

		// Only the name's length is checked; any non-empty string builds the bar from
		// "Prefab/sprEmpty".
		if( 0 != strScrollBarName.Length )
		{
			_bScrollBar = true;

			GameObject goTempBar = (GameObject)GameObject.Instantiate( Resources.Load( "Prefab/sprEmpty" ) );

			_spriteScrolBar = goTempBar.GetComponent< exSprite >();
			_spriteScrolBar.anchor = exPlane.Anchor.MidRight;

			goTempBar.name = "ScrollBar";
			// Offset from the content root by half of the view size minus the bar size on each
			// axis, at z = -1.
			_vec3Temp.Set( _goScroll.transform.localPosition.x + ( width - _spriteScrolBar.width ) * 0.5f, _goScroll.transform.localPosition.y + ( height - _spriteScrolBar.height ) * 0.5f, -1.0f );
			SetParent( goTempBar, _goScroll, _vec3Temp );

			// The track spans the whole view width, and the bar's world position is stored as the
			// zero point for later offsets.
			_fScrollBarWidth = width;
			_vec3ScrollBarDefault = goTempBar.transform.position;
		}
		else
		{
			_bScrollBar = false;
			if( null != _spriteScrolBar )
			{
				GameObject.Destroy( _spriteScrolBar.gameObject );
			}
		}
	}

	public void SetCustomScrollBar( GameObject goBar = null, float fScrollWidth = 0 )
	{
		if( null != goBar )
		{
			_bScrollBar = true;
			_bCustomScrollBar = true;
			_spriteScrolBar = goBar.GetComponent< exSprite >();
			// fScrollWidth becomes the track length used in the ratio.
			_fScrollBarWidth = fScrollWidth;
			_vec3ScrollBarDefault = _spriteScrolBar.transform.position;
			
			GameObject goRoot = GameObject.Find( "SRoot" );
			if( null != goRoot )
			{
				// The bar's T3BaseButton is added to the manager's button listeners, and the base
				// OnDestroy removes it again.
				T3ButtonManager buttonManager = goRoot.GetComponent< SRoot >().GetComponent< T3ButtonManager >();
				buttonManager.AddButtonListener( goBar.GetComponent< T3BaseButton >() );
			}
		}
		else
		{
			_bScrollBar = false;
			_bCustomScrollBar = false;
			if( null != _spriteScrolBar )
			{
				GameObject.Destroy( _spriteScrolBar.gameObject );
				
				GameObject goRoot = GameObject.Find( "SRoot" );
				if( null != goRoot )
				{
					T3ButtonManager buttonManager = goRoot.GetComponent< SRoot >().GetComponent< T3ButtonManager >();
					if( null != _spriteScrolBar )
					{
						buttonManager.RemoveButtonListener( _spriteScrolBar.GetComponent< T3BaseButton >() );
					}
				}
			}
		}
	}

	public override void OnTouchDownInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera )
	{
		Rect rect2D = new Rect();
		Vector2 vecPos = base.transform.position;
		if( eANCHOR.CENTER == _eAnchor )
		{
			rect2D.xMin = vecPos.x  - ( width * 0.5f );
			rect2D.xMax = vecPos.x  + ( width * 0.5f );
			rect2D.yMax = vecPos.y  + ( height * 0.5f );
			rect2D.yMin = vecPos.y  - ( height * 0.5f );
		}
		else if( eANCHOR.TOP == _eAnchor )
		{
			rect2D.xMin = vecPos.x  - ( width * 0.5f );
			rect2D.xMax = vecPos.x  + ( width * 0.5f );
			rect2D.yMax = vecPos.y;
			rect2D.yMin = vecPos.y - height;
		}
		else
		{
			rect2D.xMin = vecPos.x;
			rect2D.xMax = vecPos.x + width;
			rect2D.yMax = vecPos.y;
			rect2D.yMin = vecPos.y - height;
		}
		
		if( vec2Hit.x >= rect2D.xMin &&
		    vec2Hit.x <= rect2D.xMax && 
		    vec2Hit.y <= rect2D.yMax &&
		    vec2Hit.y >= rect2D.yMin )
		{
			_bInSide = true;
		}
		else
		{
			
			_bInSide = false;
			return;
		}
		
		_fDT = 0.0f;
		_fDeltaX = 0.0f;
		
		_vec2Touch = vec2Hit;
		_vec2TouchLast = _vec2Touch;
		_vec2Delta = Vector2.zero;
		_vec2DeltaInertia = _vec2Delta;

		_bScroll = false;
		_bInertiaScroll = false;
		_flastTime = Time.time + TIME_JUDGE_SCROLL;
	}
	
	public override void OnTouchUpInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
		if( _bInSide == false )
		{	
			return;
		}
		// Release neither applies a final step nor checks _bScroll; inertia starts whenever the
		// last recorded move was larger than 5 units in x.
		if( Mathf.Abs( _vec2DeltaInertia.x ) > 5.0f )
		{
			_fDeltaX = _vec2DeltaInertia.x * SCROLL_SENSITIVITY;
			_bInertiaScroll = true;
		}

		_bScroll = false;
	}
	
	public override void OnTouchMoveInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
		if( false == _bInSide )
		{
			return;
		}
		
		// 스크롤 판정
		if( !_bScroll )
		{
			bool bDelta = true;
			// A first move after _flastTime never starts a scroll for this touch.
			if( _flastTime <= Time.time )
			{
				bDelta = false;
			}

			if( bDelta )
			{
				if( ( _vec2Touch.x != vec2Hit.x ) ||
				    ( _vec2Touch.y != vec2Hit.y ) )
				{
					_bScroll = true;
				}
			}
		}
		
		if( _bScroll )
		{
			
			_vec2Delta = vec2Hit - _vec2TouchLast;
			_vec2DeltaInertia = new Vector2( _vec2Delta.x, _vec2Delta.y );
			_vec2TouchLast = vec2Hit;
		}
	}
	
}
