// Stand-in for Unity's GameObject (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds one node of the scene tree. Its Transform is kept in the component list, and
	/// activeInHierarchy is found by walking up the parents. SetActive and AddComponent go through
	/// Engine, which raises the Awake, OnEnable and OnDisable calls.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> lComponents = new List<Component>();
		internal bool bActiveSelf = true;
		internal bool bKeep;
		internal bool bPrefab;
		Transform tTransform;

		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
		/// defined is set.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept as the layer here, unlike Unity, which accepts only layers 0 to 31 and
		/// logs an error otherwise.
		/// </summary>
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			bPrefab = Engine.iPrefabDepth > 0;
			tTransform = new Transform();
			tTransform.goOwner = this;
			lComponents.Add(tTransform);
			Engine.Register(this);
		}

		public Transform transform { get { return tTransform; } }
		public bool activeSelf { get { return bActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return bActiveSelf && !bDestroyed && (tTransform.parent == null || tTransform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (bActiveSelf == value) return;
			Engine.ChangeHierarchy(this, () => bActiveSelf = value);
		}

		public Component AddComponent(Type type) { return type == typeof(RectTransform) ? ToRectTransform() : Engine.AddComponent(this, type); }
		// As for a UI object: the Transform becomes a RectTransform in the same place of the tree.
		RectTransform ToRectTransform()
		{
			if (tTransform is RectTransform rt) return rt;
			rt = new RectTransform { goOwner = this, tParent = tTransform.tParent, lChildren = tTransform.lChildren, v3LocalPosition = tTransform.v3LocalPosition, qLocalRotation = tTransform.qLocalRotation, v3LocalScale = tTransform.v3LocalScale };
			if (rt.tParent != null) rt.tParent.lChildren[rt.tParent.lChildren.IndexOf(tTransform)] = rt;
			foreach (Transform c in rt.lChildren) c.tParent = rt;
			lComponents[lComponents.IndexOf(tTransform)] = rt;
			tTransform = rt;
			return rt;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in lComponents)
				if (!c.bDestroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type)
		{
			List<Component> l = new List<Component>();
			foreach (Component c in lComponents)
				if (!c.bDestroyed && type.IsInstanceOfType(c)) l.Add(c);
			return l.ToArray();
		}
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform t in transform.lChildren)
			{
				c = t.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> l = new List<Component>();
			CollectInChildren(type, includeInactive, l);
			return l.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
		internal void CollectInChildren(Type type, bool includeInactive, List<Component> l)
		{
			if (!includeInactive && !activeInHierarchy) return;
			l.AddRange(GetComponents(type));
			foreach (Transform t in transform.lChildren) t.gameObject.CollectInChildren(type, includeInactive, l);
		}
		internal static T[] Cast<T>(Component[] a)
		{
			T[] r = new T[a.Length];
			for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i];
			return r;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool bFound = activeInHierarchy && Engine.Send(this, methodName, value);
			if (!bFound && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool bFound = Broadcast(transform, methodName, parameter);
			if (!bFound && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		static bool Broadcast(Transform t, string methodName, object parameter)
		{
			if (!t.gameObject.activeInHierarchy) return false;
			bool bFound = Engine.Send(t.gameObject, methodName, parameter);
			foreach (Transform c in t.lChildren.ToArray()) bFound |= Broadcast(c, methodName, parameter);
			return bFound;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (name.Contains("/"))
				{
					if (go.transform.parent == null && name.TrimStart('/').StartsWith(go.name + "/"))
					{
						Transform t = go.transform.Find(name.TrimStart('/').Substring(go.name.Length + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				}
				else if (go.name == name) return go;
			}
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}
}
