/*
 * Implements a lightning skill that hits every remaining enemy. StartSkill spends MP and starts a
 * coroutine that plays an effect on each enemy, waits, moves the performer back and then deals the
 * same damage to all of them before the shared end sequence.
 */
using System.Collections;
using UnityEngine;

public class SDAOELightning : SDBasicSkillController
{
	public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
	{
		base.StartSkill (performer, target);
		// base.StartSkill runs even while a cast is in progress; this guard only blocks a second
		// coroutine and a second MP charge.
		if (this.isProcessing)
		{
			return;
		}
		this.isProcessing = true;
		this.isUsed = true;
		performer._mpController.consumeMp (this.ConsumeMpPerTime);
		base.StartCoroutine (this.IEStartSkill (performer, target));
	}

	public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
	{
		foreach (SDBattleUnit sdbattleUnit in this._apController._battleManager.remainingEnermyUnits)
		{
			PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLightning (sdbattleUnit.EffectPlayPos.position);
		}
		yield return new WaitForSeconds (this.effectLastTime);
		performer.playMoveBackAnimation ();
		yield return new WaitForSeconds (this.moveTowardAndBackTime);
		int damage = this.damageCaused (performer, target);
		Debug.Log (performer.name + " cause " + damage + " damage to all enemies");
		foreach (SDBattleUnit sdbattleUnit2 in this._apController._battleManager.remainingEnermyUnits)
		{
			sdbattleUnit2._hpController.getDamaged (damage, true);
		}
		base.StartCoroutine (this.IEWaitForEnd (performer));
		yield break;
	}

	public override void EndSkill()
	{
		base.EndSkill ();
	}

	public int damageCaused(SDBattleUnit performer, SDBattleUnit target)
	{
		// Magic damage is scaled by the magic rate percent using integer division: 40 at rate 25
		// gives 40*125/100 = 50. Results at or below 0 become 1.
		int num = performer.getUnitMGDamage () * (performer.getUnitMGRate () + 100) / 100;
		if (num <= 0)
		{
			num = 1;
		}
		return num;
	}

	public override bool isSkillMeetConditionToAutoRelease()
	{
		// Auto-casts only when three or more enemies remain.
		return this._apController._battleManager.remainingEnermyUnits.Count > 2;
	}
}
