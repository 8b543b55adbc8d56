/*
 * Single-target attack that plays the normal-attack effect and waits out the skill and move-back
 * times. It then deals damageCaused damage to the target. Auto-release is always allowed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SDStoneAttack : SDBasicSkillController{
	

	public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
	{
		base.StartSkill (performer, target);

		if (isProcessing) {
			return;
		}
		isProcessing = true;
		isUsed = true;

		StartCoroutine (IEStartSkill (performer, target));
	}

	public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target){

		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectNormalAttack (target.EffectPlayPos.position);
		yield return new WaitForSeconds (skillLastTime);
		performer.playMoveBackAnimation ();
		yield return new WaitForSeconds (moveTowardAndBackTime);

		int damage = damageCaused (performer, target);

		Debug.Log (performer.name+" cause "+damage+" damage to "+target.name);

		target._hpController.getDamaged (damage, true);

		StartCoroutine (IEWaitForEnd (performer));
	}

	public override void EndSkill ()
	{
		base.EndSkill ();
	}

	public int damageCaused(SDBattleUnit performer, SDBattleUnit target){

		// Three times the gap between strength and defense, floored at 1. STR 12 and DEF 8 give
		// 12, while STR 5 and DEF 9 give -12, which is raised to 1.
		int val = (performer.getUnitSTR () - target.getUnitDEF ())*3;
		if (val <= 0) {
			val = 1;
		}
		return val;
	}

	public override bool isSkillMeetConditionToAutoRelease ()
	{
		return true;
	}

}
