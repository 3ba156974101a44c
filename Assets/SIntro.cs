/*
 * Base intro scene shared by the intro subclasses. It keeps the intro state in a static field and
 * opens the login socket through the shared login net. It also plays intro effects and resets game
 * and saved login data. Subclasses override SetState to act on state changes, because the base
 * version does nothing. EffectShake arms a flag that EffectLoginTouch consumes, so one shake
 * yields at most one touch effect. GoIntro and InitLoginData are static and can run from any
 * scene.
 */
using System.Collections;
using UnityEngine;

public class SIntro : BaseScene
{
    /// <summary>
    /// Counts connection attempts. Connect pre-increments it and appends it to strSocket, so the
    /// first call names the socket login1 and the next one login2.
    /// </summary>
    public static int _iSocketCnt;
    public static SIntro _this;

    #region enum
    public enum E_STATE : byte
    {
        NONE = 0,

        S03_NAVER,
        S03_GOOGLE,
        S03_LINE,
        S03_LOGO,

        S04_LOGIN_WEB_LINE,

        S05_EFFECT,
        S05_EFFECTTING,

        S10_CLAUSAL,

        S20_CHECKSERVER,

        S30_PATCH_VERSION,

        S40_PATCH,

        S49_LOGIN_GOOGLE,

        S50_LOGIN,

        S51_LOGIN_WEB,
        S52_LOGIN_GUEST,
    }
    #endregion

    #region field
    /// <summary>
    /// Current intro state. It is static, so it stays set across instances, and subclass Update and
    /// touch handlers read it.
    /// </summary>
    public static SIntro.E_STATE _eState;
    public static string strSocket = "login";

    protected float _fTimeBlink;
    protected GameObject _goBtnLogin;
    protected GameObject _goBtnGuest;
    protected T3BaseButton _btnNormal;

    protected GameObject _goWinPaper;
    /// <summary>
    /// EffectShake sets this and EffectLoginTouch clears it, so the login touch effect spawns once
    /// per shake.
    /// </summary>
    protected bool _bLoginTouch;
    #endregion

    #region constructor
    #endregion

    public SIntro.E_STATE GetState()
    {
        return _eState;
    }

    //-------------------------------------------------------------------------
    #region MonoMethod
    public override void Awake()
    {
        base.Awake();

        _this = this;
    }


    #endregion

    //-------------------------------------------------------------------------
    #region CallbackMethod
    #endregion

    //-------------------------------------------------------------------------
    #region NetMethod
    public void Connect()
    {
		if(StringData.dicNetworkMsg.ContainsKey(4))
			SetText(StringData.dicNetworkMsg[4].GetDesc());
        
        // Host and port come from the auth data; the host string may be replaced below before the
        // socket opens.
        string strHost = SharedData.stAuthLine.GAMESERVER_ADDRESS;
        int iPort = SharedData.stAuthLine.GAMESERVER_PORT;

        // Only a dotted four-part host is checked against the two fixed addresses; any other host
        // leaves strLoginServer unchanged.
        string[] arrStrAddr = strHost.Split('.');
        if(4 == arrStrAddr.Length)
        {
            if( "203" == arrStrAddr[0] &&
                "0" == arrStrAddr[1] &&
                "113" == arrStrAddr[2] &&
                "10" == arrStrAddr[3])
            {
                SharedData.strLoginServer = "REAL";
            }
            else if( "203" == arrStrAddr[0] &&
                     "0" == arrStrAddr[1] &&
                     "113" == arrStrAddr[2] &&
                     "20" == arrStrAddr[3])
            {
                SharedData.strLoginServer = "ALPHA";
            }
        }


        BaseSock.eIPType eType = BaseSock.eIPType.IPv4;
        // Both values go by ref, so this call can replace the host string and the IP type that the
        // socket then uses.
        AMisc.GetHostIP(ref strHost, ref eType);
        
        

        // The scene is set on the shared login net before the socket is created with that net's
        // connect, disconnect and receive handlers.
        BaseScene._loginNet.SetScene(this);
        BaseScene._loginNet._socket = ClientSocketManager.Connect
        (strSocket + ++_iSocketCnt
        , strHost
        , iPort
        , eType
        //delegates
        , BaseScene._loginNet.OnConnected
        , BaseScene._loginNet.OnDisconnected
        , BaseScene._loginNet.OnReceive);


    }
    #endregion

    //-------------------------------------------------------------------------
    #region GetMethod
    #endregion

    //-------------------------------------------------------------------------
    #region SetMethod
    public void SetText(string strText)
    {
        AMisc.SetTextDynamic("Patch/font", strText);
    }

