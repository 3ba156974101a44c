/*
 * Drives a three-sided player card that turns about its local Y axis between a front face, a rear
 * face and a stat face, set a third of a turn apart at 0, 120 and 240 degrees. SetPlayer fills all
 * three faces and shows only the one for the current side. The two Rotation overloads pick a
 * target side and call one of three private turn methods, which start an iTween rotation, swap
 * face visibility with short Invoke timers and set _bCardTween. The tween's completion callback
 * snaps the angle and clears that flag, so new turns and Y tweens are ignored until it fires. An
 * optional bottom button, registered through the public SetBottonButtonY, is moved to a per-side
 * height after each accepted turn.
 */
using UnityEngine;

using System.Collections.Generic;


public class CardPlayerRotation : MonoBehaviour
{
    public GameObject _goCard;
    public GameObject _goCardFront;
    public GameObject _goCardRear;
    public GameObject _goCardStat;
    public CardPlayerStat _scrCardPlayerStat;
    public GameObject _goCardRearCircle;

    private Defines.STPlayer _stPlayer;
    /// <summary>
    /// True from the start of a turn until RoationTweenEnd runs; while set, Rotation and TweenY do
    /// nothing.
    /// </summary>
    private bool _bCardTween = false;
    /// <summary>
    /// Duration in seconds of each turn; with this value the 0.1 s Invoke timers in the turn
    /// methods fall at its midpoint.
    /// </summary>
    private float fRotationTime = 0.2f;
    /// <summary>
    /// Side shown or being turned to; it changes when a turn starts, not when it ends, and
    /// SetPlayer keeps it across players.
    /// </summary>
    private Defines.E_CARD_ROTATION _eCardRotation = Defines.E_CARD_ROTATION.FRONT;

    /// <summary>
    /// World-space Y values for the bottom button per side, applied only once a button has been
    /// registered.
    /// </summary>
    private GameObject _goBottomButton = null;
    private float _fFrontY = 0;
    private float _fRearY = 0;
    private float _fStatY = 0;

    void Start()
    {
        // The stat graph stays hidden until the card turns to the stat side, where CardStatTrue
        // shows it.
        _scrCardPlayerStat.SetGraph(false);
    }

    /// <summary>
    /// Fills every face for a player, with the stat face given the lineup value, and keeps the side
    /// currently shown.
    /// </summary>
    public void SetPlayer(Defines.STPlayer stPlayer, string strGameObjectName, bool bDrawLineUp, Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicEffect = null, T3CircleMesh circle = null, Defines.E_LINEUP eLineup = Defines.E_LINEUP.NONE)
    {
        _stPlayer = stPlayer;
        _bCardTween = false;

        // All three faces are on while being filled; the switch below then hides every face but
        // the one for _eCardRotation, so a card left on its rear or stat side stays there with the
        // new player.
        _goCardFront.SetActive(true);
        _goCardRear.SetActive(true);
        _goCardStat.SetActive(true);

        AMiscGame.SetCardFront(strGameObjectName + "/PlayerFront", _stPlayer, bDrawLineUp, false, dicEffect);
        AMiscGame.SetCardRear(strGameObjectName + "/PlayerRear", _stPlayer, circle, false);
        _scrCardPlayerStat.SetPlayerStat(_stPlayer, eLineup);

        switch(_eCardRotation)
        {
            case Defines.E_CARD_ROTATION.FRONT : _goCardFront.SetActive(true); _goCardRear.SetActive(false); _goCardStat.SetActive(false); break;
            case Defines.E_CARD_ROTATION.REAR : _goCardFront.SetActive(false); _goCardRear.SetActive(true); _goCardStat.SetActive(false); break;
            case Defines.E_CARD_ROTATION.STAT : _goCardFront.SetActive(false); _goCardRear.SetActive(false); _goCardStat.SetActive(true); break;
        }
    }

    /// <summary>
    /// Same as the other overload, except the stat face gets two team color values instead of a
    /// lineup.
    /// </summary>
    public void SetPlayer(Defines.STPlayer stPlayer, string strGameObjectName, bool bDrawLineUp, Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicEffect, T3CircleMesh circle, int iTeamColor1, int iTeamColor2)
    {
        _stPlayer = stPlayer;
        _bCardTween = false;

        _goCardFront.SetActive(true);
        _goCardRear.SetActive(true);
        _goCardStat.SetActive(true);

        AMiscGame.SetCardFront(strGameObjectName + "/PlayerFront", _stPlayer, bDrawLineUp, false, dicEffect);
        AMiscGame.SetCardRear(strGameObjectName + "/PlayerRear", _stPlayer, circle, false);
        _scrCardPlayerStat.SetPlayerStat(_stPlayer, iTeamColor1, iTeamColor2);

        switch(_eCardRotation)
        {
            case Defines.E_CARD_ROTATION.FRONT : _goCardFront.SetActive(true); _goCardRear.SetActive(false); _goCardStat.SetActive(false); break;
            case Defines.E_CARD_ROTATION.REAR : _goCardFront.SetActive(false); _goCardRear.SetActive(true); _goCardStat.SetActive(false); break;
            case Defines.E_CARD_ROTATION.STAT : _goCardFront.SetActive(false); _goCardRear.SetActive(false); _goCardStat.SetActive(true); break;
        }
    }

