/*
 * Builds eighteen squad cards once in Start, parks them off screen, and lets PlayAni fly them to
 * fixed formation slots. SetPlayer fills each card by its formation index and gathers the
 * star-pick markers, which Update blinks once a second. Visible switches between the guide popup
 * and the P4 panel based on _iPageSub, and the back button (8001) steps that value down. Button
 * 7100 requests page data, throttled by _bPrevent and a delayed Prevent call. Start must run
 * before SetPlayer or PlayAni, since it creates the lists both of them index.
 */
using Defines;
using System.Collections.Generic;
using UnityEngine;

public class TCP4 : PopupScene
{
    private GameObject _goP4;

    private int _iPlayerNumber;

    private List<GameObject> _listFieldPlayer;

    private List<Vector3> _listStartPosition;

    private List<Vector3> _listEndPosition;

    /// <summary>
    /// Loaded in Start and shared by every instance; Update compares a marker's current texture
    /// against _texSel1 to decide which one to swap in.
    /// </summary>
    public static Texture2D _texSel1;

    public static Texture2D _texSel2;

    /// <summary>
    /// Holds only the star markers found by the latest SetPlayer call, so Update blinks just the
    /// current picks.
    /// </summary>
    private List<exSprite> _listStar;

    public T3DynamicFont _dfontNewPlayer;

    /// <summary>
    /// Reset to 0 rather than reduced by 1, so any overshoot is dropped: 1.03 s becomes 0, not
    /// 0.03.
    /// </summary>
    private float _fTime;

    private bool _bPrevent;

    private T3BaseButton _btnNewPlayer;

    /// <summary>
    /// Starts at 2, so the first Visible shows the guide popup; back presses then give 1 (slide in)
    /// and then 0.
    /// </summary>
    private int _iPageSub = 2;

    public override void OnDestroy()
    {
        this.ClearCard();
        this._listFieldPlayer = null;
        base.OnDestroy();
    }

    public override void Start()
    {
        this._goP4 = GameObject.Find("P4");
        this._listStartPosition = new List<Vector3>();
        this._listEndPosition = new List<Vector3>();
        this._listFieldPlayer = new List<GameObject>();
        this._listStar = new List<exSprite>();
        this._iPlayerNumber = 0;
        AMiscGame.SetGameText(this._dfontNewPlayer, 576);
        TCP4._texSel1 = (Resources.Load("Images/TeamCreate/selectphoto_1") as Texture2D);
        TCP4._texSel2 = (Resources.Load("Images/TeamCreate/selectphoto_2") as Texture2D);
        // ClearCard empties the list first, so CreateCard here always builds new cards instead of
        // only repositioning old ones.
        this.ClearCard();
        this.CreateCard();
    }

    public override void Update()
    {
        base.Update();
        // Every second the star markers swap between the two textures; any texture other than
        // _texSel1 counts as _texSel2.
        this._fTime += Time.deltaTime;
        if (1f < this._fTime)
        {
            this._fTime = 0f;
            for (int i = 0; i < this._listStar.Count; i++)
            {
                if (this._listStar[i].renderer.material.mainTexture != TCP4._texSel1)
                {
                    this._listStar[i].renderer.material.mainTexture = TCP4._texSel1;
                }
                else
                {
                    this._listStar[i].renderer.material.mainTexture = TCP4._texSel2;
                }
            }
        }
    }

    public void Visible()
    {
        switch (this._iPageSub)
        {
            case 0:
            case 1:
            {
                // Unlike page 2, the bottom bar is set the same way here whatever the page state.
                STeamCreate._this.SetBottomBar(true, true, false);
                PopupGirl.Invisible();
                this._goP4.SetActive(true);
                if (this._iPageSub == 1)
                {
                    this._iPageSub = 0;
                    // Sub-page 1 slides P4 from x = 5400 to 3900, then OnComplete flies the cards
                    // in after another 0.2 s.
                    this._goP4.transform.localPosition = new Vector3(5400f, this._goP4.transform.localPosition.y, this._goP4.transform.localPosition.z);
                    iTween.MoveTo(this._goP4, iTween.Hash(new object[]
            {
                "x",
                3900f,
                "islocal",
                true,
                "easeType",
                iTween.EaseType.easeOutQuart,
                "time",
                0.2f,
                "delay",
                0.2f,
                "oncompletetarget",
                this._goP4,
                "oncomplete",
                "OnComplete"
            }));
                }
                else
                {
                    // Sub-page 0 has no panel slide to wait for, so the cards start moving at
                    // once.
                    this.PlayAni(0f);
                }
                break;
            }
            case 2:
            {
                this._goP4.SetActive(false);
                STeamCreate._this.SetBottomBar(false, false, false);
                PopupGirl.Visible(100005, true);
                break;
            }
        }
    }

