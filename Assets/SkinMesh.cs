using UnityEngine;

public class SkinMesh : MonoBehaviour
{
	public const int PART_BODY		= 0;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1		*/
	public const int PART_LEG		= 1;	/* Bip01:Bip01 Pelvis								*/
	public const int PART_SHOES		= 2;	/* Bip01:Bip01 Pelvis								*/
	public const int PART_SKIN		= 3;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1		*/
	public const int PART_GLOVES	= 4;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1		*/
	public const int PART_FACE		= 5;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1:Bip01 Spine2:Bip01 Neck:Bip01 Head */	
	public const int PART_HAIR		= 6;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1:Bip01 Spine2:Bip01 Neck:Bip01 Head */

	public const int PART_BONE_ROOT	= 7;	/* Bip01															*/
	public const int PART_BONE_HEAD	= 8;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1:Bip01 Spine2:Bip01 Neck:Bip01 Head */
	public const int PART_BONE_RHAND	= 9;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1:Bip01 Spine2:Bip01 Neck:Bip01 R Clavicle:Bip01 R UpperArm:Bip01 R Forearm:Bip01 R Hand:Bip01 R Finger1:Bip01 R Finger11 */
	public const int PART_BONE_NECK = 10;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1:Bip01 Spine2:Bip01 Neck */
	public const int PART_BONE_SPINE = 11;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1 */
	public const int PART_BONE_LEFT_FOOT = 12;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 L Thigh:Bip01 L Calf:Bip01 L Foot */
	public const int PART_BONE_RIGHT_FOOT = 13;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 R Thigh:Bip01 R Calf:Bip01 R Foot */
	public const int PART_BONE_LEFT_ELBOW = 14;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1:Bip01 Spine2:Bip01 Neck:Bip01 L Clavicle:Bip01 L UpperArm:Bip01 L Forearm */
	public const int PART_BONE_RIGHT_ELBOW = 15;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1:Bip01 Spine2:Bip01 Neck:Bip01 R Clavicle:Bip01 R UpperArm:Bip01 R Forearm */
	public const int PART_BONE_LEFT_SHOULDER = 16;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1:Bip01 Spine2:Bip01 Neck:Bip01 L Clavicle:Bip01 L UpperArm */
	public const int PART_BONE_RIGHT_SHOULDER = 17;	/* Bip01:Bip01 Pelvis:Bip01 Spine:Bip01 Spine1:Bip01 Spine2:Bip01 Neck:Bip01 R Clavicle:Bip01 R UpperArm */
	public const int PART_BONE_PELVIS = 18;	/*  Bip01:Bip01 Pelvis */

	private const int NUM_PARTS_HIGH	= 19;

	public GameObject[] objParts	= null;
	public bool bHigh				= false;
	public bool bVisible			= false;

	void Awake()
	{
	}

	void Start()
	{
		SetVisible( false );
	}

