/*
 * Melee slash. The performer moves to the target, plays the attack animation, damages the target
 * partway through it, and then returns. StartSkill spends MP and rolls the damage before the
 * coroutine begins. PotionStartSkill takes a damage value from the caller and spends no MP. Both
 * paths share the isProcessing guard and IEStartSkill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class RTSlash : SDBasicSkillController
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
        // Damage and the crit flag are fixed here at cast time. Stat changes during the approach
        // animation do not affect the hit.
        var damage = damageCaused(performer, target);
        StartCoroutine(IEStartSkill(performer, target, damage));
    }

    /// <summary>
    /// This path skips both consumeMp and damageCaused. The crit flag later copied to the target is
    /// whatever isCausedCriDmg last held on this instance.
    /// </summary>
    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int damage)
    {
        base.StartSkill(performer, target);
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        // 技能冷却开始
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, target, damage));
    }

    public System.Collections.IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, int damage)
    {
        performer.playMoveTowardAnimation(target.transform.position);
        // 动画时间
        yield return new WaitForSeconds(moveTowardAndBackTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK, false);
        // The two waits around the hit add up to AnimTime_ATTACK. Damage lands hitTime before the
        // attack animation ends. Example: with AnimTime_ATTACK 1.0 and hitTime 0.3, damage lands
        // after 0.7.
        yield return new WaitForSeconds(SDConstants.AnimTime_ATTACK - hitTime);
        Debug.Log(performer.name + "slash cause " + damage + " damage to " + target.name);
        target._hpController.isCriDmg = isCausedCriDmg;
        target._hpController.getDamaged(damage, true);
        yield return new WaitForSeconds(hitTime);
        yield return new WaitForSeconds(skillLastTime);
        // Idle and the move back start only after skillLastTime, so the performer stays beside the
        // target until then.
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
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
        // Example: STR 10 gives RoundToInt(15) = 15. A crit with CRIDmg 100 gives 15 / 100 * 200 =
        // 30. Results of 0 or below become 1.
        var damage = Mathf.RoundToInt(1.5f * performer.getUnitSTR());
        isCausedCriDmg = false;
        if (UnityEngine.Random.Range(0, 100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = Mathf.RoundToInt(damage / 100f * (100 + performer.getUnitCRIDmg()));
        }
        if (damage <= 0) {
            damage = 1;
        }
        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        if (ifMeetProbability(0.5f))
        {
            return true;
        }
        return false;
    }

}
