// Stand-in for DOTween's tweens (DG.Tweening.Tween, Tweener): a tween waits its delay, then moves its value to the end value
// over its duration on the engine's frame loop (Engine.Tick; scaled time, or unscaled after SetUpdate(true)), then runs OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// This stub has only seven of DOTween's many eases; Evaluate computes OutQuad, DOTween's
	/// default, for any ease without its own case.
	/// </summary>
	public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad }

	public enum RotateMode { Fast, FastBeyond360 }

	/// <summary>
	/// DOTween has further scramble modes; this stub has only None.
	/// </summary>
	public enum ScrambleMode { None }

	public abstract class Tween
	{
		internal object target;
		internal float duration;
		internal float delay;
		internal bool isIndependentUpdate;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal Action startup;
		internal Action<float> apply;
		internal bool active = true;
		bool started;
		float delayPassed;
		float elapsed;

		static readonly List<Tween> running = new List<Tween>();

		internal static T Start<T>(T tween, object target, float duration, Action startup, Action<float> apply) where T : Tween
		{
			tween.target = target;
			tween.duration = duration;
			tween.startup = startup;
			tween.apply = apply;
			running.Add(tween);
			Engine.Tick -= UpdateAll;
			Engine.Tick += UpdateAll;
			return tween;
		}

		static void UpdateAll()
		{
			foreach (Tween t in running.ToArray())
				if (t.active)
					t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
			running.RemoveAll(t => !t.active);
		}

		internal static int KillTweensOf(object target, bool complete)
		{
			int n = 0;
			foreach (Tween t in running.ToArray())
				if (t.active && t.target != null && Equals(t.target, target))
				{
					t.Kill(complete);
					n++;
				}
			return n;
		}

		void Advance(float dt)
		{
			// A tween whose target was destroyed is killed, as DOTween's safe mode does.
			if (target is UnityEngine.Object unityTarget && unityTarget == null)
			{
				active = false;
				return;
			}
			if (delayPassed < delay)
			{
				delayPassed += dt;
				if (delayPassed < delay)
					return;
				dt = delayPassed - delay;
			}
			if (!started)
			{
				started = true;
				startup?.Invoke();
			}
			elapsed += dt;
			float p = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
			apply(Evaluate(ease, p));
			if (p >= 1f)
			{
				active = false;
				onComplete?.Invoke();
			}
		}

		public void Kill(bool complete = false)
		{
			if (!active)
				return;
			active = false;
			if (complete)
			{
				if (!started)
					startup?.Invoke();
				apply(1f);
				onComplete?.Invoke();
			}
		}

		static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
				default: return -t * (t - 2f);
			}
		}
	}

	public class Tweener : Tween
	{
	}
}
