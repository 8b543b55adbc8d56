/*
 * Taunt placed on the caster itself. StartSkill spends MP and passes a duration of 1 to
 * IEStartSkill. That coroutine plays the cast animation and the taunt effect at the performer's
 * effect position. It then sets the performer's taunt state and counter. The target is used only
 * in the log message.
 */
using System.Collections.Generic;
using UnityEngine;


public class RTTaunt : SDBasicSkillController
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
        // The taunt counter is always 1 on this path. IEStartSkill copies it into the performer's
        // tauntStateLastTimes.
        var tauntStateLastTimes = 1;
        StartCoroutine(IEStartSkill(performer, target, tauntStateLastTimes));
    }

    public System.Collections.IEnumerator IEStartSkill (SDBattleUnit performer, SDBattleUnit target, int tauntLastTime)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        // 施法动画
        yield return new WaitForSeconds(castLastTime);
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalTaunt(performer.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        // The taunt state and counter go onto the performer, not the target.
        performer.showTauntState();
        Debug.Log(performer.name + " taunt " + target.name);
        performer._currentTauntState = SDConstants.TauntType.Taunt;
        performer.tauntStateLastTimes = tauntLastTime;

        // Unlike the other skills here, there is no skillLastTime wait before the end coroutine
        // starts.
        StartCoroutine(IEWaitForShortEnd(performer));
        
    }



    public override void EndSkill()
    {
        base.EndSkill();
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {

        // The flag starts true and becomes false if any remaining hero already has the Taunt
        // state.
        bool isLocalTauntRuning = true;
        foreach (SDBattleUnit unit in _apController._battleManager.remainingHeroUnits)
        {
            if (unit._currentTauntState == SDConstants.TauntType.Taunt)
            {
                isLocalTauntRuning = false;
                break;
            }
        }
        // 魔王前四关概率不发动local嘲讽
        if (PersistentSingleton<SDGameManager>.Instance.currentLevel % 10 < 4)
        {
            isLocalTauntRuning = false;
        }
        if (isLocalTauntRuning)
        {
            // When still allowed, the taunt is chosen only if the current action unit has more
            // than half its MaxHp. With MaxHp 100, 51 passes and 50 does not.
            var currentUnit = _apController._battleManager.currentActionUnit;
            if (currentUnit._hpController.CurrentHp > currentUnit._hpController.MaxHp/2)
            {
                return true;
            }
        }
        return false;
    }

}
