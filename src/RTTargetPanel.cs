/*
 * Rebuilds a scrollable list of the player's active targets from SDDataManager. There is one
 * prefab instance per target, with a counter out of 6 and an empty-state hint. On close it
 * refreshes the red dot and lets optional linked panels update themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class RTTargetPanel : MonoBehaviour
{
	public Text targetNumText;
	public Transform singleTargetPrefab;
	public Transform targetParent;
	public RTCongressPanel congressPanel;
	public ScrollRect scrollRect;
	public RTBasicRedDotController redDotController;
	public SDHomeScene homeScene;
	public Text emptyHintText;

	void Start()
	{

	}

	public void initTargetPanel()
	{
		// Destroy is deferred to the end of the frame, so iterating the children while destroying
		// them does not skip any.
		foreach (Transform trans in targetParent)
		{
			Destroy(trans.gameObject);
		}
		List<GameDataEditor.GDETargetData> currTarget = PersistentSingleton<SDDataManager>.Instance.getTargets();
		targetNumText.text = "正在执行任务数量:" + currTarget.Count + "/6";
		for (int i = 0; i < currTarget.Count; i++)
		{
			GameDataEditor.GDETargetData targetData = currTarget[i];
			Transform tempSingleTarget = (Transform)Instantiate(singleTargetPrefab);
			// After reparenting, position and scale are reset so each row sits at the layout's
			// local origin at unit scale.
			tempSingleTarget.parent = targetParent;
			tempSingleTarget.localPosition = Vector3.zero;
			tempSingleTarget.localScale = Vector3.one;
			RTSingleTarget tempSingleTargetScript = tempSingleTarget.GetComponent<RTSingleTarget>();
			tempSingleTargetScript.id = targetData.id;
			tempSingleTargetScript.targetId = targetData.targetID;
			tempSingleTargetScript.npcId = targetData.NPCID;
			tempSingleTargetScript.initTarget();
		}
		if (currTarget.Count == 0)
		{
			emptyHintText.gameObject.SetActive(true);
		}
		else
		{
			emptyHintText.gameObject.SetActive(false);
		}
	}

	public void resetScollViewPosition()
	{
		scrollRect.content.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Updates only the counter label and leaves the rows as they are.
	/// </summary>
	public void refreshTargetNum()
	{
		List<GameDataEditor.GDETargetData> currTarget = PersistentSingleton<SDDataManager>.Instance.getTargets();
		targetNumText.text = "正在执行任务数量:" + currTarget.Count + "/6";
	}

	public void closeBtnTapped()
	{
		redDotController.CheckRedDot();
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
		// Both links are optional. Each is called only when it is assigned.
		if (congressPanel != null)
		{
			congressPanel.initCongressPanel();
		}
		if (homeScene != null)
		{
			homeScene.checkGuideActiveSignState();
		}
	}
}
