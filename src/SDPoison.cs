/*
 * Poison skill. Without spending MP, IEStartSkill plays the poison effect on the target and waits
 * the skill and move-back timings. It then applies the Poisoning state unless the target is
 * immune, and chains into IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class SDPoison : SDBasicSkillController
{
    public SDPoison ()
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
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPoison(target.EffectPlayPos.position);
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        Debug.Log(performer.name+" cause poison to "+target.name);
        if (!target.immuneNegtiveEffect) {
            target._currentHealthState = SDConstants.HealthType.Poisoning;
            // This counter sets a poison duration of 5, longer than the 3 that the area state
            // skill sets.
            target.healthStateLastTimes = 5;
            target.showUnhealthState ();
        } else {
            // An immune target gets a zero-damage getDamaged call in place of the state.
            target._hpController.getDamaged (0, true);
        }
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }
        
    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return true;
    }
}
