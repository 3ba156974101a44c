// Part of the stand-in for the game's server: friends (the teams a team added, the requests it sent and got, its LINE
// friends who play), friend points and presents, friendly matches between friends, the team search and coupons.
// With one account in a run the lists are empty until that account's own requests change them.
using System;
using System.Collections.Generic;
using System.Text;
using Defines;

/// <summary>A link between two teams, as each side keeps it: the other team and the state of the friendship.</summary>
sealed class SocialLink
{
	// The friend types the lists carry: a team added in the game, a LINE friend who plays.
	public const byte TYPE_GAME = 9;
	public const byte TYPE_LINE = 1;

	public Team team;
	public byte byType;
	// 1 once both sides are friends; while asked, 1 in byAllowType for the side that was asked, 0 for the side that asked.
	public byte byAllow;
	public byte byAllowType;
	public int iRegDate;
	public int iAllowDate;
	// When this side last sent the other a friend point or a present, and last asked it for a friendly.
	public int iSocialSendDate;
	public int iFriendlyLeagueDate;
}

sealed partial class Team
{
	public List<SocialLink> listSocialLink = new List<SocialLink>();
	// The last time the team asked anything of the friend lists: the friends' lists show it as its last visit.
	public int iSocialLastSeen;
	// The LINE friends it invited (their ids, to the last time), and how many invitations it sent in all.
	public Dictionary<string, int> dicSocialInvited = new Dictionary<string, int>();
	public int iSocialInviteCount;
	// The friend points it sent on the day of iSocialPointDay (days since 1970).
	public int iSocialPointDay;
	public int iSocialPointCount;
}

static partial class GameServer
{
	// SearchFriend's results (LoginNet.ResponseSearchFriend): found, a name no team can have, none of that name.
	const byte SEARCH_FOUND = (byte)vstMsg.E_ACKRESULT.eACK_SUCCESS;
	const byte SEARCH_INVALID = 2;
	const byte SEARCH_NOT_FOUND = 10;
	// A team name has 3 to 10 letters (team creation's rule; the search popup cuts a name to 10).
	const int TEAM_NAME_MIN = 3;
	const int TEAM_NAME_MAX = 10;
	// PopupLineCoupon.ResponseCouponResult: no coupon of that code.
	const int COUPON_UNKNOWN = 325;
	// The points a friend point gives the friend, the friend points a team may send a day, and the recommendations
	// listed at most.
	const int FRIEND_POINT = 10;
	const int FRIEND_POINT_DAY_MAX = 10;
	const int RECOMMEND_MAX = 10;
	// A friendly between friends is set this long after it is asked for.
	const int FRIENDLY_DELAY = 600;
	// LINE's own service: its question which friends play (OnLineAsk).
	const byte SERVICE_LINE = 0x4C;

	// The teams of every account but this team's, with their account.
	static List<(Account, Team)> OtherTeams(Team me)
	{
		List<(Account, Team)> list = new List<(Account, Team)>();
		foreach (Account a in _dicAccount.Values)
			if (a.team != null && a.team != me)
				list.Add((a, a.team));
		return list;
	}

	static Account AccountOf(Team team)
	{
		foreach (Account a in _dicAccount.Values)
			if (a.team == team)
				return a;
		return null;
	}

	// The id a friend record carries, "<platform>@<id>" as the game splits it: a sign-in account is a LINE one, a
	// registered one a guest.
	static string LoginID(Team team)
	{
		Account a = AccountOf(team);
		return a == null ? string.Empty : (a.strToken == null ? "line@" : "guest@") + a.strID;
	}

	// The team of this team's LINE friend of that id, and the link to it (null where there is none).
	static Team TeamOfMid(string strMid)
	{
		Account a;
		return _dicAccount.TryGetValue(strMid, out a) && a.strToken == null ? a.team : null;
	}

	static SocialLink LinkTo(Team me, Team other)
	{
		return me.listSocialLink.Find(l => l.team == other);
	}

