/*
 * Shows the ticket count as five on/off sprites plus a label with either the time to the next
 * ticket or the surplus above five. CalcTicketCount sums inventory items of item type 93 into
 * SharedData.iTicket. While fewer than five are held, Update refreshes the label once per second
 * and asks the cache service for ticket info when the countdown reaches zero. Update also redraws
 * the sprites whenever the count changes.
 */
using UnityEngine;
using System.Collections.Generic;
using Defines;
using System.Linq;

public class HomeTopTicket : MonoBehaviour
{
	public static HomeTopTicket _this = null;
	
	public List<exSprite> _listTicket;
	public T3DynamicFont _dfontTime = null;
	private float _fTimeTick = 0;
	/// <summary>
	/// Starts at -1 so the first Update always draws the sprites.
	/// </summary>
	private int _iLastTicket = -1;
	
	// Use this for initialization
	void Start ()
	{
		_this = this;
		_iLastTicket = -1;
		
		CalcTicketCount();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (5 > SharedData.iTicket)
		{
			_fTimeTick += Time.deltaTime;
			if (1.0f <= _fTimeTick)
			{
				// While this stays at or below zero, a new request is sent every second until
				// SharedData changes.
				int iTimeSec = SharedData.iTicketUpdateTimeSec - SharedData.iServerTimeSec;
				DrawTime(iTimeSec);
				
				// Subtracting one second, rather than resetting to zero, keeps the leftover
				// fraction.
				_fTimeTick -= 1.0f;
				
				if (iTimeSec <= 0)
				{
					if (null != BaseScene._loginNet)
					{
						BaseScene._loginNet._kProxyCache.RequestInvenTicketInfo(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec);
					}
				}
			}
		}

		if (_iLastTicket != SharedData.iTicket)
		{
			_iLastTicket = SharedData.iTicket;
			DrawTicket();
		}
	}

	public void DrawTicket()
	{
		// Assumes _listTicket holds at least five sprites.
		for (int i = 0; i < 5; i++)
		{
			if (i < SharedData.iTicket)
			{
				_listTicket[i].SetSprite(_listTicket[i].atlas, _listTicket[i].atlas.GetIndexByName("atlas_ticket_on"));
			}
			else
			{
				_listTicket[i].SetSprite(_listTicket[i].atlas, _listTicket[i].atlas.GetIndexByName("atlas_ticket_off"));
			}
		}
	}

	private void DrawTime(int iTimeSec)
	{
		if (SharedData.iTicket == 5)
		{
			AMisc.SetTextDynamic(_dfontTime, "+0");
		}
		else if (5 < SharedData.iTicket)
		{
			// 12 tickets shows "+7"; the surplus is capped at 9999.
			int iCount = SharedData.iTicket - 5;
			if (iCount > 9999)
				iCount = 9999;
			
			AMisc.SetTextDynamic(_dfontTime, string.Format("+{0}", iCount.ToString("n0")));
		}
		else
		{
			//time..
			iTimeSec = Mathf.Max(0, iTimeSec);
			
			// Minutes and seconds: 125 seconds shows "02:05"; negative times were clamped to 0
			// above.
			int i10 = iTimeSec / 60;
			int i1 = iTimeSec % 60;
			AMisc.SetTextDynamic(_dfontTime, string.Format("{0:00}:{1:00}", i10, i1));
		}
	}

	public static void CalcTicketCount()
	{
		SharedData.iTicket = 0;

		// Only items whose sItemType is 93 are counted, and their stack counts are added.
		List<STInven> _invenTickerList = SharedData.listInven.Where( row => 93 == row.sItemType ).ToList();
		for (int i = 0; i < _invenTickerList.Count; i++)
		{
			SharedData.iTicket += _invenTickerList[i].sItemCount;
		}
		
		// The label is redrawn only when the component exists; the sum is stored either way.
		if (null != _this)
		{
			int iTimeSec = SharedData.iTicketUpdateTimeSec - SharedData.iServerTimeSec;
			_this.DrawTime(iTimeSec);
		}
	}
}
