// Stand-in for Unity's AnimationCurve and Keyframe (engine value types).
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] kfKeys = new Keyframe[0];

		public AnimationCurve() { }

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return (Keyframe[])kfKeys.Clone(); }
			// Kept in time order (a stable sort, so keys at the same time keep their order).
			set { kfKeys = value == null ? new Keyframe[0] : value.OrderBy(k => k.time).ToArray(); }
		}

		// Clamped outside the first and last key; cubic Hermite between keys, using the out tangent of
		// the left key and the in tangent of the right one (slopes per unit of time).
		public float Evaluate(float time)
		{
			if (kfKeys.Length == 0) return 0f;
			if (time <= kfKeys[0].time) return kfKeys[0].value;
			Keyframe kfLast = kfKeys[kfKeys.Length - 1];
			if (time >= kfLast.time) return kfLast.value;

			int i = 1;
			while (kfKeys[i].time < time) i++;
			Keyframe k0 = kfKeys[i - 1];
			Keyframe k1 = kfKeys[i];
			float fSpan = k1.time - k0.time;
			if (fSpan <= 0f) return k1.value;
			// An infinite tangent makes a step: the left key's value holds until the next key.
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;

			float s = (time - k0.time) / fSpan;
			float s2 = s * s;
			float s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f;
			float h10 = s3 - 2f * s2 + s;
			float h01 = -2f * s3 + 3f * s2;
			float h11 = s3 - s2;
			return h00 * k0.value + h10 * fSpan * k0.outTangent + h01 * k1.value + h11 * fSpan * k1.inTangent;
		}
	}
}
