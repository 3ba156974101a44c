using System.Linq;
using Defines;
using UnityEngine;
using Xunit;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class RecordTests
{
	// The club screen from the home's bottom menu, then one of its top buttons (5511 history, 5512 records).
	static void Club(ServerSide server, string button)
	{
		Game.Home(server);
		Game.Tap("btnClub 8606");
		TestRun.Until(() => SClubInfo._this != null && !T3Loading.IsRun());
		Game.Tap(button);
	}

	[Fact]
	public void TheClubsRecordButtonListsTheTeamsRecordsWithLossesAndWinRate()
	{
		using var server = new ServerSide();
		Club(server, "SClubInfo/btnRecord 5512");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestTotalRecordInfo__));

		// No titles; 20 pro league games (11 won, 4 drawn) over 2 seasons, and an FA cup not played.
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseTotalRecordInfo__, o => o.Block(b => b.Push(0).Push(2)
			.Push((int)E_GAMESTYPE.PROLG).Push(3).Push((short)20).Push((short)11).Push((short)4).Push((short)30).Push((short)12).Push((short)37).Push((short)2)
			.Push((int)E_GAMESTYPE.FACUP).Push(1).Push(new byte[14])));
		var screen = ShownTexts.With("RI1/dfontRecordName");
		Assert.Contains("SRoot/SClubInfo/SRecordInfo/_dfontTeamName: Test FC - records", screen);
		string row = "SRoot/SClubInfo/SRecordInfo/_listView/Scroll/RI";
		Assert.Equal(new[] { "Pro League 3", "20", "11", "4", "5", "55%" },
			new[] { "dfontRecordName", "dfontTotal", "dfontWin", "dfontDraw", "dfontLose", "dfontRate" }.Select(text => screen.At(row + "0/" + text)));
		// A record of no games has no losses and a rate of 0.
		Assert.Equal(new[] { "FA Cup", "0", "0%" }, new[] { "dfontRecordName", "dfontLose", "dfontRate" }.Select(text => screen.At(row + "1/" + text)));
	}

	[Fact]
	public void TheClubsHistoryButtonListsTheTeamsSeasonsNewestFirstAndSumsUpTheNewest()
	{
		using var server = new ServerSide();
		Club(server, "SClubInfo/btnHistory 5511");

		// The club screen names its own team (the test team: user 1, team 1).
		var asked = TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestOtherTeamHistory__));
		asked.Pop(out int user).Pop(out int team);
		Assert.Equal((1, 1), (user, team));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseOtherTeamHistory__, o => o.Push(1).Push(1).Block(b =>
		{
			b.Push(3);
			foreach (var (year, week) in new[] { (2013, 9), (2014, 3), (2014, 5) })
				b.Push((short)year).Push((short)week).Push((int)E_GAMESTYPE.PROLG).Push(1).Push((byte)0).Push(2).Push(0).Push(4)
					.Push((short)week).Push((short)1).Push((short)2).Push(3f).Push((short)7).Push((short)4);
		}));
		var screen = ShownTexts.With("RI2/dfontSeason");
		string info = "SRoot/SClubInfo/SResultInfo/";
		Assert.Equal(new[] { "Test FC - history", "14-5 SEASON", "Pro League 2", "5", "1", "2", "3" },
			new[] { "_dfontTeamName", "_dfontTSeason", "_dfontTLeague", "_dfontBWin", "_dfontBDraw", "_dfontBLose", "_dfontBGD" }.Select(text => screen.At(info + text)));
		Assert.Equal(new[] { "14-5", "14-3", "13-9" }, Enumerable.Range(0, 3).Select(i => screen.At(info + "_listView/Scroll/RI" + i + "/dfontSeason")));
		// The list is padded to 12 rows; the padding rows are drawn empty and dimmed.
		Assert.Equal(0.25f, GameObject.Find(info + "_listView/Scroll/RI3").GetComponent<exSprite>().color.a);
	}
}
