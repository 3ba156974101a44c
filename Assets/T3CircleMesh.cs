/*
 * Builds and animates a filled circle or pie slice as a triangle fan. Create fills the vertex, UV
 * and index lists and assigns them to a new mesh on the MeshFilter. SetAngle, UpdateCircle and the
 * LerpAngle coroutine then recompute only the rim positions and UVs, so Create must run before
 * them. Colour goes into the renderer's shared material, which Awake makes specific to this
 * object.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]

public class T3CircleMesh : MonoBehaviour
{
	[SerializeField]
	[HideInInspector]
	public int _VertexNumber = 20;
	[SerializeField]
	[HideInInspector]
	public float _Angle = 360;
	[SerializeField]
	[HideInInspector]
	public Color _Color = new Color (1.0f, 1.0f, 1.0f, 1.0f);

	private float _fScale = 1.0f;

	public bool _bCullOff = true;

	private Mesh _Mesh;
	
	private System.Collections.Generic.List<Vector3> _listVerts = 
		new System.Collections.Generic.List<Vector3>();
	private System.Collections.Generic.List<Vector2> _listUVs = 
		new System.Collections.Generic.List<Vector2>();
	private System.Collections.Generic.List<int> _listTris = 
		new System.Collections.Generic.List<int>();

	/// <summary>
	/// The mesh is created in code by Create, so it is destroyed together with the component.
	/// </summary>
	void OnDestroy ()
	{
		DestroyImmediate (_Mesh);
	}

	void Awake ()
	{
		// An existing material is copied so that colour changes reach only this object; otherwise
		// a colour-only shader is chosen according to _bCullOff.
		if (null == renderer.sharedMaterial)
		{
			if (_bCullOff)
			{
				renderer.sharedMaterial = new Material (Shader.Find ("TELMELIX/Color Only BackCull Off"));
			}
			else
			{
				renderer.sharedMaterial = new Material (Shader.Find ("TELMELIX/Color Only"));
			}
		}
		else
		{
			renderer.sharedMaterial = new Material (renderer.sharedMaterial);
		}
		
		UpdateMaterial ();
	}

	public void Create (int nVertexNumber, float fScale = 1.0f, float fAngle = 360)
	{
		_fScale = fScale;
		_Angle = fAngle;

		_VertexNumber = nVertexNumber;

		if (_Mesh == null)
		{
			_Mesh = new Mesh ();
		}
		else
		{
			_Mesh.Clear ();
		}

		_listVerts.Clear ();
		_listUVs.Clear ();
		_listTris.Clear ();

		_listVerts.Add (Vector3.zero);
		_listUVs.Add (new Vector3 (0.5f, 0.5f));

		// The rim has _VertexNumber - 1 points spaced _Angle / (_VertexNumber - 2) apart: with 20
		// vertices and 360 degrees that is 19 points 20 degrees apart, the first and last meeting
		// at the top.
		float fDegree = _Angle / (_VertexNumber - 2);

		for (int i = 1; i < _VertexNumber; i++)
		{
			Vector3 pos = 
				Quaternion.AngleAxis (fDegree * (i - 1), Vector3.back) * Vector3.up;
			_listVerts.Add (pos * _fScale);

			// UVs map the unit circle into the 0..1 texture square, with the centre at (0.5, 0.5).
			float x = (pos.x + 1.0f) * 0.5f;
			float y = (pos.y + 1.0f) * 0.5f;

			_listUVs.Add (new Vector2 (x, y));
		}
		
		// Fan triangles (0, i+1, i+2) give _VertexNumber - 2 triangles; fewer than 3 vertices
		// produce none.
		for (int i = 0; i < _VertexNumber; i++)
		{
			if (i + 2 < _VertexNumber)
			{
				_listTris.Add (0);
				_listTris.Add (i + 1);
				_listTris.Add (i + 2);
			}
		}

		MeshFilter mf = GetComponent<MeshFilter>();
		mf.mesh = _Mesh;

		_Mesh.vertices = _listVerts.ToArray();
		_Mesh.triangles = _listTris.ToArray();
		_Mesh.uv = _listUVs.ToArray();
		_Mesh.RecalculateNormals ();

		UpdateMaterial ();
	}
	
	public void UpdateCircle(float fAngle)
	{
		Create (_VertexNumber, _fScale, fAngle);
		UpdateMesh ();
	}

	/// <summary>
	/// Reuses the lists sized by Create; only positions and UVs change, and the triangles stay as
	/// they are.
	/// </summary>
	private void UpdateMesh ()
	{
		float fDegree = _Angle / (_VertexNumber - 2);
		
		for (int i = 1; i < _VertexNumber; i++)
		{
			Vector3 pos = 
				Quaternion.AngleAxis (fDegree * (i - 1), Vector3.back) * Vector3.up;
			_listVerts [i] = (pos * _fScale);

			float x = (pos.x + 1.0f) * 0.5f;
			float y = (pos.y + 1.0f) * 0.5f;

			_listUVs [i] = (new Vector2 (x, y));
		}
		
		_Mesh.vertices = _listVerts.ToArray();
		_Mesh.uv = _listUVs.ToArray();
		_Mesh.RecalculateNormals ();
	}

	public void SetColor (uint iColor)
	{
		// Reads the colour as 0xAARRGGBB: 0x80FF0000 gives red 1 with alpha 128/255, about 0.5.
		float fAlpha = (float)((iColor >> 24) & 0xff);
		float fRed = (float)((iColor >> 16) & 0xff);
		float fGreen = (float)((iColor >> 8) & 0xff);
		float fBlue = (float)((iColor >> 0) & 0xff);

		_Color = new Color (fRed / 255.0f, fGreen / 255.0f, fBlue / 255.0f, fAlpha / 255.0f);

		UpdateMaterial ();
	}

	public void SetColor (Color color)
	{
		_Color = color;

		UpdateMaterial ();
	}
	
	public void SetImage (Texture2D texture)
	{
		// Swaps in a texture shader only if the current one is not already one, then reapplies
		// _Color.
		if (false == (renderer.sharedMaterial.shader.name.Contains ("TELMELIX/TextureAndColor")))
		{
			renderer.sharedMaterial = new Material (Shader.Find ("TELMELIX/TextureAndColor"));
			UpdateMaterial ();
		}

		renderer.material.mainTexture = texture;
	}

	private void UpdateMaterial ()
	{
		renderer.sharedMaterial.color = _Color;
	}

	public void SetAngle (float fAngle)
	{
		_Angle = fAngle;

		UpdateMesh ();
	}

	public void LerpAngle (float fAngle, float fTime, float fDelay = 0.0f)
	{
		// Setting the angle to 0 before the coroutine reads it means the sweep always starts from
		// an empty slice.
		SetAngle(0);
		StartCoroutine (CoLerpAngle (fAngle, fTime, fDelay));
	}

	/// <summary>
	/// Time is measured from fLastTime, the end of the delay; before that the lerp factor is
	/// negative and clamps, holding the start angle. With fTime 1 and fDelay 0.5, the target is
	/// reached 1.5 s after the call and the loop exits at 2 s, updating about every 0.04 s.
	/// </summary>
	private IEnumerator CoLerpAngle (float fAngle, float fTime, float fDelay)
	{
		float fOldAngle = _Angle;
		float fLastTime = Time.time + fDelay;

		while (Time.time - fLastTime < fTime + fDelay)
		{
			_Angle = Mathf.Lerp (fOldAngle, fAngle, (Time.time - fLastTime) / fTime);

			UpdateMesh ();

			yield return new WaitForSeconds (0.04f);
		}

		_Angle = fAngle;
		
		UpdateMesh ();
	}
}
