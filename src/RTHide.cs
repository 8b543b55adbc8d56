/*
 * Puts a target into a hide state after a cast and an effect. StartSkill pays MP and runs
 * IEStartSkill, which shows the hide visual, sets the hide type, marks the target invisible to
 * enemies and gives the state a count of 2, then ends through IEWaitForShortEnd. The boss
 * auto-release check always returns false, so a boss never picks this skill by itself.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//潜行技能（刺客）

public class RTHide : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        // base.StartSkill has already run by this point, so the guard only stops a second MP
        // charge and a second coroutine.
        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        StartCoroutine(IEStartSkill(performer, target));
    }


    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime);

        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalHide(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        //进入隐身状态
        target.showHideState();
        Debug.Log(performer.name + " hide " + target.name);
        target._currentHideState = SDConstants.HideType.Hide;
        target.isInvisibleToEnemy = true;
        // The count is a fixed 2 and is assigned, not added, so casting again on a hidden target
        // resets it to 2.
        target.hideStateLastTimes = 2;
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
