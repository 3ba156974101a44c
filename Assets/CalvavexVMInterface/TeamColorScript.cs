/*
 * Runs team-color rule scripts in a native VM and records, for each rule, which of up to 18 lineup
 * slots it picked out. The singleton creates the VM through CalvavexVMDLL. LoadFunction binds C#
 * query methods under the names the scripts call, and LoadScript loads each row of TeamColorData
 * under its _iIndex. During Excute every loaded script runs against _listPlayer. Each lineup query
 * appends an 18-slot match mask to _listTempPlayer, and ResultPlayer then ANDs those masks into
 * _dicResultPlayer under _iCurrentIndex. The expected order is Instance, LoadFunction, LoadScript,
 * assigning _listPlayer, then Excute.
 */
using Defines;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalvavexVMInterface
{
    public class TeamColorScript
    {
        /// <summary>
        /// Signature of the callback that the parameterless Excute invokes once, after every loaded
        /// script has run.
        /// </summary>
        public delegate void ResultComplate();

        /// <summary>
        /// Match masks gathered during the script run in progress, one 18-slot array per query
        /// callback. It is emptied before each run and again by ResultPlayer.
        /// </summary>
        private List<bool[]> _listTempPlayer;

        /// <summary>
        /// Per-rule flags keyed by script index, each a 19-slot array. Slot 0 is set by
        /// ResultTeamColor, and slots 1 to 18 mirror lineup positions 0 to 17 as computed by
        /// ResultPlayer.
        /// </summary>
        public Dictionary<int, bool[]> _dicResultPlayer;

        /// <summary>
        /// Indices whose CalvavexVMDLL.LoadScript call returned true, in sheet order. The
        /// parameterless Excute runs scripts in this order, and ClearResultPlayer makes one result
        /// entry per element.
        /// </summary>
        public List<int> _listLoadScriptIndex;

        public ResultComplate _delegateResultComplate;

        /// <summary>
        /// The single instance, created lazily by Instance. Release does not reset it, so the same
        /// object is returned after a release.
        /// </summary>
        private static TeamColorScript _instance;

        /// <summary>
        /// Native VM handle. IntPtr.Zero means no VM exists, which Init uses to decide whether to
        /// create one.
        /// </summary>
        private IntPtr _vmPtr;

        /// <summary>
        /// Lineup read by every query callback. Position i in this list maps to mask slot i and
        /// result slot i + 1. It must be non-null before any script executes, and Release sets it
        /// to null.
        /// </summary>
        public List<STPlayer> _listPlayer;

        /// <summary>
        /// Key of the rule being executed. ResultTeamColor and ResultPlayer write into
        /// _dicResultPlayer under it, so it has to be set before CalvavexVMDLL.Execute.
        /// </summary>
        private int _iCurrentIndex;

        /// <summary>
        /// Created only in LoadScript. ResetTeamColorData dereferences it, so calling that before
        /// LoadScript throws NullReferenceException.
        /// </summary>
        public TeamColorData scrTeamColorData;

        /// <summary>
        /// Private so that only Instance constructs the object. Collections start empty, and no VM
        /// exists until Init runs.
        /// </summary>
        private TeamColorScript()
        {
            this._listTempPlayer = new List<bool[]>();
            this._dicResultPlayer = new Dictionary<int, bool[]>();
            this._listLoadScriptIndex = new List<int>();
            this._vmPtr = IntPtr.Zero;
        }

        /// <summary>
        /// The first access constructs the object and calls Init, so a VM exists from then on.
        /// After Release, this returns the same object with a zero handle and does not call Init
        /// again; Init has to be called explicitly to get a new VM.
        /// </summary>
        public static TeamColorScript Instance
        {
            get
            {
                if (TeamColorScript._instance == null)
                {
                    TeamColorScript._instance = new TeamColorScript();
                    TeamColorScript._instance.Init();
                }
                return TeamColorScript._instance;
            }
        }

        /// <summary>
        /// A VM is created only when the handle is zero, so repeated calls reuse the existing one.
        /// ClearFn, RemoveScriptAll and LoadGlueFunction still run on it each time, in that order.
        /// </summary>
        public void Init()
        {
            if (this._vmPtr == IntPtr.Zero)
            {
                this._vmPtr = CalvavexVMDLL.Init();
            }
            CalvavexVMDLL.ClearFn(this._vmPtr);
            CalvavexVMDLL.RemoveScriptAll(this._vmPtr);
            CalvavexVMDLL.LoadGlueFunction(this._vmPtr);
        }

        /// <summary>
        /// Empties managed state first, then clears and destroys the native VM. The handle is
        /// zeroed so that a later Init creates a fresh VM instead of reusing a destroyed one.
        /// </summary>
        public void Release()
        {
            this._listPlayer = null;
            this._listLoadScriptIndex.Clear();
            this._dicResultPlayer.Clear();
            this._listTempPlayer.Clear();
            CalvavexVMDLL.ClearFn(this._vmPtr);
            CalvavexVMDLL.RemoveScriptAll(this._vmPtr);
            CalvavexVMDLL.Destroy(this._vmPtr);
            this._vmPtr = IntPtr.Zero;
        }

        /// <summary>
        /// Unity coroutine. Both loads run synchronously on the first step, before the yield.
        /// Functions are registered before scripts are loaded, and the yield only delays the
        /// coroutine's completion by a frame.
        /// </summary>
        public static IEnumerator LoadTeamColorScript()
        {
            TeamColorScript.Instance.LoadFunction();
            TeamColorScript.Instance.LoadScript();
            yield return null;
        }

        public static void ResetTeamColor()
        {
            // Goes through Instance, so the first use also creates the VM. It still needs
            // LoadScript to have run so that scrTeamColorData exists.
            TeamColorScript.Instance.ResetTeamColorData();
        }

        /// <summary>
        /// Reinitialises the data sheet only. Scripts already in the VM and _listLoadScriptIndex
        /// are left as they are.
        /// </summary>
        public void ResetTeamColorData()
        {
            this.scrTeamColorData.ClearTeamColorData();
            this.scrTeamColorData.InitTeamColorData();
        }

        /// <summary>
        /// Rebuilds the data sheet and the loaded-index list on every call.
        /// </summary>
        public void LoadScript()
        {
            this.scrTeamColorData = new TeamColorData();
            this.scrTeamColorData.InitTeamColorData();
            this._listLoadScriptIndex.Clear();
            for (int i = 0; i < this.scrTeamColorData.GetTeamColorDataSheet().Count; i++)
            {
                string strScript = this.scrTeamColorData.GetTeamColorDataSheet()[i]._strScript;
                // Replaces the literal two-character sequence backslash followed by n, not a
                // newline character, with a space. For example, the text a\nb becomes "a b" before
                // it reaches the VM.
                strScript = strScript.Replace("\\n", " ");
                // Each script is registered under the sheet row's _iIndex, not under its loop
                // position.
                bool bLoaded = CalvavexVMDLL.LoadScript(this._vmPtr, this.scrTeamColorData.GetTeamColorDataSheet()[i]._iIndex, strScript);
                // Rows that fail to load are left out of _listLoadScriptIndex, so they never get a
                // result entry and are never executed by the parameterless Excute.
                if (bLoaded)
                {
                    this._listLoadScriptIndex.Add(this.scrTeamColorData.GetTeamColorDataSheet()[i]._iIndex);
                }
            }
        }

        /// <summary>
        /// Gives every loaded index a fresh all-false 19-slot array. If _listLoadScriptIndex holds
        /// the same index twice, Dictionary.Add throws ArgumentException.
        /// </summary>
        public void ClearResultPlayer()
        {
            this._dicResultPlayer.Clear();
            for (int i = 0; i < this._listLoadScriptIndex.Count; i++)
            {
                bool[] array = new bool[19];
                this._dicResultPlayer.Add(this._listLoadScriptIndex[i], array);
            }
        }

        /// <summary>
        /// Resets all results, then runs each loaded script in turn. The bool returned by
        /// CalvavexVMDLL.Execute is not used here.
        /// </summary>
        public void Excute()
        {
            this.ClearResultPlayer();
            for (int i = 0; i < this._listLoadScriptIndex.Count; i++)
            {
                // Drops masks left from an earlier run so that only this script's queries are
                // combined.
                this._listTempPlayer.Clear();
                // Set before Execute because the callbacks fired during execution use this key.
                this._iCurrentIndex = this._listLoadScriptIndex[i];
                CalvavexVMDLL.Execute(this._vmPtr, this._iCurrentIndex);
                // Folds this script's masks into its entry before the next index overwrites
                // _iCurrentIndex.
                this.ResultPlayer();
            }
            // Fired once after every script, including when no script loaded and the loop did
            // nothing.
            if (TeamColorScript._instance._delegateResultComplate != null)
            {
                TeamColorScript._instance._delegateResultComplate();
            }
        }

        /// <summary>
        /// Runs a single script and returns the native result. It does not rebuild
        /// _dicResultPlayer, so iIndex must already be a key there, normally via ClearResultPlayer.
        /// Otherwise the indexer in ResultPlayer throws KeyNotFoundException.
        /// </summary>
        public bool Excute(int iIndex)
        {
            this._listTempPlayer.Clear();
            this._iCurrentIndex = iIndex;
            bool result = CalvavexVMDLL.Execute(this._vmPtr, iIndex);
            this.ResultPlayer();
            return result;
        }

        /// <summary>
        /// Binds 33 C# methods to script-visible names. The generic arguments match each method's
        /// parameter types; for example, the three byte arguments for GetPlayerCountInStatInLineUp
        /// are type, min and max.
        /// </summary>
        public void LoadFunction()
        {
            CalvavexVMDLL.SetFunc<int>(this._vmPtr, "IsPlayerInLineUp", new CallBackFn<int>(this.IsPlayerInLineUp));
            CalvavexVMDLL.SetFunc<int>(this._vmPtr, "IsOriginPlayerInLineUp", new CallBackFn<int>(this.IsOriginPlayerInLineUp));
            CalvavexVMDLL.SetFunc<int>(this._vmPtr, "GetPlayerCostLevelInLineUp", new CallBackFn<int>(this.GetPlayerCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int>(this._vmPtr, "GetPlayerMaxLevelInLineUp", new CallBackFn<int>(this.GetPlayerMaxLevelInLineUp));
            CalvavexVMDLL.SetFunc<int>(this._vmPtr, "GetPlayerNationInLineUp", new CallBackFn<int>(this.GetPlayerNationInLineUp));
            CalvavexVMDLL.SetFunc<int, byte>(this._vmPtr, "GetPlayerCountInClubInLineUp", new CallBackFn<int, byte>(this.GetPlayerCountInClubInLineUp));
            CalvavexVMDLL.SetFunc<int>(this._vmPtr, "GetPlayerCountInNationInLineUp", new CallBackFn<int>(this.GetPlayerCountInNationInLineUp));
            CalvavexVMDLL.SetFunc<byte, byte>(this._vmPtr, "GetPlayerCountInAgeInLineUp", new CallBackFn<byte, byte>(this.GetPlayerCountInAgeInLineUp));
            CalvavexVMDLL.SetFunc<byte, byte>(this._vmPtr, "GetPlayerCountInHeightInLineUp", new CallBackFn<byte, byte>(this.GetPlayerCountInHeightInLineUp));
            CalvavexVMDLL.SetFunc<byte, byte>(this._vmPtr, "GetPlayerCountInWeightInLineUp", new CallBackFn<byte, byte>(this.GetPlayerCountInWeightInLineUp));
            CalvavexVMDLL.SetFunc<byte, byte>(this._vmPtr, "GetPlayerCountInCostLevelInLineUp", new CallBackFn<byte, byte>(this.GetPlayerCountInCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<byte, byte>(this._vmPtr, "GetPlayerCountInMaxLevelInLineUp", new CallBackFn<byte, byte>(this.GetPlayerCountInMaxLevelInLineUp));
            CalvavexVMDLL.SetFunc<byte, byte, byte>(this._vmPtr, "GetPlayerCountInStatInLineUp", new CallBackFn<byte, byte, byte>(this.GetPlayerCountInStatInLineUp));
            CalvavexVMDLL.SetFunc<int, byte>(this._vmPtr, "GetPlayerCountInNationAndPosInLineUp", new CallBackFn<int, byte>(this.GetPlayerCountInNationAndPosInLineUp));
            CalvavexVMDLL.SetFunc<int>(this._vmPtr, "GetPlayerCountCardgradeInLineUp", new CallBackFn<int>(this.GetPlayerCountCardgradeInLineUp));
            CalvavexVMDLL.SetFunc<int>(this._vmPtr, "GetPlayerNationality", new CallBackFn<int>(this.GetPlayerNationality));
            CalvavexVMDLL.SetFunc<int>(this._vmPtr, "GetPlayerCountInNationality", new CallBackFn<int>(this.GetPlayerCountInNationality));
            CalvavexVMDLL.SetFunc<int>(this._vmPtr, "GetPlayerCountInNationalityInLineUp", new CallBackFn<int>(this.GetPlayerCountInNationalityInLineUp));
            CalvavexVMDLL.SetFunc<int, byte, byte>(this._vmPtr, "GetPlayerCountInNationAndCostLevelInLineUp", new CallBackFn<int, byte, byte>(this.GetPlayerCountInNationAndCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int, byte, byte>(this._vmPtr, "GetPlayerCountInNationAndMaxCostLevelInLineUp", new CallBackFn<int, byte, byte>(this.GetPlayerCountInNationAndMaxCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int, byte, byte>(this._vmPtr, "GetPlayerCountInNationalityAndCostLevelInLineUp", new CallBackFn<int, byte, byte>(this.GetPlayerCountInNationalityAndCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int, byte, byte>(this._vmPtr, "GetPlayerCountInNationalityAndMaxCostLevelInLineUp", new CallBackFn<int, byte, byte>(this.GetPlayerCountInNationalityAndMaxCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int, byte, byte>(this._vmPtr, "GetPlayerCountInNationAndHeightInLineUp", new CallBackFn<int, byte, byte>(this.GetPlayerCountInNationAndHeightInLineUp));
            CalvavexVMDLL.SetFunc<int, byte, byte>(this._vmPtr, "GetPlayerCountInNationAndWeightInLineUp", new CallBackFn<int, byte, byte>(this.GetPlayerCountInNationAndWeightInLineUp));
            CalvavexVMDLL.SetFunc<int, int>(this._vmPtr, "GetPlayerCountInNationAndNationalityInLineUp", new CallBackFn<int, int>(this.GetPlayerCountInNationAndNationalityInLineUp));
            CalvavexVMDLL.SetFunc<int, byte, byte, byte, byte>(this._vmPtr, "GetPlayerCountInNationAndHeightAndMaxCostLevelInLineUp", new CallBackFn<int, byte, byte, byte, byte>(this.GetPlayerCountInNationAndHeightAndMaxCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int, byte, byte, byte, byte>(this._vmPtr, "GetPlayerCountInNationAndWeightAndMaxCostLevelInLineUp", new CallBackFn<int, byte, byte, byte, byte>(this.GetPlayerCountInNationAndWeightAndMaxCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int, int, byte, byte>(this._vmPtr, "GetPlayerCountInNationAndNationalityAndMaxCostLevelInLineUp", new CallBackFn<int, int, byte, byte>(this.GetPlayerCountInNationAndNationalityAndMaxCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int, byte, byte, byte, byte>(this._vmPtr, "GetPlayerCountInNationAndHeightAndCostLevelInLineUp", new CallBackFn<int, byte, byte, byte, byte>(this.GetPlayerCountInNationAndHeightAndCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int, byte, byte, byte, byte>(this._vmPtr, "GetPlayerCountInNationAndWeightAndCostLevelInLineUp", new CallBackFn<int, byte, byte, byte, byte>(this.GetPlayerCountInNationAndWeightAndCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int, int, byte, byte>(this._vmPtr, "GetPlayerCountInNationAndNationalityAndCostLevelInLineUp", new CallBackFn<int, int, byte, byte>(this.GetPlayerCountInNationAndNationalityAndCostLevelInLineUp));
            CalvavexVMDLL.SetFunc<int, int, int, int, int>(this._vmPtr, "AddEffect", new CallBackFn<int, int, int, int, int>(this.AddEffect));
            CalvavexVMDLL.SetFunc(this._vmPtr, "ResultTeamColor", new CallBackFn(this.ResultTeamColor));
        }

        /// <summary>
        /// Counts lineup entries whose iLicenseNumber equals the argument and marks them in a new
        /// mask. For example, licenses [5, 7, 5] with argument 5 give mask [T, F, T, F…] and return
        /// 2. Slots past _listPlayer.Count stay false.
        /// </summary>
        private int IsPlayerInLineUp(int iPlayerLicenseNumber)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                // Entries with license number 100001 or 100002 are never marked, even if the
                // argument equals that number. Every lineup query below applies the same
                // exclusion.
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if (TeamColorScript._instance._listPlayer[i].iLicenseNumber == iPlayerLicenseNumber)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            // The mask is recorded even when nothing matched, and an all-false mask makes every
            // slot false in ResultPlayer.
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Same as IsPlayerInLineUp, but matches on iOriginID and returns how many entries share
        /// it.
        /// </summary>
        private int IsOriginPlayerInLineUp(int iPlayerOriginNumber)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if (TeamColorScript._instance._listPlayer[i].iOriginID == iPlayerOriginNumber)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Returns the iCostLevel of a matching entry, and marks every match. If several entries
        /// match, the last one's level wins; if none match, the result is 0.
        /// </summary>
        private int GetPlayerCostLevelInLineUp(int iPlayerLicenseNumber)
        {
            bool[] array = new bool[18];
            int iCostLevel = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if (TeamColorScript._instance._listPlayer[i].iLicenseNumber == iPlayerLicenseNumber)
                {
                    array[i] = true;
                    iCostLevel = (int)TeamColorScript._instance._listPlayer[i].iCostLevel;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return iCostLevel;
        }

        /// <summary>
        /// Like GetPlayerCostLevelInLineUp, but returns iMaxCostLevel. The last match wins, and 0
        /// is returned when nothing matches.
        /// </summary>
        private int GetPlayerMaxLevelInLineUp(int iPlayerLicenseNumber)
        {
            bool[] array = new bool[18];
            int iMaxCostLevel = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if (TeamColorScript._instance._listPlayer[i].iLicenseNumber == iPlayerLicenseNumber)
                {
                    array[i] = true;
                    iMaxCostLevel = (int)TeamColorScript._instance._listPlayer[i].iMaxCostLevel;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return iMaxCostLevel;
        }

        /// <summary>
        /// Returns the matching entry's ePlayerNationID as an int, or 0 when the license is absent.
        /// </summary>
        private int GetPlayerNationInLineUp(int iPlayerLicenseNumber)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if (TeamColorScript._instance._listPlayer[i].iLicenseNumber == iPlayerLicenseNumber)
                {
                    array[i] = true;
                    result = (int)TeamColorScript._instance._listPlayer[i].ePlayerNationID;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// An entry counts only when both its nation and byPlayingClubID match. For example,
        /// arguments (3, 12) count entries whose nation is 3 and whose club is 12.
        /// </summary>
        private int GetPlayerCountInClubInLineUp(int iPlayingNation, byte byClubID)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].ePlayerNationID == iPlayingNation && TeamColorScript._instance._listPlayer[i].byPlayingClubID == byClubID)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Counts and marks every entry whose ePlayerNationID equals iNationID.
        /// </summary>
        private int GetPlayerCountInNationInLineUp(int iNationID)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].ePlayerNationID == iNationID)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Both bounds are inclusive, so 20 and 23 count ages 20, 21, 22 and 23. A minimum above
        /// the maximum matches nothing. Byte arguments limit the bounds to 0 to 255.
        /// </summary>
        private int GetPlayerCountInAgeInLineUp(byte byMinAge, byte byMaxAge)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].iAge >= (int)byMinAge && (int)TeamColorScript._instance._listPlayer[i].iAge <= (int)byMaxAge)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Inclusive height range, checked the same way as the age range.
        /// </summary>
        private int GetPlayerCountInHeightInLineUp(byte byMinHight, byte byMaxHight)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].iHeight >= (int)byMinHight && (int)TeamColorScript._instance._listPlayer[i].iHeight <= (int)byMaxHight)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Inclusive weight range, with the same bound rules as the age range.
        /// </summary>
        private int GetPlayerCountInWeightInLineUp(byte byMinWeight, byte byMaxWeight)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].iWeight >= (int)byMinWeight && (int)TeamColorScript._instance._listPlayer[i].iWeight <= (int)byMaxWeight)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Inclusive iCostLevel range. A minimum and maximum that are equal select exactly one
        /// level.
        /// </summary>
        private int GetPlayerCountInCostLevelInLineUp(byte byMinCost, byte byMaxCost)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].iCostLevel >= (int)byMinCost && (int)TeamColorScript._instance._listPlayer[i].iCostLevel <= (int)byMaxCost)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Inclusive range on iMaxCostLevel rather than iCostLevel.
        /// </summary>
        private int GetPlayerCountInMaxLevelInLineUp(byte byMinMaxLevel, byte byMaxMaxLevel)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].iMaxCostLevel >= (int)byMinMaxLevel && (int)TeamColorScript._instance._listPlayer[i].iMaxCostLevel <= (int)byMaxMaxLevel)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// byStatType is cast straight to E_PLAYER_AB_TYPE_CATEGORY and passed to
        /// GetAbCategoryValue, which is called twice per entry, once for each bound. Both bounds
        /// are inclusive.
        /// </summary>
        private int GetPlayerCountInStatInLineUp(byte byStatType, byte byMinStat, byte byMaxStat)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].GetAbCategoryValue((E_PLAYER_AB_TYPE_CATEGORY)byStatType) >= (int)byMinStat && (int)TeamColorScript._instance._listPlayer[i].GetAbCategoryValue((E_PLAYER_AB_TYPE_CATEGORY)byStatType) <= (int)byMaxStat)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Counts entries of the given nation whose GetPosAbCategory equals byPos - 1 as a byte, so
        /// the script's position is one-based. For example, byPos 3 compares against category 2,
        /// and byPos 0 wraps to 255.
        /// </summary>
        private int GetPlayerCountInNationAndPosInLineUp(int iNationID, byte byPos)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].ePlayerNationID == iNationID && (byte)TeamColorScript._instance._listPlayer[i].GetPosAbCategory() == (byte)(byPos - 1))
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Returns the matching entry's iNationality. The last match wins, and 0 is returned when
        /// the license is absent.
        /// </summary>
        private int GetPlayerNationality(int iPlayerLicenseNumber)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if (TeamColorScript._instance._listPlayer[i].iLicenseNumber == iPlayerLicenseNumber)
                {
                    array[i] = true;
                    result = TeamColorScript._instance._listPlayer[i].iNationality;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// iNationality is cast to byte before it is compared with the int argument. Arguments
        /// outside 0 to 255 therefore never match, and a stored 256 compares as 0.
        /// </summary>
        private int GetPlayerCountInNationality(int iNationality)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((byte)TeamColorScript._instance._listPlayer[i].iNationality == iNationality)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Applies exactly the same byte-cast nationality test as GetPlayerCountInNationality.
        /// </summary>
        private int GetPlayerCountInNationalityInLineUp(int iNationality)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((byte)TeamColorScript._instance._listPlayer[i].iNationality == iNationality)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Needs a matching ePlayerNationID and an iCostLevel, cast to byte, within the inclusive
        /// range.
        /// </summary>
        private int GetPlayerCountInNationAndCostLevelInLineUp(int iNationID, byte byMinCost, byte byMaxCost)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].ePlayerNationID == iNationID && (byte)TeamColorScript._instance._listPlayer[i].iCostLevel >= byMinCost && (byte)TeamColorScript._instance._listPlayer[i].iCostLevel <= byMaxCost)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Same as the nation and cost-level count, but tests iMaxCostLevel.
        /// </summary>
        private int GetPlayerCountInNationAndMaxCostLevelInLineUp(int iNationID, byte byMinCost, byte byMaxCost)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].ePlayerNationID == iNationID && (byte)TeamColorScript._instance._listPlayer[i].iMaxCostLevel >= byMinCost && (byte)TeamColorScript._instance._listPlayer[i].iMaxCostLevel <= byMaxCost)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Compares ePlayerCardGrade, as an int, with the argument, and writes a log line through
        /// Debug2.Log for each match.
        /// </summary>
        private int GetPlayerCountCardgradeInLineUp(int iCardGrade)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].ePlayerCardGrade == iCardGrade)
                {
                    Debug2.Log("-----------------------------" + iCardGrade);
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Despite the parameter name, iNationID is compared with iNationality, not
        /// ePlayerNationID, together with an inclusive cost-level range.
        /// </summary>
        private int GetPlayerCountInNationalityAndCostLevelInLineUp(int iNationID, byte byMinCost, byte byMaxCost)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].iNationality == iNationID && (byte)TeamColorScript._instance._listPlayer[i].iCostLevel >= byMinCost && (byte)TeamColorScript._instance._listPlayer[i].iCostLevel <= byMaxCost)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Nationality test as above, combined with an inclusive iMaxCostLevel range.
        /// </summary>
        private int GetPlayerCountInNationalityAndMaxCostLevelInLineUp(int iNationID, byte byMinCost, byte byMaxCost)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].iNationality == iNationID && (byte)TeamColorScript._instance._listPlayer[i].iMaxCostLevel >= byMinCost && (byte)TeamColorScript._instance._listPlayer[i].iMaxCostLevel <= byMaxCost)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        /// <summary>
        /// Nation must match, and iHeight must lie in the inclusive range, with byMinHeight written
        /// on the left side of the comparison.
        /// </summary>
        private int GetPlayerCountInNationAndHeightInLineUp(int iNationID, byte byMinHeight, byte byMaxHeight)
        {
            bool[] array = new bool[18];
            int result = 0;
            for (int i = 0; i < this._listPlayer.Count; i++)
            {
                if (this._listPlayer[i].iLicenseNumber == 100001 || this._listPlayer[i].iLicenseNumber == 100002)
                {
                    array[i] = false;
                }
                else if ((int)TeamColorScript._instance._listPlayer[i].ePlayerNationID == iNationID && (int)byMinHeight <= (int)TeamColorScript._instance._listPlayer[i].iHeight && (int)TeamColorScript._instance._listPlayer[i].iHeight <= (int)byMaxHeight)
                {
                    array[i] = true;
                    result++;
                }
                else
                {
                    array[i] = false;
                }
            }
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        private int GetPlayerCountInNationAndWeightInLineUp(int iNationID, byte byMinWeight, byte byMaxWeight)
        {
            bool[] array = new bool[18];
            int result = 0;
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        private int GetPlayerCountInNationAndNationalityInLineUp(int iNationID, int iNationality)
        {
            bool[] array = new bool[18];
            int result = 0;
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        private int GetPlayerCountInNationAndHeightAndMaxCostLevelInLineUp(int iNationID, byte byMinHeight, byte byMaxHeight, byte byMinMaxCostLevel, byte byMaxMaxCostLevel)
        {
            bool[] array = new bool[18];
            int result = 0;
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        private int GetPlayerCountInNationAndWeightAndMaxCostLevelInLineUp(int iNationID, byte byMinWeight, byte byMaxWeight, byte byMinMaxCostLevel, byte byMaxMaxCostLevel)
        {
            bool[] array = new bool[18];
            int result = 0;
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        private int GetPlayerCountInNationAndNationalityAndMaxCostLevelInLineUp(int iNationID, int iNationality, byte byMinMaxCostLevel, byte byMaxMaxCostLevel)
        {
            bool[] array = new bool[18];
            int result = 0;
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        private int GetPlayerCountInNationAndHeightAndCostLevelInLineUp(int iNationID, byte byMinHeight, byte byMaxHeight, byte byMinCostLevel, byte byMaxCostLevel)
        {
            bool[] array = new bool[18];
            int result = 0;
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        private int GetPlayerCountInNationAndWeightAndCostLevelInLineUp(int iNationID, byte byMinWeight, byte byMaxWeight, byte byMinCostLevel, byte byMaxCostLevel)
        {
            bool[] array = new bool[18];
            int result = 0;
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        private int GetPlayerCountInNationAndNationalityAndCostLevelInLineUp(int iNationID, int iNationality, byte byMinCostLevel, byte byMaxCostLevel)
        {
            bool[] array = new bool[18];
            int result = 0;
            TeamColorScript._instance._listTempPlayer.Add(array);
            return result;
        }

        private int AddEffect(int p1, int p2, int p3, int p4, int p5)
        {
            return 1;
        }

        /// <summary>
        /// Marks slot 0 of the current rule's result array and adds no mask. The key _iCurrentIndex
        /// must already exist in _dicResultPlayer. A script that never calls this leaves slot 0 at
        /// the false set by ClearResultPlayer.
        /// </summary>
        private int ResultTeamColor()
        {
            TeamColorScript._instance._dicResultPlayer[TeamColorScript._instance._iCurrentIndex][0] = true;
            return 1;
        }

        /// <summary>
        /// Folds the masks gathered during one script run into the current rule's player flags. It
        /// must run after CalvavexVMDLL.Execute and before _iCurrentIndex changes.
        /// </summary>
        public int ResultPlayer()
        {
            // Result slot i + 1 becomes true only if every recorded mask marks lineup slot i. For
            // example, masks [T, T, F…] and [T, F, F…] set slot 1 true and slots 2 onward false.
            // When no mask was recorded, the inner loop does not run, and all 18 slots become
            // true.
            for (int i = 0; i < 18; i++)
            {
                bool bAllMarked = true;
                for (int j = 0; j < TeamColorScript._instance._listTempPlayer.Count; j++)
                {
                    if (!TeamColorScript._instance._listTempPlayer[j][i])
                    {
                        bAllMarked = false;
                        break;
                    }
                }
                TeamColorScript._instance._dicResultPlayer[TeamColorScript._instance._iCurrentIndex][i + 1] = bAllMarked;
            }
            // Emptied here so that the next script run starts with no masks. The return value is
            // always 1.
            TeamColorScript._instance._listTempPlayer.Clear();
            return 1;
        }
    }
}
