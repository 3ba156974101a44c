/*
 * Holds login-network types and handlers: enums for OS, market and user type, the line-event
 * response handler, descending comparers for league tables and team history, and a stored
 * buy-items callback. The line-event handler checks the result code, reads three ints from the
 * value buffer, unpacks the clear and reward flags from bit arrays and passes the result to SHome.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ex2D;
using System.Net.Sockets;

public partial class LoginNet : BaseNet
{
	public enum E_OS
	{
		ANDROID		 = 29,
		IOS			 = 30,
		NAVER		 = 31,
	}

	public enum E_MARKET
	{
		ANDROID		 = 29,
		IOS			 = 30,
		NAVER		 = 31,
	}

	public enum E_USERTYPE
	{
		CALVALOR	 = 0,
		GUEST		 = 1,
		KAKAO		 = 2,
		MOBILE		 = 3,
		GOOGLE		 = 11,
		AFREECATV	 = 12,
		LINE		 = 13,
		ALL			 = 99,
	}


    public override bool ResponseLineEventInfo(int nResult, int nLenValueList, byte[] pszValueList, int nLenLineEventClear, byte[] pszLineEventClear,
                                               int nLenLineEventReward, byte[] pszLineEventReward)
    {
        AMisc.Progress(false, true, -1);

        // A nonzero result shows a toast only when the code is in the error table, and returns
        // false either way.
        if (nResult != 0)
        {
			if (StringData.dicErrorInfo.ContainsKey(nResult))
			{
                ATransactionDescData.STTransactionDescData stError = StringData.dicErrorInfo[nResult];
				string sErrorMsg = stError.GetDesc();
				BaseScene.Toast(sErrorMsg, 3f);
			}
            return false;
        }
		
		Defines.LineEventInfo stLineEvent = new Defines.LineEventInfo();

		// Progress, golden balls and the flag count must be read in this order.
		_cIn.SetBuffer(pszValueList);
		stLineEvent.Progress		= _cIn.ReadInt();
		stLineEvent.iGoldenball		= _cIn.ReadInt();
		int num = _cIn.ReadInt();

		// BitArray takes bits low-order first, so index 9 is bit 1 of the second byte; num sets
		// how many flags both loops copy.
		BitArray bAClear = new BitArray(pszLineEventClear);
		for (int i=0; i<num; ++i)
		{
			stLineEvent.bClear[i] = bAClear[i];
			Debug.Log("Clear["+i+"] : "+stLineEvent.bClear[i]);
		}
		BitArray bAReward = new BitArray(pszLineEventReward);
		for (int i=0; i<num; ++i)
		{
			stLineEvent.bReward[i] = bAReward[i];
			Debug.Log("Reward["+i+"] : "+stLineEvent.bReward[i]);
		}

		SHome._this.ResponseLineEventInfo(stLineEvent);

        return true;
    }



	#region Sort
	// Rank - PTS
	public class sortRank : IComparer<Defines.STLeagueTable>
	{
		/// <summary>
		/// The weights let points outrank goal difference and goal difference outrank goals,
		/// sorting in descending order: fewer points but better GD gives 100 - 10 = 90, so a sorts
		/// after b.
		/// </summary>
		public int Compare(Defines.STLeagueTable a, Defines.STLeagueTable b)
		{
			int result = 0;
			if (a.sPts < b.sPts)
				result = 100;
			else if (a.sPts > b.sPts)
				result = -100;

			if (a.sGD < b.sGD)
				result += 10;
			else if (a.sGD > b.sGD)
				result += -10;

			if (a.sGoals < b.sGoals)
				result += 1;
			else if (a.sGoals > b.sGoals)
				result += -1;

			return result;
		}
	}

	// History
	public class sortHistory : IComparer<Defines.STTeamHistory>
	{
		/// <summary>
		/// Newer seasons come first: year outweighs week, so a later year with an earlier week
		/// gives -100 + 10 = -90.
		/// </summary>
		public int Compare(Defines.STTeamHistory a, Defines.STTeamHistory b)
		{
			int result = 0;
			if (a.sSeasonYear < b.sSeasonYear)
				result = 100;
			else if (a.sSeasonYear > b.sSeasonYear)
				result = -100;

			if (a.sSeasonWeek < b.sSeasonWeek)
				result += 10;
			else if (a.sSeasonWeek > b.sSeasonWeek)
				result += -10;

			return result;
		}
	}




	#endregion



    #region Gem

	public delegate bool DelegateRunResponseBuyItems();
	delegate void DelegateResponseBuyItems(List<object> listParam);
	class STResponseBuyItems
	{
		public DelegateResponseBuyItems _delResponseBuyItems;
		public List<object> _listParam;

		/// <summary>
		/// The params values are copied into a list and passed as one argument when Response calls
		/// the delegate.
		/// </summary>
		public STResponseBuyItems(DelegateResponseBuyItems delResponseBuyItems, params object[] obj)
		{
			_delResponseBuyItems = delResponseBuyItems;
			_listParam = new List<object>();
			for(int i=0; i<obj.Length; ++i)
			{
				_listParam.Add(obj[i]);
			}
		}

		public void Response()
		{
			_delResponseBuyItems(_listParam);
		}

	}
	
    #endregion



}
