// Small working replacement for the tween library's TweenSXY: scales an object's localScale x and y
// from a start value to an end value over a duration, after a delay, in the frame loop.
using UnityEngine;

namespace Tween
{
	public class TweenSXY : MonoBehaviour
	{
		float duration, from, to, delay, time;

		public static TweenSXY Add(GameObject go, float duration, float to)
		{
			TweenSXY t = go.AddComponent<TweenSXY>();
			t.duration = duration;
			t.to = t.from = to;
			return t;
		}

		public TweenSXY From(float value)
		{
			from = value;
			Apply(from);
			return this;
		}

		public TweenSXY Delay(float seconds)
		{
			delay = seconds;
			return this;
		}

		void Apply(float s)
		{
			Vector3 scale = transform.localScale;
			scale.x = scale.y = s;
			transform.localScale = scale;
		}

		void Update()
		{
			time += Time.deltaTime;
			if (time < delay) return;
			float k = duration <= 0 ? 1 : (time - delay) / duration;
			if (k >= 1)
			{
				Apply(to);
				Destroy(this);
				return;
			}
			Apply(from + (to - from) * k);
		}
	}
}
