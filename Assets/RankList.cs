/*
 * Fills one row of a rank table from an SRank.STRankTable entry and drives the row's selection
 * highlight. SetRankList stores the entry and picks a striped background from the index parity. It
 * then writes every text field, or blanks them when the rank is not positive, and finishes by
 * calling SetSelectType. SetSelectType can also be called on its own later to change only the
 * highlight. Each image comes from a Resources path or from the sprite's atlas, depending on
 * useAtlas.
 */
using UnityEngine;

public class RankList : MonoBehaviour
{
	public exSprite _sprListBG = null;
	public exSprite _sprSelect = null;

	public T3DynamicFont _dfontRank = null;
	public exSprite _sprEmblem = null;
	public T3DynamicFont _dfontTeamName = null;	
	public T3DynamicFont _dfontPoint = null;
	
	public T3DynamicFont _dfontWin = null;
	public T3DynamicFont _dfontDraw = null;
	public T3DynamicFont _dfontLose = null;
	public T3DynamicFont _dfontRate = null;

	public GameObject _goPoint = null;

	/// <summary>
	/// Holds the last entry passed to SetRankList; SetSelectType writes the new selection value
	/// back into it.
	/// </summary>
	SRank.STRankTable _stRankTable;

	public void SetRankList(SRank.STRankTable stRankTable)
	{
		_stRankTable = stRankTable;

		// Even indexes get bg1 and odd ones get bg2, so adjacent rows alternate; for example,
		// index 3 gives 3 % 2 = 1 and therefore bg2.
		if (false == _sprListBG.useAtlas)
		{
			if (0 == (_stRankTable._iIndex % 2))
			{
				AMisc.SetImage(_sprListBG, "Images/Rank/rank_list_bg1", false);
			}
			else
			{
				AMisc.SetImage(_sprListBG, "Images/Rank/rank_list_bg2", false);
			}
		}
		else
		{
			if (0 == (_stRankTable._iIndex % 2))
			{
				AMisc.SetAtlasImage(_sprListBG, "rank_list_bg1");
			}
			else
			{
				AMisc.SetAtlasImage(_sprListBG, "rank_list_bg2");
			}
		}

		// A rank of zero or less marks an empty row: all texts are cleared, the emblem and point
		// object are hidden, and the highlight is reset through SetSelectType(0).
		if (0 < stRankTable._iRank)
		{
			AMisc.SetTextDynamic(_dfontRank, _stRankTable._iRank.ToString());

			_sprEmblem.gameObject.SetActive(true);
			AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}", _stRankTable._iEmblem), "emblem");

			AMisc.SetTextDynamic(_dfontTeamName, _stRankTable._strTeamName);
			// The n0 format groups thousands and shows no decimals, so 12345 appears as 12,345
			// under a culture that uses commas.
			AMisc.SetTextDynamic(_dfontPoint, _stRankTable._iPoint.ToString("n0"));
			
			AMisc.SetTextDynamic(_dfontWin, _stRankTable._iWin.ToString());
			AMisc.SetTextDynamic(_dfontDraw, _stRankTable._iDraw.ToString());
			AMisc.SetTextDynamic(_dfontLose, _stRankTable._iLose.ToString());
			AMisc.SetTextDynamic(_dfontRate, string.Format("{0}%", _stRankTable._fRate));

			SetSelectType(_stRankTable._iSelectType);

			_goPoint.SetActive(true);
		}
		else
		{
			AMisc.SetTextDynamic(_dfontRank, string.Empty);

			_sprEmblem.gameObject.SetActive(false);

			AMisc.SetTextDynamic(_dfontTeamName, string.Empty);
			AMisc.SetTextDynamic(_dfontPoint, string.Empty);
			
			AMisc.SetTextDynamic(_dfontWin, string.Empty);
			AMisc.SetTextDynamic(_dfontDraw, string.Empty);
			AMisc.SetTextDynamic(_dfontLose, string.Empty);
			AMisc.SetTextDynamic(_dfontRate, string.Empty);

			SetSelectType(0);

			_goPoint.SetActive(false);
		}
	}

	/// <summary>
	/// Values 1 and 2 choose a highlight image. Any other value, including the 0 used for empty
	/// rows, falls to the default branch, which calls SetImage with AMiscGame._texTrans whatever
	/// useAtlas is.
	/// </summary>
	public void SetSelectType(int iSelectType)
	{
		_stRankTable._iSelectType = iSelectType;

		switch (_stRankTable._iSelectType)
		{
		case 1:
			if (false == _sprSelect.useAtlas)
			{
				AMisc.SetImage(_sprSelect, "Images/Rank/rank_list_select1", false);
			}
			else
			{
				AMisc.SetAtlasImage(_sprSelect, "rank_list_select1");
			}
			break;

		case 2:
			if (false == _sprSelect.useAtlas)
			{
				AMisc.SetImage(_sprSelect, "Images/Rank/rank_list_select2", false);
			}
			else
			{
				AMisc.SetAtlasImage(_sprSelect, "rank_list_select2");
			}
			break;

		default:
			AMisc.SetImage(_sprSelect, AMiscGame._texTrans, false);
			break;
		}
	}
}
