/*
 * Poisons every enemy unit without dealing a direct hit. StartSkill pays MP and sets poison damage
 * 10, with a duration of the performer's level minus one. PotionStartSkill takes both values from
 * the caller and passes a null target to the base. The coroutine casts, plays a poison effect at
 * the cast centre, returns the performer to idle, poisons each unit and ends through
 * IEWaitForShortEnd. The boss check always returns false.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//全部单位持续伤害技能（巫医）
public class RTPoisonAll : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        // The damage is fixed at 10 while the duration grows with level, so level 3 gives 2 turns
        // and level 1 gives 0.
        int damage = 10;
        //持续伤害时间
        int damageLastTime = performer.getUnitLEVEL() - 1; 


        StartCoroutine(IEStartSkill(performer, damage, damageLastTime));
    }

    public void PotionStartSkill(SDBattleUnit performer, int damage, int damageLastTime)
    {
        // No target is needed because the coroutine works on the whole enemy list, so null is
        // passed to the base.
        base.StartSkill(performer, null);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;

        StartCoroutine(IEStartSkill(performer, damage, damageLastTime));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, int damage, int damageLastTime)
    {
        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime); 
        //bullet opening 
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPoison(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        //hp_controller poisonstate

        Debug.Log(performer.name + " poison to all.");
        // Unlike the self-sacrifice variant, this loop checks no immuneNegtiveEffect flag. Every
        // unit in allEnermyUnits is poisoned, and its existing poison values are overwritten.
        foreach (SDBattleUnit unit in performer._apController._battleManager.allEnermyUnits)
        {
           
            unit._currentHealthState = SDConstants.HealthType.Poisoning;
            unit.setPoisonDamage(damage);
            unit.healthStateLastTimes = damageLastTime;
            unit.showUnhealthState();
        }

        //wait for skill ending
        yield return new WaitForSeconds(skillLastTime);

        StartCoroutine(IEWaitForShortEnd(performer));
    }


    public override void EndSkill()
    {
        base.EndSkill();
    }

    //boss使用技能的条件
    public override bool isSkillMeetConditionToAutoRelease()
    {
        return false;
    }
}