	static SocialLink LinkTo(Team me, int iTeamID)
	{
		return me.listSocialLink.Find(l => l.team.iTeamID == iTeamID);
	}

	static Team TeamOfID(int iTeamID)
	{
		foreach (Account a in _dicAccount.Values)
			if (a.team != null && a.team.iTeamID == iTeamID)
				return a.team;
		return null;
	}

	// Both sides' links, made or brought to the given state.
	static void Link(Team me, Team other, byte byType, byte byAllow)
	{
		int iNow = Now();
		foreach ((Team from, Team to, byte byAllowType) in new (Team, Team, byte)[] { (me, other, 0), (other, me, 1) })
		{
			SocialLink link = LinkTo(from, to);
			if (link == null)
			{
				link = new SocialLink { team = to, byType = byType, iRegDate = iNow };
				from.listSocialLink.Add(link);
			}
			link.byAllow = byAllow;
			link.byAllowType = byAllowType;
			if (byAllow == 1)
				link.iAllowDate = iNow;
		}
	}

	static void Unlink(Team me, Team other)
	{
		me.listSocialLink.RemoveAll(l => l.team == other);
		other.listSocialLink.RemoveAll(l => l.team == me);
	}

	/// <summary>A friend record as LoginNet's friend lists read one; the LINE lists add the invitation time.</summary>
	static COut Friend(this COut o, Team me, SocialLink link, bool bInvite)
	{
		o.Push(link.team.iTeamID).Push(link.team.iTeamID).Text(LoginID(link.team)).Text(link.team.strName).Push(link.team.sEmblem).Push(link.team.iSocialLastSeen)
			.Push(link.byType).Push(link.byAllow).Push(link.iAllowDate).Push(link.iRegDate).Push(link.iSocialSendDate).Push(link.iFriendlyLeagueDate).Push(link.byAllowType);
		if (bInvite)
		{
			Account a = AccountOf(link.team);
			int iInvited;
			o.Push(a != null && me.dicSocialInvited.TryGetValue(a.strID, out iInvited) ? iInvited : 0);
		}
		return o;
	}

	/// <summary>A team as the search and the recommendations carry it: its league and nation in place of the friendship.</summary>
	static COut OtherTeam(this COut o, Team team)
	{
		return o.Push(team.iTeamID).Push(team.iTeamID).Text(LoginID(team)).Text(team.strName).Push(team.sEmblem).Push(team.iSocialLastSeen)
			.Push((int)team.eGameType).Push(team.iGameLevel).Push(team.sNation);
	}

	// The LINE ids a platform request carries: a count, then each id with its length.
	static List<string> Mids(byte[] abyInfo)
	{
		List<string> list = new List<string>();
		CIn kIn = new CIn(abyInfo);
		int iCount = kIn.ReadInt();
		for (int i = 0; i < iCount; i++)
			list.Add(kIn.ReadString(kIn.ReadInt()));
		return list;
	}

	// The team of this connection, seen now; null before team creation.
	static Team SocialTeam(Session s)
	{
		Team t = TeamOf(s);
		if (t != null)
			t.iSocialLastSeen = Now();
		return t;
	}

	static string RequestListFriend(Session s, CIn kIn)
	{
		Team t = SocialTeam(s);
		if (t == null)
			return "no team, left unanswered";
		// The friend points it may still send today, as the list's daily count shows them.
		int iPointsLeft = FRIEND_POINT_DAY_MAX - (t.iSocialPointDay == Now() / 86400 ? t.iSocialPointCount : 0);
		s.Reply("ResponseListFriend", o => o.Block(b =>
		{
			b.Push((uint)t.listSocialLink.Count);
			foreach (SocialLink link in t.listSocialLink)
				b.Friend(t, link, false);
			b.Push((byte)iPointsLeft);
		}), t.listSocialLink.Count + " friends and requests, " + iPointsLeft + " friend points left today");
		return string.Empty;
	}

