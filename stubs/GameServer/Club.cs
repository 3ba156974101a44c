// Part of the stand-in for the game's server: the club screen's customisation (SClubInfo, ChangeEmblems, ChangeUniforms,
// ChangeBuffs), which uses the team's inventory items through RequestUseItem (Shop.cs): buffs, emblems, kits and a
// team-name change.
using System;
using System.Linq;
using System.Text;
using Defines;

static partial class GameServer
{
	// The emblems and the kit a team starts with, held in its inventory (the club screen lists the one in use from
	// there), as the Item rows 209 to 212 of the game's data name them; the shop does not sell them.
	static readonly StoreItem[] CLUB_KIT = {
		new StoreItem { iItemID = 209, sItemType = 33, eCurrency = E_CURRENCY.NOSELL, iParam1 = 1 },
		new StoreItem { iItemID = 210, sItemType = 33, eCurrency = E_CURRENCY.NOSELL, iParam1 = 2 },
		new StoreItem { iItemID = 211, sItemType = 33, eCurrency = E_CURRENCY.NOSELL, iParam1 = 3 },
		new StoreItem { iItemID = 212, sItemType = 34, eCurrency = E_CURRENCY.NOSELL, iParam1 = 1 },
	};

	/// <summary>A new team's emblem and kit, in use, in its inventory.</summary>
	static void GiveClubKit(Team t)
	{
		foreach ((short sType, int iNumber) in new (short, int)[] { (33, t.sEmblem), (34, t.sUniform) })
		{
			StoreItem item = CLUB_KIT.FirstOrDefault(i => i.sItemType == sType && i.iParam1 == iNumber) ?? new StoreItem { sItemType = sType };
			NewInven(t, item, iNumber).byIsuse = 1;
		}
	}

	// A buff used (ChangeBuffs.Action2): it runs from now for its time, in place of the one of its kind the game names
	// (the slot in the use info, -1 for none), which goes. LoginNet reads the slot that went, the slot used and its times.
	static string UseBuff(Session s, Team t, STInven stInven, byte[] abyUse)
	{
		int iReplaced;
		new CIn(abyUse).Pop(out iReplaced);
		STInven stReplaced = t.listInven.Find(i => i.sInvenSlotID == iReplaced && i.sItemType == 32);
		if (stReplaced != null)
			t.listInven.Remove(stReplaced);
		StoreItem item = Store(stInven.iItemID);
		stInven.byIsuse = 1;
		stInven.iItemUseStartDate = Now();
		stInven.iItemUseEndDate = stInven.iItemUseStartDate + (item != null && item.iParam3 > 0 ? item.iParam3 : BUFF_SECONDS);
		byte[] abyInfo = ServerBytes(b => b.Push((short)32).Push((short)iReplaced).Push(stInven.sInvenSlotID).Push(stInven.iItemUseStartDate).Push(stInven.iItemUseEndDate));
		s.Reply("ResponseUseItem", o => o.Push(stInven.sInvenSlotID).Bytes(abyInfo), "buff in use until " + stInven.iItemUseEndDate + (stReplaced == null ? string.Empty : ", slot " + iReplaced + " replaced"));
		return "replacing slot " + iReplaced;
	}

	// An emblem or kit put on (ChangeEmblems, ChangeUniforms): the request names the slot in use, the use info the slot
	// of the one to wear. LoginNet reads the two slots; the team wears the new one's number from now on.
	static string UseClubKit(Session s, Team t, STInven stInven, byte[] abyUse)
	{
		int iNext;
		new CIn(abyUse).Pop(out iNext);
		STInven stNext = t.listInven.Find(i => i.sInvenSlotID == iNext && i.sItemType == stInven.sItemType);
		if (stNext == null)
		{
			Refuse(s, ERROR_NOT_HELD, null);
			return "slot " + iNext + " not held";
		}
		stInven.byIsuse = 0;
		stNext.byIsuse = 1;
		if (stInven.sItemType == 33)
			t.sEmblem = (short)stNext.iParam1Value;
		else
			t.sUniform = (short)stNext.iParam1Value;
		byte[] abyInfo = ServerBytes(b => b.Push(stInven.sItemType).Push(stInven.sInvenSlotID).Push(stNext.sInvenSlotID));
		s.Reply("ResponseUseItem", o => o.Push(stInven.sInvenSlotID).Bytes(abyInfo), (stInven.sItemType == 33 ? "emblem " : "kit ") + stNext.iParam1Value + " worn");
		return "to wear slot " + iNext;
	}

	// A team-name change used on the club screen (SClubInfo.RequestChangeTeamName): the use info holds the name. The
	// reply LoginNet reads for it is ResponseUpdateTeamName: the slot, what is left of it and the name; a refusal only
	// its code.
	static string UseTeamName(Session s, Team t, STInven stInven, byte[] abyUse)
	{
		int iLen;
		byte[] abyName;
		new CIn(abyUse).Pop(out iLen, out abyName);
		string strName = Encoding.UTF8.GetString(abyName);
		int iResult = NameRefusal(t, strName);
		byte[] abyInfo = new byte[0];
		if (iResult == 0)
		{
			UseUp(t, stInven);
			t.strTeamNameChange = strName;
			abyInfo = ServerBytes(b => b.Push((short)35).Push(stInven.sInvenSlotID).Push(stInven.sItemCount).Push(abyName.Length, abyName));
		}
		s.Reply("ResponseUpdateTeamName", o => o.Push(iResult).Push((uint)abyInfo.Length, abyInfo), "result " + iResult + ", name change " + t.strTeamNameChange);
		return "name " + strName;
	}
}
