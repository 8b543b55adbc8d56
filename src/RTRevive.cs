/*
 * Revives a target with half its max HP. StartSkill pays MP, works out the heal and passes 0 for
 * MP, while PotionStartSkill takes the HP and MP amounts from the caller and pays no MP. The
 * coroutine casts, plays a revive effect at the cast centre, returns the performer to idle, calls
 * revive on the target with both amounts and ends through IEWaitForShortEnd. The boss check picks
 * the first dead hero as the auto-battle target.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;


//复活技能（野蛮人）
public class RTRevive : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        // The heal is worked out before the cast, so it uses the target's MaxHp at that moment.
        int healVal = healValCaused(performer, target);


        StartCoroutine(IEStartSkill(performer, target, healVal,0));
    }


    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int healHpVal, int healMpVal)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;

        StartCoroutine(IEStartSkill(performer, target, healHpVal, healMpVal));
    }



    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, int healHpVal,int healMpVal)
    {

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime);
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectRevive(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);
        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);


        Debug.Log(performer.name + " revive hpAdd " + healHpVal + "and mpAdd" + healMpVal +  " to " + target.name);
        target.revive(healHpVal, healMpVal);


        //wait for skill ending
        yield return new WaitForSeconds(skillLastTime);

        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }



    public  int healValCaused(SDBattleUnit performer, SDBattleUnit target)
    {

        // The heal is the integer half of the target's MaxHp, so 101 gives 50. The performer's
        // stats play no part.
        int healVal = target._hpController.MaxHp / 2;


        return healVal;
    }

    //boss使用技能的条件
    public override bool isSkillMeetConditionToAutoRelease()
    {
        bool IfShouldUseSkill = false;
        // This scans allHeroUnits, not remainingHeroUnits as the heal and protect checks do. If no
        // hero is dead, the result stays false and _autoBattleTarget is left unchanged.
        foreach(SDBattleUnit unit in this._apController._battleManager.allHeroUnits )
        {
            if (unit.isDead)
            {
                IfShouldUseSkill = true;
                _autoBattleTarget = unit;
                break;
            }

        }

        return IfShouldUseSkill;
    }
}
