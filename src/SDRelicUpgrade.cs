/*
 * Shows relic tiles with their saved levels, fills a detail view for the tapped tile, and buys one
 * level at a time. initRelicUpgradePanel must run before a tile is tapped, because it loads each
 * tile's currentLv, which the detail view and the price read. upgradeBtnTapped then acts on
 * currentRelic, the tile last passed to showRelicUpgradePanel, and redraws the detail through that
 * same method. Prices and effect names come from the relic CSV row whose index column matches the
 * tile's index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The older relic panel: SDRelic tiles whose levels are kept in PlayerPrefs "relicLv"+index. A
/// level costs the row's price in elf stones times the next level and adds valPerLevel to the
/// row's special effect (the same effect names as the relic store).
/// </summary>
public class SDRelicUpgrade : MonoBehaviour {
	public SDRelic[] relics;
	public Transform relicDetail;
	public Image relicImg;
	public Text relicName;
	public Text relicLv;
	public Text priceText;
	public Text elfStoneText;
	public SDRelic currentRelic;

	public void initRelicUpgradePanel () {
		for (int i = 0; i < relics.Length; i++) {
			relics [i].currentLv = PlayerPrefs.GetInt ("relicLv" + relics [i].index, 0);
			relics [i].initRelic ();
		}
		elfStoneText.text = string.Empty + SDDataManager.Instance.getElfStoneNum ();
		relicDetail.gameObject.SetActive (false);
	}

	public void showRelicUpgradePanel (SDRelic relic) {
		currentRelic = relic;
		relicDetail.gameObject.SetActive (true);
		relicImg.sprite = relic.relicImg.sprite;
		relicName.text = relic.relicName.text;
		relicLv.text = SDGameManager.T ("LV.") + relic.currentLv + "/" + relic.maxLv;
		// At max level no price is shown, because getUpgradePrice would price a level that cannot
		// be bought.
		priceText.text = relic.currentLv >= relic.maxLv ? string.Empty : string.Empty + getUpgradePrice (relic);
		elfStoneText.text = string.Empty + SDDataManager.Instance.getElfStoneNum ();
	}

	Dictionary<string,string> getRelicRow (SDRelic relic) {
		List<Dictionary<string,string>> list = SDDataManager.Instance.ReadFromCSV ("relic");
		for (int i = 0; i < list.Count; i++) {
			if (list [i] ["index"] == relic.index.ToString ()) {
				return list [i];
			}
		}
		return null;
	}

	public int getUpgradePrice (SDRelic relic) {
		// Example: a row price of 50 at currentLv 2 costs 50 * 3 = 150 for level 3.
		return SDDataManager.Instance.getInteger (getRelicRow (relic) ["buyPrice-gold"]) * (relic.currentLv + 1);
	}

	public void upgradeBtnTapped () {
		if (currentRelic.currentLv >= currentRelic.maxLv) {
			SLPopoutController.CreatePopoutMessage (SDGameManager.T ("RelicMaxLevel"), 901);
			return;
		}
		// The price is taken before currentLv rises, so it is the cost of the level being bought.
		// Stones are spent before the new level is saved.
		int price = getUpgradePrice (currentRelic);
		if (SDDataManager.Instance.getElfStoneNum () < price) {
			SLPopoutController.CreatePopoutMessage (SDGameManager.T ("ElfStoneNotEnough"), 901);
			return;
		}
		SDDataManager.Instance.changeElfStoneNum (-price);
		currentRelic.currentLv++;
		PlayerPrefs.SetInt ("relicLv" + currentRelic.index, currentRelic.currentLv);
		addRelicEffect (getRelicRow (currentRelic) ["special"], currentRelic.valPerLv);
		currentRelic.initRelic ();
		showRelicUpgradePanel (currentRelic);
	}

	void addRelicEffect (string special, int num) {
		// Only the text before the first colon names the effect. A name that matches none of these
		// adds nothing, though the stones and the level are still spent.
		string effect = special.Split (':') [0];
		if (effect == "addHPPercentage") {
			SDDataManager.Instance.addHpPerc (num);
		} else if (effect == "addSTRPercentage") {
			SDDataManager.Instance.addStrPerc (num);
		} else if (effect == "addMPPercentage") {
			SDDataManager.Instance.addMpPerc (num);
		} else if (effect == "addMgDamagePercentage") {
			SDDataManager.Instance.addMgDmgPerc (num);
		} else if (effect == "addGoldPercentage") {
			SDDataManager.Instance.addGoldPerc (num);
		}
	}

	public void closeBtnTapped () {
		UIEffectManager.Instance.hideAnimFadeOut (transform);
	}
}
