// Stand-in for Unity's AudioSource/AudioClip/AudioListener, Animation, ParticleSystem, LineRenderer and NavMeshAgent:
// they keep their state so that code and tests can read it back; nothing is heard or drawn (engine stand-in).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		internal bool bPlaying;
		internal float fStart;
		public float time { get { return bPlaying ? Time.time - fStart : 0f; } set { fStart = Time.time - value; } }
		public bool isPlaying
		{
			get { return bPlaying && clip != null && (loop || Time.time - fStart < clip.length); }
		}
		public void Play() { bPlaying = true; fStart = Time.time; }
		public void Stop() { bPlaying = false; }
		/// <summary>
		/// Pause acts like Stop here, so time reads 0 afterwards, whereas Unity's paused source
		/// keeps its position.
		/// </summary>
		public void Pause() { bPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
	}

	public class AnimationClip : Object
	{
	}

	public enum PlayMode { StopSameLayer = 0 }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		internal Dictionary<string, AnimationState> dStates = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			if (name == null) return null;
			if (!dStates.TryGetValue(name, out AnimationState s))
			{
				s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : null };
				dStates[name] = s;
			}
			return s;
		}
		public bool Play() { return Play(clip != null ? clip.name : null); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		/// <summary>
		/// The mode is ignored: other enabled states stay enabled, whereas Unity's StopSameLayer
		/// stops them.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			if (animation == null) return false;
			AnimationState s = State(animation);
			s.enabled = true; s.time = 0f;
			// This gives true for any non-null name, even one with no clip, whereas Unity returns
			// false when the animation can't be played.
			return true;
		}
		public IEnumerator GetEnumerator() { return new List<AnimationState>(dStates.Values).GetEnumerator(); }
		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> d = new Dictionary<string, AnimationState>();
			foreach (var kv in dStates) d[kv.Key] = new AnimationState { name = kv.Value.name, clip = kv.Value.clip, speed = kv.Value.speed };
			dStates = d;
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public float startSpeed = 5f, startLifetime = 5f;
		public float duration = 5f;
		public bool loop = true;
		internal bool bPlaying;
		internal float fStart;
		public bool isPlaying { get { return bPlaying && (loop || Time.time - fStart < duration + startLifetime); } }
		public void Play() { bPlaying = true; fStart = Time.time; }
		/// <summary>
		/// withChildren is ignored, so child systems are never started as Unity starts them.
		/// </summary>
		public void Play(bool withChildren) { Play(); }
		/// <summary>
		/// Empty here, whereas Unity removes the system's live particles.
		/// </summary>
		public void Clear() { }
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] aPositions = new Vector3[0];
		public void SetVertexCount(int count) { System.Array.Resize(ref aPositions, count); }
		public void SetPosition(int index, Vector3 position) { aPositions[index] = position; }
		public Vector3 GetPosition(int index) { return aPositions[index]; }
		internal override void OnCloned() { base.OnCloned(); aPositions = (Vector3[])aPositions.Clone(); }
	}

	// Moves its transform straight toward the destination at its speed, each frame (no navigation mesh).
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool updateRotation = true;
		public bool updatePosition = true;
		internal Vector3 v3Destination;
		internal bool bHasPath;

		public Vector3 destination { get { return v3Destination; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 target) { v3Destination = target; bHasPath = true; return true; }

		internal void Move(float dt)
		{
			if (!bHasPath || !bEnabled || !gameObject.activeInHierarchy) return;
			Vector3 to = v3Destination - transform.position;
			float dist = to.magnitude;
			if (dist <= stoppingDistance || dist < 1e-4f) return;
			float step = Mathf.Min(speed * dt, dist);
			if (updatePosition) transform.position += to.normalized * step;
			if (updateRotation && to != Vector3.zero) transform.rotation = Quaternion.LookRotation(to);
		}
	}
}
