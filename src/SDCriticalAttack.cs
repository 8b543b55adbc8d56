/*
 * Runs a critical attack. StartSkill spends MP and starts IEStartSkill, which plays the effect and
 * waits through the skill and move-back timings. It then gets damage from damageCaused and applies
 * it to the target. damageCaused combines a random crit roll with the flat CRI multiplier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;


public class SDCriticalAttack : SDBasicSkillController
{
    /// <summary>
    /// Flat multiplier that damageCaused applies after defense is subtracted.
    /// </summary>
    public float CRI = 2f;
    public SDCriticalAttack ()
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
		// MP is spent only after the re-entry guard passes, so a blocked call costs nothing.
		performer._mpController.consumeMp (ConsumeMpPerTime);
        StartCoroutine (IEStartSkill (performer, target));
    }


    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target){
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectCriticalAttack(target.EffectPlayPos.position);
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        int damage = damageCaused(performer, target);
        Debug.Log(performer.name+" cause "+damage+" critical damage to "+target.name);
        target._hpController.getDamaged(damage, true);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    /// <summary>
    /// Random.Range(0, 100) yields 0 to 99, so getUnitCRI acts as a percent chance. Example: STR 50
    /// with a crit and CRIDmg 50 gives 75; minus DEF 20 gives 55; times CRI 2 gives 110. A
    /// non-positive result becomes 1 before the multiplier.
    /// </summary>
    public int damageCaused(SDBattleUnit performer, SDBattleUnit target){
        int dmg = performer.getUnitSTR ();
        if (Random.Range (0, 100) < performer.getUnitCRI ()) {
            dmg = dmg * (100 + performer.getUnitCRIDmg ()) / 100;
        }
        int damage = dmg - target.getUnitDEF ();
        if (damage <= 0) {
            damage = 1;
        }
        damage = (int)(damage * CRI);
        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return true;
    }

}
