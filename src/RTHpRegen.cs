/*
 * Raises a target's HP regeneration per turn for a number of turns. StartSkill pays MP and uses a
 * fixed bonus of 10 for 3 turns, while PotionStartSkill takes both values from the caller and pays
 * no MP. The coroutine casts, plays a heal effect at the target, returns the performer to idle,
 * applies the bonus and ends through IEWaitForShortEnd. The boss condition always returns false.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//增幅生命恢复技能
public class RTHpRegen : SDBasicSkillController
{
    
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);


        StartCoroutine(IEStartSkill(performer, target,10,3));
    }


    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int hpRegen, int hpRegenLastTimes)
    {
        base.StartSkill(performer, target);

        // This guard comes after base.StartSkill, so a potion used during a running cast is
        // dropped without an effect.
        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;

        StartCoroutine(IEStartSkill(performer, target, hpRegen, hpRegenLastTimes));
    }



    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target,int hpRegen,int hpRegenLastTimes)
    {

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime); ;

        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalHeal(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        //hp_controller Addstate
        Debug.Log(performer.name + " hp regen " + hpRegen + " to " + target.name);
        target.showHpAddState();
        target._currentHpAddState = SDConstants.HpAddType.AddHp;
        // The bonus builds on the target's current per-turn value, so a target at 5 goes to 15.
        target.setUnitHpRegen(target.getUnitHPRegenPerTurn() + hpRegen);
        // The duration is assigned, not added, so a recast resets the remaining turns to
        // hpRegenLastTimes instead of extending them.
        target.hpAddStateLastTimes = hpRegenLastTimes;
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