	/// <summary>
	/// Must run before SetVisible, SetEmission or SetDiffuse, because those read objParts. Start
	/// calls SetVisible, so InitParts has to run before Start. Bone slots 7 to 18 are filled for
	/// both detail levels.
	/// </summary>
	public void InitParts()
	{
		objParts = new GameObject[NUM_PARTS_HIGH];

		if( bHigh )
		{
			// FindChild returns null for a missing child, so each required part (body, skin,
			// gloves, leg, shoes) throws if it is absent; only face and hair are optional in the
			// high model.
			objParts[0] = (GameObject)base.transform.FindChild( "body_HIGH" ).gameObject;
			objParts[3] = (GameObject)base.transform.FindChild( "skin_HIGH" ).gameObject;
			objParts[4] = (GameObject)base.transform.FindChild( "gloves_HIGH" ).gameObject;

			/// 골키퍼인 경우 얼굴이 안 나옴.
			if( base.transform.FindChild( "face_HIGH" ) != null )
			{
				objParts[5] = (GameObject)base.transform.FindChild( "face_HIGH" ).gameObject;
			}
			
			objParts[1] = (GameObject)base.transform.FindChild( "leg_HIGH" ).gameObject;
			objParts[2] = (GameObject)base.transform.FindChild( "shoes_HIGH" ).gameObject;

			Transform trHair = base.transform.FindChild( "hair_HIGH" );
			if( trHair != null )
			{
				objParts[6] = (GameObject)trHair.gameObject;
			}
		}
		else
		{
			// The low-detail model fills only body, skin, gloves and face; leg, shoes and hair
			// stay null. A missing "face" child throws here.
			objParts[0] = (GameObject)base.transform.FindChild( "body_All" ).gameObject;
			objParts[3] = (GameObject)base.transform.FindChild( "skin" ).gameObject;
			objParts[4] = (GameObject)base.transform.FindChild( "gloves" ).gameObject;

			// 로우 에서 얼굴이 없는 녀석이 있따. 그냥 넣어
			objParts[5] = (GameObject)base.transform.FindChild( "face" ).gameObject;
		}


		// 뼈 스트림
		objParts[PART_BONE_ROOT]	= (GameObject)base.transform.FindChild( "Bip01" ).gameObject;
		objParts[PART_BONE_HEAD]	= (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head" ).gameObject;
		objParts[PART_BONE_RHAND]	= (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bip01 R Finger1/Bip01 R Finger11" ).gameObject;
		objParts[PART_BONE_NECK]	= (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck" ).gameObject;
		objParts[PART_BONE_SPINE]	= (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1" ).gameObject;
		objParts[PART_BONE_LEFT_FOOT]	= (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 L Thigh/Bip01 L Calf/Bip01 L Foot" ).gameObject;
		objParts[PART_BONE_RIGHT_FOOT]	= (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 R Thigh/Bip01 R Calf/Bip01 R Foot" ).gameObject;
		objParts[PART_BONE_LEFT_ELBOW ]  = (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm" ).gameObject;
		objParts[PART_BONE_RIGHT_ELBOW ] = (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm" ).gameObject;
		objParts[PART_BONE_LEFT_SHOULDER ]  = (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm" ).gameObject;
		objParts[PART_BONE_RIGHT_SHOULDER ] = (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm" ).gameObject;
		objParts[PART_BONE_PELVIS ] = (GameObject)base.transform.FindChild( "Bip01/Bip01 Pelvis" ).gameObject;


		// Only the mesh slots 0 to PART_HAIR get the shader; bone slots have no renderer.
		// Accessing material makes a per-renderer material instance.
		for( int i = 0 ; i <= PART_HAIR ; ++i ) 
		{
			if( objParts[i] != null )
			{
				objParts[i].renderer.material.shader = Shader.Find("AM_Shader/VertexLit");// 쉐이더 바꾸기.
			}
		}


	}

	public void SetVisible( bool bV )
	{
		bVisible = bV;

		// Null checks cover parts that the low model or a face-less or hair-less high model never
		// assigns.
		if( objParts[0] != null )	objParts[0].renderer.enabled = bVisible;
		if( objParts[3] != null   )	objParts[3].renderer.enabled = bVisible;
		if( objParts[4] != null   )	objParts[4].renderer.enabled = bVisible;
		if( objParts[5] != null   )	objParts[5].renderer.enabled = bVisible;
		if( objParts[6] != null   )	objParts[6].renderer.enabled = bVisible;
		if( objParts[1] != null   )	objParts[1].renderer.enabled = bVisible;
		if( objParts[2] != null   )	objParts[2].renderer.enabled = bVisible;
	}

	public void SetEmission( Color col )
	{
		// Only face is null-checked; the required high parts are assumed present. The low branch
		// skips leg and shoes, which are never assigned for it. Hair is never tinted.
		if( bHigh )
		{
			objParts[0].renderer.material.SetColor("_Emission",col);
			objParts[3].renderer.material.SetColor("_Emission",col);
			objParts[4].renderer.material.SetColor("_Emission",col);
			if( objParts[5] != null )
				objParts[5].renderer.material.SetColor("_Emission",col);
			objParts[1].renderer.material.SetColor("_Emission",col);
			objParts[2].renderer.material.SetColor("_Emission",col);
		}
		else
		{
			objParts[0].renderer.material.SetColor("_Emission",col);
			objParts[3].renderer.material.SetColor("_Emission",col);
			objParts[4].renderer.material.SetColor("_Emission",col);
			if( objParts[5] != null )
				objParts[5].renderer.material.SetColor("_Emission",col);
		}
	}


	public void SetDiffuse( Color col )
	{
		if( bHigh )
		{
			objParts[0].renderer.material.SetColor("_Diffuse",col);
			objParts[3].renderer.material.SetColor("_Diffuse",col);
			objParts[4].renderer.material.SetColor("_Diffuse",col);
			if( objParts[5] != null )
				objParts[5].renderer.material.SetColor("_Diffuse",col);
			objParts[1].renderer.material.SetColor("_Diffuse",col);
			objParts[2].renderer.material.SetColor("_Diffuse",col);
		}
		else
		{
			objParts[0].renderer.material.SetColor("_Diffuse",col);
			objParts[3].renderer.material.SetColor("_Diffuse",col);
			objParts[4].renderer.material.SetColor("_Diffuse",col);
			if( objParts[5] != null )
				objParts[5].renderer.material.SetColor("_Diffuse",col);
		}
	}


	void Update()
	{
	}
}
