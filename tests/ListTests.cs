using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ListTests
{
	/// <summary>The schedule result's goal adapter as that screen uses it; only the row prefab comes from here.</summary>
	class GoalRows : ScheduleResult.EfficedentAdapter
	{
		public GameObject _goRow;

		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			goProto = goProto ?? _goRow;
			return base.getShuttleView(ref goProto, iShuttleIdx);
		}
	}

	[Fact]
	public void ShuttleListMakesItsRowsOnceAndRecyclesThemAsItScrolls()
	{
		TestRun.Start();
		Scene.Root();
		var view = Scene.Wake<T3ListViewShuttleVertical>("List", v => v.height = 270);
		var adapter = new GoalRows { _goRow = new GameObject("GoalRow") };
		adapter._goRow.AddComponent<exSprite>();
		foreach (string path in new[] { "Goal/sprTimeBox/fontTime", "Goal/fontName", "Assist/fontName" })
			Child(adapter._goRow, path).AddComponent<T3DynamicFont>();

		view.SetAdapter(adapter);
		adapter.SetName("Left");
		adapter.SetData(Enumerable.Range(0, 20).Select(i => new ScheduleResult.STGoalPlayer(i + "'", "goal" + i, "")).ToList());
		adapter.notifyDataSetChanged(true);
		TestRun.Frames(2);
		Assert.Equal(8, view.transform.Find("Scroll").childCount);
		Assert.Equal(("goal0", "goal7"), (Goal("LeftLine0"), Goal("LeftLine7")));

		// Scrolled down five rows: the five rows gone over the top come back as rows 8 to 12.
		view.SetPosition(5);
		TestRun.Frames(2);
		Assert.Equal(8, view.transform.Find("Scroll").childCount);
		Assert.Equal(("goal8", "goal12", "goal5"), (Goal("LeftLine0"), Goal("LeftLine4"), Goal("LeftLine5")));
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

		sort.Sort(ref list, 1);
		Assert.Equal(new ulong[] { 3, 4, 2, 1 }, Order());
		sort.Sort(ref list, KeyDefine.MEMBER_SORT_9);
		Assert.Equal(new ulong[] { 4, 2, 3, 1 }, Order());
		sort.Sort(ref list, 10);
		Assert.Equal(new ulong[] { 3, 2, 4, 1 }, Order());
		sort.Sort(ref list, 0);
		Assert.Equal(new ulong[] { 3, 2, 4, 1 }, Order());
		Assert.Same(shared, list);
	}

	static Defines.STPlayer Card(ulong uID, Defines.E_PLAYER_POS_AB ePos, int iAbility, int iAge, string strName)
	{
		var stPlayer = new Defines.STPlayer { ui64PlayerID = uID, eBestPosAbType = ePos, iAge = iAge };
		stPlayer.aiAbValues[0] = iAbility;
		stPlayer.SetPlayerName(strName);
		return stPlayer;
	}

	static GameObject Child(GameObject root, string path)
	{
		Transform parent = root.transform;
		foreach (string name in path.Split('/'))
		{
			Transform child = parent.Find(name);
			if (null == child)
			{
				child = new GameObject(name).transform;
				child.parent = parent;
			}
			parent = child;
		}
		return parent.gameObject;
	}

	static string Goal(string strRow)
	{
		return GameObject.Find(strRow + "/Goal/fontName").GetComponent<T3DynamicFont>().text;
	}
}
