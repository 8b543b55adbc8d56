/*
 * Area arrow skill: it spends the caster's MP, plays a cast animation and a centred effect under a
 * camera effect, then deals one rolled damage value to every unit in the battle manager's enemy
 * list. StartSkill guards against re-entry and starts the IEStartSkill coroutine, which ends
 * through the base class's IEWaitForEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RTAOEArrow : SDBasicSkillController
{

	public override void StartSkill(SDBattleUnit performer,SDBattleUnit target){

		base.StartSkill(performer, target);


		// base.StartSkill runs before this guard, but MP is spent only when no cast is already in
		// progress. isProcessing is raised before the coroutine starts, so a second call during
		// the cast returns here.
		if (isProcessing)
		{
			return;
		}


		isProcessing = true;
		isUsed = true;

		performer._mpController.consumeMp (ConsumeMpPerTime);
		StartCoroutine (IEStartSkill (performer, target));
	}

	public IEnumerator IEStartSkill(SDBattleUnit performer,SDBattleUnit target){

		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);

		yield return new WaitForSeconds (castLastTime);
		//effect show
		performer._battleManager.gameManager.showSkillCameraEffect();

		PersistentSingleton<SLEffectManager> .Instance .playCommonEffectAOEArrow(performer._battleManager.skilCastCenterPos.position);

		yield return new WaitForSeconds (effectLastTime);
		performer._battleManager.gameManager.hideSkillCameraEffect();
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		// Damage is rolled once, and the same value and crit flag hit every enemy.
		int damage = damageCaused (performer, target);
		Debug.Log (performer.name + " aoe arrow cause " + damage + " damage to all enemies");

		List<SDBattleUnit> units = performer._apController._battleManager.allEnermyUnits;
		for (int i = 0; i < units.Count; i++) {
			SDBattleUnit curUnit = units [i];
			// The crit flag is set on each unit before getDamaged is called on it.
			curUnit._hpController.isCriDmg = isCausedCriDmg;
			curUnit._hpController.getDamaged (damage,true);
		}

		StartCoroutine (IEWaitForEnd (performer));
	}

	public override void EndSkill(){
		base.EndSkill ();
	}

	public int damageCaused(SDBattleUnit performer,SDBattleUnit target){
		int dmgVal = performer.getUnitSTR ();

		isCausedCriDmg = false;
		// Random.Range with int arguments returns 0 to 99, so a CRI of 100 or more always crits
		// and a CRI of 0 never does. Example: STR 40 with CRIDmg 50 gives 40 / 100 * 150 = 60,
		// which halves to 30.
		if (Random.Range (0, 100) < performer.getUnitCRI ()) {
			isCausedCriDmg = true;
			dmgVal = Mathf.RoundToInt (dmgVal / 100f * (100 + performer.getUnitCRIDmg ()));
		}

		int finalDmgVal = Mathf.RoundToInt (0.5f * dmgVal);

		// The result has a floor of 1. For example, STR 1 halves to 0.5, which Mathf.RoundToInt
		// rounds to the even value 0.
		if (finalDmgVal <= 0) {
			finalDmgVal = 1;
		}

		return finalDmgVal;
	}

	public override bool isSkillMeetConditionToAutoRelease ()
	{
		// Auto-release needs three or more remaining enemies.
		if (_apController._battleManager.remainingEnermyUnits.Count > 2) {
			return true;
		}
		return false;
	}
}
