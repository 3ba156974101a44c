/*
 * Drives a popup where the player picks up to two team colors for the current squad, shown in slot
 * 1 and slot 2, from a scrolling list fed by the inner shuttle adapter. InitTeamColor must run
 * first, because it calls Init, which builds the effect dictionaries, the data reference and the
 * adapter that later calls use. SetTeamColor hands the sorted squad players to TeamColorScript and
 * registers CheckTeamColor or CheckTeamColorList as its completion callback. Those callbacks
 * classify and reorder the list entries and keep the per-color player results. Taps on list cells
 * in OnTouchUp fill, replace or clear the slots, keep _dicEffectNext as the summed bonus of both
 * slots, and show the matching players, while slot placement and particle effects run later
 * through Invoke.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using CalvavexVMInterface;

public class SquadTeamColor : PopupScene
{
    public SquadTeamColorPlayer _scrSquadTeamColorPlayer;

    public T3BaseButton _btnBack;
    public T3BaseButton _btnTouchLock;
    public T3BaseButton _btnTeamColor;

    public GameObject _goTeamColor1;
    public T3DynamicFont _dfontTeamColor1;
    public exSprite _sprTeamColor1Rank;
    public T3DynamicFont _dfontTeamColor1Rank;

    public GameObject _goTeamColor2;
    public T3DynamicFont _dfontTeamColor2;
    public exSprite _sprTeamColor2Rank;
    public T3DynamicFont _dfontTeamColor2Rank;

    public T3ListViewShuttleVertical _listView;

    /// <summary>
    /// Replaced by Init on every InitTeamColor call, so list references obtained earlier from
    /// GetListData or GetListGo belong to the previous adapter.
    /// </summary>
    private EfficedentAdapter _adapter;
    private TeamColorData _scrTeamColorData;

    /// <summary>
    /// Squad players sorted in place by _iTeamFormatIdx in SetTeamColor; the same order is used for
    /// the player list sent to TeamColorScript and for the SetCondition and ClearCondition calls in
    /// OnTouchUp.
    /// </summary>
    private List<SquadField.STSquadFieldPlayer> _listSquadFieldPlayer;
    /// <summary>
    /// Per team color index, a bool array taken from TeamColorScript's result; it stays null until
    /// CheckTeamColor or CheckTeamColorList has run, and OnTouchUp calls ContainsKey on it, so a
    /// tap before then throws.
    /// </summary>
    private Dictionary<int, bool[]> _dicTeamColorResult;

    /// <summary>
    /// Slot ids where 0 marks an empty slot; OnTouchUp uses that to decide which slot a new pick
    /// fills, and the slot methods write 0 back whenever an id has no data.
    /// </summary>
    public int _iTeamColor1 = 0;
    public int _iTeamColor2 = 0;

    public string _strTeamColor1        = string.Empty;
    public string _strTeamColor1Rank    = string.Empty;
    public string _strTeamColor2        = string.Empty;
    public string _strTeamColor2Rank    = string.Empty;

    /// <summary>
    /// When true, InitTeamColor copies _dicEffectNext into _dicEffectPrev and then clears it; Init
    /// sets it to true just before that check, so InitTeamColor always takes the snapshot.
    /// </summary>
    private bool _bEffectPrev = false;
    /// <summary>
    /// Summed per-category bonus of both slots; any path that changes a slot must subtract the old
    /// color's bonus before the private SetTeamColor adds the new one, or else call SetEffect to
    /// rebuild it.
    /// </summary>
    public Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicEffectNext;
    public Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicEffectPrev;

    public T3DynamicFont _dfontPopup;
    public T3DynamicFont _dfontChange;

    /// <summary>
    /// Per-slot effect instances; the slot methods pass their current value to EffectTeamcolor,
    /// which destroys it before any new one is spawned.
    /// </summary>
    private GameObject _goEffectTeamColor1;
    private GameObject _goEffectTeamColor2;
    /// <summary>
    /// Cleared by MoveOut and set by MoveIn; while false, EffectTeamcolor still destroys the old
    /// effect but spawns no new one, so delayed Invoke calls that land after MoveOut leave the
    /// slots without effects.
    /// </summary>
    private bool _bEffectOn = true;

    /// <summary>
    /// Lets MoveIn activate the player panel only once after each Init; Init deactivates the panel
    /// and clears this flag.
    /// </summary>
    private bool _bSquadTeamColorPlayerInit = false;

    public GameObject _goListBG;

    /// <summary>
    /// Rebuilds the per-session state and is run by every InitTeamColor call. Both effect
    /// dictionaries get all six categories at zero, which later code relies on because it uses +=
    /// and -= on them without adding keys. _scrTeamColorData and _adapter stay null until this has
    /// run.
    /// </summary>
    private void Init()
    {
        AMiscGame.SetGameText(_dfontChange, 436);
        AMiscGame.SetGameText(_dfontPopup, 442);

        _scrSquadTeamColorPlayer.gameObject.SetActive(false);
        _bSquadTeamColorPlayerInit = false;

        _bEffectPrev = true;

        _dicEffectPrev = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>();
        _dicEffectPrev.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF, 0);
        _dicEffectPrev.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC, 0);
        _dicEffectPrev.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN, 0);
        _dicEffectPrev.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY, 0);
        _dicEffectPrev.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF, 0);
        _dicEffectPrev.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.GK, 0);

        _dicEffectNext = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>();
        _dicEffectNext.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF, 0);
        _dicEffectNext.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC, 0);
        _dicEffectNext.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN, 0);
        _dicEffectNext.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY, 0);
        _dicEffectNext.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF, 0);
        _dicEffectNext.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.GK, 0);

        // Caches the data object from the TeamColorScript singleton; the slot lookups, the result
        // classification and the list entries all go through this one reference.
        _scrTeamColorData    = TeamColorScript.Instance.scrTeamColorData;

        // A fresh adapter per Init; its data arrives later through SetData in CheckTeamColorList,
        // and getCount needs that data before the list view asks for rows.
        _adapter = new EfficedentAdapter();
        _adapter.SetAdapterCompleteDelegate(AdapterCompleteDelegate);
        _listView.SetAdapter(_adapter);
    }

    /// <summary>
    /// Shows the popup: both effect flags go up, the back button and touch lock return to y 0 from
    /// the y 800 that MoveOut gives them, and the list slides to local x -388 over 0.4 s after a
    /// 0.1 s delay.
    /// </summary>
    public void MoveIn()
    {
        _bEffectPrev = true;
        _bEffectOn = true;

        _btnBack.gameObject.SetActive(true);

        _btnBack.gameObject.transform.localPosition = new Vector3(_btnBack.gameObject.transform.localPosition.x, 0, _btnBack.gameObject.transform.localPosition.z);
        _btnTouchLock.gameObject.transform.localPosition = new Vector3(_btnTouchLock.gameObject.transform.localPosition.x, 0, _btnTouchLock.gameObject.transform.localPosition.z);
        
        // The player panel is activated only on the first MoveIn after Init; later calls just run
        // its MoveIn.
        if (false == _bSquadTeamColorPlayerInit)
        {
            _scrSquadTeamColorPlayer.gameObject.SetActive(true); 
            _bSquadTeamColorPlayerInit = true;
        }
        _scrSquadTeamColorPlayer.MoveIn();

        _goListBG.SetActive(true);
        iTween.MoveTo(_listView.gameObject, iTween.Hash("x", -388, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
    }

    public void MoveOut()
    {
        // Clearing this first means any pending InitTeamColor2 or SetTeamColor2 that runs after
        // MoveOut spawns no new slot effects.
        _bEffectOn = false;

        _btnBack.gameObject.transform.localPosition = new Vector3(_btnBack.gameObject.transform.localPosition.x, 800, _btnBack.gameObject.transform.localPosition.z);
        _btnTouchLock.gameObject.transform.localPosition = new Vector3(_btnTouchLock.gameObject.transform.localPosition.x, 800, _btnTouchLock.gameObject.transform.localPosition.z);
        _scrSquadTeamColorPlayer.MoveOut();

        // Slides the list to local x -750, the position paired with -388 in MoveIn, using the same
        // delay, duration and easing.
        iTween.MoveTo(_listView.gameObject, iTween.Hash("x", -750, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
    }

    /// <summary>
    /// Parks both slot objects and the team color button at local x 700; InitTeamColor2 and
    /// SetTeamColor2 later set their world x back to 255 and 485.
    /// </summary>
    public void TeamColorOut()
    {
        _goTeamColor1.transform.localPosition = new Vector3(700, _goTeamColor1.transform.localPosition.y, _goTeamColor1.transform.localPosition.z);
        _goTeamColor2.transform.localPosition = new Vector3(700, _goTeamColor2.transform.localPosition.y, _goTeamColor2.transform.localPosition.z);
        _btnTeamColor.gameObject.transform.localPosition = new Vector3(700, _btnTeamColor.gameObject.transform.localPosition.y, _btnTeamColor.gameObject.transform.localPosition.z);
    }

    /// 해당 팀컬러 팀에 적용하기
    public void InitTeamColor(int iTeamColor1, int iTeamColor2, bool bInit = false )
    {
        // Resets the popup through Init, fills both slots from the sheet list by matching _iIndex,
        // and sums both slots' bonuses into _dicEffectNext. An id with no sheet entry, such as 0,
        // leaves the slot empty with the default label from the TEAMCOLOR text table and no rank.
        // Slot positions and effects follow 2.5 s later in InitTeamColor2. bInit also forces the
        // _dicEffectPrev snapshot, though Init already makes it happen.
        Init();

        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = 0;

        // The label color ends up white on every path: GetTeamColorRankColor ignores the rank and
        // returns white, and the not-found branches set white too.
        Color color = Color.white;

        List<TeamColorData.STTeamColorDataSheet> listDataSheet = _scrTeamColorData.GetTeamColorDataSheet();

        // Find returns null when no sheet has this index, which sends slot 1 to the empty branch.
        TeamColorData.STTeamColorDataSheet stDataSheet = listDataSheet.Find(element => element._iIndex == iTeamColor1);
        if (null != stDataSheet)
        {
            _iTeamColor1 = iTeamColor1;

            _strTeamColor1 = stDataSheet._stTeamColorString._strTitle;
            _strTeamColor1Rank = stDataSheet._strRank;

            color = GetTeamColorRankColor(stDataSheet._strRank);

            // Adds each category value of this color to the running sum; a category absent from
            // the sheet's dictionary keeps its value, while a key outside the six created in Init
            // would throw on the read.
            foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in stDataSheet._dicEffect)
            {
                _dicEffectNext[stEffect.Key] += stEffect.Value;
            }
        }
        else
        {
            _iTeamColor1 = 0;

            _strTeamColor1 = StringData.GetStringFromGameText(T3Lua.GetString("TEAMCOLOR", 1));  //"팀컬러", 
            _strTeamColor1Rank = string.Empty;

            color = Color.white;
        }

        AMisc.SetTextDynamic(_dfontTeamColor1, _strTeamColor1, color);
        // An empty rank falls to SetRank's default case, which clears the letter and dims the
        // badge.
        SetRank(_strTeamColor1Rank, _sprTeamColor1Rank, _dfontTeamColor1Rank);

        TeamColorData.STTeamColorDataSheet stDataSheet2 = listDataSheet.Find(element => element._iIndex == iTeamColor2);
        if (null != stDataSheet2)
        {
            _iTeamColor2 = iTeamColor2;

            _strTeamColor2 = stDataSheet2._stTeamColorString._strTitle;
            _strTeamColor2Rank = stDataSheet2._strRank;

            color = GetTeamColorRankColor(stDataSheet2._strRank);

            foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in stDataSheet2._dicEffect)
                _dicEffectNext[stEffect.Key] += stEffect.Value;
        }
        else
        {
            _iTeamColor2 = 0;

            _strTeamColor2 = StringData.GetStringFromGameText(T3Lua.GetString("TEAMCOLOR", 1)); //"팀컬러";
            _strTeamColor2Rank = string.Empty;

            color = Color.white;
        }

        AMisc.SetTextDynamic(_dfontTeamColor2, _strTeamColor2, color);
        SetRank(_strTeamColor2Rank, _sprTeamColor2Rank, _dfontTeamColor2Rank);

        // Snapshots the combined bonus as the previous values; since Init set _bEffectPrev just
        // above, this runs on every call and clears the flag.
        if (true == _bEffectPrev || true == bInit)
        {
            foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in _dicEffectNext)
                _dicEffectPrev[stEffect.Key] = stEffect.Value;

            _bEffectPrev = false;
        }

        // Invoke finds the method by its name string, so renaming InitTeamColor2 silently stops
        // the delayed placement and effects.
        Invoke("InitTeamColor2", 2.5f);
    }

    /// <summary>
    /// Runs 2.5 s after InitTeamColor: puts both slots at world x 255 and the team color button at
    /// world x 485, then refreshes each slot's effect from its stored id.
    /// </summary>
    private void InitTeamColor2()
    {
        // 위치 초기화 
        _goTeamColor1.transform.position = new Vector3(255, _goTeamColor1.transform.position.y, _goTeamColor1.transform.position.z);
        _goTeamColor2.transform.position = new Vector3(255, _goTeamColor2.transform.position.y, _goTeamColor2.transform.position.z);
        _btnTeamColor.gameObject.transform.position = new Vector3(485, _btnTeamColor.gameObject.transform.position.y, _btnTeamColor.gameObject.transform.position.z);
        // Passes each slot's current effect so EffectTeamcolor can destroy it before deciding
        // whether to spawn a new one.
        EffectTeamcolor(new object[] { _iTeamColor1, _goTeamColor1, _goEffectTeamColor1});
        EffectTeamcolor(new object[] { _iTeamColor2, _goTeamColor2, _goEffectTeamColor2 });
    }

    /// <summary>
    /// Unpacks a boxed slot id, the slot object and that slot's current effect from the array; the
    /// casts throw if the elements have other types. The old effect is destroyed whenever it is not
    /// null, and a new one is spawned only for a non-zero id while _bEffectOn is set. Unity treats
    /// destroyed objects as equal to null, so a field still pointing at a destroyed effect passes
    /// the next null check.
    /// </summary>
    private void EffectTeamcolor( object[] obj )
    {
        int iTeamColor = (int) obj[0];
        GameObject goTeamColor = (GameObject) obj[1];
        GameObject goEffect = (GameObject) obj[2];

        if (null != goEffect)
            DestroyImmediate(goEffect);

        if (0 != iTeamColor && true == _bEffectOn)
        {
            // The new effect is stored back into the _goEffectTeamColor field of its slot so the
            // next call can destroy it.
            goEffect = EffectPlay("Effect/prefab/Etc/C_Teamcolor");
            if (goTeamColor == _goTeamColor1)
                _goEffectTeamColor1 = goEffect;
            else if (goTeamColor == _goTeamColor2)
                _goEffectTeamColor2 = goEffect;
            // The effect, parented to this popup, is placed 112 to the right of and 3 above the
            // slot's local position, with z -100.
            goEffect.transform.localPosition = new Vector3(goTeamColor.transform.localPosition.x + 112, goTeamColor.transform.localPosition.y + 3, -100);
        }
    }

    /// <summary>
    /// Runs after a squad change: sorts the caller's list in place, passes the matching players to
    /// TeamColorScript, and picks CheckTeamColorList when bListRefresh is true (which refills the
    /// list view) or CheckTeamColor otherwise. It then rebuilds _dicEffectNext from the two ids and
    /// places slots and effects after fDelay or at once. InitTeamColor must have run first, since
    /// this writes into _dicEffectNext and uses _scrTeamColorData.
    /// </summary>
    public void SetTeamColor(List<SquadField.STSquadFieldPlayer> listSquadFieldPlayer, Defines.E_LINEUP eLineUp, int iTeamColor1, int iTeamColor2, float fDelay, bool bListRefresh = true )
    {
        _listSquadFieldPlayer = listSquadFieldPlayer;
        // The sort changes the list the caller passed in, and the field keeps a reference to that
        // same list.
        _listSquadFieldPlayer.Sort( (a, b) => { return a._iTeamFormatIdx.CompareTo(b._iTeamFormatIdx); } );

        // Built after the sort, so the player order sent to TeamColorScript matches
        // _listSquadFieldPlayer, which OnTouchUp later passes along with the result arrays.
        TeamColorScript.Instance._listPlayer = GetPlayerList();

        if (true == bListRefresh)
            TeamColorScript.Instance._delegateResultComplate = CheckTeamColorList;
        else
            TeamColorScript.Instance._delegateResultComplate = CheckTeamColor;

        // The callback is assigned before Excute so it is in place whenever the script reports its
        // result.
        TeamColorScript.Instance.Excute();

        // Zeroed before the two slot calls below, which each add their own color's bonus.
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = 0;

        // With bEffect false the slot text and bonus change now, and an existing slot effect is
        // destroyed only when the id has data; the new effect waits for SetTeamColor2.
        SetTeamColor(ref _iTeamColor1, ref _strTeamColor1, ref _strTeamColor1Rank, 
            ref _goTeamColor1, ref _dfontTeamColor1, ref _sprTeamColor1Rank, ref _dfontTeamColor1Rank, ref _goEffectTeamColor1, iTeamColor1, false );

        SetTeamColor(ref _iTeamColor2, ref _strTeamColor2, ref _strTeamColor2Rank,
            ref _goTeamColor2, ref _dfontTeamColor2, ref _sprTeamColor2Rank, ref _dfontTeamColor2Rank, ref _goEffectTeamColor2, iTeamColor2, false);

        // Delays under 0.1 s, including 0 and negative values, run SetTeamColor2 at once instead
        // of through Invoke.
        if( 0.1f <= fDelay )
            Invoke("SetTeamColor2", fDelay);
        else
            SetTeamColor2();
    }

    /// <summary>
    /// Same placement and effect refresh as InitTeamColor2, run after SetTeamColor's delay.
    /// </summary>
    private void SetTeamColor2()
    {
        _goTeamColor1.transform.position = new Vector3(255, _goTeamColor1.transform.position.y, _goTeamColor1.transform.position.z);
        _goTeamColor2.transform.position = new Vector3(255, _goTeamColor2.transform.position.y, _goTeamColor2.transform.position.z);
        _btnTeamColor.gameObject.transform.position = new Vector3(485, _btnTeamColor.gameObject.transform.position.y, _btnTeamColor.gameObject.transform.position.z);
        
        EffectTeamcolor(new object[] { _iTeamColor1, _goTeamColor1, _goEffectTeamColor1 });
        EffectTeamcolor(new object[] { _iTeamColor2, _goTeamColor2, _goEffectTeamColor2 });
    }

    /// <summary>
    /// Loads and instantiates the prefab at strPath from Resources, removes the "(Clone)" suffix
    /// Unity appends to the name, and parents it to this popup while keeping the prefab's own local
    /// position. The animation starts 0.2 s later in EffectCoroutine. If the resource is missing,
    /// Resources.Load returns null and Instantiate throws.
    /// </summary>
    private GameObject EffectPlay(string strPath)
    {
        GameObject goEffect = (GameObject)GameObject.Instantiate(Resources.Load(strPath));
        goEffect.name = goEffect.name.Replace("(Clone)", string.Empty);

        Vector3 vec = goEffect.transform.localPosition;

        T3BaseObject.SetParent(goEffect, this.gameObject, vec);
        StartCoroutine(EffectCoroutine(goEffect));

        return goEffect;
    }

    /// <summary>
    /// Started on this popup, so the coroutine stops if the popup object is deactivated or
    /// destroyed before the 0.2 s wait ends, and the animation then never plays.
    /// </summary>
    private IEnumerator EffectCoroutine( GameObject go )
    {
        yield return new WaitForSeconds(0.2f);
        AMisc.PlayAni(go);
    }

    /// <summary>
    /// Writes one slot through ref parameters so both slots share the code: it looks up the id with
    /// GetTeamColorData, stores id, title and rank, adds the color's bonus to _dicEffectNext, then
    /// updates the label and rank badge. It never subtracts the slot's previous bonus, so callers
    /// must do that first or start from a zeroed sum. A failed lookup, as for an unknown id,
    /// empties the slot and leaves its effect object alone. Nothing happens when dfont is null.
    /// </summary>
    private void SetTeamColor(ref int iTeamColor, ref string strTeamColor, ref string strTeamColorRank,
        ref GameObject goTeamColor, ref T3DynamicFont dfont, ref exSprite sprTeamColorRank, ref T3DynamicFont dfontTeamColorRank, ref GameObject goEffect, int iSelectTeamColor, bool bEffect)
    {
        if(null != dfont )
        {
            Color color = Color.white;

            TeamColorData.STTeamColorData stData = _scrTeamColorData.GetTeamColorData(iSelectTeamColor);
            if ( null != stData )
            {
                iTeamColor = iSelectTeamColor;

                strTeamColor = stData._stTeamColorDataSheet._stTeamColorString._strTitle;
                strTeamColorRank = stData._stTeamColorDataSheet._strRank;

                color = GetTeamColorRankColor(stData._stTeamColorDataSheet._strRank);

                foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in stData._stTeamColorDataSheet._dicEffect)
                {
                    _dicEffectNext[stEffect.Key] += stEffect.Value;
                }
              
                // With bEffect the slot is moved to local x 255 and its effect refreshed right
                // away; otherwise the old effect is destroyed and SetTeamColor2 spawns the new one
                // later.
                if (true == bEffect)
                {
                    goTeamColor.gameObject.transform.localPosition = new Vector3(255, goTeamColor.gameObject.transform.localPosition.y, goTeamColor.gameObject.transform.localPosition.z);
                    // iTeamColor already holds the new id here, because the ref assignment above
                    // wrote straight into the slot field.
                    EffectTeamcolor(new object[] { iTeamColor, goTeamColor, goEffect });
                }
                else
                {
                    if (null != goEffect)
                        DestroyImmediate(goEffect);
                }
            }
            else
            {
                iTeamColor = 0;

                strTeamColor = StringData.GetStringFromGameText(T3Lua.GetString("TEAMCOLOR", 1));  //"팀컬러";
                strTeamColorRank = string.Empty;

                color = Color.white;
            }

            AMisc.SetTextDynamic(dfont, strTeamColor, color);
            SetRank(strTeamColorRank, sprTeamColorRank, dfontTeamColorRank);
        }
    }

    /// <summary>
    /// Returns white for every rank; strRank is not read.
    /// </summary>
    private Color GetTeamColorRankColor( string strRank )
    {
        return Color.white;
    }

    /// <summary>
    /// Rebuilds _dicEffectNext from zero using the two current slot ids, so the result does not
    /// depend on earlier add and subtract steps; ids without data add nothing.
    /// </summary>
    public void SetEffect()
    {
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = 0;
        _dicEffectNext[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = 0;

        TeamColorData.STTeamColorData stData1 = _scrTeamColorData.GetTeamColorData(_iTeamColor1);
        if (null != stData1)
            foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in stData1._stTeamColorDataSheet._dicEffect)
            {
                _dicEffectNext[stEffect.Key] += stEffect.Value;
            }

        TeamColorData.STTeamColorData stData2 = _scrTeamColorData.GetTeamColorData(_iTeamColor2);
        if (null != stData2)
            foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in stData2._stTeamColorDataSheet._dicEffect)
            {
                _dicEffectNext[stEffect.Key] += stEffect.Value;
            }
    }

    /// <summary>
    /// Tag 8881 is a list cell whose button._obj was set to its SquadTeamColorList in SetCell, and
    /// the cast throws if _obj holds another type. The cell's type decides the action: ENABLE fills
    /// or replaces a slot, SELECT empties the slot holding it, and the other types only show the
    /// player matches. Tag 8882 is accepted but does nothing.
    /// </summary>
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch( button.iTag )
        {
            // 팀컬러 선택 
            case 8881:
                {
                    SquadTeamColorList scrSquadTeamColorList = (SquadTeamColorList)button._obj;
                    if ( null != scrSquadTeamColorList )
                    {
                        // iTeamColor starts as the tapped color and ends as the color whose player
                        // matches are shown: for DUPLICATION, DISABLE or a SELECT matching neither
                        // slot it stays the tapped one, otherwise it becomes the changed slot's
                        // id.
                        int iTeamColor = scrSquadTeamColorList._stTeamColorData._iIndex;

                        switch( scrSquadTeamColorList._stTeamColorData._eType)
                        {
                            // Duplicate and disabled entries change no slot; the tap only shows
                            // that color's player matches after the switch.
                            case TeamColorData.E_TEAMCOLOR_DATA_TYPE.DUPLICATION:
                                {
                                }
                                break;
                            case TeamColorData.E_TEAMCOLOR_DATA_TYPE.DISABLE:
                                {

                                }
                                break;
                            case TeamColorData.E_TEAMCOLOR_DATA_TYPE.ENABLE:
                                {
                                    // A new pick goes to the first empty slot. Example: slots 0
                                    // and 0, a tap on 12 gives slot 1 = 12; a later tap on 15
                                    // gives slot 2 = 15.
                                    if (0 == _iTeamColor1)
                                    {
                                        SetTeamColor(ref _iTeamColor1, ref _strTeamColor1, ref _strTeamColor1Rank, 
                                            ref _goTeamColor1, ref _dfontTeamColor1, ref _sprTeamColor1Rank, ref _dfontTeamColor1Rank, ref _goEffectTeamColor1, scrSquadTeamColorList._stTeamColorData._iIndex, true);

                                        iTeamColor = _iTeamColor1;

                                        // Only this cell is marked selected here; the other
                                        // entries keep their types until the next result callback
                                        // or the full re-mark below.
                                        scrSquadTeamColorList._stTeamColorData._eType = TeamColorData.E_TEAMCOLOR_DATA_TYPE.SELECT;
                                        scrSquadTeamColorList.UpdateData();
                                    }
                                    else if(0 == _iTeamColor2)
                                    {
                                        SetTeamColor(ref _iTeamColor2, ref _strTeamColor2, ref _strTeamColor2Rank, 
                                            ref _goTeamColor2, ref _dfontTeamColor2, ref _sprTeamColor2Rank, ref _dfontTeamColor2Rank, ref _goEffectTeamColor2, scrSquadTeamColorList._stTeamColorData._iIndex, true);

                                        iTeamColor = _iTeamColor2;
                                        
                                        scrSquadTeamColorList._stTeamColorData._eType = TeamColorData.E_TEAMCOLOR_DATA_TYPE.SELECT;
                                        scrSquadTeamColorList.UpdateData();
                                    }
                                    else // 기존 배치 된 2번째 팀컬러를 없애고 그 자리에 신규 팀컬러 배치 
                                    {
                                        // Both slots are full, so slot 2's bonus is subtracted and
                                        // the new color takes slot 2 while slot 1 stays. The
                                        // replaced color's cell is not at hand, so every SELECT or
                                        // ENABLE entry is re-marked by whether its index matches
                                        // either slot, and every tracked cell view is redrawn.
                                        TeamColorData.STTeamColorData stData = _scrTeamColorData.GetTeamColorData(_iTeamColor2 );
                                        if( null != stData )
                                            foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in stData._stTeamColorDataSheet._dicEffect)
                                                _dicEffectNext[stEffect.Key] -= stEffect.Value;

                                        SetTeamColor(ref _iTeamColor2, ref _strTeamColor2, ref _strTeamColor2Rank, 
                                            ref _goTeamColor2, ref _dfontTeamColor2, ref _sprTeamColor2Rank, ref _dfontTeamColor2Rank, ref _goEffectTeamColor2, scrSquadTeamColorList._stTeamColorData._iIndex, true);

                                        iTeamColor = _iTeamColor2;

                                        // UI 업데이트 
                                        List<TeamColorData.STTeamColorData> listData = _adapter.GetListData();
                                        for (int shuttleIdx = 0; shuttleIdx < listData.Count; shuttleIdx++)
                                        {
                                            // DUPLICATION and DISABLE entries are skipped, so a
                                            // slot color that was marked DUPLICATION keeps that
                                            // type.
                                            if (TeamColorData.E_TEAMCOLOR_DATA_TYPE.SELECT == listData[shuttleIdx]._eType
                                                || TeamColorData.E_TEAMCOLOR_DATA_TYPE.ENABLE == listData[shuttleIdx]._eType)
                                            {
                                                if (listData[shuttleIdx]._iIndex == _iTeamColor1 || listData[shuttleIdx]._iIndex == _iTeamColor2)
                                                {
                                                    listData[shuttleIdx]._eType = TeamColorData.E_TEAMCOLOR_DATA_TYPE.SELECT;
                                                }
                                                else
                                                {
                                                    listData[shuttleIdx]._eType = TeamColorData.E_TEAMCOLOR_DATA_TYPE.ENABLE;
                                                }
                                            }
                                        }
                                        // Only views created since the adapter's last SetData are
                                        // in this list; a view without SquadTeamColorList would
                                        // throw at UpdateData.
                                        List<GameObject> listGo = _adapter.GetListGo();
                                        for (int shuttleIdx = 0; shuttleIdx < listGo.Count; shuttleIdx++)
                                        {
                                            SquadTeamColorList _scrTeamColorList = listGo[shuttleIdx].GetComponent<SquadTeamColorList>();
                                            _scrTeamColorList.UpdateData();
                                        }
                                    }

                                    // SquadChange(true) is called here and again after the switch,
                                    // so an ENABLE tap calls it twice.
                                    SSquad._this.SquadChange(true);
                                }
                                break;
                            case TeamColorData.E_TEAMCOLOR_DATA_TYPE.SELECT:
                                {
                                    // Deselecting slot 1 while slot 2 is full shifts slot 2 into
                                    // slot 1. Example: slots 12 and 15, tap 12: both bonuses are
                                    // subtracted, slot 1 becomes 15 and adds 15's bonus back, slot
                                    // 2 becomes 0, and iTeamColor ends as 15.
                                    if (_iTeamColor1 == scrSquadTeamColorList._stTeamColorData._iIndex)
                                    {
                                        if (_iTeamColor2 != 0)
                                        {
                                            TeamColorData.STTeamColorData stData = _scrTeamColorData.GetTeamColorData(_iTeamColor1);
                                            if (null != stData)
                                                foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in stData._stTeamColorDataSheet._dicEffect)
                                                    _dicEffectNext[stEffect.Key] -= stEffect.Value;

                                            TeamColorData.STTeamColorData stData2 = _scrTeamColorData.GetTeamColorData(_iTeamColor2);
                                            if (null != stData2)
                                                foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in stData2._stTeamColorDataSheet._dicEffect)
                                                    _dicEffectNext[stEffect.Key] -= stEffect.Value;

                                            // Slot 2's bonus is subtracted before this move;
                                            // SetTeamColor adds it again for slot 1, and the call
                                            // below with 0 adds nothing.
                                            SetTeamColor(ref _iTeamColor1, ref _strTeamColor1, ref _strTeamColor1Rank, 
                                                ref _goTeamColor1, ref _dfontTeamColor1, ref _sprTeamColor1Rank, ref _dfontTeamColor1Rank, ref _goEffectTeamColor1, _iTeamColor2, true);

                                            SetTeamColor(ref _iTeamColor2, ref _strTeamColor2, ref _strTeamColor2Rank, 
                                                ref _goTeamColor2, ref _dfontTeamColor2, ref _sprTeamColor2Rank, ref _dfontTeamColor2Rank, ref _goEffectTeamColor2, 0, true);
                                        }
                                        else
                                        {
                                            TeamColorData.STTeamColorData stData = _scrTeamColorData.GetTeamColorData(_iTeamColor1);
                                            if (null != stData)
                                                foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in stData._stTeamColorDataSheet._dicEffect)
                                                    _dicEffectNext[stEffect.Key] -= stEffect.Value;

                                            SetTeamColor(ref _iTeamColor1, ref _strTeamColor1, ref _strTeamColor1Rank, 
                                                ref _goTeamColor1, ref _dfontTeamColor1, ref _sprTeamColor1Rank, ref _dfontTeamColor1Rank, ref _goEffectTeamColor1, 0, true);
                                        }

                                        // After the change _iTeamColor1 is 0 or the shifted color,
                                        // and that value picks which player matches are shown.
                                        iTeamColor = _iTeamColor1;

                                        // The tapped cell goes back to ENABLE and is redrawn; the
                                        // shifted color's cell keeps SELECT.
                                        scrSquadTeamColorList._stTeamColorData._eType = TeamColorData.E_TEAMCOLOR_DATA_TYPE.ENABLE;
                                        scrSquadTeamColorList.UpdateData();
                                    }
                                    else if (_iTeamColor2 == scrSquadTeamColorList._stTeamColorData._iIndex)
                                    {
                                        // Deselecting slot 2 subtracts its bonus and empties it;
                                        // slot 1 is left as it is.
                                        TeamColorData.STTeamColorData stData = _scrTeamColorData.GetTeamColorData(_iTeamColor2);
                                        if (null != stData)
                                            foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> stEffect in stData._stTeamColorDataSheet._dicEffect)
                                                _dicEffectNext[stEffect.Key] -= stEffect.Value;

                                        SetTeamColor(ref _iTeamColor2, ref _strTeamColor2, ref _strTeamColor2Rank, 
                                            ref _goTeamColor2, ref _dfontTeamColor2, ref _sprTeamColor2Rank, ref _dfontTeamColor2Rank, ref _goEffectTeamColor2, 0, true);

                                        iTeamColor = _iTeamColor2;

                                        scrSquadTeamColorList._stTeamColorData._eType = TeamColorData.E_TEAMCOLOR_DATA_TYPE.ENABLE;
                                        scrSquadTeamColorList.UpdateData();
                                    }
                                }
                                break;
                        }

                        // A color id with no entry in the results clears the player conditions
                        // instead of setting them.
                        if (_dicTeamColorResult.ContainsKey(iTeamColor))
                            _scrSquadTeamColorPlayer.SetCondition(_listSquadFieldPlayer, _dicTeamColorResult[iTeamColor]);
                        else
                            _scrSquadTeamColorPlayer.ClearCondition(_listSquadFieldPlayer);

                        SSquad._this.SquadChange(true);
                    }
                }
                break;
            // 현재 팀 컬러 보기 
            case 8882:
                {
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Given to the adapter in Init as its completion callback; its body is empty, so Complete has
    /// no effect on this popup.
    /// </summary>
    private void AdapterCompleteDelegate()
    {
    }

    /// <summary>
    /// Shuttle adapter for the team color list: it holds the entry list given by SetData, creates
    /// cell objects from one prefab on request, and binds an entry to a cell when the view scrolls
    /// it in. SetData must come before getCount, getShuttleView or getShuttleIn, which use the
    /// lists it creates.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        public delegate void AdapterCompleteDelegate();
        AdapterCompleteDelegate _delAdapterCompleteDelegate = null;

        List<TeamColorData.STTeamColorData> _listData;
        List<GameObject> _listGo;

        public EfficedentAdapter()
        {
        }

        /// 팀컬러에 들어갈 데이터 설정 
        public void SetData(List<TeamColorData.STTeamColorData> listData)
        {
            // The list is kept by reference, so type changes made through GetListData edit the
            // same entries the cells show. The new _listGo drops tracking of cells created before
            // this call.
            _listData = listData;
            _listGo = new List<GameObject>();
        }

        public List<TeamColorData.STTeamColorData> GetListData()
        {
            return _listData;
        }

        public List<GameObject> GetListGo()
        {
            return _listGo;
        }

        /// 팀컬러 리스트 완료 Delegate 설정 
        public void SetAdapterCompleteDelegate(AdapterCompleteDelegate delAdapterCompleteDelegate)
        {
            _delAdapterCompleteDelegate = delAdapterCompleteDelegate;
        }

        /// <summary>
        /// Runs the delegate given to SetAdapterCompleteDelegate, if one was set.
        /// </summary>
        public override void Complete()
        {
            if (null != _delAdapterCompleteDelegate)
                _delAdapterCompleteDelegate();
        }

        public override int getCount()
        {
            return _listData.Count;
        }

        public void OnDestroy()
        {
            // Clears the list in place, which also empties the list CheckTeamColorList passed in,
            // since SetData stored that same object.
            _listData.Clear();
        }

        // Shuttle(다 돌린 개체 수 )
        public override int getShuttleCount()
        {
            return 10;
        }
        // 스크롤 이동시 Shuttle을 몇개씩 이동시킬 것인가 
        public override int getShuttleSeekJump()
        {
            return 1;
        }
        // 스크롤 가로폭
        public override int getShuttleWidth()
        {
            return 200;
        }

        // 아이템 최초 생성 
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            // goProto is passed by ref, so the prefab is loaded from Resources on the first call
            // and reused by later calls that pass the same variable. Each created cell is named by
            // shuttle index and added to _listGo for the redraw loop in OnTouchUp.
            if (null == goProto)
            {
                GameObject go = (GameObject)Resources.Load("prefab/Squad/SquadTeamColorList");
                goProto = go;
            }

            GameObject goAdd = Instantiate(goProto) as GameObject;
            goAdd.name = "Line" + iShuttleIdx;
            _listGo.Add(goAdd);

            return goAdd;
        }

        // 아이템 추가 
        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // iPosition indexes the full entry list, while iShuttleIdx is the reused cell; an
            // iPosition at or past the list end throws.
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
            yield return null;
        }

        // 아이템 빼기 
        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // SetCellNull has an empty body, so a cell scrolled out keeps its last entry and
            // button object until getShuttleIn binds it again.
            SetCellNull(spriteParent);
            yield return null;
        }

        /// <summary>
        /// Binds the entry to the cell's list script and stores that script on the cell's button,
        /// which is how OnTouchUp finds the tapped entry. A cell without SquadTeamColorList throws
        /// at SetData.
        /// </summary>
        void SetCell(exSpriteBase spriteCell, TeamColorData.STTeamColorData stData, int iShuttleIdx)
        {
            SquadTeamColorList scrSquadTeamColorList = spriteCell.GetComponent<SquadTeamColorList>();

            scrSquadTeamColorList.SetData(stData);

            T3BaseButton btnTeamColor = spriteCell.GetComponent<T3BaseButton>();
            if (null != btnTeamColor)
            {
                btnTeamColor._obj = scrSquadTeamColorList;
            }
        }

        void SetCellNull(exSpriteBase spriteCell)
        {

        }
    }

    /// <summary>
    /// Projects each squad player's _stPlayer in the list's current order, which SetTeamColor has
    /// already sorted by _iTeamFormatIdx.
    /// </summary>
    private List<Defines.STPlayer> GetPlayerList()
    {
        return _listSquadFieldPlayer.Select(row => row._stPlayer).ToList();
    }

    /// <summary>
    /// Completion callback used when bListRefresh is false: it classifies and reorders the team
    /// color entries exactly as CheckTeamColorList does, but leaves the adapter alone, so the list
    /// view keeps the data it already has.
    /// </summary>
    private void CheckTeamColor()
    {
        _dicTeamColorResult = TeamColorScript.Instance._dicResultPlayer;
        // Hands the player results and both slot ids to the data object before its entries are
        // read and regrouped below.
        _scrTeamColorData.SeTeamColorResult(_dicTeamColorResult, _iTeamColor1, _iTeamColor2);

        List<TeamColorData.STTeamColorData> listTeamColor = _scrTeamColorData.GetTeamColorData();

        // DISABLE entries take no part in the per-group check and keep their type.
        List<TeamColorData.STTeamColorData> list = listTeamColor.Where(row => row._eType != TeamColorData.E_TEAMCOLOR_DATA_TYPE.DISABLE).ToList();

        Dictionary<int, List<TeamColorData.STTeamColorData>> dicGroupby = new Dictionary<int, List<TeamColorData.STTeamColorData>>();
        for (int i = 0; i < list.Count; i++)
        {
            if (false == dicGroupby.ContainsKey(list[i]._stTeamColorDataSheet._iGroup))
                dicGroupby[list[i]._stTeamColorDataSheet._iGroup] = new List<TeamColorData.STTeamColorData>();

            dicGroupby[list[i]._stTeamColorDataSheet._iGroup].Add(list[i]);
        }

        foreach (KeyValuePair<int, List<TeamColorData.STTeamColorData>> st in dicGroupby)
        {
            // After each group is sorted by _iRankSort, every entry past the first becomes
            // DUPLICATION, so only the lowest _iRankSort per group keeps its type. Example: a
            // group with _iRankSort 2, 5 and 9 keeps 2 and marks 5 and 9; SELECT entries are
            // marked the same way.
            st.Value.Sort((a, b) => { return a._stTeamColorDataSheet._iRankSort.CompareTo(b._stTeamColorDataSheet._iRankSort); });
        }

        // 그룹당 순수 데이터 한개만 가능
        foreach (KeyValuePair<int, List<TeamColorData.STTeamColorData>> st in dicGroupby)
        {
            for( int i = 1; i < st.Value.Count; ++i )
                st.Value[i]._eType = TeamColorData.E_TEAMCOLOR_DATA_TYPE.DUPLICATION;
        }

        // The swapped lambda parameters make this a descending sort by _eType, so higher enum
        // values come first.
        listTeamColor.Sort((b, a) => { return a._eType.CompareTo(b._eType); });

        Dictionary<TeamColorData.E_TEAMCOLOR_DATA_TYPE, List<TeamColorData.STTeamColorData>> dicTeamColorDataType = new Dictionary<TeamColorData.E_TEAMCOLOR_DATA_TYPE, List<TeamColorData.STTeamColorData>>();
        // Buckets the entries by type, creating each bucket when its type first appears in the
        // sorted list.
        for (int i = 0; i < listTeamColor.Count; i++)
        {
            if (dicTeamColorDataType.ContainsKey(listTeamColor[i]._eType))
            {
                dicTeamColorDataType[listTeamColor[i]._eType].Add(listTeamColor[i]);
            }
            else
            {
                dicTeamColorDataType[listTeamColor[i]._eType] = new List<TeamColorData.STTeamColorData>();
                dicTeamColorDataType[listTeamColor[i]._eType].Add(listTeamColor[i]);
            }
        }

        // Clears and refills the list returned by GetTeamColorData in place, giving one run per
        // type, each run ascending by _iRankSort. The runs follow the descending type order only
        // as long as the dictionary enumerates buckets in the order they were added.
        listTeamColor.Clear();

        foreach (KeyValuePair<TeamColorData.E_TEAMCOLOR_DATA_TYPE, List<TeamColorData.STTeamColorData>> st in dicTeamColorDataType)
        {
            st.Value.Sort((a, b) => { return a._stTeamColorDataSheet._iRankSort.CompareTo(b._stTeamColorDataSheet._iRankSort); });

            for (int i = 0; i < st.Value.Count; i++)
                listTeamColor.Add(st.Value[i]);
        }
    }

    /// <summary>
    /// Completion callback used when bListRefresh is true: the same classification and ordering as
    /// CheckTeamColor, followed by giving the reordered list to the adapter and refreshing the list
    /// view. The two bodies match step for step and must be changed together.
    /// </summary>
    private void CheckTeamColorList()
    {
        _dicTeamColorResult = TeamColorScript.Instance._dicResultPlayer;
        _scrTeamColorData.SeTeamColorResult(_dicTeamColorResult, _iTeamColor1, _iTeamColor2);

        List<TeamColorData.STTeamColorData> listTeamColor = _scrTeamColorData.GetTeamColorData();

        List<TeamColorData.STTeamColorData> list = listTeamColor.Where(row => row._eType != TeamColorData.E_TEAMCOLOR_DATA_TYPE.DISABLE).ToList();

        Dictionary<int, List<TeamColorData.STTeamColorData>> dicGroupby = new Dictionary<int, List<TeamColorData.STTeamColorData>>();
        for (int i = 0; i < list.Count; i++)
        {
            if (false == dicGroupby.ContainsKey(list[i]._stTeamColorDataSheet._iGroup))
                dicGroupby[list[i]._stTeamColorDataSheet._iGroup] = new List<TeamColorData.STTeamColorData>();

            dicGroupby[list[i]._stTeamColorDataSheet._iGroup].Add(list[i]);
        }

        foreach (KeyValuePair<int, List<TeamColorData.STTeamColorData>> st in dicGroupby)
        {
            st.Value.Sort((a, b) => { return a._stTeamColorDataSheet._iRankSort.CompareTo(b._stTeamColorDataSheet._iRankSort); });
        }

        // 그룹당 순수 데이터 한개만 가능
        foreach (KeyValuePair<int, List<TeamColorData.STTeamColorData>> st in dicGroupby)
        {
            for (int i = 1; i < st.Value.Count; ++i)
                st.Value[i]._eType = TeamColorData.E_TEAMCOLOR_DATA_TYPE.DUPLICATION;
        }

        listTeamColor.Sort((b, a) => { return a._eType.CompareTo(b._eType); });

        Dictionary<TeamColorData.E_TEAMCOLOR_DATA_TYPE, List<TeamColorData.STTeamColorData>> dicTeamColorDataType = new Dictionary<TeamColorData.E_TEAMCOLOR_DATA_TYPE, List<TeamColorData.STTeamColorData>>();
        for (int i = 0; i < listTeamColor.Count; i++)
        {
            if (dicTeamColorDataType.ContainsKey(listTeamColor[i]._eType))
            {
                dicTeamColorDataType[listTeamColor[i]._eType].Add(listTeamColor[i]);
            }
            else
            {
                dicTeamColorDataType[listTeamColor[i]._eType] = new List<TeamColorData.STTeamColorData>();
                dicTeamColorDataType[listTeamColor[i]._eType].Add(listTeamColor[i]);
            }
        }

        listTeamColor.Clear();

        foreach (KeyValuePair<TeamColorData.E_TEAMCOLOR_DATA_TYPE, List<TeamColorData.STTeamColorData>> st in dicTeamColorDataType)
        {
            st.Value.Sort((a, b) => { return a._stTeamColorDataSheet._iRankSort.CompareTo(b._stTeamColorDataSheet._iRankSort); });

            for (int i = 0; i < st.Value.Count; i++)
                listTeamColor.Add(st.Value[i]);
        }

        // The adapter keeps this same list object, so later in-place edits to its entries appear
        // in the cells once they redraw.
        _adapter.SetData(listTeamColor);
        _adapter.notifyDataSetChanged(true);
    }

    /// <summary>
    /// Shows a rank letter S to F on the badge with a fixed sprite color per letter; B gets black
    /// text on yellow, and every other letter gets white text. Any other value, including the empty
    /// rank of an empty slot, clears the text and sets a half-transparent black badge. The badge is
    /// committed and activated in every case, so it stays visible for an empty slot too.
    /// </summary>
    private void SetRank( string strRank, exSprite sprRank, T3DynamicFont dfontRank)
    {
        switch( strRank )
        {
            case "S":
                AMisc.SetTextDynamic(dfontRank, strRank, Color.white );
                sprRank.color = Color.red; 
                break;
            case "A":
                AMisc.SetTextDynamic(dfontRank, strRank, Color.white);
                sprRank.color = new Color(1f, 0.75f, 0f);
                break;
            case "B":
                AMisc.SetTextDynamic(dfontRank, strRank, Color.black);
                sprRank.color = Color.yellow;
                break;
            case "C":
                AMisc.SetTextDynamic(dfontRank, strRank, Color.white);
                sprRank.color = Color.green;
                break;
            case "D":
                AMisc.SetTextDynamic(dfontRank, strRank, Color.white);
                sprRank.color = Color.blue;
                break;
            case "E":
                AMisc.SetTextDynamic(dfontRank, strRank, Color.white);
                sprRank.color = new Color( 0, 0.125f, 0.375f);
                break;
            case "F":
                AMisc.SetTextDynamic(dfontRank, strRank, Color.white);
                sprRank.color = new Color(0.5f, 0.125f, 0.625f); ;
                break;
            default:
                AMisc.SetTextDynamic(dfontRank, string.Empty );
                sprRank.color = new Color(0, 0, 0, 0.5f);
                break;
        }
        sprRank.Commit();
        sprRank.gameObject.SetActive(true);
    }
}
