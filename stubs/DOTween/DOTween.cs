// Stand-in for DOTween's static entry (DG.Tweening.DOTween): a tween of any float through a getter and a setter.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float from = 0f;
			return Tween.Start(new TweenerCore<float, float, FloatOptions>(), null, duration,
				() => from = getter(),
				t => setter(from + (endValue - from) * t));
		}
	}
}
