/*
 * Base for touch receivers: every touch callback, button-bound or screen-level, is an empty
 * virtual, so subclasses override only the events they handle.
 */
using UnityEngine;

public class T3BaseTouchListener : T3BaseObject
{
	[HideInInspector]
	public bool		bActivity;

	/// <summary>
	/// _vec3Temp is a scratch vector that subclasses reuse when building positions.
	/// </summary>
	protected Vector3 _vecDefault;
	protected Vector3 _vec3Temp = Vector3.zero;

	public T3BaseTouchListener()
	{
	}

	/// <summary>
	/// Returns the world position, not the local one.
	/// </summary>
	public virtual Vector3 GetGameObjectPosition()
	{
		return this.transform.position;
	}

	public virtual void OnTouchDown( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{

	}

	public virtual void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
	}

	public virtual void OnTouchMove( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
	}

	public virtual void OnTouchMove( int iTouchIdx, Vector2 vec2Hit )
	{
	}	

	public virtual void OnLongPressed( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
	}

	public virtual void OnTouchDownInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera )
	{

	}

	public virtual void OnTouchUpInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera )
	{

	}

	public virtual void OnTouchMoveInScreen( int iTouchIdx, Vector2 vec2Hit, Camera camera )
	{

	}
}
