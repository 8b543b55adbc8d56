/*
 * Runs a burn skill with the same timed flow. After a re-entry guard, IEStartSkill plays the burn
 * effect on the target, waits skillLastTime, moves the performer back, waits
 * moveTowardAndBackTime, logs, and chains into IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SDBurn : SDBasicSkillController
{
    public SDBurn ()
    {

    }

    public override void StartSkill (SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill (performer, target);
        if (isProcessing) {
            return;
        }
        // Both flags are set before the coroutine starts, so a repeat call in the same frame
        // already stops at the guard.
        isProcessing = true;
        isUsed = true;
        StartCoroutine (IEStartSkill (performer, target));
    }


    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target){
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectBurn(target.EffectPlayPos.position);
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);

        Debug.Log(performer.name+" cause burn to "+target.name);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

}
