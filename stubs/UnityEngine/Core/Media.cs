// Stand-in for Unity's AudioSource/AudioClip/AudioListener, Animation, ParticleSystem, LineRenderer and NavMeshAgent:
// they keep their state so that code and tests can read it back; nothing is heard or drawn (engine stand-in).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public int samples, channels = 1, frequency = 44100;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		internal bool bPlaying;
		internal float fStart;
		internal List<AudioClip> lOneShots = new List<AudioClip>();
		public float time { get { return bPlaying ? Time.time - fStart : 0f; } set { fStart = Time.time - value; } }
		public bool isPlaying
		{
			get { return bPlaying && clip != null && (loop || Time.time - fStart < clip.length); }
		}
		public void Play() { bPlaying = true; fStart = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { bPlaying = false; }
		public void Pause() { bPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lOneShots.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lOneShots.Add(clip); }
		public IReadOnlyList<AudioClip> OneShots { get { return lOneShots; } }
		internal override void OnCloned() { lOneShots = new List<AudioClip>(); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public bool enabled;
		public float weight;
		public WrapMode wrapMode;
		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		internal Dictionary<string, AnimationState> dStates = new Dictionary<string, AnimationState>();
		internal string sPlaying;
		internal float fStart;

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
		public void AddClip(AnimationClip clip, string newName) { State(newName).clip = clip; }
		public bool Play() { return Play(clip != null ? clip.name : null); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			if (animation == null) return false;
			AnimationState s = State(animation);
			s.enabled = true; s.time = 0f;
			sPlaying = animation; fStart = Time.time;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { sPlaying = null; }
		public void Stop(string name) { if (sPlaying == name) sPlaying = null; }
		public void Rewind() { fStart = Time.time; }
		public void Sample() { }
		public bool isPlaying { get { return IsPlaying(sPlaying); } }
		public bool IsPlaying(string name)
		{
			if (name == null || sPlaying != name) return false;
			AnimationState s = State(name);
			WrapMode wm = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			if (wm == WrapMode.Loop || wm == WrapMode.PingPong || wm == WrapMode.ClampForever) return true;
			return (Time.time - fStart) * Mathf.Abs(s.speed == 0f ? 1f : s.speed) < s.length;
		}
		public IEnumerator GetEnumerator() { return new List<AnimationState>(dStates.Values).GetEnumerator(); }
		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> d = new Dictionary<string, AnimationState>();
			foreach (var kv in dStates) d[kv.Key] = new AnimationState { name = kv.Value.name, clip = kv.Value.clip, speed = kv.Value.speed, wrapMode = kv.Value.wrapMode };
			dStates = d; sPlaying = null;
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public float startSize = 1f, startSpeed = 5f, startLifetime = 5f;
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float playbackSpeed = 1f;
		internal bool bPlaying;
		internal float fStart;
		public float time { get { return bPlaying ? Time.time - fStart : 0f; } }
		public bool isPlaying { get { return bPlaying && (loop || Time.time - fStart < duration + startLifetime); } }
		public bool isStopped { get { return !isPlaying; } }
		public int particleCount { get { return isPlaying ? 1 : 0; } }
		public void Play() { bPlaying = true; fStart = Time.time; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { bPlaying = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Pause() { bPlaying = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { return isPlaying; }
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] aPositions = new Vector3[0];
		public bool useWorldSpace = true;
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public void SetVertexCount(int count) { System.Array.Resize(ref aPositions, count); }
		public void SetPosition(int index, Vector3 position) { aPositions[index] = position; }
		public Vector3 GetPosition(int index) { return aPositions[index]; }
		public int positionCount { get { return aPositions.Length; } }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		internal override void OnCloned() { base.OnCloned(); aPositions = (Vector3[])aPositions.Clone(); }
	}

	// Moves its transform straight toward the destination at its speed, each frame (no navigation mesh).
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float angularSpeed = 120f;
		public float acceleration = 8f;
		public float stoppingDistance;
		public bool updateRotation = true;
		public bool updatePosition = true;
		public float radius = 0.5f, height = 2f, baseOffset;
		internal Vector3 v3Destination;
		internal bool bHasPath, bStopped;
		internal Vector3 v3Velocity;

		public Vector3 destination { get { return v3Destination; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 target) { v3Destination = target; bHasPath = true; bStopped = false; return true; }
		public bool hasPath { get { return bHasPath; } }
		public bool isStopped { get { return bStopped; } set { bStopped = value; } }
		public void Stop() { bStopped = true; }
		public void Resume() { bStopped = false; }
		public void ResetPath() { bHasPath = false; }
		public Vector3 velocity { get { return v3Velocity; } set { v3Velocity = value; } }
		public float remainingDistance { get { return bHasPath ? Vector3.Distance(transform.position, v3Destination) : 0f; } }
		public Vector3 nextPosition { get { return transform.position; } }

		internal void Move(float dt)
		{
			v3Velocity = Vector3.zero;
			if (!bHasPath || bStopped || !bEnabled || !gameObject.activeInHierarchy) return;
			Vector3 to = v3Destination - transform.position;
			float dist = to.magnitude;
			if (dist <= stoppingDistance || dist < 1e-4f) return;
			float step = Mathf.Min(speed * dt, dist);
			v3Velocity = to.normalized * speed;
			if (updatePosition) transform.position += to.normalized * step;
			if (updateRotation && to != Vector3.zero) transform.rotation = Quaternion.LookRotation(to);
		}
	}
}
