using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sort drop-down of the card, squad and trade lists. The button tagged KeyDefine.MEMBER_SORT
/// opens and closes the list of sort buttons (_goList), tagged MEMBER_SORT_1 to MEMBER_SORT_10.
/// Picking one keeps its tag in _iSort, checks only that button, closes the list and calls the
/// screen's sort callback with the tag (PlayerListSort reads it). On opening, the screen's current
/// list is counted by position group (FW, MF, DF, GK) and by contract days left (0 or less, 1-10,
/// 11-20, 21 or more) into the eight _listCountFont labels, in that order.
/// </summary>
public class MemberSorts : PopupScene
{
	public delegate void MemberSort(int iSort);
	public delegate List<Defines.STPlayer> GetPlayer();

	public int _iSort = KeyDefine.MEMBER_SORT_1;
	public GameObject _goList;
	public List<T3DynamicFont> _listCountFont = new List<T3DynamicFont>();

	MemberSort _delegateSort;
	GetPlayer _delegateGetPlayer;
	bool _bOpen;

	/// <summary>
	/// Starts over at the first sort.
	/// </summary>
	public void Init(MemberSort delegateSort, GetPlayer delegateGetPlayer)
	{
		_delegateSort = delegateSort;
		_delegateGetPlayer = delegateGetPlayer;
		_iSort = KeyDefine.MEMBER_SORT_1;
		SetChecked();
	}

	/// <summary>
	/// Shows the widget with its list closed.
	/// </summary>
	public void SetActive()
	{
		gameObject.SetActive(true);
		SetOpen(false);
	}

	/// <summary>
	/// Closes the list when another menu takes the screen.
	/// </summary>
	public void MoveOut()
	{
		if (_bOpen)
			SetOpen(false);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Every scene hears every button, so only this widget's own buttons count.
		if (!IsMine(button))
			return;

		if (KeyDefine.MEMBER_SORT == button.iTag)
		{
			SetOpen(!_bOpen);
		}
		else if (KeyDefine.MEMBER_SORT_1 <= button.iTag && button.iTag <= KeyDefine.MEMBER_SORT_10)
		{
			_iSort = button.iTag;
			SetChecked();
			SetOpen(false);
			if (null != _delegateSort)
				_delegateSort(_iSort);
		}
	}

	void SetOpen(bool bOpen)
	{
		_bOpen = bOpen;
		if (null != _goList)
			_goList.SetActive(bOpen);
		if (bOpen)
			SetCount();
	}

	void SetChecked()
	{
		T3BaseButton[] aButton = GetComponentsInChildren<T3BaseButton>(true);
		for (int i = 0; i < aButton.Length; i++)
		{
			if (KeyDefine.MEMBER_SORT_1 <= aButton[i].iTag && aButton[i].iTag <= KeyDefine.MEMBER_SORT_10)
				aButton[i].SetChecked(aButton[i].iTag == _iSort);
		}
	}

	void SetCount()
	{
		if (null == _delegateGetPlayer || 8 > _listCountFont.Count)
			return;

		List<Defines.STPlayer> listPlayer = _delegateGetPlayer();
		int[] aiCount = new int[8];
		AMiscGame.GetPositionCountInfo(listPlayer, ref aiCount[0], ref aiCount[1], ref aiCount[2], ref aiCount[3]);
		AMiscGame.GetExpiryDay(listPlayer, ref aiCount[4], ref aiCount[5], ref aiCount[6], ref aiCount[7]);
		for (int i = 0; i < 8; i++)
		{
			AMisc.SetTextDynamic(_listCountFont[i], aiCount[i].ToString());
		}
	}

	bool IsMine(T3BaseButton button)
	{
		for (Transform t = button.transform; null != t; t = t.parent)
		{
			if (t == transform)
				return true;
		}
		return false;
	}
}
