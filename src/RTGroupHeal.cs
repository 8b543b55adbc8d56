/*
 * Heals every remaining hero by the same amount. StartSkill spends MP. IEStartSkill plays the cast
 * and the heal effect at the cast center, computes 0.8 times the performer's MG once, and adds it
 * to each hero in remainingHeroUnits. It ends through IEWaitForShortEnd after skillLastTime. The
 * auto-release check needs at least three wounded heroes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTGroupHeal : SDBasicSkillController
{

    public RTGroupHeal()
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

        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectHeal(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);

        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        Debug.Log(performer.name + " cause gorup heal to all heroes");

        // null is passed because healValCaused reads only the performer.
        int healVal = healValCaused(performer, null);

        foreach (var item in performer._apController._battleManager.remainingHeroUnits)
        {
            item._hpController.addHp(healVal);
        }
        
        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public int healValCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        // MG 10 gives 8. MG 0 heals 0, since no minimum is applied.
        int healVal = Mathf.RoundToInt(0.8f * performer.getUnitMGDamage());
        return healVal;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        
        bool shouldHeal = false;
        int count = 0;
        // With MaxHp 100 the threshold is 60, so CurrentHp 60 counts. Each qualifying hero
        // overwrites _autoBattleTarget, so it ends on the last one in list order, even when the
        // count stays below 3 and false is returned.
        foreach (var item in _apController._battleManager.remainingHeroUnits)
        {
            if (item._hpController.CurrentHp <= (int)(item._hpController.MaxHp*0.6f))
            {
                _autoBattleTarget = item;
                count++;
                shouldHeal = true;
            }
        }
        // Two wounded heroes give false; three or more give true.
        if (count<3)
        {
            shouldHeal = false;
        }

        return shouldHeal;
    }
}