    /// <summary>
    /// iTween reaches this by the string "OnComplete", so renaming it silently breaks the card
    /// fly-in after the slide.
    /// </summary>
    private void OnComplete()
    {
        this.PlayAni(0.2f);
    }

    /// <summary>
    /// Indices 0 to 10 are the eleven field slots and 11 to 17 the seven bench slots; each group
    /// staggers by 0.02 s per card, so the last starts 0.2 s and 0.12 s after fDelay.
    /// </summary>
    public void PlayAni(float fDelay = 0)
    {
        // Needs the eighteen cards from CreateCard; indexing a shorter list throws.
        for (int i = 0; i < 11; i++)
        {
            this._listFieldPlayer[i].SetActive(true);
            iTween.MoveTo(this._listFieldPlayer[i], iTween.Hash(new object[]
            {
                "x",
                this._listEndPosition[i].x,
                "y",
                this._listEndPosition[i].y,
                "islocal",
                true,
                "easeType",
                iTween.EaseType.easeOutQuart,
                "delay",
                fDelay + (float)i * 0.02f,
                "time",
                0.4f
            }));
        }
        for (int j = 11; j < 18; j++)
        {
            this._listFieldPlayer[j].SetActive(true);
            iTween.MoveTo(this._listFieldPlayer[j], iTween.Hash(new object[]
            {
                "x",
                this._listEndPosition[j].x,
                "y",
                this._listEndPosition[j].y,
                "islocal",
                true,
                "easeType",
                iTween.EaseType.easeOutQuart,
                "delay",
                fDelay + (float)(j - 11) * 0.02f,
                "time",
                0.4f
            }));
        }
    }

    private void ClearCard()
    {
        // Object.Destroy is deferred to the end of the frame, but the list is cleared at once, so
        // a following CreateCard builds fresh cards.
        for (int i = 0; i < this._listFieldPlayer.Count; i++)
        {
            Object.Destroy(this._listFieldPlayer[i]);
        }
        this._listFieldPlayer.Clear();
    }

    private void CreateCard()
    {
        // When cards already exist they are only sent back to y = 500 with z = -0.1 * i - 1, for
        // example -1.3 for i = 3. This differs from the build path's -10 - 0.1 * j, and
        // _listStartPosition is left as it was.
        if (this._listFieldPlayer.Count != 0)
        {
            for (int i = 0; i < this._listFieldPlayer.Count; i++)
            {
                this._listFieldPlayer[i].transform.localPosition = new Vector3(0f, 500f, (float)i * -0.1f - 1f);
            }
            return;
        }
        // The cards are parented under this object, so the path must exist in the scene hierarchy.
        GameObject gameObject = GameObject.Find("STeamCreate/Pages/P4/Field");
        // One row per slot in the same 18-slot order as PlayAni: the first eleven on the field and
        // the last seven in two bench columns at x = 340 and 430.
        float[,] array = new float[,]
        {
            {
                0f,
                -174f
            },
            {
                -190f,
                -53f
            },
            {
                -64f,
                -53f
            },
            {
                64f,
                -53f
            },
            {
                190f,
                -53f
            },
            {
                -190f,
                62f
            },
            {
                -64f,
                62f
            },
            {
                64f,
                62f
            },
            {
                190f,
                62f
            },
            {
                -70f,
                180f
            },
            {
                70f,
                180f
            },
            {
                430f,
                -174f
            },
            {
                340f,
                -53f
            },
            {
                430f,
                -53f
            },
            {
                340f,
                62f
            },
            {
                430f,
                62f
            },
            {
                340f,
                180f
            },
            {
                430f,
                180f
            }
        };
        Object original = Resources.Load("Prefab/Squad/SquadPlayer");
        for (int j = 0; j < 18; j++)
        {
            GameObject goPlayer = (GameObject)Object.Instantiate(original);
            // Cards start off screen at y = 500, each 0.1 nearer in z so overlapping cards stack
            // in a fixed order.
            T3BaseObject.SetParent(goPlayer, gameObject, new Vector3(0f, 500f, -10f + (float)j * -0.1f));
            goPlayer.name = "P4Player" + this._iPlayerNumber;
            // Recorded after parenting, so it is the local position under Field, for example (0,
            // 500, -10.2) for j = 2; SetPlayer returns cards here.
            this._listStartPosition.Add(goPlayer.transform.localPosition);
            // The end z is 0, but PlayAni moves only x and y, so the z stacking from the start
            // position is kept.
            this._listEndPosition.Add(new Vector3(array[j, 0], array[j, 1], 0f));
            this._iPlayerNumber++;
            // The name counter wraps at 100, so names stay within "P4Player0" to "P4Player99".
            if (100 <= this._iPlayerNumber)
            {
                this._iPlayerNumber = 0;
            }
            this._listFieldPlayer.Add(goPlayer);
        }
    }

