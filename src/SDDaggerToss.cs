/*
 * Throws three hits at randomly chosen remaining enemies, and one enemy may take more than one
 * hit. IEStartSkill picks three indices up front and counts the repeats per index. It plays one
 * effect per hit, 0.2 seconds apart, and waits the skill and move-back timings. It then damages
 * each distinct enemy once, scaled by the hits it took; the target argument plays no part.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SDDaggerToss : SDBasicSkillController
{
    public SDDaggerToss ()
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
        int remainEnemyCount = _apController._battleManager.remainingEnermyUnits.Count;
        // damageArr holds the three chosen enemy indices; damageNum holds how many of the three
        // throws share each index.
        int[] damageArr=new int[3];
        int[] damageNum = new int[3];
        // Random.Range with int arguments excludes the upper bound, so an index runs from 0 to
        // remainEnemyCount minus 1.
        damageArr[0] = Random.Range(0,remainEnemyCount);  //命中到的敌人序列
        damageArr[1] = Random.Range(0,remainEnemyCount);  //命中到的敌人序列
        damageArr[2] = Random.Range(0,remainEnemyCount);  //命中到的敌人序列
        // Each entry counts its own throw plus every other throw on the same index; indices [2, 2,
        // 0] give counts [2, 2, 1].
        damageNum [0] = 1;
        if (damageArr [1] == damageArr [0]) {
            damageNum [0]+=1;
        }
        if (damageArr [2] == damageArr [0]) {
            damageNum [0]+=1;
        }
        damageNum [1] = 1;
        if (damageArr [0] == damageArr [1]) {
            damageNum [1]+=1;
        }
        if (damageArr [2] == damageArr [1]) {
            damageNum [1]+=1;
        }
        damageNum [2] = 1;
        if (damageArr [0] == damageArr [2]) {
            damageNum [2]+=1;
        }
        if (damageArr [1] == damageArr [2]) {
            damageNum [2]+=1;
        }
        for (int i = 0; i < 3; i++) {
             
            if (_apController._battleManager.remainingEnermyUnits.Count != 0) {
                SDBattleUnit enemy = _apController._battleManager.remainingEnermyUnits [damageArr [i]];
                PersistentSingleton<SLEffectManager>.Instance.playCommonEffectNormalAttack (enemy.EffectPlayPos.position);
                yield return new WaitForSeconds (0.2f);
            }
        }
        yield return new WaitForSeconds(skillLastTime);
        performer.playMoveBackAnimation ();
        yield return new WaitForSeconds(moveTowardAndBackTime);

        // Repeated indices are skipped, so each enemy takes damage once with its full count. For
        // [2, 2, 0], throw 0 deals double damage to enemy 2, throw 1 is skipped, and throw 2 deals
        // single damage to enemy 0. A skipped throw also skips the 0.2 second wait.
        for (int i = 0; i < 3; i++) {
            if (i == 1) {
                if (damageArr [1] == damageArr [0]) {
                    continue;
                }
            } else if (i == 2) {
                if (damageArr [1] == damageArr [2]||damageArr[0]==damageArr[2]) {
                    continue;
                }
            }
            if (_apController._battleManager.remainingEnermyUnits.Count != 0) {

                SDBattleUnit enemy = _apController._battleManager.remainingEnermyUnits [damageArr [i]];
                int damage = damageCaused (performer, enemy)*damageNum[i];
                Debug.Log (performer.name + " cause " + damage + " damage to " + enemy.name);
                enemy._hpController.getDamaged (damage, true);
            }
            yield return new WaitForSeconds (0.2f);
        }
        StartCoroutine(IEWaitForEnd(performer));
    }

    public override void EndSkill ()
    {
        base.EndSkill ();
    }

    /// <summary>
    /// STR minus DEF, raised to 1 when non-positive, so every throw deals at least 1 before the
    /// hit-count multiplier.
    /// </summary>
    public int damageCaused(SDBattleUnit performer, SDBattleUnit target){
        int damage = performer.getUnitSTR () - target.getUnitDEF ();
        if (damage <= 0) {
            damage = 1;
        }
        return damage;
    }

    public override bool isSkillMeetConditionToAutoRelease ()
    {
        return true;
    }

}
