/*
 * Single-target magic projectile. StartSkill spends MP. IEStartSkill plays the cast, fires bullet,
 * and waits bulletLastTime. It then deals magic damage to the target alone, waits skillLastTime,
 * returns to idle and ends through IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTFireball : SDBasicSkillController
{

    public RTFireball()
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
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        performer.playBulletCastAnimation(bullet, performer.transform.position, target.transform.position);

        yield return new WaitForSeconds(bulletLastTime);
        // Computed only after the projectile's flight time has passed.
        int damage = damageCaused(performer, target);

        Debug.Log(performer.name + " fireball cause " + damage + " damage to all enemies");

        target._hpController.getDamaged(damage, true);

        yield return new WaitForSeconds(skillLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public int damageCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        // Plain MG with no multiplier and no crit. A value at or below 0 becomes 1.
        int damage = performer.getUnitMGDamage();
        if (damage <= 0)
        {
            damage = 1;
        }
        return damage;
    }
    
    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Passes on half of the checks.
        return ifMeetProbability(0.5f);
    }
}
