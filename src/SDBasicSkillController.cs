using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every battle skill. A skill sits under a unit's action panel (heroes: instantiated by
/// SDActionPanelController.addSkill; enemies: placed on the prefab) or on the potion object.
/// StartSkill ends the waiting for input; the subclass plays the skill and then runs
/// IEWaitForEnd/IEWaitForShortEnd, which hands the turn on.
/// </summary>
public abstract class SDBasicSkillController : MonoBehaviour
{
	public SDActionPanelController _apController;

	/// <summary>
	/// Tag of the units the skill is aimed at, seen from the caster: an enemy's attack aims at
	/// SDConstants.HERO_TAG.
	/// </summary>
	public string TargetTag = SDConstants.ENERMY_TAG;
	public bool showDieTarget = false;	//manual choice offers dead heroes too (revive)
	public int ConsumeMpPerTime = 0;

	public float castLastTime = 0.5f;
	public float effectLastTime = 0.5f;
	public float skillLastTime = 0.3f;
	public float moveTowardAndBackTime = 0.3f;
	public float hitTime = 0.1f;
	public float bulletLastTime = 0.3f;
	public Transform bullet;

	public bool isProcessing = false;
	public bool isUsed = false;
	public bool isCausedCriDmg = false;
	public SDBattleUnit _autoBattleTarget;

	private float END_WAIT_TIME = 0.3f;
	private float SHORT_END_WAIT_TIME = 0.1f;

	public virtual void StartSkill(SDBattleUnit performer, SDBattleUnit target)
	{
		if (_apController == null)
		{
			_apController = performer._apController;
		}
		if (isProcessing)
		{
			return;
		}
		SDBattleManager bm = performer._battleManager;
		bm.isWaitingPlayerAction = false;
		bm.potionButton.gameObject.SetActive(false);
		bm.cancelButton.gameObject.SetActive(false);
		performer._apController.hideActionPanel();
	}

	public virtual void EndSkill()
	{
		isProcessing = false;
		_autoBattleTarget = null;
	}

	public virtual bool isSkillAvailable()
	{
		if (PersistentSingleton<SDGameManager>.Instance.DEBUG_NOT_CONSUME_MP)
		{
			return true;
		}
		SDBattleUnit owner = GetComponentInParent<SDBattleUnit>();
		return owner == null || owner._mpController.CurrentMp >= ConsumeMpPerTime;
	}

	public virtual bool isSkillMeetConditionToAutoRelease()
	{
		return true;
	}

	public bool ifMeetProbability(float probability)
	{
		return UnityEngine.Random.Range(0f, 1f) < probability;
	}

	public void setUnused()
	{
		isUsed = false;
	}

	public IEnumerator IEWaitForEnd(SDBattleUnit performer)
	{
		yield return new WaitForSeconds(END_WAIT_TIME);
		EndSkill();
		performer.finishAction();
	}

	public IEnumerator IEWaitForShortEnd(SDBattleUnit performer)
	{
		yield return new WaitForSeconds(SHORT_END_WAIT_TIME);
		EndSkill();
		performer.finishAction();
	}

	/// <summary>
	/// Skill button: picks this skill for the hero's turn and marks its possible targets. A skill
	/// other than the default one needs enough MP.
	/// </summary>
	public void BtnTapped()
	{
		SDBattleManager bm = _apController._battleManager;
		if (this != _apController._defalutSkill && !isSkillAvailable())
		{
			SLPopoutController.CreatePopoutMessage(SDGameManager.T("MpNotEnough"), 901, null);
			return;
		}
		_apController._currentSkill = this;
		bm.currentSkill = this;
		if (_apController.activeSign)
		{
			_apController.activeSign.gameObject.SetActive(true);
			_apController.activeSign.position = transform.position;
		}
		bm.showKnightSkillTarget(showDieTarget);
		bm.showSkillDetail(getSkillIndex(), ConsumeMpPerTime);
	}

	/// <summary>
	/// The SDConstants.SkillIndex named like the class without "RT" (RTSlash → Slash), or -1.
	/// </summary>
	public int getSkillIndex()
	{
		string skillName = GetType().Name;
		if (skillName.StartsWith("RT"))
		{
			skillName = skillName.Substring(2);
		}
		SDConstants.SkillIndex index;
		if (Enum.TryParse(skillName, out index))
		{
			return (int)index;
		}
		return -1;
	}

	//BroadcastMessage receivers of SDActionPanelController
	public void refreshBtnState()
	{
		Button btn = GetComponent<Button>();
		if (btn)
		{
			btn.interactable = this == _apController._defalutSkill || isSkillAvailable();
		}
	}

	public void DeactiveBtn()
	{
		Button btn = GetComponent<Button>();
		if (btn)
		{
			btn.interactable = false;
		}
	}
}
