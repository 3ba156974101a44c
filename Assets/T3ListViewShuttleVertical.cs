using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vertical list that recycles a fixed set of row views ("shuttles") over any number of rows. The
/// adapter gives the row count, the number of row views and the row pitch (getShuttleWidth). Row r
/// stands for data position r × seek jump. The scroll offset is how far _goScroll has moved up
/// from this view's own y, as in T3ScrollViewVertical; each frame every shuttle is moved to the
/// row of the visible window that matches its slot, handed out of its old row and into its new
/// one. After each rebuild, Complete is called once its rows have been filled.
/// </summary>
public class T3ListViewShuttleVertical : T3ScrollViewVertical
{
	class Shuttle
	{
		public int iIdx;
		public int iRow = -1;
		public GameObject go;
		public exSprite sprite;
	}

	T3BaseShuttleAdapter _Adapter = null;
	List<Shuttle> _listShuttle = new List<Shuttle>();
	int _iFirstRow = -1;
	int _iNotify = 0;
	bool _bPendingComplete = false;
	int _iInPending = 0;

	public override void Update()
	{
		base.Update();

		if (null == _Adapter)
			return;

		// A drag on the custom bar sets the ratio from 0 at the top to 1 at the bottom.
		if (_bScrollBarMoving)
		{
			SetScrollOffset(_fScrollBarRatio * Mathf.Max(0f, _fScrollHeightSum - height));
			_bScrollBarMoving = false;
		}

		LayoutAndComplete();
	}

	public void SetAdapter(T3BaseShuttleAdapter adapter)
	{
		_Adapter = adapter;
		// Data changes in the adapter rebuild the rows through this view.
		_Adapter._delegateNotifyDataSetChanged = NotifyDataSetChanged;
		adapter.SetScrollView(this);
	}

	/// <summary>
	/// Destroys every row view at once, so a rebuild never sees the old ones.
	/// </summary>
	public void Clear()
	{
		for (int i = 0; i < _listShuttle.Count; i++)
		{
			if (null != _listShuttle[i].go)
				GameObject.DestroyImmediate(_listShuttle[i].go);
		}
		_listShuttle.Clear();
		_iFirstRow = -1;
		_iInPending = 0;
		_iNotify++;
	}

	/// <summary>
	/// Scrolls so that the row holding data position iPos is at the top, as far as the content
	/// allows.
	/// </summary>
	public override void SetPosition(int iPos)
	{
		if (null == _Adapter)
			return;

		_bScroll = false;
		_bInertiaScroll = false;
		SetScrollOffset(iPos / Mathf.Max(1, _Adapter.getShuttleSeekJump()) * (float)_Adapter.getShuttleWidth());
		LayoutAndComplete();
	}

	/// <summary>
	/// Rebuilds the row views from the adapter. bRefresh false keeps the scroll position (clamped
	/// to the new content) instead of going back to the top.
	/// </summary>
	public void NotifyDataSetChanged(bool bRefresh = true)
	{
		float fOffset = GetScrollOffset();

		Clear();

		int iRows = GetRowCount();
		int iCount = Mathf.Min(_Adapter.getShuttleCount(), iRows);
		GameObject goProto = null;
		for (int i = 0; i < iCount; i++)
		{
			Shuttle shuttle = new Shuttle();
			shuttle.iIdx = i;
			shuttle.go = _Adapter.getShuttleView(ref goProto, i);
			shuttle.sprite = shuttle.go.GetComponent<exSprite>();
			T3BaseObject.SetParent(shuttle.go, _goScroll, Vector3.zero, _Adapter.getScaleDefault());
			_listShuttle.Add(shuttle);
		}

		_fScrollHeightSum = iRows * (float)_Adapter.getShuttleWidth();
		_bScroll = false;
		_bInertiaScroll = false;
		SetScrollOffset(bRefresh ? 0f : fOffset);
		if (null != _spriteScrolBar)
		{
			_spriteScrolBar.enabled = _fScrollHeightSum > height;
			if (bRefresh)
				_spriteScrolBar.transform.localPosition = _vec3ScrollBarDefault;
		}

		_bPendingComplete = true;
		LayoutAndComplete();
	}

