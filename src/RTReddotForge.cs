using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lit once the forge is unlocked and the materials cover a recipe at the player's forge level.
/// forgeType keeps the first such type (weapons, armor, stones, potions in that order), and the
/// forge panel opens on it.
/// </summary>
public class RTReddotForge : RTBasicRedDotController
{
	public SDConstants.ForgeType forgeType = SDConstants.ForgeType.Handheld;

	public override void CheckRedDot()
	{
		Debug.Log("Pelnolix CheckRedDot:Forge");
		hideRedDot();

		if (PlayerPrefs.GetInt("ForgeLockState", 0) == 0)
		{
			return;
		}

		SDConstants.ForgeType[] types = { SDConstants.ForgeType.Handheld, SDConstants.ForgeType.Armor, SDConstants.ForgeType.Stone, SDConstants.ForgeType.Potion };
		int forgeLv = PersistentSingleton<SDDataManager>.Instance.getForgeLevel();
		List<Dictionary<string, string>> recipes = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("forgeMaterial");
		foreach (SDConstants.ForgeType type in types)
		{
			for (int i = 0; i < recipes.Count; i++)
			{
				Dictionary<string, string> recipe = recipes[i];
				if (PersistentSingleton<SDDataManager>.Instance.getInteger(recipe["level"]) == forgeLv && PersistentSingleton<SDDataManager>.Instance.getInteger(recipe["type"]) == (int)type)
				{
					if (checkMaterialEnough(recipe["materials"]))
					{
						forgeType = type;
						showRedDot();
						return;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// materials reads "id:num|id:num", as RTForgeMaterial parses it.
	/// </summary>
	bool checkMaterialEnough(string materials)
	{
		string[] items = materials.Split('|');
		for (int i = 0; i < items.Length; i++)
		{
			string[] pair = items[i].Split(':');
			int materialId = PersistentSingleton<SDDataManager>.Instance.getInteger(pair[0]);
			int reqNum = PersistentSingleton<SDDataManager>.Instance.getInteger(pair[1]);
			if (PersistentSingleton<SDDataManager>.Instance.getMaterialNum(materialId) < reqNum)
			{
				return false;
			}
		}
		return true;
	}
}
