using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;
using Defines;
using P = __CALVAVEX_PROXY__.CCli2Cache;
using S = __CALVAVEX_STUB__.CCache2Cli;

public class FriendsTests
{
	// The teams the server side holds as this team's: a friend, a team that asked it, one it asked.
	const int FRIEND = 11, ASKER = 12, ASKED = 13;

	// A friend record as the friend lists carry it (LoginNet.ResponseListFriend); the LINE lists add the invitation time.
	static COut Friend(COut o, int team, string name, byte type, byte allow, byte allowType, string loginId = null, bool invite = false)
	{
		o.Push(team).Push(team + 100).AddString(loginId ?? "line@m" + team).AddString(name).Push((short)1).Push(1700000000)
			.Push(type).Push(allow).Push(0).Push(0).Push(0).Push(0).Push(allowType);
		return invite ? o.Push(0) : o;
	}

	// The LINE ids a platform request carries: a count, then each id with its length.
	static string[] Mids(CIn fields)
	{
		fields.Pop(out int _, out byte[] payload);
		var kIn = new CIn(payload);
		return Enumerable.Range(0, kIn.ReadInt()).Select(i => kIn.ReadString(kIn.ReadInt())).ToArray();
	}

	// The requests the game sent, read until each of these came, by protocol.
	static Dictionary<ushort, CIn> ReadEach(ServerSide server, params ushort[] protocols)
	{
		var read = new Dictionary<ushort, CIn>();
		TestRun.WhileFramesRun(() =>
		{
			while (!protocols.All(read.ContainsKey))
			{
				var frame = server.Read();
				read[frame.protocol] = frame.fields;
			}
			return 0;
		});
		return read;
	}

	// LINE's question to the game server, which of its friends play (LINE_FRIENDS): its service and id.
	const byte LINE_SERVICE = 0x4C;
	const ushort LINE_ASK = 1;

