/*
 * Runs a team-creation step in which the user picks two players from a sorted, horizontally
 * scrolling card list. Visible(ref, ref) copies and sorts the caller's players once and gives them
 * to the nested adapter. It keeps the caller's selection list by reference, so picks made here
 * land in it directly. The adapter recycles eight named card views, and OnTouchUp reads the player
 * bound to each view to toggle selection, recompute which cards may be touched, fill two photo
 * slots and play a prompt bar. Input and per-frame work only proceed while
 * STeamCreate._this._iPage is 2, and _iPageSub steps the page from its intro popup into the list.
 */
using Defines;
using System.Collections.Generic;
using UnityEngine;

public class TCP2 : PopupScene
{
    /// <summary>
    /// Orders players by GetPosAbCategory first and ePlayerNationID second. The category
    /// contributes ±100 and the nation ±10, so the category sign always wins. Example: a has
    /// category 2 and nation 1, b has category 1 and nation 3, giving 100 - 10 = 90, so a sorts
    /// after b; equal on both gives 0.
    /// </summary>
    public class sortPosition : IComparer<STPlayer>
    {
        public int Compare(STPlayer a, STPlayer b)
        {
            int result = 0;
            if (a.GetPosAbCategory() > b.GetPosAbCategory())
            {
                result = 100;
            }
            else if (a.GetPosAbCategory() < b.GetPosAbCategory())
            {
                result = -100;
            }
            if (a.ePlayerNationID > b.ePlayerNationID)
            {
                result += 10;
            }
            else if (a.ePlayerNationID < b.ePlayerNationID)
            {
                result += -10;
            }
            return result;
        }
    }

    /// <summary>
    /// Feeds the cover-flow view from _listData using eight recycled card objects, 420 units apart
    /// at half scale. Each card's name, Line0 to Line7, is the key the page uses to reach it under
    /// P2/List/Scroll, and each card keeps the player it shows so a touch can be mapped back to
    /// data.
    /// </summary>
    public class EfficedentAdapter : T3BaseShuttleAdapter
    {
        /// <summary>
        /// Every card built by getShuttleView, in creation order.
        /// </summary>
        private List<GameObject> _listLine;

        private List<STPlayer> _listData;

        public EfficedentAdapter()
        {
            this._listLine = new List<GameObject>();
            this._listData = new List<STPlayer>();
        }

        public override void Complete()
        {
            base.Complete();
            // Centres the view on the first player once layout finishes; it reads index 0, so the
            // list must be non-empty by then.
            this.MoveToCell(this._listData[0].iLicenseNumber);
        }

        public List<GameObject> GetListLine()
        {
            return this._listLine;
        }

        public void SetData(List<STPlayer> listData)
        {
            this._listData = listData;
        }

        public void SetCardNickname(CardNickname scrCardNickname)
        {
        }

        public List<STPlayer> GetData()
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
            return 420;
        }

