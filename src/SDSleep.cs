/*
 * Sleep skill that first plays the sleep effect and waits for the performer to move back. It then
 * puts one target to sleep for 3 turns unless that target is immune. The isProcessing flag makes a
 * second StartSkill during a run do nothing beyond the base call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SDSleep : SDBasicSkillController{
	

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
		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectSleep (target.EffectPlayPos.position);
		yield return new WaitForSeconds (skillLastTime);
		performer.playMoveBackAnimation ();
		yield return new WaitForSeconds (moveTowardAndBackTime);

		Debug.Log ( performer.name +" cause sleep to " + target.name);

		// Immune targets instead get getDamaged called with 0.
		if (!target.immuneNegtiveEffect) {
			target._currentSleepState = SDConstants.SleepType.Sleep;
			target.sleepStateLastTimes = 3;
			target.showSleepState ();
		} else {
			target._hpController.getDamaged (0, true);
		}
			

		StartCoroutine (IEWaitForEnd (performer));
	}

	public override void EndSkill ()
	{
		base.EndSkill ();
	}
	/// <summary>
	/// Returning false keeps this skill from being picked for automatic release.
	/// </summary>
	public override bool isSkillMeetConditionToAutoRelease ()
	{
		return false;
	}
}
