using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gold sign over a battle unit: "+N" coins won from it, or stolen from it.
/// </summary>
public class SDGoldController : MonoBehaviour
{
	public Transform goldSign;
	public Text goldText;

	public void showGold(int num)
	{
		goldText.text = "+" + num;
		goldSign.gameObject.SetActive(true);
	}

	public void hideGold()
	{
		goldSign.gameObject.SetActive(false);
	}
}