	// The friends popup opened from the home's friends button: its list answered with a friend, a request it got and one
	// it sent; the LINE sync (LINE's friends these, those of them who play as the server side says) answered with the
	// friend and an invitation count, to its end. Gives the LINE ids the sync deleted.
	static string[] Open(ServerSide server, int invitations = 0, string friends = null, params string[] playing)
	{
		Game.Home(server, friends: friends);
		Game.Tap("SHome/btnFriends 311");
		var read = new Dictionary<ushort, CIn>();
		if (friends != null)
		{
			// LINE asks on a connection of its own; the answer goes back on it.
			TestRun.WhileFramesRun(() =>
			{
				for (var frame = server.Read(); frame.service != LINE_SERVICE; frame = server.Read())
					read[frame.protocol] = frame.fields;
				return 0;
			});
			server.Send(LINE_SERVICE, LINE_ASK, o =>
			{
				o.Push(playing.Length);
				foreach (string mid in playing)
					o.AddString(mid);
			});
		}
		ReadEach(server, new[] { P.__ENUM_FUNCTION_TYPE_RequestListFriend__, P.__ENUM_FUNCTION_TYPE_RequestListFriend2__ }.Where(p => !read.ContainsKey(p)).ToArray());
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseListFriend__, o => o.Block(b =>
		{
			b.Push(3u);
			Friend(b, FRIEND, "Rivals", 9, 1, 0);
			Friend(b, ASKER, "Askers", 9, 0, 1);
			Friend(b, ASKED, "Asked", 9, 0, 0);
			b.Push((byte)7);
		}));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseListFriend2__, o => o.Block(b => Friend(b.Push(1u), FRIEND, "Rivals", 1, 1, 0, "line@gone", true).Push((byte)0).Push(invitations)));
		// LINE's friends who play are asked to be added.
		Assert.Equal(playing, Mids(TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestAddPlatformFriend__))));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseAddPlatformFriend__, o => o.Block(b => b.Push(0u).Push((byte)0)));
		string[] deleted = Mids(TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestDelPlatformFriend__)));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseDelPlatformFriend__, o => o.Push(0, new byte[0]));
		// The delete's answer ends the sync: the LINE tab shows its list (of friends to invite), empty without LINE's.
		if (friends == null)
			TestRun.Until(() => Program.Screen().Contains("SRoot/SHome/HomeFriendsLine/_scrLine/_dfontNoneFriend: No friends here yet."));
		return deleted;
	}

	[Fact]
	public void FriendsPopupListsTheTeamsFriendsAndItsLineSyncDropsFriendsLineNoLongerHas()
	{
		using var server = new ServerSide();
		// The server's LINE friend that LINE no longer gives is deleted.
		Assert.Equal(new[] { "gone" }, Open(server, 12));
		// The invitations sent, as the server counts them (the layout's reward markers, an empty list here, are not lit).
		Assert.Contains("SRoot/SHome/HomeFriendsLine/_scrLine/_scrHomeFriendsLineReward/_dfontLineRewardCount: Invitations sent: 12", Program.Screen());

		// The friends tab shows the one friend, the received tab the team that asked.
		Game.Tap("HomeFriendsLine/_grpCheck/_list0 6001");
		TestRun.Frames(3);
		Assert.Contains("SRoot/SHome/HomeFriendsLine/_grpCheck/_list0/child0: Friends\n<c:ffff00ff>1</c>/0", Program.Screen());
		Assert.Contains(Program.Screen(), s => s.EndsWith("/Fcmm/dfontName: Rivals"));
		Game.Tap("HomeFriendsLine/_grpCheck/_list1 6002");
		TestRun.Frames(3);
		Assert.Contains(Program.Screen(), s => s.EndsWith("/Fcmm/dfontName: Askers"));
		Assert.DoesNotContain(Program.Screen(), s => s.EndsWith("/Fcmm/dfontName: Rivals"));
	}

	[Fact]
	public void ALineFriendWhoDoesNotPlayIsInvitedAndOneWhoPlaysIsSentATicket()
	{
		using var server = new ServerSide();
		// Of LINE's two friends the server side knows Aki's id: Aki plays, Ben is one to invite.
		Open(server, 0, "m1:Aki,m2:Ben", "m1");
		const string row = "HomeFriendsLine/_listView/Scroll/homefriend0/Line/";
		Assert.Equal("Ben", ShownTexts.With(row + "_dfontFriendName").At("SRoot/SHome/" + row + "_dfontFriendName"));
		Game.Tap(row + "_btnAction1 6811");
		Assert.Contains("SRoot/SHome/HomeFriendsLine/_scrLine/_scrHomeFriendsLinePopup/_dfontDescription: Invite Ben to the game?", Program.Screen());
		Game.Tap("HomeFriendsLine/_scrLine/_scrHomeFriendsLinePopup/btnOK 6822");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestInviteToFriend__)).Pop(out int _, out byte[] invited);
		Assert.Equal("m2", Encoding.UTF8.GetString(invited));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseInviteToFriend__, o => o.Push(invited.Length, invited).Push(1));
		// Counted, and Ben is not invited again for 30 days.
		var screen = ShownTexts.With(row + "_dfontActionFont1Time");
		Assert.Equal(("Invitations sent: 1", "30d 0h"), (screen.At("SRoot/SHome/HomeFriendsLine/_scrLine/_scrHomeFriendsLineReward/_dfontLineRewardCount"), screen.At("SRoot/SHome/" + row + "_dfontActionFont1Time")));

		// The friends who play: Aki, sent a ticket.
		Game.Tap("HomeFriendsLine/_scrLine/_btnFriend 6801");
		Assert.Equal("Aki", ShownTexts.With(row + "_dfontFriendName").At("SRoot/SHome/" + row + "_dfontFriendName"));
		Game.Tap(row + "_btnAction3 6813");
		Game.Tap("HomeFriendsLine/_scrLine/_scrHomeFriendsLinePopup/btnOK 6822");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestSendPresentToFriend__)).Pop(out int _, out byte[] presented);
		Assert.Equal("m1", Encoding.UTF8.GetString(presented));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseSendPresendToFriend__, o => o.Push(21));
		TestRun.Until(() => Program.Screen().Contains("SRoot/SHome/HomeFriendsLine/_scrLine/_scrHomeFriendsLinePopup/_dfontDescription: The ticket was sent."));
	}

	// The list cell showing that team: its path, for its buttons.
	static string Cell(string name)
	{
		string shown = null;
		TestRun.Until(() => (shown = Program.Screen().SingleOrDefault(s => s.EndsWith("/Fcmm/dfontName: " + name))) != null);
		return shown.Substring(0, shown.IndexOf("/dfontName"));
	}

	[Fact]
	public void ARequestIsAcceptedAFriendlyAskedOnceAndAFriendRemovedAfterTheConfirmation()
	{
		using var server = new ServerSide();
		Open(server);

		// The received tab's accept button: the team that asked becomes a friend.
		Game.Tap("HomeFriendsLine/_grpCheck/_list1 6002");
		Game.Tap(Cell("Askers") + "/btnAction1 6021");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestAllowFriend__)).Pop(out int allowed);
		Assert.Equal(ASKER, allowed);
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseAllowFriend__, o => o.Push(ASKER));
		TestRun.Until(() => Program.Screen().Contains("SRoot/SHome/HomeFriendsLine/_grpCheck/_list0/child0: Friends\n<c:ffff00ff>2</c>/0"));
		Game.Tap("HomeFriendsLine/_grpCheck/_list0 6001");

		// A friend's friendly button: the match is booked at home.
		Game.Tap(Cell("Rivals") + "/btnAction1 6021");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestFriendMatch__)).Pop(out int challenged);
		Assert.Equal(FRIEND, challenged);
		int time = SharedData.iServerTimeSec + 600;
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseFriendMatch__, o => o.Push(1).Push(FRIEND).Push(500).Push(600).Push((int)E_GAMESTYPE.USERFRIENDLY).Push(time));
		TestRun.Until(() => SharedData.listSchedule.Count == 1);
		STSchedule match = SharedData.listSchedule[0];
		Assert.Equal((500, 600, E_RESULT.READY, E_HOMEAWAY.HOME, (uint)FRIEND, "Rivals"), (match.iGameID, match.iScheduleID, match.eResult, match.eHomeAway, match.uiTeamID, match.strTeamName));
		// The friend can be asked again 18 hours after the match.
		TestRun.Until(() => Program.Screen().Contains(Cell("Rivals") + "/fontMatchTime: Friendly in 18 h"));

		// While that friendly waits, another friend's is not asked.
		string askers = Cell("Askers");
		Game.Tap(askers + "/btnAction1 6021");
		Assert.Contains("SRoot/Toast: A friendly is already set.", Program.Screen());

		// The remove button asks first; its confirmation removes the friend.
		Game.Tap(askers + "/btnAction2 6022");
		TestRun.Frames(20);
		Game.Tap("PopupFriendDelete/bg/btnOK " + (int)T3Button.E_TAG.FRIEND_DELETE);
		var sent = new List<ushort>();
		CIn fields = TestRun.WhileFramesRun(() =>
		{
			while (true)
			{
				var frame = server.Read();
				sent.Add(frame.protocol);
				if (frame.protocol == P.__ENUM_FUNCTION_TYPE_RequestDelFriend__)
					return frame.fields;
			}
		});
		fields.Pop(out int removed);
		Assert.Equal(ASKER, removed);
		Assert.DoesNotContain(P.__ENUM_FUNCTION_TYPE_RequestFriendMatch__, sent);
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseDelFriend__, o => o.Push(ASKER));
		TestRun.Until(() => Program.Screen().Contains("SRoot/SHome/HomeFriendsLine/_grpCheck/_list0/child0: Friends\n<c:ffff00ff>1</c>/0"));
		Assert.DoesNotContain(Program.Screen(), s => s.EndsWith("/Fcmm/dfontName: Askers"));
	}

	// The search popup's name box tapped, the name typed on the keyboard, and its OK.
	static void Search(string name)
	{
		TestRun.Until(() => !T3Loading.IsRun());
		Game.Tap("PopupFSearch/bg/box 6101");
		Program.Take(name);
		TestRun.Frames(2);
		Game.Tap("PopupFSearch/bg/btnOK 6018");
	}

	[Fact]
	public void TheSearchFindsATeamByNameAndAsksItToBeAFriendButNotTheTeamItself()
	{
		using var server = new ServerSide();
		Open(server);
		Game.Tap("HomeFriendsLine/btnSearch 6017");

		// The team's own name is not searched; an unknown one is not found.
		Search(Team.Name);
		Search("Nobody");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestSearchFriend__)).Pop(out int _, out byte[] searched);
		Assert.Equal("Nobody", Encoding.UTF8.GetString(searched));
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseSearchFriend__, o => o.Push(searched.Length, searched).Block(b => b.Push((byte)10)));
		TestRun.Until(() => Program.Screen().Contains("SRoot/SHome/HomeFriendsLine/PopupFSearch/_fontBody: No team of that name."));

		// A team found, searched again: the popup offers it; its OK sends the friend request, and the team waits in the
		// sent tab.
		Game.Tap("PopupFSearch/bg/btnOK 6018");
		TestRun.Until(() => !Program.Screen().Any(shown => shown.Contains("/PopupFSearch/")));
		Game.Tap("HomeFriendsLine/btnSearch 6017");
		Search("Other FC");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestSearchFriend__)).Pop(out int _, out searched);
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseSearchFriend__, o => o.Push(searched.Length, searched).Block(b => b.Push((byte)1)
			.Push(21).Push(121).AddString("line@m21").AddString("Other FC").Push((short)2).Push(1700000000).Push((int)E_GAMESTYPE.AMALG).Push(1).Push((short)1).Push((byte)0)));
		TestRun.Until(() => Program.Screen().Contains("SRoot/SHome/HomeFriendsLine/PopupFSearch/_fontBody: Send a friend request to this team?"));
		Game.Tap("PopupFSearch/bg/btnOK 6018");
		TestRun.WhileFramesRun(() => server.ReadUntil(P.__ENUM_FUNCTION_TYPE_RequestAddFriend__)).Pop(out int asked);
		Assert.Equal(21, asked);
		server.Send(S.__ENUM_FUNCTION_TYPE_ResponseAddFriend__, o => o.Push(21));
		TestRun.Until(() => !Program.Screen().Any(shown => shown.Contains("/PopupFSearch/")));
		Game.Tap("HomeFriendsLine/_grpCheck/_list2 6003");
		Cell("Other FC");
	}
}
