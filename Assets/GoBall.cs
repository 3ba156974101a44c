/*
 * Moves a ball object each time UpdateTime is called, using the position and velocity that
 * FcmCallback reports for object index 0, in a 3D or a 2D mode chosen by Set3D. In 3D the ball
 * eases toward the scaled position, rolls about an axis built from its velocity, and places its
 * shadows and a minimap sprite. In 2D it jumps straight to the position and shows one flat shadow.
 * SetAttach reparents the ball in 3D only, and Detach restores the parent captured in Awake.
 */
using UnityEngine;

public class GoBall : GoBase
{
	public GameObject objShadow2D; // 볼 그림자.
	public GameObject[] objShadow;      
	/// <summary>
	/// Used together with objShadow by index: entries here get position, rotation and scale, while
	/// the matching objShadow entries get tint and renderer toggles.
	/// </summary>
	public GameObject[] objShadowP;      
	public exSprite _sprMinimapball = null; // 미니맵에 적용될 공.
    /// <summary>
    /// Rotation axis; only x and z are rewritten from velocity, so y keeps whatever value it
    /// already holds.
    /// </summary>
    public Vector3 _vec3Ball = new Vector3(1, 0, 1);

    public bool bAttached = false;

    private GameObject parentObj;

    void Awake()
    {
        // Replaces the GoBase defaults of 20 and 10; wl is the distance beyond which Update3D
        // snaps instead of easing, and wm scales both the easing rate and the roll speed.
        wl = 40.0f;
        wm = 15.0f;

        // Captured once so that Detach can put the ball back under this parent after SetAttach has
        // moved it.
        parentObj = transform.parent.gameObject;
    }

	protected override void Start ()
    {
        base.Start();

        // Runs after base.Start so the mode set in the inspector through b3D is applied on
        // startup.
        Set3D(b3D);
	}

