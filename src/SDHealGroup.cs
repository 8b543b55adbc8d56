/*
 * Party heal. After spending MP, IEStartSkill plays a heal effect on every remaining hero and
 * waits the skill and move-back timings. It then adds one heal amount to each of those heroes.
 * Auto release reports false unconditionally.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class SDHealGroup : SDBasicSkillController
{
    public SDHealGroup ()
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
        foreach (SDBattleUnit u in _apController._battleManager.remainingHeroUnits) {
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal (u.EffectPlayPos.position);
        }
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        // The amount is computed once from the performer's stats and shared by all heroes; the
        // target argument does not affect it.
        int healVal = healValCaused(performer, target);
        Debug.Log(performer.name+" cause "+healVal+" heal to all heroes");
        foreach (SDBattleUnit u in _apController._battleManager.remainingHeroUnits) {
            u._hpController.addHp(healVal);
        }

        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int healValCaused(SDBattleUnit performer, SDBattleUnit target){

        // Example: MGDamage 40 with MGRate 50 gives 40 * 150 / 100 = 60 per hero.
        int healVal = performer.getUnitMGDamage () * (performer.getUnitMGRate () + 100) / 100;
        return healVal;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return false;
    }
}
