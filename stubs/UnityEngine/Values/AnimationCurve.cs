// Engine stand-in: UnityEngine.AnimationCurve (written from the project's callers).
// Keys sorted by time; between two keys a cubic Hermite segment shaped by their tangents, held flat outside.
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		/// <summary>
		/// A public field used in place, so edits to the array change the curve; Unity's keys
		/// property copies the array both ways.
		/// </summary>
		public Keyframe[] keys = new Keyframe[0];

		public AnimationCurve() { }

		public AnimationCurve(params Keyframe[] keys) => this.keys = keys ?? new Keyframe[0];

		public int length => keys.Length;

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		public float Evaluate(float time)
		{
			Keyframe[] k = keys;
			if (k == null || k.Length == 0)
				return 0f;
			if (time <= k[0].time)
				return k[0].value;
			if (time >= k[k.Length - 1].time)
				return k[k.Length - 1].value;
			int i = 1;
			while (k[i].time < time)
				i++;
			Keyframe a = k[i - 1], b = k[i];
			float dt = b.time - a.time;
			if (dt <= 0f)
				return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
				return a.value;
			float t = (time - a.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value
				+ (t3 - 2f * t2 + t) * a.outTangent * dt
				+ (-2f * t3 + 3f * t2) * b.value
				+ (t3 - t2) * b.inTangent * dt;
		}
	}
}
