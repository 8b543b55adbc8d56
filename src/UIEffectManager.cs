using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Panel animations. A shown panel is active at once and fades in through its CanvasGroup, if it
/// has one; a hidden panel fades out and is deactivated when the fade ends. Shown panels are kept
/// on the back controller's stack so the back key closes the top one.
/// </summary>
public class UIEffectManager : PersistentSingleton<UIEffectManager>
{
	public float fadeTime = 0.2f;
	// How long an upgrade effect stays before it fades out.
	public float upgradeShowTime = 0.8f;

	// The latest animation started on each panel; an older one stops when a newer one starts.
	Dictionary<Transform, int> animIds = new Dictionary<Transform, int>();
	int lastAnimId = 0;

	public void showAnimFadeIn(Transform panel)
	{
		panel.gameObject.SetActive(true);
		StartCoroutine(IEFade(panel, 0f, 1f, 0f, false));

		RTAndroidBackController back = PersistentSingleton<RTAndroidBackController>.Instance;
		if (!back.popStacks.Contains(panel))
		{
			back.addToStack(panel);
		}
	}

	public void hideAnimFadeOut(Transform panel)
	{
		PersistentSingleton<RTAndroidBackController>.Instance.popStacks.Remove(panel);

		// A panel already hidden has nothing to fade.
		if (!panel.gameObject.activeSelf)
		{
			return;
		}
		CanvasGroup cg = panel.GetComponent<CanvasGroup>();
		StartCoroutine(IEFade(panel, cg != null ? cg.alpha : 1f, 0f, 0f, true));
	}

	/// <summary>
	/// Shows an upgrade mark for a moment, then fades it out and hides it.
	/// </summary>
	public void showUpgradeEffect(Transform effect)
	{
		effect.gameObject.SetActive(true);
		StartCoroutine(IEFade(effect, 1f, 0f, upgradeShowTime, true));
	}

	/// <summary>
	/// Runs on unscaled time, so paused games still animate. At the end of a fade-out the panel is
	/// deactivated and its alpha put back to 1.
	/// </summary>
	IEnumerator IEFade(Transform panel, float from, float to, float delay, bool deactivateAtEnd)
	{
		lastAnimId++;
		int animId = lastAnimId;
		animIds[panel] = animId;
		CanvasGroup cg = panel.GetComponent<CanvasGroup>();
		if (cg != null)
		{
			cg.alpha = from;
		}

		float t = -delay;
		while (t < fadeTime)
		{
			yield return null;
			int currentId;
			if (panel == null || !animIds.TryGetValue(panel, out currentId) || currentId != animId)
			{
				yield break;
			}
			t += Time.unscaledDeltaTime;
			if (cg != null && t > 0f)
			{
				cg.alpha = t >= fadeTime ? to : from + (to - from) * t / fadeTime;
			}
		}

		animIds.Remove(panel);
		if (deactivateAtEnd)
		{
			panel.gameObject.SetActive(false);
			if (cg != null)
			{
				cg.alpha = 1f;
			}
		}
	}
}
