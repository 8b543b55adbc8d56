/*
 * Boss self-heal. StartSkill computes the amount as twice the performer's STR and spends no MP.
 * IEStartSkill plays the heal effect at the performer, adds the amount to the performer's HP,
 * waits skillLastTime and ends through IEWaitForShortEnd. The target only appears in the log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBossHeal : SDBasicSkillController
{

    public RTBossHeal()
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

        int healVal = healValCaused(performer, target);
        StartCoroutine(IEStartSkill(performer,target , healVal));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, int healVal)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal(performer.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        Debug.Log(performer.name + " heal cause " + healVal + " to " + target.name);

        // The performer, not the target, receives the HP.
        performer._hpController.addHp(healVal);
        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public int healValCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        // STR 20 gives 40. No minimum is applied, so STR 0 heals 0.
        int healVal = Mathf.RoundToInt(2.0f * performer.getUnitSTR());
        return healVal;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        bool shouldHeal = false;
        // Each remaining enemy below 40 percent of max HP rerolls a 0.2 chance and overwrites
        // shouldHeal, so the last such roll decides the result. With MaxHp 100 the threshold is
        // 40, so CurrentHp 39 qualifies and 40 does not. If no enemy qualifies, the result is
        // false.
        foreach (var item in _apController._battleManager.remainingEnermyUnits)
        {
            if (item._hpController.CurrentHp < (int)(item._hpController.MaxHp * 0.4f))
            {
                shouldHeal = ifMeetProbability(0.2f);
            }
        }
        return shouldHeal;
    }
}
