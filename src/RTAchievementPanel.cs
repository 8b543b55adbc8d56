/*
 * Rebuilds the achievement list from the data manager, one prefab row per achievement, then
 * reorders the rows so finished but unclaimed ones come first and claimed ones come last.
 * initAchievePanel clears the old rows, fills in new ones, sizes the scroll content and then calls
 * sortAchievements. closeBtnTapped refreshes the red dot before fading the panel out.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class RTAchievementPanel : MonoBehaviour {

	public Transform singleAchievePrefab;
	public Transform achieveParent;
	public ScrollRect scrollRect;
	public RTBasicRedDotController redDotController;

	/// <summary>
	/// Row height in pixels used to size the scroll content; 8 achievements give a content height
	/// of 1200.
	/// </summary>
	private int singlePrefHeight = 150;

	void Start () {
		
	}

	public void initAchievePanel(){
		foreach (Transform p in achieveParent) {
			Destroy (p.gameObject);
		}

		List<GameDataEditor.GDEAchievementData> achievements = PersistentSingleton<SDDataManager>.Instance.getAchievements ();
		for (int i = 0; i < achievements.Count; ++i) {

			GameDataEditor.GDEAchievementData achieveData = achievements [i];

			Transform t = Instantiate (singleAchievePrefab) as Transform;
			t.parent = achieveParent;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;

			RTSingleAchieve achieve = t.GetComponent<RTSingleAchieve> ();
			achieve.id = achieveData.id;
			achieve.isAchieveReceived = achieveData.isRewardReceived;
			achieve.initAchieve ();

		}

		RectTransform contRT = scrollRect.content.GetComponent<RectTransform> ();
		contRT.sizeDelta = new Vector2 (contRT.sizeDelta.x, singlePrefHeight * achievements.Count);

		sortAchievements ();

	}

	public void sortAchievements(){
		RTSingleAchieve[] achievements = scrollRect.content.GetComponentsInChildren<RTSingleAchieve> ();
		// Claimed rows are sent to the end in loop order, so they keep their relative order.
		// Finished unclaimed rows are each moved to the front, which reverses their relative
		// order. Rows that are neither stay between the two groups.
		for (int i = 0; i < achievements.Length; ++i) {
			if (achievements [i].isAchieveReceived) {
				achievements [i].transform.SetAsLastSibling ();
			} else {
				if (achievements [i].isAchieveFinished) {
					achievements [i].transform.SetAsFirstSibling ();
				}
			}
		}
	}

	public void resetScollViewPosition(){
		scrollRect.content.localPosition = Vector3.zero;
	}

	public void closeBtnTapped(){
		redDotController.CheckRedDot ();
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (transform);
	}
}
