using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floor select panel: one RTSingleLevelItem tile per block of ten floors (1-10, 11-20, ...). A
/// block is open when its first floor is 1 or not above the best passed level.
/// </summary>
public class SDLevelSelect : MonoBehaviour
{
	public RTBasicRedDotController reddotController;
	public ScrollRect scrollRect;
	public Transform levelItemPrefab;
	public Transform levelItemParent;
	public int levelBlockNum = 50;

	public List<RTSingleLevelItem> levelItems = new List<RTSingleLevelItem>();

	/// <summary>
	/// The tiles are made once from levelItemPrefab and named "Level" + their first floor
	/// (Level1, Level11, ...); each call refreshes their lock state.
	/// </summary>
	public void initLevelSelect()
	{
		if (levelItems.Count == 0)
		{
			for (int i = 0; i < levelBlockNum; i++)
			{
				Transform t = Instantiate(levelItemPrefab);
				t.SetParent(levelItemParent);
				t.localScale = Vector3.one;
				t.name = "Level" + (i * 10 + 1);
				levelItems.Add(t.GetComponent<RTSingleLevelItem>());
			}
		}
		int maxPassLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
		for (int i = 0; i < levelItems.Count; i++)
		{
			RTSingleLevelItem item = levelItems[i];
			item.startLv = i * 10 + 1;
			item.isLevelLocked = item.startLv != 1 && item.startLv > maxPassLevel;
			item.initSingleLevelItem();
		}
	}

	public void resetScollViewPosition(float delay)
	{
		StartCoroutine(IEResetScollViewPosition(delay));
	}

	public IEnumerator IEResetScollViewPosition(float delay)
	{
		yield return new WaitForSeconds(delay);
		scrollRect.content.localPosition = Vector3.zero;
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}
}
