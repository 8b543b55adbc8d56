/*
 * Hits one target with damage based on STR, which can be critical, and then poisons it. StartSkill
 * rolls the hit, sets the poison to half of it and sets the duration to 1; PotionStartSkill takes
 * all three values from the caller and pays no MP. The coroutine casts, plays a poison effect at
 * the cast centre, applies the direct hit, sets the poison state, damage and duration, and ends
 * through IEWaitForEnd. The boss check passes 0.5 to ifMeetProbability.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//单体持续伤害技能（巫医）

public class RTPoison : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        //持续伤害1回合
        int damageLastTime = 1;
        int damage = damageCaused(performer, target);
        // The poison is half the rolled hit, using integer division, so a crit also raises the
        // poison. A hit of 15 gives 7 poison, and a hit of 1 gives 0.
        StartCoroutine(IEStartSkill(performer, target, damage, damage/2, damageLastTime));
    }


    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int damage,int posionDamage, int damageLastTime)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;

        StartCoroutine(IEStartSkill(performer, target, damage, posionDamage, damageLastTime));
    }


    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, int damage, int posionDamage,int damageLastTime)
    {

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime);

        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPoison(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);


        // The direct hit is applied before the poison state is written.
        target._hpController.getDamaged(damage, true);

        //hp_controller poisonstate
        Debug.Log(performer.name + " poison to " + target.name);
        target._currentHealthState = SDConstants.HealthType.Poisoning;
        
        target._hpController.isCriDmg = isCausedCriDmg;
        target.setPoisonDamage(posionDamage);
        // The duration and poison damage are assigned, so a new poison replaces the old values
        // instead of adding to them.
        target.healthStateLastTimes = damageLastTime;
        target.showUnhealthState();

        //wait for skill ending
        yield return new WaitForSeconds(skillLastTime);

        StartCoroutine(IEWaitForEnd(performer));
    }




    public int damageCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        int damage = performer.getUnitSTR();
        //cri dmg

        isCausedCriDmg = false;
        // A roll from 0 to 99 that is below CRI counts as a crit. STR 20 with CRIDmg 50 gives
        // round(20 / 100 * 150) = 30.
        if (UnityEngine.Random.Range(0, 100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = Mathf.RoundToInt(damage / 100.0f * (100 + performer.getUnitCRIDmg()));
        }
        

        // This floor of 1 keeps the direct hit positive, but the halved poison worked out from it
        // in StartSkill can still be 0.
        if (damage <= 0)
        {
            damage = 1;
        }
        return damage;
    }


   


    public override void EndSkill()
    {
        base.EndSkill();
    }

    //boss使用技能的条件
    public override bool isSkillMeetConditionToAutoRelease()
    {
        return ifMeetProbability(0.5f);
    }

}
