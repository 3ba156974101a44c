/*
 * Base adapter that a shuttle scroll view asks for counts, seek step, item views, in and out
 * coroutines, width and scales. Each method returns a neutral default for subclasses to override.
 * Data changes reach the view through _delegateNotifyDataSetChanged, which notifyDataSetChanged
 * calls only when it is set.
 */
using UnityEngine;
using System.Collections;

public class T3BaseShuttleAdapter
{
	#region Delegate
	public delegate void		DelegateNotifyDataSetChanged(bool bRefresh = true);
	public 		 DelegateNotifyDataSetChanged	_delegateNotifyDataSetChanged	= null;
	#endregion

	private T3BaseScrollView	_scrollView;

	#region User method
	public virtual int	getCount()
	{
		return 0;
	}
	
	public virtual int	getShuttleCount()
	{
		return 0;
	}
	
	public virtual int	getShuttleSeekJump()
	{
		// The default seek step is 1, while the counts and width above default to zero.
		return 1;
	}

	public virtual	GameObject	getShuttleView(ref GameObject goProto, int iShuttleIdx)
	{
		return null;
	}
	
	/// <summary>
	/// The default in and out coroutines yield once and then finish.
	/// </summary>
	public virtual IEnumerator	getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
	{
		yield return null;
	}
	
	public virtual IEnumerator	getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
	{
		yield return null;
	}
	
	public virtual int	getShuttleWidth()
	{
		return 0;
	}
	
	public virtual Vector3 getScaleDefault()
	{	
		return new Vector3(1f, 1f, 1f);
	}

	public virtual Vector3 getScaleMax()
	{	
		return new Vector3(1f, 1f, 1f);
	}

	public virtual void		notifyDataSetChanged(bool bRefresh = true)
	{
		if (_delegateNotifyDataSetChanged == null)
			return;
		_delegateNotifyDataSetChanged(bRefresh);
	}
	
	public virtual void		Complete()
	{
	}
	
	public virtual void		OnCompleteScroll()
	{
		
	}

	public virtual void		SetScrollView(T3BaseScrollView	scrollView)
	{
		// Only a reference is stored; the adapter does not register itself with the view.
		_scrollView		= scrollView;
	}

	public virtual T3BaseScrollView		GetScrollView()
	{
		return _scrollView;
	}
	#endregion
}
