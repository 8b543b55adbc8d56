/*
 * Hits every remaining enemy with the same damage after the lightning effect and the move-back
 * wait. The damage is computed once, from the performer alone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SDStoneGroupAtk : SDBasicSkillController{
	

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
		// The effect loop and the damage loop each walk remainingEnermyUnits as it stands at that
		// moment, one before the waits and one after them.
		foreach (SDBattleUnit p in _apController._battleManager.remainingEnermyUnits) {
			PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLightning (p.EffectPlayPos.position);
		}
		yield return new WaitForSeconds (skillLastTime);
		performer.playMoveBackAnimation ();
		yield return new WaitForSeconds (moveTowardAndBackTime);
		int damage = damageCaused (performer, target);
		Debug.Log (performer.name+" cause "+damage+" damage to all enemies");
		foreach (SDBattleUnit p in _apController._battleManager.remainingEnermyUnits) {
			p._hpController.getDamaged (damage, true);
		}

		StartCoroutine (IEWaitForEnd (performer));
	}

	public override void EndSkill ()
	{
		base.EndSkill ();
	}

	public int damageCaused(SDBattleUnit performer, SDBattleUnit target){

		// Twice the performer's strength, with the target ignored. STR 7 gives 14 to each enemy,
		// and zero or negative strength yields 1.
		int val = performer.getUnitSTR() *2;
		if (val <= 0) {
			val = 1;
		}
		return val;
	}

	public override bool isSkillMeetConditionToAutoRelease ()
	{
		// Auto-release needs at least three remaining enemies.
		if (_apController._battleManager.remainingEnermyUnits.Count > 2) {
			return true;
		}
		return false;
	}

}
