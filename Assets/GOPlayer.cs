/*
 * Drives the on-pitch 3D and 2D look of one footballer from the match simulation. Awake builds a
 * low-detail mesh in objChar[0], and SetInfo adds a high-detail mesh in objChar[1] and applies
 * face, skin, glove, hair and uniform textures. Each tick an outside caller passes the field index
 * to UpdateTime, which reads position and velocity from FcmCallback, picks a per-mode handler
 * (keeper, throw-in, corner, defence, ceremony or free play) and chooses run, walk or idle clips.
 * Kick, GKCatch and the deferred events from SetEvent/UpdateEvent start one-shot actions through
 * SetAction; while tickAni is set, locomotion clips are held back. Static fields (texture caches,
 * tickShoot, nShootCount, DribbleCount, LastPlayer) are shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GOPlayer : GoBase
{
	/// <summary>
	/// Distance in world units used three ways: a position gap above it makes UpdateInGame snap
	/// instead of lerp, GKCatch uses it as the upper height band, and UpdateShadow4 uses it as the
	/// shadow width and base length.
	/// </summary>
	private const float INTERPOLATE_LEN = 20f;
    /// <summary>
    /// UpdateLOD picks the high mesh only while the viewing camera is closer than this.
    /// </summary>
    private const float LOD_LEN = 150f;
    /// <summary>
    /// LOD values double as indices into objChar, so LOD_LOW selects the mesh from InitLowMesh and
    /// LOD_HIGH the one from SetInfo.
    /// </summary>
    private const int LOD_LOW = 0;
    private const int LOD_HIGH = 1;

	/// <summary>
	/// Assigned in Start, so with many players on the field it holds whichever instance started
	/// last.
	/// </summary>
	public static GOPlayer _this; 

	public T3DynamicFont _fontName;
	public exSprite _sprHealth;
	public exSprite _sprMinimapIcon;

	/// <summary>
	/// Slot 0 holds the low mesh created in Awake and slot 1 the high mesh created in SetInfo;
	/// UpdateInGame does nothing until both are set.
	/// </summary>
	public SkinMesh[] objChar;
	/// <summary>
	/// Shadow renderers: UpdateShadow1 tints the first one and hides the rest, while Set3D and
	/// Set3DQuality switch them on or off.
	/// </summary>
	public GameObject[] objShadow;
	/// <summary>
	/// Shadow transforms that are placed and stretched each frame; UpdateShadow4 reads one
	/// MPGame.vecLightPos entry per element.
	/// </summary>
	public GameObject[] objShadowP;
	public GameObject objIcon;
	/// <summary>
	/// Hair prefabs chosen by stPlayer.iHairStyle - 1, so a hair style of 0 or one past the array
	/// gives no hair.
	/// </summary>
	public GameObject [] hairStyle;
	/// <summary>
	/// Emission colours indexed directly by stPlayer.iHairColor.
	/// </summary>
	public Color [] hairColor;
    
    /// <summary>
    /// Also used as the turn slerp rate, as the base angle tolerance in GKCatch (10 * 1.5 = 15
    /// degrees) and UpdateGoalKeeper, and as the camera height in SetFreeKick.
    /// </summary>
    public const float damping = 10.0f;
    /// <summary>
    /// Slow lerp rate for a keeper who holds or is catching or punching the ball, and the narrow
    /// 1-degree punch tolerance when the keeper faces yaw 0 or 180.
    /// </summary>
    private const float KEEPER_DAMP = 1.0f;
    private const float KEEPER_JUMP_MAG = 6.0f;
    /// <summary>
    /// Evaluates to 200; a keeper farther than this from the ball uses the plain idle clip instead
    /// of the danger idle.
    /// </summary>
    private const float KEEPER_DANGER_LEN = 2000 * 0.1f;
    /// <summary>
    /// UpdateMoveAniSpeed clamps the run-clip playback factor between MIN_V_SPEED and this value.
    /// </summary>
    private const float MAX_V_SPEED = 1.2f;
    private const float MIN_V_SPEED = 0.9f;
    /// <summary>
    /// Reference speeds that turn the simulated velocity into a clip playback rate: run 6.75, walk
    /// 2.5, run-back 4, side-step 3. V_WALK is also the fixed speed of the heading and trapping
    /// clips.
    /// </summary>
    private const float V_RUN = 6.75f;   
    private const float V_WALK = 25 * 0.1f;   
    private const float V_RUNBACK = 40 * 0.1f;   
    private const float V_RUNSIDE = 30 * 0.1f;
    /// <summary>
    /// A velocity above this picks the run clip (one unit lower when the ball is near);
    /// weak-dribble and the defence handler test against it too.
    /// </summary>
    private const float SPEED_RUN = 4.0f;
    private const float SPEED_DEF_RUN = 6.0f;
    /// <summary>
    /// Besides the walk threshold, this 0.3 serves as the crossfade time for looping clips, the
    /// default shadow alpha, a dribble sound pitch, and the time trimmed from each action's length
    /// in SetAction.
    /// </summary>
    private const float SPEED_WALK = 0.3f;

    private const int DIR_CENTER = 0;
    private const int DIR_LEFT = 1;
    private const int DIR_RIGHT = 2;
    
    /// <summary>
    /// Each ANI_ value is an index into strAni; SetAni rejects ANI_NONE and anything outside the
    /// array.
    /// </summary>
    public const int ANI_NONE = -1;
    public const int ANI_IDLE = 0;
    public const int ANI_SLOW_RUN = 1;
    public const int ANI_RUN = 2;
    public const int ANI_RUNBACK = 3;
    public const int ANI_SIDE_LEFT = 4;
    public const int ANI_SIDE_RIGHT = 5;
    public const int ANI_STUMBLE_RUN = 6;
    public const int ANI_JUMP_HEADING = 7;
    public const int ANI_STAND_HEADING = 8;
    public const int ANI_PASS_LEFT = 9;
    public const int ANI_PASS_RIGHT = 10;
    public const int ANI_HEEL_LEFT = 11;
    public const int ANI_HEEL_RIGHT = 12;
    public const int ANI_SKILL01 = 13;
    public const int ANI_SKILL02 = 14;
    public const int ANI_THROW_IN = 15;
    public const int ANI_TACKLE_LEFT = 16;
    public const int ANI_TACKLE_RIGHT = 17;
    public const int ANI_TACKLE_DOWN = 18;
    public const int ANI_IDLE_BALL = 19;
    public const int ANI_POWER_KICK = 20;
    public const int ANI_WEAK_DRIBBLE = 21;
    public const int ANI_TRAPPING = 22;
    public const int ANI_CEREMONY_01 = 23;
    public const int ANI_CEREMONY_02 = 24;
    public const int ANI_CEREMONY_03 = 25;
    public const int ANI_CEREMONY_04 = 26;
    public const int ANI_CEREMONY_RUN_01 = 27;
    public const int ANI_CEREMONY_RUN_02 = 28;
    public const int ANI_CEREMONY_GK = 29;
    public const int ANI_GK_CATCH_GROUND = 30;
    public const int ANI_GK_CATCH_CENTER = 31;
    public const int ANI_GK_CATCH_LEFT = 32;
    public const int ANI_GK_CATCH_RIGHT = 33;
    public const int ANI_GK_DANGER_IDLE = 34;
    public const int ANI_GK_CATCH_HIGH = 35;
    public const int ANI_OVERHEAD_KICK_LEFT = 36;
    public const int ANI_OVERHEAD_KICK_RIGHT = 37;
    public const int ANI_IDLE_STAND = 38;
    public const int ANI_GK_PUNCH_LEFT = 39;
    public const int ANI_GK_PUNCH_RIGHT = 40;
    public const int ANI_GK_PUNCH_CENTER_LOW = 41;
    public const int ANI_GK_PUNCH_CENTER_MID = 42;
    public const int ANI_INTERCEPT_LEFT = 43;
    public const int ANI_INTERCEPT_RIGHT = 44;
    public const int ANI_FREEKICK_DEFENCE = 45;
    public const int ANI_INFRONT_KICK_LEFT = 46;
    public const int ANI_INFRONT_KICK_RIGHT = 47;
    public const int ANI_INSTEP_PASS_LEFT = 48;
    public const int ANI_INSTEP_PASS_RIGHT = 49;
    public const int ANI_GK_THROW_PASS_RIGHT = 50;

    /// <summary>
    /// SetShoot multiplies distance / sqrt(ball speed) by SHOOT_CONST and caps the result at
    /// MAX_TERM_SHOOT seconds.
    /// </summary>
    private const float SHOOT_CONST = 0.033f;
    private const float MAX_TERM_SHOOT = 0.4f;
	/// <summary>
	/// Ball distance under which a player counts as at the ball: it lowers the run threshold by one
	/// and changes the first-half defence tests.
	/// </summary>
	private const float BALL_NEAR = 2f;

	/// <summary>
	/// Within this distance of the ball a moving defender runs forward even when the ball is more
	/// than 45 degrees off his path.
	/// </summary>
	private const float DEFENCE_LEN = 6f;

    /// <summary>
    /// Field index of the last kicker or shooter; Start resets it to -1 and Kick writes it.
    /// </summary>
    public static int LastPlayer = -1;
    /// <summary>
    /// Keeper field indices. CheckDefence and GetTargetGoal also split the teams with them: indices
    /// below LEFT_GOAL_KEEPER form one side.
    /// </summary>
    public static int LEFT_GOAL_KEEPER = 19;
    public static int RIGHT_GOAL_KEEPER = 1;

    /// <summary>
    /// Clip played when velocity is at or below SPEED_WALK; the mode handlers and events set it.
    /// </summary>
    private int nIdleAni;
    /// <summary>
    /// Stays -1 until the first UpdateLOD call; Kick, LookBall and the shadow updates return early
    /// while it is negative.
    /// </summary>
    private int nLODIndex = -1;
	public int _iIdx = -1; //On Field player index from 0..22

    /// <summary>
    /// tickAni is the MPGame tickNow at which a one-shot action started and termAni its duration;
    /// tickAni of 0 means no action is running and locomotion may choose clips.
    /// </summary>
    private float tickAni;
    private float termAni;
    /// <summary>
    /// Delay in seconds after MoveTo before UpdateIntro speeds up the slow-run clip; 0 once
    /// applied.
    /// </summary>
    private float tickDelay;

    /// <summary>
    /// Clip names in the same order as the ANI_ constants; the last constant (50) must remain the
    /// last entry, because SetAni and SetAction index this array with those values.
    /// </summary>
    public static string[] strAni = 
	{
		"0013_P_DefenceLeft_Idle_rot",
		"0205_P_SlowRun_rot",
		"0206_P_FastRun_rot",
		"0207_P_RunBack_rot",
		"0208_P_SideRun_Left_rot",
		"0210_P_SideRun_Right_rot",
		"0223_P_StumbleRun_rot",
		"0516_P_JumpHeading02_rot",
		"0524_P_InPlaceHeading01_rot",
		"0901_P_InsidePass01_Left_V2_rot",
		"0903_P_InsidePass01_Right_V2_rot",
		"0913_P_BackHeelingKick01_Left_rot",
		"0916_P_BackHeelingKick01_Right_rot",
		"1302_P_Indi-Skill03_rot",
		"1303_P_Indi-Skill04_rot",
		"1901_P_ThrowIN01_rot",
		"1976_P_SlidingTackle_Left_rot",
		"1979_P_SlidingTackle_Right_rot",
		"2026_P_TackleDown01_rot",
		"2258_G_idle_Ball01_rot",
		"0554_P_PowerKick04_Left_rot",
		"0226_P_NormalDribble01_V2_rot",
		"1501_P_ChestTrapping01_rot",
		"0105_PS_Ceremony05_rot",
		"0109_PS_Ceremony09_rot",
		"0115_PS_Ceremony15_rot",
		"0111_PS_Ceremony11_rot",
		"0213_P_Ce-run01_rot",
		"0112_PS_Ceremony12_rot",
		"0117_PS_Ceremony17_rot",
		"2253_G_GroundBallCatch_Center_rot",
		"2254_G_CatchBall_center_rot",
		"2366_G_Catch_Left_Middle_Near_S_rot",
		"2369_G_Catch_Right_Middle_Near_S_rot",
		"2256_G_Danger_idle_rot",
		"2423_G_Catch_Center_High_S_rot",
		"0556_P_OverheadKick_Left_rot",
		"0557_P_OverheadKick_Right_rot",
		"0029_P_Idle07_rot",
		"2358_G_PunchLeft_middle_rot",
		"2361_G_PunchRight_middle_rot",
		"2428_G_Punch_Center_Low_Pressing_S_rot",
		"2429_G_Punch_Center_Middle_Pressing_S_rot",
		"1982_P_RunInterception_Left_rot",
		"1983_P_RunInterception_Right_rot",
		"0005_P_FreeKickDefense_rot",
		"0520_P_InfrontKick01_Left_rot",
		"0522_P_InfrontKick01_Right_rot",
		"0911_P_InStepPass01_Left_V2_rot",
		"0912_P_InStepPass01_Right_V2_rot",
		"2257_G_ThrowPass01_rot",
	};

	/// <summary>
	/// Race-keyed texture caches shared by all players and filled lazily in SetInfo; DestroyTexture
	/// is empty, so entries stay for the life of the process.
	/// </summary>
	public static Dictionary<int, Texture2D> _dicFace = new Dictionary<int, Texture2D>();
	public static Dictionary<int, Texture2D> _dicSkin = new Dictionary<int, Texture2D>();
	public static Dictionary<int, Texture2D> _dicGlove = new Dictionary<int, Texture2D>();

	/// <summary>
	/// Index of the base-layer clip now playing, -1 before the first SetAni. nUpperAnimation is the
	/// looping layer-1 clip, -1 when none.
	/// </summary>
	private int nAnimation = -1;
    private int nUpperAnimation = -1;
    /// <summary>
    /// Locomotion clips chosen by the mode handlers; the ceremony code replaces both with a
    /// ceremony run clip.
    /// </summary>
    private int nWalkAni = ANI_SLOW_RUN;
    private int nRunAni = ANI_RUN;

    /// <summary>
    /// Anything but HIGH makes every per-mesh loop touch only objChar[0], and SetInfo reads it to
    /// decide on a dedicated high-poly mesh, so set it first.
    /// </summary>
    protected Defines.E_PLAYER_QUALITY _ePlayerQuality = Defines.E_PLAYER_QUALITY.HIGH;
    /// <summary>
    /// Set in SetInfo from the mesh scale; UpdateMoveAniSpeed divides the game speed by it, so
    /// taller players step more slowly.
    /// </summary>
    private float fScaleSpeed = 1.0f;
    /// <summary>
    /// This player's own set-piece mode, copied from the game when Kick sees DEADBALL_KICKER and
    /// put back to PlayOn after a throw-in or corner kick.
    /// </summary>
    private Defines.EFmtPlayMode playMode = Defines.EFmtPlayMode.PlayOn;
    /// <summary>
    /// Simulated velocity, refreshed each UpdateInGame; GKCatch and the dribble branch of Kick read
    /// the value from the latest frame.
    /// </summary>
    private Vector3 vecVelocity = Vector3.zero;

    /// <summary>
    /// Straight-line intro move state from MoveTo; a tickTermMoveIntro of 0 means no intro move is
    /// pending.
    /// </summary>
    private Vector3 vecTargetPosIntro;
    private Vector3 vecStartPosIntro;
    private float tickStartMoveIntro = 0;
    private float tickTermMoveIntro = 0;
    
    /// <summary>
    /// One pending event slot: 0 means empty, and a later SetEvent overwrites an earlier one that
    /// has not fired yet.
    /// </summary>
    private float tickEvent = 0f;
    private int nEventType;
    /// <summary>
    /// Animation index that EVENT_ACTION passes to SetAction.
    /// </summary>
    private int nEventArg = -1;
    public const int EVENT_NONE = -1;
    public const int EVENT_FREE_KICK = 0;
    public const int EVENT_FREE_KICK_D = 1;
    public const int EVENT_SHOOT = 2;
    public const int EVENT_CORNER_KICK = 3;
    public const int EVENT_ACTION = 4;
    public const int EVENT_LOOK_BALL = 5;
    public const int EVENT_GOALKICK = 6;
    public const int EVENT_CEREMONEY = 7;

	protected GameObject meshLowPrefab;
	protected GameObject meshHighPrefab;
    
    /// <summary>
    /// Runs before Start, so objChar[0] exists when Start calls SetTexture.
    /// </summary>
    private void Awake()
    {
        InitLowMesh();
    }

    /// <summary>
    /// 메뉴화면이나 텍스트 용으로 활용되고 경기용 효과(이펙트 bone 추가)는 넣지않는다.
    /// </summary>
    private void InitLowMesh()
    {
		// Loads the shared prefab, adds a SkinMesh to it when missing, marks it low and calls
		// InitParts on the prefab before the clone is made; the clone is parented at this object's
		// origin.
		meshLowPrefab = (GameObject) SharedData.wwwAssetData3D.assetBundle.Load("Char", typeof(GameObject));
		SkinMesh viewMesh = meshLowPrefab.GetComponent<SkinMesh>();
		
		if (null == viewMesh)
		{
			viewMesh = meshLowPrefab.AddComponent<SkinMesh>();
		}
		viewMesh.bHigh = false;
		viewMesh.InitParts();
		
		objChar[0] = (SkinMesh) Instantiate(viewMesh, Vector3.zero, Quaternion.identity);
		objChar[0].transform.parent = transform;
		objChar[0].transform.localPosition = Vector3.zero;
		
    }
    
    // Use this for initialization
    protected override void Start()
    {
        // Set before base.Start so code it reaches can already use the static reference.
        _this = this;
        base.Start();
        // Applies _texUniform3D and _texUniform2D to the meshes and icon; SetUniformImage must
        // have stored them beforehand for them to show.
        SetTexture();

        LastPlayer = -1;
    }

    private void OnDestroy()
    {
    }

	
	public static void DestroyTexture()
	{
	}

    /// <summary>
    /// Toggles the 3D meshes and the flat icon. The high mesh is shown only when LOD is already
    /// high. Shadows are only switched off here; Set3DQuality switches them back on. Both branches
    /// turn the icon to face the ball camera: small and raised by 15 in 3D, full size at the origin
    /// in 2D.
    /// </summary>
    public override void Set3D(bool b3)
    {
        b3D = b3;

        objChar[0].SetVisible(b3D);
        if (null != objChar[1])
        {
            if(nLODIndex == LOD_HIGH)
                objChar[1].SetVisible(b3D);
        }
        
        if (!b3D)
        {
            for(int i=0; i<objShadow.Length; i++) 
			{
				if(objShadow[i].renderer != null)
                	objShadow[i].renderer.enabled = false;
			}
        }

        if (null != objIcon)
            objIcon.renderer.enabled = !b3D;

        if (b3D)
        {
            _Camera = MPGame._cameraBall;
            objIcon.transform.LookAt(objIcon.transform.position + _Camera.transform.rotation * Vector3.forward, _Camera.transform.rotation * Vector3.up);
            objIcon.transform.localScale = new Vector3(0.3f, 0.3f, 1.0f);
            objIcon.transform.localPosition = new Vector3(0, 15.0f, 0);
        }
        else
        {
            _Camera = MPGame._cameraBall;
            objIcon.transform.LookAt(objIcon.transform.position + _Camera.transform.rotation * Vector3.forward, _Camera.transform.rotation * Vector3.up);
			objIcon.transform.localScale = new Vector3(1f, 1f, 1.0f);
            objIcon.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
    
	//CameraPlayer.cs가아닌 cameraDetail에 접근하기위해서 2D일 경우 다시한번 icon이 보이게끔 처리.
	public void Resetting2DIcon(bool is3D)
	{
        if (null != objIcon)
        {
            objIcon.renderer.enabled = !is3D;
        }		
	}

	/// <summary>
	/// After this, UpdateInGame returns at once until SetInfo instantiates a new high mesh.
	/// </summary>
	public void ClearHighPolygonMesh()
	{
		if (objChar [1] != null) 
		{
			Destroy (objChar [1].gameObject);
			objChar [1] = null;
		}
	}

    /// <summary>
    /// Builds the high mesh, scales both meshes by height, and applies textures and hair. Worked
    /// race case: an input race of 3 becomes iRace 4, so the textures use race 1 but the mesh is
    /// "Char_HIGH_4".
    /// </summary>
    public void SetInfo(Defines.STPlayer stPlayer)
    {
		bool bHaveHighPolygonMesh = false;
		        
        // The incoming race is zero-based and shifted to start at 1. Values outside 1..5, and the
        // value 4, use race 1 for the textures. iBakRace keeps the shifted value for the high mesh
        // name below, and values outside 1..5 use race 1 there.
        int iRace = stPlayer.iRace + 1;
        int iBakRace = iRace;
        if (iRace < 1 || iRace == 4 || iRace > 5)
        {
            iRace = 1;
        }
        if (iBakRace < 1 || iBakRace > 5)
        {
            iBakRace = 1;
        }

        // A dedicated high-poly model is used only when AMiscGame approves the origin id and
        // quality is HIGH; otherwise the generic race mesh is loaded.
        int originID = AMiscGame.GetOriginID(stPlayer.iLicenseNumber);
        bool bValid = AMiscGame.IsHighPolygonPlayer(originID);
		
		if (bValid && _ePlayerQuality == Defines.E_PLAYER_QUALITY.HIGH) 
		{
			bHaveHighPolygonMesh = true;

            // The prefab name is the origin id written in decimal.
            string meshName = originID.ToString();
			meshHighPrefab = (GameObject) SharedData.wwwAssetData3D.assetBundle.Load(meshName, typeof(GameObject));
			SkinMesh viewMesh = meshHighPrefab.GetComponent<SkinMesh>();
			
			if (null == viewMesh)
			{
				viewMesh = meshHighPrefab.AddComponent<SkinMesh>();
			}
			viewMesh.bHigh = true;
			viewMesh.InitParts();
			
			if (null != viewMesh)
			{
				// Only the component is cloned; the result is parented and scaled after both
				// branches.
				objChar[1] = (SkinMesh)Instantiate(viewMesh, Vector3.zero, Quaternion.identity);
			}
		}
		else
		{
			//원래 고폴리곤메쉬 초기화 되어있는 상황에서 일반메쉬로 변경해야하는경우.
			string tempMeshName = "Char_HIGH_" + iBakRace.ToString();
	
			meshHighPrefab = (GameObject) SharedData.wwwAssetData3D.assetBundle.Load(tempMeshName, typeof(GameObject));
			SkinMesh viewMesh = meshHighPrefab.GetComponent<SkinMesh>();
			
			if (null == viewMesh)
			{
				viewMesh = meshHighPrefab.AddComponent<SkinMesh>();
			}
			viewMesh.bHigh = true;
			viewMesh.InitParts();
			
            if (null != viewMesh)
            {
                objChar[1] = (SkinMesh)Instantiate(viewMesh, Vector3.zero, Quaternion.identity);
		    }
		}
		


        // A height of 0 means unknown and falls back to 180. Scale is 1.1 * height / 180; for 190
        // that is about 1.161, and fScaleSpeed below becomes (1.161 - 1) * 0.5 + 1, about 1.081.
        float fHeight = 180f;
        if (stPlayer.iHeight != 0)
            fHeight = (float)stPlayer.iHeight;

        float fScale = 1.1f * fHeight / 180f;
        objChar[1].transform.parent = this.transform;
        objChar[1].transform.localPosition = Vector3.zero;
        objChar[1].transform.localScale = new Vector3(fScale, fScale, fScale);

        objChar[0].transform.localScale = new Vector3(fScale, fScale, fScale);

        // With a dedicated high-poly model the loop stops before index 1, so that mesh keeps its
        // own textures and hair; a generic high mesh gets the hair too.
        int iLength = objChar.Length;
		Texture2D tempTex2D = null;
        for (int i = 0; i < iLength; i++)
        {
			if(bHaveHighPolygonMesh && i == LOD_HIGH)
				break;
			
			
            if(null != objChar[i])
            {
                objChar[i].transform.localScale = new Vector3(fScale, fScale, fScale);
                fScaleSpeed = (objChar[i].transform.localScale.x - 1f) * 0.5f + 1f;
                                
                // Face, skin and glove textures go on the low mesh only, at part indices 5, 3 and
                // 4. For race 2 the names are "face_02_f01", "skin_02_01" and "gloves_02_01".
                if(i == 0) //low-polygon              
                {
                    if (objChar[i].objParts[5])
                    {
                        if (_dicFace.ContainsKey(iRace)) tempTex2D = _dicFace[iRace];
                        else
                        {
                            tempTex2D = (Texture2D) SharedData.wwwAssetData3D.assetBundle.Load("face_0" + iRace.ToString() + "_f01", typeof(Texture2D));
                            _dicFace.Add(iRace, tempTex2D);
                        }

                        objChar[i].objParts[5].renderer.material.mainTexture = tempTex2D;
                    } 
                    
                    if (objChar[i].objParts[3])
                    {
                        if (_dicSkin.ContainsKey(iRace)) tempTex2D = _dicSkin[iRace];
                        else
                        {
                            string strTextrueName = "skin_0" + iRace.ToString() + "_01";
                            tempTex2D = (Texture2D) SharedData.wwwAssetData3D.assetBundle.Load(strTextrueName, typeof(Texture2D));
                            _dicSkin.Add(iRace, tempTex2D);
                        }

                        objChar[i].objParts[3].renderer.material.mainTexture = tempTex2D;
                    }
                    
                    if (objChar[i].objParts[4])
                    {
                        if (_dicGlove.ContainsKey(iRace)) tempTex2D = _dicGlove[iRace];
                        else
                        {
                            string strTextrueName = "gloves_0" + iRace.ToString() + "_01";
                            tempTex2D = (Texture2D) SharedData.wwwAssetData3D.assetBundle.Load(strTextrueName, typeof(Texture2D));
                            _dicGlove.Add(iRace, tempTex2D);
                        }

                        objChar[i].objParts[4].renderer.material.mainTexture = tempTex2D;
                    }
                }

                // Any existing hair object is destroyed first, so after this the null test below
                // holds and a new hair clone is built.
                if(objChar[i].objParts[6] != null)
                {
                    Destroy(objChar[i].objParts[6]);
                    objChar[i].objParts[6] = null;
                }

                if(objChar[i].objParts[6] == null)
                {
                    int n = stPlayer.iHairStyle-1;
                    if(n >= 0 && n < hairStyle.Length)
                    {
                        objChar[i].objParts[6] = (GameObject)Instantiate(hairStyle[n], Vector3.zero, Quaternion.identity);
                        if(objChar[i].objParts[6] != null)
                        {
                            // The hair is parented to part 8 with identity local transform, so it
                            // follows that bone.
                            objChar[i].objParts[6].transform.parent = objChar[i].objParts[8].transform;
                            objChar[i].objParts[6].transform.localPosition = Vector3.zero;
                            objChar[i].objParts[6].transform.localRotation = Quaternion.identity;
                            objChar[i].objParts[6].transform.localScale = new Vector3(1, 1, 1);
                        }
                
                        int n2 = stPlayer.iHairColor;
                        // The colour is applied only when the hair clone was made, because it sits
                        // inside the hair-style range check.
                        if(n2 >= 0 && n2 < hairColor.Length)
                        {
                            objChar[i].objParts[6].renderer.material.SetColor("_Emission", hairColor[n2]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Puts the 3D uniform on parts 0 to 2 of each mesh that has at least five parts with part 0
    /// present, then gives the icon the 2D uniform and restores its visibility for the current
    /// 2D/3D state.
    /// </summary>
    public void SetTexture()
    {
        int iLength = objChar.Length;
        for (int i = 0; i < iLength; i++)
        {
			if(null != objChar[i] && objChar[i].objParts != null && objChar[i].objParts.Length >= 5 && objChar[i].objParts[0])
			{
                objChar[i].objParts[0].renderer.material.mainTexture = _texUniform3D;
				
                if(objChar[i].objParts[1])
                	objChar[i].objParts[1].renderer.material.mainTexture = _texUniform3D;
				
                if(objChar[i].objParts[2])
                	objChar[i].objParts[2].renderer.material.mainTexture = _texUniform3D;
			}
        }

        if (null != objIcon)
        {
            _Camera = MPGame._cameraBall;
            objIcon.transform.LookAt(objIcon.transform.position + _Camera.transform.rotation * Vector3.forward, _Camera.transform.rotation * Vector3.up);
            AMisc.SetImage(objIcon, _texUniform2D, false);
            Resetting2DIcon(b3D);        
        }
    }

	/// <summary>
	/// Loads the named texture from the bundle once per mesh on every call, with no cache, and puts
	/// it on part 4.
	/// </summary>
	public void SetGKGloves(string strTexture)
	{
		int iLength = objChar.Length;
		for (int i = 0; i < iLength; i++)
		{
			if(null != objChar[i] && objChar[i].objParts != null && objChar[i].objParts.Length >= 5 )
			{
				if(objChar[i].objParts[4])
					objChar[i].objParts[4].renderer.material.mainTexture =  (Texture2D) SharedData.wwwAssetData3D.assetBundle.Load(strTexture, typeof(Texture2D));
			}
		}
		
	}
	
	//AI user 처리.
    public void SetUniformImage(Texture2D tex2D, Texture2D tex3D)
    {
        _texUniform2D = tex2D;
        _texUniform3D = tex3D;        
    }

    /// <summary>
    /// Plays a clip on layer 1 mixed into the hierarchy under the part at index ANI_HEEL_LEFT (11)
    /// only, crossfading in 0.001 s. The clip is recorded only if it loops, so RemoveUpperAni
    /// cannot undo a non-looping one, and asking for the recorded clip again does nothing.
    /// </summary>
    public void AddUpperAni(int nAni)
    {
		if(nUpperAnimation == nAni)	return;

        int iLength = objChar.Length;
		if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
			iLength = 1;

        AnimationState state;

        for (int i = 0; i < iLength; i++)
        {
            state = objChar[i].animation[strAni[nAni]];
            state.layer = 1;
            state.blendMode = AnimationBlendMode.Blend;
            if (state.wrapMode == WrapMode.Loop) nUpperAnimation = nAni;
            state.AddMixingTransform(objChar[i].objParts[ANI_HEEL_LEFT].transform, true);


            objChar[i].animation.CrossFade(strAni[nAni], 0.001f);
        }
    }

    /// <summary>
    /// Sets the stored clip's state back to layer 0, Additive, without its mixing transform, but
    /// does not stop it; nothing happens when no looping upper clip is recorded.
    /// </summary>
    public void RemoveUpperAni()
    {
        if (nUpperAnimation == -1) return;

        int iLength = objChar.Length;
		if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
			iLength = 1;

        AnimationState state;
        for (int i = 0; i < iLength; i++)
        {
            state = objChar[i].animation[strAni[nUpperAnimation]];
            state.layer = 0;
            state.blendMode = AnimationBlendMode.Additive;
            state.RemoveMixingTransform(objChar[i].objParts[ANI_HEEL_LEFT].transform);
        }

        nUpperAnimation = -1;
    }

    /// <summary>
    /// Outside PlayOn the action timers are cleared before anything else, so locomotion takes over
    /// again. Repeats of the current clip and out-of-range indices stop here.
    /// </summary>
    private void SetAni(int nAni)
    {
		if(MPGame._this._ePlayMode != Defines.EFmtPlayMode.PlayOn)
        {
            tickAni = 0f;
            termAni = 0f;
        }

        if (nAni == nAnimation) 
		{
            return;
		}
        if (nAni < 0) return;
        if (nAni >= strAni.Length) return;

        // The default 0.1 s crossfade becomes SPEED_WALK (0.3 s) for looping clips.
        float fSpeed = 0.1f;

		int iLength = objChar.Length;	//LOD.
		if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
			iLength = 1;
		
        AnimationState state;
        for (int i = 0; i < iLength; i++)
        {
            if (null != objChar[i])
            {
                state = objChar[i].animation[strAni[nAni]];
				
				// A missing clip on a mesh is skipped, and nAnimation is not updated for that
				// mesh.
				if(null == state)
				{
					continue;		//없는에니메이션도 불릴수있다. stop index를 확인할것.
				}
				
                if (state.wrapMode == WrapMode.Loop)
                {
                    fSpeed = SPEED_WALK;
                }
				
                // Leaving a ceremony clip uses Play instead of a crossfade. nAnimation is written
                // on the first mesh, so the second mesh tests the new value.
                if (nAnimation >= ANI_CEREMONY_01 && nAnimation <= ANI_CEREMONY_04)
                {
                    nAnimation = nAni;
                    objChar[i].animation.Play(strAni[nAnimation]);
                }
                else
                {
                    nAnimation = nAni;
                    objChar[i].animation.CrossFade(strAni[nAnimation], fSpeed);
                }

                state.layer = 0;

                // When the ball is parented to part 9 of either mesh and no upper clip is running,
                // the ball-holding clip is layered on top.
                if (MPGame._this._scrBall != null)
                {
                    if (objChar[1] != null)
                    {
                        if (MPGame._this._scrBall.transform.parent == objChar[0].objParts[9].transform ||
                            MPGame._this._scrBall.transform.parent == objChar[1].objParts[9].transform)
                        {
                            if (nUpperAnimation == -1)
                            {
                                AddUpperAni(ANI_IDLE_BALL);
                            }
                        }
                    }
                }

                // Game speed scales clip speed only during the two halves. Per clip: power kick
                // and passes 1, headings and trapping 2.5, in-front kicks and interceptions 1.5,
                // throw-in 4; at game speed 2 the throw-in plays at 8.
                float fTimeScale = 1.0f;
                if (MPGame._this._eState == MPGame.eSTATE.FIRST_HALF || MPGame._this._eState == MPGame.eSTATE.SECOND_HALF)
                {
                    fTimeScale = MPGame._this._iGameSpeed;
                }
                if (nAni == ANI_POWER_KICK)
                {
                    state.speed = 1.0f*fTimeScale;
                }
                else if (nAnimation == ANI_PASS_LEFT || nAnimation == ANI_PASS_RIGHT)
                {
                    state.speed = 1.0f*fTimeScale;
                }
                else if (nAni == ANI_STAND_HEADING || nAni == ANI_JUMP_HEADING || nAni == ANI_TRAPPING)
                {
                    state.speed = V_WALK*fTimeScale;	//슬로우!
                }
                else if (nAni == ANI_INFRONT_KICK_LEFT || nAni == ANI_INFRONT_KICK_RIGHT || nAni == ANI_INTERCEPT_RIGHT || nAni == ANI_INTERCEPT_LEFT)
                {
                    state.speed = 1.5f *fTimeScale;	//슬로우!
                }
                else if (nAni == ANI_THROW_IN)
                {
                    state.speed = 4.0f*fTimeScale;
                }
                else
                {
                    state.speed = 1.0f*fTimeScale;
                }
				
            }
        }
    }

    #region EVENT

    /// <summary>
    /// Returns +414 on x by default; in the first half players below LEFT_GOAL_KEEPER get -414, in
    /// the second half the others do, and outside the halves everyone gets +414.
    /// </summary>
    private Vector3 GetTargetGoal()
    {
        Vector3 vecGoal = new Vector3(414, 0, 0);
        if (MPGame._this._eState == MPGame.eSTATE.FIRST_HALF)
        {
            if (_iIdx < LEFT_GOAL_KEEPER)
            {
                vecGoal = new Vector3(-414, 0, 0);
            }
        }
        else if (MPGame._this._eState == MPGame.eSTATE.SECOND_HALF)
        {
            if (_iIdx >= LEFT_GOAL_KEEPER)
            {
                vecGoal = new Vector3(-414, 0, 0);
            }
        }
        return vecGoal;
    }


    /// <summary>
    /// The event fires in UpdateEvent on the first check after tickNow passes tickNow + fTerm, so
    /// even a zero delay waits for a later tick.
    /// </summary>
    public void SetEvent(int nEvent, float fTerm)
    {
        tickEvent = MPGame._this.tickNow + fTerm;
        nEventType = nEvent;
    }

    /// <summary>
    /// Shares the single event slot, so it replaces any other pending event.
    /// </summary>
    public void SetActionEvent(int nAni, float fTerm = 0)
    {
        nEventArg = nAni;
        SetEvent(EVENT_ACTION, fTerm);
    }

    public void SetNameVisible(bool bVisible)
    {
        _fontName.renderer.enabled = bVisible;
    }

    public void SetHPVisible(bool bVisible)
    {
        _sprHealth.renderer.enabled = bVisible;
    }

    #endregion

	/// <summary>
	/// HIGH and MID set up the icon and shadows the same way; any other quality hides shadows and
	/// puts a half-size icon at the origin. The icon is hidden in every branch, and meshes already
	/// loaded are kept.
	/// </summary>
	public void Set3DQuality(Defines.E_PLAYER_QUALITY eQuality)
	{
		_ePlayerQuality = eQuality;

		if(eQuality == Defines.E_PLAYER_QUALITY.HIGH)
		{
			for(int i=0; i<objShadow.Length; i++) objShadow[i].renderer.enabled = true;
			objIcon.transform.localScale = new Vector3(0.3f, 0.3f, 1.0f);
            objIcon.transform.localPosition = new Vector3(0, 15.0f, 0);
			objIcon.renderer.enabled = false;
		}
		else if(eQuality == Defines.E_PLAYER_QUALITY.MID)
		{
			for(int i=0; i<objShadow.Length; i++) objShadow[i].renderer.enabled = true;
			objIcon.transform.localScale = new Vector3(0.3f, 0.3f, 1.0f);
            objIcon.transform.localPosition = new Vector3(0, 15.0f, 0);
			objIcon.renderer.enabled = false;
		}
		else
		{
			for(int i=0; i<objShadow.Length; i++) objShadow[i].renderer.enabled = false;
			objIcon.renderer.enabled = false;

			objIcon.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
            objIcon.transform.localPosition = new Vector3(0, 0, 0);
		}
	}

    /// <summary>
    /// Throw-ins switch the camera to detail and put the player in a standing pose with the ball
    /// attached; corners, free kicks and goal kicks only schedule an event, 0.1 s or 0.5 s ahead.
    /// </summary>
    private void SetPlayMode(int iVal)
    {
        playMode = (Defines.EFmtPlayMode)iVal;

        if (playMode == Defines.EFmtPlayMode.LongThrowIn || playMode == Defines.EFmtPlayMode.ShortThrowIn || playMode == Defines.EFmtPlayMode.ThrowIn)
        {
			MPGame._this._cameraLook.Detail();
			SetAction(ANI_IDLE_STAND);
        }
        else if (playMode == Defines.EFmtPlayMode.Corners)
        {
            SetEvent(EVENT_CORNER_KICK, 0.1f);
        }
        else if (playMode == Defines.EFmtPlayMode.FreeKick)
        {
            SetEvent(EVENT_FREE_KICK, 0.5f);
        }
        else if (playMode == Defines.EFmtPlayMode.GoalKick)
        {
            SetEvent(EVENT_GOALKICK, 0.5f);
        }
    }
    
	/// <summary>
	/// Switches from the look camera to the ceremony camera, which follows part 18 of the high
	/// mesh. Clips come from nShootCount: with a count of 3 the run clip is 27 + 1 and the idle
	/// clip is 23 + 3.
	/// </summary>
	public void Ceremony()
	{
        MPGame._this._cameraField.fov = 60f;
        MPGame._this._cameraLook.enabled = false;
        MPGame._this.ceremoneyCam.enabled = true;
        MPGame._this.ceremoneyCam.InitPos(objChar[1].objParts[ANI_TACKLE_DOWN].transform, objChar[1].objParts[8].GetComponent<SphereCollider>());
        nWalkAni = ANI_CEREMONY_RUN_01 + (nShootCount % 2);
        nRunAni = nWalkAni;
        nIdleAni = ANI_CEREMONY_01 + (nShootCount % 4);
	}

    #region Defence

    /// <summary>
    /// Uses the goal on the ball's side of x = 0; a ball at x = -100 with y and z at 0 is 314 from
    /// the goal at -414.
    /// </summary>
    private float GetDistanceGoalBall()
    {
        Vector3 vecGoal = new Vector3(414, 0, 0);
        if (MPGame._this._scrBall.transform.position.x < 0)
        {
            vecGoal = new Vector3(-414, 0, 0);
        }
        Vector3 v = MPGame._this._scrBall.transform.position - vecGoal;
        if (v == Vector3.zero)
        {
            return 0;
        }
        return v.magnitude;
    }

    #endregion

    /// <summary>
    /// Only a keeper releases the ball here, and his upper clip goes with it; for outfield players
    /// this does nothing.
    /// </summary>
    public void DetachBall()
    {
        if (MPGame._this._scrBall.bAttached)
        {
            if (_iIdx == LEFT_GOAL_KEEPER || _iIdx == RIGHT_GOAL_KEEPER)
            {
                MPGame._this._scrBall.Detach();
                RemoveUpperAni();
            }
        }
    }

	/// <summary>
	/// Maps a simulation notification to an action. Nothing happens before LOD is known. A shot
	/// intention first schedules EVENT_SHOOT, and its SetShoot writes the static tickShoot that
	/// both keepers' UpdateGoalKeeper read.
	/// </summary>
	public void Kick(int NotiType, int KickIntention, int nTeamNum, int PassTarget, float angleXZ)
	{
		if(nLODIndex < 0)
			return;
		
        Defines.eGSIM_NOTI eNoti = (Defines.eGSIM_NOTI)NotiType;
        Defines.EGSIM_VSM_KICK_INTENTION eIntention = (Defines.EGSIM_VSM_KICK_INTENTION)KickIntention;

        //defence.
        {
            if (eNoti == Defines.eGSIM_NOTI.HEADER_INTENTION || eNoti == Defines.eGSIM_NOTI.KICK_INTENTION)
            {
                if (eIntention == Defines.EGSIM_VSM_KICK_INTENTION.SHOOT)
                {
                    SetEvent(EVENT_SHOOT, 0.1f);
                }
            }
        }

        if (objChar == null) return;

        // A header below height 15 uses the standing clip, otherwise the jumping clip.
        if (eNoti == Defines.eGSIM_NOTI.HEADER_INTENTION)	//헤딩슛
        {
			ASound.PlayShootHead();
            if (MPGame._this._scrBall.transform.position.y < 15.0f)
            {
                SetAction(ANI_STAND_HEADING);
            }
            else
            {
                SetAction(ANI_JUMP_HEADING);
            }
        }
        else if (eNoti == Defines.eGSIM_NOTI.DEADBALL_KICKER)
        {
            LastPlayer = _iIdx;
            SetPlayMode((int) MPGame._this._ePlayMode);
        }
        else if (eNoti == Defines.eGSIM_NOTI.KICKER)
        {
            LastPlayer = _iIdx;
        }
        else if (eNoti == Defines.eGSIM_NOTI.INTERCEPT)
        {
            Intercept();
            return;
        }
        //패스, 터치드리블.
        else if (eIntention == Defines.EGSIM_VSM_KICK_INTENTION.PASS || eIntention == Defines.EGSIM_VSM_KICK_INTENTION.CROSS || eIntention == Defines.EGSIM_VSM_KICK_INTENTION.GOALKICK || eIntention == Defines.EGSIM_VSM_KICK_INTENTION.CLEAR || eIntention == Defines.EGSIM_VSM_KICK_INTENTION.SHOOT)		//PASS
        {
            if (eIntention == Defines.EGSIM_VSM_KICK_INTENTION.SHOOT)
            {
                LastPlayer = _iIdx;
				ASound.PlayShootKick();
            }
            else
            {
				if(playMode != Defines.EFmtPlayMode.LongThrowIn
				&& playMode != Defines.EFmtPlayMode.ShortThrowIn
				&& playMode != Defines.EFmtPlayMode.ThrowIn)
				{
					ASound.PlayPassKick();				//드로인은 뻥처럼 들리게하는게 좋다.
				}
            }

            // The throw clip replaces the set-piece stance, the ball-holding upper clip is removed
            // and the player goes back to open play and normal idle.
            if (playMode == Defines.EFmtPlayMode.LongThrowIn || playMode == Defines.EFmtPlayMode.ShortThrowIn || playMode == Defines.EFmtPlayMode.ThrowIn)
            {
                SetAction(ANI_THROW_IN);
                RemoveUpperAni();
                playMode = Defines.EFmtPlayMode.PlayOn;
                nIdleAni = ANI_IDLE;
            }
            else
            {
				if (playMode == Defines.EFmtPlayMode.Corners)
				{
					playMode = Defines.EFmtPlayMode.PlayOn;
				}

				if(MPGame._this._cameraLook.IsDetail()) MPGame._this._cameraLook.RollBack();
				
				if(eIntention == Defines.EGSIM_VSM_KICK_INTENTION.SHOOT)
				{
					MPGame._this._cameraLook.Zoom();
				}
				
                DetachBall();

                // Relative kick direction: angleXZ + 90 minus the mesh's yaw, bounded, with values
                // above 180 moved down by 360. From 0 to 25 the clip is a left instep pass or
                // kick, from -25 to 0 the right one; up to plus or minus 115 it is a side pass;
                // beyond that a backward action. With angleXZ 30 and yaw 0 the result is 120, the
                // backward right case.
                float fCurAngle = objChar[nLODIndex].transform.eulerAngles.y;
                float fAngle = angleXZ + 90 - fCurAngle;
                fAngle = MPGame.UT_BoundAngleDegree(fAngle);
                if (fAngle > 180)
                {
                    fAngle = -(360 - fAngle);
                }

                if (fAngle >= 0 && fAngle <= 25)
                {
                    if (eIntention == Defines.EGSIM_VSM_KICK_INTENTION.SHOOT)
                    {
                        SetAction(ANI_INFRONT_KICK_LEFT);
                    }
                    else
                    {
                        SetAction(ANI_INSTEP_PASS_LEFT);
                    }
                }
                else if (fAngle < 0 && fAngle >= -25)
                {
                    if (eIntention == Defines.EGSIM_VSM_KICK_INTENTION.SHOOT)
                    {
                        SetAction(ANI_INFRONT_KICK_RIGHT);
                    }
                    else
                    {
                        SetAction(ANI_INSTEP_PASS_RIGHT);
                    }
                }
                else if (fAngle > 25 && fAngle < 115)
                {
                    SetAction(ANI_PASS_LEFT);
                }
                else if (fAngle < -25 && fAngle > -115)
                {
                    SetAction(ANI_PASS_RIGHT);
                }
                else if (fAngle >= 115 && fAngle < 180) //뒤로 킥.
                {
                    if (_iIdx == LEFT_GOAL_KEEPER || _iIdx == RIGHT_GOAL_KEEPER)
                    {
                        SetAction(ANI_GK_THROW_PASS_RIGHT);
                    }
                    else
                    {
                        // Backward kicks above ball height 5 use the overhead clip, lower ones the
                        // heel clip; keepers use the throw clip for both sides.
                        if (MPGame._this._scrBall.transform.position.y > 5)
                        {
                            SetAction(ANI_OVERHEAD_KICK_RIGHT);
                        }
                        else
                        {
                            SetAction(ANI_HEEL_RIGHT);
                        }
                    }
                }
                else
                {
                    if (_iIdx == LEFT_GOAL_KEEPER || _iIdx == RIGHT_GOAL_KEEPER)
                    {
                        SetAction(ANI_GK_THROW_PASS_RIGHT);
                    }
                    else
                    {
                        if (MPGame._this._scrBall.transform.position.y > 5)
                        {
                            SetAction(ANI_OVERHEAD_KICK_LEFT);
                        }
                        else
                        {
                            SetAction(ANI_HEEL_LEFT);
                        }
                    }
                }
            }
        }
        else if (eIntention == Defines.EGSIM_VSM_KICK_INTENTION.FOOTTRAPPING)
        {
			ASound.PlayDribbleKick();
            SetAction(ANI_SKILL01);
            DetachBall();
        }
        else if (eIntention == Defines.EGSIM_VSM_KICK_INTENTION.KEEPBALL)
        {
            SetAction(ANI_SKILL02);
            DetachBall();
        }
        else if (eIntention == Defines.EGSIM_VSM_KICK_INTENTION.SLIDINGTACKLE)
        {
            SetAction(ANI_TACKLE_LEFT);
            DetachBall();
        }
        else if (eIntention == Defines.EGSIM_VSM_KICK_INTENTION.DRIBBLE || eIntention == Defines.EGSIM_VSM_KICK_INTENTION.WEAKDRIBBLE)
        {
			// The shared counter alternates 0 and 1 across all players, giving pitches 0.3 and
			// 0.7; the weak-dribble clip plays only below run speed.
			DribbleCount ++;
			DribbleCount %= 2;
			float fPitch = 0.7f;

			if(DribbleCount == 0) fPitch = SPEED_WALK;
			
			ASound.PlayDribbleKick(fPitch);
			
            if (vecVelocity.magnitude < SPEED_RUN)
            {
                SetAction(ANI_WEAK_DRIBBLE);
            }
            DetachBall();
        }
        else if (eIntention == Defines.EGSIM_VSM_KICK_INTENTION.TRAPPING)
        {
			ASound.PlayShootHead();
            SetAction(ANI_TRAPPING);
            DetachBall();
        }
    }

    /// <summary>
    /// The index of ani.
    /// </summary>
    private void SetAction(int nAni)
    {
        // A standing pose resets Time.timeScale (undoing the 1.3 from CheckDetach) and attaches
        // the ball to part 9, of the high mesh when quality is HIGH. The action length is (clip
        // length - 0.3) / speed: a 2 s clip at speed 2 gives 0.85 s. The timers are set even when
        // SetAni skipped a repeat.
        if(null == objChar[nLODIndex])
            return;

		if(nAni == ANI_IDLE_STAND){
			Time.timeScale = MPGame.fPlaySpeed * 1.0f;

			if(!MPGame._this._aiManager.IsSpentTime())
			{
				if (_ePlayerQuality == Defines.E_PLAYER_QUALITY.HIGH)
					MPGame._this._scrBall.SetAttach(objChar[1].objParts[9]);
				else
					MPGame._this._scrBall.SetAttach(objChar[nLODIndex].objParts[9]);
			}
		}
			

	
        SetAni(nAni);

        AnimationState state = objChar[nLODIndex].animation[strAni[nAni]];
		if(null == state)
			return;

        tickAni = MPGame._this.tickNow;
        termAni = state.length / state.speed;
        termAni -= SPEED_WALK / state.speed;
    }

	//new animations
    public void GKCatch()
    {
        // Does nothing while the ball is attached. The side comes from the keeper's own velocity,
        // and only above speed 6; otherwise the catch is frontal. Ball height below 5 is ground,
        // below 20 centre, above that high; side catches use the same clip at every height.
        if(MPGame._this._scrBall.bAttached) return;
        int iCatchDir = 0;  //앞,오른손,왼손 (0,1,2)
        Vector3 vecBallDir = vecVelocity;
        if (vecVelocity.magnitude > KEEPER_JUMP_MAG)
        {
            Vector3 vecForward = objChar[nLODIndex].transform.forward;
            vecBallDir.Normalize();
            vecForward.Normalize();
            Vector3 vecDiff = vecBallDir - vecForward;
            if (vecDiff != Vector3.zero)
            {
                vecDiff.Normalize();
                float fAngle = Quaternion.LookRotation(vecDiff, Vector3.up).eulerAngles.y;

                // Yaw y becomes 450 - y, wrapped and moved into ±180. Yaw 90 gives 360 and then 0,
                // a frontal catch. Yaw 0 gives 90, positive, so iCatchDir is 2 and the right catch
                // plays. The 15-degree band counts as frontal.
                fAngle = 360f - fAngle;
                fAngle += 90f;

                if (fAngle > 360)
                    fAngle -= 360;
                if (fAngle < -360)
                    fAngle += 360;

                if (fAngle > 180)
                    fAngle = -(360 - fAngle);
                if (Mathf.Abs(fAngle) < damping * 1.5f)
                {
                    iCatchDir = 0;
                }
                else if (fAngle > 0)
                {
                    iCatchDir = 2;
                }
                else if (fAngle < 0)
                {
                    iCatchDir = 1;
                }
            }
        }
        Vector3 vecBallPostion = MPGame._this._scrBall.transform.position;

        if (vecBallPostion.y < 5)
        {
            if (iCatchDir == 0)
            {
                SetAction(ANI_GK_CATCH_GROUND);
            }
            else if (iCatchDir == 2)
            {
                SetAction(ANI_GK_CATCH_RIGHT);
            }
            else if (iCatchDir == 1)
            {
                SetAction(ANI_GK_CATCH_LEFT);
            }
        }
        else if (vecBallPostion.y < INTERPOLATE_LEN)
        {
            if (iCatchDir == 0)
            {
                SetAction(ANI_GK_CATCH_CENTER);
            }
            else if (iCatchDir == 2)
            {
                SetAction(ANI_GK_CATCH_RIGHT);
            }
            else if (iCatchDir == 1)
            {
                SetAction(ANI_GK_CATCH_LEFT);
            }
        }
        else
        {
            if (iCatchDir == 0)
            {
                SetAction(ANI_GK_CATCH_HIGH);
            }
            else if (iCatchDir == 2)
            {
                SetAction(ANI_GK_CATCH_RIGHT);
            }
            else if (iCatchDir == 1)
            {
                SetAction(ANI_GK_CATCH_LEFT);
            }
        }

        if (MPGame._this._scrBall != null)
        {
            if(!MPGame._this._aiManager.IsSpentTime())
            	MPGame._this._scrBall.SetAttach(objChar[nLODIndex].objParts[9]);
        }
    }

    /// <summary>
    /// Clearing the timers lets UpdateInGame choose a locomotion clip on the next frame.
    /// </summary>
    private void CheckActionEnd()
    {
        float t = MPGame._this.tickNow;
        if (t > tickAni + termAni)
        {
            tickAni = 0;
            termAni = 0;
        }
    }

    /// <summary>
    /// The left keeper faces yaw 90 in states before SECOND_HALF and -90 after; the right keeper is
    /// the reverse, and anyone else gets -90.
    /// </summary>
    private float GetGoalKeeperDefaultAngle()
    {
        //슛을 막기 위해 일정시간동안 정지된 후 다시 뛰면 정해진 방향으로 뛰게 한다.
        ////slow run 일떈 마지막 방향, run 일때는 공을 향해 방향 설정.
        float fDefDir = -90;
        if (_iIdx == LEFT_GOAL_KEEPER)
        {
            if ((int) MPGame._this._eState < (int)MPGame.eSTATE.SECOND_HALF) fDefDir = 90;
            else fDefDir = -90;
        }
        else if (_iIdx == RIGHT_GOAL_KEEPER)
        {
            if ((int)MPGame._this._eState < (int) MPGame.eSTATE.SECOND_HALF) fDefDir = -90;
            else fDefDir = 90;
        }
        return fDefDir;
    }

    /// <summary>
    /// Players on the +z side face -z and the others face +z.
    /// </summary>
    private void UpdateThrowIn()
    {
        Vector3 vecThrowInDir = new Vector3(0, 0, 1);
        int iLength = objChar.Length;	//LOD.
		if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
			iLength = 1;
        for (int i = 0; i < iLength; i++)
        {
            if (null != objChar[i])
            {
                if (base.transform.localPosition.z > 0) 
                {
                    vecThrowInDir = new Vector3(0, 0, -1);
                    objChar[i].transform.localRotation = Quaternion.LookRotation(vecThrowInDir, Vector3.up);
                }
                else
                {
                    objChar[i].transform.localRotation = Quaternion.LookRotation(vecThrowInDir, Vector3.up);
                }
            }
        }
    }

    /// <summary>
    /// Uses the mesh's world position to aim its local rotation at the world origin.
    /// </summary>
    private void UpdateCorner()
    {
        int iLength = objChar.Length;	//LOD.
		if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
			iLength = 1;
        for (int i = 0; i < iLength; i++)
        {
            if (null != objChar[i])
            {
                Vector3 vecDir = Vector3.zero - objChar[i].transform.position;
                objChar[i].transform.localRotation = Quaternion.LookRotation(vecDir, Vector3.up);
            }
        }
    }

    /// <summary>
    /// Signed yaw from the current facing to the ball; a negative angle plays the right
    /// interception, zero or positive the left.
    /// </summary>
    private void Intercept()
    {
        Vector3 vecBallPos = MPGame._this._scrBall.transform.position;
        Vector3 v = vecBallPos - base.transform.position;
        v.Normalize();
        float fViewDir = Quaternion.LookRotation(v, Vector3.up).eulerAngles.y;
        float fCurDir = Quaternion.LookRotation(objChar[nLODIndex].transform.forward, Vector3.up).eulerAngles.y;
        fViewDir = MPGame.UT_BoundAngleDegree(fViewDir);
        fCurDir = MPGame.UT_BoundAngleDegree(fCurDir);
        float fAngle = fViewDir - fCurDir;
        fAngle = MPGame.UT_BoundAngleDegree(fAngle);
        if (fAngle > 180)
        {
            fAngle = -(360 - fAngle);
        }
        if (fAngle < -180)
        {
            fAngle = 360 + fAngle;
        }

        if (fAngle < 0)
        {
            SetAction(ANI_INTERCEPT_RIGHT);
        }
        else
        {
            SetAction(ANI_INTERCEPT_LEFT);
        }
    }

    /// <summary>
    /// A player holding the ball on part 9 is left as he is. Others turn flat toward the ball,
    /// unless it is straight above them, and go to normal idle.
    /// </summary>
    private void LookBall()
    {
		if(nLODIndex >= 0 && null != objChar[nLODIndex])
		{
			if (MPGame._this._scrBall.transform.parent == objChar[nLODIndex].objParts[9].transform)
			{
				return;
			}
		}
        Vector3 vLookBall = MPGame._this._scrBall.transform.position - base.transform.position;
		vLookBall = new Vector3(vLookBall.x, 0, vLookBall.z);

        if (vLookBall != Vector3.zero)
        {
            int iLength = objChar.Length;	//LOD.
			if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
				iLength = 1;
            for (int i = 0; i < iLength; i++)
            {
                if (null != objChar[i])
                {
                    objChar[i].transform.localRotation = Quaternion.LookRotation(vLookBall, Vector3.up);
                }
            }
        }

        nIdleAni = ANI_IDLE;
        SetAni(ANI_IDLE);
    }

    /// <summary>
    /// While a shot is pending (tickShoot &gt; 0), a keeper punches once the ball is on his half of
    /// x and has passed him toward his goal, or the timer has run out. The centre band is 10
    /// degrees, narrowed to 1 when he faces yaw 0 or 180. tickShoot is then zeroed, so the other
    /// keeper does not react to the same shot.
    /// </summary>
    private void UpdateGoalKeeper()
    {
        Vector3 vectorDir = MPGame._this._scrBall.transform.position - base.transform.position;

        if (tickShoot > 0)
        {
            if (MPGame._this._scrBall.transform.position.x < 0 && base.transform.position.x < 0 && (MPGame._this._scrBall.transform.position.x < base.transform.position.x || MPGame._this.tickNow > tickShoot) ||
                MPGame._this._scrBall.transform.position.x > 0 && base.transform.position.x > 0 && (MPGame._this._scrBall.transform.position.x > base.transform.position.x || MPGame._this.tickNow > tickShoot)
            )
            {
                int iPunchDir = DIR_CENTER;
                Vector3 vecBallPos = MPGame._this._scrBall.transform.position;
                Vector3 v = vecBallPos - base.transform.position;
                v.Normalize();
                float fViewDir = Quaternion.LookRotation(v, Vector3.up).eulerAngles.y;
                float fCurDir = Quaternion.LookRotation(objChar[nLODIndex].transform.forward, Vector3.up).eulerAngles.y;
                fViewDir = MPGame.UT_BoundAngleDegree(fViewDir);
                fCurDir = MPGame.UT_BoundAngleDegree(fCurDir);
                float fAngle = fViewDir - fCurDir;
                fAngle = MPGame.UT_BoundAngleDegree(fAngle);
                if (fAngle > 180)
                {
                    fAngle = -(360 - fAngle);
                }
                if (fAngle < -180)
                {
                    fAngle = 360 + fAngle;
                }

                float toler = damping;
                if (Mathf.Abs(fCurDir) < toler || Mathf.Abs(fCurDir-180f) < toler) { toler = KEEPER_DAMP;}
                if (Mathf.Abs(fAngle) < toler)
                {
                    iPunchDir = DIR_CENTER;
                }
                else if (fAngle > 0)
                {
                    iPunchDir = DIR_RIGHT;
                }
                else if (fAngle < 0)
                {
                    iPunchDir = DIR_LEFT;
                }

                // Below height 5 a centre punch uses the low clip, above it the middle one; side
                // punches share one clip for each side.
                if (vecBallPos.y < 5)
                {
                    if (iPunchDir == DIR_CENTER)
                    {
                        SetAction(ANI_GK_PUNCH_CENTER_LOW);
                    }
                    else if (iPunchDir == DIR_RIGHT)
                    {
                        SetAction(ANI_GK_PUNCH_RIGHT);
                    }
                    else if (iPunchDir == DIR_LEFT)
                    {
                        SetAction(ANI_GK_PUNCH_LEFT);
                    }
                }
                else
                {
                    if (iPunchDir == DIR_CENTER)
                    {
                        SetAction(ANI_GK_PUNCH_CENTER_MID);
                    }
                    else if (iPunchDir == DIR_RIGHT)
                    {
                        SetAction(ANI_GK_PUNCH_RIGHT);
                    }
                    else if (iPunchDir == DIR_LEFT)
                    {
                        SetAction(ANI_GK_PUNCH_LEFT);
                    }
                }

                tickShoot = 0;
            }
        }

        // During a free kick nIdleAni is left unchanged; in other modes it depends on the 200-unit
        // danger distance, except that a goal kick forces normal idle.
        if (MPGame._this._ePlayMode == Defines.EFmtPlayMode.Celemony)
        {
            nIdleAni = ANI_CEREMONY_GK;
        }
        else if (MPGame._this._ePlayMode != Defines.EFmtPlayMode.FreeKick)
        {
            if (vectorDir.magnitude > KEEPER_DANGER_LEN || MPGame._this._ePlayMode == Defines.EFmtPlayMode.GoalKick)
            {
                nIdleAni = ANI_IDLE;
            }
            else
            {
                nIdleAni = ANI_GK_DANGER_IDLE;
            }
        }

        // Facing is frozen while a punch clip plays.
        if (nAnimation == ANI_GK_PUNCH_LEFT || nAnimation == ANI_GK_PUNCH_RIGHT || 
            nAnimation == ANI_GK_PUNCH_CENTER_MID || nAnimation == ANI_GK_PUNCH_CENTER_LOW)
        {
            return;
        }

        vectorDir = new Vector3(vectorDir.x, 0, vectorDir.z);

        int iLength = objChar.Length;	//LOD.
		if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
			iLength = 1;
		
        for (int i = 0; i < iLength; i++)
        {
            if (null != objChar[i])
            {
                // With a shot pending the keeper turns toward his own velocity. Otherwise he faces
                // the ball when it is on the midfield side of him in x, and faces his default
                // direction when it is behind him.
                if (tickShoot > 0)
                {
                    if (vecVelocity != Vector3.zero)
                    {
                        objChar[i].transform.localRotation = Quaternion.Slerp(objChar[i].transform.localRotation,
                            Quaternion.LookRotation(vecVelocity, Vector3.up),
                            Time.deltaTime * damping * MPGame._this._iGameSpeed);
                    }
                }
                else
                {
                    if (vectorDir != Vector3.zero)
                    {
                        if (base.transform.position.x > 0 && MPGame._this._scrBall.transform.position.x < base.transform.position.x || 
                            base.transform.position.x < 0 && MPGame._this._scrBall.transform.position.x > base.transform.position.x
                        )
                        {
                            objChar[i].transform.localRotation = Quaternion.LookRotation(vectorDir, Vector3.up);
                            continue;
                        }
                    }
                    //슛을 막기 위해 일정시간동안 정지된 후 다시 뛰면 정해진 방향으로 뛰게 한다.
                    ////slow run 일떈 마지막 방향, run 일때는 공을 향해 방향 설정.
                    float fDefDir = GetGoalKeeperDefaultAngle();
                    objChar[i].transform.localRotation = Quaternion.Euler(0, fDefDir, 0);
                }
            }
        }
    }

    #region Defence

    /// <summary>
    /// Defence applies only in PlayOn, FreeKick_D and GameOver, and only during a half. In the
    /// first half the lower-index team defends when the player is at a greater x than the ball and
    /// more than 2 away. The other team defends except when both hold reversed. The second half
    /// uses plain x comparisons.
    /// </summary>
    private bool CheckDefence(Vector3 v)
    {
        bool b = false;

        //playon의 경우에만 수비행동 처리.
        if (MPGame._this._ePlayMode != Defines.EFmtPlayMode.PlayOn && MPGame._this._ePlayMode != Defines.EFmtPlayMode.FreeKick_D && MPGame._this._ePlayMode != Defines.EFmtPlayMode.GameOver)
            return b;

        if (MPGame._this._eState == MPGame.eSTATE.FIRST_HALF)
        {
            if (_iIdx < LEFT_GOAL_KEEPER)
            {
                if (base.transform.localPosition.x > MPGame._this._scrBall.transform.localPosition.x && v.magnitude > BALL_NEAR)
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                
            }
            else
            {
                if ((base.transform.localPosition.x > MPGame._this._scrBall.transform.localPosition.x) &&
                    v.magnitude <= BALL_NEAR)
                {
                    b = false;
                }
                else
                {
                    b = true;
                }
            }
        }
        else if (MPGame._this._eState == MPGame.eSTATE.SECOND_HALF)
        {
            if (_iIdx < LEFT_GOAL_KEEPER)
            {
                if (base.transform.localPosition.x < MPGame._this._scrBall.transform.localPosition.x)
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
            }
            else
            {
                if (base.transform.localPosition.x < MPGame._this._scrBall.transform.localPosition.x)
                {
                    b = false;
                }
                else
                {
                    b = true;
                }
            }
        }
        return b;
    }

	//비전: 공쪽으로 보면서 이동
	//v : 플레이어에서 공으로의 vector
    private void UpdateDefence(Vector3 v, Vector3 vecV)
    {
        v = new Vector3(v.x, 0, v.z);

		if(v == Vector3.zero) return;
		
		// The sign comes from the cross product's y. Ball straight ahead on +z while moving along
		// +x gives a cross y of 1, so +90 and the right side-step clip.
		float fAngle = Vector3.Angle(v, vecV);
		if (Vector3.Cross(v, vecV).y < 0) fAngle = -fAngle;

		Quaternion targetRot;
		
        if (Mathf.Abs(fAngle) <= 45 || (v.magnitude < DEFENCE_LEN && vecV != Vector3.zero))
        {
            nWalkAni = ANI_SLOW_RUN;
            nRunAni = ANI_RUN;

            if (CheckRotation())
            {
				targetRot = Quaternion.LookRotation(vecV, Vector3.up);

                int iLength = objChar.Length;	//LOD.
				if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
					iLength = 1;

				for (int i = 0; i < iLength; i++)
                {
                    if (null != objChar[i])
                    {
                        objChar[i].transform.localRotation = Quaternion.Slerp(objChar[i].transform.localRotation, 
						       targetRot, Time.deltaTime * damping * MPGame._this._iGameSpeed);
                    }
                }
            }
		}
		else
		{
			nRunAni = ANI_RUNBACK;
			if (fAngle > 45 && fAngle < 135)
            {
                nWalkAni = ANI_SIDE_RIGHT;
            }
            else if (fAngle < -45 && fAngle > -135)
            {
                nWalkAni = ANI_SIDE_LEFT;
            }
            else
            {
                nWalkAni = ANI_RUNBACK;
            }
            
            if(v != Vector3.zero && CheckRotation())
            {
				targetRot = Quaternion.LookRotation(v, Vector3.up);
				
                int iLength = objChar.Length;	//LOD.
				if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
					iLength = 1;
				
				for (int i = 0; i < iLength; i++)
                {
                    if (null != objChar[i])
                    {
                        objChar[i].transform.localRotation = Quaternion.Slerp(objChar[i].transform.localRotation, 
						       targetRot, Time.deltaTime * damping * MPGame._this._iGameSpeed);
                    }
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// The high mesh is used only in player camera mode, with the ceremony camera on, or during the
    /// intro, and only at HIGH quality within 150 of the camera. The distance is taken to the look
    /// camera, or to the ceremony camera when the look camera is disabled.
    /// </summary>
    private void UpdateLOD(bool bIntro)
    {
        int nPrevLodIndex = nLODIndex;
		if(FieldCamera.nCameraMode == (int) Defines.E_CAMERA_MODE.PLAYER || MPGame._this.ceremoneyCam.enabled || bIntro)
		{
	        if (_ePlayerQuality == Defines.E_PLAYER_QUALITY.HIGH)
	        {
	            Vector3 vecCam = MPGame._this._cameraLook.transform.position - base.transform.position;
	            if (MPGame._this._cameraLook.enabled == false)
	            {
	                vecCam = MPGame._this.ceremoneyCam.transform.position - base.transform.position;
	            }
	            if (vecCam.magnitude < LOD_LEN)
	            {
	                nLODIndex = LOD_HIGH;
	            }
	            else
	            {
	                nLODIndex = LOD_LOW;
	            }
	        }
	        else
	        {
	            nLODIndex = LOD_LOW;
	        }
		}
		else
		{
			nLODIndex = LOD_LOW;
		}

        // On a switch the visible mesh changes, a ball parented to the old mesh's transform moves
        // to part 9 of the new one, and the ceremony camera target moves to part 18 of the new
        // one.
        if (nPrevLodIndex != nLODIndex)
        {
            if (nLODIndex == LOD_HIGH)
            {
                    objChar[LOD_LOW].SetVisible(false);
                    if (null != objChar[1])
                    {
                        objChar[1].SetVisible(true);
                    }
            }
            else
            {
                    objChar[LOD_LOW].SetVisible(true);
                    if (null != objChar[1])
                    {
                        objChar[1].SetVisible(false);
                    }
            }


            if (nPrevLodIndex >= 0)
            {
                if (MPGame._this._scrBall.bAttached && MPGame._this._scrBall.transform.parent == objChar[nPrevLodIndex].transform
                && !MPGame._this._aiManager.IsSpentTime())
                {
                    MPGame._this._scrBall.SetAttach(objChar[nLODIndex].objParts[9]);
                }
                if (MPGame._this.ceremoneyCam.target == objChar[nPrevLodIndex].objParts[ANI_TACKLE_DOWN].transform)
                {
                    MPGame._this.ceremoneyCam.target = objChar[nLODIndex].objParts[ANI_TACKLE_DOWN].transform;
                }
            }
        }
    }
    
    /// <summary>
    /// Starts a straight move from the current local position to vecT over fTerm seconds of
    /// Time.time; after fD seconds UpdateIntro speeds up the run clip.
    /// </summary>
    public void MoveTo(Vector3 vecT, float fTerm, float fD)
    {
        vecStartPosIntro = base.transform.localPosition;
        vecTargetPosIntro = vecT;
        tickStartMoveIntro = Time.time;
        tickTermMoveIntro = fTerm;
        tickDelay = fD;
        SetAni(ANI_SLOW_RUN);
    }

    //intro motion
    private void UpdateIntro()
    {
        if (tickTermMoveIntro == 0) return;
        UpdateLOD(true);
        UpdateShadow();
        float t = Time.time;
        if (t > tickStartMoveIntro + tickDelay && tickDelay > 0)
        {
            SetAni(ANI_SLOW_RUN);
            
            int iLength = objChar.Length;
			if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
				iLength = 1;

            for (int i = 0; i < iLength; i++)
            {
                if (null != objChar[i])
                {
                    AnimationState state = objChar[i].animation[strAni[ANI_SLOW_RUN]];
                    if (null == state)
                    {
                        Debug.Log("!!!!");
                    }
                    // The state is used even after the null log, so the slow-run clip must exist
                    // on every mesh looped over.
                    state.speed = 1.5f;
                }
            }
            
            tickDelay = 0;
        }
        if (t > tickStartMoveIntro + tickTermMoveIntro)
        {
            tickStartMoveIntro = 0;
            tickTermMoveIntro = 0;
            int index = _iIdx;
            int n = (index % 3);
            if (n == 0)
            {
                SetAni(ANI_CEREMONY_03);
            }
            else if (n == 1)
            {
                SetAni(ANI_IDLE_STAND);
            }
            else if (n == 2)
            {
                SetAni(ANI_FREEKICK_DEFENCE);
            }
            return;
        }
        objIcon.renderer.enabled = false;
        SetHPVisible(false);
        SetNameVisible(false);
        // Linear progress: with start 10, term 4 and now 11 the rate is 0.25, a quarter of the way
        // to the target.
        float rate = (t - tickStartMoveIntro) / tickTermMoveIntro;
        base.transform.localPosition = vecTargetPosIntro * rate + vecStartPosIntro * (1.0f - rate);
    }

    /// <summary>
    /// Scales locomotion clip speed by velocity and by game speed / fScaleSpeed. In open play the
    /// run clip gets v / 6.75 clamped to 0.9 to 1.2 (v = 9 gives 1.33, clamped to 1.2), the back
    /// run v / 4, the side steps v / 3 and the slow run v / 2.5. In other modes only the slow run
    /// changes, to v / 3.
    /// </summary>
    private void UpdateMoveAniSpeed(float fVelocity)
    {
		if(nLODIndex < 0 || nLODIndex >= objChar.Length)
		{
			return;
		}
		
        if (null != objChar[nLODIndex])
        {
            AnimationState state = objChar[nLODIndex].animation[strAni[nAnimation]];

            float fTimeScale = MPGame._this._iGameSpeed / fScaleSpeed;
            if (MPGame._this._ePlayMode == Defines.EFmtPlayMode.PlayOn)
            {

				if (nAnimation == ANI_RUN)
                {
                    float fScale = fVelocity / V_RUN;
                    if (fScale > MAX_V_SPEED) fScale = MAX_V_SPEED;
                    if (fScale < MIN_V_SPEED) fScale = MIN_V_SPEED;
                    state.speed = fTimeScale * fScale;
                }
				else if (nAnimation == ANI_RUNBACK)
                {
                    state.speed = fTimeScale * fVelocity / V_RUNBACK;
                }
                else if (nAnimation == ANI_SIDE_LEFT || nAnimation == ANI_SIDE_RIGHT)
                {
                    state.speed = fTimeScale * fVelocity / V_RUNSIDE;
                }
                else if (nAnimation == ANI_SLOW_RUN || nAnimation == ANI_RUNBACK)
                {
                    state.speed = fTimeScale * fVelocity / V_WALK;
                }
			}
            else 
            {
                if (nAnimation == ANI_SLOW_RUN)
                {
                    state.speed = fTimeScale * fVelocity / 3;
                }
            }
        }
    }

    /// <summary>
    /// fifa 버그로 특정한 상황(드로인)에서 공을 놔주지 않는다
    /// 뒷걸음질 치며 슬리이딩하는 현상이 나온다.
    /// </summary>
    private void CheckDetach()
    {
        // Past half of the throw-in action an attached ball is released and time runs at 1.3 times
        // the play speed, until a later standing pose resets it.
        if (nAnimation == ANI_THROW_IN)
        {
            float f = (MPGame._this.tickNow - tickAni) / termAni;
            if (f > 0.5f && MPGame._this._scrBall.bAttached)
            {
                MPGame._this._scrBall.Detach();
                Time.timeScale = MPGame.fPlaySpeed * 1.3f;
            }
        }
    }

    /// <summary>
    /// Uses the same run and idle choice as Ceremony, and turns toward the velocity while moving.
    /// </summary>
    private void UpdateCeremoney()
    {
        //세레머니를 background로 돌리기 위해 실제 fifa에서 사용하지 않는 ceremoney ani를 사용한다.
        //실제 사용하는 두 종류 1,4만을 randam으로 사용
        nWalkAni = ANI_CEREMONY_RUN_01 + (nShootCount % 2);
        nRunAni = nWalkAni;
        nIdleAni = ANI_CEREMONY_01 + (nShootCount % 4);

        if (vecVelocity != Vector3.zero)
        { 
            int iLength = objChar.Length;	//LOD.
			if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
				iLength = 1;
            for (int i = 0; i < iLength; i++)
            {
                if (null != objChar[i])
                {
                    objChar[i].transform.localRotation = Quaternion.Slerp(objChar[i].transform.localRotation, 
                        Quaternion.LookRotation(vecVelocity, Vector3.up), 
                        Time.deltaTime * damping * MPGame._this._iGameSpeed);
                }
            }
        }
    }

    #region Shows shadow when character is moved.
    /// <summary>
    /// Night weather uses a single fixed shadow; any other weather uses one shadow per light.
    /// </summary>
    private void UpdateShadow()
    {
        if (MPGame.nWeather == (int)Defines.eWEATHER.NIGHT)
            UpdateShadow1();
        else
            UpdateShadow4();
    }

    /// <summary>
    /// Puts the shadow on the ground under part 7 at a fixed 20-degree yaw and 20 by 50 scale, and
    /// hides the others. Within 1200 of the roof-shadow centre the body goes dark and the shadow
    /// light; elsewhere the shadow alpha is 0.3 and the body grey.
    /// </summary>
    private void UpdateShadow1()
    {
        if(nLODIndex < 0)
            return;
        if (objChar[nLODIndex] == null) return;
        Vector3 vec = objChar[nLODIndex].objParts[7].transform.position;
        vec.y = 0.15f;		//Weather 1일때 y 좌표 변경을 예방.

        Color colShadow = new Color(0, 0, 0, SPEED_WALK);
        Color colBody = new Color(0.5f, 0.5f, 0.5f, 1.0f);

        Vector3 v = MPGame._this.vecDayRoofShadowCenter - base.transform.position;
        if (v.magnitude < 1200)
        {
            colBody = new Color(0.1f, 0.1f, 0.1f, 1.0f);
            colShadow = new Color(0f, 0f, 0f, 0.15f);
        }

        if (null != objShadowP[0])
        {
            objShadowP[0].transform.localRotation = Quaternion.Euler(new Vector3(0, 20, 0));
            objShadowP[0].transform.localScale = new Vector3(20, 1, 50);
            objShadowP[0].transform.position = vec;
            objShadow[0].renderer.material.SetColor("_TintColor", colShadow);
        }
        for (int j = 1; j < objShadow.Length; j++)
        {
            objShadow[j].renderer.enabled = false;
        }

        int iLength = objChar.Length;	//LOD.
		if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
			iLength = 1;
        for (int i = 0; i < iLength; i++)
        {
            if (null != objChar[i])
            {
                objChar[i].SetDiffuse(colBody);
            }
        }
    }

    /// <summary>
    /// Each shadow points away from its light and grows with distance: a light 300 away in x and z
    /// gives a length of 20 + 30 = 50.
    /// </summary>
    private void UpdateShadow4()
    {
        if(nLODIndex < 0)
            return;
        if (objChar[nLODIndex] == null) return;
        Vector3 vec = objChar[nLODIndex].objParts[7].transform.position;
        vec.y = 0.15f;
        for (int i = 0; i < objShadowP.Length; i++)
        {
            Vector3 vecD = new Vector3(base.transform.position.x - MPGame.vecLightPos[i].x, 0, base.transform.position.z - MPGame.vecLightPos[i].z);
            float fAdj = INTERPOLATE_LEN + vecD.magnitude * 0.1f;//감도는 light에서 보는 vector과 평행하다.
            objShadowP[i].transform.localRotation = Quaternion.LookRotation(vecD, Vector3.up);
            objShadowP[i].transform.localScale = new Vector3(INTERPOLATE_LEN, 1, fAdj);
            objShadowP[i].transform.position = vec;
        }
    }
    #endregion
    /// <summary>
    /// Sets the free-kick camera point 50 units behind the player, on the line from the target goal
    /// through him, at height 10, and turns the meshes to face that goal.
    /// </summary>
    public void SetFreeKick()
    {
        Vector3 vecScoreGoal = GetTargetGoal();

        Vector3 v = base.transform.position - vecScoreGoal;
        v.Normalize();
        Vector3 vecD = base.transform.position + v * 50;
        vecD = new Vector3(vecD.x, damping, vecD.z);
        MPGame._this._cameraLook.SetFreeKick(vecD);

        int iLength = objChar.Length;	//LOD.
		if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
			iLength = 1;
        for (int i = 0; i < iLength; i++)
        {
            if (null != objChar[i])
            {
                objChar[i].transform.localRotation = Quaternion.LookRotation(-v, Vector3.up);
            }
        }
    }

    /// <summary>
    /// Keepers are skipped; outfield players hold the wall pose as their idle too.
    /// </summary>
    private void SetFreeKickDefence()
    {
        
        if (_iIdx == LEFT_GOAL_KEEPER || _iIdx == RIGHT_GOAL_KEEPER) return;
        nIdleAni = ANI_FREEKICK_DEFENCE;
        SetAction(nIdleAni);
    }

    /// <summary>
    /// Gives keepers a reaction delay of distance / sqrt(ball speed) * 0.033, capped at 0.4:
    /// distance 50 and speed 100 give 0.165 s, distance 200 gives 0.66, capped to 0.4. A stationary
    /// ball gives an infinite value, also capped. Each call also advances the shared ceremony
    /// counter.
    /// </summary>
    private void SetShoot()
    {
        float fDist = GetDistanceGoalBall();
        nShootCount++;
        float fSqBallSpeed = Mathf.Sqrt(MPGame._this._scrBall._vec3Ball.magnitude);
        float fBoll = fDist / fSqBallSpeed;
        float fTerm = fBoll * SHOOT_CONST;
        if (fTerm > MAX_TERM_SHOOT) fTerm = MAX_TERM_SHOOT;
        tickShoot = MPGame._this.tickNow + fTerm;
    }

    private void SetCornerKick()
    {
		MPGame._this._cameraLook.SetCornerKick();
    }

    /// <summary>
    /// Fires the pending event once tickNow has passed its time, then clears the slot, whichever
    /// branch ran.
    /// </summary>
    private void UpdateEvent()
    {
        if (tickEvent == 0f)
        {
            return;
        }
        if (MPGame._this.tickNow > tickEvent)
        {
            if (nEventType == EVENT_FREE_KICK)
            {
                SetFreeKick();
            }
            else if (nEventType == EVENT_FREE_KICK_D)
            {
                SetFreeKickDefence();
            }
            else if (nEventType == EVENT_SHOOT)
            {
                SetShoot();
            }
            else if (nEventType == EVENT_CORNER_KICK)
            {
                SetCornerKick();
            }
            else if (nEventType == EVENT_ACTION)
            {
                SetAction(nEventArg);
            }
            else if (nEventType == EVENT_LOOK_BALL)
            {
                LookBall();
            }
            else if (nEventType == EVENT_GOALKICK)
            {
                nIdleAni = ANI_IDLE;
                MPGame._this._cameraLook.SetGoalKick(base.transform.localPosition);
            }
            else if (nEventType == EVENT_CEREMONEY)
            {
                Ceremony();
            }
            tickEvent = 0f;
            nEventType = EVENT_NONE;
        }
    }

    #region update

    /// <summary>
    /// No turning while stationary or during kicks, headings and passes, so those clips play in the
    /// direction they started.
    /// </summary>
    private bool CheckRotation()
    {
        if(vecVelocity == Vector3.zero) return false;

        if (nAnimation == ANI_INFRONT_KICK_LEFT || nAnimation == ANI_INFRONT_KICK_RIGHT ||
        nAnimation == ANI_INSTEP_PASS_LEFT || nAnimation == ANI_INSTEP_PASS_RIGHT ||
        nAnimation == ANI_JUMP_HEADING || nAnimation == ANI_STAND_HEADING ||
        nAnimation == ANI_PASS_LEFT || nAnimation == ANI_PASS_RIGHT ||
        nAnimation == ANI_HEEL_LEFT || nAnimation == ANI_HEEL_RIGHT ||
        nAnimation == ANI_OVERHEAD_KICK_LEFT || nAnimation == ANI_OVERHEAD_KICK_RIGHT)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Scales the world x and z by a fixed factor and tests the result against either of the game's
    /// two rectangles.
    /// </summary>
    private bool IsInPenaltyArea()
    {
        float f = 1.2658228f;
        Vector2 v2 = new Vector2(base.transform.position.x * f, base.transform.position.z * f);
        for (int i = 0; i < 2; i++)
        {
            if (MPGame._this.rtPenaltyArea[i].Contains(v2))
            {
                return true;
            }
        }
        return false;
    }
	
	/// <summary>
	/// Statics shared by every player: the dribble sound toggle, the shot count that picks ceremony
	/// clips, and the shot deadline that both keepers read.
	/// </summary>
	private static int DribbleCount = 0;
	private static int nShootCount = 0;
    public static float tickShoot = 0;
	/// <summary>
	/// Per-frame 3D update. Handler priority: ceremony (when the ceremony camera targets this
	/// player's high mesh), a keeper inside a penalty area unless in GK_Catch, throw-in, corner,
	/// defence under speed 6, then free play, which turns toward velocity. After that come
	/// locomotion clips, position smoothing, and the pending event unless AI time is spent.
	/// </summary>
	private void UpdateInGame()
	{
        if(null == objChar[0] || null == objChar[1]) return;
        UpdateLOD(false);
        UpdateShadow();

        float x = FcmCallback.GetObjectX(_iIdx);
        float y = FcmCallback.GetObjectY(_iIdx);
        float z = FcmCallback.GetObjectZ(SharedData.iReserve, _iIdx);

		vecVelocity = new Vector3(FcmCallback.GetObjectVX(_iIdx), FcmCallback.GetObjectVY(_iIdx), FcmCallback.GetObjectVZ(_iIdx));
		
        Vector3 v = MPGame._this._scrBall.transform.localPosition - base.transform.localPosition;
        float toler = 0f;
        // Near the ball the run threshold drops from 4 to 3.
        if (v.magnitude < BALL_NEAR) { toler = 1; }

        if (MPGame._this.ceremoneyCam.enabled && MPGame._this.ceremoneyCam.target == objChar[1].objParts[ANI_TACKLE_DOWN].transform)
        {
            UpdateCeremoney();
        }
        else if (MPGame._this._ePlayMode != Defines.EFmtPlayMode.GK_Catch &&
            (_iIdx == LEFT_GOAL_KEEPER || _iIdx == RIGHT_GOAL_KEEPER) &&
            IsInPenaltyArea())
        {
            //GK
            UpdateGoalKeeper();
        }
        else if (playMode == Defines.EFmtPlayMode.ShortThrowIn || playMode == Defines.EFmtPlayMode.ThrowIn || playMode == Defines.EFmtPlayMode.LongThrowIn)
        {
            UpdateThrowIn();
        }
        else if (playMode == Defines.EFmtPlayMode.Corners)
        {
            UpdateCorner();
        }
        else if (CheckDefence(v) && (vecVelocity.magnitude < SPEED_RUN + 2f))
        {
            UpdateDefence(v, vecVelocity);
        }
        else
        {
            if (MPGame._this._scrBall.transform.parent == objChar[0].objParts[9].transform ||
                MPGame._this._scrBall.transform.parent == objChar[1].objParts[9].transform)
            {
                nIdleAni = ANI_IDLE_STAND;
            }
            else
            {
                nIdleAni = ANI_IDLE;
            }

            nWalkAni = ANI_SLOW_RUN;
            nRunAni = ANI_RUN;
            
            if (CheckRotation())
            {
                int iLength = objChar.Length;	//LOD.
				if(_ePlayerQuality != Defines.E_PLAYER_QUALITY.HIGH)
					iLength = 1;
				
				Quaternion vecTargetRot = Quaternion.LookRotation(vecVelocity, Vector3.up);
				
                for (int i = 0; i < iLength; i++)
                {
                    if (null != objChar[i])
                    {
                        objChar[i].transform.localRotation = Quaternion.Slerp(objChar[i].transform.localRotation, 
                            vecTargetRot,
                            Time.deltaTime * damping * MPGame._this._iGameSpeed );
                    }
                }
            }
        }

        // Locomotion is chosen when no action is running or the current mesh has stopped playing;
        // otherwise the action's end time is checked.
        if (tickAni == 0 || !objChar[nLODIndex].animation.isPlaying)
        {
            if (vecVelocity.magnitude > SPEED_RUN - toler)
            {
                SetAni(nRunAni);
            }
            else if (vecVelocity.magnitude > SPEED_WALK)
            {
                SetAni(nWalkAni);
            }
            else
            {
                SetAni(nIdleAni);
            }
            UpdateMoveAniSpeed(vecVelocity.magnitude);
        }
        else
        {
            CheckActionEnd();
        }
        CheckDetach();

        // Simulation x and z are multiplied by MOTION_SCALE; y is used as it is.
        Vector3 vec3Target = new Vector3(x * MPGame.MOTION_SCALE, y, z * MPGame.MOTION_SCALE);
        Vector3 vDist = base.transform.position - vec3Target;

        // A keeper holding the ball, or catching or punching sideways, glides toward the target at
        // the slow keeper rate; everyone else jumps when more than 20 away and otherwise lerps at
        // the damping rate.
        if ((_iIdx == LEFT_GOAL_KEEPER || _iIdx == RIGHT_GOAL_KEEPER) &&
            (MPGame._this._scrBall.bAttached ||
            nAnimation == ANI_GK_CATCH_LEFT || nAnimation == ANI_GK_CATCH_RIGHT ||
            nAnimation == ANI_GK_PUNCH_LEFT || nAnimation == ANI_GK_PUNCH_RIGHT))
        {
            base.transform.localPosition = Vector3.Lerp(base.transform.localPosition, vec3Target,
                Time.deltaTime * KEEPER_DAMP * MPGame._this._iGameSpeed);
        }
        else
        {
            if (vDist.magnitude > INTERPOLATE_LEN)
            {
                base.transform.position = vec3Target;
            }
            else
            {
                base.transform.position = Vector3.Lerp(base.transform.localPosition, vec3Target,
                    Time.deltaTime * damping);
            }
        }
        
        if(!MPGame._this._aiManager.IsSpentTime())
            UpdateEvent();
	}

	#endregion
    
	/// <summary>
	/// Gameplay runs only after the MOVING_LENS state. The icon scales with camera distance / 600
	/// and rises 2400 / distance; at 600 away that is scale 1 and height 4.
	/// </summary>
	private void Update3D()
	{
        if ((int)MPGame._this._eState > (int)MPGame.eSTATE.MOVING_LENS)
        {
            UpdateInGame();
        }
        
        Vector3 v = MPGame._this._cameraLook.transform.position - base.transform.position;
        float toler = v.magnitude / 600f;
        objIcon.transform.localScale = new Vector3(toler, toler, toler);
        objIcon.transform.LookAt(objIcon.transform.position + MPGame._this._cameraLook.transform.rotation * Vector3.forward, MPGame._this._cameraLook.transform.rotation * Vector3.up);
        objIcon.transform.localPosition = new Vector3(0, 2400.0f / v.magnitude, 0);
	}
	
	/// <summary>
	/// The 2D view places the player straight at the scaled simulation position, with no smoothing
	/// or animation.
	/// </summary>
	private void Update2D()
	{
		float x = FcmCallback.GetObjectX(_iIdx);
		float y = FcmCallback.GetObjectY(_iIdx);
		float z = FcmCallback.GetObjectZ(SharedData.iReserve, _iIdx);
		
		base.transform.localPosition = new Vector3(x * MPGame.MOTION_SCALE, y, z * MPGame.MOTION_SCALE);
	}
	
	#region public

	public void UpdateIDX(int iIdx)
	{
		if (_iIdx != iIdx)
		{
			_iIdx = iIdx;
		}
	}

	/// <summary>
	/// Entry point for the outside tick; Update does not call it, so in-game motion depends on the
	/// caller.
	/// </summary>
	public void UpdateTime(int iIdx)
	{
		if (_iIdx != iIdx)
		{
			_iIdx = iIdx;
		}
		
		if(b3D) Update3D();
		else Update2D();
	}
	
	/// <summary>
	/// Intro moves run here each frame up to MOVING_LENS. Events are also processed here during
	/// WALK_OUT and GAMEOVER without the AI time check that UpdateInGame applies.
	/// </summary>
	void Update()
	{
		if ((int)MPGame._this._eState <= (int)MPGame.eSTATE.MOVING_LENS)
        {
            UpdateIntro();
        }
		
		if (MPGame._this._eState == MPGame.eSTATE.WALK_OUT || MPGame._this._eState == MPGame.eSTATE.GAMEOVER)
		{
			UpdateEvent();
		}
	}
	
	/// <summary>
	/// Any exception from setting the text is caught and ignored, leaving the old name.
	/// </summary>
	public void SetName(string strName)
	{
		try{
			AMisc.SetTextDynamic(_fontName, strName);
		}
		catch(System.Exception) {}
	}
	
	/// <summary>
	/// Clips the 40 by 5 health bar using iHealth against 100.
	/// </summary>
	public void SetHealth(int iHealth)
	{
		AMisc.SetClip(_sprHealth, new Vector2(40, 5), new Vector2(iHealth, 100));
	}
    #endregion
	public static class eMOTION_ACTION { public const int FOUL = 0, GET_FOULED = 1, FOUL_SLIDING = 2, GET_FOULED_SLIDING = 3, WIN_POST01 = 4, LOSE_POST = 5, DRAW_POST = 6; }	// indices into strAni
	public static class eMOTION_STATE { public const int LOOK_BALL = EVENT_LOOK_BALL, RESET_STAND = EVENT_NONE; }	// SetEvent types; EVENT_NONE drops the pending event
}
