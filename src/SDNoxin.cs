/*
 * Area magic attack that also rolls one random health state for all enemies. After spending MP,
 * IEStartSkill plays a lightning effect on each remaining enemy and waits the skill and move-back
 * timings. It computes damage once and damages every enemy. Unless an enemy is immune or the roll
 * is 0, it also sets that state with a duration of 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class SDNoxin : SDBasicSkillController
{
    public SDNoxin ()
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
		performer._mpController.consumeMp (ConsumeMpPerTime);
        StartCoroutine (IEStartSkill (performer, target));
    }


    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target){
        foreach (SDBattleUnit u in _apController._battleManager.remainingEnermyUnits) {
            PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLightning (u.EffectPlayPos.position);
        }
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        int damage = damageCaused(performer, target);
        // Random.Range(0, 4) returns 0 to 3. The roll happens once, so every enemy gets the same
        // state.
        int state = Random.Range(0,4);
        SDConstants.HealthType healthState = (SDConstants.HealthType)state;
        Debug.Log(performer.name+" cause "+damage+" damage to all enemies");
        foreach (SDBattleUnit u in _apController._battleManager.remainingEnermyUnits) {
            u._hpController.getDamaged(damage, true);
            Debug.Log(performer.name + " cause " + state + " to " + u.name);
            if (!u.immuneNegtiveEffect && state != 0) {
                u._currentHealthState = healthState;
                u.healthStateLastTimes = 3;
                u.showUnhealthState ();
            } else {
                // Immune units, and every unit when the roll is 0, get a zero-damage getDamaged
                // call instead of a state.
                u._hpController.getDamaged (0, true);
            }
        }
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int damageCaused(SDBattleUnit performer, SDBattleUnit target){
        // Same formula as the area strike: MGDamage 20 with MGRate 50 gives (int)(20 * 1.5) = 30,
        // raised to 1 when non-positive.
        int damage = (int)(performer.getUnitMGDamage () * (1f + performer.getUnitMGRate () / 100f));
        if (damage <= 0) {
            damage = 1;
        }
        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        // Auto release needs at least three enemies left.
        if (_apController._battleManager.remainingEnermyUnits.Count > 2) {
            return true;
        }
        return false;
    }
}
