/*
 * Fires a bullet at one target. StartSkill spends MP and starts IEStartSkill. The coroutine plays
 * the cast animation, launches the bullet from performer to target and waits bulletLastTime. Only
 * then does it compute the damage, so stats are read when the hit lands. damageCaused records a
 * crit in the shared field isCausedCriDmg, which the coroutine copies onto the target's HP
 * controller before getDamaged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class RTShoot : SDBasicSkillController
{

    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        // 技能冷却开始
        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);
        StartCoroutine(IEStartSkill(performer, target));
    }

    public System.Collections.IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        // 施法动画
        yield return new WaitForSeconds(castLastTime);
        performer.playBulletCastAnimation(bullet, performer.transform.position, target.transform.position);
        // 子弹飞行时间
        yield return new WaitForSeconds(bulletLastTime);
        var damage = damageCaused(performer, target);
        Debug.Log(performer.name + "shoot cause " + damage + " damage to " + target.name);
        // This must come after damageCaused and before getDamaged, because the crit flag is stored
        // on the skill instance and not returned with the damage.
        target._hpController.isCriDmg = isCausedCriDmg;
        target._hpController.getDamaged(damage, true);
        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForEnd(performer));
        
    }



    public override void EndSkill()
    {
        base.EndSkill();
    }
        

    public int damageCaused( SDBattleUnit performer, SDBattleUnit target)
    {
        // The target's defense is not read here. Example: STR 10 gives 20. Random.Range(0, 100)
        // yields 0 to 99, so CRI 25 crits on 25 of 100 values. With CRIDmg 100 the damage becomes
        // 20 / 100 * 200 = 40. Zero or negative results are raised to 1.
        var damage = 2 * performer.getUnitSTR();
        isCausedCriDmg = false;
        if (UnityEngine.Random.Range(0, 100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = Mathf.RoundToInt(damage / 100f * (100 + performer.getUnitCRIDmg()));
        }
        if (damage <= 0) {
            damage = 1;
        }
        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Passes 0.5 to ifMeetProbability and returns its result.
        if (ifMeetProbability(0.5f))
        {
            return true;
        }
        return false;
    }

}
