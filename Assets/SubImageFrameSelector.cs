/*
 * Shows one cell of a divX by divY texture grid, chosen by frameIndex, and also runs in the
 * editor. Awake hides the mesh until the first Update. Update reapplies the material scale and
 * offset only when frameIndex has changed.
 */
using UnityEngine;

[RequireComponent(typeof(Material))]
[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
public class SubImageFrameSelector : MonoBehaviour {
	public int frameIndex;
	public int divX = 1;
	public int divY = 1;
	private int oldFrameIndex = -1;
	private Material mat;
	private MeshRenderer meshRenderer;
	
	void Awake ()
	{
		meshRenderer = GetComponent<MeshRenderer>();
		meshRenderer.enabled = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		mat = renderer.material;
	}
	
	// Update is called once per frame
	void Update ()
	{
		meshRenderer.enabled = true;
		if(frameIndex != oldFrameIndex)
		{
			oldFrameIndex = frameIndex;
			SetFrame(frameIndex);
		}
	}
	
	private void SetFrame(int index)
	{
		if(divX <= 0 || divY <= 0)
			return;
		
		// Cells count along rows first: with divX 4, index 6 gives column 2, row 1 and offset
		// (0.5, 1/divY).
		int frameX = index % divX;
		int frameY = index / divX;
		
		Vector2 uvtemp;
		Vector2 scaletemp;
		scaletemp.x = 1.0f / divX;
		scaletemp.y = 1.0f / divY;
		
		uvtemp.x = scaletemp.x * frameX;
		uvtemp.y = scaletemp.y * frameY;
		
		mat.mainTextureScale = scaletemp;
		mat.mainTextureOffset = uvtemp;
	}
}
