// Part of the stand-in for the Unity engine: renderers, materials, shaders, meshes and cameras. They hold their values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Renderer : Component
	{
		Material _sharedMaterial;
		[NonSerialized]
		bool _ownMaterial;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return _sharedMaterial; }
			set
			{
				_sharedMaterial = value;
				_ownMaterial = false;
			}
		}

		// As in Unity: the first read makes this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!_ownMaterial && _sharedMaterial != null)
				{
					_sharedMaterial = new Material(_sharedMaterial);
					_ownMaterial = true;
				}
				return _sharedMaterial;
			}
			set
			{
				_sharedMaterial = value;
				_ownMaterial = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		Mesh _sharedMesh;
		[NonSerialized]
		bool _ownMesh;

		public Mesh sharedMesh
		{
			get { return _sharedMesh; }
			set
			{
				_sharedMesh = value;
				_ownMesh = false;
			}
		}

		// As in Unity: reading gives this filter its own copy of the shared mesh (a new mesh if there is none).
		public Mesh mesh
		{
			get
			{
				if (!_ownMesh)
				{
					_sharedMesh = _sharedMesh == null ? new Mesh() : (Mesh)Instantiate(_sharedMesh);
					_ownMesh = true;
				}
				return _sharedMesh;
			}
			set
			{
				_sharedMesh = value;
				_ownMesh = true;
			}
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		// Every shader name is known here: one Shader object per name.
		public static Shader Find(string name)
		{
			lock (s_shaders)
			{
				Shader shader;
				// Unity returns null for a shader name it cannot find; here every name gives a
				// shader.
				if (!s_shaders.TryGetValue(name, out shader) || shader == null)
				{
					shader = new Shader();
					shader.name = name;
					s_shaders[name] = shader;
				}
				return shader;
			}
		}
	}

	public class Material : Object
	{
		Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			CopyFrom(source);
			name = source.name;
		}

		// Unity 4's material from shader source: the shader is the one named in it.
		public Material(string contents)
		{
			int start = contents.IndexOf('"');
			int end = start < 0 ? -1 : contents.IndexOf('"', start + 1);
			shader = Shader.Find(end < 0 ? string.Empty : contents.Substring(start + 1, end - start - 1));
		}

		void CopyFrom(Material source)
		{
			shader = source.shader;
			_colors = new Dictionary<string, Color>(source._colors);
			_textures = new Dictionary<string, Texture>(source._textures);
			_offsets = new Dictionary<string, Vector2>(source._offsets);
			_scales = new Dictionary<string, Vector2>(source._scales);
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale("_MainTex"); }
			set { SetTextureScale("_MainTex", value); }
		}

		public void SetColor(string propertyName, Color color)
		{
			_colors[propertyName] = color;
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return _colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			_textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return _textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			_offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return _offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			_scales[propertyName] = scale;
		}

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return _scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
		}

		// Nothing is rendered; the pass is always there to set.
		public bool SetPass(int pass)
		{
			return true;
		}

		internal override Object CloneObject(Vector3? position, Quaternion? rotation)
		{
			Material copy = new Material(this);
			copy.name = name + "(Clone)";
			return copy;
		}
	}

	public sealed class Mesh : Object
	{
		/// <summary>
		/// The arrays are kept and handed out as they are, so changing an element of a returned
		/// array changes this mesh; Unity's getters return copies, and its setters copy the data
		/// in.
		/// </summary>
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		/// <summary>
		/// This setter has no check; Unity rejects a list whose length is not a multiple of three
		/// or that holds an index past the vertex count.
		/// </summary>
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }

		public Color32[] colors32
		{
			get
			{
				Color32[] result = new Color32[colors.Length];
				for (int i = 0; i < result.Length; i++)
					result[i] = colors[i];
				return result;
			}
			set
			{
				Color[] c = new Color[value.Length];
				for (int i = 0; i < c.Length; i++)
					c[i] = value[i];
				colors = c;
			}
		}

		public void Clear()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices)
				b.Encapsulate(v);
			bounds = b;
		}

		// Each vertex's normal: the normalized sum of the normals of the triangles that use it.
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			int[] t = triangles;
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				Vector3 face = Vector3.Cross(vertices[t[i + 1]] - vertices[t[i]], vertices[t[i + 2]] - vertices[t[i]]);
				n[t[i]] += face;
				n[t[i + 1]] += face;
				n[t[i + 2]] += face;
			}
			for (int i = 0; i < n.Length; i++)
				n[i] = n[i].normalized;
			normals = n;
		}

		internal override Object CloneObject(Vector3? position, Quaternion? rotation)
		{
			Mesh copy = new Mesh();
			copy.name = name + "(Clone)";
			copy.vertices = (Vector3[])vertices.Clone();
			copy.normals = (Vector3[])normals.Clone();
			copy.uv = (Vector2[])uv.Clone();
			copy.colors = (Color[])colors.Clone();
			copy.triangles = (int[])triangles.Clone();
			copy.bounds = bounds;
			return copy;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public DepthTextureMode depthTextureMode { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		// Unity 4's name for fieldOfView.
		public float fov
		{
			get { return fieldOfView; }
			set { fieldOfView = value; }
		}

		/// <summary>
		/// This is read-only here and always comes from the screen and rect; in Unity it can be
		/// set, and the set value holds until ResetAspect.
		/// </summary>
		public float aspect
		{
			get { return Screen.width * rect.width / (Screen.height * rect.height); }
		}

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in FrameLoop.LiveObjects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy)
						continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		// Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
		void HalfExtents(out float halfWidth, out float halfHeight)
		{
			halfHeight = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
			halfWidth = halfHeight * aspect;
		}

		// x, y in pixels; z the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float vx = (position.x - rect.x * Screen.width) / (rect.width * Screen.width) * 2f - 1f;
			float vy = (position.y - rect.y * Screen.height) / (rect.height * Screen.height) * 2f - 1f;
			float hw, hh;
			HalfExtents(out hw, out hh);
			float scale = orthographic ? 1f : position.z;
			Vector3 local = new Vector3(vx * hw * scale, vy * hh * scale, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hw, hh;
			HalfExtents(out hw, out hh);
			float scale = orthographic ? 1f : local.z;
			float vx = scale == 0f ? 0f : local.x / (hw * scale);
			float vy = scale == 0f ? 0f : local.y / (hh * scale);
			return new Vector3(rect.x * Screen.width + (vx + 1f) * 0.5f * rect.width * Screen.width, rect.y * Screen.height + (vy + 1f) * 0.5f * rect.height * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			if (orthographic)
				return new Ray(near, transform.forward);
			return new Ray(near, near - transform.position);
		}
	}
}
