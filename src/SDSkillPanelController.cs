/*
 * Shows the icons of a hero's skills and opens the detail panel for them. initSkillPanel hides
 * every icon and clears the id and name arrays. addSkill then maps each skill name to its
 * SDConstants.SkillIndex value, stores it and shows the matching icon. showSkillsDetailPanel hands
 * the stored ids, names and hero to SDSkillDetailController.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SDSkillPanelController : MonoBehaviour {


	public Image[] skillImgs;
	public string[] skillNames;
	public int[] skillIds;

	public Sprite[] allSkillsSprites;
	public SDSkillDetailController skillDetailController;

	/// <summary>
	/// Hero from the last initSkillPanel call, reused when the detail panel is opened.
	/// </summary>
	public SDBasicProperty _hero;

	void Start () {
		
	}

	public void initSkillPanel(List<string> skills,SDBasicProperty hero){
		_hero = hero;
		foreach (Image p in skillImgs) {
			p.sprite = Resources.Load<Sprite> ("Sprites/empty");
			p.gameObject.SetActive (false);
		}

		for (int i = 0; i < skillIds.Length; ++i) {
			// -1 marks an empty slot, which the detail controller skips because it is negative.
			skillIds [i] = -1;
		}

		for (int i = 0; i < skillNames.Length; ++i) {
			skillNames [i] = string.Empty;
		}
		// skills.Count must not exceed the lengths of skillImgs, skillIds and skillNames, because
		// each entry writes to the same index in all three.
		for (int i = 0; i < skills.Count; ++i) {
			addSkill (i, skills [i],hero);
		}
	}

	public void addSkill(int skillIndex,string skill,SDBasicProperty hero){
		// Any name not matched below keeps this Taunt value, so an unknown skill shows the Taunt
		// icon.
		int skillId = (int)SDConstants.SkillIndex.Taunt;
		if (skill == "Taunt") {
			skillId = (int)SDConstants.SkillIndex.Taunt;
		} else if (skill == "Block") {
			skillId = (int)SDConstants.SkillIndex.Block;
		} else if (skill == "Slash") {
			skillId = (int)SDConstants.SkillIndex.Slash;
		} else if (skill == "Fireball"){
			skillId = (int)SDConstants.SkillIndex.Fireball;
		} else if (skill == "Storm"){
			skillId = (int)SDConstants.SkillIndex.Storm;
		} else if (skill == "EnergyBlast") {
			skillId = (int)SDConstants.SkillIndex.EnergyBlast;
		} else if (skill == "Heal") {
			skillId = (int)SDConstants.SkillIndex.Heal;
		} else if (skill == "Purify") {
			skillId = (int)SDConstants.SkillIndex.Purify;
		} else if (skill == "GroupHeal"){
			skillId = (int)SDConstants.SkillIndex.GroupHeal;
		} else if (skill == "AOEArrow"){
			skillId = (int)SDConstants.SkillIndex.AOEArrow;
		} else if (skill == "Shoot"){
			skillId = (int)SDConstants.SkillIndex.Shoot;
		} else if (skill == "FireArrow"){
			skillId = (int)SDConstants.SkillIndex.FireArrow;
		} else if (skill == "Bless") {
			skillId = (int)SDConstants.SkillIndex.Bless;
		}else if (skill == "Shield"){
			skillId = (int)SDConstants.SkillIndex.Shield;
		} else if (skill == "Punish") {
			skillId = (int)SDConstants.SkillIndex.Punish;
		} else if (skill == "Sneak"){
			skillId = (int)SDConstants.SkillIndex.Sneak;
		} else if (skill == "Hide"){
			skillId = (int)SDConstants.SkillIndex.Hide;
		} else if (skill == "Poison"){
			skillId = (int)SDConstants.SkillIndex.Poison;
		} else if (skill == "Drunk"){
			skillId = (int)SDConstants.SkillIndex.Drunk;
		} else if (skill == "Duel"){
			skillId = (int)SDConstants.SkillIndex.Duel;
		} else if (skill == "Bullshit"){
			skillId = (int)SDConstants.SkillIndex.Bullshit;
		}
		else if (skill == "Protect"){
			skillId = (int)SDConstants.SkillIndex.Protect;
		}
		else if (skill == "Cure"){
			skillId = (int)SDConstants.SkillIndex.Cure;
		}  else if (skill == "Sleep"){
			skillId = (int)SDConstants.SkillIndex.Sleep;
		} else if (skill == "HeavenSword"){
			skillId = (int)SDConstants.SkillIndex.HeavenSword;
		} else if (skill == "Immortality") {
			skillId = (int)SDConstants.SkillIndex.Immortality;
		} else if (skill == "Revive") {
			skillId = (int)SDConstants.SkillIndex.Revive;
		}

		skillIds [skillIndex] = skillId;
		skillNames [skillIndex] = skill;
		// The enum value is used directly as an index into allSkillsSprites, so that array needs
		// an entry at every enum value reached here.
		skillImgs [skillIndex].sprite = allSkillsSprites[skillId];
		skillImgs [skillIndex].gameObject.SetActive (true);

	}

	public void showSkillsDetailPanel(){
		// Passes the arrays themselves, so the detail panel reads whatever the last initSkillPanel
		// left in them.
		showSkillsDetail (skillIds, skillNames, _hero);
	}

	public void showSkillsDetail(int[] ids,string[] names, SDBasicProperty hero){
		skillDetailController.initSkillDetailPanel (ids, names, hero);
		skillDetailController.showSkillDetailPanel ();
	}
}
