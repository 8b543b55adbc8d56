/*
 * Runs a defense skill. After the re-entry guard, IEStartSkill shows the performer's shield and
 * waits the skill and move-back timings. It then puts the performer itself into the Defense state;
 * the target appears only in the log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class SDDefense : SDBasicSkillController
{
    public SDDefense ()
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
        performer.showShield ();
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        Debug.Log(performer.name+" create a shiled click "+target.name);
        // The state is set only after both waits, and its duration counter starts at 1.
        performer._currentDefenseState = SDConstants.DefenseType.Defense;
        performer.defenseStateLastTimes = 1;
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return false;
    }
}
