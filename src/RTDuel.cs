/*
 * Heavy melee strike that costs the performer HP. StartSkill spends MP. IEStartSkill moves to the
 * target and plays the attack. At hit time it computes damage, applies it with the crit flag, and
 * removes a tenth of the performer's max HP. It then moves back and ends through IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTDuel : SDBasicSkillController
{

    public RTDuel()
    {
        
    }

    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;

        performer._mpController.consumeMp(ConsumeMpPerTime);
        StartCoroutine(IEStartSkill(performer, target));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        performer.playMoveTowardAnimation(target.transform.position);
        yield return new WaitForSeconds(moveTowardAndBackTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK, false);
        yield return new WaitForSeconds(SDConstants.AnimTime_ATTACK - hitTime);
        // Damage is computed at hit time, after the move and attack waits, so STR and the crit
        // roll are read then rather than at start.
        int damage = damageCaused(performer, target);

        Debug.Log(performer.name + "duel cause " + damage + " damage to " + target.name);

        target._hpController.isCriDmg = isCausedCriDmg;
        target._hpController.getDamaged(damage, true);

        // Integer division: MaxHp 95 loses 9, and MaxHp 9 loses 0.
        int bloodLose = performer._hpController.MaxHp / 10;
        performer._hpController.getDamaged(bloodLose, true);

        yield return new WaitForSeconds(hitTime);
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }


    public int damageCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        // Triple STR: STR 20 gives 60, and a crit with CRIDmg 50 makes it 90. Target DEF is not
        // subtracted here, unlike RTDamageSelfAndRandomEnemy.
        int damage = 3 * performer.getUnitSTR();

        isCausedCriDmg = false;
        if (Random.Range(0, 100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = Mathf.RoundToInt((float)damage / 100 * (100 + performer.getUnitCRIDmg()));
        }

        if (damage <= 0)
        {
            damage = 1;
        }

        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Passes on 40 percent of checks.
        return ifMeetProbability(0.4f);
    }
}
