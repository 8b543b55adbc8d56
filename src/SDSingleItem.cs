/*
 * Fills a list tile either from an owned knight's save data or from an equipment CSV row, and
 * routes a tap to the panel around it. The Init methods set isEquip and heroHashcode, which
 * BtnTapped later reads to choose between the gear path and the knight paths. For knights outside
 * the manage and hire panels, the destination depends on SDGameManager.knightSelectType, set by
 * the panel that opened the picker. SDHeroSelect, for example, sets Battlefield together with
 * currentHeroTeamIndex, which setHeroToTeam then reads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// One tile of an SDPageController list: an owned knight or an unequipped armor, handheld or stone.
/// A tap hands the tile to the panel it sits in: an employer to the hire panel's detail, gear to
/// SDEquipSelect, a knight to the knight list's detail, or to the panel the knight picker
/// (SDHeroesSelect) was opened for.
/// </summary>
public class SDSingleItem : MonoBehaviour {
	public Transform knightPanel;
	public Transform emptyPanel;
	public Image itemImg;
	public Image frameImg;
	public Image careerImg;
	public Text nameText;
	public Text levelText;
	public Text numText;
	public Text fightForceText;
	public int itemId;
	public int itemExp;
	public int itemLevel;
	public int itemNum;
	public int itemType;
	public int heroHashcode;
	public bool isEquip;

	/// <summary>
	/// All four knight entry points do the same work through initHeroItem.
	/// </summary>
	public void InitKnight (GDEHeroData heroData) {
		initHeroItem (heroData);
	}

	public void InitHero (GDEHeroData heroData) {
		initHeroItem (heroData);
	}

	public void InitBattleHero (GDEHeroData heroData) {
		initHeroItem (heroData);
	}

	public void InitSelectKnight (GDEHeroData heroData) {
		initHeroItem (heroData);
	}

	void initHeroItem (GDEHeroData heroData) {
		isEquip = false;
		heroHashcode = heroData.hashCode;
		itemId = heroData.id;
		itemExp = heroData.exp;
		itemLevel = SDDataManager.Instance.getLevelByExp (heroData.exp);
		// Career is id / 100000 in integer division: id 201003 gives 2, which picks the career
		// icon.
		int career = itemId / 100000;
		SDDataManager.ROHeroData ro = SDDataManager.Instance.GetHeroDataByID (itemId, heroData.starNumUpgradeTimes);
		// starNum counts from 1, so a one-star knight uses rarityFrameSps[0].
		frameImg.sprite = SLEffectManager.Instance.rarityFrameSps [ro.starNum - 1];
		careerImg.sprite = SLEffectManager.Instance.careerIconSps [career];
		nameText.text = SDGameManager.T (heroData.name);
		levelText.text = "LV." + itemLevel;
		fightForceText.text = string.Empty + SDDataManager.Instance.getHeroWithEquipFightForce (heroHashcode);
	}

	public void InitArmor (int id) {
		Dictionary<string,string> row = initEquipItem ("armor", id);
		itemType = (int)SDDataManager.Instance.getArmorTypeByString (row ["type"]);
		fightForceText.text = string.Empty + SDDataManager.Instance.getArmorFightForce (id);
	}

	public void InitSword (int id) {
		Dictionary<string,string> row = initEquipItem ("handheld", id);
		itemType = (int)SDDataManager.Instance.getHandheldTypeByString (row ["type"]);
		fightForceText.text = string.Empty + SDDataManager.Instance.getHandheldFightForce (id);
	}

	/// <summary>
	/// Shields read the same handheld table and types as swords.
	/// </summary>
	public void InitShield (int id) {
		InitSword (id);
	}

	public void InitStone (int id) {
		Dictionary<string,string> row = initEquipItem ("stone", id);
		itemType = (int)SDDataManager.Instance.getStoneTypeByString (row ["type"]);
		fightForceText.text = string.Empty + SDDataManager.Instance.getStoneFightForce (id);
	}

	/// <summary>
	/// itemLevel and itemNum are set by the page controller before this call.
	/// </summary>
	Dictionary<string,string> initEquipItem (string fileName, int id) {
		isEquip = true;
		// A zero hashcode with isEquip set sends a tap on this tile to SDEquipSelect rather than
		// to a knight path.
		heroHashcode = 0;
		itemId = id;
		Dictionary<string,string> row = null;
		List<Dictionary<string,string>> list = SDDataManager.Instance.ReadFromCSV (fileName);
		for (int i = 0; i < list.Count; i++) {
			// Ids are compared as text against the CSV id column. row stays null when none
			// matches, so the id must be in the table.
			if (list [i] ["id"] == id.ToString ()) {
				row = list [i];
				break;
			}
		}
		itemImg.sprite = Resources.Load<Sprite> ("Sprites/EquipImage/" + row ["image"]);
		// Rarity counts from 1: rarity 3 uses equipFrameSps[2].
		frameImg.sprite = SLEffectManager.Instance.equipFrameSps [SDDataManager.Instance.getInteger (row ["rarity"]) - 1];
		nameText.text = SDDataManager.Instance.getEquipNameTranslation (row ["name"]);
		levelText.text = "LV." + row ["level"];
		numText.text = "x" + itemNum;
		return row;
	}

	public void BtnTapped () {
		// An employer tile of the hire panel opens that employer's hire detail.
		RTSingleHireItem hireItem = GetComponentInParent<RTSingleHireItem> ();
		// The checks run in order and each match returns, so a tile inside a hire item never
		// reaches the gear or knight paths.
		if (hireItem != null) {
			RTHirePanel hirePanel = GetComponentInParent<RTHirePanel> ();
			// The employer index and the selected knight's id, exp and level are stored before
			// showHeroDetail runs.
			SDGameManager.Instance.currentEmployerIndex = hireItem.employerIndex;
			hirePanel.heroInfo.currentSelectHeroId = itemId;
			hirePanel.heroInfo.currentSelectHeroExp = itemExp;
			hirePanel.heroInfo.currentSelectHeroLv = itemLevel;
			hirePanel.selectEffect.position = transform.position;
			hirePanel.showHeroDetail ();
			return;
		}
		if (isEquip) {
			GetComponentInParent<SDEquipSelect> ().equipItem (this);
			return;
		}
		RTKnightManagePanel knightManagePanel = GetComponentInParent<RTKnightManagePanel> ();
		if (knightManagePanel != null) {
			// An empty tile (its knight panel hidden) opens nothing.
			if (!knightPanel.gameObject.activeSelf) {
				return;
			}
			// The fade-in runs only when the detail is hidden, so tapping another knight while it
			// is open just refills it.
			if (!knightManagePanel.heroDetail.gameObject.activeSelf) {
				UIEffectManager.Instance.showAnimFadeIn (knightManagePanel.heroDetail);
			}
			knightManagePanel.heroDetail.GetComponent<SDHeroDetail> ().InitHeroDetailPanel (heroHashcode);
			return;
		}
		SDHeroesSelect heroesSelect = GetComponentInParent<SDHeroesSelect> ();
		SDConstants.KnightSelectType selectType = SDGameManager.Instance.knightSelectType;
		if (selectType == SDConstants.KnightSelectType.Battlefield) {
			heroesSelect.heroSelectPanel.setHeroToTeam (heroHashcode);
		} else if (selectType == SDConstants.KnightSelectType.Train) {
			heroesSelect.trainPanel.chooseKnightToTrain (heroHashcode);
		} else if (selectType == SDConstants.KnightSelectType.TrainConsume) {
			// The training row has a fixed number of slots.
			if (heroesSelect.trainPanel.pageController.knightHashcodeArr.Count >= heroesSelect.trainPanel.pageController.items.Length) {
				// With four slots and four knights already chosen, the message shows and the
				// picker stays open, because this return skips closing it.
				SLPopoutController.CreatePopoutMessage (SDGameManager.T ("TrainKnightsFull"), 901);
				return;
			}
			heroesSelect.trainPanel.addKnightToTrain (heroHashcode);
		} else if (selectType == SDConstants.KnightSelectType.StarUp) {
			heroesSelect.starUpPanel.chooseKnightToTrain (heroHashcode);
		} else if (selectType == SDConstants.KnightSelectType.UsePotion) {
			heroesSelect.bagPanel.pageController.itemDetailPanel.useOnePotionBtnTapped (heroHashcode);
		} else if (selectType == SDConstants.KnightSelectType.Dispatch) {
			SDDataManager.Instance.addToDispatchTeam (heroesSelect.index, heroHashcode);
			heroesSelect.dispatchPanel.initDispatchPanel ();
		}
		// Every other mode closes the picker after handling the tap.
		heroesSelect.closeBtnTapped ();
	}
}
