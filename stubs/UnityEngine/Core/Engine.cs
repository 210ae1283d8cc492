// Stand-in for Unity's native runtime: object registry, messages, serializer defaults, cloning, coroutines, Invoke,
// destroys, scene loads and the player loop (engine stand-in; the host drives it through Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the host-driven game loop. Each Frame calls Start on new behaviours, then FixedUpdate
	/// with physics steps, Update, NavMeshAgent moves, coroutines, Invokes, LateUpdate,
	/// end-of-frame coroutines and due destroys, and lastly any level load requested during the
	/// frame. Awake and OnEnable wait while iDeferDepth is above zero, so a cloned tree or a built
	/// scene gets all its components and copied fields before any Awake runs. Messages reach
	/// methods with at most one parameter, found by name through reflection and cached per type.
	/// </summary>
	internal static class Engine
	{
		internal static List<GameObject> lObjects = new List<GameObject>();
		internal static List<MonoBehaviour> lBehaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> lCoroutines = new List<Coroutine>();
		internal static List<InvokeEntry> lInvokes = new List<InvokeEntry>();
		internal static List<(Object obj, float time)> lDestroys = new List<(Object, float)>();
		internal static int iPrefabDepth;
		internal static int iDeferDepth;
		internal static List<MonoBehaviour> lDeferred = new List<MonoBehaviour>();
		internal static bool bInFrame;
		internal static int iPendingLevel = -1;
		internal static bool bPendingAdditive;
		internal static List<string> lScenes = new List<string>();
		internal static Dictionary<string, Action> dSceneBuilders = new Dictionary<string, Action>();
		internal static Dictionary<string, Func<GameObject>> dPrefabBuilders = new Dictionary<string, Func<GameObject>>();
		internal static Dictionary<string, GameObject> dPrefabs = new Dictionary<string, GameObject>();

		internal class InvokeEntry { public MonoBehaviour mb; public string sMethod; public float fTime; public float fRepeat; }

		internal static void Reset()
		{
			lObjects.Clear(); lBehaviours.Clear(); lCoroutines.Clear(); lInvokes.Clear(); lDestroys.Clear();
			lDeferred.Clear(); iPrefabDepth = 0; iDeferDepth = 0; bInFrame = false; iPendingLevel = -1;
			lScenes.Clear(); dSceneBuilders.Clear(); dPrefabBuilders.Clear(); dPrefabs.Clear();
		}

		internal static void Register(GameObject go) { if (!go.bPrefab) lObjects.Add(go); }
		internal static List<GameObject> SceneObjects() { return new List<GameObject>(lObjects); }

		// ---- components and the serializer's defaults ----
		internal static Component AddComponent(GameObject go, Type type)
		{
			// Only the first type of each RequireComponent is added here, unlike Unity, which also
			// adds the second and third types when the attribute names them.
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.goOwner = go;
			ApplySerializerDefaults(c, 0);
			go.lComponents.Add(c);
			if (c is MonoBehaviour mb)
			{
				if (!go.bPrefab) lBehaviours.Add(mb);
				if (!go.bPrefab) Wake(mb);
			}
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (iDeferDepth > 0) { lDeferred.Add(mb); return; }
			if (mb.bAwoken || mb.bDestroyed || !mb.gameObject.activeInHierarchy) return;
			mb.bAwoken = true;
			Call(mb, "Awake");
			if (mb.bEnabled && !mb.bDestroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void Deferred(Action build)
		{
			iDeferDepth++;
			try { build(); }
			finally { iDeferDepth--; }
			if (iDeferDepth == 0)
			{
				List<MonoBehaviour> l = new List<MonoBehaviour>(lDeferred);
				lDeferred.Clear();
				foreach (MonoBehaviour mb in l) Wake(mb);
			}
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			Type t = f.FieldType;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object) || t.IsPointer) return false;
			return true;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type, bool includeEngine)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (!includeEngine && t.Assembly == typeof(Engine).Assembly) break;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) yield return f;
			}
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
				&& t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.IsArray
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		internal static void ApplySerializerDefaults(object o, int depth)
		{
			if (depth > 6) return;
			foreach (FieldInfo f in SerializedFields(o.GetType(), false))
			{
				if (f.GetValue(o) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(o, "");
				else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (IsList(t)) f.SetValue(o, Activator.CreateInstance(t));
				else if (IsSerializableClass(t))
				{
					object inner = Activator.CreateInstance(t, true);
					ApplySerializerDefaults(inner, depth + 1);
					f.SetValue(o, inner);
				}
			}
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original is Object ? CloneAsset(original) : null;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = null;
			iDeferDepth++;
			try
			{
				copy = CloneTree(src.transform, null, map).gameObject;
				copy.name = src.name + "(Clone)";
				copy.bKeep = false;
				foreach (KeyValuePair<Object, Object> kv in map) CopyFields(kv.Key, kv.Value, map);
				if (pos.HasValue) copy.transform.position = pos.Value;
				if (rot.HasValue) copy.transform.rotation = rot.Value;
			}
			finally { iDeferDepth--; }
			if (iDeferDepth == 0)
			{
				List<MonoBehaviour> l = new List<MonoBehaviour>(lDeferred);
				lDeferred.Clear();
				foreach (MonoBehaviour mb in l) Wake(mb);
			}
			return original is GameObject ? copy : map[original];
		}

		static Object CloneAsset(Object original)
		{
			MethodInfo mw = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			Object copy = (Object)mw.Invoke(original, null);
			copy.iID = new Object().iID;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static Transform CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.bActiveSelf = src.gameObject.bActiveSelf;
			go.tag = src.gameObject.tag;
			go.layer = src.gameObject.layer;
			map[src.gameObject] = go;
			map[src] = go.transform;
			go.transform.v3LocalPosition = src.v3LocalPosition;
			go.transform.qLocalRotation = src.qLocalRotation;
			go.transform.v3LocalScale = src.v3LocalScale;
			if (parent != null) { go.transform.tParent = parent; parent.lChildren.Add(go.transform); }
			foreach (Component c in src.gameObject.lComponents)
			{
				if (c is Transform || c.bDestroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.goOwner = go;
				go.lComponents.Add(nc);
				map[c] = nc;
				if (nc is MonoBehaviour mb) { lBehaviours.Add(mb); lDeferred.Add(mb); }
			}
			foreach (Transform child in src.lChildren) CloneTree(child, go.transform, map);
			return go.transform;
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			if (src is GameObject || src is Transform) return;
			if (src is Behaviour b) ((Behaviour)dst).bEnabled = b.bEnabled;
			bool bEngine = src.GetType().Assembly == typeof(Engine).Assembly;
			if (bEngine)
			{
				for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, 0, true));
				((Component)dst).goOwner = ((Component)map[src]).goOwner;
				((Component)dst).OnCloned();
				return;
			}
			foreach (FieldInfo f in SerializedFields(src.GetType(), false))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, 0, false));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth, bool shallow)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (shallow || depth > 6) return v;
			Type t = v.GetType();
			if (t.IsArray && v is Array a && t.GetArrayRank() == 1)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1, false), i);
				return na;
			}
			if (IsList(t))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1, false));
				return nl;
			}
			if (IsSerializableClass(t))
			{
				object n = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in SerializedFields(t, true)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1, false));
				return n;
			}
			return v;
		}

		// ---- active state ----
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(root.transform, tree);
			List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
			change();
			if (root.bPrefab) return;
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i]) continue;
				foreach (Component c in tree[i].lComponents.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.bDestroyed) continue;
					if (now)
					{
						if (!mb.bAwoken) Wake(mb);
						else if (mb.bEnabled) Call(mb, "OnEnable");
					}
					else
					{
						if (mb.bAwoken && mb.bEnabled) Call(mb, "OnDisable");
						StopCoroutines(mb, c2 => true);
					}
				}
			}
		}

		internal static void Collect(Transform t, List<GameObject> l)
		{
			l.Add(t.gameObject);
			foreach (Transform c in t.lChildren) Collect(c, l);
		}

		// ---- messages ----
		static Dictionary<(Type, string), MethodInfo[]> dMethods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (dMethods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) l.Add(m);
			found = l.ToArray();
			dMethods[(type, name)] = found;
			return found;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object arg, out bool bFound)
		{
			bFound = false;
			MethodInfo[] ms = Methods(mb.GetType(), name);
			MethodInfo pick = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (arg == null && ps.Length == 0) { pick = m; break; }
				if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(arg))) { pick = m; break; }
			}
			if (pick == null) foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) { pick = m; break; }
			if (pick == null) return null;
			bFound = true;
			object[] args = pick.GetParameters().Length == 0 ? null : new object[] { arg };
			try { return pick.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		internal static void Call(MonoBehaviour mb, string name) { Invoke(mb, name, null, out bool _); }
		internal static void Call(MonoBehaviour mb, string name, object arg) { Invoke(mb, name, arg, out bool _); }

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool bAny = false;
			foreach (Component c in go.lComponents.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.bDestroyed) continue;
				Invoke(mb, name, arg, out bool bFound);
				bAny |= bFound;
			}
			return bAny;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { mbOwner = mb };
			co.stRoutines.Push(routine);
			lCoroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.bDone)
			{
				IEnumerator top = co.stRoutines.Peek();
				bool bMore;
				try { bMore = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.bDone = true; break; }
				if (!bMore)
				{
					co.stRoutines.Pop();
					if (co.stRoutines.Count == 0) { co.bDone = true; break; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stRoutines.Push(nested); continue; }
				co.oWait = y;
				co.iResumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds ws) co.fResumeTime = Time.time + ws.fSeconds;
				break;
			}
			if (co.bDone) lCoroutines.Remove(co);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.oWait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= co.fResumeTime;
			if (w is Coroutine other) return other.bDone;
			if (w is WWW www) return www.isDone && Time.frameCount >= co.iResumeFrame;
			if (w is AsyncOperation op) return op.isDone;
			return Time.frameCount >= co.iResumeFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in lCoroutines.ToArray())
			{
				if (co.bDone) continue;
				if (co.mbOwner.bDestroyed) { co.bDone = true; lCoroutines.Remove(co); continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in lCoroutines.ToArray())
				if (co.mbOwner == (object)mb && which(co)) { co.bDone = true; lCoroutines.Remove(co); }
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			lInvokes.Add(new InvokeEntry { mb = mb, sMethod = method, fTime = Time.time + time, fRepeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			lInvokes.RemoveAll(i => i.mb == (object)mb && (method == null || i.sMethod == method));
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in lInvokes.ToArray())
			{
				if (!lInvokes.Contains(e)) continue;
				if (e.mb.bDestroyed) { lInvokes.Remove(e); continue; }
				if (Time.time < e.fTime) continue;
				if (e.fRepeat > 0f) e.fTime += e.fRepeat; else lInvokes.Remove(e);
				if (e.mb.gameObject.activeInHierarchy) Call(e.mb, e.sMethod);
			}
		}

		// ---- Destroy ----
		internal static void ScheduleDestroy(Object obj, float t)
		{
			lDestroys.Add((obj, Time.time + t));
		}

		static void RunDestroys()
		{
			foreach (var d in lDestroys.ToArray())
			{
				if (Time.time < d.time) continue;
				lDestroys.Remove(d);
				DestroyNow(d.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) { DestroyGameObject(go); return; }
			if (obj is Component c && !(c is Transform)) { DestroyComponent(c); return; }
			// Destroying a Transform here destroys its whole game object, unlike Unity, which
			// refuses and logs an error saying to destroy the game object instead.
			if (obj is Transform tr) { DestroyGameObject(tr.gameObject); return; }
			obj.bDestroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && !mb.bDestroyed)
			{
				if (mb.bAwoken && mb.bEnabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
				if (mb.bAwoken) Call(mb, "OnDestroy");
				lBehaviours.Remove(mb);
				StopCoroutines(mb, co => true);
				CancelInvoke(mb, null);
			}
			c.bDestroyed = true;
			c.gameObject.lComponents.Remove(c);
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.bDestroyed) return;
			List<GameObject> tree = new List<GameObject>();
			Collect(go.transform, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.lComponents.ToArray())
					if (c is MonoBehaviour mb && mb.bAwoken && mb.bEnabled && g.activeInHierarchy && !mb.bDestroyed) Call(mb, "OnDisable");
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.lComponents.ToArray())
				{
					if (c is MonoBehaviour mb && !mb.bDestroyed)
					{
						if (mb.bAwoken) Call(mb, "OnDestroy");
						lBehaviours.Remove(mb);
						StopCoroutines(mb, co => true);
						CancelInvoke(mb, null);
					}
					c.bDestroyed = true;
				}
				g.bDestroyed = true;
				lObjects.Remove(g);
			}
			if (go.transform.tParent != null) go.transform.tParent.lChildren.Remove(go.transform);
		}

		// ---- scenes and prefabs ----
		internal static void RequestLevel(int index, bool additive)
		{
			if (index < 0 || index >= lScenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			iPendingLevel = index; bPendingAdditive = additive;
			if (!bInFrame) DoPendingLevel();
		}

		internal static void DoPendingLevel()
		{
			if (iPendingLevel < 0) return;
			int index = iPendingLevel; bool additive = bPendingAdditive;
			iPendingLevel = -1;
			if (!additive)
			{
				foreach (GameObject go in lObjects.ToArray())
					if (go.transform.tParent == null && !go.bKeep && !go.bDestroyed) DestroyGameObject(go);
				lDestroys.RemoveAll(d => d.obj.bDestroyed);
				Application.iLoadedLevel = index;
				Application.sLoadedLevelName = lScenes[index];
			}
			dSceneBuilders.TryGetValue(lScenes[index], out Action build);
			Deferred(() => build?.Invoke());
			if (!additive)
				foreach (MonoBehaviour mb in lBehaviours.ToArray())
					if (!mb.bDestroyed && mb.bAwoken && mb.gameObject.activeInHierarchy) Call(mb, "OnLevelWasLoaded", index);
		}

		internal static GameObject Prefab(string path)
		{
			if (dPrefabs.TryGetValue(path, out GameObject go) && go != null) return go;
			if (!dPrefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
			go = Host.MakePrefab(build);
			dPrefabs[path] = go;
			return go;
		}

		// ---- the player loop ----
		internal static void Frame(float dt)
		{
			bInFrame = true;
			try
			{
				Time.BeginFrame(dt);
				Input.BeginFrame();
				Physics.MouseMessages();
				foreach (MonoBehaviour mb in lBehaviours.ToArray())
					if (!mb.bStarted && mb.bAwoken && mb.bEnabled && !mb.bDestroyed && mb.gameObject.activeInHierarchy)
					{
						mb.bStarted = true;
						Call(mb, "Start");
					}
				if (Time.timeScale > 0f)
				{
					while (Time.fFixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
					{
						Time.fFixedTime += Time.fixedDeltaTime;
						Time.bInFixed = true;
						try
						{
							Each("FixedUpdate");
							Physics.Step(Time.fixedDeltaTime);
						}
						finally { Time.bInFixed = false; }
					}
				}
				Each("Update");
				// Moving a transform changes no object or component list, so no copies are taken.
				foreach (GameObject go in lObjects)
					foreach (Component c in go.lComponents)
						if (c is NavMeshAgent agent) agent.Move(Time.deltaTime);
				RunCoroutines(false);
				RunInvokes();
				Each("LateUpdate");
				RunCoroutines(true);
				RunDestroys();
			}
			finally { bInFrame = false; }
			DoPendingLevel();
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in lBehaviours.ToArray())
				if (mb.bStarted && mb.bEnabled && !mb.bDestroyed && mb.gameObject.activeInHierarchy) Call(mb, method);
		}

		internal static void SendToAll(string method, object arg)
		{
			foreach (MonoBehaviour mb in lBehaviours.ToArray())
				if (!mb.bDestroyed && mb.bAwoken && mb.gameObject.activeInHierarchy) Call(mb, method, arg);
		}
	}
}
