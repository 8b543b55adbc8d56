/*
 * Fills a detail panel with an icon, name, MP text and description for each skill slot.
 * initSkillDetailPanel blanks every slot, then calls addSkill once per id. addSkill looks up
 * localized text by id and appends a damage or heal figure from getExtraSkillDesVal, which
 * getValDes wraps in red.
 */
using UnityEngine;
using UnityEngine.UI;

public class SDSkillDetailController : MonoBehaviour {


	public Image[] skillImgs;
	public Text[] skillNameTexts;
	public Text[] skillMpConsumeTexts;
	public Text[] skillTexts;

	public Sprite[] allSkillsSprites;

	void Start () {
	
	}

	public void showSkillDetailPanel(){
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (transform);
	}

	/// <summary>
	/// names must be at least as long as skills, since both are read with the same index. Slots
	/// beyond skills.Length stay blank. The MP cost passed from here is always 0.
	/// </summary>
	public void initSkillDetailPanel(int[] skills,string[] names,SDBasicProperty hero){
		foreach (Image p in skillImgs) {
			p.sprite = Resources.Load<Sprite> ("Sprites/empty");
		}
		foreach (Text n in skillNameTexts) {
			n.text = string.Empty;
		}
		foreach (Text c in skillMpConsumeTexts) {
			c.text = string.Empty;
		}
		foreach (Text des in skillTexts) {
			des.text = string.Empty;
		}
		for (int i = 0; i < skills.Length; ++i) {
			addSkill (i, skills [i], names [i], 0,hero);
		}
	}

	public void addSkill(int skillIndex, int skill,string n, int mpConsume,SDBasicProperty hero){
		// A negative id, such as the -1 the skill panel stores in unused slots, leaves the slot as
		// initSkillDetailPanel blanked it.
		if (skill < 0) {
			return;
		}

		// Ids of 50 or more get no icon and keep the empty sprite.
		if (skill < 50) {
			skillImgs [skillIndex].sprite = allSkillsSprites [skill];
		}
		skillNameTexts [skillIndex].text = SDGameManager.T("Skill_Name_" + skill);

		skillMpConsumeTexts [skillIndex].text = SDGameManager.T("MpConsumeText") + mpConsume;

		skillTexts [skillIndex].text = SDGameManager.T ("Skill_DES_" + skill);

		skillTexts [skillIndex].text += getExtraSkillDesVal (skill, hero);

	}

	/// <summary>
	/// Scales a hero stat by a per-skill factor and rounds it. For Slash with STR 10, 10 * 1.5 = 15
	/// gives "(&lt;color=#ff0000&gt;15&lt;/color&gt;)". Taunt and any id not listed give an empty
	/// string, so nothing is appended.
	/// </summary>
	public string getExtraSkillDesVal(int skill, SDBasicProperty hero){
		string str = string.Empty;

		if (skill == (int)SDConstants.SkillIndex.Taunt) {

		} else if (skill == (int)SDConstants.SkillIndex.Slash) {

			str = getValDes(Mathf.RoundToInt(hero.STR * 1.5f));

		} else if (skill == (int)SDConstants.SkillIndex.Fireball) {

			str = getValDes(Mathf.RoundToInt(hero.MGDamage * 1.0f));

		} else if (skill == (int)SDConstants.SkillIndex.Storm) {

			str = getValDes(Mathf.RoundToInt(hero.MGDamage * 0.75f));

		} else if (skill == (int)SDConstants.SkillIndex.EnergyBlast) {

			str = getValDes(Mathf.RoundToInt(hero.MGDamage * 2.5f));

		} else if (skill == (int)SDConstants.SkillIndex.Heal) {

			str = getValDes(Mathf.RoundToInt(hero.MGDamage * 1.0f));

		} else if (skill == (int)SDConstants.SkillIndex.Purify) {

			str = getValDes(Mathf.RoundToInt(hero.MGDamage * 0.8f));

		} else if (skill == (int)SDConstants.SkillIndex.GroupHeal) {

			str = getValDes(Mathf.RoundToInt(hero.MGDamage * 0.8f));

		} else if (skill == (int)SDConstants.SkillIndex.AOEArrow) {

			str = getValDes(Mathf.RoundToInt(hero.STR * 0.5f));

		} else if (skill == (int)SDConstants.SkillIndex.Shoot) {

			str = getValDes(Mathf.RoundToInt(hero.STR * 2f));

		} else if (skill == (int)SDConstants.SkillIndex.FireArrow) {

			str = getValDes(Mathf.RoundToInt(hero.STR * 1f));

		} else if (skill == (int)SDConstants.SkillIndex.Punish) {

			str = getValDes(Mathf.RoundToInt(hero.STR * 0.5f));

		} else if (skill == (int)SDConstants.SkillIndex.Sneak) {

			str = getValDes(Mathf.RoundToInt(hero.STR * 1.5f));

		} else if (skill == (int)SDConstants.SkillIndex.Poison) {

			str = getValDes(Mathf.RoundToInt(hero.STR * 1f));

		} else if (skill == (int)SDConstants.SkillIndex.Duel) {

			str = getValDes(Mathf.RoundToInt(hero.STR * 3f));

		} else if (skill == (int)SDConstants.SkillIndex.Cure) {

			str = getValDes(Mathf.RoundToInt(hero.MGDamage * 1.5f));

		} else if (skill == (int)SDConstants.SkillIndex.HeavenSword) {

			str = getValDes(Mathf.RoundToInt(hero.STR * 2f));

		} else if (skill == 99) {

			str = getValDes(Mathf.RoundToInt(hero.STR * 1f));

		}

		return str;
	}

	/// <summary>
	/// Uses Unity rich-text color tags, so the receiving Text needs rich text enabled for the tag
	/// to render instead of showing literally.
	/// </summary>
	public string getValDes(int val){
		string str = "(" + 
			"<color=#ff0000>"+val+"</color>"+
			")";
		return str;
	}

	public void closeBtnTapped(){
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (transform);
	}
}