    /// <summary>
    /// Resets to the front side at once with no animation. iTween.Stop cancels a running turn, so
    /// its completion callback never fires and the lock must be cleared here instead.
    /// </summary>
    public void Init()
    {
        iTween.Stop(_goCard);
        _goCard.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        _eCardRotation = Defines.E_CARD_ROTATION.FRONT;

        _goCardFront.SetActive(true);
        _goCardRear.SetActive(false);
        _goCardStat.SetActive(false);

        _bCardTween = false;
    }

    /// <summary>
    /// Sets the card's local Y instantly, without checking the turn lock.
    /// </summary>
    public void MoveY(float fY)
    {
        _goCard.transform.localPosition = new Vector3(_goCard.transform.localPosition.x, fY, _goCard.transform.localPosition.z);
    }

    /// <summary>
    /// Slides the card to local Y over 0.2 s after fDelay seconds, only when no turn is running; a
    /// request made during a turn is dropped, not queued.
    /// </summary>
    public void TweenY(float fY, float fDelay)
    {
        if(false == _bCardTween)
        {
            iTween.MoveTo(_goCard, iTween.Hash("y", fY, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.2f));
        }
    }

    /// <summary>
    /// Turns one side onward: right goes front, rear, stat, front, each as +0.33 turn; left goes
    /// the other way with -0.33. Example: from REAR, right calls RotationStat (120 to about 240
    /// degrees) and left calls RotationFront (120 to about 0).
    /// </summary>
    public void Rotation(bool bIsRight = true)
    {
        if(false == _bCardTween)
        {
            if(bIsRight)
            {
                switch(_eCardRotation)
                {
                    case Defines.E_CARD_ROTATION.FRONT : RotationRear(); break;
                    case Defines.E_CARD_ROTATION.REAR : RotationStat(); break;
                    case Defines.E_CARD_ROTATION.STAT : RotationFront(); break;
                }                
            }
            else
            {
                switch(_eCardRotation)
                {
                    case Defines.E_CARD_ROTATION.FRONT : RotationStat(); break;
                    case Defines.E_CARD_ROTATION.REAR : RotationFront(); break;
                    case Defines.E_CARD_ROTATION.STAT : RotationRear(); break;
                }                
            }

            // _eCardRotation already holds the new side here, so the button jumps to the target
            // height as the turn begins.
            SetBottonButtonY();
        }
    }

    public void Rotation(Defines.E_CARD_ROTATION eCardRotation)
    {
        // Ignored while turning or when already on the target side; the turn direction is picked
        // inside the private method from the current side.
        if(false == _bCardTween && _eCardRotation != eCardRotation)
        {
            switch(eCardRotation)
            {
                case Defines.E_CARD_ROTATION.FRONT : RotationFront(); break;
                case Defines.E_CARD_ROTATION.REAR : RotationRear(); break;
                case Defines.E_CARD_ROTATION.STAT : RotationStat(); break;
            }
            SetBottonButtonY();
        }
    }

