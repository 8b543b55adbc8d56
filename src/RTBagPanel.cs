/*
 * Shows the player's bag one item category at a time. A tab handler stores the chosen category in
 * itemType and calls initBagPanel, which runs the matching init method and highlights the tab.
 * Each init method fetches that category's items from SDDataManager, writes a count/limit label
 * and shows or hides the empty placeholder. It then hands the category to pageController and calls
 * ItemsInit to build the list. Quick-sell mode lives in a flag on SDGameManager and rebuilds the
 * current category, and the forge button opens RTForgePanel above this panel once the forge is
 * unlocked.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;


public class RTBagPanel : MonoBehaviour {
    public SDConstants.BagItemsType itemType;
    public Text numText;
    public RTPageController pageController;
    public ScrollRect scrollRect;
    public Transform quickSellSign;
    public Transform emptyEquipPanel;
    public RTForgePanel forgePanel;
    /// <summary>
    /// Parallel with typeBtns by index, as initBagPanel uses them: 0 handheld, 1 armor, 2 stone, 3
    /// prop, 4 material; typeBtns needs at least as many entries.
    /// </summary>
    public Image[] typeBtnImages;
    public Button[] typeBtns;

    void Start () {
        
	}

    /// <summary>
    /// Sword, Shield and Equip call no setTypeBtnActived, so the previous tab highlight stays as it
    /// was.
    /// </summary>
    public void initBagPanel() {
        if (itemType == SDConstants.BagItemsType.Armor) {
            initArmorBag();
            setTypeBtnActived(1);
        } else if (itemType == SDConstants.BagItemsType.Handheld) {
            initHandheldBag();
            setTypeBtnActived(0);
        } else if (itemType == SDConstants.BagItemsType.Sword) {
            initSwordBag();
        } else if (itemType == SDConstants.BagItemsType.Shield) {
            initShieldBag();
        } else if (itemType == SDConstants.BagItemsType.Stone) {
            initStoneBag();
            setTypeBtnActived(2);
        } else if (itemType == SDConstants.BagItemsType.Prop) {
            initPropBag();
            setTypeBtnActived(3);
        } else if (itemType == SDConstants.BagItemsType.Material) {
            initMaterialBag();
            setTypeBtnActived(4);
        } else if (itemType == SDConstants.BagItemsType.Equip) {
            initEquipBag();
        }

    }

    /// <summary>
    /// The tab at index gets the second sprite of typeBtnBgSps and a disabled button, so it cannot
    /// be tapped again; every other tab gets the first sprite and is re-enabled. For example, index
    /// 2 marks the stone tab and frees tabs 0, 1, 3 and 4.
    /// </summary>
    public void setTypeBtnActived(int index) {
        for (int i = 0; i < typeBtnImages.Length; i++) {
            if (i == index) {
                typeBtnImages[i].sprite = PersistentSingleton<SLEffectManager>.Instance.typeBtnBgSps[1];
                typeBtns[i].enabled = false;
            } else {
                typeBtnImages[i].sprite = PersistentSingleton<SLEffectManager>.Instance.typeBtnBgSps[0];
                typeBtns[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// Puts the list content back at its local origin, so a newly loaded category does not open
    /// where the previous one was scrolled to.
    /// </summary>
    public void resetScollViewPosition() {
        scrollRect.content.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Every tab handler follows this pattern: it reloads only when the category changes, so
    /// tapping the active tab neither rebuilds the list nor resets the scroll.
    /// </summary>
    public void equipTypeBtnTapped() {
        if (itemType != SDConstants.BagItemsType.Equip) {
            itemType = SDConstants.BagItemsType.Equip;
            initBagPanel();
            resetScollViewPosition();
        }
    }

    public void armorTypeBtnTapped() {
        if (itemType != SDConstants.BagItemsType.Armor) {
            itemType = SDConstants.BagItemsType.Armor;
            initBagPanel();
            resetScollViewPosition();
        }
    }

    public void swordTypeBtnTapped() {
        if (itemType != SDConstants.BagItemsType.Sword) {
            itemType = SDConstants.BagItemsType.Sword;
            initBagPanel();
            resetScollViewPosition();
        }
    }

    public void handheldTypeBtnTapped() {
        if (itemType != SDConstants.BagItemsType.Handheld) {
            itemType = SDConstants.BagItemsType.Handheld;
            initBagPanel();
            resetScollViewPosition();
        }
    }

    public void shieldTypeBtnTapped() {
        if (itemType != SDConstants.BagItemsType.Shield) {
            itemType = SDConstants.BagItemsType.Shield;
            initBagPanel();
            resetScollViewPosition();
        }
    }

    public void stoneTypeBtnTapped() {
        if (itemType != SDConstants.BagItemsType.Stone) {
            itemType = SDConstants.BagItemsType.Stone;
            initBagPanel();
            resetScollViewPosition();
        }
    }

    public void propTypeBtnTapped() {
        if (itemType != SDConstants.BagItemsType.Prop) {
            itemType = SDConstants.BagItemsType.Prop;
            initBagPanel();
            resetScollViewPosition();
        }
    }

    public void materialTypeBtnTapped() {
        if (itemType != SDConstants.BagItemsType.Material) {
            itemType = SDConstants.BagItemsType.Material;
            initBagPanel();
            resetScollViewPosition();
        }
    }

    /// <summary>
    /// Counts only unequipped armor and sets it against the unlocked limit; 12 armors with 40
    /// unlocked gives a label ending in 12/40. An empty list shows emptyEquipPanel, and type is
    /// assigned before ItemsInit, which is called last.
    /// </summary>
    public void initArmorBag() {
        List<GameDataEditor.GDEArmorData> armors = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipArmors(false);
        numText.text = "容量:" + armors.Count + "/" + PersistentSingleton<SDDataManager>.Instance.getArmorUnlockedNum();
        pageController.type = itemType;
        if (armors.Count <= 0) {
            refeshEmptyEquipPanel(true);
        } else {
            refeshEmptyEquipPanel(false);
        }
        pageController.ItemsInit();
    }

    public void initSwordBag() {

    }

    /// <summary>
    /// Same steps as initArmorBag for unequipped handheld items; type is set after the empty check
    /// but still before ItemsInit.
    /// </summary>
    public void initHandheldBag() {
        List<GameDataEditor.GDEHandheldData> handhelds = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipHandheld(false);
        numText.text = "容量:" + handhelds.Count + "/" + PersistentSingleton<SDDataManager>.Instance.getHandheldUnlockedNum();
        if (handhelds.Count <= 0) {
            refeshEmptyEquipPanel(true);
        } else {
            refeshEmptyEquipPanel(false);
        }
        pageController.type = itemType;
        pageController.ItemsInit();
    }

    public void initShieldBag() {

    }

    public void initStoneBag() {
        List<GameDataEditor.GDEStoneData> stones = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipStones(false);
        numText.text = "容量:" + stones.Count + "/" + PersistentSingleton<SDDataManager>.Instance.getStoneUnlockedNum();
        if (stones.Count <= 0) {
            refeshEmptyEquipPanel(true);
        } else {
            refeshEmptyEquipPanel(false);
        }
        pageController.type = itemType;
        pageController.ItemsInit();
    }

    public void initEquipBag() {

    }

    /// <summary>
    /// Hides the quick-sell marker and fades the panel out; the isQuickSellItems flag itself is
    /// only cleared by initQuickSellBtn or quickSellBtnTapped.
    /// </summary>
    public void closeBtnTapped() {
        quickSellSign.gameObject.SetActive(false);
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
    }

    /// <summary>
    /// The prop category lists potions, limited by getPotionUnlockedNum.
    /// </summary>
    public void initPropBag() {
        List<GameDataEditor.GDEPotionData> potions = PersistentSingleton<SDDataManager>.Instance.getPotions();
        numText.text = "容量:" + potions.Count + "/" + PersistentSingleton<SDDataManager>.Instance.getPotionUnlockedNum();
        if (potions.Count <= 0) {
            refeshEmptyEquipPanel(true);
        } else {
            refeshEmptyEquipPanel(false);
        }
        pageController.type = itemType;
        pageController.ItemsInit();
    }

    /// <summary>
    /// The empty placeholder is hidden here whatever the material count, even at zero.
    /// </summary>
    public void initMaterialBag() {
        List<GameDataEditor.GDERTMaterialData> materials = PersistentSingleton<SDDataManager>.Instance.getMaterials();
        refeshEmptyEquipPanel(false);
        numText.text = "容量:" + materials.Count + "/" + PersistentSingleton<SDDataManager>.Instance.getMaterialUnlockedNum();
        pageController.type = itemType;
        pageController.ItemsInit();
    }

    public void initQuickSellBtn() {
        PersistentSingleton<SDGameManager>.Instance.isQuickSellItems = false;
        quickSellSign.gameObject.SetActive(false);
    }

    /// <summary>
    /// Flips the shared flag and its marker together, then rebuilds the current category through
    /// initBagPanel so the list reflects the new mode.
    /// </summary>
    public void quickSellBtnTapped() {
        if (PersistentSingleton<SDGameManager>.Instance.isQuickSellItems == false) {
            PersistentSingleton<SDGameManager>.Instance.isQuickSellItems = true;
            quickSellSign.gameObject.SetActive(true);
        } else {
            PersistentSingleton<SDGameManager>.Instance.isQuickSellItems = false;
            quickSellSign.gameObject.SetActive(false);
        }
        initBagPanel();
    }

    public void refeshEmptyEquipPanel(bool state) {
        emptyEquipPanel.gameObject.SetActive(state);
    }

    /// <summary>
    /// A ForgeLockState of 0, which is also the default when the key was never saved, only shows a
    /// message popup. Otherwise the forge canvas gets sorting order 210 and this panel 200 so the
    /// forge draws on top. Its scale is restored to one before the fade-in, then it is initialised
    /// and opened on its handheld tab.
    /// </summary>
    public void gotoForgeBtnTapped() {
        if (PlayerPrefs.GetInt("ForgeLockState", 0) == 0) {
            string content = SDGameManager.T("NOT_BUILD_YET");
            SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
        } else {
            forgePanel.GetComponent<Canvas>().sortingOrder = 210;
            transform.GetComponent<Canvas>().sortingOrder = 200;
            forgePanel.transform.localScale = Vector3.one;
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgePanel.transform);
            forgePanel.initForgePanel();
            forgePanel.forgeHandheldBtnTapped();
        }
    }
}
