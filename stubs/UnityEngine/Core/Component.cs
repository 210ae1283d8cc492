// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Components reach their GameObject through goOwner and pass tag, name, component lookups,
	/// messages and the renderer-style shortcuts on to it. MonoBehaviour hands coroutines and
	/// Invoke to Engine, and setting Behaviour.enabled raises OnEnable or OnDisable only after the
	/// component has had Awake.
	/// </summary>
	public class Component : Object
	{
		internal GameObject goOwner;

		internal virtual void OnCloned() { }

		// As in Unity, a destroyed component's gameObject and transform are gone.
		public GameObject gameObject { get { Alive(); return goOwner; } }
		public Transform transform { get { Alive(); return goOwner.transform; } }
		void Alive() { if (bDestroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it."); }
		public override string name { get { return goOwner != null ? goOwner.name : base.name; } set { if (goOwner != null) goOwner.name = value; } }
		public string tag { get { return goOwner.tag; } set { goOwner.tag = value; } }

		public T GetComponent<T>() { return goOwner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return goOwner.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { goOwner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { goOwner.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object parameter) { goOwner.BroadcastMessage(methodName, parameter); }

		public Renderer renderer { get { return goOwner.renderer; } }
		public Rigidbody rigidbody { get { return goOwner.rigidbody; } }
		public Collider collider { get { return goOwner.collider; } }
		public Camera camera { get { return goOwner.camera; } }
		public Animation animation { get { return goOwner.animation; } }
		public ParticleSystem particleSystem { get { return goOwner.particleSystem; } }
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Behaviour : Component
	{
		internal bool bEnabled = true;
		internal bool bAwoken;
		internal bool bStarted;

		public bool enabled
		{
			get { return bEnabled; }
			set
			{
				if (bEnabled == value) return;
				bEnabled = value;
				if (this is MonoBehaviour mb && bAwoken && goOwner.activeInHierarchy && !bDestroyed)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.Invoke(this, methodName, value, out bool bFound) as IEnumerator;
			if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mbOwner;
		internal Stack<IEnumerator> stRoutines = new Stack<IEnumerator>();
		internal bool bDone;
		internal object oWait;
		internal int iResumeFrame;
		internal float fResumeTime;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float fSeconds;
		public WaitForSeconds(float seconds) { fSeconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool bDone;
		public bool isDone { get { return bDone; } }
		/// <summary>
		/// Progress is only ever 0 or 1 in this stub, unlike Unity, which reports values in between
		/// while an operation runs.
		/// </summary>
		public float progress { get { return bDone ? 1f : 0f; } }
	}
}