    /// <summary>
    /// Coming from STAT it turns +0.33, the forward cycle; coming from REAR it turns -0.33. The
    /// face being left stays on for 0.1 s so it is still visible during the first half of the turn.
    /// </summary>
    private void RotationFront()
    {
        if(Defines.E_CARD_ROTATION.FRONT != _eCardRotation)
        {
            if(_eCardRotation == Defines.E_CARD_ROTATION.STAT)
            {
                _goCardRear.SetActive(false);
                _goCardStat.SetActive(true);
                Invoke("CardStatFalse", 0.1f);

                // iTween's RotateBy counts whole turns, so 0.33 is 118.8 degrees; RoationTweenEnd,
                // named here as a string, corrects this to an exact multiple of 120, and renaming
                // that method would silently stop the callback.
                iTween.RotateBy(_goCard, iTween.Hash("y", 0.33f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", fRotationTime, "oncompletetarget", gameObject, "oncomplete", "RoationTweenEnd"));
            }
            else
            {
                _goCardRear.SetActive(true);
                Invoke("CardRearFalse", 0.1f);
                
                _goCardStat.SetActive(false);

                iTween.RotateBy(_goCard, iTween.Hash("y", -0.33f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", fRotationTime, "oncompletetarget", gameObject, "oncomplete", "RoationTweenEnd"));
            }

            _goCardFront.SetActive(true);
            _eCardRotation = Defines.E_CARD_ROTATION.FRONT;
            _bCardTween = true;
        }
    }

    /// <summary>
    /// From FRONT it turns +0.33 with the front face left on; from STAT it turns -0.33 and hides
    /// the stat face after 0.1 s.
    /// </summary>
    private void RotationRear()
    {
        if(Defines.E_CARD_ROTATION.REAR != _eCardRotation)
        {
            if(_eCardRotation == Defines.E_CARD_ROTATION.FRONT)
            {
                _goCardFront.SetActive(true);
                _goCardStat.SetActive(false);
                iTween.RotateBy(_goCard, iTween.Hash("y", 0.33f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", fRotationTime, "oncompletetarget", gameObject, "oncomplete", "RoationTweenEnd"));
            }
            else
            {
                _goCardFront.SetActive(false);
                _goCardStat.SetActive(true);
                Invoke("CardStatFalse", 0.1f);

                iTween.RotateBy(_goCard, iTween.Hash("y", -0.33f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", fRotationTime, "oncompletetarget", gameObject, "oncomplete", "RoationTweenEnd"));
            }

            _goCardRear.SetActive(true);
            _eCardRotation = Defines.E_CARD_ROTATION.REAR;
            _bCardTween = true;
        }
    }

    /// <summary>
    /// From REAR it turns +0.33, from FRONT -0.33. The graph is hidden at the start and switched on
    /// 0.1 s later by CardStatTrue.
    /// </summary>
    private void RotationStat()
    {
        if(Defines.E_CARD_ROTATION.STAT != _eCardRotation)
        {
            if(_eCardRotation == Defines.E_CARD_ROTATION.REAR)
            {
                _goCardFront.SetActive(false);
                _goCardRear.SetActive(true);
                Invoke("CardRearFalse", 0.1f);

                iTween.RotateBy(_goCard, iTween.Hash("y", 0.33f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", fRotationTime, "oncompletetarget", gameObject, "oncomplete", "RoationTweenEnd"));
            }
            else
            {
                _goCardFront.SetActive(true);
                _goCardRear.SetActive(false);
                
                iTween.RotateBy(_goCard, iTween.Hash("y", -0.33f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", fRotationTime, "oncompletetarget", gameObject, "oncomplete", "RoationTweenEnd"));
            }

            _goCardStat.SetActive(true);
            _scrCardPlayerStat.SetGraph(false);
            Invoke("CardStatTrue", 0.1f);
            _eCardRotation = Defines.E_CARD_ROTATION.STAT;
            _bCardTween = true;
        }
    }

    /// <summary>
    /// Called by iTween on this gameObject when a turn finishes. Snapping to 0, 120 or 240 degrees
    /// removes the 1.2 degree shortfall of each 0.33 turn so the error does not build up over many
    /// turns, then unlocks input.
    /// </summary>
    private void RoationTweenEnd()
    {
        switch(_eCardRotation)
        {
            case Defines.E_CARD_ROTATION.FRONT : _goCard.transform.localRotation = Quaternion.Euler(0f, 0f, 0f); break;
            case Defines.E_CARD_ROTATION.REAR : _goCard.transform.localRotation = Quaternion.Euler(0f, 120f, 0f); break;
            case Defines.E_CARD_ROTATION.STAT : _goCard.transform.localRotation = Quaternion.Euler(0f, 240f, 0f); break;
        }

        _bCardTween = false;
    }

    /// <summary>
    /// Invoke timer target; its name is referenced as a string in the turn methods, so it must keep
    /// that spelling.
    /// </summary>
    private void CardRearFalse()
    {
        _goCardRear.SetActive(false);
    }

    private void CardStatFalse()
    {
        _goCardStat.SetActive(false);
    }

    private void CardStatTrue()
    {
        _scrCardPlayerStat.SetGraph(true);
    }

    /// <summary>
    /// Registers the button to move after each turn and its world Y for each side; until this is
    /// called, turns move no button.
    /// </summary>
    public void SetBottonButtonY(GameObject goBottomButton, float fFrontY, float fRearY, float fStatY)
    {
        _goBottomButton = goBottomButton;
        _fFrontY = fFrontY;
        _fRearY = fRearY;
        _fStatY = fStatY;
    }

    private void SetBottonButtonY()
    {
        if(null != _goBottomButton)
        {
            switch(_eCardRotation)
            {
                // Only Y changes, and in world space, unlike the card's own moves, which use local
                // position.
                case Defines.E_CARD_ROTATION.FRONT : _goBottomButton.transform.position = new Vector3(_goBottomButton.transform.position.x, _fFrontY, _goBottomButton.transform.position.z); break;
                case Defines.E_CARD_ROTATION.REAR : _goBottomButton.transform.position = new Vector3(_goBottomButton.transform.position.x, _fRearY, _goBottomButton.transform.position.z); break;
                case Defines.E_CARD_ROTATION.STAT : _goBottomButton.transform.position = new Vector3(_goBottomButton.transform.position.x, _fStatY, _goBottomButton.transform.position.z); break;
            }
        }
    }
}
