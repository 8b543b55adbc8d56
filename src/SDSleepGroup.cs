/*
 * Group sleep that plays the sleep effect on every remaining hero and waits out the skill and
 * move-back times. It then puts each awake hero that is not immune to sleep for 1 turn.
 * IEStartSkill does not read its target argument.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SDSleepGroup : SDBasicSkillController {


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
		foreach (SDBattleUnit p in _apController._battleManager.remainingHeroUnits) {
			PersistentSingleton<SLEffectManager>.Instance.playCommonEffectSleep (p.EffectPlayPos.position);
		}
		yield return new WaitForSeconds (skillLastTime);
		performer.playMoveBackAnimation ();
		yield return new WaitForSeconds (moveTowardAndBackTime);

		Debug.Log (performer.name+" cause sleep to all heroes");
		foreach (SDBattleUnit p in _apController._battleManager.remainingHeroUnits) {
			if (!p.immuneNegtiveEffect) {
				// Only heroes in SleepType.None are changed, so a hero already asleep keeps its
				// remaining count instead of being reset to 1.
				if (p._currentSleepState == SDConstants.SleepType.None) {
					p._currentSleepState = SDConstants.SleepType.Sleep;
					p.sleepStateLastTimes = 1;
					p.showSleepState ();
				}
			} else {
				p._hpController.getDamaged (0, true);
			}

		}
		StartCoroutine (IEWaitForEnd (performer));


	}

	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	public override bool isSkillMeetConditionToAutoRelease ()
	{
		return false;
	}
}
