/*
 * Puts every remaining enemy to sleep. StartSkill spends MP. IEStartSkill plays the cast animation
 * and the sleep effect at the cast center, then walks remainingEnermyUnits. Units without immunity
 * that are in the Normal state become Sleep with a count of 1. Immune units get a zero-damage hit
 * instead. It ends through IEWaitForShortEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBullshit : SDBasicSkillController
{

    public RTBullshit()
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

        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectSleep(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);

        Debug.Log(performer.name + " bullshit to all enemy");
        
        // the target to affected in the skill should be the enemy units
        foreach (var item in performer._apController._battleManager.remainingEnermyUnits)
        {
            if (!item.immuneNegtiveEffect)
            {
                // Units that are already asleep keep their current count rather than having it
                // refreshed.
                if (item._currentSleepState == SDConstants.SleepType.Normal)
                {
                    item._currentSleepState = SDConstants.SleepType.Sleep;
                    item.sleepStateLastTimes = 1;
                    item.showSleepState();
                }
            }
            else
            {
                // Immune units are not put to sleep. They receive getDamaged with 0 instead.
                item._hpController.getDamaged(0, true);
            }

        }
        
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Always false, so this skill never passes the auto-release condition.
        return false;
    }
}