	/// <summary>
	/// Rows are filled and Complete is scheduled only while the view is active, since coroutines
	/// cannot start on an inactive object; an inactive view does both on its first active frame.
	/// </summary>
	void LayoutAndComplete()
	{
		if (!gameObject.activeInHierarchy)
			return;

		Layout();
		if (_bPendingComplete)
		{
			_bPendingComplete = false;
			StartCoroutine(CompleteAfterIn(_iNotify));
		}
	}

	/// <summary>
	/// Complete comes after the call that rebuilt the list has returned and every row has been
	/// filled.
	/// </summary>
	IEnumerator CompleteAfterIn(int iNotify)
	{
		do
		{
			yield return null;
		}
		while (iNotify == _iNotify && 0 < _iInPending);

		// A later rebuild or Clear owns the completion.
		if (iNotify == _iNotify)
			_Adapter.Complete();
	}

	IEnumerator ShuttleIn(Shuttle shuttle, int iPosition, int iNotify)
	{
		yield return _Adapter.getShuttleIn(shuttle.sprite, shuttle.iIdx, iPosition);
		if (iNotify == _iNotify)
			_iInPending--;
	}

	int GetRowCount()
	{
		int iJump = Mathf.Max(1, _Adapter.getShuttleSeekJump());
		return (_Adapter.getCount() + iJump - 1) / iJump;
	}

	float GetScrollOffset()
	{
		return _goScroll.transform.localPosition.y - transform.localPosition.y;
	}

	void SetScrollOffset(float fOffset)
	{
		fOffset = Mathf.Clamp(fOffset, 0f, Mathf.Max(0f, _fScrollHeightSum - height));
		Vector3 vec3 = _goScroll.transform.localPosition;
		_goScroll.transform.localPosition = new Vector3(vec3.x, transform.localPosition.y + fOffset, vec3.z);
		MoveScrollBar();
	}

	/// <summary>
	/// Puts every shuttle on its row of the visible window: the window starts at the first row
	/// under the top edge and holds as many rows as there are shuttles, and slot k takes the row of
	/// the window equal to k modulo the shuttle count.
	/// </summary>
	void Layout()
	{
		int iCount = _listShuttle.Count;
		if (0 == iCount || null == _Adapter)
			return;

		float fPitch = _Adapter.getShuttleWidth();
		int iRows = GetRowCount();
		int iFirst = 0;
		if (0f < fPitch)
			iFirst = Mathf.Clamp((int)System.Math.Floor(GetScrollOffset() / fPitch), 0, Mathf.Max(0, iRows - iCount));
		if (iFirst == _iFirstRow)
			return;
		_iFirstRow = iFirst;

		// CENTER hangs the rows from the view's top edge, the other anchors from its position.
		float fTop = (eANCHOR.CENTER == _eAnchor) ? height * 0.5f : 0f;
		int iJump = Mathf.Max(1, _Adapter.getShuttleSeekJump());
		for (int i = 0; i < iCount; i++)
		{
			Shuttle shuttle = _listShuttle[i];
			int iRow = iFirst + ((shuttle.iIdx - iFirst) % iCount + iCount) % iCount;
			if (iRow == shuttle.iRow)
				continue;

			if (0 <= shuttle.iRow)
				StartCoroutine(_Adapter.getShuttleOut(shuttle.sprite, shuttle.iIdx, shuttle.iRow * iJump));

			shuttle.iRow = iRow;
			shuttle.go.transform.localPosition = new Vector3(0f, fTop - fPitch * (iRow + 0.5f), 0f);
			_iInPending++;
			StartCoroutine(ShuttleIn(shuttle, iRow * iJump, _iNotify));
		}
	}
}