	/// <summary>Teams to befriend: the other teams this one has no link to.</summary>
	static string RequestListRFriend(Session s, CIn kIn)
	{
		Team t = SocialTeam(s);
		if (t == null)
			return "no team, left unanswered";
		List<Team> listTeam = new List<Team>();
		foreach ((Account a, Team other) in OtherTeams(t))
			if (LinkTo(t, other) == null && listTeam.Count < RECOMMEND_MAX)
				listTeam.Add(other);
		s.Reply("ResponseListRFriend", o => o.Block(b =>
		{
			b.Push(0u).Push((uint)listTeam.Count);
			foreach (Team other in listTeam)
				b.OtherTeam(other);
		}), "result 0, " + listTeam.Count + " teams");
		return string.Empty;
	}

	/// <summary>A friend request to a team: it is listed as asked on both sides. An unknown team answers team 0.</summary>
	static string RequestAddFriend(Session s, CIn kIn)
	{
		int iTeamID;
		kIn.Pop(out iTeamID);
		Team t = SocialTeam(s);
		if (t == null)
			return "team " + iTeamID + ": no team, left unanswered";
		Team other = TeamOfID(iTeamID);
		string strDone;
		if (other == null || other == t)
			strDone = "no such other team";
		else if (LinkTo(t, other) != null)
			strDone = "already linked";
		else
		{
			Link(t, other, SocialLink.TYPE_GAME, 0);
			strDone = "asked";
		}
		int iAnswer = other == null || other == t ? 0 : iTeamID;
		s.Reply("ResponseAddFriend", o => o.Push(iAnswer), "team " + iAnswer);
		return "team " + iTeamID + ": " + strDone;
	}

	/// <summary>A request this team got, accepted: both are friends. Without such a request it answers team 0.</summary>
	static string RequestAllowFriend(Session s, CIn kIn)
	{
		int iTeamID;
		kIn.Pop(out iTeamID);
		Team t = SocialTeam(s);
		if (t == null)
			return "team " + iTeamID + ": no team, left unanswered";
		SocialLink link = LinkTo(t, iTeamID);
		bool bAsked = link != null && link.byAllow == 0 && link.byAllowType == 1;
		if (bAsked)
			Link(link.team, t, link.byType, 1);
		int iAnswer = bAsked ? iTeamID : 0;
		s.Reply("ResponseAllowFriend", o => o.Push(iAnswer), "team " + iAnswer);
		return "team " + iTeamID + (bAsked ? ": friends" : ": no request from it");
	}

	/// <summary>A friend, a request sent or got, or a recommendation turned down: the link goes on both sides.</summary>
	static string RequestDelFriend(Session s, CIn kIn)
	{
		int iTeamID;
		kIn.Pop(out iTeamID);
		Team t = SocialTeam(s);
		if (t == null)
			return "team " + iTeamID + ": no team, left unanswered";
		SocialLink link = LinkTo(t, iTeamID);
		if (link != null)
			Unlink(t, link.team);
		s.Reply("ResponseDelFriend", o => o.Push(iTeamID), "team " + iTeamID);
		return "team " + iTeamID + (link != null ? ": removed" : ": not linked");
	}

