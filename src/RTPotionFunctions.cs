/*
 * Routes each potion effect to its own component on this GameObject. Every method looks that
 * component up with GetComponent and adds one only when none is attached. It then passes the
 * acting unit, the target where there is one, and the parameters to the component's
 * PotionStartSkill. Because lookup comes before adding, repeated potions of one kind reuse a
 * single component instead of stacking copies. Some effects share a component type: addHp and
 * hpRegenPercentage both drive RTHeal, and addMp and addHpAndMp both drive RTAddHpMp.
 */
using UnityEngine;

public class RTPotionFunctions : MonoBehaviour
{
	/// <summary>
	/// param1 reaches RTHeal unchanged; hpRegenPercentage feeds the same PotionStartSkill a value
	/// computed from max HP.
	/// </summary>
	public void addHp(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1)
	{
		RTHeal rTHeal = gameObject.GetComponent<RTHeal>();
		if (rTHeal == null)
		{
			rTHeal = gameObject.AddComponent<RTHeal>();
		}
		rTHeal.PotionStartSkill(currentActionUnit, potionTargetUnit, param1);
	}

	public void addMp(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1)
	{
		RTAddHpMp rTAddHpMp = new RTAddHpMp();
		rTAddHpMp = gameObject.GetComponent<RTAddHpMp>();
		if (rTAddHpMp == null)
		{
			rTAddHpMp = gameObject.AddComponent<RTAddHpMp>();
		}
		// The literal 0 fills the slot that addHpAndMp fills with param1, so this call uses the
		// same two-value RTAddHpMp entry with param1 in the second position.
		rTAddHpMp.PotionStartSkill(currentActionUnit, potionTargetUnit, 0, param1);
	}

	/// <summary>
	/// Unlike addHp, the regen effects forward both parameters, in the order given here.
	/// </summary>
	public void hpRegenPerTurn(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1, int param2)
	{
		RTHpRegen rTHpRegen = gameObject.GetComponent<RTHpRegen>();
		if (rTHpRegen == null)
		{
			rTHpRegen = gameObject.AddComponent<RTHpRegen>();
		}
		rTHpRegen.PotionStartSkill(currentActionUnit, potionTargetUnit, param1, param2);
	}

	public void mpRegenPerTurn(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1, int param2)
	{
		RTMpRegen rTMpRegen = new RTMpRegen();
		rTMpRegen = gameObject.GetComponent<RTMpRegen>();
		if (rTMpRegen == null)
		{
			rTMpRegen = gameObject.AddComponent<RTMpRegen>();
		}
		rTMpRegen.PotionStartSkill(currentActionUnit, potionTargetUnit, param1, param2);
	}

	public void addHpAndMp(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1, int param2)
	{
		RTAddHpMp rTAddHpMp = new RTAddHpMp();
		rTAddHpMp = gameObject.GetComponent<RTAddHpMp>();
		if (rTAddHpMp == null)
		{
			rTAddHpMp = gameObject.AddComponent<RTAddHpMp>();
		}
		rTAddHpMp.PotionStartSkill(currentActionUnit, potionTargetUnit, param1, param2);
	}

	public void revive(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1, int param2)
	{
		RTRevive rTRevive = new RTRevive();
		rTRevive = gameObject.GetComponent<RTRevive>();
		if (rTRevive == null)
		{
			rTRevive = gameObject.AddComponent<RTRevive>();
		}
		rTRevive.PotionStartSkill(currentActionUnit, potionTargetUnit, param1, param2);
	}

	public void poison(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1, int param2)
	{
		RTPoison rTPoison = new RTPoison();
		rTPoison = gameObject.GetComponent<RTPoison>();
		if (rTPoison == null)
		{
			rTPoison = gameObject.AddComponent<RTPoison>();
		}
		// A literal 1 is inserted ahead of param1 and param2, so RTPoison's entry takes one more
		// argument than the caller supplies. poisonAll forwards only its two parameters.
		rTPoison.PotionStartSkill(currentActionUnit, potionTargetUnit, 1, param1, param2);
	}

	public void damage(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1)
	{
		RTBoom rTBoom = new RTBoom();
		rTBoom = gameObject.GetComponent<RTBoom>();
		if (rTBoom == null)
		{
			rTBoom = gameObject.AddComponent<RTBoom>();
		}
		rTBoom.PotionStartSkill(currentActionUnit, potionTargetUnit, param1);
	}