    public override void Set3D(bool b3)
    {
        b3D = b3;

        if (b3D)
        {
            for (int i = 0; i < objShadow.Length; ++i)
            {
                if (objShadow[i] != null)
                {
                    objShadow[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    objShadow[i].renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.15f));
                }
            }

            transform.localScale = new Vector3(6, 6, 6);

            gameObject.layer = LayerMask.NameToLayer("Field"); // 3d에서 barrier에 allow가 off로 되서 그림자는 있으나 3D로 되면 어두운 그늘 때매 비추 될 수도 있어서 그냥 메인카메라가 아닌 유일한 레이어인 Field로 옮긴다.
        }
        else
        {
            objShadow2D.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.25f));

            transform.localScale = new Vector3(40, 40, 40);

            gameObject.layer = LayerMask.NameToLayer("Ball");
        }
    }

    public void SetAttach(GameObject obj)
    {
        // In 2D mode the request is ignored and bAttached stays false.
        if (!b3D)
            return;

        bAttached = true;

        transform.parent = obj.transform;
    }

    public void Detach()
    {
        bAttached = false;
        transform.parent = parentObj.transform;
    }

	void Update3D()
	{
        if (bAttached)
        {
            // Because of SetAttach this position is relative to the carrying object; shadows are
            // hidden, and position, roll and minimap updates are skipped.
            transform.localPosition = new Vector3(-1, 1, 0);

            for (int i = 0; i < objShadowP.Length; ++i)
                objShadow[i].renderer.enabled = false;

            return; // 공을 밟고 있을 때는 그림자를 update하지 않는다.
        }
        else
        {
            // objShadow[0] alone is checked to decide whether the shadows need turning back on.
            if (!objShadow[0].renderer.enabled)
            {
                for (int i = 0; i < objShadowP.Length; ++i)
                    objShadow[i].renderer.enabled = true;
            }
        }

        float nCorrection = 1.1f; // 공이 필드 밑으로 파인 보이는 현상 보정
        // Height is raised to at least 0.15 before scaling, so a reported Y of 0.05 is treated as
        // 0.15, then lifted by 1.1.
        Vector3 BallPosition 
            = new Vector3(FcmCallback.GetObjectX(0) * MPGame.MOTION_SCALE
                        , Mathf.Max(0.15f, FcmCallback.GetObjectY(0)) * MPGame.MOTION_SCALE * nCorrection
                        , FcmCallback.GetObjectZ(SharedData.iReserve, 0) * MPGame.MOTION_SCALE); // 공은 0번 Index를 가진다.

        // 계속 초기화 했다가 보이기 싫어서 조금 난해해도 이런식으로 처리.
        Vector3 v = transform.position - BallPosition;
        // With wl at 40, a gap of 50 snaps at once; a smaller gap closes by deltaTime*15 of its
        // length, so 30% per frame at deltaTime 0.02.
        if (v.magnitude > wl)
        {
            transform.position = BallPosition;
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, BallPosition, Time.deltaTime * wm);
        }
		
        // Called after the position update so the shadows follow this frame's position.
        UpdateShadow();




        float vx = FcmCallback.GetObjectVX(0);
        // The axis works out to (vz, 0, -vx) times the scale, which is perpendicular to the
        // horizontal velocity, so the ball rolls in its direction of travel at a rate proportional
        // to its speed.
        float vZ = -FcmCallback.GetObjectVZ(0);

        // A NaN or infinite velocity leaves the rotation untouched for that frame.
        if (!float.IsNaN(vx) && !float.IsNaN(vZ) && !float.IsInfinity(vx) && !float.IsInfinity(vZ))
        {
            _vec3Ball.z = -vx * MPGame.MOTION_SCALE * MPGame._this._iGameSpeed;
            _vec3Ball.x = -vZ * MPGame.MOTION_SCALE * MPGame._this._iGameSpeed;
            transform.RotateAround(transform.position, _vec3Ball, _vec3Ball.magnitude * Time.deltaTime * wm * 1.3f);
        }

        // The minimap sprite copies the ball's x and z at a fixed height of -60.
        _sprMinimapball.transform.localPosition = new Vector3(transform.position.x, -60, transform.position.z);
	}

    void UpdateShadow()
    {
        objShadow2D.renderer.enabled = false;

        if (MPGame.nWeather == 4)
        {
            UpdateShadow1();
        }
        else
        {
            UpdateShadow4();
        }
    }

    void UpdateShadow1()
    {
        // 그림자 위치..
        if (objShadowP[0] != null)
        {
            // ball.z가 올라갔다고 지면에 그림자 position.z가 올라가는 것은 x축의 회전값 때문에 그런게 아님.
            // 그 방향에서 빛이 들어와 그런것임.
            Vector3 vecBallDir = new Vector3(0.5f, 0, 1);
            // The shadow slides along (0.5, 0, 1) by twice the height above 0.5; at y = 10.5 the
            // offset is 20, about (8.9, 0, 17.9).
            float lengthOffset = (transform.position.y - 0.5f) * 2.0f;
            vecBallDir.Normalize();
            vecBallDir = vecBallDir * lengthOffset;

            // Alpha fades slowly with height, for example 0.49 at y = 10.5, and is clamped at 0
            // from y = 500.5 upward.
            float transformOffset = 0.5f + (0.5f - transform.position.y) * 0.001f;
            if (transformOffset <= 0)
                transformOffset = 0;

            objShadow[0].renderer.material.SetColor("_TintColor", new Color(0, 0, 0, transformOffset));
            objShadow[0].transform.localScale = new Vector3(0.4f, 0.45f, 0.45f);
            objShadowP[0].transform.position = new Vector3(transform.position.x + vecBallDir.x, 0.5f, transform.position.z + vecBallDir.z);
        }

        for (int i = 1; i < objShadow.Length; ++i)
            objShadow[i].renderer.enabled = false;


        // 지붕 아래로 들어갈때 디퓨즈 어둡게 (음영 대용)
        Color colorDui = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        Vector3 vecv = MPGame._this.vecDayRoofShadowCenter - transform.position;
        float fDistance = vecv.magnitude; 
        // Within 1200 units of the roof shadow centre, the diffuse drops from 0.5 to 0.1 grey.
        if (fDistance < 1200)
        {
            colorDui = new Color(0.1f, 0.1f, 0.1f, 1.0f);
        }

        renderer.material.SetColor("_Diffuse", colorDui);
    }

    void UpdateShadow4()
    {
        for (int i = 0; i < objShadowP.Length; ++i)
        {
            // 그림자비율을 겨우 공 높이로만 구해서 그림자 스케일에 적용했더니 그림자가 수직일 때랑 45도로 펴졌을 때 스케일 오차가 심하게 발생하여
            // 초기 개발 그림자와 공의 거리로 비율을 만들었다.
            Vector3 vecp = new Vector3(transform.position.x - MPGame.vecLightPos[i].x, 0, transform.position.z - MPGame.vecLightPos[i].z);
            // Length grows with horizontal distance from light i, so at 200 units it is 18;
            // LookRotation points the stretched z axis away from that light.
            float shadowscale = 12.0f + vecp.magnitude * 0.03f;
            objShadowP[i].transform.localRotation = Quaternion.LookRotation(vecp, Vector3.up);
            objShadowP[i].transform.localScale = new Vector3(12, 1, shadowscale);
            
            // 그림자 위치..
            // ball.z가 올라갔다고 지면에 그림자 position.z가 올라가는 것은 x축의 회전값 때문에 그런게 아님.
            // 그 방향에서 빛이 들어와 그런것임.
            float lengthOffset = (transform.position.y - 0.5f) * 0.25f;
            vecp.Normalize();
            vecp = vecp * lengthOffset;

            float transformOffset = 0.15f + (0.5f - transform.position.y) * 0.001f;
            if (transformOffset <= 0)
                transformOffset = 0;

            objShadow[i].renderer.material.SetColor("_TintColor", new Color(0, 0, 0, transformOffset));
            objShadowP[i].transform.position = new Vector3(transform.position.x + vecp.x, 0.5f, transform.position.z + vecp.z);
        }
    }

	void Update2D()
	{
        // Unlike Update3D there is no easing or snap threshold, and the lift factor is 1.5 instead
        // of 1.1.
        float nCorrection = 1.5f;
        transform.localPosition = new Vector3(FcmCallback.GetObjectX(0) * MPGame.MOTION_SCALE
                        , Mathf.Max(0.15f, FcmCallback.GetObjectY(0)) * MPGame.MOTION_SCALE * nCorrection
                        , FcmCallback.GetObjectZ(SharedData.iReserve, 0) * MPGame.MOTION_SCALE);


        // 공 그림자 설정.
        objShadow2D.transform.localPosition = new Vector3(transform.localPosition.x, -3, transform.localPosition.z);


        objShadow2D.renderer.enabled = true;
        for (int i = 0; i < objShadow.Length; ++i)
            objShadow[i].renderer.enabled = false;



        float vx = FcmCallback.GetObjectVX(0);
        float vZ = -FcmCallback.GetObjectVZ(0);

        if (!float.IsNaN(vx) && !float.IsNaN(vZ) && !float.IsInfinity(vx) && !float.IsInfinity(vZ))
        {
            _vec3Ball.z = -vx * MPGame.MOTION_SCALE;
            _vec3Ball.x = -vZ * MPGame.MOTION_SCALE;
            // The angle is 0.1 times the axis length and is scaled by neither deltaTime nor game
            // speed.
            transform.RotateAround(transform.position, _vec3Ball, _vec3Ball.magnitude * 0.1f);
        }
	}

    public void UpdateTime()
    {
        // Neither GoBall nor GoBase defines Update, so the ball only moves when this is called.
        if (b3D)
            Update3D();
        else
            Update2D();
    }
}