	/// <summary>A friend point to a friend, once a day each and a few a day in all: the friend gets the points. Otherwise team 0.</summary>
	static string RequestSendFriendPoint(Session s, CIn kIn)
	{
		int iTeamID;
		kIn.Pop(out iTeamID);
		Team t = SocialTeam(s);
		if (t == null)
			return "team " + iTeamID + ": no team, left unanswered";
		int iNow = Now();
		if (t.iSocialPointDay != iNow / 86400)
		{
			t.iSocialPointDay = iNow / 86400;
			t.iSocialPointCount = 0;
		}
		SocialLink link = LinkTo(t, iTeamID);
		bool bSent = false;
		string strDone;
		if (link == null || link.byAllow != 1)
			strDone = "not a friend";
		else if (link.iSocialSendDate / 86400 == iNow / 86400)
			strDone = "already sent today";
		else if (FRIEND_POINT_DAY_MAX <= t.iSocialPointCount)
			strDone = "no friend points left today";
		else
		{
			link.iSocialSendDate = iNow;
			t.iSocialPointCount++;
			link.team.iSocialPoint += FRIEND_POINT;
			bSent = true;
			strDone = "sent, the friend has " + link.team.iSocialPoint + " social points";
		}
		int iAnswer = bSent ? iTeamID : 0;
		s.Reply("ResponseSendFriendPoint", o => o.Push(iAnswer), "team " + iAnswer);
		return "team " + iTeamID + ": " + strDone;
	}

	// A friendly between this team (at home) and a friend: on both teams' schedules, the date kept on both links.
	static STSchedule Friendly(Team t, SocialLink link)
	{
		int iGameID = 0;
		foreach (Account a in _dicAccount.Values)
			if (a.team != null)
				foreach (STSchedule m in a.team.listSchedule)
					iGameID = Math.Max(iGameID, Math.Max(m.iGameID, m.iScheduleID));
		int iTime = Now() + FRIENDLY_DELAY;
		STSchedule home = null;
		foreach ((Team team, Team other, E_HOMEAWAY eHomeAway) in new (Team, Team, E_HOMEAWAY)[] { (t, link.team, E_HOMEAWAY.HOME), (link.team, t, E_HOMEAWAY.AWAY) })
		{
			STSchedule m = new STSchedule();
			m.iGameID = iGameID + 1;
			m.iScheduleID = iGameID + 1;
			m.lTime = iTime;
			m.eGameType = E_GAMESTYPE.USERFRIENDLY;
			m.eHomeAway = eHomeAway;
			m.strTeamName = other.strName;
			m.uiTeamID = (uint)other.iTeamID;
			m.iUserNumber = other.iTeamID;
			m.iEmblem = other.sEmblem;
			m.eResult = E_RESULT.READY;
			m.eReward = E_REWARD_ICON.HIDE;
			team.listSchedule.Add(m);
			SocialLink back = LinkTo(team, other);
			if (back != null)
				back.iFriendlyLeagueDate = iTime;
			if (home == null)
				home = m;
		}
		return home;
	}

	static string FriendMatch(Session s, Team t, SocialLink link, string strWho)
	{
		if (link == null || link.byAllow != 1)
			return strWho + ": not a friend, left unanswered";
		STSchedule m = Friendly(t, link);
		s.Reply("ResponseFriendMatch", o => o.Push(t.iTeamID).Push(link.team.iTeamID).Push(m.iGameID).Push(m.iScheduleID).Push((int)m.eGameType).Push((int)m.lTime),
			"teams " + t.iTeamID + " and " + link.team.iTeamID + ", game " + m.iGameID + ", schedule " + m.iScheduleID + ", " + m.eGameType + ", time " + m.lTime);
		return strWho;
	}

	/// <summary>A friendly with a friend; one that is no friend is left unanswered (its list offers the match only to friends).</summary>
	static string RequestFriendMatch(Session s, CIn kIn)
	{
		int iTeamID;
		kIn.Pop(out iTeamID);
		Team t = SocialTeam(s);
		if (t == null)
			return "team " + iTeamID + ": no team, left unanswered";
		return FriendMatch(s, t, LinkTo(t, iTeamID), "team " + iTeamID);
	}

