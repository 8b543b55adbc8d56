using UnityEngine;

/// <summary>
/// A knight's (or enemy's) stats. initHeroData fills them from the table values at the given
/// level and star tier; addRelicEffect then applies the player's relic percentages.
/// </summary>
public class SDBasicProperty : MonoBehaviour
{
	public int ID;
	public string Name;
	public int LEVEL;	//star tier (1-5), the lv stored on GDEHeroData
	public int HP;
	public int MP;
	public int STR;
	public int DEF;
	public int SPEED;
	public int CRI;
	public int CRIDmg;
	public int DODGE;
	public int DmgReduction;
	public int DmgReflection;
	public int GoldRate;
	public int MGDamage;
	public int MGRate;
	public int HPRegenPerTurn;

	/// <summary>
	/// HP, STR, MGDamage and MP grow 10% per level above 1 and 10% per star above 1, e.g. HP 20
	/// at level 3 with 2 stars gives 20 * 1.3 = 26. The other stats are taken as they are.
	/// </summary>
	public void initHeroData(SDConstants.CareerType career, int level, int starNum, float hp, float str, float def, float speed, float cri, float criDmg, float dodge, float dmgReduction, float dmgReflection, float goldRate, float mgDamage, float mgRate, float mp, float hpRegenPerTurn, int id, string name)
	{
		float growth = 1f + 0.1f * (Mathf.Max(level, 1) - 1) + 0.1f * (Mathf.Max(starNum, 1) - 1);
		ID = id;
		Name = name;
		LEVEL = starNum;
		HP = Mathf.RoundToInt(hp * growth);
		STR = Mathf.RoundToInt(str * growth);
		MGDamage = Mathf.RoundToInt(mgDamage * growth);
		MP = Mathf.RoundToInt(mp * growth);
		DEF = Mathf.RoundToInt(def);
		SPEED = Mathf.RoundToInt(speed);
		CRI = Mathf.RoundToInt(cri);
		CRIDmg = Mathf.RoundToInt(criDmg);
		DODGE = Mathf.RoundToInt(dodge);
		DmgReduction = Mathf.RoundToInt(dmgReduction);
		DmgReflection = Mathf.RoundToInt(dmgReflection);
		GoldRate = Mathf.RoundToInt(goldRate);
		MGRate = Mathf.RoundToInt(mgRate);
		HPRegenPerTurn = Mathf.RoundToInt(hpRegenPerTurn);
	}

	/// <summary>
	/// Relics add a percentage to HP, STR, MP and MGDamage: HP 200 with 15% gives 230.
	/// </summary>
	public void addRelicEffect()
	{
		SDDataManager dm = PersistentSingleton<SDDataManager>.Instance;
		HP = Mathf.RoundToInt(HP * (1 + (float)dm.getHpPerc() / 100));
		STR = Mathf.RoundToInt(STR * (1 + (float)dm.getStrPerc() / 100));
		MP = Mathf.RoundToInt(MP * (1 + (float)dm.getMpPerc() / 100));
		MGDamage = Mathf.RoundToInt(MGDamage * (1 + (float)dm.getMgDmgPerc() / 100));
	}
}