	/// <summary>
	/// This and the later area effects take no target unit; their component receives only the
	/// acting unit and the parameters.
	/// </summary>
	public void damageAll(SDBattleUnit currentActionUnit, int param1)
	{
		RTStorm rTStorm = new RTStorm();
		rTStorm = gameObject.GetComponent<RTStorm>();
		if (rTStorm == null)
		{
			rTStorm = gameObject.AddComponent<RTStorm>();
		}
		rTStorm.PotionStartSkill(currentActionUnit, param1);
	}

	public void poisonAll(SDBattleUnit currentActionUnit, int param1, int param2)
	{
		RTPoisonAll rTPoisonAll = new RTPoisonAll();
		rTPoisonAll = gameObject.GetComponent<RTPoisonAll>();
		if (rTPoisonAll == null)
		{
			rTPoisonAll = gameObject.AddComponent<RTPoisonAll>();
		}
		rTPoisonAll.PotionStartSkill(currentActionUnit, param1, param2);
	}

	public void addStr(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1, int param2)
	{
		RTAddStr rTAddStr = new RTAddStr();
		rTAddStr = gameObject.GetComponent<RTAddStr>();
		if (rTAddStr == null)
		{
			rTAddStr = gameObject.AddComponent<RTAddStr>();
		}
		rTAddStr.PotionStartSkill(currentActionUnit, potionTargetUnit, param1, param2);
	}

	public void addDef(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1, int param2)
	{
		RTAddDef rTAddDef = new RTAddDef();
		rTAddDef = gameObject.GetComponent<RTAddDef>();
		if (rTAddDef == null)
		{
			rTAddDef = gameObject.AddComponent<RTAddDef>();
		}
		// The value sent is the target's current DEF plus param1, not param1 alone: a target with
		// DEF 20 and param1 5 gives 25. Reading DEF dereferences potionTargetUnit, so a null
		// target throws here before RTAddDef is reached.
		rTAddDef.PotionStartSkill(currentActionUnit, potionTargetUnit, potionTargetUnit.getUnitDEF() + param1, param2);
	}

	public void blind(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1, int param2)
	{
		RTBlind rTBlind = new RTBlind();
		rTBlind = gameObject.GetComponent<RTBlind>();
		if (rTBlind == null)
		{
			rTBlind = gameObject.AddComponent<RTBlind>();
		}
		rTBlind.PotionStartSkill(currentActionUnit, potionTargetUnit, param1, param2);
	}

	public void killSelfPoisonAll(SDBattleUnit currentActionUnit, int param1, int param2)
	{
		RTKillSelfPoisonAll rTKillSelfPoisonAll = new RTKillSelfPoisonAll();
		rTKillSelfPoisonAll = gameObject.GetComponent<RTKillSelfPoisonAll>();
		if (rTKillSelfPoisonAll == null)
		{
			rTKillSelfPoisonAll = gameObject.AddComponent<RTKillSelfPoisonAll>();
		}
		rTKillSelfPoisonAll.PotionStartSkill(currentActionUnit, param1, param2);
	}

	/// <summary>
	/// Same find-or-add pattern as the other area effects, forwarding param1 and param2 unchanged.
	/// </summary>
	public void DamageSelfAndRandomEnemy(SDBattleUnit currentActionUnit, int param1, int param2)
	{
		RTDamageSelfAndRandomEnemy rTDamageSelfAndRandomEnemy = new RTDamageSelfAndRandomEnemy();
		rTDamageSelfAndRandomEnemy = gameObject.GetComponent<RTDamageSelfAndRandomEnemy>();
		if (rTDamageSelfAndRandomEnemy == null)
		{
			rTDamageSelfAndRandomEnemy = gameObject.AddComponent<RTDamageSelfAndRandomEnemy>();
		}
		rTDamageSelfAndRandomEnemy.PotionStartSkill(currentActionUnit, param1, param2);
	}

	public void hpRegenPercentage(SDBattleUnit currentActionUnit, SDBattleUnit potionTargetUnit, int param1, int param2)
	{
		RTHeal rTHeal = new RTHeal();
		rTHeal = gameObject.GetComponent<RTHeal>();
		if (rTHeal == null)
		{
			rTHeal = gameObject.AddComponent<RTHeal>();
		}
		// Multiplying before dividing keeps small percentages from collapsing to zero. The result
		// still truncates, so MaxHp 250 with param1 10 gives 25, and MaxHp 15 with param1 10 gives
		// 1.
		int param3 = potionTargetUnit._hpController.MaxHp * param1 / 100;
		rTHeal.PotionStartSkill(currentActionUnit, potionTargetUnit, param3);
	}
}
