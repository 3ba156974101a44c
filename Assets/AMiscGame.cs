/*
 * Shared static helpers that paint player cards, squad slots and shop slots from player and item
 * data, parse server messages and script tables into the SharedData and StringData stores, and
 * load asset bundles. Readers such as CreatePlayer consume a CIn stream in a fixed field order and
 * return STPlayer records. SetFieldPlayer, SetCardFront and SetCardRear then draw those records by
 * finding child objects under a named root. Formations pass through a bit stream in
 * FmtEncodeFormation and FmtDecodeFormation, which must write and read the same fields in the same
 * order. The Install methods fill shared tables once, and the bundle loaders form two coroutine
 * chains that advance by calling back into InstallAssetBundle or InstallAssetBundle2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

/// <summary>
/// Static helper hub for card, squad, shop and formation screens. All state is static and shared,
/// so these methods are not reentrant and assume the Unity main thread.
/// </summary>
public class AMiscGame
{ ////////////////////// LUA //////////////////////
    /// <summary>
    /// One shared builder backs MakeString, so a returned string is only a snapshot; a nested or
    /// concurrent call would overwrite the contents mid-build.
    /// </summary>
    static StringBuilder _sb = new StringBuilder();
    /// <summary>
    /// Step counter for the InstallAssetBundle chain. Each call starts the coroutine for the
    /// current value and then increments it, so 0, 1 and 2 load girl, event and atlas in that
    /// order; from 3 on a call does nothing but unload.
    /// </summary>
    public static int _iAssetBundleType = 0;
    /// <summary>
    /// Same stepping scheme as _iAssetBundleType, but for the uniform, help and data3d chain driven
    /// by InstallAssetBundle2.
    /// </summary>
    public static int _iAssetBundleType2 = 0;
    /// <summary>
    /// Transparent texture used as the "blank" image wherever a slot must be cleared instead of
    /// hidden. It is null until Init runs.
    /// </summary>
    public static Texture2D _texTrans;
    /// <summary>
    /// Cached ordinal format from game text 605. It stays null when that key is missing, so the
    /// lookup is retried on every call until the text exists.
    /// </summary>
    static string _strOrdinal = null;
    /// <summary>
    /// Cached league-name format from game text 606. Init resets it to null, so a language reload
    /// picks up the new text.
    /// </summary>
    static string _strLeagueName = null;
    public static int _iCompleteAsyncLoad;
    /// <summary>
    /// Origin IDs read from the HighPolygonPlayer table. It is filled once; a non-empty list blocks
    /// any reload.
    /// </summary>
    public static System.Collections.ArrayList listHighPolygonPlayer = new System.Collections.ArrayList();
    /// <summary>
    /// Maps a license key to an origin ID, filled once from the OriginID table. A non-empty table
    /// blocks any reload.
    /// </summary>
    public static Dictionary<int, int> _dicOriginIDTable = new Dictionary<int, int>();

    /// <summary>
    /// Must run before any method that paints _texTrans. It also clears the league-name cache, so
    /// localized text is refetched.
    /// </summary>
    public static void Init()
    {
        // The cast throws InvalidCastException if the asset at this path is not a Texture2D. If
        // nothing exists at the path, Resources.Load gives null and _texTrans stays null, so every
        // later blanking call passes a null texture.
        _texTrans = (Texture2D)Resources.Load("Images/New/Common/transparence");
        // _strOrdinal is not reset here, so once an ordinal format has been cached, it keeps the
        // text from that first successful lookup across later Init calls.
        _strLeagueName = null;
    }

    //=============================================
    // MARKET 
    //=============================================
    public static void GotoStore()
    {
        // The market value is cast to E_OS and only two values open a store page. Any other market
        // value matches no case, so the call does nothing.
        switch ((LoginNet.E_OS)LoginNet.GetMarket())
        {
            case LoginNet.E_OS.ANDROID:
                // The store address is read from the script table by key on every call and is
                // never cached, so a changed script value takes effect at once.
                T3Tools.goToURL(T3Lua.GetString("URL_ANDROID_LINE"));
                break;
            case LoginNet.E_OS.NAVER:
                T3Tools.goToURL(T3Lua.GetString("URL_ANDROID_NAVER"));
                break;
        }
    }

    /// <summary>
    /// Forwards straight to T3Tools with no market check, unlike GotoStore, so it behaves the same
    /// on every market value.
    /// </summary>
    public static void GoToReview()
    {
        T3Tools.DisplayReviewController();
    }

    //=============================================
    // Player
    //=============================================
    public static string GetPlayerName(int iLicenseNumber)
    {
        string strName = string.Empty;
        // Any exception from the dictionary or from GetName is caught and only logged, so callers
        // always get a string back and never see a failure.
        try
        {
            // ContainsKey before indexing keeps unknown license numbers from throwing
            // KeyNotFoundException; they return the empty string set above. A null dictionary
            // would throw here and end in the catch, which also returns empty.
            if (StringData.dicLicensePlayer.ContainsKey(iLicenseNumber))
            {
                strName = StringData.dicLicensePlayer[iLicenseNumber].GetName();
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("ex " + ex.ToString());
        }
        return strName;
    }



    /// <summary>
    /// Concatenates through the shared _sb. The result is a new string, but the builder is reused
    /// on every call.
    /// </summary>
    public static string MakeString(params string[] str)
    {
        // Clears leftovers from the previous call; without this, text would pile up across calls.
        _sb.Remove(0, _sb.Length);
        // StringBuilder.Append treats a null string element as nothing, so MakeString(null, "x")
        // gives "x". Passing a null array itself throws at str.Length, and an empty call returns
        // "".
        for (int i = 0; i < str.Length; i++)
        {
            _sb.Append(str[i]);
        }
        return _sb.ToString();
    }

    /// <summary>
    /// Paints one squad-field slot from a player. Child objects are found by path under
    /// goPhoto.name, so the hierarchy names must match exactly and each Find must succeed.
    /// </summary>
    public static void SetFieldPlayer(GameObject goPhoto, Defines.STPlayer stPlayer, bool bStarting)
    {

        // goPhoto and stPlayer are both dereferenced in this log call, so a null argument throws
        // here before any image is set.
        Debug2.Log("goPhoto" + goPhoto.name + "STPlayer" + stPlayer.iLicenseNumber + "bool" + bStarting);
        // Starters and substitutes differ only in this background sprite; every child below is
        // painted the same way for both.
        if (bStarting)
            AMisc.SetImage(goPhoto.name, string.Format("squad_player_bg"));
        else
            AMisc.SetImage(goPhoto.name, string.Format("squad_player_bg_sub"));

        // GetPosAbName's result is used with its case unchanged, so the sprite name must match it
        // exactly. SetCardFront lowercases the same value for its own position image, but this
        // call does not.
        AMisc.SetImage(goPhoto.name + @"/Position", string.Format("squad_player_position_{0}", stPlayer.GetPosAbName()));
        // These two license numbers get a blank nation image. The same two are special-cased in
        // SetNation and SetCardRear.
        if (stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
        {
            AMisc.SetImage(goPhoto.name + @"/Nation", _texTrans);
        }
        else
        {
            // Nation sprite names use two-digit padding, e.g. nation 7 becomes
            // "squad_player_nation_07".
            AMisc.SetImage(goPhoto.name + @"/Nation", string.Format("squad_player_nation_{0:00}", (int)stPlayer.ePlayerNationID));
        }

        // Level sprite names are also padded to two digits, e.g. cost level 3 becomes
        // "card_level03".
        AMisc.SetImage(goPhoto.name + @"/Level", string.Format("card_level{0:00}", stPlayer.iCostLevel));


        // This is the player's own GetPlayerName, not the class's GetPlayerName(int), which looks
        // the name up by license number.
        string strName = stPlayer.GetPlayerName();
        // Names longer than 6 characters are cut to 4 characters plus "..". For example,
        // "Fernandes" becomes "Fern..", which keeps the label at 6 characters.
        if (6 < strName.Length)
        {
            strName = MakeString(strName.Substring(0, 4), "..");
        }
        AMisc.SetTextDynamic(goPhoto.name + @"/dfontName", strName);

        // The health image is set by path first, and then the same path is found again to get its
        // exSprite for clipping. Find returns null for a missing path, and GetComponent on that
        // throws.
        AMisc.SetImage(goPhoto.name + @"/Health", string.Format("squad_player_health"));
        exSprite _HealthClip = GameObject.Find(string.Format("{0}/Health", goPhoto.name)).GetComponent<exSprite>();
        int iHealth = stPlayer.iHealth;
        // Crops the 80x5 health bar by percent, so health 60 shows 60% of the width. Values
        // outside 0 to 100 are passed through unclamped.
        AMisc.SetClip(_HealthClip, new Vector2(80, 5), new Vector2(iHealth, 100));

        // The photo key is "rs" plus the resource ID, so iResID 1203 gives "rs1203". SetCardFront
        // uses the "rb" prefix for the same ID.
        AMisc.SetPhotoByWeb(GameObject.Find(goPhoto.name + @"/Player"), @"rs" + stPlayer.iResID);

        // The Select overlay is always hidden after a repaint, so a caller that wants the slot to
        // look selected must show it again after this call.
        AMisc.SetVisible(goPhoto.name + @"/Select", false);
    }

    /// <summary>
    /// Background-only overload, for a slot that shows no player details.
    /// </summary>
    public static void SetFieldPlayer(GameObject goPhoto, bool bStarting)
    {
        // Only the background changes. Position, Nation, Level, name, health and photo children
        // keep whatever the last full paint put there.
        if (bStarting)
            AMisc.SetImage(goPhoto.name, string.Format("squad_player_bg"));
        else
            AMisc.SetImage(goPhoto.name, string.Format("squad_player_bg_sub"));
    }

    /// <summary>
    /// The flag is inverted. Passing true disables the collider and shows the Disable overlay; the
    /// default false leaves the button touchable.
    /// </summary>
    public static void SetFieldPlayerEnable(T3BaseButton button, bool bEnable = false)
    {
        // The collider is reached through the component's collider property. A button without a
        // collider gives null here, and the assignment then throws.
        button.collider.enabled = !bEnable;
        // The Disable overlay takes the flag directly while the collider takes its negation, so
        // the overlay and the collider are always in opposite states.
        AMisc.SetEnable(button.name + @"/Disable", bEnable);
    }

    /// <summary>
    /// Colour for position-group index 0 to 3. Any other index gets the last colour, the same one
    /// index 3 uses.
    /// </summary>
    public static Color GetPosAbColor(int iType)
    {
        // Channels are written as 0 to 255 values divided by 255 because Color takes floats from 0
        // to 1. For example, 231f / 255f is about 0.906.
        switch (iType)
        {
            case 0:
                return new Color(231f / 255f, 0, 60f / 255f);
            case 1:
                return new Color(47f / 255f, 127f / 255f, 60f / 255f);
            case 2:
                return new Color(60f / 255f, 94f / 255f, 188f / 255f);
            default:
                return new Color(178f / 255f, 125f / 255f, 49f / 255f);
        }
    }

    /// <summary>
    /// ARGB version of the position-group colours for mesh renderers. It uses the same default rule
    /// as GetPosAbColor, but these hex values do not equal the RGB values there.
    /// </summary>
    public static uint GetPosAbColorHex(int iType)
    {
        // All four values share the same top byte, 0xFF, which is alpha under the ARGB layout, so
        // every ring colour is fully opaque.
        switch (iType)
        {
            case 0:
                return 0xFFC7004Eu;
            case 1:
                return 0xFF37832Bu;
            case 2:
                return 0xFF3c5ebcu;
            default:
                return 0xFFAE6F16u;
        }
    }

    // 오른쪽 화살표에 사용
    public static void GetPositionCount(ref List<Defines.STPlayer> listPlayer)
    {
        // The counts are built on a local struct that is dropped on return, so calling this has no
        // visible effect on listPlayer or any shared state.
        Defines.STPositionCount stPositionCount = new Defines.STPositionCount();

        for (int i = 0; i < listPlayer.Count; i++)
        {
            // The cast to byte indexes iPos directly, so a position value at or past the array
            // length throws.
            stPositionCount.iPos[(byte)listPlayer[i].eBestPosAbType]++;
        }
    }

    /// <summary>
    /// Bounds-checked increment. Out-of-range positions are ignored silently instead of throwing.
    /// </summary>
    private static void GetPositionCount(Defines.E_PLAYER_POS_AB ePosition, ref Defines.STPositionCount stPostionCount)
    {
        // GetPositionCountInfo counts through this overload, so a position value past the array is
        // dropped there instead of throwing.
        int tmp = (int)ePosition;
        if (tmp < stPostionCount.iPos.Length)
            stPostionCount.iPos[tmp]++;
    }

    /// <summary>
    /// Treats iPos slots 0 to 2 as the forward group.
    /// </summary>
    private static int GetCountFW(Defines.STPositionCount stPostionCount)
    {
        return stPostionCount.iPos[0] + stPostionCount.iPos[1] + stPostionCount.iPos[2];
    }
    /// <summary>
    /// Treats iPos slots 4 to 8 as the midfield group. Slot 3 and slot 9 are counted in no group
    /// here.
    /// </summary>
    private static int GetCountMF(Defines.STPositionCount stPostionCount)
    {
        return stPostionCount.iPos[4] + stPostionCount.iPos[5] + stPostionCount.iPos[7] + stPostionCount.iPos[6] + stPostionCount.iPos[8];
    }
    /// <summary>
    /// Treats iPos slots 10 to 14 as the defence group.
    /// </summary>
    private static int GetCountDF(Defines.STPositionCount stPostionCount)
    {
        return stPostionCount.iPos[10] + stPostionCount.iPos[11] + stPostionCount.iPos[13] + stPostionCount.iPos[12] + stPostionCount.iPos[14];
    }
    /// <summary>
    /// Treats iPos slot 15 as the goalkeeper group.
    /// </summary>
    private static int GetCountGK(Defines.STPositionCount stPostionCount)
    {
        // iPos is read at fixed indexes up to 15 with no bounds check, so STPositionCount.iPos
        // must hold at least 16 slots or these group counters throw.
        return stPostionCount.iPos[15];
    }



    // 빨강 초록 파랑 회색 각각의 효과 부분을 넣는다.
    public static void GetPositionCountInfo(List<Defines.STPlayer> listPlayer, ref int iFlag1, ref int iFlag2, ref int iFlag3, ref int iFlag4)
    {
        // Each call builds its own counts from a new STPositionCount, so nothing carries over
        // between calls. The four outputs are then assigned, not added to.
        Defines.STPositionCount stPositionCount = new Defines.STPositionCount();

        for (int i = 0; i < listPlayer.Count; i++)
        {
            GetPositionCount(listPlayer[i].eBestPosAbType, ref stPositionCount);
        }

        // Worked example: one player whose best position is slot 1 and one in slot 15 give iFlag1
        // = 1 and iFlag4 = 1, with iFlag2 and iFlag3 at 0. A player in slot 3 or 9 raises no flag.
        iFlag1 = GetCountFW(stPositionCount);
        iFlag2 = GetCountMF(stPositionCount);
        iFlag3 = GetCountDF(stPositionCount);
        iFlag4 = GetCountGK(stPositionCount);

    }

    /// <summary>
    /// Sorts players by contract days left into four bands: 0 or less, 1 to 10, 11 to 20, and 21 or
    /// more. Unlike GetPositionCountInfo, this adds to the incoming flag values, so callers must
    /// zero them first.
    /// </summary>
    public static void GetExpiryDay(List<Defines.STPlayer> listPlayer, ref int iFlag1, ref int iFlag2, ref int iFlag3, ref int iFlag4)
    {
        // The four bands are tested in order and together cover every integer, so each player
        // raises exactly one flag and the flags add up to listPlayer.Count more than their
        // starting total.
        for (int i = 0; i < listPlayer.Count; i++)
        {
            Defines.STPlayer stPlayer = listPlayer[i];

            int iDay = stPlayer.GetLeftContractDays();

            if (iDay <= 0)
            {
                iFlag1++;
            }
            else if (1 <= iDay && iDay <= 10)
            {
                iFlag2++;
            }
            else if (11 <= iDay && iDay <= 20)
            {
                // For example, a player with 15 days left fails the first two tests and raises
                // iFlag3.
                iFlag3++;
            }
            else if (21 <= iDay)
            {
                iFlag4++;
            }
        }
    }

    /// <summary>
    /// Stores a flat slot index as line and column. The index is split by 5 columns, so 13 becomes
    /// line 2, column 3. LEAGUE writes formation 1; every other lineup writes formation 2.
    /// </summary>
    public static void SetFormationIdx(Defines.E_LINEUP eLineUp, int iFormtIndex, int iNewPos)
    {
        if (eLineUp == Defines.E_LINEUP.LEAGUE)
        {
            SharedData.stTeamInfo.stFmtFormation1.loc_normal[iFormtIndex].line = (vsmMatchFormation.EFmtLocVertical)(iNewPos / 5);
            SharedData.stTeamInfo.stFmtFormation1.loc_normal[iFormtIndex].seq = (vsmMatchFormation.EFmtLocHorizontal)(iNewPos % 5);
        }
        else
        {
            SharedData.stTeamInfo.stFmtFormation2.loc_normal[iFormtIndex].line = (vsmMatchFormation.EFmtLocVertical)(iNewPos / 5);
            SharedData.stTeamInfo.stFmtFormation2.loc_normal[iFormtIndex].seq = (vsmMatchFormation.EFmtLocHorizontal)(iNewPos % 5);
        }
    }

    /// <summary>
    /// Adds position ability values into afValue[0..2] (indices 0 to 2, 3 to 9 and 10 to 14), so
    /// the caller must pass a zeroed array. afValue[3] is assigned the GK value, not added. The
    /// array needs at least 4 entries.
    /// </summary>
    public static void GetPosAbValue(Defines.STPlayer stData, ref float[] afValue)
    {
        // A null player or a null array returns without touching afValue, so the caller's zeros
        // stay as they were.
        if (stData != null && afValue != null)
        {
            for (int i = 0; i <= 2; ++i)
            {
                // Worked example: position values 50, 60 and 70 at indices 0 to 2 add 180 to
                // afValue[0]. afPosAbValues must therefore have at least 15 entries plus the GK
                // index.
                afValue[0] += stData.afPosAbValues[i];
            }
            for (int i = 3; i <= 9; ++i)
            {
                afValue[1] += stData.afPosAbValues[i];
            }
            for (int i = 10; i <= 14; ++i)
            {
                afValue[2] += stData.afPosAbValues[i];
            }
            // The keeper slot is read through the enum rather than a literal index, so afValue[3]
            // follows wherever GK sits in E_PLAYER_POS_AB.
            afValue[3] = stData.afPosAbValues[(int)Defines.E_PLAYER_POS_AB.GK];
        }
    }

    /// <summary>
    /// Builds a label such as "4-4-2" from the 11 normal slots, ordered from the defence line to
    /// the forward line. Lines with no players are skipped.
    /// </summary>
    public static string GetStringOfFormation(vsmMatchFormation.FmtFormation fmt)
    {
        // nums is indexed from the FW line at 0 to the DF line at 4. A line value outside the five
        // cases is not counted anywhere.
        int[] nums = new int[5];
        // Only the 11 normal slots are read; the overlap locations never affect the label.
        for (int i = 0; i < 11; i++)
        {
            switch (fmt.loc_normal[i].line)
            {
                case vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalFW: nums[0]++; break;
                case vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalAM: nums[1]++; break;
                case vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalMF: nums[2]++; break;
                case vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalDM: nums[3]++; break;
                case vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalDF: nums[4]++; break;
            }
        }

        // strNumbers keeps only the occupied lines, still in FW-to-DF order. For example, DF 4, MF
        // 4 and FW 2 give [2, 4, 4], which the reverse walk prints as "4-4-2".
        List<int> strNumbers = new List<int>();
        for (int i = 0; i < 5; i++)
            if (nums[i] > 0) strNumbers.Add(nums[i]);
        // With only two occupied lines, a third number is added so the label still has three
        // parts.
        if (strNumbers.Count == 2)
        {
            System.Collections.Generic.List<int>.Enumerator e = strNumbers.GetEnumerator();
            // No one in the DF, DM or MF lines: a 0 is appended, and after reversal it appears
            // first, e.g. "0-x-y".
            if (nums[4] + nums[3] + nums[2] == 0)
            {
                // Example: 1 FW and 9 AM give [1, 9]. With the appended zero this becomes [1, 9,
                // 0], printed as "0-9-1".
                strNumbers.Add(0);
            }
            else if (nums[4] + nums[3] + nums[0] == 0 || nums[2] + nums[1] + nums[0] == 0)
            {
                // This branch handles two cases: only the AM and MF lines are used, or only the DM
                // and DF lines. The first count is copied to the front. For example, DM 4 and DF 6
                // give [4, 6], then [4, 4, 6], printed as "6-4-4".
                strNumbers.Insert(0, strNumbers[0]);
            }
            else
            {
                // Otherwise the second count is duplicated. The enumerator was taken before any
                // insert, so it still reads the original second element.
                e.MoveNext();
                // A single MoveNext puts the enumerator on the first element, so Current is the
                // first count. For example, FW 2 and DF 8 give [2, 8], then [2, 2, 8], printed as
                // "8-2-2".
                strNumbers.Insert(0, e.Current);
            }
        }

        // A list with one, three, four or five counts is printed unchanged. For example, DF 4, DM
        // 2, AM 3 and FW 1 give "4-2-3-1", and all 11 players in one line give "11".
        string formation = string.Empty;
        // Walks the list backwards so the defence line comes first in the text.
        for (int i = strNumbers.Count - 1; i >= 0; i--)
        {
            if (i == strNumbers.Count - 1) formation += string.Format("{0}", strNumbers[i]);
            else formation += string.Format("-{0}", strNumbers[i]);
        }
        return formation;
    }
    // //////////////////////////////////////////////////////////////////////
    public static vsmMatchFormation.FmtFormation FmtDecodeFormation(byte[] abyData, bool bfileDecode = false)
    {
        // The loops below assign elements of loc_normal, overlap and the option arrays by index,
        // so the FmtFormation constructor must already allocate every array.
        vsmMatchFormation.FmtFormation stFmt = new vsmMatchFormation.FmtFormation();

        int iVal = 0;
        // Each extract takes the next field from the stream, using the FMT_ENC_ constant passed
        // with it. The reads must follow FmtEncodePartialFormation's write order exactly, because
        // one extra or missing read shifts every later field.
        BitStreamTextEncoding.BITSTREAM_T bsTmp = BitStreamTextEncoding.BitStream_CreateBitStreamFromText(abyData);
        for (int i = 0; i < 11; i++)
        {
            // A new FmtLocation is created for each slot, so the returned formation shares no
            // location objects with earlier decodes.
            stFmt.loc_normal[i] = new vsmMatchFormation.FmtLocation();
            // The same iVal is reused for every extract. Each field must be copied out before the
            // next extract overwrites it.
            BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_EFmtLocVertical);
            stFmt.loc_normal[i].line = (vsmMatchFormation.EFmtLocVertical)iVal;
            BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal);
            stFmt.loc_normal[i].seq = (vsmMatchFormation.EFmtLocHorizontal)iVal;
        }
        for (int i = 0; i < 11; i++)
        {
            // Overlap entries come only after all 11 normal locations. Each has three fields, read
            // in the order line, column, type.
            stFmt.overlap[i] = new vsmMatchFormation.FmtOverlapping();
            BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_EFmtLocVertical);
            stFmt.overlap[i].ovrLoc.line = (vsmMatchFormation.EFmtLocVertical)iVal;
            BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal);
            stFmt.overlap[i].ovrLoc.seq = (vsmMatchFormation.EFmtLocHorizontal)iVal;
            BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_EFmtOverlapType);
            stFmt.overlap[i].ovrType = (vsmMatchFormation.EFmtOverlapType)iVal;
        }
        // attLine and defLine are read one after the other with the same field constant, attLine
        // first.
        BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine);
        stFmt.attLine = (vsmMatchFormation.EFmtAttDefLine)iVal;
        BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine);
        stFmt.defLine = (vsmMatchFormation.EFmtAttDefLine)iVal;
        BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_VirticalDist);
        stFmt.overlapLine = iVal;
        BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_HundredFloat);
        // Rates are sent as hundredths, so a raw value of 75 decodes to 0.75.
        stFmt.defLineAttRate = iVal * 0.01f;
        BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_HundredFloat);
        // widthRate uses the same hundredths scale, so a raw value of 40 decodes to 0.4.
        stFmt.widthRate = iVal * 0.01f;

        /// Team Strategy
        BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        // The attack and defence simple options come first, and the 40 detailed team options
        // follow them.
        stFmt.iAtkSimpleStrategyOption = iVal;
        BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        stFmt.iDefSimpleStrategyOption = iVal;
        // Exactly 40 team options are read, each narrowed to UInt16 for storage.
        for (int i = 0; i < 40; i++)
        {
            BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
            stFmt.iDetailStrategyOption[i] = (System.UInt16)iVal;
        }
        // Personal options form an 11 by 40 grid, read row by row: all 40 options for slot 0, then
        // slot 1, and so on. They are stored as int, unlike the team options.
        for (int i = 0; i < 11; i++)
        {
            for (int j = 0; j < 40; j++)
            {
                BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
                stFmt.iDetailStrategyOptionPersonal[i, j] = iVal;
            }
        }
        // Six team set-piece options come next. They are followed by an 11 by 6 grid of personal
        // set-piece options, read row by row and narrowed to UInt16.
        for (int i = 0; i < 6; i++)
        {
            BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
            stFmt.iDetailTeamSetPieceOption[i] = iVal;
        }
        for (int i = 0; i < 11; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
                stFmt.iDetailPersonalSetPieceOption[i, j] = (System.UInt16)iVal;
            }
        }

        // 23 key-player indexes follow, each read as int and cast to UInt32 for storage.
        for (int i = 0; i < 23; i++)
        {
            BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_KeyPlayerIndex);
            stFmt.iKeyPlayerUniqueIndex[i] = (System.UInt32)iVal;
        }

        // 자동 교체
        BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled);
        // One overall enable flag comes first. Six sets follow, each made of its own enabled flag
        // and six options.
        stFmt.stAutoChange.iIsAllOptionEnable = iVal;

        for (int i = 0; i < 6; i++)
        {
            BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled);
            // Each set object is created here by index, so astAutoChangeSet must already exist
            // with at least six slots.
            stFmt.stAutoChange.astAutoChangeSet[i] = new vsmMatchFormation.PLAYER_AUTO_CHANGE_SET();
            stFmt.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled = iVal;

            for (int j = 0; j < 6; j++)
            {
                BitStreamTextEncoding.BitStream_ExtractFromStream(bsTmp, ref iVal, BitStreamTextEncoding.FMT_ENC_AutoChangeOption);
                stFmt.stAutoChange.astAutoChangeSet[i].iChangeOption[j] = iVal;
            }

        }

        // Nothing checks that the stream was fully used, so any data after the last auto-change
        // option is ignored.
        return stFmt;
    }

    /// <summary>
    /// Encodes a formation into a fixed 1024-byte buffer; trailing bytes stay zero. bfileEncode is
    /// passed on but never read.
    /// </summary>
    public static byte[] FmtEncodeFormation(vsmMatchFormation.FmtFormation stFmt, bool bfileEncode = false)
    {

        byte[] abyData = new byte[1024];
        // 3363 is the bit-stream capacity passed to BitStream_Create. The encoded text must fit in
        // 1024 bytes, or BlockCopy throws.
        FmtEncodePartialFormation(stFmt, 3363, ref abyData, bfileEncode);
        // The returned array is always 1024 bytes long, however much of it the encoded text fills.
        return abyData;
    }

    /// <summary>
    /// Writes fields in the same order the decoder reads them, the auto change options last; they fill
    /// the 3363 bits to the end.
    /// </summary>
    private static void FmtEncodePartialFormation(vsmMatchFormation.FmtFormation stFmt, int iPartialByteSize, ref byte[] abyData, bool bfileEncode = false)
    {
        BitStreamTextEncoding.BITSTREAM_T bsTmp = null;

        // The stream is created with the size passed in, which FmtEncodeFormation fixes at 3363.
        bsTmp = BitStreamTextEncoding.BitStream_Create(iPartialByteSize);
        // The write order from here on is the wire layout. A new field has to be added at the same
        // position in FmtDecodeFormation, or both sides fall out of step.
        for (int i = 0; i < 11; i++)
        {
            BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)stFmt.loc_normal[i].line, BitStreamTextEncoding.FMT_ENC_EFmtLocVertical);
            BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)stFmt.loc_normal[i].seq, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal);
        }
        for (int i = 0; i < 11; i++)
        {
            BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)stFmt.overlap[i].ovrLoc.line, BitStreamTextEncoding.FMT_ENC_EFmtLocVertical);
            BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)stFmt.overlap[i].ovrLoc.seq, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal);
            BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)stFmt.overlap[i].ovrType, BitStreamTextEncoding.FMT_ENC_EFmtOverlapType);
        }
        BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)stFmt.attLine, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine);
        BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)stFmt.defLine, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine);
        BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)stFmt.overlapLine, BitStreamTextEncoding.FMT_ENC_VirticalDist);
        // Rates are scaled to hundredths and truncated toward zero, so 0.756 is stored as 75.
        BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)(stFmt.defLineAttRate * 100), BitStreamTextEncoding.FMT_ENC_HundredFloat);
        // Truncation means an encode and decode can lose up to 0.01; for example, a widthRate of
        // 0.999 is written as 99 and comes back as 0.99.
        BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)(stFmt.widthRate * 100), BitStreamTextEncoding.FMT_ENC_HundredFloat);

        /// Team Strategy
        BitStreamTextEncoding.BitStream_AddToStream(bsTmp, stFmt.iAtkSimpleStrategyOption, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        BitStreamTextEncoding.BitStream_AddToStream(bsTmp, stFmt.iDefSimpleStrategyOption, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        for (int i = 0; i < 40; i++)
        {
            // The team options are stored as UInt16 and widen to int for the write; the personal
            // grid below is already int.
            BitStreamTextEncoding.BitStream_AddToStream(bsTmp, stFmt.iDetailStrategyOption[i], BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        }
        for (int i = 0; i < 11; i++)
        {
            for (int j = 0; j < 40; j++)
            {
                BitStreamTextEncoding.BitStream_AddToStream(bsTmp, stFmt.iDetailStrategyOptionPersonal[i, j], BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
            }
        }
        for (int i = 0; i < 6; i++)
        {
            BitStreamTextEncoding.BitStream_AddToStream(bsTmp, stFmt.iDetailTeamSetPieceOption[i], BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        }
        for (int i = 0; i < 11; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                BitStreamTextEncoding.BitStream_AddToStream(bsTmp, stFmt.iDetailPersonalSetPieceOption[i, j], BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
            }
        }
        for (int i = 0; i < 23; i++)
        {
            // Key-player indexes are stored as UInt32 and cast back to int for the write, the
            // reverse of the decoder's cast.
            BitStreamTextEncoding.BitStream_AddToStream(bsTmp, (int)stFmt.iKeyPlayerUniqueIndex[i], BitStreamTextEncoding.FMT_ENC_KeyPlayerIndex);
        }

        // 자동 교체
        BitStreamTextEncoding.BitStream_AddToStream(bsTmp, stFmt.stAutoChange.iIsAllOptionEnable, BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled);
        for (int i = 0; i < 6; i++)
        {
            // Each set writes its enabled flag before its six options, which matches the decoder's
            // nesting.
            BitStreamTextEncoding.BitStream_AddToStream(bsTmp, stFmt.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled, BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled);
            for (int j = 0; j < 6; j++)
            {
                BitStreamTextEncoding.BitStream_AddToStream(bsTmp, stFmt.stAutoChange.astAutoChangeSet[i].iChangeOption[j], BitStreamTextEncoding.FMT_ENC_AutoChangeOption);
            }
        }

        // The finished bit stream becomes its encoded text bytes here. Their length depends only
        // on the stream, not on the size of abyData.
        byte[] pbyTmpPack = BitStreamTextEncoding.BitStream_MakeEncodedStringFromBitStream(bsTmp);
        // Copies the encoded text to the front of the output buffer. It throws if the text is
        // longer than abyData.
        Buffer.BlockCopy(pbyTmpPack, 0, abyData, 0, pbyTmpPack.Length);
        // The stream is released only after its bytes have been copied out.
        BitStreamTextEncoding.BitStream_Destroy(bsTmp);
    }





    // //////////////////////////////////////////////////////////////////////
    public static vsmMatchFormation.FmtFormation FmtFormationCopy(vsmMatchFormation.FmtFormation stFmt)
    {
        // Copies the formation field by field into a new instance, creating new location, overlap
        // and auto-change set objects so that edits to the copy do not reach stFmt.
        vsmMatchFormation.FmtFormation newFmt = new vsmMatchFormation.FmtFormation();

        for (int i = 0; i < 11; i++)
        {
            newFmt.loc_normal[i] = new vsmMatchFormation.FmtLocation();
            newFmt.loc_normal[i].line = stFmt.loc_normal[i].line;
            newFmt.loc_normal[i].seq = stFmt.loc_normal[i].seq;
        }
        for (int i = 0; i < 11; i++)
        {
            newFmt.overlap[i] = new vsmMatchFormation.FmtOverlapping();
            newFmt.overlap[i].ovrLoc.line = stFmt.overlap[i].ovrLoc.line;
            newFmt.overlap[i].ovrLoc.seq = stFmt.overlap[i].ovrLoc.seq;
            newFmt.overlap[i].ovrType = stFmt.overlap[i].ovrType;
        }
        newFmt.attLine = stFmt.attLine;
        newFmt.defLine = stFmt.defLine;
        newFmt.overlapLine = stFmt.overlapLine;
        newFmt.defLineAttRate = stFmt.defLineAttRate;
        newFmt.widthRate = stFmt.widthRate;

        /// Team Strategy
        newFmt.iAtkSimpleStrategyOption = stFmt.iAtkSimpleStrategyOption;
        newFmt.iDefSimpleStrategyOption = stFmt.iDefSimpleStrategyOption;
        // Option arrays are copied element by element into the new instance's own arrays, so the
        // two formations never share an array.
        for (int i = 0; i < 40; i++)
        {
            newFmt.iDetailStrategyOption[i] = stFmt.iDetailStrategyOption[i];
        }
        for (int i = 0; i < 11; i++)
        {
            for (int j = 0; j < 40; j++)
            {
                newFmt.iDetailStrategyOptionPersonal[i, j] = stFmt.iDetailStrategyOptionPersonal[i, j];
            }
        }
        for (int i = 0; i < 6; i++)
        {
            newFmt.iDetailTeamSetPieceOption[i] = stFmt.iDetailTeamSetPieceOption[i];
        }
        for (int i = 0; i < 11; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                newFmt.iDetailPersonalSetPieceOption[i, j] = stFmt.iDetailPersonalSetPieceOption[i, j];
            }
        }
        for (int i = 0; i < 23; i++)
        {
            newFmt.iKeyPlayerUniqueIndex[i] = stFmt.iKeyPlayerUniqueIndex[i];
        }

        // 자동 교체 옵션을 복사한다.
        newFmt.stAutoChange.iIsAllOptionEnable = stFmt.stAutoChange.iIsAllOptionEnable;
        for (int i = 0; i < 6; i++)
        {
            // A new set object is made for each index, so the copy's astAutoChangeSet never points
            // at the source's sets.
            newFmt.stAutoChange.astAutoChangeSet[i] = new vsmMatchFormation.PLAYER_AUTO_CHANGE_SET();
            newFmt.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled = stFmt.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled;

            for (int j = 0; j < 6; j++)
            {
                newFmt.stAutoChange.astAutoChangeSet[i].iChangeOption[j] = stFmt.stAutoChange.astAutoChangeSet[i].iChangeOption[j];
            }
        }

        return newFmt;
    }
    // //////////////////////////////////////////////////////////////////////

    public static void SetNation(string strObjName, Defines.STPlayer stPlayer)
    {
        // The two special license numbers always get the blank texture, whatever nation they
        // carry.
        if (stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
        {
            AMisc.SetImage(strObjName, _texTrans);
        }
        else
        {
            // The nation enum is compared by its integer value. IDs 7, 8 and 12, and any value not
            // listed below, fall through to the blank texture.
            int nIndex = (int)stPlayer.ePlayerNationID;
            switch (nIndex)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 9:
                case 10:
                case 11:
                case 13:
                case 1001:
                case 1002:
                    // The flag key is "clubinfo_nation_" plus the raw ID with no padding, so 9
                    // gives "clubinfo_nation_9". SetFieldPlayer pads to two digits instead.
                    AMisc.SetImageByWeb(GameObject.Find(strObjName), string.Format("clubinfo_nation_{0}", nIndex), @"flag");
                    break;
                default:
                    AMisc.SetImage(strObjName, _texTrans);
                    break;       
            }
        }
    }

    /// <summary>
    /// Sprite overload. Instead of blanking, it hides the object, and it re-activates the object
    /// when a flag exists.
    /// </summary>
    public static void SetNation(exSprite sprObjName, Defines.STPlayer stPlayer)
    {
        if (stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
        {
            // Hiding uses SetActive(false). While the object is inactive, a GameObject.Find by
            // path will not locate it.
            sprObjName.gameObject.SetActive(false);
        }
        else
        {
            int nIndex = (int)stPlayer.ePlayerNationID;
            switch (nIndex)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 9:
                case 10:
                case 11:
                case 13:
                case 1001:
                case 1002:
                    // SetActive(true) runs before the image request, so a sprite hidden by an
                    // earlier call for another player shows again.
                    sprObjName.gameObject.SetActive(true);
                    AMisc.SetImageByWeb(sprObjName.gameObject, string.Format("clubinfo_nation_{0}", nIndex), @"flag");
                    break;
                default:
                    sprObjName.gameObject.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Fills the front of a player card. A UI object that is missing at any Find path throws a
    /// NullReferenceException. dicEffect, when given, must hold every category the stat rows read.
    /// </summary>
    public static void SetCardFront(string strCardName, Defines.STPlayer stPlayer, bool bDrawLineUp = false, bool bShowEffect = false, Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicEffect = null)
    {
        // Shared duration and delay, in seconds, for every tween on this card.
        float fD = 0.4f;

        // The front photo key uses the "rb" prefix, so iResID 1203 gives "rb1203".
        GameObject goPlayer = GameObject.Find(string.Format("{0}/Player", strCardName));
        AMisc.SetPhotoByWeb(goPlayer, @"rb" + stPlayer.iResID);

        // Only levels 1 to 5 reach this branch, so the inner check for a value above 6 can never
        // fire.
        if (0 < stPlayer.iEnchantLevel && stPlayer.iEnchantLevel < 6)
        {
            if (6 < stPlayer.iEnchantLevel)
            {
                stPlayer.iEnchantLevel = 6;
            }
            AMisc.SetImage(string.Format("{0}/Enchant", strCardName), "atlas_enchant_bg");
            // The level image name uses the unpadded level, so enchant level 3 gives
            // "atlas_enchant_3".
            AMisc.SetImage(string.Format("{0}/Enchant/Level", strCardName), string.Format("atlas_enchant_{0}", stPlayer.iEnchantLevel));
            // Scale and position are set again on every paint because the else branch shrinks
            // these same objects. Without this, a card reused after a player with no enchant would
            // keep its badge invisible.
            GameObject.Find(string.Format("{0}/Enchant", strCardName)).transform.localScale = new Vector3(1.1f, 1f, 1);
            GameObject.Find(string.Format("{0}/Enchant", strCardName)).transform.localPosition = new Vector2(-103f, 185f);
            GameObject.Find(string.Format("{0}/Enchant/Level", strCardName)).transform.localScale = new Vector3(1.1f, 1f, 1);
        }
        else
        {
            // The enchant badge is hidden by shrinking it to almost zero instead of deactivating
            // it, which keeps the object findable by later Find calls.
            GameObject.Find(string.Format("{0}/Enchant", strCardName)).transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            GameObject.Find(string.Format("{0}/Enchant/Level", strCardName)).transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);

        }

        // The panel always gets the same front image; only the top background depends on the
        // grade.
        AMisc.SetImage(string.Format("{0}/Penel", strCardName), string.Format("card_front"));

        switch (stPlayer.ePlayerCardGrade)
        {
            case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
                AMisc.SetImage(string.Format("{0}/Top/BG", strCardName), "card_front_bg_rare");
                break;
            case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
                AMisc.SetImage(string.Format("{0}/Top/BG", strCardName), "card_front_bstar_rare");
                break;
            case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
                AMisc.SetImage(string.Format("{0}/Top/BG", strCardName), "card_front_bstar");
                break;
            case Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER:
                AMisc.SetImage(string.Format("{0}/Top/BG", strCardName), "card_front_AllStar");
                break;
            default:
                // Cards without a special grade use a background per max cost level from 6 up.
                // Anything lower shares the bg5 art.
                if (6 <= stPlayer.iMaxCostLevel)
                {
                    // For example, a max cost level of 8 gives "card_front_bg8".
                    AMisc.SetImage(string.Format("{0}/Top/BG", strCardName), string.Format("card_front_bg{0}", stPlayer.iMaxCostLevel));
                }
                else
                {
                    AMisc.SetImage(string.Format("{0}/Top/BG", strCardName), string.Format("card_front_bg5"));
                }
                break;
        }

        // 이름
        AMisc.SetTextDynamic(string.Format("{0}/Top/dfontName", strCardName), stPlayer.GetPlayerName());

        // 국가
        SetNation(string.Format("{0}/Top/Country", strCardName), stPlayer);

        // best
        AMisc.SetImage(string.Format("{0}/Top/Position", strCardName), string.Format("card_position_{0}", stPlayer.GetPosAbName().ToLower()));

        // When bDrawLineUp is false, the two lineup badges keep whatever images they already had.
        if (bDrawLineUp)
        {
            GameObject goLineUp1 = GameObject.Find(string.Format("{0}/Top/LineUp1", strCardName));
            GameObject goLineUp2 = GameObject.Find(string.Format("{0}/Top/LineUp2", strCardName));

            // Slot indexes of 18 or less count as being in a lineup. The two formation indexes
            // choose which badges appear.
            if (18 >= stPlayer.iTeamFormatIdx1)
            {
                // Worked example: indexes 3 and 25 give card_rl with a blank second badge. Indexes
                // 25 and 3 give card_clsub in the first badge and a blank second badge.
                if(18 >= stPlayer.iTeamFormatIdx2)
                {
                    AMisc.SetImage(goLineUp1, "Images/New/Common/card_rl");
                    AMisc.SetImage(goLineUp2, "Images/New/Common/card_clsub");
                }
                else
                {
                    AMisc.SetImage(goLineUp1, "Images/New/Common/card_rl");
                    AMisc.SetImage(goLineUp2, _texTrans);
                }
            }
            else
            {
                if (18 >= stPlayer.iTeamFormatIdx2)
                {
                    AMisc.SetImage(goLineUp1, "Images/New/Common/card_clsub");
                    AMisc.SetImage(goLineUp2, _texTrans);
                }
                else
                {
                    AMisc.SetImage(goLineUp1, _texTrans);
                    AMisc.SetImage(goLineUp2, _texTrans);
                }
            }
        }



        // GetAttribute returns 0 for an unknown license, so such a player takes the branch that
        // clears the remake label.
        byte byTmpAttribute = GetAttribute(stPlayer.iLicenseNumber);
        // Both components are fetched before the branch. A card missing either Attribute child
        // throws here, even when the attribute is 0.
        T3DynamicFont fontRemake = GameObject.Find(string.Format("{0}/Attribute/dfontRemake", strCardName)).GetComponent<T3DynamicFont>();
        exSprite sprRemake = GameObject.Find(string.Format("{0}/Attribute/sprRemake", strCardName)).GetComponent<exSprite>();
        // Attribute 0, which is also the value for an unknown license, clears the remake label.
        if (byTmpAttribute == 0)
        {
            AMisc.SetTextDynamic(fontRemake, string.Empty);
            AMisc.SetImage(sprRemake, _texTrans);
        }
        else
        {
            // The label text comes from game text 10000. If that key is missing, SetGameText
            // writes "sc10000" in its place.
            AMisc.SetImage(sprRemake, string.Format("Remakeplayer_1"), false);
            SetGameText(fontRemake, 10000);
        }

        float fLevelExp = stPlayer.GetLevelExp();
        // Level progress is clamped to the range 0 to 1 before it drives clips and percentages.
        if (0f > fLevelExp)
            fLevelExp = 0f;
        if (fLevelExp > 1f)
            fLevelExp = 1f;

        // Only the percent label is checked for null below. The Level, Exp and Poten objects must
        // exist, or GetComponent throws.
        exSprite sprCurrentLevel = GameObject.Find(string.Format("{0}/Level/Level", strCardName)).GetComponent<exSprite>();
        exSprite sprExpClip = GameObject.Find(string.Format("{0}/Level/Exp", strCardName)).GetComponent<exSprite>();
        GameObject goExpPercent = GameObject.Find(string.Format("{0}/Level/Exp/dfont", strCardName));

        exSprite sprCapacityClip = GameObject.Find(string.Format("{0}/Level/Poten", strCardName)).GetComponent<exSprite>();
        // The potential bar fills by max cost level out of 10, so level 7 fills 70%.
        AMisc.SetClip(sprCapacityClip, new Vector2(274, 30), new Vector2(stPlayer.iMaxCostLevel * 100f / 10f, 100f));

        AMisc.SetImage(string.Format("{0}/Level/PotenNumber", strCardName), string.Format("atlas_poten_{0}", stPlayer.iMaxCostLevel));

        // The level number image uses the unpadded level, so cost level 4 gives "atlas_level_4".
        // The potential number above follows the same pattern.
        AMisc.SetImage(string.Format("{0}/Level/LevelNumber", strCardName), string.Format("atlas_level_{0}", stPlayer.iCostLevel));

        // Animated mode first resets the bars to empty and then tweens them to their values.
        if (bShowEffect)
        {
            // The clips start at zero width and are then tweened. Every tween on the card waits fD
            // seconds and runs for fD seconds, so the bars grow from 0.4 s to 0.8 s after the
            // call.
            AMisc.SetClip(sprCurrentLevel, new Vector2(274, 30), new Vector2(0f, 100f));
            AMisc.SetClip(sprExpClip, new Vector2(400, 8), new Vector2(0f, 100f));

            // Here clipwidth is a fraction from 0 to 1, so cost level 7 tweens to 0.7. The static
            // branch passes 70 as a percentage to SetClip instead.
            iTween.ClipWidthTo(GameObject.Find(string.Format("{0}/Level/Level", strCardName)),
                iTween.Hash("imagewidth", 274, "imageheight", 30, "clipwidth", stPlayer.iCostLevel * 0.1f, "time", fD, "delay", fD));
            iTween.ClipWidthTo(GameObject.Find(string.Format("{0}/Level/Exp", strCardName)),
                iTween.Hash("imagewidth", 400, "imageheight", 8, "clipwidth", fLevelExp, "time", fD, "delay", fD));

            if (null != goExpPercent)
            {
                // The percentage is truncated, so an fLevelExp of 0.456 shows 45%. These clamps
                // repeat the 0 to 1 range already applied to fLevelExp.
                int iPerValue = (int)(fLevelExp * 100f);
                if (iPerValue < 0)
                    iPerValue = 0;
                if (100 < iPerValue)
                    iPerValue = 100;
                iTween.DNumberTo(goExpPercent, iTween.Hash("value", iPerValue, "tail", @"%", "time", fD, "delay", fD));
            }
        }
        else
        {
            // Static mode sets the clips directly as percentages: cost level 7 gives 70, and an
            // fLevelExp of 0.25 gives 25.
            AMisc.SetClip(sprCurrentLevel, new Vector2(274, 30), new Vector2(stPlayer.iCostLevel * 100f / 10f, 100f));
            AMisc.SetClip(sprExpClip, new Vector2(400, 8), new Vector2(fLevelExp * 100f, 100f));

            if (null != goExpPercent)
            {
                int iPerValue = (int)(fLevelExp * 100f);
                if (iPerValue < 0)
                    iPerValue = 0;
                if (100 < iPerValue)
                    iPerValue = 100;
                AMisc.SetTextDynamic(goExpPercent, string.Format("{0}%", iPerValue));
            }
        }

        // The first four row titles come from script text CARD_FRONT 1 to 4, passed through game
        // text. The fifth title depends on the player's position below.
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName1", strCardName)), StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 1)));
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName2", strCardName)), StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 2)));
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName3", strCardName)), StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 3)));
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName4", strCardName)), StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 4)));
        // Maps the five stat rows to ability categories. Row 5 shows category 5 for keepers and
        // category 1 otherwise.
        int[] iAbCategoryName = { 0, 3, 2, 4, 1 };
        if (stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
        {
            AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName5", strCardName)), StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 6)));
            iAbCategoryName[4] = 5;
        }
        else
        {
            AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName5", strCardName)), StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 5)));
            iAbCategoryName[4] = 1;
        }

        // Both arrays are indexed by the category numbers in iAbCategoryName, which reach 5 for
        // keepers, so each must hold at least six entries.
        int[] iAbCategory = stPlayer.GetAbCategory();
        int[] iAbCategoryEnchant = stPlayer.GetAbCategoryEnchant();

        // The five bar sprites are collected up front so each row's clip can be reset or set by
        // its index in the loops below.
        exSprite[] fontStatClip = new exSprite[5];
        fontStatClip[0] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr1", strCardName)).GetComponent<exSprite>();
        fontStatClip[1] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr2", strCardName)).GetComponent<exSprite>();
        fontStatClip[2] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr3", strCardName)).GetComponent<exSprite>();
        fontStatClip[3] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr4", strCardName)).GetComponent<exSprite>();
        fontStatClip[4] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr5", strCardName)).GetComponent<exSprite>();

        if (bShowEffect)
        {
            for (int i = 0; i < 5; i++)
            {
                // Example for row 2: iAbCategoryName[1] is 3, so the row shows category 3's base
                // value and its enchant bonus.
                int iValue = iAbCategory[iAbCategoryName[i]];
                int iValueEnchant = iAbCategoryEnchant[iAbCategoryName[i]];
                if (null != dicEffect)
                {
                    // Indexing dicEffect throws if the category key is missing.
                    iValueEnchant += dicEffect[(Defines.E_PLAYER_AB_TYPE_CATEGORY)iAbCategoryName[i]];
                }
                // Both labels are blanked first so the tweens start from empty text. If the bonus
                // is 0 or less, its label stays blank.
                AMisc.SetTextDynamic(string.Format("{0}/Bottom/Stat/dfont{1}", strCardName, i + 1), string.Empty);
                AMisc.SetTextDynamic(string.Format("{0}/Bottom/Stat/dfontE{1}", strCardName, i + 1), string.Empty);
                iTween.DNumberTo(GameObject.Find(string.Format("{0}/Bottom/Stat/dfont{1}", strCardName, i + 1)), iTween.Hash("value", iValue, "time", fD, "delay", fD));

                if (0 < iValueEnchant)
                {
                    // Tweens the bonus from 1 up to the final value. This displays as "+n".
                    iTween.DNumberTo(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontE{1}", strCardName, i + 1)), iTween.Hash("start", 1, "value", iValueEnchant - 1, "head", "+", "time", fD, "delay", fD));
                }

                // The bar is reset to zero width before its tween, the same as the level bars
                // above.
                AMisc.SetClip(fontStatClip[i], new Vector2(145, 12), new Vector2(0, 100f));

                // The bar shows base plus bonus, while the two labels show them apart. For
                // example, base 62 and bonus +5 fill 67 of 80.
                iValue += iValueEnchant;
                // Bars are capped at 80, so base 70 plus bonus 15 fills the whole bar.
                if (80 < iValue)
                    iValue = 80;
                // After the clamp to 80, the ratio is already at most 1, so Mathf.Min acts only as
                // a second cap.
                iTween.ClipWidthTo(GameObject.Find(string.Format("{0}/Bottom/Stat/spr{1}", strCardName, i + 1)),
                    iTween.Hash("imagewidth", 145, "imageheight", 12, "clipwidth", Mathf.Min(1f, iValue / 80f), "time", fD, "delay", fD));

            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                int iValue = iAbCategory[iAbCategoryName[i]];
                int iValueEnchant = iAbCategoryEnchant[iAbCategoryName[i]];
                if (null != dicEffect)
                {
                    iValueEnchant += dicEffect[(Defines.E_PLAYER_AB_TYPE_CATEGORY)iAbCategoryName[i]];
                }
                // In static mode the base value is plain text, and the bonus is shown as "+n" only
                // when it is positive.
                AMisc.SetTextDynamic(string.Format("{0}/Bottom/Stat/dfont{1}", strCardName, i + 1), iValue.ToString());
                if (0 < iValueEnchant)
                {
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/Stat/dfontE{1}", strCardName, i + 1), string.Format("+{0}", iValueEnchant));
                }
                else
                {
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/Stat/dfontE{1}", strCardName, i + 1), string.Empty);
                }
                iValue += iValueEnchant;
                if (80 < iValue)
                    iValue = 80;
                // Worked example: base 60 plus bonus 10 gives 70 * 100 / 80 = 87.5 percent of the
                // 145-pixel bar.
                AMisc.SetClip(fontStatClip[i], new Vector2(145, 12), new Vector2(iValue * 100f / 80f, 100f));
            }
        }

        // Health is printed as stored with no clamp, so a value of 95 shows "95%".
        AMisc.SetTextDynamic(string.Format("{0}/Bottom/Health/dfont", strCardName), string.Format("{0}%", stPlayer.iHealth));
        // Fill is used without a null check, so the card must contain the Strength/Fill child.
        GameObject goStrength = GameObject.Find(string.Format("{0}/Bottom/Health/Strength/Fill", strCardName));
        // Moves the fill by health. At 100 it sits at -8, and at 0 it sits at -58.
        goStrength.transform.localPosition = new Vector3(goStrength.transform.localPosition.x, -58f + 50f * stPlayer.iHealth / 100f, goStrength.transform.localPosition.z);
    }

    /// <summary>
    /// Returns 0 for licenses not in the table, the same value as having no attribute.
    /// </summary>
    public static byte GetAttribute(int ilicensenum)
    {
        byte byTmpAttribute = 0;
        if (StringData.dicLicensePlayer.ContainsKey(ilicensenum))
        {
            byTmpAttribute = StringData.dicLicensePlayer[ilicensenum].byAttribute;
        }
        else
        {
            byTmpAttribute = 0;
        }

        return byTmpAttribute;
    }

    /// <summary>
    /// bUseCheck only has an effect when the card is selected. Deselecting always hides both the
    /// border and the check mark.
    /// </summary>
    public static void SetCardFrontSelect(string strCardName, bool bSelected, bool bUseCheck = true)
    {
        if (bSelected)
        {
            AMisc.SetVisible(strCardName + @"/Select/Border", true);
            // With bUseCheck false, a selected card shows the border but not the check mark.
            if (bUseCheck)
                AMisc.SetVisible(strCardName + @"/Select/Check", true);
            else
                AMisc.SetVisible(strCardName + @"/Select/Check", false);
        }
        else
        {
            AMisc.SetVisible(strCardName + @"/Select/Border", false);
            AMisc.SetVisible(strCardName + @"/Select/Check", false);
        }
    }

    /// <summary>
    /// The parameter name is inverted: false shows the EnableTouch overlay.
    /// </summary>
    public static void SetCardFrontEnableTouch(string strCardName, bool bSelected)
    {
        if (bSelected)
        {
            AMisc.SetVisible(strCardName + @"/Select/EnableTouch", false);
        }
        else
        {
            AMisc.SetVisible(strCardName + @"/Select/EnableTouch", true);
        }
    }

    /// <summary>
    /// Fills the back of a card: profile, position map, contract ring and buttons, release button,
    /// and evaluation slots. A null circle hides the day labels instead of drawing the ring.
    /// </summary>
    public static void SetCardRear(string strCardName, Defines.STPlayer stPlayer, T3CircleMesh circle, bool bShowEffect = false)
    {
        // The rear photo uses the "rs" key, the same as SetFieldPlayer, and not the front's "rb"
        // key.
        AMisc.SetPhotoByWeb(GameObject.Find(string.Format("{0}/Panel/BG/PlayerBG/Player", strCardName)), string.Format("rs{0}", stPlayer.iResID));

        AMisc.SetTextDynamic(string.Format("{0}/Top/dfontName", strCardName), stPlayer.GetPlayerName());
        SetNation(string.Format("{0}/Top/Country", strCardName), stPlayer);
        AMisc.SetImage(string.Format("{0}/Top/Position", strCardName), string.Format("card_position_{0}", stPlayer.GetPosAbName().ToLower()));
        string strValue = string.Empty;
        // The last field is 2013 minus iAge, so an age of 25 prints 1988.
        strValue = string.Format("<c:ffffffff>{0}</c>\n<c:ffffffff>{1}cm</c>\n<c:ffffffff>{2}kg</c>\n<c:ffffffff>{3}</c>", stPlayer.GetNationName(), stPlayer.iHeight, stPlayer.iWeight, 2013 - stPlayer.iAge);
        // Each field sits in its own tagged span on its own line: nation name, height in cm,
        // weight in kg, then the year value.
        AMisc.SetTextDynamic(string.Format("{0}/Info/dfont", strCardName), strValue);

        int iPosAbSum = 0;
        Color colPosAb = stPlayer.GetPosAbColor();
        // colEnabled is a fixed dark grey used for every position number, whatever the position
        // colour is.
        Color colEnabled = new Color(0.2f, 0.2f, 0.2f);
        // There is one Pos child per entry of afPosAbValues. The card must have Pos0 up to the
        // last index, or GetComponent on a null Find throws.
        for (int i = 0; i < stPlayer.afPosAbValues.Length; ++i)
        {
            exSprite imageOutlineProgress = GameObject.Find(string.Format("{0}/Field/Pos/Pos{1}", strCardName, i)).GetComponent<exSprite>();
            // Alpha grows with the ability value out of 110, so 55 gives an alpha of 0.5.
            imageOutlineProgress.color = new Color(colPosAb.r, colPosAb.g, colPosAb.b, stPlayer.afPosAbValues[i] / 110f);
            // Commit follows the colour change here, and the contract and release buttons below
            // use the same set-then-Commit order.
            imageOutlineProgress.Commit();

            AMisc.SetTextDynamic(string.Format("{0}/Field/Pos/Pos{1}/dfont", strCardName, i), string.Format("{0}", stPlayer.afPosAbValues[i]), colEnabled);
            // Every entry is added, the GK slot included, and the sum is then printed against the
            // fixed 700.
            iPosAbSum += stPlayer.afPosAbValues[i];
        }

        // The total is always shown against a fixed maximum of 700.
        AMisc.SetTextDynamic(string.Format("{0}/Field/dfontTotal", strCardName), string.Format("Total : {0}/700", iPosAbSum)); // 최대값 하드 코딩

        // The two special license numbers get the expired look: a grey ring, a day count of 0, and
        // a contract button that cannot be touched.
        if (stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
        {
            // circle
            if (null != circle)
            {
                circle.SetColor(Color.gray);
                circle.LerpAngle(360f, 0f, 0f);

                // font
                AMisc.SetTextDynamic(string.Format("{0}/Day/dfontDay", strCardName), @"0", Color.gray);
                // The day caption is written only when game text 478 exists. Otherwise the label
                // keeps its old text.
                if (StringData.dicGameText.ContainsKey(478))
                {
                    string strText = StringData.dicGameText[478].GetDesc();
                    AMisc.SetTextDynamic(string.Format("{0}/Day/dfont", strCardName), strText, Color.gray);
                }
            }
            else
            {
                // With no ring to draw, only the children named dfont and dfontDay are
                // deactivated; any other child of Day is left alone.
                GameObject goDay = GameObject.Find(string.Format("{0}/Day", strCardName));
                for (int i = 0; i < goDay.transform.childCount; i++)
                {
                    Transform objChild = goDay.transform.GetChild(i);
                    if (0 == objChild.name.CompareTo("dfont") || 0 == objChild.name.CompareTo("dfontDay"))
                    {
                        objChild.gameObject.SetActive(false);
                    }
                }
            }

            // Button
            GameObject goContract = GameObject.Find(string.Format("{0}/Bottom/btnContract", strCardName));
            // A missing contract button is skipped, but a button without an Icon child throws at
            // GetComponent.
            if (null != goContract)
            {
                T3BaseButton button = goContract.GetComponent<T3BaseButton>();
                // SetCollide(false) together with a 50% grey on the button and the icon is the
                // disabled look. The branch for more than 60 days left uses the same look.
                button.SetCollide(false);
                exSprite image = button.GetComponent<exSprite>();
                image.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                image.Commit();
                exSprite imageIcon = GameObject.Find(string.Format("{0}/Bottom/btnContract/Icon", strCardName)).GetComponent<exSprite>();
                imageIcon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                imageIcon.Commit();
                AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnContract/dfontValue", strCardName), @"0", Color.gray);
                if (StringData.dicGameText.ContainsKey(389))
                {
                    string strText = StringData.dicGameText[389].GetDesc();
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnContract/dfontTitle", strCardName), strText, Color.gray);
                }
            }
        }
        else
        {
            int iDay = stPlayer.GetLeftContractDays();
            // A negative day count is re-read from the team's own copy of the player, found by ID.
            if (0 > iDay)
            {
                // Find returns null when no team player has the same ui64PlayerID. iDay then keeps
                // its negative value.
                Defines.STPlayer stPlayerTmp = SharedData.stTeamInfo.listPlayer.Find(delegate (Defines.STPlayer element)
                        {
                            return (element.ui64PlayerID == stPlayer.ui64PlayerID);
                        }
                );

                if (null != stPlayerTmp)
                {
                    iDay = stPlayerTmp.GetLeftContractDays();
                }
            }
            // A count of 0 or less, including a negative value that was not recovered above, falls
            // to the grey full-ring display.
            if (0 < iDay)
            {
                float fAngle = 360f;
                // The ring sweeps by days over 90; 45 days gives -180 degrees. At 90 days or more
                // it keeps a full 360.
                if (iDay < 90)
                    fAngle = Math.Max(-(360f * iDay / 90f), -360f);

                // Colour bands: more than 20 days is green, 11 to 20 is yellow, 10 or fewer is
                // red.
                Color colId = Color.red;
                if (20 < iDay)
                    colId = Color.green;
                else if (10 < iDay)
                    colId = Color.yellow;

                if (null != circle)
                {
                    circle.SetColor(colId);
                    circle.LerpAngle(fAngle, 0f, 0f);

                    // font
                    AMisc.SetTextDynamic(string.Format("{0}/Day/dfontDay", strCardName), string.Format("{0}", iDay), colId);
                    if (StringData.dicGameText.ContainsKey(478))
                    {
                        string strText = StringData.dicGameText[478].GetDesc();
                        AMisc.SetTextDynamic(string.Format("{0}/Day/dfont", strCardName), strText, colId);
                    }
                }
                else
                {
                    GameObject goDay = GameObject.Find(string.Format("{0}/Day", strCardName));
                    for (int i = 0; i < goDay.transform.childCount; i++)
                    {
                        Transform objChild = goDay.transform.GetChild(i);
                        if (0 == objChild.name.CompareTo("dfont") || 0 == objChild.name.CompareTo("dfontDay"))
                        {
                            objChild.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                // circle
                if (null != circle)
                {
                    circle.SetColor(Color.gray);
                    circle.LerpAngle(360f, 0f, 0f);

                    // font
                    AMisc.SetTextDynamic(string.Format("{0}/Day/dfontDay", strCardName), @"0", Color.gray);
                    if (StringData.dicGameText.ContainsKey(478))
                    {
                        string strText = StringData.dicGameText[478].GetDesc();
                        AMisc.SetTextDynamic(string.Format("{0}/Day/dfont", strCardName), strText, Color.gray);
                    }
                }
            }

            // 계약 버튼
            if (60 < iDay)
            {
                //연장 불가
                GameObject goContract = GameObject.Find(string.Format("{0}/Bottom/btnContract", strCardName));
                // This branch runs when more than 60 days are left. The contract button gets the
                // same grey, untouchable look as the special licenses.
                if (null != goContract)
                {
                    T3BaseButton button = goContract.GetComponent<T3BaseButton>();
                    button.SetCollide(false);
                    exSprite image = button.GetComponent<exSprite>();
                    image.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                    image.Commit();
                    exSprite imageIcon = GameObject.Find(string.Format("{0}/Bottom/btnContract/Icon", strCardName)).GetComponent<exSprite>();
                    imageIcon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                    imageIcon.Commit();
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnContract/dfontValue", strCardName), @"0", Color.gray);
                    if (StringData.dicGameText.ContainsKey(389))
                    {
                        string strText = StringData.dicGameText[389].GetDesc();
                        AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnContract/dfontTitle", strCardName), strText, Color.gray);
                    }
                }
            }
            else
            {
                //연장 가능
                GameObject goContract = GameObject.Find(string.Format("{0}/Bottom/btnContract", strCardName));
                // 60 days or fewer, including 0 or negative counts, makes the button touchable in
                // full colour and shows the contract cost.
                if (null != goContract)
                {
                    T3BaseButton button = goContract.GetComponent<T3BaseButton>();
                    button.SetCollide(true);
                    exSprite image = button.GetComponent<exSprite>();
                    image.color = new Color(1f, 1f, 1f, 1f);
                    image.Commit();
                    exSprite imageIcon = GameObject.Find(string.Format("{0}/Bottom/btnContract/Icon", strCardName)).GetComponent<exSprite>();
                    imageIcon.color = new Color(1f, 1f, 1f, 1f);
                    imageIcon.Commit();

                    int iPrice = stPlayer.GetContractMoney();
                    // The cost is shown with a minus sign and the "n0" group separators, so 12500
                    // gives "-12,500" under an English culture.
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnContract/dfontValue", strCardName), string.Format(@"-{0}", iPrice.ToString("n0")), Color.white);
                    if (StringData.dicGameText.ContainsKey(389))
                    {
                        string strText = StringData.dicGameText[389].GetDesc();
                        AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnContract/dfontTitle", strCardName), strText, Color.black);
                    }
                }

            }
        }

        // 방출
        if (stPlayer.iTeamFormatIdx1 != 100
        || stPlayer.iTeamFormatIdx2 != 100
        || stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
        {
            // This branch runs when either formation index is not 100, or when the license is
            // special. The button stays touchable, but it shows 0 and its title in grey.
            GameObject goRelease = GameObject.Find(string.Format("{0}/Bottom/btnRemove", strCardName));
            if (null != goRelease)
            {
                T3BaseButton button = goRelease.GetComponent<T3BaseButton>();
                button.SetCollide(true);
                exSprite image = button.GetComponent<exSprite>();
                image.color = new Color(1f, 1f, 1f, 1f);
                image.Commit();
                exSprite imageIcon = GameObject.Find(string.Format("{0}/Bottom/btnRemove/Icon", strCardName)).GetComponent<exSprite>();
                imageIcon.color = new Color(1f, 1f, 1f, 1f);
                imageIcon.Commit();
                AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontValue", strCardName), @"0", Color.gray);
                if (StringData.dicGameText.ContainsKey(390))
                {
                    string strText = StringData.dicGameText[390].GetDesc();
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontTitle", strCardName), strText, Color.gray);
                }
            }
        }
        else
        {
            // Both indexes equal 100 and the license is ordinary, so GetReleaseMoney is shown with
            // a plus sign; for example, 3000 gives "+3,000".
            GameObject goRelease = GameObject.Find(string.Format("{0}/Bottom/btnRemove", strCardName));
            if (null != goRelease)
            {
                T3BaseButton button = goRelease.GetComponent<T3BaseButton>();
                button.SetCollide(true);
                exSprite image = button.GetComponent<exSprite>();
                image.color = new Color(1f, 1f, 1f, 1f);
                image.Commit();
                exSprite imageIcon = GameObject.Find(string.Format("{0}/Bottom/btnRemove/Icon", strCardName)).GetComponent<exSprite>();
                imageIcon.color = new Color(1f, 1f, 1f, 1f);
                imageIcon.Commit();
                int iPrice = stPlayer.GetReleaseMoney();
                AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontValue", strCardName), string.Format(@"+{0}", iPrice.ToString("n0")), Color.white);
                if (StringData.dicGameText.ContainsKey(390))
                {
                    string strText = StringData.dicGameText[390].GetDesc();
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontTitle", strCardName), strText, Color.black);
                }
            }
        }

        // aiEvaluation holds 4 slots of 3 ints each: state, ability key and bonus. It must have at
        // least 12 entries.
        for (int i = 0; i < 4; i++)
        {
            // ix takes the values 0, 3, 6 and 9, one start index for each of the four evaluation
            // slots.
            int ix = i * 3;
            if (0 < stPlayer.aiEvaluation[ix + 2])
            {
                // The parentheses make Split always give three parts. A missing key shows the
                // fallback "-(-)".
                string strTmp = @"-(-)";

                // A null ability-string table is checked, so slots still render with the fallback
                // text when that table is absent.
                if (null != SharedData._dicEvaluationAbilityString && SharedData._dicEvaluationAbilityString.ContainsKey(stPlayer.aiEvaluation[ix + 1]))
                {
                    strTmp = string.Format(@"{0} +{1}", SharedData._dicEvaluationAbilityString[stPlayer.aiEvaluation[ix + 1]], stPlayer.aiEvaluation[ix + 2]);
                }

                // Example: a table string "Pass(Short)" with bonus 3 gives "Pass(Short) +3", which
                // splits into "Pass", "Short" and " +3". dfont1 shows "Pass" and dfont2 shows
                // "Short +3". A table string without exactly one pair of parentheses does not give
                // three parts, so strs[1] or strs[2] throws.
                string[] strs = strTmp.Split(new char[] { '(', ')' });
                if (stPlayer.aiEvaluation[ix] == 0) // result
                {
                    // State 0 uses image _3 and the ready colour. Any other state uses image _2
                    // and the use colour.
                    AMisc.SetImage(string.Format("{0}/Evaluation/Item{1}", strCardName, i), "card_growth_evaluation_3");
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont1", strCardName, i), strs[0], SharedData._colorEvaluationReady);
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont2", strCardName, i), string.Format("{0}{1}", strs[1], strs[2]), SharedData._colorEvaluationReady);
                }
                else // found
                {
                    AMisc.SetImage(string.Format("{0}/Evaluation/Item{1}", strCardName, i), "card_growth_evaluation_2");
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont1", strCardName, i), strs[0], SharedData._colorEvaluationUse);
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont2", strCardName, i), string.Format("{0}{1}", strs[1], strs[2]), SharedData._colorEvaluationUse);
                }
            }
            else // none
            {
                // A bonus of 0 or less marks the slot as empty, whatever the state and key hold.
                // It shows game text 5042 in dfont2 and leaves dfont1 blank.
                AMisc.SetImage(string.Format("{0}/Evaluation/Item{1}", strCardName, i), "card_growth_evaluation_1");
                AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont1", strCardName, i), string.Empty, SharedData._colorEvaluationNone);
                AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont2", strCardName, i), GetGameText(5042), SharedData._colorEvaluationNone);
            }
        }
    }

    /// <summary>
    /// Draws the four position-group rings as a percentage of fixed maxima: 300, 700, 500 and 100.
    /// </summary>
    public static void SetCardRearRender(string strCardName, Defines.STPlayer stPlayer, T3CircleMesh[] render, bool bShowEffect = false)
    {
        // strarray and nMax line up with the afValue indexes from GetPosAbValue: 0 FW, 1 MF, 2 DF,
        // 3 GK.
        string[] strarray = { @"FW", @"MF", @"DF", @"GK" };
        int[] nMax = { 300, 700, 500, 100 };

        float[] arrPosAbSum = new float[4];
        // arrPosAbSum is new and zeroed, which GetPosAbValue relies on because it adds into the
        // array.
        GetPosAbValue(stPlayer, ref arrPosAbSum);
        for (int i = 0; i < 4; ++i)
        {
            // 150 points of 300 in FW gives 50%. That becomes 180 degrees after the multiply by
            // 3.6 below.
            float fValue = arrPosAbSum[i] * 100.0f / nMax[i];
            if (bShowEffect)
            {
                // The label is truncated to an int, so 72.6% shows 72%, while the ring angle keeps
                // the fraction.
                iTween.DNumberTo(GameObject.Find(string.Format("{0}/Graph/{1}/dfont", strCardName, strarray[i])),
                    iTween.Hash("value", (int)fValue, "tail", @"%", "time", 0.5f, "delay", 0.2f));

                // Nothing clamps the value, so a group sum above its maximum gives a percentage
                // above 100 and an angle above 360 degrees.
                fValue = fValue * 3.6f;
                uint tmpColor = GetPosAbColorHex(i);
                // render must hold at least four meshes, one per group in strarray order.
                render[i].SetColor(tmpColor);
                render[i].LerpAngle(fValue, 0.5f, 0.2f);
            }
            else
            {
                AMisc.SetTextDynamic(string.Format("{0}/Graph/{1}/dfont", strCardName, strarray[i]), string.Format("{0}%", (int)fValue));

                fValue = fValue * 3.6f;
                uint tmpColor = GetPosAbColorHex(i);
                render[i].SetColor(tmpColor);
                render[i].SetAngle(fValue);
            }

        }

        // The total adds the three group sums and the single GK value as floats.
        if (bShowEffect)
        {
            iTween.DNumberTo(GameObject.Find(string.Format("{0}/Total/dfont", strCardName)),
                iTween.Hash("value", arrPosAbSum[0] + arrPosAbSum[1] + arrPosAbSum[2] + arrPosAbSum[3], "time", 0.5f, "delay", 0.2f));
        }
        else
        {
            AMisc.SetTextDynamic(string.Format("{0}/Total/dfont", strCardName), (arrPosAbSum[0] + arrPosAbSum[1] + arrPosAbSum[2] + arrPosAbSum[3]).ToString());
        }
    }

    /// <summary>
    /// Reads one full player from a server message. The read order is the wire layout and must
    /// match the server field by field.
    /// </summary>
    public static Defines.STPlayer CreatePlayer(ref CIn _cIn)
    {
        Defines.STPlayer stPlayer = new Defines.STPlayer();

        stPlayer.ui64PlayerID = _cIn.ReadUint64();
        stPlayer.strPlayerShort = _cIn.ReadString(_cIn.ReadInt());
        stPlayer.strPlayerName = _cIn.ReadString(_cIn.ReadInt());
        // Age, height and weight are single bytes on the wire, so each ranges from 0 to 255.
        stPlayer.iAge = _cIn.ReadByte();
        stPlayer.iHeight = _cIn.ReadByte();
        stPlayer.iWeight = _cIn.ReadByte();
        // Nation is a 16-bit unsigned value cast straight to E_NATION, so IDs with no named member
        // are kept as they are.
        stPlayer.ePlayerNationID = (Defines.E_NATION)_cIn.ReadUshort();
        stPlayer.iLicenseNumber = _cIn.ReadInt();
        stPlayer.iCostLevel = _cIn.ReadByte();
        stPlayer.iMaxCostLevel = _cIn.ReadByte();
        stPlayer.iExperience = _cIn.ReadInt();
        stPlayer.iContractEndTime = _cIn.ReadInt();
        stPlayer.iResID = _cIn.ReadInt();
        // eBestPosAbType must be set before SetPlayerStat and SetPlayerEnchant run, because both
        // choose their wire layout from it.
        stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)_cIn.ReadByte();
        stPlayer.byBestPosValue = _cIn.ReadByte();
        stPlayer.iHealth = _cIn.ReadByte();
        // Both formation indexes are single bytes. SetCardFront treats 18 or less as being in a
        // lineup, and SetCardRear compares them with 100.
        stPlayer.iTeamFormatIdx1 = _cIn.ReadByte();
        stPlayer.iTeamFormatIdx2 = _cIn.ReadByte();
        stPlayer.byPlayingClubID = _cIn.ReadByte();
        stPlayer.iOriginID = _cIn.ReadInt();
        stPlayer.iSeasonYear = _cIn.ReadInt();
        stPlayer.iSeasonWeek = _cIn.ReadInt();
        stPlayer.iSeasonID = _cIn.ReadInt();

        // Position bytes come before the stats, and the enchant block follows them, which is the
        // order the server sends.
        SetPlayerPosition(ref stPlayer, ref _cIn);
        SetPlayerStat(ref stPlayer, ref _cIn);


        SetPlayerEnchant(ref stPlayer, ref _cIn);

        stPlayer.iBonusEnchant = _cIn.ReadInt();

        stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)_cIn.ReadByte();

        // A negative evaluation count is treated as 0.
        int iTmp = _cIn.ReadInt();
        if (iTmp < 0)
        {
            iTmp = 0;
        }
        List<int> listEvaluation = new List<int>();
        // Each evaluation entry is one byte widened to int. SetCardRear and GetAbilityValuePlus
        // read them in groups of three.
        for (int i = 0; i < iTmp; i++)
        {
            listEvaluation.Add(_cIn.ReadByte());
        }
        // If STPlayer's constructor already allocated aiEvaluation, the else branch fills it in
        // place instead of replacing it.
        if (null == stPlayer.aiEvaluation)
        {
            stPlayer.aiEvaluation = listEvaluation.ToArray();
        }
        else
        {
            // An existing evaluation array keeps its length. Extra server entries are dropped, and
            // missing ones keep their old values.
            int iCopy = Math.Min(listEvaluation.Count, stPlayer.aiEvaluation.Length);
            for (int i = 0; i < iCopy; i++)
            {
                stPlayer.aiEvaluation[i] = listEvaluation[i];
            }
        }

        // Nationality is a signed 16-bit value, separate from the ePlayerNationID read earlier.
        stPlayer.iNationality = _cIn.ReadShort();

        stPlayer.iHairStyle = _cIn.ReadByte();
        stPlayer.iHairColor = _cIn.ReadByte();

        return stPlayer;
    }

    //팀생성시 선수정보 생성 함수. 
    public static Defines.STPlayer TeamCreatePlayer(ref CIn _cIn, bool bTeamFormatIdx) 
    {
        // This layout differs from CreatePlayer: it has no player ID, the origin ID follows the
        // license, foot type and grade are added, and it has no experience, contract, health,
        // season or enchant fields.
        Defines.STPlayer stPlayer = new Defines.STPlayer();
        // The first string is read and dropped to keep the stream aligned, so strPlayerShort keeps
        // its default value.
        _cIn.ReadString(_cIn.ReadInt());
        stPlayer.strPlayerName = _cIn.ReadString(_cIn.ReadInt());
        stPlayer.iAge = _cIn.ReadByte();
        stPlayer.iHeight = _cIn.ReadByte();
        stPlayer.iWeight = _cIn.ReadByte();
        stPlayer.ePlayerNationID = (Defines.E_NATION)_cIn.ReadUshort();
        stPlayer.iLicenseNumber = _cIn.ReadInt();
        stPlayer.iOriginID = _cIn.ReadInt();
        stPlayer.iCostLevel = _cIn.ReadByte();
        stPlayer.iMaxCostLevel = _cIn.ReadByte();
        stPlayer.iResID = _cIn.ReadInt();
        stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)_cIn.ReadByte();
        stPlayer.byBestPosValue = _cIn.ReadByte();
        stPlayer.byFootType = _cIn.ReadByte();
        stPlayer.byPlayingClubID = _cIn.ReadByte();
        stPlayer.iPlayerGrade = _cIn.ReadInt();

        SetPlayerPosition(ref stPlayer, ref _cIn);
        SetPlayerStat(ref stPlayer, ref _cIn);

        stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)_cIn.ReadByte();

        // The formation byte is on the wire only when the caller says so. Passing the wrong flag
        // shifts every later read in the message.
        if (bTeamFormatIdx)
        {
            stPlayer.iTeamFormatIdx1 = _cIn.ReadByte();
        }

        // Health is not sent in this layout and is fixed at 100. The selection flag starts cleared
        // and the touch flag starts enabled.
        stPlayer.iHealth = 100;
        stPlayer.bSelected = false;
        stPlayer.bEnableTouch = true;

        return stPlayer;
    }

    /// <summary>
    /// Trade-list variant. It matches TeamCreatePlayer's layout, but ends with nationality instead
    /// of the formation-index byte.
    /// </summary>
    public static Defines.STPlayer TradePlayerListCreate(ref CIn _cIn)
    {
        Defines.STPlayer stPlayer = new Defines.STPlayer();
        // The short name is read and discarded here too, exactly as in TeamCreatePlayer.
        _cIn.ReadString(_cIn.ReadInt());
        stPlayer.strPlayerName = _cIn.ReadString(_cIn.ReadInt());
        stPlayer.iAge = _cIn.ReadByte();
        stPlayer.iHeight = _cIn.ReadByte();
        stPlayer.iWeight = _cIn.ReadByte();
        stPlayer.ePlayerNationID = (Defines.E_NATION)_cIn.ReadUshort();
        stPlayer.iLicenseNumber = _cIn.ReadInt();
        stPlayer.iOriginID = _cIn.ReadInt();
        stPlayer.iCostLevel = _cIn.ReadByte();
        stPlayer.iMaxCostLevel = _cIn.ReadByte();
        stPlayer.iResID = _cIn.ReadInt();
        stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)_cIn.ReadByte();
        stPlayer.byBestPosValue = _cIn.ReadByte();
        stPlayer.byFootType = _cIn.ReadByte();
        stPlayer.byPlayingClubID = _cIn.ReadByte();
        stPlayer.iPlayerGrade = _cIn.ReadInt();

        SetPlayerPosition(ref stPlayer, ref _cIn);
        SetPlayerStat(ref stPlayer, ref _cIn);

        stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)_cIn.ReadByte();

        // The record ends with iNationality as a signed 16-bit value, where TeamCreatePlayer may
        // read a formation byte instead.
        stPlayer.iNationality = _cIn.ReadShort();

        stPlayer.iHealth = 100;
        stPlayer.bSelected = false;
        stPlayer.bEnableTouch = true;

        return stPlayer;
    }

    /// <summary>
    /// Reads one byte per position ability up to E_PLAYER_POS_AB.MAX.
    /// </summary>
    public static void SetPlayerPosition(ref Defines.STPlayer stPlayer, ref CIn _cIn)
    {
        // The byte count comes from the enum's MAX value, so adding a position to the enum changes
        // the wire length. afPosAbValues must have at least that many entries.
        for (int i = 0; i < (int)Defines.E_PLAYER_POS_AB.MAX; ++i)
        {
            stPlayer.afPosAbValues[i] = _cIn.ReadByte();
        }
    }

    /// <summary>
    /// The fields on the wire depend on the best position, so eBestPosAbType must be read before
    /// this call. Keepers skip the four DEF bytes; others skip the four GK bytes. The skipped
    /// fields are zeroed.
    /// </summary>
    public static void SetPlayerStat(ref Defines.STPlayer stPlayer, ref CIn _cIn)
    {
        // The four OFF bytes are sent for every position.
        stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_SHOOT] = _cIn.ReadByte();
        stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_PASS] = _cIn.ReadByte();
        stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL] = _cIn.ReadByte();
        stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_FINISH] = _cIn.ReadByte();
        // Outfield players send OFF, DEF, PHY, TEC and MEN, four bytes each, 20 in all. Keepers
        // send OFF, PHY, TEC, MEN and GK, also 20.
        if (stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
        {
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_MARKING] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_HEADING] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_CROSS] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_DECISION] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP] = _cIn.ReadByte();
            // The groups that are not sent are set to zero, so values from an earlier read into
            // the same player do not linger.
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_HANDLING] = 0;
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] = 0;
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_REFLEX] = 0;
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_GOALKICK] = 0;
        }
        else
        {
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] = 0;
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] = 0;
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_MARKING] = 0;
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION] = 0;
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_HEADING] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_CROSS] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_DECISION] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_HANDLING] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_REFLEX] = _cIn.ReadByte();
            stPlayer.aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_GOALKICK] = _cIn.ReadByte();
        }
    }

    /// <summary>
    /// Same position-dependent layout as SetPlayerStat, after one leading enchant-level byte.
    /// </summary>
    public static void SetPlayerEnchant(ref Defines.STPlayer stPlayer, ref CIn _cIn)
    {
        // The enchant level is stored without a clamp here; SetCardFront draws the badge only for
        // levels 1 to 5.
        stPlayer.iEnchantLevel = _cIn.ReadByte();

        stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_SHOOT] = _cIn.ReadByte();
        stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_PASS] = _cIn.ReadByte();
        stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL] = _cIn.ReadByte();
        stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_FINISH] = _cIn.ReadByte();

        if (stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
        {
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_MARKING] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_HEADING] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_CROSS] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_DECISION] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_HANDLING] = 0;
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] = 0;
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_REFLEX] = 0;
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_GOALKICK] = 0;
        }
        else
        {
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] = 0;
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] = 0;
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_MARKING] = 0;
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION] = 0;
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_HEADING] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_CROSS] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_DECISION] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_HANDLING] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_REFLEX] = _cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_GOALKICK] = _cIn.ReadByte();
        }
    }

    /// <summary>
    /// Array overload of SetPlayerPosition with the same MAX-driven byte count; afPosAbValues must
    /// have at least MAX entries.
    /// </summary>
    public static void SetPlayerPosition(ref int[] afPosAbValues, ref CIn _cIn)
    {
        for (int i = 0; i < (int)Defines.E_PLAYER_POS_AB.MAX; ++i)
        {
            afPosAbValues[i] = _cIn.ReadByte();
        }
    }

    /// <summary>
    /// Array overload. It reads all 24 ability bytes for either position, so this wire layout
    /// differs from SetPlayerStat(ref STPlayer).
    /// </summary>
    public static void SetPlayerStat(Defines.E_PLAYER_POS_AB eBestPosAbType, ref int[] aiAb, ref CIn _cIn)
    {
        // aiAb must have room for every E_PLAYER_AB_TYPE index written below, because each one is
        // assigned directly.
        aiAb[(int)Defines.E_PLAYER_AB_TYPE.OFF_SHOOT] = _cIn.ReadByte();
        aiAb[(int)Defines.E_PLAYER_AB_TYPE.OFF_PASS] = _cIn.ReadByte();
        aiAb[(int)Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL] = _cIn.ReadByte();
        aiAb[(int)Defines.E_PLAYER_AB_TYPE.OFF_FINISH] = _cIn.ReadByte();
        if (eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
        {
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.DEF_MARKING] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.TEC_HEADING] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.TEC_CROSS] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.MEN_DECISION] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.GK_HANDLING] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.GK_REFLEX] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.GK_GOALKICK] = _cIn.ReadByte();
        }
        else
        {
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.DEF_MARKING] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.TEC_HEADING] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.TEC_CROSS] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.MEN_DECISION] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.GK_HANDLING] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.GK_REFLEX] = _cIn.ReadByte();
            aiAb[(int)Defines.E_PLAYER_AB_TYPE.GK_GOALKICK] = _cIn.ReadByte();
        }
    }

    /// <summary>
    /// Averages base plus enchant values per category. Keepers feed only GK; everyone else feeds
    /// the five outfield categories.
    /// </summary>
    public static Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, float> GetGraph(List<Defines.STPlayer> listPlayer)
    {
        // All six categories start at 0, so every key is present in the result, even for an empty
        // list.
        Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, float> result = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, float>() 
                                            { 
                                                { Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF, 0 },
                                                { Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC, 0 },
                                                { Defines.E_PLAYER_AB_TYPE_CATEGORY.GK, 0 },
                                                { Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF, 0 },
                                                { Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN, 0 },
                                                { Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY, 0 } 
                                            };

        int iPlayerCount = 0;
        int iGKPlayerCount = 0;
        for (int i = 0; i < listPlayer.Count; i++)
        {
            // Only the best position decides the group. A keeper's outfield stats are never
            // summed, and an outfielder's GK stats are never summed.
            if (listPlayer[i].eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
            {
                iGKPlayerCount++;

                // Each stat adds its base and enchant values; for example, handling 60 with +4
                // adds 64 to GK.
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_HANDLING] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_HANDLING]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_REFLEX] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_REFLEX]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_GOALKICK] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_GOALKICK]);
            }
            else
            {
                iPlayerCount++;

                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_SHOOT] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_SHOOT]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_PASS] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_PASS]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_FINISH] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_FINISH]);

                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_TACKLE]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_MARKING] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_MARKING]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION]);

                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_HEADING] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_HEADING]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_CROSS] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_CROSS]);

                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_DECISION] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_DECISION]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP]);

                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_AGILITY]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_STAMINA]);
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += (listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH] + listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH]);
            }
        }

        // Division only happens for more than one player, so a single player's sum is already its
        // average and an empty group stays 0.
        if (1 < iPlayerCount)
        {
            // Example: three outfielders with OFF sums of 200, 220 and 240 give 660 / 3 = 220.
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] /= iPlayerCount;
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] /= iPlayerCount;
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] /= iPlayerCount;
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] /= iPlayerCount;
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] /= iPlayerCount;
        }

        if (1 < iGKPlayerCount)
        {
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] /= iGKPlayerCount;
        }

        return result;
    }

    /// <summary>
    /// Integer version of GetGraph over base values only. Averages round up, so 10 over 3 players
    /// gives 4.
    /// </summary>
    public static Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> GetAbilityValue(List<Defines.STPlayer> listPlayer)
    {
        Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> result = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>() { { Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF, 0 }, { Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC, 0 }, { Defines.E_PLAYER_AB_TYPE_CATEGORY.GK, 0 }, { Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF, 0 }, { Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN, 0 }, { Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY, 0 } };
        int iPlayerCount = 0;
        int iGKPlayerCount = 0;
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
            {
                iGKPlayerCount++;
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_HANDLING];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_REFLEX];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.GK_GOALKICK];
            }
            else
            {
                iPlayerCount++;
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_SHOOT];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_PASS];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.OFF_FINISH];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_TACKLE];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_MARKING];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_HEADING];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.TEC_CROSS];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_DECISION];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_AGILITY];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_STAMINA];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValues[(int)Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH];
            }
        }
        if (1 < iPlayerCount)
        {
            // The float casts keep the fraction for Math.Ceiling, where int division would floor
            // first. For example, 661 / 3 gives 221 here, not 220.
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] / (float)iPlayerCount);
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] / (float)iPlayerCount);
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] / (float)iPlayerCount);
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] / (float)iPlayerCount);
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] / (float)iPlayerCount);
        }
        // A lone keeper's GK value is its four stats summed, and with two or more keepers it is
        // the average of those sums, so both cases share the same scale.
        if (1 < iGKPlayerCount)
        {
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] / (float)iGKPlayerCount);
        }

        return result;
    }

    /// <summary>
    /// Enchant bonuses plus each player's positive evaluation bonuses, grouped by category.
    /// Averages round up, as in GetAbilityValue.
    /// </summary>
    public static Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> GetAbilityValuePlus(List<Defines.STPlayer> listPlayer)
    {
        Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> result = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>() 
                                    { 
                                        { Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF, 0 }, 
                                        { Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC, 0 }, 
                                        { Defines.E_PLAYER_AB_TYPE_CATEGORY.GK, 0 }, 
                                        { Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF, 0 }, 
                                        { Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN, 0 }, 
                                        { Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY, 0 } 
                                    };
        int iPlayerCount = 0;
        int iGKPlayerCount = 0;
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
            {
                iGKPlayerCount++;
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_HANDLING];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_REFLEX];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.GK_GOALKICK];
            }
            else
            {
                iPlayerCount++;
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_SHOOT];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_PASS];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.OFF_FINISH];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_TACKLE];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_MARKING];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_HEADING];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.TEC_CROSS];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_DECISION];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_AGILITY];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_STAMINA];
                result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValuesEnchant[(int)Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH];
            }
            // Evaluation bonuses count toward their ability's category whatever the player's
            // position, so a keeper's outfield bonus still raises an outfield total.
            for (int j = 0; j < 4; j++)
            {
                int iStart = j * 3;
                // iResult is the ability key and iValue the bonus, from the same three-entry
                // layout SetCardRear reads, so aiEvaluation must hold at least 12 entries.
                int iResult = listPlayer[i].aiEvaluation[iStart + 1];
                int iValue = listPlayer[i].aiEvaluation[iStart + 2];
                if (0 >= iValue)
                    continue;

                // A key outside the listed ability types matches no case and is dropped.
                switch ((Defines.E_PLAYER_AB_TYPE)iResult)
                {
                    case Defines.E_PLAYER_AB_TYPE.OFF_SHOOT:
                    case Defines.E_PLAYER_AB_TYPE.OFF_PASS:
                    case Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL:
                    case Defines.E_PLAYER_AB_TYPE.OFF_FINISH: result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += iValue; break;
                    case Defines.E_PLAYER_AB_TYPE.DEF_TACKLE:
                    case Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING:
                    case Defines.E_PLAYER_AB_TYPE.DEF_MARKING:
                    case Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION: result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += iValue; break;
                    case Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY:
                    case Defines.E_PLAYER_AB_TYPE.PHY_AGILITY:
                    case Defines.E_PLAYER_AB_TYPE.PHY_STAMINA:
                    case Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH: result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += iValue; break;
                    case Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE:
                    case Defines.E_PLAYER_AB_TYPE.TEC_HEADING:
                    case Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE:
                    case Defines.E_PLAYER_AB_TYPE.TEC_CROSS: result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += iValue; break;
                    case Defines.E_PLAYER_AB_TYPE.MEN_DECISION:
                    case Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION:
                    case Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION:
                    case Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP: result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += iValue; break;
                    case Defines.E_PLAYER_AB_TYPE.GK_HANDLING:
                    case Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION:
                    case Defines.E_PLAYER_AB_TYPE.GK_REFLEX:
                    case Defines.E_PLAYER_AB_TYPE.GK_GOALKICK: result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += iValue; break;
                }

            }
        }

        // Evaluation bonuses earned by keepers are still divided by the outfield count. For
        // example, a keeper's +6 OFF with three outfielders adds 2 to the OFF average.
        if (1 < iPlayerCount)
        {
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] / (float)iPlayerCount);
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] / (float)iPlayerCount);
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] / (float)iPlayerCount);
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] / (float)iPlayerCount);
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] / (float)iPlayerCount);
        }
        if (1 < iGKPlayerCount)
        {
            result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = (int)Math.Ceiling((float)result[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] / (float)iGKPlayerCount);
        }

        return result;
    }

    /// <summary>
    /// Adds both kits' category bonuses. Any exception leaves whatever was summed so far, so a
    /// failure returns partial or zero values.
    /// </summary>
    public static Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> GetTeamColorEffect(int iTeamColor1, int iTeamColor2)
    {
        // All six keys are preset, so callers can index any category without a check.
        Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicTeamColorEffect = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>();
        dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = 0;
        dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = 0;
        dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = 0;
        dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = 0;
        dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = 0;
        dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = 0;
        try
        {
            // Both sheets come from the same TeamColorScript singleton. A missing singleton or
            // data object throws and is caught below.
            TeamColorData.STTeamColorDataSheet sheetTmp = CalvavexVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(iTeamColor1); // 1번 uniform 효과
            if (null != sheetTmp)
            {
                foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> pair in sheetTmp._dicEffect)
                {
                    // Effect keys outside the six preset categories are ignored.
                    if (dicTeamColorEffect.ContainsKey(pair.Key))
                    {
                        dicTeamColorEffect[pair.Key] += pair.Value;
                    }
                }
            }
            // Passing the same colour twice doubles its effects, because both sheets are added
            // without any check.
            sheetTmp = CalvavexVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(iTeamColor2);    // 2번 uniform  효과
            if (null != sheetTmp)
            {
                foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> pair in sheetTmp._dicEffect)
                {
                    if (dicTeamColorEffect.ContainsKey(pair.Key))
                    {
                        dicTeamColorEffect[pair.Key] += pair.Value;
                    }
                }

            }
        }
        catch (System.Exception ex)
        {
            Debug2.Log(">>>> GetTeamColorEffect >> " + ex.ToString());
        }

        return dicTeamColorEffect;
    }

    /// <summary>
    /// Runs once. A non-empty scene table skips the whole load.
    /// </summary>
    public static void InstallSceneLua()
    {
        if (SharedData.dicScenes.Count != 0)
            return;

        // Scene rows are 1-based in the script: row i + 1 gives the name key in column 1 and the
        // value in column 0.
        int iScenes = T3Lua.GetInt("Scene_count");

        for (int i = 0; i < iScenes; i++)
        {
            int index = i + 1;
            // Add throws on a repeated scene name, which leaves the scenes loaded so far in place.
            // The non-empty table then blocks any retry.
            SharedData.dicScenes.Add(T3Lua.GetString("Scene", index, 1), T3Lua.GetInt("Scene", index, 0));
        }
    }

    #region class STItemStringSheet
    /// <summary>
    /// Holds the three localized strings for one item ID while InstallItemList joins them to the
    /// script rows.
    /// </summary>
    private class STItemStringSheet
    {
        public string _strItemName;
        public string _strItemDescription;
        public string _strItemDescription2;
    }
    #endregion

    /// <summary>
    /// Builds the shop item list once from script rows joined with localized item strings. Rows
    /// with shop index other than 0 or 29, a zero string key, or no string entry are skipped.
    /// </summary>
    public static void InstallItemList()
    {
        if (SharedData.listItems.Count == 0)
        {
            // dicItemString is local to each install and only bridges StringData.dicItemInfo and
            // the script rows.
            System.Collections.Generic.Dictionary<int, STItemStringSheet> dicItemString = new System.Collections.Generic.Dictionary<int, STItemStringSheet>();
            foreach (KeyValuePair<int, Defines.STItemInfo> pair in StringData.dicItemInfo)
            {
                Defines.STItemInfo stItemTemp = pair.Value;
                STItemStringSheet stItemStringSheet = new STItemStringSheet();
                // The key is GetIndex, which is later matched against the item ID in column 0 of
                // the script row.
                int iIndex = stItemTemp.GetIndex();
                stItemStringSheet._strItemName = stItemTemp.GetName();
                stItemStringSheet._strItemDescription = stItemTemp.GetDesc();
                stItemStringSheet._strItemDescription2 = stItemTemp.GetDesc1();

                // Add throws on a duplicate index, which aborts the whole install.
                dicItemString.Add(iIndex, stItemStringSheet);
            }

            SharedData.listItems.Clear();
            // Item rows are 0-based here, unlike the 1-based Scene, Advice and Uniform rows.
            int iCount = T3Lua.GetInt("Item_count");

            for (int i = 0; i < iCount; i++)
            {
                // Column 28 holds the shop index. The switch lets 0 and 29 through, and any other
                // value continues to the next row.
                int iShopIndex = T3Lua.GetInt("Item", i, 28);
                switch (iShopIndex)
                {
                    case 0: case 29: break;
                    default: continue;
                }
                int iCGStringKey = T3Lua.GetInt("Item", i, 25);
                int iItemID = T3Lua.GetInt("Item", i, 0);

                // A row needs a non-zero key in column 25 and a localized string for its ID. The
                // key then becomes iRemarkDescIndex.
                if (0 != iCGStringKey && dicItemString.ContainsKey(iItemID))
                {
                    int iItemType = T3Lua.GetInt("Item", i, 19);
                    int iIndex = iItemID;
                    int iCurrencyType = T3Lua.GetInt("Item", i, 2);
                    string strItemName = dicItemString[iItemID]._strItemName;
                    string strItemDescription = dicItemString[iItemID]._strItemDescription;
                    string strItemDescription2 = dicItemString[iItemID]._strItemDescription2;
                    int iRemarkDescIndex = iCGStringKey;
                    int iResImageID = T3Lua.GetInt("Item", i, 4);
                    int iEffectValue = T3Lua.GetInt("Item", i, 5);
                    int iEffectTime = T3Lua.GetInt("Item", i, 6);
                    // The effect time is passed on as text, so 3600 becomes "3600".
                    string strEffectTime = iEffectTime.ToString();
                    int iGroupingType = T3Lua.GetInt("Item", i, 1);
                    int iLevel = T3Lua.GetInt("Item", i, 7);
                    int iMaxUsingCount = T3Lua.GetInt("Item", i, 8);
                    int iSlotCount = T3Lua.GetInt("Item", i, 9);
                    int iCurrencyValue = T3Lua.GetInt("Item", i, 10);
                    int iSaleType = T3Lua.GetInt("Item", i, 20);
                    int iContractValue = T3Lua.GetInt("Item", i, 21);
                    int iAmountLimitedToBuy = T3Lua.GetInt("Item", i, 22);
                    // iResultLicenseNumber is always 0 from this loader.
                    int iResultLicenseNumber = 0;
                    int iCooldown = T3Lua.GetInt("Item", i, 12);
                    string strResClubParts_flag_Key = T3Lua.GetString("Item", i, 13);
                    string strResClubParts_flag2_Key = T3Lua.GetString("Item", i, 14);
                    string strResClubPartsNumberKey = T3Lua.GetString("Item", i, 15);
                    string strEventBadge = T3Lua.GetString("Item", i, 23);
                    string strEventBadgeflag = T3Lua.GetString("Item", i, 24);
                    int iStatPoint = T3Lua.GetInt("Item", i, 26);
                    string _strPurchaseID_android = T3Lua.GetString("Item", i, 35);
                    string _strPurchaseID_android_naver = T3Lua.GetString("Item", i, 36);

                    // The constructor arguments are positional and many share the same type, so
                    // their order must match the STItems parameter list exactly. A swap still
                    // compiles.
                    Defines.STItems stItems = new Defines.STItems(
                        iItemType
                        , iIndex
                        , iCurrencyType
                        , strItemName
                        , strItemDescription
                        , strItemDescription2
                        , iRemarkDescIndex
                        , iResImageID
                        , iEffectValue
                        , strEffectTime
                        , iGroupingType
                        , iLevel
                        , iMaxUsingCount
                        , iSlotCount
                        , iCurrencyValue
                        , iSaleType
                        , iContractValue
                        , iAmountLimitedToBuy
                        , iResultLicenseNumber
                        , iCooldown
                        , strResClubParts_flag_Key
                        , strResClubParts_flag2_Key
                        , strResClubPartsNumberKey
                        , strEventBadge
                        , strEventBadgeflag
                        , iStatPoint
                        , _strPurchaseID_android
                        , _strPurchaseID_android_naver
                        );
                    SharedData.listItems.Add(stItems);
                }
            }
        }
    }

    /// <summary>
    /// Loads advice entries once and keeps only those with localized text, sorted by grade
    /// ascending.
    /// </summary>
    public static void InstallAdviceLua()
    {
        if (SharedData.listAdvice.Count == 0)
        {
            int iAdvices = T3Lua.GetInt("Advice_count");

            // Rows are read from 1 to Advice_count inclusive.
            for (int i = 1; i <= iAdvices; i++)
            {
                int iAdviceIndex = T3Lua.GetInt("Advice", i, 0);
                int iAdviceGrade = T3Lua.GetInt("Advice", i, 1);
                int iAdviceType = T3Lua.GetInt("Advice", i, 2);
                string strAdviceImageID = T3Lua.GetString("Advice", i, 3);
                // A row whose index has no advice text is skipped rather than added with blank
                // text.
                if (StringData.dicAdviceText.ContainsKey(iAdviceIndex))
                {
                    Defines.STAdviceText stAdviceText = StringData.dicAdviceText[iAdviceIndex];
                    SharedData.listAdvice.Add(new Defines.STAdvice(
                            iAdviceIndex
                            , iAdviceGrade
                            , iAdviceType
                            , strAdviceImageID
                            , stAdviceText.GetAdviceDescription()
                            ));
                }
            }
            // This sorts by _iGrade ascending, so grades 3, 1 and 2 become 1, 2 and 3.
            SharedData.listAdvice.Sort(delegate(Defines.STAdvice a, Defines.STAdvice b)
            {
                // The comparer never returns 0, so the order among entries with the same grade is
                // not fixed.
                return a._iGrade > b._iGrade ? 1 : -1;
            });
        }
    }

    /// <summary>
    /// Advances the first bundle chain by one step. Each loader coroutine calls back here when
    /// done, which keeps the bundles loading one after another.
    /// </summary>
    public static void InstallAssetBundle()
    {
        switch (_iAssetBundleType)
        {
            case 0:
                SRoot._this.StartCoroutine(InstallAssetBundleGirl());
                break;

            case 1:
                SRoot._this.StartCoroutine(InstallAssetBundleEvent());
                break;

            case 2:
                SRoot._this.StartCoroutine(InstallAssetBundleAtlas());
                break;
        }

        // Runs right after starting the coroutine, before the bundle has finished loading.
        Resources.UnloadUnusedAssets();

        // The step advances right after its coroutine starts, so when that loader calls back, the
        // switch already sees the next step. After step 2's loader calls back, the value is 3 and
        // no case matches.
        _iAssetBundleType++;

        Debug.Log("InstallAssetBundle   " + _iAssetBundleType);
    }

    /// <summary>
    /// Its loaders call back here, so each finished bundle starts the next one until the step
    /// passes 2. Unlike InstallAssetBundle, it logs nothing.
    /// </summary>
    public static void InstallAssetBundle2()
    {
        switch (_iAssetBundleType2)
        {
            case 0:
                SRoot._this.StartCoroutine(InstallAssetBundleUniform());
                break;

            case 1:
                SRoot._this.StartCoroutine(InstallAssetBundleHelp());
                break;

            case 2:
                SRoot._this.StartCoroutine(InstallAssetBundleData3D());
                break;
        }

        // As in the first chain, unused assets are unloaded right after the coroutine starts.
        Resources.UnloadUnusedAssets();

        _iAssetBundleType2++;
    }

    /// <summary>
    /// Also calls back into InstallAssetBundle when done, so using it advances the chain by one
    /// step.
    /// </summary>
    public static IEnumerator InstallAssetBundleItem()
    {
        // A bundle already held in SharedData skips the load. The loader then only waits one frame
        // before calling on.
        if (null == SharedData.wwwAssetItem)
        {
            // Bundle files are read from persistentDataPath and named as the bundle, a dot, the
            // platform name from AMisc.GetPlatformName, and ".unity3d".
            SharedData.wwwAssetItem = new WWW(string.Format("file:///{0}/item.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (!SharedData.wwwAssetItem.isDone)
                yield return null;
        }
        // This extra frame also runs when the bundle was already held, so the callback never runs
        // in the same frame the coroutine started.
        yield return null;
        InstallAssetBundle();
    }

    /// <summary>
    /// Step 1 of the first chain. It follows the same pattern as the other loaders: reuse or load
    /// the bundle, wait a frame, then continue the chain.
    /// </summary>
    public static IEnumerator InstallAssetBundleEvent()
    {
        if (null == SharedData.wwwAssetEvent)
        {
            SharedData.wwwAssetEvent = new WWW(string.Format("file:///{0}/event.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (!SharedData.wwwAssetEvent.isDone)
                yield return null;
        }
        yield return null;
        InstallAssetBundle();
    }

    /// <summary>
    /// Step 0 of the first chain. The WWW object stays in SharedData.wwwAssetGirl after loading,
    /// and later calls reuse it.
    /// </summary>
    public static IEnumerator InstallAssetBundleGirl()
    {
        if (null == SharedData.wwwAssetGirl)
        {
            SharedData.wwwAssetGirl = new WWW(string.Format("file:///{0}/girl.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (!SharedData.wwwAssetGirl.isDone)
                yield return null;
        }
        yield return null;
        InstallAssetBundle();
    }

    /// <summary>
    /// Unlike the other loaders, this one does not continue a chain.
    /// </summary>
    public static IEnumerator InstallAssetBundleWC()
    {
        if (null == SharedData.wwwAssetWorldChallenge)
        {
            // The WWW is stored before the wait. A second call while the first is still loading
            // sees it as non-null and skips the wait.
            SharedData.wwwAssetWorldChallenge = new WWW(string.Format("file:///{0}/worldchallenge.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (!SharedData.wwwAssetWorldChallenge.isDone)
                yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Step 2, the last step of the first chain. After loading, it raises the atlas manager's ready
    /// flag and then continues.
    /// </summary>
    public static IEnumerator InstallAssetBundleAtlas()
    {
        if (null == SharedData.wwwAssetAtlas)
        {
            SharedData.wwwAssetAtlas = new WWW(string.Format("file:///{0}/atlasfullimage.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (!SharedData.wwwAssetAtlas.isDone)
                yield return null;
        }

        // Image 원본 로딩 시작
		if(MonoSingleton<AtlasTextureManager>.Instance.b_Activate)
        	MonoSingleton<AtlasTextureManager>.Instance.b_isReadyToLoad = true;

        // b_isReadyToLoad is set only when the manager is active, and this loader never clears it.
        yield return null;
        InstallAssetBundle();
    }

    /// <summary>
    /// It is not one of the chain's three steps, but it calls InstallAssetBundle when done, so
    /// using it advances the first chain by one step.
    /// </summary>
    public static IEnumerator InstallAssetBundleCardPack()
    {
        if (null == SharedData.wwwAssetCardPack)
        {
            SharedData.wwwAssetCardPack = new WWW(string.Format("file:///{0}/cardpack.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (!SharedData.wwwAssetCardPack.isDone)
                yield return null;
        }
        yield return null;
        InstallAssetBundle();
    }

    /// <summary>
    /// Step 0 of the second chain; it continues with InstallAssetBundle2.
    /// </summary>
    public static IEnumerator InstallAssetBundleUniform()
    {
        if (null == SharedData.wwwAssetUniform)
        {
            SharedData.wwwAssetUniform = new WWW(string.Format("file:///{0}/uniform.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (!SharedData.wwwAssetUniform.isDone)
                yield return null;
        }
        yield return null;
        InstallAssetBundle2();
    }

    /// <summary>
    /// Always drops the old help bundle first, so a language change loads the right help file.
    /// </summary>
    public static IEnumerator InstallAssetBundleHelp()
    {
            // An existing help bundle is unloaded with Unload(true), which also destroys every
            // asset already loaded from it.
            if (null != SharedData.wwwAssetHelp)
            {
                if (null != SharedData.wwwAssetHelp.assetBundle)
                {
                    SharedData.wwwAssetHelp.assetBundle.Unload(true);
                }
                // Clearing the field makes the next check always true, so this loader always loads
                // the help bundle again.
                SharedData.wwwAssetHelp = null;
            }
        if (null == SharedData.wwwAssetHelp)
        {
            string strLang = string.Empty;

            // Only Japanese, Thai and Indonesian have their own bundles; every other language gets
            // the English one.
            switch (SharedData.GetCurrLanguage())
            {
                case Defines.LanguageType.JAP: strLang = "_JAP"; break;
				case Defines.LanguageType.THAI: strLang = "_THAI"; break;
                case Defines.LanguageType.INNI: strLang = "_INNI"; break;
                default: strLang = "_ENG"; break;
            }

            // Example: with Thai selected, the name is "help_THAI" and the file is help_THAI
            // followed by the platform name.
            strLang = string.Format("help{0}", strLang);

            SharedData.wwwAssetHelp = new WWW(string.Format("file:///{0}/{1}.{2}.unity3d", Application.persistentDataPath, strLang, AMisc.GetPlatformName()));
            while (!SharedData.wwwAssetHelp.isDone)
                yield return null;
        }
        yield return null;
        InstallAssetBundle2();
    }

    /// <summary>
    /// Step 2 of the second chain. ReadHighPolygonPlayerTable and ReadOriginIDTable read from this
    /// bundle, so it must be loaded before they run.
    /// </summary>
    public static IEnumerator InstallAssetBundleData3D()
    {
        if (null == SharedData.wwwAssetData3D)
        {
            SharedData.wwwAssetData3D = new WWW(string.Format("file:///{0}/data3d.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (!SharedData.wwwAssetData3D.isDone)
                yield return null;
        }
        yield return null;
        InstallAssetBundle2();
    }

    /// <summary>
    /// Loads uniform info once. Duplicate indexes throw from Add.
    /// </summary>
    public static void InstallUniformList()
    {
        if (SharedData.dicUniformInfo.Count == 0)
        {
            int iCountUniform = T3Lua.GetInt("Uniform_count");
            // Rows run from 1 to Uniform_count. Column 0 is the key, and columns 1 to 4 go to
            // STUniformInfo in that order.
            for (int i = 1; i <= iCountUniform; i++)
            {
                int iIndexUniformInfo = T3Lua.GetInt("Uniform", i, 0);
                Defines.STUniformInfo uniformInfoTmp = new Defines.STUniformInfo(
                        iIndexUniformInfo, T3Lua.GetInt("Uniform", i, 1), T3Lua.GetInt("Uniform", i, 2), T3Lua.GetInt("Uniform", i, 3), T3Lua.GetInt("Uniform", i, 4)
                        );

                SharedData.dicUniformInfo.Add(iIndexUniformInfo, uniformInfoTmp);
            }
        }
    }

    /// <summary>
    /// 언어별 순서 적용.
    /// </summary>
    public static string GetOrdinal(int iNumber)
    {
        // Game text 605 is used as a String.Format pattern with iNumber as {0}. A missing key
        // falls back to the bare number, so 3 gives "3".
        if (null == _strOrdinal)
        {
            if (StringData.dicGameText.ContainsKey(605))
            {
                _strOrdinal = StringData.dicGameText[605].GetDesc();
            }
        }
        if (null != _strOrdinal)
        {
            return string.Format(_strOrdinal, iNumber);
        }

        return string.Format("{0}", iNumber);
    }

    public static string GetLeagueName(Defines.E_GAMESTYPE eGameType)
    {
        // Green and yellow cups share text 195, red and purple share 196, and the champion cup
        // uses 197. A missing key comes back as "gn" plus the number.
        switch (eGameType)
        {
            case Defines.E_GAMESTYPE.GREENCUP:
                return GetGameText(195);

            case Defines.E_GAMESTYPE.YELLOWCUP:
                return GetGameText(195);

            case Defines.E_GAMESTYPE.REDCUP:
                return GetGameText(196);

            case Defines.E_GAMESTYPE.PURPLECUP:
                return GetGameText(196);

            case Defines.E_GAMESTYPE.CHAMPION_CUP:
                return GetGameText(197);

            default:
                // Other types look up the script GAMETYPE row by the enum's integer value and pass
                // the result through game text.
                return StringData.GetStringFromGameText(T3Lua.GetString("GAMETYPE", (int)eGameType));
        }
    }

    /// <summary>
    /// League types get a level through text 606, or "name level" when that text is absent.
    /// </summary>
    public static string GetLeagueName(Defines.E_GAMESTYPE eGameType, int iGameLevel)
    {
        // Only AMALG and PROLG get the level; ROOKIELG and every other type use the one-argument
        // name.
        switch (eGameType)
        {
            case Defines.E_GAMESTYPE.AMALG:
            case Defines.E_GAMESTYPE.PROLG:
                if (null == _strLeagueName)
                {
                    if (StringData.dicGameText.ContainsKey(606))
                    {
                        _strLeagueName = StringData.dicGameText[606].GetDesc();
                    }
                }
                if (null != _strLeagueName)
                {
                    // Text 606 gets the base name as {0} and the level as {1}.
                    return string.Format(_strLeagueName, GetLeagueName(eGameType), iGameLevel);
                }
                // Fallback example: a base name "League" with level 2 gives "League 2".
                return string.Format("{0} {1}", GetLeagueName(eGameType), iGameLevel);

            default:
                return GetLeagueName(eGameType);
        }
    }

    /// <summary>
    /// Writes the level-aware league name into the text object found by strObj.
    /// </summary>
    public static void SetLeagueName(string strObj, Defines.E_GAMESTYPE iGameType, int iGameLevel)
    {
        AMisc.SetTextDynamic(strObj, GetLeagueName(iGameType, iGameLevel));
    }

    /// <summary>
    /// Builds the normal and pressed image names by appending str_n and str_p to the shared prefix
    /// str, and passes an empty third image.
    /// </summary>
    public static void LocalizeBtn(GameObject go, string str, string str_n, string str_p)
    {
        T3BaseButton btn = go.GetComponent<T3BaseButton>();
        btn.SetImage(str + str_n, str + str_p, string.Empty);
    }

    /// <summary>
    /// Fills a shop slot. A null item blanks every part. Price text is parsed as a number, so a
    /// non-numeric currency value throws.
    /// </summary>
    public static void SetItem(string str, Defines.STItems stItem, float fScale = 1f)
    {
        if (null != stItem)
        {
            // A missing base object returns early here, before any child is touched.
            GameObject goBase = GameObject.Find(str);
            if (null == goBase)
                return;

            // Only x and y take fScale; z stays at 1.
            goBase.transform.localScale = new Vector3(fScale, fScale, 1f);

            // Emblem, Uniform, Name 정보.
            string strItemName = stItem._strItemName.Trim();

            GameObject goTmp = null;
            exSprite sprTmp = null;
            // Item types 33 and 34 are drawn as emblem and uniform previews instead of a product
            // image.
            if (33 == stItem._iItemType) //emblem
            {
                // Emblem and uniform types both set the base to the bg3 background, from a texture
                // path or from the atlas depending on useAtlas.
                sprTmp = goBase.GetComponent<exSprite>();
                if (!sprTmp.useAtlas)
                {
                    AMisc.SetImage(goBase, "Images/New/ClubInfo/clubinfo_shop_bg3");
                }
                else
                {
                    AMisc.SetAtlasImage(sprTmp, "clubinfo_shop_bg3");
                }

                // The emblem key is "emb" plus _iItemParam1, so for type 33 _iItemParam1 carries
                // the emblem ID.
                AMisc.SetImageByWeb(GameObject.Find(string.Format("{0}/Emblem", str)), string.Format("emb{0}", stItem._iItemParam1), @"Emblem");
                AMisc.SetImage(string.Format("{0}/Uniform1", str), _texTrans);
                AMisc.SetImage(string.Format("{0}/Uniform2", str), _texTrans);
                // name
                AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), strItemName, Color.white);
            }
            else if (34 == stItem._iItemType) //uniform
            {
                // For type 34, _iItemParam1 is a key into dicUniformInfo. An unknown key blanks
                // both uniform images but still sets the background and the name.
                if (SharedData.dicUniformInfo.ContainsKey(stItem._iItemParam1))
                {
                    Defines.STUniformInfo stUniformTmp = SharedData.dicUniformInfo[stItem._iItemParam1];
                    AMisc.SetImageByWeb(GameObject.Find(string.Format("{0}/Uniform1", str)), string.Format("uni{0}", stUniformTmp.iUniformHP), @"uniform");
                    AMisc.SetImageByWeb(GameObject.Find(string.Format("{0}/Uniform2", str)), string.Format("uni{0}", stUniformTmp.iUniformAP), @"uniform");
                }
                else
                {
                    AMisc.SetImage(string.Format("{0}/Uniform1", str), _texTrans);
                    AMisc.SetImage(string.Format("{0}/Uniform2", str), _texTrans);
                }

                sprTmp = goBase.GetComponent<exSprite>();
                if (!sprTmp.useAtlas)
                {
                    AMisc.SetImage(goBase, "Images/New/ClubInfo/clubinfo_shop_bg3");
                }
                else
                {
                    AMisc.SetAtlasImage(sprTmp, "clubinfo_shop_bg3");
                }

                AMisc.SetImage(string.Format("{0}/Emblem", str), _texTrans);
                // name
                AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), strItemName, Color.white);
            }
            else
            {
                // Other types hide the base sprite and show the product image in the Emblem child,
                // sized 210 by 275 at the origin.
                goBase.GetComponent<exSprite>().enabled = false;
                // FindChild returns null when there is no Emblem child, and the chained gameObject
                // access then throws.
                AMisc.SetImageByWeb(goBase.transform.FindChild("Emblem").gameObject, string.Format("item{0}", stItem._iResImageID), @"item");
                goBase.transform.FindChild("Emblem").gameObject.GetComponent<exSprite>().height = 275;
                goBase.transform.FindChild("Emblem").gameObject.GetComponent<exSprite>().width = 210;
                goBase.transform.FindChild("Emblem").transform.localPosition = new Vector3(0, 0, 0);
                AMisc.SetImage(string.Format("{0}/Uniform1", str), _texTrans);
                AMisc.SetImage(string.Format("{0}/Uniform2", str), _texTrans);
                // name
                AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), strItemName, Color.black);
            }

            // Count and Gold are reset before the shop switch, so a slot reused from another item
            // does not keep its old badge or coin.
            goTmp = GameObject.Find(string.Format("{0}/Count", str));
            sprTmp = goTmp.GetComponent<exSprite>();
            if (!sprTmp.useAtlas)
            {
                AMisc.SetImage(string.Format("{0}/Count", str), _texTrans);
            }
            else
            {
                AMisc.SetAtlasImage(sprTmp, "transparence");
            }

            goTmp = GameObject.Find(string.Format("{0}/Gold", str));
            sprTmp = goTmp.GetComponent<exSprite>();
            if (!sprTmp.useAtlas)
            {
                AMisc.SetImage(string.Format("{0}/Gold", str), _texTrans);
            }
            else
            {
                AMisc.SetAtlasImage(sprTmp, "atlas_top_fp");
            }

            // The shop index chooses the price layout and the badges. Any index without a case
            // only clears the name.
            switch (stItem._iShopIndex)
            {
                case 1:
                {
                    // These six item IDs in shop 1 hide their name label.
                    if (stItem._iItemID == 91042 || stItem._iItemID == 91043 || stItem._iItemID == 91044
                        || stItem._iItemID == 91045 || stItem._iItemID == 91047 || stItem._iItemID == 91048
                        )
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Empty);
                    }

                    GameObject goCoin1 = GameObject.Find(string.Format("{0}/Gold", str));
                    goCoin1.transform.localPosition = new Vector3(-72, -105, goCoin1.transform.localPosition.z);
                    GameObject goCost1 = GameObject.Find(string.Format("{0}/dfontGold", str));
                    goCost1.transform.localPosition = new Vector3(82, -108, goCost1.transform.localPosition.z);
                    // Shop 1 hides the coin renderer, so its price text stands alone.
                    goCoin1.renderer.enabled = false;

                    Debug2.Log("setitem _strPurchaseID_android: " + stItem._strPurchaseID_android);
                    // A store product ID of "0" means no platform price; the local price string is
                    // parsed instead.
                    if (stItem._strPurchaseID_android != "0")
                    {
                        // When a store product ID exists, this overwrites _strCurrencyValue on the
                        // shared item with the plugin's plain price and shows the formatted one.
                        stItem._strCurrencyValue = T3LinePlugin.LineGetPrice(stItem._strPurchaseID_android, false);
                        string strComputedValue = T3LinePlugin.LineGetPrice(stItem._strPurchaseID_android, true);
                        AMisc.SetTextDynamic(goCost1, strComputedValue); //int로 파싱하지 못함.

                    }
                    else
                    {
                        // The parsed value is truncated, so "4.99" shows 4 followed by the
                        // currency mark.
                        float fValue = float.Parse(stItem._strCurrencyValue);
                        int iValue = (int)fValue;
                        AMisc.SetTextDynamic(goCost1, string.Format("{0}{1}", iValue, stItem._strCurrencyMark)); // 가격정보
                    }
                    break;
                }
                case 2:
                {
                    GameObject goCoin2 = GameObject.Find(string.Format("{0}/Gold", str));
                    goCoin2.transform.localPosition = new Vector3(-72, -105, goCoin2.transform.localPosition.z);
                    GameObject goCost2 = GameObject.Find(string.Format("{0}/dfontGold", str));
                    goCost2.transform.localPosition = new Vector3(82, -108, goCost2.transform.localPosition.z);

                    // The coin icon follows _iCurrencyType 1 to 4. Any other type leaves the icon
                    // that was set before the switch.
                    sprTmp = goCoin2.GetComponent<exSprite>();
                    if (!sprTmp.useAtlas)
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case 1: AMisc.SetImage(goCoin2, string.Format("home_top_fp")); break;
                            case 2: AMisc.SetImage(goCoin2, string.Format("home_top_dp")); break;
                            case 3: AMisc.SetImage(goCoin2, string.Format("home_top_gb")); break;
                            case 4: AMisc.SetImage(goCoin2, string.Format("home_top_sp")); break;
                        }
                    }
                    else
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case 1: AMisc.SetAtlasImage(sprTmp, "atlas_top_fp"); break;
                            case 2: AMisc.SetAtlasImage(sprTmp, "atlas_top_dp"); break;
                            case 3: AMisc.SetAtlasImage(sprTmp, "atlas_top_gb"); break;
                            case 4: AMisc.SetAtlasImage(sprTmp, "atlas_top_sp"); break;
                        }
                    }

                    // int.Parse needs a whole-number string, and "n0" adds group separators, so
                    // 12000 shows "12,000" under an English culture.
                    AMisc.SetTextDynamic(goCost2, int.Parse(stItem._strCurrencyValue).ToString("n0")); // 가격정보
                    break;
                }

                case 3:
                {
                    GameObject gold = GameObject.Find(string.Format("{0}/Gold", str));
                    gold.transform.localPosition = new Vector3(-65, -98, gold.transform.localPosition.z);

                    GameObject dfont = GameObject.Find(string.Format("{0}/dfontGold", str));
                    dfont.transform.localPosition = new Vector3(75, -101, dfont.transform.localPosition.z);

                    sprTmp = gold.GetComponent<exSprite>();
                    if (!sprTmp.useAtlas)
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case 1: AMisc.SetImage(gold, string.Format("home_top_fp")); break;
                            case 2: AMisc.SetImage(gold, string.Format("home_top_dp")); break;
                            case 3: AMisc.SetImage(gold, string.Format("home_top_gb")); break;
                            case 4: AMisc.SetImage(gold, string.Format("home_top_sp")); break;
                        }
                    }
                    else
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case 1: AMisc.SetAtlasImage(sprTmp, "atlas_top_fp"); break;
                            case 2: AMisc.SetAtlasImage(sprTmp, "atlas_top_dp"); break;
                            case 3: AMisc.SetAtlasImage(sprTmp, "atlas_top_gb"); break;
                            case 4: AMisc.SetAtlasImage(sprTmp, "atlas_top_sp"); break;
                        }
                    }

                    AMisc.SetTextDynamic(dfont, int.Parse(stItem._strCurrencyValue).ToString("n0")); // 가격정보
                    // Shop 3 moves Count to y 15 and gives it a badge only for counts 1, 5, 10 and
                    // 20. Other counts keep the blank image set earlier.
                    GameObject goCnt = GameObject.Find(string.Format("{0}/Count", str));
                    goCnt.transform.localPosition = new Vector3(goCnt.transform.localPosition.x, 15, goCnt.transform.localPosition.z);

                    if (stItem._iItemCount == 1 || stItem._iItemCount == 5 || stItem._iItemCount == 10 || stItem._iItemCount == 20)
                    {
                        sprTmp = goCnt.GetComponent<exSprite>();
                        if (!sprTmp.useAtlas)
                        {
                            AMisc.SetImage(goCnt, string.Format("shop_item_x{0}", stItem._iItemCount));
                        }
                        else
                        {
                            AMisc.SetAtlasImage(sprTmp, string.Format("shop_item_x{0}", stItem._iItemCount));
                        }
                    }
                    break;
                }

                case 4:
                case 6:
                {
                    GameObject gold = GameObject.Find(string.Format("{0}/Gold", str));
                    gold.transform.localPosition = new Vector3(-72, -105, gold.transform.localPosition.z);

                    GameObject dfont = GameObject.Find(string.Format("{0}/dfontGold", str));
                    dfont.transform.localPosition = new Vector3(82, -108, dfont.transform.localPosition.z);

                    sprTmp = gold.GetComponent<exSprite>();
                    if (!sprTmp.useAtlas)
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case 1: AMisc.SetImage(gold, string.Format("home_top_fp")); break;
                            case 2: AMisc.SetImage(gold, string.Format("home_top_dp")); break;
                            case 3: AMisc.SetImage(gold, string.Format("home_top_gb")); break;
                            case 4: AMisc.SetImage(gold, string.Format("home_top_sp")); break;
                        }
                    }
                    else
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case 1: AMisc.SetAtlasImage(sprTmp, "atlas_top_fp"); break;
                            case 2: AMisc.SetAtlasImage(sprTmp, "atlas_top_dp"); break;
                            case 3: AMisc.SetAtlasImage(sprTmp, "atlas_top_gb"); break;
                            case 4: AMisc.SetAtlasImage(sprTmp, "atlas_top_sp"); break;
                        }
                    }

                    AMisc.SetTextDynamic(dfont, int.Parse(stItem._strCurrencyValue).ToString("n0")); // 가격정보
                    // Types 21 and 23 to 26 get a count badge for the listed counts. Type 37 gets
                    // a shop_item_p badge only when _iItemParam1 is 10 or 20.
                    if (stItem._iItemType == 21 || stItem._iItemType == 23
                        || stItem._iItemType == 24 || stItem._iItemType == 25
                        || stItem._iItemType == 26)
                    {
                        GameObject goCnt = GameObject.Find(string.Format("{0}/Count", str));
                        goCnt.transform.localPosition = new Vector3(goCnt.transform.localPosition.x, -30, goCnt.transform.localPosition.z);
                        sprTmp = goCnt.GetComponent<exSprite>();

                        switch (stItem._iItemCount)
                        {
                            case 1: case 3: case 5: case 7: case 10: case 14: case 20: case 30:
                                if (!sprTmp.useAtlas)
                                {
                                    AMisc.SetImage(goCnt, string.Format("shop_item_x{0}", stItem._iItemCount));
                                }
                                else
                                {
                                    AMisc.SetAtlasImage(sprTmp, string.Format("shop_item_x{0}", stItem._iItemCount));
                                }
                                break;
                        }
                    }
                    else if (stItem._iItemType == 37)
                    {
                        GameObject goPoten = GameObject.Find(string.Format("{0}/Count", str));
                        goPoten.transform.localPosition = new Vector3(goPoten.transform.localPosition.x, -30, goPoten.transform.localPosition.z);
                        if (stItem._iItemParam1 == 10 || stItem._iItemParam1 == 20)
                        {
                            sprTmp = goPoten.GetComponent<exSprite>();
                            if (!sprTmp.useAtlas)
                            {
                                AMisc.SetImage(goPoten, string.Format("shop_item_p{0}", stItem._iItemParam1));
                            }
                            else
                            {
                                AMisc.SetAtlasImage(sprTmp, string.Format("shop_item_p{0}", stItem._iItemParam1));
                            }
                        }
                    }
                    break;
                }

                case 5:
                {
                    GameObject gold = GameObject.Find(string.Format("{0}/Gold", str));
                    gold.transform.localPosition = new Vector3(-72, -105, gold.transform.localPosition.z);

                    GameObject dfont = GameObject.Find(string.Format("{0}/dfontGold", str));
                    dfont.transform.localPosition = new Vector3(82, -108, dfont.transform.localPosition.z);

                    sprTmp = gold.GetComponent<exSprite>();
                    if (!sprTmp.useAtlas)
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case 1: AMisc.SetImage(gold, string.Format("home_top_fp")); break;
                            case 2: AMisc.SetImage(gold, string.Format("home_top_dp")); break;
                            case 3: AMisc.SetImage(gold, string.Format("home_top_gb")); break;
                            case 4: AMisc.SetImage(gold, string.Format("home_top_sp")); break;
                        }
                    }
                    else
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case 1: AMisc.SetAtlasImage(sprTmp, "atlas_top_fp"); break;
                            case 2: AMisc.SetAtlasImage(sprTmp, "atlas_top_dp"); break;
                            case 3: AMisc.SetAtlasImage(sprTmp, "atlas_top_gb"); break;
                            case 4: AMisc.SetAtlasImage(sprTmp, "atlas_top_sp"); break;
                        }
                    }

                    AMisc.SetTextDynamic(dfont, int.Parse(stItem._strCurrencyValue).ToString("n0")); // 가격정보
                    // In shop 5, only type 93 gets count badges, and only for counts 1, 5 and 10.
                    if (stItem._iItemType == 93)
                    {
                        GameObject goCnt = GameObject.Find(string.Format("{0}/Count", str));
                        goCnt.transform.localPosition = new Vector3(goCnt.transform.localPosition.x, -20, goCnt.transform.localPosition.z);

                        if (stItem._iItemCount == 1 || stItem._iItemCount == 5 || stItem._iItemCount == 10)
                        {
                            sprTmp = goCnt.GetComponent<exSprite>();
                            if (!sprTmp.useAtlas)
                            {
                                AMisc.SetImage(goCnt, string.Format("shop_item_x{0}", stItem._iItemCount));
                            }
                            else
                            {
                                AMisc.SetAtlasImage(sprTmp, string.Format("shop_item_x{0}", stItem._iItemCount));
                            }
                        }
                    }
                    break;
                }

                case 7:
                    // Shop 7 sets no price and only restyles the name by type. It is cleared for
                    // type 11, scaled 1.1 by 1.3 for types 20 to 29, and scaled 1.75 for the rest.
                    if (stItem._iItemType == 11)
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Empty);
                    }
                    else if (20 <= stItem._iItemType && stItem._iItemType < 30)
                    {
                        GameObject goTmpName = GameObject.Find(string.Format("{0}/dfontItemName", str));

                        AMisc.SetTextDynamic(goTmpName, stItem._strItemName, Color.black);
                        goTmpName.transform.localScale = new Vector3(1.1f, 1.3f, 1f);
                        goTmpName.transform.localPosition = new Vector3(goTmpName.transform.localPosition.x, -95, goTmpName.transform.localPosition.z);
                    }
                    else
                    {
                        GameObject goTmpName = GameObject.Find(string.Format("{0}/dfontItemName", str));
                        if(null != goTmpName)
                        {
                            AMisc.SetTextDynamic(goTmpName, stItem._strItemName, Color.black);
                            goTmpName.transform.localScale = new Vector3(1.75f, 1.75f, 1f);
                            goTmpName.transform.localPosition = new Vector3(goTmpName.transform.localPosition.x, -95, goTmpName.transform.localPosition.z);
                        }
                    }
                    break;
                case 9:
                {
                    // Shop 9 uses the same price layout as shops 4 to 6 but adds no count badge.
                    GameObject gold = GameObject.Find(string.Format("{0}/Gold", str));
                    gold.transform.localPosition = new Vector3(-72, -105, gold.transform.localPosition.z);

                    GameObject dfont = GameObject.Find(string.Format("{0}/dfontGold", str));
                    dfont.transform.localPosition = new Vector3(82, -108, dfont.transform.localPosition.z);

                    sprTmp = gold.GetComponent<exSprite>();
                    if (!sprTmp.useAtlas)
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case 1: AMisc.SetImage(gold, string.Format("home_top_fp")); break;
                            case 2: AMisc.SetImage(gold, string.Format("home_top_dp")); break;
                            case 3: AMisc.SetImage(gold, string.Format("home_top_gb")); break;
                            case 4: AMisc.SetImage(gold, string.Format("home_top_sp")); break;
                        }
                    }
                    else
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case 1: AMisc.SetAtlasImage(sprTmp, "atlas_top_fp"); break;
                            case 2: AMisc.SetAtlasImage(sprTmp, "atlas_top_dp"); break;
                            case 3: AMisc.SetAtlasImage(sprTmp, "atlas_top_gb"); break;
                            case 4: AMisc.SetAtlasImage(sprTmp, "atlas_top_sp"); break;
                        }
                    }

                    AMisc.SetTextDynamic(dfont, int.Parse(stItem._strCurrencyValue).ToString("n0")); // 가격정보
                    break;
                }

                default:
                    AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Empty);
                    break;
            }

            // The Event child is optional. When present, it shows shop_itemevent plus _iSaleType,
            // or a blank image when _iSaleType is 0 or less.
            GameObject goEvent = GameObject.Find(string.Format("{0}/Event", str));
            if (null != goEvent)
            {
                exSprite sprEvent = goEvent.GetComponent<exSprite>();
                if (!sprEvent.useAtlas)
                {
                    if (0 < stItem._iSaleType)
                    {
                        AMisc.SetImage(sprEvent, string.Format("Images/New/Shop/shop_itemevent{0}", stItem._iSaleType));
                    }
                    else
                    {
                        AMisc.SetImage(sprEvent, _texTrans);
                    }
                }
                else
                {
                    if (0 < stItem._iSaleType)
                    {
                        AMisc.SetAtlasImage(sprEvent, string.Format("shop_itemevent{0}", stItem._iSaleType));
                    }
                    else
                    {
                        AMisc.SetAtlasImage(sprEvent, "transparence");
                    }
                }
            }
        }
        else
        {
            // This null-item branch has no null check on the base object, so the slot must exist.
            GameObject goBase = GameObject.Find(str);
            goBase.transform.localScale = new Vector3(fScale, fScale, 1f);

            // Every image part is blanked with _texTrans without checking useAtlas, unlike the
            // non-null branch.
            AMisc.SetImage(goBase, _texTrans);
            AMisc.SetImage(string.Format("{0}/Count", str), _texTrans);
            AMisc.SetImage(string.Format("{0}/Emblem", str), _texTrans);
            AMisc.SetImage(string.Format("{0}/Uniform1", str), _texTrans);
            AMisc.SetImage(string.Format("{0}/Uniform2", str), _texTrans);
            AMisc.SetImage(string.Format("{0}/Gold", str), _texTrans);
            AMisc.SetTextDynamic(string.Format("{0}/dfontGold", str), string.Empty);
            AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Empty);

            GameObject goEvent = GameObject.Find(string.Format("{0}/Event", str));
            if (null != goEvent)
            {
                exSprite sprEvent = goEvent.GetComponent<exSprite>();
                AMisc.SetImage(sprEvent, _texTrans);
            }
        }
    }

    /// <summary>
    /// Writes game text iIndex into font, formatted with args. A missing entry shows "sc" plus the
    /// index, a null table shows "sn" plus the index, and a null font does nothing.
    /// </summary>
    public static void SetGameText(T3DynamicFont font, int iIndex, params object[] args)
    {
        if (null != font)
        {
            if (null != StringData.dicGameText)
            {
                if (StringData.dicGameText.ContainsKey(iIndex))
                {
                    AMisc.SetTextDynamic(font, GetGameText(iIndex, args));
                }
                else
                {
                    AMisc.SetTextDynamic(font, string.Format("sc{0}", iIndex));
                }
            }
            else
            {
                AMisc.SetTextDynamic(font, string.Format("sn{0}", iIndex));
            }
        }
    }

    /// <summary>
    /// Colour overload. It writes the raw description without formatting, so braces in the text
    /// appear as written.
    /// </summary>
    public static void SetGameText(T3DynamicFont font, int iIndex, Color color)
    {
        if (null != font)
        {
            if (null != StringData.dicGameText)
            {
                if (StringData.dicGameText.ContainsKey(iIndex))
                {
                    AMisc.SetTextDynamic(font, StringData.dicGameText[iIndex].GetDesc(), color);
                }
                else
                {
                    AMisc.SetTextDynamic(font, string.Format("sc{0}", iIndex), color);
                }
            }
            else
            {
                AMisc.SetTextDynamic(font, string.Format("sn{0}", iIndex), color);
            }
        }
    }

    /// <summary>
    /// Returns the description and formats it only when args is non-empty. A missing key returns
    /// "gn" plus the index, and a null dicGameText throws here.
    /// </summary>
    public static string GetGameText(int iIndex, params object[] args)
    {
        if (StringData.dicGameText.ContainsKey(iIndex))
        {
            return 0 < args.Length ? string.Format(StringData.dicGameText[iIndex].GetDesc(), args) : StringData.dicGameText[iIndex].GetDesc();
        }

        return string.Format("gn{0}", iIndex);
    }

    /// <summary>
    /// Fills listHighPolygonPlayer from the first tab-separated column of the HighPolygonPlayer
    /// text asset in the data3d bundle.
    /// </summary>
    public static void ReadHighPolygonPlayerTable()
    {
        if (listHighPolygonPlayer.Count > 0) return;

        string strFilePath = "HighPolygonPlayer";

        TextAsset result = null;
        // wwwAssetData3D must already hold a loaded bundle. A null WWW or a null bundle throws
        // before the asset check.
        result = (TextAsset)SharedData.wwwAssetData3D.assetBundle.Load(strFilePath, typeof(TextAsset));
        // A missing asset returns with the list still empty, so a later call tries again.
        if (result == (TextAsset)null)
        {
            return;
        }

        System.IO.StringReader reader = new System.IO.StringReader(result.text);
        string linetext;

        // Lines starting with '/' are comments. An empty line would throw at linetext[0].
        while ((linetext = reader.ReadLine()) != null)
        {
            if (linetext[0] == '/') continue;
            string[] args = linetext.Split('\t');

            // Only column 0 is used. int.Parse throws on non-numeric text, which stops the read
            // with only the earlier lines added.
            int iOriginID = (int)int.Parse(args[0]);

            listHighPolygonPlayer.Add(iOriginID);
        }

        reader.Close();
    }
    /// <summary>
    /// Fills _dicOriginIDTable from the OriginID asset in the data3d bundle: two header lines, then
    /// a license key and an origin ID on each tab-separated line.
    /// </summary>
    public static void ReadOriginIDTable()
    {
        if (_dicOriginIDTable.Count > 0) return;

        string strFilePath = "OriginID";

        TextAsset result = null;
        result = (TextAsset)SharedData.wwwAssetData3D.assetBundle.Load(strFilePath, typeof(TextAsset));
        if (result == (TextAsset)null)
        {
            return;
        }

        System.IO.StringReader reader = new System.IO.StringReader(result.text);
        string linetext;

        // The first two lines are headers and are skipped.
        if ((linetext = reader.ReadLine()) == null)
            return;
        if ((linetext = reader.ReadLine()) == null)
            return;
        while ((linetext = reader.ReadLine()) != null)
        {
            if (linetext[0] == '/') continue;
            string[] args = linetext.Split('\t');

            // Column 0 is the license key and column 1 the origin ID; any further columns are
            // ignored.
            int iKey = (int)int.Parse(args[0]);
            int iOriginID = (int)int.Parse(args[1]);

            // Add throws on a duplicate key partway through, which leaves the table half-filled.
            _dicOriginIDTable.Add(iKey, iOriginID);
        }

        reader.Close();
    }
    /// <summary>
    /// Returns 0 for unknown keys; IsHighPolygonPlayer treats 0 as never high-polygon.
    /// </summary>
    public static int GetOriginID(int nLicenseKey)
    {
        int OriginID = 0;

        // The lookup never throws, so calling this before ReadOriginIDTable returns 0 for every
        // key.
        if (!_dicOriginIDTable.TryGetValue(nLicenseKey, out OriginID))
        {
            return 0;
        }

        return OriginID;
    }
    /// <summary>
    /// Linear search of listHighPolygonPlayer. An ID of 0 or less returns false without scanning,
    /// and every ID returns false while the list is still empty.
    /// </summary>
    public static bool IsHighPolygonPlayer(int nOriginID)
    {
        if (nOriginID <= 0) return false;

        // The ArrayList holds boxed ints, and foreach unboxes each one to int for the comparison.
        foreach (int id in listHighPolygonPlayer)
        {
            if (id == nOriginID) return true;
        }
        return false;
    }
    /// <summary>
    /// Maps a flat field slot to a position type. Unlisted slots give MAX, and the value is cast
    /// through byte.
    /// </summary>
    public static int ConvertPosIndexToPosition(int pos)
    {
        Defines.E_PLAYER_POS_AB pos_ = Defines.E_PLAYER_POS_AB.MAX;
        switch (pos)
        {
            //FW
            case 0: pos_ = Defines.E_PLAYER_POS_AB.RWF; break;
            case 1:
            case 2:
            case 3: pos_ = Defines.E_PLAYER_POS_AB.ST; break;
            case 4: pos_ = Defines.E_PLAYER_POS_AB.LWF; break;
            //MF
            case 5: pos_ = Defines.E_PLAYER_POS_AB.RWM; break;
            case 6:
            case 7:
            case 8: pos_ = Defines.E_PLAYER_POS_AB.CAM; break;
            case 9: pos_ = Defines.E_PLAYER_POS_AB.LWM; break;
            case 10: pos_ = Defines.E_PLAYER_POS_AB.RM; break;
            case 11:
            case 12:
            case 13: pos_ = Defines.E_PLAYER_POS_AB.CM; break;
            case 16:
            case 17:
            case 18: pos_ = Defines.E_PLAYER_POS_AB.CDM; break;
            //DF
            case 21:
            case 22:
            case 23: pos_ = Defines.E_PLAYER_POS_AB.CB; break;
            case 14: pos_ = Defines.E_PLAYER_POS_AB.LM; break;
            case 15: pos_ = Defines.E_PLAYER_POS_AB.RWB; break;
            case 19: pos_ = Defines.E_PLAYER_POS_AB.LWB; break;
            case 20: pos_ = Defines.E_PLAYER_POS_AB.RB; break;
            case 24: pos_ = Defines.E_PLAYER_POS_AB.LB; break;
            //GK
            case 27: pos_ = Defines.E_PLAYER_POS_AB.GK; break;
            default:
                break;
        }
        // Callers get MAX's numeric value for an unlisted slot, the same bound SetPlayerPosition's
        // loop uses.
        return (byte)pos_;
    }
    /// <summary>
    /// Only league game types use the league lineup; all others use the free lineup.
    /// </summary>
    public static Defines.E_LINEUP GetLinupForGame(Defines.E_GAMESTYPE e_gametype)
    {
        // NONE is only the starting value. Every path assigns LEAGUE or FREE, so NONE is never
        // returned.
        Defines.E_LINEUP key = Defines.E_LINEUP.NONE;
        switch (e_gametype)
        {
            // ROOKIELG, AMALG and PROLG map to LEAGUE, which SetFormationIdx pairs with formation
            // 1.
            case Defines.E_GAMESTYPE.ROOKIELG:
            case Defines.E_GAMESTYPE.AMALG:
            case Defines.E_GAMESTYPE.PROLG:
            key = Defines.E_LINEUP.LEAGUE;
            break;
            default:
            key = Defines.E_LINEUP.FREE;
            break;
        }

        return key;
    }
}
