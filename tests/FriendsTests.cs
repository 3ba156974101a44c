using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;
using Defines;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class FriendsTests
{
	[Fact]
	public void LineAnswersReachTheFriendPanelWhichThenAsksTheServerForItsFriends()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Home(server);
		SharedData._listFriendLine = null;
		IntroLineApi.Instantiate();
		TestRun.Until(() => SharedData.stAuthLine.eAuthType == E_AUTH_TYPE.LINE);

		var panel = LinePanel();
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestListFriend2__));
		var profile = (STFriend)typeof(HomeFriendsLinePenel).GetField("_stFriendLineMyProfile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
		Assert.Equal(SharedData.stAuthLine.mid, profile._strMid);
		Assert.Empty(SharedData._listFriendLine);
	}

	[Fact]
	public void ServerFriendsAreSyncedWithTheLineFriendList()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Home(server);
		SharedData._listFriendLine = null;
		SharedData.stAuthLine.eAuthType = E_AUTH_TYPE.LINE;
		var api = IntroLineApi.Instantiate();
		var panel = LinePanel();
		// LINE's answers: friends a and b, of whom b plays the game.
		api.OnLineFriends("display=2&total=2&mid=a&displayName=A&mid=b&displayName=B");
		api.OnLineGameFriends("display=1&total=1&mid=b");
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestListFriend2__);
		Assert.Equal(new[] { E_FRIEND_LINE_TYPE.E_FRIEND_LINE_FRIEND, E_FRIEND_LINE_TYPE.E_FRIEND_LINE_GAMEFRIEND }, SharedData._listFriendLine.Select(f => f._eFriendLineType));

		// The server holds c, no longer a LINE friend, and d, a friend of another kind; 12 invites.
		Net.Reply(S.__ENUM_FUNCTION_TYPE_ResponseListFriend2__, o => o.Block(b => Friend(Friend(b.AddUint(2), 3, "line@c", 1), 4, "line@d", 2).AddByte(0).AddInt(12)));
		Assert.Equal(new[] { "b" }, Mids(server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestAddPlatformFriend__)));
		Assert.Equal(3, panel._listLineRewardGet.Count(go => go.activeSelf));

		Net.Reply(S.__ENUM_FUNCTION_TYPE_ResponseAddPlatformFriend__, o => o.Block(b => Friend(b.AddUint(1), 2, "line@b", 1).AddByte(0)));
		Assert.Equal(new[] { "c" }, Mids(server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestDelPlatformFriend__)));
	}

	[Fact]
	public void FriendActionsSendTheTeamTheyAreFor()
	{
		TestRun.Start();
		using var server = new ServerSide();
		SHome home = Net.Home(server);
		// Each as its screen asks (the friend list's match, accept, delete and recommendation
		// reject, the search popup's add), and state 25, the friend point.
		var actions = new (int state, int team, ushort protocol)[]
		{
			((int)SHome.E_REQUEST.FRIEND_MATCH, 11, P.__ENUM_FUNCTION_TYPE_RequestFriendMatch__),
			((int)SHome.E_REQUEST.FRIEND_ALLOW, 12, P.__ENUM_FUNCTION_TYPE_RequestAllowFriend__),
			((int)SHome.E_REQUEST.FRIEND_DELETE, 13, P.__ENUM_FUNCTION_TYPE_RequestDelFriend__),
			((int)SHome.E_REQUEST.FRIEND_REJECT, 14, P.__ENUM_FUNCTION_TYPE_RequestDelFriend__),
			(E_SERVICE_HOME.FRIEND_TEAM_SEARCH, 15, P.__ENUM_FUNCTION_TYPE_RequestAddFriend__),
			(25, 16, P.__ENUM_FUNCTION_TYPE_RequestSendFriendPoint__),
		};
		foreach (var action in actions)
		{
			home.Request(action.state, action.team);
			var (_, protocol, fields) = server.Read();
			fields.Pop(out int team);
			Assert.Equal((action.protocol, action.team), (protocol, team));
			// Not asked again when the scene's last request is replayed after a reconnect.
			Assert.Equal(0, home._iRequestState);
		}

		byte[] name = Encoding.UTF8.GetBytes("FC 서울");
		home.Request(E_SERVICE_HOME.TEAM_USE_CHECK, name.Length, name);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestSearchFriend__).Pop(out int _, out byte[] searched);
		Assert.Equal(name, searched);
		home.Request((int)SHome.E_REQUEST.LISTFRIEND);
		server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestListFriend__);
		Assert.Equal((int)SHome.E_REQUEST.LISTFRIEND, home._iRequestState);
	}

	[Fact]
	public void FriendRepliesUpdateTheListAndBookTheFriendly()
	{
		TestRun.Start();
		using var server = new ServerSide();
		Net.Home(server);
		var screen = new GameObject("HomeFriendsLine").AddComponent<HomeFriendsLine>();
		var waiting = new STFriend { _iFriendTeamID = 11 };
		var rival = new STFriend { _iFriendTeamID = 12, _iFriendUserNumber = 7, _strFriendTeamName = "Rivals", _sFriendEmblemID = 3, _byFriendAllow = 1 };
		screen._listFriend = new List<STFriend> { waiting, rival };
		screen._stFriendSelect = rival;

		Net.Reply(S.__ENUM_FUNCTION_TYPE_ResponseAllowFriend__, o => o.Push(11));
		Assert.Equal(1, waiting._byFriendAllow);

		Net.Reply(S.__ENUM_FUNCTION_TYPE_ResponseFriendMatch__, o => o.Push(1).Push(12).Push(500).Push(600).Push((int)E_GAMESTYPE.USERFRIENDLY).Push(1715342400));
		STSchedule match = Assert.Single(SharedData.listSchedule);
		Assert.Equal((500, 600, E_RESULT.READY, E_HOMEAWAY.HOME, 12u, "Rivals"), (match.iGameID, match.iScheduleID, match.eResult, match.eHomeAway, match.uiTeamID, match.strTeamName));

		// The next list counts the friendlies asked of each friend.
		Net.Reply(S.__ENUM_FUNCTION_TYPE_ResponseListFriend__, o => o.Block(b => b.AddUint(0).AddByte(0)));
		Assert.Equal(1u, screen._dicLast24h[12]);

		Net.Reply(S.__ENUM_FUNCTION_TYPE_ResponseDelFriend__, o => o.Push(12));
		Assert.Equal(new[] { waiting }, screen._listFriend);
	}

	// The LINE friend panel with the reward counter it writes to; its Awake starts the LINE sync.
	static HomeFriendsLinePenel LinePanel()
	{
		Scene.Wake<HomeFriendsLineReward>("HomeFriendsLineReward", reward => reward._dfontLineRewardCount = reward.gameObject.AddComponent<T3DynamicFont>());
		return Scene.Wake<HomeFriendsLinePenel>("HomeFriendsLinePenel", panel =>
		{
			panel._scrHomeFriendsLinePopup = new GameObject("Popup").AddComponent<HomeFriendsLinePopup>();
			panel._listLineRewardGet = Enumerable.Range(0, 6).Select(i => new GameObject("Get" + i)).ToList();
		});
	}

	// A server friend record as the platform friend replies carry it.
	static COut Friend(COut o, int team, string loginId, byte type)
	{
		o.AddInt(team).AddInt(team + 100).AddString(loginId).AddString("FC" + team).AddShort(1).AddInt(0);
		return o.AddByte(type).AddByte(0).AddInt(0).AddInt(0).AddInt(0).AddInt(0).AddByte(0).AddInt(0);
	}

	// The LINE ids a platform friend request carries: a count, then each id with its length.
	static string[] Mids(CIn fields)
	{
		fields.Pop(out int _, out byte[] payload);
		var kIn = new CIn(payload);
		return Enumerable.Range(0, kIn.ReadInt()).Select(i => kIn.ReadString(kIn.ReadInt())).ToArray();
	}
}
