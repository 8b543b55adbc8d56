/*
 * Melee sneak attack that drains HP. The performer moves to the target and attacks. Damage is
 * computed at the hit, after the approach, and is reduced by the target's DEF and then scaled by
 * 1.5. After the performer moves back, it heals for half the damage dealt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class RTSneak : SDBasicSkillController
{

    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        // 技能冷却开始
        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);
        StartCoroutine(IEStartSkill(performer, target));
    }

    public System.Collections.IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        performer.playMoveTowardAnimation(target.transform.position);
        // 动画时间
        yield return new WaitForSeconds(moveTowardAndBackTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK, false);
        yield return new WaitForSeconds(SDConstants.AnimTime_ATTACK - hitTime);
        // The target's isCriDmg is forced to false, so a crit rolled inside damageCaused is not
        // passed to the hit.
        var damage = damageCaused(performer, target);
        Debug.Log(performer.name + "sneak cause " + damage + " damage to " + target.name);
        target._hpController.isCriDmg = false;
        target._hpController.getDamaged(damage, true);
        yield return new WaitForSeconds(hitTime);
        yield return new WaitForSeconds(skillLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        performer.playMoveBackAnimation();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        // Integer division: 15 damage heals 7, and 1 damage heals 0. The heal waits until the move
        // back has finished.
        performer._hpController.addHp(damage / 2);
        StartCoroutine(IEWaitForEnd(performer));
        
    }



    public override void EndSkill()
    {
        base.EndSkill();
    }

    public int damageCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        // Example: STR 20, no crit, target DEF 8 gives 20 - 8 = 12, then (int)(1.5 * 12) = 18.
        // With CRIDmg 50 a crit first makes 30, which ends as 33. If DEF is at least the damage,
        // it is raised to 1 before scaling, and (int)1.5 gives 1. isCausedCriDmg is set true on a
        // crit but never cleared here.
        var damage = performer.getUnitSTR();
        if (UnityEngine.Random.Range(0, 100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = Mathf.RoundToInt(damage / 100f * (100 + performer.getUnitCRIDmg()));
        }
        damage = damage - target.getUnitDEF();
        if (damage <= 0) {
            damage = 1;
        }
        // The cast truncates toward zero, so 1.5 * 13 = 19.5 becomes 19.
        damage = (int)(1.5f * damage);
        return damage;
    }


    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Passes 0.4 to ifMeetProbability and returns its result.
        if (ifMeetProbability(0.4f))
        {
            return true;
        }

        return false;
    }

}
