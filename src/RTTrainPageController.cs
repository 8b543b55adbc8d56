/*
 * Manages up to six "consumed" heroes, tracked by hashcode, that feed a training target chosen in
 * trainPanel. knightHashcodeArr is the single source of truth. Each change rebuilds the fixed
 * six-slot items array from it, and trainPanel is told to recompute totals. consumeAllKnights
 * fires every listed hero, through the discard-equipment path where SDDataManager reports it is
 * needed, and then empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RTTrainPageController : MonoBehaviour
{
	public RTTrainPanel trainPanel;
	public RTSingleTrainItem[] items;
	public ScrollRect scrollRect;
	public int itemsCount = 0;
	public List<int> knightHashcodeArr;
	public Transform heroesSelectPanel;
	public int singleKnightHeight = 180;

	void Start()
	{
	}

	public void ItemsInit()
	{
		itemsCount = 0;
		knightHashcodeArr = new List<int>();
		// The content height is reset to two rows.
		scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, singleKnightHeight * 2);
		scrollRect.content.localPosition = Vector3.zero;
		initKnightItems();
	}

	/// <summary>
	/// Slots are indexed by list position, so the list must not exceed six entries or the items
	/// array.
	/// </summary>
	public void addTrainKnight(int heroHashcode)
	{
		knightHashcodeArr.Add(heroHashcode);
		initKnightItems();
	}

	public void removeTrainKnight(int heroHashcode)
	{
		for (int i = 0; i < knightHashcodeArr.Count; i++)
		{
			if (knightHashcodeArr[i] == heroHashcode)
			{
				// Only the first matching hashcode is removed.
				knightHashcodeArr.Remove(knightHashcodeArr[i]);
				break;
			}
		}
		initKnightItems();
		trainPanel.refreshTrainNumAndExp();
	}

	/// <summary>
	/// Fills one slot per listed hero in order and clears the remaining slots up to index 5. items
	/// must therefore have at least six entries.
	/// </summary>
	public void initKnightItems()
	{
		int tempItemsCount = 0;
		for (int i = 0; i < knightHashcodeArr.Count; i++)
		{
			items[i].gameObject.SetActive(true);
			items[i].InitKnight(knightHashcodeArr[i]);
			tempItemsCount++;
		}
		for (int i = tempItemsCount; i < 6; i++)
		{
			items[i].initEmpty();
		}
	}

	/// <summary>
	/// A training target must be selected first, since a hashcode of 0 means none is chosen.
	/// </summary>
	public void addTrainKnightBtnTapped()
	{
		if (trainPanel.traiKnightHashcode != 0)
		{
			showHeroesSelectPanel();
		}
		else
		{
			string notice = SDGameManager.T("SelectTrainKnight");
			SLPopoutController.CreatePopoutMessage(notice, 901);
		}
	}

	public void showHeroesSelectPanel()
	{
		// These global flags tell the shared hero selector which mode it is running in. They are
		// set before it is initialized.
		PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
		PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.TrainConsume;
		heroesSelectPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
		SDHeroesSelect heroesSelect = heroesSelectPanel.GetComponent<SDHeroesSelect>();
		heroesSelect.resetScollViewPosition();
		heroesSelect.trainKnightsInit(knightHashcodeArr, trainPanel.traiKnightHashcode);
	}

	public bool checkConsumedKnightsInBattle()
	{
		bool ifInBattle = false;
		for (int i = 0; i < knightHashcodeArr.Count; i++)
		{
			GameDataEditor.GDEHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(knightHashcodeArr[i]);
			// State 1 is what this check treats as in battle. It stops at the first match.
			if (heroData.state == 1)
			{
				ifInBattle = true;
				break;
			}
		}
		return ifInBattle;
	}

	public void consumeAllKnights()
	{
		for (int i = 0; i < knightHashcodeArr.Count; i++)
		{
			// When SDDataManager reports the check true, the hero's equipment ids are captured
			// first so they can be passed to the discard check after firing.
			if (PersistentSingleton<SDDataManager>.Instance.checkFireHeroEquipsUnequipedUpToMaxNum(knightHashcodeArr[i]))
			{
				checkEquipsToAddBeforeFiredKnight(knightHashcodeArr[i]);
			}
			else
			{
				PersistentSingleton<SDDataManager>.Instance.fireHeroOwned(knightHashcodeArr[i]);
			}
		}
		knightHashcodeArr.Clear();
		initKnightItems();
		trainPanel.refreshTrainNumAndExp();
	}

	public void checkEquipsToAddBeforeFiredKnight(int hashcode)
	{
		GameDataEditor.GDEHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(hashcode);
		// An empty slot contributes 0. The ids are read before fireHeroOwned so they come from the
		// hero record as it was before firing.
		int armorEquipUid = heroData.equipedArmor == null ? 0 : heroData.equipedArmor.equipId;
		int handheld1EquipUid = heroData.equipedMasterHand == null ? 0 : heroData.equipedMasterHand.equipId;
		int handheld2EquipUid = heroData.equipedSlaveHand == null ? 0 : heroData.equipedSlaveHand.equipId;
		int stone1EquipUid = heroData.equipedStone1 == null ? 0 : heroData.equipedStone1.equipId;
		int stone2EquipUid = heroData.equipedStone2 == null ? 0 : heroData.equipedStone2.equipId;
		PersistentSingleton<SDDataManager>.Instance.fireHeroOwned(hashcode);
		PersistentSingleton<SDDataManager>.Instance.checkEquipsToDiscard(armorEquipUid, handheld1EquipUid, handheld2EquipUid, stone1EquipUid, stone2EquipUid);
	}

	public void addLowRarityKnights()
	{
		if (trainPanel.traiKnightHashcode != 0)
		{
			List<GameDataEditor.GDEHeroData> rank1HerosList = PersistentSingleton<SDDataManager>.Instance.GetLevel1HeroOwnedIdle();
			int hashcodeArrCount = 0;
			// A null or empty idle list leaves the current selection untouched. Otherwise the
			// selection is replaced by up to six idle heroes, skipping the training target itself.
			if (rank1HerosList != null && rank1HerosList.Count != 0)
			{
				knightHashcodeArr.Clear();
				foreach (GameDataEditor.GDEHeroData heroData in rank1HerosList)
				{
					if (hashcodeArrCount < 6 && heroData.hashCode != trainPanel.traiKnightHashcode)
					{
						hashcodeArrCount++;
						knightHashcodeArr.Add(heroData.hashCode);
					}
				}
			}
			initKnightItems();
			trainPanel.refreshTrainNumAndExp();
			// The notice also appears when the only idle hero was the training target; the list
			// was cleared in that case.
			if (hashcodeArrCount == 0)
			{
				string notice = SDGameManager.T("NoRank1Knights");
				SLPopoutController.CreatePopoutMessage(notice, 901);
			}
		}
		else
		{
			string notice = SDGameManager.T("SelectTrainKnight");
			SLPopoutController.CreatePopoutMessage(notice, 901);
		}
	}

	/// <summary>
	/// Sums the train exp held by the first Count slot views, so initKnightItems must have run
	/// since the list last changed.
	/// </summary>
	public int getAllTraiExp(int currentLv)
	{
		int allTraiExp = 0;
		for (int i = 0; i < knightHashcodeArr.Count; i++)
		{
			allTraiExp = allTraiExp + items[i].itemTrainExp;
		}
		return allTraiExp;
	}

	public int getAllTraiNum()
	{
		int allTraiNum = knightHashcodeArr.Count;
		return allTraiNum;
	}
}
