using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// One owned knight: stats (base, permanent potions and relics), skills by star count, the five
/// equip slots (0 armor, 1 master hand, 2 slave hand, 3 stone 1, 4 stone 2) and dismissal.
/// </summary>
public class SDHeroDetail : MonoBehaviour {
	public int heroHashcode;
	public CharacterModelController heroModel;
	public Image frameImg;
	public Image careerImg;
	public Text nameText;
	public Text levelText;
	public Text careerText;
	public Text hpText;
	public Text strText;
	public Text mpText;
	public Text mgDamageText;
	public Text statusText;
	public Text fightForceText;
	public SDSkillPanelController skillPanelController;
	public Image armorImg;
	public Image masterHandImg;
	public Image slaveHandImg;
	public Image stone1Img;
	public Image stone2Img;
	public Text armorText;
	public Text masterHandText;
	public Text slaveHandText;
	public Text stone1Text;
	public Text stone2Text;
	public Transform stone2Slot;
	public SDEquipSelect equipSelect;

	protected SDBasicProperty _hero;

	public void InitHeroDetailPanel (int hashcode) {
		heroHashcode = hashcode;
		GDEHeroData heroData = SDDataManager.Instance.GetHeroOwnedByHashcode (hashcode);
		int id = heroData.id;
		int career = id / 100000;
		SDDataManager.ROHeroData ro = SDDataManager.Instance.GetHeroDataByID (id, heroData.starNumUpgradeTimes);
		int lv = SDDataManager.Instance.getLevelByExp (heroData.exp);

		if (_hero == null) {
			_hero = gameObject.AddComponent<SDBasicProperty> ();
		}
		// Same stats as the fight force uses: table values plus permanent potions, then relics.
		SDBattleUnit.initKnightStats (_hero, heroData, ro, lv);
		_hero.addRelicEffect ();

		heroModel.initCharacterModel (hashcode, (SDConstants.CharacterAnimType)career, SDConstants.KNIGHTS_BIG_MODLE_RATIO);
		frameImg.sprite = SLEffectManager.Instance.heroDetailFrameSps [ro.starNum - 1];
		careerImg.sprite = SLEffectManager.Instance.careerIconSps [career];
		nameText.text = SDGameManager.T (heroData.name);
		levelText.text = "LV." + lv;
		careerText.text = SDDataManager.Instance.getCareerStr (career);
		hpText.text = string.Empty + _hero.HP;
		strText.text = string.Empty + _hero.STR;
		mpText.text = string.Empty + _hero.MP;
		mgDamageText.text = string.Empty + _hero.MGDamage;
		statusText.text = SDDataManager.Instance.GetEquipDes (_hero.CRI, _hero.CRIDmg, _hero.DODGE, _hero.DmgReduction, _hero.DmgReflection, _hero.MGRate, _hero.HPRegenPerTurn);
		fightForceText.text = string.Empty + SDDataManager.Instance.getHeroWithEquipFightForce (hashcode);

		skillPanelController.initSkillPanel (SDBattleUnit.careerSkills (career, ro.starNum), _hero);

		setEquipSlot (armorImg, armorText, SDDataManager.Instance.GetHeroEquipArmor (hashcode), "armor");
		setEquipSlot (masterHandImg, masterHandText, SDDataManager.Instance.GetHeroEquipMasterHand (hashcode), "handheld");
		setEquipSlot (slaveHandImg, slaveHandText, SDDataManager.Instance.GetHeroEquipSlaveHand (hashcode), "handheld");
		setEquipSlot (stone1Img, stone1Text, SDDataManager.Instance.GetHeroEquipStone (hashcode, false), "stone");
		setEquipSlot (stone2Img, stone2Text, SDDataManager.Instance.GetHeroEquipStone (hashcode, true), "stone");
		// Only knights that can wear two stones get the second stone slot.
		stone2Slot.gameObject.SetActive (ro.canEquipTwoStones);
	}

	void setEquipSlot (Image equipImg, Text equipText, GDEEquipmentData equip, string fileName) {
		equipImg.sprite = Resources.Load<Sprite> ("Sprites/empty");
		equipText.text = string.Empty;
		if (equip == null || equip.equipId == 0) {
			return;
		}
		List<Dictionary<string,string>> list = SDDataManager.Instance.ReadFromCSV (fileName);
		for (int i = 0; i < list.Count; i++) {
			if (list [i] ["id"] == equip.equipId.ToString ()) {
				equipImg.sprite = Resources.Load<Sprite> ("Sprites/EquipImage/" + list [i] ["image"]);
				equipText.text = SDDataManager.Instance.getEquipNameTranslation (list [i] ["name"]);
				break;
			}
		}
	}

	/// <summary>
	/// Opens the gear list for one slot (0 armor, 1 master hand, 2 slave hand, 3 stone 1, 4 stone 2).
	/// </summary>
	public void equipBtnTapped (int slot) {
		// The equip lists leave out the piece worn by the team knight at currentHeroTeamIndex, so a
		// knight in the team points it at its own seat.
		List<int> team = SDDataManager.Instance.GetHeroTeam ();
		for (int i = 0; i < team.Count; i++) {
			if (team [i] == heroHashcode) {
				SDGameManager.Instance.currentHeroTeamIndex = i;
				break;
			}
		}
		equipSelect.heroDetail = this;
		equipSelect.transform.localScale = Vector3.one;
		UIEffectManager.Instance.showAnimFadeIn (equipSelect.transform);
		equipSelect.initEquipSelect (heroHashcode, slot);
	}

	public void fireBtnTapped () {
		string content = SDGameManager.T ("FireKnightConfirm");
		SLPopoutController.CreatePopoutAlert (string.Empty, content, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController popoutController, SLPopoutController.PopoutWindowAlertActionType actionType) => {
			if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
				fireHero ();
			}
		});
	}

	/// <summary>
	/// The knight leaves its team and the list; its gear counts as unequipped again, and pieces that
	/// no longer fit in the bag are sold, as training does.
	/// </summary>
	public void fireHero () {
		if (SDDataManager.Instance.checkFireHeroEquipsUnequipedUpToMaxNum (heroHashcode)) {
			GDEHeroData heroData = SDDataManager.Instance.GetHeroOwnedByHashcode (heroHashcode);
			int armorId = heroData.equipedArmor == null ? 0 : heroData.equipedArmor.equipId;
			int masterHandId = heroData.equipedMasterHand == null ? 0 : heroData.equipedMasterHand.equipId;
			int slaveHandId = heroData.equipedSlaveHand == null ? 0 : heroData.equipedSlaveHand.equipId;
			int stone1Id = heroData.equipedStone1 == null ? 0 : heroData.equipedStone1.equipId;
			int stone2Id = heroData.equipedStone2 == null ? 0 : heroData.equipedStone2.equipId;
			SDDataManager.Instance.fireHeroOwned (heroHashcode);
			SDDataManager.Instance.checkEquipsToDiscard (armorId, masterHandId, slaveHandId, stone1Id, stone2Id);
		} else {
			SDDataManager.Instance.fireHeroOwned (heroHashcode);
		}
		heroHashcode = 0;
		closeBtnTapped ();
		RTKnightManagePanel knightManagePanel = GetComponentInParent<RTKnightManagePanel> ();
		if (knightManagePanel != null) {
			knightManagePanel.knightsInit ();
		}
		SDHeroSelect teamPanel = FindObjectOfType<SDHeroSelect> ();
		if (teamPanel != null) {
			teamPanel.initHeroSelect ();
		}
	}

	public void closeBtnTapped () {
		UIEffectManager.Instance.hideAnimFadeOut (transform);
	}
}
