/*
 * Makes the performer sacrifice itself to poison every enemy unit. StartSkill pays MP and sets
 * poison damage 10, with a duration of the performer's level minus one. PotionStartSkill takes
 * both values from the caller and passes a null target to the base. The coroutine casts, shows the
 * skill camera and a poison effect at the battle's cast centre, deals the performer 99999999
 * damage, poisons each enemy that is not immune and ends through IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//自杀同归于尽（巫医）
public class RTKillSelfPoisonAll : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        // The poison damage per turn is a fixed 10, and only the duration depends on the
        // performer.
        int damage = 10;
        //持续时间
        int damageLastTime = performer.getUnitLEVEL() - 1;;

        // The duration is level minus one, so level 1 gives 0 turns and level 4 gives 3.
        StartCoroutine(IEStartSkill(performer, damage, damageLastTime));
    }

    public void PotionStartSkill(SDBattleUnit performer,  int damage, int damageLastTime)
    {
        base.StartSkill(performer, null);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;

        StartCoroutine(IEStartSkill(performer, damage, damageLastTime));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, int damage, int damageLastTime)
    {
        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime);
        //技能镜头特效
        performer._battleManager.gameManager.showSkillCameraEffect();
        //bullet opening 
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPoison(performer._battleManager.skilCastCenterPos.position);
        //wait for skill animation over

        yield return new WaitForSeconds(effectLastTime);

        // The camera effect is hidden before the performer takes its own hit, and enemies are
        // poisoned only after that.
        performer._battleManager.gameManager.hideSkillCameraEffect();
        //hp_controller getDamaged
        performer._hpController.getDamaged(99999999, false);


        Debug.Log(performer.name + " poison to all.");
        // This loops over allEnermyUnits, not a remaining-units list. An immune unit is not
        // poisoned; it takes a 0-damage getDamaged call instead.
        foreach (SDBattleUnit unit in performer._apController._battleManager.allEnermyUnits)
        {
            if (!unit.immuneNegtiveEffect)
            {
                // The poison state, damage and duration are assigned, not added, so any earlier
                // poison on the unit is replaced.
                unit._currentHealthState = SDConstants.HealthType.Poisoning;
                unit.setPoisonDamage(damage);
                unit.healthStateLastTimes = damageLastTime;
                unit.showUnhealthState();
            }
            else
            {
                unit._hpController.getDamaged(0, true);
            }
        }

        //wait for skill ending
        yield return new WaitForSeconds(skillLastTime);

        StartCoroutine(IEWaitForEnd(performer));
    }


    public override void EndSkill()
    {
        base.EndSkill();
    }

    //boss使用技能的条件
    public override bool isSkillMeetConditionToAutoRelease()
    {

        return false;
    }
}
