/*
 * Draws a six-axis radar graph by moving the vertices of this object's mesh. Init puts vertex 1 at
 * the centre and the other six on a hexagon of radius 10. Set then scales each outer vertex by its
 * value over 130.
 */
using UnityEngine;

public class HexGraph : MonoBehaviour
{
	public const float MAX_GRAPH_BAR = 130f;

	private Mesh _mesh;

	// Use this for initialization
	void Start ()
	{
	}
	
	public void Init()
	{
		if (null == _mesh)
		{
			_mesh = GetComponent<MeshFilter> ().mesh;
		}
		Vector3[] av = _mesh.vertices;
		
		if (0 < av.Length)
		{
			av[0] = new Vector3 (8.7f, 5f, 0f);
			av[1] = new Vector3 (0f, 0f, 0f);
			av[2] = new Vector3 (8.7f, -5f, 0f);
			av[3] = new Vector3 (0f, 10f, 0f);
			av[4] = new Vector3 (-8.7f, 5f, 0f);
			av[5] = new Vector3 (-8.7f, -5f, 0f);
			av[6] = new Vector3 (0f, -10f, 0f);
			
			_mesh.vertices = av;
		}
	}
	
	public void Set (int[] aiData)
	{
		if (null == _mesh)
		{
			_mesh = GetComponent<MeshFilter> ().mesh;
		}
		Vector3[] av = _mesh.vertices;
		
		if (0 < av.Length)
		{
			// Set multiplies the current positions, so Init must run before each Set. Values go
			// clockwise from the top: aiData[0] of 65 turns vertex 3 from (0, 10) into (0, 5).
			av[3] *= (aiData[0] / MAX_GRAPH_BAR);
			av[0] *= (aiData[1] / MAX_GRAPH_BAR);
			av[2] *= (aiData[2] / MAX_GRAPH_BAR);
			av[6] *= (aiData[3] / MAX_GRAPH_BAR);
			av[5] *= (aiData[4] / MAX_GRAPH_BAR);
			av[4] *= (aiData[5] / MAX_GRAPH_BAR);
			
			_mesh.vertices = av;
		}
	}
}
