using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floor select panel: one RTSingleLevelItem tile per block of ten floors the run can reach, as a
/// tower drawn from the top (highest block first, 1-10 last). A block is open when its first floor
/// is 1 or not above the best passed level.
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
	/// The tiles are made once from levelItemPrefab, one per block up to the run's top floor
	/// (min((dimension + 1) * 100, levelBlockNum * 10), as SDBattleManager.NextBattle ends a run);
	/// each call sets their first floor, their name "Level" + that floor (..., Level11, Level1) and
	/// their lock state.
	/// </summary>
	public void initLevelSelect()
	{
		if (levelItems.Count == 0)
		{
			int blockNum = Mathf.Min((PersistentSingleton<SDDataManager>.Instance.GetDimension() + 1) * 10, levelBlockNum);
			for (int i = 0; i < blockNum; i++)
			{
				Transform t = Instantiate(levelItemPrefab);
				t.SetParent(levelItemParent);
				t.localScale = Vector3.one;
				levelItems.Add(t.GetComponent<RTSingleLevelItem>());
			}
		}
		int maxPassLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
		for (int i = 0; i < levelItems.Count; i++)
		{
			RTSingleLevelItem item = levelItems[i];
			item.startLv = (levelItems.Count - 1 - i) * 10 + 1;
			item.name = "Level" + item.startLv;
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
