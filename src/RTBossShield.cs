/*
 * Boss shield on the performer itself. StartSkill spends no MP and uses fixed values of 50 DEF for
 * a count of 3. IEStartSkill plays the block effect at the performer, then shows the shield, sets
 * Defense, DEF and the count, and hands over to IEWaitForShortEnd. There is no potion entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBossShield : SDBasicSkillController
{

    public RTBossShield()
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

        int def = 50;
        int defLastTime = 3;
        StartCoroutine(IEStartSkill(performer, target, def, defLastTime));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, int def, int defLastTime)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectBlock(performer.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        performer.showShield();
        Debug.Log(performer.name + " create a block shiled click " + target.name);
        // As in RTBlock, the state lands on the performer. The target is only logged.
        performer._currentDefenseState = SDConstants.DefenseType.Defense;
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
        // Passes on 20 percent of checks, whether or not the boss is already in Defense.
        return ifMeetProbability(0.2f);
    }
}
