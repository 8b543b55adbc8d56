/*
 * Single-target heal. It spends MP, plays the heal effect, and waits the skill and move-back
 * timings. It then restores HP computed from the performer's magic stats and calls PurifyStates on
 * the target. Its auto-release check also picks the target by storing it in _autoBattleTarget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SDHealAndPurify : SDBasicSkillController
{
    public SDHealAndPurify ()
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
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal(target.EffectPlayPos.position);
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        int healVal = healValCaused(performer, target);
        Debug.Log(performer.name+" cause "+healVal+" heal to "+target.name);
        target._hpController.addHp (healVal);
        target.PurifyStates ();
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int healValCaused(SDBattleUnit performer, SDBattleUnit target){

        // The multiplication happens before the integer division: MGDamage 40 with MGRate 25 gives
        // 40 * 125 / 100 = 50.
        int healVal = performer.getUnitMGDamage () * (performer.getUnitMGRate () + 100) / 100;
        return healVal;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        // 当有英雄的血量不高于其最大血量的40%时自动使用
        
        foreach (SDBattleUnit u in _apController._battleManager.remainingHeroUnits) {
            // The first qualifying hero in list order is chosen. The threshold is truncated, so
            // MaxHp 101 gives 40.
            if (u._hpController.CurrentHp <= (int)(u._hpController.MaxHp*0.4f)) {
                _autoBattleTarget = u;
                return true;
            }
        }
        return false;
    }

}
