using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Orders a player list in place for the sort picked in MemberSorts. The sort is given either as
/// its number 1 to 10 or as the tag of its button (KeyDefine.MEMBER_SORT_1 to MEMBER_SORT_10):
///  1 position, forwards first (ST to GK), then ability total, highest first
///  2 ability total, highest first
///  3 level, highest first
///  4 potential (maximum level), highest first
///  5 growth (enchant level), highest first
///  6 card grade, highest first
///  7 contract, nearest expiry first
///  8 condition, best first
///  9 age, youngest first
/// 10 name
/// Equal players keep the order of their player IDs. Any other number leaves the list as it is.
/// The same list object is reordered, so a list shared with SharedData is reordered there too.
/// </summary>
public class PlayerListSort
{
	public void Sort(ref List<Defines.STPlayer> listPlayer, int iSort)
	{
		if (KeyDefine.MEMBER_SORT < iSort)
			iSort -= KeyDefine.MEMBER_SORT;

		IOrderedEnumerable<Defines.STPlayer> sorted;
		switch (iSort)
		{
		case 1:		sorted = listPlayer.OrderBy(row => (int)row.eBestPosAbType).ThenByDescending(row => row.GetAbTotal());	break;
		case 2:		sorted = listPlayer.OrderByDescending(row => row.GetAbTotal());		break;
		case 3:		sorted = listPlayer.OrderByDescending(row => row.iCostLevel);		break;
		case 4:		sorted = listPlayer.OrderByDescending(row => row.iMaxCostLevel);	break;
		case 5:		sorted = listPlayer.OrderByDescending(row => row.iEnchantLevel);	break;
		case 6:		sorted = listPlayer.OrderByDescending(row => (int)row.ePlayerCardGrade);	break;
		case 7:		sorted = listPlayer.OrderBy(row => row.iContractEndTime);		break;
		case 8:		sorted = listPlayer.OrderByDescending(row => row.iDailyCondition);	break;
		case 9:		sorted = listPlayer.OrderBy(row => row.iAge);				break;
		case 10:	sorted = listPlayer.OrderBy(row => row.GetPlayerName(), System.StringComparer.Ordinal);	break;
		default:	return;
		}

		List<Defines.STPlayer> listSorted = sorted.ThenBy(row => row.ui64PlayerID).ToList();
		listPlayer.Clear();
		listPlayer.AddRange(listSorted);
	}
}
