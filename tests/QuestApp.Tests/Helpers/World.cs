using System;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

// The host's part for tests: a fresh launch, and objects built the way a scene file builds them.
public static class World
{
	// A fresh launch: the engine, PlayerPrefs (in memory) and every static field of the game's scripts.
	public static void Fresh()
	{
		Host.Reset();
		Host.AddResourcesFolder(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"));
		Vuforia.DataSet.ResetAll();
		Vuforia.TrackerManager.ResetAll();
		Prime31.TwitterManager.ResetAll();
		foreach (Type t in typeof(GLOBAL).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer == null) continue;
			// Reflection's Invoke does not run a type initializer again; a call from IL does.
			DynamicMethod rerun = new DynamicMethod("Rerun" + t.Name, null, Type.EmptyTypes, t, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}
	}

	public static Camera Camera(string tag = "MainCamera")
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = tag;
		go.transform.position = new Vector3(0f, 0f, -10f);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 10f;
		return cam;
	}

	public static GameObject Object(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	// A tappable object: a box collider and a renderer, as the scene's buttons have.
	public static GameObject Box(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = Object(name, position, parent);
		go.AddComponent<BoxCollider>().size = new Vector3(4f, 2f, 0.2f);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	public static Button3D Button(string name, Vector3 position, Transform parent = null)
	{
		return Box(name, position, parent).AddComponent<Button3D>();
	}

	public static TextMesh Text(string name, Transform parent = null)
	{
		GameObject go = Object(name, Vector3.zero, parent);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TextMesh>();
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Object(name, Vector3.zero, parent).AddComponent<T>();
	}

	// An inactive object, as a window that a scene keeps hidden until it is opened.
	public static GameObject Hidden(string name, Transform parent = null)
	{
		GameObject go = Object(name, Vector3.zero, parent);
		go.SetActive(false);
		return go;
	}
}
