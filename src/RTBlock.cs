/*
 * Raises the performer's own DEF with a shield. StartSkill spends MP and uses fixed values of 30
 * DEF for a count of 3. PotionStartSkill takes both values from the caller and spends no MP.
 * IEStartSkill plays the cast and block effects at the performer, then sets the Defense state, DEF
 * and the remaining count on the performer and passes to IEWaitForShortEnd. The target only
 * appears in the log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBlock : SDBasicSkillController
{

    public RTBlock()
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

        int def = 30;
        int defLastTime = 3;
        StartCoroutine(IEStartSkill(performer, target, def, defLastTime));
    }

    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int def, int defLastTime)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;

        StartCoroutine(IEStartSkill(performer, target, def, defLastTime));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target ,int def, int defLastTime)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalBlock(performer.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        // Everything from here on is applied to the performer, never to the target argument, and
        // only after the effect wait.
        performer.showShield();
        Debug.Log(performer.name + " create a block shiled click " + target.name);
        performer._currentDefenseState = SDConstants.DefenseType.Defense;
        // setUnitDEF gets the value exactly as passed: 30 from StartSkill, or whatever a potion
        // caller supplies.
        performer.setUnitDEF(def);
        performer.defenseStateLastTimes = defLastTime;
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Reads the battle manager's current action unit rather than a stored performer. It
        // returns true whenever that unit is not already in Defense, so a unit that is already
        // shielded does not pass this check.
        if (_apController._battleManager.currentActionUnit._currentDefenseState != SDConstants.DefenseType.Defense)
        {
            return true;
        }
        return false;
    }
}
