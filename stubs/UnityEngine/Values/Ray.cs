// Part of the stand-in for the Unity engine: Ray, RaycastHit and Physics (a ray cast against the box and sphere colliders of the live objects).
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 _origin;
		Vector3 _direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			_origin = origin;
			_direction = direction.normalized;
		}

		public Vector3 origin { get { return _origin; } set { _origin = value; } }
		public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }

		public Vector3 GetPoint(float distance)
		{
			return _origin + _direction * distance;
		}
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		// The collider of the object a host's tap is on, else the nearest enabled collider of an active object on a layer of layerMask that the ray enters within distance.
		// As in Unity, a collider the ray starts inside is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			GameObject tapped = Input.s_tapped;
			if (tapped != null && tapped.activeInHierarchy && System.Array.Exists(tapped.GetComponents<Collider>(), c => c.enabled))
			{
				hitInfo.transform = tapped.transform;
				return true;
			}
			foreach (GameObject go in FrameLoop.LiveObjects())
			{
				if (go.m_destroyed || !go.activeInHierarchy || (layerMask & 1 << go.layer) == 0)
					continue;
				foreach (Collider collider in go.GetComponents<Collider>())
				{
					float d;
					if (collider.enabled && Enters(collider, ray, out d) && d <= distance)
					{
						distance = d;
						hitInfo.transform = go.transform;
					}
				}
			}
			return (object)hitInfo.transform != null;
		}

		// The distance along the ray to where it enters the collider, in world space through the collider's transform.
		static bool Enters(Collider collider, Ray ray, out float distance)
		{
			Transform t = collider.transform;
			distance = 0f;
			SphereCollider sphere = collider as SphereCollider;
			if (sphere != null)
			{
				// A sphere stays a sphere: its radius grows with the largest axis of the scale.
				Vector3 s = t.lossyScale;
				float radius = sphere.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				Vector3 toCenter = t.TransformPoint(sphere.center) - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction);
				float off = toCenter.sqrMagnitude - along * along;
				if (off > radius * radius)
					return false;
				distance = along - Mathf.Sqrt(radius * radius - off);
				return distance >= 0f;
			}
			BoxCollider box = collider as BoxCollider;
			if (box == null)
				return false;
			// The box's own space, where it is centred and axis-aligned; a unit of the ray there is a unit in the world.
			Vector3 o = t.InverseTransformPoint(ray.origin);
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
			o -= box.center;
			Vector3 half = box.size * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			if (!Slab(o.x, d.x, Mathf.Abs(half.x), ref near, ref far) || !Slab(o.y, d.y, Mathf.Abs(half.y), ref near, ref far) || !Slab(o.z, d.z, Mathf.Abs(half.z), ref near, ref far))
				return false;
			distance = near;
			return near >= 0f;
		}

		// Narrows [near, far] to where the ray lies between -half and half on one axis.
		static bool Slab(float origin, float direction, float half, ref float near, ref float far)
		{
			if (direction == 0f)
				return -half <= origin && origin <= half;
			float a = (-half - origin) / direction, b = (half - origin) / direction;
			near = Mathf.Max(near, a < b ? a : b);
			far = Mathf.Min(far, a < b ? b : a);
			return near <= far;
		}
	}
}
