/*
 * Pilfer skill. After spending MP, IEStartSkill starts the move-back at once, with no effect, and
 * waits moveTowardAndBackTime. It then shows the target's gold rate as the amount stolen for
 * skillLastTime before hiding it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SDPilfer : SDBasicSkillController
{
    public SDPilfer ()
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
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);
        // GoldStoled reads the target's gold rate and raises non-positive values to 1, so at least
        // 1 is shown.
        int gold = GoldStoled(target);
        Debug.Log(performer.name+" stole "+gold+" gold from "+target.name);
        target._goldController.showGold (gold);
        // Unlike the other skills, skillLastTime comes after the move-back wait here, and it sets
        // how long the gold display stays up.
        yield return new WaitForSeconds(skillLastTime);
        target._goldController.hideGold ();
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    public int GoldStoled(SDBattleUnit target){
        int goldStoled = target.getUnitGoldRate ();
        if (goldStoled <= 0) {
            goldStoled = 1;
        }
        return goldStoled;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return true;
    }
}
