/*
 * Raises a target's MP regeneration per turn for some turns. StartSkill pays MP and uses a fixed
 * bonus of 10 for 3 turns, while PotionStartSkill takes both values from the caller and pays no
 * MP. The coroutine casts, plays an add-MP effect, returns the performer to idle, shows the MP-add
 * state on the target, applies the bonus and ends through IEWaitForShortEnd. The boss check always
 * returns false.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//增幅法力恢复技能
public class RTMpRegen : SDBasicSkillController
{

    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        // base.StartSkill has already run when this guard returns, so a repeated call only avoids
        // a second MP charge and a second coroutine.
        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);


        // With the fixed bonus of 10, a target regenerating 4 MP per turn goes to 14 for 3 turns.
        StartCoroutine(IEStartSkill(performer, target, 10, 3));
    }


    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int mpRegen, int mpRegenLastTimes)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;

        StartCoroutine(IEStartSkill(performer, target, mpRegen, mpRegenLastTimes));
    }



    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, int mpRegen, int mpRegenLastTimes)
    {

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime); ;

        // The effect plays at the battle's skilCastCenterPos, not at the target's EffectPlayPos as
        // in the HP regen skill.
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalAddMp(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        //mp_controller Addstate
        target.showMpAddState();
        Debug.Log(performer.name + " mp regen " + mpRegen + " to " + target.name);
        target._currentMpAddState = SDConstants.MpAddType.AddMp;
        // The new MP regen value is the target's current MP regen per turn plus the bonus. The
        // duration is overwritten, not extended.
        target.setUnitMpRegen(target.getUnitMPRegenPerTurn() + mpRegen);
        target.mpAddStateLastTimes = mpRegenLastTimes;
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
