// Stand-in for Unity's Transform: the parent/child tree and local/world position, rotation and scale (engine stand-in).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform tParent;
		internal List<Transform> lChildren = new List<Transform>();
		internal Vector3 v3LocalPosition = Vector3.zero;
		internal Quaternion qLocalRotation = Quaternion.identity;
		internal Vector3 v3LocalScale = Vector3.one;

		public Transform parent { get { return tParent; } set { SetParent(value, true); } }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == tParent) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			Engine.ChangeHierarchy(gameObject, () =>
			{
				if (tParent != null) tParent.lChildren.Remove(this);
				tParent = newParent;
				if (tParent != null) tParent.lChildren.Add(this);
			});
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = tParent != null ? tParent.lossyScale : Vector3.one;
				v3LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform root { get { Transform t = this; while (t.tParent != null) t = t.tParent; return t; } }
		public int childCount { get { return lChildren.Count; } }
		public IEnumerator GetEnumerator() { return new List<Transform>(lChildren).GetEnumerator(); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.lChildren) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 localPosition { get { return v3LocalPosition; } set { v3LocalPosition = value; } }
		public Vector3 localScale { get { return v3LocalScale; } set { v3LocalScale = value; } }

		public Vector3 position
		{
			get { return tParent == null ? v3LocalPosition : tParent.TransformPoint(v3LocalPosition); }
			set { v3LocalPosition = tParent == null ? value : tParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return tParent == null ? qLocalRotation : tParent.rotation * qLocalRotation; }
			set { qLocalRotation = tParent == null ? value : Quaternion.Inverse(tParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			// Multiplies the scales down the chain and ignores rotation, so it matches Unity's
			// lossyScale only where no parent is both rotated and scaled unevenly.
			get { return tParent == null ? v3LocalScale : Vector3.Scale(tParent.lossyScale, v3LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = v3LocalPosition + qLocalRotation * Vector3.Scale(v3LocalScale, p);
			return tParent == null ? local : tParent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = tParent == null ? p : tParent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(qLocalRotation) * (local - v3LocalPosition);
			return new Vector3(Div(v.x, v3LocalScale.x), Div(v.y, v3LocalScale.y), Div(v.z, v3LocalScale.z));
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) qLocalRotation = qLocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
	}
}
