/*
 * Base for touch buttons: it holds enabled, checked, hidden-checked, collision and scale-animation
 * flags, plus tag fields and an object slot that callers can fill. Start registers the button with
 * the T3ButtonManager on SRoot._this, and OnDestroy removes it; both steps are skipped while that
 * root is null. Awake caches the exSprite and marks the button enabled. The touch handlers are
 * empty virtuals for subclasses to override, except OnTouchDown, which plays the select sound when
 * _bTouchSound is set.
 */
using UnityEngine;

public class T3BaseButton : T3BaseObject
{
	public enum eBUTTON_TYPE : int
	{
		NORMAL		= 0,
		IN_LIST_VIEW,
		SCROLLBAR,
	};
	
	public bool			_bTouchSound		= true;
	
	public int			iTag;
	public string		strTag;
	public	bool		_bChecked;
	public	bool		_bAnimationScale	= false;
	public	bool		_bHiddenChecked		= false;

	public	eBUTTON_TYPE	_eButtonType	= eBUTTON_TYPE.NORMAL;
	public 	object			_obj;
	
	/// <summary>
	/// Awake sets this to true. SetEnable also switches the BoxCollider, while the IsEnable setter
	/// changes only the flag.
	/// </summary>
	protected bool 		_bEnable;
	protected bool 		_bCollide;
	
	protected exSprite _sprite;
	
	public exSprite sprite
	{
		get
		{
            return this._sprite;
		}

        set
        {
            this._sprite = value;
        }
	}

	public bool IsChecked
	{
		set { _bChecked = value;  }
		get { return _bChecked;	}		
	}

	public bool IsHiddenChecked
	{
		set { _bHiddenChecked = value;  }
		get { return _bHiddenChecked;	}		
	}
	
	
	public bool IsEnable
	{
		set { _bEnable = value;  }
		get { return _bEnable;	}		
	}
	
	/// <summary>
	/// Setting IsCollide changes only the flag; SetCollide also switches the sprite's collider.
	/// </summary>
	public bool	IsCollide
	{
		set { _bCollide = value;  }
		get { return _bCollide;	}		
	}

	public bool IsAnimationScale
	{
		set { _bAnimationScale = value;  }
		get { return _bAnimationScale;	}		
	}


	#region func
	public void OnDestroy()
	{
        // Removal mirrors the registration in Start; without a root object, neither step runs.
        if(null != SRoot._this)
        {
		    ((T3ButtonManager)SRoot._this.GetComponent(typeof(T3ButtonManager))).RemoveButtonListener(this);
        }
	}
	
	public override void Awake()
	{
		base.Awake();	
		// The sprite is cached here so that subclasses, which call base.Awake first, can read it
		// in their own Awake.
		_sprite	= this.GetComponent<exSprite>();
		_bEnable = true;
	}
	
	public override void Start()
	{
		base.Start();
        if(null != SRoot._this)
        {
		    ((T3ButtonManager)SRoot._this.GetComponent(typeof(T3ButtonManager))).AddButtonListener(this);
        }
	}
	
	public virtual void SetImage(string strNor, string strPre = "", string strDis = "")
	{
	}
	
	public virtual void SetEnable(bool bEnable)
	{
		// The collider follows the flag, so a disabled button has no active BoxCollider.
		_bEnable = bEnable; 

		// BoxCollider
		((BoxCollider)GetComponent(typeof(BoxCollider))).enabled = _bEnable;
	}
	
	public virtual void SetHiddenChecked(bool bHiddenChecked)
	{
		_bHiddenChecked = bHiddenChecked;
	}
	
	public virtual void SetChecked(bool bChecked)
	{
		_bChecked = bChecked;	
	}
	
	public exSpriteBase GetPlane()
	{
		return _sprite;	
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnTouchDown()
	{
		if(_bTouchSound)
		{
			ASound.PlaySelectButton();
		}
	}
	
	public virtual void OnTouchUp()
	{
	}
	
	public virtual void OnTouchMove()
	{
	}
	
	public virtual string OnTouchMove( bool bScroll, Vector2 vec2Hit)
	{
		return string.Empty;
	}

	public virtual void OnTouchDownImage( )
	{
	}

	public virtual void OnTouchUpImage( )
	{
	}

	public virtual T3DynamicFont SetText(string strGO, string strText)
	{
		// Only direct children are searched. The first child whose name matches exactly and that
		// has a T3DynamicFont gets the text and is returned; if none qualifies, the result is
		// null.
		for(int i=0; i<gameObject.transform.childCount; ++i)
		{
			if(gameObject.transform.GetChild(i).name.CompareTo(strGO) == 0)
			{
				T3DynamicFont _tmp = gameObject.transform.GetChild(i).GetComponent<T3DynamicFont>();
				if(null != _tmp)
				{
					AMisc.SetTextDynamic(_tmp, strText);
					return _tmp;
				}
			}
		}
		return null;
	}

	public void SetCollide(bool bCol)
	{
		// The collider is looked up through the sprite. If the lookup throws a UnityException, it
		// is swallowed and _bCollide keeps its old value.
		try
		{
			BoxCollider _boxCollider	= (BoxCollider)_sprite.GetComponent(typeof(BoxCollider));
			_boxCollider.enabled	= bCol;
			_bCollide				= bCol;
		}
		catch(UnityException)	{}
	}
	#endregion
}
