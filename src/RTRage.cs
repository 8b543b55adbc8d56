/*
 * Makes a melee attack for twice the performer's STR, and the hit can be critical. StartSkill pays
 * MP and starts IEStartSkill, which moves the performer toward the target and plays the attack
 * animation. It applies the damage at the hit point, waits, returns the performer to idle and
 * moves it back, then ends through IEWaitForEnd. The boss check always returns false.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//狂暴 攻击技能（野蛮人）
public class RTRage : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        StartCoroutine(IEStartSkill(performer, target));
    }




    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        //change anim
        performer.playMoveTowardAnimation(target.transform.position);
        // The performer must reach the target before the attack animation starts, so the full move
        // time is waited here.
        yield return new WaitForSeconds(moveTowardAndBackTime);

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK, false);
        //attack wait for hit time
        yield return new WaitForSeconds(SDConstants.AnimTime_ATTACK - hitTime);

        //hp_controller damage
        int damage = damageCaused(performer, target);

        // Damage is rolled only after the attack lead-in of AnimTime_ATTACK minus hitTime, so it
        // lands at the hit moment. The remaining hitTime is waited afterwards, which makes the
        // attack wait total AnimTime_ATTACK.
        Debug.Log(performer.name + "rage cause " + damage + " damage to " + target.name);
        //hp_controller damage
        target._hpController.isCriDmg = isCausedCriDmg;
        target._hpController.getDamaged(damage, true);
        yield return new WaitForSeconds(hitTime);
        //wait for skill ending
        yield return new WaitForSeconds(skillLastTime);
        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        // Idle is set before the move back, and the return uses the same moveTowardAndBackTime as
        // the approach.
        performer.playMoveBackAnimation();
        yield return new WaitForSeconds(moveTowardAndBackTime);

        StartCoroutine(IEWaitForEnd(performer));
    }






    public int damageCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        //默认物理（普通攻击）伤害
        int damage = 2 * performer.getUnitSTR();
        //暴击率

        isCausedCriDmg = false;
        // STR 12 gives 24, and a crit with CRIDmg 100 doubles that to round(24 / 100 * 200) = 48.
        if (Random.Range(0, 100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = Mathf.RoundToInt(damage / 100.0f * (100 + performer.getUnitCRIDmg()));
        }

        //至少为1
        if (damage <= 0)
        {
            damage = 1;
        }
        return damage;
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    //boss使用技能的条件
    public override bool isSkillMeetConditionToAutoRelease()
    {

        return false;
    }
}
