// Part of the stand-in for the game's server: the game's records written field for field as its readers take them.
using System;
using System.Text;
using Defines;

static class Wire
{
	/// <summary>A block as replies carry one: its length, then its fields.</summary>
	public static COut Block(this COut kOut, Action<COut> fields)
	{
		COut kBlock = new COut();
		fields(kBlock);
		byte[] aby = kBlock.ToArray();
		return kOut.Push(aby.Length, aby);
	}

	/// <summary>A string as the readers take one: its UTF-8 length, then its bytes.</summary>
	public static COut Text(this COut kOut, string str)
	{
		return kOut.AddString(str ?? string.Empty);
	}

	/// <summary>Bytes as the readers take them: their length, then the bytes.</summary>
	public static COut Bytes(this COut kOut, byte[] aby)
	{
		return kOut.Push(aby.Length, aby);
	}

	public static string Text(byte[] aby)
	{
		return Encoding.UTF8.GetString(aby);
	}

	// The position-dependent abilities, as AMiscGame.SetPlayerStat reads them: keepers have no defending four,
	// the others no keeping four.
	static COut Stats(COut kOut, STPlayer stPlayer, int[] aiAb)
	{
		bool bKeeper = stPlayer.eBestPosAbType == E_PLAYER_POS_AB.GK;
		for (int i = 0; i < aiAb.Length; i++)
		{
			E_PLAYER_AB_TYPE eAb = (E_PLAYER_AB_TYPE)i;
			bool bDef = eAb == E_PLAYER_AB_TYPE.DEF_TACKLE || eAb == E_PLAYER_AB_TYPE.DEF_POSITIONING || eAb == E_PLAYER_AB_TYPE.DEF_MARKING || eAb == E_PLAYER_AB_TYPE.DEF_CONCENTRATION;
			bool bGK = eAb == E_PLAYER_AB_TYPE.GK_HANDLING || eAb == E_PLAYER_AB_TYPE.GK_COMMUNICATION || eAb == E_PLAYER_AB_TYPE.GK_REFLEX || eAb == E_PLAYER_AB_TYPE.GK_GOALKICK;
			if (bKeeper ? !bDef : !bGK)
				kOut.Push((byte)aiAb[i]);
		}
		return kOut;
	}

	static COut Positions(COut kOut, STPlayer stPlayer)
	{
		for (int i = 0; i < (int)E_PLAYER_POS_AB.MAX; i++)
			kOut.Push((byte)stPlayer.afPosAbValues[i]);
		return kOut;
	}

	/// <summary>A player of the team, as AMiscGame.CreatePlayer reads one.</summary>
	public static COut Player(this COut kOut, STPlayer p)
	{
		kOut.Push(p.ui64PlayerID).Text(p.strPlayerShort).Text(p.strPlayerName).Push((byte)p.iAge).Push((byte)p.iHeight).Push((byte)p.iWeight)
			.Push((ushort)p.ePlayerNationID).Push(p.iLicenseNumber).Push((byte)p.iCostLevel).Push((byte)p.iMaxCostLevel).Push(p.iExperience)
			.Push(p.iContractEndTime).Push(p.iResID).Push((byte)p.eBestPosAbType).Push(p.byBestPosValue).Push((byte)p.iHealth)
			.Push((byte)p.iTeamFormatIdx1).Push((byte)p.iTeamFormatIdx2).Push(p.byPlayingClubID).Push(p.iOriginID).Push(p.iSeasonYear)
			.Push(p.iSeasonWeek).Push(p.iSeasonID);
		Positions(kOut, p);
		Stats(kOut, p, p.aiAbValues);
		kOut.Push((byte)p.iEnchantLevel);
		Stats(kOut, p, p.aiAbValuesEnchant);
		kOut.Push(p.iBonusEnchant).Push((byte)p.ePlayerCardGrade);
		int[] aiEvaluation = p.aiEvaluation ?? new int[0];
		kOut.Push(aiEvaluation.Length);
		foreach (int i in aiEvaluation)
			kOut.Push((byte)i);
		return kOut.Push((short)p.iNationality).Push((byte)p.iHairStyle).Push((byte)p.iHairColor);
	}

	/// <summary>A player offered at team creation, as AMiscGame.TeamCreatePlayer reads one, with its place in the squad or not.</summary>
	public static COut OfferedPlayer(this COut kOut, STPlayer p, bool bFormatIdx)
	{
		kOut.Text(p.strPlayerShort).Text(p.strPlayerName).Push((byte)p.iAge).Push((byte)p.iHeight).Push((byte)p.iWeight)
			.Push((ushort)p.ePlayerNationID).Push(p.iLicenseNumber).Push(p.iOriginID).Push((byte)p.iCostLevel).Push((byte)p.iMaxCostLevel)
			.Push(p.iResID).Push((byte)p.eBestPosAbType).Push(p.byBestPosValue).Push(p.byFootType).Push(p.byPlayingClubID).Push(p.iPlayerGrade);
		Positions(kOut, p);
		Stats(kOut, p, p.aiAbValues);
		kOut.Push((byte)p.ePlayerCardGrade);
		if (bFormatIdx)
			kOut.Push((byte)p.iTeamFormatIdx1);
		return kOut;
	}
}
