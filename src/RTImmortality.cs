/*
 * Raises one target's STR and magic damage to 150% of their original values for 3 turns.
 * StartSkill pays MP and passes the duration to IEStartSkill, which casts, plays a bless effect at
 * the target, sets the rage state and the two stats, then ends through IEWaitForShortEnd. The boss
 * check returns true unless some remaining hero is already in rage; in that case the result
 * depends on ifMeetProbability(0.5f).
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//战神

public class RTImmortality : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        // The duration is fixed here at 3 and is not scaled by level or any stat.
        int strLastTime = 3;
        StartCoroutine(IEStartSkill(performer, target, strLastTime));
    }


    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, int strLastTime)
    {
        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime);

        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalBless(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        //進入力量提升状態
        target.showRageState();
        Debug.Log(performer.name + " add 150% str to " + target.name);
        target._currentRageState = SDConstants.RageType.Rage;
        // The buff is built from originalSTR, not the current STR, so repeated casts do not
        // compound. originalSTR 21 gives 63 / 2 = 31 after integer division.
        int str = (target.originalSTR * 3) / 2;
        int mgDamage = (target.originalMgDamage * 3) / 2;
        target.setUnitSTR(str);
        target.setUnitMGDamage(mgDamage);
        // The duration is overwritten on each cast, so a second cast restarts it at strLastTime.
        target.rageStateLastTimes = strLastTime;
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
        bool IfShouldUseSkill = true;
        foreach (SDBattleUnit unit in this._apController._battleManager.remainingHeroUnits)
        {
            // Only the first raging hero found matters, because the loop makes one probability
            // roll and then breaks. More raging heroes do not lower the chance further, and with
            // no heroes the result stays true.
            if (unit._currentRageState == SDConstants.RageType.Rage)
            {
                //如果队员里有人已经处于力量提升状态，只按一定的概率释放
                if (ifMeetProbability(0.5f))
                {
                    IfShouldUseSkill = true;
                }
                else
                {
                    IfShouldUseSkill = false;
                }
                break;
            }
        }

        return IfShouldUseSkill;
    }
}