        public override Vector3 getScaleDefault()
        {
            return new Vector3(0.5f, 0.5f, 1f);
        }

        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                // The prefab is loaded only while the caller's slot is still null; writing it
                // through ref lets later calls reuse it.
                goProto = (Resources.Load("prefab/Card/PlayerFrontTC") as GameObject);
            }
            GameObject gameObject = Object.Instantiate(goProto) as GameObject;
            // This name must match the Line{n} paths built in SetCell and in TCP2.OnTouchUp.
            gameObject.name = "Line" + iShuttleIdx;
            this._listLine.Add(gameObject);
            return gameObject;
        }

        public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Setting y back to 0 undoes the 1000 offset from getShuttleOut, which hides cards by
            // moving them rather than deactivating them.
            spriteParent.transform.localPosition = new Vector3(spriteParent.transform.localPosition.x, 0f, spriteParent.transform.localPosition.z);
            AMisc.SetVisibleEx(spriteParent, true);
            STPlayer stData = this._listData[iPosition];
            this.SetCell(spriteParent, stData, iShuttleIdx);
            yield return null;
        }

        public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            spriteParent.transform.localPosition = new Vector3(spriteParent.transform.localPosition.x, 1000f, spriteParent.transform.localPosition.z);
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, STPlayer stData, int iShuttleIdx)
        {
            T3BaseButton component = spriteCell.GetComponent<T3BaseButton>();
            if (null != component)
            {
                // OnTouchUp casts this back to STPlayer to learn which player was tapped.
                component._obj = stData;
            }
            string text = string.Format("P2/List/Scroll/{0}", spriteCell.name);
            if (stData != null)
            {
                // PlayerFront._stPlayer is what OnTouchUp later reads to refresh each card's touch
                // state.
                GameObject.Find(text).GetComponent<PlayerFront>()._stPlayer = stData;
                AMiscGame.SetCardFront(text, stData, false, false, null);
                AMiscGame.SetCardFrontSelect(text, stData.bSelected, false);
                AMiscGame.SetCardFrontEnableTouch(text, stData.bEnableTouch);
            }
            else
            {
                // A card with no player shows as unselected and refuses touches.
                AMiscGame.SetCardFrontSelect(text, false, false);
                AMiscGame.SetCardFrontEnableTouch(text, false);
            }
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {
        }

        /// <summary>
        /// Linear search by licence number; an unknown number falls back to position 0.
        /// </summary>
        public void MoveToCell(int iLicenseNumber)
        {
            int iPosition = 0;
            for (int i = 0; i < this._listData.Count; i++)
            {
                STPlayer sTPlayer = this._listData[i];
                if (sTPlayer.iLicenseNumber == iLicenseNumber)
                {
                    iPosition = i;
                    break;
                }
            }
            this.GetScrollView().SetPosition(iPosition);
        }
    }

    /// <summary>
    /// The caller's own selection list, held by reference from Visible(ref, ref); OnTouchUp adds at
    /// most two players to it.
    /// </summary>
    private List<STPlayer> _listPlayer6Select;

    public T3CoverFlowHorizon _listView;

    /// <summary>
    /// Page-local list sorted by sortPosition, built once from the caller's players; its order is
    /// the order the adapter shows.
    /// </summary>
    private List<STPlayer> _listPlayer6;

    private TCP2.EfficedentAdapter _adapter;

    private GameObject _goP2;

    private GameObject _goBar;

    private GameObject _goFont;

    /// <summary>
    /// Slots for the two picked players; OnTouchUp indexes 0 and 1, so at least two are needed.
    /// </summary>
    public GameObject[] _goPhoto;

    public T3DynamicFont _dfontStarPlayer1;

    public T3DynamicFont _dfontStarPlayer2;

    public GameObject _goList;

    /// <summary>
    /// 2 shows the intro popup, 1 slides the list in on the next Visible, and 0 shows the list
    /// without animation.
    /// </summary>
    private int _iPageSub = 2;

    public override void OnDestroy()
    {
        base.OnDestroy();
        // With _listView null, a later Visible(ref, ref) rebuilds the adapter and the sorted list.
        this._adapter = null;
        this._listView = null;
    }

    public override void Start()
    {
        this._goP2 = GameObject.Find("P2");
        this._goBar = GameObject.Find("P2/selbar/bar");
        this._goFont = GameObject.Find("P2/selbar/font");
        // Both labels share game text 575, suffixed with 1 and 2.
        AMisc.SetTextDynamic(this._dfontStarPlayer1, string.Format("{0}1", AMiscGame.GetGameText(575)));
        AMisc.SetTextDynamic(this._dfontStarPlayer2, string.Format("{0}2", AMiscGame.GetGameText(575)));
        for (int i = 0; i < this._goPhoto.Length; i++)
        {
            this._goPhoto[i].SetActive(false);
        }
        this._goBar.SetActive(false);
    }

    public override void Update()
    {
        // Skips base per-frame work unless the shared team-creation page is on step 2.
        if (STeamCreate._this._iPage != 2)
        {
            return;
        }
        base.Update();
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        if (T3Loading.IsRun())
        {
            return;
        }
        if (STeamCreate._this._iPage != 2)
        {
            return;
        }
        BaseScene.ToastHide();
        switch (button.iTag)
        {
        case 1001:
            // Cuts short any prompt-bar animation still running before the selection changes.
            this.OnCompleteScaleOut();
            {
                STPlayer stData = (STPlayer)button._obj;
                if (stData != null)
                {
                    // Tapping an already-picked player removes it and also clears the flag on the
                    // matching entry of the sorted list.
                    if (this._listPlayer6Select.Find((STPlayer player) => player.iLicenseNumber == stData.iLicenseNumber) != null)
                    {
                        stData.bSelected = false;
                        this._listPlayer6Select.Remove(stData);
                        this._listPlayer6.Find((STPlayer player) => player.iLicenseNumber == stData.iLicenseNumber).bSelected = false;
                        AMiscGame.SetCardFrontSelect(string.Format("P2/List/Scroll/{0}", button.gameObject.name), false, false);
                    }
                    else if (2 > this._listPlayer6Select.Count)
                    {
                        // Only reached with fewer than two picks, so tapping an unpicked card when
                        // two are already chosen does nothing; a card the rules below have
                        // disabled gets the toast instead.
                        if (stData.bEnableTouch)
                        {
                            // iIndex records pick order: 0 for the first pick, 1 for the second.
                            stData.iIndex = this._listPlayer6Select.Count;
                            stData.bSelected = true;
                            this._listPlayer6Select.Add(stData);
                            this._listPlayer6.Find((STPlayer player) => player.iLicenseNumber == stData.iLicenseNumber).bSelected = true;
                            this._adapter.MoveToCell(stData.iLicenseNumber);
                            string text = string.Format("P2/List/Scroll/{0}", button.gameObject.name);
                            AMiscGame.SetCardFrontSelect(text, true, false);
                            // Count + 1 is the number of the next pick to prompt for; after the
                            // second pick this is 3, and SelectBarAni shows nothing.
                            this.SelectBarAni(this._listPlayer6Select.Count + 1);
                        }
                        else
                        {
                            BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("TC_NOTSAME")), 3f);
                        }
                    }
                    // The bottom bar's second flag turns on only when exactly two players are
                    // picked.
                    if (this._listPlayer6Select.Count == 2)
                    {
                        STeamCreate._this.SetBottomBar(true, true, false);
                    }
                    else
                    {
                        STeamCreate._this.SetBottomBar(true, false, false);
                    }
                    // Recomputes bEnableTouch on every sorted player. With two picks, only those
                    // two stay touchable so they can be dropped. With one pick, unpicked players
                    // of the same GetPosAbCategory are locked, which forces the second pick from
                    // another category. With none, everything is open.
                    switch (this._listPlayer6Select.Count)
                    {
                        case 2:
                        {
                            foreach (STPlayer current in this._listPlayer6)
                            {
                                if (current.bSelected)
                                {
                                    current.bEnableTouch = true;
                                }
                                else
                                {
                                    current.bEnableTouch = false;
                                }
                            }
                            break;
                        }
                        case 1:
                        {
                            STPlayer sTPlayer = this._listPlayer6Select[0];
                            foreach (STPlayer current2 in this._listPlayer6)
                            {
                                if (current2.GetPosAbCategory() == sTPlayer.GetPosAbCategory())
                                {
                                    if (current2.bSelected)
                                    {
                                        current2.bEnableTouch = true;
                                    }
                                    else
                                    {
                                        current2.bEnableTouch = false;
                                    }
                                }
                                else
                                {
                                    current2.bEnableTouch = true;
                                }
                            }
                            break;
                        }
                        case 0:
                        {
                            foreach (STPlayer current3 in this._listPlayer6)
                            {
                                current3.bEnableTouch = true;
                            }
                            break;
                        }
                    }
                    // Slot i shows the i-th picked player and stores it on the slot's button,
                    // which tag 3001 uses to scroll back to that player; unused slots are hidden.
                    for (int i = 0; i < 2; i++)
                    {
                        if (this._listPlayer6Select.Count > 0 && i + 1 <= this._listPlayer6Select.Count)
                        {
                            this._goPhoto[i].SetActive(true);
                            STPlayer sTPlayer2 = this._listPlayer6Select[i];
                            SquadPlayer component = this._goPhoto[i].GetComponent<SquadPlayer>();
                            component.SetPlayer(this._goPhoto[i].name, sTPlayer2);
                            component._button._obj = sTPlayer2;
                        }
                        else
                        {
                            this._goPhoto[i].SetActive(false);
                        }
                    }
                }
            }
            // Pushes the new touch states onto all eight recycled cards through the player each
            // card holds, because SetCell applied the old state when the card was bound.
            for (int j = 0; j < this._adapter.getShuttleCount(); j++)
            {
                string strCellPath = string.Format("P2/List/Scroll/Line{0}", j);
                PlayerFront component2 = GameObject.Find(strCellPath).GetComponent<PlayerFront>();
                AMiscGame.SetCardFrontEnableTouch(strCellPath, component2._stPlayer.bEnableTouch);
            }
            // Repeated after the card refresh so it also runs when the tapped card carried no
            // player.
            if (this._listPlayer6Select.Count == 2)
            {
                STeamCreate._this.SetBottomBar(true, true, false);
            }
            else
            {
                STeamCreate._this.SetBottomBar(true, false, false);
            }
            break;
        case 3001:
        {
            // Tag 3001 comes from a photo slot, whose button holds the picked player.
            STPlayer sTPlayer3 = (STPlayer)button._obj;
            this._adapter.MoveToCell(sTPlayer3.iLicenseNumber);
            break;
        }
        case 8001:
            // The decrement is written back before Max, so from 0 it goes to -1 and is clamped to
            // 0; from 2 it steps to 1, and Visible slides the list in.
            this._iPageSub = Mathf.Max(0, this._iPageSub -= 1);
            this.Visible();
            break;
        }
    }

    public void StopScroll()
    {
        this._listView.StopScroll();
    }

    public void Visible()
    {
        // Cases 0 and 1 show the list; only 1 plays the slide-in from x 2800, then drops to 0 so
        // the slide plays once.
        switch (this._iPageSub)
        {
            case 0:
            case 1:
            {
                if (this._listPlayer6Select.Count == 2)
                {
                    STeamCreate._this.SetBottomBar(true, true, false);
                }
                else
                {
                    STeamCreate._this.SetBottomBar(true, false, false);
                }
                PopupGirl.Invisible();
                this._goP2.SetActive(true);
                this.SelectBarAni(this._listPlayer6Select.Count + 1);
                if (this._iPageSub == 1)
                {
                    this._iPageSub = 0;
                    iTween.MoveFrom(this._goP2, iTween.Hash(new object[]
            {
                "x",
                2800f,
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
            // Step 2 hides the list, turns the bottom bar off and shows intro popup 100003.
            case 2:
            {
                this._goP2.SetActive(false);
                STeamCreate._this.SetBottomBar(false, false, false);
                PopupGirl.Visible(100003, true);
                break;
            }
        }
    }

    /// <summary>
    /// Slides a bar and its caption in from x 1600 to 0 after 0.2 s, then toward -1600 after 1 s,
    /// and OnCompleteScaleOut hides both at the end. An iCount above 2 means both picks are done,
    /// so nothing is shown.
    /// </summary>
    private void SelectBarAni(int iCount)
    {
        if (2 < iCount)
        {
            return;
        }
        this._goFont.SetActive(true);
        this._goBar.SetActive(true);
        this._goBar.transform.localPosition = new Vector3(1600f, 0f, 0f);
        iTween.MoveTo(this._goBar, iTween.Hash(new object[]
        {
            "x",
            0,
            "islocal",
            true,
            "time",
            0.1f,
            "delay",
            0.2f
        }));
        iTween.MoveTo(this._goBar, iTween.Hash(new object[]
        {
            "x",
            -1600,
            "islocal",
            true,
            "time",
            0.1f,
            "delay",
            1f,
            "oncompletetarget",
            base.gameObject,
            "oncomplete",
            "OnCompleteScaleOut"
        }));
        // The caption is looked up with TEAMCREATE_BOTTOM and iCount, the number of the pick being
        // asked for.
        AMisc.SetTextDynamic(this._goFont, StringData.GetStringFromGameText(T3Lua.GetString("TEAMCREATE_BOTTOM", iCount)));
        this._goFont.transform.localPosition = new Vector3(1600f, 0f, -1f);
        iTween.MoveTo(this._goFont, iTween.Hash(new object[]
        {
            "x",
            0,
            "islocal",
            true,
            "time",
            0.1f,
            "delay",
            0.2f
        }));
        iTween.MoveTo(this._goFont, iTween.Hash(new object[]
        {
            "x",
            -1600,
            "islocal",
            true,
            "time",
            0.1f,
            "delay",
            1f,
            "oncompletetarget",
            base.gameObject,
            "oncomplete",
            "OnCompleteScaleOut"
        }));
    }

    private void OnCompleteScaleIn(int iCount)
    {
    }

    /// <summary>
    /// Stops every tween on the bar and caption, then hides them; OnTouchUp also calls this
    /// directly to cancel a running prompt.
    /// </summary>
    private void OnCompleteScaleOut()
    {
        iTween.Stop(this._goBar);
        iTween.Stop(this._goFont);
        this._goFont.SetActive(false);
        this._goBar.SetActive(false);
    }

    private void OnCompleteFont()
    {
    }

    /// <summary>
    /// Hides the list by moving it to y 1000, the same offset used for off-screen cards;
    /// Visible(ref, ref) moves it back to 0.
    /// </summary>
    public void Disable()
    {
        this._goList.transform.localPosition = new Vector3(this._goList.transform.localPosition.x, 1000f, this._goList.transform.localPosition.z);
    }

    public void Visible(ref List<STPlayer> listPlayer6, ref List<STPlayer> listPlayer6Select)
    {
        this._goList.transform.localPosition = new Vector3(this._goList.transform.localPosition.x, 0f, this._goList.transform.localPosition.z);
        // Setup runs once: while _listView is set, later calls keep the existing sorted copy and
        // selection list and ignore the arguments.
        if (null == this._listView)
        {
            this._listPlayer6 = new List<STPlayer>();
            this._adapter = new TCP2.EfficedentAdapter();

            this._listPlayer6.Clear();
            // The list object is new, so sorting it leaves the caller's order alone.
            for (int i = 0; i < listPlayer6.Count; i++)
            {
                this._listPlayer6.Add(listPlayer6[i]);
            }

            // Kept by reference, so picks made here are seen by the caller.
            this._listPlayer6Select = listPlayer6Select;
            this._listPlayer6.Sort(new TCP2.sortPosition());

            this._listView = GameObject.Find("P2/List").GetComponent<T3CoverFlowHorizon>();
            this._listView.SetAdapter(this._adapter);
            this._adapter.SetData(this._listPlayer6);
            this._adapter.SetCardNickname(SharedData._scrCardNickname);
            this._adapter.SetScrollView(this._listView);
            // Data and scroll view are both set before the adapter is told to lay out its cards.
            this._adapter.notifyDataSetChanged(true);
        }
        this.Visible();
    }
}
