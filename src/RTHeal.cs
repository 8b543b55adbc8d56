/*
 * Heals one target by the performer's magic damage. StartSkill pays the MP cost, works out the
 * heal and starts IEStartSkill, while PotionStartSkill pays no MP and uses a heal amount given by
 * the caller. The coroutine plays the cast animation, shows a heal effect at the target, returns
 * the performer to idle, adds the HP and then hands off to IEWaitForShortEnd.
 * isSkillMeetConditionToAutoRelease chooses the auto-battle target.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//回血技能（战士）
public class RTHeal : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        // base.StartSkill runs before this guard, so a call made while a cast is running still
        // reaches the base, but it starts no second coroutine and charges no MP.
        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        // The heal is fixed here, before any wait, so a change to the performer's magic damage
        // during the cast does not alter it.
        int healVal = healValCaused(performer, target);


        StartCoroutine(IEStartSkill(performer, target, healVal));
    }


    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int healVal)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;

        StartCoroutine(IEStartSkill(performer, target,healVal));
    }



    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target , int healVal)
    {

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime); ;

        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalHeal(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        Debug.Log(performer.name + " heal cause " + healVal + " to " + target.name);
        target._hpController.addHp(healVal);
        //wait for skill ending
        yield return new WaitForSeconds(skillLastTime);

        StartCoroutine(IEWaitForShortEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }



    public int healValCaused(SDBattleUnit performer, SDBattleUnit target)
    {

        // Multiplying by 1.0 and rounding keeps the heal equal to the stat, so magic damage 37
        // heals 37.
        int damage = Mathf.RoundToInt(1.0f * performer.getUnitMGDamage());

        return damage;
    }

    //boss使用技能的条件
    public override bool isSkillMeetConditionToAutoRelease()
    {
        foreach(SDBattleUnit unit in this._apController._battleManager.remainingHeroUnits)
        {
            // The 40% limit is truncated to an int, so with MaxHp 123 the limit is (int)49.2 = 49.
            // The first hero in list order at or below it becomes the target, and no later hero is
            // checked.
            if(unit._hpController.CurrentHp <= (int)(unit._hpController.MaxHp * 0.4f))
            {
                _autoBattleTarget = unit;
                return true;
            }
        }

        return false;
    }

}
