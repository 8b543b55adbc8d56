/*
 * Fills a fixed page of inventory slots for one bag category, reading the items from the
 * SDDataManager singleton and the drop counts from the SDGameManager singleton. ItemsInit picks a
 * fill routine from the type field. Each routine walks every slot up to
 * SDConstants.bagMaxNumPerPage, shows it, and either binds an item (level, count, id) or resets it
 * to empty. It then passes an unlocked count to showUnlockItem, which sets the unlock display on
 * each slot group. Some categories have empty routines, so their slots are left as they were.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class RTPageController : MonoBehaviour
{
	/// <summary>
	/// Chosen by callers before ItemsInit; RTPotionPanel sets it to Prop.
	/// </summary>
	public SDConstants.BagItemsType type;

    /// <summary>
    /// The fill loops index this array directly, so it must hold at least
    /// SDConstants.bagMaxNumPerPage entries. Every fourth slot is expected to sit under an
    /// RTSingleBagGroup.
    /// </summary>
    public RTSingleBagItem[] items;
    public RTBagItemDetail itemDetailPanel;
    public RTPotionDetail potionDetail;
    public int singleEquipHeight = 180;
    public ScrollRect scrollRect;

    void Start()
    {
    }


    /// <summary>
    /// Equipment, Sword and Shield route to empty methods, so calling this for those types changes
    /// nothing. A type with no branch does nothing either.
    /// </summary>
    public void ItemsInit()
    {
        if(type == SDConstants.BagItemsType.Armor)
        {
            showArmorsUnequiped();
        }
        else if (type == SDConstants.BagItemsType.Handheld)
        {
            showHandheldsUnequiped();
        }
        else if (type == SDConstants.BagItemsType.Sword)
        {
            showSwordsUnequiped();
        }
        else if (type == SDConstants.BagItemsType.Shield)
        {
            showShieldsUnequiped();
        }
        else if (type == SDConstants.BagItemsType.Stone)
        {
            showStonesUnequiped();
        }
        else if (type == SDConstants.BagItemsType.Equipment)
        {
            showEquipsUnequiped();
        }
        else if (type == SDConstants.BagItemsType.Prop)
        {
            showProps();
        }
        else if (type == SDConstants.BagItemsType.Material)
        {
            showMaterials();
        }
    }

    /// <summary>
    /// The parameter named type hides the class field of the same name, so the groups get this
    /// unlock type and the page's own type is unchanged.
    /// </summary>
    public void showUnlockItem(int num, SDConstants.UnlockItemType type = SDConstants.UnlockItemType.Handheld)
    {


        for (int i = 0; i < SDConstants.bagMaxNumPerPage; i++)
        {
            // Only slots 0, 4, 8 and so on are examined, which suggests one group per four slots.
            if (i % 4 == 0)
            {
                RTSingleBagGroup rTSingleBagGroup = items[i].transform.GetComponentInParent<RTSingleBagGroup>();
                if (rTSingleBagGroup != null)
                {
                    rTSingleBagGroup.type = type;
                    // This is true only when the group's first slot index equals num. For example,
                    // with num 8 the group at slot 8 shows its unlock items, groups starting at 12
                    // or later also lose their background, and the groups at 0 and 4 only hide
                    // unlock items.
                    if (i >= num && i < num + 1)
                    {
                        rTSingleBagGroup.showUnlockItems(num);

                    }
                    else if (i >= num + 4)
                    {
                        rTSingleBagGroup.hideUnlockItems();
                        rTSingleBagGroup.hideBgImage();
                    }
                    else
                    {
                        rTSingleBagGroup.hideUnlockItems();
                    }
                }
            }

        }
    }

    public void showEquipsUnequiped()
    {
    }
    public void showArmorsUnequiped()
    {
		// The loop copies level and count into each slot before InitArmor, which suggests
		// InitArmor reads them.
		var allArmors = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipArmors(true);
		for (var i = 0; i < SDConstants.bagMaxNumPerPage; i++)
		{
			// num is only an alias of i; slots and list entries are matched one to one from index
			// 0.
			var num = i;
			items [i].gameObject.SetActive (true);
			if (num < allArmors.Count) {
                    items[i].itemLevel = allArmors[num].lv;
                    items[i].itemNum = allArmors[num].num;
                    items[i].InitArmor (allArmors [num].id );
			}
			else {
				// Slots past the end of the list stay active but are reset, so old contents from
				// an earlier fill do not linger.
				items [i].InitEmpty ();
			}
		}
        var allUnlockedNum = PersistentSingleton<SDDataManager>.Instance.getArmorUnlockedNum();
        showUnlockItem(allUnlockedNum, SDConstants.UnlockItemType.Armor);
    }

    public void showHandheldsUnequiped()
	{
		var allHandhelds = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipHandheld (true);
		for (var i = 0; i < SDConstants.bagMaxNumPerPage; i++)
		{
			var num = i;
			items [i].gameObject.SetActive (true);
			if (num < allHandhelds.Count) {
				items [i].itemLevel = allHandhelds [num].lv;
                    items[i].itemNum = allHandhelds[num].num;
                    items[i].InitHandheld (allHandhelds [num].id);
			}
			else {
				items [i].InitEmpty ();
			}
		}
        var allUnlockedNum = PersistentSingleton<SDDataManager>.Instance.getHandheldUnlockedNum();
        showUnlockItem(allUnlockedNum, SDConstants.UnlockItemType.Handheld);
    }
    public void showSwordsUnequiped()
    {
    }
    public void showShieldsUnequiped()
    {
    }
    public void showStonesUnequiped()
    {
		var allStones = PersistentSingleton<SDDataManager>.Instance.GetAllUnequipStones(true);
		for (var i = 0; i < SDConstants.bagMaxNumPerPage; i++)
		{
			var num = i;
			items [i].gameObject.SetActive (true);
			if (num < allStones.Count) {
                    items[i].itemLevel = allStones[num].lv;
                    items[i].itemNum = allStones[num].num;
                    items[i].InitStone (allStones [num].id);
			}
			else {
				items [i].InitEmpty ();
			}
		} 
        var allUnlockedNum = PersistentSingleton<SDDataManager>.Instance.getStoneUnlockedNum();
        showUnlockItem(allUnlockedNum, SDConstants.UnlockItemType.Stone);
    }
    /// <summary>
    /// Unlike the other categories, material slots past the list that are at index 20 or above are
    /// hidden rather than shown empty.
    /// </summary>
    public void showMaterials()
    {
        var materials = PersistentSingleton<SDDataManager>.Instance.getMaterials();
        for (var i = 0; i < SDConstants.bagMaxNumPerPage; i++)
        {
            var num = i;
            items[i].gameObject.SetActive(true);
            if (num < materials.Count)
            {
                items[i].itemLevel = 1;
                items[i].itemNum = materials[num].num;
                items[i].InitMaterial(materials[num].id);
            }
            else if (num >= 20)
            {
                items[i].gameObject.SetActive(false);
            }
            else
            {
                items[i].InitEmpty();
            }
        }
        // With 999, no group index can equal num or reach num + 4, so every group takes the last
        // branch and only hides its unlock items.
        showUnlockItem(999, SDConstants.UnlockItemType.Material);
    }

    /// <summary>
    /// Shows one slot per material type that has a positive drop count. Returns whether any were
    /// found.
    /// </summary>
    public bool showDropMaterials()
    {
        bool existDropMaterials = false;

        for (var i = 0; i < SDConstants.bagMaxNumPerPage; i++)
        {
            var num = i;
            items[i].gameObject.SetActive(true);
            if (num < SDConstants.materialTypeNum)
            {
                // dropMaterials is indexed by slot, so slot i stands for material i.
                var materialNum = PersistentSingleton<SDGameManager>.Instance.dropMaterials[i];
                if (materialNum > 0)
                {
                    existDropMaterials = true;
                    // The id is offset from the slot index: slot 0 gets 10001, slot 3 gets 10004.
                    items[i].InitDropMaterial(i + 10001, materialNum);
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }

        if (!existDropMaterials)
        {
            // With nothing to show, the parent container is hidden, not just the slots.
            transform.parent.gameObject.SetActive(false);
        }

        return existDropMaterials;
    }

    public void showProps()
    {
        List<GameDataEditor.GDEPotionData> allPotions;
        // During a game, only potions that are usable in-game are listed; otherwise the full
        // potion list is used.
        if (PersistentSingleton<SDGameManager>.Instance.isGaming)
        {
            allPotions = PersistentSingleton<SDDataManager>.Instance.getPotionsCanUseInGame();
        }
        else
        {
            allPotions = PersistentSingleton<SDDataManager>.Instance.getPotions();
        }
        
        for (var i = 0; i < SDConstants.bagMaxNumPerPage; i++)
        {
            var num = i;
            items[i].gameObject.SetActive(true);
            if (num < allPotions.Count)
            {
                items[i].itemLevel = 1;
                items[i].itemNum = allPotions[num].num;
                items[i].InitProps(allPotions[num].id);
            }
            else
            {
                items[i].InitEmpty();
            }
        }
        var allUnlockedNum = PersistentSingleton<SDDataManager>.Instance.getPotionUnlockedNum();
        showUnlockItem(allUnlockedNum, SDConstants.UnlockItemType.Potion);
    }
}
