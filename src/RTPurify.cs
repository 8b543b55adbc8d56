/*
 * Casts a purify that may cleanse one target and then damages every enemy unit. StartSkill pays MP
 * and runs IEStartSkill, which casts, shows the skill camera and the purify effect, hides the
 * camera, and rolls checkIfPurify to decide whether to call PurifyStates on the target. After the
 * skillLastTime wait, it deals 80% of the performer's magic damage to each unit in allEnermyUnits,
 * then runs IEWaitForShortEnd. The boss check always returns false.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

//净化（牧师）
public class RTPurify : SDBasicSkillController
{
    public override void StartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        base.StartSkill(performer, target);

        if (isProcessing)
            return;
        isProcessing = true;

        isUsed = true;
        performer._mpController.consumeMp(ConsumeMpPerTime);

        StartCoroutine(IEStartSkill(performer, target));
    }




    public IEnumerator IEStartSkill(SDBattleUnit performer, SDBattleUnit target)
    {
        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_CAST, false);
        //cast wait for time
        yield return new WaitForSeconds(castLastTime);

        //bullet opening 
        performer._battleManager.gameManager.showSkillCameraEffect();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPurify(performer._battleManager.skilCastCenterPos.position);
        yield return new WaitForSeconds(effectLastTime);

        performer._battleManager.gameManager.hideSkillCameraEffect();
        //change anim
        performer.unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);

        // The cleanse is rolled separately from the damage, so a failed roll still lets the enemy
        // damage below happen.
        if(checkIfPurify(performer,target))
        {
            Debug.Log(performer.name + " purify " + target.name);
            target.PurifyStates();
        }
        
        //wait for skill ending
        yield return new WaitForSeconds(skillLastTime);

        // Here the enemy damage comes after the skillLastTime wait, while most other skills in
        // these files wait skillLastTime last.
        int damage = damageCaused(performer, target);

        Debug.Log(performer.name + " purify cause " + damage + " damage to all enemies");

        List<SDBattleUnit> units = performer._apController._battleManager.allEnermyUnits;
        for (int i = 0; i < units.Count; i++)
        {
            SDBattleUnit unit = units[i];
            // damageCaused in this class does not touch isCausedCriDmg, so each unit gets whatever
            // value that field already holds.
            unit._hpController.isCriDmg = isCausedCriDmg;
            unit._hpController.getDamaged(damage, true);
        }

        StartCoroutine(IEWaitForShortEnd(performer));
    }


    public override void EndSkill()
    {
        base.EndSkill();
    }

    public int damageCaused(SDBattleUnit performer, SDBattleUnit target)
    {
       
        // The damage is 0.8 times magic damage, rounded. Magic damage 25 gives 20, 3 gives
        // round(2.4) = 2, and a result of 0 is raised to 1.
        int damage = Mathf.RoundToInt(0.8f * performer.getUnitMGDamage());
        //至少为1
        if (damage <= 0)
        {
            damage = 1;
        }
        return damage;
    }


    public bool checkIfPurify(SDBattleUnit performer,SDBattleUnit target)
    {
        // Random.Range(0, 100) gives 0 to 99 and the test uses <=, so the chance is (level * 20 +
        // 1)% with a cap of 100%. Level 1 passes on 21 of 100 values, level 4 on 81, and level 5
        // or more always passes.
        if(UnityEngine.Random.Range(0,100) <=performer.getUnitLEVEL() * 20)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    








    //boss使用技能的条件
    public override bool isSkillMeetConditionToAutoRelease()
    {
        return false;
    }
}
