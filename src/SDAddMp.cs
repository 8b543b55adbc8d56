/*
 * Implements a skill that restores MP to one target. After a heal effect and the move-back wait,
 * it adds three times the performer's strength to the target's MP.
 */
using System.Collections;
using UnityEngine;

public class SDAddMp : SDBasicSkillController
{
	public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
	{
		base.StartSkill (performer, target);
		if (this.isProcessing)
		{
			return;
		}
		this.isProcessing = true;
		this.isUsed = true;
		base.StartCoroutine (this.IEStartSkill (performer, target));
	}

	public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
	{
		PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal (target.EffectPlayPos.position);
		yield return new WaitForSeconds (this.effectLastTime);
		performer.playMoveBackAnimation ();
		yield return new WaitForSeconds (this.moveTowardAndBackTime);
		int addMpVal = this.addMpValCaused (performer, target);
		Debug.Log (performer.name + " add " + addMpVal + " mp to " + target.name);
		target._mpController.addMp (addMpVal);
		base.StartCoroutine (this.IEWaitForEnd (performer));
		yield break;
	}

	public override void EndSkill()
	{
		base.EndSkill ();
	}

	public int addMpValCaused(SDBattleUnit performer, SDBattleUnit target)
	{
		// With STR 5, this gives 15 MP.
		int num = performer.getUnitSTR () * 3;
		return num;
	}

	public override bool isSkillMeetConditionToAutoRelease()
	{
		// Auto-casts when any remaining hero has under 8 MP; the first such hero in list order is
		// stored as _autoBattleTarget.
		foreach (SDBattleUnit sdbattleUnit in this._apController._battleManager.remainingHeroUnits)
		{
			if (sdbattleUnit._mpController.CurrentMp < 8)
			{
				this._autoBattleTarget = sdbattleUnit;
				return true;
			}
		}
		return false;
	}
}
