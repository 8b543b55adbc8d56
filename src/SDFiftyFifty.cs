/*
 * Gamble attack that deals either half the target's current HP or nothing. StartSkill spends no
 * MP. Instead, isSkillAvailable requires at least 500 coins from SDDataManager before it defers to
 * the base check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class SDFiftyFifty : SDBasicSkillController
{
    public SDFiftyFifty ()
    {

    }

    public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill (performer, target);
        if (isProcessing) {
            return;
        }
        isProcessing = true;
        isUsed = true;
        StartCoroutine (IEStartSkill (performer, target));
    }


    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target){
        // Reuses the critical attack effect.
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectCriticalAttack(target.EffectPlayPos.position);
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        int damage = damageCaused(performer,target);
        Debug.Log(performer.name+" cause "+damage+" damage to "+target.name);
        target._hpController.getDamaged(damage, true);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int damageCaused(SDBattleUnit performer,SDBattleUnit target){
        // Integer division rounds down, so 75 current HP gives 37. Random.Range(0, 2) returns 0 or
        // 1, so the damage is zeroed half the time.
        int damage = target._hpController.CurrentHp/2;
        if (Random.Range(0,2)==0) {
            damage = 0;
        }
        if (damage <= 0) {
            damage = 0;
        }
        return damage;
    }

    public override bool isSkillAvailable ()
    {
        // The coin total is only read here and is not deducted.
        if (PersistentSingleton<SDDataManager>.Instance.GetCoin () >= 500) {
            return base.isSkillAvailable ();
        }
        return false;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return false;
    }
    
}
