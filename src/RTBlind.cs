/*
 * Casts blind on one target. StartSkill spends MP and uses fixed values of 30 for the degree and 3
 * for the duration. PotionStartSkill takes both values from the caller and spends no MP. Both
 * start IEStartSkill, which plays the cast animation and the camera and lightning effects on the
 * target, then writes the blind state onto the target and hands over to IEWaitForShortEnd.
 * isProcessing stops a second start while a cast is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBlind : SDBasicSkillController
{
    public RTBlind()
    {
        
    }

    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        // The guard runs after base.StartSkill, so the base call happens even when a cast is
        // already in progress. Returning here leaves MP untouched.
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        // The degree is a percent. RTBossAOE reads it as blindDegree / 100f, so 30 gives a blinded
        // boss a 0.3 chance that its AOE deals 0.
        int blindRatio = 30;
        int blindLastTime = 3;
        StartCoroutine(IEStartSkill(performer, target, blindRatio, blindLastTime));
    }

    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int blindRatio, int blindLastTime)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;

        StartCoroutine(IEStartSkill(performer, target, blindRatio, blindLastTime));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target , int blindRatio, int blindLastTime)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        performer._battleManager.gameManager.showSkillCameraEffect();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalLightning(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer._battleManager.gameManager.hideSkillCameraEffect();
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        Debug.Log(performer.name + " cause blind to " + target.name);
        // These fields are written only after both waits, so the target is not blind while the
        // animation plays.
        target._currentBlindState = SDConstants.BlindType.Blind;
        target.blindStateLastTimes = blindLastTime;
        target.blindDegree = blindRatio;
        target.showBlindState();

        StartCoroutine(IEWaitForShortEnd(performer));
        
    }


    public override void EndSkill()
    {
        base.EndSkill();
    }

    /// <summary>
    /// Always false, so this skill never passes the auto-release condition.
    /// </summary>
    public override bool isSkillMeetConditionToAutoRelease()
    {
        return false;
    }
    
}
