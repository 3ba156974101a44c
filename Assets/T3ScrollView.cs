/*
 * Scroll view that pans its "Scroll" content on both axes. A touch-down inside the view's
 * rectangle arms a drag, and a move that starts within TIME_JUDGE_SCROLL turns it into a scroll
 * that stores per-move deltas. Update applies each delta once and clamps the content. On release,
 * a fast last move starts inertia, which Update eases out over one second. Moves are ignored
 * unless _bOnScroll is set.
 */
using UnityEngine;

public class T3ScrollView : T3BaseScrollView
{
	private Rect	_rectScrollBar;
	public float _fScrollWidthSum;
	public float _fScrollHeightSum;

	public T3ScrollView()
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
		float fInertiaY = 0.0f;

		// The inertia step follows a quarter cosine from full to zero over fTime: with _fDeltaX =
		// 8 it is about 5.66 at 0.5 s, and it stops after 1 s.
		if( _bInertiaScroll )
		{
			_fDT += Time.deltaTime;

			float fTime = 1.0f;

			if( _fDT > fTime )
			{
				_fDeltaX = 0.0f;
				_fDeltaY = 0.0f;
				_fDT = 0.0f;
		
				_bInertiaScroll = false;
				return;
			}

			fInertiaX = _fDeltaX * Mathf.Cos( 1.5707964f * _fDT / fTime );
			fInertiaY = _fDeltaY * Mathf.Cos( 1.5707964f * _fDT / fTime );
		}	

		if( _bScroll ||
			_bInertiaScroll )
		{

			// Nothing moves when the content is smaller than the view on both axes.
			if( ( width > _fScrollWidthSum ) &&
				( height > _fScrollHeightSum ) )
			{
				return;
			}
			
			
			float fDeltaX = 0.0f;
			float fDeltaY = 0.0f;
			if( _bInertiaScroll )
			{
				fDeltaX = fInertiaX;
				fDeltaY = fInertiaY;
			}
			else
			{
				fDeltaX = _vec2Delta.x;
				fDeltaY = _vec2Delta.y;
				// Cleared after use so that each touch move is applied only once.
				_vec2Delta = Vector2.zero;
			}

			
			if( 0.0f != fDeltaX ||
				0.0f != fDeltaY )
			{
				_goScroll.transform.Translate( fDeltaX, fDeltaY, 0.0f );

				// Half of the overflow is the allowed offset each way: content 1000 wide and a
				// view 600 wide at x = 0 give a limit of 200, so local x stays within -200 to 200.
				float fLimistWidth		= _fScrollWidthSum - ( width - base.transform.position.x );
				float fLimistHeight		= _fScrollHeightSum - ( height - base.transform.position.y );

				fLimistWidth		*= 0.5f;
				fLimistHeight		*= 0.5f;

				float fPosX = _goScroll.transform.localPosition.x;
				float fPosY = _goScroll.transform.localPosition.y;

				if( _goScroll.transform.localPosition.y < -fLimistHeight )
				{
					fPosY = -fLimistHeight;
				}
				else if( _goScroll.transform.localPosition.y > fLimistHeight )
				{
					fPosY  = fLimistHeight;
				}

				if( _goScroll.transform.localPosition.x < -fLimistWidth )
				{
					fPosX = -fLimistWidth;
				}
				else if( _goScroll.transform.localPosition.x > fLimistWidth )
				{
					fPosX  = fLimistWidth;
				}

				_goScroll.transform.localPosition = new Vector3( fPosX, fPosY, _goScroll.transform.localPosition.z);
			}
		}
	}

	public override void OnTouchDownInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera )
	{
		Rect rect2D = new Rect();
		Vector2 vecPos = base.transform.position;
		// The hit rectangle depends on the anchor. With CENTER at (0, 0), width 600 and height
		// 400, hits count for x in -300..300 and y in -200..200; TOP hangs the rectangle below the
		// position, and LEFT_TOP also extends it only to the right.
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

		// Every touch-down inside the view stops any inertia and restarts drag detection.
		_fDT = 0.0f;
		_fDeltaX = 0.0f;
		_fDeltaY = 0.0f;
		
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
		
		if( _bScroll )
		{
			// The final step is stored so that Update still applies it after release.
			_vec2Delta = vec2Hit - _vec2TouchLast;
			_vec2TouchLast = vec2Hit;

			// Inertia starts only when the last move was larger than 5 units on an axis, and it
			// uses that move scaled by SCROLL_SENSITIVITY.
			if( Mathf.Abs( _vec2DeltaInertia.x ) > 5.0f )
			{
				_fDeltaX = _vec2DeltaInertia.x * SCROLL_SENSITIVITY;
				_bInertiaScroll = true;
			}
			if( Mathf.Abs( _vec2DeltaInertia.y ) > 5.0f )
			{
				_fDeltaY = _vec2DeltaInertia.y * SCROLL_SENSITIVITY;
				_bInertiaScroll = true;
			}
		}

		_bScroll = false;
	}

	public override void OnTouchMoveInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
		if( false == _bInSide )
		{
			return;
		}
		
		if( false == _bOnScroll )
		{
			return;
		}
		
		// 스크롤 판정
		if( !_bScroll )
		{
			// A first move that arrives after the window, or at the touch-down point, leaves
			// _bScroll false for this touch.
			if( _flastTime > Time.time )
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
