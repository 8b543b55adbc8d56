/*
 * Casts a shield on the target. StartSkill spends MP and launches IEStartSkill. That coroutine
 * plays the cast animation and then the shield effect at the target's effect position. It then
 * puts the performer back into its looping idle animation and only after that changes the target's
 * defense fields. Auto release never reports its condition as met.
 */
using System.Collections.Generic;
using UnityEngine;


public class RTShield : SDBasicSkillController
{

    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);
        // base.StartSkill still runs on every call. The MP cost and the coroutine only follow when
        // no earlier run has set isProcessing.
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        // 技能冷却开始
        isUsed = true;
        // MP is spent at once, before any animation, so the cost is paid even though the shield
        // appears only after castLastTime plus effectLastTime.
        performer._mpController.consumeMp(ConsumeMpPerTime);
        StartCoroutine(IEStartSkill(performer, target));
    }

    public System.Collections.IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        // 施法动画
        yield return new WaitForSeconds(castLastTime);
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalShield(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        // 特效持续时间，也需要告诉玩家释放的是什么技能
        target.showShield();
        Debug.Log(performer.name + " create a shiled to " + target.name);
        // The defense state, the value 20 passed to setUnitDEF and the counter of 3 are set
        // together only after both waits, so the target has none of them during the animation.
        target._currentDefenseState = SDConstants.DefenseType.Defense;
        target.setUnitDEF(20);
        target.defenseStateLastTimes = 3;
        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForShortEnd(performer));
        
    }



    public override void EndSkill()
    {
        base.EndSkill();
    }


    public override bool isSkillMeetConditionToAutoRelease()
    {
        // This returns false unconditionally, unlike the other skills, which roll a probability.
        return false;
    }

}
