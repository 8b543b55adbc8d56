// Stand-in for DOTween's Transform and Component shortcuts (DG.Tweening.ShortcutExtensions).
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * t;
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 from = Vector3.zero;
			return Tween.Start(new Tweener(), target, duration, () => from = target.position, t => target.position = Lerp(from, endValue, t));
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 from = Vector3.zero;
			return Tween.Start(new Tweener(), target, duration, () => from = target.localPosition, t => target.localPosition = Lerp(from, endValue, t));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			float from = 0f;
			return Tween.Start(new Tweener(), target, duration, () => from = target.localPosition.y, t =>
			{
				Vector3 p = target.localPosition;
				p.y = from + (endValue - from) * t;
				target.localPosition = p;
			});
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return Tween.Start(new Tweener(), target, duration, () => from = target.localScale, t => target.localScale = Lerp(from, endValue, t));
		}

		// Turns the Euler angles to the end value; with FastBeyond360 the whole turn is taken (720 turns twice).
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			// mode is ignored in this stub, and the Euler angles always go straight from start to
			// end, unlike DOTween, where Fast takes the shortest turn.
			Vector3 from = Vector3.zero;
			return Tween.Start(new Tweener(), target, duration, () => from = target.eulerAngles, t => target.eulerAngles = Lerp(from, endValue, t));
		}

		// Shakes the local position around where it started, fading out, and ends back there.
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			Vector3 from = Vector3.zero;
			// randomness and snapping are ignored here; the shake follows fixed sine waves, unlike
			// DOTween's random shake directions.
			return Tween.Start(new Tweener(), target, duration, () => from = target.localPosition, t =>
			{
				float fade = t >= 1f ? 0f : (fadeOut ? 1f - t : 1f);
				double phase = t * vibrato * 2 * Math.PI;
				target.localPosition = from + new Vector3(
					strength.x * (float)Math.Sin(phase) * fade,
					strength.y * (float)Math.Cos(phase * 1.3) * fade,
					strength.z * (float)Math.Sin(phase * 0.7) * fade);
			}).SetEase(Ease.Linear);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return Tween.KillTweensOf(target, complete);
		}
	}
}
