/*
 * Component that moves a float from a start value to an end value, one step per frame. Each step
 * is reported through onPlaying, and the final value through onFinish. Play starts the tween, Stop
 * halts it, and Reset clears the values and callbacks.
 */
using System;
using UnityEngine;

namespace Unit
{
	public class TweenValue : MonoBehaviour
	{
		public float timeValue
		{
			get;
			private set;
		}

		public float startValue
		{
			get;
			private set;
		}

		public float endValue
		{
			get;
			private set;
		}

		public float deltaValue
		{
			get;
			private set;
		}

		public bool isPlaying
		{
			get;
			private set;
		}

		public Action<float> onPlaying
		{
			get;
			set;
		}

		public Action<float> onFinish
		{
			get;
			set;
		}

		public void Update()
		{
			if (this.isPlaying)
			{
				// Dividing by timeScale cancels time scaling: a Play time of 2 gives timeValue
				// 0.5, so progress reaches 1 after about 2 real seconds at any non-zero timeScale.
				this.deltaValue += Time.deltaTime / Time.timeScale * this.timeValue;
				this.deltaValue = Mathf.Min(this.deltaValue, 1f);
				float value = this.deltaValue >= 1f ? this.endValue : Mathf.Lerp(this.startValue, this.endValue, this.deltaValue);
				// When the start and end values are equal, the tween finishes on its first frame.
				if (value == this.endValue)
				{
					this.Stop();
					if (this.onFinish != null)
					{
						this.onFinish(value);
					}
				}
				else
				{
					if (this.onPlaying != null)
					{
						this.onPlaying(value);
					}
				}
			}
		}

		public void Reset()
		{
			this.timeValue = 0f;
			this.startValue = 0f;
			this.endValue = 0f;
			this.deltaValue = 0f;
			this.isPlaying = false;
			this.onPlaying = null;
			this.onFinish = null;
		}

		public void Play(float startValue, float endValue, float time = 1f)
		{
			// A time of 0 makes timeValue infinite, so the tween finishes on its first update.
			this.timeValue = 1f / time;
			this.startValue = startValue;
			this.endValue = endValue;
			this.deltaValue = 0f;
			this.isPlaying = true;
		}

		public void Stop()
		{
			this.isPlaying = false;
		}
	}
}
