/*
 * Runs the intro flow as a state machine on the static SIntro._eState. Start picks the first logo
 * state from the market, and SetState shows the view for each new state. The effect state plays
 * the intro animation and moves on to patching three seconds later through a timed Invoke. In the
 * login state, Update sets the login button's tag each frame from the saved user type and token.
 * OnTouchUp acts on that tag only while the state is still login.
 */
using UnityEngine;

public class SIntroLine : SIntro
{
	//-------------------------------------------------------------------------
	#region constructor
	public SIntroLine() { }
	#endregion

	//-------------------------------------------------------------------------
	#region MonoMethod
	public override void Awake()
	{
		base.Awake();
        
		SIntro._this = this;

		// get component
		_btnNormal = GameObject.Find("btnNormal").GetComponent<T3BaseButton>();

		// A new LoginNet replaces the shared static one each time this scene wakes; Connect later
		// uses it.
		BaseScene._loginNet = new LoginNet();


               KakaoLink.Init();
        
    }

	public override void Start()
    {
        base.Start();
        AMisc.LoadLevelInit(this.name);
        
        AMisc.Progress(false); //on,off

        // Android and any unlisted market both start with the logo; only Naver starts with its own
        // screen.
        switch((LoginNet.E_OS)LoginNet.GetMarket())
        {
		case LoginNet.E_OS.ANDROID:
            SetState(E_STATE.S03_LOGO);
            break;
		case LoginNet.E_OS.NAVER:
			SetState(E_STATE.S03_NAVER);
			break;
		default:
            SetState(E_STATE.S03_LOGO);
			break;
        }
    }

