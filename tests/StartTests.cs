using System.Text;
using UnityEngine;
using Xunit;
using Login = __CALVAVEX_PROXY__.CCli2Login;
using Cache = __CALVAVEX_PROXY__.CCli2Cache;
using LoginReply = __CALVAVEX_STUB__.CLogin2Cli;
using CacheReply = __CALVAVEX_STUB__.CCache2Cli;

public class StartTests
{
	[Fact]
	public void TheStartGoesThroughTheIntroAndTheLoginButtonLogsInToTheHomeWhichAsksForItsScene()
	{
		using var server = new ServerSide();
		Game.Start(server);
		Game.ToLogin(server);
		Assert.NotNull(GameObject.Find("IntroLineApi"));

		// The login screen's button, as the Player taps it; the LINE login left its account to sign in with.
		Game.Tap("btnNormal");
		var login = TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__));
		login.Pop(out int lenId, out byte[] id).Pop(out int lenToken, out byte[] token);
		Assert.Equal(("local", AndroidJava.LinePlugin.AccessToken), (Encoding.UTF8.GetString(id), Encoding.UTF8.GetString(token)));

		server.Send(Defines.E_SERVICE.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseLogin__, o => o.Push(0).AddString(AndroidJava.LinePlugin.AccessToken));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestGameLogin__));
		// An account with a team: the home scene loads in place of the intro and asks for its scene.
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseGameLogin__, o => o.Push(0).Push(1700000000).Push((byte)Defines.E_REUSE_STATE.NORMAL).Push((byte)0).Push(0, new byte[0]));
		var check = TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestCheckScene__));
		check.Pop(out int viewType);
		Assert.Equal(1, viewType);
		Assert.NotNull(GameObject.Find("SRoot/SHome").GetComponent<SHome>());
		Assert.True(SIntro._this == null);
	}

	[Fact]
	public void TheHomeOfATeamShowsItsFundAndPoints()
	{
		using var server = new ServerSide();
		SHome home = Game.Home(server);
		Assert.Contains("SRoot/SHome/_scrHomeTopAsset/_dfontFP: 100,000", Program.Screen());
		Assert.Equal(Team.Players, SharedData.stTeamInfo.listPlayer.Count);
	}
}
