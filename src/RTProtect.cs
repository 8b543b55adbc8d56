/*
 * Shields every remaining hero. StartSkill pays MP and starts IEStartSkill, which casts and plays
 * a protect effect at the cast centre. For each hero it then shows a shield, sets the defense
 * state, sets DEF to 20 and gives the state 3 turns, and it ends through IEWaitForShortEnd. The
 * boss check allows the cast only while no remaining hero is outside NormalDefense.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//保护（骑士）全员护盾，防御力设为20
public class RTProtect : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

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

        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectProtect(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        Debug.Log(performer.name + " protect all knights.");
        // Only remainingHeroUnits are shielded, read at the moment the effect ends, not when the
        // skill started.
        foreach (SDBattleUnit unit in performer._apController._battleManager.remainingHeroUnits)
        {
            unit.showShield();
            unit._currentDefenseState = SDConstants.DefenseType.Defense;
            // DEF is set to 20, not raised by 20, so a hero at 35 DEF ends at 20 and a hero at 8
            // DEF also ends at 20.
            unit.setUnitDEF(20);
            unit.defenseStateLastTimes = 3;

          
        }

        //wait for skill ending
        yield return new WaitForSeconds(skillLastTime);

        StartCoroutine(IEWaitForShortEnd(performer));
    }



    //boss使用技能的条件
    public override bool isSkillMeetConditionToAutoRelease()
    {
        //如果队员里有人已经被加持，不再使用技能
        bool IfShouldUseSkill = true;
        foreach (SDBattleUnit unit in this._apController._battleManager.remainingHeroUnits)
        {
            // Any hero not in NormalDefense blocks the cast. With no remaining heroes the loop
            // does not run and the result is true.
            if (unit._currentDefenseState != SDConstants.DefenseType.NormalDefense)
            {
                IfShouldUseSkill = false;
                break;
            }
        }
        return IfShouldUseSkill;
    }


     public override void EndSkill()
    {
        base.EndSkill();
    }

}
