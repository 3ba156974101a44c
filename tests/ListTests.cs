/*
 * Checks two player lists. The squad screen's bench list shows the 42 players outside an 18-player
 * squad two to a row, using eight row views that are reused as it scrolls. PlayerListSort reorders
 * a list in place for several sort keys.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ListTests
{
	[Fact]
	public void TheSquadsBenchListShowsTheOthersTwoARowAndRecyclesItsRowsAsItScrolls()
	{
		using var server = new ServerSide();
		// 60 players: 18 in the squad, 42 outside it, two to a row of the squad screen's bench list.
		Game.Home(server, 60);
		Game.Tap("SMainMenu/btnSquad 8602");
		TestRun.Until(() => SSquad._this != null);
		// Waits until touches are unlocked and no field player is moving, so the bench list is
		// laid out before its rows are read.
		TestRun.Until(() => !SSquad._this._bTouchLock && !SSquad._this._scrSquadField._bSquadFieldPlayerMove);
		T3ListViewShuttleVertical view = SSquad._this._scrSquadField._listView;
		SquadPlayerReserve[] rows = view.GetComponentsInChildren<SquadPlayerReserve>();
		// Local helper reading a squad player's id through its field-player and player structs.
		ulong Id(SquadPlayer player) => player._stSquadFieldPlayer._stPlayer.ui64PlayerID;

		// Eight row views for 21 rows, each showing two of those outside the squad.
		Assert.Equal(Enumerable.Range(0, 8).Select(i => "SPE" + i), rows.Select(r => r.name));
		// Before scrolling, each row view shows the row of its own index.
		Assert.Equal(Enumerable.Range(0, 8), rows.Select(r => r._iPosition));
		ulong[] shown = rows.SelectMany(r => new[] { Id(r._scrSquadPlayerLeft), Id(r._scrSquadPlayerRight) }).ToArray();
		// 8 row views times 2 players gives 16 distinct ids, so no player is shown twice.
		Assert.Equal(16, shown.Distinct().Count());
		// Of ids 1 to 60, only 19 to 60 are on the bench.
		Assert.All(shown, id => Assert.InRange(id, 19ul, 60ul));

		// Scrolled down five rows: the five row views gone over the top come back as rows 8 to 12.
		ulong first = Id(rows[0]._scrSquadPlayerLeft);
		view.SetPosition(5);
		// Two frames let the list move its row views after the new position.
		TestRun.Frames(2);
		// Row views 0 to 4 went past the top and now hold rows 8 to 12. Views 5 to 7 keep rows 5
		// to 7.
		Assert.Equal(new[] { 8, 9, 10, 11, 12, 5, 6, 7 }, rows.Select(r => r._iPosition));
		Assert.NotEqual(first, Id(rows[0]._scrSquadPlayerLeft));
		// Scrolling made no new row views; the eight were reused.
		Assert.Equal(8, view.GetComponentsInChildren<SquadPlayerReserve>().Length);
	}

	[Fact]
	public void PlayerListSortOrdersInPlaceByTheSortThenByPlayerId()
	{
		TestRun.Start();
		var list = new List<Defines.STPlayer>
		{
			Card(1, Defines.E_PLAYER_POS_AB.GK, 50, 30, "Cid"),
			Card(2, Defines.E_PLAYER_POS_AB.CM, 40, 22, "Bo"),
			Card(3, Defines.E_PLAYER_POS_AB.ST, 10, 22, "Al"),
			Card(4, Defines.E_PLAYER_POS_AB.CM, 60, 19, "Bo"),
		};
		List<Defines.STPlayer> shared = list;
		var sort = new PlayerListSort();
		ulong[] Order() => list.Select(p => p.ui64PlayerID).ToArray();

		// Each call resorts the same four cards, so every order depends only on the key, not on
		// the order before.
		sort.Sort(ref list, 1);
		Assert.Equal(new ulong[] { 3, 4, 2, 1 }, Order());
		sort.Sort(ref list, KeyDefine.MEMBER_SORT_9);
		Assert.Equal(new ulong[] { 4, 2, 3, 1 }, Order());
		sort.Sort(ref list, 10);
		Assert.Equal(new ulong[] { 3, 2, 4, 1 }, Order());
		// Key 0 leaves the order that key 10 gave unchanged.
		sort.Sort(ref list, 0);
		Assert.Equal(new ulong[] { 3, 2, 4, 1 }, Order());
		// Though passed by ref, the list object is the same one, so callers holding it see the new
		// order.
		Assert.Same(shared, list);
	}

	static Defines.STPlayer Card(ulong uID, Defines.E_PLAYER_POS_AB ePos, int iAbility, int iAge, string strName)
	{
		var stPlayer = new Defines.STPlayer { ui64PlayerID = uID, eBestPosAbType = ePos, iAge = iAge };
		// The ability value goes into the first slot of aiAbValues.
		stPlayer.aiAbValues[0] = iAbility;
		stPlayer.SetPlayerName(strName);
		return stPlayer;
	}
}
