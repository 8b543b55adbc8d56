/*
 * Runs a daily-refreshing shop panel and fills its slots with random goods. Once per calendar day
 * (or on a paid refresh), refreshGoods picks a category for each slot and then a random id from
 * the matching CSV table. Each pick is saved through SDDataManager.setGood. updateGoods reads
 * those saved goods back by index into the storeItems views, so what is shown always comes from
 * stored data. Two date stamps in PlayerPrefs, kept as yyyyMMdd strings, gate the goods refresh
 * and the random-equipment button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTStorePanel : MonoBehaviour
{
	public SDConstants.ForgeType goodsType;
	public SDSingleEquipItem[] storeItems;
	public int nextRefreshTime;
	public Text cdTimeText;
	public RTStoreItemDetail storeItemDetail;
	public RTBasicRedDotController redDotController;
	public SLPlayerInfoController playerInfoController;
	public Transform getRandomEquipBtn;

	void Start()
	{

	}

	/// <summary>
	/// Order matters here: showGoods may regenerate and save today's goods, and updateGoods then
	/// binds whatever is stored. The countdown label shows tomorrow's date followed by 00:00, which
	/// is when the next daily refresh becomes due.
	/// </summary>
	public void initStorePanel()
	{
		redDotController.hideRedDot();
		showGoods();
		updateGoods();
		refeshRandomEquipBtnState();
		string nextRefreshTimeStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().AddDays(1).ToString("yyyy-MM-dd") + " 00:00";
		cdTimeText.text = nextRefreshTimeStr;
	}

	/// <summary>
	/// The button is shown only when the stored date differs from today and at least one of the
	/// armor, handheld or stone unequipped stores is below its limit. In every other case it is
	/// hidden.
	/// </summary>
	public void refeshRandomEquipBtnState()
	{
		bool isArmorFull = PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(false);
		bool isHandheldFull = PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(false);
		bool isStoneFull = PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum(false);
		if (checkLastGetEquipTime())
		{
			if (!isArmorFull || !isHandheldFull || !isStoneFull)
			{
				getRandomEquipBtn.gameObject.SetActive(true);
			}
			else
			{
				getRandomEquipBtn.gameObject.SetActive(false);
			}
		}
		else
		{
			getRandomEquipBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The default 19700101 makes a missing key count as a new day. Both strings use the same
	/// yyyyMMdd format, so string inequality means a different calendar day.
	/// </summary>
	public bool checkLastGetEquipTime()
	{
		bool ifGet = false;
		string lastGetEquipTimeStr = PlayerPrefs.GetString("randomGoodsRefreshTime", "19700101");
		string currTimeStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
		if (lastGetEquipTimeStr != currTimeStr)
		{
			ifGet = true;
		}
		return ifGet;
	}

	/// <summary>
	/// The stamp is written before regenerating, so reopening the panel later the same day keeps
	/// the same goods.
	/// </summary>
	public void showGoods()
	{
		string lastTimeStr = PlayerPrefs.GetString("goodsRefreshTime", "19700101");
		string currTimeStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
		if (lastTimeStr != currTimeStr)
		{
			saveCurrentRefreshTime();
			refreshGoods();
		}
	}

	public void saveCurrentRefreshTime()
	{
		string currTimeStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
		PlayerPrefs.SetString("goodsRefreshTime", currTimeStr);
	}

	public void refreshGoods()
	{
		Debug.Log("refreshGoods");
		// The loop below reseeds on every slot and does not use this value.
		int currSeed = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));
		for (int i = 0; i < SDConstants.storeItemsNum; i++)
		{
			int tempType;
			int tempSeed = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));
			// Unity's global Random is reseeded per slot from the current time to the second, plus
			// the slot index. This gives each slot a different sequence. Two refreshes within the
			// same second produce identical picks.
			Random.InitState(tempSeed * 10 + i);
			// The slot layout is: 0–3 get a random type 0, 1 or 2 (the upper bound of Range is
			// exclusive), 4–7 type 3, 8–11 type 4, and every later slot up to storeItemsNum type
			// 5.
			if (i < 4)
			{
				tempType = Random.Range(0, 3);
			}
			else if (i > 3 && i < 8)
			{
				tempType = 3;
			}
			else if (i > 7 && i < 12)
			{
				tempType = 4;
			}
			else
			{
				tempType = 5;
			}
			// goodsType is a field rather than a parameter, so it must be set immediately before
			// chooseAGoodToSell reads it.
			goodsType = (SDConstants.ForgeType)tempType;
			chooseAGoodToSell(i);
		}
		updateGoods();
	}

	/// <summary>
	/// A type matching none of the branches stores id 0. The gem branch always stores id 20.
	/// </summary>
	public void chooseAGoodToSell(int goodIndex)
	{
		int goodId = 0;
		if (goodsType == SDConstants.ForgeType.Handheld)
		{
			goodId = getEquipGoodId("handheld");
		}
		else if (goodsType == SDConstants.ForgeType.Armor)
		{
			goodId = getEquipGoodId("armor");
		}
		else if (goodsType == SDConstants.ForgeType.Stone)
		{
			goodId = getEquipGoodId("stone");
		}
		else if (goodsType == SDConstants.ForgeType.Potion)
		{
			goodId = getPotionGoodId();
		}
		else if (goodsType == SDConstants.ForgeType.Material)
		{
			goodId = getMaterialId();
		}
		else if (goodsType == SDConstants.ForgeType.Gem)
		{
			goodId = 20;
		}
		PersistentSingleton<SDDataManager>.Instance.setGood(goodIndex, goodId, (int)goodsType, false);
	}

	/// <summary>
	/// Rarity is drawn once, and the rows are then filtered by that rarity, by the level window and
	/// by excluding id 9999. At least one row must survive the filter, or the indexing below
	/// throws.
	/// </summary>
	public int getEquipGoodId(string fileName)
	{
		int goodId = 0;
		List<Dictionary<string, string>> originDataArr = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
		List<Dictionary<string, string>> tempEquipDataArr = new List<Dictionary<string, string>>();
		int randomRarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0f, 0.7f, 0.21f, 0.06f, 0.03f);
		int currForgeLevel = PersistentSingleton<SDDataManager>.Instance.getForgeLevel();
		// Level window is forge level −1 to +2, clamped to 1..10. For example, forge level 5 gives
		// 4..7, level 1 gives 1..3, and level 9 gives 8..10.
		int minEquipLevel = currForgeLevel - 1 < 1 ? 1 : currForgeLevel - 1;
		int maxEquipLevel = currForgeLevel + 2 > 10 ? 10 : currForgeLevel + 2;
		for (int i = 0; i < originDataArr.Count; i++)
		{
			Dictionary<string, string> equipData = originDataArr[i];
			if (equipData["rarity"] == randomRarity.ToString()
				&& checkMeetForgeLevel(PersistentSingleton<SDDataManager>.Instance.getInteger(equipData["level"]), minEquipLevel, maxEquipLevel)
				&& equipData["id"] != "9999")
			{
				tempEquipDataArr.Add(equipData);
			}
		}
		goodId = PersistentSingleton<SDDataManager>.Instance.getInteger(tempEquipDataArr[Random.Range(0, tempEquipDataArr.Count)]["id"]);
		return goodId;
	}

	/// <summary>
	/// The check is inclusive at both ends.
	/// </summary>
	public bool checkMeetForgeLevel(int lv, int minLv, int maxLv)
	{
		bool ifFit = false;
		if (lv >= minLv && lv <= maxLv)
		{
			ifFit = true;
		}
		return ifFit;
	}

	/// <summary>
	/// Same pattern as equipment, with no level filter and id 99999 excluded.
	/// </summary>
	public int getPotionGoodId()
	{
		int goodId = 0;
		List<Dictionary<string, string>> originDataArr = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
		List<Dictionary<string, string>> tempPotionDataArr = new List<Dictionary<string, string>>();
		int randomRarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0f, 0f, 0.11f, 0.06f, 0.04f);
		for (int i = 0; i < originDataArr.Count; i++)
		{
			Dictionary<string, string> equipData = originDataArr[i];
			if (equipData["rarity"] == randomRarity.ToString() && equipData["id"] != "99999")
			{
				tempPotionDataArr.Add(equipData);
			}
		}
		goodId = PersistentSingleton<SDDataManager>.Instance.getInteger(tempPotionDataArr[Random.Range(0, tempPotionDataArr.Count)]["id"]);
		return goodId;
	}

	public int getMaterialId()
	{
		int goodId = 0;
		List<Dictionary<string, string>> originDataArr = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
		List<Dictionary<string, string>> tempMaterialDataArr = new List<Dictionary<string, string>>();
		int randomRarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0.55f, 0.24f, 0.11f, 0.06f, 0.04f);
		for (int i = 0; i < originDataArr.Count; i++)
		{
			Dictionary<string, string> equipData = originDataArr[i];
			if (equipData["rarity"] == randomRarity.ToString())
			{
				tempMaterialDataArr.Add(equipData);
			}
		}
		goodId = PersistentSingleton<SDDataManager>.Instance.getInteger(tempMaterialDataArr[Random.Range(0, tempMaterialDataArr.Count)]["id"]);
		return goodId;
	}

	/// <summary>
	/// Maps the stored goodType numbers to item initializers: 0 armor, 1 handheld, 2 stone, 3
	/// potion, 4 material, 5 gem. Any other value leaves only the index and sold flag set.
	/// storeItems must hold at least storeItemsNum entries.
	/// </summary>
	public void updateGoods()
	{
		for (int i = 0; i < SDConstants.storeItemsNum; i++)
		{
			GameDataEditor.GDEGoodData goodData = PersistentSingleton<SDDataManager>.Instance.getGood(i);
			storeItems[i].itemIndex = i;
			storeItems[i].isSold = goodData.isSold;
			if (goodData.goodType == 1)
			{
				storeItems[i].InitHandheld(goodData.id);
			}
			else if (goodData.goodType == 0)
			{
				storeItems[i].InitArmor(goodData.id);
			}
			else if (goodData.goodType == 2)
			{
				storeItems[i].InitStone(goodData.id);
			}
			else if (goodData.goodType == 3)
			{
				storeItems[i].InitPotion(goodData.id);
			}
			else if (goodData.goodType == 4)
			{
				storeItems[i].InitMaterial(goodData.id);
			}
			else if (goodData.goodType == 5)
			{
				storeItems[i].InitGem(goodData.id);
			}
		}
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}

	public void refreshGoodsSuccess()
	{
		saveCurrentRefreshTime();
		refreshGoods();
	}

	/// <summary>
	/// A refresh costs 10 gems. When gems are short, the player's purchase store is opened and a
	/// notice popup appears instead.
	/// </summary>
	public void refreshByGemBtnTapped()
	{
		if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= 10)
		{
			PersistentSingleton<SDDataManager>.Instance.ChangeGem(-10);
			saveCurrentRefreshTime();
			refreshGoods();
		}
		else
		{
			string notice = SDGameManager.T("DiamondNotEnough");
			playerInfoController.inPurchaseStoreBtnTapped();
			SLPopoutController.CreatePopoutMessage(notice, 901);
		}
	}
}