	/// <summary>The team of that name; the searcher's own, or none, is not found.</summary>
	static string RequestSearchFriend(Session s, CIn kIn)
	{
		int iLen;
		byte[] abyName;
		kIn.Pop(out iLen, out abyName);
		string strName = Encoding.UTF8.GetString(abyName);
		Team t = SocialTeam(s);
		if (t == null)
			return "name " + strName + ": no team, left unanswered";
		Team found = null;
		foreach ((Account a, Team other) in OtherTeams(t))
			if (other.strName == strName)
				found = other;
		byte byResult = strName.Trim().Length < TEAM_NAME_MIN || TEAM_NAME_MAX < strName.Length ? SEARCH_INVALID : found != null ? SEARCH_FOUND : SEARCH_NOT_FOUND;
		// Whether it is already a friend or asked (1) or not (0).
		byte byIsFriend = (byte)(found != null && LinkTo(t, found) != null ? 1 : 0);
		s.Reply("ResponseSearchFriend", o => o.Bytes(abyName).Block(b =>
		{
			b.Push(byResult);
			if (byResult == SEARCH_FOUND)
				b.OtherTeam(found).Push(byIsFriend);
		}), "result " + byResult + (byResult == SEARCH_FOUND ? ", team " + found.iTeamID + ", friend " + byIsFriend : string.Empty));
		return "name " + strName;
	}

	/// <summary>The LINE friends list: every link, with the invitations sent, then their number.</summary>
	static string RequestListFriend2(Session s, CIn kIn)
	{
		Team t = SocialTeam(s);
		if (t == null)
			return "no team, left unanswered";
		s.Reply("ResponseListFriend2", o => o.Block(b =>
		{
			b.Push((uint)t.listSocialLink.Count);
			foreach (SocialLink link in t.listSocialLink)
				b.Friend(t, link, true);
			b.Push((byte)0).Push(t.iSocialInviteCount);
		}), t.listSocialLink.Count + " friends, " + t.iSocialInviteCount + " invitations");
		return string.Empty;
	}

	/// <summary>LINE friends who play become friends on both sides; the answer lists those that have a team.</summary>
	static string RequestAddPlatformFriend(Session s, CIn kIn)
	{
		int iLen;
		byte[] abyInfo;
		kIn.Pop(out iLen, out abyInfo);
		List<string> listMid = Mids(abyInfo);
		Team t = SocialTeam(s);
		if (t == null)
			return listMid.Count + " LINE ids: no team, left unanswered";
		List<SocialLink> listAdded = new List<SocialLink>();
		foreach (string strMid in listMid)
		{
			Team other = TeamOfMid(strMid);
			if (other == null || other == t)
				continue;
			SocialLink link = LinkTo(t, other);
			if (link == null || link.byAllow != 1)
				Link(t, other, link == null ? SocialLink.TYPE_LINE : link.byType, 1);
			listAdded.Add(LinkTo(t, other));
		}
		s.Reply("ResponseAddPlatformFriend", o => o.Block(b =>
		{
			b.Push((uint)listAdded.Count);
			foreach (SocialLink link in listAdded)
				b.Friend(t, link, true);
			b.Push((byte)0);
		}), listAdded.Count + " friends");
		return listMid.Count + " LINE ids";
	}

	/// <summary>LINE friends no longer friends there: their LINE links go on both sides.</summary>
	static string RequestDelPlatformFriend(Session s, CIn kIn)
	{
		int iLen;
		byte[] abyInfo;
		kIn.Pop(out iLen, out abyInfo);
		List<string> listMid = Mids(abyInfo);
		Team t = SocialTeam(s);
		if (t == null)
			return listMid.Count + " LINE ids: no team, left unanswered";
		int iRemoved = 0;
		foreach (string strMid in listMid)
		{
			Team other = TeamOfMid(strMid);
			SocialLink link = other == null ? null : LinkTo(t, other);
			if (link != null && link.byType == SocialLink.TYPE_LINE)
			{
				Unlink(t, other);
				iRemoved++;
			}
		}
		s.Reply("ResponseDelPlatformFriend", o => o.Bytes(abyInfo), listMid.Count + " LINE ids");
		return listMid.Count + " LINE ids, " + iRemoved + " removed";
	}

