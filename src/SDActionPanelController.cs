/*
 * Builds and drives the battle skill bar. initActionPanel instantiates one skill prefab per name
 * at matching slot positions and collects the resulting skill controllers. The show and hide
 * methods then move the bar between the battle manager's show and hide anchors and fade it through
 * its CanvasGroup. Awake must run before initActionPanel, because it caches the panel transform
 * that new skills are parented to. On enemy turns the bar stays invisible and a skill is picked
 * automatically.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SDActionPanelController : MonoBehaviour
{
	private void Awake()
	{
		this.actionPanel = base.transform;
	}

	public void initActionPanel(List<string> skills)
	{
		for (int i = 0; i < skills.Count; i++)
		{
			// skillPos needs at least as many slots as there are skills; slot i positions skill i.
			this.addSkill (skills [i], this.skillPos [i]);
		}
		// Collected after instantiation so the new skills are included; the battle manager is
		// found on this object or its parents.
		this.skillGroups = this.actionPanel.GetComponentsInChildren<SDBasicSkillController> ();
		this._battleManager = base.GetComponentInParent<SDBattleManager> ();
	}

	public void showActionPanel()
	{
		this.actionPanel.position = this._battleManager.actionPanelPos.position;
		this.actionPanel.GetComponent<CanvasGroup> ().alpha = 0f;
		this.actionPanel.GetComponent<CanvasGroup> ().interactable = false;
		this.refreshSKillsState ();
		// Only hero turns fade the bar in and tap the default skill; on enemy turns it is placed
		// but stays transparent and non-interactive.
		if (this._battleManager.currentActionUnitTag == SDConstants.HERO_TAG)
		{
			this.actionPanel.GetComponent<CanvasGroup> ().DOFade (1f, this.showAndHideTime);
			this.actionPanel.GetComponent<CanvasGroup> ().interactable = true;
			this._defalutSkill.BtnTapped ();
		}
	}

	public void hideActionPanel()
	{
		if (this.actionPanel == null)
		{
			return;
		}
		this._battleManager.hideSkillDetail ();
		// Both branches fade out and move the bar away after showAndHideTime; the manual branch
		// first forces alpha to 1 so the fade starts from fully visible.
		if (PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle)
		{
			this.actionPanel.GetComponent<CanvasGroup> ().interactable = false;
			this.actionPanel.GetComponent<CanvasGroup> ().DOFade (0f, this.showAndHideTime);
			base.StartCoroutine (this.IEHideActionPanel ());
		}
		else
		{
			this.actionPanel.GetComponent<CanvasGroup> ().alpha = 1f;
			this.actionPanel.GetComponent<CanvasGroup> ().interactable = false;
			this.actionPanel.GetComponent<CanvasGroup> ().DOFade (0f, this.showAndHideTime);
			base.StartCoroutine (this.IEHideActionPanel ());
		}
	}

	public void hideEnemyActionPanel()
	{
		this.actionPanel.GetComponent<CanvasGroup> ().alpha = 0f;
		this.actionPanel.GetComponent<CanvasGroup> ().interactable = false;
		this.actionPanel.position = this._battleManager.actionPanelHidePos.position;
	}

	public IEnumerator IEHideActionPanel()
	{
		// Waiting for the fade to finish before moving keeps the fade visible at the show
		// position.
		yield return new WaitForSeconds (this.showAndHideTime);
		this.actionPanel.position = this._battleManager.actionPanelHidePos.position;
		yield break;
	}

	public void refreshSKillsState()
	{
		this.activeSign.gameObject.SetActive (false);
		// For enemies, the auto-picked skill also becomes the default, so the next line leaves
		// current equal to default on every turn; for heroes, current is simply reset to the
		// default.
		if (this._battleManager.currentActionUnitTag == SDConstants.ENERMY_TAG)
		{
			if (this.skillGroups != null)
			{
				this.chooseASkillFromSkillGroup ();
			}
			this._defalutSkill = this._currentSkill;
		}
		this._currentSkill = this._defalutSkill;
		this._battleManager.showKnightSkillTarget (false);
		// Calls refreshBtnState on every component of this object and its children, so each skill
		// button updates itself.
		base.BroadcastMessage ("refreshBtnState");
	}

	public void DeactiveAllBtn()
	{
		base.BroadcastMessage ("DeactiveBtn");
	}

	public void chooseASkillFromSkillGroup()
	{
		// The first controller is the fallback; the first later one that is both available and
		// meets its auto-release rule wins. For example, if an area lightning skill is second and
		// three enemies remain, it is chosen whenever it is available.
		this._currentSkill = this.skillGroups [0];
		for (int i = 1; i < this.skillGroups.Length; i++)
		{
			SDBasicSkillController sdbasicSkillController = this.skillGroups [i];
			if (sdbasicSkillController.isSkillAvailable () && sdbasicSkillController.isSkillMeetConditionToAutoRelease ())
			{
				this._currentSkill = sdbasicSkillController;
				break;
			}
		}
	}

	public void addSkill(string skill, Transform trans)
	{
		// Each name maps to a fixed index into allSkillsPrefab, so the prefab order must follow
		// this list; an unknown name keeps index 0.
		int index = 0;
		if (skill == "Taunt")
		{
			index = 0;
		}
		else if (skill == "Block")
		{
			index = 1;
		}
		else if (skill == "Slash")
		{
			index = 2;
		}
		else if (skill == "Fireball")
		{
			index = 3;
		}
		else if (skill == "Storm")
		{
			index = 4;
		}
		else if (skill == "EnergyBlast")
		{
			index = 5;
		}
		else if (skill == "Heal")
		{
			index = 6;
		}
		else if (skill == "Purify")
		{
			index = 7;
		}
		else if (skill == "GroupHeal")
		{
			index = 8;
		}
		else if (skill == "AOEArrow")
		{
			index = 9;
		}
		else if (skill == "Shoot")
		{
			index = 10;
		}
		else if (skill == "FireArrow")
		{
			index = 11;
		}
		else if (skill == "Bless")
		{
			index = 12;
		}
		else if (skill == "Shield")
		{
			index = 13;
		}
		else if (skill == "Punish")
		{
			index = 14;
		}
		else if (skill == "Sneak")
		{
			index = 15;
		}
		else if (skill == "Hide")
		{
			index = 16;
		}
		else if (skill == "Poison")
		{
			index = 17;
		}
		else if (skill == "Drunk")
		{
			index = 18;
		}
		else if (skill == "Duel")
		{
			index = 19;
		}
		else if (skill == "Bullshit")
		{
			index = 20;
		}
		else if (skill == "Protect")
		{
			index = 21;
		}
		else if (skill == "Cure")
		{
			index = 22;
		}
		else if (skill == "Sleep")
		{
			index = 23;
		}
		else if (skill == "HeavenSword")
		{
			index = 24;
		}
		else if (skill == "Immortality")
		{
			index = 25;
		}
		else if (skill == "Revive")
		{
			index = 26;
		}
		Transform transform = UnityEngine.Object.Instantiate<Transform> (this.allSkillsPrefab [index]);
		// Setting parent keeps the world transform, so the scale is reset and the local position
		// copied from the slot afterwards.
		transform.parent = this.actionPanel;
		transform.localScale = Vector3.one;
		transform.localPosition = trans.localPosition;
	}

	public Transform activeSign;

	public SDBasicSkillController _currentSkill;

	public SDBasicSkillController _defalutSkill;

	public SDBasicSkillController[] skillGroups;

	private Transform actionPanel;

	public SDBattleManager _battleManager;

	public Transform[] skillPos;

	public Transform[] allSkillsPrefab;

	private float showAndHideTime = 0.01f;
}
