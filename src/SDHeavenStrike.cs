/*
 * Area magic attack. After spending MP, IEStartSkill plays a hit effect on every remaining enemy
 * and waits the skill and move-back timings. It then damages all of them, and the chosen target
 * takes double. damageCaused uses only the performer's magic stats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class SDHeavenStrike : SDBasicSkillController
{
    public SDHeavenStrike ()
    {

    }

    public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill (performer, target);
        if (isProcessing) {
            return;
        }
        isProcessing = true;
        isUsed = true;
		performer._mpController.consumeMp (ConsumeMpPerTime);
        StartCoroutine (IEStartSkill (performer, target));
    }


    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target){
        foreach (SDBattleUnit u in _apController._battleManager.remainingEnermyUnits) {
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectNormalAttack (u.EffectPlayPos.position);
        }
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        int damage = damageCaused(performer);
        Debug.Log(performer.name+" cause "+damage+" 2X damage to "+target.name);
        // Damage is computed once before this loop. If the target is no longer in the remaining
        // list, no unit takes the doubled amount.
        foreach (SDBattleUnit u in _apController._battleManager.remainingEnermyUnits) {
            if (u == target) {
                u._hpController.getDamaged(2 * damage, true);
            } else {
                u._hpController.getDamaged(damage, true);
            }
        }
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int damageCaused(SDBattleUnit performer){
        // Dividing by 100f keeps the fraction: MGDamage 30 with MGRate 50 gives 45, so the target
        // takes 90 and the others 45. The cast truncates, and the floor keeps the result at least
        // 1.
        int damage = (int)(performer.getUnitMGDamage () * (1f + performer.getUnitMGRate () / 100f));
        if (damage <= 0) {
            damage = 1;
        }
        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return true;
    }
}
