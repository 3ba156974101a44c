using Defines;

/// <summary>Rows of the game's data: an item as its Lua item table gives it, a card of the team in SharedData.</summary>
public static class Rows
{
	/// <summary>An item table row: one item for "120" (currency 3), on sale from 2000 to 2099.</summary>
	public static STItems Item(int type, int id, int shop, int param1 = 0, int param3 = 0, string purchaseId = "")
	{
		return new STItems(type, id, shop, "item" + id, "", "", 0, 0, 3, "120", 0, 1, 0, 0, 0, param1, 0, param3, 0, 0,
			"", purchaseId, "", "2000.01.01 00:00:00", "2099.12.31 23:59:59", 0, "", "");
	}

	/// <summary>A card of the team's (in SharedData), on the bench unless placed.</summary>
	public static STPlayer TeamPlayer(int id, int idx1 = 100)
	{
		var player = new STPlayer { ui64PlayerID = (ulong)id, iTeamFormatIdx1 = idx1, iTeamFormatIdx2 = 100 };
		SharedData.stTeamInfo.listPlayer.Add(player);
		return player;
	}
}
