/*
 * Shows press, check and disable states by recoloring its exSprite, and by scaling with iTween
 * when scale animation is on. Touch down tints the sprite to _colorPress and scales it to 1.25;
 * touch up restores the saved default color and scale 1. A checked button ignores all touches and
 * stays tinted. Awake saves the sprite's starting color as the default, so base.Awake must run
 * first to fill _sprite.
 */
using UnityEngine;

public class T3Button : T3BaseButton
{
	#region Member Variables
	private const float			TRANSPARENCE_RATE		= 0.5f;

	private	Transform			_transform;
	public Color				_colorPress				= new Color (TRANSPARENCE_RATE, TRANSPARENCE_RATE, TRANSPARENCE_RATE, 1.0f);
	/// <summary>
	/// The disable tint is the press grey with zero alpha, so a disabled button becomes fully
	/// transparent.
	/// </summary>
	public Color				_colorDisable			= new Color (TRANSPARENCE_RATE, TRANSPARENCE_RATE, TRANSPARENCE_RATE, 0.0f);
	private Color				_colorDefault;
	#endregion
	
	#region Functions
	public override void Awake()
	{
		base.Awake();
		_colorDefault	= _sprite.color;
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	public override void SetEnable(bool bEnable)
	{
		base.SetEnable(bEnable);
		if(bEnable)
		{
			_sprite.color = _colorDefault;
		}else{
			_sprite.color = _colorDisable;
		}
		_sprite.Commit();
	}
	
	public override void SetChecked(bool bChecked)
	{
		base.SetChecked(bChecked);	
		if(bChecked)
		{
			ChangeColor(true);
		}else{
			ChangeColor(false);
		}

		// Checking or unchecking always returns the scale to 1, which undoes any enlargement from
		// touch down.
		if(IsAnimationScale)
		{
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1.00f, "y", 1.00f, "time", 0.1f));
		}
	}
	
	private void ChangeColor(bool bDown)
	{
		if(bDown)
		{
			if(false == IsChecked && _sprite.color != _colorPress)
			{
				// Captured only while unchecked and not already pressed. SetChecked sets the flag
				// before calling this, so checking keeps the earlier default.
				_colorDefault = _sprite.color;
			}
			_sprite.color = _colorPress;
			_sprite.Commit();
		}else {
			_sprite.color = _colorDefault;	
			_sprite.Commit();
		}
	}

	public void SetChangeColor(Color color)
	{
		_colorPress = color;
	}
	
	public override void SetImage(string strNor, string strPre = "", string strDis = "")
	{
		AMisc.SetImage(_sprite, strNor);
	}
	
	public override void OnTouchDown()
	{
		// A checked button plays no sound and changes no image.
		if(IsChecked) return;
		base.OnTouchDown();
		
		OnTouchDownImage( );
	}
	
	public override void OnTouchUp()
	{
		if(IsChecked) return;
		base.OnTouchUp();
		
		OnTouchUpImage( );
	}
	
	public override void OnTouchMove()
	{
		if(IsChecked) return;
		base.OnTouchMove();
	}
	
	public override void OnTouchDownImage( )
	{
		if(!IsChecked)
		{
			ChangeColor(true);
			if(IsAnimationScale)
			{
				iTween.ScaleTo(gameObject, iTween.Hash("x", 1.25f, "y", 1.25f, "time", 0.1f));
			}
		}
	}
	
	public override void OnTouchUpImage( )
	{
		if(!IsChecked)
		{
			ChangeColor(false);
			
			if(IsAnimationScale)
			{
				iTween.ScaleTo(gameObject, iTween.Hash("x", 1.00f, "y", 1.00f, 
				                                       "easeType", iTween.EaseType.easeInOutQuart, "time", 0.1f));
			}
		}
	}
	
	public override string OnTouchMove( bool bScroll, Vector2 vec2Hit)
	{
		// The null test catches a destroyed button, because Unity's overloaded equality reports
		// destroyed objects as null.
		if(null == this) return string.Empty;
		if(IsChecked) return string.Empty;
		base.OnTouchMove(bScroll, vec2Hit);
		// While scrolling, the press look is released and the button's name is returned; in every
		// other case the result is empty.
		if( bScroll )
		{
			OnTouchUpImage( );
			return base.name; 
		}
		
		// The hit box is the sprite size times its scale, centered on the transform position. For
		// example, width 100 at scale 0.5 centered at x=10 spans -15 to 35, and a hit exactly on
		// an edge counts as outside.
		float fWidth	= sprite.width * sprite.scale.x;
		float fHeight	= sprite.height * sprite.scale.y;
		float fX		= base.transform.position.x - (fWidth / 2);
		float fY		= base.transform.position.y - (fHeight / 2);
		
		if(fX < vec2Hit.x && fX + fWidth > vec2Hit.x &&
			fY < vec2Hit.y && fY + fHeight > vec2Hit.y )
		{
			OnTouchDownImage( );
		}else{
			OnTouchUpImage( );
		}
		
		return string.Empty;
	}
	#endregion
	public enum E_TAG { FRIEND_DELETE = 11, LINE_FIRST_LOGIN }	// button tags, numbered as in T3BaseButtonTAG.cs
}
