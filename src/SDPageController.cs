/*
 * Fills a fixed pool of SDSingleItem slots with heroes, equipment or shop entries and sizes the
 * scroll content to match. Callers set pageIndex, careerType, isMasterHand or isSecondStone, then
 * call ItemsInit, TrainItemsInit, BuyStoreItemInit or SellStoreItemInit, each of which routes to
 * one show method. A show method reads a list from SDDataManager, initialises one slot per entry
 * from slot 0, hides unused slots or rows, and sets itemsCount, which callers read to show an
 * empty state. Hero lists ignore pageIndex and are sized as rows of three; equipment and shop
 * lists are paged by pageIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;

public class SDPageController : MonoBehaviour {
	/// <summary>
	/// Reusable slot pool indexed from 0 by every show method, so it must hold at least as many
	/// slots as the largest list or page rendered, and at least roundTableHeroesNumPerPage for the
	/// hero lists.
	/// </summary>
	public SDSingleItem[] items;
	public SDConstants.CareerType careerType;
	public int pageIndex;
	public bool isSecondStone;
	public bool isMasterHand;
	/// <summary>
	/// Entry count from the last fill; some show methods only increment it, so they depend on the
	/// entry point resetting it first.
	/// </summary>
	public int itemsCount;
	public SDEquipSelect equipSelect;
	public ScrollRect scrollRect;

	/// <summary>
	/// Height of one row of three hero slots, used as singleKnightHeight * (n / 3 + 1); 7 heroes
	/// gives 250 * 3 = 750, and 6 heroes also gives 750.
	/// </summary>
	private int singleKnightHeight = 250;
	/// <summary>
	/// Row height for equipment lists, applied to the full list count rather than to one page.
	/// </summary>
	private int singleEquipHeight = 250;

	void Start () {
	}

	/// <summary>
	/// Resets itemsCount, then picks one show method: for heroes by knightSelectType, where Train
	/// and StarUp share one list, otherwise by item type, with Sword and Shield both using the
	/// handheld list. An unmatched value leaves the slots untouched and itemsCount at 0.
	/// </summary>
	public void ItemsInit (SDConstants.ItemsType type) {
		itemsCount = 0;
		if (type == SDConstants.ItemsType.Hero) {
			if (SDGameManager.Instance.knightSelectType == SDConstants.KnightSelectType.Battlefield) {
				showHeroesOwnedToBattle ();
			} else if (SDGameManager.Instance.knightSelectType == SDConstants.KnightSelectType.Dispatch) {
				showHeroesOwnedToDispatch ();
			} else if (SDGameManager.Instance.knightSelectType == SDConstants.KnightSelectType.Mission) {
				showHeroesOwnedToMission ();
			} else if (SDGameManager.Instance.knightSelectType == SDConstants.KnightSelectType.Recruit) {
				showHeroesOwnedToRecruit ();
			} else if (SDGameManager.Instance.knightSelectType == SDConstants.KnightSelectType.All) {
				showHeroesOwned ();
			} else if (SDGameManager.Instance.knightSelectType == SDConstants.KnightSelectType.UsePotion) {
				showHeroesToUsePotion ();
			} else if (SDGameManager.Instance.knightSelectType == SDConstants.KnightSelectType.Train) {
				showHeroesOwnedToTrain ();
			} else if (SDGameManager.Instance.knightSelectType == SDConstants.KnightSelectType.StarUp) {
				showHeroesOwnedToTrain ();
			}

		} else if (type == SDConstants.ItemsType.Armor) {
			showArmorsUnequiped ();
		} else if (type == SDConstants.ItemsType.Sword || type == SDConstants.ItemsType.Shield) {
			showHandheldsUnequiped ();
		} else if (type == SDConstants.ItemsType.Stone) {
			showStonesUnequiped ();
		}
	}

	/// <summary>
	/// Packs owned heroes into consecutive slots, skipping the hero being trained and any hero
	/// whose hashCode appears in arrs.
	/// </summary>
	public void TrainItemsInit (List<int> arrs,int trainKnightHashcode) {
		itemsCount = 0;
		List<GDEHeroData> unTrainList = new List<GDEHeroData>();
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwned ();
		int count = 0;
		for (int i = 0; i < listHeroes.Count; i++) {
			bool isTraining = checkKnightInTrainTeam (listHeroes [i].hashCode, arrs);
			if (listHeroes [i].hashCode != trainKnightHashcode && isTraining==false) {
				itemsCount++;
				items [count].gameObject.SetActive (true);
				items [count].InitBattleHero (listHeroes [i]);
				count++;
			}
		}
		// Height uses the kept count; 4 kept heroes gives 250 * (4 / 3 + 1) = 500.
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (count / 3 + 1));
		// Hides the slots after the last kept hero, so heroes from an earlier fill disappear.
		for (int i = count; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			items [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Linear scan that stops at the first match; an empty list returns false.
	/// </summary>
	public bool checkKnightInTrainTeam(int hashcode,List<int> arrs){
		bool result = false;
		for (int i = 0; i < arrs.Count; i++) {
			if (arrs [i] == hashcode) {
				result = true;
				break;
			}
		}
		return result;

	}

	//商店购买
	public void BuyStoreItemInit (SDConstants.ItemsType type) {
		// Reset here because the shop methods only increment itemsCount.
		itemsCount = 0;
		if (type == SDConstants.ItemsType.Armor) {
			showArmorsToSell ();	
		} else if (type == SDConstants.ItemsType.Sword) {
			showSwordsToSell ();	
		} else if (type == SDConstants.ItemsType.Shield) {
			showShieldsToSell ();	
		} else if (type == SDConstants.ItemsType.Stone) {
			showStonesToSell ();	
		}
	}

	//当前拥有
	public void SellStoreItemInit (SDConstants.ItemsType type) {
		// itemsCount is not reset here; each owned method assigns it from its list count.
		if (type == SDConstants.ItemsType.Armor) {
			showArmorsOwned ();	
		} else if (type == SDConstants.ItemsType.Sword) {
			showSwordsOwned ();	
		} else if (type == SDConstants.ItemsType.Shield) {
			showShieldsOwned ();	
		} else if (type == SDConstants.ItemsType.Stone) {
			showStonesOwned ();	
		}
	}

	//备战英雄
	public void showHeroesOwned () {
		// Shows getMaxKnightHireNum slots: owned heroes first with knightPanel on, then empty
		// placeholders with emptyPanel on.
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwned ();

		int itemIndex = 0;
		itemsCount = listHeroes.Count;
		int count = SDDataManager.Instance.getMaxKnightHireNum();
		// Re-enables the row parent of every third slot first, because a previous fill may have
		// hidden rows further down.
		for (int i = 0; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			if (i % 3 == 0) {
				items [i].transform.parent.gameObject.SetActive (true);
			}
		}
		// When the number of owned heroes exceeds the hire limit, heroes past the limit get no
		// slot. With a limit of 8 and 5 heroes, 5 slots are filled, 3 show the empty panel, and
		// itemIndex ends at 8.
		for (int i = 0; i < count; i++) {
			if (i < itemsCount) {
				items [itemIndex].gameObject.SetActive (true);
				items[itemIndex].knightPanel.gameObject.SetActive(true);
				items[itemIndex].emptyPanel.gameObject.SetActive(false);
				items [itemIndex].InitKnight (listHeroes [i]);
			} else {
				items [itemIndex].gameObject.SetActive (true);
				items[itemIndex].knightPanel.gameObject.SetActive(false);
				items[itemIndex].emptyPanel.gameObject.SetActive(true);
			}
			itemIndex++;
		}

		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (itemIndex / 3 + 1));

		// Hides whole rows that start at or after itemIndex; with itemIndex 8, the rows starting
		// at slots 9, 12 and so on are hidden, while the row starting at 6 stays visible.
		for (int i = itemIndex; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			if (i % 3 == 0) {
				items [i].transform.parent.gameObject.SetActive (false);
			}
		}
	}

	//训练
	public void showHeroesOwnedToTrain () {
		// Fills slots in selection mode up to roundTableHeroesNumPerPage. Heroes beyond that cap
		// get no slot, though itemsCount and the height still count them.
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwned ();
		
		itemsCount = listHeroes.Count;
		for (int i = 0; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			if (i < itemsCount) {
				items [i].gameObject.SetActive (true);
				items [i].InitSelectKnight (listHeroes [i]);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (itemsCount / 3 + 1));
	}




	// 分享
	public void showHeroesToShare () {
		// Same layout as the training list, but each slot is filled with InitKnight.
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwned ();
		itemsCount = listHeroes.Count;
		for (int i = 0; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			if (i < itemsCount) {
				items [i].gameObject.SetActive (true);
				items [i].InitKnight (listHeroes [i]);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (itemsCount / 3 + 1));
	}

	// 有武将使用药水
	public void showHeroesToUsePotion () {
		// Gives every owned hero a slot with no cap, then hides the slots from the last hero up to
		// roundTableHeroesNumPerPage.
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwned ();
		int itemIndex = 0;
		itemsCount = listHeroes.Count;
		for (int i = 0; i < listHeroes.Count; i++) {
			items [itemIndex].gameObject.SetActive (true);
			items [itemIndex].InitSelectKnight (listHeroes [i]);
			itemIndex++;
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (itemIndex / 3 + 1));

		for (int i = itemIndex; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			items [i].gameObject.SetActive (false);
		}
	}

	// 酒馆招募
	public void showHeroesOwnedByLevel () {
		// Same placeholder grid as showHeroesOwned, using the list from GetHeroOwnedByLevel.
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwnedByLevel();
		int itemIndex = 0;
		itemsCount = listHeroes.Count;
		int count = SDDataManager.Instance.getMaxKnightHireNum();
		for (int i = 0; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			if (i % 3 == 0) {
				items [i].transform.parent.gameObject.SetActive (true);
			}
		}
		for (int i = 0; i < count; i++) {
			if (i < itemsCount) {
				items [itemIndex].gameObject.SetActive (true);
				items[itemIndex].knightPanel.gameObject.SetActive(true);
				items[itemIndex].emptyPanel.gameObject.SetActive(false);
				items [itemIndex].InitKnight (listHeroes [i]);
			} else {
				items [itemIndex].gameObject.SetActive (true);
				items[itemIndex].knightPanel.gameObject.SetActive(false);
				items[itemIndex].emptyPanel.gameObject.SetActive(true);
			}
			itemIndex++;
		}

		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (itemIndex / 3 + 1));

		for (int i = itemIndex; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			if (i % 3 == 0) {
				items [i].transform.parent.gameObject.SetActive (false);
			}
		}
	}

	//派遣武将
	public void showHeroesOwnedByFightForce () {
		// Same placeholder grid as showHeroesOwned, using the list from GetHeroOwnedByFightForce.
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwnedByFightForce();
		int itemIndex = 0;
		itemsCount = listHeroes.Count;
		int count = SDDataManager.Instance.getMaxKnightHireNum();
		for (int i = 0; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			if (i % 3 == 0) {
				items [i].transform.parent.gameObject.SetActive (true);
			}
		}
		for (int i = 0; i < count; i++) {
			if (i < itemsCount) {
				items [itemIndex].gameObject.SetActive (true);
				items[itemIndex].knightPanel.gameObject.SetActive(true);
				items[itemIndex].emptyPanel.gameObject.SetActive(false);
				items [itemIndex].InitKnight (listHeroes [i]);
			} else {
				items [itemIndex].gameObject.SetActive (true);
				items[itemIndex].knightPanel.gameObject.SetActive(false);
				items[itemIndex].emptyPanel.gameObject.SetActive(true);
			}
			itemIndex++;
		}

		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (itemIndex / 3 + 1));

		for (int i = itemIndex; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			if (i % 3 == 0) {
				items [i].transform.parent.gameObject.SetActive (false);
			}
		}
	}

	public void showHeroesOwnedToBattle () {
		// Skips heroes whose state is 1 and packs the rest, so a slot index runs behind its list
		// index after each skip. itemsCount counts only kept heroes and relies on ItemsInit having
		// reset it.
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwned ();
		int itemIndex = 0;
		for (int i = 0; i < listHeroes.Count; i++) {
			if (listHeroes [i].state == 1) {
				continue;
			}
			itemsCount++;
			items [itemIndex].gameObject.SetActive (true);
			items [itemIndex].InitBattleHero (listHeroes [i]);
			itemIndex++;
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (itemIndex / 3 + 1));

		for (int i = itemIndex; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			items [i].gameObject.SetActive (false);
		}
	}

	//派遣
	public void showHeroesOwnedToDispatch () {
		// Same packing as the battle list, but it skips state 2 and fills slots with InitHero.
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwned ();
		int itemIndex = 0;
		for (int i = 0; i < listHeroes.Count; i++) {
			if (listHeroes [i].state == 2) {
				continue;
			}
			itemsCount++;
			items [itemIndex].gameObject.SetActive (true);
			items [itemIndex].InitHero (listHeroes [i]);
			itemIndex++;
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (itemIndex / 3 + 1));

		for (int i = itemIndex; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			items [i].gameObject.SetActive (false);
		}
	}

	// 派遣任务武将
	public void showHeroesOwnedToMission () {
		// Same packing, skipping heroes whose state is 3.
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwned ();
		int itemIndex = 0;
		for (int i = 0; i < listHeroes.Count; i++) {
			if (listHeroes [i].state == 3) {
				continue;
			}
			itemsCount++;
			items [itemIndex].gameObject.SetActive (true);
			items [itemIndex].InitHero (listHeroes [i]);
			itemIndex++;
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (itemIndex / 3 + 1));

		for (int i = itemIndex; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			items [i].gameObject.SetActive (false);
		}
	}

	// 招募武将
	public void showHeroesOwnedToRecruit () {
		// Same packing, skipping heroes whose state is 4.
		List<GDEHeroData> listHeroes = SDDataManager.Instance.GetHeroOwned ();
		int itemIndex = 0;
		for (int i = 0; i < listHeroes.Count; i++) {
			if (listHeroes [i].state == 4) {
				continue;
			}
			itemsCount++;
			items [itemIndex].gameObject.SetActive (true);
			items [itemIndex].InitHero (listHeroes [i]);
			itemIndex++;
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleKnightHeight * (itemIndex / 3 + 1));

		for (int i = itemIndex; i < SDConstants.roundTableHeroesNumPerPage; i++) {
			items [i].gameObject.SetActive (false);
		}
	}

	public void showArmorsUnequiped () {
		// Unequipped armors for careerType, minus one entry that matches both the id and the level
		// of the armor the current team hero wears.
		List<GDEArmorData> listArmors = SDDataManager.Instance.GetAllUnequipArmorsByCareerType (careerType, true);
		int hashcode = SDDataManager.Instance.GetHeroHashcodeByTeamIndex (SDGameManager.Instance.currentHeroTeamIndex);
		GDEEquipmentData heroEquip = SDDataManager.Instance.GetHeroEquipArmor (hashcode);
		// A null result or an equipId of 0 skips the removal. The break right after Remove is
		// required, since changing a list inside foreach would throw on the next iteration.
		if (heroEquip != null && heroEquip.equipId != 0) {
			foreach (GDEArmorData armorData in listArmors) {
				if (armorData.id == heroEquip.equipId && armorData.lv == heroEquip.equipLv) {
					listArmors.Remove (armorData);
					break;
				}
			}
		}

		itemsCount = listArmors.Count;

		// Tells equipSelect whether to show its empty notice.
		if (itemsCount <= 0) {
			equipSelect.refeshEmptyEquipPanel (true);
		} else {
			equipSelect.refeshEmptyEquipPanel (false);
		}

		for (int i = 0; i < SDConstants.equipNumPerPage; i++) {
			// Maps a slot to a list entry as pageIndex * equipNumPerPage + i, so page index 1
			// starts at entry equipNumPerPage.
			int itemIndex = pageIndex * SDConstants.equipNumPerPage + i;
			if (itemIndex < listArmors.Count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = listArmors [itemIndex].lv;
				items [i].itemNum = listArmors [itemIndex].num;
				items [i].InitArmor (listArmors [itemIndex].id);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}

		// Height is based on the whole list, not the visible page.
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleEquipHeight * (listArmors.Count / 3 + 1));
	}

	public void showHandheldsUnequiped () {
		// Follows the same flow as the armor list. isMasterHand picks which hand's current item is
		// left out, and both swords and shields are displayed with InitSword.
		List<GDEHandheldData> listHandhelds = SDDataManager.Instance.GetAllUnequipHandheldsByCareerType (careerType, true);
		int hashcode = SDDataManager.Instance.GetHeroHashcodeByTeamIndex (SDGameManager.Instance.currentHeroTeamIndex);
		GDEEquipmentData heroEquip;
		if (isMasterHand) {
			heroEquip = SDDataManager.Instance.GetHeroEquipMasterHand (hashcode);
		} else {
			heroEquip = SDDataManager.Instance.GetHeroEquipSlaveHand (hashcode);
		}
		if (heroEquip != null && heroEquip.equipId != 0) {
			foreach (GDEHandheldData handheldData in listHandhelds) {
				if (handheldData.id == heroEquip.equipId && handheldData.lv == heroEquip.equipLv) {
					listHandhelds.Remove (handheldData);
					break;
				}
			}
		}

		itemsCount = listHandhelds.Count;
		if (itemsCount <= 0) {
			equipSelect.refeshEmptyEquipPanel (true);
		} else {
			equipSelect.refeshEmptyEquipPanel (false);
		}
		
		for (int i = 0; i < SDConstants.equipNumPerPage; i++) {
			int itemIndex = pageIndex * SDConstants.equipNumPerPage + i;
			if (itemIndex < listHandhelds.Count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = listHandhelds [itemIndex].lv;
				items [i].itemNum = listHandhelds [itemIndex].num;
				items [i].InitSword (listHandhelds [itemIndex].id);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}

		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleEquipHeight * (listHandhelds.Count / 3 + 1));
	}

	public void showStonesUnequiped () {
		// Follows the same flow as the armor list, with isSecondStone picking which stone slot's
		// current stone is left out.
		List<GDEStoneData> listStone = SDDataManager.Instance.GetAllUnequipStonesByCareerType (careerType, true);
		int hashcode = SDDataManager.Instance.GetHeroHashcodeByTeamIndex (SDGameManager.Instance.currentHeroTeamIndex);
		GDEEquipmentData heroEquip = SDDataManager.Instance.GetHeroEquipStone (hashcode,isSecondStone);
		if (heroEquip != null && heroEquip.equipId != 0) {
			foreach (GDEStoneData stoneData in listStone) {
				if (stoneData.id == heroEquip.equipId && stoneData.lv == heroEquip.equipLv) {
					listStone.Remove (stoneData);
					break;
				}
			}
		}

		itemsCount = listStone.Count;
		if (itemsCount <= 0) {
			equipSelect.refeshEmptyEquipPanel (true);
		} else {
			equipSelect.refeshEmptyEquipPanel (false);
		}

		for (int i = 0; i < SDConstants.equipNumPerPage; i++) {
			int itemIndex = pageIndex * SDConstants.equipNumPerPage + i;
			if (itemIndex < listStone.Count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = listStone [itemIndex].lv;
				items [i].itemNum = listStone [itemIndex].num;
				items [i].InitStone (listStone [itemIndex].id);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleEquipHeight * (listStone.Count / 3 + 1));
	}

	public void showArmorsToSell () {
		// Scans the ArmorStore CSV rows in order and stops at the first row whose minLevel exceeds
		// the highest passed level, so only the leading unlocked rows are listed. With minLevels
		// 1, 2, 5, 3 and a pass level of 3, count is 2 and the later row with minLevel 3 is never
		// shown.
		int count = 0;
		int passLevel = SDDataManager.Instance.GetMaxPassLevel ();
		List<Dictionary<string,string>> listArmors = SDDataManager.Instance.ReadFromCSV ("ArmorStore");
		for (int i = 0; i < listArmors.Count; i++) {
			Dictionary<string,string> armor = listArmors [i];
			int minLevel = SDDataManager.Instance.getInteger (armor ["minLevel"]);
			if (minLevel > passLevel) {
				count = i;
				break;
			}
			itemsCount++;
			count = i + 1;
		}
		// Pages by itemsNumPerPage and shows each entry at level 1 with quantity 1; the scroll
		// content is not resized here.
		for (int i = 0; i < SDConstants.itemsNumPerPage; i++) {
			int index = pageIndex * SDConstants.itemsNumPerPage + i;
			if (index < count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = 1;
				items [i].itemNum = 1;
				Dictionary<string,string> armor = listArmors [index];
				int itemId = SDDataManager.Instance.getInteger (armor ["id"]);
				items [i].InitArmor (itemId);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}
	}

	public void showSwordsToSell () {
		// Same leading-unlocked-rows scan over SwordStore, displayed with InitSword.
		int count = 0;
		int passLevel = SDDataManager.Instance.GetMaxPassLevel ();
		List<Dictionary<string,string>> listSwords = SDDataManager.Instance.ReadFromCSV ("SwordStore");
		for (int i = 0; i < listSwords.Count; i++) {
			Dictionary<string,string> sword = listSwords [i];
			int minLevel = SDDataManager.Instance.getInteger (sword ["minLevel"]);
			if (minLevel > passLevel) {
				count = i;
				break;
			}
			itemsCount++;
			count = i + 1;
		}
		for (int i = 0; i < SDConstants.itemsNumPerPage; i++) {
			int index = pageIndex * SDConstants.itemsNumPerPage + i;
			if (index < count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = 1;
				items [i].itemNum = 1;
				Dictionary<string,string> sword = listSwords [index];
				int itemId = SDDataManager.Instance.getInteger (sword ["id"]);
				items [i].InitSword (itemId);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}
	}

	public void showShieldsToSell () {
		// Same leading-unlocked-rows scan over ShieldStore, displayed with InitShield.
		int count = 0;
		int passLevel = SDDataManager.Instance.GetMaxPassLevel ();
		List<Dictionary<string,string>> listShields = SDDataManager.Instance.ReadFromCSV ("ShieldStore");
		for (int i = 0; i < listShields.Count; i++) {
			Dictionary<string,string> shield = listShields [i];
			int minLevel = SDDataManager.Instance.getInteger (shield ["minLevel"]);
			if (minLevel > passLevel) {
				count = i;
				break;
			}
			itemsCount++;
			count = i + 1;
		}
		for (int i = 0; i < SDConstants.itemsNumPerPage; i++) {
			int index = pageIndex * SDConstants.itemsNumPerPage + i;
			if (index < count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = 1;
				items [i].itemNum = 1;
				Dictionary<string,string> shield = listShields [index];
				int itemId = SDDataManager.Instance.getInteger (shield ["id"]);
				items [i].InitShield (itemId);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}
	}

	public void showStonesToSell () {
		// Same leading-unlocked-rows scan over StoneStore, displayed with InitStone.
		int count = 0;
		int passLevel = SDDataManager.Instance.GetMaxPassLevel ();
		List<Dictionary<string,string>> listStones = SDDataManager.Instance.ReadFromCSV ("StoneStore");
		for (int i = 0; i < listStones.Count; i++) {
			Dictionary<string,string> stone = listStones [i];
			int minLevel = SDDataManager.Instance.getInteger (stone ["minLevel"]);
			if (minLevel > passLevel) {
				count = i;
				break;	
			}
			itemsCount++;
			count = i + 1;
		}
		for (int i = 0; i < SDConstants.itemsNumPerPage; i++) {
			int index = pageIndex * SDConstants.itemsNumPerPage + i;
			if (index < count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = 1;
				items [i].itemNum = 1;
				Dictionary<string,string> stone = listStones [index];
				int itemId = SDDataManager.Instance.getInteger (stone ["id"]);
				items [i].InitStone (itemId);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}
	}


	public void showArmorsOwned () {
		// Unequipped armors with no careerType filter, paged by itemsNumPerPage rather than
		// equipNumPerPage.
		List<GDEArmorData> listArmors = SDDataManager.Instance.GetAllUnequipArmors (false);
		itemsCount = listArmors.Count;

		for (int i = 0; i < SDConstants.itemsNumPerPage; i++) {
			int itemIndex = pageIndex * SDConstants.itemsNumPerPage + i;
			if (itemIndex < listArmors.Count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = listArmors [itemIndex].lv;
				items [i].itemNum = listArmors [itemIndex].num;
				items [i].InitArmor (listArmors [itemIndex].id);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleEquipHeight * (listArmors.Count / 3 + 1));	}

	public void showSwordsOwned () {
		// Same paging as the owned armors, over the unequipped swords.
		List<GDEHandheldData> listHandhelds = SDDataManager.Instance.GetAllUnequipHandheldSword (false);
		itemsCount = listHandhelds.Count;

		for (int i = 0; i < SDConstants.itemsNumPerPage; i++) {
			int itemIndex = pageIndex * SDConstants.itemsNumPerPage + i;
			if (itemIndex < listHandhelds.Count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = listHandhelds [itemIndex].lv;
				items [i].itemNum = listHandhelds [itemIndex].num;
				items [i].InitSword (listHandhelds [itemIndex].id);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}

		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleEquipHeight * (listHandhelds.Count / 3 + 1));
	}

	public void showShieldsOwned () {
		// Same paging over the unequipped shields, displayed with InitShield.
		List<GDEHandheldData> listHandhelds = SDDataManager.Instance.GetAllUnequipHandheldShield (false);
		itemsCount = listHandhelds.Count;

		for (int i = 0; i < SDConstants.itemsNumPerPage; i++) {
			int itemIndex = pageIndex * SDConstants.itemsNumPerPage + i;
			if (itemIndex < listHandhelds.Count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = listHandhelds [itemIndex].lv;
				items [i].itemNum = listHandhelds [itemIndex].num;
				items [i].InitShield (listHandhelds [itemIndex].id);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}
		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleEquipHeight * (listHandhelds.Count / 3 + 1));
	}

	public void showStonesOwned () {
		// Same paging over the unequipped stones, displayed with InitStone.
		List<GDEStoneData> listStone = SDDataManager.Instance.GetAllUnequipStones (false);
		itemsCount = listStone.Count;
		for (int i = 0; i < SDConstants.itemsNumPerPage; i++) {
			int itemIndex = pageIndex * SDConstants.itemsNumPerPage + i;
			if (itemIndex < listStone.Count) {
				items [i].gameObject.SetActive (true);
				items [i].itemLevel = listStone [itemIndex].lv;
				items [i].itemNum = listStone [itemIndex].num;
				items [i].InitStone (listStone [itemIndex].id);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}

		scrollRect.content.sizeDelta = new Vector2 (scrollRect.content.sizeDelta.x, singleEquipHeight * (listStone.Count / 3 + 1));
	}
}
