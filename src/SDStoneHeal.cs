/*
 * Heals one target by twice the performer's strength after the heal effect and the move-back wait.
 * For automatic release it can pick a low-health hero as its own target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SDStoneHeal : SDBasicSkillController {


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
		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal (target.EffectPlayPos.position);
		yield return new WaitForSeconds (skillLastTime);
		performer.playMoveBackAnimation ();
		yield return new WaitForSeconds (moveTowardAndBackTime);
		int healVal = healValCaused (performer, target);

		Debug.Log (performer.name+" cause "+healVal+" heal to "+target.name);

		target._hpController.addHp (healVal);

		StartCoroutine (IEWaitForEnd (performer));

	}

	public override void EndSkill ()
	{
		base.EndSkill ();
	}

	public int healValCaused(SDBattleUnit performer, SDBattleUnit target){
		// There is no floor here, so zero or negative strength passes 0 or less to addHp.
		int val = performer.getUnitSTR() *2;
		return val;
	}

	public override bool isSkillMeetConditionToAutoRelease ()
	{
		foreach (SDBattleUnit p in _apController._battleManager.remainingHeroUnits) {
			// The threshold truncates 40% of max HP, so MaxHp 99 gives 39.6, cast to 39. The first
			// hero in list order at or below that threshold becomes _autoBattleTarget.
			if (p._hpController.CurrentHp <= (int)((float)p._hpController.MaxHp * 0.4f)) {
				_autoBattleTarget = p;
				return true;
			}
		}
		return false;
	}

}
