/*
 * Deals magic-based damage to one target. StartSkill spends MP and fixes the damage through
 * damageCaused before the coroutine starts. PotionStartSkill takes a ready damage value and spends
 * no MP. IEStartSkill plays the cast, camera and lightning effects on the target, applies the
 * damage, waits skillLastTime and ends through IEWaitForEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTBoom : SDBasicSkillController
{

    public RTBoom()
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
        // Damage is fixed here, at start, so stat changes during the animation do not alter it.
        int damage = damageCaused(performer, target);
        StartCoroutine(IEStartSkill(performer, target,damage));
    }

    public void PotionStartSkill(SDBattleUnit performer, SDBattleUnit target, int damage)
    {
        // The potion path hands null to the base class as the target, while the real target still
        // goes on to the coroutine.
        base.StartSkill(performer, null);

        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        isUsed = true;

        StartCoroutine(IEStartSkill(performer, target, damage));
    }

    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target, int damage)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        yield return new WaitForSeconds(castLastTime);
        performer._battleManager.gameManager.showSkillCameraEffect();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLocalLightning(target.EffectPlayPos.position);
        yield return new WaitForSeconds(effectLastTime);
        performer._battleManager.gameManager.hideSkillCameraEffect();
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        Debug.Log(performer.name + " potion cause " + damage + " damage to " + target.name);

        target._hpController.getDamaged(damage, true);
        yield return new WaitForSeconds(skillLastTime);
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill()
    {
        base.EndSkill();
    }

    public int damageCaused(SDBattleUnit performer, SDBattleUnit target)
    {
        // 75 percent of magic damage, rounded. MG 13 gives 9.75, which rounds to 10. Any result at
        // or below 0 is raised to 1, so a hit deals at least 1.
        int damage = Mathf.RoundToInt(0.75f * performer.getUnitMGDamage());
        if (damage <= 0)
        {
            damage = 1;
        }
        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // Passes only when more than two enemies remain: 3 remaining returns true, 2 returns
        // false.
        if (_apController._battleManager.remainingEnermyUnits.Count > 2)
        {
            return true;
        }
        return false;
    }
}
