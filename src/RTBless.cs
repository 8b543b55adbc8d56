/*
 * Party-wide rage skill: after a cast animation and a centred bless effect, every remaining hero
 * enters the Rage state for a given duration, with STR and magic damage set to 120% of their
 * original values. StartSkill pays MP and uses a duration of 3. PotionStartSkill takes the
 * duration from its caller and spends no MP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RTBless : SDBasicSkillController
{

	public override void StartSkill(SDBattleUnit performer,SDBattleUnit target){

		base.StartSkill(performer, target);


		if (isProcessing)
		{
			return;
		}

		isProcessing = true;
		isUsed = true;

		performer._mpController.consumeMp (ConsumeMpPerTime);


		int strLastTime = 3;

		StartCoroutine (IEStartSkill (performer, target, strLastTime));
	}

	public  void PotionStartSkill(SDBattleUnit performer,SDBattleUnit target, int strLastTime){

		base.StartSkill(performer, target);

		if (isProcessing)
		{
			return;
		}


		isProcessing = true;
		isUsed = true;

		StartCoroutine (IEStartSkill (performer, target, strLastTime));

	}

	public IEnumerator IEStartSkill(SDBattleUnit performer,SDBattleUnit target,int strLastTime){
		
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);

		yield return new WaitForSeconds (castLastTime);
		//effect show
		PersistentSingleton<SLEffectManager> .Instance .playCommonEffectBless(performer._battleManager.skilCastCenterPos.position);

		yield return new WaitForSeconds (effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		// All rage visuals are shown before any stats change.
		foreach (SDBattleUnit unit in performer._apController._battleManager.remainingHeroUnits) {
			unit.showRageState ();
		}
		Debug.Log (performer.name + " create a bless to all knights");

		foreach (SDBattleUnit unit in performer._apController._battleManager.remainingHeroUnits) {
			unit._currentRageState = SDConstants.RageType.Rage;
			// Values are set from the original stats, not added, so recasting does not stack: an
			// originalSTR of 50 always yields 60.
			int strVal = Mathf.RoundToInt (unit.originalSTR / 100f * 120);
			int mgDmgVal = Mathf.RoundToInt (unit.originalMgDamage / 100f * 120);
			unit.setUnitSTR (strVal);
			unit.setUnitMGDamage (mgDmgVal );
			unit.rageStateLastTimes = strLastTime;
		}


		StartCoroutine (IEWaitForShortEnd (performer));
	}

	public override void EndSkill(){
		base.EndSkill ();
	}

	public override bool isSkillMeetConditionToAutoRelease ()
	{

		bool canCast = true;
		// Auto-release is ruled out while any remaining hero is already in Rage. Otherwise the
		// decision is handed to ifMeetProbability with 0.4.
		foreach (SDBattleUnit unit in _apController._battleManager.remainingHeroUnits) {
			if (unit._currentRageState == SDConstants.RageType.Rage) {
				canCast = false;
				break;
			}
		}

		if (canCast) {
			return  ifMeetProbability (0.4f);
		}
		return canCast;
	}
}
