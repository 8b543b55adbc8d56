/*
 * Strength buff skill: after a cast animation and a bless effect at the target, it marks the
 * target as Rage, raises its STR by a given amount and sets the rage duration. StartSkill pays MP
 * and uses a duration of 3. PotionStartSkill takes the amount and duration from its caller and
 * spends no MP.
 */
using UnityEngine;
using System.Collections;

public class RTAddStr : SDBasicSkillController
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


		// Example: originalSTR 50 gives 50 / 100 * 120 = 60. IEStartSkill adds this to the current
		// STR, so 50 becomes 110.
		int strVal = Mathf.RoundToInt (target.originalSTR / 100f * 120);
		int mgDmgVal = Mathf.RoundToInt (target.originalMgDamage / 100f * 120);
		int strLastTime = 3;

		StartCoroutine (IEStartSkill (performer, target, strVal, strLastTime));
	}

	public  void PotionStartSkill(SDBattleUnit performer,SDBattleUnit target,int str,int strLastTime){

		base.StartSkill(performer, target);


		if (isProcessing)
		{
			return;
		}

		isProcessing = true;
		isUsed = true;


		StartCoroutine (IEStartSkill (performer, target, str, strLastTime));
	
	}

	public IEnumerator IEStartSkill(SDBattleUnit performer,SDBattleUnit target,int str,int strLastTime){
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);

		yield return new WaitForSeconds (castLastTime);
		//effect show
		PersistentSingleton<SLEffectManager> .Instance .playCommonEffectLocalBless(target.EffectPlayPos.position);

		yield return new WaitForSeconds (effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		target.showRageState ();
		Debug.Log (performer.name + " add str to " + target.name);

		target._currentRageState = SDConstants.RageType.Rage;
		// This adds to the current STR rather than setting it, so repeated casts stack.
		target.setUnitSTR (target.getUnitSTR()+str);
		target.rageStateLastTimes = strLastTime;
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
