/*
 * Magic storm that hits every enemy for the same damage. StartSkill spends MP and computes the
 * damage from the performer's MG damage. PotionStartSkill takes the damage directly, with no MP
 * cost and a null target. The coroutine shows a skill camera effect and a lightning effect at the
 * cast center. It hides the camera effect after effectLastTime, then damages each unit in the
 * battle manager's allEnermyUnits list. Auto release depends only on how many enemies remain.
 */
using System.Collections.Generic;
using UnityEngine;


public class RTStorm : SDBasicSkillController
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
        var damage = damageCaused(performer, target);
        StartCoroutine(IEStartSkill(performer, damage));
    }

    public void PotionStartSkill(SDBattleUnit performer, int damage)
    {
        // No target is needed because IEStartSkill takes only the performer and a damage value.
        base.StartSkill(performer, null);
        if (isProcessing)
        {
            return;
        }
        isProcessing = true;
        // 技能冷却开始
        isUsed = true;
        StartCoroutine(IEStartSkill(performer, damage));
    }

    public System.Collections.IEnumerator IEStartSkill (SDBattleUnit performer, int damage)
    {
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        // 施法动画
        yield return new WaitForSeconds(castLastTime);
        // The camera effect spans exactly the effectLastTime wait and is hidden before any damage
        // is applied.
        performer._battleManager.gameManager.showSkillCameraEffect();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectLightning (performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);

        performer._battleManager.gameManager.hideSkillCameraEffect();
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
        Debug.Log(performer.name + " storm cause " + damage + " damage to all enemies");
        // The list is reached through the performer's _apController and is allEnermyUnits, not
        // remainingEnermyUnits. Every entry receives the same damage, without crits or defense.
        List<SDBattleUnit> units = performer._apController._battleManager.allEnermyUnits;
        for (int i = 0; i < units.Count; i ++)
        {
            var unit = units[i];
            unit._hpController.getDamaged(damage, true);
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
        // Example: MG damage 10 gives 7.5, which Mathf.RoundToInt rounds to the even value 8. MG
        // damage 1 gives 0.75, which rounds to 1. A result of 0 or below is raised to 1.
        var damage = Mathf.RoundToInt(0.75f * performer.getUnitMGDamage());
        if (damage <= 0) {
            damage = 1;
        }
        return damage;

    }

    public override bool isSkillMeetConditionToAutoRelease()
    {
        // This is deterministic: it is true when 3 or more enemies remain. It reads this
        // controller's own _apController, not a performer's.
        if (_apController._battleManager.remainingEnermyUnits.Count > 2)
        {
            return true;
        }
        return false;
    }

}
