/*
 * Deals one physical hit of twice the performer's STR to one target, and the hit can be critical.
 * StartSkill pays MP, rolls the damage and starts IEStartSkill, while PotionStartSkill takes the
 * damage from the caller and pays no MP. The coroutine plays the cast, fires a bullet from
 * performer to target, waits bulletLastTime, applies the damage and ends through IEWaitForEnd. As
 * a boss skill it passes 0.3 to ifMeetProbability.
 */
using System.Collections;
using System.Collections.Generic;


using DG.Tweening;
using UnityEngine;


//技能名称:天光斩(半自动技能，对单体释放)
public class RTHeavenSword : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        // Damage is rolled once, before the animations start, and the coroutine reuses that value
        // when the bullet lands.
        int damage = damageCaused(performer, target);


        StartCoroutine(IEStartSkill(performer, target , damage));
    }


    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int damage)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;

        StartCoroutine(IEStartSkill(performer, target, damage));
    }



    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target , int damage)
    {

        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime);
       
        //bullet opening 
        performer.playBulletCastAnimation( bullet,performer.transform.position,target.transform.position);
        yield return new WaitForSeconds(bulletLastTime);

        Debug.Log(performer.name + "heaven sword cause " + damage + " damage to " + target.name);
        //hp_controller damage
        target._hpController.isCriDmg = isCausedCriDmg;
        target._hpController.getDamaged(damage, true);

        //wait for skill ending
        yield return new WaitForSeconds(skillLastTime);

        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }




    public  int damageCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        //default normal damage
        int damage = 2 * performer.getUnitSTR();
        //cri dmg

        isCausedCriDmg = false;
        // With int arguments Random.Range(0, 100) returns 0 to 99, so CRI works as a percent. CRI
        // 25 crits on 25 of 100 values, CRI 0 never crits, and CRI 100 or more always crits.
        if (Random.Range(0, 100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            // The crit scales the hit to (100 + CRIDmg)%. STR 30 gives 60, and with CRIDmg 50 that
            // becomes round(60 / 100 * 150) = 90.
            damage = Mathf.RoundToInt(damage / 100.0f * (100 + performer.getUnitCRIDmg()));
        }

        // This floor of 1 makes a zero or negative STR still deal damage.
        if (damage <= 0)
        {
            damage = 1;
        }
        return damage;
    }

    //boss使用技能的条件
    public override bool isSkillMeetConditionToAutoRelease()
    {
        return ifMeetProbability(0.3f);
    }
}
