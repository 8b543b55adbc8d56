// Stand-in for DOTween's UI shortcuts (DG.Tweening.ShortcutExtensions46): fades of Image, Text and CanvasGroup, anchored moves, typed text.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions46
	{
		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return FadeGraphic(target, endValue, duration);
		}

		public static Tweener DOFade(this Text target, float endValue, float duration)
		{
			return FadeGraphic(target, endValue, duration);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			float from = 0f;
			return Tween.Start(new Tweener(), target, duration, () => from = target.alpha, t => target.alpha = from + (endValue - from) * t);
		}

		static Tweener FadeGraphic(Graphic target, float endValue, float duration)
		{
			float from = 0f;
			return Tween.Start(new Tweener(), target, duration, () => from = target.color.a, t =>
			{
				Color c = target.color;
				c.a = from + (endValue - from) * t;
				target.color = c;
			});
		}

		/// <summary>
		/// Ignores snapping, which in DOTween rounds the values to whole numbers.
		/// </summary>
		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			float from = 0f;
			return Tween.Start(new Tweener(), target, duration, () => from = target.anchoredPosition.x, t =>
			{
				Vector2 p = target.anchoredPosition;
				p.x = from + (endValue - from) * t;
				target.anchoredPosition = p;
			});
		}

		// Writes the end text in, one more character at a time, until it is all shown.
		public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
		{
			string end = endValue ?? "";
			// The richTextEnabled and scramble arguments are ignored here, unlike DOTween, which
			// keeps rich-text tags whole and can show scrambled characters.
			return Tween.Start(new Tweener(), target, duration, null, t =>
				target.text = end.Substring(0, (int)System.Math.Round(end.Length * t))).SetEase(Ease.Linear);
		}
	}
}