    /// <summary>
    /// The instance is parented under this scene object at its prefab local position, and its
    /// animation starts 0.2 seconds later in EffectCoroutine. The instance is returned at once.
    /// </summary>
    protected GameObject EffectPlay(string strPath)
    {
        GameObject goPref = (GameObject)Instantiate(Resources.Load(strPath));
        goPref.name = goPref.name.Replace("(Clone)", string.Empty);

        T3BaseObject.SetParent(goPref, this.gameObject, goPref.transform.localPosition);

        StartCoroutine(EffectCoroutine(goPref));

        return goPref;
    }

    protected IEnumerator EffectCoroutine(GameObject go)
    {
        yield return new WaitForSeconds(0.2f);
        AMisc.PlayAni(go);
    }

    protected void EffectShake()
    {
        if (null != this.gameObject)
            iTween.ShakePosition(this.gameObject, iTween.Hash("x", 10, "y", 10, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f));
        else
            Debug2.Log(">>>> SIntro.EffectShake >> null != this.gameObject ");

        // Arms EffectLoginTouch, so its next call spawns the touch effect.
        _bLoginTouch = true;
    }

    protected void EffectLoginTouch()
    {
        if (true == _bLoginTouch)
        {
            _goWinPaper = EffectPlay("Effect/prefab/ETC/LoginTouch");
            // Set after EffectPlay, so this overrides the prefab's own local position.
            _goWinPaper.transform.localPosition = new Vector3(0, -220, -100);
            _goWinPaper.transform.parent = this.gameObject.transform;
            _bLoginTouch = false;
        }
    }

    protected void SetPositionButton(float fX)
    {
        // Only x changes; each button keeps its own y and z. Both fields must be assigned before
        // this is called.
        _goBtnLogin.transform.localPosition = new Vector3(fX, _goBtnLogin.transform.localPosition.y, _goBtnLogin.transform.localPosition.z);
        _goBtnGuest.transform.localPosition = new Vector3(fX, _goBtnGuest.transform.localPosition.y, _goBtnGuest.transform.localPosition.z);
    }
    #endregion
    #region PrivateMethod
    #endregion
    #region InformationMethod

    /// <summary>
    /// Resets static login, home and friend state, then disconnects every client socket before
    /// loading the SIntro scene.
    /// </summary>
    public static void GoIntro()
	{
		AMisc._dicProgress.Clear();

        AMiscGame._iAssetBundleType = 0;
        AMiscGame._iAssetBundleType2 = 0;

		//로그인 정보 초기화
		SharedData.iTicket = 0;
		SharedData.iServerTimeSec = 0;
		SharedData.iTicketUpdateTimeSec = 0;


		//홈 초기화
		SHome._iMessageCount = 0;
		SHome._bInitHome = false;
		SHome._bOnceTutorial = false;
        HomeFriendsLine._this = null;
        HomeFriendsLine._goPrefab = null;
		SharedData._listFriendLine = null;
		HomeSheet.Instance.Clear();
		if(null != SMainMenu._this)
		{
			SMainMenu._this.GetComponent<SMainMenu>().ClerAllScene();
		}

		ClientSocketManager.DisconnectAll();
        Application.LoadLevel("SIntro");
    }

    //로그아웃시 웹캐시 다시 받기 위해
    public static void InitLoginData(bool bGuest = false)
    {
        // Wipes the saved ID and token and zeroes the stored flags. A guest call writes fixed
        // placeholder guest ID and token; any other call marks the user type as LINE.
        PlayerPrefs.SetString("ID", string.Empty);
        PlayerPrefs.SetString("TOKEN", string.Empty);
        PlayerPrefs.SetInt("LINE_FIRST", 0);
        PlayerPrefs.SetInt("WEB_EVENT", 0);
        PlayerPrefs.SetInt("WEB_NOTICE", 0);
        PlayerPrefs.SetInt("EVENT_REVIEW", 0);
        PlayerPrefs.SetInt("EVENT_RANK", 0);
        PlayerPrefs.SetInt("EVENT_FRIEND", 0);
        if (bGuest)
        {
            PlayerPrefs.SetString("ID_GUEST", "??");
            PlayerPrefs.SetString("TOKEN_GUEST", "????");

        }
        else
        {
            PlayerPrefs.SetInt("USERTYPE", (int)LoginNet.E_USERTYPE.LINE);
        }
    }
    #endregion


    /// <summary>
    /// Does nothing here; SIntroLine overrides it with the state handling.
    /// </summary>
    virtual public void SetState(E_STATE eState) { }
}
