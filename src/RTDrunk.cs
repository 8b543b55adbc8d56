/*
 * Self-buff that trades HP for strength. StartSkill spends MP. IEStartSkill plays the cast and
 * bless effects at the performer and shows rage. It then sets the Rage state, STR to twice
 * originalSTR and a count of 3, removes 30 percent of current HP, and ends through IEWaitForEnd
 * after skillLastTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTDrunk : SDBasicSkillController
{

    public RTDrunk()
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

        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalBless(performer.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);

        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        performer.showRageState();

        Debug.Log(performer.name + " drunk.");
        performer._currentRageState = SDConstants.RageType.Rage;
        // STR is set from the performer's own originalSTR, so the result does not depend
        // on which unit is passed as target.
        performer.setUnitSTR(performer.originalSTR * 2);
        // Because STR is always rebuilt from originalSTR, casting again while raging keeps it at
        // 2x rather than 4x.
        performer.rageStateLastTimes = 3;

        // The int cast truncates. CurrentHp 95 gives 28.5, so 28 damage. CurrentHp 3 gives 0.9, so
        // 0.
        int damage = (int)(performer._hpController.CurrentHp * 0.3f);

        performer._hpController.getDamaged(damage, true);
        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForEnd(performer));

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
