using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// Gear list for one equip slot of one knight (slot 0 armor, 1 master hand, 2 slave hand, 3 stone 1,
/// 4 stone 2). Its page controller lists the unequipped pieces that suit the knight's career; a tile
/// tap wears that piece, the remove button takes the worn one off.
/// </summary>
public class SDEquipSelect : MonoBehaviour {
	public SDPageController pageController;
	public Transform emptyEquipPanel;
	public Transform removeBtn;
	public SDHeroDetail heroDetail;
	public int heroHashcode;
	public int slot;

	public void initEquipSelect (int hashcode, int equipSlot) {
		heroHashcode = hashcode;
		slot = equipSlot;
		pageController.careerType = (SDConstants.CareerType)(SDDataManager.Instance.getHeroIdByHashCode (hashcode) / 100000);
		pageController.isMasterHand = slot == 1;
		pageController.isSecondStone = slot == 4;
		pageController.pageIndex = 0;
		InitEquipSelectPanel ();
	}

	/// <summary>
	/// Lists the current page again, e.g. after forging added pieces.
	/// </summary>
	public void InitEquipSelectPanel () {
		if (slot == 0) {
			pageController.ItemsInit (SDConstants.ItemsType.Armor);
		} else if (slot <= 2) {
			pageController.ItemsInit (SDConstants.ItemsType.Sword);
		} else {
			pageController.ItemsInit (SDConstants.ItemsType.Stone);
		}
		GDEEquipmentData equiped = getEquiped ();
		removeBtn.gameObject.SetActive (equiped != null && equiped.equipId != 0);
	}

	public void refeshEmptyEquipPanel (bool isEmpty) {
		emptyEquipPanel.gameObject.SetActive (isEmpty);
	}

	public void nextPageBtnTapped () {
		if ((pageController.pageIndex + 1) * SDConstants.equipNumPerPage < pageController.itemsCount) {
			pageController.pageIndex++;
			InitEquipSelectPanel ();
		}
	}

	public void prevPageBtnTapped () {
		if (pageController.pageIndex > 0) {
			pageController.pageIndex--;
			InitEquipSelectPanel ();
		}
	}

	GDEEquipmentData getEquiped () {
		if (slot == 0) {
			return SDDataManager.Instance.GetHeroEquipArmor (heroHashcode);
		} else if (slot == 1) {
			return SDDataManager.Instance.GetHeroEquipMasterHand (heroHashcode);
		} else if (slot == 2) {
			return SDDataManager.Instance.GetHeroEquipSlaveHand (heroHashcode);
		}
		return SDDataManager.Instance.GetHeroEquipStone (heroHashcode, slot == 4);
	}

	/// <summary>
	/// Wears the tile's piece in the slot. A worn piece comes back to the bag, so a full bag refuses
	/// the swap.
	/// </summary>
	public void equipItem (SDSingleItem item) {
		GDEEquipmentData equiped = getEquiped ();
		int equipedId = equiped == null ? 0 : equiped.equipId;
		bool isFull = false;
		if (equipedId != 0) {
			if (slot == 0) {
				isFull = SDDataManager.Instance.checkReplaceArmorUpToMaxNum (equipedId, item.itemId);
			} else if (slot <= 2) {
				isFull = SDDataManager.Instance.checkReplaceHandheldUpToMaxNum (equipedId, item.itemId);
			} else {
				isFull = SDDataManager.Instance.checkReplaceStoneUpToMaxNum (equipedId, item.itemId);
			}
		}
		if (isFull) {
			SLPopoutController.CreatePopoutMessage (SDGameManager.T ("Inventory_Full_Rearrange"), 901);
			return;
		}
		if (slot == 0) {
			SDDataManager.Instance.equipArmor (heroHashcode, item.itemId, item.itemLevel, item.itemType, SDDataManager.Instance.getArmorFightForce (item.itemId));
		} else if (slot <= 2) {
			SDDataManager.Instance.equipHandheld (heroHashcode, item.itemId, item.itemLevel, item.itemType, SDDataManager.Instance.getHandheldFightForce (item.itemId), slot == 1);
		} else {
			SDDataManager.Instance.equipStone (heroHashcode, item.itemId, item.itemLevel, item.itemType, SDDataManager.Instance.getStoneFightForce (item.itemId), slot == 4);
		}
		closeBtnTapped ();
	}

	public void removeEquipBtnTapped () {
		GDEEquipmentData equiped = getEquiped ();
		if (equiped == null || equiped.equipId == 0) {
			return;
		}
		bool isFull;
		if (slot == 0) {
			isFull = SDDataManager.Instance.checkRemoveArmorUpToMaxNum (equiped.equipId);
		} else if (slot <= 2) {
			isFull = SDDataManager.Instance.checkRemoveHandheldUpToMaxNum (equiped.equipId);
		} else {
			isFull = SDDataManager.Instance.checkRemoveStoneUpToMaxNum (equiped.equipId);
		}
		if (isFull) {
			SLPopoutController.CreatePopoutMessage (SDGameManager.T ("Inventory_Full_Rearrange"), 901);
			return;
		}
		if (slot == 0) {
			SDDataManager.Instance.removeEquipedArmor (heroHashcode);
		} else if (slot == 1) {
			SDDataManager.Instance.removeEquipedMasterHand (heroHashcode);
		} else if (slot == 2) {
			SDDataManager.Instance.removeEquipedSlaveHand (heroHashcode);
		} else if (slot == 3) {
			SDDataManager.Instance.removeEquipedStone1 (heroHashcode);
		} else {
			SDDataManager.Instance.removeEquipedStone2 (heroHashcode);
		}
		closeBtnTapped ();
	}

	/// <summary>
	/// The knight's detail is drawn again so it shows the slot and fight force as they now are.
	/// </summary>
	public void closeBtnTapped () {
		UIEffectManager.Instance.hideAnimFadeOut (transform);
		heroDetail.InitHeroDetailPanel (heroHashcode);
	}
}
