/*
 * Heals a single ally. StartSkill spends MP and computes the amount as 1.5 times magic damage.
 * PotionStartSkill takes the amount from the caller and spends no MP. IEStartSkill plays the local
 * heal effect on the target, adds HP to the target and ends through IEWaitForShortEnd. The
 * auto-release check also picks the target by storing it in _autoBattleTarget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTCure : SDBasicSkillController
{

    public RTCure()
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
        int healVal = healValCaused(performer, target);
        StartCoroutine(IEStartSkill(performer, target, healVal));
    }

    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int healVal)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;

        StartCoroutine(IEStartSkill(performer, target, healVal));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, int healVal)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);

        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalHeal(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);

        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        Debug.Log(performer.name + " cure cause " + healVal + " to " + target.name);

        // There is no skillLastTime wait before the end here, so the ending coroutine starts right
        // after the HP change.
        target._hpController.addHp(healVal);
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public int healValCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        // MG 10 gives 15. MG 7 gives 10.5, which Mathf.RoundToInt rounds to the even 10. No
        // minimum is applied.
        int healVal = Mathf.RoundToInt(1.5f * performer.getUnitMGDamage());
        return healVal;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Stops at the first hero in list order at or below 40 percent. With MaxHp 100, CurrentHp
        // 40 qualifies. If no hero qualifies, it returns false and leaves _autoBattleTarget
        // unchanged.
        foreach (var item in _apController._battleManager.remainingHeroUnits)
        {
            if (item._hpController.CurrentHp <= (int)(item._hpController.MaxHp * 0.4f))
            {
                _autoBattleTarget = item;
                return true;
            }
        }
        return false;
    }
}
