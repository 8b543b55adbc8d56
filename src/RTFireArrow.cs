/*
 * Physical attack on every enemy in allEnermyUnits. StartSkill spends MP. IEStartSkill plays the
 * cast, camera and fire-arrow effects at the cast center, then computes one damage value with a
 * single crit roll. It applies that value and crit flag to each unit, waits skillLastTime and ends
 * through IEWaitForEnd. damageCaused receives the target but does not read it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTFireArrow : SDBasicSkillController
{

    public RTFireArrow()
    {
        
    }

    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;

        performer._mpController.consumeMp(ConsumeMpPerTime);
        StartCoroutine(IEStartSkill(performer, target));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        performer._battleManager.gameManager.showSkillCameraEffect();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectFireArrow(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer._battleManager.gameManager.hideSkillCameraEffect();

        int damage = damageCaused(performer, target);

        Debug.Log(performer.name + " fire arrow cause " + damage + " damage to all enemies");
        // Uses the full enemy list, not remainingEnermyUnits as the other enemy-wide skills do.
        List<SDBattleUnit> units = performer._apController._battleManager.allEnermyUnits;
        for (int i = 0; i < units.Count; i++)
        {
            SDBattleUnit battleUnit = units[i];
            // One crit roll covers all: either every enemy shows crit damage or none does.
            battleUnit._hpController.isCriDmg = isCausedCriDmg;
            battleUnit._hpController.getDamaged(damage,true);
        }

        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public int damageCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        int damage = performer.getUnitSTR();

        isCausedCriDmg = false;
        // A crit with STR 40 and CRIDmg 50 gives 40 / 100 * 150 = 60.
        if (Random.Range(0, 100) < performer.getUnitCRI())
        {
            isCausedCriDmg = true;
            damage = Mathf.RoundToInt((float)damage / 100 * (100 + performer.getUnitCRIDmg()));
        }

        // Multiplying by 1.0 and rounding leaves the value unchanged. Only the minimum of 1 below
        // affects the result.
        damage = Mathf.RoundToInt(1.0f * damage);
        if (damage <= 0)
        {
            damage = 1;
        }

        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Always false, so this skill never passes the auto-release condition.
        return false;
    }
}