	/// <summary>
	/// LINE's question (its stand-in's, for the friends who play): which of these mids have an account here, one that
	/// signed in with LINE; answered on the service it came on with the same fields, the mids known.
	/// </summary>
	static void OnLineAsk(Session s, byte[] abyBody)
	{
		CIn kIn = new CIn(abyBody);
		ushort ushAsk;
		kIn.Pop(out ushAsk);
		List<string> listMid = Mids(kIn.ReadBytes(abyBody.Length - 2));
		List<string> listKnown;
		lock (_lock)
			listKnown = listMid.FindAll(strMid => _dicAccount.TryGetValue(strMid, out Account a) && a.strToken == null);
		COut kOut = new COut();
		kOut.Push(ushAsk).Push(listKnown.Count);
		foreach (string strMid in listKnown)
			kOut.Text(strMid);
		s.Send(SERVICE_LINE, kOut.ToArray());
		Log(s.strPeer, "<- LINE: which of " + listMid.Count + " friends play: " + (listKnown.Count == 0 ? "none" : string.Join(", ", listKnown)));
	}

	/// <summary>An invitation to a LINE friend: counted, and the friend kept as invited.</summary>
	static string RequestInviteToFriend(Session s, CIn kIn)
	{
		int iLen;
		byte[] abyMid;
		kIn.Pop(out iLen, out abyMid);
		string strMid = Encoding.UTF8.GetString(abyMid);
		Team t = SocialTeam(s);
		if (t == null)
			return "LINE id " + strMid + ": no team, left unanswered";
		t.dicSocialInvited[strMid] = Now();
		t.iSocialInviteCount++;
		s.Reply("ResponseInviteToFriend", o => o.Bytes(abyMid).Push(t.iSocialInviteCount), "LINE id " + strMid + ", " + t.iSocialInviteCount + " invitations");
		return "LINE id " + strMid;
	}

	/// <summary>A friendly with a LINE friend who plays, answered as the friend list's friendly is.</summary>
	static string RequestFriendMatch2(Session s, CIn kIn)
	{
		int iLen;
		byte[] abyMid;
		kIn.Pop(out iLen, out abyMid);
		string strMid = Encoding.UTF8.GetString(abyMid);
		Team t = SocialTeam(s);
		if (t == null)
			return "LINE id " + strMid + ": no team, left unanswered";
		Team other = TeamOfMid(strMid);
		return FriendMatch(s, t, other == null ? null : LinkTo(t, other), "LINE id " + strMid);
	}

	/// <summary>A present to a LINE friend who plays: the day is kept on the link; the answer names the friend's team (0: none).</summary>
	static string RequestSendPresentToFriend(Session s, CIn kIn)
	{
		int iLen;
		byte[] abyMid;
		kIn.Pop(out iLen, out abyMid);
		string strMid = Encoding.UTF8.GetString(abyMid);
		Team t = SocialTeam(s);
		if (t == null)
			return "LINE id " + strMid + ": no team, left unanswered";
		Team other = TeamOfMid(strMid);
		SocialLink link = other == null ? null : LinkTo(t, other);
		if (link != null)
			link.iSocialSendDate = Now();
		int iAnswer = link != null ? other.iTeamID : 0;
		s.Reply("ResponseSendPresendToFriend", o => o.Push(iAnswer), "team " + iAnswer);
		return "LINE id " + strMid;
	}

	/// <summary>A coupon code: this server has no coupons, so every code is unknown.</summary>
	static string RequestCoupon(Session s, CIn kIn)
	{
		int iLen;
		byte[] abyCode;
		kIn.Pop(out iLen, out abyCode);
		s.Reply("ResponseCoupon", o => o.Bytes(abyCode).Push(COUPON_UNKNOWN), "result " + COUPON_UNKNOWN + " (no such coupon)");
		return "code " + Encoding.UTF8.GetString(abyCode);
	}
}
