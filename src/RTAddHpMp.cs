/*
 * Restore skill that adds HP and/or MP to a target after a cast animation and an effect.
 * StartSkill pays MP and passes 0 for HP and half the caster's STR as the MP amount.
 * PotionStartSkill passes HP and MP amounts given by its caller and spends no MP. Both share the
 * re-entry guard on isProcessing.
 */
using UnityEngine;
using System.Collections;

public class RTAddHpMp : SDBasicSkillController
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


		int healHpVal = performer.getUnitSTR() / 2;

		StartCoroutine (IEStartSkill (performer, target, 0, healHpVal));
	}

	public  void PotionStartSkill(SDBattleUnit performer,SDBattleUnit target, int healHpVal, int healMpVal){

		base.StartSkill(performer, target);

		if (isProcessing)
		{
			return;
		}

		isProcessing = true;
		isUsed = true;


		StartCoroutine (IEStartSkill (performer, target, healHpVal, healMpVal));

	}

	public IEnumerator IEStartSkill(SDBattleUnit performer,SDBattleUnit target, int healHpVal, int healMpVal){
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_CAST, false);

		yield return new WaitForSeconds (castLastTime);

		// The add-MP effect plays only for a pure MP restore. Any other mix, including both
		// amounts at zero, plays the heal effect.
		if (healHpVal == 0 && healMpVal != 0) {
			PersistentSingleton<SLEffectManager> .Instance .playCommonEffectLocalAddMp(target.EffectPlayPos.position);
		} else {
			PersistentSingleton<SLEffectManager> .Instance .playCommonEffectLocalHeal(target.EffectPlayPos.position);
		}
		yield return new WaitForSeconds (effectLastTime);
		performer.unit_character_model._currentCharacterModel.changeModelAnim (SDConstants.AnimName_IDLE, true);
		Debug.Log (performer.name + " cause hpAdd " + healHpVal + "and mpAdd" + healMpVal + " to " + target.name);

		// Zero or negative amounts are skipped, so passing 0 switches either part off.
		if (healHpVal > 0) {
			target._hpController.addHp (healHpVal);
		}

		if (healMpVal > 0) {
			target._mpController.addMp (healMpVal);	
		}

		StartCoroutine (IEWaitForShortEnd (performer));
	}

	public override void EndSkill(){
		base.EndSkill ();
	}

	public int healValCaused(SDBattleUnit performer,SDBattleUnit target){
		// Example: MaxHp 200 and caster level 2 give 200 / 100 * 40 = 80.
		int healValLastTime = Mathf.RoundToInt(target._hpController.MaxHp / 100f * (30 + 5 * performer.getUnitLEVEL()));

		return healValLastTime;
	}

	public override bool isSkillMeetConditionToAutoRelease ()
	{
		// The auto-battle target is the first remaining hero, in list order, whose MP is below 4.
		foreach (SDBattleUnit unit in _apController._battleManager.remainingHeroUnits) {
			if (unit._mpController.CurrentMp < 4) {
				_autoBattleTarget = unit;
				return true;
			}
		}

		return false;
	}
}
