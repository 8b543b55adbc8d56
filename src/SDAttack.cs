/*
 * Implements the basic attack. The performer walks to the target unless it is a final boss model,
 * plays the attack animation and deals damage partway through it. Blind misses and damage
 * reflection are applied before it returns to idle and walks back for the shared end sequence.
 */
using System;
using System.Collections;
using UnityEngine;

public class SDAttack : SDBasicSkillController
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
		if (!performer.unit_character_model._currentCharacterModel.isFinalBossModel)
		{
			performer.playMoveTowardAnimation(target.transform.position);
			yield return new WaitForSeconds(this.moveTowardAndBackTime);
		}
		if (performer._battleUnitType == SDConstants.CharacterType.Enemy)
		{
			performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK_ENEMY, false);
		}
		else
		{
			performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK, false);
		}
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(18);
		// Damage lands hitTime before the animation ends, and the later wait of hitTime brings the
		// total to AnimTime_ATTACK.
		yield return new WaitForSeconds(SDConstants.AnimTime_ATTACK - this.hitTime);

		int damage = this.damageCaused (performer, target);
		// A blinded performer misses with chance blindDegree/100, so 30 gives a 30% miss chance.
		if (performer._currentBlindState == SDConstants.BlindType.Blind && this.ifMeetProbability ((float)performer.blindDegree / 100f)) {
			damage = 0;
		}
		Debug.Log (performer.name + " cause " + damage + " damage to " + target.name);
		// The crit flag set by damageCaused is handed to the target's HP controller before the
		// damage is applied.
		target._hpController.isCriDmg = this.isCausedCriDmg;
		target._hpController.getDamaged (damage, true);
		if (target.getUnitDmgReflection () != 0)
		{
			// Reflection is a percentage of the final damage: 20 reflection on 45 damage sends 9
			// back to the performer, and anything that rounds to 0 is skipped.
			int num = Mathf.RoundToInt ((float)(target.getUnitDmgReflection () * damage) / 100f);
			if (num > 0)
			{
				performer._hpController.getExtraDamaged (num);
			}
		}
		yield return new WaitForSeconds (this.hitTime);
		yield return new WaitForSeconds (this.skillLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		if (!performer.unit_character_model._currentCharacterModel.isFinalBossModel)
		{
			performer.playMoveBackAnimation ();
			yield return new WaitForSeconds (this.moveTowardAndBackTime);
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
		int num = performer.getUnitSTR ();
		this.isCausedCriDmg = false;
		// Crit chance is getUnitCRI percent, and a crit multiplies damage by (100+CRIDmg)/100, so
		// STR 30 with CRIDmg 50 gives 45.
		if (UnityEngine.Random.Range(0, 100) < performer.getUnitCRI())
		{
			this.isCausedCriDmg = true;
			num = Mathf.RoundToInt ((float)num / 100f * (float)(100 + performer.getUnitCRIDmg ()));
		}
		int num2 = num;
		if (num2 <= 0)
		{
			num2 = 1;
		}
		// Invisible targets take 0 damage, even after the minimum of 1 has been applied.
		if (target.isInvisibleToEnemy)
		{
			num2 = 0;
		}
		return num2;
	}

	public override bool isSkillMeetConditionToAutoRelease()
	{
		return true;
	}
}
