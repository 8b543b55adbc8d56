/*
 * Runs a blind skill as a timed sequence. StartSkill checks for re-entry and then starts
 * IEStartSkill. That coroutine plays the blind effect at the target, waits skillLastTime, starts
 * the performer's move-back animation, waits moveTowardAndBackTime, logs, and passes the performer
 * to IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SDBlind : SDBasicSkillController
{
    public SDBlind ()
    {

    }

    public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill (performer, target);
        // base.StartSkill runs before this check, so while a run is processing only the coroutine
        // launch is skipped.
        if (isProcessing) {
            return;
        }
        isProcessing = true;
        isUsed = true;
        StartCoroutine (IEStartSkill (performer, target));
    }


    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target){
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectBlind(target.EffectPlayPos.position);
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);
            
        Debug.Log(performer.name+" cause blind to "+target.name);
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
