/*
 * Shared state and setup for touch-driven scroll views. Awake sizes the view, with a zero width or
 * height meaning full screen, and makes sure a child named "Scroll" exists as the content root
 * that subclasses move. Touch callbacks start once AddListener registers the view with the
 * T3ButtonManager on the "SRoot" object. OnDestroy unregisters the view and any scrollbar button.
 * The drag, inertia and scrollbar fields are filled and read by the subclasses' touch handlers and
 * Update.
 */
using UnityEngine;

public class T3BaseScrollView : T3BaseTouchListener
{
	public enum eANCHOR
	{
		CENTER = 0,
		TOP,
		LEFT_TOP
	}

	public eANCHOR		_eAnchor = eANCHOR.CENTER;

	/// <summary>
	/// Scales the last drag step into the first inertia step on release: a final move of 20 units
	/// gives an inertia step of 8.
	/// </summary>
	protected const float SCROLL_SENSITIVITY = 0.4f;
	/// <summary>
	/// Seconds after touch-down within which a move must first differ from the touch point for a
	/// drag to start.
	/// </summary>
	protected const float TIME_JUDGE_SCROLL = 0.1f;
	protected Vector2	_vec2Touch		= Vector2.zero;
	protected Vector2	_vec2TouchLast	= Vector2.zero;

	public float width = 0.0f;
	public float height = 0.0f;

	public bool bVisible = true;
	public bool	_bOnScroll = false;
	public bool _bScrollBar;
	public bool _bCustomScrollBar;

	protected GameObject	_goRoot;
	public bool				_bScrollLock;
	protected float			_fRaitoBar;

	protected exSprite		_spriteScrolBar;
	protected bool			_bScroll;
	protected bool			_bInSide;
	protected Vector2		_vec2Delta;
	protected Vector2		_vec2DeltaInertia;
	protected bool			_bInertiaScroll;
	protected float			_flastTime;
	protected float			_fScrollBarWidth;

	protected float			_fScrollBarHeight;
	protected Vector3		_vec3ScrollBarDefault;

	protected float			_fDT;
	protected float			_fDeltaY;
	protected float			_fDeltaX;
	protected float			_fTotalDeltaY;
	protected float			_fTotalDeltaX;
	protected float			_fScrollBarRatio;
	protected bool			_bScrollBarMoving;
	protected GameObject	_goScroll;
	protected Vector3		_vec3PositionLast;


	public virtual void OnDestroy()
	{
		// Awake leaves _goRoot null when no "SRoot" object exists, so there is nothing to
		// unregister.
		if( null == _goRoot )
		{
			return;
		}
		T3ButtonManager buttonManager = _goRoot.GetComponent< SRoot >().GetComponent< T3ButtonManager >();
		if( null != _spriteScrolBar )
		{
			buttonManager.RemoveButtonListener( _spriteScrolBar.GetComponent< T3BaseButton >() );
		}
		
		buttonManager.RemoveScrollViewListener( this );
	}

	public override void Awake()
	{
		base.Awake();
		
		_goRoot = GameObject.Find( "SRoot" );
		
		if( 0.0f == width )
		{
			width = Screen.width;
		}
		
		if( 0.0f == height )
		{
			height = Screen.height;
		}

		// Reuses an existing "Scroll" child; an empty object is created only when none is found.
		_goScroll = AMisc.GetChild( this.gameObject, "Scroll" );

		if( null == _goScroll )
		{
			_goScroll = new GameObject();
		}

		T3BaseObject.SetParent( _goScroll, this.gameObject, this.gameObject.transform.localPosition );
		_goScroll.name = "Scroll";
		_vec3PositionLast = this.transform.position;
	}

	public override void Start()
	{
		base.Start();
	}

	public virtual void Update()
	{
		
	}

	public virtual void MoveDefaultPosition()
	{
		
	}

	public virtual void AddListener()
	{
		T3ButtonManager buttonManager = _goRoot.GetComponent< T3ButtonManager >();
		
		buttonManager.AddScrollViewListener( this );

		_bScroll = false;
	}

	public virtual void RemoveListener()
	{
		T3ButtonManager buttonManager = _goRoot.GetComponent< T3ButtonManager >();
		
		buttonManager.RemoveScrollViewListener( this );

		_bScroll = false;
	}

	protected virtual void InitLimitLine()
	{
		
	}

	public virtual void SetPosition( int iPos )
	{
		
	}

	public virtual int GetPostion()
	{
		return 0;
	}

	public exSprite GetScrollBarSprite()
	{
		return _spriteScrolBar;
	}

	public void InitPos()
	{
		_goScroll.transform.localPosition = new Vector3( 0.0f, _goScroll.transform.parent.transform.localPosition.y, 0.0f );
	}
}
