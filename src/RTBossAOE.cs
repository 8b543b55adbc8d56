/*
 * Boss attack that hits every hero. StartSkill computes one damage value from the performer's STR,
 * spends no MP, and starts IEStartSkill. That coroutine plays the cast, camera and lightning
 * effects at the cast center, damages each hero in turn with a 0.1 second gap, waits skillLastTime
 * and ends through IEWaitForEnd. Blindness on the boss can cancel the whole attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBossAOE : SDBasicSkillController
{

    public RTBossAOE()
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

        int damage = damageCaused(performer, target);
        StartCoroutine(IEStartSkill(performer, damage));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, int damage)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        performer._battleManager.gameManager.showSkillCameraEffect();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLightning(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer._battleManager.gameManager.hideSkillCameraEffect();
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        Debug.Log(performer.name + " Boss AOE cause " + damage + " damage to all heroes");

        // Uses allHeroUnits, not a remaining-heroes list, so every entry in that list takes the
        // same damage value.
        List<SDBattleUnit> units = performer._apController._battleManager.allHeroUnits;
        for (int i = 0; i < units.Count; i++)
        {
            SDBattleUnit battleUnit = units[i];
            battleUnit._hpController.getDamaged(damage, true);
            yield return new WaitForSeconds(0.1f);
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
        // 80 percent of STR: STR 20 gives 16. Values at or below 0 become 1.
        int damage = Mathf.RoundToInt(0.8f * performer.getUnitSTR());
        if (damage <= 0)
        {
            damage = 1;
        }

        // Blindness rolls once for the whole attack. With blindDegree 30 there is a 0.3 chance
        // that every hero takes 0. This check runs after the minimum of 1, so 0 can still result.
        if (performer._currentBlindState == SDConstants.BlindType.Blind && ifMeetProbability(performer.blindDegree / 100f))
        {
            damage = 0;
        }

        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // A coin flip: half of the checks allow auto release.
        return ifMeetProbability(0.5f);
    }
}
