using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A battle unit's mana: skills consume it, potions and regeneration add it, capped at MaxMp.
/// </summary>
public class SDMpController : MonoBehaviour
{
	public int CurrentMp;
	public int MaxMp;

	public Transform mpBarFore;		//x scale = CurrentMp / MaxMp
	public Text mpText;

	public void initMp(int maxMp)
	{
		MaxMp = Mathf.Max(0, maxMp);
		CurrentMp = MaxMp;
		refreshMpBar();
	}

	public void addMp(int val)
	{
		CurrentMp = Mathf.Clamp(CurrentMp + val, 0, MaxMp);
		refreshMpBar();
	}

	/// <summary>
	/// Never goes below 0; nothing is consumed while SDGameManager.DEBUG_NOT_CONSUME_MP is set.
	/// </summary>
	public void consumeMp(int val)
	{
		if (PersistentSingleton<SDGameManager>.Instance.DEBUG_NOT_CONSUME_MP)
		{
			return;
		}
		CurrentMp = Mathf.Max(0, CurrentMp - val);
		refreshMpBar();
	}

	public void refreshMpBar()
	{
		if (mpBarFore)
		{
			mpBarFore.localScale = new Vector3(MaxMp > 0 ? (float)CurrentMp / MaxMp : 0f, 1f, 1f);
		}
		if (mpText)
		{
			mpText.text = CurrentMp + "/" + MaxMp;
		}
	}
}
