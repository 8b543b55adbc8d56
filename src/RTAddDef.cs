/*
 * Defense buff skill: after a cast animation and a block effect at the target, it puts the target
 * in the Defense state, sets its DEF to a given value and gives the state a given duration.
 * StartSkill pays MP and derives the value from the caster's level. PotionStartSkill takes the
 * value and duration from its caller and spends no MP.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RTAddDef : SDBasicSkillController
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

		// Example: originalDEF 50 at level 3 gives 50 / 100 * 130 = 65. The target's DEF is later
		// set to this value, not increased by it.
		int defVal = Mathf.RoundToInt (performer.originalDEF / 100f * (100 + 10 * performer.getUnitLEVEL ()));
		int defLastTime = 3;

		StartCoroutine (IEStartSkill (performer, target, defVal, defLastTime));

	}


	public  void PotionStartSkill(SDBattleUnit performer,SDBattleUnit target,int def,int defLastTime){

		base.StartSkill(performer, target);

		if (isProcessing)
		{
			return;
		}


		isProcessing = true;
		isUsed = true;


		StartCoroutine (IEStartSkill (performer, target, def, defLastTime));

	}

	public IEnumerator IEStartSkill(SDBattleUnit performer,SDBattleUnit target,int def,int defLastTime){
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);

		yield return new WaitForSeconds (castLastTime);
		//effect show

		PersistentSingleton<SLEffectManager> .Instance .playCommonEffectLocalBlock(target.EffectPlayPos.position);
		yield return new WaitForSeconds (effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		target.showShield ();
		Debug.Log (performer.name + " add def to " + target.name);

		target._currentDefenseState = SDConstants.DefenseType.Defense;
		target.setUnitDEF (def);
		target.defenseStateLastTimes = defLastTime;
		StartCoroutine (IEWaitForShortEnd (performer));
	}

	public override void EndSkill(){
		base.EndSkill ();
	}

	public override bool isSkillMeetConditionToAutoRelease ()
	{
		return false;
	}
}
