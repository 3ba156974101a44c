/*
 * Handles server replies for store purchases, item use, team renaming and the friend lists. Each
 * handler points the shared positional reader _cIn at the reply payload and reads fields in a
 * fixed order, so every read must match the payload layout exactly. The handlers then update
 * SharedData (inventory, team currencies, schedule) and pass results to the active scene, or to
 * the HomeFriendsLine._this singleton. Purchase results are not delivered at once. They are queued
 * as STResponseBuyItems entries in _listResponseBuyItem. delRunResponseBuyItems then pops them one
 * at a time and is passed on to scenes, so each scene can pull the next entry.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections.Generic;
using Defines;

public partial class LoginNet : BaseNet
{
    /// <summary>
    /// Parses pchBuyInfo, which starts with an int and a type byte. Types 81 to 84 wrap the item
    /// data in one of four layouts; any other value means the rest is a single plain item payload.
    /// Item results go through SetResponseBuyItem into _listResponseBuyItem. A trailing currency
    /// byte and amount then update the team's assets, the status bar is refreshed and the first
    /// queued entry is run. Of the other parameters only nTotalFund and nTotalDPoint are used.
    /// Always returns true.
    /// </summary>
    public override bool ResponseBuyItem2(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo, int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint, int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo, int nTotalGoldenBall)
    {
        _cIn.SetBuffer(pchBuyInfo);
        // Clearing first drops any entries left from an earlier purchase whose chain stopped, so
        // the queue holds only this reply's results.
        _listResponseBuyItem.Clear();

        // The leading int is read only to move past it, so that the type byte after it is read at
        // the right position.
        int Dummy = _cIn.ReadInt();//buy query cnt

        short iItemType = _cIn.ReadByte();

        // Type 81 holds a count byte, so at most 255 blobs, followed by that many length-prefixed
        // item blobs. Each queued entry keeps its own blob's store item ID.
        if (iItemType == 81)
        {
            int cnt = _cIn.ReadByte();

            for (int i = 0; i < cnt; i++)
            {
                int iLen = _cIn.ReadInt();
                byte[] pchBuyItem = _cIn.ReadBytes(iLen);

                // A separate reader per blob keeps a blob's contents from moving the outer reader,
                // which must still reach the currency fields after the last blob.
                CIn cIn = new CIn();
                cIn.SetBuffer(pchBuyItem);

                int iStoreItemID = cIn.ReadInt();
                short type = cIn.ReadByte();

                SetResponseBuyItem(iStoreItemID, (int)type, ref cIn);
            }
        }
        else if (iItemType == 82)
        {
            // Type 82 is a count byte and that many int select indexes, then one length-prefixed
            // item blob. Example: count 2 with indexes 3 and 7 gives listSelectIndex [3, 7].
            List<int> listSelectIndex = new List<int>();

            int arrLen = _cIn.ReadByte();

            for (int i = 0; i < arrLen; i++)
            {
                int selectIndex = _cIn.ReadInt();
                listSelectIndex.Add(selectIndex);
            }

            int iLen = _cIn.ReadInt();
            byte[] pchBuyItem = _cIn.ReadBytes(iLen);

            CIn cIn = new CIn();
            cIn.SetBuffer(pchBuyItem);

            int iStoreItemID = cIn.ReadInt();
            short type = cIn.ReadByte();

            // Inner types 11 and 12 are both parsed here into a player list. They are queued as
            // BUYITEMPLAYERCARDGIANT under the outer nStoreItemID, without going through
            // SetResponseBuyItem.
            switch (type)
            {
                case 11:
                case 12:
                    {
                        List<STPlayer> listPlayer = new List<STPlayer>();
                        int playerCount = cIn.ReadInt();

                        for (int i = 0; i < playerCount; i++)
                        {
                            listPlayer.Add(AMiscGame.CreatePlayer(ref cIn));
                        }

                        _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDGIANT, nStoreItemID, listPlayer));

                        break;
                    }

                default:
                    {
                        // For any other inner type, a BUYITEMLUCKY entry with the select indexes
                        // and the blob's store item ID is queued first. SetResponseBuyItem then
                        // appends the item's own entry, so the lucky entry runs before it.
                        _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY, nStoreItemID, listSelectIndex, iStoreItemID));

                        SetResponseBuyItem(iStoreItemID, type, ref cIn);

                        break;
                    }
            }
        }
        else if (iItemType == 83)
        {
            // Type 83 is laid out like type 82 with one extra int between the indexes and the
            // blob. A BUYITEMFREEROULETTE entry carrying both store item IDs is queued ahead of
            // the item's own entry.
            List<int> listSelectIndex = new List<int>();

            int arrLen = _cIn.ReadByte();

            for (int i = 0; i < arrLen; i++)
            {
                int selectIndex = _cIn.ReadInt();
                listSelectIndex.Add(selectIndex);
            }

            // This ID is read from the outer reader, unlike iStoreItemID, which comes from inside
            // the blob.
            int originalStoreItemID = _cIn.ReadInt();

            int iLen = _cIn.ReadInt();
            byte[] pchBuyItem = _cIn.ReadBytes(iLen);

            CIn cIn = new CIn();
            cIn.SetBuffer(pchBuyItem);

            int iStoreItemID = cIn.ReadInt();
            short type = cIn.ReadByte();

            _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE, nStoreItemID, listSelectIndex, originalStoreItemID, iStoreItemID));

            SetResponseBuyItem(iStoreItemID, type, ref cIn);
        }
        else if (iItemType == 84)
        {
            // Type 84 is a single length-prefixed blob with no count and no indexes.
            int iLen = _cIn.ReadInt();
            byte[] pchBuyItem = _cIn.ReadBytes(iLen);

            CIn cIn = new CIn();
            cIn.SetBuffer(pchBuyItem);

            int iStoreItemID = cIn.ReadInt();
            short type = cIn.ReadByte();

            SetResponseBuyItem(iStoreItemID, type, ref cIn);
        }
        else
        {
            // Any other type byte is itself the item type, and the item data follows directly in
            // the outer reader. Because _cIn is passed by ref, the currency read below starts
            // wherever SetResponseBuyItem stopped. The store item ID used here is the nStoreItemID
            // parameter.
            SetResponseBuyItem(nStoreItemID, iItemType, ref _cIn);
        }

        // This runs after all item parsing, so these parameter totals replace any fund or D-point
        // amount written by SetResponseBuyItem. The currency block read next may then overwrite
        // one of them.
        SharedData.stTeamInfo.iFPoint = (int)nTotalFund;
        SharedData.stTeamInfo.iDPoint = (int)nTotalDPoint;

        // Both reads come from the outer reader, after the item data. Example: currency GOLDENBALL
        // with amount 500 sets iGPoint to 500, while iFPoint and iDPoint keep the parameter
        // totals. CASH, or a value with no case, changes nothing.
        Defines.E_CURRENCY eType = (E_CURRENCY)_cIn.ReadByte();
        int iAssetPoint = _cIn.ReadInt();

        switch (eType)
        {
            case E_CURRENCY.GAMEMONEY:
                SharedData.stTeamInfo.iFPoint = iAssetPoint;
                break;
            case E_CURRENCY.DPOINT:
                SharedData.stTeamInfo.iDPoint = iAssetPoint;
                break;
            case E_CURRENCY.GOLDENBALL:
                SharedData.stTeamInfo.iGPoint = iAssetPoint;
                break;
            case E_CURRENCY.SOCIALPOINT:
                SharedData.stTeamInfo.iSocialPoint = iAssetPoint;
                break;
            case E_CURRENCY.CASH:
                break;
        }

        // The status bar receives all four asset values after every update above, including
        // iGPoint set by item type 91.
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

        // Only the first queued entry runs here. Later entries run only when
        // delRunResponseBuyItems is called again, which happens through the callback that
        // ResponseBuyItem hands to the scene.
        delRunResponseBuyItems();
        
        return true;
    }

    /// <summary>
    /// Takes the head of _listResponseBuyItem and calls its Response. Returns true when an entry
    /// was run and false when the queue is empty, so a caller can tell when the chain has ended.
    /// </summary>
    public bool delRunResponseBuyItems()
    {
        if (0 < _listResponseBuyItem.Count)
        {
            STResponseBuyItems stRes = _listResponseBuyItem[0];
            // The entry is removed before Response runs. A nested call to this method from inside
            // the response then moves to the next entry instead of repeating this one.
            _listResponseBuyItem.Remove(stRes);

            stRes.Response();

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Routes a queued purchase result to the active scene, chosen by scene name, and passes
    /// delRunResponseBuyItems so the scene can run the next entry when it is done. In any scene not
    /// listed here nothing is called, so the remaining entries stay queued until the next purchase
    /// reply clears them. Any exception, including a failed cast, is discarded.
    /// </summary>
    void ResponseBuyItem(List<object> listParam)
    {
        try
        {
            if (GetScene().name.CompareTo("SHome") == 0)
                ((SHome)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
            else if (GetScene().name.CompareTo("SShop") == 0)
                ((SShop)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
            else if (GetScene().name.CompareTo("SClubInfo") == 0)
                ((SClubInfo)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
            else if (GetScene().name.CompareTo("ChangeEmblems") == 0)
                ((ChangeEmblems)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
            else if (GetScene().name.CompareTo("ChangeUniforms") == 0)
                ((ChangeUniforms)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Reads one item payload of type iItemType from cIn, updates SharedData and appends the
    /// matching STResponseBuyItems entry to _listResponseBuyItem. Type 35 and unlisted types queue
    /// nothing and read nothing. cIn is read in place and passed by ref, so each case must consume
    /// exactly its own payload for any later reads on the same reader to line up.
    /// </summary>
    void SetResponseBuyItem(int nStoreItemID, int iItemType, ref CIn cIn)
    {
        switch (iItemType)
        {
            // A player card payload is an int count and that many players read by
            // AMiscGame.CreatePlayer. Type 11 queues the list as BUYITEMPLAYERCARD and type 12
            // queues it as BUYITEMPLAYERCARDGIANT.
            case 11:
                {
                    List<STPlayer> listPlayer = new List<STPlayer>();
                    int playerCount = cIn.ReadInt();

                    for (int i = 0; i < playerCount; i++)
                    {
                        listPlayer.Add(AMiscGame.CreatePlayer(ref cIn));
                    }

                    _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARD, nStoreItemID, listPlayer));
                    break;
                }

            case 12:
                {
                    List<STPlayer> listPlayer = new List<STPlayer>();
                    int playerCount = cIn.ReadInt();

                    for (int i = 0; i < playerCount; i++)
                    {
                        listPlayer.Add(AMiscGame.CreatePlayer(ref cIn));
                    }

                    _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDGIANT, nStoreItemID, listPlayer));
                    break;
                }

            // Each record has ten fields in this fixed order: short, int, short, short, int, byte,
            // short, int, int, int. The three trailing zeros are filled from the catalog entry
            // below when one exists.
            case 20:
            case 21:
            case 23:
            case 24:
            case 25:
            case 26:
            case 29:
            case 41:
                {
                    int count = cIn.ReadInt();

                    for (int i = 0; i < count; i++)
                    {
                        STInven stInvenNew = new STInven(
                                            cIn.ReadShort(),
                                            (int)cIn.ReadInt(),
                                            cIn.ReadShort(),
                                            cIn.ReadShort(),
                                            cIn.ReadInt(),
                                            cIn.ReadByte(),
                                            cIn.ReadShort(),
                                            cIn.ReadInt(),
                                            cIn.ReadInt(),
                                            cIn.ReadInt(),
                                            0, 0, 0);

                        // Parameters 2 to 4 come from the entry in SharedData.listItems whose
                        // _iItemID equals the record's store item ID. With no match they stay 0.
                        STItems stItems = SharedData.listItems.Find(element=>element._iItemID == stInvenNew.iStoreItemID);
                        if (null != stItems)
                        {
                            stInvenNew.iParam2Value = stItems._iItemParam2;
                            stInvenNew.iParam3Value = stItems._iItemParam3;
                            stInvenNew.iParam4Value = stItems._iItemParam4;
                        }

                        // Inventory is keyed by slot ID here. An existing entry in the same slot
                        // is replaced, not updated, so a repeated slot leaves only one entry.
                        STInven inven = SharedData.listInven.Find(element => element.sInvenSlotID == stInvenNew.sInvenSlotID);
                        if (null != inven)
                        {
                            SharedData.listInven.Remove(inven);
                        }

                        SharedData.listInven.Add(stInvenNew);
                    }

                    // One BUYITEMPLAYERITEM entry is queued for the whole batch, even when count
                    // is 0.
                    _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERITEM, nStoreItemID));

                    break;
                }

            // Type 32 carries a single record with no count. The new inventory entry itself is
            // queued with the response, so the scene receives it directly.
            case 32:
                {
                    STInven stInvenNew = new STInven(
                                            cIn.ReadShort(),
                                            (int)cIn.ReadInt(),
                                            cIn.ReadShort(),
                                            cIn.ReadShort(),
                                            cIn.ReadInt(),
                                            cIn.ReadByte(),
                                            cIn.ReadShort(),
                                            cIn.ReadInt(),
                                            cIn.ReadInt(),
                                            cIn.ReadInt(),
                                            0, 0, 0);

                    STItems stItems = SharedData.listItems.Find(element => element._iItemID == stInvenNew.iStoreItemID);
                    if (null != stItems)
                    {
                        stInvenNew.iParam2Value = stItems._iItemParam2;
                        stInvenNew.iParam3Value = stItems._iItemParam3;
                        stInvenNew.iParam4Value = stItems._iItemParam4;
                    }

                    STInven inven = SharedData.listInven.Find(element => element.sInvenSlotID == stInvenNew.sInvenSlotID);
                    if (null != inven)
                    {
                        SharedData.listInven.Remove(inven);
                    }

                    SharedData.listInven.Add(stInvenNew);

                    _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMEMBLEMUNIFORM, nStoreItemID, stInvenNew));
                    break;
                }

            // Types 33 and 34 use the same single-record layout and the same entry type as type
            // 32.
            case 33:
            case 34:
                {
                    STInven stInvenNew = new STInven(
                                                cIn.ReadShort(),
                                                (int)cIn.ReadInt(),
                                                cIn.ReadShort(),
                                                cIn.ReadShort(),
                                                cIn.ReadInt(),
                                                cIn.ReadByte(),
                                                cIn.ReadShort(),
                                                cIn.ReadInt(),
                                                cIn.ReadInt(),
                                                cIn.ReadInt(),
                                                0, 0, 0);

                    STItems stItems = SharedData.listItems.Find(element => element._iItemID == stInvenNew.iStoreItemID);
                    if (null != stItems)
                    {
                        stInvenNew.iParam2Value = stItems._iItemParam2;
                        stInvenNew.iParam3Value = stItems._iItemParam3;
                        stInvenNew.iParam4Value = stItems._iItemParam4;
                    }

                    STInven inven = SharedData.listInven.Find(element => element.sInvenSlotID == stInvenNew.sInvenSlotID);
                    if (null != inven)
                    {
                        SharedData.listInven.Remove(inven);
                    }

                    SharedData.listInven.Add(stInvenNew);

                    _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMEMBLEMUNIFORM, nStoreItemID, stInvenNew));
                    break;
                }

            // Reads nothing from cIn and queues no entry. Instead it calls AMisc.Progress and asks
            // SShop._this to send the rename request. ResponseUpdateTeamName handles replies of
            // type 35.
            case 35:
                {
                    Debug.Log("*************ChangeName*************");

                    AMisc.Progress();

                    SShop._this.RequestUseChangeTeamName();
                    break;
                }

            case 37:
                {
                    // Read as a short, unlike the int counts in other cases, and stored as-is as
                    // the team's maximum player count.
                    int count = cIn.ReadShort();

                    SharedData.stTeamInfo.iMaxPlayerCount = count;

                    _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDSLOT, nStoreItemID));

                    break;
                }

            case 31:
                {
                    // A single int replaces the team's D-point total. Types 91 and 92 do the same
                    // for golden balls and fund.
                    int iDPoint = (int)cIn.ReadInt();

                    SharedData.stTeamInfo.iDPoint = iDPoint;

                    _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMDPOINT, nStoreItemID));

                    break;
                }

            //구매시 처리
            case 91:
                {
                    int iGoldenBall = (int)cIn.ReadInt();

                    SharedData.stTeamInfo.iGPoint = iGoldenBall;

                    _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMGPOINT, nStoreItemID));

                    break;
                }

            case 92:
                {
                    int iFund = (int)cIn.ReadInt();

                    SharedData.stTeamInfo.iFPoint = iFund;

                    _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFUND, nStoreItemID));

                    break;
                }

            // Ticket records are merged by store item ID instead of replaced by slot. The catalog
            // entry's _iItemParam2 names a second catalog entry whose _iItemCount is added as a
            // bonus. Example: a record with count 5 whose bonus entry has count 2 is added as a
            // new entry with count 7. If an entry with the same store item ID already exists, its
            // count grows by the base catalog count plus 2 and the new record is dropped.
            case 93:
                {
                    int arrCount = cIn.ReadInt();

                    for (int i = 0; i < arrCount; i++)
                    {
                        STInven stInvenNew = new STInven(
                                                    cIn.ReadShort(),
                                                    (int)cIn.ReadInt(),
                                                    cIn.ReadShort(),
                                                    cIn.ReadShort(),
                                                    cIn.ReadInt(),
                                                    cIn.ReadByte(),
                                                    cIn.ReadShort(),
                                                    cIn.ReadInt(),
                                                    cIn.ReadInt(),
                                                    cIn.ReadInt(),
                                                    0, 0, 0);

                        STItems stItems = SharedData.listItems.Find(element => element._iItemID == stInvenNew.iStoreItemID);

                        STItems stItemsMore = null;

                        if (null != stItems)
                        {
                            stInvenNew.iParam2Value = stItems._iItemParam2;
                            stInvenNew.iParam3Value = stItems._iItemParam3;
                            stInvenNew.iParam4Value = stItems._iItemParam4;
                            stItemsMore = SharedData.listItems.Find(element => element._iItemID == stItems._iItemParam2);
                            
                        
                            if (null != stItemsMore)
                            {
                                // The (short) cast wraps any total above 32767.
                                stInvenNew.sItemCount += (short)stItemsMore._iItemCount;
                            }
                        }

                        // Matching by store item ID means records for the same item in different
                        // slots merge into one inventory entry.
                        STInven inven = SharedData.listInven.Find(element => element.iStoreItemID == stInvenNew.iStoreItemID);
                        if (null != inven)
                        {
                            inven.sItemCount += (short)stItems._iItemCount;
                            if (null != stItemsMore)
                                inven.sItemCount += (short)stItemsMore._iItemCount;
                        }
                        else
                        {
                            SharedData.listInven.Add(stInvenNew);
                        }
                    }

                    // Ticket totals are recalculated once, after every record is merged and before
                    // the entry is queued.
                    HomeTopTicket.CalcTicketCount();

                    _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMTICKET, nStoreItemID));

                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Parses an item-use reply: a short item type, then a layout specific to that type. Some cases
    /// update inventory, and each forwards the parsed values to the matching scene. Scene calls are
    /// guarded by try blocks whose exceptions are discarded, except in case 41, where they are
    /// logged. Unknown types read nothing further. Always returns true.
    /// </summary>
    public override bool ResponseUseItem(
                                        short iInvenSlotID, 
                                        int nLenUseInfo, 
                                        byte[] pchUseInfo)
    {
        _cIn.SetBuffer(pchUseInfo);

        short iItemType = _cIn.ReadShort();

        switch (iItemType)
        {
            case 20:
                {
                    // Starts with a short count of slot/count pairs. A positive count sets the
                    // slot's count, zero or less removes the slot, and slots not found in
                    // inventory are skipped.
                    short itemCount = _cIn.ReadShort();

                    for (int i = 0; i < itemCount; i++)
                    {
                        short invenID = _cIn.ReadShort();
                        short updateCount = _cIn.ReadShort();

                        {
                            int sInvenSlotID = invenID;
                            STInven stInven = SharedData.listInven.Find( element => element.sInvenSlotID == sInvenSlotID);
                            if (null != stInven)
                            {
                                if (0 < updateCount) stInven.sItemCount = updateCount;
                                else SharedData.listInven.Remove(stInven);
                            }

                        }
                    }

                    // The unsigned 64-bit values are cast to long for the scene call; values above
                    // long.MaxValue come out negative.
                    int abilityValueInt = _cIn.ReadInt();
                    int playerID = _cIn.ReadInt();
                    ulong fpAvail = _cIn.ReadUint64();
                    ulong cnAvail = _cIn.ReadUint64();

                    // The cast to SCard is made without a name check. In any other scene it throws
                    // and the catch discards it, while the inventory changes above stay applied.
                    try
                    {
                        ((SCard)GetScene()).ResponseUseItemPlayerItem20(
                            (long)fpAvail, (long)cnAvail, abilityValueInt, playerID);
                    }
                    catch
                    {
                    }
                    break;
                }

            case 21:
                {
                    // Reads the card ID, the position, then item type before slot ID. Types 23 and
                    // 26 read these last two in the opposite order.
                    ulong nPlayerCardID = _cIn.ReadUint64();
                    byte nPlayerPosition = _cIn.ReadByte();

                    short sItemType = _cIn.ReadShort();
                    short sInvenSlotID = _cIn.ReadShort();

                    try
                    {
                        if (GetScene().name.CompareTo("SCard") == 0)
                            ((SCard)GetScene()).ResponseUseItemPlayerItem21( nPlayerCardID, nPlayerPosition, sItemType, sInvenSlotID);
                        else if (GetScene().name.CompareTo("SSquad") == 0)
                            ((SSquad)GetScene()).ResponseUseItemPlayerItem21(nPlayerCardID, nPlayerPosition, sItemType, sInvenSlotID);

                        
                    }
                    catch
                    {
                    }
                    break;
                }

            case 23:
            case 26:
                {
                    ulong nPlayerCardID = _cIn.ReadUint64();
                    byte nChgType = _cIn.ReadByte();
                    // The payload holds exactly 16 position bytes followed by 24 rate bytes, each
                    // widened to int, so every value is in the range 0 to 255.
                    int[] nChgFirstPos = new int[16];

                    for (int svrIndex = 0; svrIndex < nChgFirstPos.Length; svrIndex++ )
                    {
                        nChgFirstPos[svrIndex] = (int)_cIn.ReadByte();
                    }

                    int[] nCostRateVal = new int[24];

					nCostRateVal [0] = (int)_cIn.ReadByte();
					nCostRateVal [1] = (int)_cIn.ReadByte();
					nCostRateVal [2] = (int)_cIn.ReadByte();
					nCostRateVal [3] = (int)_cIn.ReadByte();
					nCostRateVal [4] = (int)_cIn.ReadByte();
					nCostRateVal [5] = (int)_cIn.ReadByte();
					nCostRateVal [6] = (int)_cIn.ReadByte();
					nCostRateVal [7] = (int)_cIn.ReadByte();
					nCostRateVal [8] = (int)_cIn.ReadByte();
					nCostRateVal [9] = (int)_cIn.ReadByte();
					nCostRateVal [10] = (int)_cIn.ReadByte();
					nCostRateVal [11] = (int)_cIn.ReadByte();
					nCostRateVal [12] = (int)_cIn.ReadByte();
					nCostRateVal [13] = (int)_cIn.ReadByte();
					nCostRateVal [14] = (int)_cIn.ReadByte();
					nCostRateVal [15] = (int)_cIn.ReadByte();
					nCostRateVal [16] = (int)_cIn.ReadByte();
					nCostRateVal [17] = (int)_cIn.ReadByte();
					nCostRateVal [18] = (int)_cIn.ReadByte();
					nCostRateVal [19] = (int)_cIn.ReadByte();
					nCostRateVal [20] = (int)_cIn.ReadByte();
					nCostRateVal [21] = (int)_cIn.ReadByte();
					nCostRateVal [22] = (int)_cIn.ReadByte();
					nCostRateVal [23] = (int)_cIn.ReadByte();

                    // Here the slot ID comes before the item type.
                    short sInvenSlotID = _cIn.ReadShort();
                    short sItemType = _cIn.ReadShort();

                    try
                    {
                        if (GetScene().name.CompareTo("SCard") == 0) ((SCard)GetScene()).ResponseUseItemPlayerItem2326(
                            nPlayerCardID, nChgType, nCostRateVal, nChgFirstPos, sInvenSlotID, sItemType);
                    }
                    catch
                    {
                    }
                    break;
                }

            case 24:
                {
                    // The card ID, an int, the slot and the count are passed unchanged to SCard or
                    // SSquad.
                    ulong cardID = _cIn.ReadUint64();
                    int r = _cIn.ReadInt();
                    short inv = _cIn.ReadShort();
                    short count = _cIn.ReadShort();

                    try
                    {
                        if (GetScene().name.CompareTo("SCard") == 0) ((SCard)GetScene()).ResponseUseItemPlayerItem24(cardID, r, inv, count);
                        else if (GetScene().name.CompareTo("SSquad") == 0) ((SSquad)GetScene()).ResponseUseItemPlayerItem24(cardID, r, inv, count);
                    }
                    catch
                    {
                    }
                    break;
                }

            case 25:
                {
                    // Reads the slot and count first, then card, ability and rate data, with
                    // nLenRate giving the number of rate bytes.
                    short invenSlotID = _cIn.ReadShort();
                    short nItemCount = _cIn.ReadShort();

                    int iPlayerCardID = _cIn.ReadInt();
                    int iAbility1 = _cIn.ReadInt();
                    int iAbility2 = _cIn.ReadInt();
                    ulong nFpAvail = _cIn.ReadUint64();
                    ulong nCnAvail = _cIn.ReadUint64();
                    byte nRateCnt = _cIn.ReadByte();
                    int nLenRate = _cIn.ReadInt();
                    byte[] pchRate = _cIn.ReadBytes(nLenRate);
                    byte nBestCnt = _cIn.ReadByte();
                    byte nWorstCnt = _cIn.ReadByte();
                    int nLockTime = _cIn.ReadInt();

                    try
                    {
                        // The slot is updated or removed as in type 20, inside the try, so this
                        // happens in every scene. Only the power-up call is limited to SCard.
                        var variable = invenSlotID;
                        STInven stInven = SharedData.listInven.Find( element => element.sInvenSlotID == variable);
                        if (null != stInven)
                        {
                            if (0 < nItemCount) stInven.sItemCount = nItemCount;
                            else SharedData.listInven.Remove(stInven);
                        }

                        if (GetScene().name.CompareTo("SCard") == 0) ((SCard)GetScene()).ResponsePowerUp2(
                            iPlayerCardID, iAbility1, iAbility2, (long)nFpAvail, (long)nCnAvail, nRateCnt, nLenRate, pchRate, nBestCnt, nWorstCnt, 
                            nLockTime);
                    }
                    catch
                    {
                    }
                    break;
                }



            case 29:
                {
                    short sPlayerInvenSlotID;
                    short sJojikInvenSlotID;
                    STPlayer player;
                    int LenJojik;
                    int openCnt;

                    // Reads both slot IDs, a player through AMiscGame.CreatePlayer on this same
                    // reader, and two ints. Then the new fund and D-point totals are stored
                    // whether or not the trade view exists.
                    sPlayerInvenSlotID = _cIn.ReadShort();
                    sJojikInvenSlotID = _cIn.ReadShort();
                    player = AMiscGame.CreatePlayer(ref _cIn);
                    LenJojik = _cIn.ReadInt();
                    openCnt = _cIn.ReadInt();
                    SharedData.stTeamInfo.iFPoint = (int)_cIn.ReadInt();
                    SharedData.stTeamInfo.iDPoint = (int)_cIn.ReadInt();

                    // The trade result is dropped when InTrade._this is null.
                    if (null != InTrade._this) InTrade._this.ResponseTradeCard(player, sPlayerInvenSlotID, sJojikInvenSlotID);

                    break;
                }


            case 32:
                {
                    // Two slot IDs and two int dates are passed only to ChangeBuffs.
                    short sInvenSlotIDPrev = _cIn.ReadShort();
                    short sInvenSlotIDNext = _cIn.ReadShort();
                    int iItemUseStartDate = _cIn.ReadInt();
                    int iItemUseEndDate = _cIn.ReadInt();

                    try
                    {
                        if (GetScene().name.CompareTo("ChangeBuffs") == 0) ((ChangeBuffs)GetScene()).ResponseUseItemBuff(sInvenSlotIDPrev, sInvenSlotIDNext, iItemUseStartDate, iItemUseEndDate);
                    }
                    catch
                    {
                    }

                    break;
                }

            case 33:
                {
                    // The count is read before the slot ID. Type 34 uses the same layout and the
                    // same method name on ChangeUniforms.
                    short itemCount = _cIn.ReadShort();
                    short invenID = _cIn.ReadShort();

                    try
                    {
                        if (GetScene().name.CompareTo("ChangeEmblems") == 0) ((ChangeEmblems)GetScene()).ResponseUseItemEmblem(itemCount, invenID );
                    }
                    catch
                    {
                    }

                    break;
                }

            case 34:
                {
                    short itemCount = _cIn.ReadShort();
                    short invenID = _cIn.ReadShort();

                    try
                    {
                        if (GetScene().name.CompareTo("ChangeUniforms") == 0) ((ChangeUniforms)GetScene()).ResponseUseItemEmblem(itemCount, invenID);
                    }
                    catch
                    {
                    }

                    break;
                }

            case 41:
                {
                    short sPlayerInvenSlotID = _cIn.ReadShort();
                    short sItemType = _cIn.ReadShort();
                    ulong nPlayerCardID = _cIn.ReadUint64();
                    int LenJojik = _cIn.ReadInt();
                    // LenJojik gives the number of bytes in jojik.
                    byte[] jojik = _cIn.ReadBytes(LenJojik);

                    try
                    {
                        if (GetScene().name.CompareTo("SCard") == 0) ((SCard)GetScene()).ResponseUseItemPlayerItem41(nPlayerCardID, sPlayerInvenSlotID, sItemType, jojik);
                    }
                    catch (System.Exception e)
                    {
                        // Unlike the other cases, a failure here is logged with the exception
                        // text.
                        Debug.LogError("error : " + e.ToString());
                    }

                    break;
                }

            default:
                break;
        }

        return true;
    }

    /// <summary>
    /// Handles a rename reply. When lResult is 0 the payload starts with a short item type, and
    /// only type 35 is handled: its slot, a count and a length-prefixed name are read, and the
    /// values go to SClubInfo. For any other lResult the code is passed to SClubInfo as the first
    /// argument, cast to short, with count 0 and a null name, so codes outside the short range are
    /// truncated. Always returns true.
    /// </summary>
    public override bool ResponseUpdateTeamName(int lResult, uint lLen, byte[] pcBuffers)
    {
        if (lResult == 0)
        {
            _cIn.SetBuffer(pcBuffers);

            short iItemType = _cIn.ReadShort();

            switch (iItemType)
            {
                case 35:
                    {
                        short sInvenSlotID = _cIn.ReadShort();
                        short count = _cIn.ReadShort();

                        int len = _cIn.ReadInt();
                        string teamName = _cIn.ReadString(len);

                        STInven stInven = SharedData.listInven.Find(element => element.sInvenSlotID == sInvenSlotID);

                        if( null != stInven)
                        {
                            // The count is lowered locally by one rather than set from the count
                            // read above. The slot is removed when its count reaches 0 or less.
                            stInven.sItemCount -= 1;
                            if (0 >= stInven.sItemCount) SharedData.listInven.Remove(stInven);
                        }

                        try
                        {
                            if (GetScene().name.CompareTo("SClubInfo") == 0)
                                ((SClubInfo)GetScene()).ResponseChangeTeamName(sInvenSlotID, count, teamName);
                        }
                        catch
                        {
                        }
                        break;
                    }
            }
        }
        else
        {
            try
            {
                if (GetScene().name.CompareTo("SClubInfo") == 0)
                    ((SClubInfo)GetScene()).ResponseChangeTeamName((short)lResult, 0, null);
            }
            catch
            {
            }
        }
        return true;
    }


    /* 
     * 지금 아래는 모두 친구 목록에서 
    */
    public override bool ResponseListFriend(int nLenFriendInfo, byte[] pszFriendInfo)
    {
        // Parses the friend list: a uint count, then for each friend two ints, two length-prefixed
        // strings, a short, an int, two bytes, four ints and a byte. One more byte follows the
        // list. The list and that byte go to HomeFriendsLine._this only when it exists.
        _cIn.SetBuffer(pszFriendInfo);

        List<STFriend> listDownCast = new List<STFriend>();

        // The uint is cast to int, so a count above int.MaxValue becomes negative and no records
        // are read.
        int nCount = (int)_cIn.ReadUint();

        for (int i = 0; i < nCount; i++)
        {
            STFriend teamFriend = new STFriend();

            teamFriend._iFriendTeamID = _cIn.ReadInt();
            teamFriend._iFriendUserNumber = _cIn.ReadInt();
            {
                int length = _cIn.ReadInt();
                teamFriend._strFriendLoginID = _cIn.ReadString(length);
            }
            {
                int length = _cIn.ReadInt();
                teamFriend._strFriendTeamName = _cIn.ReadString(length);
            }
            teamFriend._sFriendEmblemID = _cIn.ReadShort();
            teamFriend._iLastConnectTime = _cIn.ReadInt();
            teamFriend._byFriendType = _cIn.ReadByte();
            teamFriend._byFriendAllow = _cIn.ReadByte();
            teamFriend._iFriendAllowDate = _cIn.ReadInt();
            teamFriend._iFriendRegDate = _cIn.ReadInt();
            teamFriend._iSocialSendDate = _cIn.ReadInt();
            teamFriend._iFriendlyLeagueDate = _cIn.ReadInt();
            teamFriend._byFriendAllowType = _cIn.ReadByte();
       
            
            // A login ID of the form "abc@123" is split into platform type "abc" and platform ID
            // "123". With no '@', or more than one, Split does not give two parts and both fields
            // keep their defaults.
            string[] share = teamFriend._strFriendLoginID.Split('@');

            if (null != share && share.Length == 2)
            {
                teamFriend._strPlatformType = share[0];
                teamFriend._strPlatformID = share[1];
            }

            listDownCast.Add(teamFriend);
        }

        // This byte is read after all records, so it must directly follow the last friend's
        // allow-type byte.
        int isFriendReceiveSocialCnt = _cIn.ReadByte();

        // 친구가 몇판을 하고 있냐는 체크.
        if (null != HomeFriendsLine._this)
        {
            // Rebuilds a per-team count of USERFRIENDLY home games from every entry in
            // SharedData.listSchedule. Example: two such entries with team ID 7 and one with team
            // ID 9 give {7: 2, 9: 1}.
            HomeFriendsLine._this._dicLast24h.Clear();
            for (int i = 0; i < SharedData.listSchedule.Count; i++)
            {
                STSchedule stSchedule = SharedData.listSchedule[i];
                if (stSchedule.eGameType == E_GAMESTYPE.USERFRIENDLY && stSchedule.eHomeAway == E_HOMEAWAY.HOME)
                {
                    uint _uiTeamID = stSchedule.uiTeamID;
                    if (!HomeFriendsLine._this._dicLast24h.ContainsKey(_uiTeamID))
                        HomeFriendsLine._this._dicLast24h.Add(_uiTeamID, 1);
                    else
                        HomeFriendsLine._this._dicLast24h[_uiTeamID]++;

                }
            }
            HomeFriendsLine._this.ResponseListFriend(listDownCast, isFriendReceiveSocialCnt);
        }

        return true;
    }


    /// <summary>
    /// Parses a second friend list whose payload starts with a uint status. Any non-zero status
    /// shows a toast with the code, passing 3, and returns false without reading more. Records
    /// share their first six fields with ResponseListFriend but end with game type, games level and
    /// a short nation, and no byte follows the list.
    /// </summary>
    public override bool ResponseListRFriend(int nLenRFriendInfo, byte[] pszRFriendInfo)
    {
        _cIn.SetBuffer(pszRFriendInfo);
        int succTag = (int)_cIn.ReadUint();
        if (succTag != 0)
        {
            BaseScene.Toast("ResponseListRFriend Error " + succTag, 3);
            return false;
        }
        List<STFriend> listDownCast = new List<STFriend>();

        int nCount = (int)_cIn.ReadUint();

        for (int i = 0; i < nCount; i++)
        {
            STFriend teamFriend = new STFriend();

            teamFriend._iFriendTeamID = _cIn.ReadInt();
            teamFriend._iFriendUserNumber = _cIn.ReadInt();
            {
                int length = _cIn.ReadInt();
                teamFriend._strFriendLoginID = _cIn.ReadString(length);
            }
            {
                int length = _cIn.ReadInt();
                teamFriend._strFriendTeamName = _cIn.ReadString(length);
            }
            teamFriend._sFriendEmblemID = _cIn.ReadShort();
            teamFriend._iLastConnectTime = _cIn.ReadInt();
            teamFriend._iGameType = _cIn.ReadInt();
            teamFriend._iGamesLevel = _cIn.ReadInt();
            teamFriend._sNation = _cIn.ReadShort();
            string[] share = teamFriend._strFriendLoginID.Split('@');

            if (null != share && share.Length == 2)
            {
                teamFriend._strPlatformType = share[0];
                teamFriend._strPlatformID = share[1];
            }
            listDownCast.Add(teamFriend);
        }



        if (null != HomeFriendsLine._this)
        {
            HomeFriendsLine._this.ResponseListRFriend(listDownCast);
        }
        return true;
    }

    /// <summary>
    /// Records a friend match in SharedData.listSchedule unless an entry with the same schedule ID
    /// and game ID already exists, in which case that entry is left unchanged. A new entry is READY
    /// and HOME, takes its opponent's emblem, team name, team ID and user number from
    /// HomeFriendsLine._this._stFriendSelect, and is counted by ResponseListFriend when its game
    /// type is USERFRIENDLY.
    /// </summary>
    public override bool ResponseFriendMatch(
  int nTeamId1,
  int nTeamId2,
  int nGamesId,
  int nScheduleId,
  int nGamesType,
  int nTime)
    {
        STSchedule stSchedule = SharedData.listSchedule.Find(element => element.iScheduleID == nScheduleId && element.iGameID == nGamesId);

        if (null == stSchedule)
        {
            stSchedule = new STSchedule();
            stSchedule.eResult = E_RESULT.READY;
            stSchedule.iGameID = nGamesId;
            stSchedule.iScheduleID = nScheduleId;
            stSchedule.eGameType = (E_GAMESTYPE)nGamesType;
            stSchedule.lTime = nTime;
            // The display time is built from the same lTime that the list is sorted on.
            stSchedule.time = new T3Time(stSchedule.lTime);
            stSchedule.eHomeAway = E_HOMEAWAY.HOME;
            stSchedule.iEmblem = HomeFriendsLine._this._stFriendSelect._sFriendEmblemID;
            stSchedule.strTeamName = HomeFriendsLine._this._stFriendSelect._strFriendTeamName;
            stSchedule.uiTeamID = (uint)HomeFriendsLine._this._stFriendSelect._iFriendTeamID;
            stSchedule.iUserNumber = HomeFriendsLine._this._stFriendSelect._iFriendUserNumber;
            stSchedule.eReward = E_REWARD_ICON.HIDE;
            SharedData.listSchedule.Add(stSchedule);
            // The list is re-sorted by lTime, earliest first, after each insert, so it stays in
            // time order.
            SharedData.listSchedule.Sort((STSchedule a, STSchedule b) => a.lTime.CompareTo(b.lTime));
        }
        else
        {
            Debug2.Log("stSchedule not null");
        }

        if (null != HomeFriendsLine._this)
        {
            HomeFriendsLine._this.ResponseFriendMatch(
nTeamId1,
nTeamId2,
nGamesId,
nScheduleId,
nGamesType,
nTime);
        }
        // Progress is called after forwarding whether or not an entry was added.
        AMisc.Progress();
        return true;
    }

    /// <summary>
    /// Forwards to the friends line when it exists, then calls AMisc.Progress. ResponseAllowFriend
    /// and ResponseSendFriendPoint follow the same pattern.
    /// </summary>
    public override bool ResponseDelFriend(int nFriendTeamId)
    {

        if (null != HomeFriendsLine._this)
        {
            HomeFriendsLine._this.ResponseDelFriend(nFriendTeamId);
        }
        AMisc.Progress();
        return true;
    }

    /// <summary>
    /// Unlike the handlers around it, this wraps the forward in a try that discards exceptions and
    /// does not call AMisc.Progress.
    /// </summary>
    public override bool ResponseAddFriend(int nFriendTeamId)
    {
        try
        {
            if (null != HomeFriendsLine._this)
            {
                HomeFriendsLine._this.ResponseAddFriend(nFriendTeamId);
            }
        }
        catch
        {
        }
        return true;
    }


    public override bool ResponseAllowFriend(int nFriendTeamId)
    {
        if (null != HomeFriendsLine._this)
        {
            HomeFriendsLine._this.ResponseAllowFriend(nFriendTeamId);
        }
        AMisc.Progress();
        return true;
    }

    public override bool ResponseSendFriendPoint(int nFriendTeamId)
    {
        if (null != HomeFriendsLine._this)
        {
            HomeFriendsLine._this.ResponseSendFriendPoint(nFriendTeamId);
        }
        AMisc.Progress();
        return true;
    }
}
