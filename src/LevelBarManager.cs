using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Progress through the current block of ten floors: floor 13 fills 3/10 of the bar.
/// </summary>
public class LevelBarManager : MonoBehaviour
{
	public Transform barFore;
	public Text progressText;
	public float animTime = 0.3f;

	public void setUpLevelAnim()
	{
		int step = (PersistentSingleton<SDGameManager>.Instance.currentLevel - 1) % 10 + 1;
		barFore.DOScale(new Vector3(step / 10f, 1f, 1f), animTime);
		progressText.text = step + "/10";
	}
}
