/*
 * Single-target magic projectile. StartSkill spends MP. IEStartSkill plays the cast, fires bullet
 * from the performer to the target, and waits bulletLastTime. It then computes damage, applies it
 * to the target and ends through IEWaitForEnd after skillLastTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTEnergyBlast : SDBasicSkillController
{

    public RTEnergyBlast()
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

        Debug.Log(performer.name + " enery blast cause " + damage + " damage to " + target);

        target._hpController.getDamaged(damage, true);

        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public int damageCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        // 2.5 times MG. MG 10 gives 25, and MG 3 gives 7.5, which rounds to 8. Results at or below
        // 0 become 1.
        int damage = Mathf.RoundToInt(2.5f * performer.getUnitMGDamage());
        if (damage <= 0)
        {
            damage = 1;
        }
        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Always false, so this skill never passes the auto-release condition.
        return false;
    }
}
