using System.Linq;
using Xunit;
using Defines;
using Cache = __CALVAVEX_PROXY__.CCli2Cache;
using CacheReply = __CALVAVEX_STUB__.CCache2Cli;
using Message = __CALVAVEX_PROXY__.CCli2Message;

/// <summary>
/// The guided tutorial (STutorial) the home starts for a rookie: the rookie's first, Tutorial/t101001 — a girl's line
/// taken on by the touch button's default tag, one waiting for its own tag, one marking tutorial 0 done, one going on
/// by itself.
/// </summary>
public class TutorialTests
{
	const string LINE = "tugirl/textbg/font";

	// The girl's line shown, if any.
	static string Line()
	{
		string line = Program.Screen().LastOrDefault(s => s.Contains("/" + LINE + ": "));
		return line?.Substring(line.IndexOf(": ") + 2);
	}

	// The home of a rookie-league team that has not done its first tutorial, its first page shown.
	static void RookieHome(ServerSide server)
	{
		HomeTests.LoadHome(server, HomeTests.GameLogin(E_REUSE_STATE.NORMAL, new byte[0]), HomeTests.BaseInfo(E_GAMESTYPE.ROOKIELG, 0, 0));
		TestRun.Until(() => Line() == "Welcome to your club, coach. Tap to go on.");
	}

	[Fact]
	public void ARookiesHomeRunsTheFirstTutorialPageByPageUntilItIsDone()
	{
		using var server = new ServerSide();
		RookieHome(server);
		Assert.True(STutorial.IsRun());
		// The home asked for its mailbox count when it started.
		TestRun.WhileFramesRun(() => server.ReadUntil(Message.__ENUM_FUNCTION_TYPE_RequestLetterBoxCount__));

		Game.Tap("STutorial/btnTouch 999997");
		Assert.Equal("This step waits for its own button.", Line());
		// This page waits for tag 999998: the default tag leaves it where it is.
		Game.Tap("STutorial/btnTouch 999997");
		Assert.Equal("This step waits for its own button.", Line());
		Game.Tap("STutorial/btnTouch 999998");

		// The "complete" page marks tutorial 0 taken and done, and asks for the mailbox count again.
		Assert.Equal("Your first steps are done.", Line());
		Assert.True(SharedData.abitTutorialReserve[0] && SharedData.abitTutorial[0]);
		TestRun.WhileFramesRun(() => server.ReadUntil(Message.__ENUM_FUNCTION_TYPE_RequestLetterBoxCount__));

		// The last page goes on by itself after its second, past the end: the tutorial is gone.
		Game.Tap("STutorial/btnTouch 999997");
		Assert.Equal("See you on the pitch.", Line());
		Assert.True(STutorial.IsRun());
		TestRun.Until(() => !STutorial.IsRun());
		Assert.Null(UnityEngine.GameObject.Find("STutorial"));
		// The device's back key goes back a scene again: it closes the missions.
		Game.Tap("SHome/btnMission 314");
		Assert.NotNull(HomeMissions._this);
		UnityEngine.Input.PressKey(UnityEngine.KeyCode.Escape);
		TestRun.Until(() => HomeMissions._this == null);
	}

	[Fact]
	public void ASecondBaseInfoInTheSameRunLeavesTheRunningTutorialWhereItIs()
	{
		using var server = new ServerSide();
		RookieHome(server);
		Game.Tap("STutorial/btnTouch 999997");

		// A new league season makes the game ask for the base info again; the home starts its tutorial once a run.
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_NotifyNewRegularLeagueInfo__, o => o.Push(0).Push(0).Push(0, new byte[0]));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestTeamBaseInfo2__));
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo2__, o => o.Push(0).Block(HomeTests.BaseInfo(E_GAMESTYPE.ROOKIELG, 0, 0)));
		// The home's handling of it ends by asking for the billing items.
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestBillingItems__));
		TestRun.Frames(10);
		Assert.Equal((1, "This step waits for its own button."), (STutorial._sTutorial._iPage, Line()));
	}
}