    /// <summary>
    /// iTeamFormatIdx1 picks the slot and must lie between 0 and 17; star players are matched by
    /// license number and gathered for the blinking marker.
    /// </summary>
    public void SetPlayer(List<STPlayer> listPlayer6Select, List<STPlayer> listPlayer)
    {
        // Cleared before the loop so markers from an earlier call stop blinking.
        this._listStar.Clear();
        for (int i = 0; i < listPlayer.Count; i++)
        {
            int iTeamFormatIdx = listPlayer[i].iTeamFormatIdx1;
            SquadPlayer component = this._listFieldPlayer[iTeamFormatIdx].GetComponent<SquadPlayer>();
            component.SetPlayer(this._listFieldPlayer[iTeamFormatIdx].name, listPlayer[i]);
            // Matching is by license number, so a separate STPlayer instance of the same player
            // still counts as a star pick.
            STPlayer sTPlayer = listPlayer6Select.Find((STPlayer element) => element.iLicenseNumber == listPlayer[i].iLicenseNumber);
            if (sTPlayer != null)
            {
                // This sprite is the one whose texture Update toggles between _texSel1 and
                // _texSel2.
                component._sprStarPlayer.gameObject.SetActive(true);
                exSprite item = component._sprStarPlayer;
                this._listStar.Add(item);
            }
            else
            {
                component._sprStarPlayer.gameObject.SetActive(false);
            }
            // The reset uses the list index i, not the formation slot, so it assumes listPlayer
            // holds no more than 18 entries.
            this._listFieldPlayer[i].transform.localPosition = this._listStartPosition[i];
        }
    }

    private void Prevent()
    {
        this._bPrevent = false;
        // Reached through Invoke by name and relies on _btnNewPlayer having been stored by the tap
        // that started the throttle.
        this._btnNewPlayer.SetChecked(false);
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        if (T3Loading.IsRun())
        {
            return;
        }
        if (STeamCreate._this._iPage != 4)
        {
            return;
        }
        switch (button.iTag)
        {
            case 7100:
                // _bPrevent blocks repeat requests for 1.3 s, until Prevent clears it and unchecks
                // the button.
                if (!this._bPrevent)
                {
                    this._bPrevent = true;
                    button.SetChecked(true);
                    this._btnNewPlayer = button;
                    // Invoke looks the method up by the string "Prevent", so that name must match
                    // the method.
                    base.Invoke("Prevent", 1.3f);
                    // The request is sent only on a tap that starts a new throttle window, so taps
                    // within 1.3 s send nothing.
                    STeamCreate._this.RequestPage4();
                }
                break;
            case 8001:
                // The decrement runs before Mathf.Max, so from 0 the field briefly becomes -1 and
                // is then clamped back to 0. From 2 it becomes 1, and Visible itself then lowers 1
                // to 0 after starting the slide.
                this._iPageSub = Mathf.Max(0, this._iPageSub -= 1);
                this.Visible();
                break;
        }
    }
}
