/*
 * Tries to put one target to sleep. StartSkill spends MP and starts IEStartSkill. That coroutine
 * plays the cast animation and the sleep effect, then returns the performer to idle. After that it
 * either applies a sleep state to the target or, if the target is immune to negative effects,
 * calls getDamaged with 0. Auto release is far more likely on levels that are multiples of ten.
 */
using System.Collections.Generic;
using UnityEngine;


public class RTSleep : SDBasicSkillController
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
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        // 施法动画
        yield return new WaitForSeconds(castLastTime);
        // The effect plays at the battle manager's skill cast center, not at the target's
        // position.
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectSleep (performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        Debug.Log(performer.name + " cause sleep to " + target.name);
        // A non-immune target gets the Sleep state with a counter of 2. An immune target gets
        // neither, only a zero-damage getDamaged call.
        if (!target.immuneNegtiveEffect)
        {
            target._currentSleepState = SDConstants.SleepType.Sleep;
            target.sleepStateLastTimes = 2;
            target.showSleepState();
        } else
        {
            target._hpController.getDamaged(0, true);
        }

        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForShortEnd(performer));
        
    }



    public override void EndSkill()
    {
        base.EndSkill();
    }


    public override bool isSkillMeetConditionToAutoRelease()
    {
        // On levels where currentLevel % 10 is 0, such as 10 or 20, a 0.6 roll is tried first. If
        // it fails, the 0.05 roll below still runs. All other levels get only the 0.05 roll.
        if (PersistentSingleton<SDGameManager>.Instance.currentLevel % 10 == 0)
        {
            if (ifMeetProbability(0.6f))
            {
                return true;
            }
        }
        if (ifMeetProbability(0.05f))
        {
            return true;
        }
        return false;
    }

}
