/*
 * Runs the team-creation step in which the user picks one player pack from a horizontally
 * scrolling list of pack images. SetPlayerPack copies the caller's packs into a list that the
 * nested adapter is handed when Visible runs on the intro step. The chosen pack lives in
 * STeamCreate._this._stPlayerPackSelect, which both the adapter's cell binding and OnTouchUp read;
 * an _iIndex of -1 there means nothing is chosen. Touch handling and per-frame work only run while
 * the shared page is 3.
 */
using Defines;
using System.Collections.Generic;
using UnityEngine;

public class TCP3 : PopupScene
{
    /// <summary>
    /// Binds packs to eight recycled cells, 440 units apart at half scale, named Line0 to Line7 so
    /// paths under P3/List/Scroll can reach them.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        private List<STPlayerPack> _listData;

        public EfficedentAdapter()
        {
        }

        public void SetData(List<STPlayerPack> listData)
        {
            this._listData = listData;
        }

        public List<STPlayerPack> GetData()
        {
            return this._listData;
        }

        public override int getCount()
        {
            return this._listData.Count;
        }

        public override int getShuttleCount()
        {
            return 8;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 440;
        }

        public override Vector3 getScaleDefault()
        {
            return new Vector3(0.5f, 0.5f, 1f);
        }

        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                // Loaded only the first time, through the ref slot.
                goProto = (Resources.Load("prefab/Cell/CardSoccerPack") as GameObject);
            }
            GameObject gameObject = Object.Instantiate(goProto) as GameObject;
            gameObject.name = "Line" + iShuttleIdx;
            return gameObject;
        }

        public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            AMisc.SetVisibleEx(spriteParent, true);
            this.SetCell(spriteParent, this._listData[iPosition], iShuttleIdx);
            yield return null;
        }

        public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Unlike the player list, these cells are hidden by visibility rather than moved
            // off-screen.
            AMisc.SetVisibleEx(spriteParent, false);
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, STPlayerPack stPlayerPackSelect, int iShuttleIdx)
        {
            T3BaseButton component = spriteCell.GetComponent<T3BaseButton>();
            if (null != component)
            {
                // OnTouchUp reads this back as the tapped pack.
                component._obj = stPlayerPackSelect;
            }
            // The pack art is chosen by the pack's nation value and fetched into the cell.
            AMisc.SetImageByWeb(GameObject.Find("P3/List/Scroll/" + spriteCell.name), string.Format("pack{0}", stPlayerPackSelect._sNation), "playerpack");
            // Matching on _iIndex marks the stored choice's border whenever its cell is bound into
            // view; the check mark is never shown.
            if (STeamCreate._this._stPlayerPackSelect._iIndex == stPlayerPackSelect._iIndex)
            {
                AMisc.SetVisible("P3/List/Scroll/" + spriteCell.name + "/Select/Border", true);
                AMisc.SetVisible("P3/List/Scroll/" + spriteCell.name + "/Select/Check", false);
            }
            else
            {
                AMisc.SetVisible("P3/List/Scroll/" + spriteCell.name + "/Select/Border", false);
                AMisc.SetVisible("P3/List/Scroll/" + spriteCell.name + "/Select/Check", false);
            }
        }

        /// <summary>
        /// Linear search by _iIndex; an unknown pack scrolls to position 0.
        /// </summary>
        public void MoveToCell(STPlayerPack stPlayerPackSelect)
        {
            int iPosition = 0;
            for (int i = 0; i < this._listData.Count; i++)
            {
                if (this._listData[i]._iIndex == stPlayerPackSelect._iIndex)
                {
                    iPosition = i;
                    break;
                }
            }
            this.GetScrollView().SetPosition(iPosition);
        }
    }

    private GameObject _goP3;

    public T3CoverFlowHorizon _listView;

    private TCP3.EfficedentAdapter _adapter;

    private List<STPlayerPack> _listPlayerPack;

    /// <summary>
    /// Path of the cell whose border the last tap turned on, so the next tap can turn it off; null
    /// until the first tap.
    /// </summary>
    private string _strPrev;

    /// <summary>
    /// Same stepping as the player page: 2 shows the intro popup, 1 slides the list in, 0 shows it.
    /// </summary>
    private int _iPageSub = 2;

    public override void Start()
    {
        this._listPlayerPack = new List<STPlayerPack>();
        this._goP3 = GameObject.Find("P3");
        this._adapter = new TCP3.EfficedentAdapter();
        this._listView = GameObject.Find("P3/List").GetComponent<T3CoverFlowHorizon>();
        this._listView.SetAdapter(this._adapter);
    }

    public override void Update()
    {
        if (STeamCreate._this._iPage != 3)
        {
            return;
        }
        base.Update();
    }

    public void Visible()
    {
        switch (this._iPageSub)
        {
            case 0:
            case 1:
            {
                // An _iIndex of -1 means no pack is chosen yet, so the bottom bar's second flag
                // stays off.
                if (STeamCreate._this._stPlayerPackSelect._iIndex == -1)
                {
                    STeamCreate._this.SetBottomBar(true, false, false);
                }
                else
                {
                    STeamCreate._this.SetBottomBar(true, true, false);
                }
                PopupGirl.Invisible();
                this._goP3.SetActive(true);
                if (this._iPageSub == 1)
                {
                    this._iPageSub = 0;
                    iTween.MoveFrom(this._goP3, iTween.Hash(new object[]
            {
                "x",
                4100f,
                "islocal",
                true,
                "easeType",
                iTween.EaseType.easeOutQuart,
                "time",
                0.2f,
                "delay",
                0.2f
            }));
                }
                break;
            }
            case 2:
            {
                // The adapter receives the pack list only here, so SetPlayerPack needs to run
                // before Visible reaches this step.
                this._adapter.SetData(this._listPlayerPack);
                this._adapter.notifyDataSetChanged(true);
                this._goP3.SetActive(false);
                STeamCreate._this.SetBottomBar(false, false, false);
                PopupGirl.Visible(100004, true);
                break;
            }
        }
    }

    public void SetPlayerPack(ref List<STPlayerPack> listPlayerPack)
    {
        // The adapter holds this same list object, so refilling it also changes what the adapter
        // reads; the view itself is refreshed only by Visible at step 2.
        this._listPlayerPack.Clear();
        for (int i = 0; i < listPlayerPack.Count; i++)
        {
            this._listPlayerPack.Add(listPlayerPack[i]);
        }
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        if (T3Loading.IsRun())
        {
            return;
        }
        if (STeamCreate._this._iPage != 3)
        {
            return;
        }
        switch (button.iTag)
        {
            case 1004:
            {
                STPlayerPack sTPlayerPack = (STPlayerPack)button._obj;
                if (sTPlayerPack == null)
                {
                    STeamCreate._this.SetBottomBar(true, false, false);
                    return;
                }
                STeamCreate._this.SetBottomBar(true, true, false);
                string nation = string.Empty;
                // A nation missing from dicPlayingNation leaves the label empty.
                if (StringData.dicPlayingNation.ContainsKey((int)sTPlayerPack._sNation))
                {
                    nation = StringData.dicPlayingNation[(int)sTPlayerPack._sNation].GetNation();
                }
                // These lookups only work if base.name itself resolves as a scene path.
                AMisc.SetTextDynamic(base.name + "/bar/font", nation);
                AMisc.SetImageByWeb(GameObject.Find(base.name + "/bar/emblem"), "emb" + sTPlayerPack._sEmblem, "emblem");
                // Tapping the already-chosen pack only refreshes the bar text and emblem.
                if (STeamCreate._this._stPlayerPackSelect != sTPlayerPack)
                {
                    STeamCreate._this._stPlayerPackSelect = sTPlayerPack;
                    this._adapter.MoveToCell(STeamCreate._this._stPlayerPackSelect);
                    if (this._strPrev != null)
                    {
                        AMisc.SetVisible(this._strPrev + "/Select/Border", false);
                        AMisc.SetVisible(this._strPrev + "/Select/Check", false);
                    }
                    this._strPrev = "P3/List/Scroll/" + button.gameObject.name;
                    AMisc.SetVisible(this._strPrev + "/Select/Border", true);
                    AMisc.SetVisible(this._strPrev + "/Select/Check", false);
                }
                break;
            }
            case 8001:
                // Same clamped step as the player page; from 1, Visible slides P3 in from x 4100.
                this._iPageSub = Mathf.Max(0, this._iPageSub -= 1);
                this.Visible();
                break;
        }
    }

    public void StopScroll()
    {
        this._listView.StopScroll();
    }
}
