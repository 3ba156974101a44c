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
	public void LoginButtonTouchedLogsInAndLoadsTheHomeWhichAsksForItsScene()
	{
		TestRun.Start();
		using var server = new ServerSide();
		// The intro scene's login button (its sprite and collider, 300 x 80 at (0, -220)) before its 2D camera, where
		// a world unit is a pixel of the 1080 x 640 layout T3ButtonManager takes touches in.
		var btnNormal = new GameObject("btnNormal");
		btnNormal.AddComponent<exSprite>();
		btnNormal.AddComponent<BoxCollider>().size = new Vector3(300, 80, 1);
		btnNormal.AddComponent<T3BaseButton>();
		btnNormal.transform.position = new Vector3(0, -220, 100);
		var intro = Scene.Intro();
		(Camera.main.orthographic, Camera.main.orthographicSize) = (true, 320);
		Scene.Loading();
		// Stands in for the missing prefab "Prefab/Toasts/Toast" that SRoot shows (a scene change hides it).
		new GameObject("Toast").AddComponent<T3Toast>();
		Net.PointAt(server);
		PlayerPrefs.SetInt("USERTYPE", (int)LoginNet.E_USERTYPE.LINE);
		PlayerPrefs.SetString("ID", "u1");
		PlayerPrefs.SetString("TOKEN", "t0k");
		TestRun.Frames(1);
		intro.SetState(SIntro.E_STATE.S50_LOGIN);

		// A tap on the button: 480, 100 on the 960 x 640 screen.
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			Input.SetTouches(new Touch { position = new Vector2(480, 100), phase = phase });
			TestRun.Frames(1);
		}
		var login = TestRun.WhileFramesRun(() => server.ReadUntil(Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__));
		login.Pop(out int lenId, out byte[] id).Pop(out int lenToken, out byte[] token);
		Assert.Equal(("u1", "t0k"), (Encoding.UTF8.GetString(id), Encoding.UTF8.GetString(token)));

		server.Send(Defines.E_SERVICE.LOGIN, LoginReply.__ENUM_FUNCTION_TYPE_ResponseLogin__, o => o.Push(0).AddString("t0k"));
		TestRun.WhileFramesRun(() => server.ReadUntil(Cache.__ENUM_FUNCTION_TYPE_RequestGameLogin__));
		// An account with a team: the home scene loads (GoHome then stops at its main menu, a missing prefab).
		server.Send(CacheReply.__ENUM_FUNCTION_TYPE_ResponseGameLogin__, o => o.Push(0).Push(1700000000).Push((byte)Defines.E_REUSE_STATE.NORMAL).Push((byte)0).Push(0, new byte[0]));
		// The login's push token, then the home's first request (its Start stops at the missing background, SRoot/BG).
		Assert.Equal(Cache.__ENUM_FUNCTION_TYPE_RequestPushTokenInfo__, TestRun.WhileFramesRun(server.Read).protocol);
		var (_, protocol, check) = TestRun.WhileFramesRun(server.Read);
		check.Pop(out int viewType);
		Assert.Equal((Cache.__ENUM_FUNCTION_TYPE_RequestCheckScene__, 1), (protocol, viewType));
		Assert.NotNull(GameObject.Find("SHome").GetComponent<SHome>());
		Assert.Null(GameObject.Find("SIntro"));
	}
}
