/*
 * Shows the result of a forge and records the forged item in player data. initForgeSuccessPanel
 * branches on forgeType to one of the forgeA* methods. For equipment, each of these rolls a
 * rarity, picks a random CSV row at forgeLevel and fills the panel through the matching init*Panel
 * before storing the item. The fields forgeType, forgeItemId, forgeItemType and nextUpgradeId are
 * shared by the display methods and upgradeBtnTapped, so an init*Panel must have run for the
 * current item before the upgrade button is pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTForgeSuccess : MonoBehaviour
{
    /// <summary>
    /// Chooses the branch in initForgeSuccessPanel and upgradeBtnTapped; every init*Panel except
    /// initMaterialPanel overwrites it with its own kind.
    /// </summary>
    public SDConstants.ForgeType forgeType;
    /// <summary>
    /// Level used to filter candidate rows when forging. It is also passed to the add* calls,
    /// including on upgrade, where the stored level stays forgeLevel rather than the upgraded row's
    /// level.
    /// </summary>
    public int forgeLevel;
    /// <summary>
    /// Id of the item currently shown, set by the equipment init*Panel methods; upgradeBtnTapped
    /// removes one of this id before adding the upgrade.
    /// </summary>
    public int forgeItemId;
    /// <summary>
    /// Integer form of the type enum parsed from the shown row's "type" column. It is set by
    /// init*Panel before the forgeA* methods pass it to add* and to the suit-career lookups.
    /// </summary>
    public int forgeItemType;

    public Text forgeNameText;
    public Text forgeTypeText;
    public Image forgeImg;
    public Text forgeHp;
    public Text forgeAtk;
    public Text forgeMp;
    public Text forgeMgDamage;
    public Text levelText;
    public Image frameImg;

    public Text forgeDesText;
    public Text upgradePriceText;

    public Button repeatForgeBtn;
    public Text repeatForgeText;

    /// <summary>
    /// Shown for equipment and hidden for potions in initForgeSuccessPanel.
    /// </summary>
    public Transform statusPanel;
    /// <summary>
    /// Used both to decide whether another forge is possible and to run that forge from
    /// repeatForgeBtnTapped.
    /// </summary>
    public RTForgeMaterial forgeMaterial;

    /// <summary>
    /// Visible only while the shown item has a nonzero nextUpgradeId; it carries an RTCommonAdsBtn
    /// component that is initialised each time it is shown.
    /// </summary>
    public Transform upgradeBtn;

    /// <summary>
    /// Id of the row the shown item upgrades to; 0 means no upgrade exists and hides the upgrade
    /// button.
    /// </summary>
    public int nextUpgradeId;

    /// <summary>
    /// Optional list entry kept in step with upgrades; when null, upgrades only change stored data
    /// and this panel.
    /// </summary>
    public SDSingleEquipItem singleEquipItem;


    void Start()
    {

    }
    
    /// <summary>
    /// Entry point after a forge. suitCareerText is cleared first because the potion path never
    /// writes it, so stale equipment text would otherwise remain. The status panel is shown and
    /// then hidden again only for potions. Each branch forges one item and adds 1 to an achievement
    /// counter ("forgeEquip" for equipment, "forgePotion" for potions) and to a per-kind forge
    /// count.
    /// </summary>
    public void initForgeSuccessPanel()
    {
		suitCareerText.text = string.Empty;
        statusPanel.gameObject.SetActive(true);
        if (forgeType == SDConstants.ForgeType.Handheld)
        {
            forgeAHandheld();
            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 1);
            
            PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("handheldAll", 1);
            
        }
        else if (forgeType == SDConstants.ForgeType.Armor)
        {
            forgeAArmor();
            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 1);
            
            PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("armorAll", 1);
        }
        else if (forgeType == SDConstants.ForgeType.Stone)
        {
            forgeAStone();
            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgeEquip", 1);
            
            PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("stoneAll", 1);
        }
        else if (forgeType == SDConstants.ForgeType.Potion)
        {
            statusPanel.gameObject.SetActive(false);
            forgeAPotion();
            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("forgePotion", 1);

            PersistentSingleton<SDDataManager>.Instance.addTargetForgeNum("potionAll", 1);
        }

        // Runs after the forge branch, so the material checks reflect what is left after this
        // forge. The button is visible when the material check passes, and the label shows the
        // repeat count.
        showRepeatForgeBtn(forgeMaterial.checkMaterialEnough(false), forgeMaterial.checkRepeatForgeNum(false));
    }

    /// <summary>
    /// The label is a translated prefix followed by the number, so num 3 gives the prefix text
    /// ending in "3"; state only toggles the button's visibility.
    /// </summary>
    public void showRepeatForgeBtn(bool state, int num)
    {
        repeatForgeText.text = SDGameManager.T("YouCanForge") + num;
        repeatForgeBtn.gameObject.SetActive(state);
    }

    /// <summary>
    /// Reads the secondary stat columns from a CSV row, converts each with getInteger and builds
    /// the description from them. Any missing column throws KeyNotFoundException from the
    /// dictionary indexer.
    /// </summary>
    public void setStatus(Dictionary<string, string> s)
    {
        int cri = PersistentSingleton<SDDataManager>.Instance.getInteger(s["cri"] + "");
        int criDamage = PersistentSingleton<SDDataManager>.Instance.getInteger(s["criDamage"] + "");
        int dodge = PersistentSingleton<SDDataManager>.Instance.getInteger(s["dodge"] + "");
        int dmgReduction = PersistentSingleton<SDDataManager>.Instance.getInteger(s["dmgReduction"] + "");
        int dmgReflection = PersistentSingleton<SDDataManager>.Instance.getInteger(s["dmgReflection"] + "");
        int goldRate = PersistentSingleton<SDDataManager>.Instance.getInteger(s["goldRate"] + "");
        int mgRate = PersistentSingleton<SDDataManager>.Instance.getInteger(s["mgRate"] + "");
        int hpRegenPerTurn = PersistentSingleton<SDDataManager>.Instance.getInteger(s["hpRegenPerTurn"] + "");

        forgeDesText.text = PersistentSingleton<SDDataManager>.Instance.GetEquipDes(cri, criDamage, dodge, dmgReduction, dmgReflection, mgRate, hpRegenPerTurn);
        // If no stat produces any description text, a translated default description is shown so
        // the field is not left blank.
        if(forgeDesText.text == string.Empty)
        {
            forgeDesText.text = SDGameManager.T("EquipDesText");
        }
        
    }


    /// <summary>
    /// Forges one random hand-held item. A rarity is rolled once per call, then the candidates are
    /// the rows whose level equals forgeLevel, whose rarity equals the roll and whose id is not
    /// 9999. At least one row must match, or indexing the empty candidate list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void forgeAHandheld()
    {
        List<Dictionary<string, string>> handheldData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
        List<Dictionary<string, string>> tempHandheldData = new List<Dictionary<string, string>>();

        int forgeRarityId = PersistentSingleton<SDDataManager>.Instance.getForgeEquipRarityByProb();


        for (int i = 0; i < handheldData.Count; i++)
        {
            Dictionary<string, string> curHandheld = handheldData[i];

            

            if (PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["level"]) == forgeLevel && PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["rarity"]) == forgeRarityId && PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["id"]) != 9999)
            {
                tempHandheldData.Add(curHandheld);
            }

            
        }




        // Random.Range with int arguments excludes the upper bound, so with 4 candidates ran is 0
        // to 3, each equally likely.
        int ran = UnityEngine.Random.Range(0, tempHandheldData.Count);
        Dictionary<string, string> dicHandheld = tempHandheldData[ran];
        int equipId = PersistentSingleton<SDDataManager>.Instance.getInteger(dicHandheld["id"]);
        // Filling the panel first sets forgeItemType from the chosen row, so addHandheld and
        // addTargetForgeWeaponNum receive that row's type and not a leftover value.
        initHandheldPanel(equipId);
        PersistentSingleton<SDDataManager>.Instance.addHandheld(equipId, forgeLevel, forgeItemType, 1);
        PersistentSingleton<SDDataManager>.Instance.addTargetForgeWeaponNum((SDConstants.HandheldType)forgeItemType, forgeLevel, 1);

        suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText(forgeItemType);
    }

    /// <summary>
    /// Displays the hand-held row with this id by scanning the whole table. The first matching row
    /// wins and ends the loop. If no row matches, only forgeType changes and the rest of the panel
    /// keeps its old content.
    /// </summary>
    public void initHandheldPanel(int equipId)
    {
        forgeType = SDConstants.ForgeType.Handheld;

        List<Dictionary<string, string>> handheldData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
        for (int i = 0; i < handheldData.Count; i++)
        {
            Dictionary<string, string> curHandheld = handheldData[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["id"]) == equipId)
            {
                forgeItemId = equipId;
                forgeItemType = (int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(curHandheld["type"]);
                forgeImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + curHandheld["image"]);
                forgeNameText.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(curHandheld["name"]);
                int rarityId = PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["rarity"]);
                // The frame list is indexed by rarity minus one, so rarity 1 uses element 0;
                // rarity must be at least 1 and no larger than the list length.
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarityId - 1];
                levelText.text = "LV." + curHandheld["level"];
                forgeHp.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["hp"]);
                forgeAtk.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["str"]);
                forgeMp.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["mp"]);
                forgeMgDamage.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["mgDamage"]);

                setStatus(curHandheld);

                // The upgrade button's visibility follows the row: a nonzero id shows it and 0
                // hides it.
                nextUpgradeId = PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["nextUpgradeId"]);
                if(nextUpgradeId != 0)
                {
                    refreshUpgradeBtnState(true);
                }
                else {
                    refreshUpgradeBtnState(false);
                }

				suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getHandheldSuitCareerText(forgeItemType);

				break;
            }
        }
    }


    /// <summary>
    /// Forges one random armor piece with the same rarity roll and level filter as hand-held items,
    /// but with no excluded id and no per-type weapon count. An empty candidate list throws when
    /// indexed.
    /// </summary>
    public void forgeAArmor()
    {
        List<Dictionary<string, string>> armorData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
        List<Dictionary<string, string>> tempArmorData = new List<Dictionary<string, string>>();

        int forgeRarityId = PersistentSingleton<SDDataManager>.Instance.getForgeEquipRarityByProb();


        for (int i = 0; i < armorData.Count; i++)
        {
            Dictionary<string, string> curHandheld = armorData[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["level"]) == forgeLevel && PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["rarity"]) == forgeRarityId )
            {
                tempArmorData.Add(curHandheld);
            }
        }
        int ran = UnityEngine.Random.Range(0, tempArmorData.Count);
        Dictionary<string, string> dicHandheld = tempArmorData[ran];
        int equipId = PersistentSingleton<SDDataManager>.Instance.getInteger(dicHandheld["id"]);
        // Runs before addArmor so that forgeItemType comes from the chosen armor row.
        initArmorPanel(equipId);
        PersistentSingleton<SDDataManager>.Instance.addArmor(equipId, forgeLevel, forgeItemType, 1);
		suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getArmorSuitCareerText(forgeItemType);
	}

    /// <summary>
    /// Displays the armor row with this id; the first match is used and nothing but forgeType
    /// changes when none matches.
    /// </summary>
    public void initArmorPanel(int equipId)
    {
        forgeType = SDConstants.ForgeType.Armor;

        List<Dictionary<string, string>> armorData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
        for (int i = 0; i < armorData.Count; i++)
        {
            Dictionary<string, string> curArmor = armorData[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(curArmor["id"]) == equipId)
            {
                forgeItemId = equipId;
                forgeItemType = (int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(curArmor["type"]);
                forgeImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + curArmor["image"]);
                forgeNameText.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(curArmor["name"]);
                int rarityId = PersistentSingleton<SDDataManager>.Instance.getInteger(curArmor["rarity"]);
                // Same rarity-to-frame mapping as hand-held items: rarity n selects element n - 1.
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarityId - 1];
                levelText.text = "LV." + curArmor["level"];
                forgeHp.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curArmor["hp"]);
                forgeAtk.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curArmor["str"]);
                forgeMp.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curArmor["mp"]);
                forgeMgDamage.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curArmor["mgDamage"]);

                setStatus(curArmor);

                nextUpgradeId = PersistentSingleton<SDDataManager>.Instance.getInteger(curArmor["nextUpgradeId"]);
                if(nextUpgradeId != 0)
                {
                    refreshUpgradeBtnState(true);
                }
                else {
                    refreshUpgradeBtnState(false);
                }

				suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getArmorSuitCareerText(forgeItemType);

				break;
            }
        }
    }

    /// <summary>
    /// Forges one random stone, filtered by forgeLevel and the rolled rarity like armor. At least
    /// one row must match.
    /// </summary>
    public void forgeAStone()
    {
        List<Dictionary<string, string>> stoneData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
        List<Dictionary<string, string>> tempStoneData = new List<Dictionary<string, string>>();

        int forgeRarityId = PersistentSingleton<SDDataManager>.Instance.getForgeEquipRarityByProb();


        for (int i = 0; i < stoneData.Count; i++)
        {
            Dictionary<string, string> curHandheld = stoneData[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["level"]) == forgeLevel && PersistentSingleton<SDDataManager>.Instance.getInteger(curHandheld["rarity"]) == forgeRarityId)
            {
                tempStoneData.Add(curHandheld);
            }
        }
        int ran = UnityEngine.Random.Range(0, tempStoneData.Count);
        Dictionary<string, string> dicHandheld = tempStoneData[ran];
        int equipId = PersistentSingleton<SDDataManager>.Instance.getInteger(dicHandheld["id"]);
        // Runs before addStone so that forgeItemType holds the chosen stone's type.
        initStonePanel(equipId);
        PersistentSingleton<SDDataManager>.Instance.addStone(equipId, forgeLevel, forgeItemType, 1);
		suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getStoneSuitCareerText(forgeItemType);
	}

    /// <summary>
    /// Displays the stone row with this id, scanning the table and stopping at the first match.
    /// </summary>
    public void initStonePanel(int equipId)
    {
        forgeType = SDConstants.ForgeType.Stone;

        List<Dictionary<string, string>> stoneData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
        for (int i = 0; i < stoneData.Count; i++)
        {
            Dictionary<string, string> curStone = stoneData[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(curStone["id"]) == equipId)
            {
                forgeItemId = equipId;
                forgeItemType = (int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(curStone["type"]);
                forgeImg.sprite = Resources.Load<Sprite>("Sprites/EquipImage/" + curStone["image"]);
                forgeNameText.text = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(curStone["name"]);
                int rarityId = PersistentSingleton<SDDataManager>.Instance.getInteger(curStone["rarity"]);
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarityId - 1];
                levelText.text = "LV." + curStone["level"];
                forgeHp.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curStone["hp"]);
                forgeAtk.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curStone["str"]);
                forgeMp.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curStone["mp"]);
                forgeMgDamage.text = "" + PersistentSingleton<SDDataManager>.Instance.getInteger(curStone["mgDamage"]);

                setStatus(curStone);

                nextUpgradeId = PersistentSingleton<SDDataManager>.Instance.getInteger(curStone["nextUpgradeId"]);
                if(nextUpgradeId != 0)
                {
                    refreshUpgradeBtnState(true);
                }
                else {
                    refreshUpgradeBtnState(false);
                }

				suitCareerText.text = PersistentSingleton<SDDataManager>.Instance.getStoneSuitCareerText(forgeItemType);

				break;
            }
        }
    }

    /// <summary>
    /// Forges one random potion. Unlike equipment there is no rarity roll: every row at forgeLevel
    /// is a candidate. The panel is filled inline instead of through initPotionPanel, and
    /// forgeItemId and forgeItemType are left unchanged. An empty candidate list throws when
    /// indexed.
    /// </summary>
    public void forgeAPotion()
    {
        List<Dictionary<string, string>> potionData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        List<Dictionary<string, string>> tempPotiontData = new List<Dictionary<string, string>>();

        for (int i = 0; i < potionData.Count; i++)
        {
            Dictionary<string, string> curPotion = potionData[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(curPotion["level"]) == forgeLevel)
            {
                tempPotiontData.Add(curPotion);
            }
        }
        int ran = UnityEngine.Random.Range(0, tempPotiontData.Count);
        Dictionary<string, string> dicPotion = tempPotiontData[ran];
        int equipId = PersistentSingleton<SDDataManager>.Instance.getInteger(dicPotion["id"]);
        forgeImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + dicPotion["image"]);
        // The name comes from a translation key built from the id, so id 12 looks up
        // "POTION_NAME_12".
        forgeNameText.text = SDGameManager.T("POTION_NAME_" + equipId);
        int rarityId = PersistentSingleton<SDDataManager>.Instance.getInteger(dicPotion["rarity"]);
        frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarityId - 1];
        levelText.text = "LV." + dicPotion["level"];

        forgeDesText.text = PersistentSingleton<SDDataManager>.Instance.GetPotionDes(SDGameManager.T(dicPotion["des"]), dicPotion["special"]);

        // Only the exact value 1 in the canUseInGame column marks the potion as usable in game;
        // any other value stores it as not usable.
        var canUseInGame = PersistentSingleton<SDDataManager>.Instance.getInteger(dicPotion["canUseInGame"]) == 1 ? true : false;

        PersistentSingleton<SDDataManager>.Instance.addPotion(equipId, canUseInGame, 1);

        // Potions have no upgrade path, so the button is always hidden here.
        refreshUpgradeBtnState(false);
	}

    /// <summary>
    /// Displays an existing potion by id. It sets the image, name, frame and description but leaves
    /// the level text, the stat texts and forgeItemId as they were.
    /// </summary>
    public void initPotionPanel(int equipId)
    {
        forgeType = SDConstants.ForgeType.Potion;

        List<Dictionary<string, string>> potionData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
        for (int i = 0; i < potionData.Count; i++)
        {
            Dictionary<string, string> curPotion = potionData[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(curPotion["id"]) == equipId)
            {
                forgeImg.sprite = Resources.Load<Sprite>("Sprites/PotionImage/" + curPotion["image"]);
                forgeNameText.text = SDGameManager.T("POTION_NAME_" + equipId);
                int rarityId = PersistentSingleton<SDDataManager>.Instance.getInteger(curPotion["rarity"]);
                frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.equipFrameSps[rarityId - 1];

                forgeDesText.text = PersistentSingleton<SDDataManager>.Instance.GetPotionDes(SDGameManager.T(curPotion["des"]), curPotion["special"]);

                refreshUpgradeBtnState(false);

                break;
            }
        }
    }

    /// <summary>
    /// Displays a material by id. The sprite path appends the id directly, so id 5 loads
    /// "Sprites/Material_assets/material5". forgeType, the frame and the level text are left
    /// unchanged, and the description is a single translated text shared by all materials.
    /// </summary>
    public void initMaterialPanel(int equipId)
    {
        List<Dictionary<string, string>> materialData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
        for (int i = 0; i < materialData.Count; i++)
        {
            Dictionary<string, string> curMaterial = materialData[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(curMaterial["id"]) == equipId)
            {
                forgeImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + equipId);
                forgeNameText.text = SDGameManager.T(curMaterial["name"]);

                forgeDesText.text = SDGameManager.T("MaterialDesText");

                refreshUpgradeBtnState(false);

                break;
            }
        }
    }


    public void closeBtnTapped()
    {
        // Hides this panel through the shared fade-out effect rather than deactivating it
        // directly.
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
    }

    /// <summary>
    /// Hides this panel first, then asks the material panel to run another forge.
    /// </summary>
    public void repeatForgeBtnTapped()
    {
        gameObject.SetActive(false);
        forgeMaterial.produceBtnTapped();
    }

    /// <summary>
    /// initAdsBtn is called only when the button becomes visible, so a hidden button is never
    /// initialised.
    /// </summary>
    public void refreshUpgradeBtnState(bool state)
    {
        upgradeBtn.gameObject.SetActive(state);
        if (state)
        {
			upgradeBtn.GetComponent<RTCommonAdsBtn>().initAdsBtn();
        }
    }
	
	/// <summary>
	/// Random.Range(0, 100) yields 0 to 99, and values below 70 succeed, so 70 of 100 outcomes
	/// succeed. On success, the old item (forgeItemId) is removed and the nextUpgradeId item is
	/// added with the current forgeLevel and forgeItemType. The init*Panel call then reloads the
	/// panel, replacing forgeItemId and nextUpgradeId with the upgraded row's values. On failure
	/// only a message is shown and the item is unchanged.
	/// </summary>
	public void upgradeBtnTapped()
    {
        if (UnityEngine.Random.Range(0, 100) < 70)
        {
            string upgradeSuccessStr = SDGameManager.T("UpgradeSuccess");
            SLPopoutController.CreatePopoutMessage(upgradeSuccessStr, 901, null);

            if(forgeType == SDConstants.ForgeType.Handheld)
            {
                // The list entry is updated before the stored data changes, so its id already
                // points at the upgraded item.
                if(singleEquipItem != null)
				{
					singleEquipItem.itemId = nextUpgradeId;
                    singleEquipItem.InitHandheld(nextUpgradeId, true);                    
				}
                // Removing and adding must use the current forgeItemId and forgeItemType, which is
                // why they run before initHandheldPanel overwrites those fields.
                PersistentSingleton<SDDataManager>.Instance.sellHandheld(forgeItemId, 1);
                PersistentSingleton<SDDataManager>.Instance.addHandheld(nextUpgradeId, forgeLevel, forgeItemType, 1);
                initHandheldPanel(nextUpgradeId);
            }
            else if (forgeType == SDConstants.ForgeType.Armor)
            {
                if (singleEquipItem != null)
                {
                    singleEquipItem.itemId = nextUpgradeId;
                    singleEquipItem.InitArmor(nextUpgradeId, true);
                }
                PersistentSingleton<SDDataManager>.Instance.sellArmor(forgeItemId, 1);
                PersistentSingleton<SDDataManager>.Instance.addArmor(nextUpgradeId, forgeLevel, forgeItemType, 1);
                initArmorPanel(nextUpgradeId);
            }
            else if (forgeType == SDConstants.ForgeType.Stone)
            {
                if (singleEquipItem != null)
                {
                    singleEquipItem.itemId = nextUpgradeId;
                    singleEquipItem.InitStone(nextUpgradeId, true);
                }
                PersistentSingleton<SDDataManager>.Instance.sellStone(forgeItemId, 1);
                PersistentSingleton<SDDataManager>.Instance.addStone(nextUpgradeId, forgeLevel, forgeItemType, 1);
                initStonePanel(nextUpgradeId);
            }
        }
        else {
            string upgradeFailStr = SDGameManager.T("Upgrade_Equip_Fail_Retry");
            SLPopoutController.CreatePopoutMessage(upgradeFailStr, 901, null);
        }
    }

	/// <summary>
	/// Suit-career label set by the equipment forge and display paths; initForgeSuccessPanel clears
	/// it so potions show nothing here.
	/// </summary>
	public Text suitCareerText;
}
