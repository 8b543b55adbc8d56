/*
 * Melee hit on a random enemy that also costs the performer a fixed 10 HP. StartSkill spends MP,
 * picks the enemy, keeps it in pendingTarget and computes damage against that enemy's DEF.
 * PotionStartSkill takes both damage values ready-made. IEStartSkill uses pendingTarget if it is
 * set, or else picks its own random enemy. It then moves in, attacks, applies both hits, moves
 * back and ends through IEWaitForEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTDamageSelfAndRandomEnemy : SDBasicSkillController
{
    /// <summary>
    /// Carries the enemy chosen in StartSkill into the coroutine. The coroutine clears it on every
    /// run, so a later potion start picks its own enemy.
    /// </summary>
    private SDBattleUnit pendingTarget;
    public RTDamageSelfAndRandomEnemy()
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
        int damageSelf = 10;
        // The random enemy is chosen here so DEF comes from the unit that is actually hit.
        var enemies = performer._apController._battleManager.remainingEnermyUnits;
        // Integer Random.Range excludes the upper bound, so the index runs from 0 to Count-1. At
        // least one remaining enemy is needed.
        pendingTarget = enemies[UnityEngine.Random.Range(0, enemies.Count)];
        int damage = damageCaused(performer, pendingTarget);
        StartCoroutine(IEStartSkill(performer, damageSelf, damage));
    }

    public void PotionStartSkill(SDBattleUnit performer, int damageSelf, int damage)
    {
        base.StartSkill(performer, null);

        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;

        StartCoroutine(IEStartSkill(performer, damageSelf, damage));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, int damageSelf, int damage)
    {
        int count = performer._apController._battleManager.remainingEnermyUnits.Count;
        // Rolled on every run but used only when pendingTarget is null, as on the potion path.
        int rand = UnityEngine.Random.Range(0, count);

        SDBattleUnit target = pendingTarget != null ? pendingTarget : performer._apController._battleManager.remainingEnermyUnits[rand];
        pendingTarget = null;

        performer.playMoveTowardAnimation(target.transform.position);
        yield return new WaitForSeconds(moveTowardAndBackTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_ATTACK, false);
        yield return new WaitForSeconds(SDConstants.AnimTime_ATTACK - hitTime);
        Debug.Log(performer.name + "damage self and a random enemy cause " + damage + " damage to " + target.name);
        // Self damage is applied first with false, then the enemy hit with true. isCriDmg copies
        // the crit flag that damageCaused left in isCausedCriDmg.
        performer._hpController.getDamaged(damageSelf, false);
        target._hpController.isCriDmg = isCausedCriDmg;
        target._hpController.getDamaged(damage,true);
        yield return new WaitForSeconds(hitTime);
        yield return new WaitForSeconds(skillLastTime);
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
        int damage = performer.getUnitSTR();

        isCausedCriDmg = false;
        // Range(0, 100) yields 0 to 99, so CRI 30 crits on 30 of 100 values. A crit scales by (100
        // + CRIDmg) percent: STR 50 with CRIDmg 50 gives 75.
        if (UnityEngine.Random.Range(0, 100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = Mathf.RoundToInt((float)damage / 100 * (100 + performer.getUnitCRIDmg()));
        }

        // DEF is subtracted after the crit. A result below 1 becomes 1 before the level scaling.
        damage = damage - target.getUnitDEF();
        if (damage <= 0)
        {
            damage = 1;
        }
        // Level scaling is 130 percent plus 10 per level. STR 50, DEF 20 and level 2 give 30, then
        // 30 / 100 * 150 = 45.
        damage = Mathf.RoundToInt((float)damage / 100 * (130 + performer.getUnitLEVEL() * 10));

        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        return false;
    }
}
