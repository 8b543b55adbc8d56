/*
 * Adds a DOTween extension that tweens a Spine skeleton's alpha to a target value.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;
public static class DOTweenUtil
{
    public static Tweener DOFade(this Skeleton self, float f, float dur)
    {
        return DOTween.To(() => self.a, x => self.a = x, f, dur);
    }
}
