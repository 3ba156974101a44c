/*
 * Loading popup that cycles a list of textures on a sprite every 0.1 seconds. In reconnect mode it
 * switches to a reconnect button after 30 seconds. The static methods work on the instance that
 * Awake stores in _this, so Awake must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class T3Loading : PopupScene
{

    public static T3Loading _this;

    public exSprite _sprLoading;

    int _iIdx = 0;
    float _fTime = 0f;
    public List<Texture2D> _listTexture = new List<Texture2D>();

    public override void Awake()
    {
        base.Awake();
        AMisc.SetTextDynamic(_dfontReconnectFont, StringData.dicNetworkMsg[31].GetDesc());
        _this = this;
        _iIdx = 0;
        _fTime = 0;
    }

    #region update

    /// <summary>
    /// Seconds of reconnect mode before the reconnect button replaces the spinner.
    /// </summary>
    private float _fTimeOutMax = 30.0f;

    private bool _bReconnect = false;
    private bool _bRun = false;
    private float _fTimeOut = 0.0f;
    private bool _bTimeOut = false;
    public bool _bCompulsionReconnect = false;

    public T3BaseButton _btnReconnect;
    public T3DynamicFont _dfontReconnectFont;
    public T3DynamicFont _dfontLoading;
    /// <summary>
    /// The timeout check fires once per session because _bTimeOut stays set until SetVisible resets
    /// it. The button is not shown when an object named PopupReconnect already exists. Frames
    /// advance once more than 0.1 s has accumulated and wrap to the first texture, so _listTexture
    /// must not be empty.
    /// </summary>
    public override void Update()
    {
        if (_this._bReconnect && !_bTimeOut)
        {
            _fTimeOut += Time.deltaTime;
            if (_fTimeOut >= _fTimeOutMax)
            {
                _bTimeOut = true;

                if (null == GameObject.Find("PopupReconnect"))
                {
                    _sprLoading.gameObject.SetActive(false);
                    _btnReconnect.gameObject.SetActive(true);
                    BaseScene.Toast(StringData.dicNetworkMsg[35].GetDesc(), 5.0f);
                }

                return;
            }
        }

        _fTime += Time.deltaTime;
        if (0.1f < _fTime)
        {
            _fTime = 0.0f;

            _sprLoading.renderer.material.mainTexture = _listTexture[_iIdx];
            _iIdx++;
            if (_listTexture.Count <= _iIdx)
            {
                _iIdx = 0;
            }
        }
    }
    #endregion
    /// <summary>
    /// The button tagged 11302 restores the spinner, marks the reconnect as forced and disconnects
    /// every socket.
    /// </summary>
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        int tag = button.iTag;

		if (tag == 11302)
        {
            _sprLoading.gameObject.SetActive(true);
            _btnReconnect.gameObject.SetActive(false);
            _bCompulsionReconnect = true;

			ClientSocketManager.DisconnectAll ();
        }
    }

    /// <summary>
    /// Resets the timeout state and shows the spinner instead of the button before showing or
    /// hiding the popup.
    /// </summary>
    public static void SetVisible(bool bRun, bool bReconnect)
    {
        _this._bReconnect = bReconnect;
        _this._fTimeOut = 0.0f;
        _this._bTimeOut = false;
        _this._bCompulsionReconnect = false;


        _this._sprLoading.gameObject.SetActive(true);
        _this._btnReconnect.gameObject.SetActive(false);

        _this._bRun = bRun;
        _this.gameObject.SetActive(bRun);
    }

    public static bool IsRun()
    {
        if(null == _this)
            return false;
        return _this._bRun;
    }

    public static void SetRun(bool bRun)
    {
        if (null == _this)
            return;
        _this._bRun = bRun;
    }
}
