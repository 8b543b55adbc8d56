/*
 * Hits the chosen target for 1.5 times STR, and the hit can be critical. StartSkill pays MP and
 * starts IEStartSkill, which casts and fires a bullet from performer to target. It rolls the
 * damage only after the bullet wait, applies it and ends through IEWaitForEnd. The boss check
 * always returns true, so whether a boss uses it depends only on the caller.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//惩罚（骑士）

public class RTPunish : SDBasicSkillController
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
        //bullet opening 
        performer.playBulletCastAnimation( bullet, performer.transform.position, target.transform.position);
        yield return new WaitForSeconds(bulletLastTime);

        Debug.Log(performer.name + " punish an enemy");
        List<SDBattleUnit> units = performer._apController._battleManager.remainingEnermyUnits;


        // Damage is rolled after the bullet delay, not in StartSkill, so it uses the performer's
        // stats at impact. damageCaused does not read its target parameter, so null is accepted.
        int damage = damageCaused(performer, null);

        // The crit flag is copied just before getDamaged, so it matches the roll made on the line
        // above.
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
        int damage = performer.getUnitSTR();
        //cri dmg

        isCausedCriDmg = false;
        if (UnityEngine.Random.Range(0, 100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = Mathf.RoundToInt(damage / 100.0f * (100 + performer.getUnitCRIDmg()));
        }


        // The 1.5 factor is applied after the crit and then truncated. STR 15 gives (int)22.5 =
        // 22. STR 20 with a crit at CRIDmg 50 gives 30, then 45.
        int returnDamage = (int)(damage * 1.5f);


        if (returnDamage <= 0)
        {
            returnDamage = 1;
        }
        return returnDamage;
    }



    //boss使用技能的条件
    public override bool isSkillMeetConditionToAutoRelease()
    {
        return true;
    }











}
