using Defines;
using static vsmMatchFormation;

/// <summary>
/// The team a test's server side gives the game at the home: 18 players (ids 1 to 18, licenses 1001 to
/// 1018, the first eleven in a 4-4-2, the rest on the bench), its name, fund and points, written as the
/// game's readers take them (AMiscGame.CreatePlayer, LoginNet.ResponseTeamBaseInfo2).
/// </summary>
public static class Team
{
	public const int Players = 18;
	public const string Name = "Test FC";
	public const int FPoint = 100000, DPoint = 100;
	// When the contracts end, as STPlayer.GetLeftContractDays reads them: 30 days after the game login's server time.
	public const int ContractEnd = 1700000000 + 30 * 24 * 60 * 60;
	public static readonly E_PLAYER_POS_AB[] Positions = {
		E_PLAYER_POS_AB.GK, E_PLAYER_POS_AB.LB, E_PLAYER_POS_AB.CB, E_PLAYER_POS_AB.CB, E_PLAYER_POS_AB.RB, E_PLAYER_POS_AB.LM,
		E_PLAYER_POS_AB.CM, E_PLAYER_POS_AB.CM, E_PLAYER_POS_AB.RM, E_PLAYER_POS_AB.ST, E_PLAYER_POS_AB.ST, E_PLAYER_POS_AB.GK,
		E_PLAYER_POS_AB.CB, E_PLAYER_POS_AB.RB, E_PLAYER_POS_AB.CDM, E_PLAYER_POS_AB.CAM, E_PLAYER_POS_AB.LWF, E_PLAYER_POS_AB.RWF };

	/// <summary>
	/// Player i as AMiscGame.CreatePlayer reads one: 0 to 17 in the squad at place i, the others outside it (place 100)
	/// in the same positions again, or at the slot given; of potential 5, or the one given.
	/// </summary>
	public static COut Player(this COut o, int i, E_CARDGRADE grade = E_CARDGRADE.E_CARDGRADE_NORMAL, int slot = -1, int potential = 5)
	{
		E_PLAYER_POS_AB pos = Positions[i % Players];
		byte place = (byte)(slot >= 0 ? slot : i < Players ? i : 100);
		o.Push((ulong)(i + 1)).AddString("P" + (1001 + i)).AddString("Player " + (1001 + i)).Push((byte)24).Push((byte)180).Push((byte)75)
			.Push((ushort)E_NATION.KOREA).Push(1001 + i).Push((byte)1).Push((byte)potential).Push(0).Push(ContractEnd).Push(0).Push((byte)pos).Push((byte)60)
			.Push((byte)100).Push(place).Push(place).Push((byte)0).Push(1001 + i).Push(0).Push(0).Push(0);
		for (int p = 0; p < (int)E_PLAYER_POS_AB.MAX; p++)
			o.Push((byte)(p == (int)pos ? 60 : 0));
		// The abilities (20 of the 24, keepers without the defending four, the others without the keeping four), the
		// enchant level and its 20.
		o.Push(new byte[20]).Push((byte)0).Push(new byte[20]);
		return o.Push(0).Push((byte)grade).Push(0).Push((short)E_NATION.KOREA).Push((byte)0).Push((byte)0);
	}

	/// <summary>
	/// Players as the team-creation replies carry them: two texts, then fixed fields (zero but the license number,
	/// 100 on), the position (0 and 1 forwards, 2 and 3 midfielders, 4 and 5 defenders, and so on) and ability
	/// bytes, the card grade and, in the squad's reply, the formation index.
	/// </summary>
	public static COut Offered(COut o, int count, bool formationIndex, ushort nation = 0)
	{
		for (int i = 0; i < count; i++)
		{
			o.AddString("").AddString("P" + i).Push(new byte[3]).Push(nation).Push(100 + i).Push(0).Push(new byte[6]).Push((byte)(new byte[] { 0, 1, 6, 3, 12, 13 }[i % 6])).Push(new byte[3]).Push(0).Push(new byte[37]);
			if (formationIndex)
				o.Push((byte)i);
		}
		return o;
	}

	public static void WritePlayers(COut o)
	{
		WritePlayers(o, Players);
	}

	public static void WritePlayers(COut o, int count)
	{
		for (int i = 0; i < count; i++)
			o.Player(i);
	}

	/// <summary>A 4-4-2, as the game encodes a formation.</summary>
	public static byte[] Formation()
	{
		var fmt = new FmtFormation { attLine = EFmtAttDefLine.eFmtAttDef_underFW, defLine = EFmtAttDefLine.eFmtAttDef_underDF, defLineAttRate = 0.5f, widthRate = 3.9f };
		int[] lines = { 5, 4, 4, 4, 4, 2, 2, 2, 2, 0, 0 }, seqs = { 2, 0, 1, 3, 4, 0, 1, 3, 4, 1, 3 };
		for (int i = 0; i < 11; i++)
			(fmt.loc_normal[i], fmt.overlap[i]) = (new FmtLocation { line = (EFmtLocVertical)lines[i], seq = (EFmtLocHorizontal)seqs[i] }, new FmtOverlapping());
		for (int i = 0; i < fmt.stAutoChange.astAutoChangeSet.Length; i++)
			fmt.stAutoChange.astAutoChangeSet[i] = new PLAYER_AUTO_CHANGE_SET();
		return AMiscGame.FmtEncodeFormation(fmt);
	}

	/// <summary>The team's base info in an amateur league, its flags all clear, as LoginNet.ResponseTeamBaseInfo2 reads it.</summary>
	public static void WriteBaseInfo(COut o)
	{
		WriteBaseInfo(o, new short[4]);
	}

	/// <summary>The base info with these team colours: the league line-up's two, then the free line-up's.</summary>
	public static void WriteBaseInfo(COut o, short[] colours)
	{
		byte[] formation = Formation(), bits = new byte[64];
		o.Push(0).Push(1).Push(1).Push(1).Push(0).Push(0).Push(1).Push(1).AddString(Name).Push((short)E_NATION.KOREA).Push((byte)0)
			.Push((int)E_GAMESTYPE.AMALG).Push(1).Push(0).Push(0).Push(FPoint).Push(0).Push(DPoint).Push((short)30).Push(40)
			.Push(formation.Length, formation).Push(formation.Length, formation).Push((short)1).Push((short)1).Push(bits.Length, bits).Push(bits.Length, bits)
			.Push(colours[0]).Push(colours[1]).Push(colours[2]).Push(colours[3]).Push(bits.Length, bits).Push(bits.Length, bits).Push(bits.Length, bits)
			.Push(0).Push((byte)0).Push(bits.Length, bits).Push(bits.Length, bits).Push(bits.Length, bits).Push(0).AddString("").Push(0);
	}
}
