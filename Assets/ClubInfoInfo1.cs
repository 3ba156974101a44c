/*
 * Fills the first club-info panel with a team's emblem, team name, nation flag, league name and
 * the team's latest league, cup and ranking placements. Another screen calls MoveIn with the team
 * data and a list of results. MoveIn sets the emblem and name through SetEmblem and SetTeamName,
 * resets every placement label to "-", then walks the results and overwrites the label for each
 * game-type group it finds. The name-change count comes from SClubInfo._this, and the pending new
 * name comes from SharedData, so both must be ready before MoveIn runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubInfoInfo1 : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static ClubInfoInfo1		_this;

	public T3BaseButton				_btnEmblem;
	public exSprite					_sprEmblem;
	public T3DynamicFont			_dfontEmblemName;
	public T3DynamicFont			_dfontEmblemNameName;

	public T3BaseButton				_btnTeamName;
	public T3DynamicFont			_dfontTeamName;
	public T3DynamicFont			_dfontTeamNameName;
	public T3DynamicFont			_dfontChange;
	
	public T3BaseButton				_btnNation;
	public exSprite					_sprNation;
	public T3DynamicFont			_dfontNationName;
	public T3DynamicFont			_dfontLeageName;
	
	public T3DynamicFont			_dfontLeageRank;
	public T3DynamicFont			_dfontCupName;
	public T3DynamicFont			_dfontCupRank;
	public T3DynamicFont			_dfontRankName;
	public T3DynamicFont			_dfontRankRank;

	public GameObject				_goDisqualify;

	void Awake()
	{
		_this	= this;
		
		// Stays hidden until MoveIn meets a cup result with a negative rank.
		_goDisqualify.SetActive(false);
	}
	
	/// <summary>
	/// The emblem name comes from the first item in SharedData.listItems whose _iItemParam1 equals
	/// the emblem id, or is blank if none matches; the picture is fetched by a built name, e.g.
	/// emblem 12 gives "emb12".
	/// </summary>
	public void SetEmblem(Defines.STTeamInfo stTeamInfo)
	{
		_btnEmblem.SetCollide(true);

		AMisc.SetTextDynamic(_dfontEmblemName, StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO1", 1)));

		Defines.STItems stItems = SharedData.listItems.Find(
			delegate(Defines.STItems element)
			{
				return (element._iItemParam1 == stTeamInfo.iEmblem);
			});
		if(null != stItems)
		{
			AMisc.SetTextDynamic(_dfontEmblemNameName, stItems._strItemName);
		}
		else
		{
			AMisc.SetTextDynamic(_dfontEmblemNameName, string.Empty);
		}

		AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("{0}{1}", "emb", stTeamInfo.iEmblem), "emblem");
	}

	public void SetTeamName(string strTeamName, int iInvenChangeTeamNameCount, string strChangeTeamName)
	{
		// The count is shown in red after game text 9; a count of 3 ends the label with "x3".
		AMisc.SetTextDynamic(_dfontTeamNameName, string.Format("{0} <c:ff0000ff>x{1}</c>", AMiscGame.GetGameText(9), iInvenChangeTeamNameCount));

		AMisc.SetTextDynamic(_dfontTeamName, strTeamName);
		// strChangeTeamName must not be null; an empty string clears the change line instead of
		// showing a label with no name.
		if(0 < strChangeTeamName.Length)
			AMisc.SetTextDynamic(_dfontChange, string.Format("{0} : <c:ff0000ff>{1}</c>", AMiscGame.GetGameText(664), strChangeTeamName));
		else
			AMisc.SetTextDynamic(_dfontChange, string.Empty);
	}

	public void MoveIn(Defines.STTeamInfo stTeamInfo, List<Defines.STLeagueResult> listLeagueResult)
	{
		SetEmblem(stTeamInfo);

		// The pending name comes from SharedData.stTeamInfo, not from the stTeamInfo argument, so
		// it describes the shared team even when another team is passed in.
		if(SharedData.stTeamInfo.bTeamNameChange)
			SetTeamName(stTeamInfo.strTeamName, SClubInfo._this._iInvenChangeTeamNameCount, SharedData.stTeamInfo.strTeamNameChange);
		else
			SetTeamName(stTeamInfo.strTeamName, SClubInfo._this._iInvenChangeTeamNameCount, string.Empty);

		_btnNation.SetCollide(false);

		AMisc.SetTextDynamic(_dfontNationName, string.Empty);
		AMisc.SetImageByWeb(_sprNation.gameObject, string.Format("{0}{1}", "clubinfo_nation_", (int)stTeamInfo.eNationID), "flag");

		AMisc.SetTextDynamic(_dfontLeageName, AMiscGame.GetLeagueName(stTeamInfo.eGameType, stTeamInfo.iGameLevel));
		AMisc.SetTextDynamic(_dfontCupName, StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO1", 2)));
		AMisc.SetTextDynamic(_dfontRankName, StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO1", 3)));

		// These defaults remain for any group with no usable result, because MoveIn sets each
		// label on every call rather than keeping earlier text.
		AMisc.SetTextDynamic(_dfontLeageRank, "-");
		AMisc.SetTextDynamic(_dfontCupRank, "-");
		AMisc.SetTextDynamic(_dfontRankRank, "-");
		_goDisqualify.SetActive(false);
		
		// Results are handled in list order, so a later entry of the same group replaces an
		// earlier one.
		for(int i = 0; i < listLeagueResult.Count; ++i)
		{
			switch(listLeagueResult[i].eGameType)
			{
			case Defines.E_GAMESTYPE.ROOKIELG:
			case Defines.E_GAMESTYPE.AMALG:
			case Defines.E_GAMESTYPE.PROLG:
				// Ranks of zero or below leave the "-" placeholder; "n0" adds group separators, so
				// 1234 shows as "1,234" under a culture that uses commas, followed by the suffix
				// from text 4.
				if(0 < listLeagueResult[i].sRank)
					AMisc.SetTextDynamic(_dfontLeageRank, string.Format("{0}{1}", ((int)listLeagueResult[i].sRank).ToString("n0"), StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO1", 4))));
				break;
				
			case Defines.E_GAMESTYPE.GREENCUP:
			case Defines.E_GAMESTYPE.YELLOWCUP:
			case Defines.E_GAMESTYPE.REDCUP:
			case Defines.E_GAMESTYPE.PURPLECUP:
			case Defines.E_GAMESTYPE.AMA3LGCUP:
			case Defines.E_GAMESTYPE.AMA2LGCUP:
			case Defines.E_GAMESTYPE.AMA1LGCUP:
			case Defines.E_GAMESTYPE.V2CUP:
			case Defines.E_GAMESTYPE.SUPERCUP:
			case Defines.E_GAMESTYPE.PROLGCUP:
			case Defines.E_GAMESTYPE.CLUBWORLDCUP:
			case Defines.E_GAMESTYPE.FACUP:
				// The counting loop leaves iCupRank equal to the rank's absolute value; a rank of
				// -3 gives round 3 and marks the team disqualified.
				int iValue = Mathf.Abs(listLeagueResult[i].sRank);
				int iCupRank = 0;
				for(int j = 0; j < iValue; ++j)
				{
					++iCupRank;
				}

				// Any exception from GetRoundName is swallowed, so the cup label keeps "-" or the
				// text from an earlier cup entry.
				try
				{
					AMisc.SetTextDynamic(_dfontCupRank, SCup.GetRoundName(iCupRank));
				}
				catch
				{
					
				}

				bool bDisqualify = false;
				if(0 > listLeagueResult[i].sRank)
					bDisqualify = true;
				// Each cup entry sets this flag again, so the last cup entry in the list decides
				// whether the mark shows.
				_goDisqualify.SetActive(bDisqualify);
				break;
				
			case Defines.E_GAMESTYPE.FRIENDLYRANKING:
			case Defines.E_GAMESTYPE.USERFRIENDLY:
			case Defines.E_GAMESTYPE.USER:
				if(0 < listLeagueResult[i].sRank)
					AMisc.SetTextDynamic(_dfontRankRank, string.Format("{0}{1}", ((int)listLeagueResult[i].sRank).ToString("n0"), StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO1", 4))));
				break;
			}
		}
	}
}
