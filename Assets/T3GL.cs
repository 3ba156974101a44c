/*
 * Records GL drawing commands in a list and replays them with an orthographic projection at the
 * end of every frame, from a coroutine started in the constructor. Commands stay in the list until
 * Clear, so whatever was recorded is redrawn each frame. Coordinates are pixel offsets from a
 * static centre shared by all instances, mapped into the 0..1 range that GL.LoadOrtho uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class T3GL
{	
	private class GLMode
	{
		public eTYPE eType;
		public int iMode;
		public Color color;
		public Vector3 Vertex1;
		public Vector3 Vertex2;
	}
	
	enum eTYPE
	{
		BEGIN= 0,
		COLOR,
		VERTEX,
		LINE,
		END,
	}
	

	
	private List<GLMode> _listMode = new List<GLMode>();
	
	static float _fCenterX = 0;
	static float _fCenterY = 0;
	
	Material _Material;

	static bool _bInit = false;
	
	public T3GL(MonoBehaviour mono)
	{
		// Resets the shared centre to mid-screen, discarding any offset set earlier through
		// SetCenter.
		_fCenterX = Screen.width * 0.5f;
		_fCenterY = Screen.height * 0.5f;
		// Alpha-blended, with no depth writes or culling, and colour taken per vertex from
		// GL.Color.
		_Material = new Material("Shader \"Plane/No zTest\" { SubShader { Pass { " + 
		        "Blend SrcAlpha OneMinusSrcAlpha " + 
		        "ZWrite Off Cull Off Fog { Mode Off } " + 
		        "BindChannels { " + 
		        "Bind \"Color\",color } } } }");	
		        
		mono.StartCoroutine(GL_Draw());
	}

	IEnumerator GL_Draw()
	{
		while (true)
		{ 
			yield return new WaitForEndOfFrame();			
			Draws();
		}
	}

	void Draws()
	{
		GL.PushMatrix();
		_Material.SetPass(0);
		GL.LoadOrtho();
		
		// Replays entries in recording order, so callers must pair Begin with End themselves.
		for (int i = 0; i < _listMode.Count; i++)
		{
			GLMode stMode = _listMode[i];
			switch (stMode.eType)
			{
				case eTYPE.BEGIN:
					GL.Begin(stMode.iMode);
					break;
				case eTYPE.COLOR:
					GL.Color(stMode.color);
					break;
				case eTYPE.VERTEX:
					GL.Vertex3(stMode.Vertex1.x, stMode.Vertex1.y, stMode.Vertex1.z );
					break;
				case eTYPE.LINE:
					GL.Vertex3(stMode.Vertex1.x, stMode.Vertex1.y, stMode.Vertex1.z );
					GL.Vertex3(stMode.Vertex2.x, stMode.Vertex2.y, stMode.Vertex2.z );
					break;
				case eTYPE.END:
					GL.End();
					break;
			}
		}
		
		GL.PopMatrix();
	}
	
	
	Vector3 ConvertCordinator(float x, float y, float z){
		// With an 800x600 screen and centre (400, 300), the offset (100, -50) maps to (0.625,
		// 0.4167).
		return new Vector3( (_fCenterX+ x) / Screen.width, (_fCenterY+ y) / Screen.height, z);
	}
	
	public void Begin(int iMode)
	{
		GLMode stMode = new GLMode();
		_listMode.Add(stMode);
		stMode.eType = eTYPE.BEGIN;
		stMode.iMode = iMode;
	}

	public void Color(Color color)
	{
		GLMode stMode = new GLMode();
		_listMode.Add(stMode);	
		stMode.eType = eTYPE.COLOR;
		stMode.color = color;
	}
	
	public void Line(float fSx, float fSy, float fEx, float fEy)
	{	
		GLMode stMode = new GLMode();
		_listMode.Add(stMode);	
		stMode.eType = eTYPE.LINE;
		// Both ends are stored at depth -1; the entry emits two vertices, so it suits a line mode
		// between Begin and End.
		stMode.Vertex1 = ConvertCordinator(fSx, fSy, -1.0f);	
		stMode.Vertex2 = ConvertCordinator(fEx, fEy, -1.0f);	
	}
		
	public void Vertex3(float x, float y, float z)
	{
		GLMode stMode = new GLMode();
		_listMode.Add(stMode);	
		stMode.eType = eTYPE.VERTEX;
		stMode.Vertex1 = ConvertCordinator(x, y, z);	
	}
	
	public void Vertex3(Vector3 vec3)
	{
		GLMode stMode = new GLMode();
		_listMode.Add(stMode);	
		stMode.eType = eTYPE.VERTEX;
		stMode.Vertex1 = ConvertCordinator(vec3.x, vec3.y, vec3.z);	
	}
	
	public void End()
	{
		GLMode stMode = new GLMode();
		_listMode.Add(stMode);
		stMode.eType = eTYPE.END;
	}
	
	public void Clear()
	{
		_listMode.Clear();
	}
		
	public static void SetCenter(float fX, float fY)
	{
		_fCenterX = Screen.width * 0.5f + fX;
		_fCenterY = Screen.height * 0.5f + fY;
		// Marks the centre as set, so CovertVertex3 keeps this offset instead of resetting it.
		_bInit = true;
	}
	
	public static Vector3 CovertVertex3(float x, float y, float z)
	{
		if (!_bInit) {
			_bInit = true;
			_fCenterX = Screen.width * 0.5f;
			_fCenterY = Screen.height * 0.5f;
		}
		return new Vector3( (_fCenterX + x) / Screen.width, (_fCenterY + y) / Screen.height, z);
	}

	public static void GLVertex3(float x, float y, float z)
	{
		// Issues the vertex at once instead of recording it, so it only takes effect inside a
		// GL.Begin/GL.End block the caller has opened.
		GL.Vertex3( (_fCenterX + x) / Screen.width, (_fCenterY + y) / Screen.height, z);
	}
}