	public override void Update()
	{
		switch(SIntro._eState)
		{
		case E_STATE.S50_LOGIN:
			{
				string strToken = string.Empty;
				// GUEST reads the guest token. Any other user type reads TOKEN, falling back to a
				// question mark when nothing is stored.
				LoginNet.E_USERTYPE eUserType = (LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE");
				switch(eUserType)
				{
				case LoginNet.E_USERTYPE.GUEST:
					strToken = PlayerPrefs.GetString("TOKEN_GUEST");
					break;

				default:
					strToken = PlayerPrefs.GetString("TOKEN", "?");
					break;
				}
				
				// Until string data has loaded, the tag keeps its old value and no effect plays.
				if (false == StringData._bCompleteLoading)
					return;

                // With a stored token the button leads home (tag 9). EffectLoginTouch is called
                // every frame, but its flag limits it to one spawn per EffectShake.
                if (string.Empty != strToken)
                {
                    _btnNormal.iTag = 9; //홈
                    EffectLoginTouch();
                }
                else
                {
                    _btnNormal.iTag = 0; //로그인
                }
			}
			break;

		default:
			// Outside the login state the button always carries the login tag.
			_btnNormal.iTag = 0;
			break;
		}

    }
	#endregion

	//-------------------------------------------------------------------------
	#region CallbackMethod
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        // Touches count only in the login state, and only while neither a loading screen nor
        // string loading is running.
        if(E_STATE.S50_LOGIN != SIntro._eState)
            return;

        if (T3Loading.IsRun())
            return;

        if (StringData._bProcessLoading)
            return;

        switch (button.iTag)
        {
            // Tags 9 and 0 both show the progress indicator and open the login connection.
            case 9:
            case 0: //로그인
                AMisc.Progress(true); //on,off
                State50Login();
                break;
            case 11: //onValidate
                AMisc.Progress(true, false);
                break;
            case 12: //Gust
                SetState(E_STATE.S52_LOGIN_GUEST);
                break;
        }
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the three-second switch to patching.
    /// </summary>
    void MoveNextState()
    {
        SetState(SIntro.E_STATE.S40_PATCH);
    }

    void State50Login()
    {
        Connect();
    }
	#endregion

	//-------------------------------------------------------------------------
	#region GetMethod
	#endregion

	//-------------------------------------------------------------------------
	#region SetMethod
    public override void SetState(SIntro.E_STATE eState)
    {
        // Re-entering the current state is ignored. The state is stored before the switch so
        // nested SetState calls see it.
        if (eState == SIntro._eState)
            return;
        SIntro._eState = eState;

        switch (eState)
        {
            case E_STATE.S03_NAVER:
                Intro03AbleAge.Visible(this);
                break;
            case E_STATE.S03_GOOGLE:
                Intro03Google.Visible(this);
                break;
            case E_STATE.S03_LOGO:
                Intro03Logo.Visible(this);
                break;
            case E_STATE.S04_LOGIN_WEB_LINE:
                IntroLineApi.Instantiate();
                break;
            case E_STATE.S05_EFFECT:
                {
    
                    // Entering S05 resets the patch gauge, then moves straight to S05_EFFECTTING,
                    // which has no case and only stores the state. The effect work below still
                    // runs in this call.
                    Patchs.SetGauge("Patch/bar", 1080, 0);

                    SetState(SIntro.E_STATE.S05_EFFECTTING);
                    try
                    {

			Defines.LanguageType eCurrState = SharedData.GetCurrLanguage ();
			
			switch (eCurrState) {
			case Defines.LanguageType.JAP:
				EffectPlay ("Effect/prefab/Intro/IntroJapan");
				break;
			
		    
			default:
				//Trans Scene
				EffectPlay ("Effect/prefab/Intro/IntroEnglishF");
				break;
			}
                        
                        // Timeline from this call: the effect animation starts at 0.2 seconds, the
                        // shake at 0.8 seconds arms the login touch, and patching starts at 3
                        // seconds.
                        Invoke("EffectShake", 0.8f);

                    }
                    catch (System.Exception e)
                    {
                        Debug2.Log(">>>> SIntroLine.SetState >> " + e.ToString());
                    }

                    // This sits outside the try, so the move to patching is scheduled even when
                    // the effect throws.
                    Invoke("MoveNextState", 3f);


                }

                break;
            case E_STATE.S10_CLAUSAL:
                Intro10Clausal.Visible(this);
                break;
            case E_STATE.S20_CHECKSERVER:
				if(StringData.dicNetworkMsg.ContainsKey(1))
					SetText(StringData.dicNetworkMsg[1].GetDesc());
                Intro20CheckServer.Visible(this);
                break;
            case E_STATE.S30_PATCH_VERSION:
                Intro30PatchVersion.Visible(this);
                break;
            case E_STATE.S40_PATCH:
                Intro40Patch.Visible();
                break;
            case E_STATE.S49_LOGIN_GOOGLE:
                break;

            case E_STATE.S50_LOGIN:
                {
                    // The version text is the APP_VERSION_A value plus the AI version in
                    // parentheses, such as 1.2(5). It is written to two labels.
                    string strVersion = T3Lua.GetString("APP_VERSION_A");
					
					strVersion = strVersion + "(" + FcmCallback.GetAIVersion() + ")";
			
			    

                    AMisc.SetTextDynamic("SIntroDefault/fontVer", T3Lua.GetString("VERSION") + strVersion);

                    string strVersionLine = T3Lua.GetString("VERSION") + strVersion;
                    // The scene's own label appends the plugin phase unless that phase equals
                    // real, ignoring case; a beta phase gives the version followed by beta.
                    if (T3LinePlugin.GetPhase().ToLower().CompareTo("real") != 0)
                        strVersionLine = strVersionLine + T3LinePlugin.GetPhase();
                    AMisc.SetTextDynamic(this.name + "/fontVer", strVersionLine);


                }
                break;

            case E_STATE.S52_LOGIN_GUEST:
                int iTemp = 0;
                if (0 == iTemp)
                {
                    // Shows the guest warning popup with an OK button, parented under this scene
                    // object.
                    PopupGuestWarning.InstantiatePrefab(this.gameObject, T3Popup.E_TYPE.OK);
                }
                else
                {
                    AMisc.Progress(true); //on,off
                    Intro52LoginGuest.Visible(this);
                }
                break;
        }
    }
    #endregion

	//-------------------------------------------------------------------------
	#region PrivateMethod
	#endregion

}
