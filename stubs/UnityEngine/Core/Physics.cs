// Stand-in for Unity's physics, kept plain: box and sphere colliders with bounds from the transform, Rigidbody velocity and
// gravity, trigger messages, raycasts and the OnMouse messages through the main camera (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool bEnabled = true;
		public bool isTrigger;
		public bool enabled { get { return bEnabled; } set { bEnabled = value; } }
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; }
		}
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, Vector3.one)); } }
		internal virtual bool IsSphere { get { return false; } }
		internal virtual float WorldRadius { get { return 0f; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 h = size * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
				return b;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override bool IsSphere { get { return true; } }
		internal override float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		}
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float drag;
		public bool freezeRotation;
	}

	/// <summary>
	/// Only collider and distance are filled here; Unity's RaycastHit also carries point, normal,
	/// transform and more.
	/// </summary>
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static HashSet<(Collider, Collider)> hsTouching = new HashSet<(Collider, Collider)>();
		static GameObject goMouseDown;

		static List<Collider> Colliders()
		{
			List<Collider> l = new List<Collider>();
			foreach (GameObject go in Engine.lObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.lComponents)
					if (c is Collider col && col.bEnabled && !col.bDestroyed) l.Add(col);
			}
			return l;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				if (rb.drag > 0f) rb.velocity *= 1f / (1f + rb.drag * dt);
				go.transform.position += rb.velocity * dt;
				if (!rb.freezeRotation && rb.angularVelocity != Vector3.zero)
					go.transform.rotation = Quaternion.Euler(rb.angularVelocity * Mathf.Rad2Deg * dt) * go.transform.rotation;
			}
			Triggers();
		}

		static void Triggers()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Pairs in which neither collider is a trigger are skipped, so solid colliders
					// pass through each other and no OnCollision message is ever sent, unlike
					// Unity.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					if (a.transform.root == b.transform.root && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (Overlap(a, b)) now.Add(a.iID < b.iID ? (a, b) : (b, a));
				}
			foreach (var p in now)
			{
				string msg = hsTouching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
				Tell(p.Item1, p.Item2, msg);
			}
			foreach (var p in hsTouching)
				if (!now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy
					&& p.Item1.bEnabled && p.Item2.bEnabled)
					Tell(p.Item1, p.Item2, "OnTriggerExit");
			hsTouching = now;
		}

		static void Tell(Collider a, Collider b, string msg)
		{
			if (a && b && a.gameObject.activeInHierarchy) Engine.Send(a.gameObject, msg, b);
			if (a && b && b.gameObject.activeInHierarchy) Engine.Send(b.gameObject, msg, a);
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			if (a.IsSphere && b.IsSphere)
				return (a.bounds.center - b.bounds.center).magnitude <= a.WorldRadius + b.WorldRadius;
			if (a.IsSphere || b.IsSphere)
			{
				Collider s = a.IsSphere ? a : b, box = a.IsSphere ? b : a;
				Vector3 c = s.bounds.center;
				Vector3 closest = box.bounds.ClosestPoint(c);
				return (closest - c).magnitude <= s.WorldRadius;
			}
			// Two boxes compare their axis-aligned bounds, so rotated boxes can overlap here where
			// Unity's oriented test finds a gap.
			return a.bounds.Intersects(b.bounds);
		}

		// As in Unity, the default mask leaves out layer 2 (Ignore Raycast).
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool bHit = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (!Hit(c, ray, out float d) || d > distance) continue;
				if (bHit && d >= hitInfo.distance) continue;
				bHit = true;
				hitInfo = new RaycastHit { collider = c, distance = d };
			}
			return bHit;
		}

		static bool Hit(Collider c, Ray ray, out float distance)
		{
			if (c.IsSphere)
			{
				Vector3 oc = ray.origin - c.bounds.center;
				float r = c.WorldRadius;
				float bq = Vector3.Dot(oc, ray.direction);
				float disc = bq * bq - (Vector3.Dot(oc, oc) - r * r);
				distance = 0f;
				if (disc < 0f) return false;
				float s = Mathf.Sqrt(disc);
				// With the origin inside the sphere this takes the far crossing and counts a hit,
				// whereas Unity's raycast does not detect a collider it starts inside.
				distance = -bq - s >= 0f ? -bq - s : -bq + s;
				return distance >= 0f;
			}
			// Boxes are hit on their axis-aligned bounds here, so a rotated box is hit on its
			// enclosing box rather than its own faces as in Unity.
			bool bHit = c.bounds.IntersectRay(ray, out distance);
			distance = Mathf.Max(distance, 0f);
			return bHit;
		}

		/// <summary>
		/// Only OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton are sent here; Unity also
		/// sends OnMouseEnter, OnMouseOver and OnMouseExit.
		/// </summary>
		internal static void MouseMessages()
		{
			Camera cam = Camera.main;
			GameObject goOver = null;
			if (cam != null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) goOver = hit.collider.gameObject;
			if (Input.GetMouseButtonDown(0))
			{
				goMouseDown = goOver;
				if (goOver != null) Engine.Send(goOver, "OnMouseDown", null);
			}
			else if (Input.GetMouseButton(0) && goMouseDown)
				Engine.Send(goMouseDown, "OnMouseDrag", null);
			if (Input.GetMouseButtonUp(0) && goMouseDown)
			{
				GameObject go = goMouseDown;
				goMouseDown = null;
				Engine.Send(go, "OnMouseUp", null);
				if (go == goOver) Engine.Send(go, "OnMouseUpAsButton", null);
			}
		}

		internal static void Reset() { hsTouching.Clear(); goMouseDown = null; gravity = new Vector3(0f, -9.81f, 0f); }
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.lObjects)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Component c in go.lComponents)
							if (c is Camera cam && cam.bEnabled && !cam.bDestroyed) return cam;
				return null;
			}
		}
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return pixelHeight == 0f ? 1f : pixelWidth / pixelHeight; } }

		float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hh = HalfHeight(local.z), hw = hh * aspect;
			Rect pr = pixelRect;
			return new Vector3(pr.x + (local.x / hw + 1f) * 0.5f * pr.width, pr.y + (local.y / hh + 1f) * 0.5f * pr.height, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect pr = pixelRect;
			float hh = HalfHeight(position.z), hw = hh * aspect;
			Vector3 local = new Vector3(((position.x - pr.x) / pr.width * 2f - 1f) * hw, ((position.y - pr.y) / pr.height * 2f - 1f) * hh, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			Rect pr = pixelRect;
			return new Vector3((s.x - pr.x) / pr.width, (s.y - pr.y) / pr.height, s.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			if (orthographic) return new Ray(near, transform.forward);
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f + nearClipPlane));
			return new Ray(near, (far - near).normalized);
		}
	}
}
